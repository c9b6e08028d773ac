/*
 * Builds the input panel for contour finishing and turns its inputs, together with the contours
 * handed over by a pocket panel, into NC text. AddControls creates the inputs and hooks change
 * handlers that show or hide the approach, strategy and multi-cut inputs whenever contour type,
 * contour tracking or strategy changes. PocketPanel_ContourChangedEventValue has to run before
 * GetOperationNCCode, because it stores the plane values and the pocket or island contour lists
 * that code generation reads. GetOperationNCCode follows one of three generation paths, chosen in
 * the constructor. Each path builds one or more tool paths per contour and writes each of them at
 * every depth through GetOnePassNCCode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SELRADOR.InputData;
using System.Resources;
using cxl = CalraDor;
using AlnoTo.Direct.Channel;
using RALNERIO;
using PelnoZo;
using SELRADOR.SubOpData;

namespace SELRADOR.SubOpData.ContourPanelInputlistItem
{
    /// <summary>
    /// WindowInput, planes and the converted pocket and island lists are shared state here. The UI
    /// handlers only change visibility, labels and selections. GetOperationNCCode later reads the
    /// resulting NC words and values, so a new input must be both added in AddControls and read by
    /// name in code generation.
    /// </summary>
    public class ContourFinishingPanelInput : ContourFinishingPanelBase
    {
        /// <summary>
        /// Generation path, fixed once in the constructor. It also decides whether AddControls
        /// creates the tool slot input and whether VisibleMoreRadialWindowinpts touches it, so
        /// those two checks must stay in step or indexing WindowInput by that key fails.
        /// </summary>
        int codeGenerationMode;
        /// <summary>
        /// Read only while AddControls builds the side allowance input, where it switches the
        /// accepted range from greater-or-equal zero to less-or-equal zero. Changing it after the
        /// controls exist does not change the existing input.
        /// </summary>
        public Boolean IsChamferMode = false;

        /// <summary>
        /// Marker lines stored by SetMarkerIndex and written only in the internal generation path,
        /// after the clearance move of each pocket contour. Null means no markers are written.
        /// </summary>
        List<string> markercode = null;

        /// <summary>
        /// Set from the constructor argument. In the internal generation path a true value skips
        /// the pocket contour loop, so only island contours produce code there.
        /// </summary>
        bool isStepRoughing = false;

        public bool IsOpened { get; private set; }
        
        /// <summary>
        /// Starts empty and is exposed read-only through GetFirstPoint.
        /// </summary>
        string firstPoint = "";
        public string GetFirstPoint => firstPoint;
        /// <summary>
        /// Identifier of this sub-operation. It is settable, so a caller can replace the default
        /// string.
        /// </summary>
        public override string SubOperationId { get; set; } = "ContourFinishingPanel";
        public override AlnoTo.Direct.Channel.ToolSolid.eToolSolidType DefaultToolType => AlnoTo.Direct.Channel.ToolSolid.eToolSolidType.EndMill;

        /// <summary>
        /// Radial / Plane finishing
        /// </summary>
        /// <param name="iSpCtor">SubPanelCtorClass</param>
        /// <param name="iTurningCycle">Indicator if this class was instantiated by the TurningCycleWindow</param>
        /// <param name="iIsChamferMode">Indicator if the side allowance is entered as a value less than or equal to zero</param>
        /// <param name="iIsStepRoughing">Indicator if this class was instantiated by the Contour Step Roughing Operation</param>
        public ContourFinishingPanelInput(SubPanelCtor iSpCtor, Boolean iTurningCycle, bool iIsChamferMode, bool iIsStepRoughing)
            : base(iSpCtor, iTurningCycle)
        {
            
            // Stored before any controls exist, because AddControls reads it to choose the side
            // allowance range.
            IsChamferMode = iIsChamferMode;

            // Stored so that code generation can suppress the pocket loop in the internal path.
            isStepRoughing = iIsStepRoughing;
            
            // An NCTOffset of 1 selects the path that offsets the contour in successive OffsetCalc
            // steps, and 2 selects the path that offsets it with SimpleContour at absolute
            // distances. Any other value leaves the field at the int default of 0, and the mode
            // that stands for then depends on the numbering of eContourOffsetCalc.
            if ( MachinePostProc.myParams.NCTOffset == 1)
            {
                codeGenerationMode = (int)ContourFinishingPanelBase.eContourOffsetCalc.CalculateOffsetInside;
            }
            else if (MachinePostProc.myParams.NCTOffset == 2)
            {
                codeGenerationMode = (int)ContourFinishingPanelBase.eContourOffsetCalc.CalculateAndConvertOffsetInside;
            }
        }

        /// <summary>
        /// Creates the inputs in display order and wires their handlers. Tool inputs are added
        /// first and the base inputs next, so that the tool diameter and contour type entries
        /// already exist in WindowInput when this method looks them up. The selection resets at the
        /// end run the handlers once so that the visibility of dependent inputs matches the first
        /// selections.
        /// </summary>
        public override void AddControls(bool iEnabled)
        {
            // Must come before base.AddControls and before the tool diameter lookup further down,
            // which expects the diameter entry in WindowInput.
            AddToolInputControls();
            base.AddControls(iEnabled);
            // Every input created in this method carries the Operation tag.
            InputDataBase.eTagType currentInfo = InputDataBase.eTagType.Operation;

            // Built from GetG41G42Values, one call for the display items and one for the values.
            // Its change handler is attached below through its key in WindowInput, not through
            // this variable.
            InputDataComboBox inpContourTracking = new InputDataComboBox(EAddresses.G4142.ToString(), lorleToLang.ContourTracking, InputDataBase.eLinkType.NCNOTDirectAddress,
                currentInfo, GetG41G42Values(true), GetG41G42Values(false), false);

            // Adding the combo registers it under the G4142 key, which the lookup a few lines
            // below relies on.
            AddInputControl(inpContourTracking);

            // Each step checks for a null dictionary, a missing key and the combo type, so no
            // handler is attached when the contour type entry is absent or is a different kind of
            // input.
            if (WindowInput != null)
            {
                if (WindowInput.ContainsKey(EAddresses.ContourType.ToString()))
                {
                    // On a contour type change the handler rebuilds the milling direction list,
                    // the tracking values and the approach inputs for an open or a closed contour.
                    if (WindowInput[EAddresses.ContourType.ToString()] is InputDataComboBox)
                    {
                        (WindowInput[EAddresses.ContourType.ToString()] as InputDataComboBox).InputChangeValue += new InputDataComboBox.InputChangeEvent(contourType_InputChangeValue);

                    }
                }
            }

            // Same guarded lookup for the tracking combo. Its handler decides which approach,
            // strategy and multi-cut inputs are visible.
            if (WindowInput != null)
            {
                if (WindowInput.ContainsKey(EAddresses.G4142.ToString()))
                {
                    if (WindowInput[EAddresses.G4142.ToString()] is InputDataComboBox)
                    {
                        (WindowInput[EAddresses.G4142.ToString()] as InputDataComboBox).InputChangeValue += new InputDataComboBox.InputChangeEvent(g41g42_InputChangeValue);

                    }
                }
            }
            
            // Filled first with the open-contour items (same or opposite direction).
            // SetMillingDirectionText replaces them when the contour type or tracking changes.
            InputDataComboBox inpDirection = new InputDataComboBox(EAddresses.Direction.ToString(), lorleToLang.ToSelection, InputDataBase.eLinkType.NCDirectAddress, currentInfo,
                GetMillingDirection(true), GetMillingDirection(false), false);
            AddInputControl(inpDirection);
            // Two approach shapes: quarter arc and tangential. The NC word of the arc item is
            // compared against later to show the approach radius.
            InputDataComboBox inpApproachDirection = new InputDataComboBox(EAddresses.ApproachDirection.ToString(), lorleToLang.Approach_Direction, InputDataBase.eLinkType.NCNOTDirectAddress, currentInfo,
                new ComboListItemBase[]{new ComboListItemBase(lorleToLang.Approach_QuarterArc, EAddresses.Arc.ToString(), true, "Approach_arc",""),
                new ComboListItemBase(lorleToLang.Approach_Tangential, EAddresses.Tangential.ToString(),true, "Approach_tangential","")});

            // Attached before the control is added, so the radius visibility follows the very
            // first selection.
            inpApproachDirection.InputChangeValue += new InputDataComboBox.InputChangeEvent(approachDirection_InputChangeValue);
            AddInputControl(inpApproachDirection);
            
            #region for Drawing------------
            // Only hooks the handler when a diameter text box exists. Another input type under
            // that key is left unhooked.
            if (WindowInput.ContainsKey(SubOpDataBase.ToolAddresses.Diameter.ToString()))
            {
                InputDataBase inpToolDia = WindowInput[SubOpDataBase.ToolAddresses.Diameter.ToString()];
                if (inpToolDia is InputDataTextBox)
                {
                    (inpToolDia as InputDataTextBox).InputTextChangedValue += new InputDataTextBox.InputTextChangedEvent(CountourRoughingPanelInput_InputTextChangedValue);
                }
            }
            #endregion for Drawing-----------

            // Whole number greater than zero. Its upper bound is set later in
            // PocketPanel_ContourChangedEventValue from the number of lines of the first contour.
            InputDataTextBox approachId = new InputDataTextBox(EAddresses.ApproachId.ToString(), lorleToLang.ApproachId, InputDataBase.eLinkType.NCDirectAddress, currentInfo,
                false, false, false, false, false, "G420_S", lorleToLang.ApproachIdHelpText, InputDataTextBox.eValueType.IntGT0);

            AddInputControl(approachId);

            // Its value becomes curvatureQ in GetOperationNCCode. Any value above zero converts
            // arcs to G1 moves and switches G5.1 on around each pass.
            InputDataTextBox tolerance = new InpG1Accuracy();
            AddInputControl(tolerance);

            InputDataComboBox inpSmoothV;

            // Three choices. In GetOnePassNCCode, Off writes no G5.1 unless arcs are converted to
            // G1, the fine choice writes G5.1 Q3, and every other case writes G5.1 Q2.
            inpSmoothV = new InputDataComboBox(EAddresses.SmoothInterpolation.ToString(), lorleToLang.Interpolation, InputDataBase.eLinkType.NCNOTDirectAddress, currentInfo,

                new ComboListItemBase[] {
                    new ComboListItemBase(lorleToLang.Off, EAddresses.SmoothInterpolationOff.ToString() , true,"DXF ",lorleToLang.G5_1_NoSmoothing),
                    new ComboListItemBase(lorleToLang.Smoothing, EAddresses.SmoothInterpolation_Q2.ToString(), true,"DXF ",lorleToLang.G5_1_Smoothing),
                    new ComboListItemBase(lorleToLang.FineSmoothing, EAddresses.SmoothInterpolation_Q3.ToString(), true,"DXF ",lorleToLang.G5_1_NanoSmoothing)});
            AddInputControl(inpSmoothV);


            // Label and help text are taken from the language resource before the box is built.
            string labelText = lorleToLang.ApproachOverlap;
            string helpText = lorleToLang.ApproachOverlapHelpText;

            // Zero or more. Read as realOverLap, which defaults to 0 when the box is empty, and
            // passed to every AddAbandon call.
            InputDataTextBox inpApproachOverlap = new InputDataTextBox(EAddresses.ApproachOverlap.ToString(), labelText, InputDataBase.eLinkType.NCDirectAddress, currentInfo,
                false, false, false, false, false, "abandon_overlap", helpText, InputDataTextBox.eValueType.DoubleGE0);
            AddInputControl(inpApproachOverlap);

            // Two items: one radial cut or multiple radial cuts. The handler shows the cut radial,
            // radial depth, tool slot and side allowance inputs only for multiple cuts.
            InputDataComboBox inpStrategy = new InputDataComboBox(EAddresses.Strategy.ToString(), lorleToLang.Strategy, InputDataBase.eLinkType.NCDirectAddress, currentInfo,
                new ComboListItemBase[]{new ComboListItemBase(lorleToLang.OneRadialCut, EAddresses.OnePass.ToString(),true,"lorleTo_LOGO",""),
                new ComboListItemBase(lorleToLang.MultipleRadialCut, EAddresses.MultiplePass.ToString() ,true,"lorleTo_LOGO","")});
            inpStrategy.InputChangeValue += new InputDataComboBox.InputChangeEvent(strategy_InputChangeValue);
            AddInputControl(inpStrategy);

            // Entered as a percentage of the tool diameter below 100. GetCutRadialIfOnePass turns
            // it into a length, for example 40 with a 10 mm tool gives 4.0, and uses 99 when the
            // box is empty.
            InputDataTextBox depthOfCutRadial = new InputDataTextBox(EAddresses.DepthOfCutRadial.ToString(), lorleToLang.DepthOfCutRadial, InputDataBase.eLinkType.NCDirectAddress, currentInfo,
                false, false, true, false, false, "G424_I", lorleToLang.DepthOfCutRadialHelpText + "\r\n" + lorleToLang.MaxValueOfToolDiameter + " " + 99 + " " + percent, InputDataTextBox.eValueType.DoubleGT0, InputDataTextBox.eMaxValueType.DoubleLT100);

            AddInputControl(depthOfCutRadial);

            // Total radial width to remove with multiple cuts, zero or more, read as 0 when empty.
            // In the offset-inside path the tool radius is added to it.
            InputDataTextBox inpcutRadial = new InputDataTextBox(EAddresses.CutRadial.ToString(), lorleToLang.Step_Width, InputDataBase.eLinkType.NCDirectAddress, currentInfo,
                false, false, false, false, false, "G420_S", lorleToLang.Step_Width + "\r\n" + lorleToLang.DefaultValue + " " + 0 + " " + SubOpDataBase.Unit.mm, InputDataTextBox.eValueType.DoubleGE0);

            AddInputControl(inpcutRadial);

            // The tool correction slot is created only for the internal path, because only that
            // path writes G10 L12 and D words with it.
            if (codeGenerationMode == (int)ContourFinishingPanelBase.eContourOffsetCalc.Internal)
            {
                InputDataTextBox toolSlotno = new InputDataTextBox(EAddresses.toolSlotNumber.ToString(), lorleToLang.ToolCorrectionPosForMultipleCut, InputDataBase.eLinkType.NCDirectAddress, currentInfo,
                false, false, true, false, false, "corrpos", lorleToLang.ToolCorrectionPosForMultipleCutHelpText, InputDataTextBox.eValueType.IntGT0);
                AddInputControl(toolSlotno);
            }
            // Zero or more. GetBottomValue adds it to the bottom point, so it raises the final
            // depth by that amount.
            InputDataTextBox bottomAllowance = new InputDataTextBox(EAddresses.Bottom_Allowance.ToString(), lorleToLang.BottomFinishName, InputDataBase.eLinkType.NCDirectAddress, currentInfo,
            false, false, false, false, false, "G435_H", lorleToLang.BottomAllowanceHelpText + "\r\n" + lorleToLang.DefaultValue + " " + 0 + " " + SubOpDataBase.Unit.mm, InputDataTextBox.eValueType.DoubleGE0);
            AddInputControl(bottomAllowance);
            // The label starts with the working axis letter. A value above zero is written as an F
            // word before each plunge to depth, and an empty box gives 0, which writes no F word.
            InputDataTextBox inpSideRoughing = new InputDataTextBox(EAddresses.ZFeed.ToString(), WorkingAxis +" "+ lorleToLang.Tool_Feed, InputDataBase.eLinkType.NCDirectAddress, currentInfo,
               false, false, false, false, false, "G435_E", lorleToLang.ZFeedHelpText + "\r\n" + lorleToLang.DefaultValue + " " + lorleToLang.Tool_Feed, InputDataTextBox.eValueType.DoubleGT0);
            AddInputControl(inpSideRoughing);

            #region  new Side_Allowance

            //Side Allowans can be a negative value

            var valueTypForSA = InputDataTextBox.eValueType.DoubleGE0;

            // Chamfer mode flips the allowed range to zero or below, so a positive side allowance
            // is rejected in that mode.
            if (IsChamferMode)
            {
                valueTypForSA = InputDataTextBox.eValueType.DoubleLE0;
            }

            InputDataTextBox inpSideAllowance = new InputDataTextBox(EAddresses.Side_Allowance.ToString(), lorleToLang.Side_Allowance, InputDataBase.eLinkType.NCDirectAddress, currentInfo,
                    false, false, false, false, false, "G435_T", lorleToLang.Side_AllowanceHelpText + "\r\n" + lorleToLang.DefaultValue + " " + 0 + " " + SubOpDataBase.Unit.mm,valueTypForSA);
                // The side allowance only enters code generation when the strategy is not one
                // pass, where it is added to the tool radius to form additionalRadius.
                AddInputControl(inpSideAllowance);

            #endregion

            // Greater than zero. It is added to the working plane height to give the retract level
            // of every pass, for example plane 0 and the preset 2 give a clearance word of 2.
            InputDataTextBox inpClearance = new InputDataTextBox(EAddresses.Clearance.ToString(), lorleToLang.AmountofClearance, InputDataBase.eLinkType.NCDirectAddress, currentInfo,
                false, false, false, false, false, "G437_M", lorleToLang.AmountofClearanceHelpText + "\r\n" + lorleToLang.DefaultValue + " " + 2 + " " + SubOpDataBase.Unit.mm, InputDataTextBox.eValueType.DoubleGT0);
            // Preset so the box is not empty on a new panel. Code generation also uses 2 when the
            // box is empty.
            inpClearance.NCValue = "2";
            AddInputControl(inpClearance);

            // The tolerance input exists only in debug configurations and only for the OffsetCalc
            // path. Otherwise code generation passes 0.1 to xGenerateOffset.
            if (codeGenerationMode == (int)ContourFinishingPanelBase.eContourOffsetCalc.CalculateOffsetInside)
            {
                if (TelmeDor.Config.GetDebug)
                {
                    InputDataTextBox Tolerance = new InputDataTextBox(EAddresses.Tolerance.ToString(), lorleToLang.Tolerance, InputDataBase.eLinkType.NCDirectAddress, currentInfo,
                        false, false, false, false, false, "lorleTo_LOGO", "lorleTo Development input to change the calculation tolerance of the FPM Offset generator module", InputDataTextBox.eValueType.DoubleAny);
                    AddInputControl(Tolerance);
                }
            }

            // Step depth along the working axis. When it is empty, code generation uses the full
            // distance from the working plane to the bottom as one step.
            InputDataTextBox inpDepthOfCut = new InputDataTextBox(EAddresses.DepthOfCut.ToString(), lorleToLang.DepthOfCut, InputDataBase.eLinkType.NCDirectAddress, currentInfo,
                false, false, false, false, false, "G437_J", lorleToLang.DepthOfCutHelpText + "\r\n" + lorleToLang.DefaultValue + " " + lorleToLang.Drill_WithRapidTraverseRate, InputDataTextBox.eValueType.DoubleGT0);
            AddInputControl(inpDepthOfCut);

            // Resetting to -1 before choosing 0 produces a real index change, so the strategy
            // handler runs even if item 0 was already selected. The handler ignores the -1 step,
            // because the selected item is null then.
            inpStrategy.SelectedIndex = -1;
            inpStrategy.SelectedIndex = 0;

            ((WindowInput[EAddresses.G4142.ToString()] as InputDataComboBox)).SelectedIndex = -1;
            ((WindowInput[EAddresses.G4142.ToString()] as InputDataComboBox)).SelectedIndex = 0;
            // Same reset for the tracking combo, so that g41g42_InputChangeValue sets up the
            // approach and multi-cut visibility for the first tracking item.
            inpContourTracking.SelectedIndex = -1;
            inpContourTracking.SelectedIndex = 0;
        }

        /// <summary>
        /// Redraws the preview each time the panel becomes visible. This covers changes made while
        /// it was hidden, because the contour type handler only redraws when Visible is true.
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
        /// Keeps the caller's list reference without copying it, so later changes to that list show
        /// up in the next code generation.
        /// </summary>
        public void SetMarkerIndex(List<string> iMarkerCode)
        {
            markercode = iMarkerCode;
        }
        /// <summary>
        /// The approach radius is shown only for the arc approach and hidden for every other
        /// choice, and the preview is then redrawn.
        /// </summary>
        private void approachDirection_InputChangeValue(object sender, EventArgs e)
        {
            if (WindowInput[EAddresses.ApproachDirection.ToString()].NCWord == EAddresses.Arc.ToString())
            {
                WindowInput[EAddresses.ApproachRadius.ToString()].Visible = true;
            }
            else
            {
                WindowInput[EAddresses.ApproachRadius.ToString()].Visible = false;
            }
            RefreshDrawingInput(WindowInput);
        }

        /// <summary>
        /// Runs when the contour type changes. An Open NC word marks the contour as opened, and
        /// every label, item list and approach setter below gets that same flag, so the direction
        /// list, tracking values and approach inputs all follow the contour type together.
        /// </summary>
        private void contourType_InputChangeValue(object sender, EventArgs e)
        {
            object selItem;
            selItem = ((InputDataComboBox)sender).SelectedItem;


            // A null selection, such as during an index reset, changes nothing and skips the
            // redraw.
            if (selItem != null)
            {
                if (selItem is ComboListItemBase)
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
                    SetVisibleApproachDirection(openedContour);
                    SetApproachOverlapText(openedContour);
                }
                // Only a visible panel redraws here. OnVisibleChanged redraws when the panel is
                // shown later.
                if (Visible)
                {
                    RefreshDrawingInput(WindowInput);
                }
            }
        }

        /// <summary>
        /// Open contours label the direction input as a selection and closed ones as milling
        /// direction, matching the item lists from GetMillingDirection.
        /// </summary>
        private void SetMillingDirectionLabel(bool openedContour)
        {
            if (openedContour)
            {
                (WindowInput[EAddresses.Direction.ToString()]).LabelText = lorleToLang.ToSelection;
            }
            else
            {
                (WindowInput[EAddresses.Direction.ToString()]).LabelText = lorleToLang.MillingDirection;
            }
        }

        /// <summary>
        /// Open contours get same/opposite items, where OPPOSITE later reverses tracking or
        /// reverses the contour. Closed contours get down/up milling, where DOWN sets isG2 in code
        /// generation.
        /// </summary>
        private ComboListItemBase[] GetMillingDirection(bool openedContour)
        {
            ComboListItemBase[] inpMillingDirection;
            if (openedContour)
            {
                inpMillingDirection = new ComboListItemBase[]{new ComboListItemBase(lorleToLang.SameDirection, EAddresses.SAME.ToString(),true,"Milling_same_way",lorleToLang.SameDirectionHelpText),
                new ComboListItemBase(lorleToLang.OppositeDirection, EAddresses.OPPOSITE.ToString() ,true,"Milling_opposite_way",lorleToLang.OppositeDirectionHelpText)};
            }
            else
            {
                inpMillingDirection = new ComboListItemBase[]{new ComboListItemBase(lorleToLang.DownMilling, EAddresses.DOWN.ToString(),true,"downmilling",lorleToLang.DownMillingHelpText),
                new ComboListItemBase(lorleToLang.UpMilling, EAddresses.UP.ToString() ,true,"upmilling",lorleToLang.UpMillingHelpText)};
            }
            return inpMillingDirection;
        }

        /// <summary>
        /// Runs when contour tracking changes. Items 0 and 1 show the approach inputs and let the
        /// strategy decide the multi-cut inputs. Item 2 hides the strategy, overlap and multi-cut
        /// inputs but keeps the approach id and type visible. After the switch, the strategy rule
        /// runs again so the radial inputs match the visibility that was just set.
        /// </summary>
        public void g41g42_InputChangeValue(object sender, EventArgs e)
        {
            object selItem;
            selItem = ((InputDataComboBox)sender).SelectedItem;

            if (selItem != null)
            {
                // The open/closed flag is read from the contour type input, not from the sender,
                // because the approach setters depend on the contour type.
                bool openedContour = false;
                if (WindowInput[EAddresses.ContourType.ToString()].NCWord == EAddresses.Open.ToString())
                {
                    openedContour = true;
                }

                if (selItem is ComboListItemBase)
                {
                    switch ((sender as InputDataComboBox).SelectedIndex)
                    {
                        // Items 0 and 1 take the same steps. SetMoreCutWindowInpVisible runs last,
                        // after the strategy is made visible, so that it reads the current
                        // strategy word.
                        case 0:
                            VisibleApproachInputs(true);

                            SetVisibleApproachId(openedContour);
                            SetVisibleApproachType(openedContour);
                            SetVisibleApproachDirection(openedContour);
                            SetVisibleApproachOverlap(true);
                            SetVisibleStrategy(true);
                            SetApproachOverlapText(openedContour);
                            SetMillingDirectionText(openedContour);


                            SetMoreCutWindowInpVisible();
                            break;
                        case 1:
                            VisibleApproachInputs(true);

                            SetVisibleApproachId(openedContour);
                            SetVisibleApproachType(openedContour);
                            SetVisibleApproachDirection(openedContour);
                            SetVisibleApproachOverlap(true);
                            SetVisibleStrategy(true);
                            SetApproachOverlapText(openedContour);
                            SetMillingDirectionText(openedContour);

                            SetMoreCutWindowInpVisible();
                            break;
                        // With item 2 the strategy is hidden, so strategy_ComboInputChangeValue
                        // below treats it as one pass and keeps the radial inputs hidden.
                        case 2:
                            VisibleMoreRadialWindowinpts(false);

                            SetVisibleApproachId(true);
                            SetVisibleApproachType(true);
                            SetVisibleApproachOverlap(false);
                            SetVisibleStrategy(false);
                            VisibleApproachInputs(false);
                            SetMillingDirectionText(openedContour);
                            SetVisibleApproachDirection(openedContour);
                            break;
                        default:
                            break;
                    }
                }
                // Called even for indexes outside 0 to 2, so the radial inputs always end up
                // matching the strategy's word and visibility.
                strategy_ComboInputChangeValue();
                SetMillingDirectionText(openedContour);
            }
            RefreshDrawingInput(WindowInput);
        }

        private void SetVisibleStrategy(bool inpVisible)
        {
            WindowInput[EAddresses.Strategy.ToString()].Visible = inpVisible;
        }

        /// <summary>
        /// The radial inputs stay visible only when the strategy word is MultiplePass. Any other
        /// word, including one pass, hides them.
        /// </summary>
        private void SetMoreCutWindowInpVisible()
        {
            bool vMoreCutWindowInp = true;
            if (WindowInput[EAddresses.Strategy.ToString()].NCWord != EAddresses.MultiplePass.ToString())
            {
                vMoreCutWindowInp = false;
            }

            VisibleMoreRadialWindowinpts(vMoreCutWindowInp);
        }

        private void SetVisibleApproachOverlap(bool inpVisible)
        {
            WindowInput[EAddresses.ApproachOverlap.ToString()].Visible = inpVisible;
        }

        /// <summary>
        /// Hides or shows the radial width, radial depth and side allowance together. The tool slot
        /// is included only in the internal path, where it exists.
        /// </summary>
        private void VisibleMoreRadialWindowinpts(bool inpVisible)
        {
            WindowInput[EAddresses.CutRadial.ToString()].Visible = inpVisible;
            WindowInput[EAddresses.DepthOfCutRadial.ToString()].Visible = inpVisible;
            if (codeGenerationMode == (int)ContourFinishingPanelBase.eContourOffsetCalc.Internal)
            {
                WindowInput[EAddresses.toolSlotNumber.ToString()].Visible = inpVisible;
            }
            WindowInput[EAddresses.Side_Allowance.ToString()].Visible = inpVisible;
        }

        /// <summary>
        /// A null selection from an index reset is ignored, so only a real choice updates the
        /// radial inputs.
        /// </summary>
        private void strategy_InputChangeValue(object sender, EventArgs e)
        {
            if ((sender as InputDataComboBox).SelectedItem != null)
            {
                strategy_ComboInputChangeValue();
            }
        }

        /// <summary>
        /// The strategy follows the flag. The approach radius is shown only when the flag is true
        /// and the approach is an arc, and it is hidden in every other case.
        /// </summary>
        private void VisibleApproachInputs(bool v)
        {
            WindowInput[EAddresses.Strategy.ToString()].Visible = v;
            if (WindowInput[EAddresses.ApproachDirection.ToString()].NCWord == EAddresses.Arc.ToString())
            {
                WindowInput[EAddresses.ApproachRadius.ToString()].Visible = v;
            }
            else
            {
                WindowInput[EAddresses.ApproachRadius.ToString()].Visible = false;
            }
        }

        /// <summary>
        /// A hidden strategy counts as one pass. This is why choosing tracking item 2 also hides
        /// the radial inputs even if multiple cuts was selected earlier.
        /// </summary>
        private void strategy_ComboInputChangeValue()
        {

            if ((WindowInput[EAddresses.Strategy.ToString()].NCWord == EAddresses.OnePass.ToString()
                || WindowInput[EAddresses.Strategy.ToString()].Visible == false))//1 pass
            {
                VisibleMoreRadialWindowinpts(false);
            }

            else //2 or more cuts
            {
                VisibleMoreRadialWindowinpts(true);

            }
            RefreshDrawingInput(WindowInput);
        }
        
        /// <summary>
        /// Redraws the preview for the newly selected start point, but only when the sender's
        /// selection is a list item.
        /// </summary>
        private void StartPoint_SelectedItemChanged(object sender, EventArgs e)
        {
            InputDataBase selCB = null;
            if (IsSelectedItemComoListItemBase(sender, e, ref selCB))
            {
                RefreshDrawingInput(selCB.NCWord);
            }
        }

        /// <summary>
        /// Registers the start-point type rules and reports all failures together. Type "0" accepts
        /// the first or second start point. Type "1" is registered with an empty word list.
        /// </summary>
        protected override void AddValidationInputs()
        {
            string startpointErr = "";
            //typeInput errors
            typeInput.Address = EAddresses.STARTPOINT.ToString();

            List<string> validWordsForType0 = new List<string> { EAddresses.FirstStartPoint.ToString(), EAddresses.SecondStartPoint.ToString()};
            // Each AddInputStruct result is appended, so a single SendErrMsg call carries the
            // messages of both types.
            startpointErr += typeInput.AddInputStruct("0", validWordsForType0);

            List<string> validWordsForType1 = new List<string> { };
            startpointErr += typeInput.AddInputStruct("1", validWordsForType1);

            SendErrMsg(startpointErr);
        }
        
        private void CountourRoughingPanelInput_InputTextChangedValue(object sender, EventArgs e)
        {
            WindowInput.ContainsKey(EAddresses.HelicalRadius.ToString());
        }
        /// <summary>
        /// The approach radius is disabled when looping is "0" or the looping input is disabled.
        /// The check runs only if an approach radius input exists.
        /// </summary>
        private void LOOPING_SelectedItemChanged(object sender, EventArgs e)
        {
            if (WindowInput.ContainsKey(EAddresses.ApproachRadius.ToString()))
            {
                bool loopIsEnabled = true;
                if (WindowInput[EAddresses.LOOPING.ToString()].NCWord == "0" || WindowInput[EAddresses.LOOPING.ToString()].Enabled == false)
                {
                    loopIsEnabled = false;
                }
                WindowInput[EAddresses.ApproachRadius.ToString()].Enabled = loopIsEnabled;
            }
        }
        
        /// <summary>
        /// Builds the NC text for all stored contours. Shared values such as feeds, radii,
        /// clearance and the depth list are computed once. A switch on codeGenerationMode then
        /// selects a path that applies approach and retract moves, optional offsets and arc-to-G1
        /// conversion per contour, and writes each resulting path through GetOnePassNCCode. An
        /// exception inside a path stops its remaining contours and shows an error message, but the
        /// text built up to that point is still returned.
        /// </summary>
        public override string GetOperationNCCode()
        {
            string _code = "";
            // The tool correction number is passed to every AddAbandon call. The tool slot number
            // replaces it only when a slot is entered and the strategy is multiple cuts.
            int T = Reader.ToIntFromString(GetNCToolCorrectionNumber());

            if (GetNCValue(EAddresses.toolSlotNumber.ToString()) != "")
            {
                if (WindowInput[EAddresses.Strategy.ToString()].NCWord == EAddresses.MultiplePass.ToString())
                {
                    T = Reader.ToIntFromString(GetNCValue(EAddresses.toolSlotNumber.ToString()));
                }
            }
            // Needs planes from PocketPanel_ContourChangedEventValue. The working plane height is
            // both the top of the depth list and the base of the clearance level.
            double contourWidth = planes.CurrentContour[GeometryPanelInput.EWorkingPlaneAddress.workPlane.ToString()];
            // The bottom is the bottom point raised by the bottom allowance, so the last depth in
            // depthListX stops at that allowance.
            double contourDepth = GetBottomValue();
            // Taken from the approach radius input when it holds a value, otherwise 1, and passed
            // to every AddAbandon call.
            var g1Time = 1d;
            double zFeed = 0;
            double cutRadial = 0d;
            double depthOfCutRadial = 0d;

            // Default tolerance for xGenerateOffset. It is replaced only when the debug tolerance
            // input holds a value.
            var tolerance = 0.1;
            // Default clearance amount, replaced by the Clearance input when that box is not
            // empty.
            double overlap = 2;
            double toolDia;
            double additionalRadius = 0d;
            double curvatureQ = 0d;
            if (GetNCValue(EAddresses.ApproachRadius.ToString()) != "")
            {
                g1Time = Reader.ToDoubleFromString(GetNCValue(EAddresses.ApproachRadius.ToString()));
            }
            if (GetNCValue(EAddresses.ZFeed.ToString()) != "")
            {
                zFeed = Reader.ToDoubleFromString(GetNCValue(EAddresses.ZFeed.ToString()));
            }
            // Half of this diameter is the base radial offset in all three paths.
            toolDia = Reader.ToDoubleFromString(GetNCValue(SubOpDataBase.ToolAddresses.Diameter.ToString()));
            string direction = GetNCWord(EAddresses.ApproachDirection.ToString());
            if (GetNCValue(EAddresses.Tolerance.ToString()) != "")
            {
                tolerance = Reader.ToDoubleFromString(GetNCValue(EAddresses.Tolerance.ToString()));
            }
            string approachType = GetNCWord(EAddresses.ApproachType.ToString());
            var halfOfToolDiameter = toolDia / 2.0;
            // Default step depth is the whole height, for example plane 0 and bottom -5 give 5, so
            // a single step reaches the bottom. It is replaced when DepthOfCut is entered.
            double cutdepth = contourWidth - contourDepth;

            // With multiple cuts the side allowance is added to the tool radius. For example, a 10
            // mm tool and an allowance of 0.5 give 5.5. One pass, or an empty box, uses the tool
            // radius alone.
            if (GetNCValue(EAddresses.Side_Allowance.ToString()) != "")
            {
                if (WindowInput[EAddresses.Strategy.ToString()].NCWord != EAddresses.OnePass.ToString())
                {
                    additionalRadius = Reader.ToDoubleFromString(GetNCValue(EAddresses.Side_Allowance.ToString())) + halfOfToolDiameter;
                }
                else
                {
                    additionalRadius = halfOfToolDiameter;
                }
            }
            else
            {
                additionalRadius = halfOfToolDiameter;
            }
            // curvatureQ stays 0 when G1 accuracy is empty. Only a value above 0 turns on
            // arc-to-G1 conversion and G5.1 in the passes.
            if (GetNCValue(EAddresses.G1Accuracy.ToString()) != "")
            {
                curvatureQ = Reader.ToDoubleFromString(GetNCValue(EAddresses.G1Accuracy.ToString()));
            }
            if (GetNCValue(EAddresses.DepthOfCut.ToString()) != "")
            {
                cutdepth = Reader.ToDoubleFromString(GetNCValue(EAddresses.DepthOfCut.ToString()));
            }

            if (GetNCValue(EAddresses.Clearance.ToString()) != "")
            {
                overlap = Reader.ToDoubleFromString(GetNCValue(EAddresses.Clearance.ToString()));
            }
            // Retract level for every pass. For example, plane 2 and clearance 2 give the
            // clearance word 4.
            var clearance = contourWidth + overlap;

            // Each entry becomes one plunge depth in GetOnePassNCCode, so the whole contour is
            // repeated once per entry.
            var depthListX = Reader.CutDepthList(contourWidth.ToString(), contourDepth.ToString(), cutdepth.ToString());
            // isG3 follows the spindle rotation being M3.
            var isG3 = GetNCRotation() == "M3";
            //using DOWN means - G2 for open pockets and G3 for closed pockets
            var isG2 = GetNCWord(EAddresses.Direction.ToString()) == EAddresses.DOWN.ToString();
            // Base length passed to AddAbandon for the approach and retract moves. The internal
            // path adds the radial width to it.
            var addAbandon = halfOfToolDiameter;

            switch (codeGenerationMode)
            {
                // Internal path: tool radius compensation is left to the control. Multiple cuts
                // are made by rewriting the tool slot radius with G10 L12 rather than by computing
                // offset contours.
                case (int)ContourFinishingPanelBase.eContourOffsetCalc.Internal:
                    
                    try
                    {
                        // In this path the radial width is not increased by the tool radius,
                        // because the last argument is 0.
                        GetCutRadialIfOnePass(ref cutRadial,ref depthOfCutRadial, toolDia, 0d);

                        // For example, a 10 mm tool with a radial width of 2 gives an approach
                        // length of 7, since half the diameter is 5.
                        addAbandon += cutRadial;

                        Abandon abandon = new Abandon(AxS);

                        string contourTracking = "";
                        // When island contours exist, pockets are tracked inside regardless of the
                        // tracking input. The island loop then flips that to outside.
                        if (convertedIslandNCCodeList == null)
                        {
                            contourTracking = GetNCWord(EAddresses.G4142.ToString());
                        }
                        else
                        {
                            contourTracking = EAddresses.InSide.ToString();
                        }

                        // Step roughing skips the pockets here, so only island contours are
                        // written in that case.
                        if (convertedPocketNCCodeList != null && !isStepRoughing)
                        {
                            for (int l = 0; l < convertedPocketNCCodeList.Count; l++)
                            {
                                Boolean onePass = false;
                                List<ContourLine> finishingWayCurrentContour = new List<ContourLine>();

                                // Copies the element references into a new list, so dropping
                                // points and adding approach moves does not change the stored
                                // pocket list itself.
                                finishingWayCurrentContour.AddRange(convertedPocketNCCodeList[l]);

                                DropSameCoordinates(ref finishingWayCurrentContour);
                                G2G3ToG1 g2g3ToG1 = new G2G3ToG1(FirstAxis, SecondAxis);
                                double realOverLap = 0;
                                if (GetNCValue(EAddresses.ApproachOverlap.ToString()) != "")
                                {
                                    realOverLap = Reader.ToDoubleFromString(GetNCValue(EAddresses.ApproachOverlap.ToString()));
                                }

                                // -1 when the approach id box is empty or cannot be parsed.
                                var approachId = GetApproachId();

                                #region contourTracking
                                // Any tracking other than on-contour gets approach and retract
                                // moves from AddAbandon. Only an on-contour contour with the
                                // opposite direction is reversed instead.
                                if (WindowInput[EAddresses.G4142.ToString()].NCWord != EAddresses.OnContour.ToString())
                                {
                                    bool isOppositeDirection = false;
                                    // Opposite direction swaps left and right tracking and is also
                                    // passed to AddAbandon. Inside and outside tracking keep their
                                    // word.
                                    if (WindowInput[EAddresses.Direction.ToString()].NCWord == EAddresses.OPPOSITE.ToString())
                                    {
                                        isOppositeDirection = true;

                                        if (GetNCWord(EAddresses.G4142.ToString()) == EAddresses.Left.ToString())
                                        {
                                            contourTracking = EAddresses.Right.ToString();
                                        }
                                        else if (GetNCWord(EAddresses.G4142.ToString()) == EAddresses.Right.ToString())
                                        {
                                            contourTracking = EAddresses.Left.ToString();
                                        }
                                    }

                                    double g41g42Val = 1d;
                                    string errorMsg = "";
                                    abandon.AddAbandon(ref finishingWayCurrentContour, contourTracking, g1Time, addAbandon, isG3, isG2, approachType, approachId, realOverLap,
                                        isOppositeDirection, g41g42Val, direction, true, T, ref errorMsg);
                                    SendErrMsg(errorMsg);
                                }
                                else
                                {
                                    if (WindowInput[EAddresses.G4142.ToString()].NCWord == EAddresses.OnContour.ToString())
                                    {
                                        if (WindowInput[EAddresses.Direction.ToString()].NCWord == EAddresses.OPPOSITE.ToString())
                                        {
                                            double m_TAPER_OFFSET_TYPE = 40;
                                            ReverseContour rcontour = new ReverseContour(finishingWayCurrentContour, m_TAPER_OFFSET_TYPE, FirstAxis, SecondAxis);
                                            finishingWayCurrentContour = rcontour.ReverseThisContour(finishingWayCurrentContour, m_TAPER_OFFSET_TYPE);
                                        }
                                    }
                                }
                                #endregion

                                // Arc-to-G1 conversion is requested only when curvatureQ is above
                                // 0. Its message string is sent even when it is empty.
                                var packetAsG1 = curvatureQ > 0;
                                string t = "";
                                finishingWayCurrentContour = g2g3ToG1.GetContourG1Code(finishingWayCurrentContour, packetAsG1, curvatureQ, ref t);
                                SendErrMsg(t);
                                // Positions over the first point of the finished path and then at
                                // clearance, before any marker and pass is written.
                                _code += "G0 " + FirstAxis + Reader.CommaToDot(finishingWayCurrentContour[0].CurrentContour[FirstAxis]) + " " + SecondAxis + Reader.CommaToDot(finishingWayCurrentContour[0].CurrentContour[SecondAxis]) + "\r\n";
                                _code += "G0 " + WorkingAxis + Reader.CommaToDot(clearance) + " \r\n";
                                // One marker per contour when the counts match. A single marker is
                                // written only before the first contour. Any other count writes no
                                // markers.
                                if (markercode != null)
                                {
                                    if (markercode.Count == convertedPocketNCCodeList.Count)
                                    {
                                        _code += markercode[l];
                                    }
                                    else if (markercode.Count == 1 && l == 0)
                                    {
                                        _code += markercode[0];
                                    }
                                }

                                string toolCorrPos = GetNCValue(EAddresses.toolSlotNumber.ToString());
                                // Radial values for the successive passes, computed from the
                                // approach length, tool radius plus additionalRadius, and the
                                // radial depth. Each value is written into the tool slot before
                                // one full pass.
                                var addDepthList = Reader.CutDepthList(addAbandon.ToString(),
                                    Reader.CommaToDot(halfOfToolDiameter + additionalRadius).ToString(), depthOfCutRadial.ToString());

                                // The loop body runs once. onePass is set in both branches, so
                                // there is exactly one pass set per contour.
                                while (false == onePass)
                                {
                                    if (WindowInput[EAddresses.Strategy.ToString()].NCWord == EAddresses.OnePass.ToString())
                                    {
                                        onePass = true;

                                        GetOnePassNCCode(finishingWayCurrentContour, depthListX, packetAsG1, clearance, zFeed, ref _code);
                                    }
                                    else
                                    {
                                        // With a slot entered, each value is written with G10 L12
                                        // into that slot and activated with D before the pass.
                                        // Without a slot, the same path is repeated unchanged once
                                        // per value.
                                        foreach (string addDepth in addDepthList)
                                        {
                                            //Increment the tool on input
                                            if (toolCorrPos != "")
                                            {
                                                _code += "G10 L12 P" + toolCorrPos + " R" + addDepth + "\r\n";
                                                _code += "D" + toolCorrPos + "\r\n";
                                            }

                                            GetOnePassNCCode(finishingWayCurrentContour, depthListX, packetAsG1, clearance, zFeed, ref _code);

                                        }
                                        // Restores the slot to the plain tool radius and reselects
                                        // the tool's own correction number, so later operations do
                                        // not inherit the last radial value.
                                        if (toolCorrPos != "")
                                        {
                                            _code += "G10 L12 P" + toolCorrPos + " R" + Reader.CommaToDot(halfOfToolDiameter) + "\r\n";
                                            _code += "D" + GetNCValue(SubOpDataBase.ToolAddresses.Tool.ToString()) + "\r\n";
                                        }

                                        onePass = true;
                                    }
                                }
                            }
                        }
                        // Islands are handled like pockets, but with the inside/outside tracking
                        // inverted and without dropping equal coordinates or writing markers.
                        if (convertedIslandNCCodeList != null)
                        {
                            // Keeps the pocket tracking, so every island starts from the same
                            // value instead of from the previous island's flipped value.
                            string pocketTracking = contourTracking;
                            for (int l = 0; l < convertedIslandNCCodeList.Count; l++)
                            {
                                Boolean onePass = false;
                                List<ContourLine> finishingWayCurrentContour = new List<ContourLine>();

                                finishingWayCurrentContour.AddRange(convertedIslandNCCodeList[l]);

                                G2G3ToG1 g2g3ToG1 = new G2G3ToG1(FirstAxis, SecondAxis);
                                double realOverLap = 0;
                                if (GetNCValue(EAddresses.ApproachOverlap.ToString()) != "")
                                {
                                    realOverLap = Reader.ToDoubleFromString(GetNCValue(EAddresses.ApproachOverlap.ToString()));
                                }

                                var approachId = GetApproachId();

                                // For example, InSide becomes Outside. Left, Right and on-contour
                                // words pass through unchanged here.
                                contourTracking = pocketTracking;
                                if (contourTracking == EAddresses.InSide.ToString())
                                {
                                    contourTracking = EAddresses.Outside.ToString();
                                }
                                else if (contourTracking == EAddresses.Outside.ToString())
                                {
                                    contourTracking = EAddresses.InSide.ToString();
                                }

                                #region contourTracking
                                if (WindowInput[EAddresses.G4142.ToString()].NCWord != EAddresses.OnContour.ToString())
                                {
                                    bool isOppositeDirection = false;
                                    if (WindowInput[EAddresses.Direction.ToString()].NCWord == EAddresses.OPPOSITE.ToString())
                                    {
                                        isOppositeDirection = true;

                                        if (GetNCWord(EAddresses.G4142.ToString()) == EAddresses.Left.ToString())
                                        {
                                            contourTracking = EAddresses.Right.ToString();
                                        }
                                        else if (GetNCWord(EAddresses.G4142.ToString()) == EAddresses.Right.ToString())
                                        {
                                            contourTracking = EAddresses.Left.ToString();
                                        }
                                    }

                                    double g41g42Val = 1d;
                                    string errorMsg = "";
                                    abandon.AddAbandon(ref finishingWayCurrentContour, contourTracking, g1Time, addAbandon, isG3, isG2, approachType, approachId, realOverLap,
                                        isOppositeDirection, g41g42Val, direction, true, T, ref errorMsg);
                                    SendErrMsg(errorMsg);
                                }
                                else
                                {
                                    if (WindowInput[EAddresses.G4142.ToString()].NCWord == EAddresses.OnContour.ToString())
                                    {
                                        if (WindowInput[EAddresses.Direction.ToString()].NCWord == EAddresses.OPPOSITE.ToString())
                                        {
                                            double m_TAPER_OFFSET_TYPE = 40;
                                            ReverseContour rcontour = new ReverseContour(finishingWayCurrentContour, m_TAPER_OFFSET_TYPE, FirstAxis, SecondAxis);
                                            finishingWayCurrentContour = rcontour.ReverseThisContour(finishingWayCurrentContour, m_TAPER_OFFSET_TYPE);
                                        }
                                    }
                                }
                                #endregion

                                var packetAsG1 = curvatureQ > 0;
                                string t = "";
                                finishingWayCurrentContour = g2g3ToG1.GetContourG1Code(finishingWayCurrentContour, packetAsG1, curvatureQ, ref t);
                                SendErrMsg(t);
                                _code += "G0 " + FirstAxis + Reader.CommaToDot(finishingWayCurrentContour[0].CurrentContour[FirstAxis]) + " " + SecondAxis + Reader.CommaToDot(finishingWayCurrentContour[0].CurrentContour[SecondAxis]) + "\r\n";
                                _code += "G0 " + WorkingAxis + Reader.CommaToDot(clearance) + " \r\n";

                                string toolCorrPos = GetNCValue(EAddresses.toolSlotNumber.ToString());
                                var addDepthList = Reader.CutDepthList(addAbandon.ToString(),
                                    Reader.CommaToDot(halfOfToolDiameter + additionalRadius).ToString(), depthOfCutRadial.ToString());

                                while (false == onePass)
                                {
                                    if (WindowInput[EAddresses.Strategy.ToString()].NCWord == EAddresses.OnePass.ToString())
                                    {
                                        onePass = true;

                                        GetOnePassNCCode(finishingWayCurrentContour, depthListX, packetAsG1, clearance, zFeed, ref _code);
                                    }
                                    else
                                    {
                                        foreach (string addDepth in addDepthList)
                                        {
                                            //Increment the tool on input
                                            if (toolCorrPos != "")
                                            {
                                                _code += "G10 L12 P" + toolCorrPos + " R" + addDepth + "\r\n";
                                                _code += "D" + toolCorrPos + "\r\n";
                                            }

                                            GetOnePassNCCode(finishingWayCurrentContour, depthListX, packetAsG1, clearance, zFeed, ref _code);

                                        }
                                        if (toolCorrPos != "")
                                        {
                                            _code += "G10 L12 P" + toolCorrPos + " R" + Reader.CommaToDot(halfOfToolDiameter) + "\r\n";
                                            _code += "D" + GetNCValue(SubOpDataBase.ToolAddresses.Tool.ToString()) + "\r\n";
                                        }

                                        onePass = true;
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // Any failure in this path ends generation for it. The message is logged
                        // with the panel name and also shown in a message box.
                        string err = lorleToLang.Message_ContourFinishError;
                        myMessage.SetMessage(PanelName, err, 600);
                        ShowMessageBoxEventFire(this, new EventArgs(), PanelName, err + "\r\n" + lorleToLang.Message_Contact);
                    }
                    break;
                case (int)ContourFinishingPanelBase.eContourOffsetCalc.CalculateOffsetInside:

                    try
                    {
                        // In this path the tool radius is added to the radial width, for example 2
                        // becomes 7 with a 10 mm tool, because the offsets below are measured from
                        // the original contour.
                        GetCutRadialIfOnePass(ref cutRadial,  ref depthOfCutRadial, toolDia, halfOfToolDiameter);

                        // Offsets as increments. The first is additionalRadius and each later one
                        // adds depthOfCutRadial to the previous offset. Example: additionalRadius
                        // 5.5, cutRadial 7 and step 1 give the list 5.5, 1, so the offsets reach
                        // 5.5 and 6.5. With one pass the loop adds nothing and the list holds only
                        // the tool radius.
                        List<double> cutDepths = new List<double> { };
                        cutDepths.Add(additionalRadius);
                        for (var i = additionalRadius; i <= cutRadial - depthOfCutRadial; i += depthOfCutRadial)
                        {
                            cutDepths.Add(depthOfCutRadial);
                        }
                        Abandon abandon = new Abandon(AxS);

                        AbandonMethods abm = new AbandonMethods(FirstAxis, SecondAxis);

                        // Unlike the internal path there is no null or step-roughing check here,
                        // so a pocket list must have been stored before generating.
                        for (int l = 0; l < convertedPocketNCCodeList.Count; l++)
                        {
                            Boolean onePass = false;
                            List<ContourLine> finishingWayLocalContour = new List<ContourLine>();

                            G2G3ToG1 g2g3ToG1 = new G2G3ToG1(FirstAxis, SecondAxis);
                            double realOverLap = 0;
                            if (GetNCValue(EAddresses.ApproachOverlap.ToString()) != "")
                            {
                                realOverLap = Reader.ToDoubleFromString(GetNCValue(EAddresses.ApproachOverlap.ToString()));
                            }

                            var approachId = GetApproachId();

                            #region contourTracking
                            // Tracking word from the input. It may be swapped left/right below for
                            // the opposite direction.
                            var contourTracking = GetNCWord(EAddresses.G4142.ToString());
                            var packetAsG1 = curvatureQ > 0;
                            List<List<ContourLine>> completeContourList = new List<List<ContourLine>>();

                            if (WindowInput[EAddresses.G4142.ToString()].NCWord != EAddresses.OnContour.ToString())
                            {
                                bool isInsideOutsideTracking = false;
                                // Inside and outside tracking can leave an offset contour open, so
                                // those cases close it by appending the first point.
                                if (WindowInput[EAddresses.G4142.ToString()].NCWord == EAddresses.InSide.ToString()
                                    || WindowInput[EAddresses.G4142.ToString()].NCWord == EAddresses.Outside.ToString())
                                {
                                    isInsideOutsideTracking = true;
                                }

                                bool isOppositeDirection = false;
                                if (WindowInput[EAddresses.Direction.ToString()].NCWord == EAddresses.OPPOSITE.ToString())
                                {
                                    isOppositeDirection = true;

                                    if (GetNCWord(EAddresses.G4142.ToString()) == EAddresses.Left.ToString())
                                    {
                                        contourTracking = EAddresses.Right.ToString();
                                    }
                                    else if (GetNCWord(EAddresses.G4142.ToString()) == EAddresses.Right.ToString())
                                    {
                                        contourTracking = EAddresses.Left.ToString();
                                    }
                                }

                                double g41g42Val = 1d;

                                // myContourList[0] holds the cloned source contour. Each offset is
                                // appended, so myContourList[i] is always the contour that offset
                                // i starts from.
                                List<List<NC_input>> myContourList = new List<List<NC_input>>();
                                List<List<ContourLine>> sourceContourList = new List<List<ContourLine>>();

                                MachinePostProc.ListClone cloner = new MachinePostProc.ListClone();
                                // The clone is what gets offset, leaving the stored pocket contour
                                // as the input for the orientation check below.
                                List<ContourLine> currentLocalContour = cloner.GetListClone(convertedPocketNCCodeList[l]);

                                sourceContourList.Add(currentLocalContour);
                                myContourList = ConvertToObject(sourceContourList);

                                #region Get G41 / G42 direction

                                string errorMsgOrientation = "";

                                // The orientation of the stored contour and the tracking word give
                                // the G41/G42 value. Automatic direction replaces it with 40.
                                int OrientationByFirstSecondValues = abm.GetOrientationOfPolygon(convertedPocketNCCodeList[l], ref errorMsgOrientation);
                                SendErrMsg(errorMsgOrientation);

                                bool isUsingAutomaticUpDirOfContour = false;
                                double g41g42Value = abm.GetG41G42Val(OrientationByFirstSecondValues, contourTracking, ref isUsingAutomaticUpDirOfContour);

                                if (isUsingAutomaticUpDirOfContour)
                                {
                                    g41g42Value = 40d;
                                }


                                #endregion

                                //if G41 then do not reverse the second contours, all other contours has to be reversed

                                bool isStandart = false;
                                // Only the value 41 makes xGenerateOffset run in standard
                                // direction. 40, 42 and any other value use the other direction.
                                if (g41g42Value == 41d)
                                {
                                    isStandart = true;
                                }

                                // An exact comparison of doubles. It is equal when
                                // additionalRadius is the tool radius alone, which covers one pass
                                // and an empty side allowance.
                                if (cutDepths[0] == halfOfToolDiameter)//first offset is equal to the tool radius, then it is Side finishing 
                                {

                                    for (int i = 0; i < cutDepths.Count; i++)
                                    {

                                        List<NC_input> tempNCInputs = new List<NC_input>();

                                        // Offsets the previous contour by this increment. The
                                        // result is appended to myContourList so the next
                                        // increment starts from it.
                                        OffsetCalc.xGenerateOffset(myContourList[i], cutDepths[i], tolerance, isStandart, ref tempNCInputs);

                                        finishingWayLocalContour = ConvertToContourLine(tempNCInputs);

                                        myContourList.Add(tempNCInputs);

                                        // Offset 0 is the tool radius alone. It only serves as the
                                        // start of the chain and is not cut. Later offsets get
                                        // approach moves with the on-contour word placed before
                                        // the tracking word.
                                        if (i != 0)
                                        {
                                            if (isInsideOutsideTracking)
                                            {
                                                CloseAccidentallyOpenedByOffsetContours(ref finishingWayLocalContour);
                                            }


                                            DropSameCoordinates(ref finishingWayLocalContour);

                                            string errorMsg = "";
                                            abandon.AddAbandon(ref finishingWayLocalContour, EAddresses.OnContour.ToString() + contourTracking, g1Time, addAbandon, isG3, isG2, approachType, approachId, realOverLap,
                                                isOppositeDirection, g41g42Val, direction, true, T, ref errorMsg);
                                            SendErrMsg(errorMsg);
                                            if (packetAsG1)
                                            {
                                                errorMsg = "";
                                                finishingWayLocalContour = g2g3ToG1.GetContourG1Code(finishingWayLocalContour, packetAsG1, curvatureQ, ref errorMsg);
                                                SendErrMsg(errorMsg);
                                            }
                                            completeContourList.Add(finishingWayLocalContour);
                                        }
                                    }
                                    // Reversing puts the outermost offset first, so the cuts work
                                    // inward. The source contour is then appended as the last
                                    // pass.
                                    completeContourList.Reverse();
                                    // The last pass uses the stored pocket contour with the plain
                                    // tracking word, not the on-contour prefixed word.
                                    finishingWayLocalContour = convertedPocketNCCodeList[l];

                                    if (isInsideOutsideTracking)
                                    {
                                        CloseAccidentallyOpenedByOffsetContours(ref finishingWayLocalContour);
                                    }
                                    DropSameCoordinates(ref finishingWayLocalContour);
                                    string errorMsg1 = "";
                                    // For one pass this is the path that the one-pass branch below
                                    // writes, because it is the last value assigned to
                                    // finishingWayLocalContour.
                                    abandon.AddAbandon(ref finishingWayLocalContour, contourTracking, g1Time, addAbandon, isG3, isG2, approachType, approachId, realOverLap,
                                        isOppositeDirection, g41g42Val, direction, true, T, ref errorMsg1);
                                    SendErrMsg(errorMsg1);
                                    if (packetAsG1)
                                    {
                                        errorMsg1 = "";
                                        finishingWayLocalContour = g2g3ToG1.GetContourG1Code(finishingWayLocalContour, packetAsG1, curvatureQ, ref errorMsg1);
                                        SendErrMsg(errorMsg1);
                                    }
                                    completeContourList.Add(finishingWayLocalContour);
                                }
                                else //first offset contains a side allowance, then it is Radial finishing
                                {
                                    // With a side allowance, every offset is cut, including the
                                    // first, and no pass on the source contour is added.
                                    for (int i = 0; i < cutDepths.Count; i++)
                                    {

                                        List<NC_input> tempNCInputs = new List<NC_input>();

                                        OffsetCalc.xGenerateOffset(myContourList[i], cutDepths[i], tolerance, isStandart, ref tempNCInputs);

                                        finishingWayLocalContour = ConvertToContourLine(tempNCInputs);

                                        myContourList.Add(tempNCInputs);


                                        if (isInsideOutsideTracking)
                                        {
                                            CloseAccidentallyOpenedByOffsetContours(ref finishingWayLocalContour);
                                        }

                                        DropSameCoordinates(ref finishingWayLocalContour);

                                        string errorMsg = "";
                                        abandon.AddAbandon(ref finishingWayLocalContour, EAddresses.OnContour.ToString() + contourTracking, g1Time, addAbandon, isG3, isG2, approachType, approachId, realOverLap,
                                            isOppositeDirection, g41g42Val, direction, true, T, ref errorMsg);
                                        SendErrMsg(errorMsg);
                                        if (packetAsG1)
                                        {
                                            errorMsg = "";
                                            finishingWayLocalContour = g2g3ToG1.GetContourG1Code(finishingWayLocalContour, packetAsG1, curvatureQ, ref errorMsg);
                                            SendErrMsg(errorMsg);
                                        }
                                        completeContourList.Add(finishingWayLocalContour);
                                    }
                                    // Reversed so the largest offset is cut first.
                                    completeContourList.Reverse();

                                }
                            }
                            else
                            {
                                // On-contour tracking uses the stored contour as it is, reversed
                                // only for the opposite direction. Arc-to-G1 conversion runs only
                                // in that reversed case.
                                if (WindowInput[EAddresses.G4142.ToString()].NCWord == EAddresses.OnContour.ToString())
                                {
                                    finishingWayLocalContour.AddRange(convertedPocketNCCodeList[l]);
                                    if (WindowInput[EAddresses.Direction.ToString()].NCWord == EAddresses.OPPOSITE.ToString())
                                    {
                                        double m_TAPER_OFFSET_TYPE = 40;
                                        ReverseContour rcontour = new ReverseContour(finishingWayLocalContour, m_TAPER_OFFSET_TYPE, AxS.FirstAxis, AxS.SecondAxis);
                                        finishingWayLocalContour = rcontour.ReverseThisContour(finishingWayLocalContour, m_TAPER_OFFSET_TYPE);
                                        if (packetAsG1)
                                        {
                                            string t = "";
                                            finishingWayLocalContour = g2g3ToG1.GetContourG1Code(finishingWayLocalContour, packetAsG1, curvatureQ, ref t);
                                            SendErrMsg(t);
                                        }
                                    }
                                    completeContourList.Add(finishingWayLocalContour);
                                }
                            }
                            // Positions over the first point of the last path built above and then
                            // at clearance. Every pass repositions itself again in
                            // GetOnePassNCCode.
                            _code += "G0 " + FirstAxis + Reader.CommaToDot(finishingWayLocalContour[0].CurrentContour[FirstAxis]) + " " + SecondAxis + Reader.CommaToDot(finishingWayLocalContour[0].CurrentContour[SecondAxis]) + "\r\n";
                            _code += "G0 " + WorkingAxis + Reader.CommaToDot(clearance) + " \r\n";
                            // One pass writes only the last path built. Multiple cuts write every
                            // path in completeContourList in its reversed order.
                            while (false == onePass)
                            {
                                if (WindowInput[EAddresses.Strategy.ToString()].NCWord == EAddresses.OnePass.ToString())
                                {
                                    onePass = true;

                                    GetOnePassNCCode(finishingWayLocalContour, depthListX, packetAsG1, clearance, zFeed, ref _code);
                                }
                                else
                                {
                                    foreach (List<ContourLine> finishingWayContour in completeContourList)
                                    {
                                        GetOnePassNCCode(finishingWayContour, depthListX, packetAsG1, clearance, zFeed, ref _code);
                                    }
                                    onePass = true;
                                }
                            }
                            #endregion
                        }
                    }
                    catch (Exception)
                    {
                        // Same handling as the internal path: the remaining contours are skipped
                        // and an error message is logged and shown.
                        string err = lorleToLang.Message_ContourFinishError;
                        myMessage.SetMessage(PanelName, err, 600);
                        ShowMessageBoxEventFire(this, new EventArgs(), PanelName, err + "\r\n" + lorleToLang.Message_Contact);
                    }
                    break;

                case (int)ContourFinishingPanelBase.eContourOffsetCalc.CalculateAndConvertOffsetInside:

                    try
                    {
                        // Radial width without the tool radius, because the offsets here are
                        // absolute distances that already start at additionalRadius.
                        GetCutRadialIfOnePass(ref cutRadial, ref depthOfCutRadial, toolDia, 0d);

                        // Offsets as absolute distances from the source contour. Example:
                        // additionalRadius 5.5, radial width 2 and step 1 give 5.5 and 6.5, since
                        // the loop stops once i reaches 2 - 1 + 5.5 = 6.5. With one pass the list
                        // holds only the tool radius.
                        List<double> cutDepths = new List<double> { };
                        cutDepths.Add(additionalRadius);
                        for (var i = additionalRadius; i < cutRadial - depthOfCutRadial + additionalRadius; i += depthOfCutRadial)
                        {
                            cutDepths.Add(cutDepths.Last() + depthOfCutRadial);
                        }
                        Abandon abandon = new Abandon(AxS);

                        AbandonMethods abm = new AbandonMethods(FirstAxis, SecondAxis);

                        for (int l = 0; l < convertedPocketNCCodeList.Count; l++)
                        {
                            // This path has no one-pass branch. The contents of
                            // completeContourList alone decide how many passes are written.
                            List<ContourLine> finishingWayLocalContour = new List<ContourLine>();

                            G2G3ToG1 g2g3ToG1 = new G2G3ToG1(FirstAxis, SecondAxis);
                            double realOverLap = 0;
                            if (GetNCValue(EAddresses.ApproachOverlap.ToString()) != "")
                            {
                                realOverLap = Reader.ToDoubleFromString(GetNCValue(EAddresses.ApproachOverlap.ToString()));
                            }

                            var approachId = GetApproachId();

                            #region contourTracking
                            var contourTracking = GetNCWord(EAddresses.G4142.ToString());
                            var packetAsG1 = curvatureQ > 0;
                            List<List<ContourLine>> completeContourList = new List<List<ContourLine>>();

                            if (WindowInput[EAddresses.G4142.ToString()].NCWord != EAddresses.OnContour.ToString())
                            {
                                bool isInsideOutsideTracking = false;
                                if (WindowInput[EAddresses.G4142.ToString()].NCWord == EAddresses.InSide.ToString()
                                    || WindowInput[EAddresses.G4142.ToString()].NCWord == EAddresses.Outside.ToString())
                                {
                                    isInsideOutsideTracking = true;
                                }

                                bool isOppositeDirection = false;
                                if (WindowInput[EAddresses.Direction.ToString()].NCWord == EAddresses.OPPOSITE.ToString())
                                {
                                    isOppositeDirection = true;

                                    if (GetNCWord(EAddresses.G4142.ToString()) == EAddresses.Left.ToString())
                                    {
                                        contourTracking = EAddresses.Right.ToString();
                                    }
                                    else if (GetNCWord(EAddresses.G4142.ToString()) == EAddresses.Right.ToString())
                                    {
                                        contourTracking = EAddresses.Left.ToString();
                                    }
                                }

                                double g41g42Val = 1d;

                                List<List<ContourLine>> offsetContourList = new List<List<ContourLine>>();

                                MachinePostProc.ListClone cloner = new MachinePostProc.ListClone();
                                // offsetContourList[0] is this clone. Every offset below is
                                // computed from it, and later entries are only collected.
                                List<ContourLine> currentLocalContour = cloner.GetListClone(convertedPocketNCCodeList[l]);

                                offsetContourList.Add(currentLocalContour);

                                #region Get G41 / G42 direction

                                string errorMsgOrientation = "";

                                int OrientationByFirstSecondValues = abm.GetOrientationOfPolygon(convertedPocketNCCodeList[l], ref errorMsgOrientation);
                                SendErrMsg(errorMsgOrientation);

                                bool isUsingAutomaticUpDirOfContour = false;
                                double g41g42Value = abm.GetG41G42Val(OrientationByFirstSecondValues, contourTracking, ref isUsingAutomaticUpDirOfContour);

                                // isStandart is true only when the value is 41, as in the other
                                // offset path. Automatic direction sets 40, which keeps it false.
                                bool isStandart = false;
                                if (isUsingAutomaticUpDirOfContour)
                                {
                                    g41g42Value = 40d;
                                }


                                #endregion

                                if (g41g42Value == 41d)
                                {
                                    isStandart = true;
                                }

                                if (cutDepths[0] == halfOfToolDiameter)//first offset is equal to the tool radius, then it is Side finishing 
                                {

                                    // Side finishing: offset 0 equals the tool radius and is not
                                    // cut. Each later distance is offset from the source clone and
                                    // gets on-contour approach moves.
                                    for (int i = 0; i < cutDepths.Count; i++)
                                    {
                                        SimpleContour simpleContour = new SimpleContour(AxS);
                                        // Always offsets the source clone by the absolute
                                        // distance, so an error in one offset does not carry over
                                        // into the next.
                                        finishingWayLocalContour = simpleContour.CalculateContour(offsetContourList[0], cutDepths[i], isStandart, false, true);

                                        if (isInsideOutsideTracking)
                                        {
                                            CloseAccidentallyOpenedByOffsetContours(ref finishingWayLocalContour);
                                        }

                                        // A copy is stored before DropSameCoordinates and
                                        // AddAbandon change finishingWayLocalContour.
                                        List<ContourLine> offsetContour = new List<ContourLine>(finishingWayLocalContour);
                                        offsetContourList.Add(offsetContour);

                                        if (i != 0)
                                        {
                                            DropSameCoordinates(ref finishingWayLocalContour);

                                            string errorMsg = "";
                                            abandon.AddAbandon(ref finishingWayLocalContour, EAddresses.OnContour.ToString() + contourTracking, g1Time, addAbandon, isG3, isG2, approachType, approachId, realOverLap,
                                                isOppositeDirection, g41g42Val, direction, true, T, ref errorMsg);
                                            SendErrMsg(errorMsg);
                                            if (packetAsG1)
                                            {
                                                errorMsg = "";
                                                finishingWayLocalContour = g2g3ToG1.GetContourG1Code(finishingWayLocalContour, packetAsG1, curvatureQ, ref errorMsg);
                                                SendErrMsg(errorMsg);
                                            }
                                            completeContourList.Add(finishingWayLocalContour);
                                        }
                                    }
                                    completeContourList.Reverse();
                                    // The final pass runs on a new list holding the clone's
                                    // elements, so the approach moves are not added to
                                    // offsetContourList[0].
                                    var localContourx = new List<ContourLine>(offsetContourList[0]);

                                    if (isInsideOutsideTracking)
                                    {
                                        CloseAccidentallyOpenedByOffsetContours(ref localContourx);
                                    }
                                    DropSameCoordinates(ref localContourx);
                                    string errorMsg1 = "";
                                    abandon.AddAbandon(ref localContourx, contourTracking, g1Time, addAbandon, isG3, isG2, approachType, approachId, realOverLap,
                                        isOppositeDirection, g41g42Val, direction, true, T, ref errorMsg1);
                                    SendErrMsg(errorMsg1);
                                    if (packetAsG1)
                                    {
                                        errorMsg1 = "";
                                        localContourx = g2g3ToG1.GetContourG1Code(localContourx, packetAsG1, curvatureQ, ref errorMsg1);
                                        SendErrMsg(errorMsg1);
                                    }
                                    completeContourList.Add(localContourx);
                                }
                                else //first offset contains a side allowance, then it is Radial finishing
                                {
                                    // Radial finishing: every distance, including the first with
                                    // the side allowance, becomes a cut, with the largest cut
                                    // first after reversal.
                                    for (int i = 0; i < cutDepths.Count; i++)
                                    {
                                        SimpleContour simpleContour = new SimpleContour(AxS);
                                        finishingWayLocalContour = simpleContour.CalculateContour(offsetContourList[0], cutDepths[i], isStandart, false, true);

                                        if (isInsideOutsideTracking)
                                        {
                                            CloseAccidentallyOpenedByOffsetContours(ref finishingWayLocalContour);
                                        }

                                        List<ContourLine> offsetContour = new List<ContourLine>(finishingWayLocalContour);
                                        offsetContourList.Add(offsetContour);

                                        DropSameCoordinates(ref finishingWayLocalContour);

                                        string errorMsg = "";
                                        abandon.AddAbandon(ref finishingWayLocalContour, EAddresses.OnContour.ToString() + contourTracking, g1Time, addAbandon, isG3, isG2, approachType, approachId, realOverLap,
                                            isOppositeDirection, g41g42Val, direction, true, T, ref errorMsg);
                                        SendErrMsg(errorMsg);
                                        if (packetAsG1)
                                        {
                                            string t = "";
                                            finishingWayLocalContour = g2g3ToG1.GetContourG1Code(finishingWayLocalContour, packetAsG1, curvatureQ, ref t);
                                            SendErrMsg(t);
                                        }
                                        completeContourList.Add(finishingWayLocalContour);
                                    }
                                    completeContourList.Reverse();

                                }
                            }
                            else
                            {
                                if (WindowInput[EAddresses.G4142.ToString()].NCWord == EAddresses.OnContour.ToString())
                                {
                                    finishingWayLocalContour.AddRange(convertedPocketNCCodeList[l]);
                                    if (WindowInput[EAddresses.Direction.ToString()].NCWord == EAddresses.OPPOSITE.ToString())
                                    {
                                        double m_TAPER_OFFSET_TYPE = 40;
                                        ReverseContour rcontour = new ReverseContour(finishingWayLocalContour, m_TAPER_OFFSET_TYPE, AxS.FirstAxis, AxS.SecondAxis);
                                        finishingWayLocalContour = rcontour.ReverseThisContour(finishingWayLocalContour, m_TAPER_OFFSET_TYPE);
                                        if (packetAsG1)
                                        {
                                            string t = "";
                                            finishingWayLocalContour = g2g3ToG1.GetContourG1Code(finishingWayLocalContour, packetAsG1, curvatureQ, ref t);
                                            SendErrMsg(t);
                                        }
                                    }
                                    completeContourList.Add(finishingWayLocalContour);
                                }
                            }
                            // Positions over the first point of the first path to be cut, which
                            // after reversal is the outermost offset.
                            _code += "G0 " + FirstAxis + Reader.CommaToDot(completeContourList[0][0].CurrentContour[FirstAxis]) + " " + SecondAxis + Reader.CommaToDot(completeContourList[0][0].CurrentContour[SecondAxis]) + "\r\n";
                            _code += "G0 " + WorkingAxis + Reader.CommaToDot(clearance) + " \r\n";
                            // Writes every collected path in order, each at all depths in
                            // depthListX.
                            foreach (List<ContourLine> finishingWayContour in completeContourList)
                            {
                                GetOnePassNCCode(finishingWayContour, depthListX, packetAsG1, clearance, zFeed, ref _code);
                            }
                            #endregion
                        }
                    }
                    catch (Exception)
                    {
                        // Same handling as the other paths: the remaining contours are skipped and
                        // an error message is logged and shown.
                        string err = lorleToLang.Message_ContourFinishError;
                        myMessage.SetMessage(PanelName, err, 600);
                        ShowMessageBoxEventFire(this, new EventArgs(), PanelName, err + "\r\n" + lorleToLang.Message_Contact);
                    }
                    break;

                default:

                    break;
            }

            return _code;
        }

        /// <summary>
        /// Returns the entered approach id, or -1 when the box is empty or the text does not parse
        /// as an integer.
        /// </summary>
        private int GetApproachId()
        {
            int approachId = -1;
            if (GetNCValue(EAddresses.ApproachId.ToString()) != "")
            {
                if (!Reader.ToIntFromString(GetNCValue(EAddresses.ApproachId.ToString()), ref approachId))
                {
                    approachId = -1;
                }
            }
            return approachId;
        }

        /// <summary>
        /// Changes the outputs only for multiple cuts. For one pass both stay at the caller's 0.
        /// The radial width gets additionalRadius added, and the radial depth is the percentage of
        /// the diameter rounded to 3 decimals, for example 99 % of 10 mm gives 9.9.
        /// </summary>
        private void GetCutRadialIfOnePass(ref double cutRadial, ref double depthOfCutRadial,
            double diameter, double additionalRadius)
        {
            if (WindowInput[EAddresses.Strategy.ToString()].NCWord != EAddresses.OnePass.ToString())
            {
                // 99 is used when the radial depth box is empty, matching the maximum named in
                // that input's help text.
                var maxPossibleCutRadial = 99d;
                if (GetNCValue(EAddresses.CutRadial.ToString()) != "")
                {
                    cutRadial = Reader.ToDoubleFromString(GetNCValue(EAddresses.CutRadial.ToString())) + additionalRadius;
                }
                if (GetNCValue(EAddresses.DepthOfCutRadial.ToString()) != "")
                {
                    maxPossibleCutRadial = Reader.ToDoubleFromString(GetNCValue(EAddresses.DepthOfCutRadial.ToString()));
                }
                depthOfCutRadial = (Reader.Rounder(((maxPossibleCutRadial * 0.01 * diameter)), 3));
            }
        }

        /// <summary>
        /// Closes a contour whose first and last points differ in either axis by appending the
        /// first element again. The comparison is exact, so a difference of 0.0001 also adds the
        /// closing element.
        /// </summary>
        private void CloseAccidentallyOpenedByOffsetContours(ref List<ContourLine> currentContour)
        {
            if ((currentContour[0].CurrentContour[FirstAxis] != currentContour[currentContour.Count - 1].CurrentContour[FirstAxis]) ||
                (currentContour[0].CurrentContour[SecondAxis] != currentContour[currentContour.Count - 1].CurrentContour[SecondAxis]))
            {
                // Inserting at Count appends, so the same ContourLine object is both the first and
                // the last element.
                currentContour.Insert(currentContour.Count, currentContour[0]);
            }
        }

        /// <summary>
        /// The bottom point plus the bottom allowance. For example, bottom -10 and allowance 0.2
        /// give -9.8. Text that does not parse leaves the bottom point unchanged.
        /// </summary>
        private double GetBottomValue()
        {
            double bottomValue = planes.CurrentContour[GeometryPanelInput.EWorkingPlaneAddress.bottomPoint.ToString()];
            var bottomAllowance = "0";
            if (GetNCValue(EAddresses.Bottom_Allowance.ToString()) != "")
            {
                bottomAllowance = GetNCValue(EAddresses.Bottom_Allowance.ToString());
            }
            double bottomValueAdd = 0;
            if (Reader.ToDoubleFromString(bottomAllowance, ref bottomValueAdd))
            {
                bottomValue = bottomValue + bottomValueAdd;
            }

            return bottomValue;
        }
        
        /// <summary>
        /// Writes one contour at each depth. For every depth it retracts, moves to the start,
        /// plunges, optionally switches smoothing on, writes the remaining elements and switches
        /// smoothing off. A final retract closes the contour. The first element is only used as the
        /// start position and is never written as a move.
        /// </summary>
        private void GetOnePassNCCode(List<ContourLine> currentContour, List<string> depthList, bool g2g3toG1isSelected,
            double clearance, double zFeed, ref string code)
        {

            foreach (string depth in depthList)
            {
                code += "G0 " + WorkingAxis + Reader.CommaToDot(clearance) + " \r\n";
                // A start element with extra text writes that text in place of the computed G0 to
                // its coordinates.
                if (currentContour[0].additionalText == null || currentContour[0].additionalText == "")
                {
                    code += "G0 " + FirstAxis + Reader.CommaToDot(currentContour[0].CurrentContour[FirstAxis]) + " " + SecondAxis + Reader.CommaToDot(currentContour[0].CurrentContour[SecondAxis]) + "\r\n";
                }
                else
                {
                    code += currentContour[0].additionalText + "\r\n";
                }
                // The Z feed is written only when it is above 0. Otherwise the plunge uses
                // whatever feed is active.
                if (zFeed > 0)
                {
                    code += "F" + Reader.CommaToDot(zFeed) + "\r\n";
                }

                // The depth string from the depth list is written as given, without comma
                // conversion.
                code += "G1 " + WorkingAxis + depth + "\r\n";

                // The Feedrate() line is written only after a plunge that had its own Z feed.
                if (zFeed > 0)
                {
                    code += Feedrate() + "\r\n";
                }

                
                // G1 conversion alone switches smoothing on even when the smoothing input is Off,
                // in which case Q2 is written, because only the fine choice selects Q3.
                if (g2g3toG1isSelected || (WindowInput[EAddresses.SmoothInterpolation.ToString()].NCWord != EAddresses.SmoothInterpolationOff.ToString()))
                {
                    if (WindowInput[EAddresses.SmoothInterpolation.ToString()].NCWord == EAddresses.SmoothInterpolation_Q3.ToString())
                    {
                        code += "G5.1 Q3 " + FirstAxis + "I0 " + SecondAxis + "I0" + "\r\n";
                    }
                    else
                    {
                        code += "G5.1 Q2 " + FirstAxis + "I0 " + SecondAxis + "I0" + "\r\n";
                    }
                }

                // Starts at index 1 because index 0 was used for the start move. Null elements are
                // skipped. Elements with extra text write that text instead of their coordinates.
                for (var i = 1; i < currentContour.Count; i++)
                {
                    if (currentContour[i] != null)
                    {
                        if (currentContour[i].additionalText == null || currentContour[i].additionalText == "")
                        {
                            code += Reader.JoinNCWord(currentContour[i].CurrentContour) + "\r\n";
                        }
                        else
                        {
                            code += currentContour[i].additionalText + "\r\n";
                        }
                    }
                }
                if (g2g3toG1isSelected || (WindowInput[EAddresses.SmoothInterpolation.ToString()].NCWord != EAddresses.SmoothInterpolationOff.ToString()))
                {
                    // Written whenever smoothing was switched on above.
                    code += "G5.1 Q0" + "\r\n";
                }
            }
            // One last retract after all depths, in addition to the retract that starts each
            // depth.
            code += "G0 " + WorkingAxis + Reader.CommaToDot(clearance) + "\r\n";
        }
        
        /// <summary>
        /// Receives a new contour from the pocket panel. It selects Open or Closed in the contour
        /// type combo, stores the plane values, and stores the contours as pocket or island list
        /// depending on isPocket. The approach id maximum is then updated from the new contours.
        /// </summary>
        public void PocketPanel_ContourChangedEventValue(object sender, EventArgs e, List<List<ContourLine>> pocketContourListForFinish, ContourLine iPlanes, bool isPocket, bool iOpened)
        {

            if (WindowInput.ContainsKey(EAddresses.ContourType.ToString()))
            {
                if (WindowInput[EAddresses.ContourType.ToString()] is InputDataComboBox)
                {
                    // Selecting the contour type can run the contour type handler, which updates
                    // the direction list and approach inputs for the new contour.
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
            // The planes must be set before GetOperationNCCode, which reads the working plane and
            // bottom point from them.
            planes = iPlanes;

            // Only one of the two lists is replaced per call, so pocket and island contours arrive
            // through separate calls.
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
                        double maxApproachId = 0;
                        // The maximum id is the number of elements of the first contour minus one,
                        // for example 12 elements give 11. A null or empty list gives 0.
                        if (pocketContourListForFinish != null && pocketContourListForFinish.Count > 0)
                        {
                            maxApproachId = pocketContourListForFinish[0].Count - 1;
                        }
                        (WindowInput[EAddresses.ApproachId.ToString()] as InputDataTextBox).UpdateInputDataTextBoxMaxValue(maxApproachId);
                    }
                }
            }
        }
    }
}
