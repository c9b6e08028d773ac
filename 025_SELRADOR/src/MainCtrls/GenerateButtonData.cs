/*
 * Holds the state behind one operation button. It wraps an OperationBase, works out the button's
 * background color and enabled icon from the operation's enabled and validated flags, and passes
 * UI actions (click, selection, hover, double-click) on as events that carry the data the view
 * needs. Each event sits in a private delegate field behind explicit add/remove accessors and is
 * raised only when something has subscribed. For contour operations the constructor subscribes to
 * RoughCalcValue, so a running rough calculation turns the button RunColor; myDispose must be
 * called to detach that handler.
 */
using System;
using SELRADOR.Operations;
using SELRADOR.SubOpData.ContourPanelInputlistItem;
using System.Drawing;

namespace SELRADOR.MainCtrls
{
    public class GenerateButtonData
    {
        #region Events
        public delegate void DataColorChanged(object sender, EventArgs e, Color color);
        private DataColorChanged _DataColorChanged;

        public delegate void BtnDataSelected(object sender, EventArgs e, bool isSelected);
        private BtnDataSelected _BtnDataSelected;

        public delegate void OpCutdir(object sender, EventArgs e, string cutDir);
        private OpCutdir _OpCutDir;

        public delegate void BtnCtrlClicked(object sender, EventArgs e);
        private BtnCtrlClicked _BtnCtrlClicked;

        public delegate void CustomNameChanged(object sender, EventArgs e, string customName);
        private CustomNameChanged _CustomNameChanged;

        public delegate void EnabledChanged(object sender, EventArgs e, Image image);
        private EnabledChanged _EnabledChanged;
        /// <summary>
        /// Set only by the RoughCalcValue handler. SetOperationBackColorAsRunning(false) reads it
        /// to choose between RunColor and White.
        /// </summary>
        private bool codeIsGenerating;
        #endregion Events

        #region Private Fields
        /// <summary>
        /// Holds the last icon built by the OpEnabled setter and sent with EnabledChanged. It stays
        /// null until that setter has run once for an operation that is not a start or end
        /// operation.
        /// </summary>
        private Image Image;
        private lorleToMainData.ShowMessageBoxEvent _ShowMessageBoxEvent;



        #endregion Private Fields

        #region Public Properties
        public OperationBase myOperation { get; }

        public int NcLengthId { get; set; }
        #endregion Public Properties

        #region Public Fields
        /// <summary>
        /// Written by SetOperationBackColor and SetOperationBackColorAsRunning and sent with
        /// DataColorChanged. RunColor marks a rough calculation in progress.
        /// </summary>
        public Color BackColor = Color.White;
        private string name = "GenerateButton";
        public readonly Color RunColor = Color.MediumPurple;
        #endregion Public Fields

        #region Public Constructors
        public GenerateButtonData(OperationBase iOperation)
        {
            myOperation = iOperation;

            // Only contour operations raise RoughCalcValue, so no other operation ever drives the
            // RunColor state. The subscription keeps this object reachable from the operation
            // until myDispose removes it.
            if (myOperation is ContourOperationBase)
            {
                (myOperation as ContourOperationBase).RoughCalcValue += GenerateButton_RoughCalcValue;
            }
        }

        #endregion Public Constructors
        #region Public Properties
        public string CustomName
        {
            get
            {
                return myOperation.CustomName;
            }
            set
            {
                myOperation.CustomName = value;
                // Raised after the write. The event passes myOperation.CustomName as read back
                // from the operation, not the incoming value.
                CustomNameChangedEventFire(this, new EventArgs());
            }
        }

