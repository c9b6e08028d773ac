/*
 * Turns each input-data model into the matching input control and links the two with events in
 * both directions: user actions on the control call handlers on the data object, and changes made
 * on the data side call handlers on the control. GetInputCtrlList picks a private builder by the
 * data's runtime type. Each builder constructs the control from the data's properties and wires
 * the links specific to that type, and GetInputCtrlList then adds the links shared by all
 * controls. DisposeInputCtrlEvents removes those links for the same data/control pair. Until it
 * runs, each event keeps its subscriber reachable from the object that raises it.
 */
using System;
using System.Linq;
using SELRADOR.InputData;
using System.Windows.Forms;
using SELRADOR.MachinePostProc;

namespace SELRADOR.InputCtrl
{
    /// <summary>
    /// Holds no fields, so every method works only on its arguments and one instance can serve any
    /// number of data/control pairs.
    /// </summary>
    class ConvertInputDataToCtrl
    {
        /// <summary>
        /// Returns null when inputData is null, since an is test on null is false, and also when
        /// inputData matches none of the six tested types; in both cases nothing is subscribed.
        /// </summary>
        public InputCtrlBase GetInputCtrlList(InputDataBase inputData)
        {
            InputCtrlBase inputCtrl = null;
            //riconosce il tipo di dato e richiama la funzione relativa
            if (inputData is InputDataTextBox)
            {
                InputDataTextBox dataTextBox = inputData as InputDataTextBox;
                inputCtrl = GetInputCtrlTextBox(dataTextBox);
            }
            else if (inputData is InputDataComboBox)
            {
                InputDataComboBox dataCombo = inputData as InputDataComboBox;
                inputCtrl = GetInputCtrlCombo(dataCombo);
            }
            else if (inputData is InputDataSwitch)
            {
                InputDataSwitch inputSwitch = inputData as InputDataSwitch;
                inputCtrl = GetInputCtrlSwitch(inputSwitch);
            }
            else if (inputData is InputDataDoubleTextBox)
            {
                InputDataDoubleTextBox dataDouble = inputData as InputDataDoubleTextBox;
                inputCtrl = GetInputCtrlDoubleTb(dataDouble);
            }
            else if (inputData is InputDataFeature)
            {
                InputDataFeature dataFea = inputData as InputDataFeature;
                inputCtrl = GetInputCtrlFeature(dataFea);
            }
            else if (inputData is InputDataButton)
            {
                InputDataButton dataBtn = inputData as InputDataButton;
                inputCtrl = GetInputCtrlButton(dataBtn);
            }
            //assegno l'enabled
            if (inputCtrl != null)
            {
                // Enabled is copied once here; later changes reach the control only through
                // EnabledChangedValue, which is subscribed just below for some inputs only.
                inputCtrl.Enabled = inputData.Enabled;
                // Switch inputs and inputs with an empty Address get no enabled or label change
                // links, so for them Enabled and the label keep their creation values. A null
                // Address passes this test, because only the empty string is excluded.
                if (!(inputData is InputDataSwitch) && inputData.Address != "")
                {
                    inputData.EnabledChangedValue += new InputData.InputDataBase.EnabledChanged(inputCtrl.EnabledChangedFromData);
                    inputData.InputLabelChangedValue += new InputData.InputDataBase.InputLabelChangedEvent(inputCtrl.DataLabelChangedValue);
                }                 
                // These three links are added for every built control regardless of type or
                // Address. Required and message-box requests flow from data to control, and focus
                // flows from control to data.
                inputData.RequiredChangedValue += new InputData.InputDataBase.RequiredChanged(inputCtrl.RequiredChangedFromData);
                inputCtrl.InputFocusValue += new InputCtrlBase.FocusEvent(inputData.CtrlFocusEvent);
                inputData.ShowMessageBoxEventValue += new MainCtrls.lorleToMainData.ShowMessageBoxEvent(inputCtrl.InputData_ShowMessageBoxEventValue);
                //setto il visible del label
                inputCtrl.LabelTextVisible = inputData.LabelTextVisible;
                //setto se il controllo sarà visibile o meno
                inputCtrl.Visible = inputData.Visible;                
                //setto la grandezza minimal
                inputCtrl.MinimalSize = inputData.MinimalSize;
            }
            return inputCtrl;
        }
        /// <summary>
        /// prendo un inputData di tipo textbox e me lo converto in un inputcontrol testbox
        /// </summary>
        /// <param name="dataTextbox">inputData di tipo text</param>
        /// <returns></returns>
        private InputCtrlBase GetInputCtrlTextBox(InputDataTextBox dataTextbox)
        {
            // The two value-type arguments are fixed to All rather than taken from dataTextbox;
            // every other argument is read straight from the data object.
            InputCtrlTextBox ctrlTextbox = new InputCtrlTextBox(
                    dataTextbox.Address
                ,   dataTextbox.LabelText
                ,   dataTextbox.ShowNCAddrBeforeText
                ,   dataTextbox.ShowNCAddrAfterText
                ,   dataTextbox.Required
                ,   dataTextbox.LinkType
                ,   dataTextbox.TagType
                 ,   dataTextbox.AllEnabled
                 ,   dataTextbox.Fullscreen
                 , InputData.InputDataTextBox.eValueType.All,    //specifico che posso mettere un numero negativo e/o un numero con decimali
                     InputData.InputDataTextBox.eMaxValueType.All    //specifico che posso passare il massimo per double e int
         
                 ,   dataTextbox.UpperCase
                 ,   dataTextbox.ToleranceInput
                 ,   dataTextbox.Multiline
                 ,   dataTextbox.Validation
                 ,   dataTextbox.VisibleDecimal
                 ,   dataTextbox.VisibleNegative
                 ,   dataTextbox.VisibleIncrement);

            // Control to data: typed text, key-up and leaving the field are forwarded to the data
            // object's handlers.
            ctrlTextbox.InputTextChangedValue += new InputCtrlTextBox.InputTextChangedEvent(dataTextbox.CtrlTextChanged);
            ctrlTextbox.InputKeyUpValue += new InputCtrlTextBox.InputKeyUpEvent(dataTextbox.Ctrl_KeyUp);
            ctrlTextbox.InputLeaveValue += new InputCtrlBase.LeaveEvent(dataTextbox.CtrlLeave);
            // Data to control: validation state and text set on the data side are pushed back into
            // the control. Both directions are needed for the two to stay in step, and
            // DisposeInputCtrlTextboxEvents removes all five of these links.
            dataTextbox.InputValidateChangedValue += new InputData.InputDataBase.InputValidateChanged(ctrlTextbox.DataValidateChanged);
            dataTextbox.InputTextChangedValue += new InputData.InputDataTextBox.InputTextChangedEvent(ctrlTextbox.DataTextChanged);
            return ctrlTextbox;
        }
        /// <summary>
        /// prendo un inputData di tipo combobox e me lo converto in un inputcontrol combobox
        /// </summary>
        /// <param name="dataCombo">inputData di tipo combobox</param>
        /// <returns></returns>
        private InputCtrlBase GetInputCtrlCombo(InputDataComboBox dataCombo)
        {
            //estraggo un combo di supporto solamente per capire quale valore memorizza
            object dataSupport;
            // DataValue is passed to the control constructor as its starting value, and later
            // value changes reach the control through DataValueChangedValue.
            dataSupport = dataCombo.DataValue;
            InputCtrlComboBox ctrlCombo = new InputCtrlComboBox(
                  dataCombo.Address
                , dataCombo.LabelText
                , dataCombo.LinkType
                , dataCombo.TagType
                , dataSupport
                , dataCombo.NcWordFull);

            // Two control-to-data links (selection change and committed selection) and three
            // data-to-control links (value change, input change and committed change) are wired
            // here; DisposeInputCtrlComboEvents removes all five.
            ctrlCombo.InputChangeValue += new InputCtrlComboBox.InputChangeEvent(dataCombo.CtrlSelectedItemChanged);            
            dataCombo.DataValueChangedValue += new InputData.InputDataComboBox.DataValueChangedEvent(ctrlCombo.DataCombo_DataValueChanged);
            dataCombo.InputChangeValue += new InputData.InputDataComboBox.InputChangeEvent(ctrlCombo.DataCombo_InputChangeValue);
            dataCombo.InputChangeCommittedValue += new InputData.InputDataComboBox.InputChangeEvent(ctrlCombo.DataCombo_InputChangeCommittedValue);
            ctrlCombo.InputChangeCommittedValue += new InputCtrlComboBox.InputChangeEvent(dataCombo.Ctrl_comboBox1_SelectionChangeCommitted);
            return ctrlCombo;
        }
        /// <summary>
        /// prendo un inputData di tipo switch e me lo converto in un inputcontrol switch
        /// </summary>
        /// <param name="inputSwitch">inputData di tipo switch</param>
        /// <returns></returns>
        private InputCtrlBase GetInputCtrlSwitch(InputDataSwitch inputSwitch)
        {
            // The switch receives its initial Checked state and both help images at construction.
            SwitchCtrl switchCtrl = new SwitchCtrl(
                  inputSwitch.Address
                , inputSwitch.LabelText
                , inputSwitch.LinkType
                , inputSwitch.TagType
                , inputSwitch.OnHelpImg
                , inputSwitch.OFFHelpImg
                , inputSwitch.Checked);
            // Only one control-to-data link is wired here: each toggle is reported to the data
            // object. No switch-specific data-to-control event is added, and GetInputCtrlList
            // skips the enabled and label links for switches.
            switchCtrl.SwitchCtrlValue += new SwitchCtrl.SwitchCtrlEvent(inputSwitch.CtrlSwitchValueChanged);
            
            return switchCtrl;
        }
        /// <summary>
        /// prendo un inputData di tipo doubleBox e me lo converto in un inputcontrol doubleTextbox
        /// </summary>
        /// <param name="dataDouble">inputdata di tipo doubleBox</param>
        /// <returns></returns>
        private InputCtrlBase GetInputCtrlDoubleTb(InputDataDoubleTextBox dataDouble)
        {
            // The control receives three addresses, Address plus Address1 and Address2, and the
            // validated state of each of its two text boxes at creation.
            InputCtrlDoubleTextBox ctrlDoubleTb = new InputCtrlDoubleTextBox(
                 dataDouble.Address
                , dataDouble.Address1
                , dataDouble.Address2
                , dataDouble.LinkType
                , dataDouble.TagType
                , dataDouble.Required
                   , dataDouble.AllEnabled
                , dataDouble.ToleranceInput
                , dataDouble.TextBox1Validated
                , dataDouble.TextBox2Validated);

            // Text changes go to the data through one handler, while validation and text changes
            // from the data come back to the control.
            ctrlDoubleTb.InputTextChangedValue += new InputCtrlDoubleTextBox.InputTextChangedDelegate(dataDouble.CtrlInputTextChanged);
            dataDouble.InputValidateChangedValue += new InputData.InputDataBase.InputValidateChanged(ctrlDoubleTb.DataValidateChanged);
            dataDouble.InputTextChangedValue += new InputData.InputDataDoubleTextBox.InputTextChangedEvent(ctrlDoubleTb.DataTextChanged);
            return ctrlDoubleTb;
        }

