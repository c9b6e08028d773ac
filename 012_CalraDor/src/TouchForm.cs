using System;
using System.Drawing;
using System.Windows.Forms;
using TelmeDor;

namespace CalraDor
{
    /// <summary>
    /// Touch screen window that sits inside the main panel: a caption bar on top and the
    /// client panel (ClientPanel) under it, coloured from the current Display style.
    /// </summary>
    public class TouchForm : VELRETORFormPanel
    {
        public delegate void EventNewWindowDelegate(FormClassEnum formClass, string comment, int channelIndex, int viewIndex, Control sender, bool show);
        /// <summary>A screen asks the shell for a window (FormClassEnum, or -2 - channel for the channel window).</summary>
        public static event EventNewWindowDelegate EventNewWindow;

        protected CaptionBar captionBar;
        public Panel ClientPanel;
        private bool closeReally = true;
        private int offsetStatusHeight;
        private int offsetSoftkeyHeight;
        private int offsetLeftWidth;
        private bool enableChWinAuto;
        private bool enableClickFocus = true;
        private bool formResizing;
        private bool opened;
        protected Size OriginalClientSize;

        public TouchForm()
        {
            isTouchForm = true;
            captionBar = new CaptionBar();
            ClientPanel = new Panel();
            SuspendLayout();
            captionBar.Dock = DockStyle.Top;
            captionBar.Height = Display.MenuBarHeight;
            captionBar.CloseBtnClick += new EventHandler(captionBar_CloseBtnClick);
            // a press on the inactive caption shows a screen of the shell again; a TouchForm inside another form (Compare's ladders) is none
            captionBar.EventSetActivPanel += delegate { if (Parent is NCTSoftKeyForm) ShowWindow(); };
            ClientPanel.Dock = DockStyle.Fill;
            ClientPanel.Name = "ClientPanel";
            Controls.Add(ClientPanel);
            Controls.Add(captionBar);
            ResumeLayout(false);
            SetStyleColors();
            VELRETOREventClass.EventDragDrop += new VELRETOREventClass.EventDragDropDelegate(VELRETOREventClass_EventDragDrop);
        }

        /// <summary>Size of the client panel (the form without its caption). The panel takes it at once, before the form's layout
        /// docks it: a screen's designer sets it after placing its controls, which keep their places and anchors in it.</summary>
        public Size ClientSizeMain
        {
            get { return ClientPanel.ClientSize; }
            set
            {
                ClientPanel.Size = value;
                ClientSize = new Size(value.Width, value.Height + captionBar.Height);
            }
        }

        /// <summary>False: closing only hides the window (the shell keeps it).</summary>
        public bool CloseReally
        {
            get { return closeReally; }
            set { closeReally = value; }
        }

        public int OffsetStatusHeight
        {
            get { return offsetStatusHeight; }
            set { offsetStatusHeight = value; }
        }

        public int OffsetSoftkeyHeight
        {
            get { return offsetSoftkeyHeight; }
            set { offsetSoftkeyHeight = value; }
        }

        public int OffsetLeftWidth
        {
            get { return offsetLeftWidth; }
            set { offsetLeftWidth = value; }
        }

        /// <summary>The window follows the channel chosen automatically.</summary>
        public bool EnableChWinAuto
        {
            get { return enableChWinAuto; }
            set { enableChWinAuto = value; }
        }

        public bool EnableClickFocus
        {
            get { return enableClickFocus; }
            set { enableClickFocus = value; }
        }

        public override void ClickFocus()
        {
            if (enableClickFocus)
                base.ClickFocus();
        }

        /// <summary>The window is shown (opened and not closed or hidden since).</summary>
        public bool Opened
        {
            get { return opened; }
        }

        public bool OpenedAndVisible
        {
            get { return opened && Visible; }
        }

        /// <summary>The window may be moved with the move button of its caption.</summary>
        public bool MoveEnabled
        {
            get { return captionBar.MoveBtnVisible; }
            set { captionBar.MoveBtnVisible = value; }
        }

        /// <summary>The window's location is examined for the active hotkey section (false for dialogs).</summary>
        public bool XPLocationExamine { get; set; } = true;

        /// <summary>False: the window does not resize its controls (DoResizeControls) when it is resized.</summary>
        public bool ResizeControls { get; set; } = true;

        /// <summary>The caption and the client panel take the new size first, so that a screen's OnResize reads ClientSizeMain as it is now.</summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            PerformLayout();
            base.OnSizeChanged(e);
        }

