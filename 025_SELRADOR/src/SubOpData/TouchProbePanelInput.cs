/*
 * Builds the input panel of a touch-probe measuring sub-operation and turns its values into one NC
 * cycle line. AddControls creates the controls in a fixed order, and change handlers chain
 * together: the hole/shaft choice fills the tolerance-letter list, the letter fills the IT-grade
 * list, and a change of width, letter or grade recomputes the limit sizes shown as help text. All
 * tolerance data comes from the ISO hole and shaft tables in
 * TouchProbePanelInputListItem.Tolerance. GetOperationNCCode repeats the same table lookup to emit
 * the mean size and half tolerance. A second group of methods keeps a row of switch controls,
 * addressed GOP1, GOP2 and so on, in step with a zero-based list of operation names held by the
 * caller.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CalraDor;
using TelmeDor;
using SELRADOR.InputData;
using SELRADOR.MachinePostProc;

namespace SELRADOR.SubOpData
{
    /// <summary>
    /// Most methods index WindowInput directly by address, so they assume the G, D, T, Width,
    /// tolerance and position controls created by AddControls are already present.
    /// </summary>
    public class TouchProbePanelInput : SubOpDataBase
    {
        /// <summary>
        /// Prefix of the switch control addresses; GetAddress appends a one-based number, so
        /// operation index 0 lives at GOP1.
        /// </summary>
        public static readonly string GOPID = "GOP";

        /// <summary>
        /// Member names, through ToString, serve two roles: as control addresses (Width, posX,
        /// UsedTool and others) and as the NC words of combo items (Circle, Hole, dirX and others).
        /// The handlers and GetOperationNCCode compare those words against NCWord, so renaming a
        /// member changes an address or a compared word.
        /// </summary>
        enum eAddresses
        {
            Width,
            ToleranceChar,
            ToleranceIt,
            shaftHole,
            posX,
            posY,
            posZ,
            posH,
            Hole,
            Circle,
            Shaft,
            Square,
            SurfaceAx,
            SurfaceRad,
            UsedTool,
            dirX,
            dirY
        }

        public override string SubOperationId { get; set; } = "TouchProbePanel";

        /// <summary>
        /// The probe solid is the tool type offered by default.
        /// </summary>
        public override AlnoTo.Direct.Channel.ToolSolid.eToolSolidType DefaultToolType
        { get => AlnoTo.Direct.Channel.ToolSolid.eToolSolidType.Probe; }

        public TouchProbePanelInput(SubPanelCtor iSpCtor) : base(iSpCtor, false) { }

        public override void AddControls(bool iEnabled)
        {
            AddOnlyToolInputCtrl(true);
            AddOnlyToolTypeInputCtrl();

            // Number of the tool to correct; IntGT0 restricts it to positive integers, and
            // GetOperationNCCode writes it as a T word only when it is not empty.
            InputDataTextBox UsedTool = new InputDataTextBox(eAddresses.UsedTool.ToString(),
                lorleToLang.ToolToCorrect,
                InputDataBase.eLinkType.NCNOTDirectAddress,
                InputDataBase.eTagType.Operation,
                false, false, false, false, false, "lorleTo_LOGO", lorleToLang.ToolToCorrectHelpText,
                InputDataTextBox.eValueType.IntGT0);
            AddInputControl(UsedTool);

            // Geometry selector under the literal address G. Its item NC words decide which G11xx
            // cycle GetOperationNCCode emits and which of posH and D are visible.
            InputDataComboBox GeoType = new InputDataComboBox("G",
                 lorleToLang.Geometry, InputDataBase.eLinkType.NCDirectAddress,
                 InputDataBase.eTagType.Operation, new ComboListItemBase[] {
                     new ComboListItemBase(lorleToLang.Geometry_Circle, eAddresses.Circle.ToString(), true, "Pocket1", lorleToLang.CircleMesHelpText),
                     new ComboListItemBase(lorleToLang.Geometry_Square, eAddresses.Square.ToString(), true, "Pocket2", lorleToLang.SquareMesHelpText),
                     new ComboListItemBase(lorleToLang.RadialSurface, eAddresses.SurfaceRad.ToString(), true, "lorleTo_LOGO", lorleToLang.RadialSurfaceHelpText),
                     new ComboListItemBase(lorleToLang.AxialSurface, eAddresses.SurfaceAx.ToString(), true, "lorleTo_LOGO", lorleToLang.AxialSurfaceHelpText),
                 });
            GeoType.InputChangeValue += geometryInput_SelectedItemChanged;
            AddInputControl(GeoType);

            // Measuring direction, shown only for Square geometry; it decides whether the mean
            // size goes out as I (X) or J (Y).
            InputDataComboBox DirType = new InputDataComboBox("D",
                lorleToLang.MesDirection, InputDataBase.eLinkType.NCDirectAddress,
                InputDataBase.eTagType.Operation, new ComboListItemBase[]
                {
                     new ComboListItemBase("X", eAddresses.dirX.ToString(), true, "Pocket2", lorleToLang.MesXDirHelpText),
                     new ComboListItemBase("Y", eAddresses.dirY.ToString(), true, "Pocket2", lorleToLang.MesYDirHelpText),
                });
            AddInputControl(DirType);

            // X and Y accept any double and are copied into the X and Y words as their NC value.
            InputDataTextBox posX = new InputDataTextBox(eAddresses.posX.ToString(),
                lorleToLang.posX,
                InputDataBase.eLinkType.NCNOTDirectAddress,
                InputDataBase.eTagType.Operation,
                false, false, true, false, false, "lorleTo_LOGO", "",
                InputDataTextBox.eValueType.DoubleAny);
            AddInputControl(posX);

            InputDataTextBox posY = new InputDataTextBox(eAddresses.posY.ToString(),
                lorleToLang.posY,
                InputDataBase.eLinkType.NCNOTDirectAddress,
                InputDataBase.eTagType.Operation,
                false, false, true, false, false, "lorleTo_LOGO", "",
                InputDataTextBox.eValueType.DoubleAny);
            AddInputControl(posY);

            // posZ holds the approach gap and posH the touch depth; they are emitted as the Z and
            // H words.
            InputDataTextBox posZ = new InputDataTextBox(eAddresses.posZ.ToString(),
                lorleToLang.ApproachGap,
                InputDataBase.eLinkType.NCNOTDirectAddress,
                InputDataBase.eTagType.Operation,
                false, false, true, false, false, "lorleTo_LOGO", "",
                InputDataTextBox.eValueType.DoubleAny);
            AddInputControl(posZ);

            InputDataTextBox posH = new InputDataTextBox(eAddresses.posH.ToString(),
                lorleToLang.TouchDepth,
                InputDataBase.eLinkType.NCNOTDirectAddress,
                InputDataBase.eTagType.Operation,
                false, false, true, false, false, "lorleTo_LOGO", "",
                InputDataTextBox.eValueType.DoubleAny);
            AddInputControl(posH);

            // Nominal size; DoubleGT0 keeps it positive, and every text change recomputes the
            // limit sizes in the help text.
            InputDataTextBox Width = new InputDataTextBox(eAddresses.Width.ToString(),
                lorleToLang.Size,
                InputDataBase.eLinkType.NCNOTDirectAddress,
                InputDataBase.eTagType.Operation,
                false, false, true, false, false, "lorleTo_LOGO", "",
                InputDataTextBox.eValueType.DoubleGT0);
            Width.InputTextChangedValue += WidthTb_InputTextChangedValue;
            AddInputControl(Width);

            // Hole or shaft choice under address T. It selects which ISO table every tolerance
            // lookup reads and whether the cycle ends in A0 (hole) or A1 (shaft); its change
            // handler refills the tolerance-letter list.
            InputDataComboBox shaftOrHole = new InputDataComboBox("T",
                lorleToLang.TolType,
                InputDataBase.eLinkType.FuncGcode,
                InputDataBase.eTagType.Operation, new ComboListItemBase[] {
                    new ComboListItemBase(lorleToLang.TolHole, eAddresses.Hole.ToString(), true, "lorleTo_LOGO", lorleToLang.TolTypeHelpText),
                    new ComboListItemBase(lorleToLang.TolShaft, eAddresses.Shaft.ToString(), true, "lorleTo_LOGO", lorleToLang.TolTypeHelpText),
                });
            shaftOrHole.InputChangeValue += shaftOrHole_SelectedItemChanged;
            AddInputControl(shaftOrHole);

            // Both tolerance combos start with no items. Their lists are built from the table
            // later, by the hole/shaft handler and the letter handler.
            InputDataComboBox ToleranceChar = new InputDataComboBox(eAddresses.ToleranceChar.ToString(),lorleToLang.TolChar,
                 InputDataBase.eLinkType.NCNOTDirectAddress,
                 InputDataBase.eTagType.Operation, null);
            // A letter change first refills the IT list for that letter and then recomputes the
            // limits.
            ToleranceChar.InputChangeValue += ToleranceClass_SelectedItemChanged;
            AddInputControl(ToleranceChar);

            InputDataComboBox ToleranceInt = new InputDataComboBox(eAddresses.ToleranceIt.ToString(), lorleToLang.TolIT,
                 InputDataBase.eLinkType.NCNOTDirectAddress,
                 InputDataBase.eTagType.Operation, null);
            ToleranceInt.InputChangeValue += ToleranceInt_SelectedItemChanged;
            AddInputControl(ToleranceInt);

            // Setting -1 before 0 makes 0 a real change even if the box already stood at 0, so the
            // handlers run once: the geometry handler sets posH and D visibility, and the
            // hole/shaft handler fills the letter list. This must come after all controls are
            // added, because the handlers look them up in WindowInput.
            GeoType.SelectedIndex = -1;
            GeoType.SelectedIndex = 0;
            shaftOrHole.SelectedIndex = -1;
            shaftOrHole.SelectedIndex = 0;

            base.AddControls(iEnabled);
        }

        /// <summary>
        /// Only axial surface hides the touch depth, and only Square shows the direction selector;
        /// the drawing is refreshed afterwards so the visibility change shows.
        /// </summary>
        private void geometryInput_SelectedItemChanged(object sender, EventArgs e)
        {
            if (WindowInput["G"].NCWord == eAddresses.SurfaceAx.ToString())
            {
                WindowInput[eAddresses.posH.ToString()].Visible = false;
            }
            else
                WindowInput[eAddresses.posH.ToString()].Visible = true;

            if (WindowInput["G"].NCWord == eAddresses.Square.ToString())
            {
                WindowInput["D"].Visible = true;
            }
            else
                WindowInput["D"].Visible = false;

            RefreshDrawingInput(WindowInput);
        }

        /// <summary>
        /// Lists the IT grades available for the selected tolerance letter. Each table entry's
        /// class string is parsed by Reader.BuildNCWordList, and entries that parse to exactly one
        /// word whose address equals the letter contribute that word's value. The SortedList keys
        /// drop duplicates and keep the grades in string order; the 0 values are never read.
        /// </summary>
        private object GetToleranceCharITValues()
        {
            SortedList<string, double> ncWordList = new SortedList<string, double>();

            string selectedToleranceChar = GetNCValue(eAddresses.ToleranceChar.ToString());

            // The hole table is read when T is Hole, and the shaft table otherwise.
            if (WindowInput["T"].NCWord == eAddresses.Hole.ToString())
            {
                for (int i = 0; i < TouchProbePanelInputListItem.Tolerance.ToleranceISOHOLE.Length; i++)
                {
                    TouchProbePanelInputListItem.TolData td = TouchProbePanelInputListItem.Tolerance.ToleranceISOHOLE[i];
                    string errString = "";
                    List<CNCWord> newTolNCWordList = Reader.BuildNCWordList(td.toleranceClass, ref errString);
                    SendErrMsg(errString);

                    // Entries that fail to parse (null) or that parse to zero or several words are
                    // skipped.
                    if (newTolNCWordList != null)
                    {
                        if (newTolNCWordList.Count == 1 && selectedToleranceChar == newTolNCWordList[0].Address)
                        {
                            if (!ncWordList.ContainsKey(newTolNCWordList[0].Value))
                                ncWordList.Add(newTolNCWordList[0].Value, 0);
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < TouchProbePanelInputListItem.Tolerance.ToleranceISOSHAFT.Length; i++)
                {
                    TouchProbePanelInputListItem.TolData td = TouchProbePanelInputListItem.Tolerance.ToleranceISOSHAFT[i];
                    string errString = "";
                    List<CNCWord> newTolNCWordList = Reader.BuildNCWordList(td.toleranceClass, ref errString);
                    SendErrMsg(errString);

                    if (newTolNCWordList != null)
                    {
                        if (newTolNCWordList.Count == 1 && selectedToleranceChar == newTolNCWordList[0].Address)
                        {
                            if (!ncWordList.ContainsKey(newTolNCWordList[0].Value))
                                ncWordList.Add(newTolNCWordList[0].Value, 0);
                        }
                    }
                }
            }

            // The sorted keys become combo items through GetTolITComboVal; with no match the array
            // is empty and the IT combo gets no items.
            ComboListItemBase[] ciba = new ComboListItemBase[ncWordList.Keys.Count];
            for (int i = 0; i < ncWordList.Keys.Count; i++)
            {
                ciba[i] = GetTolITComboVal(ncWordList.Keys[i]);
            }
            return ciba;
        }

        /// <summary>
        /// Builds a combo item whose display text and NC word are the same string.
        /// </summary>
        private ComboListItemBase GetTolITComboVal(string s)
        {
            return new ComboListItemBase(s, s, true, "lorleTo_LOGO", "");
        }

        /// <summary>
        /// Runs the same scan as GetToleranceCharITValues without the letter filter and collects
        /// each single-word entry's address. The result is the set of distinct tolerance letters
        /// found in the chosen table, in sorted order.
        /// </summary>
        private object GetToleranceCharValues()
        {
            SortedList<string, double> ncWordList = new SortedList<string, double>();

            if (WindowInput["T"].NCWord == eAddresses.Hole.ToString())
            {
                for (int i = 0; i < TouchProbePanelInputListItem.Tolerance.ToleranceISOHOLE.Length; i++)
                {
                    TouchProbePanelInputListItem.TolData td = TouchProbePanelInputListItem.Tolerance.ToleranceISOHOLE[i];
                    string errString = "";
                    List<CNCWord> newTolNCWordList = Reader.BuildNCWordList(td.toleranceClass, ref errString);
                    SendErrMsg(errString);

                    if (newTolNCWordList != null)
                    {
                        if (newTolNCWordList.Count == 1)
                        {
                            if (!ncWordList.ContainsKey(newTolNCWordList[0].Address))
                                ncWordList.Add(newTolNCWordList[0].Address, 0);
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < TouchProbePanelInputListItem.Tolerance.ToleranceISOSHAFT.Length; i++)
                {
                    TouchProbePanelInputListItem.TolData td = TouchProbePanelInputListItem.Tolerance.ToleranceISOSHAFT[i];
                    string errString = "";
                    List<CNCWord> newTolNCWordList = Reader.BuildNCWordList(td.toleranceClass, ref errString);
                    SendErrMsg(errString);

                    if (newTolNCWordList != null)
                    {
                        if (newTolNCWordList.Count == 1)
                        {
                            if (!ncWordList.ContainsKey(newTolNCWordList[0].Address))
                                ncWordList.Add(newTolNCWordList[0].Address, 0);
                        }
                    }
                }
            }
            
            ComboListItemBase[] ciba = new ComboListItemBase[ncWordList.Keys.Count];
            for (int i = 0; i < ncWordList.Keys.Count; i++)
            {
                ciba[i] = GetTolITComboVal(ncWordList.Keys[i]);
            }
            return ciba;
        }

        private void WidthTb_InputTextChangedValue(object sender, EventArgs e)
        {
            GetMinMaxTolerance(sender, e);
        }

        private void ToleranceInt_SelectedItemChanged(object sender, EventArgs e)
        {
            GetMinMaxTolerance(sender, e);
        }

        /// <summary>
        /// Order matters: the IT list is rebuilt for the new letter before the limits are
        /// recomputed from the grade it holds.
        /// </summary>
        private void ToleranceClass_SelectedItemChanged(object sender, EventArgs e)
        {
            GetItsForThisTolerance(sender, e);
            GetMinMaxTolerance(sender, e);
        }

        private void shaftOrHole_SelectedItemChanged(object sender, EventArgs e)
        {
            GetCharsForThisShaftOrHole(sender, e);
        }

        /// <summary>
        /// Replaces the IT combo's items with the grades for the current letter. It does nothing if
        /// WindowInput is null or has no IT combo box.
        /// </summary>
        private void GetItsForThisTolerance(object sender, EventArgs e)
        {
            if (WindowInput != null)
            {
                if (WindowInput.ContainsKey(eAddresses.ToleranceIt.ToString()))
                {
                    if (WindowInput[eAddresses.ToleranceIt.ToString()] is InputDataComboBox)
                    {
                        (WindowInput[eAddresses.ToleranceIt.ToString()] as InputDataComboBox).DataValue = GetToleranceCharITValues();
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the letter combo's items with the letters for the current hole/shaft choice,
        /// under the same presence checks.
        /// </summary>
        private void GetCharsForThisShaftOrHole(object sender, EventArgs e)
        {
            if (WindowInput != null)
            {
                if (WindowInput.ContainsKey(eAddresses.ToleranceChar.ToString()))
                {
                    if (WindowInput[eAddresses.ToleranceChar.ToString()] is InputDataComboBox)
                    {
                        (WindowInput[eAddresses.ToleranceChar.ToString()] as InputDataComboBox).DataValue = GetToleranceCharValues();
                    }
                }
            }
        }

        /// <summary>
        /// Recomputes the limit sizes for the current width, letter and grade, and writes one
        /// two-line text into the help of all three controls. An empty width clears the text. A
        /// width with no matching table row shows 0 for both limits, because the ref outputs keep
        /// their initial 0.
        /// </summary>
        private void GetMinMaxTolerance(object sender, EventArgs e)
        {
            if (WindowInput != null)
            {
                if (WindowInput.ContainsKey(eAddresses.Width.ToString()))
                {
                    if (WindowInput.ContainsKey(eAddresses.ToleranceChar.ToString()))
                    {
                        if (WindowInput.ContainsKey(eAddresses.ToleranceIt.ToString()))
                        {
                            string sWidth = GetNCValue(eAddresses.Width.ToString());
                            string strTip = "";

                            if (sWidth != "")
                            {
                                double dblWidth = Reader.ToDoubleFromString(sWidth);
                                string sToleranceChar = GetNCValue(eAddresses.ToleranceChar.ToString());
                                string sToleranceInt = GetNCValue(eAddresses.ToleranceIt.ToString());

                                double maxVal = 0; double minval = 0;
                                GetThisTolerence(dblWidth, sToleranceChar, sToleranceInt, ref maxVal, ref minval);

                                strTip = lorleToLang.MaxValue + " " + maxVal + "\r\n" + lorleToLang.MinValue + " " + minval;
                            }
                            // Assigned even when strTip is empty, so limits left over from an
                            // earlier width are cleared.
                            WindowInput[eAddresses.Width.ToString()].HelpTxt = strTip;
                            WindowInput[eAddresses.ToleranceChar.ToString()].HelpTxt = strTip;
                            WindowInput[eAddresses.ToleranceIt.ToString()].HelpTxt = strTip;

                            // force HelpTxt refresh with sender value
                            SELRADOR.InputData.InputDataBase tmpInputTextBox = null;
                            // When IsSelectedItemComoListItemBase hands back a control through
                            // tmpInputTextBox, that control's focus event is fired with its help
                            // image and the new text.
                            if (IsSelectedItemComoListItemBase(sender, e, ref tmpInputTextBox))
                            {
                                tmpInputTextBox.InputFocusEventFire(tmpInputTextBox.HelpImage,
                                                                    tmpInputTextBox.HelpTxt);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Joins letter and grade into a class string, finds the table row for that class and
        /// width, and turns the row's lower and upper deviations into limit sizes. Each deviation
        /// is divided by 1000 and added to the width: width 10 with deviations 0 and 15 gives min
        /// 10 and max 10.015. With no row, maxVal and minval keep the values passed in.
        /// </summary>
        private void GetThisTolerence(double widthDouble, string tolChar, string tolIt, ref double maxVal, ref double minval)
        {
            string toleranceClass = tolChar + tolIt;

            int toleranceID = GetToleranceId(widthDouble, toleranceClass);

            if (toleranceID > -1)
            {
                double localMin = 0;
                double localMax = 0;
                if (WindowInput["T"].NCWord == eAddresses.Hole.ToString())
                {
                    localMin = TouchProbePanelInputListItem.Tolerance.ToleranceISOHOLE[toleranceID].lowerTolerance;
                    localMax = TouchProbePanelInputListItem.Tolerance.ToleranceISOHOLE[toleranceID].upperTolerance;
                }
                else
                {
                    localMin = TouchProbePanelInputListItem.Tolerance.ToleranceISOSHAFT[toleranceID].lowerTolerance;
                    localMax = TouchProbePanelInputListItem.Tolerance.ToleranceISOSHAFT[toleranceID].upperTolerance;
                }

                maxVal = widthDouble + (localMax / 1000);
                minval = widthDouble + (localMin / 1000);
            }
        }

        /// <summary>
        /// Returns the index of the first row in the hole or shaft table whose class string equals
        /// toleranceClass and whose range contains the width, or -1 if none does. The range is open
        /// below and closed above: with bounds 3 and 6, width 3 is not matched but 6 is.
        /// </summary>
        private int GetToleranceId(double widthDouble, string toleranceClass)
        {
            if (WindowInput["T"].NCWord == eAddresses.Hole.ToString())
            {
                for (int i = 0; i < TouchProbePanelInputListItem.Tolerance.ToleranceISOHOLE.Length; i++)
                {
                    TouchProbePanelInputListItem.TolData td = TouchProbePanelInputListItem.Tolerance.ToleranceISOHOLE[i];
                    if (td.toleranceClass == toleranceClass)
                    {
                        if (widthDouble > td.lowerBound && widthDouble <= td.upperBound)
                        {
                            return i;
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < TouchProbePanelInputListItem.Tolerance.ToleranceISOSHAFT.Length; i++)
                {
                    TouchProbePanelInputListItem.TolData td = TouchProbePanelInputListItem.Tolerance.ToleranceISOSHAFT[i];
                    if (td.toleranceClass == toleranceClass)
                    {
                        if (widthDouble > td.lowerBound && widthDouble <= td.upperBound)
                        {
                            return i;
                        }
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// Both overloads build a switch address such as GOP3, from a number or from a text suffix.
        /// </summary>
        private static string GetAddress(int iInd)
        {
            return GOPID + iInd.ToString();
        }

        private static string GetAddress(string iInd)
        {
            return GOPID + iInd;
        }

        /// <summary>
        /// Removes an operation's switch by shifting labels down instead of deleting that control.
        /// Each switch from GOP(delBtnId+2) on copies its LabelText and NCValue into the one before
        /// it, and the last one, GOP(opNameList.Count), is deleted. Example: 4 names and delBtnId 1
        /// give GOP2←GOP3, GOP3←GOP4, then GOP4 is removed.
        /// </summary>
        public void DeleteThisOP(List<CNCWord> opNameList, int delBtnId)
        {
            for (int i = delBtnId + 1; i < opNameList.Count; i++)
            {
                string nextAddress = GetAddress(i + 1);
                string thisAddress = GetAddress(i);

                if (WindowInput.ContainsKey(nextAddress) && WindowInput.ContainsKey(thisAddress))
                {
                    WindowInput[thisAddress].LabelText = WindowInput[nextAddress].LabelText;
                    WindowInput[thisAddress].NCValue = WindowInput[nextAddress].NCValue;
                }
            }

            DeleteInputControl(WindowInput[GetAddress(opNameList.Count)]);

            RefreshDrawingInput(WindowInput);
        }

        /// <summary>
        /// Builds one switch per name only when controls were not yet added or WindowInput is
        /// empty, so a repeated call does not duplicate them; base.AddControls runs in both cases.
        /// </summary>
        public void AddOperations(List<CNCWord> opNameList, int newBtnId)
        {
            if (!ControlsAdded || WindowInput.Count == 0)
            {
                for (int i = 0; i < opNameList.Count; i++)
                {
                    AddGroupSwitchCtrl(opNameList[i].Value);
                }
            }

            base.AddControls(true);
        }

        /// <summary>
        /// Inserts a switch at zero-based position newBtnId. A new switch is appended with the last
        /// name, each switch above the position takes the label and value of the one before it, and
        /// GOP(newBtnId+1) gets the name at newBtnId, unchecked. Example: 4 names and newBtnId 1
        /// give GOP4←GOP3, GOP3←GOP2, GOP2←GOP1, and then GOP2 is renamed to opNameList[1].
        /// </summary>
        public void UpdateOperations(List<CNCWord> opNameList, int newBtnId)
        {
            AddGroupSwitchCtrl(opNameList[opNameList.Count - 1].Value);

            for (int i = opNameList.Count; i > newBtnId; i--)
            {
                string thisAddress = GetAddress(i);
                string lastAddress = GetAddress(i - 1);

                if (WindowInput.ContainsKey(thisAddress) && WindowInput.ContainsKey(lastAddress))
                {
                    WindowInput[thisAddress].LabelText = WindowInput[lastAddress].LabelText;
                    WindowInput[thisAddress].NCValue = WindowInput[lastAddress].NCValue;
                }
            }

            WindowInput[GetAddress(newBtnId + 1)].LabelText = opNameList[newBtnId].Value;
            (WindowInput[GetAddress(newBtnId + 1)] as InputDataSwitch).Checked = false;
        }

        /// <summary>
        /// The new address number is one more than the count of all controls in WindowInput, not of
        /// switches only, so switches are numbered GOP1, GOP2 and so on in order only while
        /// WindowInput holds nothing else.
        /// </summary>
        private void AddGroupSwitchCtrl(string gVal)
        {
            string address = GetAddress(WindowInput.Count + 1);
            AddInputControl(new InputDataSwitch(address, gVal,
                InputDataBase.eLinkType.NCNOTDirectAddress, InputDataBase.eTagType.None,
                "", "", false));
        }

        /// <summary>
        /// id is zero-based; if no switch has that address the rename is skipped, but the drawing
        /// is still refreshed.
        /// </summary>
        public void RenameThisOP(int id, string newName)
        {
            string this_Address = GetAddress(id + 1);

            if (WindowInput.ContainsKey(this_Address))
            {
                WindowInput[this_Address].LabelText = newName;
            }

            RefreshDrawingInput(WindowInput);
        }

        /// <summary>
        /// Moves the switch at zero-based oldIndex to newIndex. The moved switch's Checked state
        /// and label are saved first, the switches in between shift one step toward the old slot by
        /// copying LabelText and NCValue, and the saved state is placed at GOP(newIndex+1). Equal
        /// indices change nothing.
        /// </summary>
        public void ReAddressThisOP(List<CNCWord> OPIds, int oldIndex, int newIndex)
        {
            // Moving down, for example from 0 to 2: GOP1←GOP2, GOP2←GOP3, and then GOP3 gets the
            // saved state.
            if (oldIndex < newIndex)
            {
                bool oldChecked = (WindowInput[GetAddress(oldIndex + 1)] as InputDataSwitch).Checked;
                string oldLabel = WindowInput[GetAddress(oldIndex + 1)].LabelText;

                for (int i = oldIndex + 1; i < newIndex + 1; i++)
                {
                    string nextAddress = GetAddress(i + 1);
                    string thisAddress = GetAddress(i);

                    if (WindowInput.ContainsKey(nextAddress) && WindowInput.ContainsKey(thisAddress))
                    {
                        WindowInput[thisAddress].LabelText = WindowInput[nextAddress].LabelText;
                        WindowInput[thisAddress].NCValue = WindowInput[nextAddress].NCValue;
                    }
                }

                (WindowInput[GetAddress(newIndex + 1)] as InputDataSwitch).Checked = oldChecked;
                WindowInput[GetAddress(newIndex + 1)].LabelText = oldLabel;
            }
            else if (oldIndex > newIndex)
            {
                bool oldChecked = (WindowInput[GetAddress(oldIndex + 1)] as InputDataSwitch).Checked;
                string oldLabel = WindowInput[GetAddress(oldIndex + 1)].LabelText;

                for (int i = oldIndex + 1; i > newIndex; i--)
                {
                    string thisAddress = GetAddress(i);
                    string lastAddress = GetAddress(i - 1);

                    if (WindowInput.ContainsKey(thisAddress) && WindowInput.ContainsKey(lastAddress))
                    {
                        WindowInput[thisAddress].LabelText = WindowInput[lastAddress].LabelText;
                        WindowInput[thisAddress].NCValue = WindowInput[lastAddress].NCValue;
                    }
                }

                (WindowInput[GetAddress(newIndex + 1)] as InputDataSwitch).Checked = oldChecked;
                WindowInput[GetAddress(newIndex + 1)].LabelText = oldLabel;
            }
        }

        /// <summary>
        /// Returns the addresses of checked switches (such as GOP2), not zero-based indices;
        /// controls that are not switches are skipped.
        /// </summary>
        public List<string> GetSelectedOps()
        {
            List<string> selectedOps = new List<string>();
            foreach (InputDataBase inp in WindowInput.Values)
            {
                if (inp is InputDataSwitch && (inp as InputDataSwitch).Checked)
                {
                    selectedOps.Add(inp.Address);
                }
            }
            return selectedOps;
        }

        /// <summary>
        /// Builds one cycle line: the function G code from GetFuncGCode, then the geometry cycle
        /// word with the mean size and half tolerance, then T if set, X, Y, Z, H and A, ending in
        /// CR LF. If G matches none of the four geometries, no cycle word or size words are
        /// written.
        /// </summary>
        public override string GetOperationNCCode()
        {
            string cntrlCycleStr = "";
            cntrlCycleStr += GetFuncGCode();

            string widthStr = GetNCValue(eAddresses.Width.ToString());
            double widthDouble = Reader.ToDoubleFromString(widthStr);
            string toleranceClass = GetNCValue(eAddresses.ToleranceChar.ToString());
            string toleranceIt = GetNCValue(eAddresses.ToleranceIt.ToString());

            double maxVal = 0;
            double minval = 0;
            // Same lookup as the help text; with no matching row both limits stay 0, which makes
            // the mean 0.
            GetThisTolerence(widthDouble, toleranceClass, toleranceIt, ref maxVal, ref minval);

            double meanValue = 0; double meanTolerance = 0;
            GetMeanSize(maxVal, minval, ref meanValue, ref meanTolerance);

            if (WindowInput["G"].NCWord == eAddresses.Circle.ToString())
            {
                cntrlCycleStr += "G1114 ";
                cntrlCycleStr += "D" + Reader.CommaToDot(meanValue) + " ";
                cntrlCycleStr += "U" + Reader.CommaToDot(meanTolerance) + " ";
            }
            else if (WindowInput["G"].NCWord == eAddresses.Square.ToString())
            {
                cntrlCycleStr += "G1115 ";
                // Any value other than dirX, including no selection, gives J.
                if (WindowInput["D"].NCWord == eAddresses.dirX.ToString())
                    cntrlCycleStr += "I" + Reader.CommaToDot(meanValue) + " ";
                else
                    cntrlCycleStr += "J" + Reader.CommaToDot(meanValue) + " ";
                cntrlCycleStr += "U" + Reader.CommaToDot(meanTolerance) + " ";
            }
            else if (WindowInput["G"].NCWord == eAddresses.SurfaceAx.ToString())
            {
                cntrlCycleStr += "G1116 ";
                cntrlCycleStr += "L" + Reader.CommaToDot(meanValue) + " ";
                cntrlCycleStr += "U" + Reader.CommaToDot(meanTolerance) + " ";
            }
            else if (WindowInput["G"].NCWord == eAddresses.SurfaceRad.ToString())
            {
                cntrlCycleStr += "G1117 ";
                cntrlCycleStr += "L" + Reader.CommaToDot(meanValue) + " ";
                cntrlCycleStr += "U" + Reader.CommaToDot(meanTolerance) + " ";
            }

            if (WindowInput[eAddresses.UsedTool.ToString()].NCWord != "")
            {
                cntrlCycleStr += "T" + GetNCValue(eAddresses.UsedTool.ToString()) + " ";
            }

            cntrlCycleStr += "X" + GetNCValue(eAddresses.posX.ToString()) + " ";
            cntrlCycleStr += "Y" + GetNCValue(eAddresses.posY.ToString()) + " ";
            cntrlCycleStr += "Z" + GetNCValue(eAddresses.posZ.ToString()) + " ";

            // H is written for every geometry, including axial surface, where its control is
            // hidden.
            cntrlCycleStr += "H" + GetNCValue(eAddresses.posH.ToString()) + " ";

            // Any T choice other than Hole writes A1.
            if (WindowInput["T"].NCWord == eAddresses.Hole.ToString())
            {
                cntrlCycleStr += "A0\r\n";
            }
            else
            {
                cntrlCycleStr += "A1\r\n";
            }

            return cntrlCycleStr;
        }

        /// <summary>
        /// The mean is the midpoint of the limits, and the tolerance is the distance from the mean
        /// to the upper limit, rounded by Reader.Rounder. For limits 10 and 10.015 this gives mean
        /// 10.0075 and 0.0075 before rounding.
        /// </summary>
        private void GetMeanSize(double maxVal, double minval,
            ref double meanValue, ref double meanTolerance)
        {
            meanValue = (minval + maxVal) / 2;

            meanTolerance = Reader.Rounder(maxVal - meanValue);
        }
    }
}