        /// <summary>
        /// Returns an empty string for the Default direction and otherwise a line break followed by
        /// the enum name. A caller can append it under a caption without leaving an empty second
        /// line.
        /// </summary>
        private string GetCutDir()
        {
            string additionalText = "";
            if (myOperation.OpData.CutDir != Operations.OperationBase.ECuttingDirection.Default)
            {
                additionalText = "\r\n" + myOperation.OpData.CutDir.ToString();
            }
            return additionalText;
        }
        public bool OpEnabled
        {
            get { return myOperation.OpEnabled; }
            set
            {
                try
                {
                    // Start and end operations ignore the set completely: no flag change, no new
                    // icon, no color change and no event.
                    if (!GetStartOrEnd())
                    {
                        myOperation.OpEnabled = value;
                        Bitmap icon = (Bitmap)SELRADOR.Properties.Resources.ResourceManager.GetObject(myOperation.MyIcon);
                        Bitmap iconChange = null;
                        Bitmap iconDarkGray = null;
                        Bitmap iconLightGray = null;
                        // GetInactiveIcon fills the ref bitmaps from the operation's resource
                        // icon. The enabled state then shows iconChange and the disabled state
                        // shows iconDarkGray.
                        lorletoCommons.GetInactiveIcon(ref iconChange, ref iconDarkGray, ref iconLightGray, icon);

                        Bitmap img;
                        if (myOperation.OpEnabled)
                        {
                            img = iconChange;
                        }
                        else
                        {
                            img = iconDarkGray;
                        }
                        Image = img;
                        // The color is recomputed before EnabledChanged is raised, so a handler
                        // that reads BackColor already sees the new state.
                        SetOperationBackColor();
                        EnabledChangedEventFire(this, new EventArgs(), Image);
                    }
                }
                catch (Exception ex)
                {
                    string msg = lorleToLang.Message_SetBtnBackColor;
                    myMessage.SetMessage(name, msg, 600);
                    myMessage.SetMessage(name, ex.Message, 600);
                }
            }
        }

        /// <summary>
        /// Chooses the background from the flags: disabled gives LightGray, enabled but not
        /// validated gives LightPink, and enabled and validated gives White. In that last case an
        /// existing RunColor is kept, so a validation pass during a rough calculation keeps the
        /// running mark, while LightGreen is reset to White.
        /// </summary>
        public void SetOperationBackColor()
        {
            try
            {
                if (myOperation.OpEnabled)
                {
                    if (myOperation.OpValidated)
                    {
                        if (BackColor != RunColor)
                        {
                            BackColor = Color.White;
                        }
                    }
                    else
                    {
                        BackColor = Color.LightPink;
                    }
                }
                else
                {
                    BackColor = Color.LightGray;
                }
                DataColorChangedEventFire(this, new EventArgs());
            }
            catch (Exception)
            {
                // A failure is written to the message log and also sent as a message-box request
                // to ShowMessageBoxEventValue subscribers.
                string msg = lorleToLang.Message_SetBtnBackColor;
                myMessage.SetMessage(name, msg, 600);
                ShowMessageBoxEventFire(this, new EventArgs(), name, msg);
            }


        }

        #endregion Public Properties

        #region Events
        /// <summary>
        /// Every public event in this class has this shape: an explicit accessor over a private
        /// delegate field, which the matching private Fire method checks for null before invoking.
        /// </summary>
        public event DataColorChanged DataColorChangedValue
        {
            add
            {
                _DataColorChanged += value;
            }
            remove
            {
                _DataColorChanged -= value;
            }
        }


        private void DataColorChangedEventFire(object sender, EventArgs e)
        {
            if (_DataColorChanged != null)
            {
                _DataColorChanged(sender, e, BackColor);
            }
        }

        public void SelectBtnData(bool isSelect)
        {
            BtnDataSelectedEventFire(this, new EventArgs(), isSelect);
        }

        public event BtnDataSelected BtnDataSelectedValue
        {
            add
            {
                _BtnDataSelected += value;
            }
            remove
            {
                _BtnDataSelected -= value;
            }
        }


        private void BtnDataSelectedEventFire(object sender, EventArgs e, bool isSelected)
        {
            if (_BtnDataSelected != null)
            {
                _BtnDataSelected(sender, e, isSelected);
            }
        }

        /// <summary>
        /// Changes BackColor only while the operation is enabled and validated, and raises no event
        /// itself. running true gives LightGreen. running false gives RunColor while a rough
        /// calculation is flagged, and White otherwise.
        /// </summary>
        public void SetOperationBackColorAsRunning(bool running)
        {
            if (myOperation.OpEnabled && myOperation.OpValidated)
            {
                if (running)
                {
                    BackColor = Color.LightGreen;
                }
                else
                {
                    if (codeIsGenerating)
                    {
                        BackColor = RunColor;
                    }
                    else
                    {
                        BackColor = Color.White;
                    }
                }
            }
        }

