using System;
using System.Linq;
using System.Windows.Forms;
using TelmeDor;
using SELRADOR.MachinePostProc;

namespace SELRADOR.InputData
{
    /// <summary>
    /// Is used for displaying selrador textbox controls represention g-code inddluding its definition
    /// </summary>
    public class InputDataTextBox : InputDataBase
    {
        /// <summary>
        /// Value type of input (like, only double or only int allowed etc)
        /// </summary>
        public enum eValueType
        {
            All,
            DoubleAny,
            DoubleAnyGT0,
            IntAny,
            DoubleGT0,
            IntGT0,
            IntGT2,
            IntGT100,
            DoubleGE0,
            IntGE0,
            DoubleLE0,
            IntLE0,
            DoubleLT0,
            IntLT0,
            DoubleGENeg360,
            DoubleAnyInc,
        }

        /// <summary>
        /// Max value of inputs
        /// </summary>
        public enum eMaxValueType
        {
            DoubleLT100,
            IntLT100,
            DoubleLE90,
            DoubleLE360,
            IntLE100,
            DoubleLE100,
            DoubleSettingsIniValue,
            All,
        }

        /// <summary>
        /// Key down handler
        /// </summary>
        public delegate void InputKeyDownEvent(object sender, KeyEventArgs e);
        /// <summary>
        /// Key press handler
        /// </summary>
        public delegate void InputKeyPressEvent(object sender, KeyPressEventArgs e);
        /// <summary>
        /// Key up handler
        /// </summary>
        public delegate void InputKeyUpEvent(object sender, KeyEventArgs e);
        /// <summary>
        /// Text changed handler
        /// </summary>
        public delegate void InputTextChangedEvent(object sender, EventArgs e);

        private bool allEnabled;
        /// <summary>
        /// Input has multiple lines
        /// </summary>
        public bool Multiline;
        /// <summary>
        /// Minimum input value of all values
        /// </summary>
        public double MinVal;
        /// <summary>
        /// Maximum input value of all values
        /// </summary>
        public double MaxVal;
        /// <summary>
        /// True if the increment operator is visible but not always enabled
        /// </summary>
        public bool VisibleIncrement;
        private bool upperCase;
        private bool fullscreen;

        /// <summary>
        /// If the nc address should be shown before the input text 
        /// </summary>
        public bool ShowNCAddrBeforeText;
        /// <summary>
        /// If the nc address should be shown after the input text 
        /// </summary>
        public bool ShowNCAddrAfterText;
        /// <summary>
        /// If the tolerance can be inputs: x0 + 0.01 / -0.02 / x (-0.7 .. 0.6)
        /// </summary>
        public bool ToleranceInput {
            get;
            set;
        }

        /// <summary>
        /// NC text convert to upper case only
        /// </summary>
        public bool UpperCase { get { return upperCase; } }
        /// <summary>
        /// Fullscreen display (button with open editor window and adjacent keyboard)
        /// </summary>
        public bool Fullscreen { get { return fullscreen; } }
        /// <summary>
        /// If allowed also text without nc addres allowed
        /// </summary>
        public bool AllEnabled { get { return allEnabled; } set { allEnabled = value; } }

        /// <summary>
        /// Copies the control's text into NCValue only when it differs. The NCValue setter then
        /// validates and raises InputTextChangedValue.
        /// </summary>
        public void CtrlTextChanged(object sender, EventArgs e)
        {
            if (sender is InputCtrl.InputCtrlTextBox)
            {
                if (this.NCValue != (sender as InputCtrl.InputCtrlTextBox).NCValue)
                {
                    this.NCValue = (sender as InputCtrl.InputCtrlTextBox).NCValue;
                }
            }
        }

