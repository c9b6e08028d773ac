/*
 * Edits a machining contour as a chain of point buttons, one start point plus numbered points,
 * that all share a single row of input fields for move type, end point, corner, angle, arc and
 * intersection values. Selecting a button first saves the fields into the previously selected
 * button, then loads the new button's stored parameter string from BtnValues, so selectedBtn and
 * BtnValues must stay in step. Adding, deleting, DXF feature import, DIN509/DIN76 generation and
 * reversal all rebuild or reshuffle the buttons and then call UpdateDXF. UpdateDXF converts the
 * buttons' NC code to contour lines, draws them and highlights the selected segment. The same
 * button data also yields the operation NC code and the saved window lines, which SetWindowInputs
 * reads back to restore the panel.
 */
using RALNERIO;
using TelmeDor;
using static TelmeDor.DxfConverter;
using SELRADOR.InputData;
using SELRADOR.MachinePostProc;
using SELRADOR.SubOpData.DXFPanelInputListItem;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WelvoNia;
using SELRADOR.Forms;
using SELRADOR.MainCtrls;
using static SELRADOR.MainCtrls.DialogresultData;

namespace SELRADOR.SubOpData.ContourPanelInputlistItem
{
    //***********************************************************************
    // Code for Contour
    //***********************************************************************
    public class ContourPanelInput : ContourPanelInputBase
    {
        /// <summary>
        /// Also used as the message source in the error paths of CalcDin509 and CalcDin76.
        /// </summary>
        public override string SubOperationId { get; set; } = "ContourPanel";
        /// <summary>
        /// Member names double as WindowInput addresses. Controls are registered under the
        /// ToString() of their member, and point buttons under BTN followed by StartPoint or by a
        /// number starting at 1. Down and Up are item values of the StartChamfer combo, and Line is
        /// also the parameter key that DecodeThisLine writes.
        /// </summary>
        public enum EAddresses
        {
            Line = 0, CornerType, ChamRadVal, StartPoint, EndPoint,
            BTN, G4142, BTNDEL, A, Q, ContourImport, DINImport, StartChamfer, StartChamferVal, Down, Up, ContourReverse
        }



        #region "Variables"

        /// <summary>
        /// Highest number in use among the point buttons BTN1..BTNn. Every add pre-increments it to
        /// get the new address, and every removal of BTNn decrements it, so the numbered buttons
        /// stay contiguous. Zero means only the start point exists.
        /// </summary>
        private int contourLineCounter;
        /// <summary>
        /// Point button whose values currently sit in the shared input fields. It is normally
        /// changed through SetSelectedBtn, because that method saves the fields into the old button
        /// before switching.
        /// </summary>
        private InputDataButton selectedBtn;
        /// <summary>
        /// Saved field parameter string for each point button address (BTNStartPoint, BTN1, ...).
        /// The add and delete command buttons get no entry, which is how SetSelectedBtn and
        /// AddPointBTNControl tell them apart. Count is therefore the number of numbered points
        /// plus one, and ReaddressBtnValues, ReaddressBtnValuesAdd and GetWindowLine all loop on
        /// that.
        /// </summary>
        private SortedList<string, string> BtnValues = new SortedList<string, string>();
        /// <summary>
        /// Signature of ContourAddOrRemoveValue handlers: Add is true when a point button was added
        /// and false when one was removed.
        /// </summary>
        public delegate void ConourPointAddOrRemoveEvent(object sender, EventArgs e, bool Add);
        private ConourPointAddOrRemoveEvent ContourAddOrRemoveEvent;
        /// <summary>
        /// Signature of SelectedBtnChangedValue handlers, which receive the address of the selected
        /// point.
        /// </summary>
        public delegate void SelectedBtnChangedEvent(object sender, EventArgs e, string btnAddress);
        private SelectedBtnChangedEvent SelectedBtnChanged;
        /// <summary>
        /// One flag per converted line, refilled by ConvertNCCodeToDXF on each pass through
        /// ConvertNCCodeForDXFANDContourRoughing. GetSelectedContours and Helpbox_LBLVal read a
        /// true entry as a button that produced two contour lines, and a start chamfer forces entry
        /// 0 to true.
        /// </summary>
        private List<bool> contourContDouble = new List<bool>();
        /// <summary>
        /// True only while SetWindowInputs calls AddControls, so that AddControls leaves the start
        /// point unselected during a restore.
        /// </summary>
        private bool importMode;

        #endregion

        #region "Constructors"
        public ContourPanelInput(SubPanelCtor iSpCtor, int iTurnContourCounter, bool iTurningCycle, bool iIsIsland)
            : base(iSpCtor, iTurnContourCounter, iTurningCycle, iIsIsland)
        {
            // Example: a counter of 3 gives thisContourNumber 2, so in turning the operation code
            // opens with N2 and closes with N3.
            thisContourNumber = iTurnContourCounter - 1;
            VisibleChangedValue += ContourPanelInput_VisibleChanged;
        }

        /// <summary>
        /// Connects the shared DXF control through the base and switches on its freehand menu.
        /// </summary>
        public override void SetDXFctrl(ref FDXFcontrol iCtrl, ref DXFPanelInputListItem.FeatureDataList iFeatureList, ref List<GraphObject> iFullGraphList, ref CNCWord[] iOrigoPoint)
        {
            base.SetDXFctrl(ref iCtrl, ref iFeatureList, ref iFullGraphList, ref iOrigoPoint);
            dxfControl.VisibleFreehandMenu = true;
            // Picks reach the panel only while it is shown; ContourPanelInput_VisibleChanged
            // subscribes on show and unsubscribes on hide.
            if (Visible)
            {
                dxfControl.EventAddNewDxfPoint += DxfControl_EventAddNewDxfPoint;
            }
        }

        /// <summary>
        /// Turns a point picked in the DXF view into a new contour point placed right after the
        /// selected one. Only the picked coordinates are stored for it, as the X and Y parameters;
        /// every other field of the new point starts from its cleared default.
        /// </summary>
        private void DxfControl_EventAddNewDxfPoint(double xcoor, double ycoor, double zcoor)
        {
            // 1. uj pont hozzáadása vezérlők
            Btn_InputBtnClickValue(WindowInput[EAddresses.BTN.ToString()], new EventArgs());
            // 2. friss pont BTNValues-nak továbbadása
            string x = "";
            string y = "";
            FDXFcontrol.PlaneProperty plane = dxfControl.SelectedIndexPlane;
            // In the XY plane the pick's x and y fill X and Y. In the ZX plane x and z do, so the
            // panel's Y field carries Z. Any other plane leaves both empty and, with debugging on,
            // reports the plane as unsupported.
            if (plane == FDXFcontrol.PlaneProperty.G17XY)
            {
                // Reader.Rounder rounds the coordinate and Reader.CommaToDot turns the decimal
                // separator into a dot, the form the parameter strings use everywhere else.
                x = Reader.CommaToDot(Reader.Rounder(xcoor)).ToString();
                y = Reader.CommaToDot(Reader.Rounder(ycoor)).ToString();
            }
            else if (plane == FDXFcontrol.PlaneProperty.G18ZX)
            {
                x = Reader.CommaToDot(Reader.Rounder(xcoor)).ToString();
                y = Reader.CommaToDot(Reader.Rounder(zcoor)).ToString();
            }
            else if (Config.GetDebug)
            {
                string errMessage = "Dear lorleTo developer: Plane: " + plane.ToString() + " not written in lorleTo.";
                myMessage.SetMessage(PanelName, errMessage, 600);
                ShowMessageBoxEventFire(this, new EventArgs(), PanelName, errMessage);
            }

            // Assignment replaces whatever the new point held, so only the two coordinates survive
            // into its stored values.
            BtnValues[selectedBtn.Address] = Reader.CreateParam("X", x);
            BtnValues[selectedBtn.Address] += Reader.CreateParam("Y", y);

            // Reselecting the same button skips the save step in SetSelectedBtn, so the
            // still-empty fields cannot overwrite the fresh coordinates. It then loads them into
            // the fields and writes the button's NC code before the redraw.
            SetSelectedBtn(WindowInput[selectedBtn.Address] as InputDataButton);
            UpdateDXF(selectedBtn, new EventArgs());
        }

        protected override void SwitchCtrl_SwitchCtrlValue(object sender, EventArgs e)
        {
            string errorTxt = "";
            // Stays null while the switch is off, so the contour-changed listeners then receive no
            // contour lines.
            List<List<ContourLine>> ClverList = null;
            if (switchData.Checked)
            {
                ClverList = ConvertNCCodeForDXFANDContourRoughingSplineContourPoints(ref errorTxt);
            }
            // The planes, the negated IsIsland and IsOpened go along in both switch states.
            ContourChangedEventFire(this, new EventArgs(), ClverList, GetPlanes(), !IsIsland, IsOpened);
        }

