/*
 * Hosts a native simulation view inside a Windows Forms window and passes camera commands, sizes
 * and status text between the form and that native code. The constructor reads program arguments,
 * moves the current directory to the executable's folder, builds the panel and the two pop-up
 * pickers, replaces the window procedure with WndProc, and sizes the form from the bounds it was
 * passed. On the first activation the native library is loaded with the panel handle as parent,
 * and the status callback is registered. After that, resizes and camera-picker choices go as
 * WM_SIZE and WM_COMMAND messages to the panel's child window of class CNCSimClass, which is
 * looked up lazily and cached. Status text arrives through an unmanaged callback and is moved onto
 * the label's thread with Invoke.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using CalraDor;
using TelmeDor;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using GLVisualizerNET;
using System.Reflection;
using System.Drawing;
using GarviNia.Properties;

namespace GarviNia {
    /// <summary>
    /// Derives from TouchRealForm, which supplies captionBar, ClientPanel, FormClass, MultiChannel,
    /// ChannelIndex, CloseReally and DisposedForm, all used here without being declared.
    /// </summary>
    public class CanvasFormN : TouchRealForm {

        /* Changed interface to GarviNiaSzT.dll */

        #region Declarations (apiGarviNiaSzT)

        // the function works fine, but a thread is required to prevent blocking the call from WinCE 
        [DllImport("NCTNMachSzT.dll", EntryPoint = "Load_API")]
        static extern bool Load_API(IntPtr ihWnd);

        /// <summary>
        /// StdCall function-pointer form of the status callback given to native code through
        /// regSetStatus; it receives a pointer to a UTF-16 string.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate void tSetStatusTextPtr(IntPtr iText);
        /// <summary>
        /// Managed-string form of the callback, used with Control.Invoke so the label is written on
        /// its own thread.
        /// </summary>
        private delegate void tSetStatusText(String iText);

        /// <summary>
        /// Native code keeps the pointer it gets here, so the delegate passed in must stay
        /// referenced by this form for as long as native code may call it; a collected delegate
        /// would leave a dangling pointer.
        /// </summary>
        [DllImport("NCTNMachSzT.dll", EntryPoint = "regSetStatus")]
        static extern void regSetStatus(tSetStatusTextPtr pFunction);


        #endregion
        //************************************************************************************************
        private Point senderPoint;
        /// <summary>
        /// Set from a 'userbounds:' argument as left, top, width, height; while its width is zero
        /// the constructor leaves Bounds as they are.
        /// </summary>
        private Rectangle senderUserRect;
        private delegate IntPtr WndProcHandler(IntPtr hwnd, uint msg, IntPtr wParam, IntPtr lParam);
        /// <summary>
        /// Held in a field because the window keeps only a function pointer to this delegate;
        /// without the reference the garbage collector could reclaim it while messages still
        /// arrive.
        /// </summary>
        WndProcHandler wndProc;
        /// <summary>
        /// Its handle becomes the parent passed to Load_API and is the window searched for the
        /// CNCSimClass child.
        /// </summary>
        private Panel panelSZTAKIsimCtrl;

        /// <summary>
        /// Makes OnActivated run Load_API and regSetStatus once only, on the first activation.
        /// </summary>
        private bool FirstActivated = false;

        /// <summary>
        /// Handle parsed from an 'id:' argument; it stays zero when that argument is absent.
        /// </summary>
        private IntPtr senderHandle = IntPtr.Zero;
        /// <summary>
        /// Folder of the executing assembly, given a trailing backslash by the constructor.
        /// </summary>
        private String strMainDir = null;
        private bool InitRun = true;
        private tSetStatusText delegatedSetStatusText = null;
        private tSetStatusTextPtr unmanagedSetStatusTxt = null;
        /// <summary>
        /// The window procedure that was in place before subclassing; WndProc passes every message
        /// on to it.
        /// </summary>
        private IntPtr prevWndProcF = IntPtr.Zero;

        /// <summary>
        /// One camera preset. ToString returns the display text for the picker, and MenuCmdCode is
        /// the id sent to the native view as the WM_COMMAND wParam.
        /// </summary>
        private class CCameraAngleMenu {
            public bool Fit { get; private set; }
            public bool Animate { get; private set; }
            public eNativeMenuCmd MenuCmdCode { get; private set; } = 0;
            private String DisplayName = "";
            public CCameraAngleMenu(String iDisplayName, bool iFit, bool iAnimate, eNativeMenuCmd iMenuCmd) {
                Fit = iFit; Animate = iAnimate; DisplayName = iDisplayName; MenuCmdCode = iMenuCmd;
            }
            public override string ToString() {
                return DisplayName;
            }
        }

        /// <summary>
        /// InitCameraViewControl picks entries by index (0 ISO, 2 Top, 3 Front, 4 Bottom, 5 Back, 6
        /// Left, 7 Right), so reordering this array changes which view each picker image selects;
        /// ISO2 at index 1 is not placed on the picker.
        /// </summary>
        private CCameraAngleMenu[] CameraAngleList = new CCameraAngleMenu[] {
            new CCameraAngleMenu("ISO", true, true, eNativeMenuCmd.IDM_VIEW_ISO),
            new CCameraAngleMenu("ISO2", true, true, eNativeMenuCmd.IDM_VIEW_ISO2),
            new CCameraAngleMenu("Top", true, true, eNativeMenuCmd.IDM_VIEW_TOP),
            new CCameraAngleMenu("Front", true, true, eNativeMenuCmd.IDM_VIEW_FRONT),
            new CCameraAngleMenu("Bottom", true, true, eNativeMenuCmd.IDM_VIEW_BOTTOM),
            new CCameraAngleMenu("Back", true, true, eNativeMenuCmd.IDM_VIEW_BACK),
            new CCameraAngleMenu("Left", true, true, eNativeMenuCmd.IDM_VIEW_LEFT),
            new CCameraAngleMenu("Right", true, true, eNativeMenuCmd.IDM_VIEW_RIGHT) };



        private System.Diagnostics.Process CanvasProc = null;
        private PopUpCtrl popUpCtrl;
        private Label labelStatus;
        private PopUpCtrl popUpCtrl2;
        /// <summary>
        /// Cached handle of the native child window; it stays zero until LookUpSZTAKIsimCtrl finds
        /// it.
        /// </summary>
        private IntPtr hSZTAKIsimCtrl = IntPtr.Zero;
        private System.ComponentModel.IContainer components = null;




        public CanvasFormN() {
            // Default style index, replaced by a 'style:' argument.
            int StyleIndex = 4;
            if (TelmeDor.Config.HMIProgArguments != null && TelmeDor.Config.HMIProgArguments.Length > 0) {
                // A malformed entry, such as a non-numeric value, is skipped; the other entries
                // still apply.
                String splitted;
                // Each argument is first matched on its lower-cased first three characters, then
                // on its full lower-cased prefix; the value after the prefix keeps its case. For
                // example, 'ProgLoc:10,20' gives 'pro', then 'progloc:', and senderPoint becomes
                // (10,20).
                foreach (String ConfigEntry in TelmeDor.Config.HMIProgArguments) {
                    try {
                        // Arguments of three characters or fewer match no case and are ignored.
                        if (ConfigEntry.Length > 3) {
                            splitted = ConfigEntry.Remove(3).ToLower();
                            switch (splitted) {
                                case ("id:"): {
                                        // The value is read as a decimal integer; for example,
                                        // 'id:1234' gives handle 1234.
                                        long senderHandleValue = Convert.ToInt64(ConfigEntry.Remove(0, 3));
                                        senderHandle = new IntPtr(senderHandleValue);
                                    }
                                    break;
                                case ("pro"):
                                    if (ConfigEntry.Length > 8) {
                                        splitted = ConfigEntry.Remove(8).ToLower();
                                        if (splitted == "progloc:") {
                                            // Exactly two comma-separated numbers are required;
                                            // any other count leaves senderPoint unchanged.
                                            String[] splitted_w_h = ConfigEntry.Remove(0, 8).Split(',');
                                            if (splitted_w_h.Length == 2) {
                                                senderPoint = new Point(int.Parse(splitted_w_h[0]), int.Parse(splitted_w_h[1]));
                                            }
                                        }
                                    }
                                    break;
                                case ("use"):
                                    if (ConfigEntry.Length > 11) {
                                        splitted = ConfigEntry.Remove(11).ToLower();
                                        if (splitted == "userbounds:") {
                                            // Exactly four numbers are required; any other count
                                            // leaves senderUserRect empty, so the bounds are not
                                            // applied.
                                            String[] splitted_l_t_w_h = ConfigEntry.Remove(0, 11).Split(',');
                                            if (splitted_l_t_w_h.Length == 4) {
                                                senderUserRect = new Rectangle(int.Parse(splitted_l_t_w_h[0]), int.Parse(splitted_l_t_w_h[1]), int.Parse(splitted_l_t_w_h[2]), int.Parse(splitted_l_t_w_h[3]));
                                            }
                                        }
                                    }
                                    break;
                                case ("lan"):
                                    if (ConfigEntry.Length > 5) {
                                        splitted = ConfigEntry.Remove(5).ToLower();
                                        if (splitted == "lang:") {
                                            splitted = ConfigEntry.Remove(0, 5);
                                            // The true argument lets the culture take user
                                            // overrides; an empty value keeps the current culture.
                                            if (splitted.Length > 0) TelmeDor.Language.Culture = new System.Globalization.CultureInfo(splitted, true);
                                        }
                                    }
                                    break;
                                case ("sty"):
                                    if (ConfigEntry.Length > 6) {
                                        splitted = ConfigEntry.Remove(6).ToLower();
                                        if (splitted == "style:") {
                                            StyleIndex = Convert.ToInt32(ConfigEntry.Remove(0, 6));
                                        }
                                    }
                                    break;
                            }
                        }
                    } catch (Exception ex) {
                        // Parse failures appear only in debug output, and the form still starts.
                        Debug.WriteLine("Invalid program argument '" + ConfigEntry + "': " + ex.Message);
                    }
                }
            }
            try {
                //we need to be sure the current dir. is the main dir., because all dll are loaded as second
                strMainDir = (new System.IO.FileInfo(Assembly.GetExecutingAssembly().ManifestModule.FullyQualifiedName)).Directory.FullName;
                // Both paths get a trailing backslash, so 'C:\App' and 'C:\App\' compare as equal;
                // the comparison on the next lines ignores case.
                if (strMainDir.Length > 0 && strMainDir[strMainDir.Length - 1] != '\\') strMainDir += '\\';
                String CurrentDir = System.Environment.CurrentDirectory;
                if (CurrentDir.Length > 0 && CurrentDir[CurrentDir.Length - 1] != '\\') CurrentDir += '\\';
                if ((CurrentDir.Length != strMainDir.Length) || (CurrentDir.ToLower() != strMainDir.ToLower())) System.Environment.CurrentDirectory = strMainDir;
            } catch { }
            CloseReally = true;
            SetNCTStyle(StyleIndex);
            this.InitializeComponent();
            // Both picker setups need the PopUpCtrl instances that InitializeComponent creates, so
            // they must come after it.
            InitCameraViewControl();
            InitStockView();
            FormClass = FormClassEnum.Canvas;
            MultiChannel = false; ChannelIndex = -1;
            wndProc = new WndProcHandler(WndProc);
            // The current procedure is read before it is replaced so that WndProc can pass
            // messages on to it.
            prevWndProcF = WinCEAPI.APIGetWindowLongPtr(Handle, WinCEAPI.GWL_WNDPROC);
            IntPtr IntPtrWndProc = TelmeDor.WinCEAPI.APISetWindowLongPtr(Handle, WinCEAPI.GWL_WNDPROC, Marshal.GetFunctionPointerForDelegate(wndProc));
            this.ContextMenu = mainMenuVELRETOR;
            this.captionBar.MenuBtnVisible = true;
            this.captionBar.MoveBtnVisible = true;
            Rectangle Br = Bounds;
            // With user bounds, the form is placed at senderPoint offset by the rectangle's
            // top-left and takes half of the rectangle's longer side. For example, senderPoint
            // (10,0) with userbounds 100,50,800,600 gives location (110,50) and size 400x600,
            // because the width exceeds the height.
            if (senderUserRect.Width > 0) //seems legal
            {
                Br.Location = senderPoint;
                Br.X += senderUserRect.Left; Br.Y += senderUserRect.Top;
                if (senderUserRect.Width > senderUserRect.Height) { Br.Width = senderUserRect.Width / 2; Br.Height = senderUserRect.Height; }
                else { Br.Width = senderUserRect.Width; Br.Height = senderUserRect.Height / 2; }
            }

            //REGISTRATION OF CALLBACKS:
            delegatedSetStatusText = new tSetStatusText(SetStatusTextInvoke);
            // Created here but passed to native code only in OnActivated.
            unmanagedSetStatusTxt = new tSetStatusTextPtr(SetStatusText);
            Bounds = Br;
            MultiChannel = false;
        }

        /// <summary>
        /// Handles mouse-wheel and parent-notify messages, then passes every message, handled or
        /// not, to the saved original procedure. Once DisposedForm is set, messages are only passed
        /// on.
        /// </summary>
        private IntPtr WndProc(IntPtr hwnd, uint msg, IntPtr wParam, IntPtr lParam) {

            if (!DisposedForm) {
                switch ((WinCEAPI.WindowsMessages)msg) {
                    default: { }
                        break;
                    case (WinCEAPI.WindowsMessages.WM_MOUSEWHEEL): {
                            Int32 MouseX = 0, MouseY = 0, MouseXLevels = 0;
                            // The wheel delta is the signed high word of wParam, in multiples of
                            // 120 per notch in Win32; the cursor position is in the low and high
                            // words of lParam.
                            MouseXLevels = HIWORD(wParam);
                            MouseX = LOWORD(lParam);
                            MouseY = HIWORD(lParam);
                            MouseWheelEvent(new MouseEventArgs(MouseButtons.Middle, 0, MouseX, MouseY, MouseXLevels), 0, MouseXLevels);
                        }
                        break;
                    case (WinCEAPI.WindowsMessages.WM_PARENTNOTIFY):
                        // The low word of wParam names the child event; a left-button press in a
                        // child window such as the native view brings this form forward.
                        WinCEAPI.WindowsMessages UserMsg = (WinCEAPI.WindowsMessages)(LOWORD(wParam));
                        switch (UserMsg) {
                            default: { }
                                break;
                            case (WinCEAPI.WindowsMessages.WM_LBUTTONDOWN): {
                                    this.ShowWindow(); // as the form cannot get the focus
                                }
                                break;
                        }
                        break;
                }

            }
            return TelmeDor.WinCEAPI.APICallWindowProc(prevWndProcF, hwnd, msg, wParam, lParam);
        }
        /// <summary>
        /// Takes bits 16 to 31 as a signed 16-bit value, so 0xFF88 becomes -120 and a backward
        /// wheel turn or negative coordinate keeps its sign.
        /// </summary>
        internal static Int16 HIWORD(IntPtr dwValue) {
            return (Int16)(((Int64)dwValue >> 16) & 0xffff);
        }

        /// <summary>
        /// Takes bits 0 to 15 as a signed 16-bit value, with the same sign handling as HIWORD.
        /// </summary>
        internal static Int16 LOWORD(IntPtr dwValue) {
            return (Int16)((Int64)dwValue & 0xffff);
        }

        /// <summary>
        /// Command ids sent as the WM_COMMAND wParam to the native view; 'new' hides a base member
        /// with the same name.
        /// </summary>
        private new enum eNativeMenuCmd {
            IDM_VIEW_FIT = 32814,
            IDM_VIEW_ISO = 32815,
            IDM_VIEW_ISO1 = 32816,
            IDM_VIEW_ISO2 = 32817,
            IDM_VIEW_ISO3 = 32818,
            IDM_VIEW_TOP = 32819,
            IDM_VIEW_FRONT = 32820,
            IDM_VIEW_BOTTOM = 32821,
            IDM_VIEW_BACK = 32822,
            IDM_VIEW_LEFT = 32823,
            IDM_VIEW_RIGHT = 32824
        };


        /// <summary>
        /// Builds a 2x4 picker grid. Each item holds a normal image and an active image, with a
        /// CCameraAngleMenu as its AdditionalData; the item with null data sends no command.
        /// </summary>
        private void InitCameraViewControl() {
            popUpCtrl.Items = new PopUpCtrl.PopUpCtrlItemBase[,] { {
                        new PopUpCtrl.PopUpCtrlItemBase (Resources.XYZ_7,Resources.XYZ_7_active,null,CameraAngleList[4]),
                        new PopUpCtrl.PopUpCtrlItemBase (Resources.XYZ_5, Resources.XYZ_5_active, null,null),
                        new PopUpCtrl.PopUpCtrlItemBase (Resources.XYZ_4, Resources.XYZ_4_active, null,  CameraAngleList[0]),
                        new PopUpCtrl.PopUpCtrlItemBase (Resources.XYZ_6, Resources.XYZ_6_active, null,  CameraAngleList[2])
                    }, {
                        new PopUpCtrl.PopUpCtrlItemBase (Resources.XYZ_9, Resources.XYZ_9_active,null,  CameraAngleList[6]),
                        new PopUpCtrl.PopUpCtrlItemBase (Resources.XYZ_8, Resources.XYZ_8_active, null,CameraAngleList[5]),
                        new PopUpCtrl.PopUpCtrlItemBase (Resources.XYZ_3, Resources.XYZ_3_active,null,   CameraAngleList[7]),
                        new PopUpCtrl.PopUpCtrlItemBase (Resources.XYZ_2, Resources.XYZ_2_active, null,  CameraAngleList[3]) }
                    }; ;
            // Selection is the only path from the picker to the native view.
            popUpCtrl.SelectedItemChanged += new PopUpCtrl.SelectedItemChangedDelegate(PopUpCtrl_SelectedItemChanged);
        }
        /// <summary>
        /// One row of four display-mode items, none with AdditionalData and none with a selection
        /// handler attached here. The STL item has no active image and takes a third image instead.
        /// </summary>
        private void InitStockView() {
            popUpCtrl2.Items = new PopUpCtrl.PopUpCtrlItemBase[,] { {
                        new PopUpCtrl.PopUpCtrlItemBase (Resources.solid_view , Resources.solid_view_active,null,null),
                        new PopUpCtrl.PopUpCtrlItemBase (Resources.line_view, Resources.line_view_active, null,null),
                        new PopUpCtrl.PopUpCtrlItemBase (Resources.cube_3, Resources.cube_3_active, null,null),
                        new PopUpCtrl.PopUpCtrlItemBase (Resources.STL, null, Resources.STL_2, null)
                    }
                    }; ;
        }
        /// <summary>
        /// Reads or sets the Enabled flag of the STL item at row 0, column 3 of popUpCtrl2.
        /// </summary>
        private bool IsSTLEnabled {
            get {
                return popUpCtrl2.Items[0, 3].Enabled;
            }
            set {
                popUpCtrl2.Items[0, 3].Enabled = value;
            }
        }

        /// <summary>
        /// Chooses the style by setting SelectedStyle on a temporary StyleForm; any exception is
        /// caught, so a bad index does not stop construction.
        /// </summary>
        private void SetNCTStyle(int idStyle) {
            try {
                StyleForm Fst = new StyleForm();
                Fst.SelectedStyle = idStyle;
            } catch (Exception Exp) {
                String ErrorMessage = Exp.Message;
            }
        }

        /// <summary>
        /// Suspending layout around the base update makes the controls lay out once, after all
        /// style changes.
        /// </summary>
        public override void SetFormStyle() {
            SuspendLayout();
            base.SetFormStyle();
            ResumeLayout();
        }

        /// <summary>
        /// Empty override, so no background is erased under the native view.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e) { }

        /// <summary>
        /// Native setup waits for the first activation, when the panel handle exists. Load_API gets
        /// that handle, and the status callback is registered right after.
        /// </summary>
        protected override void OnActivated(EventArgs e) {
            base.OnActivated(e);

            if (!FirstActivated) {
                Load_API(panelSZTAKIsimCtrl.Handle);
                regSetStatus(unmanagedSetStatusTxt);
            }
            FirstActivated = true;
        }

        /// <summary>
        /// Finds the first child of the panel with window class CNCSimClass and caches it. The
        /// handle stays zero while the native view has not created that window, so later calls try
        /// again.
        /// </summary>
        void LookUpSZTAKIsimCtrl() {
            if (hSZTAKIsimCtrl == IntPtr.Zero) hSZTAKIsimCtrl = WinCEAPI.APIFindWindowEx(panelSZTAKIsimCtrl.Handle, IntPtr.Zero, "CNCSimClass", null);
        }

        /// <summary>
        /// The null check covers resizes raised before InitializeComponent creates the panel. The
        /// size is packed with width in the low word and height in the high word; for example,
        /// 796x424 gives (424&lt;&lt;16)|796. It is sent to the panel first, then to the native
        /// child if found.
        /// </summary>
        protected override void OnResize(EventArgs e) {
            base.OnResize(e);
            if (panelSZTAKIsimCtrl != null) {
                TelmeDor.WinCEAPI.SendMessage(panelSZTAKIsimCtrl.Handle, (int)TelmeDor.WinCEAPI.WindowsMessages.WM_SIZE, 0, panelSZTAKIsimCtrl.Width | (panelSZTAKIsimCtrl.Height << 16));
                LookUpSZTAKIsimCtrl();
                if (hSZTAKIsimCtrl != IntPtr.Zero) {
                    TelmeDor.WinCEAPI.SendMessage(hSZTAKIsimCtrl, (int)TelmeDor.WinCEAPI.WindowsMessages.WM_SIZE, 0, panelSZTAKIsimCtrl.Width | (panelSZTAKIsimCtrl.Height << 16));
                }
            }
        }
        /// <summary>
        /// Only items that carry a CCameraAngleMenu act. Its command id is sent as the wParam of
        /// WM_COMMAND, with lParam 0, and nothing is sent while the native window is not found.
        /// </summary>
        private void PopUpCtrl_SelectedItemChanged(PopUpCtrl.PopUpCtrlItemBase iSelected, EventArgs e) {
            if (iSelected != null && iSelected.AdditionalData != null) {
                CCameraAngleMenu SelectedMenu = (CCameraAngleMenu)iSelected.AdditionalData;
                LookUpSZTAKIsimCtrl();
                if (hSZTAKIsimCtrl != IntPtr.Zero) {
                    TelmeDor.WinCEAPI.SendMessage(hSZTAKIsimCtrl, (int)TelmeDor.WinCEAPI.WindowsMessages.WM_COMMAND, (int)SelectedMenu.MenuCmdCode, 0);
                }
            }
        }


        //**********************************************************************************

        private void SetStatusText(IntPtr iText) {
            // Called from native code. It copies the UTF-16 text and hands it to the label's
            // thread with a blocking Invoke; exceptions, such as those from a disposed label, are
            // caught, so none reach the native caller.
            try {
                if (labelStatus != null && delegatedSetStatusText != null && iText != IntPtr.Zero) {
                    String Text = Marshal.PtrToStringUni(iText);
                    labelStatus.Invoke(delegatedSetStatusText, new object[] { Text });
                }
            } catch { }
        }
        /// <summary>
        /// Runs on the label's thread through Invoke.
        /// </summary>
        private void SetStatusTextInvoke(String iText) {
            labelStatus.Text = iText;
        }
        protected override void OnClosing(CancelEventArgs e) {
            base.OnClosing(e);
        }

        /// <summary>
        /// Before the handle goes away, the native view receives WM_QUIT, but only if its window
        /// was found earlier.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e) {
            if (hSZTAKIsimCtrl != IntPtr.Zero) {
                TelmeDor.WinCEAPI.SendMessage(hSZTAKIsimCtrl, (int)TelmeDor.WinCEAPI.WindowsMessages.WM_QUIT, 00, 0);
            }
            base.OnHandleDestroyed(e);
        }

        //Clean up any resources being used.
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The panel fills the client area and holds the status label docked at the bottom and the
        /// two 48x48 pickers at the right edge; the panel's handle later becomes the native view's
        /// parent.
        /// </summary>
        private void InitializeComponent() {
            this.panelSZTAKIsimCtrl = new System.Windows.Forms.Panel();
            this.labelStatus = new System.Windows.Forms.Label();
            this.popUpCtrl2 = new PopUpCtrl();
            this.popUpCtrl = new PopUpCtrl();
            ((System.Windows.Forms.Control)this.ClientPanel).SuspendLayout();
            this.panelSZTAKIsimCtrl.SuspendLayout();
            base.SuspendLayout();
            ((System.Windows.Forms.Control)this.captionBar).Size = new System.Drawing.Size(796, 22);
            ((System.Windows.Forms.Control)this.captionBar).Text = "NCT Machine model view";
            ((System.Windows.Forms.Control)this.ClientPanel).Controls.Add(this.panelSZTAKIsimCtrl);
            ((System.Windows.Forms.Control)this.ClientPanel).Size = new System.Drawing.Size(796, 424);
            this.panelSZTAKIsimCtrl.Controls.Add(this.popUpCtrl2);
            this.panelSZTAKIsimCtrl.Controls.Add(this.labelStatus);
            this.panelSZTAKIsimCtrl.Controls.Add(this.popUpCtrl);
            this.panelSZTAKIsimCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelSZTAKIsimCtrl.Location = new System.Drawing.Point(0, 0);
            this.panelSZTAKIsimCtrl.Name = "panelSZTAKIsimCtrl";
            this.panelSZTAKIsimCtrl.Size = new System.Drawing.Size(796, 424);
            this.panelSZTAKIsimCtrl.TabIndex = 0;
            this.panelSZTAKIsimCtrl.BackColor = Color.Transparent;
            this.labelStatus.AutoSize = true;
            this.labelStatus.BackColor = Color.Transparent;
            this.labelStatus.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.labelStatus.Font = new System.Drawing.Font("Open Sans Semibold", 10F, System.Drawing.FontStyle.Bold);
            this.labelStatus.Location = new System.Drawing.Point(0, 400);
            this.labelStatus.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Padding = new System.Windows.Forms.Padding(5, 0, 0, 5);
            this.labelStatus.Size = new System.Drawing.Size(55, 24);
            this.labelStatus.TabIndex = 1;
            this.labelStatus.Text = "label1";
            this.popUpCtrl2.BackColor = System.Drawing.Color.Transparent;
            this.popUpCtrl2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.popUpCtrl2.Location = new System.Drawing.Point(738, 93);
            this.popUpCtrl2.Name = "popUpCtrl2";
            this.popUpCtrl2.Size = new System.Drawing.Size(48, 48);
            this.popUpCtrl2.TabIndex = 3;
            this.popUpCtrl.BackColor = System.Drawing.Color.Transparent;
            this.popUpCtrl.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.popUpCtrl.Location = new System.Drawing.Point(738, 147);
            this.popUpCtrl.Name = "popUpCtrl";
            this.popUpCtrl.Size = new System.Drawing.Size(48, 48);
            this.popUpCtrl.TabIndex = 2;
            ((System.Windows.Forms.ContainerControl)this).AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            ((System.Windows.Forms.ContainerControl)this).AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            ((System.Windows.Forms.Form)this).ClientSize = new System.Drawing.Size(800, 450);
            base.ClientSizeMain = new System.Drawing.Size(796, 424);
            ((System.Windows.Forms.Form)this).Location = new System.Drawing.Point(0, 0);
            base.Name = "FormMain";
            ((System.Windows.Forms.Control)this.ClientPanel).ResumeLayout(false);
            this.panelSZTAKIsimCtrl.ResumeLayout(false);
            this.panelSZTAKIsimCtrl.PerformLayout();
            base.ResumeLayout(false);
        }
    }
}
