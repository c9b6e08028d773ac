using System;
using System.Windows.Forms;
using TelmeDor;

namespace SELRADOR.InputData
{
    /// <summary>
    /// Is used for displaying selrador switch controls represention g-code inddluding its definition
    /// </summary>
    public class InputDataSwitch : InputDataBase
    {
        /// <summary>
        /// Checked changed handler
        /// </summary>
        public delegate void InputDataSwitchCtrlEvent(object sender, EventArgs e);

        //call event when state is changed, can be set by tolerance

        private bool isChecked;
        
        /// <summary>
        /// Help image visibile when turned on
        /// </summary>
        public string OnHelpImg { get; set; }

        /// <summary>
        /// Help image visibile when turned off
        /// </summary>
        public string OFFHelpImg { get; set; } 

        /// <summary>
        /// Help image visibile when turned on text
        /// </summary>
        public string OnHelpText { get; set; }

        /// <summary>
        /// Help image visibile when turned off text
        /// </summary>
        public string OFFHelpText { get; set; }

        /// <summary>
        /// Create instance without any given parameters
        /// </summary>
        /// <param name="iChecked">Initial state</param>
        public InputDataSwitch(bool iChecked)
            : this("", lorleToLang.Enable, eLinkType.NCNOTDirectAddress, eTagType.None, "", "", iChecked)
        {
        }


        /// <summary>
        /// Create instance without any definitions
        /// </summary>
        /// <param name="iAddress">NC Address</param>
        /// <param name="iLAbel"></param>
        /// <param name="iLinkType"></param>
        /// <param name="iETagType"></param>
        /// <param name="iOnHelpImg"></param>
        /// <param name="iOffHelpImg"></param>
        /// <param name="iChecked">Initial state</param>
        public InputDataSwitch(string iAddress, string iLAbel, eLinkType iLinkType, eTagType iETagType, string iOnHelpImg, string iOffHelpImg, bool iChecked)
            : this(iAddress, iLAbel, iLinkType, iETagType, iOnHelpImg, iOffHelpImg, "", "", iChecked)
        { }


        /// <summary>
        /// Create instance without any definitions
        /// </summary>
        /// <param name="iAddress">NC Address</param>
        /// <param name="iLAbel"></param>
        /// <param name="iChecked">Initial state</param>
        public InputDataSwitch(string iAddress, string iLAbel, eLinkType iLinkType, eTagType iETagType, string iOnHelpImg, string iOffHelpImg, string iOnHelpText, string iOffHelpText, bool iChecked)
        {
            // Checked is assigned last, after the help images and texts. Its change handler reads
            // them to pick the help shown.
            this.Address = iAddress;
            this.LabelText = iLAbel;
            this.TagType = iETagType;

            this.LinkType = iLinkType;
            this.OnHelpImg = iOnHelpImg;
            this.OFFHelpImg = iOffHelpImg;
            this.OnHelpText = iOnHelpText;
            this.OFFHelpText = iOffHelpText;
            // The backing field starts false, so only a true start state runs the change logic
            // (help image switch and focus event) during construction.
            Checked = iChecked;

        }
        //state
        public bool Checked {
            get {
                return isChecked;
            } set {
                // Only a real state change raises the event and switches the help image.
                if (value != isChecked) {
                    isChecked = value;
                    InputDataSwitchCtrlEventFire(this, new EventArgs());
                }
            }
        }

        #region event handling
        /// <summary>
        ///  Is raised when control's value is changed and checked is changed
        /// </summary>
        public event InputDataSwitchCtrlEvent InputDataSwitchValues {
            add {
                _InputDataSwitchCtrlEvent += value;
            }
            remove {
                _InputDataSwitchCtrlEvent -= value;
            }
        }

        private InputDataSwitchCtrlEvent _InputDataSwitchCtrlEvent;
        #endregion

        /// <summary>
        /// Raising the checked changed event
        /// </summary>
        protected void InputDataSwitchCtrlEventFire(object sender, EventArgs e) {
            //If control is NOT null event raise
            if (_InputDataSwitchCtrlEvent != null) {
                // Listeners run before the help image and text are switched, so during the
                // callback HelpImage still shows the previous state.
                _InputDataSwitchCtrlEvent(sender, e);
            }
            // The help switch runs only when both images are non-null. An empty string still
            // counts as set.
            if (OnHelpImg != null && OFFHelpImg != null) {
                if (Checked) {
                    HelpImage = OnHelpImg;
                    HelpTxt = OnHelpText;
                } else {
                    HelpImage = OFFHelpImg;
                    HelpTxt = OFFHelpText;
                }
                InputFocusEventFire(HelpImage, HelpTxt);
            }


        }


        public override string NCWord {
            get {
                // The word is the bare state "1" or "0", without the address.
                return Checked ? "1" : "0";
            }
        }

        public override string NCValue {
            get {
                return NCWord;
            } set {
                // Any text other than "1" or "0" leaves the state unchanged.
                if (value == "1") {
                    this.Checked = true;
                } else if (value == "0") {
                    this.Checked = false;
                }
            }
        }

        /// <summary>
        /// Callback event user clicked on control
        /// </summary>
        public void CtrlSwitchValueChanged(object sender, EventArgs e)
        {
            if (sender is TelmeDor.SwitchControl)
            {
                this.Checked = ((sender as TelmeDor.SwitchControl).Checked);
                // Raised whether or not the setter above changed the state, so the help image and
                // listeners are refreshed on every click.
                InputDataSwitchCtrlEventFire(this, new EventArgs());
            }
        }
    }
}
