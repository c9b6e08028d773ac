/*
 * A Windows Forms user control that turns raw touch, pointer and gesture window messages into its
 * own events and into calls to overridable move, zoom and rotate methods. WndProc is the entry
 * point: WM_TOUCH input is decoded by DecodeMessage into TouchEventArgs and passed to OnTouchDown,
 * OnTouchMove and OnTouchUp; WM_POINTER messages become the Pointer events; and WM_GESTURE data is
 * mapped to MultiTouchMove, MultiTouchZoom and MultiTouchRotate. The touch handlers choose their
 * behaviour from lastActiveTouchNr, the finger count left by the previous WM_TOUCH message, and
 * share position, start-time and flick-speed fields between calls. Raw touch registration follows
 * the static Config and VELRETOREventClass switch and is redone when the window handle is
 * recreated. A static timer shared by all instances replays a decaying flick movement.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace TelmeDor
{
    /// <summary>
    /// Átirányítási hibák miatt: a frmBase Message metódusát felódalázó Control class!
    /// </summary>
    public class TouchEventControl : UserControl
    {
        /// <summary>
        /// Azt jelzi, hogy volt-e érintés 
        /// </summary>
        private bool bIsTouchEvent;
        /// <summary>
        /// Ha igaz, akkor volt a RegiszteTouchWindow függvény meghívva
        /// </summary>
        private bool bCallRegTouchWindow;
        /// <summary>
        /// Ha igaz, akkor az újra létrehozott handle-t is regisztrálni kell
        /// </summary>
        private bool bReRegTouchWindow;

        /// <summary>
        /// Returns lastActiveTouchNr, the number of fingers still down after the most recent
        /// WM_TOUCH message was processed; WndProc never lets it fall below zero.
        /// </summary>
        public int GetActiveTouchNr
        {
            get
            {
                return lastActiveTouchNr;
            }
        }

        /// <summary>
        /// Azt jelzi, hogy volt-e érintés 
        /// </summary>
        public bool IsTouchEvent
        {
            get
            {
                return bIsTouchEvent;
            }
        }
        /// <summary>
        /// Azt jelzi volt-e kezelve TouchEvent vagy az egyszerű message
        /// </summary>
        public static bool GetTouchEventHandled
        {
            get
            {
                return bTouchEventHandled;
            }
        }
        /// <summary>
        /// Beállíthet, hogy Touchmessage-ből jöjjön a TouchEvent
        /// </summary>
        public static bool SetTouchEventHandled
        {
            // The flag is static, so setting it affects every instance: while it is false, each
            // control skips its WM_GESTURENOTIFY configuration and WM_GESTURE decoding in WndProc.
            set
            {
                bTouchEventHandled = value;
            }
        }

        /// <summary>
        /// Set by OnTouchDown for the first finger and cleared by whichever of OnTouchMove or
        /// OnTouchUp reports the first move, so a touch produces at most one type 0 MultiTouchMove
        /// call, carrying touchFirst's location, before its deltas.
        /// </summary>
        bool bstartMove;
        /// <summary>
        /// Kérelem a mozgás üzenet kirakására - csak ha a move volt egyujjal és kicsit gyorsabban mozgatva.
        /// </summary>
        bool bSendMove;
        /// <summary>
        /// Kezdő TouchEvent a mozgatáshoz
        /// </summary>
        TouchEventArgs touchFirst;
        /// <summary>
        /// A második érintés
        /// </summary>
        TouchEventArgs touchSec;


        /// <summary>
        /// A dinamikus move-hoz a timer
        /// </summary>
        static Timer timerDinamic = new Timer();

        /// <summary>
        /// Raised from WndProc after OnTouchDown for every decoded contact whose IsTouchDown is
        /// set; TouchMove and TouchUp follow the same pattern after their On methods, so overrides
        /// run before subscribers.
        /// </summary>
        public event EventHandler<TouchEventArgs> TouchDown;

        public event EventHandler<TouchEventArgs> TouchUp;

        public event EventHandler<TouchEventArgs> TouchMove;

        /// <summary>
        /// Ez igaz ha mouse event érintésből jött létre
        /// </summary>
        public bool MouseEventFromTouch
        {
            get
            {
                return bMouseFromTouch;
            }
        }

        /// <summary>
        /// Set in OnLoad when the Tick handler is attached; OnHandleDestroyed checks it so that a
        /// control detaches from the shared timer only if it subscribed.
        /// </summary>
        private bool bload;


        /// <summary>
        /// Fingers currently down, counted from WM_TOUCH downs and ups. A message with no down
        /// resyncs it to the number of moving contacts, and it is never left below zero.
        /// </summary>
        int nrDown;
        /// <summary>
        /// Pointer contacts down: increased on WM_POINTERDOWN and decreased on WM_POINTERUP. It is
        /// compared with nrDown only to write a debug line, and when it is zero it resets
        /// maxActiveTouchNr.
        /// </summary>
        int nrPointer;
        /// <summary>
        /// Az egyszerre aktív érintések legnagyobb száma
        /// </summary>
        int maxActiveTouchNr;




        /// <summary>
        /// differencia X
        /// </summary>
        int difX;
        /// <summary>
        /// differencia Y
        /// </summary>
        int difY;
        /// <summary>
        /// Utolsó aktív szám érzékeléskor
        /// </summary>
        int lastActiveTouchNr;

        /// <summary>
        /// Előző x
        /// </summary>
        int lastx;
        /// <summary>
        /// Előző y
        /// </summary>
        int lasty;
        /// <summary>
        /// Kezdő x1
        /// </summary>
        int startx;
        /// <summary>
        /// kezdő y1
        /// </summary>
        int starty;
        /// <summary>
        /// kezdő idő
        /// </summary>
        int starttime;

        /// <summary>
        /// panel
        /// </summary>
        VELRETORFormPanelBase parentCtrP;
        /// <summary>
        /// Form
        /// </summary>
        VELRETORFormBase parentCtrF;

        /// <summary>
        /// A többérintéshez: első pont. Többérintésnél nem z érték hanem id jön mindig
        /// </summary>
        Point _ptFirst;
        /// <summary>
        /// Többérintéshez: Második pont 
        /// </summary>
        Point _ptSecond;

        /// <summary>
        /// Többérintés argumentum (id)
        /// </summary>
        int _iArguments;
        /// <summary>
        /// A mozgatásnál az utolsó forgás pozíciója
        /// </summary>
        double dSaveAngle;
        /// <summary>
        /// Kezdő szöget állít
        /// </summary>
        bool bstartAngle;

        /// <summary>
        /// Az előző mouseevent touch-ból jött létre
        /// </summary>
        bool bLastMouseFromTouch;
        /// <summary>
        /// Ez igaz ha mouse event érintésből jött létre
        /// </summary>
        bool bMouseFromTouch;
        /// <summary>
        /// The rotate code converts radians to degrees with value * 180 / piVal.
        /// </summary>
        const double piVal = Math.PI;
        /// <summary>
        /// Az utolsó pointerargs 
        /// </summary>
        PointerEventArgs argSave;
        /// <summary>
        /// Az utolsó pentsflags 
        /// </summary>
        WinCEAPI.PEN_FLAGS penInfoSave;

        /// <summary>
        /// Id of the last pointer reported as primary on WM_POINTERDOWN, or -1 until one arrives.
        /// OnTouchUp casts both this and a touch id to ulong and compares them to decide which
        /// stored contact the lifted finger replaces.
        /// </summary>
        private int PointerPrimaryId = -1;
        /// <summary>
        /// Az utolsó gesture
        /// </summary>
        WinCEAPI.eGestureID lastgesture = WinCEAPI.eGestureID.GID_BEGIN;

        /// <summary>
        /// A timerhez szükséges változók: Utolsó passőz sebesség
        /// </summary>
        private double lastvs;
        /// <summary>
        /// A timerhez szükséges változók: Utolsó passőz x 
        /// </summary>
        private int lastvsx;
        /// <summary>
        /// A timerhez szükséges változók: Utolsó passőz y
        /// </summary>
        private int lastvsy;



        /// <summary>
        /// TouchEventControl osztály létrehozása
        /// </summary>
        public TouchEventControl()
        {
            InitializeComponent();

            // Raw WM_TOUCH registration only happens while base gesture support is off; a window
            // registered for touch receives WM_TOUCH in place of WM_GESTURE. Reading this.Handle
            // here forces the window handle to be created inside the constructor.
            if (!Config.BaseTouchGestureEnabled)
            {
                try
                {
                    // The flag is set before the call so that OnHandleDestroyed and the gesture
                    // switch know to unregister later; it is cleared again if the call throws.
                    bCallRegTouchWindow = true;
                    // A false return from RegisterTouchWindow only writes a debug line.
                    // bCallRegTouchWindow stays true in that case, so an unregister is still
                    // attempted later.
                    if (WinCEAPI.NoCallErrorRTW)
                    {
                        if (!WinCEAPI.RegisterTouchWindow(this.Handle, 0))
                        {
                            Config.Debug.Write("RegisterTouchWindow error: EventControl");
                        }
                    }
                }
                catch
                {
                    // An exception clears the flag and is reported to WinCEAPI through
                    // SetCallErrorRTW. Construction itself never fails because of registration.
                    bCallRegTouchWindow = false;
                    WinCEAPI.SetCallErrorRTW();
                }
            }
            // dpiX and dpiY are static, so the resolution is read once per process from a Graphics
            // over a throwaway 10x10 bitmap. The same two values are then passed to every
            // TouchEventArgs built in DecodeMessage.
            if (dpiX == 0.0f)
            {
                Bitmap bmp = new Bitmap(10, 10);
                Graphics gr = Graphics.FromImage(bmp);
                dpiX = gr.DpiX;//96
                dpiY = gr.DpiY;


                // Both GDI objects are released right away; only the two float values are kept.
                bmp.Dispose();
                gr.Dispose();
            }

            // This subscription to a static event keeps the control reachable until
            // OnHandleDestroyed (when the handle is not being recreated) or Dispose removes it.
            VELRETOREventClass.EventBaseTouchGestureEnabled += VELRETOREventClass_EventBaseTouchGestureEnabled;
        }

        /// <summary>
        /// Switches between raw touch and system gestures at run time: enabling base gestures
        /// unregisters the window from WM_TOUCH, and disabling them registers it again.
        /// bIsTouchEvent is reset in both cases, so the WM_HSCROLL/WM_VSCROLL pass-through stays
        /// off until the next real touch down.
        /// </summary>
        private void VELRETOREventClass_EventBaseTouchGestureEnabled(bool enabled)
        {
            try
            {
                bIsTouchEvent = false;
                if (enabled)
                {
                    if (bCallRegTouchWindow)
                    {
                        bCallRegTouchWindow = false;
                        // Only unregisters if this control registered earlier. The flag is cleared
                        // first, so a second enable does nothing.
                        WinCEAPI.UnregisterTouchWindow(this.Handle);
                    }
                }
                else
                {
                    try
                    {
                        // Registers again once base gestures are switched off; a false return or a
                        // thrown call is handled exactly as in the constructor.
                        bCallRegTouchWindow = true;
                        if (WinCEAPI.NoCallErrorRTW)
                        {
                            if (!WinCEAPI.RegisterTouchWindow(this.Handle, 0))
                            {
                                Config.Debug.Write("RegisterTouchWindow error: EventControl");
                            }
                        }
                    }
                    catch
                    {
                        bCallRegTouchWindow = false;
                        WinCEAPI.SetCallErrorRTW();
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure is swallowed; the message is only kept in a local.
                string strError = e.Message;
            }
        }

        /// <summary>
        /// Ez, ha y irányba kéne érvényesíteni a mozgatást - ujjal gyorsan lehúzva, dinamikus mozgatás
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void TimerDinamic_Tick(object sender, EventArgs e)
        {
            // Runs for every loaded instance on each tick of the static timer, because each
            // instance adds this handler in OnLoad. Instances whose lastvs is zero do nothing.
            if (Config.Debug.DebugTouch)
                Config.Debug.Write("TimerDinamic_Tick " + this.Name + " " + lastvs);
            if (lastvs != 0)
            {
                // Reduces the flick vector to one axis and a unit step. When both components are
                // set and x is outside -1..1, the larger component wins and the other becomes 0.
                // Example: lastvsx 30 and lastvsy -40 give x 0 and y -1, so each tick moves by (0,
                // -10).
                if (lastvsx != 0 && lastvsx != 1 && lastvsx != -1)
                {
                    if (lastvsy != 0)
                    {
                        if (Math.Abs(lastvsx) > Math.Abs(lastvsy))
                            lastvsy = 0;
                        else
                            lastvsx = 0;
                    }
                    if (lastvsx != 0)
                    {
                        if (lastvsx < 0)
                            lastvsx = -1;
                        else
                            lastvsx = 1;
                    }
                }
                // y is clamped on its own, which also covers a y-only flick: for example (0, 25)
                // becomes (0, 1).
                if (lastvsy != 0 && lastvsy != 1 && lastvsy != -1)
                {
                    if (lastvsy < 0)
                        lastvsy = -1;
                    else
                        lastvsy = 1;
                }
                // Type 2 is sent with a fixed step of 10 per axis on every tick; the saved speed
                // only decides how many ticks run.
                MultiTouchMove(this, 2, lastvsx * 10, lastvsy * 10);
                // Speed decays by 0.1 per tick. Example: a flick saved with lastvs 0.55 produces
                // six type 2 moves, with lastvs falling through 0.45, 0.35 and so on to about
                // -0.05, before the end sequence.
                lastvs -= 0.1;
                // Once the speed reaches zero, the shared timer is stopped for all instances and
                // bSendMove is cleared. The move is then closed with type 3 and then type 255,
                // both with a zero offset.
                if (lastvs <= 0)
                {
                    lastvs = 0;
                    bSendMove = false;
                    timerDinamic.Enabled = false;
                    MultiTouchMove(this, 3, 0, 0);
                    MultiTouchMove(this, 255, 0, 0);
                }
            }
        }



        /// <summary>
        /// Kezeli a HandleDestroyed eventot
        /// </summary>
        /// <param name="e">Az eventargs</param>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            try
            {
                // RecreatingHandle is true when Windows Forms rebuilds the window for the same
                // control. In that case a registered control remembers to register the new handle
                // in OnHandleCreated.
                bReRegTouchWindow = RecreatingHandle && bCallRegTouchWindow;
                // The static event and timer subscriptions are only dropped when the control is
                // really going away; a recreation keeps them.
                if (!RecreatingHandle)
                    VELRETOREventClass.EventBaseTouchGestureEnabled -= VELRETOREventClass_EventBaseTouchGestureEnabled;
                if (bCallRegTouchWindow)
                {
                    // Unregisters the old handle while it still exists; the flag is then cleared
                    // in every case.
                    WinCEAPI.UnregisterTouchWindow(this.Handle);
                }
                bCallRegTouchWindow = false;
                if (bload && !RecreatingHandle)
                {
                    if (timerDinamic != null)
                        timerDinamic.Tick -= TimerDinamic_Tick;
                }
                // The cached ancestor panel and form are forgotten; OnTouchDown searches the
                // parent chain again on the next first finger.
                parentCtrF = null;
                parentCtrP = null;
            }
            catch
            {
            }
            // Exceptions above are swallowed, so the base handler is always reached.
            base.OnHandleDestroyed(e);
        }

        /// <summary>
        /// Kezeli a HandleCreated eventot
        /// </summary>
        /// <param name="e">Az eventargs</param>
        protected override void OnHandleCreated(EventArgs e)
        {
            // The base runs first so that this.Handle already refers to the new window before it
            // is registered.
            base.OnHandleCreated(e);
            // Only OnHandleDestroyed sets this, during a handle recreation of a registered
            // control; it is consumed once here.
            if (bReRegTouchWindow)
            {
                bReRegTouchWindow = false;
                try
                {
                    bCallRegTouchWindow = true;
                    if (WinCEAPI.NoCallErrorRTW && !WinCEAPI.RegisterTouchWindow(this.Handle, 0))
                        Config.Debug.Write("RegisterTouchWindow error: EventControl");
                }
                catch
                {
                    bCallRegTouchWindow = false;
                    WinCEAPI.SetCallErrorRTW();
                }
            }
        }

        /// <summary>
        /// WndProc sets bMouseFromTouch before calling base.WndProc, which raises this method, so
        /// the value copied here belongs to the current button press.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Clicks < 2)
            {
                //Dupla kattintásokat nem számolj bele, nehagy felülírni hibásan
                bLastMouseFromTouch = bMouseFromTouch;
            }
            base.OnMouseDown(e);
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
        }


        /// <summary>
        /// Attaches this instance to the static flick timer. bload records this so that
        /// OnHandleDestroyed detaches only what was attached.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            try
            {
                bload = true;
                if (timerDinamic != null)
                {
                    timerDinamic.Tick += TimerDinamic_Tick;
                }
            }
            catch
            {
            }
            base.OnLoad(e);
        }

        /// <summary>
        /// Dekódolja a TOUCH_EVENT-ből kapott üzenetet
        /// </summary>
        /// <param name="hWnd">A hwnd</param>
        /// <param name="msg">A message</param>
        /// <param name="wParam">A wParam</param>
        /// <param name="lParam">A lParam</param>
        /// <param name="dpiX">A dpi</param>
        /// <param name="dpiY">A dpi</param>
        /// <returns></returns>
        private IEnumerable<TouchEventArgs> DecodeMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam, float dpiX, float dpiY)
        {
            // This is an iterator: nothing here runs until WndProc's foreach starts. The finally
            // block closes the touch input handle in lParam when the loop ends or the enumerator
            // is disposed, including when a touch handler throws.
            uint inputCount = (uint)WinCEAPI.LOWORD(wParam);
            // The low word of wParam is the number of contacts in the message, and the array is
            // sized from it.
            WinCEAPI.TOUCHINPUT[] inputs = new WinCEAPI.TOUCHINPUT[inputCount];

            try
            {
                // A failed read throws. The exception passes through the finally, which closes the
                // handle, and then out of WndProc, because nothing there catches it.
                if (!WinCEAPI.GetTouchInputInfo(lParam, inputCount, ref inputs))
                {
                    throw new Exception("Error calling GetTouchInputInfo API");
                }

                var control = this;

                // One TouchEventArgs is built per contact, using this control and the static dpi
                // values. Each is yielded before the next is built, so handlers see contacts in
                // array order.
                for (int i = 0; i < inputCount; i++)
                {
                    var tea = new TouchEventArgs(control, dpiX, dpiY, ref inputs[i]);
                    yield return tea;
                }
            }

            finally
            {
                // close the lParam handle and proceed
                WinCEAPI.CloseTouchInputHandle(lParam);
            }
        }

        /// <summary>
        /// A feldolgozó rutin
        /// </summary>
        /// <param name="m">a message</param>
        protected override void WndProc(ref Message m)
        {
            // Set by the gesture branches that consume a message; after the switch it forces
            // Result to 1 before the base handler runs.
            bool bhandled = false;
            switch (m.Msg)
            {
                case (int)WinCEAPI.WindowsMessages.WM_MOUSEACTIVATE:
                case (int)WinCEAPI.WindowsMessages.WM_POINTERACTIVATE:
                    {
                        // Activation by mouse or pointer moves keyboard focus to the control when
                        // it is enabled and neither it nor a child has focus. The message still
                        // goes on to the base handler.
                        if (this.Enabled && !this.Focused && !this.ContainsFocus)
                        {
                            this.Focus();
                        }
                        break;
                    }
                case (int)WinCEAPI.WindowsMessages.WM_POINTERDOWN:
                    {
                        if (nrPointer != nrDown)
                            Config.Debug.Write("Pointer " + nrPointer + " touch: " + nrDown + " max:" + maxActiveTouchNr);
                        // A new pointer sequence, with no pointers down, restarts the count that
                        // the touch handlers use as the most fingers in the gesture.
                        if (nrPointer == 0)
                            maxActiveTouchNr = 0;
                        nrPointer++;
                        PointerEventArgs eventData = new PointerEventArgs(m.LParam, m.WParam);
                        if (Config.Debug.DebugTouch)
                            Config.Debug.Write("Control WM_POINTERDOWN " + DateTime.Now.ToString(" mm:ss.fffff ") + nrPointer + "/" + nrDown + " " + eventData);
                        // Remembers the primary pointer id for the two-finger case in OnTouchUp.
                        if (eventData.IsPointerPrimary)
                            PointerPrimaryId = (int)eventData.Id;
                        // Each pointer message is handled in the same order: pen-info logging,
                        // then the overridable On method, then the public event.
                        GetPointerPenInfo(eventData.PenInfo);
                        OnPointerDown(eventData);
                        if (this.PointerDown != null)
                            PointerDown(this, eventData);
                        break;
                    }
                case (int)WinCEAPI.WindowsMessages.WM_POINTERUP:
                    {
                        nrPointer--;
                        PointerEventArgs eventData = new PointerEventArgs(m.LParam, m.WParam);
                        if (Config.Debug.DebugTouch)
                            Config.Debug.Write("Control WM_POINTERUP " + DateTime.Now.ToString(" mm:ss.fffff ") + nrPointer + "/" + nrDown + " " + eventData);
                        GetPointerPenInfo(eventData.PenInfo);
                        OnPointerUp(eventData);
                        if (PointerUp != null)
                            PointerUp(this, eventData);
                        break;
                    }
                case (int)WinCEAPI.WindowsMessages.WM_POINTERUPDATE:
                    {
                        PointerEventArgs eventData = new PointerEventArgs(m.LParam, m.WParam);
                        GetPointerPenInfo(eventData.PenInfo);
                        OnPointerMove(eventData);
                        // PointerMove is raised only when the location or the id differs from the
                        // previous update; OnPointerMove still runs for every update.
                        if (argSave == null || !argSave.Location.Equals(eventData.Location) ||
                            !argSave.Id.Equals(eventData.Id))
                        {
                            argSave = eventData;
                            if (PointerMove != null)
                                PointerMove(this, eventData);
                        }

                        break;
                    }
                case (int)WinCEAPI.WindowsMessages.WM_TOUCH:
                    {
                        // nr counts the contacts reported as moving in this message; it is used to
                        // resync nrDown when the message carries no down.
                        int nr = 0;
                        // When no finger was down before this message, the most-fingers tracker
                        // starts again from zero.
                        if (nrDown == 0)
                            maxActiveTouchNr = 0;
                        bool b_isdecode = false;
                        // Handlers called in this loop see lastActiveTouchNr from the previous
                        // WM_TOUCH message, because it is only updated after the loop. Example:
                        // for the second finger's down, OnTouchDown sees 1 and stores touchSec,
                        // and the other contacts in that same message also still see 1.
                        foreach (var touch in DecodeMessage(m.HWnd, m.Msg, m.WParam, m.LParam, dpiX, dpiY))
                        {
                            if (touch.IsTouchDown)
                            {
                                bIsTouchEvent = true;
                                b_isdecode = true;
                                // maxActiveTouchNr grows with every down since it was last reset
                                // and is never decreased. Move and lift handlers use it to skip
                                // single-finger panning once another finger has joined.
                                maxActiveTouchNr++;
                                nrDown++;
                                if (Config.Debug.DebugTouch)
                                {
                                    Config.Debug.Write("TouchDown " + nrDown + "/" + lastActiveTouchNr + "/" + nrPointer + " id:" + touch.Id);
                                }
                                OnTouchDown(touch);
                                if (this.TouchDown != null && touch.IsTouchDown)
                                {
                                    TouchDown(this, touch);
                                }
                            }
                            if (touch.IsTouchMove)
                            {
                                nr++;
                                OnTouchMove(touch);
                                if (this.TouchMove != null && touch.IsTouchMove)
                                {
                                    TouchMove(this, touch);
                                }
                            }
                            if (touch.IsTouchUp)
                            {
                                nrDown--;
                                if (Config.Debug.DebugTouch)
                                {
                                    Config.Debug.Write("TouchUp " + nrDown + "/" + lastActiveTouchNr + "/" + nrPointer + " id:" + touch.Id + " ");
                                }
                                OnTouchUp(touch);
                                if (this.TouchUp != null && touch.IsTouchUp)
                                {
                                    TouchUp(this, touch);
                                }
                            }
                        }
                        // A message without downs sets nrDown to the number of contacts reported
                        // as moving, so the counter follows the contacts the system still reports.
                        if (!b_isdecode)
                        {
                            if (nrDown != nr)
                            {
                                if (Config.Debug.DebugTouch)
                                    Config.Debug.Write("move " + nrDown + "/" + nr + "/" + lastActiveTouchNr + " pointer " + nrPointer);
                                nrDown = nr;
                            }
                        }
                        // Surplus ups cannot drive the count negative.
                        if (nrDown < 0)
                            nrDown = 0;
                        // Published for the next message's handlers and for GetActiveTouchNr.
                        lastActiveTouchNr = nrDown;
                        bhandled = true;
                        // WM_TOUCH returns here with Result 1 and never reaches base.WndProc, so
                        // the checks after the switch do not run for it.
                        m.Result = new IntPtr(1);

                        return;
                    }
                case (int)WinCEAPI.WindowsMessages.WM_GESTURENOTIFY:
                    {
                        if (Config.Debug.DebugTouch)
                            Config.Debug.Write("EventControl WM_GESTURENOTIFY " + m.Result + " " + DateTime.Now.ToString("ss.ffff"));
                        // Gesture configuration only happens while the static bTouchEventHandled
                        // is true; otherwise the message goes on to the base handler untouched.
                        if (bTouchEventHandled)
                        {
                            // The notification structure is only read for the debug line.
                            WinCEAPI.GESTURENOTIFYSTRUCT gns = (WinCEAPI.GESTURENOTIFYSTRUCT)Marshal.PtrToStructure(m.LParam, typeof(WinCEAPI.GESTURENOTIFYSTRUCT));
                            if (Config.Debug.DebugTouch)
                                Config.Debug.Write("EventControl WM_GESTURENOTIFY info " + gns.hwndTarget + " id:" + gns.dwInstanceID + " " + gns.ptsLocation.x + "x" + gns.ptsLocation.y);
                            // Three configuration entries are built, each allowing one gesture id
                            // with nothing blocked. Because bt_turn is true, the third entry's
                            // block value stays 0.
                            uint dwGestureConfigCount = 3;
                            bool bt_turn = true;
                            WinCEAPI.GESTURECONFIG[] gc = new WinCEAPI.GESTURECONFIG[dwGestureConfigCount];
                            gc[0] = new WinCEAPI.GESTURECONFIG();
                            if (dwGestureConfigCount == 1)
                            {
                                gc[0].dwID = 0;// All GID
                                gc[0].dwWant = 0x00000001; // GC_ALLOW
                                gc[0].dwBlock = 0x00000000; // no value
                            }
                            else
                            {
                                gc[0].dwID = 3;
                                gc[0].dwWant = 0x00000001; // GC_ALLOW
                                gc[0].dwBlock = 0x00000000;
                                if (dwGestureConfigCount > 1)
                                {
                                    gc[1] = new WinCEAPI.GESTURECONFIG();
                                    gc[1].dwID = 5;
                                    gc[1].dwWant = 0x00000001; // GC_ALLOW
                                    gc[1].dwBlock = 0x00000000;
                                    if (dwGestureConfigCount > 2)
                                    {
                                        gc[2] = new WinCEAPI.GESTURECONFIG();
                                        gc[2].dwID = 4;
                                        gc[2].dwWant = 0x00000001; // GC_ALLOW
                                        if (bt_turn)
                                            gc[2].dwBlock = 0x00000000;
                                        else
                                            gc[2].dwBlock = 0x00000006;// value: block single finger pan
                                    }
                                }
                            }
                            uint gcord_size = (uint)Marshal.SizeOf(typeof(WinCEAPI.GESTURECONFIG));

                            // A failed SetGestureConfig throws out of WndProc. The size argument
                            // is the marshalled size of one entry.
                            if (!WinCEAPI.SetGestureConfig(Handle, 0, dwGestureConfigCount, gc, gcord_size))
                            {
                                throw new System.Exception("Error in execution of SetGestureConfig");
                            }
                        }


                        break;
                    }
                case (int)WinCEAPI.WindowsMessages.WM_GESTURE:
                    {
                        if (Config.Debug.DebugTouch)
                            Config.Debug.Write("EventControl WM_GESTURE " + m.Result + " " + DateTime.Now.ToString("ss.ffff"));
                        // Uses the same static switch as WM_GESTURENOTIFY; with it off, the
                        // message reaches base.WndProc unchanged.
                        if (bTouchEventHandled)
                        {
                            WinCEAPI.GESTUREINFO gi;
                            gi = new WinCEAPI.GESTUREINFO();
                            // cbSize must hold the marshalled structure size before GetGestureInfo
                            // fills the structure.
                            gi.cbSize = (uint)Marshal.SizeOf<WinCEAPI.GESTUREINFO>(gi);
                            if (WinCEAPI.GetGestureInfo(m.LParam, ref gi))
                            {
                                switch (gi.dwID)
                                {
                                    case WinCEAPI.eGestureID.GID_BEGIN:
                                        if (Config.Debug.DebugTouch)
                                            Config.Debug.Write("EventControl WM_GESTURE GID_BEGIN");
                                        // The begin message is consumed without any callback; the
                                        // GF_BEGIN branches of each gesture below set up its
                                        // state.
                                        bhandled = true;
                                        break;
                                    case WinCEAPI.eGestureID.GID_END:
                                        if (Config.Debug.DebugTouch)
                                            Config.Debug.Write("EventControl WM_GESTURE GID_END");
                                        bhandled = true;
                                        // The end location is converted to client coordinates. If
                                        // a pan was the previous gesture, the remaining offset
                                        // from the last pan point is sent with type 255 to the
                                        // control under the gesture.
                                        _ptSecond.X = (int)gi.ptsLocation.x;
                                        _ptSecond.Y = (int)gi.ptsLocation.y;

                                        _ptSecond = this.PointToClient(_ptSecond);
                                        if (lastgesture == WinCEAPI.eGestureID.GID_PAN)
                                        {
                                            MultiTouchMove(Control.FromHandle(gi.hwndTarget), 255, _ptSecond.X - _ptFirst.X, _ptSecond.Y - _ptFirst.Y);
                                        }
                                        _ptFirst = _ptSecond;
                                        break;
                                    case WinCEAPI.eGestureID.GID_ZOOM:
                                        if (Config.Debug.DebugTouch)
                                            Config.Debug.Write("EventControl WM_GESTURE GID_ZOOM");
                                        if (Config.Debug.DebugTouch)
                                            Config.Debug.Write("EventControl Multitouch zoom: Dist:" + gi.ullArguments + " " + gi.dwFlags + " Cent:" + gi.ptsLocation.x + "," + gi.ptsLocation.y);

                                        switch (gi.dwFlags)
                                        {
                                            case WinCEAPI.GF_BEGIN:

                                                // GF_BEGIN of a zoom stores the starting distance
                                                // (the low 32 bits of ullArguments) and the
                                                // client-space centre, without calling
                                                // MultiTouchZoom.
                                                this._iArguments = (int)(gi.ullArguments & 0xFFFFFFFF);
                                                this._ptFirst.X = (int)gi.ptsLocation.x;
                                                this._ptFirst.Y = (int)gi.ptsLocation.y;
                                                this._ptFirst = this.PointToClient(this._ptFirst);
                                                if (Config.Debug.DebugTouch)
                                                    Config.Debug.Write("EventControl Multitouch zoomstart: " + _ptFirst.X + "x" + _ptFirst.Y + " " + gi.ptsLocation.x + "x" + gi.ptsLocation.y);
                                                break;
                                            default:
                                                {
                                                    // Each later zoom message reports a ratio against
                                                    // the previous message, not against the start.
                                                    // Example: distance 200 at begin, then 220 and 242,
                                                    // gives two calls with 1.1 each. The centre passed
                                                    // is the midpoint of the previous and current
                                                    // centres.
                                                    bool zoomend = gi.dwFlags == WinCEAPI.GF_END;

                                                    _ptSecond.X = (int)gi.ptsLocation.x;
                                                    _ptSecond.Y = (int)gi.ptsLocation.y;
                                                    _ptSecond = this.PointToClient(_ptSecond);
                                                    Point ptph = new Point((_ptFirst.X + _ptSecond.X) / 2, (_ptFirst.Y + _ptSecond.Y) / 2);
                                                    double dZoom = ((double)(gi.ullArguments & 0xFFFFFFFF) / (double)this._iArguments);
                                                    if (Config.Debug.DebugTouch)
                                                        Config.Debug.Write("EventControl Multitouch zoom: " + dZoom + " Center:" + ptph.X + " " + ptph.Y + " " + zoomend + " " +
                                                            _ptFirst.X + "x" + _ptFirst.Y + " " + _ptSecond.X + "x" + _ptSecond.Y);
                                                    // The control argument is null here, unlike the
                                                    // touch-based zoom calls, which pass this. lastzoom
                                                    // is true only on the GF_END message.
                                                    MultiTouchZoom(null, (double)dZoom, ptph.X, ptph.Y, zoomend);
                                                    // Both previous values are replaced, so the next
                                                    // ratio is incremental.
                                                    this._ptFirst = _ptSecond;
                                                    this._iArguments = (int)(gi.ullArguments & 0xFFFFFFFF);
                                                }
                                                break;
                                        }

                                        bhandled = true;
                                        break;
                                    case WinCEAPI.eGestureID.GID_ROTATE:
                                        if (Config.Debug.DebugTouch)
                                            Config.Debug.Write("EventControl WM_GESTURE GID_ROTATE");
                                        {
                                            // GID_ROTATE_ANGLE_FROM_ARGUMENT turns the low 16 bits
                                            // of ullArguments into radians in the range -2π..2π.
                                            double angle = GID_ROTATE_ANGLE_FROM_ARGUMENT((System.UInt16)(gi.ullArguments & 0xFFFF));
                                            double angle1 = 0;
                                            switch (gi.dwFlags)
                                            {
                                                // On GF_BEGIN the saved angle is reset and
                                                // bstartAngle is set, so this message calls
                                                // MultiTouchRotate with NaN as the difference.
                                                case WinCEAPI.GF_BEGIN:
                                                    angle1 = 0;
                                                    this.dSaveAngle = 0;
                                                    bstartAngle = true;
                                                    break;
                                                default:
                                                    // Later messages use the change since the previous
                                                    // message, taking the previous raw value from
                                                    // _iArguments, which the zoom code shares. Example:
                                                    // previous 32768 and current 33132 give about 0.0698
                                                    // rad, passed on as about 4.0 degrees.
                                                    angle1 = (GID_ROTATE_ANGLE_FROM_ARGUMENT((System.UInt16)(gi.ullArguments & 0xFFFF)) -
                                                        GID_ROTATE_ANGLE_FROM_ARGUMENT((System.UInt16)_iArguments));
                                                    // The first message after GF_BEGIN clears the flag
                                                    // and reports the whole current angle as the
                                                    // difference.
                                                    if (bstartAngle)
                                                    {
                                                        bstartAngle = false;
                                                        angle1 = angle;
                                                    }
                                                    break;
                                            }
                                            if (Config.Debug.DebugTouch)
                                                Config.Debug.Write("EventControl Multitouch forgatás: Angle: " + (angle * 180 / piVal).ToString("0.0") + "° diff:" + (angle1 * 180 / piVal).ToString("0.0") + "° " +
                                                    ((dSaveAngle + angle) * 180 / piVal).ToString("0.0") + "° point: " + gi.ptsLocation.x + "," + gi.ptsLocation.y + " " + gi.ullArguments + "/" + _iArguments);
                                            if (bstartAngle)
                                            {
                                                // Angles are passed in degrees. The centre is the
                                                // gesture location as received, without the
                                                // PointToClient conversion used for zoom and pan.
                                                MultiTouchRotate(this, Convert.ToSingle(angle * 180 / piVal), double.NaN, gi.ptsLocation.x, gi.ptsLocation.y);
                                            }
                                            else
                                            {
                                                MultiTouchRotate(this, Convert.ToSingle(angle * 180 / piVal), angle1 * 180 / piVal, gi.ptsLocation.x, gi.ptsLocation.y);
                                            }
                                            // The full 32-bit value is stored, but the next rotate
                                            // message reads only its low 16 bits through the
                                            // UInt16 cast.
                                            this._iArguments = (int)(gi.ullArguments & 0xFFFFFFFF);
                                            if (bstartAngle)
                                                this.dSaveAngle = angle;
                                        }
                                        bhandled = true;//OK should be handled
                                        break;
                                    // Two-finger tap and press-and-tap are only logged. bhandled
                                    // stays false for them, so Result is not forced to 1.
                                    case WinCEAPI.eGestureID.GID_TWOFINGERTAP:
                                        if (Config.Debug.DebugTouch)
                                            Config.Debug.Write("EventControl WM_GESTURE GID_TWOFINGERTAP");
                                        break;
                                    case WinCEAPI.eGestureID.GID_PRESSANDTAP:
                                        if (Config.Debug.DebugTouch)
                                            Config.Debug.Write("EventControl WM_GESTURE GID_PRESSANDTAP");
                                        break;
                                    case WinCEAPI.eGestureID.GID_PAN:
                                        if (Config.Debug.DebugTouch)
                                            Config.Debug.Write("EventControl GID_GID_PAN " + Convert.ToString(gi.ptsLocation.x) + "." + Convert.ToString(gi.ptsLocation.y));
                                        bhandled = true;
                                        switch (gi.dwFlags)
                                        {
                                            // A pan begin stores the client-space start point and
                                            // sends type 0 with the raw gesture location.
                                            case WinCEAPI.GF_BEGIN:
                                                _ptFirst.X = (int)gi.ptsLocation.x;
                                                _ptFirst.Y = (int)gi.ptsLocation.y;
                                                _ptFirst = this.PointToClient(_ptFirst);
                                                bhandled = true;
                                                MultiTouchMove(Control.FromHandle(gi.hwndTarget), 0, gi.ptsLocation.x, gi.ptsLocation.y);
                                                break;
                                            default:
                                                _ptSecond.X = (int)gi.ptsLocation.x;
                                                _ptSecond.Y = (int)gi.ptsLocation.y;
                                                _ptSecond = this.PointToClient(_ptSecond);
                                                // The flags choose the move type: 2 gives 2, 4 gives
                                                // 3, 6 gives 4, and any other value gives 1. The
                                                // offset is the client-space change since the
                                                // previous pan message, and the current point then
                                                // becomes the new reference.
                                                byte bt = 1;
                                                if (gi.dwFlags == 2)
                                                    bt = 2;
                                                if (gi.dwFlags == 4)
                                                    bt = 3;
                                                if (gi.dwFlags == 6)
                                                    bt = 4;
                                                bhandled = true;
                                                MultiTouchMove(Control.FromHandle(gi.hwndTarget), bt, _ptSecond.X - _ptFirst.X, _ptSecond.Y - _ptFirst.Y);
                                                this._ptFirst = _ptSecond;
                                                break;
                                        }
                                        break;
                                    default:
                                        if (Config.Debug.DebugTouch)
                                            Config.Debug.Write("EventControl Gesture ID unknown (default)ID:" + Convert.ToString(gi.dwID));
                                        break;
                                }
                                // Recorded after every gesture that is read successfully; GID_END
                                // checks it to decide whether to close a pan.
                                lastgesture = gi.dwID;
                                if (Config.Debug.DebugTouch)
                                    Config.Debug.Write("EventControl WM_GESTURE info: " + gi.hwndTarget.ToString() + " " + gi.ptsLocation.x + "x" + gi.ptsLocation.y + " " + bhandled.ToString());
                            }
                            else
                            {
                                if (Config.Debug.DebugTouch)
                                    Config.Debug.Write("EventControl GetGestureInfo error");
                            }
                        }
                        break;
                    }
                case (int)WinCEAPI.WindowsMessages.WM_MOUSEMOVE:
                case (int)WinCEAPI.WindowsMessages.WM_LBUTTONDOWN:
                case (int)WinCEAPI.WindowsMessages.WM_LBUTTONUP:
                case (int)WinCEAPI.WindowsMessages.WM_RBUTTONDOWN:
                case (int)WinCEAPI.WindowsMessages.WM_RBUTTONUP:
                    {
                        // Each mouse message starts as not coming from touch. The flag is set when
                        // the message extra info contains every bit of the 0xFF515700 mask, read
                        // as 64 or 32 bits depending on the process pointer size.
                        bMouseFromTouch = false;
                        IntPtr p = WinCEAPI.GetMessageExtraInfo();
                        if (IntPtr.Size == 8)
                        {
                            if ((p.ToInt64() & 0xFF515700) == 0xFF515700)// 4283520768)
                            {
                                bMouseFromTouch = true;
                            }
                        }
                        else
                        {
                            if ((p.ToInt32() & 0xFF515700) == 0xFF515700)// 4283520768)
                            {
                                bMouseFromTouch = true;
                            }
                        }
                        if (Config.Debug.DebugTouch)
                            Config.Debug.Write("EventControl WM_MOUSE: " + m.Msg + " " + (WinCEAPI.WindowsMessages)m.Msg + " " + DateTime.Now.ToString(" mm:ss.fffff ") + bMouseFromTouch.ToString());

                        break;
                    }
                case (int)WinCEAPI.WindowsMessages.WM_MOUSEWHEEL:
                    {
                        if (Config.Debug.DebugTouch)
                            Config.Debug.Write("toucheventcontrol WM_MOUSEWHEEL:");
                        break;
                    }
                case (int)WinCEAPI.WindowsMessages.WM_HSCROLL:
                    {
                        // While the control is not focused and a touch has been seen, the scroll
                        // message goes straight to DefWndProc with Result 1 and skips the Windows
                        // Forms handling in base.WndProc.
                        if (!this.Focused && !this.ContainsFocus && bIsTouchEvent)
                        {
                            m.Result = new IntPtr(1);
                            base.DefWndProc(ref m);
                            return;
                        }
                        break;
                    }
                case (int)WinCEAPI.WindowsMessages.WM_VSCROLL:
                    {
                        if (!this.Focused && !this.ContainsFocus && bIsTouchEvent)
                        {
                            m.Result = new IntPtr(1);
                            base.DefWndProc(ref m);
                            return;
                        }
                        break;
                    }
                case (int)WinCEAPI.WindowsMessages.WM_CANCELMODE:
                    {
                        // Lets derived controls reset their state; the message still reaches
                        // base.WndProc.
                        SetControlCancelMode();
                        break;
                    }
                case (int)WinCEAPI.WindowsMessages.WM_TABLET_FLICK:
                    {
                        if (Config.Debug.DebugTouch)
                            Config.Debug.Write("toucheventcontrol WM_TABLET_FLICK:");
                        break;
                    }
                case (int)WinCEAPI.WindowsMessages.WM_APPCOMMAND:
                    {
                        if (Config.Debug.DebugTouch)
                            Config.Debug.Write("toucheventcontrol WM_APPCOMMAND:");
                        break;
                    }
                case (int)WinCEAPI.WindowsMessages.WM_TABLET_QUERYSYSTEMGESTURESTATUS:
                    {
                        if (Config.Debug.DebugTouch)
                            Config.Debug.Write("toucheventcontrol WM_TABLET_QUERYSYSTEMGESTURESTATUS:");
                        break;
                    }
            }

            // Right-button messages, both client and non-client, get Result 1 before the base
            // handler runs.
            if (m.Msg == (int)WinCEAPI.WindowsMessages.WM_NCRBUTTONDOWN ||
               m.Msg == (int)WinCEAPI.WindowsMessages.WM_NCRBUTTONUP ||
               m.Msg == (int)WinCEAPI.WindowsMessages.WM_RBUTTONDOWN ||
               m.Msg == (int)WinCEAPI.WindowsMessages.WM_RBUTTONUP ||
               m.Msg == (int)WinCEAPI.WindowsMessages.WM_RBUTTONDBLCLK ||
               m.Msg == (int)WinCEAPI.WindowsMessages.WM_NCRBUTTONDBLCLK)
            {
                m.Result = new IntPtr(1);
            }
            if (bhandled)
                m.Result = new IntPtr(1);
            // Every message ends here except WM_TOUCH and the scroll messages that return early.
            base.WndProc(ref m);
        }
        /// <summary>
        /// Információ a stylusról
        /// </summary>
        /// <param name="penInfo"></param>
        private void GetPointerPenInfo(WinCEAPI.POINTER_PEN_INFO penInfo)
        {
            // Only does anything when touch debugging is on. It logs pen flag changes against
            // penInfoSave, and penInfoSave is also updated only in that mode.
            if (Config.Debug.DebugTouch)
            {
                // The barrel, eraser and inverted bits are each compared with the saved flags, so
                // both a press and a release produce a message.
                if (penInfoSave != penInfo.PenFlags)
                {
                    // Example of stylus barrel button press
                    bool barrel = (penInfo.PenFlags & WinCEAPI.PEN_FLAGS.BARREL) == WinCEAPI.PEN_FLAGS.BARREL;
                    bool barrelSave = (penInfoSave & WinCEAPI.PEN_FLAGS.BARREL) == WinCEAPI.PEN_FLAGS.BARREL;
                    bool eraser = (penInfo.PenFlags & WinCEAPI.PEN_FLAGS.ERASER) == WinCEAPI.PEN_FLAGS.ERASER;
                    bool eraserSave = (penInfoSave & WinCEAPI.PEN_FLAGS.ERASER) == WinCEAPI.PEN_FLAGS.ERASER;
                    bool inverted = (penInfo.PenFlags & WinCEAPI.PEN_FLAGS.INVERTED) == WinCEAPI.PEN_FLAGS.INVERTED;
                    bool invertedSave = (penInfoSave & WinCEAPI.PEN_FLAGS.INVERTED) == WinCEAPI.PEN_FLAGS.INVERTED;
                    Config.Debug.Write("Stylus változás van! " + barrel + "/" + barrelSave + "Eraser: " + eraser + "/" + eraserSave + "Inverted: " + inverted + "/" + invertedSave + " " + penInfo.PointerInfo.ButtonChangeType);
                    if (barrel)
                        Config.Debug.Write("Stylus oldalsó gomb (barrel button) megnyomva!");
                    else if (barrelSave)
                        Config.Debug.Write("Stylus barrel button felengedve!");
                    if (eraser)
                        Config.Debug.Write("Stylus radír gomb megnyomva (Eraser)!");
                    else if (eraserSave)
                        Config.Debug.Write("Stylus Eraser button felengedve!");
                    if (inverted)
                        Config.Debug.Write("Stylus fejjel lefelé van (inverted)!");
                    else if (invertedSave)
                        Config.Debug.Write("Stylus inverted button felengedve!");
                }
                penInfoSave = penInfo.PenFlags;
            }
        }
        /// <summary>
        /// Üzenetkezelő visszaállítása
        /// </summary>
        protected virtual void SetControlCancelMode()
        {
        }
        /// <summary>
        /// A függvény a lParam-ba kapott érték alapján kiszámolja a fokot radinben
        /// </summary>
        /// <param name="_arg_">A forgatás argumentuma</param>
        /// <returns></returns>
        private double GID_ROTATE_ANGLE_FROM_ARGUMENT(System.UInt16 _arg_)
        {
            // Maps 0..65535 linearly onto -2π..2π: 0 gives -2π, 49151 gives about π (180 degrees),
            // and 65535 gives 2π.
            return (_arg_ / 65535.0 * 4 * piVal) - (2 * piVal);
        }
        /// <summary>
        /// A szöget alakic át radinból a forgatáshoz
        /// </summary>
        /// <param name="_arg_">Szög érték</param>
        /// <returns></returns>
        private UInt16 GID_ROTATE_ANGLE_TO_ARGUMENT(double _arg_)
        {
            // Inverse of the mapping above, truncating toward zero: π gives 3π / 4π * 65535 =
            // 49151.25, which is stored as 49151.
            return (UInt16)((_arg_ + 2 * piVal) / (4 * piVal) * 65535.0);
        }

        /// <summary>
        /// Takes bits 48 to 51. Example: 0x0003004000000000 gives direction 3.
        /// </summary>
        public static uint GID_SCROLL_DIRECTION(UInt64 x)
        {
            // Value of direction: 0-15 (4 bits).
            return (uint)(x >> 48) & 0x0F;
        }

        /// <summary>
        /// Takes bits 32 to 39; for 0x0003004000000000 the velocity is 0x40, which is 64.
        /// </summary>
        public static uint GID_SCROLL_VELOCITY(UInt64 x)
        {
            // Value of velocity: 0-255 (8 bits).
            return (uint)(x >> 32) & 0xFF;
        }

        /// <summary>
        /// Takes bits 52 to 63, the top 12 bits of the upper word, leaving the low four bits zero.
        /// The same example value gives 0, because only bits 48 and 49 are set there.
        /// </summary>
        public static uint GID_SCROLL_ANGLE(UInt64 x)
        {
            // Value of angle: limited between 0 and 65520, which is 1111111111110000 in binary
            return (uint)(x >> 48) & 0xFFF0;
        }

        /// <summary>
        /// Ezt a függvényt lehet felülírni - digitális elolás, forgatásokra, a drot -t át kell számolni fokba - vagy a drotdif
        /// </summary>
        /// <param name="control">A control típusa amire forgatták</param>
        /// <param name="drot">Mennyit forgattak fokokban</param>
        /// <param name="drotdif">Az utolsó rotation óta mennyit forgattak - fokokban átszámoltva</param>
        /// <param name="centerX">x center</param>
        /// <param name="centerY">y center</param>
        public virtual void MultiTouchRotate(Control control, double drot, double drotdif, int centerX, int centerY)
        {
        }
        /// <summary>
        /// multitouch mozgatás
        /// </summary>
        /// <param name="control">touchshape control</param>
        /// <param name="type">Az type mutatja hogyan mozgattak: 0=begin; 1=pan; 2=inertia; 3=end</param>
        /// <param name="movex">mozgatás x irányba</param>
        /// <param name="movey">mozgatás y irányba</param>
        public virtual void MultiTouchMove(Control control, byte type, int movex, int movey)
        {
            // The base version only logs; derived controls override it. Callers in this control
            // send 0 to start, 1 for finger moves, 1 to 4 from pan flags, 2 for timer steps, 3 to
            // end, and 255 after an end.
            if (Config.Debug.DebugTouch)
                Config.Debug.Write("MultiTouchMove eventcontrol: " + movex + " " + movey + " " + type);
        }

        /// <summary>
        /// A multitouch zoom metódusa -ezt megkell öröklűni az egyedi alkalmazásban - ez csak a semleges megnevezés!
        /// </summary>
        /// <param name="control">touchshape control</param>
        /// <param name="zoom">a zoom osztószáma <=0 lefelé >1 felfelé </param>
        /// <param name="centerX">Középpont</param>
        /// <param name="centerY">Középpont y</param>
        /// <param name="lastzoom">Ez volt az utolsó zoom</param>
        public virtual void MultiTouchZoom(Control control, double zoom, int centerX, int centerY, bool lastzoom)
        {
        }

        /// <summary>
        /// Kezeli a TouchUp Eventot, azt ha 4, vagy 3 vagy ha 2 ujjal mozgatják ujjat felvették
        /// </summary>
        /// <param name="e">Az eventargs</param>

        protected virtual void OnTouchUp(TouchEventArgs e)
        {
            // The branch is chosen from lastActiveTouchNr, the finger count before this message. A
            // finger lifting out of a four-finger touch therefore takes this branch, which
            // switches moving off on the cached parent.
            if (lastActiveTouchNr == 4)
            {
                if (parentCtrP != null)
                    parentCtrP.TouchMovingEnabled(false);
                if (parentCtrF != null)
                    parentCtrF.TouchMovingEnabled(false);
                return;
            }
            // Three fingers: the second contact used for rotation is dropped.
            if (lastActiveTouchNr == 3)
            {
                touchSec = null;
                return;
            }
            if (lastActiveTouchNr == 2)
            {
                // Two fingers: a pending single-finger move is closed with type 255 first.
                if (bSendMove)
                {
                    bSendMove = false;
                    MultiTouchMove(this, 255, 0, 0);
                }
                if (touchSec != null)
                {
                    // The lifted contact replaces the stored contact whose role it matches: the
                    // primary pointer id from WM_POINTERDOWN selects touchFirst, and any other id
                    // selects touchSec.
                    if ((ulong)e.Id == (ulong)PointerPrimaryId)

                        touchFirst = e;
                    else
                        touchSec = e;
                    int difX2 = touchFirst.Location.X - touchSec.Location.X;
                    int difY2 = touchFirst.Location.Y - touchSec.Location.Y;
                    // dzoom is the ratio of the current finger distance to the last stored one and
                    // only goes to the debug log. The final MultiTouchZoom call always passes 1
                    // with lastzoom true, at the midpoint converted to client coordinates.
                    double dzoom = 1;
                    double ddif = difX * difX + difY * difY;
                    if (ddif != 0)
                        dzoom = (Math.Sqrt(difX2 * difX2 + difY2 * difY2)) / (Math.Sqrt(ddif));
                    Point ptph = new Point((touchFirst.Location.X + touchSec.Location.X) / 2, (touchFirst.Location.Y + touchSec.Location.Y) / 2);
                    Point ptph2 = this.PointToClient(ptph);
                    if (Config.Debug.DebugTouch)
                        Config.Debug.Write("EventControl2 Multitouch zoomend: " + e.Id + " " + e.IsPrimaryContact + " " + dzoom + " Center:" + ptph.X + " " + ptph.Y + " " + true + " " + ptph2.X + "x" + ptph2.Y + " Első:" + touchFirst.Location + " Más:" + touchSec.Location);
                    MultiTouchZoom(this, 1, ptph2.X, ptph2.Y, true);
                    this.difX = difX2;
                    this.difY = difY2;
                }
                touchSec = null;
                return;
            }
            // Single-finger lift, taken only when no second finger has joined since the count was
            // reset. Speed is the straight-line distance from the start point divided by the
            // elapsed e.Time. Example: a move of (30, 40) over 100 time units gives 50 / 100 =
            // 0.5, above the 0.4 limit, so it is treated as a flick.
            if (maxActiveTouchNr == 1)
            {
                int diff = e.Location.X - startx;
                int diff2 = e.Location.Y - starty;
                double ds = 0;
                // With no elapsed time the speed stays 0, and the lift ends the move normally.
                if (e.Time > starttime)
                    ds = (Math.Sqrt(diff * diff + diff2 * diff2)) / (e.Time - starttime);
                if (Config.Debug.DebugTouch)
                    Config.Debug.Write("Speed " + ds + " " + diff + " " + diff2 + " " + (e.Time - starttime));
                if (ds > 0.4)
                {
                    // The speed and the full displacement are saved for TimerDinamic_Tick.
                    this.lastvs = ds;
                    this.lastvsx = diff;
                    this.lastvsy = diff2;
                    if (bstartMove)
                    {
                        bstartMove = false;
                        MultiTouchMove(this, (byte)0, touchFirst.Location.X, touchFirst.Location.Y);
                    }
                    MultiTouchMove(this, (byte)1, e.Location.X - lastx, e.Location.Y - lasty);
                    this.lastx = e.Location.X;
                    this.lasty = e.Location.Y;
                    // If the shared timer is not running, the flick is ended at once. lastx and
                    // lasty were just updated, so the type 3 offset here is (0, 0).
                    if (!timerDinamic.Enabled)
                    {
                        bSendMove = false;
                        MultiTouchMove(this, (byte)3, e.Location.X - lastx, e.Location.Y - lasty);
                        MultiTouchMove(this, 255, 0, 0);
                    }
                }
                else
                {
                    // Slow lift: a pending start is sent first, so every end is preceded by a type
                    // 0. The remaining offset then goes with type 3, followed by type 255.
                    bSendMove = false;
                    if (bstartMove)
                    {
                        bstartMove = false;
                        MultiTouchMove(this, (byte)0, touchFirst.Location.X, touchFirst.Location.Y);
                    }
                    MultiTouchMove(this, (byte)3, e.Location.X - lastx, e.Location.Y - lasty);
                    MultiTouchMove(this, 255, 0, 0);
                }
                // Stays zero until the next first-finger down sets a new start time.
                starttime = 0;
            }
        }

        /// <summary>
        /// Kezeli a TouchDown Eventot
        /// </summary>
        /// <param name="e">Az eventargs</param>

        protected virtual void OnTouchDown(TouchEventArgs e)
        {
            // Any new finger cancels a running flick: lastvs goes to 0 and the shared static timer
            // is stopped, which also stops the flicks of other instances.
            bIsTouchEvent = true;
            lastvs = 0;
            timerDinamic.Enabled = false;
            // lastActiveTouchNr 0 means this is the first finger of a new touch. Its position and
            // time become the start point for the speed, move and rotate calculations.
            if (lastActiveTouchNr == 0)
            {
                touchFirst = e;
                startx = e.Location.X;
                starty = e.Location.Y;
                lastx = e.Location.X;
                lasty = e.Location.Y;
                starttime = e.Time;
                bstartMove = true;
                // The nearest ancestor that is either a panel base or a form base is cached once.
                // The walk stops at the first match, so only one of the two fields is set.
                if (parentCtrP == null && parentCtrF == null)
                {
                    Control p = this.Parent;
                    while (p != null)
                    {
                        if (p is VELRETORFormPanelBase)
                        {
                            parentCtrP = (VELRETORFormPanelBase)p;
                            break;
                        }
                        if (p is VELRETORFormBase)
                        {
                            parentCtrF = (VELRETORFormBase)p;
                            break;
                        }
                        p = p.Parent;
                    }
                }
            }
            else
            {
                // Second finger: the vector from it to the first finger's down position becomes
                // the zoom reference distance, and the contact becomes touchSec for zoom and
                // rotate. A third or later finger changes nothing here.
                if (lastActiveTouchNr == 1)
                {
                    this.difX = touchFirst.Location.X - e.Location.X;
                    this.difY = touchFirst.Location.Y - e.Location.Y;
                    touchSec = e;
                }
            }
        }

        /// <summary>
        /// Kezeli a TouchMove Eventot
        /// </summary>
        /// <param name="e">Az eventargs</param>

        protected virtual void OnTouchMove(TouchEventArgs e)
        {
            // Behaviour depends on how many fingers were down after the previous WM_TOUCH message.
            switch (lastActiveTouchNr)
            {
                case 0:
                    break;
                case 1:
                    {
                        // Only a true single-finger touch pans. Once a second finger has joined,
                        // maxActiveTouchNr stays above 1 until the count is reset, and the
                        // position is still tracked without sending moves.
                        if (maxActiveTouchNr == 1)
                        {
                            int diff = e.Location.X - lastx;
                            int diff2 = e.Location.Y - lasty;
                            if (diff != 0 || diff2 != 0)
                            {
                                // bSendMove marks a move in progress, so that a later two-finger
                                // lift can close it with type 255.
                                bSendMove = true;
                                if (bstartMove)
                                {
                                    bstartMove = false;
                                    MultiTouchMove(this, (byte)0, touchFirst.Location.X, touchFirst.Location.Y);
                                }
                                MultiTouchMove(this, (byte)1, e.Location.X - lastx, e.Location.Y - lasty);
                            }
                        }
                        this.lastx = e.Location.X;
                        this.lasty = e.Location.Y;
                        break;
                    }
                case 2:
                    {
                        // Zoom is computed only while exactly two fingers have been used in this
                        // touch.
                        if (maxActiveTouchNr == 2)
                        {
                            // Moves of the primary contact drive the zoom, as the ratio of the new
                            // finger distance to the previous one. Example: previous vector (100,
                            // 0) and now (120, 0) give 1.2; with the primary at (300, 200), the
                            // centre is (240, 200) before client conversion.
                            if (e.IsPrimaryContact)
                            {
                                this.touchFirst = e;
                                if (touchSec != null)
                                {
                                    int difX2 = touchFirst.Location.X - touchSec.Location.X;
                                    int difY2 = touchFirst.Location.Y - touchSec.Location.Y;
                                    double dzoom = 1;
                                    double ddif = difX * difX + difY * difY;
                                    if (ddif != 0)
                                        dzoom = (Math.Sqrt(difX2 * difX2 + difY2 * difY2)) / (Math.Sqrt(ddif));
                                    Point ptph = new Point(e.Location.X - difX2 / 2, e.Location.Y - difY2 / 2);
                                    Point ptph2 = this.PointToClient(ptph);
                                    if (Config.Debug.DebugTouch)
                                        Config.Debug.Write("EventControl2 Multitouch zoom: " + e.Id + " " + dzoom + " Center:" + ptph.X + " " + ptph.Y + " " + false + " " + ptph2.X + "x" + ptph2.Y + " Első:" + touchFirst.Location + " Mas:" + touchSec.Location);
                                    MultiTouchZoom(this, (double)dzoom, ptph2.X, ptph2.Y, false);
                                    // The new vector becomes the reference, so ratios are
                                    // incremental per primary move.
                                    this.difX = difX2;
                                    this.difY = difY2;
                                }
                            }
                            else
                            {
                                // A move of the other contact only updates touchSec; the values
                                // computed below go to the debug log. The next primary move still
                                // measures against the older reference vector.
                                touchSec = e;
                                int difX2 = touchFirst.Location.X - touchSec.Location.X;
                                int difY2 = touchFirst.Location.Y - touchSec.Location.Y;
                                double dzoom = 1;
                                double ddif = difX * difX + difY * difY;
                                if (ddif != 0)
                                    dzoom = (Math.Sqrt(difX2 * difX2 + difY2 * difY2)) / (Math.Sqrt(ddif));
                                Point ptph = new Point(e.Location.X + difX2 / 2, e.Location.Y + difY2 / 2);
                                Point ptph2 = this.PointToClient(ptph);
                                if (Config.Debug.DebugTouch)
                                    Config.Debug.Write("Multitouch zoom 2: " + e.Id + " " + dzoom + " Center:" + ptph.X + " " + ptph.Y + " " + ptph2.X + "x" + ptph2.Y + " Első:" + touchFirst.Location + " Mas:" + touchSec.Location);
                            }
                        }
                        break;
                    }
                case 3:
                    {
                        // Three fingers rotate around the first finger's start point, driven by
                        // moves of the stored second contact. ang is the direction to the
                        // previously tracked point and ang2 the direction to the new position,
                        // both in degrees from 0 to 360.
                        if (touchSec != null && e.Id == touchSec.Id)
                        {
                            // lastx and lasty may still hold the first finger's position. When
                            // that equals the start point, the second contact's stored down
                            // position is used instead.
                            double fdif = lastx - startx;
                            double sdif = lasty - starty;
                            if (fdif == 0 && sdif == 0)
                            {
                                fdif = touchSec.Location.X - startx;
                                sdif = touchSec.Location.Y - starty;
                            }
                            double fdif2 = e.Location.X - startx;
                            double sdif2 = e.Location.Y - starty;
                            double ang = 90;
                            double ang2 = 90;
                            if (sdif < 0)
                                ang = ang + 180;
                            if (sdif2 < 0)
                                ang2 = ang2 + 180;
                            // Atan gives -90..90; adding 180 for a negative x and then 360 for any
                            // remaining negative value covers the full circle. Example: (10, 10)
                            // gives 45, (-10, -10) gives 225, and (0, 10) keeps the preset 90.
                            if (fdif != 0)
                                ang = Math.Atan(sdif / fdif) * 180 / Math.PI;
                            if (fdif2 != 0)
                                ang2 = Math.Atan(sdif2 / fdif2) * 180 / Math.PI;
                            if (fdif < 0)
                                ang += 180;
                            if (fdif2 < 0)
                                ang2 += 180;
                            if (ang < 0)
                                ang = ang + 360;
                            if (ang2 < 0)
                                ang2 = ang2 + 360;
                            // The difference is passed as previous minus new: for example, 45 then
                            // 90 gives -45.
                            MultiTouchRotate(this, ang2, ang - ang2, startx, starty);
                            lastx = e.Location.X;
                            lasty = e.Location.Y;
                        }
                        break;
                    }
                case 4:
                    {
                        // Four fingers: only the primary contact moves the cached parent panel or
                        // form, by its change since the last tracked point.
                        if (e.IsPrimaryContact)
                        {
                            if (this.parentCtrP != null)
                                parentCtrP.LocationMove(e.Location.X - lastx, e.Location.Y - lasty);
                            if (this.parentCtrF != null)
                                parentCtrF.LocationMove(e.Location.X - lastx, e.Location.Y - lasty);
                            this.lastx = e.Location.X;
                            this.lasty = e.Location.Y;

                        }
                        break;
                    }
            }
        }
        /// <summary>
        /// Empty hooks that WndProc calls before the matching public Pointer event. OnPointerMove
        /// runs for every update, even when PointerMove is suppressed.
        /// </summary>
        protected virtual void OnPointerDown(PointerEventArgs eventData)
        {
        }
        protected virtual void OnPointerMove(PointerEventArgs eventData)
        {
        }
        protected virtual void OnPointerUp(PointerEventArgs eventData)
        {
        }


        /// <summary>
        /// Raised after the On methods; PointerMove is raised only when the location or the id has
        /// changed.
        /// </summary>
        public event EventHandler<PointerEventArgs> PointerDown;
        public event EventHandler<PointerEventArgs> PointerUp;
        public event EventHandler<PointerEventArgs> PointerMove;


        protected override void Dispose(bool disposing)
        {
            // Removing a handler that is not subscribed does nothing in C#, so this also works
            // after OnHandleDestroyed has already removed it.
            if (disposing)
                VELRETOREventClass.EventBaseTouchGestureEnabled -= VELRETOREventClass_EventBaseTouchGestureEnabled;
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region variable definition


        /// <summary>
        /// Ez True, ha a touchevent okozza az üzenetreakciókat
        /// </summary>
        private static bool bTouchEventHandled = true;    //átirányítási baj misatt:lib dll a baj!
        /// <summary>
        /// The container is created in InitializeComponent and disposed in Dispose.
        /// </summary>
        IContainer components;
        /// <summary>
        /// Shared by every instance, filled by the first constructor run, and passed to every
        /// TouchEventArgs.
        /// </summary>
        private static float dpiX = 0.0f;
        private static float dpiY = 0.0f;

        #endregion

        /// <summary>
        /// The constructor calls this first, so components exists before any registration or
        /// subscription.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = AutoScaleMode.Font;
        }
    }
}
