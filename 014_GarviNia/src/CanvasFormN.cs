/*
 * Hosts a native machine-simulation window inside a touch form. The constructor parses startup
 * arguments into a target handle, placement and culture, builds the two icon pop-ups, sizes the
 * form and replaces its window procedure. That procedure intercepts wheel and child-click messages
 * before passing every message on to the previous procedure. On first activation the native
 * library is attached to the panel and given a status callback, which marshals text onto the
 * label's thread. Afterwards the form finds the simulation's child window on demand, forwards size
 * changes and camera commands to it as messages, and notifies it when its own handle is destroyed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using GLVisualizerNET;
using TelmeDor;
using System.Diagnostics;
using System.Globalization;

namespace GarviNia
{
    public class CanvasFormN : CalraDor.TouchForm
    {

        #region definitions
        /// <summary>
        /// Command ids the native simulation window accepts as wParam of the message sent from
        /// PopUpCtrl_SelectedItemChanged.
        /// </summary>
        enum eNativeMenuCmd
        {
            IDM_VIEW_FIT = 32814,          //0x802E
            IDM_VIEW_ISO = 32815,          //0x802F
            IDM_VIEW_ISO1 = 32816,         //0x8030
            IDM_VIEW_ISO2 = 32817,         //0x8031
            IDM_VIEW_ISO3 = 32818,         //0x8032
            IDM_VIEW_TOP = 32819,          //0x8033
            IDM_VIEW_FRONT = 32820,        //0x8034
            IDM_VIEW_BOTTOM = 32821,       //0x8035
            IDM_VIEW_BACK = 32822,         //0x8036
            IDM_VIEW_LEFT = 32823,         //0x8037
            IDM_VIEW_RIGHT = 32824,        //0x8038
        };

        /// <summary>
        /// Payload attached to camera pop-up items; the selection handler in this form reads only
        /// MenuCmdCode, and ToString yields the display name.
        /// </summary>
        private class CCameraAngleMenu
        {
            public bool Fit { get; private set; }
            public bool Animate { get; private set; }
            public eNativeMenuCmd MenuCmdCode { get; private set; } = 0;
            string DisplayName = "";

            public CCameraAngleMenu(string iDisplayName, bool iFit, bool iAnimate, eNativeMenuCmd iMenuCmd)
            {
                this.Fit = iFit;
                this.Animate = iAnimate;
                this.DisplayName = iDisplayName;
                this.MenuCmdCode = iMenuCmd;
            }

            public override string ToString()
            {
                return DisplayName;
            }
        }

        /// <summary>
        /// Signature of the replacement window procedure installed in the constructor; it must
        /// match the native callback layout because it is called through a function pointer.
        /// </summary>
        private delegate IntPtr WndProcHandler(IntPtr hwnd, uint msg, IntPtr wParam, IntPtr lParam);

        [DllImport("NCTNMachSzT.dll")]
        static extern bool Load_API(IntPtr ihWnd);

        /// <summary>
        /// Managed-string form of the status callback, used with Control.Invoke; the pointer form
        /// below is what native code calls, with the stdcall convention.
        /// </summary>
        private delegate void tSetStatusText(string iText);
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate void tSetStatusTextPtr(IntPtr iText);
        [DllImport("NCTNMachSzT.dll")]
        static extern void regSetStatus(tSetStatusTextPtr pFunction);
        #endregion

        #region private variables
        private Panel panelSZTAKIsimCtrl;
        private Label labelStatus;
        private System.Drawing.Point senderPoint;
        private System.Drawing.Rectangle senderUserRect;
        /// <summary>
        /// Guards the one-time native setup in OnActivated.
        /// </summary>
        private bool FirstActivated = false;
        /// <summary>
        /// Set from an "id:" argument; stays zero when none is given.
        /// </summary>
        private IntPtr senderHandle = IntPtr.Zero;
        private string strMainDir = null;
        private bool InitRun = true;
        private PopUpCtrl popUpCtrl;
        private tSetStatusText delegatedSetStatusText = null;
        /// <summary>
        /// Held in a field so the delegate stays reachable for as long as native code may call
        /// through the pointer registered with regSetStatus.
        /// </summary>
        private tSetStatusTextPtr unmanagedSetStatusTxt = null;    
        /// <summary>
        /// Kept alive for the same reason: its function pointer is installed as the window
        /// procedure.
        /// </summary>
        private WndProcHandler wndProc;
        /// <summary>
        /// Saved original window procedure; every message is chained to it.
        /// </summary>
        private IntPtr prevWndProcF = IntPtr.Zero;
        
        /// <summary>
        /// InitCameraViewControl picks entries by index, so reordering this array changes which
        /// icon sends which command.
        /// </summary>
        private CCameraAngleMenu[] CameraAngleList = new CCameraAngleMenu[]
        {
            new CCameraAngleMenu("ISO", true, true, eNativeMenuCmd.IDM_VIEW_ISO) ,
            new CCameraAngleMenu("ISO2", true, true, eNativeMenuCmd.IDM_VIEW_ISO2) ,
            new CCameraAngleMenu("Top", true, true, eNativeMenuCmd.IDM_VIEW_TOP) ,
            new CCameraAngleMenu("Front", true, true, eNativeMenuCmd.IDM_VIEW_FRONT) ,
            new CCameraAngleMenu("Bottom", true, true, eNativeMenuCmd.IDM_VIEW_BOTTOM) ,
            new CCameraAngleMenu("Back", true, true, eNativeMenuCmd.IDM_VIEW_BACK) ,
            new CCameraAngleMenu("Left", true, true, eNativeMenuCmd.IDM_VIEW_LEFT) ,
            new CCameraAngleMenu("Right", true, true, eNativeMenuCmd.IDM_VIEW_RIGHT) ,
        };

        private Process CanvasProc = null;
        private PopUpCtrl popUpCtrl2;
        /// <summary>
        /// Cached handle of the simulation window; zero until LookUpSZTAKIsimCtrl finds it.
        /// </summary>
        private IntPtr hSZTAKIsimCtrl = IntPtr.Zero;
        private System.ComponentModel.IContainer components = null;
        #endregion

        public CanvasFormN()
        {
            int iStyle = 4;

            
            // Each argument is matched case-insensitively on its first three characters, then on
            // its full key. For example "userBounds:0,0,1920,1080" sets senderUserRect, while
            // "progress:1" passes the "pro" test but fails the "progloc:" test and is ignored.
            if( Config.HMIProgArguments != null && Config.HMIProgArguments.Length!=0)
            {
                foreach (string wArg in Config.HMIProgArguments)
                {
                    // A malformed value such as a non-numeric handle or an unknown culture name
                    // throws inside this try, so only that argument is skipped and logged and the
                    // rest still apply.
                    try
                    {
                        // Requires at least one character after a three-character key; shorter
                        // arguments are ignored.
                        if (wArg.Length > 3)
                        {
                            string left3 = wArg.Remove(3).ToLower();

                            switch (left3)
                            {
                                case "id:":
                                    // Numeric text after "id:" becomes a window handle; parsing as
                                    // 64-bit lets it hold a full pointer value.
                                    Int64 wLl = Convert.ToInt64(wArg.Remove(0, 3));
                                    this.senderHandle = new IntPtr(wLl);
                                    break;
                                case "pro":
                                    {
                                        if (wArg.Length > 8)
                                        {
                                            left3 = wArg.Remove(8).ToLower();
                                            if (left3 == "progloc:")
                                            {
                                                string[] wS = wArg.Remove(0, 8).Split(new char[] { ',' });

                                                // The point is set only when exactly two
                                                // comma-separated numbers follow; any other count
                                                // leaves senderPoint at (0,0).
                                                if (wS.Length == 2)
                                                {
                                                    senderPoint = new System.Drawing.Point(int.Parse(wS[0]), int.Parse(wS[1]));
                                                }
                                            }
                                        }
                                    }
                                    break;
                                case "use":
                                    {
                                        if (wArg.Length > 11)
                                        {
                                            left3 = wArg.Remove(11).ToLower();
                                            if (left3 == "userbounds:")
                                            {
                                                string[] wS = wArg.Remove(0, 11).Split(new char[] { ',' });
                                                
                                                // The rectangle is set only when exactly four
                                                // numbers follow; otherwise its width stays 0 and
                                                // the placement block below is skipped.
                                                if (wS.Length == 4)
                                                {
                                                    senderUserRect = new System.Drawing.Rectangle(int.Parse(wS[0]), int.Parse(wS[1]), int.Parse(wS[2]), int.Parse(wS[3]));
                                                }
                                            }
                                        }
                                    }
                                    break;
                                case "lan":
                                    {
                                        if (wArg.Length > 5)
                                        {
                                            left3 = wArg.Remove(5).ToLower();
                                            if (left3 == "lang:")
                                            {
                                                left3 = wArg.Remove(0, 5);
                                                // An empty culture name is skipped; the second
                                                // argument lets user overrides of that culture
                                                // apply.
                                                if (left3.Length > 0)
                                                    Language.Culture = new CultureInfo(left3, true);
                                            }
                                        }
                                    }
                                    break;
                                case "sty":
                                    {
                                        if (wArg.Length > 6)
                                        {
                                            left3 = wArg.Remove(6).ToLower();
                                            if (left3 == "style:")
                                            {
                                                iStyle = Convert.ToInt32(wArg.Remove(0, 6));
                                            }
                                        }
                                    }
                                    break;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Debug.WriteLine("Invalid program argument '" + wArg + "': " + ex.Message);
                    }
                }
            }                    
            // Must run before the pop-up setup below, because it creates popUpCtrl and popUpCtrl2.
            InitializeComponent();

            InitCameraViewControl();        
            InitStockView();

            FormClass = FormClassEnum.CanvasN;
            MultiChannel = false;
            ChannelIndex = -1;

            // Subclasses the form: the current window procedure is saved, then replaced by a
            // pointer to the wndProc delegate. Reading Handle here creates the window if it does
            // not exist yet.
            wndProc = new WndProcHandler(WndProc);
            prevWndProcF = WinCEAPI.APIGetWindowLongPtr(Handle, -4);
            IntPtr iReturnedData = WinCEAPI.APISetWindowLongPtr(Handle, -4, Marshal.GetFunctionPointerForDelegate(wndProc));

            captionBar.MenuBtnVisible = false;
            captionBar.MoveBtnVisible = true;
            System.Drawing.Rectangle iBounds = this.Bounds;
            
            // Placement applies only when a user rectangle with positive width was given. Location
            // is senderPoint shifted by the rectangle's top-left, and the longer side is halved.
            // For userbounds 0,0,1920,1080 and progloc 100,50 the form gets location (100,50) and
            // size 960x1080; a 1080x1920 rectangle gives 1080x960.
            if (senderUserRect.Width > 0)
            {
                iBounds.Location = senderPoint;
                iBounds.X += senderUserRect.Left;
                iBounds.Y += senderUserRect.Top;

                if (senderUserRect.Width > senderUserRect.Height)
                {
                    iBounds.Width = senderUserRect.Width / 2;
                    iBounds.Height = senderUserRect.Height;
                }
                else
                {
                    iBounds.Width = senderUserRect.Width;
                    iBounds.Height = senderUserRect.Height / 2;
                }
            }
            
            // Both delegates exist before first activation, when the pointer form is handed to
            // native code.
            delegatedSetStatusText = new tSetStatusText(this.SetStatusTextInvoke);
            unmanagedSetStatusTxt = new tSetStatusTextPtr(this.SetStatusText);

            this.Bounds = iBounds;

            MultiChannel = false;
        }

        /// <summary>
        /// Runs for each message of the form's window. After disposal it intercepts nothing, and in
        /// every case the message still goes to the saved previous procedure, so normal form
        /// handling continues.
        /// </summary>
        private IntPtr WndProc(IntPtr hwnd, uint msg, IntPtr wParam, IntPtr lParam)
        {
            if (!DisposedForm)
            {
                switch (msg)
                {

                    case (uint)WinCEAPI.WindowsMessages.WM_MOUSEWHEEL:
                        {
                            int xPos = 0;
                            int yPos = 0;
                            int fwKeys = 0;
                            // The high word of wParam holds the signed wheel delta; the cast to
                            // short keeps its sign, so 0xFF88 in that word gives -120.
                            int zDelta = (int)HIWORD(wParam);    // wheel rotation
                            // Coordinates are packed in lParam: for 0x00C80064, x is 100 and y is
                            // 200.
                            xPos = LOWORD(lParam);
                            yPos = HIWORD(lParam);
                            // fwKeys stays 0 and is passed both as the click count of the event
                            // args and as a separate argument.
                            MouseWheelEvent(new MouseEventArgs(MouseButtons.Middle, fwKeys, xPos, yPos, zDelta), fwKeys, zDelta);
                        }
                        break;
                    case (uint)WinCEAPI.WindowsMessages.WM_PARENTNOTIFY:
                        {
                            // The low word of wParam names the child event; a left button press in
                            // a child window calls ShowWindow.
                            var iEvent = (WinCEAPI.WindowsMessages)LOWORD(wParam);
                            switch (iEvent)
                            {
                                case WinCEAPI.WindowsMessages.WM_LBUTTONDOWN:
                                    ShowWindow();
                                    break;
                            }
                        }
                        break;
                }
            }
            return WinCEAPI.APICallWindowProc(prevWndProcF, hwnd, msg, wParam, lParam);
        }

        /// <summary>
        /// Returns bits 16 to 31 as a signed short; any higher bits of a 64-bit value are dropped.
        /// </summary>
        internal static short HIWORD(IntPtr dwValue)
        {
            return (short)(((long)dwValue >> 16) & 0xffff);
        }

        /// <summary>
        /// Returns bits 0 to 15 as a signed short, so values above 0x7FFF come out negative.
        /// </summary>
        internal static short LOWORD(IntPtr dwValue)
        {
            return (short)((long)dwValue & 0xffff);
        }
        
        /// <summary>
        /// Fills a 2x4 icon grid whose items carry CCameraAngleMenu payloads. The second item of
        /// the first row has none, so selecting it sends no command.
        /// </summary>
        private void InitCameraViewControl()
        {
            this.popUpCtrl.Items = new PopUpCtrl.PopUpCtrlItemBase[2, 4]{{
                                                                                                                            
            new PopUpCtrl.PopUpCtrlItemBase(Properties.Resources.XYZ_7, Properties.Resources.XYZ_7_active, null, this.CameraAngleList[4]),
            new PopUpCtrl.PopUpCtrlItemBase(Properties.Resources.XYZ_5, Properties.Resources.XYZ_5_active, null, null),
            new PopUpCtrl.PopUpCtrlItemBase(Properties.Resources.XYZ_4,Properties.Resources.XYZ_4_active,null,this.CameraAngleList[0]),
            new PopUpCtrl.PopUpCtrlItemBase(Properties.Resources.XYZ_6, Properties.Resources.XYZ_6_active, null, this.CameraAngleList[2]) },
           {
            new PopUpCtrl.PopUpCtrlItemBase(Properties.Resources.XYZ_9, Properties.Resources.XYZ_9_active, null, this.CameraAngleList[6]),
            new PopUpCtrl.PopUpCtrlItemBase(Properties.Resources.XYZ_8, Properties.Resources.XYZ_8_active, null, this.CameraAngleList[5]),
            new PopUpCtrl.PopUpCtrlItemBase(Properties.Resources.XYZ_3, Properties.Resources.XYZ_3_active, null, this.CameraAngleList[7]),
            new PopUpCtrl.PopUpCtrlItemBase(Properties.Resources.XYZ_2, Properties.Resources.XYZ_2_active, null, this.CameraAngleList[3]) } };
            
            // Only this pop-up gets a selection handler; the stock pop-up has none attached here.
            this.popUpCtrl.SelectedItemChanged += new PopUpCtrl.SelectedItemChangedDelegate(this.PopUpCtrl_SelectedItemChanged);
        }

        /// <summary>
        /// One row of four stock display icons, all without payload. The STL item at [0,3] passes
        /// its second image in the third argument slot instead of an active image.
        /// </summary>
        private void InitStockView()
        {
            this.popUpCtrl2.Items = new PopUpCtrl.PopUpCtrlItemBase[1, 4]{
            {
                                        new PopUpCtrl.PopUpCtrlItemBase(Properties.Resources.solid_view, Properties.Resources.solid_view_active, null, null),
                                        new PopUpCtrl.PopUpCtrlItemBase(Properties.Resources.line_view, Properties.Resources.line_view_active, null, null),
                                        new PopUpCtrl.PopUpCtrlItemBase(Properties.Resources.cube_3, Properties.Resources.cube_3_active, null, null),
                                        new PopUpCtrl.PopUpCtrlItemBase(Properties.Resources.STL, null, Properties.Resources.STL_2, null)} };
        }

        /// <summary>
        /// Reads or sets the enabled state of the STL item at [0,3] of the stock pop-up.
        /// </summary>
        private bool IsSTLEnabled
        {
            get { return popUpCtrl2.Items[0, 3].Enabled; }
            set { popUpCtrl2.Items[0, 3].Enabled = value; }
        }

        private void SetNCTStyle(int idStyle)
        {
        }
        
        /// <summary>
        /// Layout is suspended around the base styling so the controls are laid out once, when it
        /// resumes.
        /// </summary>
        public override void SetFormStyle()
        {
            this.SuspendLayout();
            base.SetFormStyle();

            //We make complete layout
            this.ResumeLayout();
        }
           
        #region internal event handler

        /// <summary>
        /// Empty override: no background is erased, leaving the area to the hosted native window
        /// and the child controls.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }
               
        /// <summary>
        /// Only on the first activation is the native library attached to the panel's window handle
        /// and then given the status callback. FirstActivated is set afterwards, so later
        /// activations skip both.
        /// </summary>
        protected override void  OnActivated(EventArgs e)
        {
 	        base.OnActivated(e);

            if (!this.FirstActivated)
            {
                Load_API(this.panelSZTAKIsimCtrl.Handle);
                regSetStatus(unmanagedSetStatusTxt);
            }

            FirstActivated = true;
        }

        /// <summary>
        /// Searches the panel's child windows by class name only while no handle is cached; once
        /// found, the handle is reused for all later messages.
        /// </summary>
        void LookUpSZTAKIsimCtrl()
        {
            if(hSZTAKIsimCtrl == IntPtr.Zero)
                hSZTAKIsimCtrl = WinCEAPI.APIFindWindowEx(panelSZTAKIsimCtrl.Handle, IntPtr.Zero, "CNCSimClass", null);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            if (panelSZTAKIsimCtrl != null)
            {
                // Sends the panel its new size packed with width in the low word and height in the
                // high word, so 796x424 gives 424<<16 | 796. The same message goes to the
                // simulation window once it exists, so the native view follows form resizes.
                WinCEAPI.SendMessage(panelSZTAKIsimCtrl.Handle, 0x5, 0, (panelSZTAKIsimCtrl.Width | (panelSZTAKIsimCtrl.Height << 16)));
                
                LookUpSZTAKIsimCtrl();
                if (hSZTAKIsimCtrl != IntPtr.Zero)
                {
                    WinCEAPI.SendMessage(hSZTAKIsimCtrl, 0x5, 0, (panelSZTAKIsimCtrl.Width | (panelSZTAKIsimCtrl.Height << 16)));
                }
            }
        }
               
        /// <summary>
        /// Items without payload are ignored. Otherwise the chosen camera's command id goes as
        /// wParam to the simulation window; nothing is sent while that window has not been found.
        /// </summary>
        private void PopUpCtrl_SelectedItemChanged(PopUpCtrl.PopUpCtrlItemBase iSelected, EventArgs e)
        {
            if (iSelected != null && iSelected.AdditionalData != null)
            {
                CCameraAngleMenu wCAM = (CCameraAngleMenu)iSelected.AdditionalData;

                LookUpSZTAKIsimCtrl();
                if (hSZTAKIsimCtrl != IntPtr.Zero)
                {
                    WinCEAPI.SendMessage(hSZTAKIsimCtrl, 0x111, (int)wCAM.MenuCmdCode, 0);
                }
            }

        }
        #endregion

        /// <summary>
        /// Called from native code with a pointer to a UTF-16 string. The text is copied, then set
        /// through Invoke so labelStatus is only touched on its own thread. Any exception is
        /// caught, so none propagates back to the native caller.
        /// </summary>
        private void SetStatusText(IntPtr iText)
        {
            try
            {
                if (labelStatus != null && delegatedSetStatusText != null && iText != IntPtr.Zero)
                {
                    string wText = Marshal.PtrToStringUni(iText);

                    labelStatus.Invoke(delegatedSetStatusText, new object[] { wText });
                }
            }
            catch { }
        }

        /// <summary>
        /// Runs on the label's thread through the Invoke in SetStatusText.
        /// </summary>
        private void SetStatusTextInvoke(string iText)
        {
            labelStatus.Text = iText;
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            // Sends message 0x12 to the simulation window before the form's handle goes away; this
            // is skipped if that window was never found.
            if (hSZTAKIsimCtrl != IntPtr.Zero )
            {
                WinCEAPI.SendMessage(hSZTAKIsimCtrl, 0x12, 0, 0);
            }
            base.OnHandleDestroyed(e);
        }

        /// <summary>
        /// Disposes the designer container, then lets the base form release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds the panel hosting the native view, with a bottom-docked status label and two
        /// 48x48 pop-ups at fixed positions on the right; the positions assume an 800x450 client
        /// area.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelSZTAKIsimCtrl = new System.Windows.Forms.Panel();
            this.labelStatus = new System.Windows.Forms.Label();
            this.popUpCtrl2 = new PopUpCtrl();
            this.popUpCtrl = new PopUpCtrl();
            this.ClientPanel.SuspendLayout();
            this.panelSZTAKIsimCtrl.SuspendLayout();
            this.SuspendLayout();

            //
            // captionBar
            //
            this.captionBar.Size = new System.Drawing.Size(800 - 4, 22);
            this.captionBar.Text = "Kestrel Machine model view";

            this.ClientPanel.Controls.Add(this.panelSZTAKIsimCtrl);
            this.ClientPanel.Size = new System.Drawing.Size(800 - 4, 450 - 26);
            //
            // panelSZTAKIsimCtrl
            //
            this.panelSZTAKIsimCtrl.Controls.Add(this.popUpCtrl2);
            this.panelSZTAKIsimCtrl.Controls.Add(this.labelStatus);
            this.panelSZTAKIsimCtrl.Controls.Add(this.popUpCtrl);
            this.panelSZTAKIsimCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelSZTAKIsimCtrl.Location = new System.Drawing.Point(0, 0);
            this.panelSZTAKIsimCtrl.Name = "panelSZTAKIsimCtrl";
            this.panelSZTAKIsimCtrl.Size = new System.Drawing.Size(800 - 4, 450 - 26);
            this.panelSZTAKIsimCtrl.TabIndex = 0;
            this.panelSZTAKIsimCtrl.BackColor = System.Drawing.Color.Transparent;
            //
            // labelStatus
            //
            this.labelStatus.AutoSize = true;
            this.labelStatus.BackColor = System.Drawing.Color.Transparent;
            this.labelStatus.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.labelStatus.Font = new System.Drawing.Font("Open Sans Semibold", 10, System.Drawing.FontStyle.Bold);
            this.labelStatus.Location = new System.Drawing.Point(0, 400);
            this.labelStatus.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Padding = new System.Windows.Forms.Padding(5, 0, 0, 5);
            this.labelStatus.Size = new System.Drawing.Size(35 + 20, 20 + 4);
            this.labelStatus.TabIndex = 1;
            this.labelStatus.Text = "label1";
            //
            //popUpCtrl2
            //
            this.popUpCtrl2.BackColor = System.Drawing.Color.Transparent;
            this.popUpCtrl2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.popUpCtrl2.Location = new System.Drawing.Point(738, 93);
            this.popUpCtrl2.Name = "popUpCtrl2";
            this.popUpCtrl2.Size = new System.Drawing.Size(48, 48);
            this.popUpCtrl2.TabIndex = 3;
            //
            // popUpCtrl
            //
            this.popUpCtrl.BackColor = System.Drawing.Color.Transparent;
            this.popUpCtrl.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.popUpCtrl.Location = new System.Drawing.Point(738, 147);
            this.popUpCtrl.Name = "popUpCtrl";
            this.popUpCtrl.Size = new System.Drawing.Size(48, 48);
            this.popUpCtrl.TabIndex = 2;
            //
            // Form
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.ClientSizeMain = new System.Drawing.Size(800 - 4, 450 - 26);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "FormMain";
            this.ClientPanel.ResumeLayout(false);
            this.panelSZTAKIsimCtrl.ResumeLayout(false);
            this.panelSZTAKIsimCtrl.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
        

    }
}
