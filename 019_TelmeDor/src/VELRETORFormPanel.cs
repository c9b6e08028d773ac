/*
 * The screen classes over the form bases: a screen that sits in the main window's panel
 * (VELRETORFormPanel) and a floating screen (VELRETORForm). Both add the screen events their
 * subclasses hook: TimerTick (a refresh timer while the screen is shown), HideEventTick (the same
 * timer while the screen is hidden), EventFirstActivated (once, at the first activation) and
 * EventSetChIndexChange (the channel index changed). A screen shown is activated (see ShowWindow, OnVisibleChanged).
 */
using System;
using System.Windows.Forms;

namespace TelmeDor
{
    public class VELRETORFormPanel : VELRETORFormPanelBase
    {
        public delegate void TimerEvent(object sender, EventArgs e);
        public delegate void HideEvent(object sender, EventArgs e);
        public delegate void EventFirstActivatedDelegate(Control sender);
        public delegate void EventSetChIndexChangeDelegate(int iChIndex);

        public event TimerEvent TimerTick;
        public event HideEvent HideEventTick;
        public event EventFirstActivatedDelegate EventFirstActivated;
        public event EventSetChIndexChangeDelegate EventSetChIndexChange;

        private readonly Timer screenTimer = new Timer();
        private bool bFirstActivated = true;

        public VELRETORFormPanel()
        {
            screenTimer.Interval = 200;
            screenTimer.Tick += ScreenTimer_Tick;
            screenTimer.Enabled = true;
        }

        /// <summary>Refresh period of TimerTick / HideEventTick in ms.</summary>
        public int TimerInterval
        {
            get { return screenTimer.Interval; }
            set { screenTimer.Interval = value; }
        }

        /// <summary>Runs the refresh timer (TimerTick / HideEventTick).</summary>
        public bool TimerEnabled
        {
            get { return screenTimer.Enabled; }
            set { screenTimer.Enabled = value; }
        }

        private void ScreenTimer_Tick(object sender, EventArgs e)
        {
            if (Visible)
                TimerTick?.Invoke(this, e);
            else
                HideEventTick?.Invoke(this, e);
        }

        public override int ChannelIndex
        {
            get { return base.ChannelIndex; }
            set
            {
                bool change = base.ChannelIndex != value;
                base.ChannelIndex = value;
                if (change)
                    EventSetChIndexChange?.Invoke(value);
            }
        }

        /// <summary>The screen's soft keys (skeyAllMenu) go onto the main window's bar.</summary>
        public override void SetMenu()
        {
            if (softkeyForm != null && softkeyForm.softkey != null && skeyAllMenu != null)
                softkeyForm.softkey.Menu = skeyAllMenu;
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            SetMenu();
            if (bFirstActivated)
            {
                bFirstActivated = false;
                EventFirstActivated?.Invoke(this);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                screenTimer.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>A screen shown again while it counts as active (no window had taken the activation from it) is activated
        /// again: its keys go back onto the bar and its caption is active.</summary>
        public override void ShowWindow()
        {
            bool active = GetActivated && Activ;
            base.ShowWindow();
            if (active && !DisposedForm)
                EventActivatedFire();
        }

        /// <summary>A screen that Show has loaded already (GetLoadCalling) is not loaded again when its window is created in the main window.</summary>
        protected override void OnCreateControl()
        {
            if (!GetLoadCalling())
                base.OnCreateControl();
        }
    }

    public class VELRETORForm : VELRETORFormBase
    {
        public delegate void TimerEvent(object sender, EventArgs e);
        public delegate void EventFirstActivatedDelegate(Control sender);

        public event TimerEvent TimerTick;
        public event EventFirstActivatedDelegate EventFirstActivated;

        private readonly Timer screenTimer = new Timer();
        private bool bFirstActivated = true;
        private bool closeReally = true;
        /// <summary>The keys that were on the bar when this window put its own there.</summary>
        private SoftkeyMenu barMenuBefore;

        public VELRETORForm()
        {
            screenTimer.Interval = 200;
            screenTimer.Tick += delegate (object sender, EventArgs e) { TimerTick?.Invoke(this, e); };
        }

        /// <summary>Refresh period of TimerTick in ms.</summary>
        public int TimerInterval
        {
            get { return screenTimer.Interval; }
            set { screenTimer.Interval = value; }
        }

        /// <summary>Runs the refresh timer (TimerTick); it starts off.</summary>
        public bool TimerEnabled
        {
            get { return screenTimer.Enabled; }
            set { screenTimer.Enabled = value; }
        }

        /// <summary>False: closing only hides the window.</summary>
        public bool CloseReally
        {
            get { return closeReally; }
            set { closeReally = value; }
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

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                screenTimer.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>The screen's soft keys (skeyAllMenu) go onto the main window's bar.</summary>
        public override void SetMenu()
        {
            if (softkeyForm != null && softkeyForm.softkey != null && skeyAllMenu != null)
            {
                if (softkeyForm.softkey.Menu != skeyAllMenu)
                    barMenuBefore = softkeyForm.softkey.Menu;
                softkeyForm.softkey.Menu = skeyAllMenu;
            }
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            SetMenu();
            if (bFirstActivated)
            {
                bFirstActivated = false;
                EventFirstActivated?.Invoke(this);
            }
        }

        /// <summary>Shown, the window does what its activation does (its keys on the bar, its caption active, the first
        /// activation), as where no window manager activates it (Mono on a bare X server); so does a window shown again.</summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible && !DisposedForm)
                OnActivated(e);
            // hidden or closed with its keys on the bar, the window activates the screen whose keys it took (nothing else activates that screen again)
            else if (!Visible && barMenuBefore != null && barMenuBefore.ThisPanel != null && !barMenuBefore.ThisPanel.DisposedForm
                && softkeyForm != null && softkeyForm.softkey != null && softkeyForm.softkey.Menu == skeyAllMenu)
                barMenuBefore.ThisPanel.ShowWindow();
        }

        public override void ShowWindow()
        {
            bool shown = Visible;
            base.ShowWindow();
            if (shown && !DisposedForm)
                OnActivated(EventArgs.Empty);
        }
    }
}