        /// <summary>
        /// On leaving the box, a tolerance expression is first replaced by its applied value and
        /// only then validated. Validating first would judge the raw expression, which the numeric
        /// parse cannot read.
        /// </summary>
        public void CtrlLeave(object sender, EventArgs e)
        {
            if (!this.Multiline && ToleranceInput && ToleranceCalc.ToleranceInput(NCValue))
            {
                NCValue = ToleranceCalc.ApplyTolerance(NCValue);
            }
            ValidateTextBox();
        }

        public override bool LabelTextVisible {
            get {
                return labelVisible;
            }
            set {
                labelVisible = value;
            }
        }
        
        /// <summary>
        /// Visibility of "." - only on int input false
        /// </summary>
        public bool VisibleDecimal = true;
                
        /// <summary>
        /// Visibility of "-" - only in decimal visible false
        /// </summary>
        public bool VisibleNegative = true;
        private string ncVal = "";

        /// <summary>
        /// Parameterless form leaves Address and LabelText to the base class, and MinVal and MaxVal
        /// at 0, which means no bounds.
        /// </summary>
        public InputDataTextBox()
        {
        }

        /// <summary>
        /// Creates a fullscreen string textbox
        /// </summary>
        /// <param name="iNC_Address"></param>
        /// <param name="iLinkType"></param>
        /// <param name="isFullscreen"></param>
        /// <param name="isToleranceInput"></param>
        public InputDataTextBox(string iNC_Address, eLinkType iLinkType, bool isFullscreen, bool isToleranceInput)
            : this(iNC_Address, "", false, false, false, iLinkType, eTagType.None, "", "", true, isFullscreen, eValueType.All, eMaxValueType.All, false, isToleranceInput, true)
        {
        }

        /// <summary>
        /// An optional value box of the given value type, without picture and help text
        /// </summary>
        public InputDataTextBox(string iNC_Address, string iNameText, eLinkType iLinkType, eTagType iTagType, eValueType iValueType)
            : this(iNC_Address, iNameText, iLinkType, iTagType, iValueType, "")
        {
        }

        /// <summary>
        /// An optional value box of the given value type with its help picture
        /// </summary>
        public InputDataTextBox(string iNC_Address, string iNameText, eLinkType iLinkType, eTagType iTagType, eValueType iValueType, string iPicture)
            : this(iNC_Address, iNameText, iLinkType, iTagType, false, false, false, false, false, iPicture, "", iValueType)
        {
        }

        /// <summary>
        /// A box that takes any value (eValueType.All)
        /// </summary>
        public InputDataTextBox(string iNC_Address, string iNameText, eLinkType iLinkType, eTagType iTagType, bool iShowNCAddrBeforeText, bool iShowNCAddrAfterText, bool isRequired, bool isAllEnabled, bool isMultiLine, string iPicture, string iHelpText)
            : this(iNC_Address, iNameText, iLinkType, iTagType, iShowNCAddrBeforeText, iShowNCAddrAfterText, isRequired, isAllEnabled, isMultiLine, iPicture, iHelpText, eValueType.All)
        {
        }

        //others
        public InputDataTextBox(string iNC_Address, string iNameText, eLinkType iLinkType, eTagType iTagType, bool iShowNCAddrBeforeText, bool iShowNCAddrAfterText, bool isRequired, bool isAllEnabled, bool isMultiLine, string iPicture, string iHelpText, eValueType iValueType)
            : this(iNC_Address, iNameText, iShowNCAddrBeforeText, iShowNCAddrAfterText, isRequired, iLinkType, iTagType, iPicture, iHelpText, isAllEnabled, false, iValueType, eMaxValueType.All, true, false, isMultiLine)
        {
        }

