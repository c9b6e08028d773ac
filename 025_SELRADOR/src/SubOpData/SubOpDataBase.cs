/*
 * Holds the data behind one sub-operation panel: input controls keyed by NC address in
 * WindowInput, turned into NC program text and read back from saved panel text. Derived panels add
 * controls through AddControls and the Add*InputControls helpers, which all go through
 * AddInputControl so each control's focus and save events are forwarded to the host. Feature and
 * contour methods use the DXF control, feature list and graph-object list handed in through
 * SetDXFctrl, so that call has to come first. Generation starts at GetToolNCCode (tool change,
 * feed, spindle, length correction, coolant), and GetNCLine and GetOperationNCCode build the
 * panel's own words. Saved state is written by GetWindowLine and reloaded by the FillWindowInput*
 * methods.
 */
using TelmeDor;
using AlnoTo;
using WelvoNia;
using AlnoTo.Parameters;
using MiriRel;
using static TelmeDor.DxfConverter;
using SELRADOR.InputData;
using SELRADOR.MachinePostProc;
using SELRADOR.MainCtrls;
using static SELRADOR.MainCtrls.DialogresultData;
using SELRADOR.Operations;
using SELRADOR.Forms;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace SELRADOR.SubOpData
{
    /// <summary>
    /// Each control lives in WindowInput under its Address, so two controls with the same address
    /// cannot both be held; AddInputControl reports the duplicate instead of adding it.
    /// </summary>
    public class SubOpDataBase
    {
        protected enum Unit : int
        {
            mm,
            inch
        }

        protected enum Defaults : int
        {
            zero = 0,
            one = 1,
            two = 2,
            three = 3,
            five = 5,
            seventy = 70,
            ninetynine = 99
        }


        //***TOOL****
        public enum ToolAddresses : int
        {
            /// <summary>
            /// Tool-related controls are stored and looked up by the member name
            /// (ToolAddresses.Tool.ToString() gives "Tool"), not by the number; DecodeToolCode
            /// renames the T, S and F words of loaded code to "Tool", "Spindle" and "Feed" so they
            /// match these keys.
            /// </summary>
            Tool = 0,
            Spindle = 1,
            Feed = 2,
            Rotation = 3,
            Coolant = 4,
            Length = 5,
            Angle = 6,
            CutLength = 7,
            SmallDiam = 8,
            Correction = 9,
            CutSpeed = 10,
            FeedType = 11,
            MaxSpindle = 12,
            Diameter=13,
            ToolDirection=14,
            CurrentTool=15,
            ToolType=16,
            isDriven=17
        }
        /// <summary>
        /// Each switch-on code has its switch-off partner six members later (M8 pairs with M9, M108
        /// with M109, up to M508 with M509); GetNCCoolantEnd relies on these names to emit the
        /// matching off code.
        /// </summary>
        public enum ECoolantTypes : int
        {
            M8 = 0,
            M108 = 1,
            M208 = 2,
            M308 = 3,
            M408 = 4,
            M508 = 5,
            M9 = 6,
            M109 = 7,
            M209 = 8,
            M309 = 9,
            M409 = 10,
            M509 = 11
        }

        /// <summary>
        /// Static, so one value is shared by every panel instance; GetToolNCCode passes it by ref
        /// into TurnToolChange.GetTurnCode, so a value stored there by one panel is seen by the
        /// next.
        /// </summary>
        public static int lastSpindle = 0;

        /// <summary>
        /// Used as the item values of the thread direction combo built in
        /// AddToolInputControlsForThread: Right maps to ClockWise and Left to CounterClockWise.
        /// </summary>
        public enum eRotationDir : short
        {
            ClockWise,//0
            CounterClockWise //1
        }

        /// <summary>
        /// FeatureCombo is the WindowInput key of the feature selector, DepthOfCut is the fallback
        /// address used by DepthOfCutTextBox when none is given, and Address is the parameter name
        /// under which GetWindowLine writes a feature's address.
        /// </summary>
        public enum ESubPAddresses : int
        {
            FeatureCombo = 0,
            DepthOfCut = 1,
            Address=2
        }

        public enum LaserAddresses : int
        {
            PeakPow=0,
            PulseFreq=1,
            PulseDuty=2,
            Feed=3,
            PulseFreqInc=4,
            PulseDutInc=5,
            StepTime=6,
            NumOfSteps=7,
            PiercingTime=8,
            AvgPower=9,
            LasOverlap=10,
            PeakPowPercent=11,
            LaserBeamDiam=12
        }

        /// <summary>
        /// RapidMovementType is the address of the rapid-approach combo built in
        /// AddTurnMovementControls; the other three are its item values, which TurningTogether maps
        /// to 1 (together), 2 (first axis first) and 3 (working axis first).
        /// </summary>
        public enum ERapidAddresses : int
        {
            RapidMovementType=0,
            Together = 1,
            XFirst = 2,
            ZFirst = 3
        }

        //Input data//
        protected SELRADOR.InputData.InputDataSwitch switchData;
        public System.Globalization.NumberFormatInfo nfi = new System.Globalization.NumberFormatInfo();
        /// <summary>
        /// Set to true by the main constructor when the panel is not a turning cycle and the axis
        /// set has no second axis name.
        /// </summary>
        protected bool RotaryMillingMode = false;

        /// <summary>
        /// The DXF view, feature list, full graph-object list and origin point are shared with the
        /// caller and assigned in SetDXFctrl; the feature, marker and contour methods read them.
        /// </summary>
        protected WelvoNia.FDXFcontrol dxfControl;
        protected SELRADOR.SubOpData.DXFPanelInputListItem.FeatureDataList FeatureList;
        protected List<TelmeDor.DxfConverter.GraphObject> FullDXFGraphObjList;
        public MachinePostProc.CNCWord[] OrigoPoint;

        /// <summary>
        /// Parser and formatter for NC text; this class uses it to turn lines into CNCWord lists,
        /// parse numbers, round, swap decimal commas for dots, bracket expressions and write tags
        /// and parameters.
        /// </summary>
        public NCCodeRader Reader = new NCCodeRader();
        /// <summary>
        /// When not empty, GetActualmyNCTFileDirectoryName returns the directory of this path
        /// instead of the default directory.
        /// </summary>
        public string editedFile = "";

        public event ImageChangedEvent ImageChangedValue;

        /// <summary>
        /// Carries the icon name, the enabled state and the validation state, so a single handler
        /// can redraw the panel's status icon.
        /// </summary>
        public delegate void ImageChangedEvent(object sender, EventArgs e, string iNewIcon, bool iInputEnabled, bool iValidated);

        /// <summary>
        /// Raised when the enable checkbox changes and after every validation run, so the icon
        /// follows both InputEnable and InputValidated.
        /// </summary>
        public void ImageChangedEventFire()
        {
            if (ImageChangedValue != null)
            {
                ImageChangedValue(this, new EventArgs(), MyIcon, InputEnable, InputValidated);
            }
        }

        //Events between controls
        public event ValidateErrorEvent ValidateChangedValue;
        public delegate void ValidateErrorEvent(object sender, EventArgs e, string error);
        /// <summary>
        /// Holds the last feature chosen in the feature combo, so FEatureList_Changed can select it
        /// again after the feature list has been rebuilt.
        /// </summary>
        private SELRADOR.InputData.InputDataFeature clickedFeature=null;

        private bool visible;
        /// <summary>
        /// The setter raises the visibility event only when the value really changes;
        /// RefreshOnVisible is the way to raise it without a change.
        /// </summary>
        public bool Visible
        {
            get { return visible; }
            set
            {
                if (visible != value)
                {
                    visible = value;
                    OnVisibleChanged(new System.EventArgs());
                }
            }
        }
        
        public event VisibleChanged VisibleChangedValue;
        public delegate void VisibleChanged(object sender, EventArgs e);

        private void VisibleChangedFire()
        {
            if (VisibleChangedValue != null)
            {
                VisibleChangedValue(this, new EventArgs());
            }
        }

        protected virtual void OnVisibleChanged(EventArgs e)
        {
            VisibleChangedFire();
        }

        /// <summary>
        /// Raises the visibility event even though nothing changed, so subscribers can redraw on
        /// request.
        /// </summary>
        public virtual void RefreshOnVisible()
        {
            OnVisibleChanged(new System.EventArgs());
        }

        protected virtual void OnSizeChanged(EventArgs e)
        {
        }

        protected virtual void OnResize(EventArgs e)
        {
        }

        //******//
        //Show Msg event//
        public event lorleToMainData.ShowMessageBoxEvent ShowMessageBoxEventValue;
        /// <summary>
        /// All error pop-ups from this class go through here; with no subscriber the call does
        /// nothing, so errors are silent unless a host is listening.
        /// </summary>
        public void ShowMessageBoxEventFire(object sender, EventArgs e, string iSenderName,string iMSGBOXmsg)
        {
            if (ShowMessageBoxEventValue != null)
            {
                ShowMessageBoxEventValue(sender, e, iSenderName,iMSGBOXmsg);
            }
        }

        public event lorleToMainData.CallWantToSaveEventBtns CallWantToSaveEventBtnsValue;
        /// <summary>
        /// The dialog result is passed by ref so the subscriber's choice comes back to the caller;
        /// with no subscriber digResData is left as it was.
        /// </summary>
        public void CallWantToSaveEventBtnsFire(ref VELRETORDialogResultData digResData, string fPath, string headermsg, VELRETORMessageBoxButtons btnType, string btn1Text, string btn2Text, string btn3Text)
        {
            if (CallWantToSaveEventBtnsValue != null)
            {
                CallWantToSaveEventBtnsValue(this, new EventArgs(), ref digResData, fPath, headermsg, btnType, btn1Text, btn2Text, btn3Text);
            }
        }

        public event lorleToMainData.CallWantToSaveEvent CallWantToSaveEventValue;
        public void CallWantToSaveEventFire(object sender, EventArgs e, ref VELRETORDialogResultData digResData, string fPath, string headermsg, VELRETORMessageBoxButtons btnType)
        {
            if (CallWantToSaveEventValue != null)
            {
                CallWantToSaveEventValue(sender, e, ref digResData, fPath, headermsg, btnType);
            }
        }

        protected bool TurningCycle { get; set; }
        /// <summary>
        /// These axis names are read from AxS on every access, so they need AxS to be set; the
        /// parameterless constructor leaves AxS null.
        /// </summary>
        protected string FirstAxis { get { return AxS.FirstAxis; } }
        protected string SecondAxis { get { return AxS.SecondAxis; } }
        protected string WorkingAxis { get { return AxS.WorkingAxis; } }
        protected string FirstRotaryAxis { get { return AxS.FirstRotaryAxis; } }
        protected string SecondRotaryAxis { get { return AxS.SecondRotaryAxis; } }
        protected string percent = "%";

        protected MachinePostProc.AxesSpindles AxS;

        /***Input data fields******/
        protected Dictionary<String, InputDataBase> WindowInput = new Dictionary<String, InputDataBase>();
        /// <summary>
        /// A snapshot of each control's Visible flag keyed by address, rebuilt by the
        /// RefreshDrawingInput overloads and handed to RefreshDrawingInputValue subscribers.
        /// </summary>
        protected Dictionary<String, bool> WindowInputVisible = new Dictionary<String, bool>();

        public string HelpText { get; set; } ="";

        /// <summary>
        /// Used by RefReshInputLocation: each visible control moves the running height forward by
        /// its own height plus two gaps.
        /// </summary>
        protected int GapBetweenControls = 2;

        /// <summary>
        /// Set by ValidateNCCode and by both ValidateErrorEventFire overloads, and sent with
        /// ImageChangedValue so the icon shows the latest result.
        /// </summary>
        public bool InputValidated { get; private set; } = true;
        public string PanelName { get; set; } = "";
        /// <summary>
        /// Used as the tag name in GetSubOpStartLine and GetSubOpEndLine, as the block filter in
        /// FillGeometryInputs and as the type passed to SubPanelNCCode.
        /// </summary>
        public virtual String SubOperationId { get; set; } = "";
        /// <summary>
        /// Its Address names a selector control, and its validationList maps that control's current
        /// NCWord to the addresses that must validate; ValidateNCCode uses it when it is filled.
        /// </summary>
        protected InputStruct typeInput = new InputStruct();
        protected InputStruct toolTypeInput = new InputStruct();
        /// <summary>
        /// When a derived panel sets this, ValidateNCCode uses it ahead of typeInput and ahead of
        /// validating every control.
        /// </summary>
        protected InputStructTwoFactor typeInputTwoFactor;
        /// <summary>
        /// Set only by the SubPanelCtor constructor; SwitchOffCutDir and the turning tool-change
        /// code read it.
        /// </summary>
        protected SELRADOR.Operations.OperationBase.ECuttingDirection CutDir;

        //TOOL
        public string ToolID {
            // Name of the tag that FillToolInputs looks for to find the tool block in saved NC
            // text.
            get;           
        } = "TOOL";

        /// <summary>
        /// Leaves switchData, AxS and the DXF references null and does not call the validation
        /// hooks; the axis-name properties cannot be used until AxS is set.
        /// </summary>
        public SubOpDataBase()
        {

        }

        /// <summary>
        /// Takes panel settings and the axis set from the constructor bundle through the main
        /// constructor, then stores the cutting direction, which only this overload sets.
        /// </summary>
        public SubOpDataBase(SubPanelCtor iSPCtor, bool iTurningCycle)
            : this(iSPCtor.HelpImg, iSPCtor.HelpText, iSPCtor.PanelName, iSPCtor.ShowCheckBox, iSPCtor.CheckboxValue, iSPCtor.OCtor.MD, iTurningCycle)
        {
            CutDir = iSPCtor.OCtor.CutDir;
        }

        public string MyIcon { get; set; }
        public string HelpImg { get; set; }

        /// <summary>
        /// With no enable switch the panel always counts as enabled and the setter has no effect;
        /// with a switch both directions go through switchData.Checked.
        /// </summary>
        public bool InputEnable
        {
            get
            {
                if (switchData == null || switchData.Checked)
                {
                    return true;
                }
                else
                {
                    return false;
                }

            }
            set
            {
                if (switchData != null)
                {
                    switchData.Checked = value;
                }
            }
        }

        /// <summary>
        /// Written as a parameter name by GetWindowLine and recognised by
        /// FillWindowInputFromNCWords, so the checkbox state survives a save and reload.
        /// </summary>
        public string InputEnableId { get; } = "InputEnable";

        /// <summary>
        /// Set by the base AddControls; SetWindowInputs checks it so controls are built the first
        /// time saved data is loaded.
        /// </summary>
        protected bool controlsAdded = false;

        public bool ControlsAdded
        {
            get
            {
                return controlsAdded;
            }
        }

        /// <summary>
        /// Main constructor: builds the optional enable switch, stores panel text and the axis set,
        /// decides rotary milling mode, then runs the validation-setup hooks.
        /// </summary>
        public SubOpDataBase(string iHelpImg, string iHelpText, string iPanelName, bool iShowCheckBox, bool iCheckboxValue, MachinePostProc.AxesSpindles iAxS,bool iTurningCycle)
        {
            // The switch exists only for panels that show a checkbox; without it InputEnable stays
            // true and SetControlsEnable does nothing.
            if (iShowCheckBox)
            {
                if (switchData == null)
                {
                    switchData = new SELRADOR.InputData.InputDataSwitch(true);
                }

                switchData.Checked = iCheckboxValue;

                // The handler is attached after Checked is set, so the initial value is applied
                // without firing ImageChangedValue or re-enabling controls.
                switchData.InputDataSwitchValues += new SELRADOR.InputData.InputDataSwitch.InputDataSwitchCtrlEvent(switchData_CheckedChanged);
            }

            HelpImg = iHelpImg;
            HelpText = iHelpText;
            PanelName = iPanelName;
            AxS = iAxS;
            TurningCycle = iTurningCycle;

            // A milling panel on an axis set with no second linear axis is treated as rotary
            // milling.
            if(!TurningCycle && SecondAxis == ""){
                RotaryMillingMode = true;
            }

            // These virtual calls run while the base constructor is executing: a derived override
            // sees its own field initializers, but not anything its constructor body assigns.
            AddValidationInputs();
            AddValidationInputsTwoFactor();
        }

        public bool isTurningCycle()
        {
            return TurningCycle;
        }

        /// <summary>
        /// The enable switch, when present, comes first; the other controls follow in the order
        /// WindowInput enumerates them.
        /// </summary>
        public virtual List<InputDataBase> GetWindowInputList()
        {
            List<InputDataBase> iList = new List<InputDataBase>();
            if (switchData != null)
            {
                iList.Add(switchData);
            }

            foreach (string i in WindowInput.Keys)
            {
                iList.Add(WindowInput[i]);
            }
            return iList;
        }

        /// <summary>
        /// The ref parameters are only read, so the fields point to the same list and control
        /// objects the caller holds and see later changes to their contents.
        /// </summary>
        public virtual void SetDXFctrl(ref WelvoNia.FDXFcontrol iCtrl,
            ref SubOpData.DXFPanelInputListItem.FeatureDataList iFeatureList,
            ref List<GraphObject> iFullGraphList, ref MachinePostProc.CNCWord[] iOrigoPoint)
        {
            dxfControl = iCtrl;
            FeatureList = iFeatureList;
            FullDXFGraphObjList = iFullGraphList;
            OrigoPoint = iOrigoPoint;
        }

        /// <summary>
        /// Refreshes the icon first, then enables or disables every control to match the new
        /// checkbox state.
        /// </summary>
        protected virtual void switchData_CheckedChanged(object sender, EventArgs e)
        {
            ImageChangedEventFire();
            SetControlsEnable(InputEnable);
        }

        /// <summary>
        /// Does nothing for panels without an enable switch, so their controls are never disabled
        /// through this path.
        /// </summary>
        protected void SetControlsEnable(bool InputEnabled)
        {
            if (switchData != null)
            {
                foreach (string i in WindowInput.Keys)
                {
                    WindowInput[i].Enabled = InputEnabled;
                }
            }
        }

        /// <summary>
        /// Dictionary.Add throws on a duplicate address; the catch reports it and the focus and
        /// save events are not hooked for that control.
        /// </summary>
        public void AddInputControl(InputDataBase iNewCtrl)
        {
            try
            {
                // Registering first means a duplicate fails before its events are attached, so the
                // control already stored keeps its handlers.
                WindowInput.Add(iNewCtrl.Address, iNewCtrl);
                iNewCtrl.InputFocusValue += new InputDataBase.FocusEvent(InputFocusEventFire);
                iNewCtrl.InputSaveFileValue += new InputDataBase.SaveFileEvent(InputSaveFileEventFire);
              
            }
            catch (Exception)
            {
                string errormsg = "AddInputCTRL ERROR" + iNewCtrl.Address;
                myMessage.SetMessage(PanelName, errormsg, 600);
                ShowMessageBoxEventFire(this, new EventArgs(), PanelName, errormsg + "\r\n" + lorleToLang.Message_Contact);
            }
        }

        /// <summary>
        /// Unsubscribing with new delegate instances works because delegates compare equal when
        /// they point to the same target and method.
        /// </summary>
        public void DeleteInputControl(InputDataBase iNewCtrl)
        {
            try
            {
                WindowInput.Remove(iNewCtrl.Address);
                iNewCtrl.InputFocusValue -= new InputDataBase.FocusEvent(InputFocusEventFire);
                iNewCtrl.InputSaveFileValue -= new InputDataBase.SaveFileEvent(InputSaveFileEventFire);
            }
            catch (Exception)
            {
                myMessage.SetMessage(PanelName, "DeleteInputCTRL ERROR" + iNewCtrl.Address, 600);
                ShowMessageBoxEventFire(this, new EventArgs(), PanelName, "Delete InputControls ERROR: " + iNewCtrl.Address + "\r\n" + lorleToLang.Message_Contact);
            }
        }

        public virtual void Helpbox_LBLVal(int index)
        {
        }


        /// <summary>
        /// Takes a fresh visibility snapshot of every control and raises the refresh event with no
        /// last-control address; iControls is not read, WindowInput is used instead.
        /// </summary>
        public virtual void RefreshDrawingInput(Dictionary<string, InputDataBase> iControls)
        {
            if (this.WindowInput != null)
            {
                WindowInputVisible.Clear();
                foreach (string i in this.WindowInput.Keys)
                {
                    WindowInputVisible.Add(i, this.WindowInput[i].Visible);
                }
                RefreshDrawingInputEventFire("");
            }
        }

        public event RefreshDrawingInputEvent RefreshDrawingInputValue;
        public delegate void RefreshDrawingInputEvent(object sender, EventArgs e, Dictionary<string, bool> visibleInputs, string lastCtrlAddress);

        private void RefreshDrawingInputEventFire(string lastCtrlAddress)
        {
            if(RefreshDrawingInputValue!=null){
                RefreshDrawingInputValue(this, new EventArgs(), WindowInputVisible,lastCtrlAddress);
            }
        }

        /// <summary>
        /// Same as the other overload, but passes the address of iLastCtrl, so iLastCtrl must not
        /// be null.
        /// </summary>
        public virtual void RefreshDrawingInput(Dictionary<string, InputDataBase> iControls, InputDataBase iLastCtrl)
        {
            if (this.WindowInput != null)
            {
                WindowInputVisible.Clear();
                foreach (string i in this.WindowInput.Keys)
                {
                    WindowInputVisible.Add(i, this.WindowInput[i].Visible);
                }
                RefreshDrawingInputEventFire(iLastCtrl.Address);

            }
        }

        /// <summary>
        /// Stacks controls vertically. Example: allHeight 10, gap 2, control height 20 gives Y = 12
        /// and allHeight becomes 34; a hidden control is still placed but does not move later
        /// controls down.
        /// </summary>
        private void RefReshInputLocation(Control iControl, ref int allHeight)
        {
            iControl.Location = new Point(2, allHeight + this.GapBetweenControls);
            if (iControl.Visible == true)
            {
                allHeight = allHeight + (iControl.Height + this.GapBetweenControls + this.GapBetweenControls);
            }
        }

        public void RefreshDrawingInput(Dictionary<string, InputDataBase> iControls, List<string> addresses)
        {
        }

        /// <summary>
        /// Hides the unselected addresses first and then shows the selected ones, so an address in
        /// both lists ends up visible; addresses with no control are skipped, and any exception is
        /// reported through a pop-up.
        /// </summary>
        public void RefreshDrawingInput(string typeInputAddress)
        {
            try
            {
                List<string> windowinputAddresses = typeInput.GetWindowInputsFromAddress(typeInputAddress);

                List<string> allInputvisibleFalseList = typeInput.GetUnselectedWindowInputsFromAddress(typeInputAddress, windowinputAddresses);

                for (int i = 0; i < allInputvisibleFalseList.Count; i++)
                {
                    if (WindowInput.ContainsKey(allInputvisibleFalseList[i]))
                    {
                        WindowInput[allInputvisibleFalseList[i]].Visible = false;
                    }
                }

                for (int i = 0; i < windowinputAddresses.Count; i++)
                {
                    if (WindowInput.ContainsKey(windowinputAddresses[i]))
                    {
                        WindowInput[windowinputAddresses[i]].Visible = true;
                    }
                }

                RefreshDrawingInput(WindowInput);
            }
            catch (Exception)
            {
                myMessage.SetMessage(PanelName, "Refresh validationListError", 600);
                ShowMessageBoxEventFire(this, new EventArgs(), PanelName, "Error occured while refresh input. Please contact us!");
            }
        }

        /// <summary>
        /// Detaches the forwarding handlers and then empties the dictionary; the controls' own
        /// OnDispose is not called here (myDispose does that).
        /// </summary>
        public void ClearInputList()
        {
            foreach (string key in WindowInput.Keys)
            {
                WindowInput[key].InputFocusValue -= new InputDataBase.FocusEvent(InputFocusEventFire);
                WindowInput[key].InputSaveFileValue -= new InputDataBase.SaveFileEvent(InputSaveFileEventFire);
            }
            WindowInput.Clear();
        }

        private event InputDataBase.FocusEvent InputFocusEvent;
        /// <summary>
        /// Public add and remove go to a private event, so only this class can raise it, through
        /// InputFocusEventFire.
        /// </summary>
        public event InputDataBase.FocusEvent InputFocusValue
        {
            add { this.InputFocusEvent += value; }
            remove { this.InputFocusEvent -= value; }
        }

        private event InputDataBase.SaveFileEvent InputSaveFileEvent;
        public event InputDataBase.SaveFileEvent InputSaveFileValue
        {
            add { this.InputSaveFileEvent += value; }
            remove { this.InputSaveFileEvent -= value; }
        }

        /// <summary>
        /// Handler attached to each control by AddInputControl; it passes the control's save
        /// request on with the original sender.
        /// </summary>
        private void InputSaveFileEventFire(object sender, EventArgs e)
        {
            if (this.InputSaveFileEvent != null)
            {
                InputSaveFileEvent(sender, e);
            }
        }

        private event InputDataBase.BtnClickEvent InputBtnClickEvent;
        public event InputDataBase.BtnClickEvent InputBtnClickValue
        { 
            add { this.InputBtnClickEvent += value; }
            remove { this.InputBtnClickEvent -= value; }
        }

        /// <summary>
        /// Forwards a control's focus event with the help text, help image and panel name that the
        /// control supplied.
        /// </summary>
        private void InputFocusEventFire(object sender, EventArgs e, string iHelpText, string iHelpImg, string iPanelName)
        {
            if (this.InputFocusEvent != null)
            {
                InputFocusEvent(sender, e, iHelpText, iHelpImg, iPanelName);
            }
        }

        /// <summary>
        /// InputValidated is cleared before the icon event fires, so the icon already shows the
        /// failure when subscribers read it.
        /// </summary>
        protected void ValidateErrorEventFire(string error)
        {
            InputValidated = false;
            ImageChangedEventFire();
            if (ValidateChangedValue != null)
            {
                ValidateChangedValue(this, new EventArgs(), error);
            }
        }

        /// <summary>
        /// Sends the error text only when iValidated is false, and with a null sender, unlike the
        /// other overload.
        /// </summary>
        protected void ValidateErrorEventFire(string error,bool iValidated)
        {
            InputValidated = iValidated;
            ImageChangedEventFire();
            if (!iValidated && ValidateChangedValue != null)
            {
                ValidateChangedValue(null, new EventArgs(), error);
            }
        }

        /// <summary>
        /// Returns "" when the address is missing or its value is empty, so callers can concatenate
        /// the result without checks.
        /// </summary>
        public String GetNCWord(String iNCAddr)
        {
            if (WindowInput.ContainsKey(iNCAddr) && (WindowInput[iNCAddr].NCValue != ""))
            {
                return WindowInput[iNCAddr].NCWord;
            }
            return "";
        }

        public Int32 GetWindowInputCount()
        {
            return this.WindowInput.Count;
        }

        /// <summary>
        /// Adds a trailing space for easy joining; a G96 word on a form type other than Lathe is
        /// returned as "G97" with no space, because GetNCSpindleCode then turns the cutting speed
        /// into an RPM expression.
        /// </summary>
        public String GetNCWordWithSpace(String iNCAddr)
        {
            if (WindowInput.ContainsKey(iNCAddr) && (WindowInput[iNCAddr].NCValue != ""))
            {
                if (WindowInput[iNCAddr].NCWord == "G96"
                    && SELRADOR.MainCtrls.OperationListData.GetControlType() != Params.FormTypeEnum.Lathe)
                {
                    return "G97";
                }

                return WindowInput[iNCAddr].NCWord + " ";
            }
            return "";
        }

        public String GetNCWordWithEnter(String iNCAddr)
        {
            if (WindowInput.ContainsKey(iNCAddr) && (WindowInput[iNCAddr].NCValue != ""))
            { return WindowInput[iNCAddr].NCWord + "\r\n"; }
            return "";
        }

        public String GetLabelNCWordWithSpace(String iNCAddr)
        {
            if (WindowInput.ContainsKey(iNCAddr) && (WindowInput[iNCAddr].NCValue != ""))
            {
                return WindowInput[iNCAddr].LabelNCWord + " ";
            }
            return "";
        }

        public string GetInputLabel(string iNCAddr)
        {
            if (WindowInput[iNCAddr] != null)
            {
                return this.WindowInput[iNCAddr].LabelText;
            }
            return "";
        }

        /// <summary>
        /// Returns the bare value without the address letter, or "" when the address is not
        /// registered.
        /// </summary>
        public String GetNCValue(String iNCAddr)
        {
            if (WindowInput.ContainsKey(iNCAddr))
            {
                return WindowInput[iNCAddr].NCValue;
            }
            return "";
        }

        /// <summary>
        /// Example: Tool value "12" gives "T12 "; the trailing space is part of the string compared
        /// with genData.actTool and stripped with Substring(1) by the correction-number code.
        /// </summary>
        public String NCToolNumber()
        {
            if (WindowInput.ContainsKey(ToolAddresses.Tool.ToString()))
            {
                if (GetNCValue(ToolAddresses.Tool.ToString()) != "")
                {
                    return "T" + GetNCValue(ToolAddresses.Tool.ToString()) + " ";
                }
            }
            return "";
        }

        public String NCToolType()
        {
            if (WindowInput.ContainsKey(ToolAddresses.ToolType.ToString()))
            {
                if (GetNCValue(ToolAddresses.ToolType.ToString()) != "")
                {
                    return GetNCValue(ToolAddresses.ToolType.ToString());
                }
            }
            return "";
        }


        /// <summary>
        /// Example: Length value "85.5" gives "L85.5 "; empty when there is no Length control or
        /// value.
        /// </summary>
        public String NCToolLength()
        {
            if (WindowInput.ContainsKey(ToolAddresses.Length.ToString()))
            {
                if (GetNCValue(ToolAddresses.Length.ToString()) != "")
                {
                    return "L" + GetNCValue(ToolAddresses.Length.ToString()) + " ";
                }
            }
            return "";
        }

        public string NCToolDiameter()
        {
            if (WindowInput.ContainsKey(ToolAddresses.Diameter.ToString()))
            {
                if (GetNCValue(ToolAddresses.Diameter.ToString()) != "")
                {
                    return GetNCValue(ToolAddresses.Diameter.ToString());
                }
            }
            return "";
        }

        /// <summary>
        /// Example: FeedType G95 and Feed 0.2 give "G95 F0.2\r\n"; with no feed value the whole
        /// line is left out, feed type included.
        /// </summary>
        public virtual String GetNCFeed()
        {
                if (this.Feedrate() != "")
                {
                    return this.GetNCWordWithSpace(ToolAddresses.FeedType.ToString()) + this.Feedrate() + "\r\n";
                }
           
            return "";
        }

        public virtual String Feedrate()
        {
            if (GetNCValue(ToolAddresses.Feed.ToString()) != "")
            {
                return "F" + GetNCValue(ToolAddresses.Feed.ToString());
            }
            return "";
        }

        /// <summary>
        /// Builds the spindle block. On a turn-only control it returns "", because turning spindle
        /// output is built in GetToolNCCode through TurnToolChange. On a mill-turn control it first
        /// adds the M41 or M40 mode lines, then writes either a G96 cutting-speed expression or a
        /// plain S word.
        /// </summary>
        public virtual String GetNCSpindleCode()
        {
            string ret="";
            // The CutSpeed word (G96 or G97) decides the spindle form; it is read once here for
            // the mill-turn S2 choice.
            string g96g97 = GetNCWord(ToolAddresses.CutSpeed.ToString());
            string ncCode = "S";
            if (GetNCValue(ToolAddresses.Spindle.ToString()) != "")
            {
                if (!MachineData.GetControlisTurn())
                {
                    if (MachineData.GetMillTurnValue())
                    {
                        // A turning cycle on a milling control: M41 and, when the X diameter can
                        // be programmed, G10.9 X1; otherwise the localized error text is put into
                        // the output and a validation error is raised.
                        if (IsMillTurnMode())
                        {
                            ret += "M41\r\n";
                            if (MachineData.CheckXDiamIsProgrammable())
                            {
                                ret += "G10.9 X1\r\n";
                            }
                            else
                            {
                                string error = lorleToLang.Error_MGDXAxisSet;
                                ret += error;
                                ValidateErrorEventFire(error);
                            }
                            // With G97 the spindle word becomes "S2=" followed by the value; with
                            // any other cut-speed word an "S2=0" line is emitted instead.
                            if (g96g97 == "G97")
                            {
                                ncCode += "2=";
                            }
                            else
                            {
                                ret += "S2=0\r\n";
                            }
                        }
                        else
                        {
                            // A milling cycle on a mill-turn control switches back with M40 and,
                            // when programmable, G10.9 X0.
                            ret += "M40\r\n";
                            if (MachineData.CheckXDiamIsProgrammable())
                            {
                                ret += "G10.9 X0\r\n";
                            }
                        }
                    }
                }

                if (!MachineData.GetControlisTurn())
                {
                    // Milling with G96: the input is a cutting speed, so the program computes RPM
                    // at run time as speed × 1000 / ((geometry + wear offset) × 2 × π), reading
                    // the tool's offsets by tool number, e.g. speed 150 with tool 5 uses the
                    // offsets of tool 5.
                    if ((GetNCWord(ToolAddresses.CutSpeed.ToString()) == "G96")
                        && !TurningCycle)
                    {
                        double spindleSpeed = Reader.ToDoubleFromString(GetNCValue(ToolAddresses.Spindle.ToString()));
                        string toolNumber = GetNCValue(ToolAddresses.Tool.ToString());
                        string geometry = string.Format("#_OFSDG[{0}]", toolNumber);
                        string wear = string.Format("#_OFSDW[{0}]", toolNumber);
                        string DiamCorrSum = Reader.BracketThis(geometry + " + " + wear) + " * 2";
                        double inputDiam = 0;
                        string inputToolDiam = GetNCValue(ToolAddresses.Diameter.ToString());
                        if (inputToolDiam != "")
                        {
                            Reader.ToDoubleFromString(inputToolDiam, ref inputDiam);
                        }

                        // The typed diameter only has to be positive here; its value does not
                        // appear in the expression, which uses the controller's offsets. When it
                        // is zero or missing, an alarm line naming the tool is emitted instead.
                        if (inputDiam > 0)
                        {
                            ret += GetNCWordWithSpace(ToolAddresses.CutSpeed.ToString())
                             + " " + ncCode + Reader.CommaToDot(Reader.BracketThis(
                                spindleSpeed + " * 1000 / " + Reader.BracketThis(DiamCorrSum 
                                + " * # _PI"))) + "\r\n";
                        }
                        else
                        {
                            ret += "#_ALM=101("
                                + lorleToLang.ALM_ToolDiamIsZero + " " + lorleToLang.Tool + ": T" 
                                + GetNCValue(ToolAddresses.Tool.ToString()) + ")\r\n";
                        }
                    }
                    else
                    {
                        // Constant RPM or turning cycle: the G92 limit (only when G96 is selected)
                        // followed by the cut-speed word and S value, e.g. "G97 S1200\r\n".
                        ret += GetMaxSpindle();
                        ret += GetNCWordWithSpace(ToolAddresses.CutSpeed.ToString()) + ncCode + GetNCValue(ToolAddresses.Spindle.ToString()) + "\r\n";
                    }
                }

                return ret;
            }
            else
            {
                return "";
            }
        }

        public virtual string GetNCRotation()
        {
            return GetNCWord(ToolAddresses.Rotation.ToString());
        }

        public string GetNCCoolant()
        {
            return GetNCWord(ToolAddresses.Coolant.ToString());
        }

        /// <summary>
        /// The base version only sets controlsAdded; derived panels override it to build their
        /// controls, and SetWindowInputs calls it when that flag is false.
        /// </summary>
        public virtual void AddControls(bool iEnabled)
        {
            controlsAdded = true;
        }

        /// <summary>
        /// Adds the tool-database button and the tool number box; on a turn control the number has
        /// to be above 100 (IntGT100), otherwise above 0.
        /// </summary>
        protected void AddOnlyToolInputCtrl(bool isRequired)
        {
            string toolNumberPicture = GetToolNumberPicture();
            InputDataButton iNewButton0 = new InputDataButton("SelectBtn", lorleToLang.Tool_Magazine, lorleToLang.Select, toolNumberPicture, lorleToLang.Tool_DatabaseHelpText);
            iNewButton0.InputBtnClickValue += new InputDataBase.BtnClickEvent(ToolSelectBtn_Click);
            AddInputControl(iNewButton0);

            InputDataTextBox.eValueType tooltype = InputDataTextBox.eValueType.IntGT0;
            if (MachineData.GetControlisTurn())
            {
                tooltype = InputDataTextBox.eValueType.IntGT100;
            }

            InputDataTextBox iNewCtrl0 = new InputDataTextBox(ToolAddresses.Tool.ToString(), lorleToLang.Tool_Number,
       InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Tool, false, false, isRequired,false,
       false, toolNumberPicture, lorleToLang.Tool_NumberHelpText, tooltype);
            AddInputControl(iNewCtrl0);
        }

        /// <summary>
        /// Hidden text box that receives the tool type from column 0 of a database row;
        /// NCToolandChange and GetToolProbeNCCode compare its value with tool type names.
        /// </summary>
        protected void AddOnlyToolTypeInputCtrl()
        {
            InputDataTextBox toolTypeCtrl = new InputDataTextBox(ToolAddresses.ToolType.ToString(),
                ToolAddresses.ToolType.ToString(), InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Tool, false, false, false, true, false, "lorleTo_LOGO", "",
                    InputDataTextBox.eValueType.All);

            AddInputControl(toolTypeCtrl);
            toolTypeCtrl.Visible = false;
        }

        /// <summary>
        /// The item labels are built from the current axis names, so AxS must already be set; the
        /// values are ERapidAddresses members, which TurningTogether reads back by name.
        /// </summary>
        protected void AddTurnMovementControls()
        {
            InputDataComboBox rapidType = new InputDataComboBox(ERapidAddresses.RapidMovementType.ToString(), lorleToLang.RapidApproachAxes,
             InputDataBase.eLinkType.NCNOTDirectAddress, InputDataBase.eTagType.Operation,
          new ComboListItemBase[] { 
                new ComboListItemBase(lorleToLang.Together, ERapidAddresses.Together, true, "TurnMovementTogether", lorleToLang.TogetherHelpText), 
                new ComboListItemBase(FirstAxis + " " + lorleToLang.AxisFirst, ERapidAddresses.XFirst, true, 
                    "TurnMovementXFirst", FirstAxis + " " + lorleToLang.AxisFirstHelpText), 
                new ComboListItemBase(WorkingAxis + " " + lorleToLang.AxisFirst, ERapidAddresses.ZFirst, true, "TurnMovementZFirst", 
                    WorkingAxis + " " + lorleToLang.AxisFirstHelpText)
         });
            AddInputControl(rapidType);

        }

        /// <summary>
        /// Builds the standard tool block in a fixed order: tool, correction, diameter, type,
        /// spindle mode, spindle, optional max spindle, feed type, feed, rotation, coolant. The
        /// Spindle control has to exist before a cut-speed selection change, because that handler
        /// indexes it directly.
        /// </summary>
        protected void AddToolInputControls()
        {
            ToolInputs tInputs = new ToolInputs(TurningCycle);

            AddOnlyToolInputCtrl(true);

            // The correction-number box is left out on turn controls, where
            // GetNCToolCorrectionNumber derives the number from the tool number.
            if (!MachineData.GetControlisTurn())
            {
                InputDataTextBox t1Corr = new InputDataTextBox(ToolAddresses.Correction.ToString(), lorleToLang.CorrectionField,
                InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Tool, false, false, false,false, false, "Tool",
                lorleToLang.CorrectionFieldHelpText, InputDataTextBox.eValueType.IntGT0);

                AddInputControl(t1Corr);
            }

            string diamAddress = lorleToLang.Tool_Diameter;
            InputDataTextBox.eValueType valType = InputDataTextBox.eValueType.DoubleGT0;

            // In turning cycles the same Diameter address holds the nose radius, and zero is
            // allowed (DoubleGE0) instead of strictly positive.
            if (TurningCycle)
            {
                diamAddress = lorleToLang.Tool_NoseRadius;
                valType = InputDataTextBox.eValueType.DoubleGE0;
            }

            // Called after the tool number control is added, so GetToolDiameterPicture returns
            // that control's help image and not the default logo.
            string diamPicture = GetToolDiameterPicture();
            InputDataTextBox t1Diam = new InputDataTextBox(
                ToolAddresses.Diameter.ToString(), diamAddress,
                InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Tool,
                false, false, false,false, false, diamPicture,
                diamAddress, valType);

            AddInputControl(t1Diam);

            AddOnlyToolTypeInputCtrl();

            string currentspind = tInputs.GetSpindlePicture();
            InputDataComboBox t1CurCutSpeed = new InputDataComboBox(ToolAddresses.CutSpeed.ToString(), lorleToLang.Tool_SpindleType,
            InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Tool, GetG97G96Values(currentspind));
            AddInputControl(t1CurCutSpeed);
            AddInputControl(tInputs.SpindleTextBox());

            // The handler is attached before the initial selection made further down, so a change
            // event raised by that selection reaches CutSpeed_SelectedItemChanged.
            t1CurCutSpeed.InputChangeValue += new SELRADOR.InputData.InputDataComboBox.InputChangeEvent(CutSpeed_SelectedItemChanged);

            // Assisted manufacturing panels get no max-spindle box, so GetMaxSpindle returns ""
            // for them.
            if(!myParams.AssistedManufacturing)
            GetMaxSpindleControl(tInputs.GetSpindlePicture());

            // The first item array offers G94 and G95 and the second offers G95 only; both come
            // from GetG94G95Values and share the same G95 item object.
            InputDataComboBox FeedType = new InputDataComboBox(ToolAddresses.FeedType.ToString(), lorleToLang.Tool_FeedType,
          InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Tool, GetG94G95Values(tInputs.GetFeedrateHelpIMG(),tInputs.Getg95feedrateHelpIMG(),true), GetG94G95Values(tInputs.GetFeedrateHelpIMG(), tInputs.Getg95feedrateHelpIMG(), false),false);
            FeedType.InputChangeValue += new SELRADOR.InputData.InputDataComboBox.InputChangeEvent(FeedType_SelectedItemChanged);
            AddInputControl(FeedType);

            // Under assisted manufacturing the feed type is hidden but stays registered, so its
            // value still reaches the NC output.
            if (myParams.AssistedManufacturing)
                FeedType.Visible = false;


            InputDataTextBox Feed = tInputs.FeedTextBox();
            AddInputControl(Feed);

            InputDataComboBox t1RotDir = new InputDataComboBox(ToolAddresses.Rotation.ToString(), lorleToLang.Tool_SpindleDirection,
               InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Tool,
               new ComboListItemBase[]{
                    new ComboListItemBase("M3", "M3", true, tInputs.GetSpindlePicture(), lorleToLang.Tool_SpindleDirectionHelpText),
                    new ComboListItemBase("M4", "M4",  true, tInputs.GetSpindleRevPicture(), lorleToLang.Tool_SpindleDirectionHelpText)
                   
               });
            AddInputControl(t1RotDir);

            InputDataComboBox coolantCombo = CoolantControl();
            AddInputControl(coolantCombo);


            // Resetting to -1 first makes the following assignment a real change. Turning cycles
            // with two entries start on index 1 (G96 cutting speed), and FeedType then also moves
            // to index 1 (G95 per revolution); milling starts on G97 and leaves FeedType as it is.
            t1CurCutSpeed.SelectedIndex = -1;
            int firstSelectedindex = 0;
            if (t1CurCutSpeed.DataValue is ComboListItemBase[] && TurningCycle && (t1CurCutSpeed.DataValue as ComboListItemBase[]).Length > 1)
            {
                firstSelectedindex = 1;
            }
            t1CurCutSpeed.SelectedIndex = firstSelectedindex;
            if (firstSelectedindex > 0 && (FeedType.DataValue as ComboListItemBase[]).Length > 1)
            {
                FeedType.SelectedIndex = firstSelectedindex;
            }

            // Coolant is selected last; the default comes from the machine parameter, with the
            // first item as fallback.
            SetCoolantComboSelectedIndex(coolantCombo);
        }

        /// <summary>
        /// Both lists are built and one is returned: the full M-code list, or a Yes/No list under
        /// assisted manufacturing; the Off and No items both carry the value "M9".
        /// </summary>
        private InputDataComboBox CoolantControl()
        {
            InputDataComboBox CoolantControl = new InputDataComboBox(ToolAddresses.Coolant.ToString(), lorleToLang.Tool_CoolantType,
                        InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Tool, new ComboListItemBase[]{
                        new ComboListItemBase("M8", ECoolantTypes.M8.ToString(), true,  ECoolantTypes.M8.ToString(), lorleToLang.Tool_CoolantTypeHelpText),
                        new ComboListItemBase("M108", ECoolantTypes.M108.ToString(), true, ECoolantTypes.M108.ToString(), lorleToLang.Tool_CoolantTypeHelpText),
                        new ComboListItemBase("M208", ECoolantTypes.M208.ToString(), true, ECoolantTypes.M208.ToString(), lorleToLang.Tool_CoolantTypeHelpText),
                        new ComboListItemBase("M308", ECoolantTypes.M308.ToString(), true, ECoolantTypes.M308.ToString(), lorleToLang.Tool_CoolantTypeHelpText),
                        new ComboListItemBase("M408", ECoolantTypes.M408.ToString(), true, ECoolantTypes.M408.ToString(), lorleToLang.Tool_CoolantAirThroughSpindle),
                        new ComboListItemBase("M508", ECoolantTypes.M508.ToString(), true, ECoolantTypes.M508.ToString(), lorleToLang.Tool_CoolantTypeHelpText),                        
                        new ComboListItemBase(lorleToLang.Off , "M9", true, "no_coolant", lorleToLang.Tool_CoolantTypeHelpText)
                        }
                     );

            InputDataComboBox CoolantControlAM = new InputDataComboBox(ToolAddresses.Coolant.ToString(), lorleToLang.Tool_CoolantType,
                       InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Tool, new ComboListItemBase[]{
                        new ComboListItemBase(lorleToLang.Yes, "M8", true, "M8", lorleToLang.Tool_CoolantTypeHelpText),
                        new ComboListItemBase(lorleToLang.No, "M9", true, "no_coolant", lorleToLang.Tool_CoolantTypeHelpText)
                        }
                    );

            if (!myParams.AssistedManufacturing)
            {
                return CoolantControl;
            }
            else
            {
                return CoolantControlAM;
            }
        }

        /// <summary>
        /// Starts visible; CutSpeed_SelectedItemChanged hides it again unless G96 is chosen on a
        /// Lathe form type.
        /// </summary>
        public void GetMaxSpindleControl(string spindlePicture)
        {
            InputDataTextBox t1MaxSpindle = new InputDataTextBox(ToolAddresses.MaxSpindle.ToString(), lorleToLang.Tool_MaxSpindle,
            InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Tool, false, false,false, false, false, spindlePicture,
            lorleToLang.Tool_MaxSpindleHelpText, InputDataTextBox.eValueType.IntGT0);
            AddInputControl(t1MaxSpindle);

            t1MaxSpindle.Visible = true;
        }

        /// <summary>
        /// Index 0 is the fallback, which is M8 in the full list and Yes in the assisted list.
        /// </summary>
        private void SetCoolantComboSelectedIndex(InputDataComboBox coolantCombo)
        {
            coolantCombo.SelectedIndex = -1;

            if (!GetDefCoolantbyParam(coolantCombo))
            {
                coolantCombo.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Compares the lower-cased DefaultCoolantType with each item's value, e.g. "m108" selects
        /// the M108 entry; any exception is reported and the method returns false, so the caller
        /// falls back to index 0.
        /// </summary>
        private bool GetDefCoolantbyParam(InputDataComboBox coolantCombo)
        {
            bool ret = false;
            try
            {
                if (myParams.DefaultCoolantType != null)
                {
                    if (coolantCombo.DataValue as ComboListItemBase[] != null)
                    {
                        ComboListItemBase[] values = coolantCombo.DataValue as ComboListItemBase[];
                        for (int i = 0; i < values.Length; i++)
                        {
                            string compStr = values[i].Val.ToString().ToLower();

                            // When the parameter is "M8" in any case, the first item tested is
                            // selected straight away.
                            if (myParams.DefaultCoolantType.ToLower() == compStr || myParams.DefaultCoolantType.ToLower()==SubOpDataBase.ECoolantTypes.M8.ToString().ToLower())
                            {
                                coolantCombo.SelectedIndex = i;
                                ret = true;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                string error = "DefaultCoolantType parameter error!";
                myMessage.SetMessage(PanelName, error, 600);
                ShowMessageBoxEventFire(this, new EventArgs(), PanelName, error);

            }

            return ret;


        }

        /// <summary>
        /// After a feed-type switch, the Feed box takes the help image of the new type and its
        /// value is converted to the new unit, then visibility is refreshed; the FeedType control
        /// must be registered.
        /// </summary>
        private void FeedType_SelectedItemChanged(object sender, EventArgs e)
        {
            if (WindowInput.ContainsKey(ToolAddresses.Feed.ToString()))
            {
                if (WindowInput[ToolAddresses.FeedType.ToString()] is InputDataComboBox)
                {
                    WindowInput[ToolAddresses.Feed.ToString()].HelpImage = (WindowInput[ToolAddresses.FeedType.ToString()] as InputDataComboBox).SelectedItem.HelpImg;
                    object item = ((InputDataComboBox)sender).SelectedItem;
                    if (item is ComboListItemBase)
                    {
                        ComboListItemBase selVal = item as ComboListItemBase;
                        RefreshFeedValues(WindowInput, selVal.Val.ToString());
                        RefreshDrawingInput(WindowInput);//this to refresh items with all suitable inputs
                    }
                }
            }
        }

        /// <summary>
        /// Milling only, and only when diameter, spindle and feed all have values. The feed still
        /// holds the old unit. With G96 the spindle value is first turned into RPM (n = v × 1000 /
        /// (D × π)). Switching to G94 multiplies by n, otherwise it divides by n, and the result is
        /// rounded to 3 places. Example: D 10, G97 S1000, feed 0.1 per rev gives 100 per minute.
        /// </summary>
        private void RefreshFeedValues(Dictionary<String, InputDataBase> windowInput, string selectedVal)
        {
            if (!TurningCycle)
            {
                if (WindowInput.ContainsKey(ToolAddresses.Diameter.ToString()))
                {
                    if (GetNCValue(ToolAddresses.Diameter.ToString()) != "")
                    {
                        if (WindowInput.ContainsKey(ToolAddresses.Spindle.ToString()))
                        {
                            if (GetNCValue(ToolAddresses.Spindle.ToString()) != "")
                            {
                                if (WindowInput.ContainsKey(ToolAddresses.Feed.ToString()))
                                {
                                    if (GetNCValue(ToolAddresses.Feed.ToString()) != "")
                                    {
                                        double fValue = Reader.ToDoubleFromString(GetNCValue(ToolAddresses.Feed.ToString()));
                                        double spindleValue = Reader.ToDoubleFromString(GetNCValue(ToolAddresses.Spindle.ToString()));
                                        if (WindowInput[ToolAddresses.CutSpeed.ToString()].NCWord == "G96")
                                        {
                                            // Example: cutting speed 100 with D 10 gives 100000 /
                                            // 31.416 ≈ 3183.1 RPM, so a 0.1 per-rev feed becomes
                                            // 318.31 per minute.
                                            spindleValue = (spindleValue * 1000d) / (Reader.ToDoubleFromString(GetNCValue(ToolAddresses.Diameter.ToString())) * Math.PI);
                                        }
                                        if (selectedVal == "G94")
                                        {
                                            double Rpm = fValue * spindleValue;
                                            WindowInput[ToolAddresses.Feed.ToString()].NCValue = Reader.CommaToDot(Reader.Rounder(Rpm,
                                                3).ToString());
                                        }
                                        else
                                        {
                                            double MMmin = fValue / spindleValue;
                                            WindowInput[ToolAddresses.Feed.ToString()].NCValue = Reader.CommaToDot(Reader.Rounder(MMmin,
                                                3).ToString());
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// When "current tool" is chosen, every other tool-tagged control has its text cleared, is
        /// hidden and is no longer required; otherwise all of them are shown and required again.
        /// </summary>
        private void CurrentTool_SelectedItemChanged(object sender, EventArgs e)
        {
            bool ret = CurrentTool();

            foreach (InputDataBase item in WindowInput.Values)
            {
                if (item.TagType == InputDataBase.eTagType.Tool)
                {
                    if (item.Address != ToolAddresses.CurrentTool.ToString())
                    {
                        if (ret)
                        {
                            if (item is InputDataTextBox)
                            {
                                ((item as InputDataTextBox).NCValue) = "";
                            }
                        }
                        
                        item.Required = !ret;
                        item.Visible = !ret;
                    }
                }
            }
        }

        /// <summary>
        /// True only when a CurrentTool control exists and its NCWord is exactly "1"; GetToolNCCode
        /// then emits no tool block.
        /// </summary>
        public bool CurrentTool()
        {
            bool ret = false;
            if (WindowInput.ContainsKey(ToolAddresses.CurrentTool.ToString()))
            {
                if (WindowInput[ToolAddresses.CurrentTool.ToString()].NCWord == "1")
                {
                    ret = true;
                }
            }
            return ret;
        }

        /// <summary>
        /// Reuses the tool number control's help image when that control exists, otherwise the
        /// default logo name.
        /// </summary>
        protected virtual string GetToolDiameterPicture()
        {
            if (WindowInput.ContainsKey(ToolAddresses.Tool.ToString()))
            {
                return WindowInput[ToolAddresses.Tool.ToString()].HelpImage;
            }
            return "lorleTo_LOGO";
        }

        /// <summary>
        /// Turning cycles get the "_Turn" variant of the tool picture name, e.g. "Tool_Turn".
        /// </summary>
        protected virtual string GetToolNumberPicture()
        {
            if (TurningCycle)
            {
                return ToolAddresses.Tool.ToString() + "_Turn";
            }
            return ToolAddresses.Tool.ToString();
        }

       

        /// <summary>
        /// Thread variant: tool, spindle and feed are required; the feed box is labelled as thread
        /// pitch; the rotation combo is tagged as Operation, so it goes out with operation words
        /// rather than tool words.
        /// </summary>
        protected void AddToolInputControlsForThread()
        {
            InputDataButton iNewButton0 = new InputDataButton("SelectBtn", lorleToLang.Tool_Magazine, lorleToLang.Select,
                "Tool", lorleToLang.Tool_DatabaseHelpText);
            iNewButton0.InputBtnClickValue += new InputDataBase.BtnClickEvent(ToolSelectBtn_Click);
            AddInputControl(iNewButton0);

            InputDataTextBox iNewCtrl0 = new InputDataTextBox(ToolAddresses.Tool.ToString(), lorleToLang.Tool_Number,
                InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Tool, false, false, true,false, false, GetToolNumberPicture(), lorleToLang.Tool_NumberHelpText
                , InputDataTextBox.eValueType.IntGT0);
            AddInputControl(iNewCtrl0);

            InputDataTextBox spin = new InputDataTextBox(ToolAddresses.Spindle.ToString(), lorleToLang.Tool_Spindle,
        InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Tool, false, false, true,false, false, "Spindle", lorleToLang.Tool_SpindleG97HelpText, InputDataTextBox.eValueType.IntGT0);
            AddInputControl(spin);

            InputDataTextBox feed = new InputDataTextBox(ToolAddresses.Feed.ToString(), lorleToLang.Thread_PitchOfThread,
       InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Tool, false, false, true,false, false, "Feedrate", lorleToLang.Tool_FeedPerRevHelpText, InputDataTextBox.eValueType.DoubleGT0);
            AddInputControl(feed);

            InputDataComboBox t1RotDir = new InputDataComboBox(ToolAddresses.Rotation.ToString(), lorleToLang.Thread_Direction,
               InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation,
               new ComboListItemBase[]{
                    new ComboListItemBase(lorleToLang.Right, eRotationDir.ClockWise, true, "Spindle", lorleToLang.Tool_SpindleDirectionHelpText),
                    new ComboListItemBase(lorleToLang.Left, eRotationDir.CounterClockWise,  true, "Spindle_R", lorleToLang.Tool_SpindleDirectionHelpText)
                   
               });
            AddInputControl(t1RotDir);

            InputDataComboBox coolantCombo = CoolantControl();
            AddInputControl(coolantCombo);
        }

        /// <summary>
        /// G97 hides the max-spindle box and labels the value as spindle speed; G96 labels it as
        /// cutting speed and shows the max box only on a Lathe form type. The typed value is then
        /// converted to the new meaning.
        /// </summary>
        private void CutSpeed_SelectedItemChanged(object sender, EventArgs e)
        {
            object item = ((InputDataComboBox)sender).SelectedItem;
            if (item is ComboListItemBase)
            {
                bool maxSpindleVisibility = true;
                string spindleLabelText = lorleToLang.Tool_CuttingSpeed;
                string spindleLabelHelpText = lorleToLang.Tool_CuttingSpeedHelpText;
                ComboListItemBase selVal = item as ComboListItemBase;
                if (selVal.Val.ToString() != "G96")
                {
                    maxSpindleVisibility = false;
                    spindleLabelText = lorleToLang.Tool_Spindle;
                    spindleLabelHelpText = lorleToLang.Tool_SpindleConstantHelpText;
                }
                else if (selVal.Val.ToString() == "G96" && SELRADOR.MainCtrls.OperationListData.GetControlType() != Params.FormTypeEnum.Lathe)
                {
                    maxSpindleVisibility = false;
                }

                if (WindowInput.ContainsKey(ToolAddresses.MaxSpindle.ToString()))
                {
                    WindowInput[ToolAddresses.MaxSpindle.ToString()].Visible = maxSpindleVisibility;
                }


                // Indexed directly, so this handler requires the Spindle control to be registered
                // before the combo's selection can change.
                WindowInput[ToolAddresses.Spindle.ToString()].LabelText = spindleLabelText;
                WindowInput[ToolAddresses.Spindle.ToString()].HelpTxt = spindleLabelHelpText;

                RefreshCutSpeedValues(WindowInput, selVal.Val.ToString());
                RefreshDrawingInput(WindowInput);//this to refresh items with all suitable inputs
            }
        }

        /// <summary>
        /// Milling only, and only when diameter and spindle have values. Going to G96, RPM becomes
        /// cutting speed v = D × π × n / 1000; going back, n = v × 1000 / (D × π). Example: D 20
        /// and 1000 RPM give 62.832, which converts back to 1000.
        /// </summary>
        private void RefreshCutSpeedValues(Dictionary<String, InputDataBase> windowInput, string selectedVal)
        {
            if (!TurningCycle)
            {
                if (WindowInput.ContainsKey(ToolAddresses.Diameter.ToString()))
                {
                    if (GetNCValue(ToolAddresses.Diameter.ToString()) != "")
                    {
                        if (WindowInput.ContainsKey(ToolAddresses.Spindle.ToString()))
                        {
                            if (GetNCValue(ToolAddresses.Spindle.ToString()) != "")
                            {
                                double spindleValue = Reader.ToDoubleFromString(GetNCValue(ToolAddresses.Spindle.ToString()));
                                if (selectedVal == "G96")
                                {
                                    double rMin = Reader.ToDoubleFromString(GetNCValue(ToolAddresses.Diameter.ToString())) * Math.PI * spindleValue / 1000;
                                    WindowInput[ToolAddresses.Spindle.ToString()].NCValue = Reader.CommaToDot(Reader.Rounder(rMin,
                                        3).ToString());
                                }
                                else
                                {
                                    double spindleVal = (spindleValue * 1000) / (Reader.ToDoubleFromString(GetNCValue(ToolAddresses.Diameter.ToString())) * Math.PI);
                                    WindowInput[ToolAddresses.Spindle.ToString()].NCValue = Reader.CommaToDot(Reader.Rounder(spindleVal,
                                        3).ToString());
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// G97 is index 0 and G96 index 1; AddToolInputControls relies on index 1 being G96 for
        /// turning cycles.
        /// </summary>
        private object GetG97G96Values(string spindleHelpImg)
        {
            return new ComboListItemBase[]{
                    new ComboListItemBase(lorleToLang.Tool_PerMinute, "G97",  true, spindleHelpImg, lorleToLang.Tool_SpindleConstantHelpText),
                    new ComboListItemBase(lorleToLang.Tool_CuttingSpeed, "G96", true, spindleHelpImg, lorleToLang.Tool_CuttingSpeedHelpText)};
        }

        /// <summary>
        /// Each item's value equals its list index (OD 0, ODBack 1, ID 2, IDBack 3, Face 4), which
        /// lets SetLatheToolInputs pick the direction by SelectedIndex from a database integer.
        /// </summary>
        private object GetToolDirValues()
        {
            SortedList<int, string> eToolDirs = new SortedList<int, string>();
            eToolDirs.Add(0, AlnoTo.Direct.Channel.ToolSolidLathe.eSolidToolDir.OD.ToString());
            eToolDirs.Add(1, AlnoTo.Direct.Channel.ToolSolidLathe.eSolidToolDir.ODBack.ToString());
            eToolDirs.Add(2, AlnoTo.Direct.Channel.ToolSolidLathe.eSolidToolDir.ID.ToString());
            eToolDirs.Add(3, AlnoTo.Direct.Channel.ToolSolidLathe.eSolidToolDir.IDBack.ToString());
            eToolDirs.Add(4, AlnoTo.Direct.Channel.ToolSolidLathe.eSolidToolDir.Face.ToString());

            ComboListItemBase[] list = new ComboListItemBase[eToolDirs.Count];
            for (int i = 0; i < eToolDirs.Count; i++)
            {
                list[i] = new ComboListItemBase(eToolDirs[i], i, true, "", lorleToLang.Tool_SpindleDirectionHelpText);
            }
            return list;
        }

        /// <summary>
        /// The G95 item is one object placed in both arrays; the full list puts G94 at index 0 and
        /// G95 at index 1, matching the G97/G96 order used for the joint selection in
        /// AddToolInputControls.
        /// </summary>
        private object GetG94G95Values(string feedrateHelpIMG,string G95feedrateHelpIMG,bool getG94G95)
        {
            ComboListItemBase[] list = new ComboListItemBase[2];
            ComboListItemBase[] list1 = new ComboListItemBase[1];
            var o = new ComboListItemBase(lorleToLang.Tool_PerRevolution, "G95", true, G95feedrateHelpIMG, lorleToLang.Tool_FeedTypeRevHelpText);
            list[1] = o;
            list1[0] = o;
            if (getG94G95)
            {
                list[0] = new ComboListItemBase(lorleToLang.Tool_PerMinute, "G94", true, feedrateHelpIMG, lorleToLang.Tool_FeedTypeMinHelpText);
                return list;
            }
            else
            {
                return list1;
            }

        }

        /// <summary>
        /// Opens the tool list dialog for DefaultToolType; on OK the selected row's columns are
        /// copied into the inputs. Errors go both to the message event and to a pop-up.
        /// </summary>
        protected void ToolSelectBtn_Click(object sender, EventArgs e)
        {
            try
            {

                using (ToolDataListForm f6 = new ToolDataListForm(null, DefaultToolType, true))
                {
                    if (f6.ShowDialog() == DialogResult.OK)
                    {
                        List<string> selected = new List<string>();
                        selected.AddRange(f6.SelectedItems as List<string>);

                        SetMAchineTools(selected);
                    }
                }
            }
            catch (Exception ex)
            {
                VELRETOREventClass.EventSetMsgFromCSharpFire(30, 9, 901,
                    lorleToLang.Message_Error + ":\r\n" + PanelName + "\r\n" + ex.Message);
                ShowMessageBoxEventFire(this, new EventArgs(), PanelName, lorleToLang.Message_Error + ":\r\n" + PanelName + "\r\n" + ex.Message);
                
            }
        }

        /// <summary>
        /// The private setter is never called in this class, so the value is the enum default
        /// unless a derived class overrides the property.
        /// </summary>
        public virtual AlnoTo.Direct.Channel.ToolSolid.eToolSolidType DefaultToolType { get; private set; }
        public virtual SELRADOR.MainCtrls.SubPanelNCCode.TechnologyType TechNologyType { get; private set; }

        /// <summary>
        /// Same as the button, but no dialog is shown: GetThisTool picks a row by tool type and
        /// diameter, and that row fills the inputs.
        /// </summary>
        public void AutoToolSelect(double diameter)
        {
            try
            {
                using (ToolDataListForm f6 = new ToolDataListForm(null, DefaultToolType,false))
                {
                    List<string> selected = new List<string>();
                    selected = f6.GetThisTool(DefaultToolType, diameter);

                    SetMAchineTools(selected);
                }
            }
            catch (Exception ex)
            {
                VELRETOREventClass.EventSetMsgFromCSharpFire(30, 9, 901,
                    lorleToLang.Message_Error + ":\r\n" + PanelName + "\r\n" + ex.Message);
                ShowMessageBoxEventFire(this, new EventArgs(), PanelName, lorleToLang.Message_Error + ":\r\n" + PanelName + "\r\n" + ex.Message);
            }
        }

        /// <summary>
        /// The form type, not the control type, decides which column layout of the database row is
        /// used.
        /// </summary>
        private void SetMAchineTools(List<string> selected)
        {
            if (SELRADOR.MainCtrls.OperationListData.GetControlType() == Params.FormTypeEnum.Lathe)
            {
                SetLatheToolInputs(selected);
            }
            else
            {
                SetMillToolsInputs(selected);
            }
        }

        

        #region Depth of Cut

        /// <summary>
        /// An empty address falls back to "DepthOfCut"; the value must be a positive double.
        /// </summary>
        protected InputDataTextBox DepthOfCutTextBox(string iAddress, string iHelpIMG, InputDataBase.eLinkType iLinkType)
        {
            if (iAddress == "")
            {
                iAddress = ESubPAddresses.DepthOfCut.ToString();
            }
            return new InputDataTextBox(iAddress, lorleToLang.DepthOfCut,
                iLinkType, InputDataBase.eTagType.Operation, false, false, false,false, false, iHelpIMG,
                lorleToLang.DepthOfCutHelpText + "\r\n" + lorleToLang.DefaultValueOneCut,
                InputDataTextBox.eValueType.DoubleGT0);
        }
        #endregion

        /// <summary>
        /// A lathe uses the G18 ZX plane with the first axis as diameter; a mill uses G17 XY with
        /// both axes as radius; with no DXF control nothing happens.
        /// </summary>
        protected void SetDXFPlaneLathe(bool isLathe)
        {
            if (dxfControl != null)
            {
                if (isLathe)
                {
                    dxfControl.SetMillLatheType(true, FDXFcontrol.PlaneProperty.G18ZX, FDXFcontrol.DiamProperty.FirstDiam);
                }
                else
                {
                    dxfControl.SetMillLatheType(false, FDXFcontrol.PlaneProperty.G17XY, FDXFcontrol.DiamProperty.BothRadius);
                }
            }
        }

        /// <summary>
        /// Acts only when a DXF control with at least one layer is present; after the first call
        /// changes the layer display, the named layer is switched on.
        /// </summary>
        protected void ShowOnlyThisDXFLayer(string layerVal)
        {
            if (dxfControl != null)
            {
                if (dxfControl.LayerListCount > 0)
                {
                    dxfControl.ShowHideLayer("0", -1);
                    dxfControl.ShowHideLayerOne(layerVal, true);
                }
            }
        }

        #region Feature
        /// <summary>
        /// Returns the registered combo when there is one, and addEvents is then ignored; otherwise
        /// it builds a combo that is not yet in WindowInput, which the caller must add. With
        /// addEvents, FeatureList must already be set, because its collection event is subscribed
        /// here.
        /// </summary>
        protected InputDataComboBox FeatureInputCtrl(bool addEvents)
        {
            if (WindowInput.ContainsKey(ESubPAddresses.FeatureCombo.ToString()))
            {
                return WindowInput[ESubPAddresses.FeatureCombo.ToString()] as InputDataComboBox;
            }

            InputDataComboBox featureCombo = new InputDataComboBox(ESubPAddresses.FeatureCombo.ToString(),
           lorleToLang.Feature, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, GetFeatureValues());
            if (addEvents)
            {
                featureCombo.InputChangeCommittedValue += new SELRADOR.InputData.InputDataComboBox.InputChangeEvent(FeatureCombo_InputChangeCommittedValue);

                FeatureList.List.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(FEatureList_Changed);
            }

            return featureCombo;
        }

        protected bool IsFeatureCtrlAdded()
        {
            if (WindowInput.ContainsKey(ESubPAddresses.FeatureCombo.ToString()))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Rebuilds the feature combo after the feature list changes. The remembered feature is
        /// refreshed first, while the combo still shows the old selection; then the items are
        /// replaced and a selection index is chosen.
        /// </summary>
        private void FEatureList_Changed(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            try
            {
                if (sender is SELRADOR.SubOpData.DXFPanelInputListItem.FeatureDataList)
                {//all data removed
                    if ((sender as SELRADOR.SubOpData.DXFPanelInputListItem.FeatureDataList).Count == 0)
                    {
                        clickedFeature = null;
                    }
                    else
                    {
                        clickedFeature = GetSelectedFeature();
                    }
                }

                SELRADOR.InputData.InputDataComboBox featureCombo =
                    (WindowInput[ESubPAddresses.FeatureCombo.ToString()] as SELRADOR.InputData.InputDataComboBox);

                SELRADOR.InputData.ComboListItemBase[] oldFeatureDataList
                   = featureCombo.DataValue as SELRADOR.InputData.ComboListItemBase[];

                SELRADOR.InputData.ComboListItemBase[] newFeatureDataList
                    = GetFeatureValues() as SELRADOR.InputData.ComboListItemBase[];

                int newIndex = featureCombo.SelectedIndex;

                if (newFeatureDataList != null && oldFeatureDataList != null)
                {
                    featureCombo.DataValue = newFeatureDataList;
                    // Example: the old list had 3 items and the new one has 2; the combo selects
                    // the index of the remembered feature in the new list, and a result of -1
                    // leaves the selection as it is.
                    if (oldFeatureDataList.Length != newFeatureDataList.Length && oldFeatureDataList.Length == (newFeatureDataList.Length + 1))
                    {
                        newIndex = FeatureList.GetIndex(clickedFeature);
                    }
                }
                else if (newFeatureDataList != null && oldFeatureDataList == null)
                {
                    featureCombo.DataValue = newFeatureDataList;
                    newIndex = FeatureList.GetIndex(clickedFeature);
                }
                else
                {
                    // The new list is empty (GetFeatureValues returned null), so the combo is
                    // cleared and nothing is selected.
                    featureCombo.DataValue = newFeatureDataList;
                    newIndex = -1;
                }

                if (newIndex > -1)
                {
                    featureCombo.SelectedIndex = newIndex;
                }
            }
            catch (Exception)
            {
                myMessage.SetMessage(PanelName, "Error occured, when FeatureList changed!", 600);
                ShowMessageBoxEventFire(this, new EventArgs(), PanelName, "Error occured, when FeatureList changed!");
            }
        }

        /// <summary>
        /// Resolves the combo's current item into a feature with the mill axes and origin point;
        /// any error text is shown through a pop-up and the result may be null.
        /// </summary>
        protected InputDataFeature GetSelectedFeature()
        {
            DXFPanelInputListItem.CalcGrapObj calcg = new SubOpData.DXFPanelInputListItem.CalcGrapObj(FirstAxis, SecondAxis, OrigoPoint);
            string error = "";
            InputDataFeature ret = calcg.GetSelectedFeature(WindowInput[ESubPAddresses.FeatureCombo.ToString()], FeatureList, ref error);
            SendErrMsg(error);
            return ret;
        }

        /// <summary>
        /// Each item shows the feature name and carries the feature's Address as its value; returns
        /// null, not an empty array, when there is no list or it is empty.
        /// </summary>
        private object GetFeatureValues()
        {
            if (FeatureList != null)
            {
                if (FeatureList.Count > 0)
                {
                    SELRADOR.InputData.ComboListItemBase[] values = new SELRADOR.InputData.ComboListItemBase[FeatureList.Count];

                    for (int i = 0; i < FeatureList.Count; i++)
                    {
                        SELRADOR.InputData.ComboListItemBase item = new SELRADOR.InputData.ComboListItemBase(
                            FeatureList.GetElement(i).FeatureName, FeatureList.GetElement(i).Address,true, DXFPanelInputListItem.DXFPanelInput.dxfHelpIMG, "");
                        values[i] = item;
                    }

                    return values;
                }
            }

            return null;

        }

        private void FeatureCombo_InputChangeCommittedValue(object sender, EventArgs e)
        {
            ShowSelectedFeature();
        }

        /// <summary>
        /// Resets every DXF item to black, then colours the geometry and marker lists of the chosen
        /// feature and clears the DXF selection; this is skipped when there is no feature or
        /// control, or when the reset fails.
        /// </summary>
        protected void ShowSelectedFeature()
        {
            try
            {
                clickedFeature = GetSelectedFeature();
                if (clickedFeature != null && dxfControl != null && dxfControl.ResetDxfColorItems(Color.Black))
                {

                    ShowGraphList(InputDataFeature.ETags.GeomList, clickedFeature);
                    ShowGraphList(InputDataFeature.ETags.MarkList1, clickedFeature);

                    dxfControl.DeselectDxfItems(true);
                }
            }
            catch (Exception)
            {
                string errorMsg = "Set Selected DXF objects error";
                myMessage.SetMessage(PanelName, errorMsg, 600);
                ShowMessageBoxEventFire(this, new EventArgs(), PanelName, errorMsg);
            }
        }

        /// <summary>
        /// The base version returns false, so the marker and Z-height methods return their empty
        /// defaults unless a derived panel overrides this.
        /// </summary>
        public virtual bool IsFeatureSelected()
        {
            return false;
        }

        /// <summary>
        /// GetGrapListByTag fills both id lists and both colours by ref for the given tag; each
        /// list is then mapped to graph objects and coloured separately.
        /// </summary>
        private void ShowGraphList(InputDataFeature.ETags iFeatureGraphList, InputDataFeature iClickedFeature)
        {
            Color graphColor = Color.Black;
            Color graphColor1 = Color.Black;
            List<DXFPanelInputListItem.DXFGraphObjData> geometryDXFGraphObjList = null;
            List<DXFPanelInputListItem.DXFGraphObjData> markerDXFGraphObjList = null;

            iClickedFeature.GetGrapListByTag(iFeatureGraphList, ref geometryDXFGraphObjList, ref graphColor,
                ref markerDXFGraphObjList, ref graphColor1);

            //Geometry 1
            List<GraphObject> objLis = GetGraphObjListFromId(geometryDXFGraphObjList, FullDXFGraphObjList);
            SetDXFColorItems(graphColor, objLis,geometryDXFGraphObjList,dxfControl);

            //Markers GraphObj
            List<GraphObject> objLis2 = GetGraphObjListFromId(markerDXFGraphObjList, FullDXFGraphObjList);
            SetDXFColorItems(graphColor1, objLis2,markerDXFGraphObjList,dxfControl);
        }

        /// <summary>
        /// Ids are indexes into the full graph list; mapping happens only when the full list is at
        /// least as long as the id list, and an id out of range is reported while the objects found
        /// so far are returned.
        /// </summary>
        protected List<GraphObject> GetGraphObjListFromId(List<DXFPanelInputListItem.DXFGraphObjData> tempdXFGraphObjList,
            List<GraphObject> iFullDXFGraphObjList)
        {
            List<GraphObject> ret = new List<TelmeDor.DxfConverter.GraphObject>();
            try
            {
                if (tempdXFGraphObjList != null)
                {
                    if (iFullDXFGraphObjList.Count >= tempdXFGraphObjList.Count)
                    {
                        for (int i = 0; i < tempdXFGraphObjList.Count; i++)
                        {
                            ret.Add(iFullDXFGraphObjList[tempdXFGraphObjList[i].GraObjId]);
                        }
                    }
                }
            }
            catch (Exception)
            { 
                string errorMsg = lorleToLang.Message_DXFGetGraphObjError+"\r\n"+lorleToLang.Message_Contact;
                myMessage.SetMessage(PanelName, errorMsg, 600);
                ShowMessageBoxEventFire(this, new EventArgs(), PanelName, errorMsg);
            }
            return ret;
        }

        /// <summary>
        /// When the selection holds as many objects as the whole drawing, the entire drawing is
        /// recoloured in one call; otherwise items are coloured one by one, and a failure is shown
        /// only in debug builds.
        /// </summary>
        public void SetDXFColorItems(Color graphColor2, List<GraphObject> objLis2, List<SubOpData.DXFPanelInputListItem.DXFGraphObjData> tempdXFGraphObjList, FDXFcontrol iDxfCTRL)
        {            
            if (objLis2 != null)
            {
                if (objLis2.Count > 0)
                {
                    if (objLis2.Count == FullDXFGraphObjList.Count)
                    {
                        iDxfCTRL.ResetDxfColorItems(graphColor2);
                    }
                    else
                    {
                        if (iDxfCTRL.SetDxfColorItems(graphColor2, objLis2) == false)
                        {
                            if (tempdXFGraphObjList != null && tempdXFGraphObjList.Count > 0)
                            {
                                if (Config.GetDebug)
                                { ShowMessageBoxEventFire(this, new EventArgs(), PanelName, "SetDXFColor Error!"); }
                            }
                        }
                    }
                }
            }
        }
        #endregion

        //*Marker code*
        public string GetMarkerCodeForKEKO()
        {
            // Only in multi-marker mode: the call number is the count of markers in earlier
            // features plus one, e.g. earlier features with 3 and 2 markers give call 6.
            string markerCode = "";

            if (IsFeatureSelected())
            {
                InputDataFeature feature = GetSelectedFeature();
                if (feature.ContainsMarker())
                {
                    if (!feature.SingleMarkerMode)
                    {
                        int index = GetMarkerStartIndex()+1;
                        markerCode = GetCallMarkerCode(index);
                    }
                }
            }

            return markerCode;
        }

        /// <summary>
        /// In single-marker mode the caller supplies the marker number; the code ends with a line
        /// break, unlike the multi-marker form.
        /// </summary>
        public string GetSingleMarkerCodeForKEKO(int markerIndex)
        {
            if(GetSingleMarkerMode())
            {
            return GetCallMarkerCode(markerIndex) + "\r\n" ;
            }

            return "";
        }

        /// <summary>
        /// Emits the Z-height call only when the selected feature has Z measurement switched on.
        /// </summary>
        public string GetSingleMarkerZHeightCodeForKEKO(int markerZHeightIndex)
        {
            if (GetZHeightMode())
            {
                return GetCallZHeightCode(markerZHeightIndex);
            }

            return "";
        }

        /// <summary>
        /// The call code is built from the marker number and the selected feature's name.
        /// </summary>
        private string GetCallMarkerCode(int markerId)
        {
            InputDataFeature theFeature = GetSelectedFeature();
            SubOpData.Marker.MarkerGCode mg = new SELRADOR.SubOpData.Marker.MarkerGCode();
            return mg.GetCallMarkerCode(markerId, theFeature.FeatureName);
        }

        private string GetCallZHeightCode(int markerId)
        {
            InputDataFeature theFeature = GetSelectedFeature();
            SubOpData.Marker.MarkerGCode mg = new SELRADOR.SubOpData.Marker.MarkerGCode();
            return mg.GetCallZHeightCode(markerId, theFeature.FeatureName);
        }

        /// <summary>
        /// True only when a feature is selected, it has markers and its single-marker flag is set.
        /// </summary>
        public bool GetSingleMarkerMode()
        {
            if (IsFeatureSelected())
            {
                InputDataFeature feature = GetSelectedFeature();
                if (feature.ContainsMarker())
                {
                    if (feature.SingleMarkerMode)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public bool GetZHeightMode()
        {
            if (IsFeatureSelected())
            {
                InputDataFeature feature = GetSelectedFeature();
                if (feature.ZmeasMode)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Walks the feature list in order, adding the marker counts of features that carry markers
        /// until the selected feature is reached; the result is 0 when no feature is selected.
        /// </summary>
        public int GetMarkerStartIndex()
        {
            int result=0;
            if (IsFeatureSelected())
            {
                if (FeatureList.List != null)
                {
                    InputDataFeature selectedFeat = GetSelectedFeature();

                    foreach (InputDataFeature feature in FeatureList.List)
                    {
                        if (feature.ContainsMarker())
                        {
                            if (feature == selectedFeat)
                            {
                                break;
                            }
                            result += feature.MarkersCount;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Like GetMarkerStartIndex, but counts the separated geometries of earlier features that
        /// have Z measurement switched on.
        /// </summary>
        public int GetMarkerZHeightIndex()
        {
            int result = 0;
            if (IsFeatureSelected())
            {
                if (FeatureList.List != null)
                {
                    InputDataFeature selectedFeat = GetSelectedFeature();

                    foreach (InputDataFeature feature in FeatureList.List)
                    {
                        if (feature.ZmeasMode)
                        {
                            if (feature == selectedFeat)
                            {
                                break;
                            }
                            result += feature.SeparatedGeometries.Count;
                        }
                    }
                }
            }
            return result;
        }

        //**Contour GCodes

        public List<List<string>> GetSelectedFeatureContourGCodes(bool trueSpline)
        {
            // A null start point is passed, so the contours are sorted by end distance but kept in
            // their own direction, and the caller gets no exit point back.
            InputDataFeature selectedFea = GetSelectedFeature();

            SubOpData.ContourPanelInputlistItem.MyVector startPoint = null;

            return GetThisFeatureContourGCodes(selectedFea, trueSpline, false, null, ref startPoint);
        }

        /// <summary>
        /// Converts each separated geometry of the feature into a list of G-code lines, then
        /// reorders the pieces to shorten rapid moves. startPoint is read as the entry point and
        /// replaced with the exit point, so consecutive calls can chain. Returns null after
        /// reporting an exception.
        /// </summary>
        protected List<List<string>> GetThisFeatureContourGCodes 
            (InputDataFeature selectedFea,bool trueSpline,bool layerFeed,
            SortedList<string, int> dXFLayerFeeds, ref SubOpData.ContourPanelInputlistItem.MyVector startPoint)
        {
            List<List<string>> ret=null;
            try
            { 
            List<List<string>> featureContourFullList = new List<List<string>>();

            DXFPanelInputListItem.CalcGrapObj calcg = null;
            // Turning cycles work in the working-axis/first-axis plane; milling uses the first and
            // second axes.
            if (TurningCycle)
            {
                calcg = new SubOpData.DXFPanelInputListItem.CalcGrapObj(WorkingAxis, FirstAxis, OrigoPoint);
            }
            else
            {
                calcg = new SubOpData.DXFPanelInputListItem.CalcGrapObj(FirstAxis, SecondAxis, OrigoPoint);
            }
            if (selectedFea != null)
            {
                if (selectedFea.SeparatedGeometries != null)
                {
                    for (int i = 0; i < selectedFea.SeparatedGeometries.Count; i++)
                    {
                        DoublePoint grapObjMarkerCenterP = new DoublePoint();
                        grapObjMarkerCenterP.X = 0;
                        grapObjMarkerCenterP.Y = 0;

                        calcg.GetMarkerCenterPoint(ref grapObjMarkerCenterP, selectedFea, FullDXFGraphObjList);

                        string extraMsg = "";

                        List<string> featureContourGCodes = calcg.GetThisGraphObjListGCode(
                            selectedFea.SeparatedGeometries[i], FullDXFGraphObjList, grapObjMarkerCenterP,
                            dxfControl, trueSpline,ref extraMsg,layerFeed,dXFLayerFeeds);

                        SendErrMsg(extraMsg);

                        featureContourFullList.Add(featureContourGCodes);                        
                    }
                }

            }

            ret = GetShorterRapidMovements(featureContourFullList,ref startPoint);
            }
            catch (Exception ex)
            {
                string errorMsg = System.Reflection.MethodBase.GetCurrentMethod().Name +" error: " + ex.Message;
                myMessage.SetMessage(PanelName, errorMsg, 600);
                ShowMessageBoxEventFire(this, new EventArgs(), PanelName, errorMsg+"\r\n"+lorleToLang.Message_Contact);
            }
            return ret;
        }

        /// <summary>
        /// Greedy nearest-next ordering. Each round picks, among the remaining pieces, the one
        /// whose end point (entered in reverse) or start point is closest to the current point. A
        /// closed piece can also be rotated to begin at its nearest vertex. The chosen piece is
        /// moved to the result and its exit point becomes the current point, until nothing is left.
        /// </summary>
        private List<List<string>> GetShorterRapidMovements(List<List<string>> featureContourFullList,
            ref SubOpData.ContourPanelInputlistItem.MyVector startPoint)
        {
            List<List<string>> sortedfeatureContourFullList = new List<List<string>>();

            SubOpData.ContourPanelInputlistItem.MyVector currentpoint = new SubOpData.ContourPanelInputlistItem.MyVector();
            if (startPoint != null)
            {
                currentpoint.x = startPoint.x;
                currentpoint.y = startPoint.y;
            }

            while (featureContourFullList.Count>0)
            {
                int shortestlistid = 0;
                SubOpData.ContourPanelInputlistItem.MyVector shortestpoint 
                    = new SubOpData.ContourPanelInputlistItem.MyVector();
                bool reverse = true;

                for (int i = 0; i < featureContourFullList.Count; i++)
                {
                    // A closed piece (same start and end) may be entered at any vertex; an open
                    // piece can only be entered at its start or, reversed, at its end.
                    bool SamePos=CheckSamePos(featureContourFullList[i]);

                    
                    // The first piece sets the initial best candidate, its end point, which the
                    // other pieces then have to beat.
                    if (i == 0)
                    {
                        int lastLineIndex = featureContourFullList[i].Count - 1;
                        shortestpoint = GetThisLastXY(featureContourFullList[i], lastLineIndex);

                        if (startPoint != null)
                        {
                            if (SamePos)
                            {
                                int tmpshpsind = -1;
                                for (int j = 0; j < featureContourFullList[i].Count - 1; j++)
                                {
                                    
                                    SubOpData.ContourPanelInputlistItem.MyVector tmpsstpoint =
                                   GetThisLastXY(featureContourFullList[i], j);

                                    if (UpdateShortestPoint(tmpsstpoint,currentpoint,shortestpoint))
                                    {
                                       
                                            shortestpoint = tmpsstpoint;
                                            tmpshpsind = j;
                                       
                                    }
                                }


                                // A vertex at index 0 is the piece's own start, so only a later
                                // vertex rotates the list; shiftBy is the next index because
                                // ReorderList starts the body after that vertex.
                                if (tmpshpsind > 0)
                                {
                                    tmpshpsind++;
                                    featureContourFullList[i] = ReorderList(featureContourFullList[i], tmpshpsind);
                                }
                            }
                            else
                            {
                                SubOpData.ContourPanelInputlistItem.MyVector tmpsstpoint =
                                  GetThisLastXY(featureContourFullList[i], 0);

                                if (UpdateShortestPoint(tmpsstpoint, currentpoint, shortestpoint))
                                {
                                    shortestpoint = tmpsstpoint;
                                    reverse = false;
                                }
                            }
                        }

                        shortestlistid = i;
                    }
                    else
                    {
                        int lastLineIndex = featureContourFullList[i].Count - 1;
                        if (((GetThisLastXY(featureContourFullList[i], lastLineIndex)) - currentpoint).Length <
                            ((shortestpoint) - currentpoint).Length)
                        {
                            reverse = true;
                            shortestpoint = GetThisLastXY(featureContourFullList[i], lastLineIndex);
                            shortestlistid = i;
                        }

                        if (startPoint != null)
                        {
                            if (SamePos)
                            {
                                int tmpshpsind = -1;
                                for (int j = 0; j < featureContourFullList[i].Count-1; j++)
                                {

                                    SubOpData.ContourPanelInputlistItem.MyVector tmpsstpoint =
                                   GetThisLastXY(featureContourFullList[i], j);

                                    if (UpdateShortestPoint(tmpsstpoint, currentpoint, shortestpoint))
                                    {
                                        shortestpoint = tmpsstpoint;
                                        tmpshpsind = j;
                                        shortestlistid = i;
                                    }
                                }

                                if (tmpshpsind > 0)
                                {
                                    tmpshpsind++;
                                    featureContourFullList[i] = ReorderList(featureContourFullList[i], tmpshpsind);
                                }
                            }
                            else
                            {
                                SubOpData.ContourPanelInputlistItem.MyVector tmpsstpoint =
                                  GetThisLastXY(featureContourFullList[i], 0);

                                if (UpdateShortestPoint(tmpsstpoint, currentpoint, shortestpoint))
                                {
                                    reverse =false;
                                    shortestpoint = tmpsstpoint;
                                    shortestlistid = i;
                                }
                            }
                        }
                    }


                }

                // Without a start point, pieces are never reversed; they are only ordered by how
                // close they are.
                if (startPoint == null)
                {
                    reverse = false ;
                }

                UpdateSortList(ref currentpoint, ref sortedfeatureContourFullList, ref featureContourFullList, shortestlistid,
                    reverse);

                shortestlistid = 0;
            }

            if (startPoint != null)
            {
                startPoint = currentpoint;
            }

            return sortedfeatureContourFullList;
        }

        /// <summary>
        /// Rotates a closed contour. Example: lines L0..L4 with shiftBy 3 give L3 L4 L1 L2,
        /// dropping the start line L0, then insert first a line built from the new last line's
        /// words without F, R, I, J and with G set to 0, a rapid to the new start. The input list
        /// is overwritten with the result as well.
        /// </summary>
        private List<string> ReorderList(List<string> list,int shiftBy)
        {
            List<string> retlist=new List<string>();
            retlist=list.GetRange(shiftBy, list.Count - shiftBy);
            retlist.AddRange(list.GetRange(1, shiftBy-1));

            string tmpMsgs = "";
            SortedList<string, double> ncWordsSorted=Reader.GetNCWordsSortedList(Reader.BuildNCWordList(retlist, retlist.Count-1, retlist.Count-1, ref tmpMsgs));
            if(ncWordsSorted.ContainsKey("F")){
                ncWordsSorted.Remove("F");
            }
            if(ncWordsSorted.ContainsKey("R")){
                ncWordsSorted.Remove("R");
            }
            if(ncWordsSorted.ContainsKey("I")){
                ncWordsSorted.Remove("I");
            }
            if(ncWordsSorted.ContainsKey("J")){
                ncWordsSorted.Remove("J");
            }
            if (ncWordsSorted.ContainsKey("G"))
            {
                ncWordsSorted["G"] = 0;
            }
            retlist.Insert(0, Reader.JoinNCWord(ncWordsSorted));
           
            list.RemoveRange(0, list.Count);
            list.AddRange(retlist);

            return retlist;
        }

        /// <summary>
        /// Strictly closer only, so on a tie the earlier candidate stays.
        /// </summary>
        private bool UpdateShortestPoint(SubOpData.ContourPanelInputlistItem.MyVector startposToCheck,
            SubOpData.ContourPanelInputlistItem.MyVector currentpoint,
            SubOpData.ContourPanelInputlistItem.MyVector shortestpoint)
        {
            if ((startposToCheck - currentpoint).Length < (shortestpoint - currentpoint).Length)
            {                
                return true;
            }

            return false;
        }

        /// <summary>
        /// Needs more than two lines; compares the first and last lines' first-axis and second-axis
        /// values rounded to 2 places, and returns false when there is no second-axis name.
        /// </summary>
        private bool CheckSamePos(List<string> list)
        {
            string error = "";

            if (list.Count > 2)
            {
                SortedList<string, double> startpos = new SortedList<string, double>();
                SortedList<string, double> endpos = new SortedList<string, double>();
                startpos = Reader.GetNCWordsSortedList(Reader.BuildNCWordList(list, 0, 0, ref error));
                endpos = Reader.GetNCWordsSortedList(Reader.BuildNCWordList(list, list.Count - 1, list.Count - 1, ref error));

                if (Reader.Rounder(startpos[FirstAxis],2) == Reader.Rounder(endpos[FirstAxis],2))
                {
                    if (SecondAxis != null && SecondAxis.Length > 0 && Reader.Rounder(startpos[SecondAxis],2) 
                        == Reader.Rounder(endpos[SecondAxis],2))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// A reversed piece is entered at its old end, so the current point becomes its old first
        /// point; a forward piece leaves the current point at its last line. The piece is then
        /// removed from the work list.
        /// </summary>
        private void UpdateSortList(ref SubOpData.ContourPanelInputlistItem.MyVector currentpoint, 
            ref List<List<string>> sortedfeatureContourFullList, ref List<List<string>> featureContourFullList, 
            int listId, bool reverse)
        {
            int selectedLineIndex = 0;
            if (!reverse)
            {
                selectedLineIndex = featureContourFullList[listId].Count - 1;
            }

            currentpoint = GetThisLastXY(featureContourFullList[listId], selectedLineIndex);

            if (reverse)
            {
                sortedfeatureContourFullList.Add(ReverseThisLine(featureContourFullList[listId]));
            }
            else
            {
                sortedfeatureContourFullList.Add(featureContourFullList[listId]);
            }
            featureContourFullList.RemoveAt(listId);
        }

        /// <summary>
        /// Returns null after reporting any exception, so callers get no point for that line.
        /// </summary>
        private SubOpData.ContourPanelInputlistItem.MyVector GetThisLastXY(List<string> list,int lineID)
        {
            SubOpData.ContourPanelInputlistItem.MyVector ret = null;
            try
            {
                string tmpmyMessage = "";
                ret = GetOneLineLastXY(list, lineID, ref tmpmyMessage);
            }
            catch (Exception)
            {
                string errorMsg="GetLastXYError";
                myMessage.SetMessage(PanelName, errorMsg, 600);
                ShowMessageBoxEventFire(this, new EventArgs(), PanelName, errorMsg+"\r\n"+lorleToLang.Message_Contact);
            }
            return ret;
        }

        private SubOpData.ContourPanelInputlistItem.MyVector GetOneLineLastXY(List<string> list, int lineID,
            ref string errmsg)
        {
            System.Collections.Generic.SortedList<string, double> tempVals = new System.Collections.Generic.SortedList<string, double>();
            SubOpData.ContourPanelInputlistItem.MyVector ret = null;

            tempVals = Reader.GetNCWordsSortedList(Reader.BuildNCWordList(list, lineID, lineID, ref errmsg));
            SendErrMsg(errmsg);
            if (list.Count == 2)
            {
                if (tempVals["G"] == 2 || tempVals["G"] == 3)
                {
                    if (!tempVals.ContainsKey(FirstAxis) && !tempVals.ContainsKey(SecondAxis))
                    {
                        errmsg = "";
                        if (TurningCycle)
                        {
                            SortedList<string, double> Vals = new SortedList<string, double>();
                            Vals = Reader.GetNCWordsSortedList(Reader.BuildNCWordList(list, (1 - lineID), (1 - lineID), ref errmsg));
                            SendErrMsg(errmsg);
                            ret = new SubOpData.ContourPanelInputlistItem.MyVector(Vals[WorkingAxis], Vals[FirstAxis]);
                        }
                        else
                        {
                            SortedList<string, double> Vals = new SortedList<string, double>();
                            Vals = Reader.GetNCWordsSortedList(Reader.BuildNCWordList(list, (1 - lineID), (1 - lineID), ref errmsg));
                            ret = new SubOpData.ContourPanelInputlistItem.MyVector(Vals[FirstAxis], Vals[SecondAxis]);
                        }
                        SendErrMsg(errmsg);
                        return ret;
                    }
                }
            }

            // Turning returns (working axis, first axis), matching the plane chosen in
            // GetThisFeatureContourGCodes; milling returns (first axis, second axis).
            if (TurningCycle)
            {
                ret = new SubOpData.ContourPanelInputlistItem.MyVector(tempVals[WorkingAxis], tempVals[FirstAxis]);
            }
            else
            {
                ret = new SubOpData.ContourPanelInputlistItem.MyVector(tempVals[FirstAxis], tempVals[SecondAxis]);
            }

            return ret;
        }

        /// <summary>
        /// Parses every line into a ContourLine, lets ReverseContour run the path backwards and
        /// joins the lines back into NC text.
        /// </summary>
        private List<string> ReverseThisLine(List<string> line)
        {
            List<string> ret = new List<string>();

            string tmpMyMessage = "";
            System.Collections.Generic.SortedList<string, double> tmpNCWordList = new System.Collections.Generic.SortedList<string, double>();
            ContourPanelInputlistItem.ContourLine contourLine = null;

            List<ContourPanelInputlistItem.ContourLine> tmpProfileLines = new List<ContourPanelInputlistItem.ContourLine>();
            for (int lineID = 0; lineID < line.Count; lineID++)
            {
                contourLine = new ContourPanelInputlistItem.ContourLine(Reader.GetNCWordsSortedList(Reader.BuildNCWordList(line, lineID, lineID, ref tmpMyMessage)), ContourPanelInputlistItem.ContourLine.LineType.Default);

                tmpProfileLines.Add(contourLine);
            }

            ContourPanelInputlistItem.ReverseContour profileRev = new ContourPanelInputlistItem.ReverseContour(tmpProfileLines, 40d, FirstAxis, SecondAxis);
            tmpProfileLines = profileRev.ReverseThisContour(tmpProfileLines, 40d);

            return Reader.JoinNCWord(tmpProfileLines);
        }

        //thread

        protected void AddThreadInputControls()
        {
            // Builds the thread selection: internal or external (C0 or C1), thread type and
            // nominal size. Changing the type reloads the sizes, and choosing a size or side fills
            // the dimension inputs through StandardCombo_InputChangeCommittedValue.
            InputDataComboBox t5ThrData = new InputDataComboBox(SELRADOR.SubOpData.ThreadPanelInputListItem.ThreadDatas.EAddresses.InSideOutSide.ToString(),
                lorleToLang.IntExtThread, InputDataBase.eLinkType.NCDirectAddress,
                InputDataBase.eTagType.Operation, new SELRADOR.InputData.ComboListItemBase[]{
                new ComboListItemBase(lorleToLang.InternalThread, "C0", true, "Thread_Internal", lorleToLang.InternalThreadHelpText),
                new ComboListItemBase(lorleToLang.ExternalThread, "C1", true, "Thread_External", lorleToLang.ExternalThreadHelpText)});
            t5ThrData.InputChangeValue += new SELRADOR.InputData.InputDataComboBox.InputChangeEvent(StandardCombo_InputChangeCommittedValue);
            AddInputControl(t5ThrData);

            SubOpData.ThreadPanelInputListItem.ThreadDatas t5TData = new SELRADOR.SubOpData.ThreadPanelInputListItem.ThreadDatas();
            InputDataComboBox t5ThrType = new InputDataComboBox(SELRADOR.SubOpData.ThreadPanelInputListItem.ThreadDatas.EAddresses.ThreadType.ToString(),
               lorleToLang.Type, InputDataBase.eLinkType.NCNOTDirectAddress, InputDataBase.eTagType.Operation, t5TData.GetThreadTypes());
            t5ThrType.InputChangeValue += new SELRADOR.InputData.InputDataComboBox.InputChangeEvent(ThreadCombo_InputChangeCommittedValue);
            AddInputControl(t5ThrType);

            InputDataComboBox t5StandardSize = new InputDataComboBox(SELRADOR.SubOpData.ThreadPanelInputListItem.ThreadDatas.EAddresses.Standard.ToString(),
                lorleToLang.Thread_NominalSize, InputDataBase.eLinkType.NCNOTDirectAddress,
                InputDataBase.eTagType.Operation, new SELRADOR.InputData.ComboListItemBase[]{
                new ComboListItemBase("Standard", "Standard", true, "None", "")});
            t5StandardSize.InputChangeCommittedValue += new SELRADOR.InputData.InputDataComboBox.InputChangeEvent(StandardCombo_InputChangeCommittedValue);
         
            AddInputControl(t5StandardSize);          
        }

        /// <summary>
        /// Fills pitch, nominal size, core size and depth from the standard table once a real size
        /// is chosen; the "Standard" placeholder, or no selection, leaves the inputs alone.
        /// Exceptions are reported through a pop-up.
        /// </summary>
        private void StandardCombo_InputChangeCommittedValue(object sender, EventArgs e)
        {
            try
            {
                InputDataBase ic = null;

                if (IsSelectedItemComoListItemBase(sender, e, ref ic))
                {
                    SubOpData.ThreadPanelInputListItem.ThreadDatas tdata = new SELRADOR.SubOpData.ThreadPanelInputListItem.ThreadDatas();

                    InputDataComboBox cb_t5ThrType = GetThreadTypeCombo();
                    InputDataComboBox cb_t5StandardSize = GetThreadStandardsCombo();


                    if (cb_t5StandardSize.SelectedItem == null || cb_t5StandardSize.SelectedItem.Text.ToLower() == "standard")
                    {
                        return;
                    }

                    SortedList<string, double> tValues = tdata.GetStandardThreadValues
                        (cb_t5ThrType.NCWord, cb_t5StandardSize.SelectedItem.Text, true);

                    bool isExternalThread = GetThreadisExternal();


                    //Pitch
                    string tProp = SubOpData.ThreadPanelInputListItem.ThreadDatas.EThreadValues.Pitch.ToString();
                    SetThreadNCValue(tProp, tValues, GetPicthOfThreadAddress());

                    //NominalSize
                    tProp = SubOpData.ThreadPanelInputListItem.ThreadDatas.EThreadValues.NominalSize.ToString();
                    SetThreadNCValue(tProp, tValues, GetNominalSizeAddress(isExternalThread));

                    //Core Size
                    tProp = SubOpData.ThreadPanelInputListItem.ThreadDatas.EThreadValues.MaleMinorDiam.ToString();

                    // Internal threads (C0) use the female minor diameter as core size when the
                    // table has it; otherwise the male minor diameter is used.
                    if (WindowInput.ContainsKey(ThreadPanelInputListItem.ThreadDatas.EAddresses.InSideOutSide.ToString())
                        && WindowInput[ThreadPanelInputListItem.ThreadDatas.EAddresses.InSideOutSide.ToString()].NCWord == "C0")
                    {
                        if (tValues.ContainsKey(SELRADOR.SubOpData.ThreadPanelInputListItem.ThreadDatas.EThreadValues.FemaleMinorDiam.ToString()))
                        {
                            tProp = SELRADOR.SubOpData.ThreadPanelInputListItem.ThreadDatas.EThreadValues.FemaleMinorDiam.ToString();
                        }
                    }
                    SetThreadNCValue(tProp, tValues, GetCoreSizeAddress(isExternalThread));

                    //Depth of thread
                    string t5Dep = GetDepthOfThreadAddress();
                    // Depth is filled only when the derived panel supplies an address for it.
                    if (t5Dep != "")
                    {
                        tProp = SubOpData.ThreadPanelInputListItem.ThreadDatas.EThreadValues.MaleDepth.ToString();
                        SetThreadNCValue(tProp, tValues, t5Dep);
                    }
                }

            }
            catch (Exception)
            {
                string errorMsg = "Set threaddata error";
                myMessage.SetMessage(PanelName, errorMsg, 600);
                ShowMessageBoxEventFire(this, new EventArgs(), PanelName, errorMsg);
            }

        }

        /// <summary>
        /// Only the C0 selection counts as internal; a panel without the side combo is treated as
        /// external.
        /// </summary>
        protected bool GetThreadisExternal()
        {
            if (WindowInput.ContainsKey(ThreadPanelInputListItem.ThreadDatas.EAddresses.InSideOutSide.ToString())
                       && WindowInput[ThreadPanelInputListItem.ThreadDatas.EAddresses.InSideOutSide.ToString()].NCWord == "C0")
            {
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// These hooks return "" in the base class; derived thread panels return their own
        /// addresses. With "" the address is not in WindowInput, so SetThreadNCValue reports it as
        /// not found, except for depth, which is skipped beforehand.
        /// </summary>
        protected virtual string GetPicthOfThreadAddress()
        {
            return "";
        }

        protected virtual string GetNominalSizeAddress(bool isExternalThread)
        {
            return "";
        }

        protected virtual string GetCoreSizeAddress(bool isExternalThread)
        {
            return "";
        }

        protected virtual string GetDepthOfThreadAddress()
        {
            return "";
        }

        /// <summary>
        /// Copies the table value when both the value and the address exist. When MaleDepth is
        /// missing from the table, the depth is derived as |nominal − male minor| / 2, e.g. 10 and
        /// 8.16 give 0.92 before rounding; any other missing value is reported.
        /// </summary>
        private void SetThreadNCValue(string threadProperty, SortedList<string, double> threadValues, string iAddress)
        {
            if (threadValues.ContainsKey(threadProperty) && WindowInput.ContainsKey(iAddress))
            {
                WindowInput[iAddress].NCValue = Reader.CommaToDot(threadValues[threadProperty].ToString());
            }
            else
            {
                if (threadProperty == SubOpData.ThreadPanelInputListItem.ThreadDatas.EThreadValues.MaleDepth.ToString())
                {
                    WindowInput[iAddress].NCValue =
                        Reader.CommaToDot(Reader.Rounder
                        ((Math.Abs(threadValues[ThreadPanelInputListItem.ThreadDatas.EThreadValues.NominalSize.ToString()]
                        - threadValues[ThreadPanelInputListItem.ThreadDatas.EThreadValues.MaleMinorDiam.ToString()])) / 2.0)).ToString();
                }
                else
                {
                    string errorMsg = "Error: " + iAddress + " not found!";
                    myMessage.SetMessage(PanelName, errorMsg, 600);
                    ShowMessageBoxEventFire(this, new EventArgs(), PanelName, errorMsg);
                }
            }
        }

        /// <summary>
        /// When the thread type itself changes, the size list is reloaded, the dependent dimension
        /// inputs are cleared, and the flank angle is set: 60 for metric and UN types, 55 for
        /// Whitworth and BSPP, 0 for the rest.
        /// </summary>
        private void ThreadCombo_InputChangeCommittedValue(object sender, EventArgs e)
        {
            try
            {
                InputDataBase ic = null;

                if (IsSelectedItemComoListItemBase(sender, e, ref ic))
                {
                    InputDataComboBox cb_t5StandardSize = GetThreadStandardsCombo();
                    InputDataComboBox cb_t5ThrType = GetThreadTypeCombo();


                    if (cb_t5ThrType != null && ic == cb_t5ThrType)
                    {
                        SubOpData.ThreadPanelInputListItem.ThreadDatas tdata = new SELRADOR.SubOpData.ThreadPanelInputListItem.ThreadDatas();


                        cb_t5StandardSize.DataValue = tdata.GetThreadStandards(ic.NCWord);

                        if (WindowInput != null)
                        {
                            if (WindowInput.ContainsKey(ThreadPanelInputListItem.ThreadPanelInput.EAddresses.X.ToString()))
                            {
                                WindowInput[ThreadPanelInputListItem.ThreadPanelInput.EAddresses.X.ToString()].NCValue = "";
                            }
                            if (WindowInput.ContainsKey(ThreadPanelInputListItem.ThreadPanelInput.EAddresses.XSTART.ToString()))
                            {
                                WindowInput[ThreadPanelInputListItem.ThreadPanelInput.EAddresses.XSTART.ToString()].NCValue = "";
                            }
                            if (WindowInput.ContainsKey(ThreadPanelInputListItem.ThreadPanelInput.EAddresses.DepthOfThread.ToString()))
                            {
                                WindowInput[ThreadPanelInputListItem.ThreadPanelInput.EAddresses.DepthOfThread.ToString()].NCValue = "";
                            }
                            if (WindowInput.ContainsKey(SELRADOR.SubOpData.DrillPanelInputListItem.DrillingThreadMilling.EAddresses.F.ToString()))
                            {
                                WindowInput[SELRADOR.SubOpData.DrillPanelInputListItem.DrillingThreadMilling.EAddresses.F.ToString()].NCValue = "";
                            }
                            if (WindowInput.ContainsKey(SELRADOR.SubOpData.DrillPanelInputListItem.DrillingThreadMilling.EAddresses.D.ToString()))
                            {
                                WindowInput[SELRADOR.SubOpData.DrillPanelInputListItem.DrillingThreadMilling.EAddresses.D.ToString()].NCValue = "";
                            }
                            if (WindowInput.ContainsKey(SELRADOR.SubOpData.DrillPanelInputListItem.DrillingThreadMilling.EAddresses.X.ToString()))
                            {
                                WindowInput[SELRADOR.SubOpData.DrillPanelInputListItem.DrillingThreadMilling.EAddresses.X.ToString()].NCValue = "";
                            }
                            if (WindowInput.ContainsKey(SubOpDataBase.ToolAddresses.Angle.ToString()))
                            {
                                string angle = "0";
                                if (ic.NCWord == ThreadPanelInputListItem.ThreadDatas.EAddresses.Metric.ToString() ||
                                    ic.NCWord == ThreadPanelInputListItem.ThreadDatas.EAddresses.MetricFine.ToString() ||
                                    ic.NCWord == ThreadPanelInputListItem.ThreadDatas.EAddresses.UNC.ToString() ||
                                    ic.NCWord == ThreadPanelInputListItem.ThreadDatas.EAddresses.UNF.ToString() ||
                                    ic.NCWord == ThreadPanelInputListItem.ThreadDatas.EAddresses.UNEF.ToString())
                                {
                                    angle = "60";
                                }
                                else if (ic.NCWord == ThreadPanelInputListItem.ThreadDatas.EAddresses.WhitWorth.ToString() ||
                                    ic.NCWord == ThreadPanelInputListItem.ThreadDatas.EAddresses.WhitWorthFine.ToString() ||
                                    ic.NCWord == ThreadPanelInputListItem.ThreadDatas.EAddresses.BSPP.ToString())
                                {
                                    angle = "55";
                                }

                                WindowInput[SubOpDataBase.ToolAddresses.Angle.ToString()].NCValue = angle;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                string errorMsg = "Type of thread change error";
                myMessage.SetMessage(PanelName, errorMsg, 600);
                ShowMessageBoxEventFire(this, new EventArgs(), PanelName, errorMsg);
            }
        }

        /// <summary>
        /// Indexed directly, so the Standard combo must be registered; both callers run inside a
        /// try/catch that reports a missing control.
        /// </summary>
        private InputDataComboBox GetThreadStandardsCombo()
        {
            if (WindowInput[SELRADOR.SubOpData.ThreadPanelInputListItem.ThreadDatas.EAddresses.Standard.ToString()] is  SELRADOR.InputData.InputDataComboBox)
            {
                return WindowInput[SELRADOR.SubOpData.ThreadPanelInputListItem.ThreadDatas.EAddresses.Standard.ToString()] as SELRADOR.InputData.InputDataComboBox;
            }
            return null;
        }

        private SELRADOR.InputData.InputDataComboBox GetThreadTypeCombo()
        {
            if (WindowInput[SELRADOR.SubOpData.ThreadPanelInputListItem.ThreadDatas.EAddresses.ThreadType.ToString()] is SELRADOR.InputData.InputDataComboBox)
            {
                return WindowInput[SELRADOR.SubOpData.ThreadPanelInputListItem.ThreadDatas.EAddresses.ThreadType.ToString()] as SELRADOR.InputData.InputDataComboBox;
            } 
            return null;
        }

        //Set inputs from Datalist//

        private void SetMillToolsInputs(List<string> selected)
        {
            // Milling row layout: 0 tool type, 1 tool number, 4 diameter, 5 angle, 7 spindle
            // value, 8 feed. Rows with fewer than 6 columns are ignored, and "0" in columns 7 and
            // 8 means no value.
            if (selected.Count >= 6)
            {
                if (WindowInput.ContainsKey(ToolAddresses.ToolType.ToString()))
                {
                    if (selected[0] != "")
                    {
                        WindowInput[ToolAddresses.ToolType.ToString()].NCValue = Reader.CommaToDot(selected[0]);
                    }
                }

                WindowInput[ToolAddresses.Tool.ToString()].NCValue = Reader.CommaToDot(selected[1]);

                if (selected.Count >= 8)
                {
                    if (selected[7] != "0")//CuttingSpeed
                    {
                        if (WindowInput.ContainsKey(ToolAddresses.Spindle.ToString()))
                        {
                            WindowInput[ToolAddresses.Spindle.ToString()].NCValue = Reader.CommaToDot(selected[7]);
                        }
                    }
                    if (selected[8] != "0")//Feed
                    {
                        if (WindowInput.ContainsKey(ToolAddresses.Feed.ToString()))
                        {
                            WindowInput[ToolAddresses.Feed.ToString()].NCValue = Reader.CommaToDot(selected[8]);
                        }
                    }
                }

                if (WindowInput.ContainsKey(ToolAddresses.Angle.ToString()))
                {
                    if (selected[5] != "")//Angle
                    {
                        WindowInput[ToolAddresses.Angle.ToString()].NCValue = Reader.CommaToDot(selected[5]);
                    }
                }

                if (WindowInput.ContainsKey(ToolAddresses.Diameter.ToString()))
                {
                    if (selected[4] != "")//Diameter
                    {
                        WindowInput[ToolAddresses.Diameter.ToString()].NCValue = Reader.CommaToDot(selected[4]);
                    }
                }
            }
        }

        private void SetLatheToolInputs(List<string> selected)
        {
            // Lathe row layout: 0 tool type, 1 tool number, 5 nose radius (stored in Diameter), 7
            // tool direction index, 8 angle, 9 cutting length; groove panels also take columns 9
            // and 10.
            if (selected.Count >= 6)
            {
                if (WindowInput.ContainsKey(ToolAddresses.ToolType.ToString()))
                {
                    if (selected[0] != "")
                    {
                        WindowInput[ToolAddresses.ToolType.ToString()].NCValue = Reader.CommaToDot(selected[0]);
                    }
                }

                WindowInput[ToolAddresses.Tool.ToString()].NCValue = Reader.CommaToDot(selected[1]);

                if (WindowInput.ContainsKey(ToolAddresses.Diameter.ToString()))
                {
                    WindowInput[ToolAddresses.Diameter.ToString()].NCValue = Reader.CommaToDot(selected[5]);//NoseRadius
                }

                if (selected.Count >= 7)
                {
                    int iVal = 0;
                    // The direction column is an index into the direction combo (see
                    // GetToolDirValues); a value that does not parse leaves the selection as it
                    // is.
                    if (Reader.ToIntFromString(selected[7], ref iVal))
                        if (WindowInput.ContainsKey(ToolAddresses.ToolDirection.ToString()))
                        {
                            (WindowInput[ToolAddresses.ToolDirection.ToString()] as InputDataComboBox).SelectedIndex = iVal;
                        }
                }

                if (WindowInput.ContainsKey(ToolAddresses.Angle.ToString()))
                {
                    if (selected[8] != "")//Angle
                    {
                        WindowInput[ToolAddresses.Angle.ToString()].NCValue = Reader.CommaToDot(selected[8]);
                    }
                }

                if (WindowInput.ContainsKey(ToolAddresses.CutLength.ToString()))
                {
                    if (selected[9] != "")
                    {
                        WindowInput[ToolAddresses.CutLength.ToString()].NCValue = Reader.CommaToDot(selected[9]);
                    }
                }

                FillDiffKeyToolInputs(selected);

            }
        }

        private void FillDiffKeyToolInputs(List<string> selected)
        {
            // Only groove panels take the extra columns, writing into their X and Z inputs, which
            // must be registered.
            if (this is SubOpData.GroovePanelInputListItem.Groove_Roughing || this is SubOpData.GroovePanelInputListItem.Groove_Finishing)
            {
                if (selected[9] != "")
                {
                    WindowInput["X"].NCValue = Reader.CommaToDot(selected[9]);//SideW
                }

                if (selected[10] != "")
                {
                    WindowInput["Z"].NCValue = Reader.CommaToDot(selected[10]);//CutDepth
                }
            }
        }
        //End Set inputs from Datalist//

        public virtual string NCToolandChange(SELRADOR.MachinePostProc.GenerateNCData genData, ToolChange tc, ref bool toolChanged)
        {
            // Emits a tool change only when the tool number differs from the tool already recorded
            // in genData, then records the new tool and sets toolChanged. In mill-turn mode with a
            // Y axis, that axis is sent to 0. When the machine probes at tool call, a probe block
            // follows unless the tool type is a drill.
            string ret = "";


            if (NCToolNumber() != "")
            {
                if (genData.actTool != NCToolNumber())
                {

                    string toolNumber = NCToolNumber();
                    string correction = GetNCToolCorrectionNumber();
                    ret += tc.GetNCToolNumber(genData.nextOpFirstTool, toolNumber, correction);

                    genData.actTool = NCToolNumber();
                   

                    toolChanged = true;

                    if (IsMillTurnMode() && SecondAxis.Length > 0)
                    {
                        ret += "G0 " + SecondAxis + "0\r\n";
                    }

                    if (genData.ToolProbeAtCall.ToolProbeAtCall)
                    {
                        bool getToolProbe = true;
                        if (WindowInput[ToolAddresses.ToolType.ToString()].NCValue.ToLower() 
                            == AlnoTo.Direct.Channel.ToolSolid.eToolSolidType.DRILL.ToString().ToLower())
                        {
                            getToolProbe = false;
                        }

                        if (getToolProbe)
                        {
                            ret += GetToolProbeNCCode(genData);
                        }
                    }
                   
                }
            }

            return ret;

        }

        /// <summary>
        /// End-mill types select the alternative probe method flag and M4 rotation marks a reverse
        /// spindle; genData.actTool, which holds the "T…" text, is passed as the first argument.
        /// </summary>
        private string GetToolProbeNCCode(MachinePostProc.GenerateNCData genData)
        {
            string ret = "";
            string diam = genData.actTool;
            bool anInclMethod = false;
            if (WindowInput[ToolAddresses.ToolType.ToString()].NCValue.ToLower() 
                == AlnoTo.Direct.Channel.ToolSolid.eToolSolidType.END_MILL.ToString().ToLower() ||
                WindowInput[ToolAddresses.ToolType.ToString()].NCValue.ToLower() 
                == AlnoTo.Direct.Channel.ToolSolid.eToolSolidType.MILL_END_CUTTER.ToString().ToLower() || 
                WindowInput[ToolAddresses.ToolType.ToString()].NCValue.ToLower() 
                == AlnoTo.Direct.Channel.ToolSolid.eToolSolidType.END_MILL_CORENER_RAD.ToString().ToLower())
            {
                anInclMethod = true;
            }

            bool isReverse = false;
            if (WindowInput[ToolAddresses.Rotation.ToString()].NCWord == "M4")
            {
                isReverse = true;
            }

            MachinePostProc.ToolProbeNCCode tpNC = new MachinePostProc.ToolProbeNCCode(diam, genData.ToolProbeAtCall.H, genData.ToolProbeAtCall.D, anInclMethod, isReverse, genData.ToolProbeAtCall.ToolProbeAtCall);

            ret += tpNC.GetToolProbeNCCode() + "\r\n";

            return ret;
        }

        /// <summary>
        /// Turning version: only the tool word is written, on its own line, e.g. "T0101 \r\n", and
        /// only when the tool differs from the recorded one.
        /// </summary>
        public string NCToolandChangeTurn(SELRADOR.MachinePostProc.GenerateNCData genData, ref bool toolChanged)
        {
            string machCode = "";


            if (NCToolNumber() != "")
            {
                if (genData.actTool != NCToolNumber())
                {
                    genData.actTool = NCToolNumber();

                    toolChanged = true;
                    machCode += NCToolNumber() + "\r\n";
                }
            }

            return machCode;
        }

        /// <summary>
        /// Touch-probe panels use G1101 instead of G0 for the first-position move; nothing is
        /// emitted when the position is empty or first positions are switched off.
        /// </summary>
        public string GetRapidLine(string firstPos)
        {
            if (firstPos != ""&&myParams.FirstPosEnabled)
            {
                string rapidcode = "G0";

                if (this is TouchProbePanelInput)
                {
                    rapidcode = "G1101";
                }
                return rapidcode + " " + firstPos + "\r\n";
            }
            else
            {
                return "";
            }
        }

        public bool IsHeadHedMachine()
        {
            return SELRADOR.MachinePostProc.Mill5Ax.IsHeadHeadMachine();
        }

        public bool IsTableTableMachine()
        {
            return SELRADOR.MachinePostProc.Mill5Ax.IsTableTableMachine();
        }

        /// <summary>
        /// Builds tool length compensation. In mill-turn mode it writes G43.7 with H and D.
        /// Otherwise the working-axis value comes from the rapid-position words, or I0 when there
        /// are none. Five-axis output sets the rotary axes and the tilted-plane lines around G43 or
        /// G43.1; three-axis output is a single G43 line.
        /// </summary>
        private string GetNCLengthCorrection(List<MachinePostProc.CNCWord> rapidPos, SubOpData.FiveDPanelInputListItem.FiveDDataList trans5AxList,
            SubOpData.FiveDPanelInputListItem.FiveDActTransData fiveDGenerate)
        {
            string machCode = "";
            if (NCToolNumber() != "")
            {
                string millturncode = GetMillTurnCode();
                if (millturncode != "")
                {
                    machCode = machCode + "G43" + millturncode + " H" + NCToolNumber().Substring(1) + " " + NCDiameterCorrection() + "\r\n";
                }
                else
                {
                    string incZero = "I0";
                    string workingAxis = "";
                    if (rapidPos.Count == 0)
                    {
                        workingAxis = incZero;
                    }
                    else
                    {
                        foreach (MachinePostProc.CNCWord machtools in rapidPos)
                        {
                            if (machtools.Address == WorkingAxis)
                            {
                                workingAxis = machtools.Value;

                                break;
                            }
                        }
                    }

                    string tloffm = "";
                    // A five-axis transformation is present: head-head machines use G43.1 after
                    // the rotary moves; the others put G43 before G69.1.
                    if (trans5AxList != null)//5axis
                    {
                        if (Mill5Ax.IsHeadHeadMachine())
                        {
                            tloffm = ".1";
                        }
                        else
                        {
                            machCode = machCode + "G43 H" + GetNCToolCorrectionNumber() + " " + WorkingAxis + workingAxis + "\r\n";
                        }

                        machCode += "G69.1\r\n";

                        // When the first rotary axis may only move at the second axis's zero, the
                        // first axis is parked at 0 if the second axis is not yet at its target,
                        // then the second and first axes are moved in turn. The variable number is
                        // 5040 plus the axis index plus one, e.g. index 4 gives #5045.
                        if (MachinePostProc.myParams.AAxAllowedOnlyAtC0)
                        {
                            string cCompStr = Reader.CommaToDot(trans5AxList.SecondRotaryAxisPos);

                            int adressabc = 5040 + AxS.AxList[AxS.SecondRotaryAxis].Ind + 1;

                            string ifnofFirstAxis = "IF" + Reader.BracketThis(
                                "#" + adressabc + " NE " + cCompStr) + " ";
                            machCode += ifnofFirstAxis + " G0 " + FirstRotaryAxis + "0\r\n";
                            machCode += "G0 " + SecondRotaryAxis + cCompStr + "\r\n";
                            machCode += "G0 " + FirstRotaryAxis + Reader.CommaToDot(trans5AxList.FirstRotaryAxisPos) + "\r\n";
                        }
                        else
                        {
                            machCode += "G0 " + FirstRotaryAxis + Reader.CommaToDot(trans5AxList.FirstRotaryAxisPos) + " " + SecondRotaryAxis + Reader.CommaToDot(trans5AxList.SecondRotaryAxisPos) + "\r\n";
                        }
                    }
                    else if (!Mill5Ax.IsHeadHeadMachine())
                    {
                        machCode = machCode + "G43 H" + GetNCToolCorrectionNumber() + " " + WorkingAxis + workingAxis + "\r\n";
                    }

                    if (tloffm == "")
                    {
                        if (Mill5Ax.IsHeadHeadMachine())
                        {
                            machCode = machCode + "G43 H" + GetNCToolCorrectionNumber() + " " + WorkingAxis + workingAxis + "\r\n";
                        }
                    }
                    else
                    {
                        machCode = machCode + "G43" + tloffm + " H" + GetNCToolCorrectionNumber() + " " + WorkingAxis + incZero + "\r\n";
                    }

                    // After compensation, five-axis output adds the G68 line; table-table and
                    // head-table machines then get G53.6, head-head machines a G0 on the working
                    // axis.
                    if ((trans5AxList != null) && Mill5Ax.Is5AxMachine())
                    {
                        machCode += fiveDGenerate.GetG68XLine(Mill5Ax.IsHeadHeadMachine());
                        if (Mill5Ax.IsTableTableMachine()||Mill5Ax.IsHeadTableMachine())
                        {
                            machCode += "G53.6\r\n";
                        }
                        else
                        {
                            machCode = machCode + "G0 " + WorkingAxis + workingAxis + "\r\n";
                        }
                    }
                }

                return machCode;
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Example: correction number 5 gives "D5"; empty when no tool number is set.
        /// </summary>
        public string NCDiameterCorrection()
        {
            if (NCToolNumber() != "")
            {
                return "D" + GetNCToolCorrectionNumber();
            }
            return "";
        }

        /// <summary>
        /// With a correction box, its value is used when set, otherwise the tool number without the
        /// T. Without the box, the tool number without the T is used, and on a Lathe form type
        /// leading characters are dropped until at most three remain; the trailing space from
        /// NCToolNumber counts as one of them.
        /// </summary>
        public string GetNCToolCorrectionNumber()
        {
            if (WindowInput.ContainsKey(ToolAddresses.Correction.ToString()))
            {
                if ((WindowInput[ToolAddresses.Correction.ToString()].NCWord != ""))
                    return WindowInput[ToolAddresses.Correction.ToString()].NCValue;

                return NCToolNumber().Substring(1);
            }
            else
            {
                string ret = NCToolNumber();
                if (ret != "")
                {
                    ret = ret.Substring(1);
                }
                if (MainCtrls.OperationListData.GetControlType() == Params.FormTypeEnum.Lathe)
                {
                    while (ret.Length > 3)
                    {
                        ret = ret.Substring(1);
                    }
                }
                return ret;
            }
        }

        /// <summary>
        /// Builds the tool block for a panel. Nothing is emitted when there is no tool control or
        /// "current tool" is chosen. Milling order: name message, stop code, reference position on
        /// five-axis machines, plane, tool change, tool stop, feed, spindle, length compensation,
        /// then rotation and coolant. Turn controls hand everything to TurnToolChange.
        /// genData.ToolChanged records whether the tool changed.
        /// </summary>
        public string GetToolNCCode(SELRADOR.MachinePostProc.GenerateNCData genData)
        {
            bool toolChanged = false;

            if (!WindowInput.ContainsKey(ToolAddresses.Tool.ToString()) || CurrentTool())
            {
                return "";
            }

            string programsnippet="";

            programsnippet = programsnippet + "#_MSG=( " + lorleToLang.Name + ": " + PanelName + " )\r\n";

            programsnippet += GetStopSubOpCode(genData.Stop);

            if (!MachineData.GetControlisTurn())
            {
                MachinePostProc.ToolChange ToolChanging = new MachinePostProc.ToolChange(GetNCRotation(),
                    GetNCCoolant(), GetNCFeed());

                SubOpData.FiveDPanelInputListItem.FiveDActTransData fivedGenData 
                    = new SubOpData.FiveDPanelInputListItem.FiveDActTransData(genData.Trans5AxList);

                if (toolChanged || (Mill5Ax.Is5AxMachine()))
                {
                    programsnippet += fivedGenData.GetRefPosLine();
                }

                // A turning cycle on a mill-turn control works in G18; everything else on a
                // milling control uses G17.
                if (MachineData.GetMillTurnValue() && TurningCycle)
                {
                    programsnippet += "G18\r\n";
                }
                else
                {
                    programsnippet += "G17\r\n";
                }

                programsnippet += NCToolandChange(genData, ToolChanging, ref toolChanged);

                if (toolChanged)
                {
                    programsnippet += GetStopToolCode(genData.Stop);
                }

                programsnippet += GetNCFeed();

                programsnippet += GetNCSpindleCode();//cary the max spindle here

                // Length compensation is written again after a tool change and on every five-axis
                // panel, because the rotary setup may differ from panel to panel.
                if (toolChanged || Mill5Ax.Is5AxMachine())
                {
                    programsnippet += GetNCLengthCorrection(genData.rapidPos, genData.Trans5AxList, fivedGenData);
                }

                programsnippet = programsnippet + ToolChanging.GetRotandCoolant() + " "; 
            }
            else
            {
                TurnToolChange ttc = new TurnToolChange(
                    TurningCycle, GetNCRotation(),
                    GetNCCoolant(), GetNCFeed());

                string machCode = NCToolandChangeTurn(genData, ref toolChanged);

                string ToolDir = GetNCWord(ToolAddresses.ToolDirection.ToString());

                bool turnThread = (this is EngravePanelInputListItem.EngravePanelInput);

                string curSpeedCode = GetNCWordWithSpace(ToolAddresses.CutSpeed.ToString());
                string SVal = GetNCValue(ToolAddresses.Spindle.ToString());

                // Threading panels override this hook to adjust the speed word and S value before
                // the turning block is built.
                GetG97G96InG76Thread(ref curSpeedCode, ref SVal, genData);

                string errorMsg = "";

                programsnippet += ttc.GetTurnCode(genData,
                    machCode, toolChanged, GetRapidPos(genData.rapidPos), GetStopToolCode(genData.Stop),
                    CutDir, AxS, GetMaxSpindle(), curSpeedCode, SVal,
                    GetNCValue(ToolAddresses.Diameter.ToString()), turnThread,
                    ref errorMsg, ref lastSpindle);

                SendErrMsg(errorMsg);
            }

            genData.ToolChanged = toolChanged;

            return programsnippet;
        }

        /// <summary>
        /// The base version leaves both values unchanged.
        /// </summary>
        protected virtual void GetG97G96InG76Thread(ref string g96g97Val, ref string sVal,
            SELRADOR.MachinePostProc.GenerateNCData genData)
        {
            //do nothing here, this is in threads
        }

        /// <summary>
        /// A stop is emitted here only when the start settings ask for a stop at each tool change;
        /// GetStopSubOpCode covers the per-sub-operation stop.
        /// </summary>
        private string GetStopToolCode(MachinePostProc.CNCWord stop)
        {
            string machCode = "";
            if (stop != null)
            {
                if (stop.Address == SubOpData.StartPanelInputListItem.StartSettings.eStopAddresses.Tool.ToString())
                {
                    machCode = machCode + GetStopValueCode(stop.Value) + "\r\n";
                }
            }

            return machCode;
        }

        public string GetStopSubOpCode(MachinePostProc.CNCWord stop)
        {
            string machCode = "";
            if (stop != null)
            {
                if (stop.Address == SubOpData.StartPanelInputListItem.StartSettings.eStopAddresses.SubOp.ToString())
                {
                    machCode = machCode + GetStopValueCode(stop.Value) + "\r\n";
                }
            }
            return machCode;
        }

        /// <summary>
        /// The two named stop types become a #3006 stop with the panel name; the O variant adds the
        /// block-skip slash so an operator switch can ignore it; any other value is written as it
        /// is.
        /// </summary>
        private string GetStopValueCode(string stopValue)
        {
            string ret = stopValue;

            if (stopValue == SubOpData.StartPanelInputListItem.StartSettings.eStopAddresses.H3006.ToString())
            {

                ret = "#3006 = ( STOP: " + PanelName + " )";
            }
            else if (stopValue == SubOpData.StartPanelInputListItem.StartSettings.eStopAddresses.OH3006.ToString())
            {
                ret = "/#3006 = ( STOP: " + PanelName + " )";
            }

            return ret;
        }


        /// <summary>
        /// Example: max spindle 3000 gives "G92 S3000\r\n", only when G96 is active or the panel is
        /// the start settings panel, and the value is not empty.
        /// </summary>
        protected string GetMaxSpindle()
        {
            if (GetMaxSpinldeMode())
            {
                if (WindowInput.ContainsKey(ToolAddresses.MaxSpindle.ToString()))
                {
                    if (WindowInput[ToolAddresses.MaxSpindle.ToString()].NCWord.Length > 0)
                    {
                        return "G92 S"
                            +WindowInput[ToolAddresses.MaxSpindle.ToString()].NCValue + "\r\n";
                    }
                }
            }

            return "";
        }

        private bool GetMaxSpinldeMode()
        {
            bool ret = false;
            if (WindowInput.ContainsKey(ToolAddresses.CutSpeed.ToString())){
                if (WindowInput[ToolAddresses.CutSpeed.ToString()].NCWord == "G96")
                {
                    ret = true;
                }
            }

            if (this is SELRADOR.SubOpData.StartPanelInputListItem.StartSettings)
            {
                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// Under assisted manufacturing only a HOME marker is emitted. Otherwise the mode from
        /// TurningTogether decides: 0 or 1 gives one G0 with every word; 2 moves the first axis and
        /// then the working axis; 3 the reverse. Example: X50 and Z2 with first-axis-first give "G0
        /// X50\r\nG0 Z2\r\n".
        /// </summary>
        public string GetRapidPos(List<MachinePostProc.CNCWord> rapidPos)
        {
            if (!myParams.AssistedManufacturing)
            {
                string retMachCode = "";

                int togetherAx = TurningTogether();

                if (togetherAx <= 1)
                {
                    if (rapidPos.Count > 0)
                    {
                        retMachCode += "G0";
                        foreach (MachinePostProc.CNCWord machtools in rapidPos)
                        {
                            retMachCode = retMachCode + " " + machtools.Address + machtools.Value;
                        }
                    }
                }
                else
                {
                    if (rapidPos.Count > 0)
                    {
                        string firstAxisCompStr = "";
                        string secondAxisCompStr = "";
                        string gcodeStr = "";

                        for (int i = 0; i < rapidPos.Count; i++)
                        {
                            if (rapidPos[i].Address == "G")
                            {
                                gcodeStr = rapidPos[i].NCWord + " ";
                            }
                            if (rapidPos[i].Address == FirstAxis)
                            {
                                firstAxisCompStr = rapidPos[i].NCWord;
                            }
                            if (rapidPos[i].Address == WorkingAxis)
                            {
                                secondAxisCompStr = WorkingAxis + rapidPos[i].Value;
                            }
                        }

                        if (togetherAx == 3)
                        {
                            retMachCode = retMachCode + "G0 "
                                + gcodeStr + secondAxisCompStr + "\r\nG0 "
                                + gcodeStr + firstAxisCompStr;
                        }
                        else if (togetherAx == 2)
                        {
                            retMachCode = retMachCode + "G0 " + gcodeStr
                                + firstAxisCompStr + "\r\nG0 "
                                + gcodeStr + secondAxisCompStr;
                        }
                    }
                }

                // With no rapid words, turning panels fall back to an incremental zero move on
                // both axes; other panels get "".
                if (retMachCode.Length < 1)
                {
                    string rapardvalue = GetRapidZeroInc();
                    if (rapardvalue.Length > 0)
                    {
                        rapardvalue += "\r\n";
                    }
                    return rapardvalue;
                }
                else
                {
                    return retMachCode + "\r\n";
                }
            }
            else
            {
                return "(<HOME>)\r\n";
            }
        }

        /// <summary>
        /// Example: X approach 40 and Z approach 2 give "G0 X40 Z2\r\n", with " Y0" added when the
        /// turning machine has a Y function.
        /// </summary>
        protected string GetRapidPosTurn(string xApproach, string zApproach)
        {
            return "G0 " + FirstAxis + xApproach + " " + WorkingAxis + zApproach + GetY0IfTurnMachWithY() + "\r\n";
        }

        protected string GetY0IfTurnMachWithY()
        {
            string ret = "";
            if (MachinePostProc.MachineData.GetTurnMachineWithYFunction())
            {
                ret = ret + " " + SecondAxis + "0";
            }
            return ret;
        }

        /// <summary>
        /// Accepts either the groove panel's rapid combo or the general one; returns 0 when neither
        /// exists, which GetRapidPos treats like moving together.
        /// </summary>
        private int TurningTogether()
        {
            int togetherAx = 0;
            if (WindowInput.ContainsKey(SELRADOR.SubOpData.TurnPanelInputListItem.GroovePanelInputList.EAddresses.RapidMovementType.ToString()) ||
                WindowInput.ContainsKey(ERapidAddresses.RapidMovementType.ToString()))
            {
                if (GetNCWord(SELRADOR.SubOpData.TurnPanelInputListItem.GroovePanelInputList.EAddresses.RapidMovementType.ToString()) == SELRADOR.SubOpData.TurnPanelInputListItem.GroovePanelInputList.EAddresses.Together.ToString()
                     || GetNCWord(ERapidAddresses.RapidMovementType.ToString()) == ERapidAddresses.Together.ToString())
                {
                    togetherAx = 1;
                }
                else if (GetNCWord(SELRADOR.SubOpData.TurnPanelInputListItem.GroovePanelInputList.EAddresses.RapidMovementType.ToString()) == SELRADOR.SubOpData.TurnPanelInputListItem.GroovePanelInputList.EAddresses.XFirst.ToString() 
                    || GetNCWord(ERapidAddresses.RapidMovementType.ToString()) == ERapidAddresses.XFirst.ToString())
                {
                    togetherAx = 2;
                }
                else if (GetNCWord(SELRADOR.SubOpData.TurnPanelInputListItem.GroovePanelInputList.EAddresses.RapidMovementType.ToString()) == SELRADOR.SubOpData.TurnPanelInputListItem.GroovePanelInputList.EAddresses.ZFirst.ToString()
                    || GetNCWord(ERapidAddresses.RapidMovementType.ToString()) == ERapidAddresses.ZFirst.ToString())
                {
                    togetherAx = 3;
                }
            }
            return togetherAx;
        }

        /// <summary>
        /// Only turning panels with both axis names get the "G0 XI0 ZI0"-style fallback.
        /// </summary>
        private string GetRapidZeroInc()
        {
            string ret = "";
            if (this is SELRADOR.SubOpData.TurnPanelInputListItem.TurningPanelInput && FirstAxis.Length > 0 && WorkingAxis.Length > 0)
            {
                ret += "G0 " + FirstAxis + "I0 " + WorkingAxis + "I0";
            }
            return ret;
        }

        /// <summary>
        /// A missing address counts as invalid, not as skipped.
        /// </summary>
        protected bool ValidateWindowinput(String address)
        {
            bool ret = false;
            if (WindowInput.ContainsKey(address))
            {
                ret = WindowInput[address].ValidateInput();
            }
            return ret;
        }

        public void SetValidationWindowinput(string address, bool validateValue)
        {
            if (WindowInput.ContainsKey(address))
            {
                WindowInput[address].Validation = validateValue;
            }
        }

        /// <summary>
        /// Called from the main constructor; derived panels override it to fill typeInput, before
        /// their constructor bodies have run.
        /// </summary>
        protected virtual void AddValidationInputs()
        {
        }


        protected virtual void AddValidationInputsTwoFactor()
        {
        }

        /// <summary>
        /// Rule precedence: the two-factor table first, then typeInput when it has an address and
        /// entries, otherwise every registered control. The result is stored and the icon refreshed
        /// either way.
        /// </summary>
        public virtual bool ValidateNCCode()
        {
            bool valid=true;
            
            if (this.typeInputTwoFactor != null)
            {
                valid=ValidateTypInputsTwoFactor(typeInputTwoFactor);
            }
            else if (this.toolTypeInput != null && typeInput.Address!="" && typeInput.validationList.Count>0)
            {
                valid = ValidateTypeInputs(typeInput);
            }
            else
            {
                foreach (string k in WindowInput.Keys)
                {
                    if (!(ValidateWindowinput(k)))
                    {
                        valid = false;
                    }
                }
            }

            InputValidated = valid;
            ImageChangedEventFire();

            return valid;
        }

        /// <summary>
        /// Uses the NCWord of the control named by typeInput.Address as the key; each entry is
        /// either a nested selector table or a single address to validate.
        /// </summary>
        private bool ValidateTypInputsTwoFactor(InputStructTwoFactor typeInputTwoFactor)
        {
            bool valid = true;

            string depTypeComb = WindowInput[typeInput.Address].NCWord;

            for (int i = 0; i < typeInputTwoFactor.validationList[depTypeComb].Count; i++)
            {
                InputStruct type = typeInputTwoFactor.validationList[depTypeComb][i];

                if (type.validationList.Count != 0)
                {
                    if (ValidateTypeInputs(type) == false)
                    {
                        valid = false;
                    }
                }
                else if (type.validationList.Count == 0 && ValidateWindowinput(type.Address) == false)
                {
                    valid = false;
                }
            }

            return valid;
        }

        /// <summary>
        /// Validates only the addresses listed for the selector's current value (an unlisted value
        /// validates none of them), and then every tool-tagged control.
        /// </summary>
        private bool ValidateTypeInputs(InputStruct typeInput)
        {
            bool valid = true;
            if (this.toolTypeInput != null && typeInput.Address != "" && typeInput.validationList.Count > 0)
            {
                if (WindowInput.ContainsKey(typeInput.Address))
                {
                    string depTypeComb = WindowInput[typeInput.Address].NCWord;

                    if (typeInput.validationList.ContainsKey(depTypeComb))
                    {

                        for (int i = 0; i < typeInput.validationList[depTypeComb].Count; i++)
                        {
                            if (ValidateWindowinput(typeInput.validationList[depTypeComb][i]) == false)
                            {
                                valid = false;
                            }
                        }
                        
                    }
                }


                if(ValidateToolInputs() == false)
                {
                    valid = false;
                }
            }

            return valid;
        }

        private bool ValidateToolInputs()
        {
            bool valid = true;

            foreach (InputDataBase item in WindowInput.Values)
            {
                if (item.TagType == InputDataBase.eTagType.Tool)
                {
                    
                    if (ValidateWindowinput(item.Address) == false)
                    {
                        valid = false;
                    }
                }
            }

            return valid;
        }

        /// <summary>
        /// Joins the values of operation-tagged controls that map directly to NC addresses, with
        /// spaces between them, and puts the panel's start and end tags on their own lines around
        /// them.
        /// </summary>
        public virtual string GetOperationNCCode()
        {
            string ret = "";

            if (SubOpStartTags().Length > 0)
            {
                ret = ret + SubOpStartTags() + "\r\n";
            }

            foreach (InputDataBase item in WindowInput.Values)
            {
                if (item.TagType == InputDataBase.eTagType.Operation)
                {
                    if (item.NCValue != "" && item.LinkType != InputDataBase.eLinkType.NCNOTDirectAddress)
                    {
                        ret = ret + item.NCWord + " ";
                    }
                }
            }

            if (SubOpEndTags().Length > 0)
            {
                ret = ret + "\r\n" + SubOpEndTags();
            }

            return ret;
        }

        public virtual string GetOperationNCCode(SELRADOR.MachinePostProc.GenerateNCData genData)
        {
            return GetOperationNCCode();
        }

        /// <summary>
        /// Same as GetOperationNCCode, but for geometry-tagged controls.
        /// </summary>
        public virtual string GetGeometryNCCode()
        {
            string ret = "";

            if (SubOpStartTags().Length > 0)
            {
                ret = ret + SubOpStartTags() + "\r\n";
            }

            foreach (InputDataBase item in WindowInput.Values)
            {
                if (item.TagType == InputDataBase.eTagType.Geometry)
                {
                    if (item.NCValue != "" && item.LinkType != InputDataBase.eLinkType.NCNOTDirectAddress)
                    {
                        ret = ret + item.NCWord + " ";
                    }
                }
            }

            if (SubOpEndTags().Length > 0)
            {
                ret = ret + "\r\n" + SubOpEndTags();
            }

            return ret;
        }

        public virtual string SubOpStartTags()
        {
            return "";
        }

        public virtual string SubOpEndTags()
        {
            return "";
        }

        public int GetApproachAbandonAxisOrder()
        {
            return TurningTogether();
        }

        /// <summary>
        /// The cutting-direction switch-off comes first, then the off code for the active coolant,
        /// e.g. M108 gives "M109 ". M9, the Off choice, adds nothing, and a trailing space is added
        /// only when something was written.
        /// </summary>
        public string GetNCCoolantEnd()
        {
            string coolant = GetNCCoolant();
            string ret = "";

            ret += SwitchOffCutDir();

            if (coolant == ECoolantTypes.M8.ToString())
            {
                ret += ECoolantTypes.M9.ToString();
            }
            else if (coolant == ECoolantTypes.M108.ToString())
            {
                ret += ECoolantTypes.M109.ToString();
            }
            else if (coolant == ECoolantTypes.M208.ToString())
            {
                ret += ECoolantTypes.M209.ToString();
            }
            else if (coolant == ECoolantTypes.M308.ToString())
            {
                ret += ECoolantTypes.M309.ToString();
            }
            else if (coolant == ECoolantTypes.M408.ToString())
            {
                ret += ECoolantTypes.M409.ToString();
            }
            else if (coolant == ECoolantTypes.M508.ToString())
            {
                ret += ECoolantTypes.M509.ToString();
            }

            if (ret != "")            
            {
                ret += " ";
            }
            return ret;
        }

        /// <summary>
        /// Axial cutting (G12.1) is ended with G13.1; radial cutting is ended with G7.1 and the
        /// second axis at 0, e.g. "G7.1Y0"; other directions need nothing.
        /// </summary>
        private string SwitchOffCutDir()
        {
            string ret = "";
            if (CutDir == SELRADOR.Operations.OperationBase.ECuttingDirection.Axial12_1)
            {
                ret += "G13.1\r\n";
            }
            else if (CutDir == SELRADOR.Operations.OperationBase.ECuttingDirection.RadialG7_1)
            {
                ret += "G7.1" + SecondAxis + "0\r\n";
            }

            return ret;
        }

        /// <summary>
        /// Example: id 3 with SubOperationId "Drill" and panel name "Hole" gives (&lt;Drill Id="3"
        /// Name="Hole"&gt;); GetSubOpEndLine closes the same tag.
        /// </summary>
        public string GetSubOpStartLine(int id)
        {
            Reader.CreateStartTag(SubOperationId, id.ToString(), PanelName);

            return "(<" + SubOperationId + " Id=\"" + id + "\" Name=\"" + PanelName + "\">)";
        }

        public string GetSubOpEndLine()
        {
            return Reader.CreateEndTag(SubOperationId);
        }

        public SELRADOR.MainCtrls.SubPanelNCCode GetSubPanelNCCode(string code)
        {
            return new SELRADOR.MainCtrls.SubPanelNCCode(code, SubOperationId, TechNologyType);
        }

        public virtual string GetFuncGCode()
        {
            return "";
        }

        public virtual string FixCode()
        {
            return "";
        }

        public virtual string GetPanelNCCode(int panelId, SELRADOR.MachinePostProc.GenerateNCData genData)
        {
            return SubOpStartTags() + GetNCLine(genData) + SubOpEndTags();
        }

        /// <summary>
        /// Example: for address R with default "2" and an empty value it returns "R2 "; when the
        /// user filled the field it returns "".
        /// </summary>
        protected string GenerateDefaultValue(String address, String defaultValue)
        {
            if (WindowInput[address].NCValue == "")
            {
                return WindowInput[address].Address + defaultValue + " ";
            }
            return "";
        }
        //Panel write And read
        public System.Collections.Generic.List<string> GetPanelWindowData(int panelId)
        {
            // The saved block is the start tag, one parameter line per tag group from
            // GetWindowLine, then the end tag.
            List<string> retLines = new List<string>();
            retLines.Add(GetSubOpStartLine(panelId));
            retLines.AddRange(GetWindowLine());
            retLines.Add(GetSubOpEndLine());
            return retLines;
        }

        /// <summary>
        /// One parameter line per eTagType index, in enum order; unused groups stay null and are
        /// left out. Combos and switches save their NCWord, double boxes "first;second", features a
        /// nested tagged block, and every other control its NCValue. The enable flag is always
        /// appended to group 0, so that line is always present.
        /// </summary>
        public virtual System.Collections.Generic.List<string> GetWindowLine()
        {
            string[] tags = new string[Enum.GetNames(typeof(InputDataBase.eTagType)).Length];

            if (WindowInput.Count > 0)
            {

                foreach (InputDataBase insdbc2 in this.WindowInput.Values)
                {
                    if (insdbc2 is InputDataComboBox)
                    {
                        tags[(int)insdbc2.TagType] += Reader.CreateParam(insdbc2.Address, insdbc2.NCWord);
                    }
                    else if (insdbc2 is InputDataSwitch)
                    {
                        tags[(int)insdbc2.TagType] += Reader.CreateParam(insdbc2.Address, insdbc2.NCWord);
                    }
                    else if (insdbc2 is InputDataDoubleTextBox)
                    {
                        tags[(int)insdbc2.TagType] += Reader.CreateParam(insdbc2.Address, insdbc2.NCValue + ";" 
                            + ((insdbc2 as InputDataDoubleTextBox).NCValue2));
                    }
                    else if (insdbc2 is InputDataFeature)
                    {
                        InputDataFeature selFeat = insdbc2 as InputDataFeature;
                        string code = "\r\n" + Reader.CreateStartTag(InputDataFeature.ETags.InpCTRLFeature.ToString())
                            + "\r\n" + Reader.CreateParam(SubOpDataBase.ESubPAddresses.Address.ToString(),
                            selFeat.Address) + Reader.CreateParam(InputDataFeature.ETags.FeatureName.ToString(),
                            selFeat.FeatureName) + Reader.CreateParam(InputDataFeature.ETags.GeomList.ToString(),
                            selFeat.GetGraphListString(selFeat.GeometryList, false))
                            + Reader.CreateParam(InputDataFeature.ETags.GeomListHexa.ToString(),
                            selFeat.GetGraphListString(selFeat.GeometryList, true))
                            + Reader.CreateParam(InputDataFeature.ETags.MarkList1.ToString(),
                            selFeat.GetGraphListString(selFeat.Marker1List, false))
                            + Reader.CreateParam(InputDataFeature.ETags.MarkListHexa1.ToString(),
                            selFeat.GetGraphListString(selFeat.Marker1List, true))
                            + Reader.CreateParam(InputDataFeature.ETags.MarkList2.ToString(),
                            selFeat.GetGraphListString(selFeat.Marker2List, false))
                            + Reader.CreateParam(InputDataFeature.ETags.MarkListHexa2.ToString(),
                            selFeat.GetGraphListString(selFeat.Marker2List, true))
                            + Reader.CreateParam(InputDataFeature.ETags.SingleMarkerMode.ToString(),
                            selFeat.GetswitchDataNCWord())
                            + Reader.CreateParam(InputDataFeature.ETags.ZMeasMode.ToString(),
                            selFeat.GetZMeasNCWord())
                            + "\r\n" + Reader.CreateEndTag(InputDataFeature.ETags.InpCTRLFeature.ToString()) + "\r\n";
                        tags[(int)insdbc2.TagType] += "\r\n" + code;
                    }
                    else
                    {
                        tags[(int)insdbc2.TagType] += Reader.CreateParam(insdbc2.Address, insdbc2.NCValue);
                    }
                }
            }
            tags[0] += InputEnableId + "=\"" + InputEnable.ToString() +"\" ";

            List<string> retList = new List<string>();
            for (int i = 0; i < tags.Length; i++)
            {
                if (tags[i] != null)
                {
                    retList.Add(tags[i]);
                }
            }
            return retList;
        }

        /// <summary>
        /// Skips buttons and joins the direct-address words; a FuncGcode item is written first. A
        /// second FuncGcode item is not used and triggers an error pop-up. Example: G81 with X10
        /// Z-5 gives "G81 X10 Z-5\r\n".
        /// </summary>
        public virtual string GetNCLine(SELRADOR.MachinePostProc.GenerateNCData genData)
        {
            string gTag = "";

            string machineTools = "";
            foreach (InputDataBase item in WindowInput.Values)
            {
                if (!(item is InputDataButton))
                {
                    switch (item.LinkType)
                    {
                        case InputDataBase.eLinkType.NCNOTDirectAddress:
                            break;
                        case InputDataBase.eLinkType.NCDirectAddress:
                            if (item.NCWord.Length > 0)
                            {
                                machineTools = machineTools + item.NCWord+ " ";
                            }
                            break;
                        case InputDataBase.eLinkType.FuncGcode:
                            if (gTag == "")
                            {
                                gTag = item.NCWord;
                            }
                            else
                            {
                                string errorMessage = "Egy panelen nem lehet egynél több fukció gkód típusú elem\r\nTöbb G kód!";
                                ShowMessageBoxEventFire(this, new EventArgs(), PanelName, errorMessage);
                            }
                            break;
                        default:
                            string errMsg = "Error Occured While Generating NC Code:" + PanelName + ": " 
                                + item.LabelText + "\r\n" + myMessage.GetmyEmailAddress();
                            ShowMessageBoxEventFire(this, new EventArgs(), PanelName, errMsg);
                            break;
                    }
                }
            }
            string ret = "";
            if (gTag.Length != 0)
            {
                ret = ret + gTag + " ";                
            }

            ret += machineTools.Trim();
            if (!ret.EndsWith("\r\n"))
            {
                ret = ret + "\r\n";
            }

            return ret;
        }

        /// <summary>
        /// Builds the controls on first load, then reads every word between the two line indexes
        /// into the controls by address.
        /// </summary>
        public virtual void SetWindowInputs(List<String> nCCode, int startLineId, int endlineId, string iFileName)
        {
            if (!controlsAdded)
            {
                AddControls(true);
            }

            List<MachinePostProc.CNCWord> words = new List<MachinePostProc.CNCWord>();
            string errMsg = "";

            words = Reader.BuildNCWordList(nCCode, startLineId, endlineId, ref errMsg);
            SendErrMsg(errMsg);

            FillWindowInputFromNCWords(words);
        }

        /// <summary>
        /// Empty text means no error, so callers can pass parser messages on without checking them.
        /// </summary>
        public void SendErrMsg(string errmsg)
        {
            if (errmsg != "")
            {
                ShowMessageBoxEventFire(this, new EventArgs(), PanelName, errmsg);
            }
        }

        /// <summary>
        /// Only geometry-tagged controls are filled from this range.
        /// </summary>
        public virtual void FillWindowInputsFromStartToEnd(List<string> nCCode, int startLineId, int endlineId)
        {
            List<MachinePostProc.CNCWord> words = new List<MachinePostProc.CNCWord>();

            string errMsg = "";

            words = Reader.BuildNCWordList(nCCode, startLineId, endlineId,  ref errMsg);
            SendErrMsg(errMsg);
            FillWindowInputFromNCWords(words, InputDataBase.eTagType.Geometry);
        }

        /// <summary>
        /// The parser takes only words inside this panel's own tag block, so geometry from other
        /// panels in the range is left out.
        /// </summary>
        public virtual void FillGeometryInputs(List<String> geometryData, int startLineId, int endlineId)
        {
            List<MachinePostProc.CNCWord> words = new List<MachinePostProc.CNCWord>();

            string errMsg = "";

            words = Reader.BuildNCWordList(geometryData, startLineId, endlineId, SubOperationId, ref errMsg);
            SendErrMsg(errMsg);

            FillWindowInputFromNCWords(words, InputDataBase.eTagType.Geometry);
        }

        /// <summary>
        /// Reads the block tagged with the operation id (brackets removed), lets the derived panel
        /// translate the words, then fills operation-tagged controls.
        /// </summary>
        private void FillOperationInputs(List<string> nCCode, int startLineId, int endlineId)
        {
            List<MachinePostProc.CNCWord> words = new List<MachinePostProc.CNCWord>();

            string errMsg = "";

            words = Reader.BuildNCWordList(nCCode, startLineId, endlineId, 
                Reader.RemoveBrackets(SELRADOR.Operations.OperationBase.OperationID), ref errMsg);
            SendErrMsg(errMsg);

            DecodeOperationCode(ref words);
            FillWindowInputFromNCWords(words, InputDataBase.eTagType.Operation);
        }

        /// <summary>
        /// Scans the range for tag lines to locate the TOOL block (a later match replaces an
        /// earlier one), then renames T, S and F to control addresses and fills tool-tagged
        /// controls.
        /// </summary>
        public void FillToolInputs(List<string> nCCode, int startLineId, int endlineId)
        {
            int actToolStartLineId = -1;
            int actToolEndLineId = -1;
            for (int i = startLineId; i < endlineId; i++)
            {
                if (Reader.IsThisLinemyVELRETORTag(nCCode[i]))
                {
                    string errmsg = "";
                    Reader.GetStartEndLineTagsId(i, ref actToolStartLineId, ref actToolEndLineId, Reader.RemoveBrackets(nCCode[i]), ToolID, ref errmsg);
                    SendErrMsg(errmsg);
                }
            }

            if (actToolEndLineId != -1 && actToolStartLineId != -1)
            {
                List<MachinePostProc.CNCWord> words = new List<MachinePostProc.CNCWord>();

                string errmsg = "";
                words.AddRange(Reader.BuildNCWordList(nCCode, actToolStartLineId, actToolEndLineId , ref errmsg));
                SendErrMsg(errmsg);
                DecodeToolCode(ref words);
                FillWindowInputFromNCWords(words, InputDataBase.eTagType.Tool);
            }
        }

        /// <summary>
        /// A word whose address names a direct-address control of the same tag type is loaded into
        /// it, a combo by selecting the item with that value. Any other word is offered to each
        /// combo of that tag type, first as the full word and then as the bare value, stopping at
        /// the first combo that accepts it; e.g. "M4" can select the rotation item.
        /// </summary>
        internal void FillWindowInputFromNCWords(List<MachinePostProc.CNCWord> ncWordList, InputDataBase.eTagType tagType)
        {
            for (int i = 0; i < ncWordList.Count; i++)
            {
                if (WindowInput.ContainsKey(ncWordList[i].Address)
                    && WindowInput[ncWordList[i].Address].TagType == tagType
                    && WindowInput[ncWordList[i].Address].LinkType == InputDataBase.eLinkType.NCDirectAddress)
                {
                    if (WindowInput[ncWordList[i].Address] is InputDataComboBox)
                    {
                        (WindowInput[ncWordList[i].Address] as InputDataComboBox).IsItemContainTheWord(ncWordList[i].Value);
                    }
                    else
                    {
                        WindowInput[ncWordList[i].Address].NCValue = ncWordList[i].Value;
                    }
                }
                else
                {
                    foreach (InputDataBase item in WindowInput.Values)
                    {
                        if (item is InputDataComboBox && item.TagType == tagType)
                        {
                            if ((item as InputDataComboBox).IsItemContainTheWord(ncWordList[i].NCWord))
                            {
                                break;
                            }
                            
                            if ((item as InputDataComboBox).IsItemContainTheWord(ncWordList[i].Value))
                            {
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads the panel's own save format, where addresses are control names. The enable flag is
        /// handled first; a single text box refuses a "a;b" value and warns; a double box takes
        /// both parts only when there are exactly two. Controls are re-enabled to match the flag at
        /// the end.
        /// </summary>
        public void FillWindowInputFromNCWords(List<MachinePostProc.CNCWord> ncWordList)
        {
            for (int i = 0; i < ncWordList.Count; i++)
            {
                if(ncWordList[i].Address==InputEnableId){
                    if (ncWordList[i].Value.ToLower() == "true")
                    {
                        InputEnable = true;
                    }
                    else
                    {
                        InputEnable = false;
                    }
                }
                else if (WindowInput.ContainsKey(ncWordList[i].Address))
                {
                    if (WindowInput[ncWordList[i].Address] is InputDataComboBox)
                    {
                        (WindowInput[ncWordList[i].Address] as SELRADOR.InputData.InputDataComboBox).IsItemContainTheWord(ncWordList[i].Value);
                    }
                    else if (WindowInput[ncWordList[i].Address] is InputDataTextBox)
                    {
                        if (ncWordList[i].Value.Contains(';'))
                        {
                            ShowMessageBoxEventFire(this, new EventArgs(), PanelName, "DoubleTBox SingleTextBox Convert!!");
                        }
                        else
                        {
                            WindowInput[ncWordList[i].Address].NCValue = ncWordList[i].Value;
                        }
                    }
                    else if (WindowInput[ncWordList[i].Address] is InputDataDoubleTextBox)
                    {
                        string[] splitValues = ncWordList[i].Value.Split(';');
                        if (splitValues.Length == 2)
                        {
                            WindowInput[ncWordList[i].Address].NCValue = splitValues[0];
                            (WindowInput[ncWordList[i].Address] as InputDataDoubleTextBox).NCValue2 = splitValues[1];
                        }
                    }
                    else if ((WindowInput[ncWordList[i].Address] is InputDataButton) || (WindowInput[ncWordList[i].Address] is InputDataSwitch))
                    {
                        WindowInput[ncWordList[i].Address].NCValue = ncWordList[i].Value;
                    }
                }
                else if(!GetInputDataTextComboBox(ncWordList[i]))
                {
                    Config.Debug.Write("ID: " + SubOperationId + " Name: " + PanelName + " Address: "
                        + ncWordList[i].Address + " Value: " + ncWordList[i].Value);
                }

            }
            SetControlsEnable(InputEnable);
        }
    

        /// <summary>
        /// Returns false in the base class, so every unknown word is written to the debug log.
        /// </summary>
        private bool GetInputDataTextComboBox(MachinePostProc.CNCWord WordInd)
        {
            return false;
        }

        /// <summary>
        /// When M6 is not the first word, T words from M6 onwards are removed, so the number before
        /// M6 stays the tool; then T, S and F are renamed to the Tool, Spindle and Feed control
        /// addresses.
        /// </summary>
        public void DecodeToolCode(ref List<MachinePostProc.CNCWord> ncWordList)
        {
            int iM6 = 0;

            for (int i = 0; i < ncWordList.Count; i++)
            {
                if (ncWordList[i].NCWord == "M6")
                {
                    iM6 = i;
                    break;
                }
            }

            if (iM6 != 0)
            {
                for (int i = iM6; i < ncWordList.Count; i++)
                {
                    if (ncWordList[i].Address == "T")
                    {
                        ncWordList.RemoveAt(i);
                    }
                }
            }

            foreach (MachinePostProc.CNCWord ncWord in ncWordList)
            {
                if (ncWord.Address == "T")
                {
                    ncWord.Address = "Tool";
                }

                if (ncWord.Address == "S")
                {
                    ncWord.Address = "Spindle";
                }

                if (ncWord.Address == "F")
                {
                    ncWord.Address = "Feed";
                }
            }
        }

        /// <summary>
        /// The base version leaves the words unchanged.
        /// </summary>
        public virtual void DecodeOperationCode(ref List<MachinePostProc.CNCWord> nCCode)
        {// to override if dxf geometry need to translate
        }

        public virtual List<MachinePostProc.CNCWord> DecodeGeometryCode(List<MachinePostProc.CNCWord> nCCode)
        {// to override if dxf geometry need to translate
            return nCCode;
        }

        /// <summary>
        /// ".7" is appended to G43 in mill-turn mode, giving G43.7.
        /// </summary>
        protected string GetMillTurnCode()
        {
            if (IsMillTurnMode())
            {
                return ".7";
            }
            return "";
        }

       

        /// <summary>
        /// A turning cycle on a control that is not turn-only counts as mill-turn mode.
        /// </summary>
        protected bool IsMillTurnMode()
        {
            if ((TurningCycle && !MachinePostProc.MachineData.GetControlisTurn()))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Produces "name=" words for the listed addresses: quoted values for text boxes (empty
        /// ones skipped), two words for a double box named by Address1 and Address2, and for combos
        /// either address=value or the item word with an empty quoted value, depending on
        /// NcWordFull.
        /// </summary>
        protected List<MachinePostProc.CNCWord> GetThisWindowInputAddress(List<string> addressList)
        {
            List<MachinePostProc.CNCWord> ret = new List<MachinePostProc.CNCWord>();
           

            foreach (InputDataBase item in WindowInput.Values)
            {
                for (int i = 0; i < addressList.Count; i++)
                {
                    if (addressList[i]==item.Address)
                    {

                        if (item is InputDataDoubleTextBox)
                        {
                            MachinePostProc.CNCWord ncWord = new SELRADOR.MachinePostProc.CNCWord();
                            ncWord.Address = (item as InputDataDoubleTextBox).Address1 + "=";
                            ncWord.Value = "\"" + (item as InputDataDoubleTextBox).NCValue + "\"";
                            ret.Add(ncWord);

                            MachinePostProc.CNCWord ncWord1 = new SELRADOR.MachinePostProc.CNCWord();
                            ncWord1.Address = (item as InputDataDoubleTextBox).Address2 + "=";
                            ncWord1.Value = "\"" + (item as InputDataDoubleTextBox).NCValue2 + "\"";
                            ret.Add(ncWord1);
                        }
                        else if (item is InputDataComboBox)
                        {
                            if ((item as InputDataComboBox).NcWordFull)
                            {
                                MachinePostProc.CNCWord ncWord = new SELRADOR.MachinePostProc.CNCWord();
                                ncWord.Address = item.Address + "=";
                                ncWord.Value = item.NCValue;
                                ret.Add(ncWord);
                            }
                            else
                            {
                                MachinePostProc.CNCWord ncWord = new SELRADOR.MachinePostProc.CNCWord();
                                ncWord.Address = item.NCWord + "=";
                                ncWord.Value = "\"\"";
                                ret.Add(ncWord);
                            }
                        }
                        else if (item.NCValue != "")
                        {
                            MachinePostProc.CNCWord ncWord = new SELRADOR.MachinePostProc.CNCWord();
                            ncWord.Address = item.Address + "=";
                            ncWord.Value = "\"" + item.NCValue + "\"";

                            ret.Add(ncWord);
                        }

                        break;
                    }
                }

               
            }

            return ret;
        }

        /// <summary>
        /// Only checks the sender's type and hands it back through the ref parameter; the selected
        /// item is not inspected.
        /// </summary>
        protected bool IsSelectedItemComoListItemBase(object sender, EventArgs e, 
            ref InputDataBase inputCtrl)
        {
            if (sender is InputDataBase)
            {
                inputCtrl = sender as InputDataBase;

                return true;
            }
            return false;
        }

        protected bool IsSelectedItemComoListItemBase(object sender, EventArgs e, 
            ref SELRADOR.InputData.InputDataComboBox inputCtrl)
        {
            if (sender is SELRADOR.InputData.InputDataComboBox)
            {
                inputCtrl = (sender as SELRADOR.InputData.InputDataComboBox);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Starts rotary milling. It activates the second spindle and starts it, switches the C
        /// axis on with S1=0 and homes the second axis. Radial tools select G19 with G7.1 and the
        /// depth of cut, the others G17 with G12.1. A G52 shift to the pattern position follows. A
        /// missing or zero first-axis value is replaced by 1.
        /// </summary>
        public string GetRotaryMillingStartCode(SELRADOR.SubOpData.Patterns.PatternPositions patternPos, double depthOfCut)
        {
            string ret = "";

            string errorMessage = "";
            List<MachinePostProc.CNCWord> pos = Reader.BuildNCWordList(patternPos.GetPosVal(), ref errorMessage);
            SendErrMsg(errorMessage);

            string firstAxisVal = "1";//for zero error

            foreach (MachinePostProc.CNCWord cw in pos)
            {
                if (cw.Address == FirstAxis)
                {
                    if (cw.Value != "0")
                    {
                        firstAxisVal = cw.Value;
                    }
                    break;
                }
            }

            ret += MachinePostProc.myG.MCodeS2Act + "\r\n";
            ret += "M3\r\n";

            ret += MachinePostProc.myG.MCodeCAxOn + " S1=0\r\n";
            ret += "G28 " + SecondAxis + "I0\r\n";

            string firstPlane = "G17";
            string cutDep = "G12.1";
          
            if (GetFirstAxisbyTurnToolType() == WorkingAxis)
            {
                firstPlane = "G19";
                cutDep = "G7.1 " + GetSecondAxisIfNoY() + depthOfCut;
            }

            ret += firstPlane + " " + GetFirstAxisbyTurnToolType() 
                + firstAxisVal + " " + SecondAxis + FirstRotaryAxis + "0\r\n";

            ret +=cutDep+"\r\n";

            ret += "G52 " + patternPos+"\r\n";

            return ret;
        }

        /// <summary>
        /// Radial tools work along the working axis, all others along the first axis.
        /// </summary>
        public string GetFirstAxisbyTurnToolType()
        {
            if (WindowInput.ContainsKey(SubOpDataBase.ToolAddresses.ToolDirection.ToString()))
            {
                string actToolDir = WindowInput[SubOpDataBase.ToolAddresses.ToolDirection.ToString()].NCWord;
                if (IsToolRadial())
                {
                    return WorkingAxis;
                }
            }

            return FirstAxis;

        }

        /// <summary>
        /// False when the panel has no tool direction control; otherwise ToolChange decides from
        /// the direction's NCWord.
        /// </summary>
        public bool IsToolRadial()
        {
            if (WindowInput.ContainsKey(SubOpDataBase.ToolAddresses.ToolDirection.ToString()))
            {
                string actToolDir = WindowInput[SubOpDataBase.ToolAddresses.ToolDirection.ToString()].NCWord;
                ToolChange tc = new ToolChange();
                return tc.IsToolRadial(actToolDir);
            }
            return false;
        }

        /// <summary>
        /// Uses the rotary axis name when the machine has no second linear axis.
        /// </summary>
        public string GetSecondAxisIfNoY()
        {
            if (SecondAxis != "")
            {
                return SecondAxis;
            }
            return FirstRotaryAxis;
        }

        /// <summary>
        /// Reverses GetRotaryMillingStartCode: clears the G52 shift, ends G12.1 with G13.1,
        /// switches the C axis off when an off code is configured, stops the spindle and activates
        /// the first spindle again.
        /// </summary>
        public string GetRotaryMillingEndCode()
        {
            string ret = "";

            ret += "G52 " + FirstAxis 
                + "0 " + SecondAxis + "0\r\n";
            ret += "G13.1\r\n";

            if (MachinePostProc.myG.MCodeCAxOff != "")
            {
                ret += MachinePostProc.myG.MCodeCAxOff+"\r\n";
            }
            ret += "S1=0 M5\r\n";

            ret += MachinePostProc.myG.MCodeS1Act + "\r\n";

            return ret;
        }

        /// <summary>
        /// Returns the lower-cased directory of the edited file, or the default directory when no
        /// file is being edited; "" after a reported error.
        /// </summary>
        protected string GetActualmyNCTFileDirectoryName()
        {
            try
            {
                if(editedFile!="")
                {
                    FileInfo fInfo = new FileInfo(editedFile);
                    return fInfo.DirectoryName.ToLower();
                }
                else
                {
                    return OperationBoxData.lorleToDir;
                }
            }
            catch (Exception)
            {
                myMessage.SetMessage(SubOperationId, SubOperationId + " GetActualmyNCTFileDirectoryName() error",
                    600);
                ShowMessageBoxEventFire(this, new EventArgs(), SubOperationId, "Directory Name error");
            }

            return "";
        }

        /// <summary>
        /// The feature control is already registered here, so FeatureInputCtrl(false) returns it
        /// and no new combo is built.
        /// </summary>
        public virtual void RemoveFeatureInputCTRLEvents()
        {
            if (IsFeatureCtrlAdded())
            {
                FeatureInputCtrl(false).InputChangeCommittedValue -= new SELRADOR.InputData.InputDataComboBox.InputChangeEvent(FeatureCombo_InputChangeCommittedValue);
                FeatureList.List.CollectionChanged -= new System.Collections.Specialized.NotifyCollectionChangedEventHandler(FEatureList_Changed);
            }
        }

        /// <summary>
        /// Lets each control release its resources, then detaches the feature handlers, which would
        /// otherwise keep this panel reachable from the shared feature list.
        /// </summary>
        public virtual void myDispose()
        {
            if (WindowInput != null)
            {
                foreach (string key in WindowInput.Keys)
                {
                    WindowInput[key].OnDispose();
                }


                if (WindowInput.ContainsKey(ESubPAddresses.FeatureCombo.ToString()))
                {
                    (WindowInput[ESubPAddresses.FeatureCombo.ToString()] as SELRADOR.InputData.InputDataComboBox).InputChangeCommittedValue -= new SELRADOR.InputData.InputDataComboBox.InputChangeEvent(FeatureCombo_InputChangeCommittedValue);

                    FeatureList.List.CollectionChanged -= new System.Collections.Specialized.NotifyCollectionChangedEventHandler(FEatureList_Changed);
                }
            }
        }

        private void DisPoseIcon(Bitmap iIcon)
        {
            if (iIcon != null)
            {
                iIcon.Dispose();
                iIcon = null;
            }
        }

        #region DXF drawings

        /// <summary>
        /// Draws the stock outline on the stock layer, pushed outwards by offset. Example: min
        /// (0,0), max (10,5), offset 1 give the corners (-1,-1), (-1,6), (11,6) and (11,-1); only
        /// the last segment passes true.
        /// </summary>
        protected void DrawDXFRechtangle(double offset, DoublePoint min, DoublePoint max)
        {
            string actLayerMask = SubOpDataTypes.EDXFLayerTypes.lorleTo_Stock.ToString();
            dxfControl.AddDxfLine(false, min.X - offset, min.Y - offset, min.X - offset, max.Y + offset, actLayerMask);
            dxfControl.AddDxfLine(false, min.X - offset, max.Y + offset, max.X + offset, max.Y + offset, actLayerMask);
            dxfControl.AddDxfLine(false, max.X + offset, max.Y + offset, max.X + offset, min.Y - offset, actLayerMask);
            dxfControl.AddDxfLine(true, max.X + offset, min.Y - offset, min.X - offset, min.Y - offset, actLayerMask);
        }

        /// <summary>
        /// Draws one arc on the stock layer from the centre, radius and angles.
        /// </summary>
        protected void DrawDXFCircle(double offset, DoublePoint center, double radius, double startAngle, double endAngle)
        {
            string actLayerMask = SubOpDataTypes.EDXFLayerTypes.lorleTo_Stock.ToString();
            dxfControl.AddDxfArc(true, center.X, center.Y, radius, startAngle, endAngle, actLayerMask);
        }

        //Polygon MillMesh common
        protected SortedList<string, double> ComposePolygonPanelDataList()
        {
            // Collects polygon milling values under their addresses, using a default when a field
            // is empty: 1 for abandon radius, 2 for both clearances, 0 for the rest. Rotation is
            // stored as 1 for M3, otherwise 0, and direction as 1 for down milling, otherwise 0.
            SortedList<string, double> vals = new SortedList<string, double>();

            GetNCValueAndAddToList(ref vals, ToolAddresses.Diameter.ToString(), 0);
            GetNCValueAndAddToList(ref vals, SELRADOR.SubOpData.PolygonPanelInputListItem.PolygonRoughingPanelInput.eAddresses.RadDofCut.ToString(), 0);
            GetNCValueAndAddToList(ref vals, SELRADOR.SubOpData.PolygonPanelInputListItem.PolygonRoughingPanelInput.eAddresses.SideAllow.ToString(), 0);
            GetNCValueAndAddToList(ref vals, SELRADOR.SubOpData.PolygonPanelInputListItem.PolygonRoughingPanelInput.eAddresses.AbandonRadius.ToString(), 1);
            GetNCValueAndAddToList(ref vals, SELRADOR.SubOpData.PolygonPanelInputListItem.PolygonRoughingPanelInput.eAddresses.RadialClearance.ToString(), 2);

            GetNCValueAndAddToList(ref vals, SELRADOR.SubOpData.PolygonPanelInputListItem.PolygonRoughingPanelInput.eAddresses.BottomAllow.ToString(), 0);
            GetNCValueAndAddToList(ref vals, SELRADOR.SubOpData.PolygonPanelInputListItem.PolygonRoughingPanelInput.eAddresses.AxDofCut.ToString(), 0);
            GetNCValueAndAddToList(ref vals, SELRADOR.SubOpData.PolygonPanelInputListItem.PolygonRoughingPanelInput.eAddresses.AxClearance.ToString(), 2);

            double tmpVal = 0;//default left
            if (GetNCValue(ToolAddresses.Rotation.ToString()) == "M3")
            {
                tmpVal = 1;
            }
            vals.Add(ToolAddresses.Rotation.ToString(), tmpVal);           

            tmpVal = 0;//default fw clearance
            if (GetNCValue(SELRADOR.SubOpData.PolygonPanelInputListItem.PolygonRoughingPanelInput.eAddresses.Direction.ToString()) == lorleToLang.DownMilling)
            {
                tmpVal = 1;
            }
            vals.Add(SELRADOR.SubOpData.PolygonPanelInputListItem.PolygonRoughingPanelInput.eAddresses.Direction.ToString(), tmpVal);

            return vals;
        }

        /// <summary>
        /// SortedList.Add throws when the address is already in the list, so each address may be
        /// added only once per list.
        /// </summary>
        protected void GetNCValueAndAddToList(ref SortedList<string, double> dataList, string address, double defaultVal)
        {
            double val = defaultVal;
            if (GetNCValue(address) != "")
            {
                val = Reader.ToDoubleFromString(GetNCValue(address));
            }
            dataList.Add(address, val);
        }
        #endregion
    }
}