        /// <summary>
        /// prendo un inputdata di tipo button e me lo converto in un inputcontrol button
        /// </summary>
        /// <param name="dataBtn">inputdata di tipo button</param>
        /// <returns>InputCtrlBase</returns>
        private InputCtrlBase GetInputCtrlButton(InputDataButton dataBtn)
        {
            // MinimalSize and LabelTextVisible are passed to the constructor here and are set
            // again by GetInputCtrlList after this method returns, with the same values from the
            // same data object.
            InputCtrlButton ctrlBtn = new InputCtrlButton(
                 dataBtn.Address
                , dataBtn.LabelText
                , dataBtn.BtnText
                , dataBtn.BtnWidth
                , dataBtn.BtnBackImage
                , dataBtn.MinimalSize
                , dataBtn.LabelTextVisible
                );
            // Clicks go to the data, and background image and colour changes come back from the
            // data to the control.
            ctrlBtn.InputBtnClickValue += new InputCtrlBase.BtnClickEvent(dataBtn.CtrlInputBtnClick);
            dataBtn.BtnBackImgChangeValue += new InputData.InputDataButton.BtnBackImgChangedEvent(ctrlBtn.DataBtnBackImgChanged);
            dataBtn.BtnBackColorChangeValue += new InputData.InputDataButton.BtnBackColorChangedEvent(ctrlBtn.DataBtnBackColorChanged);
            return ctrlBtn;
        }