        /// <summary>
        /// Creates a string textbox
        /// </summary>
        /// <param name="iNC_Address"></param>
        /// <param name="iNameText"></param>
        /// <param name="iLinkType"></param>
        /// <param name="iTagType"></param>
        /// <param name="iShowNCAddrBeforeText"></param>
        /// <param name="iShowNCAddrAfterText"></param>
        /// <param name="isRequired"></param>
        /// <param name="isAllEnabled"></param>
        /// <param name="isMultiLine"></param>
        /// <param name="iPicture"></param>
        /// <param name="iHelpText"></param>
        /// <param name="iValueType"></param>
        /// <param name="iMaxValueType"></param>
        public InputDataTextBox(string iNC_Address, string iNameText, eLinkType iLinkType, eTagType iTagType, bool iShowNCAddrBeforeText, bool iShowNCAddrAfterText, bool isRequired, bool isAllEnabled, bool isMultiLine, string iPicture, string iHelpText, eValueType iValueType, eMaxValueType iMaxValueType)
            : this(iNC_Address, iNameText, iShowNCAddrBeforeText, iShowNCAddrAfterText, isRequired, iLinkType, iTagType, iPicture, iHelpText, isAllEnabled, false, iValueType, iMaxValueType, false, false, isMultiLine)
        {
        }

        /// <summary>
        /// Creates a string textbox
        /// </summary>
        /// <param name="iNC_Address"></param>
        /// <param name="iNameText"></param>
        /// <param name="iLinkType"></param>
        /// <param name="iTagType"></param>
        /// <param name="iShowNCAddrBeforeText"></param>
        /// <param name="iShowNCAddrAfterText"></param>
        /// <param name="isRequired"></param>
        /// <param name="isAllEnabled"></param>
        /// <param name="isMultiLine"></param>
        /// <param name="isToleranceInput"></param>
        /// <param name="iPicture"></param>
        /// <param name="iHelpText"></param>
        /// <param name="iValueType"></param>
        public InputDataTextBox(string iNC_Address, string iNameText, eLinkType iLinkType, eTagType iTagType, bool iShowNCAddrBeforeText, bool iShowNCAddrAfterText, bool isRequired, bool isAllEnabled, bool isMultiLine, bool isToleranceInput, string iPicture, string iHelpText, eValueType iValueType)
            : this(iNC_Address, iNameText, iShowNCAddrBeforeText, iShowNCAddrAfterText, isRequired, iLinkType, iTagType, iPicture, iHelpText, isAllEnabled, false, iValueType, eMaxValueType.All, false, isToleranceInput, isMultiLine)
        {
        }

        /// <summary>
        /// Ctor for all variants
        /// </summary>
        /// <param name="iNC_Address"></param>
        /// <param name="iNameText"></param>
        /// <param name="iShowNCAddrBeforeText"></param>
        /// <param name="iShowNCAddrAfterText"></param>
        /// <param name="isRequired"></param>
        /// <param name="iLinkType"></param>
        /// <param name="iTagType"></param>
        /// <param name="iPicture"></param>
        /// <param name="iHelpText"></param>
        /// <param name="isAllEnabled"></param>
        /// <param name="isFullscreen"></param>
        /// <param name="iValueType"></param>
        /// <param name="iMaxValueType"></param>
        /// <param name="iUpperCase"></param>
        /// <param name="isToleranceInput"></param>
        private InputDataTextBox(string iNC_Address, string iNameText, bool iShowNCAddrBeforeText, bool iShowNCAddrAfterText, bool isRequired, eLinkType iLinkType, eTagType iTagType, string iPicture, string iHelpText, bool isAllEnabled, bool isFullscreen, eValueType iValueType, eMaxValueType iMaxValueType, bool iUpperCase, bool isToleranceInput, bool isMultiLine)
        {
            // Address must be set before the label, because the label text is built from it.
            this.Address = iNC_Address;
            this.Multiline = isMultiLine;
            // The before-text format wins if both flags are set. For address "X" and name "Feed":
            // "X Feed" before, "Feed [X]" after.
            if (iShowNCAddrBeforeText)
            {
                LabelText = Address + " " + iNameText;
            }
            else if (iShowNCAddrAfterText)
            {
                LabelText = iNameText + " [" + Address + "]";
            }
            else
            {
                LabelText = iNameText;
            }
            
            this.Required = isRequired;
            
            this.LinkType = iLinkType;
            this.TagType = iTagType;
            this.HelpTxt = iHelpText;
            this.HelpImage = iPicture;
            this.AllEnabled = isAllEnabled;
            this.fullscreen = isFullscreen;
            this.upperCase = iUpperCase;
            this.ToleranceInput = isToleranceInput;

            // Both calls only overwrite fields when their type sets them. MinVal and MaxVal
            // otherwise stay 0, and 0 means no bound in ValidateTextBox.
            SetMinValueType(iValueType);
            SetMaxValueType(iMaxValueType);
        }

