/*
 * Holds the two values of one input and the addresses that go in front of them. Setting either
 * value rechecks both values against Required and AllEnabled, stores the per-box and overall
 * validity, raises the validity event, and then raises the text change. The control feeds values
 * in through CtrlInputTextChanged, and NCWord joins both values with their addresses.
 */
using System;

namespace SELRADOR.InputData
{
    /// <summary>
    /// Two values under one address (a point: first and second axis), kept as "a;b"
    /// </summary>
    public class InputDataDoubleTextBox : InputDataBase
    {
        public delegate void InputTextChangedEvent(object sender, EventArgs e);

        public string Address1;
        public string Address2;
        public bool AllEnabled;
        public bool ToleranceInput;
        /// <summary>
        /// These start as valid and are not checked until a value changes or ValidateInput runs, so
        /// a required empty input reads as valid until then.
        /// </summary>
        public bool TextBox1Validated = true;
        public bool TextBox2Validated = true;
        public bool Removable1;
        public bool Removable2;
        public bool IsFirstX;
        private string ncValue = "";
        private string ncValue2 = "";

        public InputDataDoubleTextBox(string iAddress, string iAddress1, string iAddress2, eLinkType iLinkType, eTagType iTagType,
            bool isRequired, bool isAllEnabled, bool isFirstX, bool isRemovable1, bool isRemovable2, string iPicture, string iHelpText)
        {
            Address = iAddress;
            Address1 = iAddress1;
            Address2 = iAddress2;
            LinkType = iLinkType;
            TagType = iTagType;
            Required = isRequired;
            AllEnabled = isAllEnabled;
            IsFirstX = isFirstX;
            Removable1 = isRemovable1;
            Removable2 = isRemovable2;
            HelpImage = iPicture;
            HelpTxt = iHelpText;
        }

        public override string NCValue
        {
            get { return ncValue; }
            set
            {
                // A set with the same text does nothing: no validation and no event.
                if (value != ncValue)
                {
                    ncValue = value;
                    Validate();
                    if (InputTextChangedValue != null) InputTextChangedValue(this, new EventArgs());
                }
            }
        }

        public string NCValue2
        {
            get { return ncValue2; }
            set
            {
                if (value != ncValue2)
                {
                    ncValue2 = value;
                    Validate();
                    if (InputTextChangedValue != null) InputTextChangedValue(this, new EventArgs());
                }
            }
        }

        public override string NCWord
        {
            // Example: Address1 X, Address2 Y and values 10 and empty give "X10 Y"; two empty
            // values give an empty word. An empty value still writes its address when the other
            // value is set.
            get { return NCValue.Length > 0 || NCValue2.Length > 0 ? Address1 + NCValue + " " + Address2 + NCValue2 : ""; }
        }

        public event InputTextChangedEvent InputTextChangedValue;

        /// <summary>
        /// Text of one of the control's boxes changed (index 1 or 2)
        /// </summary>
        public void CtrlInputTextChanged(object sender, EventArgs e, int iBoxIndex, string iText)
        {
            // Any index other than 1 goes to the second value.
            if (iBoxIndex == 1) NCValue = iText; else NCValue2 = iText;
        }

        private bool IsValid(string val)
        {
            if (val == "") return !Required;
            if (AllEnabled) return true;
            double d = 0.0;
            return Reader.ToDoubleFromString(Reader.RemoveIncrementFromStart(val), ref d);
        }

        private void Validate()
        {
            TextBox1Validated = IsValid(ncValue);
            TextBox2Validated = IsValid(ncValue2);
            Validation = TextBox1Validated && TextBox2Validated;
            // Raised on every check, even when no flag changed.
            InputValidateChangedFire();
        }

        public override bool ValidateInput()
        {
            // Required or AllEnabled can change without a value change, so this recomputes the
            // flags before answering.
            Validate();
            return Validation;
        }
    }
}
