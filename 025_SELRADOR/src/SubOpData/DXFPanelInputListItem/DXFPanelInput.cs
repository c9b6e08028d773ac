/*
 * Drives a DXF drawing panel. It builds the input controls, loads the chosen DXF into the shared
 * dxfControl, keeps the work origin, rotation, scale, tolerance and layer (sheet) fields in step
 * with that control, and turns selected drawing objects into feature entries. Loading is
 * event-driven: a file-name change resolves the path and calls DxfFileRead. The control's load and
 * graph-ready events then copy the graph objects into the shared list and, when importing, reapply
 * the stored settings and compare the stored file size, date and object count. Flags such as
 * importMode, isNewFileSelected and the two event guards decide which handler acts at each step.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace SELRADOR.SubOpData.DXFPanelInputListItem
{
    public class DXFPanelInput : SubOpDataBase
    {
        /// <summary>
        /// Help-image key passed to every control this panel creates, so all of them share one help
        /// picture.
        /// </summary>
        public static string dxfHelpIMG
        {
            get { return "DXF "; }
        }

        public bool DXFREady
        {
            get { return dXFSuccecssFullyLoaded; }
        }
        public bool DXFExist
        {
            get { return dXFExists; }
        }
        /// <summary>
        /// Read-and-clear accessor: it returns the errors gathered since the last read and empties
        /// the buffer. For example, if a size mismatch and an object-count mismatch were both
        /// appended, the first read returns both texts joined and a second read returns "".
        /// </summary>
        public string DXFLoadErrors
        {
            get
            {
                string dXFLoaderrors_ = dXFLoaderrors;
                dXFLoaderrors = "";
                return dXFLoaderrors_;
            }
        }
        public override string SubOperationId { get; set; } = "DXFPanel";

        /// <summary>
        /// Running number used to build unique feature addresses ("FeatureObject" + counter) and
        /// labels ("Object " + counter). It is only ever incremented, so a removed feature's number
        /// is not reused.
        /// </summary>
        private int FeatureObjectCounter;
        /// <summary>
        /// Static, so the last tolerance digit value read by any instance of this panel is shared
        /// by all of them; GettoleranceVal writes it.
        /// </summary>
        public static int tol;
        /// <summary>
        /// Path of the program being imported. GetFullPath and CheckDXFIsOK use it to find a DXF
        /// given by bare name, and it is cleared once an import finishes loading.
        /// </summary>
        private string importedmyNCTFilePath = "";
        /// <summary>
        /// Layer list and feed list read from an imported program; SetSheets copies them into the
        /// SheetSelect and SheetFeedRate fields after the layers are loaded.
        /// </summary>
        private string ImportedSelectedSheets = "";
        private string ImportedSelectedSheetsFeedVals = "";
        /// <summary>
        /// Set to false while an import is loading a new file, and back to true when the
        /// graph-ready event runs.
        /// </summary>
        private bool dXFSuccecssFullyLoaded = true;
        /// <summary>
        /// Cleared when a file name cannot be resolved to an existing file; nothing in this panel
        /// sets it back to true.
        /// </summary>
        private bool dXFExists = true;
        private string dXFLoaderrors = "";

        /// <summary>
        /// Set on every accepted file-name change. Together with isDXFGraphListReady it lets
        /// DxfControl_EventTextGraphReady act exactly once per newly loaded file.
        /// </summary>
        private bool isNewFileSelected = false;
        private bool isDXFGraphListReady;
        /// <summary>
        /// Most recent selection reported by the DXF control, as index, handle and type triples; a
        /// feature's graph button copies it into one of the feature's lists.
        /// </summary>
        private List<SELRADOR.SubOpData.DXFPanelInputListItem.DXFGraphObjData> SelectedDXFGraphIDList = null;
        /// <summary>
        /// True from SetWindowInputs until the import's graph-ready processing finishes. While it
        /// is true, origin edits are not pushed to the control and a file change only marks the
        /// load as pending.
        /// </summary>
        private bool importMode = false;
        /// <summary>
        /// Requests that the first draw-change after an import rebuilds the layer fields and then
        /// applies the imported sheets.
        /// </summary>
        private bool importSheets = false;
        /// <summary>
        /// Set when a user picks a new file, so that automatic hole detection runs once after the
        /// graph objects arrive (only with DXFAutoHoles on).
        /// </summary>
        private bool addAutoFeatures = false;

        /// <summary>
        /// One-shot delay timer. A finished DXF load enables it, and its tick recalculates the
        /// program list 100 ms later.
        /// </summary>
        private Timer timeRefResh = new Timer();

        public DXFPanelInput(SubPanelCtor iSpCtor, bool iTurnContour):
            base(iSpCtor,iTurnContour)
        {
            // The visibility handler re-syncs the control whenever this panel is shown or hidden,
            // because the DXF control may be shared with other panels.
            this.VisibleChangedValue += DXFPanelInput_VisibleChanged;
            this.timeRefResh.Interval = 100;
            this.timeRefResh.Tick += new EventHandler(TimeRefResh_Tick);
        }

        /// <summary>
        /// When the panel becomes visible and graph objects exist, it pushes this panel's origin
        /// and layer visibility to the control and re-adds every object. In every other case where
        /// a control is set (hidden, or nothing loaded) it deselects everything and resets the
        /// control's origin to 0,0.
        /// </summary>
        private void DXFPanelInput_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible && dxfControl != null && FullDXFGraphObjList != null && FullDXFGraphObjList.Count > 0)
            {
                SetOrigoPoint();
                ShowHideLayers();
                RefreshDXFAtChange();
            }
            else if (dxfControl != null)
            {
                dxfControl.DeselectDxfItems(true);
                dxfControl.SetOrigoPoint(new TelmeDor.DxfConverter.DoublePoint(0.0, 0.0));
            }
        }

        /// <summary>
        /// Rebuilds the control's item list from the shared graph list. Only the last AddDxfItem
        /// call passes true as the finished flag; for three objects the flags are false, false,
        /// true.
        /// </summary>
        protected void RefreshDXFAtChange()
        {
            if (FullDXFGraphObjList != null && FullDXFGraphObjList.Count > 0)
            {
                dxfControl.RemoveDxfAll(false, false);
                for (int x = 0; x < FullDXFGraphObjList.Count; x++)
                {
                    bool finished = (x == FullDXFGraphObjList.Count - 1);
                    dxfControl.AddDxfItem(finished, FullDXFGraphObjList[x]);
                }
            }
        }

        /// <summary>
        /// The base handler runs first, then the controls are laid out again with the DXFADD button
        /// as the reference control.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            RefreshDrawingInput(WindowInput, WindowInput[eAddresses.DXFADD.ToString()]);
        }

        /// <summary>
        /// Event subscription and plane setup happen only on the first call, so repeated calls do
        /// not attach the handlers twice. The feature list, graph list and origin array references
        /// are replaced on every call, so this panel always works on the caller's current objects.
        /// </summary>
        public override void SetDXFctrl(ref WelvoNia.FDXFcontrol iCtrl, ref FeatureDataList iFeatureList, ref List<TelmeDor.DxfConverter.GraphObject> iFullGraphList, ref SELRADOR.MachinePostProc.CNCWord[] iOrigoPoint)
        {
            if (dxfControl == null)
            {
                dxfControl = iCtrl;
                dxfControl.EventLoadDxfFile += new WelvoNia.FDXFcontrol.EventLoadDxfFileDelegate(DxfControl_EventLoadDxfFile);
                dxfControl.EventTextGraphReady += new WelvoNia.FDXFcontrol.EventTextGraphReadyDelegate(DxfControl_EventTextGraphReady);
                dxfControl.EventTextGraphSelectReady += new WelvoNia.FDXFcontrol.EventTextGraphSelectReadyDelegate(DxfControl_EventTextGraphSelectReady);
                dxfControl.EventZeroPointChange += new EventHandler(DxfControl_EventZeroPointChange);
                dxfControl.EventDxfRotationChange += new EventHandler(DxfControl_EventDxfRotationChange);
                dxfControl.SetParamDisableMovementZ = true;
                // Turning machines get the lathe plane; every other control type gets the
                // non-lathe plane.
                if (SELRADOR.MachinePostProc.MachineData.GetControlisTurn())
                {
                    SetDXFPlaneLathe(true);
                }
                else
                {
                    SetDXFPlaneLathe(false);
                }
            }

            FeatureList = iFeatureList;
            FullDXFGraphObjList = iFullGraphList;
            OrigoPoint = iOrigoPoint;
        }

        

        /// <summary>
        /// Copies the control's rotation into the rotation combo, folding negative angles into
        /// 0–360. For example, -90 becomes 270, which matches the combo's 270 entry.
        /// </summary>
        private void DxfControl_EventDxfRotationChange(object sender, EventArgs e)
        {
            if (WindowInput != null)
            {
                if (WindowInput.ContainsKey(eAddresses.DXFRot.ToString()))
                {
                    double angle = 0;
                    dxfControl.GetBasicRotationValue(ref angle);
                    if (angle < 0.0)
                    {
                        angle = angle + 360.0;
                    }

                    ((SELRADOR.InputData.InputDataComboBox)WindowInput[eAddresses.DXFRot.ToString()]).SetSelectedItem(angle);
                }
            }
        }

        private void DxfControl_EventZeroPointChange(object sender, EventArgs e)
        {
            GetOrigoPointFromDXFControl();
        }

        /// <summary>
        /// Reads the work origin from the control, rounds it, formats it with dots, and writes it
        /// to the X and Y fields only when the numbers differ. The result is always copied into
        /// OrigoPoint[0] and [1]. If the control reports no origin, a message is shown instead and
        /// nothing is written.
        /// </summary>
        private void GetOrigoPointFromDXFControl()
        {
            TelmeDor.DxfConverter.DoublePoint Point = new TelmeDor.DxfConverter.DoublePoint();
            if (dxfControl.GetOrigoPoint(ref Point))
            {
                string xLatest = WindowInput[eAddresses.DXFWXCoord.ToString()].NCValue;
                // Empty fields count as 0, so an empty field and a control value of 0 compare
                // equal.
                if (xLatest.Length == 0) { xLatest = "0"; }
                string yLatest = WindowInput[eAddresses.DXFWYCoord.ToString()].NCValue;
                if (yLatest.Length == 0) { yLatest = "0"; }

                Point.X = Reader.Rounder(Point.X);
                Point.Y = Reader.Rounder(Point.Y);

                string xString = Point.X.ToString();
                string yString = Point.Y.ToString();
                // Dot decimals are kept regardless of the system locale, because these strings go
                // into NC values.
                xString = Reader.CommaToDot(xString);
                yString = Reader.CommaToDot(yString);

                // The flag blocks WXY_InputTextChangedValue while the fields are written here.
                // Without it, each write would push the origin back to the control and read it
                // again.
                updateOrigoPointinDXFControlAllowed = false;

                if (!(xLatest == "" && xString == "0"))
                {
                    if (!ValsAreTheSame(xLatest, xString))
                    {
                        WindowInput[eAddresses.DXFWXCoord.ToString()].NCValue = xString;
                    }
                }
                if (!(yLatest == "" && yString == "0"))
                {
                    if (!ValsAreTheSame(yLatest, yString))
                    {
                        WindowInput[eAddresses.DXFWYCoord.ToString()].NCValue = yString;
                    }
                }

                updateOrigoPointinDXFControlAllowed = true;

                OrigoPoint[0].Value = xString;
                OrigoPoint[1].Value = yString;
            }
            else
            {
                myMessage.SetMessage(PanelName, lorleToLang.Message_DXFWorkPointChange, 600);
                ShowMessageBoxEventFire(this, new EventArgs(), PanelName, lorleToLang.Message_DXFWorkPointChange);
            }
        }

        /// <summary>
        /// Compares two numeric strings by value, so "1.50" and "1.5" count as the same. If either
        /// string fails to parse, it returns true, and the caller then leaves the field unchanged.
        /// </summary>
        private bool ValsAreTheSame(string xLatest, string xString)
        {
            bool ok = false;
            double d1 = 0;
            double d2 = 0;
            if (Reader.ToDoubleFromString(xLatest, ref d1) && Reader.ToDoubleFromString(xString, ref d2))
            {
                if (d1 == d2) { ok = true; }
            }
            else
            {
                ok = true;//One of values were null so we cannot determine which is bigger. So it's ok to change.
            }
            return ok;
        }

        /// <summary>
        /// Creates the panel's controls in display order: the select button, the file name, the
        /// sheet and feed buttons, scale, tolerance, rotation, the two origin fields, the optional
        /// feature finder, the add button and three hidden fields. The hidden length, modification
        /// date and object count fields carry values that CheckDXFIsOK compares on import. With
        /// DXFAutoHoles set, the file dialog opens as soon as the controls exist.
        /// </summary>
        public override void AddControls(bool iEnabled)
        {
            SELRADOR.InputData.InputDataButton t3 = new SELRADOR.InputData.InputDataButton("DXFSelectBtn", lorleToLang.Select,
            lorleToLang.Select, dxfHelpIMG, "");
            t3.InputBtnClickValue += new SELRADOR.InputData.InputDataBase.BtnClickEvent(DxfSelectBtn_InputBtnClickValue);
            AddInputControl(t3);


            SELRADOR.InputData.InputDataTextBox t1 = new SELRADOR.InputData.InputDataTextBox(
            eAddresses.DXFFile.ToString(),
            lorleToLang.File_Name,
            SELRADOR.InputData.InputDataBase.eLinkType.NCDirectAddress,
            SELRADOR.InputData.InputDataBase.eTagType.Geometry,
            false, false, true, true, false,
            dxfHelpIMG,
            lorleToLang.Start_STLHelpText,
            SELRADOR.InputData.InputDataTextBox.eValueType.All);
            t1.InputTextChangedValue += new SELRADOR.InputData.InputDataTextBox.InputTextChangedEvent(this.SelectedDXFFileChangedValue);
            AddInputControl(t1);

            SELRADOR.InputData.InputDataButton b1 = new SELRADOR.InputData.InputDataButton("" + eAddresses.SheetSelect.ToString(),
            lorleToLang.Sheets, lorleToLang.Sheets, dxfHelpIMG, "");
            b1.InputBtnClickValue += new SELRADOR.InputData.InputDataBase.BtnClickEvent(SheetSelectBtn_InputBtnClickValue);
            AddInputControl(b1);

            // Hidden button that only stores the ';'-joined feed list running parallel to
            // SheetSelect.
            SELRADOR.InputData.InputDataButton b2 = new SELRADOR.InputData.InputDataButton(eAddresses.SheetFeedRate.ToString(),
            lorleToLang.Sheets, lorleToLang.Sheets, dxfHelpIMG, "");
            b2.Visible = false;
            AddInputControl(b2);

            SELRADOR.InputData.InputDataTextBox t4 = new SELRADOR.InputData.InputDataTextBox(
            eAddresses.DXFScale.ToString(),
            lorleToLang.DXFScale,
            SELRADOR.InputData.InputDataBase.eLinkType.NCDirectAddress,
            SELRADOR.InputData.InputDataBase.eTagType.Geometry,
            false, false, false, false, false,
            dxfHelpIMG,
            lorleToLang.DXFScaleHelpText,
            SELRADOR.InputData.InputDataTextBox.eValueType.DoubleGT0);
            t4.InputTextChangedValue += new SELRADOR.InputData.InputDataTextBox.InputTextChangedEvent(this.TypeInput3_InputTextChangedValue);
            AddInputControl(t4);

            // The four entries pair 0.1, 0.01, 0.001 and 0.0001 with 1 to 4; GettoleranceVal reads
            // the selection as an integer digit count.
            SELRADOR.InputData.InputDataComboBox tolSelectInput = new SELRADOR.InputData.InputDataComboBox(
            eAddresses.DXFTol.ToString(), lorleToLang.Tolerance, SELRADOR.InputData.InputDataBase.eLinkType.NCDirectAddress,
            SELRADOR.InputData.InputDataBase.eTagType.Operation,
            new SELRADOR.InputData.ComboListItemBase("0.1", "1", true, dxfHelpIMG, ""),
            new SELRADOR.InputData.ComboListItemBase("0.01", "2", true, dxfHelpIMG, ""),
            new SELRADOR.InputData.ComboListItemBase("0.001", "3", true, dxfHelpIMG, ""),
            new SELRADOR.InputData.ComboListItemBase("0.0001", "4", true, dxfHelpIMG, ""));
            tolSelectInput.InputChangeValue += new SELRADOR.InputData.InputDataComboBox.InputChangeEvent(this.tolDXF_SelectedItemChanged);
            AddInputControl(tolSelectInput);

            SELRADOR.InputData.InputDataComboBox rotSelectInput = new SELRADOR.InputData.InputDataComboBox(
            eAddresses.DXFRot.ToString(), lorleToLang.DXFRot, SELRADOR.InputData.InputDataBase.eLinkType.NCDirectAddress,
            SELRADOR.InputData.InputDataBase.eTagType.Operation,
            new SELRADOR.InputData.ComboListItemBase("0", "0", true, dxfHelpIMG, lorleToLang.DXFRot0HelpText),
            new SELRADOR.InputData.ComboListItemBase("90", "90", true, dxfHelpIMG, lorleToLang.DXFRot90HelpText),
            new SELRADOR.InputData.ComboListItemBase("180", "180", true, dxfHelpIMG, lorleToLang.DXFRot180HelpText),
            new SELRADOR.InputData.ComboListItemBase("270", "270", true, dxfHelpIMG, lorleToLang.DXFRot270HelpText));
            rotSelectInput.InputChangeValue += new SELRADOR.InputData.InputDataComboBox.InputChangeEvent(this.rotDXF_SelectedItemChanged);
            AddInputControl(rotSelectInput);

            string strX="X";
            string strY="Y";
            // On a turning control the first origin field is labelled Z and the second X, instead
            // of X and Y.
            if (SELRADOR.MachinePostProc.MachineData.GetControlisTurn())
            {
                strX = "Z";
                strY = "X";
            }


            SELRADOR.InputData.InputDataTextBox t6 = new SELRADOR.InputData.InputDataTextBox(
            eAddresses.DXFWXCoord.ToString(),
            lorleToLang.Stock_Offset+" "+ strX,
            SELRADOR.InputData.InputDataBase.eLinkType.NCDirectAddress,
            SELRADOR.InputData.InputDataBase.eTagType.Geometry,
            false, false, false, false, false,
            dxfHelpIMG,
            lorleToLang.Stock_OffsetHelpText,
            SELRADOR.InputData.InputDataTextBox.eValueType.DoubleAny);
            t6.InputTextChangedValue += new SELRADOR.InputData.InputDataTextBox.InputTextChangedEvent(this.WXY_InputTextChangedValue);
            AddInputControl(t6);

            SELRADOR.InputData.InputDataTextBox t7 = new SELRADOR.InputData.InputDataTextBox(
            eAddresses.DXFWYCoord.ToString(),
            lorleToLang.Stock_Offset + " "+ strY,
            SELRADOR.InputData.InputDataBase.eLinkType.NCDirectAddress,
            SELRADOR.InputData.InputDataBase.eTagType.Geometry,
            false, false, false, false, false,
            dxfHelpIMG,
            lorleToLang.Stock_OffsetHelpText,
            SELRADOR.InputData.InputDataTextBox.eValueType.DoubleAny);
            t7.InputTextChangedValue += new SELRADOR.InputData.InputDataTextBox.InputTextChangedEvent(this.WXY_InputTextChangedValue);
            AddInputControl(t7);

            if (SELRADOR.MachinePostProc.myParams.DXFAutoHoles)
            {
                SELRADOR.InputData.InputDataButton t9 = new SELRADOR.InputData.InputDataButton(eAddresses.FeatureFinder.ToString(),
                    eAddresses.FeatureFinder.ToString(), eAddresses.FeatureFinder.ToString(), dxfHelpIMG, "");
                t9.InputBtnClickValue += new SELRADOR.InputData.InputDataBase.BtnClickEvent(FeatureFinder_InputBtnClickValue);
                AddInputControl(t9);
            }

            SELRADOR.InputData.InputDataButton t10 = new SELRADOR.InputData.InputDataButton("" + eAddresses.DXFADD.ToString(),
            lorleToLang.NewFeature, lorleToLang.Add, dxfHelpIMG, "");
            t10.InputBtnClickValue += new SELRADOR.InputData.InputDataBase.BtnClickEvent(AddFeature_InputBtnClickValue);
            AddInputControl(t10);

            SELRADOR.InputData.InputDataTextBox t11 = new SELRADOR.InputData.InputDataTextBox(
            eAddresses.DXFFileLength.ToString(),
            eAddresses.DXFFileLength.ToString(),
            SELRADOR.InputData.InputDataBase.eLinkType.NCDirectAddress,
            SELRADOR.InputData.InputDataBase.eTagType.Geometry,
            false, false, true, true, false,
            dxfHelpIMG,
            lorleToLang.Start_STLHelpText,
            SELRADOR.InputData.InputDataTextBox.eValueType.All);
            t11.Visible = false;
            AddInputControl(t11);

            SELRADOR.InputData.InputDataTextBox t12 = new SELRADOR.InputData.InputDataTextBox(
            eAddresses.DXFFileModDate.ToString(),
            eAddresses.DXFFileModDate.ToString(),
            SELRADOR.InputData.InputDataBase.eLinkType.NCDirectAddress,
            SELRADOR.InputData.InputDataBase.eTagType.Geometry,
            false, false, true, true, false,
            dxfHelpIMG,
            lorleToLang.Start_STLHelpText,
            SELRADOR.InputData.InputDataTextBox.eValueType.All);
            t12.Visible = false;
            AddInputControl(t12);

            SELRADOR.InputData.InputDataTextBox t13 = new SELRADOR.InputData.InputDataTextBox(
            eAddresses.DXFGrapObjectCount.ToString(),
            eAddresses.DXFGrapObjectCount.ToString(),
            SELRADOR.InputData.InputDataBase.eLinkType.NCDirectAddress,
            SELRADOR.InputData.InputDataBase.eTagType.Geometry,
            false, false, true, true, false,
            dxfHelpIMG,
            "Grap Object Count of loaded DXF file",
            SELRADOR.InputData.InputDataTextBox.eValueType.All);
            t13.Visible = false;
            AddInputControl(t13);

            // Controls start disabled; the base call then adds them and refreshes the layout.
            SetControlsEnable(false);

            base.AddControls(true);
            RefreshDrawingInput(WindowInput);
            if (SELRADOR.MachinePostProc.myParams.DXFAutoHoles)
            {
                InputEnable = true;
                DxfSelectBtn_InputBtnClickValue(this, new EventArgs());
            }
        }

        /// <summary>
        /// Finds every circle in the loaded drawing and creates one feature per distinct diameter.
        /// Circle radii 2.5, 2.5 and 4 at indices 3, 7 and 9 give diameter 5 with geometry list
        /// "3;7" (named "5 HOLE(S)") and diameter 8 with list "9". Diameters are grouped by exact
        /// double equality, and the SortedList keeps them in ascending order. Afterwards
        /// FeatureFinderValue receives each diameter mapped to a FeatureCombo parameter that names
        /// the new feature's address.
        /// </summary>
        private void FeatureFinder_InputBtnClickValue(object sender, EventArgs e)
        {
            List<int> IdsOfCircles = new List<int>();
            if (FullDXFGraphObjList != null)
            {
                for (int i = 0; i < FullDXFGraphObjList.Count; i++)
                {
                    if (FullDXFGraphObjList[i].Type == TelmeDor.DxfConverter.DxfItemType.Circle)
                    {
                        IdsOfCircles.Add(i);
                    }
                }
            }
            SortedList<double, List<int>> FoundFeatureId = new SortedList<double, List<int>>();
            if (IdsOfCircles.Count > 0)
            {
                foreach (int Id in IdsOfCircles)
                {
                    double myDiameter = FullDXFGraphObjList[Id].Radius * 2.0;
                    if (!FoundFeatureId.ContainsKey(myDiameter))
                    {
                        FoundFeatureId.Add(myDiameter, new List<int>());
                    }
                    FoundFeatureId[myDiameter].Add(Id);
                }
            }
            if (FoundFeatureId.Count > 0)
            {
                SortedList<double, string> holeDiams = new SortedList<double, string>();
                foreach (double holeDiam in FoundFeatureId.Keys)
                {
                    SortedList<string, string> listFeatureVals = new SortedList<string, string>();
                    string name = holeDiam + " HOLE(S)";
                    listFeatureVals.Add(SELRADOR.InputData.InputDataFeature.ETags.FeatureName.ToString(), name);
                    string geomList = "";
                    foreach (int i in FoundFeatureId[holeDiam])
                    {
                        if (geomList.Length > 0)
                        {
                            geomList = geomList + ";";
                        }
                        geomList = geomList + i;
                    }
                    listFeatureVals.Add(SELRADOR.InputData.InputDataFeature.ETags.GeomList.ToString(), geomList);
                    string featureObjID = null;
                    // SetFeatureVals adds the feature control and returns its address through
                    // featureObjID, which is then wrapped into the parameter string for this
                    // diameter.
                    SetFeatureVals(listFeatureVals, ref featureObjID);
                    // Geometry types are recomputed for all features after each new one, so the
                    // new feature's lists get handles and types before the next diameter is
                    // handled.
                    ReCalcGeometryTypes();
                    string listFeatureVal = Reader.CreateParam(SELRADOR.SubOpData.SubOpDataBase.ESubPAddresses.FeatureCombo.ToString(), featureObjID);
                    holeDiams.Add(holeDiam, listFeatureVal);
                }
                FeatureFinderEventFire(holeDiams);
            }
        }
        /// <summary>
        /// Signature of the feature-finder notification: the sender, empty event args, and the
        /// diameter-to-parameter map built by FeatureFinder_InputBtnClickValue.
        /// </summary>
        public delegate void FeatureFinderEvent(object sender, EventArgs e, SortedList<double, string> holeDiams);
        private FeatureFinderEvent _FeatureFinderEvent = null;
        public event FeatureFinderEvent FeatureFinderValue
        {
            add { _FeatureFinderEvent += value; }
            remove { _FeatureFinderEvent -= value; }
        }
        /// <summary>
        /// Raises the feature-finder event only when at least one subscriber is attached.
        /// </summary>
        protected void FeatureFinderEventFire(SortedList<double, string> holeDiams)
        {
            if (_FeatureFinderEvent != null)
            {
                _FeatureFinderEvent(this, new EventArgs(), holeDiams);
            }
        }

        private void TypeInput10_EnabledChanged(object sender, EventArgs e)
        {
            if (WindowInput != null)
            {
                if (WindowInput.ContainsKey(eAddresses.DXFFile.ToString()) && InputEnable)
                {
                }
            }
        }

        /// <summary>
        /// Splits the SheetSelect value at ';' into layer names, e.g. "A;B" gives A and B. It
        /// returns null when the field is empty or reading it throws; the exception only produces a
        /// panel message.
        /// </summary>
        protected List<string> GetSelectedLayerListFromWindowInput()
        {
            List<string> layers = null;
            try
            {
                string res = GetNCValue(eAddresses.SheetSelect.ToString());
                if (res != "")
                {
                    layers = Reader.SplitbyChar(res, ';');
                }
            }
            catch (Exception)
            {
                myMessage.SetMessage(PanelName, "DXFGetSelectedLayerListERROR!" , 600);
            }
            return layers;
        }

        /// <summary>
        /// Same as the layer list but for SheetFeedRate, converted to doubles; the i-th value
        /// belongs to the i-th selected layer.
        /// </summary>
        protected List<double> GetSelectedLayerListFeedValFromWindowInput()
        {
            List<double> layersFeedvals = null;
            try
            {
                string res = GetNCValue(eAddresses.SheetFeedRate.ToString());
                if (res != "")
                {
                    List< string> valsInStringList = Reader.SplitbyChar(res, ';');
                    List<double> valsInDoubleList = Reader.ToDoubleList(valsInStringList);
                    layersFeedvals = valsInDoubleList;
                }
            }
            catch (Exception)
            {
                myMessage.SetMessage(PanelName, "DXFGetSelectedLayerListERROR!", 600);
            }
            return layersFeedvals;
        }

        

        /// <summary>
        /// Snapshot of the control's layers as name to visible flag; null when the control has no
        /// layer list.
        /// </summary>
        private SortedList<string, bool> GetDXFLayerVales()
        {
            SortedList<string, bool> list = null;
            SortedList<string, TelmeDor.DxfConverter.LayerProperties> SLayersRef = dxfControl.GetLayerList;

            if (SLayersRef != null)
            {
                list = new SortedList<string, bool>();

                foreach (string key in SLayersRef.Keys)
                {
                    list.Add(key, SLayersRef[key].Visible);
                }
            }
            return list;
        }

        /// <summary>
        /// False after a user picks a new file, so the template prompt appears on the next click of
        /// the Sheets button. An import sets it to true, so imported sheets are not replaced by a
        /// template.
        /// </summary>
        private bool sheetSelectBtnClicked = false;

        /// <summary>
        /// Opens the layer dialog only when the control has layers. Only a WaterJetPanelInput
        /// instance enables the dialog's radio buttons and the one-time template prompt. Choosing a
        /// template clears both sheet fields and refills them from the template's defaults for each
        /// layer. On OK, both fields are rebuilt in the order of the returned items, so names and
        /// feeds stay index-aligned. The chosen visibility is then applied to the control.
        /// </summary>
        private void SheetSelectBtn_InputBtnClickValue(object sender, EventArgs e)
        {
            if (dxfControl.LayerListCount > 0)
            {
                bool redioBtnsEnabled = (this is SELRADOR.SubOpData.WaterJetPanelInputListItem.WaterJetPanelInput);
                if (!sheetSelectBtnClicked& redioBtnsEnabled)
                {
                    sheetSelectBtnClicked = true;
                    {
                        DralariaDXFTemplates eD = new DralariaDXFTemplates();
                        eD.CallWantToSaveEventBtnsValue += new MainCtrls.lorleToMainData.CallWantToSaveEventBtns(DralariaT_CallWantToSaveEventBtnsValue);
                        DralariaDXFTemplates.TemplateDXF selectedTemplate = DralariaDXFTemplates.TemplateDXF.None;
                        bool ret = eD.GetTemplate(ref selectedTemplate, lorleToLang.LoadLayersDefaultValue);
                        // The handler is detached right after GetTemplate returns, so it only
                        // forwards save prompts raised during that call.
                        eD.CallWantToSaveEventBtnsValue -= new MainCtrls.lorleToMainData.CallWantToSaveEventBtns(DralariaT_CallWantToSaveEventBtnsValue);
                        if (ret)
                        {
                            ((SELRADOR.InputData.InputDataButton)WindowInput[eAddresses.SheetSelect.ToString()]).NCValue = "";
                            WindowInput[eAddresses.SheetFeedRate.ToString()].NCValue = "";
                            SortedList<string, TelmeDor.DxfConverter.LayerProperties> layerNames = GetLayerNames();
                            for (int x = 0; x < layerNames.Count; x++)
                            {
                                GetDefaultVals(layerNames.Values[x], selectedTemplate);
                            }
                            ret = false;
                        }
                    }
                }
                Forms.DatalistFormBase frm = new Forms.DatalistFormBase(GetAllLayersVals(), null, lorleToLang.Sheets, lorleToLang.Sheets, redioBtnsEnabled);
                frm.DataListViewChangedEventValue += new Forms.DatalistFormBase.DataListViewChangedEvent(this.DataList_DataListViewChangedEventValue);
                // Toggles in the dialog act on the control live through
                // DataList_DataListViewChangedEventValue, before OK or Cancel.
                frm.FireFrefreshVals();
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    WindowInput[eAddresses.SheetSelect.ToString()].NCValue = "";
                    WindowInput[eAddresses.SheetFeedRate.ToString()].NCValue = "";
                    List<DXFLayerProp> dizs = frm.SelectedItems as List<DXFLayerProp>;
                    for (int x = 0; x < dizs.Count; x++)
                    {
                        AddLayerToNCValue(dizs[x].Name, "" + eAddresses.SheetSelect.ToString());
                        // Feeds are written with dot decimals so that
                        // GetSelectedLayerListFeedValFromWindowInput can parse them back.
                        AddLayerToNCValue(Reader.CommaToDot(dizs[x].CuttingFeed.ToString()), "" + eAddresses.SheetFeedRate.ToString());
                    }
                }
                frm.DataListViewChangedEventValue -= new Forms.DatalistFormBase.DataListViewChangedEvent(this.DataList_DataListViewChangedEventValue);
                frm.Dispose();


                ShowHideLayers();


                // In water-jet mode, an empty feature list receives one blank feature after the
                // layers are chosen.
                if (SELRADOR.MachinePostProc.myParams.WaterJetMode && FeatureList != null && FeatureList.Count == 0)
                {
                    AddFeature_InputBtnClickValue(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Only in debug and water-jet mode: it writes every current layer, with visibility as 1 or
        /// 0 and a feed of 0 replaced by 100, to the template that stands for no selection.
        /// </summary>
        private void WriteDXFLayersToNotUsedTemplate()
        {
            SortedList<string, TelmeDor.DxfConverter.LayerProperties> layerNames = GetLayerNames();
            if (TelmeDor.Config.GetDebug && SELRADOR.MachinePostProc.myParams.WaterJetMode)
            {
                List<DXFLayerProp> myList = new List<DXFLayerProp>();
                for (int x = 0; x < layerNames.Count; x++)
                {
                    int intFeed = layerNames.Values[x].FeedPercent;
                    if (intFeed == 0)
                    {
                        intFeed = 100;
                    }
                    int visible = 0;
                    if (layerNames.Values[x].Visible)
                    {
                        visible = 1;
                    }
                    DXFLayerProp myOne = new DXFLayerProp(layerNames.Values[x].Name, visible, intFeed);
                    myList.Add(myOne);
                }
                DXFLayerVals myDXFLayerVals = new DXFLayerVals(DralariaDXFTemplates.TemplateDXF.None);
                myDXFLayerVals.WriteLayersValsFromFile(myList);
            }
        }

        /// <summary>
        /// Forwards a template dialog's save prompt to this panel's own save event; digResData is
        /// passed by ref so the answer returns to the template dialog.
        /// </summary>
        private void DralariaT_CallWantToSaveEventBtnsValue(object sender, EventArgs e, ref MainCtrls.DialogresultData.VELRETORDialogResultData digResData, string fPath, string headermsg, TelmeDor.VELRETORMessageBoxButtons messageBtnType, string btn1Text, string btn2Text, string btn3Text)
        {
            this.CallWantToSaveEventBtnsFire(ref digResData, fPath, headermsg, messageBtnType, btn1Text, btn2Text, btn3Text);
        }

        /// <summary>
        /// The row's first column holds the layer name, and a value of "1" means show. When
        /// refreshVal is set, the graph-only list is recalculated at once.
        /// </summary>
        private void DataList_DataListViewChangedEventValue(object sender, string value, int id, int row, int col, System.ComponentModel.CancelEventArgs e, bool refreshVal)
        {
            string layerName = ((TelmeDor.DataListView)sender).Items[row].SubItems[0].Text;
            dxfControl.ShowHideLayerOne(layerName, value=="1");
            if (refreshVal)
            {
                dxfControl.CalcGraphObjectListOnlyGraph();
            }
        }

        private void tolDXF_SelectedItemChanged(object sender, EventArgs e)
        {
            GettoleranceVal();
        }

        /// <summary>
        /// Parses the tolerance combo's word as an integer. On success it stores it in the static
        /// tol and sets the control's ToleranceDigitValue, e.g. 3 digits. On failure, or with no
        /// inputs, it returns the previous tol unchanged.
        /// </summary>
        private int GettoleranceVal()
        {
            if (WindowInput != null)
            {
                if (WindowInput[eAddresses.DXFTol.ToString()] != null)
                {

                    string tolString = GetNCWord(eAddresses.DXFTol.ToString());
                    if (Reader.ToIntFromString(tolString, ref tol))
                    {
                        dxfControl.ToleranceDigitValue = tol;
                    }
                }
            }
            return tol;
        }

        /// <summary>
        /// Cleared only while GetOrigoPointFromDXFControl writes the origin fields, so those writes
        /// do not trigger another round trip.
        /// </summary>
        private bool updateOrigoPointinDXFControlAllowed = true;

        /// <summary>
        /// A typed origin is sent to the control and then read back, so the fields show the
        /// control's rounded, dot-formatted values. Imports skip this until loading is done.
        /// </summary>
        private void WXY_InputTextChangedValue(object sender, EventArgs e)
        {
            if (updateOrigoPointinDXFControlAllowed)
            {
                if (!importMode)
                {
                    SetOrigoPoint();
                    GetOrigoPointFromDXFControl();
                }
            }
        }

        /// <summary>
        /// Applies the rotation to the control and, when the value is numeric, stores it as text in
        /// OrigoPoint[2].
        /// </summary>
        private void rotDXF_SelectedItemChanged(object sender, EventArgs e)
        {
            SetRotation();
            double val = -1;
            if (Reader.ToDoubleFromString(GetNCValue(eAddresses.DXFRot.ToString()), ref val))
            {
                OrigoPoint[2].Value = GetNCValue(eAddresses.DXFRot.ToString());
            }
        }

        /// <summary>
        /// Runs only when the scale field passes its greater-than-zero validation. The parsed value
        /// becomes the control's DefaultScale, and the raw text is stored in OrigoPoint[3].
        /// </summary>
        private void TypeInput3_InputTextChangedValue(object sender, EventArgs e)
        {
            string scaleVal = GetNCValue(eAddresses.DXFScale.ToString());

            if (WindowInput[eAddresses.DXFScale.ToString()].Validation)
            {
                double val = -1;
                if (Reader.ToDoubleFromString(scaleVal, ref val))
                {
                    dxfControl.DefaultScale = val;
                }
                OrigoPoint[3].Value = scaleVal;
            }
        }

        /// <summary>
        /// Applies each layer's visible flag from GetAllLayersVals to the control. A layer the
        /// control does not know only produces a message. The program list is recalculated once
        /// after all layers are set.
        /// </summary>
        private void ShowHideLayers()
        {
            
            SortedList<string, DXFLayerProp> visibleLayersData = GetAllLayersVals();
            if (visibleLayersData != null)
            {
                foreach (string layerName in visibleLayersData.Keys)
                {
                    bool show = true;
                    if (visibleLayersData[layerName].IsVisible == 0) { show = false; }
                    if (!dxfControl.ShowHideLayerOne(layerName, show))
                    {
                        myMessage.SetMessage(PanelName, "DXFLayer: \" " + layerName + "\" not Found", 600);
                    }
                }
                dxfControl.CalcGraphObjectListWithProgram();
            }
        }

        /// <summary>
        /// Merges the selected layers, visible and with the feed at the same index or 100 when
        /// missing, with all other control layers, hidden at feed 100. With SheetSelect "A;B",
        /// SheetFeedRate "80" and control layers A, B and C, the result is A(1,80), B(1,100),
        /// C(0,100). A repeated name keeps its first entry, and the result is ordered by layer
        /// name.
        /// </summary>
        private SortedList<string, DXFLayerProp> GetAllLayersVals()
        {
            List<string> selectedLayers = GetSelectedLayerListFromWindowInput();
            List<double> sheetFeedVals = GetSelectedLayerListFeedValFromWindowInput();
            SortedList<string, DXFLayerProp> showHideLayersData = new SortedList<string, DXFLayerProp>();
            if (selectedLayers != null)
            {
                for (int i = 0; i < selectedLayers.Count; i++)
                {
                    double cuttingFeed = 100;
                    if (sheetFeedVals != null && sheetFeedVals.Count > i)
                    {
                        cuttingFeed = sheetFeedVals[i];
                    }
                    if (!showHideLayersData.ContainsKey(selectedLayers[i]))
                    {
                        showHideLayersData.Add(selectedLayers[i], new DXFLayerProp(selectedLayers[i], 1, cuttingFeed));
                    }
                }
            }

            SortedList<string, bool> dXFLayerVales = GetDXFLayerVales();
            if (dXFLayerVales != null)
            {
                for (int i = 0; i < dXFLayerVales.Count; i++)
                {
                    if (!showHideLayersData.ContainsKey(dXFLayerVales.Keys[i]))
                    {
                        showHideLayersData.Add(dXFLayerVales.Keys[i], new DXFLayerProp(dXFLayerVales.Keys[i],0,100));
                    }
                }
            }
            return showHideLayersData;
        }

        /// <summary>
        /// Reads the template file on each call. It returns true and sets visible only when the
        /// template lists the layer; otherwise visible keeps the caller's value.
        /// </summary>
        private bool GetDefaultVisibility(string layerName, ref bool visible, DralariaDXFTemplates.TemplateDXF firstTemplate)
        {
            bool result = false;
            DXFLayerVals dXFLayerVals = new DXFLayerVals(firstTemplate);
            SortedList<string, DXFLayerProp> layers = dXFLayerVals.ReadLayersValsFromFile();
            if (layers != null)
            {
                if (layers.ContainsKey(layerName))
                {
                    visible = (layers[layerName].IsVisible == 1);
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Template feed for the layer, or 100 when the template cannot be read or does not list
        /// the layer. The file is read again on each call.
        /// </summary>
        private double GetDefaultFeedRate(string layerName, DralariaDXFTemplates.TemplateDXF firstTemplate)
        {
            double feedRate = 100.0;
            DXFLayerVals dXFLayerVals = new DXFLayerVals(firstTemplate);
            SortedList<string, DXFLayerProp> layers = dXFLayerVals.ReadLayersValsFromFile();
            if (layers != null)
            {
                if (layers.ContainsKey(layerName))
                {
                    feedRate = layers[layerName].CuttingFeed;
                }
            }
            return feedRate;
        }

        /// <summary>
        /// The layout is refreshed only once controls exist, because the DXFADD entry is needed as
        /// the reference control.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (WindowInput != null && WindowInput.Count > 0 && ControlsAdded)
            {
                RefreshDrawingInput(WindowInput, WindowInput[eAddresses.DXFADD.ToString()]);
            }
        }

        /// <summary>
        /// Opens the file dialog and, unless it was cancelled, stores the full path, the size and
        /// the modification date. The size and date are saved so that a later import can compare
        /// them against the file on disk.
        /// </summary>
        private void DxfSelectBtn_InputBtnClickValue(object sender, EventArgs e)
        {
            DialogResult res = DialogResult.None;
            string fileName = "";
            long fileSize = -1;
            string fileModDate = "";
           

            string dxfFullPath = "";
            GetDXFFileInfos(ref res, ref fileName, ref fileSize, ref fileModDate,ref dxfFullPath);

            if (res != DialogResult.Cancel)
            {
                try
                {
                    WindowInput[eAddresses.DXFFile.ToString()].NCValue = fileName;
                    WindowInput[eAddresses.DXFFileLength.ToString()].NCValue = fileSize.ToString();
                    WindowInput[eAddresses.DXFFileModDate.ToString()].NCValue = fileModDate;
                }
                catch (Exception)
                {
                    ShowMessageBoxEventFire(this, new EventArgs(), PanelName, lorleToLang.Message_DXFFileOpenError+"\r\n"+ lorleToLang.File_Name +": "+ fileName + "\r\n" + lorleToLang.FilePath + ": " + dxfFullPath);
                }
            }
        }

        /// <summary>
        /// Builds the file name as directory plus "\" plus name, so DXFFile holds a full path. Any
        /// open error text is passed to SendErrMsg before the values are read.
        /// </summary>
        private void GetDXFFileInfos(ref System.Windows.Forms.DialogResult dialogResult, ref string fileName, ref long filesize, ref string fileModDate, ref string fullPath)
        {
            string err = "";
            MachinePostProc.lorleToOpenFile myFile = new MachinePostProc.lorleToOpenFile(TelmeDor.CommonText.TextFilesFilterDxf, ref dialogResult, GetActualmyNCTFileDirectoryName(), ref err, false);
            SendErrMsg(err);
            fileName = myFile.FullPath + "\\" + myFile.FileName;
            filesize = myFile.FileSize;
            fileModDate = myFile.GetModificationDate();
            fullPath = myFile.FullPath;
        }

        /// <summary>
        /// Ignored while dxfFileinputEventActive is false, which happens when
        /// SetDXFFileNameInputEnabled writes a resolved path back into the field. During an import
        /// the load is only marked as pending. A user's pick resets the template prompt and asks
        /// for auto features. In both cases isNewFileSelected is set before the file is read.
        /// </summary>
        private void SelectedDXFFileChangedValue(object sender, EventArgs e)
        {
            if (dxfFileinputEventActive)
            {
                if (importMode)
                {
                    dXFSuccecssFullyLoaded = false;
                }
                else
                {
                    sheetSelectBtnClicked = false;//This means that the next time the Select/Layers is clicked, the dialog fill be shown 
                    addAutoFeatures = true;
                }
                isNewFileSelected = true;
                SetDXFFileNameInputEnabled();
            }
        }

        /// <summary>
        /// Guards SelectedDXFFileChangedValue against the field write made inside
        /// SetDXFFileNameInputEnabled; it is restored right after that write and in the exception
        /// path.
        /// </summary>
        private bool dxfFileinputEventActive = true;

        /// <summary>
        /// Resolves the entered name to an existing file and loads it. If the name does not exist
        /// as given, its bare file name is searched for through GetFullPath. A resolved path that
        /// differs from the entry is written back with the change guard off. A missing file clears
        /// dXFExists and shows a message. Exceptions append to the load errors. An empty name does
        /// nothing.
        /// </summary>
        private void SetDXFFileNameInputEnabled()
        {
            try
            {
                string enteredFile = WindowInput[eAddresses.DXFFile.ToString()].NCValue;
                MainCtrls.FileHandler fh = new MainCtrls.FileHandler();
                fh.CallWantToSaveEventValue += new MainCtrls.lorleToMainData.CallWantToSaveEvent(CallWantToSaveEventFire);
                fh.ShowMessageBoxEventValue += new MainCtrls.lorleToMainData.ShowMessageBoxEvent(ShowMessageBoxEventFire);
                string fullpath = enteredFile;

                if (fullpath.Length > 0)
                {
                    if (!fh.FileExist(enteredFile))
                    {
                        //The file is not exist with given full path. So try to find it in myNCdirectory
                        if (!enteredFile.Contains("\\"))
                        {
                            GetFullPath(ref fullpath, enteredFile, fh);
                        }
                        else
                        {
                            string onlyName = fh.GetFileNameOnly(enteredFile);
                            GetFullPath(ref fullpath, onlyName, fh);
                        }
                    }

                    if (fh.FileExist(fullpath))
                    {
                        if (enteredFile != fullpath)
                        {
                            dxfFileinputEventActive = false;
                            WindowInput[eAddresses.DXFFile.ToString()].NCValue = fullpath;
                            dxfFileinputEventActive = true;
                        }
                        dxfControl.DxfFileRead(fullpath);
                    }
                    else
                    {
                        dXFExists = false;
                        string message = lorleToLang.DXF_FileMissing+ " "+ fullpath;
                        myMessage.SetMessage(PanelName, message, 600);
                        ShowMessageBoxEventFire(this, new EventArgs(), PanelName, message);
                    }
                }
                fh.CallWantToSaveEventValue -= new MainCtrls.lorleToMainData.CallWantToSaveEvent(CallWantToSaveEventFire);
                fh.ShowMessageBoxEventValue -= new MainCtrls.lorleToMainData.ShowMessageBoxEvent(ShowMessageBoxEventFire);
            }
            catch (Exception)
            {
                dxfFileinputEventActive = true;
                dXFLoaderrors += lorleToLang.Message_DXFFileOpenError;
                myMessage.SetMessage(PanelName, lorleToLang.Message_DXFFileOpenError, 600);
            }

        }

        /// <summary>
        /// The directory of the imported program is tried first, then lorleToDir. If neither holds
        /// the file, fullpath keeps the value it came in with.
        /// </summary>
        private void GetFullPath(ref string fullpath, string onlyFileName, MainCtrls.FileHandler fh)
        {
            string pathOfmyNCTFromDXFPanel = MainCtrls.OperationBoxData.lorleToDir+"\\" + onlyFileName;
            string dirOfimportedmyNCTFilePath = "";
            if (importedmyNCTFilePath != "")
            {
                dirOfimportedmyNCTFilePath = fh.GetFileDirOnly(importedmyNCTFilePath);
            }

            string pathOfmyNCTFromimportFile = dirOfimportedmyNCTFilePath + "\\" + onlyFileName;
            if (fh.FileExist(pathOfmyNCTFromimportFile))
            {
                fullpath = pathOfmyNCTFromimportFile;
            }
            else
            {
                if (fh.FileExist(pathOfmyNCTFromDXFPanel))
                {
                    fullpath = pathOfmyNCTFromDXFPanel;
                }
            }
        }

        /// <summary>
        /// Does nothing while no DXF file name is set. Otherwise it creates the next numbered
        /// feature, wires its events, adds it to FeatureList and to the panel, and then notifies
        /// listeners with the DXFADD address.
        /// </summary>
        private void AddFeature_InputBtnClickValue(object sender, EventArgs e)
        {
            if (WindowInput[eAddresses.DXFFile.ToString()].NCValue != "")
            {
                FeatureObjectCounter++;
                SELRADOR.InputData.InputDataFeature t17 = new SELRADOR.InputData.InputDataFeature(SELRADOR.InputData.InputDataFeature.ETags.FeatureObject.ToString() + FeatureObjectCounter,
                    "Object " + FeatureObjectCounter);
                AddOrRemoveFeatureEvents(t17, true);
                FeatureList.AddList(t17);
                FeatureListChangedEventFire();
                AddInputControl(t17);

                FeatureAddOrRemoveEventFire(t17, new EventArgs(), true, WindowInput[eAddresses.DXFADD.ToString()].Address);
            }
        }


        /// <summary>
        /// Signature of the add/remove notification: the feature control, whether it was added, and
        /// the address of the control used as the layout reference.
        /// </summary>
        public delegate void FeatureAddOrRemoveEvent(object sender, EventArgs e, bool Add, string lastCtrlAddress);
        private FeatureAddOrRemoveEvent InputFeatureAddOrRemoveEvent = null;
        public event FeatureAddOrRemoveEvent FeatureAddOrRemoveValue
        {
            add { InputFeatureAddOrRemoveEvent += value; }
            remove { InputFeatureAddOrRemoveEvent -= value; }
        }
        /// <summary>
        /// Raises the add/remove event only when a subscriber is attached.
        /// </summary>
        protected void FeatureAddOrRemoveEventFire(object sender, EventArgs e, bool Add, string lastCtrlAddress)
        {
            if (InputFeatureAddOrRemoveEvent != null)
            {
                InputFeatureAddOrRemoveEvent(sender, e, Add, lastCtrlAddress);
            }
        }

        /// <summary>
        /// Attaches or detaches the same four handlers, so that each add has a matching remove.
        /// </summary>
        private void AddOrRemoveFeatureEvents(SELRADOR.InputData.InputDataFeature iFeature, bool iAdd)
        {
            if (iAdd)
            {
                iFeature.GraphBtnClickValue += new SELRADOR.InputData.InputDataFeature.GraphBtnClickEvent(DxfImport_InputBtnClickValue);
                iFeature.InputDelBtnClickValue += new SELRADOR.InputData.InputDataFeature.DelBtnClickEvent(RemoveFeature);
                iFeature.InputShowClickValue += new SELRADOR.InputData.InputDataFeature.ShowClickEvent(Feature_InputLblClickValue);
                iFeature.FeatureNameChangedValue += new SELRADOR.InputData.InputDataFeature.FeatureNameChangedEvent(InputFeature_FeatureNameChangedValue);
            }
            else
            {
                iFeature.GraphBtnClickValue -= new SELRADOR.InputData.InputDataFeature.GraphBtnClickEvent(DxfImport_InputBtnClickValue);
                iFeature.InputDelBtnClickValue -= new SELRADOR.InputData.InputDataFeature.DelBtnClickEvent(RemoveFeature);
                iFeature.InputShowClickValue -= new SELRADOR.InputData.InputDataFeature.ShowClickEvent(Feature_InputLblClickValue);
                iFeature.FeatureNameChangedValue -= new SELRADOR.InputData.InputDataFeature.FeatureNameChangedEvent(InputFeature_FeatureNameChangedValue);
            }
        }

        /// <summary>
        /// Writes the renamed feature back into FeatureList at its current index.
        /// </summary>
        private void InputFeature_FeatureNameChangedValue(object sender, EventArgs e)
        {
            if (sender is SELRADOR.InputData.InputDataFeature)
            {
                SELRADOR.InputData.InputDataFeature hole = sender as SELRADOR.InputData.InputDataFeature;
                int idx = FeatureList.GetIndex(hole);
                FeatureList.UpdateElement(hole, idx);
            }
        }

        /// <summary>
        /// Acts only for the geometry list or marker list 1. It resets every drawing item to black,
        /// then colours the feature's first list with listColor and its second list with
        /// marker2Color, and finally clears the control's selection.
        /// </summary>
        private void Feature_InputLblClickValue(object sender, EventArgs e, string listAddress, Color listColor, Color marker2Color)
        {
            if (sender is SELRADOR.InputData.InputDataFeature)
            {
                SELRADOR.InputData.InputDataFeature Feature = sender as SELRADOR.InputData.InputDataFeature;
                if (listAddress == SELRADOR.InputData.InputDataFeature.ETags.MarkList1.ToString() ||
                    listAddress == SELRADOR.InputData.InputDataFeature.ETags.GeomList.ToString())
                {
                    Color color = Color.Black;
                    Color color2 = Color.Black;
                    dxfControl.ResetDxfColorItems(color);
                    List<DXFGraphObjData> lst = null;
                    List<DXFGraphObjData> lst2 = null;
                    Feature.GetGrapList(listAddress, ref lst, ref color, ref lst2, ref color2);
                    List<TelmeDor.DxfConverter.GraphObject> selectedDxfList = GetGraphObjListFromId(lst, FullDXFGraphObjList);
                    SetDXFColorItems(listColor, selectedDxfList, lst, dxfControl);
                    List<TelmeDor.DxfConverter.GraphObject> selectedDxfList2 = GetGraphObjListFromId(lst2, FullDXFGraphObjList);
                    SetDXFColorItems(marker2Color, selectedDxfList2, lst2, dxfControl);
                    dxfControl.DeselectDxfItems(true);
                }
            }
        }

        /// <summary>
        /// Stores the control's current selection only when it is finished and the object and index
        /// lists are non-null and of equal length. In any other case the previous selection is
        /// kept.
        /// </summary>
        private void DxfControl_EventTextGraphSelectReady(Control sender, bool Finished, List<string> iProgramList, List<TelmeDor.DxfConverter.GraphObject> iSelectList, List<int> iIndexList)
        {
            if (Finished)
            {
                if (iSelectList != null)
                {
                    if (iIndexList != null)
                    {
                        if (iSelectList.Count == iIndexList.Count)
                        {
                            SelectedDXFGraphIDList = new List<SELRADOR.SubOpData.DXFPanelInputListItem.DXFGraphObjData>();
                            int x = 0;
                            foreach (TelmeDor.DxfConverter.GraphObject gfObj in iSelectList)
                            {
                                SelectedDXFGraphIDList.Add(new SELRADOR.SubOpData.DXFPanelInputListItem.DXFGraphObjData(iIndexList[x], gfObj.Handle, (int)gfObj.Type));
                                x++;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Needs both the load-finished flag and a new-file flag, and clears both, so its work runs
        /// once per loaded file. It copies the graph objects first. In import mode it then
        /// reapplies rotation and origin, reads the origin back, recomputes feature geometry and
        /// checks the file. importedmyNCTFilePath is cleared only after CheckDXFIsOK, which needs
        /// it.
        /// </summary>
        private void DxfControl_EventTextGraphReady(bool Finished, List<string> iProgramList, Control sender)
        {
            if (Finished)
            {
                if (isDXFGraphListReady && isNewFileSelected)
                {
                    isDXFGraphListReady = false;
                    isNewFileSelected = false;
                    GetFullGrapObjectList();
                    if (importMode)
                    {
                        SetRotation();
                        SetOrigoPoint();
                        GetOrigoPointFromDXFControl();
                        ReCalcGeometryTypes();
                        CheckDXFIsOK();
                        importedmyNCTFilePath = "";
                        importMode = false;
                    }
                    if (!dXFSuccecssFullyLoaded)
                    {
                        dXFSuccecssFullyLoaded = true;
                    }
                    if (MachinePostProc.myParams.DXFAutoHoles && addAutoFeatures)
                    {
                        FeatureFinder_InputBtnClickValue(this, new EventArgs());
                        addAutoFeatures = false;
                    }
                }
            }
        }

        /// <summary>
        /// Compares the stored object count, file size and modification date against the loaded
        /// file, appending mismatches to the load errors. A bare name is looked up in the imported
        /// program's directory. If no file is found, size and date are not checked.
        /// </summary>
        private void CheckDXFIsOK()
        {
            CheckGraphObjectlistCount(eAddresses.DXFGrapObjectCount.ToString(), dxfControl.GetGraphObjectItemsCount(), "DXF GraphObjectList Count error!");
            MainCtrls.FileHandler fileHandler = new MainCtrls.FileHandler();
            string myDXFFileName = GetNCValue(eAddresses.DXFFile.ToString());
            if (!fileHandler.FileExist(myDXFFileName))
            {
                string myDXFFileDir = fileHandler.GetFileDirOnly(this.importedmyNCTFilePath);
                myDXFFileName = myDXFFileDir + "\\" + myDXFFileName;
            }
            if (fileHandler.FileExist(myDXFFileName))
            {
                long length = fileHandler.Filelength(myDXFFileName);
                DateTime modDate = fileHandler.FileModificationDate(myDXFFileName);
                CheckDXFFileSize(length);
                CheckDXFFileModDate(modDate);
            }
        }

        /// <summary>
        /// Only the calendar day is compared, so a file changed later on the same day passes. The
        /// stored text must match "yyyy.M.d.H:m:s", e.g. "2020.3.7.9:5:0"; any other format makes
        /// ParseExact throw a FormatException.
        /// </summary>
        private void CheckDXFFileModDate(DateTime dxfDate)
        {
            string importDXfDateString = GetNCValue(eAddresses.DXFFileModDate.ToString());
            if (importDXfDateString != "")
            {
                DateTime importDXfDate = DateTime.ParseExact(importDXfDateString, "yyyy.M.d.H:m:s", System.Globalization.CultureInfo.InvariantCulture);
                if (dxfDate.Date != importDXfDate.Date)
                {
                    dXFLoaderrors += "DXF File Date error!";
                }
            }
        }

        /// <summary>
        /// An empty stored size or one that does not parse as int skips the check; otherwise any
        /// difference in bytes is reported.
        /// </summary>
        private void CheckDXFFileSize(long dxfFileLegth)
        {
            string fileSizeString = GetNCValue(eAddresses.DXFFileLength.ToString());
            if (fileSizeString != "")
            {
                int importFileSize = 0;
                if (Reader.ToIntFromString(fileSizeString, ref importFileSize))
                {
                    if (dxfFileLegth != importFileSize)
                    {
                        dXFLoaderrors += "DXF File Size error!";
                    }
                }
            }
        }

        /// <summary>
        /// Skips the check when no count was stored or it does not parse; otherwise any difference
        /// appends errorMsg.
        /// </summary>
        private void CheckGraphObjectlistCount(string address, int dxfValue, string errorMsg)
        {
            string dxfGraphObjectCount = GetNCValue(address);
            if (dxfGraphObjectCount != "")
            {
                int importDxfGraphObjectCount = 0;
                if (Reader.ToIntFromString(dxfGraphObjectCount, ref importDxfGraphObjectCount))
                {
                    if (importDxfGraphObjectCount != dxfValue)
                    {
                        dXFLoaderrors += errorMsg;
                    }
                }
            }
        }

        /// <summary>
        /// Copies the imported sheet list and, when present, the feed list into the fields, then
        /// applies them to the control. An empty or null import list leaves the fields alone.
        /// </summary>
        private void SetSheets()
        {
            if (ImportedSelectedSheets != null)
            {
                if (ImportedSelectedSheets !="")
                {
                    if (WindowInput != null)
                    {
                        if (WindowInput.ContainsKey(eAddresses.SheetSelect.ToString()))
                        {
                            WindowInput[eAddresses.SheetSelect.ToString()].NCValue = ImportedSelectedSheets;
                            if (ImportedSelectedSheetsFeedVals != null && ImportedSelectedSheetsFeedVals.Length > 0)
                            {
                                WindowInput[eAddresses.SheetFeedRate.ToString()].NCValue = ImportedSelectedSheetsFeedVals;
                            }
                            ShowHideLayers();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For each feature control, fills in or checks the handles in its three lists, then
        /// computes geometry types for each list in turn.
        /// </summary>
        private void ReCalcGeometryTypes()
        {
            foreach (SELRADOR.InputData.InputDataBase thisWindowInput in WindowInput.Values)
            {
                if (thisWindowInput is SELRADOR.InputData.InputDataFeature)
                {
                    SELRADOR.InputData.InputDataFeature selecetedFeature = thisWindowInput as SELRADOR.InputData.InputDataFeature;
                    UpdateHexaData(selecetedFeature.GeometryList);
                    UpdateHexaData(selecetedFeature.Marker1List);
                    UpdateHexaData(selecetedFeature.Marker2List);
                    SELRADOR.InputData.InputDataFeature.ETags listType = SELRADOR.InputData.InputDataFeature.ETags.GeomList;
                    CalcGeometryTypes(FullDXFGraphObjList, selecetedFeature, listType);
                    listType = SELRADOR.InputData.InputDataFeature.ETags.MarkList1;
                    CalcGeometryTypes(FullDXFGraphObjList, selecetedFeature, listType);
                    listType = SELRADOR.InputData.InputDataFeature.ETags.MarkList2;
                    CalcGeometryTypes(FullDXFGraphObjList, selecetedFeature, listType);
                }
            }
        }

        /// <summary>
        /// Each entry's GraObjId is used as an index into the full graph list, so it must lie
        /// within that list. An empty handle is filled from the drawing; a stored handle that
        /// differs marks an error. Each entry's type is refreshed from the drawing, and the error
        /// text is appended at most once per call.
        /// </summary>
        private void UpdateHexaData(List<DXFGraphObjData> geometryList)
        {
            bool errorHappened = false;
            foreach (DXFGraphObjData dxfobj in geometryList)
            {
                if (dxfobj.HexaId == "")
                {
                    dxfobj.SetHexaId(FullDXFGraphObjList[dxfobj.GraObjId].Handle);
                }
                else
                {
                    if (dxfobj.HexaId != FullDXFGraphObjList[dxfobj.GraObjId].Handle)
                    {
                        errorHappened = true;
                    }
                }
                int graObjType = (int)FullDXFGraphObjList[dxfobj.GraObjId].Type;
                dxfobj.SetGraObjType(graObjType);
            }
            if (errorHappened)
            {
                dXFLoaderrors += "DXF GraphObject Id error.";
            }
        }

        /// <summary>
        /// Reads the tolerance again each time, which also pushes it to the control, and lets the
        /// feature append any errors directly to dXFLoaderrors.
        /// </summary>
        private void CalcGeometryTypes(List<TelmeDor.DxfConverter.GraphObject> fullDXFGraphObjList, SELRADOR.InputData.InputDataFeature selecetedFeature, SELRADOR.InputData.InputDataFeature.ETags listType)
        {
            int tol = GettoleranceVal();
            selecetedFeature.SetFeatureGeometryType(fullDXFGraphObjList, selecetedFeature, listType, tol, ref dXFLoaderrors);
            FeatureGeometries tg = new FeatureGeometries(OrigoPoint);
        }

        /// <summary>
        /// Records whether a DXF change has finished. A finished DXF change starts the delay timer.
        /// A finished draw change, when the control has layers and the panel is visible or an
        /// import is waiting for sheets, rebuilds the layer fields and then applies the imported
        /// sheets once.
        /// </summary>
        private void DxfControl_EventLoadDxfFile(WelvoNia.FDXFcontrol.ChangeIndex LoadIndex, bool iLoadStart, bool iFinished, Control sender)
        {
            if (LoadIndex == WelvoNia.FDXFcontrol.ChangeIndex.DxfChange)
            {
                this.isDXFGraphListReady = iFinished;
            }
            if (iFinished)
            {
                if (LoadIndex == WelvoNia.FDXFcontrol.ChangeIndex.DxfChange)
                {
                    this.timeRefResh.Enabled = true;
                }
                else if (LoadIndex == WelvoNia.FDXFcontrol.ChangeIndex.DrawChange)
                {
                    if (dxfControl.LayerListCount > 0 && (Visible || importSheets))
                    {
                        DXFLayers();
                        if (importSheets)
                        {
                            SetSheets();
                            importSheets = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// With a button-based sheet field, rebuilds SheetSelect and SheetFeedRate from the
        /// control's visible layers, with a feed of 0 written as 100, e.g. visible layers A(0) and
        /// B(50) give "A;B" and "100;50". With a combo-based field, the layer list is handed to it
        /// instead.
        /// </summary>
        public void DXFLayers()
        {
            SortedList<string, TelmeDor.DxfConverter.LayerProperties> layerNames = GetLayerNames();
            if (dxfControl.LayerListCount > 0)
            {
                if (WindowInput.ContainsKey(eAddresses.SheetSelect.ToString()))
                {
                    if (WindowInput[eAddresses.SheetSelect.ToString()] is SELRADOR.InputData.InputDataButton)
                    {
                        ((SELRADOR.InputData.InputDataButton)WindowInput[eAddresses.SheetSelect.ToString()]).NCValue = "";
                        WindowInput[eAddresses.SheetFeedRate.ToString()].NCValue = "";
                        for (int x = 0; x < layerNames.Count; x++)
                        {
                            if (layerNames.Values[x].Visible)
                            {
                                int intFeed = layerNames.Values[x].FeedPercent;
                                if (intFeed == 0)
                                {
                                    intFeed = 100;
                                }
                                AddLayerToNCValue(layerNames.Values[x].Name, "" + eAddresses.SheetSelect.ToString());
                                AddLayerToNCValue(intFeed.ToString(), "" + eAddresses.SheetFeedRate.ToString());
                            }
                            WriteDXFLayersToNotUsedTemplate();
                        }

                    }
                    else
                    {
                        ((SELRADOR.InputData.InputDataComboBox)WindowInput[eAddresses.SheetSelect.ToString()]).DataValue = layerNames;
                    }
                }
            }
        }

        /// <summary>
        /// Restarts the control's layer enumeration and then pulls LayerListCount entries, skipping
        /// any the control does not return. SortedList.Add throws an ArgumentException if two
        /// layers share a name.
        /// </summary>
        private SortedList<string, TelmeDor.DxfConverter.LayerProperties> GetLayerNames()
        {
            SortedList<string, TelmeDor.DxfConverter.LayerProperties> layerNames = new SortedList<string, TelmeDor.DxfConverter.LayerProperties>();
            dxfControl.GetEnumLayerListInit();

            for (int x = 0; x < dxfControl.LayerListCount; x++)
            {
                TelmeDor.DxfConverter.LayerProperties lp = new TelmeDor.DxfConverter.LayerProperties();
                if (dxfControl.GetEnumLayerList(ref lp))
                {
                    layerNames.Add(lp.Name, lp);
                }
            }

            return layerNames;
        }

        /// <summary>
        /// Applies the template's visibility when the template lists the layer. A layer that ends
        /// up visible is appended to SheetSelect, with its template feed appended to SheetFeedRate.
        /// </summary>
        private void GetDefaultVals(TelmeDor.DxfConverter.LayerProperties layer, DralariaDXFTemplates.TemplateDXF firstTemplate)
        {
            bool visible = false;
            if (GetDefaultVisibility(layer.Name, ref visible, firstTemplate))
            {
                layer.Visible = visible;
            }
            if (layer.Visible)
            {
                AddLayerToNCValue(layer.Name, "" + eAddresses.SheetSelect.ToString());

                double feedRate = GetDefaultFeedRate(layer.Name, firstTemplate);
                AddLayerToNCValue(Reader.CommaToDot(feedRate), "" + eAddresses.SheetFeedRate.ToString());
            }
        }

        /// <summary>
        /// Appends v to a ';'-separated field: "" becomes "A", then "A;B".
        /// </summary>
        private void AddLayerToNCValue(string v, string address)
        {
            if (GetNCValue(address) != "")
            {
                WindowInput[address].NCValue = WindowInput[address].NCValue + ";";
            }
            WindowInput[address].NCValue = WindowInput[address].NCValue + v;
        }

        /// <summary>
        /// Disables itself first, so each finished load causes at most one recalculation; hidden
        /// panels skip it.
        /// </summary>
        private void TimeRefResh_Tick(object sender, EventArgs e)
        {
            this.timeRefResh.Enabled = false;
            if (Visible)
            {
                dxfControl.CalcGraphObjectListWithProgram();
            }
        }

        /// <summary>
        /// Copies every graph object the control returns into the shared list and records how many
        /// were collected in the hidden count field. With a count of 0, the shared list is left as
        /// it was and the field becomes "0".
        /// </summary>
        private void GetFullGrapObjectList()
        {
            List<TelmeDor.DxfConverter.GraphObject> grapObjList = new List<TelmeDor.DxfConverter.GraphObject>();
            int cnt = 0;
            cnt = dxfControl.GetGraphObjectItemsCount();
            if (cnt > 0)
            {
                TelmeDor.DxfConverter.GraphObject gfObj = new TelmeDor.DxfConverter.GraphObject();
                for (int x = 0; x < cnt; x++)
                {
                    if (dxfControl.GetGraphObjectItem(x, ref gfObj))
                    {
                        grapObjList.Add(gfObj);
                    }
                }
                UpdateFullDXFGraphObjList(grapObjList);
            }

            if (WindowInput != null)
            {
                if (WindowInput.ContainsKey(eAddresses.DXFGrapObjectCount.ToString()))
                {
                    WindowInput[eAddresses.DXFGrapObjectCount.ToString()].NCValue = grapObjList.Count.ToString();
                }
            }
        }

        /// <summary>
        /// Cleared and refilled in place, so the list object passed in through SetDXFctrl and held
        /// by the caller sees the new content.
        /// </summary>
        private void UpdateFullDXFGraphObjList(List<TelmeDor.DxfConverter.GraphObject> graphList)
        {
            FullDXFGraphObjList.Clear();
            FullDXFGraphObjList.AddRange(graphList);
        }

        /// <summary>
        /// A feature's graph button assigns the current selection to the list named by btnAddress.
        /// SetGrapList reports which list that was through listType, and only that list's geometry
        /// types are then recomputed.
        /// </summary>
        private void DxfImport_InputBtnClickValue(object sender, EventArgs e, string btnAddress)
        {
            try
            {
                if (sender is SELRADOR.InputData.InputDataFeature)
                {
                    SELRADOR.InputData.InputDataFeature selecetedFeature = (SELRADOR.InputData.InputDataFeature)sender;
                    SELRADOR.InputData.InputDataFeature.ETags listType = SELRADOR.InputData.InputDataFeature.ETags.GeomList;
                    selecetedFeature.SetGrapList(btnAddress, SelectedDXFGraphIDList, ref listType);
                    CalcGeometryTypes(FullDXFGraphObjList, selecetedFeature, listType);
                }
            }
            catch (Exception)
            {
                myMessage.SetMessage(PanelName, lorleToLang.Message_DXFSetSelectedItemsError, 600);
                ShowMessageBoxEventFire(this, new EventArgs(), PanelName, lorleToLang.Message_DXFSetSelectedItemsError);
            }
        }

        /// <summary>
        /// The remove notification is sent before the feature is taken out. The handlers are then
        /// detached, the feature is removed from the panel and FeatureList, and the layout is
        /// refreshed around DXFADD.
        /// </summary>
        private void RemoveFeature(object sender, EventArgs e)
        {
            if (sender is SELRADOR.InputData.InputDataFeature)
            {
                SELRADOR.InputData.InputDataFeature obj = sender as SELRADOR.InputData.InputDataFeature;
                FeatureAddOrRemoveEventFire(sender, e, false,eAddresses.DXFADD.ToString());
                AddOrRemoveFeatureEvents(obj, false);
                WindowInput.Remove(obj.Address);
                FeatureList.Remove(obj);
                FeatureListChangedEventFire();
                RefreshDrawingInput(WindowInput, WindowInput[eAddresses.DXFADD.ToString()]);
            }
        }
        /// <summary>
        /// Signature of the feature-list notification raised after a feature is added or removed.
        /// </summary>
        public delegate void FeatureListChangedEvent(object sender, EventArgs e);
        protected FeatureListChangedEvent InputFeatureListChangedEvent = null;
        public event FeatureListChangedEvent FeatureListChangedValue
        {
            add { InputFeatureListChangedEvent += value; }
            remove { InputFeatureListChangedEvent -= value; }
        }
        protected void FeatureListChangedEventFire()
        {
            if (InputFeatureListChangedEvent != null)
            {
                InputFeatureListChangedEvent(this, new EventArgs());
            }
        }

        /// <summary>
        /// Loads this panel's values from an NC program block. Controls are created first if
        /// needed, and the import flags are set before the base class fills the fields, so the
        /// file-name change only marks the load as pending. Each start-tag/end-tag pair of
        /// InpCTRLFeature lines in the range becomes one feature, built from the words between the
        /// tags.
        /// </summary>
        public override void SetWindowInputs(List<string> nCCode, int startLineId, int endlineId, string iFileName)
        {
            if (!controlsAdded)
            {
                AddControls(true);
            }
            importMode = true;
            sheetSelectBtnClicked = true;
            importSheets = true;
            importedmyNCTFilePath = iFileName;
            base.SetWindowInputs(nCCode, startLineId, endlineId,iFileName);
            ImportedSelectedSheets = GetImportedSelectedSheets(nCCode, startLineId, endlineId);
            ImportedSelectedSheetsFeedVals = GetImportedSelectedSheetsFeedRate(nCCode, startLineId, endlineId);
            int start = -1;
            int end = -1;
            for (int x = startLineId; x <= endlineId; x++)
            {
                if (nCCode[x] == Reader.CreateStartTag(SELRADOR.InputData.InputDataFeature.ETags.InpCTRLFeature.ToString()))
                {
                    start = x;
                }
                else if (nCCode[x] == Reader.CreateEndTag(SELRADOR.InputData.InputDataFeature.ETags.InpCTRLFeature.ToString()))
                {
                    end = x;
                }

                // Both markers are reset after each pair, so a block like start, words, end,
                // start, words, end yields two features.
                if (start > -1 && end > -1)
                {
                    SortedList<string, string> listFeatureVals = new SortedList<string, string>();
                    string err = "";
                    List<MachinePostProc.CNCWord> words = Reader.BuildNCWordList(nCCode, start + 1, end + 1, ref err);
                    listFeatureVals = Reader.GetNCWordsSortedListString(words);
                    SendErrMsg(err);
                    string featureObjID = null;
                    SetFeatureVals(listFeatureVals, ref featureObjID);
                    start = -1;
                    end = -1;
                }
            }
        }

        /// <summary>
        /// Creates a new feature through the add button's handler, then fills its switches, its
        /// three ID lists (with their stored handles when present) and finally its name. The new
        /// address is returned through featureobjID. Nothing is filled when no feature was added
        /// under the current counter, which happens while DXFFile is empty.
        /// </summary>
        private void SetFeatureVals(SortedList<string, string> ncwordlist, ref string featureobjID)
        {
            AddFeature_InputBtnClickValue(this, new EventArgs());
            featureobjID = SELRADOR.InputData.InputDataFeature.ETags.FeatureObject.ToString() + FeatureObjectCounter;
            if (WindowInput.ContainsKey(featureobjID))
            {
                if (WindowInput[featureobjID] is SELRADOR.InputData.InputDataFeature)
                {
                    SELRADOR.InputData.InputDataFeature thisFeature = WindowInput[featureobjID] as SELRADOR.InputData.InputDataFeature;
                    if (ncwordlist.ContainsKey(SELRADOR.InputData.InputDataFeature.ETags.SingleMarkerMode.ToString()))
                    {
                        thisFeature.SetInputDataSwitchCtrlNCValue(ncwordlist[SELRADOR.InputData.InputDataFeature.ETags.SingleMarkerMode.ToString()]);
                    }
                    if (ncwordlist.ContainsKey(SELRADOR.InputData.InputDataFeature.ETags.ZMeasMode.ToString()))
                    {
                        thisFeature.SetInputDataSwitchZMeasNCValue(ncwordlist[SELRADOR.InputData.InputDataFeature.ETags.ZMeasMode.ToString()]);
                    }
                    DXFListHandler myDXFListHandler = new DXFListHandler();
                    myDXFListHandler.ShowMessageBoxEventValue += new MainCtrls.lorleToMainData.ShowMessageBoxEvent(this.DXFListHandler_ShowMessageBoxEventValue);

                    string geometryKey = SELRADOR.InputData.InputDataFeature.ETags.GeomList.ToString();
                    string marker1Key = SELRADOR.InputData.InputDataFeature.ETags.MarkList1.ToString();
                    string marker2Key = SELRADOR.InputData.InputDataFeature.ETags.MarkList2.ToString();
                    string geometryHexaKey = GetHexaVal(SELRADOR.InputData.InputDataFeature.ETags.GeomListHexa.ToString(), ncwordlist);
                    string marker1HexaKey = GetHexaVal(SELRADOR.InputData.InputDataFeature.ETags.MarkListHexa1.ToString(), ncwordlist);
                    string marker2HexaKey = GetHexaVal(SELRADOR.InputData.InputDataFeature.ETags.MarkListHexa2.ToString(), ncwordlist);

                    if (ncwordlist.ContainsKey(geometryKey))
                    {
                        myDXFListHandler.SetFeatureListFromIds(geometryKey, ncwordlist[geometryKey],geometryHexaKey, thisFeature);
                    }
                    if (ncwordlist.ContainsKey(marker1Key))
                    {
                        myDXFListHandler.SetFeatureListFromIds(marker1Key, ncwordlist[marker1Key], marker1HexaKey, thisFeature);
                    }
                    if (ncwordlist.ContainsKey(marker2Key))
                    {
                        myDXFListHandler.SetFeatureListFromIds(marker2Key, ncwordlist[marker2Key], marker2HexaKey, thisFeature);
                    }
                    myDXFListHandler.ShowMessageBoxEventValue -= new MainCtrls.lorleToMainData.ShowMessageBoxEvent(this.DXFListHandler_ShowMessageBoxEventValue);
                }
            }
            SetLatestInputFeature(ncwordlist);
        }

        /// <summary>
        /// Returns the stored handle list for key k, or "" when the block has none.
        /// </summary>
        private string GetHexaVal(string k, SortedList<string, string> ncwordlist)
        {
            string val = "";
            if (ncwordlist.ContainsKey(k))
            {
                val = ncwordlist[k];
            }

            return val;
        }

        private void DXFListHandler_ShowMessageBoxEventValue(object sender, EventArgs e, string iSenderName, string iMSGBOXmsg)
        {
            this.ShowMessageBoxEventFire(sender, e, iSenderName, iMSGBOXmsg);
        }

        /// <summary>
        /// Value of the first SheetSelect word in the block, or "" when there is none.
        /// </summary>
        private string GetImportedSelectedSheets(List<string> nCCode, int startId, int endId)
        {
            string res = "";
            string err = "";
            List<MachinePostProc.CNCWord> words = Reader.BuildNCWordList(nCCode, startId, endId, ref err);
            SendErrMsg(err);
            for (int x = 0; x < words.Count; x++)
            {
                if (words[x].Address == eAddresses.SheetSelect.ToString())
                {
                    res = words[x].Value;
                    break;
                }
            }
            return res;
        }

        /// <summary>
        /// Value of the first SheetFeedRate word in the block, or "" when there is none.
        /// </summary>
        private string GetImportedSelectedSheetsFeedRate(List<string> nCCode, int startId, int endId)
        {
            string res = "";
            string err = "";
            List<MachinePostProc.CNCWord> words = Reader.BuildNCWordList(nCCode, startId, endId, ref err);
            SendErrMsg(err);
            for (int x = 0; x < words.Count; x++)
            {
                if (words[x].Address == eAddresses.SheetFeedRate.ToString())
                {
                    res = words[x].Value;
                    break;
                }
            }
            return res;
        }

        /// <summary>
        /// Parses the rotation field's word. The graph-only list is recalculated only when the
        /// control accepts the angle.
        /// </summary>
        public void SetRotation()
        {
            double angle = 0;

            if (Reader.ToDoubleFromString(WindowInput[eAddresses.DXFRot.ToString()].NCWord, ref angle))
            {
                if (dxfControl.SetBasicRotationValue(angle))
                {
                    dxfControl.CalcGraphObjectListOnlyGraph();
                }
            }
        }

        /// <summary>
        /// The origin is sent to the control only when both coordinate fields pass validation and
        /// can be read.
        /// </summary>
        private void SetOrigoPoint()
        {
            if (ValidateWindowinput(eAddresses.DXFWXCoord.ToString()))
            {
                if (ValidateWindowinput(eAddresses.DXFWYCoord.ToString()))
                {
                    TelmeDor.DxfConverter.DoublePoint wPoint = new TelmeDor.DxfConverter.DoublePoint();
                    if (GetOrigoPointFromInput(ref wPoint))
                    {
                        dxfControl.SetOrigoPoint(wPoint);				// WorkPoint
                    }
                }
            }
        }

        /// <summary>
        /// Empty coordinate fields are read as 0, so an unset origin becomes 0,0.
        /// </summary>
        private bool GetOrigoPointFromInput(ref TelmeDor.DxfConverter.DoublePoint wPoint)
        {
            bool ok = true;

            string xVal = WindowInput[eAddresses.DXFWXCoord.ToString()].NCValue;
            string yVal = WindowInput[eAddresses.DXFWYCoord.ToString()].NCValue;

            if (xVal == "") { xVal = "0"; }
            if (yVal == "") { yVal = "0"; }

            if (xVal != "" && yVal != "")
            {
                wPoint.X = Reader.ToDoubleFromString(xVal);
                wPoint.Y = Reader.ToDoubleFromString(yVal);
            }
            else
            {
                ok = false;
            }

            return ok;
        }

        /// <summary>
        /// Renames the feature with the current counter's address when the block holds a
        /// FeatureName word.
        /// </summary>
        private void SetLatestInputFeature(SortedList<string, string> ncwordlist)
        {
            if (WindowInput[SELRADOR.InputData.InputDataFeature.ETags.FeatureObject.ToString() + FeatureObjectCounter] != null)
            {
                SELRADOR.InputData.InputDataFeature thisFeature = WindowInput[SELRADOR.InputData.InputDataFeature.ETags.FeatureObject.ToString() + FeatureObjectCounter] as SELRADOR.InputData.InputDataFeature;
                if (ncwordlist.ContainsKey(SELRADOR.InputData.InputDataFeature.ETags.FeatureName.ToString()))
                {
                    thisFeature.FeatureName = ncwordlist[SELRADOR.InputData.InputDataFeature.ETags.FeatureName.ToString()];
                }
            }
        }

        /// <summary>
        /// Produces no NC text. Its only effect is to fill the X and Y origin slots from the
        /// control when either is missing.
        /// </summary>
        public override string GetNCLine(SELRADOR.MachinePostProc.GenerateNCData genData)
        {
            if (OrigoPoint[0]==null || OrigoPoint[1] == null)
            {
                GetOrigoPointFromDXFControl();
            }

            return "";
        }


        /// <summary>
        /// Tears down in order: features, control handlers and drawing, the visibility handler and
        /// the timer, then the shared graph list, with the base class last.
        /// </summary>
        public override void myDispose()
        {
            ClearFeaturelist();

            DisposeDXF();

            this.VisibleChangedValue -= DXFPanelInput_VisibleChanged;
            if (timeRefResh != null)
            {
                timeRefResh.Stop();
                timeRefResh.Tick -= new EventHandler(TimeRefResh_Tick);
                timeRefResh.Dispose();
                timeRefResh = null;
            }

            FullDXFGraphObjList.Clear();

            base.myDispose();
        }

        /// <summary>
        /// Detaches this panel's control handlers, clears the file name and its change handler, and
        /// then removes all drawing items and layers from the control.
        /// </summary>
        public void DisposeDXF()
        {
            if (dxfControl != null)
            {
                dxfControl.EventLoadDxfFile -= new WelvoNia.FDXFcontrol.EventLoadDxfFileDelegate(DxfControl_EventLoadDxfFile);
                dxfControl.EventTextGraphReady -= new WelvoNia.FDXFcontrol.EventTextGraphReadyDelegate(DxfControl_EventTextGraphReady);
                dxfControl.EventTextGraphSelectReady -= new WelvoNia.FDXFcontrol.EventTextGraphSelectReadyDelegate(DxfControl_EventTextGraphSelectReady);
                dxfControl.EventZeroPointChange -= new EventHandler(DxfControl_EventZeroPointChange);
                dxfControl.EventDxfRotationChange -= new EventHandler(DxfControl_EventDxfRotationChange);
            }

            if (WindowInput != null)
            {
                if (WindowInput.ContainsKey(eAddresses.DXFFile.ToString()))
                {
                    if (WindowInput[eAddresses.DXFFile.ToString()] is SELRADOR.InputData.InputDataTextBox)
                    {
                        ((SELRADOR.InputData.InputDataTextBox)WindowInput[eAddresses.DXFFile.ToString()]).NCValue = "";
                        ((SELRADOR.InputData.InputDataTextBox)WindowInput[eAddresses.DXFFile.ToString()]).InputTextChangedValue -= new SELRADOR.InputData.InputDataTextBox.InputTextChangedEvent(this.SelectedDXFFileChangedValue);
                    }
                }
            }
            RemoveDXFAll();
        }

        private void DisposeFeatures()
        {
            foreach (SELRADOR.InputData.InputDataBase thisWindowInput in WindowInput.Values)
            {
                if (thisWindowInput is SELRADOR.InputData.InputDataFeature)
                {
                    AddOrRemoveFeatureEvents(thisWindowInput as SELRADOR.InputData.InputDataFeature, false);
                }
            }
        }

        public void RemoveDXFAll()
        {
            if (dxfControl != null)
            {
                dxfControl.RemoveDxfAndLayerAll();
            }
        }

        /// <summary>
        /// Detaches each feature's handlers and then empties FeatureList; the feature controls stay
        /// in WindowInput.
        /// </summary>
        public void ClearFeaturelist()
        {
            foreach (SELRADOR.InputData.InputDataBase thisWindowInput in WindowInput.Values)
            {
                if (thisWindowInput is SELRADOR.InputData.InputDataFeature)
                {
                    AddOrRemoveFeatureEvents(thisWindowInput as SELRADOR.InputData.InputDataFeature, false);
                }
            }
            FeatureList.Clear();
            DisposeFeatures();
        }
    }
}