        private void SetMinValueType(eValueType iValueType)
        {
            switch (iValueType)
            {
                case eValueType.All:
                    break;
                case eValueType.DoubleAny:
                    VisibleDecimal = true;
                    VisibleNegative = true;
                    break;
                case eValueType.DoubleAnyGT0:
                    VisibleDecimal = true;
                    VisibleNegative = false;
                    // 0 fails and 0.00001 passes. A bound of exactly 0 would be ignored, so a tiny
                    // positive value stands in for "greater than zero".
                    MinVal = 1e-05;
                    break;
                case eValueType.DoubleAnyInc:
                    VisibleDecimal = true;
                    VisibleNegative = true;
                    VisibleIncrement = true;
                    break;
                //all integer
                case eValueType.IntAny:
                    VisibleDecimal = false;
                    VisibleNegative = true;
                    break;
                case eValueType.DoubleGT0:
                    VisibleDecimal = true;
                    VisibleNegative = false;
                    MinVal = 1e-05;
                    break;
                case eValueType.IntGT0:
                    VisibleDecimal = false;
                    VisibleNegative = false;
                    // Integer "greater than" types store the smallest allowed value: GT0 needs 1,
                    // GT2 needs 3, GT100 needs 101.
                    MinVal = 1;
                    break;
                case eValueType.IntGT2:
                    VisibleDecimal = false;
                    VisibleNegative = false;
                    MinVal = 3;
                    break;
                case eValueType.IntGT100:
                    VisibleDecimal = false;
                    VisibleNegative = false;
                    MinVal = 101;
                    break;

                //ge
                case eValueType.DoubleGE0:
                    // Zero must pass here, so no MinVal is set. Negative input is kept out only by
                    // hiding the minus key.
                    VisibleDecimal = true;
                    VisibleNegative = false;

                    //we need to allow input zero on immediate value at thermal cutting machine (bug 98)

                    break;

                case eValueType.IntGE0:
                    VisibleDecimal = false;
                    VisibleNegative = false;
                    break;

                //le
                case eValueType.DoubleLE0:
                    // The LE0 and LT0 types change only key visibility. No bound is stored for
                    // them.
                    VisibleDecimal = true;
                    VisibleNegative = true;
                    break;
                case eValueType.IntLE0:
                    VisibleDecimal = false;
                    VisibleNegative = true;
                    break;

                //lt
                case eValueType.DoubleLT0:
                    VisibleDecimal = true;
                    VisibleNegative = true;
                    break;
                case eValueType.IntLT0:
                    VisibleDecimal = false;
                    VisibleNegative = true;
                    break;

                //special values
                case eValueType.DoubleGENeg360:
                    VisibleDecimal = true;
                    VisibleNegative = true;
                    // Accepts -360 and above. A value below that fails even if it is typed in.
                    MinVal = -360.0;
                    break;


            }
        }