        /// <summary>
        /// prendo un inputdata di tipo feature e me lo converto in un inputcontrol feature
        /// </summary>
        /// <param name="dataFea">inputdata di tipo feature</param>
        /// <returns>InputCtrlBase</returns>
        private InputCtrlBase GetInputCtrlFeature(InputDataFeature dataFea)
        {
            // FeatureMarker is read from myParams rather than from dataFea. The three button
            // addresses come from methods on dataFea, so they are computed when the control is
            // built.
            InputCTRLFeature ctrlFea = new InputCTRLFeature(
                 dataFea.Address
                , dataFea.LabelText
                , myParams.FeatureMarker
                , dataFea.GetGeometryBtnAddress()
                , dataFea.GetMarker1BtnAddress()
                , dataFea.GetMarker2BtnAddress()
                , dataFea.SingleMarkerMode
                , dataFea.ZmeasMode
               );

            // Six control-to-data links: button click, name change, the two mode switches, and the
            // delete and show-list clicks. The delete and show events use delegate types declared
            // on InputDataFeature even though the control raises them.
            ctrlFea.InputBtnClickValue += new InputCtrlBase.BtnClickEvent(dataFea.CtrlInputBtnClick);
            ctrlFea.FeatureNameChangedValue += new InputCTRLFeature.FeatureNameChangedEvent(dataFea.CtrlFeatureNameChanged);
            ctrlFea.SingleMarkerChangedValue += new SwitchCtrl.SwitchCtrlEvent(dataFea.CtrlSingleMarkerChanged);
            ctrlFea.ZMeasChangedValue += new SwitchCtrl.SwitchCtrlEvent(dataFea.CtrlZmeasurementChanged);
            ctrlFea.InputDelBtnClickValue += new InputData.InputDataFeature.DelBtnClickEvent(dataFea.CtrlDeleleBtnClick);
            ctrlFea.InputShowClickValue += new InputData.InputDataFeature.ShowClickEvent(dataFea.CtrlShowDxfListClick);
            // Two data-to-control links: graph-list changes and the want-to-save call.
            dataFea.GraphListChangedValue += new InputData.InputDataFeature.GraphListChangedEvent(ctrlFea.DataGraphListChanged);
            dataFea.CallWantToSaveEventValue += new MainCtrls.lorleToMainData.CallWantToSaveEvent(ctrlFea.DataFea_CallWantToSaveEventValue);
            return ctrlFea;

        }
       
