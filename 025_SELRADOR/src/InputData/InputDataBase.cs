using System;
using System.Drawing;
using SELRADOR.MainCtrls;

namespace SELRADOR.InputData
{
    /// <summary>
    /// Base of the input definitions of the operation panels (text box, combo box, switch, button,
    /// double text box, feature). It holds the NC address, the label, the help, the state and the
    /// events that the input controls and the panels link to.
    /// </summary>
    public abstract class InputDataBase
    {
        /// <summary>
        /// How the input goes into the NC code: as an address word, only as a value, or as a G function
        /// </summary>
        public enum eLinkType { NCDirectAddress, NCNOTDirectAddress, FuncGcode }
        /// <summary>
        /// Which comment tag of the operation keeps the input
        /// </summary>
        public enum eTagType { None, Geometry, Operation, Pattern, Tool }

        public delegate void BtnClickEvent(object sender, EventArgs e);
        public delegate void FocusEvent(object sender, EventArgs e, string iHelpText, string iHelpImg, string iPanelName);
        public delegate void SaveFileEvent(object sender, EventArgs e);
        public delegate void InputValidateChanged(object sender, EventArgs e);
        public delegate void RequiredChanged(object sender, EventArgs e);
        public delegate void InputLabelChangedEvent(object sender, EventArgs e);
        public delegate void EnabledChanged(object sender, EventArgs e);
        public delegate void LabelClickEvent(object sender, EventArgs e);

        public string Address = "";
        public eLinkType LinkType;
        public eTagType TagType;
        public string HelpTxt = "";
        public string HelpImage = "";
        public bool Visible = true;
        public bool MinimalSize;
        protected bool labelVisible = true;
        protected MachinePostProc.NCCodeRader Reader = new MachinePostProc.NCCodeRader();
        protected MachinePostProc.ToleranceCalc ToleranceCalc = new MachinePostProc.ToleranceCalc();
        private string labelText = "";
        private bool required;
        private bool enabled = true;
        private bool validation = true;

        public string LabelText
        {
            get { return labelText; }
            set
            {
                if (value != labelText)
                {
                    labelText = value;
                    if (InputLabelChangedValue != null) InputLabelChangedValue(this, new EventArgs());
                }
            }
        }

        public bool Required
        {
            get { return required; }
            set
            {
                if (value != required)
                {
                    required = value;
                    if (RequiredChangedValue != null) RequiredChangedValue(this, new EventArgs());
                }
            }
        }

        public bool Enabled
        {
            get { return enabled; }
            set
            {
                if (value != enabled)
                {
                    enabled = value;
                    if (EnabledChangedValue != null) EnabledChangedValue(this, new EventArgs());
                }
            }
        }

        public bool Validation
        {
            get { return validation; }
            set { validation = value; }
        }

        public virtual bool LabelTextVisible
        {
            get { return labelVisible; }
            set { labelVisible = value; }
        }

        private string ncValue = "";
        public virtual string NCValue
        {
            get { return ncValue; }
            set { ncValue = value; }
        }

        public virtual string NCWord
        {
            get { return NCValue.Length > 0 ? Address + NCValue : ""; }
        }

        public virtual string LabelNCWord
        {
            get { return LabelText.Length > 0 ? LabelText + NCValue : ""; }
        }

        public virtual bool ValidateInput()
        {
            return Validation;
        }

        protected virtual void InputDataBase_SizeChanged(object sender, EventArgs e)
        {
        }

        public event FocusEvent InputFocusValue;
        public event SaveFileEvent InputSaveFileValue;
        public event BtnClickEvent InputBtnClickValue;
        public event InputValidateChanged InputValidateChangedValue;
        public event RequiredChanged RequiredChangedValue;
        public event InputLabelChangedEvent InputLabelChangedValue;
        public event EnabledChanged EnabledChangedValue;
        public event lorleToMainData.ShowMessageBoxEvent ShowMessageBoxEventValue;
        public event LabelClickEvent InputLblClickValue;

        /// <summary>
        /// The control got the focus: the panel shows the help of this input
        /// </summary>
        public void CtrlFocusEvent(object sender, EventArgs e)
        {
            InputFocusEventFire();
        }

        public void InputFocusEventFire()
        {
            if (InputFocusValue != null) InputFocusValue(this, new EventArgs(), HelpTxt, HelpImage, "");
        }

        /// <summary>
        /// The help of the input changed (switch state): the panel shows it
        /// </summary>
        public void InputFocusEventFire(string iHelpImg, string iHelpText)
        {
            if (InputFocusValue != null) InputFocusValue(this, new EventArgs(), iHelpText, iHelpImg, "");
        }

        /// <summary>
        /// The panel is disposed: nothing is linked to this input any more
        /// </summary>
        public virtual void OnDispose()
        {
            InputFocusValue = null;
            InputSaveFileValue = null;
            InputBtnClickValue = null;
            InputValidateChangedValue = null;
            RequiredChangedValue = null;
            InputLabelChangedValue = null;
            EnabledChangedValue = null;
            ShowMessageBoxEventValue = null;
        }

        protected void InputLblClickEventFire()
        {
            if (InputLblClickValue != null) InputLblClickValue(this, new EventArgs());
        }

        protected void InputValidateChangedFire()
        {
            if (InputValidateChangedValue != null) InputValidateChangedValue(this, new EventArgs());
        }

        protected void InputBtnClickEventFire(object sender, EventArgs e)
        {
            if (InputBtnClickValue != null) InputBtnClickValue(sender, e);
        }

        /// <summary>
        /// A key (Ctrl+S) on the input asks to save the program
        /// </summary>
        protected void SavemyVELRETORFile(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == System.Windows.Forms.Keys.S && InputSaveFileValue != null)
                InputSaveFileValue(this, new EventArgs());
        }

        protected void ShowMessageBoxEventFire(object sender, EventArgs e, string iSenderName, string iMSGBOXmsg)
        {
            if (ShowMessageBoxEventValue != null) ShowMessageBoxEventValue(sender, e, iSenderName, iMSGBOXmsg);
        }
    }
}