        private void SetMaxValueType(eMaxValueType iMaxValueType)
        {
            switch (iMaxValueType)
            {
                case eMaxValueType.DoubleLT100:
                    // Rejects 100 but accepts 99.99. DoubleLE100 uses 100.00001 instead, so 100
                    // itself passes.
                    MaxVal = 99.9999999;
                    break;
                case eMaxValueType.DoubleLE100:
                    MaxVal = 100.00001;
                    break;
                case eMaxValueType.IntLT100:
                    MaxVal = 99;
                    break;
                case eMaxValueType.IntLE100:
                    MaxVal = 100;
                    break;
                case eMaxValueType.DoubleLE90:
                    MaxVal = 90.00001;
                    break;
                case eMaxValueType.DoubleLE360:
                    MaxVal = 360.00001;
                    break;
                case eMaxValueType.DoubleSettingsIniValue:
                    // Read once when the box is created. A later change to the setting takes
                    // effect only through UpdateInputDataTextBoxMaxValue.
                    MaxVal = SELRADOR.MachinePostProc.myParams.LaserAveragePower;
                    break;
                case eMaxValueType.All:
                    break;
            }
        }

        /// <summary>
        /// Adjust max value option of the controllers inputs
        /// </summary>
        /// <param name="maxValue">Max value</param>
        public void UpdateInputDataTextBoxMaxValue(double maxValue)
        {
            // Does not revalidate the current text. Passing 0 removes the upper bound.
            MaxVal = maxValue;
        }