        /// <summary>A control that a screen puts on the form itself (not into ClientPanel) lies over the client panel.</summary>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control != captionBar && e.Control != ClientPanel)
                e.Control.BringToFront();
        }

        /// <summary>A window that stored its original sizes resizes its controls with it.</summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (ResizeControls && OriginalClientSize.Width > 0)
                DoResizeControls();
        }

        /// <summary>A caption text too long for the bar is cut off.</summary>
        public bool EnableCaptionTextCutoff
        {
            set { captionBar.EnableCaptionTextCutoff = value; }
        }

        /// <summary>Colours of the caption bar: its text when active, the bar and its border when inactive.</summary>
        public Color ActiveCaptionTextColor
        {
            get { return captionBar.ForeColor; }
            set { captionBar.ForeColor = value; }
        }

        public Color InactiveCaptionColor
        {
            get { return captionBar.InactiveBackColor; }
            set { captionBar.InactiveBackColor = value; }
        }

        public Color InactiveBorderColor
        {
            get { return captionBar.InactiveBorderColor; }
            set { captionBar.InactiveBorderColor = value; }
        }

        /// <summary>A key on the window's controls: handed on to the soft-key form.</summary>
        protected virtual void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (softkeyForm != null)
                softkeyForm.OnKeyDown(sender, e);
        }

        protected virtual void OnKeyUp(object sender, KeyEventArgs e)
        {
            if (softkeyForm != null)
                softkeyForm.OnKeyUp(sender, e);
        }

        public override void ShowWindow()
        {
            base.ShowWindow();
            opened = true;
        }

        public override void HideWindow()
        {
            opened = false;
            base.HideWindow();
        }

        protected override void OnClosed(EventArgs e)
        {
            opened = false;
            base.OnClosed(e);
        }

        /// <summary>The caption shows the screen active, with its close button working, while the screen is.</summary>
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            captionBar.Active = true;
        }

        protected override void OnDeactivate(EventArgs e)
        {
            base.OnDeactivate(e);
            captionBar.Active = false;
        }

        /// <summary>Closes the window even when CloseReally is false.</summary>
        public void CloseItReally()
        {
            closeReally = true;
            Close();
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            if (!closeReally && !e.Cancel)
            {
                e.Cancel = true;
                HideWindow();
            }
        }

        public void AddControlEventToForm(Control control)
        {
            SendEventsAddToForm(control);
        }

        public void RemoveControlEventToForm(Control control)
        {
            SendEventsRemoveFromForm(control);
        }

        public void EventNewWindowFire(FormClassEnum formClass, string comment, int channelIndex, int viewIndex, Control sender, bool show)
        {
            if (EventNewWindow != null)
                EventNewWindow(formClass, comment, channelIndex, viewIndex, sender, show);
        }

        public void EventNewWindowFire(int index)
        {
            EventNewWindowFire(FormClassEnum.None, "", index, 0, this, true);
        }

        /// <summary>Colours of the caption (active/inactive) and of the client area.</summary>
        public void SetColors(Color captionText, Color caption, Color border, Color inactiveCaptionText, Color inactiveCaption, Color inactiveBorder, Color fore, Color back)
        {
            captionBar.SetColors(captionText, caption, border, inactiveCaptionText, inactiveCaption, inactiveBorder);
            ForeColor = fore;
            BackColor = back;
            ClientPanel.ForeColor = fore;
            ClientPanel.BackColor = back;
        }

        /// <summary>The window takes the current style when it opens.</summary>
        protected override void OnLoad(EventArgs e)
        {
            SetFormStyle();
            base.OnLoad(e);
        }

        public virtual void SetFormStyle()
        {
            SetStyleColors();
        }

        private void SetStyleColors()
        {
            SetColors(Display.ColorActiveCaptionText, Display.ColorActiveCaption, Display.ColorActiveBorder,
                Display.ColorInactiveCaptionText, Display.ColorInactiveCaption, Display.ColorInactiveBorder,
                Display.ColorActiveText, Display.ColorActiveForm);
        }

        public virtual void StoreOriginalSizes()
        {
            OriginalClientSize = ClientSizeMain;
        }

        public virtual void DoResizeControls()
        {
        }

        /// <summary>Files dropped on the active window.</summary>
        protected virtual void OnDragDropPrivate(string[] filenames, int dropevent)
        {
        }

        /// <summary>The user starts (true) or ends (false) resizing the window.</summary>
        protected virtual void FormResizingStartStop(bool start)
        {
            formResizing = start;
        }

        /// <summary>The window is being resized with the mouse.</summary>
        protected bool GetFormResizesWithMouse
        {
            get { return formResizing; }
        }

        private void VELRETOREventClass_EventDragDrop(string[] filenames, int dropevent)
        {
            if (Activ && !DisposedForm)
                OnDragDropPrivate(filenames, dropevent);
        }

        private void captionBar_CloseBtnClick(object sender, EventArgs e)
        {
            Close();
        }

        protected override void OnTextChanged(EventArgs e)
        {
            captionBar.Text = Text;
            base.OnTextChanged(e);
        }


        protected override void DisposeAll()
        {
            VELRETOREventClass.EventDragDrop -= new VELRETOREventClass.EventDragDropDelegate(VELRETOREventClass_EventDragDrop);
            base.DisposeAll();
        }
    }
}
