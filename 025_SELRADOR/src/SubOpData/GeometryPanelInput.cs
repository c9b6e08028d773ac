/*
 * Builds a geometry input panel for machining sub-operations and turns its entries into CNC words.
 * A list of rule groups drives it: each group's first entry becomes an item of the "Type" combo,
 * and the remaining entries become text or combo inputs that are shown only while that type is
 * selected. When DXF features are enabled, AddControls adds a feature group so that a feature
 * picked from a DXF drawing can supply the geometry. GetGeometryInputValues reads the visible
 * inputs and returns one word list per feature geometry that yields words, each with bottom and
 * working-plane words appended. FillGeometryInputs does the reverse, reading NC text back into the
 * inputs, and events tell listeners when the type or the feature changes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using CalraDor;
using TelmeDor;
using static TelmeDor.DxfConverter;

using SELRADOR.Operations;
using SELRADOR.MachinePostProc;
using SELRADOR.InputData;
using SELRADOR.SubOpData.DXFPanelInputListItem;
using System.Linq;
using SELRADOR.SubOpData.Patterns;
using SELRADOR.SubOpData.ContourPanelInputlistItem;

namespace SELRADOR.SubOpData
{
    /// <summary>
    /// Panel behaviour depends on OperationType, and the face, step and engrave modes change which
    /// G-code names and extra words GetFeatureGCode emits.
    /// </summary>
    public class GeometryPanelInput : SubOpDataBase
    {
        /// <summary>
        /// Each inner list is one geometry type. Entry 0 holds the type's address, label, picture
        /// and help, and entries 1 onward are the inputs shown for that type.
        /// GetSelectedGeometryList matches on entry 0's address. The constructor stores the
        /// caller's list reference, so insertions made by AddControls and
        /// SetSelectedGeometryVisible also change the caller's list.
        /// </summary>
        protected List<List<InputValues>> VisibleRuleList;
        /// <summary>
        /// When true, AddGeometryInputControls adds the workPlane and bottomPoint text boxes
        /// itself, because those addresses are always skipped when controls are built from the rule
        /// list.
        /// </summary>
        private bool AddWorkingPlanes = false;
        /// <summary>
        /// Set only by FeatureSelectedChanged, where any index of 0 or more counts as selected.
        /// IsFeatureSelected does not read this field.
        /// </summary>
        private bool featureSelected = false;

        public override string SubOperationId { get { return "Geometry"; } }
        public bool FeatureSelected
        {
            get { return featureSelected; }
        }
        /// <summary>
        /// Serves as the WindowInput key of the type combo and as the first address collected in
        /// GetGeometryInputValues.
        /// </summary>
        public string ComboName { get; } = "Type";
        private List<string> GeometryList = new List<string>();
        /// <summary>
        /// Emitted with the distance work minus bottom, and read back by the decode methods as that
        /// same distance.
        /// </summary>
        public string workingPlaneAddress { get; } = "B";
        /// <summary>
        /// Emitted with the absolute bottom value by GetPlaneGeometryCodes(ref list).
        /// </summary>
        public string bottomPlaneAddress { get; } = "Z";

        /// <summary>
        /// The ArcGroove default holds only until the constructor assigns the caller's value.
        /// </summary>
        eOperationType OperationType = eOperationType.ArcGroove;

        /// <summary>
        /// These names are used through ToString as WindowInput addresses, so "workPlane" is both
        /// an enum name and a control key.
        /// </summary>
        public enum EWorkingPlaneAddress
        {
            rapidPlane = 0,
            workPlane,
            bottomPoint,
            positioning
        }

        /// <summary>
        /// Only stores its arguments. Controls are built later by AddControls, which also modifies
        /// geometryInputList.
        /// </summary>
        public GeometryPanelInput(SubPanelCtor iSpCtor, bool iTurningCycle, List<List<InputValues>> geometryInputList, bool iWorkingPlaneAddress, eOperationType iOperationType)
            : base(iSpCtor, iTurningCycle)
        {
            OperationType = iOperationType;
            AddWorkingPlanes = iWorkingPlaneAddress;
            VisibleRuleList = geometryInputList;
        }

        /// <summary>
        /// The feature group has to be inserted before the controls are built, so that the type
        /// combo and the input controls include it. RefreshTypeSelectedItem runs last, after
        /// base.AddControls, so that listeners receive the pattern state of the initially selected
        /// type.
        /// </summary>
        public override void AddControls(bool iEnabled)
        {
            if (MachinePostProc.myParams.DXFFeatures)
            {
                // These comparisons are made by enum name, so the feature group is skipped
                // whenever OperationType's name equals the ArcGroove or SimpleGeomMilling names of
                // those operations' address enums.
                if (OperationType.ToString() != ArcGrooveOperation.eAddresses.ArcGroove.ToString())
                {
                    if (OperationType.ToString() != CornerMillingOperation.eAddresses.SimpleGeomMilling.ToString())
                    {
                        // With no features loaded the DXF type goes to the end of the combo. With
                        // features loaded it is inserted at position 0, which makes it the first
                        // type offered.
                        int featureAddingPosition = VisibleRuleList.Count;
                        if (FeatureList != null && FeatureList.Count > 0)
                        {
                            featureAddingPosition = 0;
                        }
                        VisibleRuleList.Insert(featureAddingPosition, GetFeatureInputList());
                    }
                }
            }
            AddGeometryInputControls(VisibleRuleList);
            AddValidationInputs(VisibleRuleList);
            base.AddControls(iEnabled);
            RefreshTypeSelectedItem();
        }

        /// <summary>
        /// Builds one input-structure string per rule group, made from the group's type address
        /// followed by the addresses of its inputs in order. The strings are concatenated through
        /// typeInput.AddInputStruct and the result is handed to SendErrMsg.
        /// </summary>
        private void AddValidationInputs(List<List<InputValues>> theWholeList)
        {
            typeInput.Address = ComboName;

            ComboListItemBase[] cl = new ComboListItemBase[theWholeList.Count];
            List<InputDataBase> iDataList = new List<InputDataBase>();

            string inputStruct = "";
            for (int j = 0; j < theWholeList.Count; j++)
            {
                string typeValue = "";
                List<InputValues> iVlist = theWholeList[j];
                typeValue = iVlist[0].Address;
                List<string> additionalList = new List<string>();
                for (int i = 1; i < iVlist.Count; i++)
                {
                    additionalList.Add(iVlist[i].Address);
                }
                inputStruct += typeInput.AddInputStruct(typeValue, additionalList);
            }

            SendErrMsg(inputStruct);
        }

        /// <summary>
        /// Makes one type-combo item from entry 0 of each group. For entries 1 onward it makes a
        /// text box when the entry has no combo list and a combo box otherwise. Addresses already
        /// present in WindowInput are skipped, and so are workPlane and bottomPoint, which
        /// AddPlaneGeometryInputControls owns.
        /// </summary>
        private void AddGeometryInputControls(List<List<InputValues>> theWholeList)
        {
            InputDataBase.eTagType eT = InputDataBase.eTagType.Geometry;
            InputDataBase.eLinkType Link = InputDataBase.eLinkType.NCDirectAddress;

            ComboListItemBase[] cl = new ComboListItemBase[theWholeList.Count];
            List<InputDataBase> iDataList = new List<InputDataBase>();
            for (int j = 0; j < theWholeList.Count; j++)
            {
                List<InputValues> iVlist = theWholeList[j];
                cl[j] = new ComboListItemBase(iVlist[0].LabelText, iVlist[0].Address, true, iVlist[0].Picture, iVlist[0].HelpText);
                for (int i = 1; i < iVlist.Count; i++)
                {
                    // This check runs before any input from this pass is added, so an address
                    // shared by two groups can enter iDataList twice. The second check in the loop
                    // below is what keeps only the first one.
                    if (!WindowInput.ContainsKey(iVlist[i].Address))
                    {
                        if (iVlist[i].Address != EWorkingPlaneAddress.workPlane.ToString())
                        {
                            if (iVlist[i].Address != EWorkingPlaneAddress.bottomPoint.ToString())
                            {
                                if (iVlist[i].comboList == null) {
                                    iDataList.Add(new InputDataTextBox(iVlist[i].Address, iVlist[i].LabelText, Link, eT, false, false, iVlist[i].IsRequired, iVlist[i].AllEnabled, iVlist[i].MultiLine, iVlist[i].ToleranceInput, iVlist[i].Picture, iVlist[i].HelpText, iVlist[i].ValueType));
                                }
                                else {
                                    iDataList.Add(new InputDataComboBox(iVlist[i].Address, iVlist[i].LabelText, Link, eT, iVlist[i].comboList, iVlist[i].comboList, iVlist[i].NcWordFull));
                                }
                            }
                        }
                    }
                }
            }
            // The type combo is added before any of the geometry inputs, and its change handler
            // drives which inputs are visible.
            InputDataComboBox idCbb = new InputDataComboBox(ComboName, lorleToLang.Geometry_Type, InputDataBase.eLinkType.FuncGcode, eT, cl);
            idCbb.InputChangeValue += new InputDataComboBox.InputChangeEvent(TypeCombo_InputChangeValue);
            this.AddInputControl(idCbb);

            for (int i = 0; i < iDataList.Count; i++)
            {
                if (!WindowInput.ContainsKey(iDataList[i].Address))
                {
                    // The feature entry in the list is only a placeholder. The real control comes
                    // from FeatureInputCtrl(true) and gets its own selection handler.
                    if (iDataList[i].Address == ESubPAddresses.FeatureCombo.ToString())
                    {
                        InputDataComboBox FeatureCtrl = FeatureInputCtrl(true);
                        this.AddInputControl(FeatureCtrl);
                        FeatureCtrl.InputChangeValue += new InputDataComboBox.InputChangeEvent(FeaInput_SelectedItemChanged);
                    }
                    else
                    {
                        this.AddInputControl(iDataList[i]);
                    }
                }
            }
            if (AddWorkingPlanes)
            {
                AddPlaneGeometryInputControls(eT);
            }

            if (WindowInput.ContainsKey(ESubPAddresses.FeatureCombo.ToString()))
            { 
                (WindowInput[ESubPAddresses.FeatureCombo.ToString()] as InputDataComboBox).InputChangeCommittedValue += new InputDataComboBox.InputChangeEvent(FeatureChanged_InputChangeCommittedValue);
            }

            // Re-applies the current type selection once all controls exist.
            SelectTypeIndex();
        }

        /// <summary>
        /// Setting the index to -1 and then back to its old value produces a real change of
        /// selection, so handlers bound to the selection can run again for the same item. The
        /// method does nothing until the type combo exists.
        /// </summary>
        public void SelectTypeIndex()
        {
            if (WindowInput != null && WindowInput.ContainsKey(ComboName))
            {
                int selectedId = (WindowInput[ComboName] as InputDataComboBox).SelectedIndex;
                (WindowInput[ComboName] as InputDataComboBox).SelectedIndex = -1;
                (WindowInput[ComboName] as InputDataComboBox).SelectedIndex = selectedId;
            }
        }

        private void FeatureChanged_InputChangeCommittedValue(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Builds the DXF feature rule group. Entry 0 carries DXFPanelInput.dxfHelpIMG, which is
        /// the type value that later means "geometry comes from a feature". It is followed by the
        /// feature combo, the working plane and the bottom point, plus strategy and start-point
        /// combos for Step and a width input for Step and HelicalStep.
        /// </summary>
        private List<InputValues> GetFeatureInputList()
        {
            // These defaults stay in place for Engrave and for every type not listed below. For
            // example, Pocket switches them to "G430_B" and "G430_Z".
            string _workPlaneAddr = "G1450_R";
            string _bottomPointAddr = "G1450_Z";
            if (GeometryPanelInput.eOperationType.Pocket == OperationType)
            {
                _workPlaneAddr = "G430_B";
                _bottomPointAddr = "G430_Z";
            }
            else if (GeometryPanelInput.eOperationType.Face == OperationType)
            {
                _workPlaneAddr = "G410_work_plane";
                _bottomPointAddr = "G410_Z";
            }
            else if ((GeometryPanelInput.eOperationType.Step == OperationType) || (GeometryPanelInput.eOperationType.HelicalStep == OperationType))
            {
                _workPlaneAddr = "G420_B";
                _bottomPointAddr = "G420_Z";
            }
            else if (GeometryPanelInput.eOperationType.Engrave == OperationType)
            {
                _workPlaneAddr = "G1450_R";
                _bottomPointAddr = "G1450_Z";
            }
            
            InputValues _workPlane = new InputValues(GeometryPanelInput.EWorkingPlaneAddress.workPlane.ToString(), lorleToLang.WorkingPlane, _workPlaneAddr, lorleToLang.WorkingPlaneHelpText, InputDataTextBox.eValueType.DoubleAny);
            InputValues _bottomPoint = new InputValues(GeometryPanelInput.EWorkingPlaneAddress.bottomPoint.ToString(), lorleToLang.BottomPoint, _bottomPointAddr, lorleToLang.BottomPointHelpText, InputDataTextBox.eValueType.DoubleAny);
            List<InputValues> iList = new List<InputValues>();
            InputValues feaDXF = new InputValues(DXFPanelInput.dxfHelpIMG, lorleToLang.Pattern_Features, DXFPanelInput.dxfHelpIMG, "", InputDataTextBox.eValueType.DoubleAny);
            iList.Add(feaDXF);

            InputDataComboBox feaIDCbb = FeatureInputCtrl(false);
            // The entry takes its label and data source from a FeatureInputCtrl(false) instance,
            // so the combo later built from it offers the same items.
            InputValues feaInputVal = new InputValues(SubOpDataBase.ESubPAddresses.FeatureCombo.ToString(), feaIDCbb.LabelText, feaIDCbb.DataSource, false);
            iList.Add(feaInputVal);
            iList.Add(_workPlane);
            iList.Add(_bottomPoint);

            if (GeometryPanelInput.eOperationType.Step == OperationType)
            {
                // The two strategy items carry the values M1 and M2, and the start-point items
                // below carry P1 and P2. These values are what the combo supplies for its address.
                InputValues _Side = new InputValues(GeometryPanelInput.eAddresses.Strategy.ToString(), lorleToLang.Strategy, new ComboListItemBase[]{new ComboListItemBase (lorleToLang.Outside ,"M1",true, "G420_M_outside", lorleToLang.StrategyHelpText),
                new ComboListItemBase (lorleToLang.Inside ,"M2",true, "G420_M_inside", lorleToLang.StrategyHelpText)}, false);
                iList.Add(_Side);

                InputValues _CornerStartPoint = new InputValues(GeometryPanelInput.eAddresses.StartPoint.ToString(), lorleToLang.Geometry_StartPoint, new ComboListItemBase[]{new ComboListItemBase (lorleToLang.Right ,"P1",true, "G420_P", lorleToLang.Geometry_StartPointHelpText),
                new ComboListItemBase (lorleToLang.Left ,"P2",true, "G420_P", lorleToLang.Geometry_StartPointHelpText)}, false);
                iList.Add(_CornerStartPoint);
            }

            if ((GeometryPanelInput.eOperationType.Step == OperationType) || (GeometryPanelInput.eOperationType.HelicalStep == OperationType))
            {
                // Width is validated as DoubleGT0, so zero or a negative width is rejected, unlike
                // the plane values, which accept any double.
                InputValues _Width = new InputValues("S", lorleToLang.Step_Width, "G420_S", lorleToLang.Step_WidthHelpText, InputDataTextBox.eValueType.DoubleGT0);
                iList.Add(_Width);
            }
            return iList;
        }

        /// <summary>
        /// The feature index is forwarded only when the combo has a value and an item exists at its
        /// selected index. Any exception is turned into a panel message and a message box, so it
        /// does not escape the UI event.
        /// </summary>
        private void FeaInput_SelectedItemChanged(object sender, EventArgs e)
        {
            try
            {
                InputDataComboBox idCbb = FeatureInputCtrl(false);
                if (idCbb != null)
                {
                    if (idCbb.DataValue != null)
                    {
                        int feaInd = idCbb.SelectedIndex;
                        object feaComboSelInd = idCbb.GetItemAtIndex(feaInd);
                        if (feaComboSelInd != null)
                        {
                            FeatureTypeChangedEventFire(sender, e, feaInd);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string message = "Feature Select Index Error";
                myMessage.SetMessage(PanelName, message + ex.Message, 600);
                ShowMessageBoxEventFire(this, new System.EventArgs(), PanelName, message);
            }
        }

        /// <summary>
        /// Produces a rapid move to the working plane. For example, if WorkingAxis is Z and the
        /// workPlane input holds 5, the result is "G0 Z5" followed by CRLF.
        /// </summary>
        public string GetWorkPlaneRapidCode()
        {
            string ncvalue = "";
            string address = GeometryPanelInput.EWorkingPlaneAddress.workPlane.ToString();
            ncvalue = "G0 " + WorkingAxis + GetNCValue(address);
            ncvalue += "\r\n";
            return ncvalue;
        }
        /// <summary>
        /// Same as GetWorkPlaneRapidCode but with G1, so the move to the working plane is at feed
        /// rate.
        /// </summary>
        public string GetWorkPlaneLinIntCode()
        {
            string ncvalue = "";
            string address = GeometryPanelInput.EWorkingPlaneAddress.workPlane.ToString();
            ncvalue = "G1 " + WorkingAxis + GetNCValue(address);
            ncvalue += "\r\n";
            return ncvalue;
        }
        /// <summary>
        /// Feed move to the bottom point. With WorkingAxis Z and a bottom of -3, the result is "G1
        /// Z-3" followed by CRLF.
        /// </summary>
        public string GetBottomLinIntCode()
        {
            string ncvalue = "";
            string address = GeometryPanelInput.EWorkingPlaneAddress.bottomPoint.ToString();
            ncvalue = "G1 " + WorkingAxis + GetNCValue(address);
            ncvalue += "\r\n";
            return ncvalue;
        }

        /// <summary>
        /// Lets outside code set the feature selection. An index of -1 clears it, and in that case
        /// the type combo is switched back to its default data source.
        /// </summary>
        public void FeatureSelectedChanged(int iFeatureInd)
        {
            InputDataComboBox idCbb = FeatureInputCtrl(false);
            if (idCbb != null)
            {
                idCbb.SelectedIndex = iFeatureInd;
            }
            featureSelected = iFeatureInd >= 0;
            (WindowInput[ComboName] as InputDataComboBox).SetDefaultDataSource(!featureSelected);
        }

        /// <summary>
        /// The selected item's Val is the type address. It decides which inputs become visible and
        /// whether patterns are allowed. The feature event fires next with the current feature
        /// index, or -1 when no feature control exists, so listeners can refresh the feature
        /// preview after every type change.
        /// </summary>
        private void TypeCombo_InputChangeValue(object sender, EventArgs e)
        {
            ComboListItemBase t_cbb = ((InputDataComboBox)sender).SelectedItem;
            if (t_cbb != null)
            {
                if (t_cbb is ComboListItemBase)
                {
                    string selectedAddress = (t_cbb as ComboListItemBase).Val.ToString();
                    if (sender is InputDataComboBox)
                    {
                        if ((sender as InputDataComboBox).Address == ComboName)
                        {
                            SetSelectedGeometryVisible(selectedAddress);
                            this.GeometryTypeChangedEventFire(sender, e, ShowPattern(selectedAddress));

                            int feaInd = -1;
                            if (IsFeatureCtrlAdded())
                            {
                                feaInd = FeatureInputCtrl(false).SelectedIndex;
                            }
                            this.FeatureTypeChangedEventFire(sender, e, feaInd);
                        }
                        HelpImg = (t_cbb as ComboListItemBase).HelpImg;
                    }
                }
            }
        }

        /// <summary>
        /// Patterns are turned off only for the face STOCK type and for the DXF feature type. For
        /// example, "STOCK" gives false, and any other type address gives true.
        /// </summary>
        public bool ShowPattern(string selectedAddress)
        {
            bool show = true;
            if (selectedAddress == FaceOperation.FaceGCodes.STOCK.ToString() || selectedAddress == DXFPanelInput.dxfHelpIMG)
            {
                show = false;
            }
            return show;
        }

        /// <summary>
        /// Raised with the pattern flag from ShowPattern whenever the type changes or is refreshed.
        /// </summary>
        public delegate void GeometryTypeChangedEvent(object sender, EventArgs e, bool iPatternEnable);
        private GeometryTypeChangedEvent _GeometryTypeChangedEvent;
        public event GeometryTypeChangedEvent GeometryTypeChangeValue
        {
            add { _GeometryTypeChangedEvent += value; }
            remove { _GeometryTypeChangedEvent -= value; }
        }
        /// <summary>
        /// A null delegate means nobody has subscribed, and then firing does nothing.
        /// </summary>
        public void GeometryTypeChangedEventFire(object sender, EventArgs e, bool iPatternEnable)
        {
            if (_GeometryTypeChangedEvent != null)
            {
                _GeometryTypeChangedEvent(sender, e, iPatternEnable);
            }
        }

        /// <summary>
        /// Carries the selected feature index, with -1 meaning no feature control. Only this class
        /// can raise it.
        /// </summary>
        public delegate void FeatureTypeChangedEvent(object sender, EventArgs e, int selectedFeatureIndex);
        private FeatureTypeChangedEvent _FeatureTypeChangedEvent;
        public event FeatureTypeChangedEvent FeatureTypeChangedValue
        {
            add { _FeatureTypeChangedEvent += value; }
            remove { _FeatureTypeChangedEvent -= value; }
        }
        private void FeatureTypeChangedEventFire(object sender, EventArgs e, int selectedFeatureIndex)
        {
            if (_FeatureTypeChangedEvent != null)
            {
                _FeatureTypeChangedEvent(sender, e, selectedFeatureIndex);
            }
        }

        /// <summary>
        /// Requires the type combo to exist and its NCWord to match the entry 0 address of some
        /// rule group. Otherwise GetSelectedGeometryList returns null and reading Count throws. The
        /// flag passed by ref is set to false only when a feature geometry cannot be converted.
        /// </summary>
        public List<List<CNCWord>> GetGeometryInputValues(ref bool geometryTypeSuccesfullySelected)
        {
            InputDataBase idb;
            WindowInput.TryGetValue(ComboName, out idb);
            List<InputValues> selectedGeometryInputs = this.GetSelectedGeometryList(idb.NCWord);
            List<string> addressList = new List<string>();
            addressList.Add(ComboName);
            for (int i = 0; i < selectedGeometryInputs.Count; i++)
            {
                addressList.Add(selectedGeometryInputs[i].Address);
            }
            // The type address is collected first, so word 0 is the type word that GetFeatureGCode
            // checks and rewrites.
            List<CNCWord> ncWordList = this.GetThisWindowInputAddress(addressList);
            ncWordList = Reader.RemoveChar(ncWordList, "=");
            ncWordList = Reader.RemoveChar(ncWordList, "\"");
            // The loop changes only the Address of each matched word, never the list itself, so
            // enumerating the list while doing so is allowed.
            foreach (var item in ncWordList)
            {
                if (item.Address == myG.Face_Square.OldName)
                {
                    ncWordList[ncWordList.IndexOf(item)].Address = myG.Face_Square.NewName;
                }
                else if (item.Address == myG.Face_Circle.OldName)
                {
                    ncWordList[ncWordList.IndexOf(item)].Address = myG.Face_Circle.NewName;
                }
            }
            SwitchAxisAddressesbyPLane(ncWordList);

            List<List<CNCWord>> fullNCWordList = new List<List<CNCWord>>();
            List<List<CNCWord>> featureNCWordList = new List<List<CNCWord>>();
            // Feature words are built before the plane words are appended, so that every
            // per-geometry list below shares the same plane words.
            if (IsFeatureSelected())
            {
                GetFeatureGCode(ref ncWordList, ref featureNCWordList, ref geometryTypeSuccesfullySelected);
            }
            GetPlaneGeometryCodes(ref ncWordList);
            // Each feature geometry yields its own list: the shared words first, then that
            // geometry's words. For example, shared [Type, Z, B] with feature lists [R5] and [R3]
            // gives two lists ending in R5 and R3. The shared words are the same object references
            // in every list.
            if (featureNCWordList != null && featureNCWordList.Count > 0)
            {
                for (int i = 0; i < featureNCWordList.Count; i++)
                {
                    List<CNCWord> totalList = new List<CNCWord>();
                    totalList.AddRange(ncWordList);
                    totalList.AddRange(featureNCWordList[i]);
                    fullNCWordList.Add(totalList);
                }
            }
            else
            {
                fullNCWordList.Add(ncWordList);
            }
            return fullNCWordList;
        }

        private void SwitchAxisAddressesbyPLane(List<CNCWord> ncWordList)
        {
            for (int i = 0; i < ncWordList.Count; i++)
            {
                string address = ncWordList[i].Address;
                if (address == FirstAxis)
                {

                }
                else if (address == SecondAxis)
                {

                }
                else if (address == WorkingAxis)
                {

                }
            }
        }

        /// <summary>
        /// Finds the first word whose address equals the feature control's address, then moves it
        /// to the front and renames it to "( name )". For a feature named Hole1 the address becomes
        /// "( Hole1 )". The break directly after changing the list is what stops the foreach from
        /// continuing over a modified collection.
        /// </summary>
        private void DecodeFeatureNameCode(ref List<CNCWord> ncWordList, InputDataFeature selctedfea)
        {
            if (selctedfea == null)
            {
                return;
            }
            foreach (var item in ncWordList)
            {
                if (item.Address == selctedfea.Address)
                {
                    ncWordList.Remove(item);

                    item.Address = "( " + selctedfea.FeatureName + " )";
                    ncWordList.Insert(0, item);
                    break;
                }
            }
        }

        /// <summary>
        /// Converts the selected DXF feature into word lists. This happens only when there is more
        /// than one word, word 0 is the DXF type, a feature is selected and it has separated
        /// geometries. Word 0 is overwritten with the circle, square or track G-code name for the
        /// current mode. DecodeFeatureNameCode always runs at the end, whether or not any lists
        /// were built.
        /// </summary>
        private void GetFeatureGCode(ref List<CNCWord> ncWordList, ref List<List<CNCWord>> iFullNCWordList, ref bool geometryTypeSuccesfullySelected)
        {
            InputDataFeature selctedfea = GetSelectedFeature();
            if (ncWordList.Count > 1)
            {
                if (ncWordList[0].Address == DXFPanelInput.dxfHelpIMG)
                {
                    if(selctedfea != null)
                    {
                        CalcGrapObj calcGrapObj = new CalcGrapObj(FirstAxis, SecondAxis, OrigoPoint);
                        string errormsg = "";
                        if (selctedfea.SeparatedGeometries != null)
                        {
                            for (int i = 0; i < selctedfea.SeparatedGeometries.Count; i++)
                            {
                                // Every geometry starts with R set to "0". Each branch overwrites
                                // this value only when it has a radius to give.
                                CNCWord udist = new CNCWord() { Address = "R", Value = "0" };
                                List<CNCWord> iWordList = new List<CNCWord>();
                                if (selctedfea.GeometryType == InputDataFeature.EGeometryTypes.Circle || selctedfea.GeometryType == InputDataFeature.EGeometryTypes.Arc)
                                {
                                    // Radii and centres are computed over the feature's whole
                                    // GeometryList, and index i selects the entry for the i-th
                                    // separated geometry.
                                    List<double> radiuses = calcGrapObj.GetThisGraphObjListRadius(selctedfea.GeometryList, FullDXFGraphObjList);
                                    List<DoublePoint> circlecenters = calcGrapObj.GetThisCircleGraphObjListCenters(selctedfea.GeometryList, FullDXFGraphObjList);
                                    if (radiuses.Count > 0)
                                    {
                                        errormsg = radiuses[i].ToString();
                                    }

                                    errormsg = Reader.CommaToDot(errormsg);
                                    string circleGCode = myG.Pocket_Circle.NewName;
                                    if (IsStepMode()) { circleGCode = myG.Step_Circle.NewName; }
                                    else if (IsFaceMode()) 
                                    { 
                                        circleGCode = myG.Face_Circle.NewName;
                                        // In Face mode the circle centre is emitted as X and Y,
                                        // rounded and with decimal commas turned into dots. This
                                        // puts the word order at X, Y, R.
                                        double xv = circlecenters[i].X;
                                        xv = Reader.Rounder(xv);
                                        double yv = circlecenters[i].Y;
                                        yv = Reader.Rounder(yv);

                                        CNCWord cW1 = new CNCWord() { Address = "X", Value = Reader.CommaToDot(xv.ToString()) };
                                        CNCWord cW2 = new CNCWord() { Address = "Y", Value = Reader.CommaToDot(yv.ToString()) };
                                        iWordList.Add(cW1);
                                        iWordList.Add(cW2);
                                    }
                                    ncWordList[0].Address = circleGCode;
                                    ncWordList[0].Value = "";
                                    udist.Value = errormsg;
                                    iWordList.Add(udist);
                                }
                                else if (selctedfea.GeometryType == InputDataFeature.EGeometryTypes.RechTangle || selctedfea.GeometryType == InputDataFeature.EGeometryTypes.RechTangleWithRounder || (MachinePostProc.myParams.mySELRADORTester && IsFaceMode()))
                                {
                                    CNCWord _a_dist = new CNCWord() { Address = "U", Value = "0" };
                                    CNCWord _b_dist = new CNCWord() { Address = "V", Value = "0" };
                                    DoublePoint minpoint = new DoublePoint();
                                    DoublePoint maxpoint = new DoublePoint();
                                    DoublePoint fea6DAngle = new DoublePoint();
                                    double rounderRadius = 0;
                                    FeatureGeometries featureGeoms = new FeatureGeometries(OrigoPoint);
                                    string gcodeValue;
                                    if ((selctedfea.GeometryType == InputDataFeature.EGeometryTypes.Contour))
                                    {
                                        string errmsg = "";
                                        featureGeoms.GetMinMaxPointFromContour(ref minpoint, ref maxpoint, ref fea6DAngle, selctedfea.SeparatedGeometries[i], FullDXFGraphObjList, ref errmsg);
                                        SendErrMsg(errmsg);
                                    }
                                    else if ((selctedfea.GeometryType == InputDataFeature.EGeometryTypes.RechTangle))
                                    {
                                        featureGeoms.GetRechTangledata(ref minpoint, ref maxpoint, ref fea6DAngle, selctedfea.SeparatedGeometries[i], FullDXFGraphObjList);
                                    }

                                    if ((selctedfea.GeometryType == InputDataFeature.EGeometryTypes.RechTangleWithRounder))
                                    {
                                        featureGeoms.GetRechTangleDataWithRounder(ref minpoint, ref maxpoint, ref fea6DAngle, ref rounderRadius, selctedfea.SeparatedGeometries[i], FullDXFGraphObjList);
                                    }
                                    // U and V come from the X and Y of the point filled in by the
                                    // FeatureGeometries call. If none of the calls above ran, they
                                    // stay at the default DoublePoint values.
                                    _a_dist.Value = Reader.CommaToDot(fea6DAngle.X.ToString());
                                    _b_dist.Value = Reader.CommaToDot(fea6DAngle.Y.ToString());
                                    if ((selctedfea.GeometryType == InputDataFeature.EGeometryTypes.RechTangleWithRounder))
                                    {
                                        udist.Value = Reader.CommaToDot(rounderRadius.ToString());
                                    }
                                    gcodeValue = myG.Pocket_Square.NewName;
                                    if (IsStepMode()) { gcodeValue = myG.Step_Square.NewName; }
                                    else if (IsFaceMode())
                                    {
                                        gcodeValue = myG.Face_Square.NewName;
                                        double ox = Reader.ToDoubleFromString(OrigoPoint[0].Value);
                                        double oy = Reader.ToDoubleFromString(OrigoPoint[1].Value);
                                        // Computes origin minus the rectangle's centre and then
                                        // negates it, so X and Y are the centre relative to the
                                        // origin. For origin (10, 0) with min (0, 0) and max (40,
                                        // 20), the centre is (20, 10), xv is -10 and yv is -10,
                                        // which gives X10 Y10.
                                        double xv = Reader.Rounder(ox - (maxpoint.X + minpoint.X) / 2);
                                        double yv = Reader.Rounder(oy - (maxpoint.Y + minpoint.Y) / 2);

                                        double margin = xv * (-1);
                                        margin = Reader.Rounder(margin);
                                        double margin2 = yv * (-1);
                                        margin2 = Reader.Rounder(margin2);

                                        CNCWord cW1 = new CNCWord() { Address = "X", Value = Reader.CommaToDot(margin.ToString()) };
                                        CNCWord cW2 = new CNCWord() { Address = "Y", Value = Reader.CommaToDot(margin2.ToString()) };
                                        iWordList.Add(cW1);
                                        iWordList.Add(cW2);
                                    }
                                    // Word order for rectangles is X, Y (Face only), then U, V and
                                    // R, where R is the corner radius for the rounded type and 0
                                    // otherwise.
                                    ncWordList[0].Address = gcodeValue;
                                    ncWordList[0].Value = "";
                                    iWordList.Add(_a_dist);
                                    iWordList.Add(_b_dist);
                                    iWordList.Add(udist);
                                }
                                else if (selctedfea.GeometryType == InputDataFeature.EGeometryTypes.Track)
                                {
                                    CNCWord _a_dist = new CNCWord() { Address = "U", Value = "0" };
                                    CNCWord _b_dist = new CNCWord() { Address = "A", Value = "0" };
                                    double dist = 0;
                                    double angle = 0;

                                    FeatureGeometries featureGeoms = new FeatureGeometries(OrigoPoint);

                                    // Only the elements of this track, in GeometryList order.
                                    List<DXFGraphObjData> trackGeometry = selctedfea.GeometryList.FindAll(g => selctedfea.SeparatedGeometries[i].Exists(c => c.Id == g.GraObjId));
                                    List<double> radiuses = calcGrapObj.GetThisGraphObjListRadius(trackGeometry, FullDXFGraphObjList);
                                    List<DoublePoint> circlecenters = calcGrapObj.GetThisCircleGraphObjListCenters(trackGeometry, FullDXFGraphObjList);
                                    // Removes zero-radius elements from both lists at the same
                                    // index. Walking backwards keeps the remaining indices valid,
                                    // so each radius still lines up with its centre.
                                    for (int radl = radiuses.Count - 1; radl >= 0; radl--)
                                    {
                                        if (radiuses[radl] == 0)
                                        {
                                            radiuses.RemoveAt(radl);
                                            circlecenters.RemoveAt(radl);
                                        }
                                    }
                                    // R gets the common radius only when every remaining radius is
                                    // equal, and 0 otherwise. This step and the two below need at
                                    // least two elements with a nonzero radius, or the indexing
                                    // throws.
                                    double rounder = radiuses.Any(o => o != radiuses[0]) ? 0 : radiuses[0];
                                    IntersectionsDecoder intrsec = new IntersectionsDecoder();
                                    angle = intrsec.CalcAngleWithAxisValues(circlecenters[0].X, circlecenters[0].Y, circlecenters[1].X, circlecenters[1].Y);
                                    // U is the distance between the first two centres, rounded to
                                    // 4 decimals. Centres (0, 0) and (30, 40) give U50. A is the
                                    // angle of that line.
                                    dist = Math.Round(Math.Sqrt((Math.Pow(circlecenters[1].X - circlecenters[0].X, 2) + Math.Pow(circlecenters[1].Y - circlecenters[0].Y, 2))), 4);
                                    udist.Value = Reader.CommaToDot(rounder.ToString());
                                    _a_dist.Value = Reader.CommaToDot(dist.ToString());
                                    _b_dist.Value = Reader.CommaToDot(angle.ToString());

                                    string gcodeValue = myG.Pocket_Track.NewName;
                                    if (IsStepMode()) { gcodeValue = myG.Step_Track.NewName; }
                                    ncWordList[0].Address = gcodeValue;
                                    ncWordList[0].Value = "";
                                    iWordList.Add(_a_dist);
                                    iWordList.Add(udist);
                                    iWordList.Add(_b_dist);

                                }
                                else
                                {
                                    // Any other geometry type is reported as an error and clears
                                    // the success flag. Engrave mode instead skips the geometry
                                    // without adding words.
                                    if (!IsEngraveMode())
                                    {
                                        string message = lorleToLang.Message_GenerateOpError + "\r\n" + lorleToLang.Error_DXFOnlyRectangleCircleGeometry + " " + selctedfea.FeatureName;
                                        myMessage.SetMessage(PanelName, message, 600);
                                        ShowMessageBoxEventFire(this, new System.EventArgs(), PanelName, message);
                                        geometryTypeSuccesfullySelected = false;
                                    }
                                }
                                // Geometries that produced no words add no list, so the result can
                                // hold fewer lists than there are separated geometries.
                                if (iWordList.Count > 0)
                                {
                                    iFullNCWordList.Add(iWordList);
                                }
                            }
                        }
                    }
                }
            }
            DecodeFeatureNameCode(ref ncWordList, selctedfea);
        }

        /// <summary>
        /// Both Step and HelicalStep count as step mode for choosing the G-code names.
        /// </summary>
        private bool IsStepMode()
        {
            if ((OperationType == GeometryPanelInput.eOperationType.Step) || (OperationType == GeometryPanelInput.eOperationType.HelicalStep)) { return true; }
            return false;
        }

        private bool IsFaceMode()
        {
            if ((OperationType == GeometryPanelInput.eOperationType.Face)) { return true; }
            return false;
        }

        private bool IsEngraveMode()
        {
            if ((OperationType == GeometryPanelInput.eOperationType.Engrave)) { return true; }
            return false;
        }

        /// <summary>
        /// Delegates the centre-point calculation to CalcGrapObj using the panel's axes and origin,
        /// and forwards any error text it reports.
        /// </summary>
        public List<PatternPositions> GetSelectedFeatureCenterPoints()
        {
            InputDataFeature selctedfea = GetSelectedFeature();
            CalcGrapObj calcGrapObj = new CalcGrapObj(FirstAxis, SecondAxis, OrigoPoint);
            string errormsg = "";
            List<PatternPositions> centerPoints = calcGrapObj.GetFeatureCenterPoints(selctedfea, FullDXFGraphObjList, ref errormsg);
            SendErrMsg(errormsg);
            return centerPoints;
        }

        /// <summary>
        /// Reads the words between the lines tagged with the geometry ID, with its brackets
        /// removed. If none are found it falls back to the operation ID. The plane words are then
        /// converted back into workPlane and bottomPoint values before the inputs are filled.
        /// </summary>
        public override void FillGeometryInputs(List<string> geometryData, int startLineId, int endlineId)
        {
            List<CNCWord> ncWordList = new List<CNCWord>();
            string errormsg = "";
            ncWordList.AddRange(Reader.BuildNCWordList(geometryData, startLineId + 0, endlineId, Reader.RemoveBrackets(OperationBase.GeometryID), ref errormsg));
            SendErrMsg(errormsg);
            if (ncWordList.Count == 0)
            {
                errormsg = "";
                ncWordList.AddRange(Reader.BuildNCWordList(geometryData, startLineId + 0, endlineId, Reader.RemoveBrackets(OperationBase.OperationID), ref errormsg));
                SendErrMsg(errormsg);
            }
            DecodePlaneGeometryCode(ref ncWordList);
            ContainsStock(ref ncWordList);
            FillWindowInputFromNCWords(ncWordList, InputDataBase.eTagType.Geometry);
        }

        /// <summary>
        /// When any word has "STOCK" as its address or NCWord, every word with address "G" is
        /// removed. The backwards loop keeps the indices valid while words are removed.
        /// </summary>
        private void ContainsStock(ref List<CNCWord> ncWordList)
        {
            bool containsStock = false;
            for (int i = ncWordList.Count - 1; i >= 0; i--)
            {
                if (ncWordList[i].Address == "STOCK" || ncWordList[i].NCWord == "STOCK")
                {
                    containsStock = true;
                    break;
                }
            }

            if (containsStock)
            {
                for (int i = ncWordList.Count - 1; i >= 0; i--)
                {
                    if (ncWordList[i].Address == "G")
                    {
                        ncWordList.RemoveAt(i);
                    }
                }
            }

        }

        /// <summary>
        /// Hides every input except the type combo, then shows only the inputs of the selected
        /// group. The type combo has to stay visible so the user can change the type again.
        /// </summary>
        private void SetSelectedGeometryVisible(string selectedAddress)
        {
            // Turn everything to invisible
            foreach (InputDataBase idb in WindowInput.Values)
            {
                if (idb != WindowInput[ComboName])
                {
                    idb.Visible = false;
                }
            }
            List<InputValues> iValueList = this.GetSelectedGeometryList(selectedAddress);
            // In step mode with the DXF type selected, the S, strategy and start-point inputs are
            // added if their controls exist. Because iValueList is the group list held in
            // VisibleRuleList, these additions persist, and SelectedContains stops them from being
            // added twice.
            if ((IsFeatureCtrlAdded()) && (selectedAddress == DXFPanelInput.dxfHelpIMG) && IsStepMode())
            {
                if (WindowInput.ContainsKey("S"))
                {
                    if (!SelectedContains("S", iValueList))
                    {
                        iValueList.Add(new InputValues("S", WindowInput["S"].LabelText, "G420_S", WindowInput["S"].HelpTxt, InputDataTextBox.eValueType.DoubleGT0));
                    }
                }
                // This lookup uses StepOperation.eAddresses names, while GetFeatureInputList uses
                // this class's eAddresses. Both must produce the same strings for the step extras
                // to be found.
                string addr = StepOperation.eAddresses.Strategy.ToString();
                if (WindowInput.ContainsKey(addr))
                {
                    if (!SelectedContains(addr, iValueList))
                    {
                        iValueList.Add(new InputValues(addr, WindowInput[addr].LabelText, WindowInput[addr].HelpTxt, false));
                    }
                }
                addr = StepOperation.eAddresses.StartPoint.ToString();
                if (WindowInput.ContainsKey(addr))
                {
                    if (!SelectedContains(addr, iValueList))
                    {
                        iValueList.Add(new InputValues(addr, WindowInput[addr].LabelText, WindowInput[addr].HelpTxt, false));
                    }
                }

            }
            if (iValueList.Count > 0 && iValueList != null) { SetWindowInputVisible(iValueList); }
        }

        /// <summary>
        /// Linear scan by address that stops at the first match.
        /// </summary>
        private bool SelectedContains(string address, List<InputValues> selectedList)
        {
            bool contains = false;
            for (int j = 0; j < selectedList.Count; j++)
            {
                if (selectedList[j].Address == address)
                {
                    contains = true;
                    break;
                }
            }
            return contains;
        }

        /// <summary>
        /// Returns the group list itself rather than a copy, and null when no group's entry 0
        /// matches.
        /// </summary>
        private List<InputValues> GetSelectedGeometryList(string selectedAddress)
        {
            for (int j = 0; j < VisibleRuleList.Count; j++)
            {
                if (VisibleRuleList[j][0].Address == selectedAddress)
                {
                    return VisibleRuleList[j];
                }
            }
            return null;
        }

        /// <summary>
        /// For each entry, finds the first control with the same address, copies the entry's label,
        /// required flag, picture and help onto it, and shows it. The feature combo is left hidden
        /// except in Face mode. The drawing is refreshed once after all entries are processed.
        /// </summary>
        protected virtual void SetWindowInputVisible(List<InputValues> addressList)
        {
            List<string> addedInputList = new List<string>();
            addedInputList.Add(ComboName);
            for (int i = 0; i < addressList.Count; i++)
            {
                foreach (var item in WindowInput.Values)
                {
                    if (addressList[i].Address == item.Address)
                    {
                        if (item.Address != FeatureInputCtrl(false).Address || ((IsFaceMode()) && (item.Address == FeatureInputCtrl(false).Address)))
                        {
                            addedInputList.Add(item.Address);
                            item.LabelText = addressList[i].LabelText;
                            item.Required = addressList[i].IsRequired;
                            item.HelpImage = addressList[i].Picture;
                            item.HelpTxt = addressList[i].HelpText;
                            item.Visible = true;
                            break;
                        }
                    }
                }
            }
            RefreshDrawingInput(WindowInput);
        }

        /// <summary>
        /// Adds the two plane text boxes with the NCNOTDirectAddress link, unlike the
        /// NCDirectAddress used for the rule-list inputs. An address already present is left as it
        /// is.
        /// </summary>
        protected void AddPlaneGeometryInputControls(InputDataBase.eTagType tagType)
        {
            if (!WindowInput.ContainsKey(EWorkingPlaneAddress.workPlane.ToString()))
            {
                this.AddInputControl(new InputDataTextBox(EWorkingPlaneAddress.workPlane.ToString(), lorleToLang.WorkingPlane, InputDataBase.eLinkType.NCNOTDirectAddress, tagType, false, true, true, false, false, "", lorleToLang.WorkingPlaneHelpText, InputDataTextBox.eValueType.DoubleAny));
            }

            if (!WindowInput.ContainsKey(EWorkingPlaneAddress.bottomPoint.ToString()))
            {
                this.AddInputControl(new InputDataTextBox(EWorkingPlaneAddress.bottomPoint.ToString(), lorleToLang.BottomPoint, InputDataBase.eLinkType.NCNOTDirectAddress, tagType, false, true, true, false, false, "", lorleToLang.BottomPointHelpText, InputDataTextBox.eValueType.DoubleAny));
            }
        }

        /// <summary>
        /// Empty inputs count as 0. For example, with WorkingAxis Z, rapid 10, work 2 and bottom
        /// -5, the result is "Z-5 B7 K8 ", where K works out to rapid minus work.
        /// </summary>
        protected string GetPlaneCodes()
        {
            string ret = "";
            double rapid;
            rapid = 0;
            if (GetNCValue(EWorkingPlaneAddress.rapidPlane.ToString()) != "")
            {
                rapid = Convert.ToDouble(WindowInput[EWorkingPlaneAddress.rapidPlane.ToString()].NCValue, nfi);
            }
            double work;
            work = 0;
            if (GetNCValue(EWorkingPlaneAddress.workPlane.ToString()) != "")
            {
                work = Convert.ToDouble(WindowInput[EWorkingPlaneAddress.workPlane.ToString()].NCValue, nfi);
            }
            double bottom;
            bottom = 0;
            if (GetNCValue(EWorkingPlaneAddress.bottomPoint.ToString()) != "")
            {
                bottom = Convert.ToDouble(WindowInput[EWorkingPlaneAddress.bottomPoint.ToString()].NCValue, nfi);
            }
            ret += WorkingAxis + Reader.CommaToDot(bottom) + " ";
            ret += workingPlaneAddress + Reader.CommaToDot(work - bottom) + " ";
            ret += "K" + Reader.CommaToDot(rapid - bottom - (work - bottom)) + " ";
            return ret;
        }

        /// <summary>
        /// Same as GetPlaneCodes without the K word. Work 2 and bottom -5 give "Z-5 B7 ".
        /// </summary>
        protected string GetPlaneGeometryCodes()
        {
            string ret = "";
            double work;
            work = 0;
            if (GetNCValue(EWorkingPlaneAddress.workPlane.ToString()) != "")
            {
                work = Convert.ToDouble(WindowInput[EWorkingPlaneAddress.workPlane.ToString()].NCValue, nfi);
            }
            double bottom;
            bottom = 0;
            if (GetNCValue(EWorkingPlaneAddress.bottomPoint.ToString()) != "")
            {
                bottom = Convert.ToDouble(WindowInput[EWorkingPlaneAddress.bottomPoint.ToString()].NCValue, nfi);
            }
            ret += WorkingAxis + Reader.CommaToDot(bottom) + " ";
            double dAngdist = work - bottom;
            ret += workingPlaneAddress + Reader.CommaToDot(dAngdist) + " ";
            return ret;
        }

        /// <summary>
        /// Appends Z with the bottom value and B with work minus bottom, then removes any raw
        /// workPlane and bottomPoint words. This means the output carries only the derived words.
        /// It does nothing unless both plane controls exist.
        /// </summary>
        protected void GetPlaneGeometryCodes(ref List<CNCWord> ncWordList)
        {
            if (WindowInput.ContainsKey(EWorkingPlaneAddress.workPlane.ToString()))
            {
                if (WindowInput.ContainsKey(EWorkingPlaneAddress.bottomPoint.ToString()))
                {
                    double work;
                    work = 0;
                    if (GetNCValue(EWorkingPlaneAddress.workPlane.ToString()) != "")
                    {
                        work = Convert.ToDouble(WindowInput[EWorkingPlaneAddress.workPlane.ToString()].NCValue, nfi);
                    }
                    double bottom;
                    bottom = 0;
                    if (GetNCValue(EWorkingPlaneAddress.bottomPoint.ToString()) != "")
                    {
                        bottom = Convert.ToDouble(WindowInput[EWorkingPlaneAddress.bottomPoint.ToString()].NCValue, nfi);
                    }

                    CNCWord _bottom = new CNCWord() { Address = bottomPlaneAddress, Value = Reader.CommaToDot(bottom) };
                    ncWordList.Add(_bottom);
                    double dAngdist = work - bottom;
                    CNCWord _angdist = new CNCWord() { Address = workingPlaneAddress, Value = Reader.CommaToDot(dAngdist) };
                    ncWordList.Add(_angdist);
                    for (int i = ncWordList.Count - 1; i >= 0; i--)
                    {
                        if (ncWordList[i].Address == EWorkingPlaneAddress.workPlane.ToString() ||
                            ncWordList[i].Address == EWorkingPlaneAddress.bottomPoint.ToString())
                        {
                            ncWordList.Remove(ncWordList[i]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reverses GetPlaneCodes. From "Z-5 B7 K8" the bottom becomes -5, the work plane 2 and the
        /// rapid plane 10. Bottom is written as soon as its word is seen. The work and rapid planes
        /// are written only when B is above 0, so a B of 0 or less leaves them unchanged.
        /// </summary>
        public void DecodePlaneCode(ref List<CNCWord> nCCode)
        {
            CNCWord _rap;
            _rap = new CNCWord();
            _rap.Address = EWorkingPlaneAddress.rapidPlane.ToString();
            _rap.Value = "";

            CNCWord _work;
            _work = new CNCWord();
            _work.Address = EWorkingPlaneAddress.workPlane.ToString();
            _work.Value = "";

            double work;
            work = 0;
            double rap;
            rap = 0;
            double bot;
            bot = 0;

            for (int i = 0; i < nCCode.Count; i++)
            {
                if (nCCode[i].Address == workingPlaneAddress)
                {
                    work = Convert.ToDouble(nCCode[i].Value, nfi);
                }
                else if (nCCode[i].Address == "K")
                {
                    rap = Convert.ToDouble(nCCode[i].Value, nfi);
                }
                if (nCCode[i].Address == WorkingAxis)
                {
                    bot = Convert.ToDouble(nCCode[i].Value, nfi);
                    WindowInput[EWorkingPlaneAddress.bottomPoint.ToString()].NCValue = Reader.CommaToDot(bot);
                }
            }
            if (work > 0)
            {
                WindowInput[EWorkingPlaneAddress.rapidPlane.ToString()].NCValue = Reader.CommaToDot(bot + work + rap);
                WindowInput[EWorkingPlaneAddress.workPlane.ToString()].NCValue = Reader.CommaToDot(bot + work);
            }
        }

        /// <summary>
        /// Reverses GetPlaneGeometryCodes. The value -1000000 marks B as absent, so any B that is
        /// present is applied, including 0 or negative values. For "Z-5 B7" the bottom becomes -5
        /// and the work plane 2. Without a Z word, bot stays 0 and the work plane equals B.
        /// </summary>
        public void DecodePlaneGeometryCode(ref List<CNCWord> nCCode)
        {
            if (WindowInput.ContainsKey(EWorkingPlaneAddress.workPlane.ToString()))
            {
                if (WindowInput.ContainsKey(EWorkingPlaneAddress.bottomPoint.ToString()))
                {
                    CNCWord _work;
                    _work = new CNCWord();
                    _work.Address = EWorkingPlaneAddress.workPlane.ToString();
                    _work.Value = "";

                    double def_v, work;
                    def_v = -1000000;
                    work = def_v;
                    double bot;
                    bot = 0;

                    for (int i = 0; i < nCCode.Count; i++)
                    {
                        if (nCCode[i].Address == workingPlaneAddress)
                        {
                            work = Convert.ToDouble(nCCode[i].Value, nfi);
                        }
                        else if (nCCode[i].Address == WorkingAxis)
                        {
                            bot = Convert.ToDouble(nCCode[i].Value, nfi);
                            WindowInput[EWorkingPlaneAddress.bottomPoint.ToString()].NCValue = Reader.CommaToDot(bot);
                        }
                    }
                    if (work != def_v)
                    {
                        WindowInput[EWorkingPlaneAddress.workPlane.ToString()].NCValue = Reader.CommaToDot(bot + work);
                    }
                }
            }
        }

        /// <summary>
        /// Tests only whether the DXF type is selected in the type combo, not whether a feature
        /// index is chosen.
        /// </summary>
        public override bool IsFeatureSelected()
        {
            if (WindowInput[ComboName].NCWord == DXFPanelInput.dxfHelpIMG)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Expects the type combo to have a selected item, because its Val is read without a null
        /// check. It re-sends the pattern flag and then shows the selected feature when the DXF
        /// type is active.
        /// </summary>
        public void RefreshTypeSelectedItem()
        {
            if (WindowInput != null)
            {
                if (WindowInput.ContainsKey(ComboName))
                {
                    ComboListItemBase t_cbb = ((InputDataComboBox)WindowInput[ComboName]).SelectedItem;
                    bool show = ShowPattern(t_cbb.Val.ToString());
                    GeometryTypeChangedEventFire(WindowInput[ComboName], new EventArgs(), show);
                    ShowSelectedFeatureGeometry();
                }
            }
        }

        /// <summary>
        /// Shows the feature only when the feature control exists and the DXF type is selected.
        /// </summary>
        private void ShowSelectedFeatureGeometry()
        {
            if (WindowInput != null)
            {
                if (WindowInput.ContainsKey(ComboName))
                {
                    if (IsFeatureCtrlAdded())
                    {
                        if (WindowInput[ComboName].NCWord == DXFPanelInput.dxfHelpIMG)
                        {
                            ShowSelectedFeature();
                        }
                    }
                }
            }
        }

        public enum eOperationType
        {
            Face,
            Pocket,
            Step,
            Engrave,
            HelicalStep,
            ArcGroove,
            TurnGroove,
            SimpleGeomMilling
        }

        public enum eAddresses
        {
            Strategy,
            StartPoint
        }

        /// <summary>
        /// Detaches the feature selection handler from the feature control before the base class
        /// disposes, so a disposed panel no longer receives feature changes.
        /// </summary>
        public override void myDispose()
        {
            FeatureInputCtrl(false).InputChangeValue -= FeaInput_SelectedItemChanged;
            base.myDispose();
        }
    }
}