        #region disposeInputCtrl

        /// <summary>
        /// Each -= builds a new delegate, and because C# delegate equality compares target and
        /// method, it removes the handler that GetInputCtrlList added with the same target and
        /// method. The shared links are removed first and the type-specific ones after.
        /// </summary>
        public void DisposeInputCtrlEvents(InputDataBase inputData, InputCtrlBase inputCtrl)
        {
            // The enabled and label handlers are removed here for every input, including switches
            // and empty-address inputs that GetInputCtrlList did not subscribe for those two
            // events.
            inputData.ShowMessageBoxEventValue -= new MainCtrls.lorleToMainData.ShowMessageBoxEvent(inputCtrl.InputData_ShowMessageBoxEventValue);
            inputData.RequiredChangedValue -= new InputData.InputDataBase.RequiredChanged(inputCtrl.RequiredChangedFromData);
            inputCtrl.InputFocusValue -= new InputCtrlBase.FocusEvent(inputData.CtrlFocusEvent);
            inputData.InputLabelChangedValue -= new InputData.InputDataBase.InputLabelChangedEvent(inputCtrl.DataLabelChangedValue);
            inputData.EnabledChangedValue -= new InputData.InputDataBase.EnabledChanged(inputCtrl.EnabledChangedFromData);
            // The branch is chosen by the data type and the control is cast with as, so the caller
            // passes the control that was built for this same data object.
            if (inputData is InputDataTextBox)
            {
                InputDataTextBox dataTextbox = inputData as InputDataTextBox;
                InputCtrlTextBox ctrlTextbox = inputCtrl as InputCtrlTextBox;
                DisposeInputCtrlTextboxEvents(dataTextbox, ctrlTextbox);
            }
            else if (inputData is InputDataComboBox && inputCtrl is InputCtrlComboBox)
            {
                // Only this branch also tests the control's type; when the control is not an
                // InputCtrlComboBox, no combo-specific handlers are removed.
                InputDataComboBox dataCombo = inputData as InputDataComboBox;
                InputCtrlComboBox ctrlCombo = inputCtrl as InputCtrlComboBox;
                DisposeInputCtrlComboEvents(dataCombo, ctrlCombo);
            }
            else if (inputData is InputDataSwitch)
            {
                InputDataSwitch inputSwitch = inputData as InputDataSwitch;
                SwitchCtrl inputsWitchCtrl = inputCtrl as SwitchCtrl;
                DisposeInputCtrlSwitchEvents(inputSwitch, inputsWitchCtrl);
            }
            else if (inputData is InputDataDoubleTextBox)
            {
                InputDataDoubleTextBox dataDouble = inputData as InputDataDoubleTextBox;
                InputCtrlDoubleTextBox ctrlDoubleTb = inputCtrl as InputCtrlDoubleTextBox;
                DisposeInputCtrlDoubleTbEvents(dataDouble, ctrlDoubleTb);
            }
            else if (inputData is InputDataFeature)
            {
                InputDataFeature dataFea = inputData as InputDataFeature;
                InputCTRLFeature ctrlFea = inputCtrl as InputCTRLFeature;
                DisposeInputCtrlFeatureEvents(dataFea, ctrlFea);

            }
            else if (inputData is InputDataButton)
            {
                InputDataButton dataBtn = inputData as InputDataButton;
                InputCtrlButton ctrlBtn = inputCtrl as InputCtrlButton;
                DisposeInputCtrlButtonEvents(dataBtn, ctrlBtn);
            }
        }

