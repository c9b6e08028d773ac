/*
 * The screen classes over the form bases: a screen that sits in the main window's panel
 * (VELRETORFormPanel) and a floating screen (VELRETORForm). Both add the screen events their
 * subclasses hook: TimerTick (a refresh timer while the screen is shown), HideEventTick (the same
 * timer while the screen is hidden), EventFirstActivated (once, at the first activation) and
 * EventSetChIndexChange (the channel index changed).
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
    }
}
