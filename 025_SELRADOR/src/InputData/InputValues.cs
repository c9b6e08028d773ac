namespace SELRADOR.InputData
{
    /// <summary>
    /// This represents any g-code row - comment, or for another programming lanquanges (only for HortMain)
    /// </summary>
    public class InputValues
    {
        /// <summary>
        /// Settings for one input as read before its control is built. Fields not set by a
        /// constructor keep the defaults below.
        /// </summary>
        public bool AllEnabled { get; private set; }
        public bool ToleranceInput { get; private set; }
        public bool MultiLine { get; private set; }

        public string Address { get; private set; } = "";
        public string LabelText { get; private set; } = "";
        public bool IsRequired { get; private set; } = true;
        public string Picture { get; private set; } = "";
        public string HelpText { get; private set; } = "";

        //fullscreen required
        public bool NcWordFull = false;

        /// <summary>
        /// If the control is combobox, its drop down list items
        /// </summary>
        public ComboListItemBase[] comboList = null;

        /// <summary>
        /// Input value type
        /// </summary>
        public InputDataTextBox.eValueType ValueType;


        /// <summary>
        /// IsRequired stays true here. AllEnabled and ToleranceInput stay false.
        /// </summary>
        public InputValues(string iAddress, string iLabelText, string iPicture, string iHelpText, InputDataTextBox.eValueType iValueType)
        {
            Address = iAddress;
            LabelText = iLabelText;
            Picture = iPicture;
            HelpText = iHelpText;
            ValueType = iValueType;
        }

        public InputValues(string iAddress, string iLabelText, bool iIsRequired, string iPicture, string iHelpText, InputDataTextBox.eValueType iValueType)
        {
            Address = iAddress;
            LabelText = iLabelText;
            IsRequired = iIsRequired;
            Picture = iPicture;
            HelpText = iHelpText;
            ValueType = iValueType;
        }

        /// <summary>
        /// This is used for combobox inputs, which have datasource for inputs which are rpresented as comboboxes
        /// </summary>
        public InputValues(string iAddress, string iLabelText, object iDataSource, bool iNcWordFull = false)
        {
            // Combo inputs leave Picture and HelpText empty, and ValueType at its default, All.
            Address = iAddress;
            LabelText = iLabelText;
            NcWordFull = iNcWordFull;
            // A data source of any other type leaves comboList null.
            if (iDataSource is ComboListItemBase[])
            {
                comboList = iDataSource as ComboListItemBase[];
            }
        }

        public InputValues(string iAddress, string iLabelText, bool iIsRequired, bool iAllEnabled, bool iToleranceInput, string iPicture, string iHelpText, InputDataTextBox.eValueType iValueType)
        {
            Address = iAddress;
            LabelText = iLabelText;
            IsRequired = iIsRequired;
            AllEnabled = iAllEnabled;
            ToleranceInput = iToleranceInput;
            Picture = iPicture;
            HelpText = iHelpText;
            ValueType = iValueType;
        }


    }
}
