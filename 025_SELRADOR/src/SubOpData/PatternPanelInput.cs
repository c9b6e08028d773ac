/*
 * Builds the pattern sub-panel: the operation type given to the constructor decides which pattern
 * kinds are offered (points, polar points, circle, arc, lines, square, grid, coordinates, clone,
 * DXF features). AddControls fills patternList, creates the shared inputs and each pattern's
 * inputs, then registers each pattern's address sets for validation; picking an item in the Type
 * combo shows only that pattern's inputs. SetWindowInputs and FillGeometryInputs parse stored NC
 * text into CNCWord lists and fill the inputs. CalcPatternPositions, GetPatternWindowInputValues
 * and the G-code getters read back whichever pattern Type currently selects. The Clone object's
 * selection event is passed on through this panel's own event.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AlnoTo;
using TelmeDor;
using SELRADOR.InputData;
using SELRADOR.MachinePostProc;
using SELRADOR.MainCtrls;
using SELRADOR.Operations;
using SELRADOR.SubOpData.DXFPanelInputListItem;
using SELRADOR.SubOpData.Patterns;

namespace SELRADOR.SubOpData
{
    public class PatternPanelInput : SubOpDataBase
    {
        #region Enums
        /// <summary>
        /// Picks which pattern kinds the panel offers; the constructor turns it into the isContour,
        /// isArcGroove and isDrillingRadial flags, and Default sets none of them, so every pattern
        /// is offered.
        /// </summary>
        public enum eOperationType
        {
            Default,
            Contour,
            ArcGroove,
            DrillingRadial
        }
        #endregion

        #region Events
        /// <summary>
        /// Backing delegate for cloneSelectEventVal; it stays null until a handler subscribes,
        /// which CloneSelectEventFire checks.
        /// </summary>
        private Clone.CloneSelectEvent cloneSelectEvent;
        #endregion

        #region Properties
        /// <summary>
        /// Also used as the tag name that FillPatternInputs searches for to find the pattern block
        /// in geometry data.
        /// </summary>
        public override string SubOperationId { get { return "Pattern"; } }
        /// <summary>
        /// GetPatternComboList reads this flag to drop polar points, and EnableTypeInput reads it
        /// to lock the Type combo once Features is chosen.
        /// </summary>
        public bool IsGeometryPanelInList { get; set; } //ha már szerepel geometria panel a pattern panel előtt, akkor ne jelenjen meg a felületen a points option

        /// <summary>
        /// The constructor sets at most one of these three flags; they decide which patterns
        /// AddPatternList adds and which items GetPatternComboList offers.
        /// </summary>
        private bool isArcGroove;
        private bool isContour;
        private bool isDrillingRadial;

        /// <summary>
        /// Holds only the inputs created by the pattern objects, so visibility switching and Clear
        /// affect them and leave Z, Type and the Clear button alone.
        /// </summary>
        private List<InputDataBase> WindowInputList = new List<InputDataBase>();
        /// <summary>
        /// Pattern objects offered for this operation type; lookups stop at the first pattern whose
        /// SubTypeId or TypeId matches, so the order matters.
        /// </summary>
        private List<PatternBase> patternList = new List<PatternBase>();

        /// <summary>
        /// One object per pattern kind lives as long as the panel; patternList refers to a subset
        /// of them, while some members, such as GetRotatedandMovedPos reading circle, use these
        /// fields directly.
        /// </summary>
        private Points points = new Points(); //multi          
        private Circle circle = new Circle();
        private Line line = new Line();
        private Square square = new Square();
        private Coordinates coordiates = new Coordinates();
        private Clone clone = new Clone();
        private Features features = new Features();

        private List<string> NCPointList = new List<string>();
        private List<string> GeometryList = new List<string>();
        private eOperationType OperationType = eOperationType.ArcGroove;
        #endregion

        #region Add controls
        /// <summary>
        /// Passes false as the base's second constructor argument, which ToolPanelInput fills from
        /// its turning-cycle flag.
        /// </summary>
        public PatternPanelInput(SubPanelCtor iSpCtor, eOperationType iOperationType) : base(iSpCtor, false)
        {
            // Subscribed at construction, before any controls exist, so clone selections are
            // passed on from the start; myDispose removes this handler.
            clone.cloneSelectEventVal += Clone_cloneSelectEventVal;

            this.OperationType = iOperationType;
            // The tests compare enum names; the second branch checks against the name of
            // ArcGrooveOperation.eAddresses.ArcGroove, so it sets isArcGroove when the argument's
            // name is "ArcGroove". Default matches no branch and leaves all three flags false.
            if (OperationType.ToString() == eOperationType.Contour.ToString())
                isContour = true;
            else if (OperationType.ToString() == ArcGrooveOperation.eAddresses.ArcGroove.ToString())
                isArcGroove = true;
            else if (OperationType.ToString() == eOperationType.DrillingRadial.ToString())
                isDrillingRadial = true;
        }

        /// <summary>
        /// Passes on the Clone's original sender, so subscribers receive the Clone object as sender
        /// and not this panel.
        /// </summary>
        private void Clone_cloneSelectEventVal(object sender, EventArgs e)
        {
            CloneSelectEventFire(sender, e);
        }
        public event Clone.CloneSelectEvent cloneSelectEventVal
        {
            add { cloneSelectEvent += value; }
            remove { cloneSelectEvent -= value; }
        }
        private void CloneSelectEventFire(object sender, EventArgs e)
        {
            if (cloneSelectEvent != null)
                cloneSelectEvent(sender, e);
        }

        /// <summary>
        /// Reference comparison, so a caller holding a Clone can find the panel that owns it.
        /// </summary>
        public bool IsThisClone(Clone cl)
        {
            return (this.clone == cl);
        }

        /// <summary>
        /// The order is required: patternList must be filled before its inputs are created, the
        /// inputs must exist before AddValidationInputs registers their addresses, and the contour
        /// default needs the Pt1 input to exist already.
        /// </summary>
        public override void AddControls(bool iEnabled)
        {
            AddPatternList();
            AddPatternInputControls();
            SetControlsEnable(iEnabled);
            base.AddControls(iEnabled);
            AddValidationInputs();
            SetContourDefaultPatternPosition();
        }

        private void SetContourDefaultPatternPosition()
        {
            // Contour only: when both halves of Pt1 are empty they become 0 and 0, so the contour
            // starts at the origin by default; values that were already loaded are kept.
            if ((isContour) && ((WindowInput["Pt1"] as InputDataDoubleTextBox).NCValue == "") && ((WindowInput["Pt1"] as InputDataDoubleTextBox).NCValue2 == ""))
            {
                (WindowInput["Pt1"] as InputDataDoubleTextBox).NCValue = "0";
                (WindowInput["Pt1"] as InputDataDoubleTextBox).NCValue2 = "0";
            }
        }

        private void AddPatternList()
        {
            // Resulting sets: Default gets features, points, circle, line, square, coordinates and
            // clone; Contour gets points, circle, line, square and coordinates; ArcGroove gets
            // circle only; DrillingRadial gets points, square, coordinates and clone.
            if (patternList.Count == 0) //ne legyenek újra hozzáadva
            {
                if ((!isArcGroove) && (!isContour) && (!isDrillingRadial))
                    patternList.Add(features); //multi
                if (!isArcGroove)
                    patternList.Add(points); //multi          
                if (!isDrillingRadial)
                    patternList.Add(circle);
                if ((!isArcGroove) && (!isDrillingRadial))
                    patternList.Add(line);
                if (!isArcGroove)
                {
                    patternList.Add(square);
                    patternList.Add(coordiates);
                }
                if ((!isArcGroove) && (!isContour))
                    patternList.Add(clone);
            }
        }

        public void RefreshTypeSelectedItem()
        {
            ShowSelectedType();
        }
        /// <summary>
        /// Setting SelectedIndex to -1 and then back to the saved index lets the selection-change
        /// handling run again, which re-applies input visibility and the help image for the pattern
        /// that is already selected.
        /// </summary>
        private void ShowSelectedType()
        {
            if (WindowInput != null)
            {
                if (WindowInput.ContainsKey("Type"))
                {
                    int selectedIndex = (WindowInput["Type"] as InputDataComboBox).SelectedIndex;
                    (WindowInput["Type"] as InputDataComboBox).SelectedIndex = -1;
                    (WindowInput["Type"] as InputDataComboBox).SelectedIndex = selectedIndex;
                }
                if (IsFeatureCtrlAdded() && WindowInput["Type"].NCWord == features.TypeId)
                    ShowSelectedFeature(); //itt csak akkor fut le, amikor kiválasztjuk, hogy a feature displayt akarjuk látni, azaz amikor megváltozik a WindowInput["Type"] ÉS Value, azaz a felhasználótól függ, nem pedig a futatott programtól
            }
        }

        /// <summary>
        /// Creates the shared inputs first (the Z positioning plane on the working axis, the Clear
        /// button and the Type combo), then each pattern's inputs in patternList order, and adds
        /// each pattern input to WindowInputList as well.
        /// </summary>
        private void AddPatternInputControls()
        {
            AddInputControl(new InputDataTextBox("Z", lorleToLang.Drill_PositionPlane + " " + WorkingAxis, InputDataTextBox.eLinkType.NCDirectAddress, InputDataTextBox.eTagType.Pattern, false, false, false, false, false, "Pattern_rapid_posh", lorleToLang.Drill_PositionPlaneHelpText, InputDataTextBox.eValueType.DoubleAny));

            InputDataButton resetButton =
                new InputDataButton("SelectBtn", lorleToLang.Pattern, lorleToLang.Btn_Clear, "lorleTo_LOGO", "");
            resetButton.InputBtnClickValue += resetButton_Click;
            AddInputControl(resetButton);

            // The combo receives two item arrays, one built with the Features entry when
            // myParams.DXFFeatures is set and one built without it; SelectFeaturePattern later
            // picks between them through SetDefaultDataSource.
            InputDataComboBox cbox =
                new InputDataComboBox("Type", lorleToLang.Pattern_Type, InputDataComboBox.eLinkType.FuncGcode, InputDataComboBox.eTagType.Pattern, GetPatternComboList(myParams.DXFFeatures), GetPatternComboList(false), false);
            cbox.InputChangeValue += TypeCombo_InputChangeValue;
            AddInputControl(cbox);

            for (int i = 0; i < patternList.Count; i++)
            {
                // The feature combo's change handler is attached before SetFeatureList passes that
                // combo and the shared DXF feature data to Features by reference.
                if (patternList[i] is Features)
                {
                    InputDataComboBox featureCombo = FeatureInputCtrl(true);
                    featureCombo.InputChangeValue += FeatureCombo_InputChangeValue;
                    (patternList[i] as Features).SetFeatureList(ref FeatureList, ref FullDXFGraphObjList, ref dxfControl, ref featureCombo, ref OrigoPoint);
                }
  
                // Hands the machine's axis names to the pattern before its InputDataList is read
                // and added.
                patternList[i].AddIds(FirstAxis, SecondAxis, FirstRotaryAxis, SecondRotaryAxis);
                for (int j = 0; j < patternList[i].InputDataList.Count; j++)
                {
                    WindowInputList.Add(patternList[i].InputDataList[j]);
                    AddInputControl(patternList[i].InputDataList[j]);
                }
            }
            // Going from -1 to 0 makes the change handler run even if index 0 was already
            // selected, so after creation only the first pattern's inputs are visible.
            cbox.SelectedIndex = -1;
            cbox.SelectedIndex = 0;
        }

        /// <summary>
        /// Asks for confirmation through the save-query event; iDialogResultData starts as OK, and
        /// the inputs are cleared only if it is still OK after the call.
        /// </summary>
        private void resetButton_Click(object sender, EventArgs e)
        {
            DialogresultData.VELRETORDialogResultData iDialogResultData = DialogresultData.VELRETORDialogResultData.OK;
            CallWantToSaveEventFire(this, new EventArgs(), ref iDialogResultData, lorleToLang.Message_ConfirmClear, lorleToLang.Btn_Clear, TelmeDor.VELRETORMessageBoxButtons.OKCancel);
            if (iDialogResultData == DialogresultData.VELRETORDialogResultData.OK)
            {
                foreach (InputDataBase iInputData in WindowInputList)
                {
                    // Double text boxes hold two values and both are cleared; any input that is
                    // neither a double nor a single text box, such as a combo, keeps its value.
                    if (iInputData is InputDataDoubleTextBox)
                    {
                        (WindowInput[iInputData.Address] as InputDataDoubleTextBox).NCValue = "";
                        (WindowInput[iInputData.Address] as InputDataDoubleTextBox).NCValue2 = "";
                    }
                    else if (iInputData is InputDataTextBox)
                        WindowInput[iInputData.Address].NCValue = "";
                }
            }
        }

        /// <summary>
        /// Switches the Type combo between its item lists with and without Features. Turning
        /// features on moves the selection to the Features item; turning them off re-enables Type
        /// and moves a Features selection over to Points. Any exception is reported in the message
        /// area and a message box instead of being thrown on.
        /// </summary>
        public void SelectFeaturePattern(bool iSelectFeature)
        {
            try
            {
                if ((WindowInput != null) && WindowInput.ContainsKey("Type"))
                {
                    (WindowInput["Type"] as InputDataComboBox).SetDefaultDataSource(iSelectFeature);
                    if (!iSelectFeature)
                        EnableTypeInput(true);

                    InputDataComboBox comboBoxInput = (WindowInput["Type"] as InputDataComboBox);
                    if (iSelectFeature)
                        comboBoxInput.IsItemContainTheWord(features.TypeId);
                    else
                    {
                        // If nothing is selected, SelectedItem is null and the exception is
                        // handled by the catch below.
                        if (comboBoxInput.SelectedItem.Val.ToString() == features.TypeId) //ha Feature volt kijelölve, attól függetlenül, hogy az ezüst képernyő látszik, az opció megmarad, ezt itten állítom át
                            comboBoxInput.IsItemContainTheWord(points.TypeId);
                    }                    
                }
            }
            catch (Exception ex)
            {
                string errMsg = "Set Feature Selected Error ";
                myMessage.SetMessage(PanelName, errMsg + ex.Message, 600);
                ShowMessageBoxEventFire(this, new EventArgs(), PanelName, errMsg);
            }
        }

        /// <summary>
        /// Does nothing when no feature control exists, as for Contour, ArcGroove and
        /// DrillingRadial panels, which have no Features pattern.
        /// </summary>
        public void SetFeatureComboIndex(int selectedFeatureIndex)
        {
            InputDataComboBox featureCombo = FeatureInputCtrl(false);
            if (featureCombo != null)
                featureCombo.SelectedIndex = selectedFeatureIndex;
        }

        /// <summary>
        /// Worked order for Default with no geometry panel before it, features on and an empty
        /// FeatureList: Points, Polar points, Circle, Arc, Lines, Square, Grid, Coordinates, Clone,
        /// Features. Circle and Arc share the circle object through TypeId and SubTypeId, and
        /// Square and Grid share square the same way.
        /// </summary>
        private object GetPatternComboList(bool addDXFFeature)
        {
            List<ComboListItemBase> cList = new List<ComboListItemBase>();
            if (!isArcGroove)
                cList.Insert(0, new ComboListItemBase(lorleToLang.Pattern_Points, points.TypeId, true, "points", lorleToLang.Pattern_PointsHelpText));
            if (!isDrillingRadial)
            {
                cList.Insert(cList.Count, new ComboListItemBase(lorleToLang.Geometry_Circle, circle.TypeId, true, "circle", lorleToLang.Geometry_CircleHelpText));
                cList.Insert(cList.Count, new ComboListItemBase(lorleToLang.Pattern_Arc, circle.SubTypeId, true, "arc", lorleToLang.Pattern_ArcHelpText));
            }
            if ((!isArcGroove) && (!isDrillingRadial))
                cList.Insert(cList.Count, new ComboListItemBase(lorleToLang.Pattern_Lines, line.TypeId, true, "line", lorleToLang.Pattern_LinesHelpText));
            if (!isArcGroove)
            {
                cList.Insert(cList.Count, new ComboListItemBase(lorleToLang.Geometry_Square, square.TypeId, true, "square", lorleToLang.Geometry_SquareHelpText));
                cList.Insert(cList.Count, new ComboListItemBase(lorleToLang.Pattern_Grid, square.SubTypeId, true, "grid", lorleToLang.Pattern_GridHelpText));
                cList.Insert(cList.Count, new ComboListItemBase(lorleToLang.Pattern_Coordinates, coordiates.TypeId, true, "Pattern_coordinate", lorleToLang.Pattern_CoordinatesHelpText));
            }
            if ((!isArcGroove) && (!isContour))
                cList.Insert(cList.Count, new ComboListItemBase(lorleToLang.Clone, clone.TypeId, true, "lorleTo_LOGO", lorleToLang.CloneHelpText));
            
            // Inserted at index 1 after the other items, so it always lands right after Points,
            // which is at index 0 whenever this condition holds.
            if ((!IsGeometryPanelInList) && (!isArcGroove) && (!isDrillingRadial))
                cList.Insert(1, new ComboListItemBase(lorleToLang.Pattern_PointsPolar, points.SubTypeId, true, "points", lorleToLang.Pattern_PointsPolarHelpText));
            // Features goes last by default and moves to the front when FeatureList has entries.
            if ((addDXFFeature) && (!isContour) && (!isDrillingRadial))
            {
                int featureDefaultId = cList.Count;
                if ((FeatureList != null) && (FeatureList.Count > 0)) //ha egy filon van az eszközünk, akkor default legyen a features
                    featureDefaultId = 0;
                cList.Insert(featureDefaultId, new ComboListItemBase(lorleToLang.Pattern_Features, features.TypeId, true, DXFPanelInput.dxfHelpIMG, lorleToLang.Pattern_FeaturesHelpText));//multi
            }
            return cList.ToArray();
        }

        /// <summary>
        /// For each pattern, registers the addresses its TypeId needs and, when it has a subtype,
        /// the second set its SubTypeId needs; the messages from all registrations are sent
        /// together once.
        /// </summary>
        protected override void AddValidationInputs()
        {
            string ErrMessages = "";

            typeInput.Address = "Type";
            for (int i = 0; i < patternList.Count; i++)
            {
                ErrMessages += typeInput.AddInputStruct(patternList[i].TypeId, patternList[i].GetAddresses());
                // The literal "PatternSecondId" marks a pattern that has no subtype.
                if (patternList[i].SubTypeId != "PatternSecondId") //ha van SubTypeId, akkor az is stimmeljen cimkeileg
                    ErrMessages += typeInput.AddInputStruct(patternList[i].SubTypeId, patternList[i].GetSecondAddresses());
            }

            SendErrMsg(ErrMessages);
        }
        #endregion

        #region EventHandlers for Type
        /// <summary>
        /// featureId carries the index of the selected item in the feature combo.
        /// </summary>
        public delegate void PatternTypeChangedEvent(object sender, EventArgs e, int featureId);
        public event PatternTypeChangedEvent PatternTypeChangeValue;

        /// <summary>
        /// Shows the chosen pattern's inputs, locks Type when Features is chosen while a geometry
        /// panel comes before this one, hides Clear for Features and takes over the item's help
        /// image. The drawing refresh runs even when no item is selected.
        /// </summary>
        private void TypeCombo_InputChangeValue(object sender, EventArgs e)
        {
            object comboListItemBase = (sender as InputDataComboBox).SelectedItem;
            if (comboListItemBase != null) //SelectedIndexChanged esemény enyhíti a problémát
            {
                if (comboListItemBase is ComboListItemBase)
                {
                    string iValue = (comboListItemBase as ComboListItemBase).Val.ToString();
                    if (sender is InputDataComboBox)
                    {
                        if ((sender as InputDataComboBox).Address == "Type")
                            SetSelectedPatternVisible(iValue);

                        if ((WindowInput != null) && WindowInput.ContainsKey("Type"))
                        {
                            if (IsGeometryPanelInList && (iValue == features.TypeId))
                                EnableTypeInput(false);
                            if (iValue == "Features")
                                WindowInput["SelectBtn"].Visible = false;
                            else
                                WindowInput["SelectBtn"].Visible = true;
                        }
                    }

                    HelpImg = (comboListItemBase as ComboListItemBase).HelpImg;
                }
            }
            RefreshDrawingInput(WindowInput);
        }

        /// <summary>
        /// Has no effect unless a geometry panel comes before this one; otherwise Type keeps its
        /// enabled state.
        /// </summary>
        private void EnableTypeInput(bool typeInputEnabled)
        {
            if (IsGeometryPanelInList)
                WindowInput["Type"].Enabled = typeInputEnabled;
        }

        /// <summary>
        /// Raised only while there is a subscriber; the index is passed on unchanged.
        /// </summary>
        private void FeatureCombo_InputChangeValue(object sender, EventArgs e)
        {
            if (PatternTypeChangeValue != null)
            {
                int id = FeatureInputCtrl(false).SelectedIndex; //csak a visible tartalmú inputCBox száma, nem all controls
                PatternTypeChangeValue(this, new EventArgs(), id);
            }
        }

        /// <summary>
        /// Hides every pattern input, then shows the address set of the first pattern whose
        /// SubTypeId or TypeId equals the chosen value, testing SubTypeId first for each pattern. A
        /// subtype such as Arc gets the SubHelpDataList images and the second address set; a main
        /// type gets the HelpDataList images only when the pattern has a subtype.
        /// </summary>
        private void SetSelectedPatternVisible(string selectedAddress)
        {
            foreach (InputDataBase iDataBase in WindowInputList)
            {
                iDataBase.Visible = false; //amúgy csak a csoport első inputjákra lenne állítva a false
            }
            for (int i = 0; i < patternList.Count; i++)
            {
                if (selectedAddress == patternList[i].SubTypeId)
                {
                    foreach (string key in patternList[i].SubHelpDataList.Keys)
                        if (WindowInput.ContainsKey(key))
                            WindowInput[key].HelpImage = patternList[i].SubHelpDataList[key];
                    SetWindowInputVisible(patternList[i].GetSecondAddresses());
                    break;
                }
                if (patternList[i].TypeId == selectedAddress)
                {
                    if (patternList[i].SubTypeId != "PatternSecondId") //ha nincs SubType, akkor nem kell HelpImegekkel foglalkozni
                    {
                        foreach (string key in patternList[i].HelpDataList.Keys)
                            if (WindowInput.ContainsKey(key))
                                WindowInput[key].HelpImage = patternList[i].HelpDataList[key];
                    }
                    SetWindowInputVisible(patternList[i].GetAddresses());
                    break;
                }
            }
        }

        /// <summary>
        /// Sets Visible only on inputs whose Address is in the list and leaves the rest as they
        /// are, which is why SetSelectedPatternVisible hides the pattern inputs first; each input
        /// is checked against each address.
        /// </summary>
        private void SetWindowInputVisible(List<string> addressList)
        {
            foreach (InputDataBase iDataBase in WindowInput.Values)
            {
                for (int i = 0; i < addressList.Count; i++)
                {
                    if (addressList[i] == iDataBase.Address)
                    {
                        iDataBase.Visible = true;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// This method and the getters below treat the Type input's NCWord as the id of the
        /// selected pattern.
        /// </summary>
        public override bool IsFeatureSelected()
        {
            if (WindowInput["Type"].NCWord == features.TypeId)
                return true;
            return false;
        }

        public bool IsCloneSelected()
        {
            if (WindowInput["Type"].NCWord == clone.TypeId)
                return true;
            return false;
        }
        #endregion

        #region Get Get X, Y, Rot and also for Rotations of the Operation
        /// <summary>
        /// Z holds the rapid positioning plane created in AddPatternInputControls.
        /// </summary>
        public string GetPositioningPlaneValue()
        {
            return GetNCValue("Z");
        }

        /// <summary>
        /// Polar points is the subtype of the points pattern.
        /// </summary>
        public bool GetPolarSelected()
        {
            if (WindowInput.ContainsKey("Type") && (WindowInput["Type"].NCWord == points.SubTypeId))
                return true;
            return false;
        }

        /// <summary>
        /// Circle and arc both report that rotation is needed; these are the patterns whose inputs
        /// GetRotatedandMovedPos reads.
        /// </summary>
        public bool GetRotationNeeded()
        {
            if (WindowInput.ContainsKey("Type"))
            {
                if ((WindowInput["Type"].NCWord == circle.TypeId) || (WindowInput["Type"].NCWord == circle.SubTypeId))
                    return true;
            } 
            return false;
        }

        #region Getting First Rotation value first rotation part
        /// <summary>
        /// Returns an empty string when WtoRotaryPoint is true. Otherwise Contour and
        /// DrillingRadial get a G68 rotation line before the G0 rapid, while Default and ArcGroove
        /// get only the G0. For example, if GetRotVal gives 30 and GetPosVal gives X10 Y5, the
        /// result is G68 R30 X10 Y5 followed by G0 X10 Y5. Commas are turned into dots for the NC
        /// number format.
        /// </summary>
        public string GetRotationFirstPos(bool WtoRotaryPoint, PatternPositions patternPositions) //rotation not needed first
        {
            string GetPatternLine = "";
            if (!WtoRotaryPoint)
            {
                if (OperationType.ToString() != eOperationType.Default.ToString())
                {
                    if (OperationType.ToString() != eOperationType.ArcGroove.ToString())
                    {
                        GetPatternLine += "G68" + " " + "R" + patternPositions.GetRotVal() + " " + patternPositions.GetPosVal() + "\r\n";
                    }
                }          
                GetPatternLine += "G0" + " " + patternPositions.GetPosVal() + "\r\n"; //mert mondjuk circlenál ilyenkor már a center forog(méghozzá jól), de a kezdőpont position marad
                GetPatternLine = Reader.CommaToDot(GetPatternLine);
            }
            return GetPatternLine;
        }
        #endregion

        #region Getting Translate and Rotation

        /// <summary>
        /// Computes the circle pattern position for a 0-based point index from the centre, start
        /// angle, radius and circle.AngleDifference, with any input whose NC word is empty counted
        /// as 0. It emits G69 to cancel rotation, G52 to move the local origin onto the point, and
        /// G68 to rotate by the point's angle plus 90 about that new origin.
        /// </summary>
        public string GetRotatedandMovedPos(int point)
        {
            double angle = 0; //0-nal nem kell számolni, de a post srai miatt be van állítva 0-ra
            if (circle.AngleDifference != "")
                angle = Reader.ToDoubleFromString(circle.AngleDifference);

            string GetPatternLine = "";

            double centerX = 0, centerY = 0, Start = 0, Radius = 0;
            if (GetNCWord(Circle.Address.CCX.ToString()) != "")
                centerX = Reader.ToDoubleFromString(GetNCValue(Circle.Address.CCX.ToString()));
            if (GetNCWord(Circle.Address.CCY.ToString()) != "")
                centerY = Reader.ToDoubleFromString(GetNCValue(Circle.Address.CCY.ToString()));
            if (GetNCWord(Circle.Address.SAng.ToString()) != "")
                Start = Reader.ToDoubleFromString(GetNCValue(Circle.Address.SAng.ToString()));
            if (GetNCWord(Circle.Address.Rad.ToString()) != "")
                Radius = Reader.ToDoubleFromString(GetNCValue(Circle.Address.Rad.ToString()));
                    
            // Because of point + 1, index 0 already sits one step past the start angle: with Start
            // 0, a step of 90 and point 0, currAngle is 90 and the G68 below rotates by 180.
            double currAngle = Start + ((double)(point + 1) * angle);
            double posX = circle.GetPolarToDescartes(centerX, currAngle, Radius, true);
            double posY = circle.GetPolarToDescartes(centerY, currAngle, Radius, false);

            GetPatternLine = "G69" + " " + "\r\n";
            GetPatternLine += "G52" + " " + FirstAxis + Reader.CommaToDot(posX) + " " + SecondAxis + Reader.CommaToDot(posY) + "\r\n";
            GetPatternLine += "G68" + " " + "R" + Reader.CommaToDot(currAngle + 90) + " " + FirstAxis + "0" + " " + SecondAxis + "0" + "\r\n";            
            return GetPatternLine;
        }

        public string GetPatternLine()
        {
            return "";
        }
        #endregion

        #region Get Positions

        /// <summary>
        /// Removes = and quote characters from the words, then hands them to the selected pattern:
        /// the second calculation for a subtype, the first for a main type. Collected errors are
        /// sent once; when no pattern matches, an empty list is returned.
        /// </summary>
        public List<PatternPositions> CalcPatternPositions(List<CNCWord> ncWordList, bool isRotating)
        {           
            ncWordList = Reader.RemoveChar(ncWordList, "=");
            ncWordList = Reader.RemoveChar(ncWordList, "\"");
            InputDataBase comboBox;
            WindowInput.TryGetValue("Type", out comboBox);
            string ErrMessages = "";
            for (int i = 0; i < patternList.Count; i++)
            {
                if (comboBox.NCWord == patternList[i].SubTypeId)
                {
                    List<PatternPositions> secondPositions = patternList[i].CalculateSecondPoints(ncWordList, FirstAxis, SecondAxis, isRotating, AxS.AxList, ref ErrMessages);
                    SendErrMsg(ErrMessages);
                    return secondPositions;
                }
                else if (patternList[i].TypeId == comboBox.NCWord)
                {
                    List<PatternPositions> positions = patternList[i].CalculatePoints(ncWordList, FirstAxis, SecondAxis, isRotating, AxS.AxList, ref ErrMessages);
                    SendErrMsg(ErrMessages);
                    return positions;
                }

            }
            SendErrMsg(ErrMessages);
            return new List<PatternPositions>();
        }

        /// <summary>
        /// Collects the current words for the selected pattern's address set only (the second set
        /// for a subtype); the list is empty when no pattern matches.
        /// </summary>
        public List<CNCWord> GetPatternWindowInputValues()
        {
            List<CNCWord> CNCWords = new List<CNCWord>();
            InputDataBase comboBox;
            WindowInput.TryGetValue("Type", out comboBox);
            for (int i = 0; i < patternList.Count; i++)
            {
                if (comboBox.NCWord == patternList[i].SubTypeId)
                {
                    CNCWords.AddRange(GetThisWindowInputAddress(patternList[i].GetSecondAddresses()));
                    break;
                }
                else if (patternList[i].TypeId == comboBox.NCWord)
                {
                    CNCWords.AddRange(GetThisWindowInputAddress(patternList[i].GetAddresses()));
                    break;
                }
            }
            return CNCWords;
        }
        #endregion
        #endregion

        #region Get Data Methods
        //------------------------------ Get data methods ------------------------------------------
        public override string GetPanelNCCode(int panelId, GenerateNCData genData)
        {
            //NOTUSED
            return "";
        }
        #endregion

        #region Set Data methods

        /// <summary>
        /// Controls are created first when needed, because the filling below goes through
        /// WindowInput.
        /// </summary>
        public override void SetWindowInputs(List<string> nCCode, int startLineId, int endlineId, string iFileName)
        {
            if (!controlsAdded)
                AddControls(true);
           
            // When a Coordinates= line is found, words are built only up to that line; the lines
            // after it through endlineId are joined with CRLF, spaces are trimmed, a trailing
            // quote is removed, and the result is appended to the Coordinates word, so the
            // multi-line coordinate list is kept as one value.
            int nCCodeCoordLine = -1;
            for (int i = startLineId; i < endlineId; i++)
            {
                if (nCCode[i].Contains(Coordinates.Address.Coordinates.ToString() + "="))
                {
                    nCCodeCoordLine = i;
                    break;
                }                
            }

            int endline = endlineId;
            if (nCCodeCoordLine > -1)
                endline = nCCodeCoordLine;

            List<CNCWord> cnctemplist = new List<CNCWord>();
            string ErrMessages = "";
            cnctemplist = Reader.BuildNCWordList(nCCode, startLineId, endline, ref ErrMessages);
            SendErrMsg(ErrMessages);
            
            if (nCCodeCoordLine > -1)
            {
                string tempStr = "";               
                MergeCoordIDs(ref tempStr, nCCodeCoordLine, endlineId, nCCode);
                tempStr = Reader.TrimSpaces(tempStr);
                tempStr = tempStr.TrimEnd('\"');
                RefreshCoordValue(ref cnctemplist,tempStr);
            }

            FillWindowInputFromNCWords(cnctemplist);
        }

        /// <summary>
        /// Drops every word after the first Coordinates word, because those were read from the
        /// coordinate lines, and appends the merged text to its value after a CRLF.
        /// </summary>
        private void RefreshCoordValue(ref List<CNCWord> ncwordlist, string coordValue)
        {
            int CoordId = -1;
            for (int i = 0; i < ncwordlist.Count; i++)
            {
                if (ncwordlist[i].Address == Coordinates.Address.Coordinates.ToString())
                {
                    CoordId = i;
                    break;
                }
            }
            int noNcWord = CoordId + 1;
            ncwordlist.RemoveRange(noNcWord, ncwordlist.Count - noNcWord);

            CNCWord eCNcWord1 = ncwordlist[CoordId];
            eCNcWord1.Value = eCNcWord1.Value + "\r\n" + coordValue;           
        }
        /// <summary>
        /// Joins lines coordId+1 through endLineId, both included, with a CRLF between them and
        /// none before the first.
        /// </summary>
        private void MergeCoordIDs(ref string coordValue, int coordId, int endLineId, List<string> nCCode)
        {
            for (int i = coordId + 1; i <= endLineId; i++)
            {
                if (coordValue.Length > 0)
                    coordValue += "\r\n";
                coordValue += nCCode[i];
            }
        }

        /// <summary>
        /// Geometry data uses the same tagged layout that FillPatternInputs reads.
        /// </summary>
        public override void FillGeometryInputs(List<string> geometryData, int startLineId, int endlineId)
        {
            FillPatternInputs(geometryData, startLineId, endlineId);
        }

        /// <summary>
        /// Finds the Pattern tag line and the data tag line, which is the geometry ID tag or, if
        /// that is missing, the operation ID tag. It reads the words tagged Pattern and, for the
        /// Points or Coordinates type, then fills the point or coordinate inputs from the lines
        /// that follow the data tag.
        /// </summary>
        private void FillPatternInputs(List<string> geometryData, int startLineId, int endlineId)
        {
            int patternTagLineId = -1;
            int dataTagLineId = -1;
            Reader.GetTagLineId(geometryData, startLineId, endlineId, SubOperationId, ref patternTagLineId);
            Reader.GetTagLineId(geometryData, startLineId, endlineId, Reader.RemoveBrackets(OperationBase.GeometryID), ref dataTagLineId);
            if (dataTagLineId < 0)
                Reader.GetTagLineId(geometryData, startLineId, endlineId, Reader.RemoveBrackets(OperationBase.OperationID), ref dataTagLineId);

            List<CNCWord> patternCncWordList = new List<CNCWord>();
            string ErrMessages = "";
            patternCncWordList = Reader.BuildNCWordList(geometryData, startLineId, endlineId, SubOperationId, ref ErrMessages);
            SendErrMsg(ErrMessages);

            // Both tags must be found above index 0 with at least one line between them; the
            // untagged lines from patternTagLineId+1 to dataTagLineId-1 are added.
            if ((patternTagLineId > 0) && (dataTagLineId > 0) && (dataTagLineId > (patternTagLineId + 1)))
            {
                ErrMessages = "";
                patternCncWordList.AddRange(Reader.BuildNCWordList(geometryData, (patternTagLineId + 1), (dataTagLineId - 1), ref ErrMessages));
                SendErrMsg(ErrMessages);
            }
            FillWindowInputFromNCWords(patternCncWordList, InputDataBase.eTagType.Pattern);
            for (int i = 0; i < patternCncWordList.Count; i++)
            {
                if ((patternCncWordList[i].Address == "Type") && (dataTagLineId > -1))
                {
                    if ((patternCncWordList[i].Value == points.TypeId) || (patternCncWordList[i].Value == coordiates.TypeId))
                    {
                        // For points, each line with a first- or second-axis word fills the next
                        // Pt box: with axes X and Y, the lines X10 Y5 and X20 Y5 fill Pt1 with
                        // 10,5 and Pt2 with 20,5. For coordinates, the axis words go into the
                        // Coordinates text, one source line per text line.
                        bool coordinateType = patternCncWordList[i].Value == coordiates.TypeId;
                        int pt = 1;
                        for (int ii = dataTagLineId; ii < endlineId; ii++)
                        {
                            bool someLinesWereAdded = false;
                            ErrMessages = "";
                            List<CNCWord> tempNCWord = Reader.BuildNCWordList(geometryData, ii, ii, ref ErrMessages);
                            SendErrMsg(ErrMessages);
                            for (int j = 0; j < tempNCWord.Count; j++)
                            {
                                if (coordinateType)
                                {
                                    if ((tempNCWord[j].Address == FirstAxis) || (tempNCWord[j].Address == SecondAxis))
                                    {
                                        (WindowInput[Coordinates.Address.Coordinates.ToString()]).NCValue = 
                                            (WindowInput[Coordinates.Address.Coordinates.ToString()].NCValue + tempNCWord[j].Address + tempNCWord[j].Value + " ");
                                        someLinesWereAdded = true;
                                    }
                                }
                                else if (tempNCWord[j].Address == FirstAxis)
                                {
                                    (WindowInput["Pt" + pt] as InputDataDoubleTextBox).NCValue = tempNCWord[j].Value;
                                    someLinesWereAdded = true;
                                }
                                else if (tempNCWord[j].Address == SecondAxis)
                                {
                                    (WindowInput["Pt" + pt] as InputDataDoubleTextBox).NCValue2 = tempNCWord[j].Value;
                                    someLinesWereAdded = true;
                                }
                            }
                            // pt advances only for lines that held an axis word, so lines without
                            // one leave no gap in the Pt numbering.
                            if (someLinesWereAdded)
                            {
                                if (coordinateType)
                                {
                                    WindowInput[Coordinates.Address.Coordinates.ToString()].NCValue += "\r\n";
                                }                                    
                                else
                                    pt++;
                            }
                        }
                        // Stops after the first Type word of the points or coordinates kind has
                        // been expanded.
                        break;
                    }
                }
            }           
        }
        #endregion
        #region Event Handlers

        /// <summary>
        /// Re-runs the type selection each time the panel becomes visible, so the shown inputs
        /// match the combo.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible)
            {
                ShowSelectedType();
            }
        }
        #endregion
        #region My Dispose
        /// <summary>
        /// Detaches the handlers this panel attached to the Clone and to the feature combo before
        /// the base disposal runs.
        /// </summary>
        public override void myDispose()
        {
            clone.cloneSelectEventVal -= Clone_cloneSelectEventVal;
            InputDataComboBox featureCombo = FeatureInputCtrl(false);
            if (featureCombo != null)
                featureCombo.InputChangeValue -= FeatureCombo_InputChangeValue;
            base.myDispose();
        }
        #endregion
    }
}