        /// <summary>
        /// NC text line for g-code file
        /// </summary>
        public override string NCWord
        {
            get
            {
                // An empty value produces no word at all, so the field is left out of the
                // generated line.
                if (NCValue.Length > 0)
                {
                    // Multiline text and one-letter addresses are joined directly, for example "X"
                    // + "12.5" gives "X12.5". Longer addresses get "=", for example "AB" + "5"
                    // gives "AB=5".
                    if (Multiline || Address.Length < 2)
                    {
                        return Address + NCValue;
                    }
                    else
                    {
                        // = changed in 3.07.6240 to not position commands
                        return Address + "=" + NCValue;
                    }
                }
                else
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// Line that is shown on hmi is the process
        /// </summary>
        public override string LabelNCWord
        {
            get
            {
                // Same rule as NCWord but keyed on the label length. A one-character label "X"
                // gives "X5"; the label "Feed" gives "Feed=5".
                if (LabelText.Length > 0)
                {
                    if (LabelText.Length < 2)
                    {
                        return LabelText + NCValue;
                    }
                    else
                    {
                        return LabelText + "=" + NCValue;
                    }
                }
                else
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// Nc value in textbox
        /// </summary>
        public override string NCValue
        {
            get
            {
                return ncVal;
            }
            set
            {
                // Setting the same text again raises no event, which keeps a control and this
                // object from bouncing updates back and forth.
                if (value != ncVal)
                {
                    ncVal = value;
                    // A tolerance expression is not validated while it is typed. It is resolved
                    // and checked in CtrlLeave.
                    if (!Multiline && !ToleranceCalc.ToleranceInput(ncVal))
                    {
                        ValidateTextBox();
                    }
                    // handle validation before raise event - bug #19
                    InputTextChangedEventFire();
                }
            }
        }

        /// <summary>
        /// Is raised when key on keyboard is pressed down
        /// </summary>
        public event InputKeyDownEvent InputKeyDownValue
        {
            add
            {
                _InputKeyDownEvent += value;
            }
            remove
            {
                _InputKeyDownEvent -= value;
            }
        }

        /// <summary>
        /// Is raised when key on keyboard is released up
        /// </summary>
        public event InputKeyUpEvent InputKeyUpValue
        {
            add
            {
                _InputKeyUpEvent += value;
            }
            remove
            {
                _InputKeyUpEvent -= value;
            }
        }
        /// <summary>
        /// Is raised when key on keyboard is pressed
        /// </summary>
        public event InputKeyPressEvent InputKeyPressValue
        {
            add
            {
                _InputKeyPressEvent += value;
            }
            remove
            {
                _InputKeyPressEvent -= value;
            }
        }

        /// <summary>
        ///  Is raised when text in textbox is changed
        /// </summary>
        public event InputTextChangedEvent InputTextChangedValue
        {
            add
            {
                _InputTextChangedEvent += value;
            }
            remove
            {
                _InputTextChangedEvent -= value;
            }
        }

        private InputKeyDownEvent _InputKeyDownEvent;
        private InputKeyUpEvent _InputKeyUpEvent;
        private InputKeyPressEvent _InputKeyPressEvent;
        private InputTextChangedEvent _InputTextChangedEvent;

        /// <summary>
        /// Raising the TextChanged event
        /// </summary>
        private void InputTextChangedEventFire()
        {
            // The sender is always this data object, not the control that changed.
            if (_InputTextChangedEvent != null)
            {
                _InputTextChangedEvent(this, new EventArgs());
            }
        }

        /// <summary>
        /// Pass key to
        /// </summary>
        public void Ctrl_KeyUp(object sender, KeyEventArgs e)
        {
            // Forwards the control's key-up with this object as sender, so handlers can find the
            // input definition.
            if (_InputKeyUpEvent != null)
                _InputKeyUpEvent(this, e);
        }

        /// <summary>
        /// Validate content of textbox
        /// </summary>
        private void ValidateTextBox()
        {
            try
            {
                // Multiline text is never range-checked here. Validation keeps its earlier value,
                // but the changed event below still fires.
                if (!Multiline)
                {
                    bool isValOk = false;
                    //canno be Letter - velocity 900S
                    if (!AllEnabled)
                    {
                        // Strictly numeric mode. A leading increment marker is stripped before
                        // parsing, so an incremental value is checked by its number alone.
                        double iVal = 0.0;
                        string Val = Reader.RemoveIncrementFromStart(NCValue);
                        if (Val != "")
                        {
                            isValOk = Reader.ToDoubleFromString(Val, ref iVal);
                            if (isValOk)
                            {
                                // A bound of 0 counts as unset, so 0 can never act as a limit
                                // here.
                                if (MinVal != 0 && iVal < MinVal) isValOk = false;
                                if (MaxVal != 0 && iVal > MaxVal) isValOk = false;
                            }
                        }
                        else
                        {
                            // Empty text is valid only for optional inputs.
                            if (!Required) isValOk = true;
                        }
                    }
                    else if (ToleranceInput)
                    {
                        double iVal = 0.0;
                        if (NCValue != "")
                        {
                            string Val = Reader.RemoveIncrementFromStart(NCValue);

                            // Tolerance mode accepts any numeric text without letters and checks
                            // only the lower bound.
                            if (Val.Any(char.IsLetter))
                            {
                                isValOk = false;
                            }
                            else
                            {
                                isValOk = Reader.ToDoubleFromString(Val, ref iVal);
                                if (MinVal != 0 && iVal < MinVal) isValOk = false;
                            }
                        }
                        else
                        {
                            if (!Required) isValOk = true;
                        }
                    }
                    else if (Required)
                    {
                        // Free text with no numeric rules: only a required input may not be empty.
                        if (this.NCValue.Length == 0)
                        {
                            isValOk = false;
                        }
                        else
                        {
                            isValOk = true;
                        }
                    }
                    else if (!Required)
                    {
                        isValOk = true;
                    }
                    else if (NCValue.Length > 0)
                    {
                        isValOk = true;
                    }
                    else
                    {
                        isValOk = false;
                    }

                    Validation = isValOk;
                }
            }
            catch (Exception)
            {
                // Any exception while parsing or reading counts as invalid input, not as an error
                // passed on to the caller.
                Validation = false;
            }
            // Listeners are told on every run, even when the result did not change.
            InputValidateChangedFire();
        }

        /// <summary>
        /// True is input is without problems
        /// </summary>
        public override bool ValidateInput()
        {
            // Recomputes before returning, so the result reflects the current text and not the
            // last keystroke.
            ValidateTextBox();
            return Validation;
        }

        protected override void InputDataBase_SizeChanged(object sender, EventArgs e)
        {

        }

        private void InputDataTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            SavemyVELRETORFile(sender, e);
        }

    }
}
