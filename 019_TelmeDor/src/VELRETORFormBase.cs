/*
 * Serves as the common base for the application's windows. The constructor creates two context
 * menus and a softkey menu bound to them, and subscribes the form to three static events of
 * VELRETOREventClass. The window lifecycle overrides keep shared flags in step: load, closed,
 * handle created or destroyed, activated and deactivated. Other code reads these flags, such as
 * DisposedForm, Activ, GetCallClosed and GetAfterLoad. On Windows CE 7 the window is created with
 * WS_EX_NOACTIVATE and only becomes activatable in OnLoad. The static subscriptions are dropped
 * again in OnClosed and in the Disposed handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlnoTo;
using AlnoTo.Parameters;

namespace TelmeDor
{
    #pragma warning disable 108, 114
    //--------------------------------------------------------------------------------------
    public class VELRETORFormBase : Form
    {
        /// <summary>
        /// Always true; lets callers holding either a form or a panel tell the two apart.
        /// </summary>
        public readonly bool IsForm = true;
        public bool SendShowKeyboard = true;
        /// <summary>
        /// When false, the next OnDeactivate skips the keyboard-hide event; OnDeactivate then sets
        /// it back to true, so the suppression lasts for one deactivation only.
        /// </summary>
        bool bSendKeyboardDeactivate = true;
        bool IsActivateDisableCall;
        bool IsFormDisposed;
        bool IsFormClosed;
        /// <summary>
        /// (-1, -1) means no location has been saved; ShowWindow stores the current location, and
        /// OnHandleCreated moves a recreated window back to it.
        /// </summary>
        protected Point pLocation = new Point(-1, -1);
        /// <summary>
        /// True only while the constructor runs; OnActivated and OnDeactivate return early while it
        /// is set.
        /// </summary>
        bool bInitStart;
        FormClassEnum formClass = FormClassEnum.None;
        string comment = "";
        string caption = "";
        protected bool AutoDrawCaption = true;
        public bool ServiceWindow = false;
        protected bool SetMultiChannel = true;
        protected string HelpId = "";
        protected bool isTouchForm;
        protected Rectangle DefaultLocSize;

        public bool GetInitializeRunning { get { return bInitStart; } }
        /// <summary>
        /// Lets a subclass suppress the keyboard-hide event for one upcoming deactivation.
        /// </summary>
        protected bool EnableSendKeyboardDeactivate { set { bSendKeyboardDeactivate = value; } }
        protected bool SendShowKeyboardVisible = false;
        public bool IsActivated { get { return IsActivatedSet; } }

        protected bool IsActivatedSet = false;

        public VELRETORFormBase()
        {
            // Set before anything that can create the handle, so activation messages raised during
            // construction are ignored.
            this.bInitStart = true;
            this.bDisposed = false;
            this.bAfterLoad = false;
            // Runs before InitializeComponent; on CE 7 reading Handle here creates the window, and
            // the no-activate style is applied at once.
            this.ActivateDisable();
            // Must precede the softkey setup below, because it creates mainMenuVELRETOR and
            // mainMenuOperation, which the softkey menu is bound to.
            InitializeComponent();
            this.skeyAllMenu = new SoftkeyMenu();
            this.skeyAllMenu.ButtonBackColor = VELRETORColors.MenuBackColor;
            this.skeyAllMenu.ButtonBorderColor = VELRETORColors.MenuBorderColor;
            this.skeyAllMenu.ButtonForeColor = VELRETORColors.MenuTextColor;
            this.skeyAllMenu.ButtonSelectedColor = VELRETORColors.MenuSelectColor;
            this.skeyAllMenu.ButtonBackColorF12 = VELRETORColors.MenuF12BackColor;
            this.skeyAllMenu.ButtonBorderColorF12 = VELRETORColors.MenuF12BorderColor;
            this.skeyAllMenu.ButtonForeColorF12 = VELRETORColors.MenuF12ForeColor;
            this.skeyAllMenu.ButtonSelectedColorF12 = VELRETORColors.MenuF12SelColor;
            this.skeyAllMenu.ButtonSelectedBackColorF12 = VELRETORColors.MenuF12SelBackColor;
            // The normal menu serves as both the value and the active menu, and the operation menu
            // serves as the F12 menu.
            this.skeyAllMenu.MenuValue = this.mainMenuVELRETOR;
            this.skeyAllMenu.ActiveMenu = this.mainMenuVELRETOR;
            this.skeyAllMenu.MenuValueF12 = this.mainMenuOperation;
            this.skeyAllMenu.ThisForm = this;
            this.skeyAllMenu.ThisPanel = null;
            // The events are static, so they keep this form referenced until OnClosed or the
            // Disposed handler removes them.
            VELRETOREventClass.EventChStepChange += new EventHandler(this.VELRETOREventClass_EventChStepChange);
            VELRETOREventClass.EventUserWinVisibleModified += new EventHandler(this.VELRETOREventClass_EventUserWinVisibleModified);
            VELRETOREventClass.EventLanguageModified += new EventHandler(this.VELRETOREventClass_EventLanguageModified);
            // Construction is done; activation handling works from here on.
            this.bInitStart = false;
            this.Disposed += new EventHandler(this.VELRETORFormBase_Disposed);
        }

        #region Format
        //Save Bound
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public virtual System.Drawing.Rectangle SavedBounds
        {
            get
            {
                // A borderless form stores its full bounds; a bordered form stores its client
                // height instead of the window height.
                if (this.FormBorderStyle == FormBorderStyle.None)
                {
                    return this.Bounds;
                }
                return new Rectangle(this.Bounds.X, this.Bounds.Y, this.Bounds.Width, this.ClientSize.Height);
            }
            set
            {
                if (this.FormBorderStyle == FormBorderStyle.None)
                {
                    this.Bounds = value;
                }
                else
                {
                    // Adds the non-client height back: with Height 480 and ClientSize.Height 455,
                    // a saved height of 455 becomes 480.
                    this.Bounds = new Rectangle(value.X, value.Y, value.Width, value.Height + (this.Height - this.ClientSize.Height));
                }
            }
        }

        public virtual string Comment
        {
            get
            {
                return this.comment;
            }
            set
            {
                this.comment = value;
            }
        }

        public virtual string Caption
        {
            get
            {
                return this.caption;
            }
            set
            {
                // Setting the same text again does not redraw the caption.
                if (this.caption != value)
                {
                    this.caption = value;

                    if (this.AutoDrawCaption == true)
                    {
                        this.DrawCaption();
                    }
                }
            }
        }

        public virtual FormClassEnum FormClass
        {
            get
            {
                return this.formClass;
            }
            set
            {
                this.formClass = value;
            }
        }
        #endregion

        #region Channel Setting

        public virtual int ChannelIndex
        {
            get { return this.channelIndex; }
            set
            {
                if (this.channelIndex != value)
                {
                    this.channelIndex = value;

                    if (this.AutoDrawCaption == true)
                    {
                        this.DrawCaption();
                    }
                    // formType is refreshed only for an index in 0 to NumberOfChannels-1; other
                    // values still change the caption but keep the old type.
                    if (this.channelIndex < Config.NumberOfChannels && this.channelIndex >= 0)
                    {
                        this.formType = Params.Channel[this.channelIndex].Type;
                    }
                }
            }
        }
        #endregion

        #region NoActivate
        bool bNoActiv = false;

        public bool EnableNoActiv
        {
            get
            {
                return this.bNoActiv;
            }
            set
            {
                this.bNoActiv = value;
                // Setting false only clears the flag; the style stays until ActivateEnable or a
                // new handle, and ActivateEnable acts only once this flag is false.
                if (this.bNoActiv == true)
                {
                    this.IsActivateDisableCall = true;
                    // Reading Handle creates the window if it does not exist yet.
                    IntPtr m_hWnd = this.Handle;
                    uint exstyle = WinCEAPI.APIGetWindowLong(m_hWnd, WinCEAPI.APIConst.GWL_EXSTYLE);
                    exstyle |= WinCEAPI.WindowStylesEx.WS_EX_NOACTIVATE;
                    WinCEAPI.APISetWindowLong(m_hWnd, WinCEAPI.APIConst.GWL_EXSTYLE, exstyle);
                }
            }
        }

        private bool bActiv = false;


        public bool Activ
        {
            get
            {
                return bActiv;
            }
        }
        #endregion

        /// <summary>
        /// Set by ShowDialog so that MenuEscClick closes the modal form; OnHandleCreated clears it
        /// whenever a handle is created.
        /// </summary>
        bool calldialog = false;
        /// <summary>
        /// Set in OnClosed and cleared in OnLoad; ShowDialog uses it to see whether the form has
        /// already closed itself.
        /// </summary>
        bool bCallClosed = false;
        public bool GetCallClosed { get { return bCallClosed; } }
        protected void SetCallClosed() { bCallClosed = true; }

        #region Form
        public bool GetAfterLoad()
        {
            return bAfterLoad;
        }

        Params.FormTypeEnum formType;

        public Params.FormTypeEnum FormType
        {
            get
            {
                return this.formType;
            }
        }

        public bool DisposedForm
        {
            get
            {
                return bDisposed;
            }
        }

        bool bDisposed = false;

        bool bMultiChannel = false;

        public bool MultiChannel
        {
            get
            {
                return this.bMultiChannel;
            }
            set
            {
                if (this.bMultiChannel != value)
                {
                    this.bMultiChannel = value;
                    this.DrawCaption();
                }
            }
        }

        int index = 0;

        public virtual int Index
        {
            get
            {
                return this.index;
            }
            set
            {
                this.index = value;
            }
        }

        int channelIndex;

        /// <summary>
        /// Builds the caption plus, for multi-channel forms, a channel suffix: with channelIndex 0
        /// the text becomes caption + " " + FormChannel + "1".
        /// </summary>
        private void DrawCaption()
        {
            string text = this.caption;
            if (this.bMultiChannel == true)
            {
                text += " ";
                text += ResourceDirectory.FormChannel;
                text += (this.channelIndex + 1).ToString();
            }
            if (this.AutoDrawCaption == true)
            {
                this.Text = text;
            }
        }

        public string GetTextChannel { get { return ResourceDirectory.FormChannel; } }

        VELRETORFormBase fatherForm = null;
        public VELRETORFormBase FatherForm
        {
            get
            {
                return this.fatherForm;
            }
            set
            {
                this.fatherForm = value;
                // A child form takes the multi-channel state of its father unless SetMultiChannel
                // is false.
                if (this.fatherForm != null && this.SetMultiChannel == true)
                {
                    this.MultiChannel = this.fatherForm.MultiChannel;
                }
            }
        }

        VELRETORFormPanelBase parentPanel = null;
        public VELRETORFormPanelBase ParentPanel
        {
            get
            {
                return this.parentPanel;
            }
            set
            {
                this.parentPanel = value;
                if (this.parentPanel != null && this.SetMultiChannel == true)
                {
                    this.MultiChannel = this.parentPanel.MultiChannel;
                }
            }
        }
        #endregion

        #region Thisform / thispanel
        public VELRETORFormPanelBase GetThisPanel
        {
            // A form is never a panel, so this always returns null.
            get { return null; }
        }

        public VELRETORFormBase GetThisForm
        {
            get { return this; }
        }

        #endregion


        #region Menu (only Form
        public virtual bool MenuEscClick()
        {
            // Returns false in every case; only forms shown through ShowDialog close on Esc.
            if (this.calldialog == true) { this.Close(); }
            return false;
        }
        #endregion
        #region ShowDialog

        /// <summary>
        /// Hides Form.ShowDialog; it is reached only through a VELRETORFormBase-typed reference.
        /// </summary>
        public DialogResult ShowDialog()
        {
            this.calldialog = true;
            DialogResult dr = base.ShowDialog();
            // If OnClosed did not run during the modal loop, the form is closed and disposed here
            // before the result is returned.
            if (GetCallClosed == false)  // Close form
            {
                Close(); base.Dispose();
            }
            return dr;
        }
        #endregion

        #region Events Handler
        public delegate void EventNewUrlToWebBrowserDelegate(Control form, string filename, string url);
        EventNewUrlToWebBrowserDelegate _eNewUrlToWebBrowser;

        public event EventNewUrlToWebBrowserDelegate EventNewUrlToWebBrowser
        {
            add
            {
                _eNewUrlToWebBrowser += value;
            }
            remove
            {
                _eNewUrlToWebBrowser -= value;
            }
        }

        /// <summary>
        /// Raises the event with this form as the sender; with no subscribers it does nothing.
        /// </summary>
        public void EventNewUrlToWebBrowserFire(string filename, string url)
        {
            if (_eNewUrlToWebBrowser != null)
                _eNewUrlToWebBrowser(this, filename, url);
        }

        #endregion

        #region OnFormClosed

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (Config.Debug.DebugTest == true)
            {
                Config.Debug.Write("OnFormClosing " + e.CloseReason + " " + this.Name);
            }
            base.OnFormClosing(e);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Marks the close; the flag is never reset.
            if (this.IsFormClosed == false)
            {
                this.IsFormClosed = true;
            }
            if (Config.Debug.DebugTest == true)
            {
                Config.Debug.Write("OnFormClosed " + e.CloseReason + " " + this.Name);
            }
            base.OnFormClosed(e);
        }
        #endregion

        #region Click Focus
        public virtual void ClickFocus()
        {
        }
        #endregion

        #region SetViewState
        /// <summary>
        /// Stores the view index and, when the form is active and has a softkey form, passes it on
        /// with the form class and comment; returns false in every case.
        /// </summary>
        public virtual bool SetViewState(int viewIndex)
        {
            ViewParam = viewIndex;
            if (this.softkeyForm != null && this.Activ == true)
            {
                this.softkeyForm.SetActiveWindows(this.formClass, this.ViewParam, this.comment);
            }
            return false;
        }

        protected int ViewParam = 0;

        public int GetViewParam { get { return ViewParam; } }
        #endregion

        #region Setjumpstate
        public virtual bool SetJumpState(int jumpIndex)
        {
            return false;
        }

        #endregion

        #region softkey (only Form)
        public NCTSoftKeyForm softkeyForm = null;
        public SoftkeyMenu skeyAllMenu = null;

        #endregion
        #region Show Hide
        public virtual void ShowWindow()
        {
            // Remembers the current location so that a handle recreated later can put the window
            // back there.
            this.pLocation = this.Location;
            this.Show();
            this.Activate();
        }

        public virtual void HideWindow()
        {
            this.Hide();
        }
        #endregion
        #region Menu: Show/ hide
        public virtual void SetMenu()
        {
        }
        #endregion
        #region Focus
        public virtual void SetFocusControlToForm()
        {
            this.Focus();
        }
        #endregion
        #region new

        #region Activate (no focus for controls yet)
        /// <summary>
        /// Only on CE 7: ORs WS_EX_NOACTIVATE into the extended style and records the call so
        /// ActivateEnable knows to undo it.
        /// </summary>
        protected void ActivateDisable()
        {
            if (Config.GetPlatformCE7 == true)
            {
                this.IsActivateDisableCall = true;
                uint exstyle = WinCEAPI.APIGetWindowLong(this.Handle, WinCEAPI.APIConst.GWL_EXSTYLE);
                exstyle |= WinCEAPI.WindowStylesEx.WS_EX_NOACTIVATE;
                WinCEAPI.APISetWindowLong(this.Handle, WinCEAPI.APIConst.GWL_EXSTYLE, exstyle);
            }

        }

        /// <summary>
        /// Removes WS_EX_NOACTIVATE only if ActivateDisable set it and the form is not marked
        /// no-activate through EnableNoActiv.
        /// </summary>
        protected void ActivateEnable()
        {
            if (this.IsActivateDisableCall == true && this.EnableNoActiv == false)
            {
                this.IsActivateDisableCall = false;
                uint exstyle = WinCEAPI.APIGetWindowLong(this.Handle, WinCEAPI.APIConst.GWL_EXSTYLE);
                exstyle &= ~WinCEAPI.WindowStylesEx.WS_EX_NOACTIVATE;
                WinCEAPI.APISetWindowLong(this.Handle, WinCEAPI.APIConst.GWL_EXSTYLE, exstyle);
            }
        }

        #endregion

        #region Channel (only Form)
        void VELRETOREventClass_EventChStepChange(object sender, EventArgs e)
        {
            // Only the active form steps its channel, and only when it is multi-channel.
            if (this.Activ == true && this.MultiChannel == true)
            {
                this.ChannelStep(true);
            }
         }

        protected virtual void ChannelStep(bool step)
        {
        }
        #endregion
        #region EventUserWindow (only Form
        void VELRETOREventClass_EventUserWinVisibleModified(object sender, EventArgs e)
        {
            this.EventUserWindowsVisibleModified();
        }
        protected virtual void EventUserWindowsVisibleModified()
        {
        }
        #endregion
        #region LanguageModified (only Form)

        void VELRETOREventClass_EventLanguageModified(object sender, EventArgs e)
        {
            this.SetLanguageModified();
        }

        protected virtual void SetLanguageModified()
        {
        }
        #endregion

        #region Show in taskbar
        public bool SetShowInTaskbar(bool show)
        {
            uint exstyle = WinCEAPI.APIGetWindowLong(this.Handle, WinCEAPI.APIConst.GWL_EXSTYLE);
            if (show)
            {
                // Sets or clears the WS_EX_APPWINDOW bit, leaving the other extended-style bits as
                // they are.
                exstyle |= 0x04000000u; // WS_EX_APPWINDOW
            }
            else
            {
                exstyle &= ~0x04000000u; // WS_EX_APPWINDOW
            }
            // A nonzero result from the set call is returned as true, zero as false.
            return Convert.ToBoolean(WinCEAPI.APISetWindowLong(this.Handle, WinCEAPI.APIConst.GWL_EXSTYLE, exstyle));
        }
        #endregion

        #region MouseWheelEvent

        public virtual void MouseWheelEvent(MouseEventArgs e, int Clicks, int Delta)
        {
        }
        #endregion
        #region Other: LocationMove tp TouchMovingEnabled
        public virtual void LocationMove(int movex, int movey)
        {
            // A zero move in both directions leaves Location untouched.
            if (movex != 0 || movey != 0)
            {
                this.Location = new Point(this.Location.X + movex, this.Location.Y + movey);
            }
        }

        public virtual void TouchMovingEnabled(bool enabled)
        {
        }
        #endregion
        #region DisposeAll
        protected virtual void DisposeAll()
        {
        }
        #endregion
        #region VELRETORFormBase_Disposed
        /// <summary>
        /// Runs once on Dispose and unsubscribes itself first. It then drops the static
        /// subscriptions and clears the references to the related form, panel and softkey objects.
        /// </summary>
        private void VELRETORFormBase_Disposed(object sender, EventArgs e)
        {
            if (this.IsFormDisposed == false)
            {
                this.IsFormDisposed = true;
            }
            this.Disposed -= new EventHandler(this.VELRETORFormBase_Disposed);
            VELRETOREventClass.EventChStepChange -= new EventHandler(this.VELRETOREventClass_EventChStepChange);
            VELRETOREventClass.EventUserWinVisibleModified -= new EventHandler(this.VELRETOREventClass_EventUserWinVisibleModified);
            VELRETOREventClass.EventLanguageModified -= new EventHandler(this.VELRETOREventClass_EventLanguageModified);
            this.softkeyForm = null;
            this.fatherForm = null;
            this.parentPanel = null;

            if (this.skeyAllMenu != null)
            {
                // When the softkey menu has CloseLetItBe set, the last item of the main menu is
                // removed before the menus are unlinked and disposed.
                if (this.skeyAllMenu.CloseLetItBe == true && this.mainMenuVELRETOR != null && this.mainMenuVELRETOR.MenuItems.Count > 0)
                {
                    this.mainMenuVELRETOR.MenuItems.RemoveAt(this.mainMenuVELRETOR.MenuItems.Count - 1);
                }
                this.skeyAllMenu.ThisForm = null;
                this.skeyAllMenu.ThisPanel = null;
                this.skeyAllMenu.ParentForm = null;
                this.skeyAllMenu.ParentPanel = null;
                this.skeyAllMenu.ActiveMenu = null;
                this.skeyAllMenu.ParentMenu = null;
                this.skeyAllMenu.MenuValue = null;
                this.skeyAllMenu.MenuValueF12 = null;
            }
            this.skeyAllMenu = null;
            if (this.FormProperties != null)
            {
                this.FormProperties.Clear();
            }
            this.FormProperties = null;
            this.comment = null;
            this.caption = null;
            if (this.mainMenuVELRETOR != null)
            {
                this.mainMenuVELRETOR.Dispose();
            }
            this.mainMenuVELRETOR = null;
            if (this.mainMenuOperation != null)
            {
                this.mainMenuOperation.Dispose();
            }
            this.mainMenuOperation = null;

            // Forces a full collection after all references held by the form have been cleared.
            GC.Collect();
        } 
        #endregion

        #region Override Methods: OnMouseWheel / OnClose/ OnClosed / OnLoad / OnHandleCreated / OnHandleDestroyed / OnActivated / OnDeactivateRise 
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            MouseWheelEvent(e, e.Clicks, e.Delta);
            base.OnMouseWheel(e);
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
        }


        protected override void OnClosed(EventArgs e)
        {
            // Marks the close before base.OnClosed runs, so any Closed handler already sees
            // GetCallClosed as true.
            this.bCallClosed = true;
            base.OnClosed(e);
            this.bDisposed = true;
            this.bAfterLoad = false;
            VELRETOREventClass.EventChStepChange -= new EventHandler(this.VELRETOREventClass_EventChStepChange);
            VELRETOREventClass.EventUserWinVisibleModified -= new EventHandler(this.VELRETOREventClass_EventUserWinVisibleModified);
            VELRETOREventClass.EventLanguageModified -= new EventHandler(this.VELRETOREventClass_EventLanguageModified);
        }

        bool bAfterLoad = false;
        bool bTopMost;
        bool bSetTop;

        /// <summary>
        /// Before OnLoad the value is only stored; OnLoad applies it, and after load it is applied
        /// at once.
        /// </summary>
        public bool EnabledTopMost
        {
            set
            {
                this.bTopMost = value;
                this.bSetTop = true;
                if (this.bAfterLoad == true)
                {
                    this.TopMost = this.bTopMost;
                }
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            this.bCallClosed = false;
            this.bAfterLoad = true;
            this.bDisposed = false; 
            // Makes the window activatable once it is loaded, undoing the CE 7 no-activate set up
            // in the constructor.
            this.ActivateEnable();
            // Same range check as in ChannelIndex, with extra null checks because the channel
            // table may not be filled yet.
            if (this.channelIndex < Config.NumberOfChannels && this.channelIndex >= 0)
            {
                if (Params.Channel != null)
                {
                    if (Params.Channel[this.channelIndex] != null)
                    {
                        this.formType = Params.Channel[this.channelIndex].Type;
                    }
                }
            }
            base.OnLoad(e);
            // Applies a TopMost request made before load, and only if it differs from the current
            // state.
            if (this.bSetTop == true)
            {
                if (this.bTopMost != this.TopMost)
                {
                    this.TopMost = this.bTopMost;
                }
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            // A new handle means the form is open again but not yet loaded, so these flags are
            // reset.
            this.bAfterLoad = false;
            this.bDisposed = false;  // - open 
            this.calldialog = false;
            base.OnHandleCreated(e);
            // A location saved by ShowWindow is restored only when both coordinates differ from
            // the -1 marker.
            if (this.pLocation.Y != -1 && this.pLocation.X != -1)
            {
                if (this.Location != this.pLocation)
                {
                    this.Location = this.pLocation;
                }
            }
            // Extended styles belong to the window handle, so the no-activate style is set again
            // on every new handle while it is still wanted.
            if (this.IsActivateDisableCall == true || this.bNoActiv == true)
            {
                uint exstyle = WinCEAPI.APIGetWindowLong(this.Handle, WinCEAPI.APIConst.GWL_EXSTYLE);
                exstyle |= WinCEAPI.WindowStylesEx.WS_EX_NOACTIVATE;
                WinCEAPI.APISetWindowLong(this.Handle, WinCEAPI.APIConst.GWL_EXSTYLE, exstyle);
            }
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            this.bAfterLoad = false;
            this.bDisposed = true;  // close 
            base.OnHandleDestroyed(e);
        }

        protected override void OnActivated(EventArgs e)
        {
            // Activation during construction is ignored entirely, so IsActivatedSet and bActiv
            // stay false.
            if (this.bInitStart == true)
            {
                return;
            }
            this.IsActivatedSet = true;
            if (this.EnableNoActiv == false)
            {
                if(this.DisposedForm == false)
                {
                    // Invoke runs the got-focus notification on the form's UI thread with this
                    // form as the sender; forms marked no-activate skip it.
                    this.Invoke(new GotFocusDelegate(this.PerformGotFocus), this);
                }
            }
            this.bActiv = true;
            base.OnActivated(e);
            if (this.SendShowKeyboard == true)
            {
                // Tells listeners whether this form wants the on-screen keyboard, using
                // SendShowKeyboardVisible, which is false by default.
                VELRETOREventClass.EventShowHideTextboxFire(this, this.SendShowKeyboardVisible, true);
            }
            // A non-empty HelpId is sent as the URL with an empty file name, so the help view
            // follows the active form.
            if (HelpId.Length > 0)
            {
                this.EventNewUrlToWebBrowserFire("", this.HelpId);
            }
        }

        private delegate void GotFocusDelegate(object sender);

        private void PerformGotFocus(object sender)
        {
            VELRETORFormPanelBase.GotFocusCatchFire(sender);
        }

        protected override void OnDeactivate(EventArgs e)
        {
            // Cleared before the construction check, so Activ is false after any deactivation,
            // even one during construction.
            this.bActiv = false;
            if (this.bInitStart == true)
            {
                return;
            }
            if (this.SendShowKeyboard == true)
            {
                if (this.bSendKeyboardDeactivate == true)
                {
                    VELRETOREventClass.EventShowHideTextboxFire(this, false, true);
                }
            }
            // Re-arms the keyboard-hide event after a suppressed deactivation.
            this.bSendKeyboardDeactivate = true;
            base.OnDeactivate(e);
            this.IsActivatedSet = false;
        }

        #endregion
        #region FormProperties / SavedWindows
        public virtual bool SavedWindows
        {
            get
            {
                return this.bSavedWindows;
            }
            set
            {
                this.bSavedWindows = value;
            }
        }
        bool bSavedWindows = false;

        List<string> FormProperties;

        /// <summary>
        /// Pads the list with empty strings up to the index and then stores the value. With 0
        /// entries and number 2, the loop runs for i = -1, 0 and 1, adding 3 entries, so index 2
        /// exists.
        /// </summary>
        public void SetFormProperties(int number, string value)
        {
            /*
             * Set Form property value
             */
            if (this.FormProperties == null)
            {
                this.FormProperties = new List<string>();
            }
            // The loop adds exactly number - Count + 1 entries, so the list ends with number + 1
            // entries.
            if (this.FormProperties.Count < number + 1)
            {
                for (int i = this.FormProperties.Count - 1; i < number; i++)
                {
                    this.FormProperties.Add("");
                }
            }
            // A negative number skips the padding and the indexer throws; the value is then
            // appended to the end of the list instead.
            try
            {
                this.FormProperties[number] = value;
            }
            catch
            {
                this.FormProperties.Add(value);
            }
        }

        public void SetFormPropertiesClear()
        {
            /*
             * Set property count to zero
             */
            if (this.FormProperties == null)
            {
                this.FormProperties = new List<string>();
            }
            else
            {
                this.FormProperties.Clear();
            }
        }

        public string GetFormProperties(int number)
        {
            /*
             * Get Form property value
             */
            string rets = "";
            // A null list, an index past the end, or a negative index all yield an empty string.
            try
            {
                if (this.FormProperties != null)
                {
                    if (this.FormProperties.Count > number)
                    {
                        rets = this.FormProperties[number];
                    }
                }
            }
            catch
            {
            }
            return rets;
        }

        public int GetFormPropCount()
        {
            /*
             * Get property count
             */
            if (this.FormProperties != null)
            {
                return this.FormProperties.Count;
            }
            // -1 means the list was never created; after SetFormPropertiesClear the count is 0.
            return -1;
        }

        #endregion
        #region Dispose/ Initialize Component
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // DisposeAll is the hook where subclasses release their own resources; it runs only on
            // explicit disposal, before the base class disposes the window.
            if (disposing == true)
            {
                this.DisposeAll();
                GC.SuppressFinalize(this);
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the two context menus used by the softkey menu and sets a 638 by 455 client size
        /// scaled by DPI.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenuVELRETOR = new System.Windows.Forms.ContextMenu();
            this.mainMenuOperation = new System.Windows.Forms.ContextMenu();
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(638, 455);
            this.Name = "VELRETORFormBase";
            this.ResumeLayout(false);
        }

        public ContextMenu mainMenuVELRETOR;
        public ContextMenu mainMenuOperation;
        #endregion
        #endregion
    }
}