        /// <summary>
        /// Sends CutDir.ToString() even for the Default direction, unlike GetCutDir, which hides
        /// Default.
        /// </summary>
        public void BtnCtrl_OnMouseHoverValue(object sender, EventArgs e)
        {
            OpCutDirEventFire(this, new EventArgs());
        }

        public event OpCutdir OpCutDirValue
        {
            add
            {
                _OpCutDir += value;
            }
            remove
            {
                _OpCutDir -= value;
            }
        }


        private void OpCutDirEventFire(object sender, EventArgs e)
        {
            if (_OpCutDir != null)
            {
                _OpCutDir(sender, e, myOperation.OpData.CutDir.ToString());
            }

        }
        /// <summary>
        /// Selection changes and clicks both end in BtnCtrlClicked, so subscribers get the same
        /// event for either.
        /// </summary>
        public void BtnCtrl_SelectedChanged(object sender, EventArgs e)
        {
            BtnCtrlClickedEventFire(this, new EventArgs());
        }

        public event BtnCtrlClicked BtnCtrlClickedValue
        {
            add
            {
                _BtnCtrlClicked += value;
            }
            remove
            {
                _BtnCtrlClicked -= value;
            }
        }


        private void BtnCtrlClickedEventFire(object sender, EventArgs e)
        {
            if (_BtnCtrlClicked != null)
            {
                _BtnCtrlClicked(sender, e);
            }
        }

        public event CustomNameChanged CustomNameChangedValue
        {
            add
            {
                _CustomNameChanged += value;
            }
            remove
            {
                _CustomNameChanged -= value;
            }
        }


        private void CustomNameChangedEventFire(object sender, EventArgs e)
        {
            if (_CustomNameChanged != null)
            {
                _CustomNameChanged(sender, e, myOperation.CustomName);
            }
        }

        public event EnabledChanged EnabledChangedValue
        {
            add
            {
                _EnabledChanged += value;
            }
            remove
            {
                _EnabledChanged -= value;
            }
        }


        private void EnabledChangedEventFire(object sender, EventArgs e, Image image)
        {
            if (_EnabledChanged != null)
            {
                _EnabledChanged(sender, e, image);
            }
        }
        public void BtnCtrl_Click(object sender, EventArgs e)
        {
            BtnCtrlClickedEventFire(this, new EventArgs());
        }

        /// <summary>
        /// Toggles through the OpEnabled setter, so the icon and color are rebuilt. For start or
        /// end operations nothing changes.
        /// </summary>
        public void BtnCtrl_DoubleClick(object sender, EventArgs e)
        {
            OpEnabled = !OpEnabled;
        }

        #endregion Events

        /// <summary>
        /// Example: calculating true sets codeIsGenerating, and an enabled, validated button turns
        /// RunColor. calculating false clears the flag, and the same button turns White.
        /// </summary>
        private void GenerateButton_RoughCalcValue(object sender, EventArgs e, bool calculating)
        {
            codeIsGenerating = calculating;
            SetOperationBackColorAsRunning(false);
        }

        /// <summary>
        /// Call this before the button data is dropped; otherwise the contour operation keeps
        /// calling GenerateButton_RoughCalcValue on this object.
        /// </summary>
        public void myDispose()
        {
            if (myOperation != null && myOperation is ContourOperationBase)
            {
                (myOperation as ContourOperationBase).RoughCalcValue -= GenerateButton_RoughCalcValue;
            }
        }

        /// <summary>
        /// True for StartOperation and EndOperation. The OpEnabled setter uses it to keep those
        /// operations fixed.
        /// </summary>
        public bool GetStartOrEnd()
        {
            return myOperation is StartOperation || myOperation is EndOperation;
        }

        #region lorleToMessageBox
        public event lorleToMainData.ShowMessageBoxEvent ShowMessageBoxEventValue
        {
            add
            {
                _ShowMessageBoxEvent += value;
            }
            remove
            {
                _ShowMessageBoxEvent -= value;
            }
        }
        /// <summary>
        /// Public, so SetOperationBackColor's catch and outside code can raise the message-box
        /// request with their own sender.
        /// </summary>
        public void ShowMessageBoxEventFire(object sender, EventArgs e, string iSenderName, string iMSGBOXmsg)
        {
            if (_ShowMessageBoxEvent != null)
            {
                _ShowMessageBoxEvent(sender, e, iSenderName, iMSGBOXmsg);
            }
        }
        #endregion
    }
}
