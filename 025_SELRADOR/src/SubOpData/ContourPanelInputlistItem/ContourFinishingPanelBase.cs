/*
 * Builds the shared input panel for contour finishing operations. AddControls adds contour-type
 * and approach combo boxes, then calls the base controls, and chamferPos, fixed at construction,
 * decides which of these are hidden and preset. Callers then hand in contour data through
 * AddContours and AddPlanes. They use the Set... methods to relabel, refill, show or hide
 * WindowInput controls when the contour switches between open and closed, or when G4142 selects
 * OnContour. Protected helpers convert contours between ContourLine lists and RALNERIO.NC_input
 * lists through MachinePostProc.ListClone, and remove consecutive lines that repeat the same
 * rounded coordinates.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SELRADOR.SubOpData;
using SELRADOR.InputData;

namespace SELRADOR.SubOpData.ContourPanelInputlistItem
{
    /// <summary>
    /// Abstract; derived panels inherit the controls added here and the contour fields that
    /// AddContours and AddPlanes fill.
    /// </summary>
    public abstract class ContourFinishingPanelBase: SubOpDataBase
    {
        #region Enums, attributes and data

        /// <summary>
        /// Member names are turned into string keys with ToString(). They name WindowInput controls
        /// (ContourType, ApproachType, G4142, Direction, ApproachId and others) and the values of
        /// combo items (Open, Closed, ToLine, OnContour), so renaming a member changes the key that
        /// every lookup uses.
        /// </summary>
        public enum EAddresses
        {
            Diam,
            SMOOTHING,
            LOOPING,
            STEPOVER,
            HelicalRadius,
            Allowance,
            Increment,
            Tolerance,
            Numberofradiallines,
            Clearance,
            ApproachRadius,
            DepthOfCut,
            HelicalAlpha,
            STARTPOINT,
            FirstStartPoint,
            SecondStartPoint,
            HelicalFeed,
            Rapidfeed,
            G4142,
            InSide,
            Outside,
            OnContour,
            Strategy,
            DepthOfCutRadial,
            CutRadial,
            OnePass,
            MultiplePass,
            toolSlotNumber,
            ApproachType,
            DOWN,
            UP,
            Direction,
            ToLine,
            ToArc,
            ApproachId,
            ApproachOverlap,
            Side_Allowance,
            G1Accuracy,
            Left,
            Right,
            SmoothInterpolation,
            SmoothInterpolationOff,
            SmoothInterpolation_Q2,
            SmoothInterpolation_Q3,
            SAME,
            OPPOSITE,
            ContourType,
            Open,
            Closed,
            NrOfPasses,
            Bottom_Allowance,
            AdditionalLaserParam1,
            AdditionalLaserParam2,
            ApproachDirection,
            Arc,
            Tangential,
            ZFeed
        };

        /// <summary>
        /// AllEnabled, InSideAll and OutSideAll leave the contour type selectable. Every other
        /// value hides it and fixes it to Open or Closed. Only OutSideClosed also fixes the
        /// approach type.
        /// </summary>
        /// <summary>
        /// How the finishing contour's offset is made (setting NCTOffset): by the control (0),
        /// calculated here (1), calculated and converted (2)
        /// </summary>
        public enum eContourOffsetCalc
        {
            Internal = 0,
            CalculateOffsetInside = 1,
            CalculateAndConvertOffsetInside = 2,
        }

        /// <summary>
        /// The values that hide the contour type are resolved in SetContourTypeNCValue: ClosedAll,
        /// InSideClosed and OutSideClosed select Closed, while OpenedAll, OutSideOpened and
        /// InSideOpened select Open.
        /// </summary>
        public enum EChamFPos
        {
            AllEnabled,
            OutSideAll,
            InSideAll,
            ClosedAll,
            OpenedAll,
            
            OutSideClosed,
            OutSideOpened,
            InSideClosed,
            InSideOpened
        };

        /// <summary>
        /// Pocket and island contours as handed to AddContours, one inner list per contour; they
        /// start as empty lists, so reads before AddContours find no contours rather than null.
        /// </summary>
        protected List<List<ContourLine>> convertedPocketNCCodeList = new List< List<ContourLine>>();
        protected List<List<ContourLine>> convertedIslandNCCodeList = new List<List<ContourLine>>();
        /// <summary>
        /// Placeholder with an empty coordinate map and LineType.Default until AddPlanes replaces
        /// it.
        /// </summary>
        protected ContourLine planes = new ContourLine(new SortedList<string, double>(), ContourLine.LineType.Default);

        /// <summary>
        /// Set only by the constructor, so the hiding and presetting decided in AddControls stays
        /// the same for the panel's lifetime.
        /// </summary>
        public EChamFPos chamferPos { get; private set; }

        #endregion

        /// <summary>
        /// iTurningCycle goes straight to SubOpDataBase; only iChamferPos is kept here.
        /// </summary>
        public ContourFinishingPanelBase(SubPanelCtor iSpCTor, EChamFPos iChamferPos, bool iTurningCycle)
            : base(iSpCTor, iTurningCycle)
        {
            chamferPos = iChamferPos;
        }

        /// <summary>
        /// Defaults to EChamFPos.AllEnabled, so both the contour type and the approach type stay
        /// visible and selectable.
        /// </summary>
        public ContourFinishingPanelBase(SubPanelCtor iSpCtor, bool iTurningCycle)
            : this(iSpCtor, EChamFPos.AllEnabled, iTurningCycle)
        {

        }

        #region Common functions

        /// <summary>
        /// Adds this class's contour type and approach inputs before calling base.AddControls, so
        /// they are registered ahead of the base inputs.
        /// </summary>
        public override void AddControls(bool iEnabled)
        {
            #region ContourType
            //contour Type
            InputDataComboBox contourTypeNCComboBox = new InputDataComboBox(EAddresses.ContourType.ToString(),
                                               lorleToLang.ContourType,
                                               InputDataBase.eLinkType.NCNOTDirectAddress, InputDataBase.eTagType.Operation,
                                               new ComboListItemBase[]{new ComboListItemBase(lorleToLang.Opened, EAddresses.Open.ToString(), true, "DXF ", lorleToLang.OpenContourHelpText),
                                                                    new ComboListItemBase(lorleToLang.Closed, EAddresses.Closed.ToString(), true, "DXF ", lorleToLang.ClosedContourHelpText)});
            // The combo's items carry the values Open and Closed, which SetFinishingContourType
            // and SetContourTypeNCValue select by.
            AddInputControl(contourTypeNCComboBox);
          
            // Example: with InSideClosed the test passes, so the combo is hidden and
            // SetContourTypeNCValue selects Closed; with InSideAll the combo stays visible and no
            // value is forced here.
            if(chamferPos != EChamFPos.AllEnabled
                && chamferPos != EChamFPos.InSideAll
                && chamferPos != EChamFPos.OutSideAll)
            {
                contourTypeNCComboBox.Visible = false;
                SetContourTypeNCValue(contourTypeNCComboBox);
            }
                
            #endregion

            #region Approach

            #region ApproachRadius

            // DoubleGT0 limits the input to doubles above zero; the help text states a default of
            // 1 mm, composed from DefaultValue, the number 1 and Unit.mm.
            InputDataTextBox approachRadiusNCTextBox = new InputDataTextBox(EAddresses.ApproachRadius.ToString(), lorleToLang.ApproachRadius,
                                                         InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation,
                                                         false, false, false, false, false, "abandon_radius", 
                                                         lorleToLang.ApproachRadiusHelpText + "\r\n" + lorleToLang.DefaultValue + " " +Convert.ToString(1) + " " +Unit.mm,
                                                         InputDataTextBox.eValueType.DoubleGT0);
            AddInputControl(approachRadiusNCTextBox);
            #endregion

            #region ApproachType
            
            // Item values ToLine and ToArc are the strings SetApproachTypeNCValue selects by.
            InputDataComboBox approachTypeNCComboBox = new InputDataComboBox(EAddresses.ApproachType.ToString(),
                                                          lorleToLang.ApproachType,
                                                          InputDataBase.eLinkType.NCNOTDirectAddress, InputDataBase.eTagType.Operation,
                                                           new ComboListItemBase[]{
                                                           new ComboListItemBase(lorleToLang.Straight, EAddresses.ToLine.ToString(), true, "abandon_line", lorleToLang.LongestLineApproachHelpText),
                                                           new ComboListItemBase(lorleToLang.Pattern_Arc, EAddresses.ToArc.ToString(), true, "abandon_circle", lorleToLang.LongestArcApproachHelpText)});
            AddInputControl(approachTypeNCComboBox);

            // The hidden combo is preset to ToLine, so an outside closed contour always gets a
            // straight approach.
            if(chamferPos == EChamFPos.OutSideClosed)
            {
                approachTypeNCComboBox.Visible = false;
                SetApproachTypeNCValue(approachTypeNCComboBox);
            }
           
            #endregion


            #endregion

            base.AddControls(iEnabled);

            // Runs after base.AddControls so that a Diameter control added there is found; when no
            // Diameter control exists, nothing is marked required.
            if (this.WindowInput.ContainsKey(SubOpDataBase.ToolAddresses.Diameter.ToString()))
            {
                this.WindowInput[SubOpDataBase.ToolAddresses.Diameter.ToString()].Required = true;
            }
        }


        #region ContourType - Approach 

        #region ContourType

        /// <summary>
        /// Only reached for values that hide the combo; the three that do not end in Closed
        /// (OpenedAll, OutSideOpened, InSideOpened) fall to the else branch and select Open.
        /// </summary>
        private void SetContourTypeNCValue(InputDataComboBox comboBox)
        {
            if(chamferPos == EChamFPos.ClosedAll
                || chamferPos == EChamFPos.InSideClosed
                || chamferPos == EChamFPos.OutSideClosed)
            {
                comboBox.SetSelectedItem(EAddresses.Closed.ToString());
            }
            else
            {
                comboBox.SetSelectedItem(EAddresses.Open.ToString());
            }
        }

        /// <summary>
        /// Indexes WindowInput without a ContainsKey check, so it must be called after AddControls
        /// has added the ContourType combo.
        /// </summary>
        public void SetFinishingContourType(bool open)
        {
            if (open)
            {
                (this.WindowInput[EAddresses.ContourType.ToString()] as InputDataComboBox).SetSelectedItem(EAddresses.Open.ToString());
            }
            else
            {
                (this.WindowInput[EAddresses.ContourType.ToString()] as InputDataComboBox).SetSelectedItem(EAddresses.Closed.ToString());
            }
        }

        #endregion


        #region Approach

        /// <summary>
        /// Always selects ToLine; AddControls calls it only for OutSideClosed.
        /// </summary>
        private void SetApproachTypeNCValue(InputDataComboBox comboBox)
        {
            comboBox.SetSelectedItem(EAddresses.ToLine.ToString());
        }

        #endregion

        #endregion

        #region G41G42
        /// <summary>
        /// Builds three items in a fixed order: indexes 0 and 1 hold the two sides and index 2
        /// holds OnContour in both branches. Open contours get Left and Right, closed ones Inside
        /// and Outside. Virtual, so a derived panel can supply other items.
        /// </summary>
        public virtual ComboListItemBase[] GetG41G42Values(bool openedContour)
        {
            //Create list items
            ComboListItemBase[] listItems = new ComboListItemBase[3];

            if (openedContour)
            {
                //left
                listItems[0] = new ComboListItemBase(lorleToLang.Left, EAddresses.Left.ToString(), true, "G41", lorleToLang.RightMillingHelpText);
                //right
                listItems[1] = new ComboListItemBase(lorleToLang.Right, EAddresses.Right.ToString(), true, "G42", lorleToLang.LeftMillingHelpText);
                //on contour
                listItems[2] = new ComboListItemBase(lorleToLang.OnContour, EAddresses.OnContour.ToString(), true, "G40", lorleToLang.OnContourMillingHelpText);
            }
            else
            {
                //inside
                listItems[0] = new ComboListItemBase(lorleToLang.Inside, EAddresses.InSide.ToString(), true, "Inside_milling_2", lorleToLang.InSideHelpText);
                //outside
                listItems[1] = new ComboListItemBase(lorleToLang.Outside, EAddresses.Outside.ToString(), true, "Outside_milling_2", lorleToLang.OutsideHelpText);
                //on contour
                listItems[2] = new ComboListItemBase(lorleToLang.OnContour, EAddresses.OnContour.ToString(), true, "G40", lorleToLang.OnContourMillingHelpText);
            }

            return listItems;
        }


        /// <summary>
        /// Like GetG41G42Values but with only two items, no OnContour choice and laser help texts.
        /// </summary>
        public ComboListItemBase[] GetLaserG41G42Values(bool openedContour)
        {
            //Create list items
            ComboListItemBase[] listItems = new ComboListItemBase[2];

            if (openedContour)
            {
                //left
                listItems[0] = new ComboListItemBase(lorleToLang.Left, EAddresses.Left.ToString(), true, "DXF ", lorleToLang.Laser_LeftCuttingHelpText);
                //right
                listItems[1] = new ComboListItemBase(lorleToLang.Right, EAddresses.Right.ToString(), true, "DXF ", lorleToLang.Laser_RightCuttingHelpText);
            }
            else
            {
                //inside
                listItems[0] = new ComboListItemBase(lorleToLang.Inside, EAddresses.InSide.ToString(), true, "Inside_milling_2", lorleToLang.Laser_InsideHelpText);
                //outside
                listItems[1] = new ComboListItemBase(lorleToLang.Outside, EAddresses.Outside.ToString(), true, "Outside_milling_2", lorleToLang.Laser_OutsideHelpText);
            }

            return listItems;
        }
        #endregion

        #region Inputs

        /// <summary>
        /// Stores the caller's list references as they are, without copying, so later changes to
        /// those lists are seen here; passing null replaces the empty defaults with null.
        /// </summary>
        public void AddContours(List<List<ContourLine>> pocketContour, List<List<ContourLine>> Islandcontour)
        {
            convertedPocketNCCodeList = pocketContour;
            convertedIslandNCCodeList = Islandcontour;
        }

        /// <summary>
        /// Replaces the placeholder planes line with the caller's instance.
        /// </summary>
        public void AddPlanes(ContourLine iPlanes)
        {
            planes = iPlanes;
        }

        #endregion

        #region NCCode

        public override string GetOperationNCCode()
        {
            return "";
        }

        #endregion

        #region Visibility Checks


        /// <summary>
        /// When G4142 is set to OnContour, the Direction combo always gets the open-contour data
        /// source, whatever openedContour says; otherwise it follows openedContour. The G4142
        /// control is read without checking that it exists, so whenever a Direction combo is
        /// present a G4142 control must be too.
        /// </summary>
        public void SetMillingDirectionText(bool openedContour)
        {
            if (this.WindowInput != null)
            {
                if (this.WindowInput.ContainsKey(EAddresses.Direction.ToString()))
                {
                    if (this.WindowInput[EAddresses.Direction.ToString()] is InputDataComboBox)
                    {
                        InputDataComboBox approachTypeNCComboBox = this.WindowInput[EAddresses.Direction.ToString()] as InputDataComboBox;
                        if (this.WindowInput[EAddresses.G4142.ToString()].NCWord != EAddresses.OnContour.ToString())
                        {
                            approachTypeNCComboBox.SetDefaultDataSource(openedContour);
                        }
                        else
                        {
                            approachTypeNCComboBox.SetDefaultDataSource(true);
                        }
                    }
                }
            }
        }
    
        /// <summary>
        /// Swaps the G4142 combo between its two item sets and renames its label: ContourTracking
        /// for open contours, MillingLocation for closed ones.
        /// </summary>
        public void SetG41G42Values(bool openedContour)
        {
            if (this.WindowInput != null)
            {
                if (this.WindowInput.ContainsKey(EAddresses.G4142.ToString()))
                {
                    if (this.WindowInput[EAddresses.G4142.ToString()] is InputDataComboBox)
                    {
                        InputDataComboBox millingTypeNCComboBox = this.WindowInput[EAddresses.G4142.ToString()] as InputDataComboBox;
                        millingTypeNCComboBox.SetDefaultDataSource(openedContour);
                        if (openedContour)
                        {
                            millingTypeNCComboBox.LabelText = lorleToLang.ContourTracking;
                        }
                        else
                        {
                            millingTypeNCComboBox.LabelText = lorleToLang.MillingLocation;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// ApproachId shows only for a closed contour whose G4142 word is not OnContour. For
        /// example, closed with Inside shows it, while closed with OnContour hides it. Requires
        /// WindowInput to be non-null and, when ApproachId exists, a G4142 control.
        /// </summary>
        public void SetVisibleApproachId(bool openedContour)
        {
            if (this.WindowInput.ContainsKey(EAddresses.ApproachId.ToString()))
            {
                if (openedContour || this.WindowInput[EAddresses.G4142.ToString()].NCWord == EAddresses.OnContour.ToString())
                {
                    this.WindowInput[EAddresses.ApproachId.ToString()].Visible = false;
                }
                else
                {
                    this.WindowInput[EAddresses.ApproachId.ToString()].Visible = true;
                }
            }
        }

        /// <summary>
        /// Same rule as SetVisibleApproachId, applied to the ApproachType combo.
        /// </summary>
        public void SetVisibleApproachType(bool openedContour)
        {
            if (this.WindowInput.ContainsKey(EAddresses.ApproachType.ToString()))
            {
                if (openedContour || this.WindowInput[EAddresses.G4142.ToString()].NCWord == EAddresses.OnContour.ToString())
                {
                    this.WindowInput[EAddresses.ApproachType.ToString()].Visible = false;
                }
                else
                {
                    this.WindowInput[EAddresses.ApproachType.ToString()].Visible = true;
                }
            }
        }

        /// <summary>
        /// The inverse of the two methods above: ApproachDirection shows only for an open contour
        /// not set to OnContour. So it is never visible together with ApproachId or ApproachType,
        /// and OnContour hides all three.
        /// </summary>
        public void SetVisibleApproachDirection(bool openedContour)
        {
            if (this.WindowInput.ContainsKey(EAddresses.ApproachDirection.ToString()))
            {
                if (!openedContour || this.WindowInput[EAddresses.G4142.ToString()].NCWord == EAddresses.OnContour.ToString())
                {
                    this.WindowInput[EAddresses.ApproachDirection.ToString()].Visible = false;
                }
                else
                {
                    this.WindowInput[EAddresses.ApproachDirection.ToString()].Visible = true;
                }
            }
        }

        /// <summary>
        /// Open contours reuse the overlap input as a contour extension; label, help text and help
        /// image are swapped together so they always describe the same meaning.
        /// </summary>
        public void SetApproachOverlapText(bool openedContour)
        {
            if (this.WindowInput != null)
            {
                if (this.WindowInput.ContainsKey(EAddresses.ApproachOverlap.ToString()))
                {
                    if (this.WindowInput[EAddresses.ApproachOverlap.ToString()] is InputDataTextBox)
                    {
                        InputDataTextBox overlapTextBox = this.WindowInput[EAddresses.ApproachOverlap.ToString()] as InputDataTextBox;
                        if (openedContour)
                        {
                            overlapTextBox.LabelText = lorleToLang.ContourExtension;
                            overlapTextBox.HelpTxt = lorleToLang.ContourExtensionHelpText;
                            overlapTextBox.HelpImage = "abandon_extension";
                        }
                        else
                        {
                            overlapTextBox.LabelText = lorleToLang.ApproachOverlap;
                            overlapTextBox.HelpTxt = lorleToLang.ApproachOverlapHelpText;
                            overlapTextBox.HelpImage = "abandon_overlap";
                        }
                    }
                }
            }
        }
        #endregion

        #region Converter

        /// <summary>
        /// Each converter creates its own ListClone, so no converter state is shared between calls.
        /// </summary>
        protected List<SortedList<string, double>> ConvertToStringDouble(List<RALNERIO.NC_input> contour)
        {
            MachinePostProc.ListClone convertTools = new MachinePostProc.ListClone();
            return convertTools.ToStringDoubleList(contour);
        }

        /// <summary>
        /// Copies the ListClone result into a new List&lt;ContourLine&gt;, so the caller owns the
        /// returned list.
        /// </summary>
        protected List<ContourLine> ConvertToContourLine(List< RALNERIO.NC_input> contour)
        {
            MachinePostProc.ListClone convertTools = new MachinePostProc.ListClone();
            List<ContourLine> returnContourLines = new List<ContourLine>();
            returnContourLines.AddRange(convertTools.ToContourLineList(contour));
            return returnContourLines;
        }

        /// <summary>
        /// Passes the panel's AxS to ListClone.ToObjectList along with the nested contour list.
        /// </summary>
        protected List<List<RALNERIO.NC_input>> ConvertToObject(List<List<ContourLine>> contour)
        {
            MachinePostProc.ListClone convertTools = new MachinePostProc.ListClone();
            return convertTools.ToObjectList(contour, AxS);
        }
        #endregion

        #region NC-Code validation

        /// <summary>
        /// Removes, in place, every line whose rounded FirstAxis and SecondAxis values equal those
        /// of the line before it, keeping the earlier line; a following line that isIJKCircle
        /// accepts is always kept. Every line needs both axis keys, and each compared next line
        /// also needs a G key, or the SortedList indexer throws.
        /// </summary>
        protected void DropSameCoordinates(ref List<ContourLine> ncCodeList)
        {
            if (ncCodeList.Count < 2)
                return;
            // Both coordinates pass through Reader.Rounder with this value before comparing, so
            // differences that the rounding removes count as equal.
            int Rounding = 4;
            for (int n = 0; n < ncCodeList.Count - 1; n++)
            {
                //compare current with next element
                if ((Reader.Rounder(ncCodeList[n].CurrentContour[FirstAxis], Rounding) == Reader.Rounder(ncCodeList[n + 1].CurrentContour[FirstAxis], Rounding))
                    && (Reader.Rounder(ncCodeList[n].CurrentContour[SecondAxis], Rounding) == Reader.Rounder(ncCodeList[n + 1].CurrentContour[SecondAxis], Rounding))
                    && !isIJKCircle(ncCodeList[n + 1]))
                {
                    // After a removal, n-- makes the loop test the same line against its new
                    // neighbour. For example, with A, B and C sharing rounded coordinates, n=0
                    // removes B, then A is compared with C and C is removed, leaving A.
                    ncCodeList.RemoveAt(n + 1);
                    n--;
                }
            }
        }
        /// <summary>
        /// Only G2 and G3 lines can qualify; the presence of R, Q and the two increment keys named
        /// by CircleData is passed to isCircleWithIJK, which makes the decision.
        /// </summary>
        private bool isIJKCircle(ContourLine ncCode)
        {
            if (ncCode.CurrentContour["G"] == 2 || ncCode.CurrentContour["G"] == 3)
            {

                CircleData cd = new CircleData(FirstAxis, SecondAxis);
                bool radiusExists = ncCode.CurrentContour.ContainsKey("R");
                bool quadrantExists = ncCode.CurrentContour.ContainsKey("Q");
                bool firstIncriExists = ncCode.CurrentContour.ContainsKey(cd.FirstInc);
                bool secIncriExists = ncCode.CurrentContour.ContainsKey(cd.SecondInc);

                if (cd.isCircleWithIJK(radiusExists, quadrantExists, firstIncriExists, secIncriExists))
                    return true;
            }
            return false;
        }

        #endregion

        #endregion

    }
}