        private void ContourPanelInput_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible)
            {
                // Removing before adding keeps a single subscription even if the panel is reported
                // visible twice without being hidden in between.
                dxfControl.EventAddNewDxfPoint -= DxfControl_EventAddNewDxfPoint;
                dxfControl.EventAddNewDxfPoint += DxfControl_EventAddNewDxfPoint;
            }
            else
            {
                dxfControl.EventAddNewDxfPoint -= DxfControl_EventAddNewDxfPoint;
            }
        }

        #endregion

        #region "Public Methods"
        //kép gomb tárol
        public override void AddControls(bool iEnabled)
        {
            if ((TurningCycle) && Config.GetDebug)
            {
                InputDataTextBox InpG1Accuracy = new InpG1Accuracy();
                AddInputControl(InpG1Accuracy);
            }

            // Command buttons get addresses without the BTN prefix, so DeleteBtnS never collects
            // them. GetContourNCCodes skips them by name.
            InputDataButton ContourImport = new InputDataButton(EAddresses.ContourImport.ToString(), "",
                "DXF Import", "DXF ", "");
            ContourImport.InputBtnClickValue += DXF_Import;
            AddInputControl(ContourImport);

            // DIN import and contour reversal are offered only for turning cycles.
            if (TurningCycle)
            {
                InputDataButton DINImport = new InputDataButton(EAddresses.DINImport.ToString(), "",
                    "DIN Import", "DIN ", "");
                DINImport.InputBtnClickValue += DIN_Import;
                AddInputControl(DINImport);

                InputDataButton Reverse = new InputDataButton(EAddresses.ContourReverse.ToString(), "",
                    lorleToLang.Reverse, "Reverse ", "");
                Reverse.InputBtnClickValue += ContourReverse;
                AddInputControl(Reverse);
            }

            // BTN and BTNDEL are the add and delete commands. AddPointBTNControl registers them
            // without a BtnValues entry and without a click.
            AddPointBTNControl(EAddresses.BTN.ToString(), "", "", "addBtn_gray");
            AddPointBTNControl(EAddresses.BTNDEL.ToString(), "", "", "delete_gray");
            // The shared fields are created before the start point, so selecting the start point
            // already finds them to load into.
            AddOneLineControls();
            // The start point is added last and is the one point button that can never be deleted.
            AddPointBTNControl(EAddresses.BTN.ToString() + EAddresses.StartPoint.ToString(), "SP", "", "pointContour");
            selectedBtn = WindowInput[EAddresses.BTN.ToString() + EAddresses.StartPoint.ToString()] as InputDataButton;

            base.AddControls(iEnabled);

            // During a restore the start point is left alone; SetWindowInputs selects each button
            // itself as it loads that button's saved line.
            if (!importMode)
            {
                SetSelectedBtn(WindowInput[EAddresses.BTN.ToString() + EAddresses.StartPoint.ToString()] as InputDataButton);
            }
            // Redraws with the last point button as sender. With no numbered points,
            // GetLastBtnAddress yields BTN-1, which is not in WindowInput, so nothing is redrawn.
            RefreshTypeSelectedItem();
        }

        /// <summary>
        /// Replaces the contour with one taken from a DXF feature chosen in a list dialog. The text
        /// of the first selected item must parse as an integer, which is then the index into
        /// FeatureList.List; otherwise nothing is imported.
        /// </summary>
        private void DXF_Import(object sender, EventArgs e)
        {
            // FeatureInputCtrl supplies the combo whose data source lists the selectable features,
            // and each item's text goes into the dialog.
            InputDataComboBox optypecombo = FeatureInputCtrl(false);

            if (TurningCycle)
            {
                CalcGrapObj grapObj = new CalcGrapObj(WorkingAxis, FirstAxis, OrigoPoint);
            }
            else
            {
                CalcGrapObj grapObj = new CalcGrapObj(FirstAxis, SecondAxis, OrigoPoint);
            }
            ComboListItemBase[] actFeature = optypecombo.DataSource as ComboListItemBase[];
            if (actFeature != null && actFeature.Length > 0)
            {
                List<string> selectableItems = new List<string>();
                for (int i = 0; i < actFeature.Length; i++)
                {
                    selectableItems.Add(actFeature[i].Text.ToString());
                }
                DatalistFormBase showform = new DatalistFormBase(selectableItems, lorleToLang.Feature, null);
                if (showform.ShowDialog() == DialogResult.OK)
                {
                    // Numbered points are cleared as soon as the dialog returns OK, before the
                    // selection is parsed.
                    DeleteBtnS();

                    List<string> feaNums = new List<string>();
                    feaNums.AddRange(showform.SelectedItems as List<string>);

                    int feaNum = -1;
                    if (Reader.ToIntFromString(feaNums[0], ref feaNum))
                    {
                        InputDataFeature selectedFea = FeatureList.List[feaNum];
                        MyVector probeSize = null;
                        // Each inner list is one contour of the feature. DecodeContour rewrites
                        // every line in place into the parameter-string form that BtnValues
                        // stores.
                        List<List<string>> feaGCode = GetThisFeatureContourGCodes(selectedFea, false, false, null, ref probeSize);
                        DecodeContour(feaGCode);
                        for (int k = 0; k < feaGCode.Count; k++)
                        {
                            for (int j = 0; j < feaGCode[k].Count; j++)
                            {
                                // The very first line of the first contour becomes the start
                                // point's value. Every later line, across all contours, is
                                // appended as the next numbered point.
                                if ((k == 0) && (j == 0))
                                {
                                    BtnValues[EAddresses.BTN.ToString() + EAddresses.StartPoint.ToString()] = feaGCode[k][j];
                                    SetSelectedBtn(WindowInput[EAddresses.BTN.ToString() + EAddresses.StartPoint.ToString()] as InputDataButton);
                                }
                                else
                                {
                                    // Each new point gets the next free number and the line's
                                    // parameter string; AddPointBTNControl appends it at the end
                                    // of the chain.
                                    int ind = ++contourLineCounter;
                                    AddPointBTNControl(EAddresses.BTN.ToString() + ind.ToString(),
                                        ind.ToString(), feaGCode[k][j], "lineContour");
                                    SetSelectedBtn(WindowInput[EAddresses.BTN.ToString() + ind.ToString()] as InputDataButton);
                                }
                            }

                        }
                        // Ending on the start point leaves the fields showing it while the drawing
                        // is rebuilt.
                        SetSelectedBtn(WindowInput[EAddresses.BTN.ToString() + EAddresses.StartPoint.ToString()] as InputDataButton);
                        UpdateDXF(sender, e);
                    }
                }
            }
        }
        //-----------------------
        private void DIN_Import(object sender, EventArgs e)
        {
            // The three dialog buttons are labelled DIN509, DIN76 and cancel. An OK result runs
            // CalcDin509, No runs CalcDin76, and any other result runs neither. The input view and
            // drawing are refreshed in every case.
            VELRETORDialogResultData messResult = VELRETORDialogResultData.OK;
            CallWantToSaveEventBtnsFire(ref messResult, lorleToLang.DINType, lorleToLang.DINSelect,
                TelmeDor.VELRETORMessageBoxButtons.YesNoCancel, "DIN509", "DIN76", lorleToLang.Cancel);

            if (messResult == VELRETORDialogResultData.OK)
            {
                CalcDin509();
            }
            if (messResult == VELRETORDialogResultData.No)
            {
                CalcDin76();
            }

            RefreshDrawingContourInput();
            UpdateDXF(sender, e);
        }

        /// <summary>
        /// Inserts DIN509 relief geometry after the selected point. The start position is the end
        /// of the selected point's contour line, with X doubled and Z as is; each is replaced by
        /// the X or Y field when that field is not empty. Example: a line ending at X 15, Z -20
        /// gives Xdim 30 and Zdim -20 unless the fields say otherwise.
        /// </summary>
        private void CalcDin509()
        {
            try
            {
                DIN509Form DINForm = new DIN509Form(dxfControl);
                if (DINForm.ShowDialog() == DialogResult.OK)
                {
                    string errorTxt = "";
                    // This conversion also refreshes contourContDouble, which GetSelectedContours
                    // needs for its index mapping.
                    List<List<ContourLine>> contours = ConvertNCCodeForDXFANDContourRoughing(ref errorTxt, ref contourContDouble);
                    List<int> inds = GetSelectedContours();
                    double Xdim = 0;
                    double Zdim = 0;
                    // contours[0] is the only contour built from the point buttons. inds[0] picks
                    // its line for the selected point; for a button with two lines this is the
                    // earlier one.
                    ContourLine prevLine = contours[0][inds[0]];
                    if (prevLine.CurrentContour.ContainsKey("X"))
                    {
                        Xdim = 2 * prevLine.CurrentContour["X"];
                    }
                    if (prevLine.CurrentContour.ContainsKey("Z"))
                    {
                        Zdim = prevLine.CurrentContour["Z"];
                    }
                    List<string> Clist = new List<string>();

                    // Entered field values win over the contour line, and the Y field supplies the
                    // Z value.
                    if (GetNCValue("X") != "")
                    {
                        Reader.ToDoubleFromString(GetNCValue("X"), ref Xdim);
                    }
                    if (GetNCValue("Y") != "")
                    {
                        Reader.ToDoubleFromString(GetNCValue("Y"), ref Zdim);
                    }
                    bool isFirstLineNeeded = false;
                    // The form returns the NC lines of the relief and reports whether a first line
                    // is needed.
                    Clist.AddRange(DINForm.CalcDin509(Xdim, Zdim, ref isFirstLineNeeded));
                    List<string> Contour2 = Clist;
                    string convertErrorText = "";
                    List<bool> Cont2Q = new List<bool>();
                    // The form's lines are converted to contour lines and joined back into NC
                    // words, so they reach DecodeThisContour in the same normalised form as other
                    // points.
                    List<ContourLine> contour = ConvertNCCodeToDXF(Contour2, ref convertErrorText, ref Cont2Q);
                    List<string> NCWordList = Reader.JoinNCWord(contour);
                    DecodeThisContour(NCWordList);
                    {
                        for (int i = 0; i < NCWordList.Count; i++)
                        {
                            int ind = ++contourLineCounter;
                            // AddPointBTNControl selects the new last button, so the previous
                            // selection is noted first. ReaddressBtnValuesAdd then moves the new
                            // line into the slot right behind the noted button and selects that
                            // slot, so each further line lands after the one just inserted.
                            InputDataButton oldSelectedBtn = selectedBtn;
                            AddPointBTNControl(EAddresses.BTN.ToString() + ind.ToString(),
                            ind.ToString(), NCWordList[i], "lineContour");
                            ReaddressBtnValuesAdd(oldSelectedBtn);
                        }
                    }
                    // When the form reports isFirstLineNeeded, the button numbered inds[0] is
                    // clicked into selection and deleted.
                    if (isFirstLineNeeded)
                    {
                        (WindowInput[EAddresses.BTN.ToString() + inds[0].ToString()] as InputDataButton).ClickBtnClick();
                        DeleteSelectedBtn();
                    }
                }
            }
            catch (Exception)
            {
                // Any exception in the dialog, the conversion or the insertion ends in the DIN509
                // error message.
                string exceptionText = "DIN509 Error";
                myMessage.SetMessage(SubOperationId, exceptionText, 600);
                ShowMessageBoxEventFire(this, new EventArgs(), PanelName, exceptionText);
            }
        }
        /// <summary>
        /// Same flow as CalcDin509 but with the DIN76 form. The difference is how the start
        /// position reaches the converter.
        /// </summary>
        private void CalcDin76()
        {
            try
            {
                DIN76Form DINform = new DIN76Form(dxfControl);
                if (DINform.ShowDialog() == DialogResult.OK)
                {
                    string errorTxt = "";
                    List<List<ContourLine>> contours = ConvertNCCodeForDXFANDContourRoughing(ref errorTxt, ref contourContDouble);
                    List<int> inds = GetSelectedContours();
                    double Xdim = 0;
                    double Zdim = 0;
                    ContourLine prevLine = contours[0][inds[0]];
                    if (prevLine.CurrentContour.ContainsKey("X"))
                    {
                        Xdim = 2 * prevLine.CurrentContour["X"];
                    }
                    if (prevLine.CurrentContour.ContainsKey("Z"))
                    {
                        Zdim = prevLine.CurrentContour["Z"];
                    }
                    List<string> Clist = new List<string>();

                    if (GetNCValue("X") != "")
                    {
                        Reader.ToDoubleFromString(GetNCValue("X"), ref Xdim);
                    }
                    if (GetNCValue("Y") != "")
                    {
                        Reader.ToDoubleFromString(GetNCValue("Y"), ref Zdim);
                    }
                    bool isFirstLineNeeded = false;
                    Clist.AddRange(DINform.CalcDin76(Xdim, Zdim, ref isFirstLineNeeded));
                    List<string> Contour2 = Clist;

                    // Without a first line from the form, a G1 to the start position is put in
                    // front so that ConvertNCCodeToDXF starts from the selected point. The contour
                    // line produced for that move is removed right after the conversion, so only
                    // the form's geometry becomes points.
                    if (!isFirstLineNeeded)
                    {
                        Contour2.Insert(0, "G1 " + FirstAxis + Xdim + " " + WorkingAxis + Zdim);
                    }

                    string errorTxt2 = "";
                    List<bool> Cont2Q = new List<bool>();
                    List<ContourLine> contour = ConvertNCCodeToDXF(Contour2, ref errorTxt2, ref Cont2Q);
                    if (!isFirstLineNeeded)
                    {
                        contour.RemoveAt(0);
                    }
                    List<string> NCWordList = Reader.JoinNCWord(contour);
                    DecodeThisContour(NCWordList);
                    {
                        for (int i = 0; i < NCWordList.Count; i++)
                        {
                            int ind = ++contourLineCounter;
                            InputDataButton oldSelectedBtn = selectedBtn;
                            AddPointBTNControl(EAddresses.BTN.ToString() + ind.ToString(),
                            ind.ToString(), NCWordList[i], "lineContour");
                            ReaddressBtnValuesAdd(oldSelectedBtn);
                        }
                    }
                    if (isFirstLineNeeded)
                    {
                        (WindowInput[EAddresses.BTN.ToString() + inds[0].ToString()] as InputDataButton).ClickBtnClick();
                        DeleteSelectedBtn();
                    }
                }
            }
            catch (Exception)
            {
                // Any exception in this flow ends in the DIN76 error message.
                string exceptionText = "DIN76 Error";
                myMessage.SetMessage(SubOperationId, exceptionText, 600);
                ShowMessageBoxEventFire(this, new EventArgs(), PanelName, exceptionText);
            }
        }
        /// <summary>
        /// Reverses the direction of the whole contour through ReverseContour with a fixed tool
        /// diameter of 40, then rebuilds all point buttons from the result. A failed conversion,
        /// fewer than two lines or a null result from ReverseThisContour leaves the points
        /// untouched.
        /// </summary>
        private void ContourReverse(object sender, EventArgs e)
        {
            string errorTxt = "";
            // Reversal works on a fresh conversion of the current points, which also refreshes
            // contourContDouble.
            List<List<ContourLine>> ClverList = ConvertNCCodeForDXFANDContourRoughing(ref errorTxt, ref contourContDouble);
            double toolDiameter = 40;
            List<ContourLine> contourList = new List<ContourLine>();
            if (ClverList != null && ClverList.Count > 0)
            {
                for (int i = 0; i < ClverList[0].Count; i++)
                {
                    contourList.Add(ClverList[0][i]);
                }
                if (contourList.Count > 1)
                {
                    ReverseContour reverseContour = new ReverseContour(contourList, toolDiameter, AxS.FirstAxis, AxS.WorkingAxis);
                    contourList = reverseContour.ReverseThisContour(contourList, toolDiameter);
                    if (contourList == null)
                    {
                        return;
                    }
                    // Only the first contour is used. Its first reversed line becomes the start
                    // point and the rest are appended in order, as in DXF_Import.
                    List<string> NCWordList = Reader.JoinNCWord(contourList);
                    DecodeThisContour(NCWordList);
                    // The old numbered points are removed only after the reversed lines have been
                    // decoded.
                    DeleteBtnS();
                    {
                        for (int i = 0; i < NCWordList.Count; i++)
                        {
                            if (i == 0)
                            {
                                BtnValues[EAddresses.BTN.ToString() + EAddresses.StartPoint.ToString()] = NCWordList[i];
                                SetSelectedBtn(WindowInput[EAddresses.BTN.ToString() + EAddresses.StartPoint.ToString()] as InputDataButton);
                            }
                            else
                            {
                                int ind = ++contourLineCounter;
                                AddPointBTNControl(EAddresses.BTN.ToString() + ind.ToString(),
                                    ind.ToString(), NCWordList[i], "lineContour");
                                SetSelectedBtn(WindowInput[EAddresses.BTN.ToString() + ind.ToString()] as InputDataButton);
                            }
                        }
                    }
                    SetSelectedBtn(WindowInput[EAddresses.BTN.ToString() + EAddresses.StartPoint.ToString()] as InputDataButton);
                    UpdateDXF(sender, e);


                }
            }
        }

        /// <summary>
        /// Removes every numbered point button and keeps the start point and the add and delete
        /// commands. Names are gathered first because deleting changes WindowInput, and a
        /// collection changed during foreach enumeration throws.
        /// </summary>
        private void DeleteBtnS()
        {
            List<string> btnNames = new List<string>();
            foreach (InputDataBase input in WindowInput.Values)
            {
                if (input.Address.StartsWith(EAddresses.BTN.ToString()))
                {
                    if (!input.Address.Contains(EAddresses.StartPoint.ToString()))
                    {
                        if (!input.Address.Contains(EAddresses.BTNDEL.ToString()))
                        {
                            if (input.Address != EAddresses.BTN.ToString())
                            {
                                btnNames.Add(input.Address);
                            }
                        }
                    }
                }
            }
            // Each button is selected before DeleteSelectedBtn runs, because that method always
            // acts on the current selection.
            for (int i = btnNames.Count - 1; i >= 0; i--)
            {
                SetSelectedBtn(WindowInput[btnNames[i]] as InputDataButton);
                DeleteSelectedBtn();
            }
            // Afterwards the selection goes to BTN{contourLineCounter} if a numbered point is
            // left, else to the start point.
            if (contourLineCounter > 0)
            {
                SetSelectedBtn(WindowInput[EAddresses.BTN.ToString() + contourLineCounter.ToString()] as InputDataButton);
            }
            else
            {
                SetSelectedBtn(WindowInput[EAddresses.BTN.ToString() + EAddresses.StartPoint.ToString()] as InputDataButton);
            }
        }

        private void DecodeContour(List<List<string>> feaGCode)
        {
            for (int i = 0; i < feaGCode.Count; i++)
            {
                DecodeThisContour(feaGCode[i]);
            }
        }

        /// <summary>
        /// Rewrites the list in place, so the caller's list holds parameter strings afterwards.
        /// </summary>
        private void DecodeThisContour(List<string> list)
        {
            for (int k = 0; k < list.Count; k++)
            {
                list[k] = DecodeThisLine(list[k]);
            }
        }

        /// <summary>
        /// Turns one NC line into the parameter-string form kept in BtnValues: a Line entry holding
        /// G plus the G number, then X, Y, R and the arc center words when present, each with a dot
        /// decimal separator. In turning, the first and working axis letters are first renamed to X
        /// and Y, the panel's field addresses. Example: with axes X and Z, G1 X10 Z-5 parses as X
        /// 10 and Y -5, and X is then doubled to 20.
        /// </summary>
        private string DecodeThisLine(string v)
        {
            if (TurningCycle)
            {
                // Replace acts on every occurrence of the axis letter in the whole line.
                v = v.Replace(FirstAxis, "X");
                v = v.Replace(WorkingAxis, "Y");
            }
            string errorTxt = "";
            // Reader.SeparateToWords splits the line into words and GetNCWordsSortedList maps each
            // address letter to its value. Errors go to SendErrMsg without stopping the decode.
            SortedList<string, double> Gcode = Reader.GetNCWordsSortedList(Reader.SeparateToWords(v, ref errorTxt));
            SendErrMsg(errorTxt);
            // In turning the FirstAxis value is doubled, the same scaling CalcDin509 applies when
            // it takes X from a contour line.
            if ((TurningCycle) && (Gcode.ContainsKey(FirstAxis)))
            {
                Gcode[FirstAxis] = Gcode[FirstAxis] * 2;
            }
            // A line without a G word makes the Gcode["G"] lookup throw, so every decoded line
            // needs one.
            v = Reader.CreateParam(EAddresses.Line.ToString(), "G" + Gcode["G"]);
            if (Gcode.ContainsKey("X"))
            {
                v += " " + Reader.CreateParam("X", Reader.CommaToDot(Gcode["X"].ToString()));
            }
            if (Gcode.ContainsKey("Y"))
            {
                v += " " + Reader.CreateParam("Y", Reader.CommaToDot(Gcode["Y"].ToString()));
            }
            if (Gcode.ContainsKey("R"))
            {
                v += " " + Reader.CreateParam("R", Reader.CommaToDot(Gcode["R"].ToString()));
            }

            if (!TurningCycle)
            {
                if (Gcode.ContainsKey("I")) { v += " " + Reader.CreateParam("I", Reader.CommaToDot(Gcode["I"].ToString())); }
                if (Gcode.ContainsKey("J")) { v += " " + Reader.CreateParam("J", Reader.CommaToDot(Gcode["J"].ToString())); }
                if (Gcode.ContainsKey("K")) { v += " " + Reader.CreateParam("K", Reader.CommaToDot(Gcode["K"].ToString())); }
            }
            else
            {
                if (Gcode.ContainsKey("I")) { v += " " + Reader.CreateParam("I", Reader.CommaToDot(Gcode["I"].ToString())); }
                if (Gcode.ContainsKey("J")) { v += " " + Reader.CreateParam("J", Reader.CommaToDot(Gcode["J"].ToString())); }
                if (Gcode.ContainsKey("K")) { v += " " + Reader.CreateParam("J", Reader.CommaToDot(Gcode["K"].ToString())); }
            }

            return v;
        }

        /// <summary>
        /// Creates and registers one contour button. For point buttons it also adds the BtnValues
        /// entry holding importValue and clicks the button. The click goes through
        /// Btn_InputBtnClickValue into SetSelectedBtn, which saves the previous point, loads the
        /// new value into the fields and writes the new button's NC code.
        /// </summary>
        private void AddPointBTNControl(string address, string btnLabel, string importValue, string backImage)
        {
            try
            {
                InputDataButton contourBtn = new InputDataButton(address, "", "", "DXF ", "", 56);
                contourBtn.InputBtnClickValue += Btn_InputBtnClickValue;
                contourBtn.LabelTextVisible = false;
                contourBtn.BtnBackImage = backImage;
                AddInputControl(contourBtn);
                contourBtn.MinimalSize = true;
                // The panel gets the button's control first, so that the click's refresh finds it.
                ContourAddOrRemoveEventFire(contourBtn, new EventArgs(), true);
                // Only point buttons get a BtnValues entry and a click. Add comes first, so an
                // address already present throws before anything is selected and ends in the error
                // message.
                if ((contourBtn.Address != EAddresses.BTN.ToString()) && (contourBtn.Address != EAddresses.BTNDEL.ToString()))
                {
                    BtnValues.Add(contourBtn.Address, "");
                    BtnValues[contourBtn.Address] = importValue;
                    contourBtn.ClickBtnClick();
                }
            }
            catch (Exception)
            {
                string exceptionText = "add new contour error";
                myMessage.SetMessage(PanelName, exceptionText, 600);
                ShowMessageBoxEventFire(this, new EventArgs(), PanelName,
                    lorleToLang.Message_Contact + "\r\n" + exceptionText);
            }
        }

        /// <summary>
        /// Raised with Add true after a button is added and false when one is removed; the sender
        /// is the button concerned.
        /// </summary>
        public event ConourPointAddOrRemoveEvent ContourAddOrRemoveValue
        {
            add { this.ContourAddOrRemoveEvent += value; }
            remove { this.ContourAddOrRemoveEvent -= value; }
        }

        protected void ContourAddOrRemoveEventFire(object sender, EventArgs e, bool Add)
        {
            if (ContourAddOrRemoveEvent != null)
            {
                ContourAddOrRemoveEvent(sender, e, Add);
            }
        }

        /// <summary>
        /// Raised with the address of the selected point whenever RefreshDrawingContourInput runs.
        /// </summary>
        public event SelectedBtnChangedEvent SelectedBtnChangedValue
        {
            add { this.SelectedBtnChanged += value; }
            remove { this.SelectedBtnChanged -= value; }
        }

        protected void SelectedBtnChangedEventFire(string btnAddress)
        {
            if (SelectedBtnChanged != null)
            {
                SelectedBtnChanged(this, new EventArgs(), btnAddress);
            }
        }

        /// <summary>
        /// Kontúr görbék adatainak megjelenítése
        /// </summary>
        private void AddOneLineControls()
        {
            // The shared fields are created once, and every point button's values pass through
            // them. Combo item values are what ends up in the NC code: G41, G42 or G40 for
            // correction; G1, G2 or G3 for the move; ,R or ,C for the corner.
            InputDataComboBox G4142ctrl = new InputDataComboBox(EAddresses.G4142.ToString(), lorleToLang.ToolRadiusCorrection, InputDataBase.eLinkType.NCNOTDirectAddress,
                InputDataBase.eTagType.Operation, new[]{ new ComboListItemBase(lorleToLang.Left, "G41",
                true, "DXF ", lorleToLang.G41LatheHelpText), new ComboListItemBase(lorleToLang.Right, "G42", true, "DXF ", lorleToLang.G42LatheHelpText),
                new ComboListItemBase(lorleToLang.None, "G40", true, "DXF ", lorleToLang.G40LatheHelpText) });
            G4142ctrl.InputChangeCommittedValue += ContourCtrlValueChanged;
            SetOneLineInputWidth(G4142ctrl);
            AddInputControl(G4142ctrl);

            // The start chamfer choice is stored as 0, Down or Up. ChamferIntheFirstPos treats 0
            // as no chamfer, and GenerateStartChamferVal compares against Down and Up.
            InputDataComboBox StartChamfer = new InputDataComboBox(EAddresses.StartChamfer.ToString(), lorleToLang.StartChamfer,
                InputDataBase.eLinkType.NCNOTDirectAddress, InputDataBase.eTagType.Operation,
                new[] { new ComboListItemBase(lorleToLang.None, "0", true, "DXF "),
                new ComboListItemBase(lorleToLang.Down, EAddresses.Down.ToString(), true, "DXF ", lorleToLang.Down),
                new ComboListItemBase(lorleToLang.Up, EAddresses.Up.ToString(), true, "DXF ", lorleToLang.Up)});
            StartChamfer.InputChangeCommittedValue += ContourCtrlValueChanged;
            SetOneLineInputWidth(StartChamfer);
            AddInputControl(StartChamfer);

            InputDataTextBox StartChamferVal = new InputDataTextBox(EAddresses.StartChamferVal.ToString(), lorleToLang.StartChamferVal,
                InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation,
                InputDataTextBox.eValueType.DoubleGT0);
            StartChamferVal.InputKeyUpValue += ContourCtrlValueChanged;
            AddInputControl(StartChamferVal);
            SetOneLineInputWidth(StartChamferVal);

            // Turning defaults the correction to the second item, G42.
            if (TurningCycle)
            {
                G4142ctrl.SelectedIndex = 1;
            }

            // The Line combo drives field visibility through lineCombo_InputChangeCommittedValue
            // on every change; on commit it saves and redraws like the other fields.
            InputDataComboBox Line = new InputDataComboBox(EAddresses.Line.ToString(), lorleToLang.ContourType, InputDataBase.eLinkType.NCDirectAddress,
                InputDataBase.eTagType.Operation, new[]{ new ComboListItemBase(lorleToLang.Straight, "G1", true, "DXF "),
                new ComboListItemBase(lorleToLang.CW_Arc, "G2", true, "DXF "), new ComboListItemBase(lorleToLang.CCW_Arc, "G3", true, "DXF ") });
            Line.InputChangeValue += lineCombo_InputChangeCommittedValue;
            Line.InputChangeCommittedValue += ContourCtrlValueChanged;
            SetOneLineInputWidth(Line);
            AddInputControl(Line);

            // Labels show the machine's axis letters, but the addresses stay X and Y.
            // GetOneLineNCCode and GetContourNCCodes map them to the machine letters only when
            // code is produced.
            InputDataTextBox X = new InputDataTextBox("X", lorleToLang.EndPoint + " " + FirstAxis, InputDataBase.eLinkType.NCDirectAddress,
                InputDataBase.eTagType.Operation, InputDataTextBox.eValueType.DoubleAnyInc);
            X.InputKeyUpValue += ContourCtrlValueChanged;
            AddInputControl(X); SetOneLineInputWidth(X);

            InputDataTextBox Y = new InputDataTextBox("Y", lorleToLang.EndPoint + " " + GetSecondAxisFromMachineType(), InputDataBase.eLinkType.NCDirectAddress,
                InputDataBase.eTagType.Operation, InputDataTextBox.eValueType.DoubleAnyInc);
            SetOneLineInputWidth(Y);
            Y.InputKeyUpValue += ContourCtrlValueChanged;
            AddInputControl(Y);

            InputDataComboBox CornerType = new InputDataComboBox(EAddresses.CornerType.ToString(), lorleToLang.Corner_HelpText, InputDataBase.eLinkType.NCDirectAddress,
                InputDataBase.eTagType.Operation, new[]{ new ComboListItemBase(lorleToLang.Fillet, ",R", true, "DXF "),
                new ComboListItemBase(lorleToLang.ChamferName, ",C", true, "DXF ") });
            SetOneLineInputWidth(CornerType);
            CornerType.InputChangeCommittedValue += ContourCtrlValueChanged;
            AddInputControl(CornerType);

            // Corner value must be zero or more. GetChamRadVal writes it after the CornerType word
            // only when it is not empty.
            InputDataTextBox ChamRadVal = new InputDataTextBox(EAddresses.ChamRadVal.ToString(), lorleToLang.Corner_Value,
                InputDataBase.eLinkType.NCNOTDirectAddress, InputDataBase.eTagType.Operation,
                InputDataTextBox.eValueType.DoubleGE0, "G420_R");
            SetOneLineInputWidth(ChamRadVal);
            ChamRadVal.InputKeyUpValue += ContourCtrlValueChanged;
            AddInputControl(ChamRadVal);

            // A is the angle of a straight move and is written as a ,A word by GetOneLineNCCode.
            InputDataTextBox A = new InputDataTextBox(EAddresses.A.ToString(), lorleToLang.Geometry_Angle, InputDataBase.eLinkType.NCDirectAddress,
                InputDataBase.eTagType.Operation, InputDataTextBox.eValueType.DoubleAny, "G82angP");
            SetOneLineInputWidth(A);
            A.InputKeyUpValue += ContourCtrlValueChanged;
            AddInputControl(A);

            InputDataTextBox R = new InputDataTextBox("R", lorleToLang.Geometry_Radius + " [R]", InputDataBase.eLinkType.NCDirectAddress,
                InputDataBase.eTagType.Operation, InputDataTextBox.eValueType.DoubleAny, "G82angP");
            SetOneLineInputWidth(R);
            R.InputKeyUpValue += ContourCtrlValueChanged;
            AddInputControl(R);

            InputDataTextBox I = new InputDataTextBox("I", lorleToLang.Geometry_CenterDistance + " " + FirstAxis + " [I]",
                InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation,
                InputDataTextBox.eValueType.DoubleAny, "G82angP");
            SetOneLineInputWidth(I);
            I.InputKeyUpValue += ContourCtrlValueChanged;
            AddInputControl(I);

            // On turning setups the label shows K as the center word, matching
            // GetSecondCircleCenterAddressFromMachineType.
            InputDataTextBox J = new InputDataTextBox("J", lorleToLang.Geometry_CenterDistance + " " +
                GetSecondAxisFromMachineType() + " [" + GetSecondCircleCenterAddressFromMachineType() + "]",
                InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, 
                InputDataTextBox.eValueType.DoubleAny, "G82angP");
            SetOneLineInputWidth(J);
            J.InputKeyUpValue += ContourCtrlValueChanged;
            AddInputControl(J);

            // Intersection choice: empty, Q-1 or Q1. VisibleSPEPPointSOnly hides it for the start
            // point and for BTN1.
            InputDataComboBox Q = new InputDataComboBox(EAddresses.Q.ToString(), lorleToLang.Intersection, InputDataBase.eLinkType.NCNOTDirectAddress,
                InputDataBase.eTagType.Operation, new[]{ new ComboListItemBase(lorleToLang.None, "", true, "DXF "),
                new ComboListItemBase(lorleToLang.First, "Q-1", true, "DXF "), new ComboListItemBase(lorleToLang.Second, "Q1", true, "DXF ") });
            SetOneLineInputWidth(Q);
            Q.InputChangeCommittedValue += ContourCtrlValueChanged;
            AddInputControl(Q);

            Line.SelectedIndex = 1;
            Line.SelectedIndex = 0;
            RefreshDrawingContourInput();
        }

        /// <summary>
        /// Publishes the selected point's address, then lets the base refresh the drawing input for
        /// every control.
        /// </summary>
        private void RefreshDrawingContourInput()
        {
            string btnAddress = GetSelectedBtnAddress();
            SelectedBtnChangedEventFire(btnAddress);
            RefreshDrawingInput(WindowInput);
        }

        /// <summary>
        /// Falls back to GetLastBtnAddress when nothing is selected.
        /// </summary>
        public string GetSelectedBtnAddress()
        {
            string btnAddress = GetLastBtnAddress();
            if (selectedBtn != null)
            {
                btnAddress = selectedBtn.Address;
            }
            return btnAddress;
        }

        /// <summary>
        /// Order matters: the fields are saved into the selected button first, because UpdateDXF
        /// builds the drawing from the buttons' NC values.
        /// </summary>
        private void ContourCtrlValueChanged(object sender, EventArgs e)
        {
            UpdateNcValue(sender, e);
            UpdateDXF(sender, e);
        }

        /// <summary>
        /// Returns a one-item array whatever the argument is.
        /// </summary>
        private object GetTypeComboList(bool dXFFeatures)
        {
            return new List<ComboListItemBase>
            {
                new ComboListItemBase(lorleToLang.Pattern_Features, DXFPanelInput.dxfHelpIMG, true, DXFPanelInput.dxfHelpIMG,lorleToLang.Pattern_FeaturesHelpText),
            }.ToArray();
        }

        /// <summary>
        /// Kiválasztja a parameterként bejövő Btn-t
        /// </summary>
        /// <param name="btn"></param>
        private void SetSelectedBtn(InputDataButton btn)
        {
            // The old button loses its highlight. If a different button is being selected, the
            // current field values are saved into the old one; selecting the same button again
            // skips that save.
            if (selectedBtn != null)
            {
                selectedBtn.BtnBackColor = Color.Transparent;
            }
            if (selectedBtn != btn)
            {
                UpdateSelectedBtnNCValue();
            }
            // After the switch the fields are cleared. Only point buttons, the ones in BtnValues,
            // then get their field visibility set and their saved values loaded, and their NC code
            // is rewritten from the loaded fields. btn must not be null, since its address and
            // colour are used unconditionally.
            selectedBtn = btn;
            ClearWindowInputText();
            if (BtnValues.ContainsKey(btn.Address))
            {
                VisibleG41G42Ctrl(btn.Address);
                VisibleSPEPPointSOnly(btn.Address);
                RefreshDrawingContourInput();
                string errorTxt = "";
                // Reader.BuildNCWordList parses the stored parameter string back into words, and
                // FillWindowInputFromNCWords puts them into the fields.
                List<CNCWord> parsedNCWords = Reader.BuildNCWordList(BtnValues[btn.Address], ref errorTxt);
                SendErrMsg(errorTxt);
                FillWindowInputFromNCWords(parsedNCWords);
                UpdateSelectedBtnNCValue();
            }
            btn.BtnBackColor = Color.Red;
        }

        /// <summary>
        /// Correction and start chamfer fields are shown only in turning and only for the start
        /// point; every other case hides them. StartChamferVal is assumed present whenever
        /// StartChamfer is, as AddOneLineControls adds them together.
        /// </summary>
        private void VisibleG41G42Ctrl(string address)
        {
            bool visible = false;
            if (TurningCycle)
            {
                if (address == EAddresses.BTN.ToString() + EAddresses.StartPoint.ToString())
                {
                    visible = true;
                }
            }
            if (WindowInput.ContainsKey(EAddresses.G4142.ToString()))
            {
                WindowInput[EAddresses.G4142.ToString()].Visible = visible;
            }
            if (WindowInput.ContainsKey(EAddresses.StartChamfer.ToString()))
            {
                WindowInput[EAddresses.StartChamfer.ToString()].Visible = visible;
                WindowInput[EAddresses.StartChamferVal.ToString()].Visible = visible;
            }
        }

        /// <summary>
        /// The start point shows only its coordinates and the start-only fields, so move type,
        /// corner, corner value, angle and intersection are hidden for it. The angle is also hidden
        /// when the Line field's word is not G1.
        /// </summary>
        private void VisibleSPEPPointSOnly(string address)
        {
            bool isArc = false;
            bool selectedBtnIsStart = (address == EAddresses.BTN.ToString() + EAddresses.StartPoint.ToString());
            if (WindowInput.ContainsKey(EAddresses.Line.ToString()))
            {
                WindowInput[EAddresses.Line.ToString()].Visible = !selectedBtnIsStart;
                if (WindowInput[EAddresses.Line.ToString()].NCWord != "G1")
                {
                    isArc = true;
                }
            }
            if (WindowInput.ContainsKey(EAddresses.ChamRadVal.ToString()))
            {
                WindowInput[EAddresses.ChamRadVal.ToString()].Visible = !selectedBtnIsStart;
            }
            if (WindowInput.ContainsKey(EAddresses.CornerType.ToString()))
            {
                WindowInput[EAddresses.CornerType.ToString()].Visible = !selectedBtnIsStart;
            }
            if (WindowInput.ContainsKey(EAddresses.A.ToString()))
            {
                WindowInput[EAddresses.A.ToString()].Visible = !(selectedBtnIsStart || isArc);
            }
            if (WindowInput.ContainsKey(EAddresses.Q.ToString()))
            {
                WindowInput[EAddresses.Q.ToString()].Visible = !selectedBtnIsStart;
            }
            if (!selectedBtnIsStart)
            {
                if (WindowInput.ContainsKey(EAddresses.Q.ToString()))
                {
                    // BTN plus the integer 1 is BTN1, the first numbered point, which never shows
                    // the intersection choice.
                    if (address == EAddresses.BTN.ToString() + 1)
                    {
                        WindowInput[EAddresses.Q.ToString()].Visible = false;
                    }
                    else
                    {
                        WindowInput[EAddresses.Q.ToString()].Visible = true;
                    }
                }
            }
        }

        public override List<InputDataBase> GetWindowInputList()
        {
            return base.GetWindowInputList();
        }

        /// <summary>
        /// The workPlane and bottomPoint addresses belong to the geometry panel. They are kept out
        /// of field clearing and out of the per-point values.
        /// </summary>
        private bool GetIsPlaneAddress(InputDataBase item)
        {
            if (item.Address == GeometryPanelInput.EWorkingPlaneAddress.workPlane.ToString()
                || item.Address == GeometryPanelInput.EWorkingPlaneAddress.bottomPoint.ToString())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Text boxes other than the plane ones are emptied and combos go back to their first item.
        /// The correction combo is the exception, so its choice carries over between points. The
        /// G4142 lookup assumes AddOneLineControls has already run.
        /// </summary>
        private void ClearWindowInputText()
        {
            foreach (InputDataBase item in WindowInput.Values)
            {
                if (item is InputDataTextBox && (!GetIsPlaneAddress(item)))
                {
                    item.NCValue = "";
                }
                else if (item is InputDataComboBox)
                {
                    InputDataBase combo = WindowInput[EAddresses.G4142.ToString()];
                    if (item != combo)
                    {
                        (item as InputDataComboBox).SelectedIndex = 0;
                    }
                }
            }
        }

        private void SetOneLineInputWidth(InputDataBase input)
        {
        }

        /// <summary>
        /// Returns K for turning cycles or turning controls, otherwise J. It is used in the J
        /// field's label and when GetContourNCCodes renames J.
        /// </summary>
        private string GetSecondCircleCenterAddressFromMachineType()
        {
            if (TurningCycle || MachineData.GetControlisTurn())
            {
                return "K";
            }
            return "J";
        }

        /// <summary>
        /// Handles every contour button. Add notes the current selection before AddPointBTNControl
        /// selects the new last button; ReaddressBtnValuesAdd then moves the new empty point to
        /// just after the noted one and selects it. Delete removes the selected point. Any other
        /// button simply becomes selected.
        /// </summary>
        private void Btn_InputBtnClickValue(object sender, EventArgs e)
        {
            string senderAddress = GetAddressFromSender(sender);

            if (senderAddress == EAddresses.BTN.ToString())
            {
                InputDataButton btnTorol = selectedBtn;
                int ind = ++contourLineCounter;
                AddPointBTNControl(EAddresses.BTN.ToString() + ind.ToString(), ind.ToString(), "", "lineContour");
                ReaddressBtnValuesAdd(btnTorol);
                RefreshDrawingContourInput();
            }
            else if (senderAddress == EAddresses.BTNDEL.ToString())
            {
                DeleteSelectedBtn();
            }
            else
            {
                InputDataButton btn = sender as InputDataButton;
                SetSelectedBtn(btn);
            }

            //Teszi ki a kontúr marker pontját a szerkesztett kontúr pontjának helyére
            SelectDXFElements();
        }

        /// <summary>
        /// Address of the point before the highest-numbered one: BTN{n-1}, or the start point when
        /// n is 1. Example: with BTN1..BTN3, n = 3 gives BTN2. DeleteSelectedBtn uses it to pick
        /// the new selection when the last point goes.
        /// </summary>
        public string GetLastBtnAddress()
        {
            string addr = EAddresses.BTN.ToString() + (contourLineCounter - 1).ToString();
            if (((contourLineCounter - 1) == 0))
            {
                addr = EAddresses.BTN.ToString() + EAddresses.StartPoint.ToString();
            }
            return addr;
        }

        /// <summary>
        /// Removing the last numbered point selects the one before it, then drops the button and
        /// its value. Any other point is removed by shifting every later value down one slot with
        /// ReaddressBtnValues and then removing the surplus last button. Numbers stay contiguous,
        /// and the deleted point's button keeps the selection with the next point's data.
        /// </summary>
        private void DeleteSelectedBtn()
        {
            try
            {
                if ((selectedBtn != null))
                {
                    // The start point is never removed, so pressing delete while it is selected
                    // does nothing.
                    if ((selectedBtn.Address != EAddresses.BTN.ToString() + EAddresses.StartPoint.ToString()))
                    {
                        InputDataButton oldBtn = selectedBtn;

                        if ((selectedBtn.Address == EAddresses.BTN.ToString() + contourLineCounter.ToString()))
                        {

                            InputDataButton btnTorol = selectedBtn;

                            string lastBtnName = GetLastBtnAddress();
                            SetSelectedBtn(WindowInput[lastBtnName] as InputDataButton);

                            // The value and the control are removed before the counter drops, so
                            // BTN{contourLineCounter} names the new last point again.
                            BtnValues.Remove(btnTorol.Address);
                            WindowInput.Remove(btnTorol.Address);
                            contourLineCounter--;
                            RefreshDrawingContourInput();
                            ContourAddOrRemoveEventFire(oldBtn, new EventArgs(), false);
                        }
                        else
                        {
                            // Values move down before the last button is removed, so nothing is
                            // lost from the points after the deleted one.
                            ReaddressBtnValues(oldBtn);
                            InputDataButton btnTorol = (InputDataButton)WindowInput[EAddresses.BTN.ToString() + contourLineCounter.ToString()];
                            ContourAddOrRemoveEventFire(btnTorol, new EventArgs(), false);
                            BtnValues.Remove(btnTorol.Address);
                            WindowInput.Remove(btnTorol.Address);
                            contourLineCounter--;
                            RefreshDrawingContourInput();

                            UpdateDXF(oldBtn, new EventArgs());
                        }
                    }
                }
            }
            catch (Exception)
            {
                myMessage.SetMessage(PanelName, lorleToLang.Message_DeleteError, 600);
                ShowMessageBoxEventFire(this, new EventArgs(), PanelName,
                    lorleToLang.Message_Contact + "\r\n" + lorleToLang.Message_DeleteError);
            }

        }

        /// <summary>
        /// Shifts values down from the deleted address: from there on, each BTNi takes the value
        /// and NC value of BTNi+1, and the deleted slot's fields are reloaded with what moved into
        /// it. Example: SP, BTN1, BTN2, BTN3 with BTN2 deleted gives Count 4 and i running 1..3.
        /// BTN2 gets BTN3's data, and BTN3 is left for the caller to remove.
        /// </summary>
        private void ReaddressBtnValues(InputDataButton deleteBtn)
        {
            bool IsDeleteFound = false;
            // i runs up to BtnValues.Count - 1, which covers every numbered point, since the start
            // point is the only other entry.
            for (int i = 1; i < BtnValues.Count; i++)
            {
                string address = EAddresses.BTN.ToString() + i.ToString();
                if (BtnValues.ContainsKey(address))
                {
                    if (address == deleteBtn.Address)
                    {
                        IsDeleteFound = true;
                    }
                    if (IsDeleteFound)
                    {
                        string nextAddress = EAddresses.BTN.ToString() + (i + 1).ToString();
                        if (BtnValues.ContainsKey(nextAddress))
                        {
                            BtnValues[address] = BtnValues[nextAddress];
                            WindowInput[address].NCValue = WindowInput[nextAddress].NCValue;
                            SetContourBtnBackImg(address);
                        }
                    }
                    if (address == deleteBtn.Address)
                    {
                        ClearWindowInputText();
                        string errorTxt = "";
                        List<CNCWord> parsedNCWords = Reader.BuildNCWordList(BtnValues[address], ref errorTxt);
                        SendErrMsg(errorTxt);
                        FillWindowInputFromNCWords(parsedNCWords);
                    }
                }
            }
        }

        /// <summary>
        /// Moves the newest, last point back until it sits right after addBtn, swapping values, NC
        /// values and images pair by pair from the end. Example: SP and BTN1..BTN4, with BTN4 new
        /// and addBtn BTN1, give startInd 1, endInd 2 and Count 5. i = 4 swaps BTN4 and BTN3, i = 3
        /// swaps BTN3 and BTN2, and BTN2, now holding the new value, is selected.
        /// </summary>
        private void ReaddressBtnValuesAdd(InputDataButton addBtn)
        {
            int startInd = -1;
            if (addBtn.Address == EAddresses.BTN.ToString() + EAddresses.StartPoint.ToString())
            {
                startInd = 0;
            }
            else
            {
                Reader.ToIntFromString(addBtn.Address.Replace(EAddresses.BTN.ToString(), ""), ref startInd);
            }
            int endInd = startInd + 1;
            // The loop walks down from the end, pairing BTNi with BTNi-1, and stops above endInd,
            // so the slot after addBtn ends up holding the new value.
            for (int i = BtnValues.Count; i > endInd; i--)
            {
                string prevAddress = GetAddress(i);
                string currAddress = GetAddress(i - 1);
                if (BtnValues.ContainsKey(prevAddress) && BtnValues.ContainsKey(currAddress) && (startInd != i))
                {
                    //Az új kontúr pont hozzáadása az adott gominál
                    string b = BtnValues[prevAddress];
                    BtnValues[prevAddress] = BtnValues[currAddress];
                    WindowInput[prevAddress].NCValue = WindowInput[currAddress].NCValue;

                    BtnValues[currAddress] = b;
                    WindowInput[currAddress].NCValue = b;

                    SetContourBtnBackImg(prevAddress);
                    SetContourBtnBackImg(currAddress);

                    // The selected button is the new one at the end. When its slot receives moved
                    // data, the fields are reloaded and saved into it, so the save inside the
                    // closing SetSelectedBtn writes the moved data back instead of the new point's
                    // fields.
                    if (prevAddress == selectedBtn.Address)
                    {
                        ClearWindowInputText();
                        string errorTxt = "";
                        List<CNCWord> parsedNCWords = Reader.BuildNCWordList(BtnValues[prevAddress], ref errorTxt);
                        SendErrMsg(errorTxt);
                        FillWindowInputFromNCWords(parsedNCWords);
                        UpdateNcValue(WindowInput[EAddresses.ChamRadVal.ToString()], new EventArgs());
                    }
                }
            }
            // The slot right after addBtn is selected when it exists, leaving the new point in the
            // fields.
            if (WindowInput.ContainsKey(GetAddress(endInd)))
            {
                if (WindowInput[GetAddress(endInd)] is InputDataButton)
                {
                    SetSelectedBtn(WindowInput[GetAddress(endInd)] as InputDataButton);
                }
            }

        }

        private string GetAddress(int iInd)
        {
            return EAddresses.BTN.ToString() + iInd.ToString();
        }

        /// <summary>
        /// Picks the image from the first of G1, G2 or G3 found in the saved value. The start point
        /// always gets the point image, and a value with none of them keeps its current image.
        /// </summary>
        private void SetContourBtnBackImg(string btnAddress)
        {
            string contImage = null;
            if (btnAddress == EAddresses.BTN.ToString() + EAddresses.StartPoint.ToString())
            {
                contImage = "pointContour";
            }
            else if (BtnValues[btnAddress].Contains("G1"))
            {
                contImage = "lineContour";
            }
            else if (BtnValues[btnAddress].Contains("G2"))
            {
                contImage = "CircleContourCW";
            }
            else if (BtnValues[btnAddress].Contains("G3"))
            {
                contImage = "CircleContourCCW";
            }
            if (contImage != null)
            {
                (WindowInput[btnAddress] as InputDataButton).BtnBackImage = contImage;
            }
        }

        /// <summary>
        /// Az alakzat (görbe vagy egyenes) megváltoztatása az inputWindow-on és a gombra
        /// </summary>
        private void lineCombo_InputChangeCommittedValue(object sender, EventArgs e)
        {
            // Shows the angle field for straight moves and the radius and center fields for arcs,
            // and sets the selected button's image to match; a straight move leaves the start
            // point's image alone. The start and line visibility rules then run again and may hide
            // fields shown here.
            InputDataComboBox cb = (InputDataComboBox)sender;
            object selectedItem = cb.SelectedItem;
            // A selection that is not a list item changes no visibility, but the drawing input is
            // still refreshed.
            if ((selectedItem != null && selectedItem is ComboListItemBase))
            {
                string StartBtnAddress = EAddresses.BTN.ToString() + EAddresses.StartPoint.ToString();
                bool isSelectedBtnStart = selectedBtn != null && selectedBtn.Address == StartBtnAddress;
                ComboListItemBase selectedLine = selectedItem as ComboListItemBase;
                if (selectedLine.Val.ToString() == "G1")
                {
                    WindowInput[EAddresses.A.ToString()].Visible = true;
                    WindowInput["R"].Visible = false;
                    WindowInput["I"].Visible = false;
                    WindowInput["J"].Visible = false;
                    if (!isSelectedBtnStart)
                    {
                        if (selectedBtn != null)
                        {
                            selectedBtn.BtnBackImage = "lineContour";
                        }
                    }
                }
                else
                {
                    WindowInput[EAddresses.A.ToString()].Visible = false;
                    WindowInput["R"].Visible = true;
                    WindowInput["I"].Visible = true;
                    WindowInput["J"].Visible = true;
                    if (selectedBtn != null)
                    {
                        if (selectedLine.Val.ToString() == "G2")
                        {
                            selectedBtn.BtnBackImage = "CircleContourCW";
                        }
                        else
                        {
                            selectedBtn.BtnBackImage = "CircleContourCCW";
                        }
                    }
                }
                if (selectedBtn != null)
                {
                    VisibleG41G42Ctrl(selectedBtn.Address);
                    VisibleSPEPPointSOnly(selectedBtn.Address);
                }
            }
            RefreshDrawingContourInput();
        }

        /// <summary>
        /// Returns an empty address for any other sender.
        /// </summary>
        private string GetAddressFromSender(object sender)
        {
            if (sender is InputDataButton)
            {
                return (sender as InputDataButton).Address;
            }
            if (sender is InputDataComboBox)
            {
                return (sender as InputDataComboBox).Address;
            }
            return "";
        }

        /// <summary>
        /// Serialises the shared fields into one string per tag type, each entry written as
        /// Address="value". Combos give their NC word, double text boxes their two values joined by
        /// a semicolon, and other inputs their NC value. Point buttons and the plane addresses are
        /// left out, and tag types without entries are dropped from the result.
        /// </summary>
        public List<string> GetOneLineWindowValues()
        {
            string[] outputValue = new string[Enum.GetNames(typeof(InputDataBase.eTagType)).Length];
            if ((WindowInput.Count > 0))
            {
                foreach (InputDataBase inputControl in WindowInput.Values)
                {
                    if (!inputControl.Address.StartsWith(EAddresses.BTN.ToString()))
                    {
                        if ((inputControl is InputDataComboBox))
                        {
                            // Correction and start chamfer values belong to the start point only,
                            // so they are left out of every other point's string.
                            if ((inputControl.Address == EAddresses.StartChamfer.ToString() || inputControl.Address == EAddresses.G4142.ToString()))
                            {
                                if (!(selectedBtn.Address == (EAddresses.BTN.ToString() + EAddresses.StartPoint.ToString())))
                                {
                                    continue;
                                }
                            }
                            // Each control's TagType is the index of the string it joins, and
                            // every entry ends with a space.
                            outputValue[(int)(inputControl.TagType)] += inputControl.Address + "=\"" + inputControl.NCWord + "\" ";
                        }
                        else if ((inputControl is InputDataDoubleTextBox))
                        {
                            outputValue[(int)(inputControl.TagType)] += inputControl.Address + "=\"" + inputControl.NCValue + ";" + (inputControl as InputDataDoubleTextBox).NCValue2 + "\" ";
                        }
                        else if (!GetIsPlaneAddress(inputControl))
                        {
                            if ((inputControl.Address == EAddresses.StartChamferVal.ToString()))
                            {
                                if (!(selectedBtn.Address == (EAddresses.BTN.ToString() + EAddresses.StartPoint.ToString())))
                                {
                                    continue;
                                }
                            }
                            outputValue[(int)(inputControl.TagType)] += inputControl.Address + "=\"" + inputControl.NCValue + "\" ";
                        }
                    }
                }
            }
            List<string> result = new List<string>();
            for (int i = 0; i < outputValue.Length; i++)
            {
                if (outputValue[i] != null)
                {
                    result.Add(outputValue[i]);
                }
            }
            return result;
        }
        #endregion

        #region "Private Methods"
        /// <summary>
        /// Recomputes and redraws the contour. The conversion also refreshes contourContDouble, and
        /// the contour is published through ContourChangedEventFire. Every line's word list is
        /// flattened into one sequence for DrawDxf, so several contours would be drawn as one
        /// chain.
        /// </summary>
        private void UpdateDXF(object sender, EventArgs e)
        {
            try
            {
                string errorTxt = "";
                List<List<ContourLine>> ClverList = ConvertNCCodeForDXFANDContourRoughing(ref errorTxt, ref contourContDouble);
                ContourChangedEventFire(this, new EventArgs(), ConvertNCCodeForDXFANDContourRoughingSplineContourPoints(ref errorTxt),
                    GetPlanes(), !IsIsland, IsOpened);
                List<SortedList<string, double>> contourCodeList = new List<SortedList<string, double>>();

                foreach (List<ContourLine> ContourStack in ClverList)
                {
                    SortedList<string, double> feedLine = new SortedList<string, double>();
                    foreach (ContourLine thisLine in ContourStack)
                    {
                        feedLine = thisLine.CurrentContour;
                        contourCodeList.Add(feedLine);
                    }
                }

                // Selected Item
                InputDataBase selectedItem = null;
                // An input-control sender counts as the focused input. Otherwise
                // IsSelectedItemComoListItemBase may find one; without one, neither drawing nor
                // help is updated.
                if (sender is InputDataBase)
                {
                    selectedItem = sender as InputDataBase;
                }
                else
                {
                    IsSelectedItemComoListItemBase(sender, e, ref selectedItem);
                }

                if ((selectedItem != null) && (WindowInput != null))
                {
                    const string helpimage = "DXF ";
                    // Every field's help text becomes the operation's full NC code, and the panel
                    // help puts any conversion error in front of it.
                    string helpOpNcCode = "\r\n" + GetOperationNCCode();

                    foreach (string address in WindowInput.Keys)
                    {
                        if (WindowInput[address] is InputDataComboBox)
                        {
                            InputDataComboBox contourCtrl = (WindowInput[address] as InputDataComboBox);
                            contourCtrl.SetHelpImage(helpimage);
                            contourCtrl.SetHelpText(helpOpNcCode);

                        }
                        else
                        {
                            WindowInput[address].HelpImage = helpimage;
                            WindowInput[address].HelpTxt = helpOpNcCode;
                        }
                    }

                    HelpText = errorTxt + helpOpNcCode;
                    HelpImg = DXFPanelInput.dxfHelpIMG;

                    // Drawing comes before selection, since SelectDXFElements selects items by
                    // index in the freshly drawn list.
                    DrawDxf(contourCodeList);
                    SelectDXFElements();

                    selectedItem.InputFocusEventFire(selectedItem.HelpImage, HelpText);
                }
            }
            catch (Exception)
            {
                myMessage.SetMessage(PanelName, lorleToLang.Message_ContourUpdate, 600);
            }
        }

        /// <summary>
        /// Adott pontból indulva megállapítja a metszésekez szükséges kontúr pontokat.
        /// </summary>
        /// <returns></returns>
        private List<int> GetSelectedContours()
        {
            // Flag 0 is set whenever the start point's saved values carry a start chamfer, because
            // GenerateStartChamferVal adds a line right after the start point.
            if (BtnValues != null)
            {
                if (BtnValues.ContainsKey(EAddresses.BTN.ToString() + EAddresses.StartPoint.ToString()))
                {
                    double chamVal = 0;
                    string cahmtype = "";
                    if (ChamferIntheFirstPos(ref chamVal, ref cahmtype, BtnValues[EAddresses.BTN.ToString() + EAddresses.StartPoint.ToString()]))
                    {
                        contourContDouble[0] = true;
                    }
                }
            }
            // Maps the selected button to its contour line indices. Each button up to and
            // including the selected one adds one, plus one more when its flag is true. Example:
            // flags true, false, true with BTN2 selected count 1, 2, then 4, so the result is [3,
            // 4].
            int selectedBtn = GetSelectedBtnIx();
            List<int> selectedContourLine = new List<int>();
            int ind = -1;
            try
            {
                for (int i = 0; i <= selectedBtn; i++)
                {
                    ind++;
                    if (contourContDouble[i])
                    {
                        ind++;
                    }
                }
                selectedContourLine.Add(ind);
                // An index of -1 skips the loop, and the flag lookup here then throws into the
                // catch, which leaves an empty result.
                if (contourContDouble[selectedBtn])
                {
                    selectedContourLine.Insert(0, ind - 1);
                }
            }
            catch (Exception)
            {
                myMessage.SetMessage(PanelName, lorleToLang.GetSelectedContoursError, 600);
            }
            return selectedContourLine;
        }

        private int GetSelectedBtnIx()
        {
            // Gives 0 for the start point, n for BTNn, and -1 when the rest of the address is not
            // an integer.
            string btnAddr = selectedBtn.Address.Replace(EAddresses.BTN.ToString(), "");
            int btnInd = -1;
            if ((btnAddr == EAddresses.StartPoint.ToString()))
            {
                btnInd = 0;
            }
            else if (!Reader.ToIntFromString(btnAddr, ref btnInd))
            {
                btnInd = -1;
            }
            return btnInd;
        }

        /// <summary>
        /// Létrehozza a DXF kontúrelemeket.
        /// </summary>
        /// <param name="ncCode"></param>
        protected void DrawDxf(List<SortedList<string, double>> ncCode)
        {
            // Needs at least two entries. Each consecutive pair becomes one element, and only the
            // last pair passes true as AddToDXF's draw argument. With fewer entries the view is
            // cleared through the other RemoveDxfAll overload.
            if (ncCode.Count > 1)
            {
                dxfControl.RemoveDxfAll(false, false);
                // The lathe plane is used when the machine's second axis is the working axis.
                if (GetSecondAxisFromMachineType() == WorkingAxis)
                {
                    SetDXFPlaneLathe(true);
                }
                else
                {
                    SetDXFPlaneLathe(false);
                }
                SortedList<string, double> gPoints = new SortedList<string, double>();

                for (int i = 0; i < ncCode.Count - 1; i++)
                {
                    bool hasFix = false;
                    if ((i == ncCode.Count - 2))
                    {
                        hasFix = true;
                    }

                    AddToDXF(ncCode[i], ncCode[i + 1], hasFix, ref gPoints);
                }
                // Afterwards only the contour layer stays visible.
                ShowOnlyThisDXFLayer((SubOpDataTypes.EDXFLayerTypes.lorleTo_Contour).ToString());
            }
            else
            {
                dxfControl.RemoveDxfAll();
            }
        }

        /// <summary>
        /// Kijelöli a DXF elemeket
        /// </summary>
        private void SelectDXFElements()
        {
            if (contourContDouble.Count > 0)
            {
                List<int> selectedContour = GetSelectedContours();
                dxfControl.SetSelectedDxfItemIndex(-1, true);
                for (int i = 0; i < selectedContour.Count; i++)
                {
                    dxfControl.SetSelectedDxfItemIndex(selectedContour[i] - 1, true);
                }
                dxfControl.CalcGraphObjectListOnlyGraph();
            }
        }

        /// <summary>
        /// Hozzáadja a DXFList-hez a valásztott NCSora alapján DXF-ben megjelenítendő elemet (egyenes, kör)
        /// </summary>
        /// <param name="startCodes"></param>
        /// <param name="endCodes"></param>
        /// <param name="draw"></param>
        /// <param name="prevList"></param>
        private bool AddToDXF(SortedList<string, double> startCodes, SortedList<string, double> endCodes, bool draw, ref SortedList<string, double> prevList)
        {
            NCCodeRader rader = new NCCodeRader();
            // A null on either side draws nothing. The end line decides the arc direction: G3 is
            // counter-clockwise and anything else clockwise.
            if (startCodes == null || endCodes == null)
            {
                return false;
            }

            bool clockWise = true;
            if ((endCodes.ContainsKey("G")))
            {
                if ((endCodes["G"] == 3))
                {
                    clockWise = false;
                }
            }

            // prevList carries state from pair to pair within DrawDxf. It goes through the base
            // helpers UpdateInheritedPosition and UpdateStartPoints before drawing, and takes the
            // end line's values after a successful pass.
            UpdateInheritedPosition(startCodes, ref prevList);

            UpdateStartPoints(ref startCodes, prevList);

            UpdateStartPoints(ref endCodes, prevList);

            try
            {
                string layer = SubOpDataTypes.EDXFLayerTypes.lorleTo_Contour.ToString();

                if (startCodes.ContainsKey("G") && endCodes.ContainsKey("G"))
                {
                    // L:   G1 X00 Z00
                    if (startCodes.ContainsKey("X") && startCodes.ContainsKey("Z")
                        && endCodes.ContainsKey("X") && endCodes.ContainsKey("Z"))
                    {
                        // X and Z on both sides means a lathe contour: the view's horizontal axis
                        // is Z, its vertical axis is X, and the arc center is the start point plus
                        // K and I. Example: start Z0 X10 and an end with K 0 and I 5 give center
                        // Z0 X15.
                        SetDXFPlaneLathe(true);
                        if (((int)(endCodes["G"]) == 1))
                        {
                            dxfControl.AddDxfLine(draw, startCodes["Z"], startCodes["X"], endCodes["Z"], endCodes["X"], layer);
                        }
                        else if (endCodes.ContainsKey("I") && endCodes.ContainsKey("K"))
                        {
                            dxfControl.AddDxfArc(draw, (startCodes["Z"] + endCodes["K"]), (startCodes["X"] + endCodes["I"]),
                                    startCodes["Z"], startCodes["X"], endCodes["Z"], endCodes["X"], clockWise, layer);
                        }
                        else
                        {
                            return false;
                        }
                    }
                    // D: G1 X00 Y00
                    else if (startCodes.ContainsKey("X") && startCodes.ContainsKey("Y")
                        && endCodes.ContainsKey("X") && endCodes.ContainsKey("Y"))
                    {
                        SetDXFPlaneLathe(false);
                        if (((int)(endCodes["G"]) == 1))
                        {
                            dxfControl.AddDxfLine(draw, startCodes["X"], startCodes["Y"], endCodes["X"], endCodes["Y"], layer);
                        }
                        else if (endCodes.ContainsKey("I") && endCodes.ContainsKey("J"))
                        {
                            dxfControl.AddDxfArc(draw, startCodes["X"] + endCodes["I"],
                                startCodes["Y"] + endCodes["J"], startCodes["X"], startCodes["Y"],
                                endCodes["X"], endCodes["Y"], clockWise, layer);
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                ShowMessageBoxEventFire(this, new EventArgs(), PanelName, "lorleTo DXF contour error: " + e.Message);
                return false;
            }
            UpdateInheritedPosition(endCodes, ref prevList);
            return true;
        }

        /// <summary>
        /// Converts the current point buttons into one contour of ContourLine objects and refills
        /// the flag list passed in. Any conversion error text makes the result null, so callers
        /// must check for null. Debug builds also write the input and the result to a file.
        /// </summary>
        public override List<List<ContourLine>> ConvertNCCodeForDXFANDContourRoughing(ref string errorText, ref List<bool> contourContdouble)
        {
            // The caller's flag list is replaced, not appended to.
            contourContdouble = new List<bool>();
            List<List<ContourLine>> contours = new List<List<ContourLine>>();
            List<ContourLine> contour = new List<ContourLine>();
            try
            {
                List<List<string>> NcCode = new List<List<string>>();

                // Only one NC list is built, so the result holds at most one contour.
                NcCode.Add(GetContourNCCodes());
                contour = new List<ContourLine>();
                for (int i = 0; i < NcCode.Count; i++)
                {
                    contours.Add(ConvertNCCodeToDXF(NcCode[i], ref errorText, ref contourContdouble));
                }
                if (Config.GetDebug)
                {
                    WriteContourToFile(NcCode, contours);
                }
                if ((errorText != ""))
                {
                    contours = null;
                }
            }
            catch (Exception)
            {
                ShowMessageBoxEventFire(this, new EventArgs(), PanelName, "Calculating contour error");
            }
            return contours;
        }

        /// <summary>
        /// Writes the raw lines, each with double spaces collapsed and trimmed, then a blank line
        /// and the converted contour joined back into NC words. The target is ContourToTest.txt in
        /// the program directory, and the file handler's events are forwarded only while the write
        /// runs.
        /// </summary>
        private void WriteContourToFile(List<List<string>> ncCodeList, List<List<ContourLine>> fullCode)
        {
            string lorleToCode = "";
            for (int i = 0; i < ncCodeList.Count; i++)
            {
                string cont = "";
                for (int j = 0; j < ncCodeList[i].Count; j++)
                {
                    cont += string.Join("\r\n", new string[] { ncCodeList[i][j] });
                    cont = cont.Replace("  ", " ");
                    cont = Reader.TrimSpaces(cont);
                    cont += "\r\n";
                }
                lorleToCode += cont;
            }
            string simulationNcCode = "";
            for (int i = 0; i < fullCode.Count; i++)
            {
                List<string> tmpCode = Reader.JoinNCWord(fullCode[i]);
                simulationNcCode += string.Join("\r\n", tmpCode);
            }

            FileHandler fh = new FileHandler();
            fh.CallWantToSaveEventValue += CallWantToSaveEventFire;
            fh.ShowMessageBoxEventValue += ShowMessageBoxEventFire;
            string filePath = OperationBoxData.lorleToDir + "\\ContourToTest.txt";
            fh.WriteNCCodeToFile(filePath, lorleToCode + "\r\n" + simulationNcCode);
            fh.CallWantToSaveEventValue -= CallWantToSaveEventFire;
            fh.ShowMessageBoxEventValue -= ShowMessageBoxEventFire;
        }

        /// <summary>
        /// Uses its own flag list, so contourContDouble, and with it the selection mapping, stays
        /// untouched.
        /// </summary>
        public override List<List<ContourLine>> ConvertNCCodeForDXFANDContourRoughingSplineContourPoints(ref string errorText)
        {
            List<bool> Cont1Q = new List<bool>();
            return ConvertNCCodeForDXFANDContourRoughing(ref errorText, ref Cont1Q);
        }

        private void UpdateNcValue(object sender, EventArgs e)
        {
            UpdateSelectedBtnNCValue();
        }

        /// <summary>
        /// Corner suffix for the NC line: the corner combo's word followed by the value, so ,C and
        /// 2 give ",C2 ". It is empty when no corner value is entered.
        /// </summary>
        private string GetChamRadVal()
        {
            if (GetNCValue(EAddresses.ChamRadVal.ToString()) != "")
            {
                return GetNCWord(EAddresses.CornerType.ToString()) + GetNCValue(EAddresses.ChamRadVal.ToString()) + " ";
            }
            else return "";
        }

        private void UpdateSelectedBtnNCValue()
        {
            if (WindowInput == null)
            {
                return;
            }
            if (selectedBtn != null)
            {
                UpdateThisBtnNCValue(selectedBtn);
            }
        }

        /// <summary>
        /// Writes the fields into inputBtn: its BtnValues entry gets the serialised field string
        /// with a trailing space, and its NC value is rebuilt by GetOneLineNCCode.
        /// </summary>
        private void UpdateThisBtnNCValue(InputDataButton inputBtn)
        {
            if (WindowInput == null)
            {
                return;
            }
            if (inputBtn != null)
            {
                List<string> values = GetOneLineWindowValues();
                for (int i = 0; i < values.Count; i++)
                {
                    BtnValues[inputBtn.Address] = values[i] + " ";
                }
                inputBtn.NCValue = "";
                inputBtn.NCValue = GetOneLineNCCode();
            }
        }

        /// <summary>
        /// Builds one NC line from the fields: the move word, the first axis letter with X and the
        /// machine's second axis letter with Y. G1 then adds an optional ,A word and the Q choice,
        /// G2 and G3 add the R, I, J and Q words, and the corner suffix comes last. With axes X and
        /// Z, G1 with X 20 and Y -5 starts "G1 X20 Z-5 ".
        /// </summary>
        private string GetOneLineNCCode()
        {
            string result = "";
            string Move = GetNCWord(EAddresses.Line.ToString());
            // A value of "", "." or "-" counts as not entered, so half-typed numbers never reach
            // the line.
            if (GetNCValue("X") != "" && GetNCValue("X") != "." && GetNCValue("X") != "-")
            {
                result += FirstAxis + GetNCValue("X") + " ";
            }
            if (GetNCValue("Y") != "" && GetNCValue("Y") != "." && GetNCValue("Y") != "-")
            {
                result += GetSecondAxisFromMachineType() + GetNCValue("Y") + " ";
            }
            switch (Move)
            {
                case "G1":
                    {
                        if (GetNCWord(EAddresses.A.ToString()) != "")
                        {
                            result += "," + GetNCWordWithSpace(EAddresses.A.ToString());
                        }
                        result += GetNCWordWithSpace(EAddresses.Q.ToString());
                        break;
                    }
                case "G2":
                case "G3":
                    {
                        result += GetNCWordWithSpace("R");
                        result += GetNCWordWithSpace("I");
                        result += GetNCWordWithSpace("J");
                        result += GetNCWordWithSpace(EAddresses.Q.ToString());
                        break;
                    }
            }
            result += GetChamRadVal();
            // If nothing follows the move word, the whole line stays empty.
            if (result.Length > 0)
            {
                result = Move + " " + result;
            }
            return result;
        }

        /// <summary>
        /// Same framing as GetOperationNCCode, but returned as parsed contour lines. In turning,
        /// the first line's G1 gives way to N, correction and G0, and the last line's G1 gives way
        /// to N+1, G40 and G1; otherwise both keep a G1 prefix.
        /// </summary>
        public override List<List<ContourLine>> GetSortedOperationNCCode()
        {
            List<ContourLine> currentFeatureContour = new List<ContourLine>();
            List<List<ContourLine>> ncCodeNCTrans = new List<List<ContourLine>>();
            string PreSetNCCode = "";
            string PostSetNCCode = "";
            if (TurningCycle)
            {
                string G41G42 = WindowInput[EAddresses.G4142.ToString()].NCWord;
                PreSetNCCode = "N" + thisContourNumber + " " + G41G42 + " G0 ";
                PostSetNCCode = "N" + (thisContourNumber + 1) + " G40 G1 ";
            }
            else
            {
                PreSetNCCode += "G1 ";
                PostSetNCCode += "G1 ";
            }
            List<string> NCCodes = GetContourNCCodes();
            if (NCCodes.Count > 0)
            {
                if (NCCodes[0].Length > 0)
                {
                    // Replace removes every G1 followed by a space, so the prefix supplies the
                    // move.
                    NCCodes[0] = NCCodes[0].Replace("G1 ", "");
                    NCCodes[0] = NCCodes[0].Insert(0, PreSetNCCode);
                }
                if ((NCCodes[NCCodes.Count - 1].Length > 0))
                {
                    NCCodes[NCCodes.Count - 1] = NCCodes[NCCodes.Count - 1].Replace("G1 ", "");
                    NCCodes[NCCodes.Count - 1] = NCCodes[NCCodes.Count - 1].Insert(0, PostSetNCCode);
                }
            }
            for (int i = 0; i < NCCodes.Count; i++)
            {
                // Lines that are only a move word followed by two spaces are skipped.
                if (NCCodes[i] != "G1  " && NCCodes[i] != "G2  " && NCCodes[i] != "G3  ")
                {
                    string errorTxt = "";
                    currentFeatureContour.Add(Reader.GetNCWordsContourLine(Reader.BuildNCWordList(NCCodes[i], ref errorTxt)));
                    SendErrMsg(errorTxt);
                }

            }
            ncCodeNCTrans.Add(currentFeatureContour);
            return ncCodeNCTrans;
        }

        /// <summary>
        /// Produces the operation's NC text, one line per point. With a non-empty G1Accuracy field,
        /// arcs are first turned into G1 segments of that accuracy in the G17 plane, or G18 for
        /// turning. Example of the turning frame with thisContourNumber 2 and G42: the first line
        /// becomes "N2 G42 G0 ..." and the last is prefixed with "N3 G40 ".
        /// </summary>
        public override string GetOperationNCCode()
        {
            string result = "";

            string PreSetNCCode = "";
            string PostSetNCCode = "";
            if (TurningCycle)
            {
                string G41G42 = WindowInput[EAddresses.G4142.ToString()].NCWord;
                PreSetNCCode = "N" + thisContourNumber + " " + G41G42 + " G0 ";
                PostSetNCCode = "N" + (thisContourNumber + 1) + " G40 ";
            }
            else
            {
                PreSetNCCode += "G1 ";
            }
            List<string> NCCodes = new List<string>();

            if (WindowInput.ContainsKey("G1Accuracy"))
            {
                if (GetNCValue("G1Accuracy") != "")
                {
                    Planes pl = new Planes();
                    Planes.Plane plane = Planes.Plane.G17;
                    if (TurningCycle)
                    {
                        plane = Planes.Plane.G18;
                    }

                    // These locals hide the panel's FirstAxis and SecondAxis inside this block.
                    string FirstAxis = pl.GetFirstAxisValue(plane);
                    string SecondAxis = pl.GetSecondAxisValue(plane);
                    G2G3ToG1 g2G3ToG1 = new G2G3ToG1(FirstAxis, SecondAxis);
                    string errorTxt = "";
                    List<bool> Cont1Q = new List<bool>();
                    List<List<ContourLine>> contours = ConvertNCCodeForDXFANDContourRoughing(ref errorTxt, ref Cont1Q);
                    double g1Accuracy = Reader.ToDoubleFromString(GetNCValue("G1Accuracy"));

                    // A null conversion skips the loop and leaves NCCodes empty, so the returned
                    // text is empty too.
                    for (int i = 0; contours != null && i < contours.Count; i++)
                    {
                        string errorTxt_1 = "";
                        List<ContourLine> contour = g2G3ToG1.GetContourG1Code(contours[i], true, g1Accuracy, ref errorTxt_1);
                        SendErrMsg(errorTxt_1);

                        // The plane's second axis letter is passed to Reader.AxisToDiameter for
                        // every converted contour.
                        Reader.AxisToDiameter(pl.GetSecondAxisValue(plane), contour);

                        NCCodes.AddRange(Reader.JoinNCWord(contour));
                    }
                }
                else
                {
                    NCCodes = GetContourNCCodes();
                }

            }
            else NCCodes = GetContourNCCodes();

            if (NCCodes.Count > 0)
            {
                if (NCCodes[0].Length > 0)
                {
                    NCCodes[0] = NCCodes[0].Replace("G1 ", "");
                    NCCodes[0] = NCCodes[0].Insert(0, PreSetNCCode);
                }
                // Unlike GetSortedOperationNCCode, the last line keeps its own move word after the
                // prefix.
                if ((NCCodes[NCCodes.Count - 1].Length > 0))
                {
                    NCCodes[NCCodes.Count - 1] = NCCodes[NCCodes.Count - 1].Insert(0, PostSetNCCode);
                }
            }
            for (int i = 0; i < NCCodes.Count; i++)
            {
                // Lines that are only a move word followed by two spaces are left out of the text.
                if (NCCodes[i] != "G1  " && NCCodes[i] != "G2  " && NCCodes[i] != "G3  ")
                {
                    result += NCCodes[i] + "\r\n";
                }
            }
            return result;
        }


        /// <summary>
        /// A kezdnő letörés miatt szükséges a feltételezett kontúrpont eltolása.
        /// </summary>
        /// <param name="ncCodeList"></param>
        /// <param name="chamData"></param>
        /// <returns></returns>
        private List<string> GenerateStartChamferVal(List<string> ncCodeList, string chamData)
        {
            // With a start chamfer c, the start point's first axis moves by 2c, down or up. A G1
            // back to its original first axis value at working axis value minus c is inserted as
            // the second line. Example with axes X and Z: start X40 Z0 and chamfer 1 Down give a
            // start of X38 Z0 followed by G1 X40 Z-1.
            string errorText = "";
            SortedList<string, double> createdPointCode = Reader.GetNCWordsSortedList(Reader.BuildNCWordList(ncCodeList[0], ref errorText));
            SendErrMsg(errorText);
            errorText = "";
            SortedList<string, double> firstPointCode = Reader.GetNCWordsSortedList(Reader.BuildNCWordList(ncCodeList[1], ref errorText));
            SendErrMsg(errorText);
            double chamVal = 0;
            string cahmtype = "";
            if (ChamferIntheFirstPos(ref chamVal, ref cahmtype, chamData))
            {
                double WorkingAxisVal = 0;
                if (createdPointCode.ContainsKey(WorkingAxis))
                {
                    WorkingAxisVal = createdPointCode[WorkingAxis] - chamVal;
                }
                else
                {
                    WorkingAxisVal = -chamVal;
                }
                // From here chamVal is doubled, since the first axis moves by twice the chamfer;
                // the working axis above used the plain value.
                chamVal = chamVal * 2;
                double FirstAxisVal = 0;
                if (createdPointCode.ContainsKey(FirstAxis))
                {
                    FirstAxisVal = createdPointCode[FirstAxis];
                }
                if ((cahmtype == EAddresses.Down.ToString()))
                {
                    chamVal = chamVal * (-1);
                    createdPointCode[FirstAxis] += chamVal;
                }
                else if ((cahmtype == EAddresses.Up.ToString()))
                {
                    createdPointCode[FirstAxis] += chamVal;
                }

                ncCodeList[0] = Reader.JoinNCWord(createdPointCode);
                ncCodeList.Insert(1, ("G1 " + FirstAxis + Reader.CommaToDot(FirstAxisVal) + " " + WorkingAxis + Reader.CommaToDot(WorkingAxisVal)));
            }
            return ncCodeList;
        }

        /// <summary>
        /// Ha van letörés az első pozícióban ez a függvény visszatérési érteke "true" és 
        /// referenciaként a letörés értéke és irányultsága
        /// </summary>
        /// <param name="chamVal">Referencia a Letörés értékére </param>
        /// <param name="startchamfer">Referencia a letörés irányultságára </param>
        /// <param name="chamData">A kezdőpont Btn paraméterei a Btn értékei</param>
        /// <returns></returns>
        private bool ChamferIntheFirstPos(ref double chamVal, ref string startchamfer, string chamData)
        {
            // The chamfer counts only when StartChamferVal parses to a value above zero and
            // StartChamfer is not the None item's 0. An unparsable value is taken as 0.
            string erroText = "";
            List<CNCWord> pointStartCodes = Reader.BuildNCWordList(chamData, ref erroText);
            SendErrMsg(erroText);
            startchamfer = Reader.GetThisNCWordVal(EAddresses.StartChamfer.ToString(), pointStartCodes);
            if (!Reader.ToDoubleFromString(Reader.GetThisNCWordVal(EAddresses.StartChamferVal.ToString(), pointStartCodes), ref chamVal))
            {
                chamVal = 0;
            }
            return (chamVal > 0 && startchamfer != "0");
        }

        /// <summary>
        /// Adds one rule to the base checks: the start point's NC code must name both axes,
        /// otherwise the panel reports First Pos and is invalid.
        /// </summary>
        public override bool ValidateNCCode()
        {
            bool isValid = base.ValidateNCCode();
            if (!CheckFirstPosition())
            {
                isValid = false;
                ValidateErrorEventFire("First Pos");
            }
            return isValid;
        }
        /// <summary>
        /// Kontúr görbék visszadása string List-ként.
        /// </summary>
        /// <returns></returns>
        private List<string> GetContourNCCodes()
        {
            // Without WindowInput, an empty validation error is raised and an empty list returned.
            List<string> result = new List<string>();
            if ((WindowInput == null))
            {
                ValidateErrorEventFire("");
                return result;
            }
            string pointStartCode = "";

            // Collects the NC value of every point button, start point included, in the
            // enumeration order of WindowInput.Values, and skips the command buttons.
            foreach (InputDataBase input in WindowInput.Values)
            {
                if (input is InputDataButton)
                {
                    if ((input.Address != EAddresses.BTN.ToString()) && (input.Address != EAddresses.BTNDEL.ToString())
                        && (input.Address != EAddresses.ContourImport.ToString())
                        && (input.Address != EAddresses.DINImport.ToString())
                        && (input.Address != EAddresses.ContourReverse.ToString()))
                    {
                        // The start point's saved values are kept aside for the start chamfer
                        // check.
                        if ((input.Address == EAddresses.BTN.ToString() + EAddresses.StartPoint.ToString()))
                        {
                            pointStartCode = BtnValues[EAddresses.BTN.ToString() + EAddresses.StartPoint.ToString()];
                        }
                        string ncCode = input.NCValue;
                        // Y and J are renamed to the machine's second axis and second center
                        // letters wherever they occur in the line.
                        ncCode = ncCode.Replace("Y", GetSecondAxisFromMachineType());
                        ncCode = ncCode.Replace("J", GetSecondCircleCenterAddressFromMachineType());

                        result.Add(ncCode);
                    }
                }
            }
            // On turning setups with at least two lines, the start chamfer is worked into the
            // code.
            if (TurningCycle || MachineData.GetControlisTurn())
            {
                if ((result.Count > 1))
                {
                    result = GenerateStartChamferVal(result, pointStartCode);
                }
            }
            return result;
        }

        private bool CheckFirstPosition()
        {
            string address = EAddresses.BTN.ToString() + EAddresses.StartPoint.ToString();
            string currCode = WindowInput[address].NCValue;
            // A plain substring check on the start point's NC value.
            return (currCode.Contains(FirstAxis) && currCode.Contains(GetSecondAxisFromMachineType()));
        }

        public override List<string> GetSingleMarkerCodeForKEKOForAllContours()
        {
            List<string> result = new List<string>();
            // One marker line, for the index after GetMarkerStartIndex.
            int ind = GetMarkerStartIndex() + 1;
            string line = GetSingleMarkerCodeForKEKO(ind);
            result.Add(line);
            return result;
        }

        public void RefreshTypeSelectedItem()
        {
            string lastAddress = GetLastBtnAddress();
            if ((WindowInput != null) && (WindowInput.ContainsKey(lastAddress)))
            {

                UpdateDXF(WindowInput[lastAddress], new EventArgs());
            }
        }

        /// <summary>
        /// Kiválasztott Btn és a hozzá tartozó Operation NCkód hozzáadása abban a sorrendben ahogy a Btn-kat generálta.
        /// </summary>
        /// <returns></returns>
        public override List<string> GetWindowLine()
        {
            // Once controls exist, serialises the panel for saving: the InputEnable flag, the work
            // plane and bottom point parameters, then BTNStartPoint and BTN1, BTN2, ..., each
            // followed by its saved parameter string. Numbers run from 1 to BtnValues.Count - 1,
            // so SP, BTN1 and BTN2 give Count 3 and lines for BTN1 and BTN2.
            List<string> result = new List<string>();
            string btnNC = "";

            if (controlsAdded)
            {
                string inputEnableCode = "InputEnable=\"" + InputEnable + "\" ";
                result.Add(inputEnableCode);

                string workPlPointAddr = EAddresses.BTN.ToString() + EAddresses.StartPoint.ToString();
                result.AddRange(AddWorkandBottomWindowLine());
                if (BtnValues.Count > 0)
                {
                    result.Add(workPlPointAddr + " " + BtnValues[workPlPointAddr]);
                    btnNC += workPlPointAddr + " " + BtnValues[workPlPointAddr] + "\r\n";
                    for (int i = 1; i <= (BtnValues.Count - 1); i++)
                    {
                        if (BtnValues.ContainsKey(EAddresses.BTN.ToString() + i.ToString()))
                        {
                            result.Add(EAddresses.BTN.ToString() + i.ToString() + " " + BtnValues[EAddresses.BTN.ToString() + i.ToString()]);
                            btnNC += EAddresses.BTN.ToString() + i.ToString() + " " + BtnValues[EAddresses.BTN.ToString() + i.ToString()] + "\r\n";
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Writes only the plane addresses present in WindowInput, each as a parameter holding its
        /// NC value.
        /// </summary>
        public List<string> AddWorkandBottomWindowLine()
        {
            List<string> result = new List<string>();
            InputDataBase work = null;
            InputDataBase bottom = null;
            if (WindowInput.ContainsKey(GeometryPanelInput.EWorkingPlaneAddress.workPlane.ToString()))
            {
                work = WindowInput[GeometryPanelInput.EWorkingPlaneAddress.workPlane.ToString()];
                result.Add(Reader.CreateParam(work.Address, work.NCValue));
            }
            if (WindowInput.ContainsKey(GeometryPanelInput.EWorkingPlaneAddress.bottomPoint.ToString()))
            {
                bottom = WindowInput[GeometryPanelInput.EWorkingPlaneAddress.bottomPoint.ToString()];
                result.Add(Reader.CreateParam(bottom.Address, bottom.NCValue));
            }
            return result;
        }

        /// <summary>
        /// Restores the panel from lines startLineId to endlineId of nCCode. A point that exists,
        /// such as the start point, takes the saved values. A missing one is created as
        /// BTN{contourLineCounter + 1}, whatever number the line carried, so lines must arrive in
        /// point order. Either way the button is selected, so the fields and NC code follow the
        /// values.
        /// </summary>
        public override void SetWindowInputs(List<string> nCCode, int startLineId, int endlineId, string iFileName)
        {
            importMode = true;
            if (!controlsAdded)
            {
                AddControls(true);
            }
            importMode = false;
            for (int i = startLineId; i <= endlineId; i++)
            {
                if (nCCode[i].StartsWith(EAddresses.BTN.ToString()))
                {
                    // The address is everything before the first space, and line is the rest,
                    // leading space included.
                    int charInd = Reader.GetCharFirstIndex(nCCode[i], ' ');
                    string btn = nCCode[i].Remove(charInd);
                    string line = nCCode[i].Replace(btn, "");
                    if (!WindowInput.ContainsKey(btn))
                    {
                        int ind = ++contourLineCounter;
                        string backImg = "lineContour";
                        string errorTxt = "";
                        List<CNCWord> parsedNCWords = Reader.BuildNCWordList(line, ref errorTxt);
                        SendErrMsg(errorTxt);

                        // The new button takes the line as its value, and SetContourBtnBackImg
                        // then picks its image from that value; lineContour is only the default.
                        AddPointBTNControl(EAddresses.BTN.ToString() + ind.ToString(), ind.ToString(), line, backImg);
                        SetContourBtnBackImg(EAddresses.BTN.ToString() + ind.ToString());
                        SetSelectedBtn(WindowInput[EAddresses.BTN.ToString() + ind.ToString()] as InputDataButton);
                        string ncCode = GetOneLineNCCode();
                    }
                    else
                    {
                        BtnValues[btn] = line;
                        SetContourBtnBackImg(btn);
                        SetSelectedBtn(WindowInput[btn] as InputDataButton);
                        string ncCode = GetOneLineNCCode();
                    }
                }
                else if (nCCode[i].Contains(switchData.Address))
                {
                    List<CNCWord> parsedNCWords = new List<CNCWord>();
                    string errorTxt = "";
                    parsedNCWords = Reader.BuildNCWordList(nCCode, i, i, ref errorTxt);
                    SendErrMsg(errorTxt);

                    FillWindowInputFromNCWords(parsedNCWords);
                }
            }
        }

        /// <summary>
        /// On show, the fields are saved into the selected point and the drawing is rebuilt, with
        /// the X field as sender so UpdateDXF has an input to focus.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible)
            {
                if (WindowInput != null)
                {
                    if (WindowInput.ContainsKey("X"))
                    {
                        ContourCtrlValueChanged(WindowInput["X"], new EventArgs());
                    }
                }
            }
        }


        /// <summary>
        /// Selects the point for a 1-based line index from the help box: 1 is the start point and n
        /// is BTN{n-1}. When the start point produced two lines, indices above 1 are first lowered
        /// by one. Example: with that extra line, index 3 becomes 2 and selects BTN1.
        /// </summary>
        public override void Helpbox_LBLVal(int index)
        {
            InputDataButton currBtn = null;
            if ((contourContDouble != null) && (contourContDouble.Count > 0))
            {
                if (contourContDouble[0] && index > 1)
                {
                    index--;
                }
            }

            if (index == 1)
            {
                currBtn = WindowInput[EAddresses.BTN.ToString() + EAddresses.StartPoint.ToString()] as InputDataButton;
            }
            else
            {
                index--;
                if (WindowInput.ContainsKey(EAddresses.BTN.ToString() + index.ToString()))
                {
                    currBtn = WindowInput[EAddresses.BTN.ToString() + index.ToString()] as InputDataButton;
                }
            }
            if (currBtn != null)
            {
                SetSelectedBtn(currBtn);
                //Teszi ki a kontúr marker pontját a szerkesztett kontúr pontjának helyére
                SelectDXFElements();
            }
        }

        /// <summary>
        /// Both subscriptions are dropped before the base disposes, so neither handler can reach
        /// the panel afterwards.
        /// </summary>
        public override void myDispose()
        {
            VisibleChangedValue -= ContourPanelInput_VisibleChanged;
            dxfControl.EventAddNewDxfPoint -= DxfControl_EventAddNewDxfPoint;
            base.myDispose();
        }

        #endregion
    }
    //***********************************************************************
    // Code for Contour
    //***********************************************************************
}