        /// <summary>
        /// metodo usato con o cose correlate a tipo di input data Feature
        /// </summary>
        /// <param name="dataFea"></param>
        /// <param name="ctrlFea"></param>
        private void DisposeInputCtrlFeatureEvents(InputDataFeature dataFea, InputCTRLFeature ctrlFea)
        {
            // Removes all eight feature links wired in GetInputCtrlFeature, in a different order;
            // the order of removal does not affect the result.
            dataFea.CallWantToSaveEventValue -= new MainCtrls.lorleToMainData.CallWantToSaveEvent(ctrlFea.DataFea_CallWantToSaveEventValue);
            dataFea.GraphListChangedValue -= new InputData.InputDataFeature.GraphListChangedEvent(ctrlFea.DataGraphListChanged);
            ctrlFea.InputShowClickValue -= new InputData.InputDataFeature.ShowClickEvent(dataFea.CtrlShowDxfListClick);
            ctrlFea.InputDelBtnClickValue -= new InputData.InputDataFeature.DelBtnClickEvent(dataFea.CtrlDeleleBtnClick);
            ctrlFea.InputBtnClickValue -= new InputCtrlBase.BtnClickEvent(dataFea.CtrlInputBtnClick);
            ctrlFea.FeatureNameChangedValue -= new InputCTRLFeature.FeatureNameChangedEvent(dataFea.CtrlFeatureNameChanged);
            ctrlFea.SingleMarkerChangedValue -= new SwitchCtrl.SwitchCtrlEvent(dataFea.CtrlSingleMarkerChanged);
            ctrlFea.ZMeasChangedValue -= new SwitchCtrl.SwitchCtrlEvent(dataFea.CtrlZmeasurementChanged);
        }

        
        private void DisposeInputCtrlButtonEvents(InputDataButton dataBtn, InputCtrlButton ctrlBtn)
        {
            // Removes the three button links wired in GetInputCtrlButton.
            dataBtn.BtnBackImgChangeValue -= new InputData.InputDataButton.BtnBackImgChangedEvent(ctrlBtn.DataBtnBackImgChanged);
            ctrlBtn.InputBtnClickValue -= new InputCtrlBase.BtnClickEvent(dataBtn.CtrlInputBtnClick);
            dataBtn.BtnBackColorChangeValue -= new InputData.InputDataButton.BtnBackColorChangedEvent(ctrlBtn.DataBtnBackColorChanged);
        }

        private void DisposeInputCtrlDoubleTbEvents(InputDataDoubleTextBox dataDouble, InputCtrlDoubleTextBox ctrlDoubleTb)
        {
            // Removes the three double-textbox links wired in GetInputCtrlDoubleTb.
            dataDouble.InputTextChangedValue -= new InputData.InputDataDoubleTextBox.InputTextChangedEvent(ctrlDoubleTb.DataTextChanged);
            dataDouble.InputValidateChangedValue -= new InputData.InputDataBase.InputValidateChanged(ctrlDoubleTb.DataValidateChanged);
            ctrlDoubleTb.InputTextChangedValue -= new InputCtrlDoubleTextBox.InputTextChangedDelegate(dataDouble.CtrlInputTextChanged);
        }
        private void DisposeInputCtrlSwitchEvents(InputDataSwitch inputSwitch, SwitchCtrl inputsWitchCtrl)
        {
            // Removes the switch's single control-to-data link.
            inputsWitchCtrl.SwitchCtrlValue -= new SwitchCtrl.SwitchCtrlEvent(inputSwitch.CtrlSwitchValueChanged);
        }

        private void DisposeInputCtrlTextboxEvents(InputDataTextBox dataTextbox, InputCtrlTextBox ctrlTextbox)
        {
            // Removes the five textbox links wired in GetInputCtrlTextBox.
            ctrlTextbox.InputKeyUpValue -= new InputCtrlTextBox.InputKeyUpEvent(dataTextbox.Ctrl_KeyUp);
            dataTextbox.InputValidateChangedValue -= new InputData.InputDataBase.InputValidateChanged(ctrlTextbox.DataValidateChanged);
            dataTextbox.InputTextChangedValue -= new InputData.InputDataTextBox.InputTextChangedEvent(ctrlTextbox.DataTextChanged);
            ctrlTextbox.InputTextChangedValue -= new InputCtrlTextBox.InputTextChangedEvent(dataTextbox.CtrlTextChanged);
            ctrlTextbox.InputLeaveValue -= new InputCtrlBase.LeaveEvent(dataTextbox.CtrlLeave);
        }

        private void DisposeInputCtrlComboEvents(InputDataComboBox dataCombo, InputCtrlComboBox ctrlCombo)
        {
            // Removes the five links set up in GetInputCtrlCombo, in both directions.
            ctrlCombo.InputChangeCommittedValue -= new InputCtrlComboBox.InputChangeEvent(dataCombo.Ctrl_comboBox1_SelectionChangeCommitted);            
            dataCombo.InputChangeCommittedValue -= new InputData.InputDataComboBox.InputChangeEvent(ctrlCombo.DataCombo_InputChangeCommittedValue);
            dataCombo.InputChangeValue -= new InputData.InputDataComboBox.InputChangeEvent(ctrlCombo.DataCombo_InputChangeValue);            
            dataCombo.DataValueChangedValue -= new InputData.InputDataComboBox.DataValueChangedEvent(ctrlCombo.DataCombo_DataValueChanged);
            ctrlCombo.SelectedItemChanged -= new EventHandler(dataCombo.CtrlSelectedItemChanged);        
            ctrlCombo.InputChangeValue -= new InputCtrlComboBox.InputChangeEvent(dataCombo.CtrlSelectedItemChanged);
        }

        #endregion
        
    }

        
}
