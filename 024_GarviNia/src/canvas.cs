/*
 * Hosts the machine-model 3D view as a Windows Forms user control: it builds its buttons and
 * status strips, creates a Feedback and a ModelMotor, and forwards button clicks, popup selections
 * and stock exports to that ModelMotor. Requests passed to AddRequest are queued and run on the UI
 * thread by a 50 ms timer, while messages and alarms reach the UI through Control.Invoke.
 * FirstActivated must run once the control sits in its window: it binds the 3D panel to a scene
 * handler and hooks the panel's first child window so touch and mouse input focus the owning touch
 * form. It then calls ModelMotor.Init. The tool buttons stay hidden behind a full-size label until
 * InitButtons runs, and handle destruction tears down the editor, the ModelMotor and the request
 * timer in that order.
 */
using CalraDor;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using AlnoTo;

using GarviNia.ModelOperations;

using GLVisualizerNET;

using TelmeDor;
using AlnoTo.Direct;
using ToolSolid = AlnoTo.Direct.Channel.ToolSolid;


namespace GarviNia
{
  public class Canvas : UserControl, IFeedbackCtrl
  {
    /// <summary>
    /// Native child-window enumeration used by FirstActivated; the callback delegate handed to it
    /// is kept in pCallback so it stays reachable while native code may call it.
    /// </summary>
    [DllImport("user32.dll")]
    static extern private Int32 EnumChildWindows(IntPtr hWndParent, tCallback callback, Int32 IParam);


    /// <summary>
    /// Window procedure that was in place before WndProc was installed; WndProc forwards every
    /// message to it, so it must be set before the first hooked message arrives.
    /// </summary>
    private IntPtr prevWndProcF = IntPtr.Zero;
    /// <summary>
    /// Guards FirstActivated so that scene setup, window hooking and ModelMotor.Init happen only
    /// once per control.
    /// </summary>
    private bool IsFirstActivated = true;

    private Placement TreeEditor;

    public void ShowEditor()
    {
      feedback.InvokeMsgBoxShow("Model editor is not available in this version!", "Service unavailable", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
    }
    /// <summary>
    /// Runs when the editor window goes away on its own: it unhooks itself, detaches the editor
    /// from the ModelMotor and clears the field, so OnHandleDestroyed later skips editor teardown.
    /// </summary>
    private void TreeEditor_HandleDestroyed(object sender, EventArgs e)
    {
      TreeEditor.HandleDestroyed -= TreeEditor_HandleDestroyed;
      simRun.DisconnectEditor();
      TreeEditor = null;
    }

    private GLVisualizerNET.ManipModeNET fActManipMode;
    /// <summary>
    /// Manipulation mode of the 3D view; a new value is stored only when a ModelMotor exists and
    /// accepts it, so a rejected mode leaves the previous one in place.
    /// </summary>
    public ManipModeNET ActManipMode
    {
      get
      {
        return this.fActManipMode;
      }
      set
      {
        if (simRun != null && simRun.SetManipMode(value)) {
          this.fActManipMode = value;
        }
      }
    }
    /// <summary>
    /// Clears the global flag that keeps the auto-refresh thread running; any exception from that
    /// setter is ignored.
    /// </summary>
    public void Close() {
      try {
        AlnoTo.AutoRefresh.RunRefreshThread = false;
      } catch { }
    }
    /// <summary>
    /// Teardown order matters here: the editor's HandleDestroyed handler is removed before Dispose
    /// so TreeEditor_HandleDestroyed does not run a second disconnect, and the timer is stopped and
    /// unsubscribed so no queued request runs against a disposed ModelMotor.
    /// </summary>
    protected override void OnHandleDestroyed(EventArgs e)
    {
      if (TreeEditor != null) {
        TreeEditor.HandleDestroyed -= TreeEditor_HandleDestroyed;
        simRun.DisconnectEditor();
        TreeEditor.Dispose();
        TreeEditor.CloseItReally();
      }
      bool ret = simRun.Dispose();
      ReqProcessTimer.Stop();
      ReqProcessTimer.Tick -= ReqProcessTimer_Tick;
      base.OnHandleDestroyed(e);
    }
    private Feedback.tMsgBoxShow pMsgBoxShow = null;
    private Feedback.tSetMessage pSetMessage = null;
    private Feedback.tSetMessage pSetAlarm = null;
    private tInitButtons pInitButtons = null;
    private tRefreshToolIcon pRefreshToolIcon = null;

    public delegate void tVoidFunc();
    public delegate void tInitButtons(bool collActive, List<PopUpCtrl.PopUpCtrlItemBase> viewList);
    public delegate void tRefreshToolIcon(AlnoTo.Direct.Channel.ToolSolid.eToolSolidType tType);
    /// <summary>
    /// Callback signature for EnumChildWindows; returning false stops the enumeration.
    /// </summary>
    private delegate bool tCallback(IntPtr hWnd, int lParam);

    /// <summary>
    /// GarviNia.Canvas.CanvasFunc is designated for function calls from
    /// ModelMotor to Canvas.
    /// It is to be used as the return type of an explicit conversion from
    /// GarviNia.Canvas
    /// </summary>
    public class CanvasFunc
    {
      /// <summary>
      /// Copies only the InitButtons and RefreshToolIcon delegates, so the ModelMotor can call back
      /// into the canvas without holding the control; the delegates must already be assigned when
      /// this runs, or the copies are null.
      /// </summary>
      public static explicit operator CanvasFunc(Canvas ctrl) {
        CanvasFunc func = new CanvasFunc();
        func.pInitButtons = ctrl.pInitButtons;
        func.pRefreshToolIcon = ctrl.pRefreshToolIcon;
        return func;
      }
      public tInitButtons pInitButtons { get; private set; } = null;
      public tRefreshToolIcon pRefreshToolIcon { get; private set; } = null;

    }

    /// <summary>
    /// The control is built in a fixed order: designer controls first, then the loading label, then
    /// the delegates, then Feedback, then the ModelMotor (which receives the CanvasFunc copy of the
    /// delegates), and finally the request timer.
    /// </summary>
    public Canvas()
    {
      Cursor.Current = Cursors.WaitCursor;
      InitializeComponent();
      // Keeps the tool buttons hidden until InitButtons shows them.
      SetVisibleCtrl(false);
      loadText.Text = "";
      loadText.Dock = System.Windows.Forms.DockStyle.Fill;
      loadText.TextAlign = ContentAlignment.MiddleCenter;
      SetStyle();
      Controls.Add(loadText);
      // Moves the loading label ahead of panel1 in z-order so the docked full-size label covers
      // the 3D panel until InitButtons removes it.
      Controls.SetChildIndex(loadText, Controls.IndexOf(panel1) - 1);
      loadText.Location = new Point(0, 0);
      pMsgBoxShow = new Feedback.tMsgBoxShow(MsgBoxShow);
      pInitButtons = new tInitButtons(InitButtons);
      pSetMessage = new Feedback.tSetMessage(SetMessage);
      pSetAlarm = new Feedback.tSetMessage(SetAlarm);
      pRefreshToolIcon = new tRefreshToolIcon(RefreshToolIcon);
      Cursor.Current = Cursors.Default;
      this.feedback = new Feedback(this);
      this.feedback.Init(pMsgBoxShow, pSetMessage, pSetAlarm);


      this.simRun = new ModelOperations.ModelMotor(this, this.feedback, (CanvasFunc)this);

      this.panelDiag.Visible = false;
      this.ReqProcessTimer = new System.Windows.Forms.Timer();
      this.ReqProcessTimer.Tick += this.ReqProcessTimer_Tick;
      // 50 ms between queue drains; Windows Forms timers tick on the UI thread, so queued requests
      // run there.
      this.ReqProcessTimer.Interval = 50;
      this.ReqProcessTimer.Enabled = true;
      this.ReqProcessTimer.Start();
    }
    /// <summary>
    /// Pending UI requests, run first-in first-out by ReqProcessTimer_Tick.
    /// </summary>
    private List<Feedback.Request> reqQueue = new List<Feedback.Request>();
    private System.Windows.Forms.Timer ReqProcessTimer = null;
    public void AddRequest(Feedback.Request iRequest)
    {
      this.reqQueue.Add(iRequest);
    }
    /// <summary>
    /// Empties the whole queue on each tick, including requests added while earlier ones run; an
    /// exception thrown by a request leaves the ones behind it queued for the next tick.
    /// </summary>
    private void ReqProcessTimer_Tick(object sender, EventArgs e)
    {
      while (this.reqQueue.Count > 0) {
        var request = this.reqQueue[0];
        this.reqQueue.RemoveAt(0);
        request.Method.DynamicInvoke(request.Args);
      }
    }
    Label loadText = new Label();
    private void SetStyle() {
      Color aBackColor = Color.White;
      loadText.BackColor = aBackColor;
      panel1.BackColor = aBackColor;
      toolStrip2.BackColor = aBackColor;
      menuStrip1.BackColor = aBackColor;
    }
    /// <summary>
    /// Walks up the parent chain from the direct parent and returns the first TouchRealForm, or
    /// null once the top is reached; with no parent at all the first parent.Parent access throws,
    /// which FirstActivated catches.
    /// </summary>
    private object LookupMyParentWin()
    {
      Control parent = this.Parent;
      do
      {
        if (parent is TouchRealForm)
        {
          var ret = parent as TouchRealForm;
          if (ret != null) return ret;
        }
        parent = parent.Parent;

      } while (parent != null);
      return null;
    }

    /// <summary>
    /// Called from outside on a timer: it keeps the collision switch's Enabled state in line with
    /// the ModelMotor and, only while the diagnostics panel is visible, rebuilds the two-line
    /// timing text in microseconds. Any exception is swallowed so one bad tick does not stop later
    /// ones.
    /// </summary>
    public void Timer_Tick()
    {
      try
      {
        if (simRun != null)
          CheckCollision.Enabled = simRun.GetCollSwitchEnabled();
        if (panelDiag.Visible) {
          var info = simRun.GetTimeInfo();
          LabelTime.Text = "Cycle[last]: " + info.LastCycleTime + "us | " +
            "Cycle[max]: " + info.MaxCycleTime + "us | " +
            "MovMach[last]: " + info.LastMovMachTime + "us | " +
            "NCcomm[last]: " + info.LastCommTime + "us | " +
            "RunOne[last]: " + info.LastRunOneTime + "us\r\n" +
            "MovMach[max]: " + info.MaxMovMachTime + "us | " +
            "NCcomm[max]: " + info.MaxCommTime + "us | " +
            "RunOne[max]: " + info.MaxRunOneTime + "us";
        }
      }
      catch (Exception ex)
      {
        string aMsg = ex.Message;
      }
    }

    /// <summary>
    /// Clicking the timing label resets the statistics in the object returned by GetTimeInfo: every
    /// maximum to 0 and every minimum to double.MaxValue, the starting values for a running minimum
    /// and maximum.
    /// </summary>
    private void LabelTime_Click(object sender, EventArgs e) {
      var info = simRun.GetTimeInfo();
      info.MaxRunOneTime = 0;
      info.MinRunOneTime = double.MaxValue;
      info.MaxCommTime = 0;
      info.MinCommTime = double.MaxValue;

      info.MinMovMachTime = double.MaxValue;
      info.MaxMovMachTime = 0;
      info.MinCycleTime = double.MaxValue;
      info.MaxCycleTime = 0;
    }

    /// <summary>
    /// Picks the tool icon from the tool type, using the active-looking variants when
    /// VisibleProps.VisibleTool is set. Several types share an icon (TurnInner and Groove show the
    /// turn icon, FaceMill the end mill), and any other type shows the empty icon.
    /// </summary>
    private void RefreshToolIcon(AlnoTo.Direct.Channel.ToolSolid.eToolSolidType iTType)
    {
      try
      {
        if (!VisibleProps.VisibleTool)
        {
          switch (iTType)
          {
            case ToolSolid.eToolSolidType.Ballnose:
              this.acttoolc.ButtonImage = Properties.Resources.ballnose;
              break;
            case ToolSolid.eToolSolidType.Drill:
              this.acttoolc.ButtonImage = Properties.Resources.drill;
              break;
            case ToolSolid.eToolSolidType.EndMill:
              this.acttoolc.ButtonImage = Properties.Resources.endmill;
              break;
            case ToolSolid.eToolSolidType.Turn:
              this.acttoolc.ButtonImage = Properties.Resources.turn;
              break;
            case ToolSolid.eToolSolidType.TurnInner:
              this.acttoolc.ButtonImage = Properties.Resources.turn;
              break;
            case ToolSolid.eToolSolidType.Groove:
              this.acttoolc.ButtonImage = Properties.Resources.turn;
              break;
            case ToolSolid.eToolSolidType.FaceMill:
              this.acttoolc.ButtonImage = Properties.Resources.endmill;
              break;
            case ToolSolid.eToolSolidType.Drilltap:
              this.acttoolc.ButtonImage = Properties.Resources.drill2;
              break;
            case ToolSolid.eToolSolidType.Probe:
              this.acttoolc.ButtonImage = Properties.Resources.Probe;
              break;
            default:
              this.acttoolc.ButtonImage = Properties.Resources.empty;
              break;
          }
        }
        else
        {
          switch (iTType)
          {
            case ToolSolid.eToolSolidType.Ballnose:
              this.acttoolc.ButtonImage = Properties.Resources.ballnoseactive;
              break;
            case ToolSolid.eToolSolidType.Drill:
              this.acttoolc.ButtonImage = Properties.Resources.drillactive;
              break;
            case ToolSolid.eToolSolidType.EndMill:
              this.acttoolc.ButtonImage = Properties.Resources.endmillactive;
              break;
            case ToolSolid.eToolSolidType.Turn:
              this.acttoolc.ButtonImage = Properties.Resources.turnactive;
              break;
            case ToolSolid.eToolSolidType.TurnInner:
              this.acttoolc.ButtonImage = Properties.Resources.turnactive;
              break;
            case ToolSolid.eToolSolidType.Groove:
              this.acttoolc.ButtonImage = Properties.Resources.turnactive;
              break;
            case ToolSolid.eToolSolidType.FaceMill:
              this.acttoolc.ButtonImage = Properties.Resources.endmillactive;
              break;
            case ToolSolid.eToolSolidType.Drilltap:
              this.acttoolc.ButtonImage = Properties.Resources.drill2active;
              break;
            case ToolSolid.eToolSolidType.Probe:
              this.acttoolc.ButtonImage = Properties.Resources.Probeactive;
              break;
            default:
              this.acttoolc.ButtonImage = Properties.Resources.emptyactive;
              break;
          }
        }
        // Forces the button to repaint with its new image at once.
        this.acttoolc.Refresh();
      }
      catch(Exception ex)
      {
        MessageBox.Show(ex.Message, "Machine model");
      }
    }

    private delegate IntPtr WndProcHandler(IntPtr hwnd, uint msg, IntPtr wParam, IntPtr lParam);
    /// <summary>
    /// Held in a field so the garbage collector keeps the delegate alive while the native window
    /// uses the function pointer made from it.
    /// </summary>
    WndProcHandler wndProc;

    /// <summary>
    /// Installs WndProc as the child window's procedure, saving the one it replaces in
    /// prevWndProcF. Returning false ends EnumChildWindows after this first child, so only one
    /// window is hooked.
    /// </summary>
    private bool EnumChildWinCallbackDef(IntPtr hWnd, int lParam)
    {
      try {
        wndProc = new WndProcHandler(WndProc);
        prevWndProcF = WinCEAPI.APIGetWindowLongPtr(hWnd, -4);
        var ret = WinCEAPI.APISetWindowLongPtr(hWnd, -4, Marshal.GetFunctionPointerForDelegate(wndProc));
      } catch (Exception ex) {
        string aMsg = ex.Message;
      }
      return false;
    }

    /// <summary>
    /// Iterator: GetTouchInputInfo runs only when enumeration starts, and the finally block closes
    /// the touch handle when the loop ends or the enumerator is disposed, including after an early
    /// exit or a failed call.
    /// </summary>
    private IEnumerable<TouchEventArgs> DecodeMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam, float dpiX, float dpiY)
    {
      // The number of touch points is taken from the low word of wParam, e.g. two fingers give two
      // entries.
      uint count = (uint)WinCEAPI.LOWORD(wParam);
      WinCEAPI.TOUCHINPUT[] inputs = new WinCEAPI.TOUCHINPUT[count];
      try
      {
        if (!WinCEAPI.GetTouchInputInfo(lParam, count, ref inputs))
        {
          throw new Exception("Error calling GetTouchInputInfo API");
        }
        var ctrl = this as System.Windows.Forms.Control;
        for (int i = 0; i < count; ++i)
        {
          var evt = new TouchEventArgs(ctrl, dpiX, dpiY, ref inputs[i]);
          yield return evt;
        }
      }
      finally
      {
        WinCEAPI.CloseTouchInputHandle(lParam);
      }
    }

    /// <summary>
    /// The switch only decides whether to give focus to the owning touch form: a touch-down
    /// contact, pointer activate or down, left button down or right button up sets the flag. All
    /// other messages just pass through.
    /// </summary>
    private IntPtr WndProc(IntPtr hwnd, uint msg, IntPtr wParam, IntPtr lParam)
    {
      try {
        IntPtr ret = IntPtr.Zero;
        bool left_touch_down = false;
        switch ((WinCEAPI.WindowsMessages)msg)
        {
          case WinCEAPI.WindowsMessages.WM_TOUCH:
            float dpiX = 96.0f;
            float dpiY = 96.0f;
            foreach (var evt in DecodeMessage(hwnd, (int)msg, wParam, lParam, dpiX, dpiY))
            {
              if (evt.IsTouchDown)
              {
                left_touch_down = true;
              }
              if (evt.IsTouchMove)
              {
              }
              if (evt.IsTouchUp)
              {
              }
            }
            break;
          case WinCEAPI.WindowsMessages.WM_POINTERACTIVATE:
            left_touch_down = true;
            break;
          case WinCEAPI.WindowsMessages.WM_POINTERENTER:
            break;
          case WinCEAPI.WindowsMessages.WM_POINTERLEAVE:
            break;
          case WinCEAPI.WindowsMessages.WM_POINTERDOWN:
            left_touch_down = true;
            PointerEventArgs pointerDownEvent = new PointerEventArgs(lParam, wParam);
            break;
          case WinCEAPI.WindowsMessages.WM_POINTERUP:
            break;
          case WinCEAPI.WindowsMessages.WM_POINTERUPDATE:
            PointerEventArgs pointerUpdateEvent = new PointerEventArgs(lParam, wParam);
            break;
          case WinCEAPI.WindowsMessages.WM_MOUSEACTIVATE:
            break;
          case WinCEAPI.WindowsMessages.WM_LBUTTONDOWN:
          case WinCEAPI.WindowsMessages.WM_RBUTTONUP:

            left_touch_down = true;
            break;
        }
        if (left_touch_down)
        {
          if (myForm != null)
          {
            if (!myForm.Focused)
              myForm.Focus();
          }
        }
      } catch (Exception ex) {
        string aMsg = ex.Message;
      }
      // Every message, including ones whose handling threw, is forwarded to the saved previous
      // procedure so the hooked window keeps its normal behavior.
      return WinCEAPI.APICallWindowProc(prevWndProcF, hwnd, msg, wParam, lParam);
    }

    /// <summary>
    /// Owning touch form found in FirstActivated; stays null when the ancestor is not a TouchForm,
    /// and then WndProc moves no focus.
    /// </summary>
    TouchForm myForm = null;


    /// <summary>
    /// Must run once the control has a handle, because InvokeSetMessage uses Control.Invoke. Scene
    /// setup errors are shown in a message box rather than thrown, and the flag stays cleared, so a
    /// failed setup is not retried.
    /// </summary>
    public void FirstActivated() {

      if (!this.IsFirstActivated)
        return;

      this.IsFirstActivated = false;
      this.SetStyle();
      InvokeSetMessage("Initializing...");
      try {
        var form = LookupMyParentWin();
        if (form != null && form is TouchForm)
          myForm = (TouchForm)LookupMyParentWin();
      } catch (Exception ex) {
        var amsg = ex.Message;
      }
      try {
        SceneHandler windowHandler = new SceneHandler();
        SceneLoaderNET SceneVis = new SceneLoaderNET();
        TempNodeHandler tempNodeHandler = new TempNodeHandler();

        windowHandler.SetupWindow(this.panel1.Handle);
        this.panel1.Refresh();


        pCallback = EnumChildWinCallbackDef;
        // Runs after SetupWindow has been given panel1's handle, so the hook lands on panel1's
        // first child window.
        EnumChildWindows(this.panel1.Handle, pCallback, 0);
        Assembly assembly = Assembly.GetAssembly(typeof(SceneHandler));
        FileVersionInfo info = FileVersionInfo.GetVersionInfo(assembly.Location);
        var version = windowHandler.ProductVersion;

        this.Text += "VELRETOR Machine model view " + version;

        simRun.Init(windowHandler, SceneVis, tempNodeHandler);
      } catch (Exception ex) {
        MessageBox.Show(ex.Message, "MachineModel - load error");
      }
    }

    /// <summary>
    /// Switches from the loading state to the working UI: it removes the loading label, shows the
    /// tool buttons and syncs the collision switch, the coordinate-system icon and the view list.
    /// </summary>
    public void InitButtons(bool collActive, List<PopUpCtrl.PopUpCtrlItemBase> iViewList) {
      
      if (this.Controls.Count > 0 && this.Controls.Contains(loadText))
        this.Controls.Remove(loadText);
      
      SetVisibleCtrl(true);
      this.CheckCollision.Checked = collActive;
      SetCollisionBtn();

      SetCoordSysBtnImage();
      InitViewButtons(iViewList);
    }
    /// <summary>
    /// Copies the list into the single row of the popup's two-dimensional item array. An empty list
    /// keeps any earlier items, and the popup is shown only when its first cell holds an item,
    /// whose normal image becomes the popup face.
    /// </summary>
    public void InitViewButtons(List<PopUpCtrl.PopUpCtrlItemBase> iViewList) {
      if (iViewList.Count > 0) {
        viewPopUp.Visible = true;
        viewPopUp.Items = new PopUpCtrl.PopUpCtrlItemBase[1, iViewList.Count];
        for (int i = 0; i < iViewList.Count; i++)
          viewPopUp.Items[0, i] = iViewList[i];
      }
      if (viewPopUp.Items != null && viewPopUp.Items.Length > 0 && viewPopUp.Items[0,0] != null) {
        viewPopUp.Visible = true;
        viewPopUp.BackgroundImage = viewPopUp.Items[0, 0].Normal;
        viewPopUp.Visible = true;
      } else
        viewPopUp.Visible = false;
      viewPopUp.Update();
    }
    private void Canvas_ControlAdded(object sender, ControlEventArgs e)
    {
    }

    private void Canvas_ControlRemoved(object sender, ControlEventArgs e)
    {
    }

    private void hToolStripMenuItem_Click(object sender, EventArgs e)
    {
    }

    private void panToolStripMenuItem_Click(object sender, EventArgs e)
    {
      ActManipMode = ManipModeNET.Pan;
    }

    private void RotHToolStripMenuItem_Click(object sender, EventArgs e)
    {
      ActManipMode = ManipModeNET.Rot;
    }

    private void selectToolStripMenuItem_Click(object sender, EventArgs e)
    {
      ActManipMode = ManipModeNET.Select;
    }

    private void toolStripSelectedShape_Click(object sender, EventArgs e)
    {
    }

    private void connectToolStripMenuItem_Click(object sender, EventArgs e)
    {
    }

    private void SelectRot_Mode_Button_Click(object sender, EventArgs e)
    {
    }

    private void Next_Viewpoint_Button_Click(object sender, EventArgs e)
    {
    }

    private void Prev_Viewpoint_Button_Click(object sender, EventArgs e)
    {
    }
    
    private void Reset_Material_Button_Click(object sender, EventArgs e)
    {
    }
    /// <summary>
    /// Exports stock 0 only while the simulation runs. FilterIndex is 1-based: 1 gives binary STL,
    /// 2 gives ASCII STL, and 3 ("All files") falls back to binary.
    /// </summary>
    private void SaveStockButton_Click(object sender, EventArgs e)
    {
      if (!simRun.GetSimIsRunning())
        return;

      if (this.saveFileDialog1.ShowDialog() == DialogResult.OK) {
        string aFilePath = this.saveFileDialog1.FileName;
        switch (this.saveFileDialog1.FilterIndex) {
          case 1:
            Cmd_ExportStock(aFilePath, 0, true);
            break;
          case 2:
            Cmd_ExportStock(aFilePath, 0, false);
            break;
          default:
            Cmd_ExportStock(aFilePath, 0, true);
            break;
        }
      }

    }

    public void Cmd_ExportStock(string iFilePath, int iStockIdx, bool STLBin)
    {
      simRun.ExportStock(iFilePath, iStockIdx, STLBin);
    }
    /// <summary>
    /// Marks a collision as acknowledged by turning the button green with the accept icon; it does
    /// nothing while the simulation is stopped.
    /// </summary>
    private void collisionButton_Click(object sender, EventArgs e)
    {
      if (!simRun.GetSimIsRunning())
        return;

      this.collisionButton.Image = Properties.Resources.Accept1;
      this.collisionButton.BackColor = Color.LimeGreen; 
    }

    /// <summary>
    /// CheckOnClick has already flipped Checked when Click fires, so the new state is passed on;
    /// the icon and text follow only if the ModelMotor accepts the change.
    /// </summary>
    private void CheckCollision_Click(object sender, EventArgs e)
    {
      if (simRun.CollSupervisionChanged(CheckCollision.Checked)) {
        SetCollisionBtn();
      }
    }

    /// <summary>
    /// SetVisibility toggles machine visibility in the ModelMotor; when it succeeds, the icon is
    /// read back from VisibleProps so it shows the resulting state.
    /// </summary>
    private void btnVisibleMachine_Click(object sender, EventArgs e)
    {
      if (simRun.SetVisibility(VisibleProps.VisibilityFlags.vMachine)) {
        if (VisibleProps.VisibleMachine)
          btnVisibleMachine.ButtonImage = Properties.Resources.visiblemach;
        else
          btnVisibleMachine.ButtonImage = Properties.Resources.visiblemach_gray;
      }
    }
    private void btnVisibleCoordSys_Click(object sender, EventArgs e) {
      simRun.ChangeCoordSysVisible();
      SetCoordSysBtnImage();
    }

    /// <summary>
    /// Keeps the right-hand buttons 20 px from the right edge and the bottom three in a row 35 px
    /// above the bottom. At the default 798 x 515 with 40 px buttons, the top column sits at x =
    /// 738 and the bottom row at x = 638, 690 and 742, y = 440.
    /// </summary>
    private void Canvas_Resize(object sender, EventArgs e)
    {
      btnVisibleCoordSys.Location = new Point(this.Width - btnVisibleCoordSys.Width - 20, btnVisibleCoordSys.Location.Y);
      btnVisibleMachine.Location = new Point(this.Width - btnVisibleMachine.Width - 20, btnVisibleMachine.Location.Y);
      acttoolc.Location = new Point(this.Width - acttoolc.Width - 20, acttoolc.Location.Y);
      stockPopUp.Location = new Point(this.Width - stockPopUp.Width - 20, stockPopUp.Location.Y);
      viewPopUp.Location = new Point(this.Width - viewPopUp.Width - 20, viewPopUp.Location.Y);
      btnMouseRotMov.Location = new Point(this.Width - btnMouseRotMov.Width - 120, this.Height - btnMouseRotMov.Height - 35);
      btnRstTrace.Location    = new Point(this.Width - btnRstTrace.Width - 68,      this.Height - btnRstTrace.Height - 35);
      btnRstStock.Location    = new Point(this.Width - btnRstTrace.Width - 16,      this.Height - btnRstTrace.Height - 35);
    }
    private void Acttoolc_Click(object sender, EventArgs e)
    {
      try
      {
        if(simRun.SetVisibility(VisibleProps.VisibilityFlags.vTool))
        {
        }
      }
      catch (Exception esx)
      {
        string aMsg = esx.Message;
      }
    }
    /// <summary>
    /// True while the mouse pans the view, false while it rotates; the first click therefore
    /// switches to pan.
    /// </summary>
    bool MouseMov = false;
    private void btnMouseRotMov_Click(object sender, EventArgs e)
    {
      MouseMov = !MouseMov;
      if (MouseMov)
      {
        ActManipMode = ManipModeNET.Pan;
        this.btnMouseRotMov.ButtonImage = Properties.Resources.mouse_move;
      }
      else
      {
        ActManipMode = ManipModeNET.Rot;
        this.btnMouseRotMov.ButtonImage = Properties.Resources.mouse_rotate;
      }
    }

    private void stockPopUp_SelectedItemChanged(PopUpCtrl.PopUpCtrlItemBase iSelected, EventArgs e)
    {
      simRun.ChangeStockTraceVisible(iSelected);
    }

    private void viewPopUp_SelectedItemChanged(PopUpCtrl.PopUpCtrlItemBase iSelected, EventArgs e)
    {
      simRun.ChangeView(iSelected);
    }

    private void btnRstTrace_Click(object sender, EventArgs e)
    {
      simRun.ResetStockTraceVisible(false, true);
    }

    private void btnRstStock_Click(object sender, EventArgs e)
    {
      simRun.ResetStockTraceVisible(true, false);
    }

    private void traceLineButton_Click(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Target of the message-box delegate that Feedback receives in the constructor.
    /// </summary>
    private System.Windows.Forms.DialogResult MsgBoxShow(string text, string caption, System.Windows.Forms.MessageBoxButtons buttons, System.Windows.Forms.MessageBoxIcon icon, System.Windows.Forms.MessageBoxDefaultButton defaultButton)
    {
      return MessageBox.Show(text, caption, buttons, icon, defaultButton);
    }
#region Feedback

    /// <summary>
    /// Alarm with empty details; Invoke runs SetAlarm synchronously on the UI thread and needs the
    /// control's handle.
    /// </summary>
    private void InvokeSetAlarm(string iAlarmMessage)
    {
      if (this.pSetAlarm == null) return;
      this.Invoke(this.pSetAlarm, new object[] { iAlarmMessage, "" });
    }
    private void InvokeSetAlrm(string iAlarmMessage, string iDetails)
    {
      if (this.pSetAlarm == null) return;
      this.Invoke(this.pSetAlarm, new object[] { iAlarmMessage, iDetails });
    }
    /// <summary>
    /// Unlike SetMessage, null fields are written as they are, which clears the texts. The strip is
    /// visible when either text is non-empty, e.g. ("Stop", "") shows it and (null, null) hides it.
    /// </summary>
    private void SetAlarm(string iAlarmMessage, string iDetails)
    {
      menuStrip1.Visible = iAlarmMessage != null && iAlarmMessage.Length > 0 || iDetails != null && iDetails.Length > 0;
      LogInput.Text = iAlarmMessage;
      wpPoseText.Text = iDetails;
    }

    private void InvokeSetMessage(string iMessage)
    {
      if (this.pSetMessage == null) return;
      this.Invoke(this.pSetMessage, new object[] { iMessage, "" });
      return;
    }
    private void InvokeSetMessage(string iMessage, string iDetails)
    {
      if (this.pSetMessage == null) return;
      this.Invoke(this.pSetMessage, new object[] { iMessage, iDetails });
      return;
    }
    /// <summary>
    /// Null fields leave the current text alone, while empty strings clear it; the strip is visible
    /// only when at least one argument is non-empty.
    /// </summary>
    private void SetMessage(string iMessage, string iDetails)
    {
      menuStrip1.Visible = iMessage != null && iMessage.Length > 0 || iDetails != null && iDetails.Length > 0;
      if (iMessage != null) LogInput.Text = iMessage;
      if (iDetails != null) wpPoseText.Text = iDetails;
      return;
    }
#endregion

    /// <summary>
    /// Covers the overlay buttons, popups and bottom tool strip; panel1 and the message strip are
    /// not touched.
    /// </summary>
    private void SetVisibleCtrl(bool iVisible) {
      this.btnMouseRotMov.Visible = iVisible;
      this.btnVisibleMachine.Visible = iVisible;
      this.btnVisibleCoordSys.Visible = iVisible;
      this.btnRstTrace.Visible = iVisible;
      this.btnRstStock.Visible = iVisible;
      this.acttoolc.Visible = iVisible;
      this.stockPopUp.Visible = iVisible;
      this.viewPopUp.Visible = iVisible;
      this.toolStrip2.Visible = iVisible;
    }

    private void SetCoordSysBtnImage() {
      if(VisibleProps.VisibleCoordSys)
        this.btnVisibleCoordSys.ButtonImage = Properties.Resources.XYZ_4_active;
      else
        this.btnVisibleCoordSys.ButtonImage = Properties.Resources.XYZ_4;
    }
    /// <summary>
    /// Updates the switch face from its Checked state. Turning stop-at-collision off also runs the
    /// acknowledge handler, so a running simulation shows the collision as accepted.
    /// </summary>
    private void SetCollisionBtn() {
      if (CheckCollision.Checked) {
        CheckCollision.Image = Properties.Resources.TurnOn1;
        CheckCollision.Text = "Stop at Collision";
      } else {
        CheckCollision.Image = Properties.Resources.TurnOff1;
        CheckCollision.Text = "Don't stop at Collision";
        collisionButton_Click(null, null);
      }
    }

#region Component Designer generated code

    /// <summary>
    /// Owns the simulation and scene state; almost every button handler forwards to it.
    /// </summary>
    private ModelOperations.ModelMotor simRun;
    private Feedback feedback;
    /// <summary>
    /// Kept in a field so the delegate handed to EnumChildWindows is not collected during the
    /// native call.
    /// </summary>
    private tCallback pCallback;
    private System.Windows.Forms.ToolStrip toolStrip2;
    private System.Windows.Forms.ToolStripButton collisionButton;
    private System.Windows.Forms.ToolStripButton CheckCollision;
    private TouchPanel panel1;
    private System.Windows.Forms.SaveFileDialog saveFileDialog1;
    private System.Windows.Forms.MenuStrip menuStrip1;
    private System.Windows.Forms.MenuStrip menuStripErr;
    private System.Windows.Forms.ToolStripTextBox LogInput;
    private System.Windows.Forms.ToolStripTextBox wpPoseText;
    private CalraDor.Btn acttoolc;
    private CalraDor.Btn btnVisibleMachine;
    private CalraDor.Btn btnVisibleCoordSys;
    private CalraDor.Btn btnMouseRotMov;
    private CalraDor.Btn btnRstTrace;
    private CalraDor.Btn btnRstStock;
    private PopUpCtrl stockPopUp;
    private PopUpCtrl viewPopUp;
    private System.Windows.Forms.Panel panelDiag;
    private System.Windows.Forms.Label LabelTime;
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Disposes only the components container; simRun is disposed in OnHandleDestroyed.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout. The stock popup offers three items whose flags select stock, trace, or
    /// both, and the save dialog's three filters match the FilterIndex cases in
    /// SaveStockButton_Click.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Canvas));
      this.toolStrip2 = new System.Windows.Forms.ToolStrip();
      this.collisionButton = new System.Windows.Forms.ToolStripButton();
      this.CheckCollision = new System.Windows.Forms.ToolStripButton();
      this.panel1 = new TouchPanel();
      this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
      this.menuStrip1 = new System.Windows.Forms.MenuStrip();
      this.menuStripErr = new System.Windows.Forms.MenuStrip();
      this.LogInput = new System.Windows.Forms.ToolStripTextBox();
      this.wpPoseText = new System.Windows.Forms.ToolStripTextBox();
      this.btnVisibleMachine = new CalraDor.Btn();
      this.btnVisibleCoordSys = new CalraDor.Btn();
      this.acttoolc = new CalraDor.Btn();
      this.btnMouseRotMov = new CalraDor.Btn(this.components);
      this.btnRstTrace = new CalraDor.Btn(this.components);
      this.btnRstStock = new CalraDor.Btn(this.components);
      this.stockPopUp = new PopUpCtrl();
      this.viewPopUp = new PopUpCtrl();
      this.panelDiag = new System.Windows.Forms.Panel();
      this.LabelTime = new System.Windows.Forms.Label();
      this.toolStrip2.SuspendLayout();
      this.menuStrip1.SuspendLayout();
      this.menuStripErr.SuspendLayout();
      this.SuspendLayout();
      // 
      // toolStrip2
      // 
      this.toolStrip2.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.collisionButton,
        this.CheckCollision});
      this.toolStrip2.Location = new System.Drawing.Point(59, 490);
      this.toolStrip2.Name = "toolStrip2";
      this.toolStrip2.Size = new System.Drawing.Size(739, 25);
      this.toolStrip2.TabIndex = 8;
      this.toolStrip2.Text = "toolStrip2";
      // 
      // collisionButton
      // 
      this.collisionButton.BackColor = System.Drawing.Color.LimeGreen;
      this.collisionButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.collisionButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.collisionButton.Name = "collisionButton";
      this.collisionButton.Size = new System.Drawing.Size(23, 22);
      this.collisionButton.Text = "Acknowledge Collision";
      this.collisionButton.Visible = false;
      this.collisionButton.Click += new System.EventHandler(this.collisionButton_Click);
      // 
      // CheckCollision
      // 
      this.CheckCollision.Checked = true;
      this.CheckCollision.CheckOnClick = true;
      this.CheckCollision.CheckState = System.Windows.Forms.CheckState.Checked;
      this.CheckCollision.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.CheckCollision.Name = "CheckCollision";
      this.CheckCollision.Size = new System.Drawing.Size(97, 22);
      this.CheckCollision.Text = "Stop at Collision";
      this.CheckCollision.Click += new System.EventHandler(this.CheckCollision_Click);
      // 
      // panel1
      // 
      this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel1.Location = new System.Drawing.Point(60, 27);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(738, 488);
      this.panel1.TabIndex = 7;
      // 
      // panelDiag
      // 
      this.panelDiag.Location = new System.Drawing.Point(27, 27);
      this.panelDiag.AutoSize = false;
      this.panelDiag.Name = "panelDiag";
      this.panelDiag.Size = new System.Drawing.Size(500, 60);
      this.panelDiag.BackColor = System.Drawing.Color.Transparent;
      this.panelDiag.Controls.Add(this.LabelTime);
      // 
      // LabelTime
      // 
      this.LabelTime.Location = new System.Drawing.Point(0, 0);
      this.LabelTime.AutoSize = false;
      this.LabelTime.Name = "LabelTime";
      this.LabelTime.Size = new System.Drawing.Size(500, 60);
      this.LabelTime.BackColor = System.Drawing.Color.Transparent;
      this.LabelTime.Click += new System.EventHandler(this.LabelTime_Click);
      // 
      // stockPopUp
      // 
      this.stockPopUp.Name = "stockPopUp";
      this.stockPopUp.BackColor = System.Drawing.Color.Transparent;
      this.stockPopUp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
      this.stockPopUp.Location = new System.Drawing.Point(761, 210);
      this.stockPopUp.Size = new System.Drawing.Size(40, 40);
      this.stockPopUp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
      this.stockPopUp.ItemsImageLayout = System.Windows.Forms.ImageLayout.Zoom;
      this.stockPopUp.Anchor = System.Windows.Forms.AnchorStyles.None;
      this.stockPopUp.SpaceBetweenItems = 6;
      this.stockPopUp.Items = new PopUpCtrl.PopUpCtrlItemBase[,] {
        {
          new PopUpCtrl.PopUpCtrlItemBase(Properties.Resources.solid_view, Properties.Resources.solid_view_active, null, VisibleProps.VisibilityFlags.vStock),
          new PopUpCtrl.PopUpCtrlItemBase(Properties.Resources.line_view, Properties.Resources.line_view_active, null, VisibleProps.VisibilityFlags.vTrace),
          new PopUpCtrl.PopUpCtrlItemBase(Properties.Resources.cube_3, Properties.Resources.cube_3_active, null, VisibleProps.VisibilityFlags.vStock | VisibleProps.VisibilityFlags.vTrace)
        }
      };
      this.stockPopUp.SelectedItemChanged += new PopUpCtrl.SelectedItemChangedDelegate(this.stockPopUp_SelectedItemChanged);
      this.stockPopUp.Update();
      // 
      // viewPopUp
      // 
      this.viewPopUp.Name = "viewPopUp";
      this.viewPopUp.BackColor = System.Drawing.Color.Transparent;
      this.viewPopUp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
      this.viewPopUp.Location = new System.Drawing.Point(761, 270);
      this.viewPopUp.Size = new System.Drawing.Size(40, 40);
      this.viewPopUp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
      this.viewPopUp.ItemsImageLayout = System.Windows.Forms.ImageLayout.Zoom;
      this.viewPopUp.Anchor = System.Windows.Forms.AnchorStyles.None;
      this.viewPopUp.SpaceBetweenItems = 6;
      this.viewPopUp.Visible = false;
      this.viewPopUp.SelectedItemChanged += new PopUpCtrl.SelectedItemChangedDelegate(this.viewPopUp_SelectedItemChanged);
      // 
      // saveFileDialog1
      // 
      this.saveFileDialog1.DefaultExt = "stl";
      this.saveFileDialog1.Filter = "Binary stl (*.stl)|*.stl|ASCII stl (*.stl)|*.stl|All files (*.*)|*.*";
      this.saveFileDialog1.Title = "Save Stock Geometry";
      // 
      // menuStrip1
      // 
      this.menuStrip1.CanOverflow = true;
      this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.LogInput,
        this.wpPoseText});
      this.menuStrip1.Location = new System.Drawing.Point(59, 0);
      this.menuStrip1.Name = "menuStrip1";
      this.menuStrip1.Size = new System.Drawing.Size(739, 27);
      this.menuStrip1.TabIndex = 5;
      this.menuStrip1.Text = "menuStrip1";
      // 
      // menuStripErr
      // 
      this.menuStripErr.CanOverflow = true;
      this.menuStripErr.Items.AddRange(new System.Windows.Forms.ToolStripItem[0]);
      this.menuStripErr.Location = new System.Drawing.Point(59, 0);
      this.menuStripErr.Name = "menuStripErr";
      this.menuStripErr.Size = new System.Drawing.Size(739, 27);
      this.menuStripErr.TabIndex = 5;
      this.menuStripErr.Text = "";
      // 
      // LogInput
      // 
      this.LogInput.BackColor = System.Drawing.SystemColors.ActiveCaption;
      this.LogInput.Font = new System.Drawing.Font("Segoe UI Semibold", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.LogInput.ForeColor = System.Drawing.SystemColors.Window;
      this.LogInput.Name = "LogInput";
      this.LogInput.ReadOnly = true;
      this.LogInput.Size = new System.Drawing.Size(350, 23);
      // 
      // wpPoseText
      // 
      this.wpPoseText.BackColor = System.Drawing.Color.PaleGoldenrod;
      this.wpPoseText.Name = "wpPoseText";
      this.wpPoseText.ReadOnly = true;
      this.wpPoseText.Size = new System.Drawing.Size(200, 23);
      // 
      // btnVisibleMachine
      // 
      this.btnVisibleMachine.Anchor = System.Windows.Forms.AnchorStyles.None;
      this.btnVisibleMachine.BackColor = System.Drawing.Color.White;
      this.btnVisibleMachine.BorderColor = System.Drawing.Color.LightGray;
      this.btnVisibleMachine.BorderRounded = false;
      this.btnVisibleMachine.BorderStyle = CalraDor.Btn.tBorderStyle.None;
      this.btnVisibleMachine.ButtonImage = Properties.Resources.visiblemach;
      this.btnVisibleMachine.ButtonImageFit = false;
      this.btnVisibleMachine.ButtonSecondImage = null;
      this.btnVisibleMachine.ForeColor = System.Drawing.Color.White;
      this.btnVisibleMachine.SelectedBackColor = System.Drawing.Color.Black;
      this.btnVisibleMachine.SelectedForeColor = System.Drawing.Color.Black;
      this.btnVisibleMachine.StayDown = false;
      this.btnVisibleMachine.TransparentImage = false;
      this.btnVisibleMachine.Size = new System.Drawing.Size(40, 40);
      this.btnVisibleMachine.Location = new System.Drawing.Point(761, 90);
      this.btnVisibleMachine.Margin = new System.Windows.Forms.Padding(50);
      this.btnVisibleMachine.Padding = new System.Windows.Forms.Padding(50);
      this.btnVisibleMachine.Name = "btnVisibleMachine";
      this.btnVisibleMachine.TabIndex = 158;
      this.btnVisibleMachine.Click += new System.EventHandler(this.btnVisibleMachine_Click);
      // 
      // btnVisibleCoordSys
      // 
      this.btnVisibleCoordSys.Anchor = System.Windows.Forms.AnchorStyles.None;
      this.btnVisibleCoordSys.BackColor = System.Drawing.Color.White;
      this.btnVisibleCoordSys.BorderColor = System.Drawing.Color.LightGray;
      this.btnVisibleCoordSys.BorderRounded = false;
      this.btnVisibleCoordSys.BorderStyle = CalraDor.Btn.tBorderStyle.None;
      this.btnVisibleCoordSys.ButtonImage = Properties.Resources.XYZ_4;
      this.btnVisibleCoordSys.ButtonImageFit = false;
      this.btnVisibleCoordSys.ButtonSecondImage = null;
      this.btnVisibleCoordSys.ForeColor = System.Drawing.Color.White;
      this.btnVisibleCoordSys.SelectedBackColor = System.Drawing.Color.Black;
      this.btnVisibleCoordSys.SelectedForeColor = System.Drawing.Color.Black;
      this.btnVisibleCoordSys.StayDown = false;
      this.btnVisibleCoordSys.TransparentImage = false;
      this.btnVisibleCoordSys.Size = new System.Drawing.Size(40, 40);
      this.btnVisibleCoordSys.Location = new System.Drawing.Point(761, 40);
      this.btnVisibleCoordSys.Margin = new System.Windows.Forms.Padding(50);
      this.btnVisibleCoordSys.Padding = new System.Windows.Forms.Padding(50);
      this.btnVisibleCoordSys.Name = "btnVisibleCoordSys";
      this.btnVisibleCoordSys.Click += new System.EventHandler(this.btnVisibleCoordSys_Click);
      // 
      // acttoolc
      // 
      this.acttoolc.BackColor = System.Drawing.Color.White;
      this.acttoolc.BorderColor = System.Drawing.Color.LightGray;
      this.acttoolc.BorderRounded = false;
      this.acttoolc.BorderStyle = CalraDor.Btn.tBorderStyle.None;
      this.acttoolc.ButtonImage = Properties.Resources.emptyactive;
      this.acttoolc.ButtonImageFit = false;
      this.acttoolc.ButtonSecondImage = null;
      this.acttoolc.ForeColor = System.Drawing.Color.White;
      this.acttoolc.SelectedBackColor = System.Drawing.Color.Black;
      this.acttoolc.SelectedForeColor = System.Drawing.Color.Black;
      this.acttoolc.StayDown = false;
      this.acttoolc.TransparentImage = false;
      this.acttoolc.Margin = new System.Windows.Forms.Padding(50);
      this.acttoolc.Padding = new System.Windows.Forms.Padding(50);
      this.acttoolc.Location = new System.Drawing.Point(761, 150);
      this.acttoolc.Name = "acttoolc";
      this.acttoolc.Size = new System.Drawing.Size(40, 40);
      this.acttoolc.TabIndex = 157;
      this.acttoolc.Anchor = System.Windows.Forms.AnchorStyles.None;
      this.acttoolc.Click += new System.EventHandler(this.Acttoolc_Click);
      // 
      // btnMouseRotMov
      // 
      this.btnMouseRotMov.BackColor = System.Drawing.Color.White;
      this.btnMouseRotMov.BorderColor = System.Drawing.Color.LightGray;
      this.btnMouseRotMov.BorderRounded = false;
      this.btnMouseRotMov.BorderStyle = CalraDor.Btn.tBorderStyle.None;
      this.btnMouseRotMov.ButtonImage = Properties.Resources.mouse_rotate;
      this.btnMouseRotMov.ButtonImageFit = false;
      this.btnMouseRotMov.ButtonSecondImage = null;
      this.btnMouseRotMov.ForeColor = System.Drawing.Color.White;
      this.btnMouseRotMov.InactiveBackColor = System.Drawing.Color.FromArgb(0, 0, 0);
      this.btnMouseRotMov.InactiveBorderColor = System.Drawing.Color.FromArgb(0, 0, 0);
      this.btnMouseRotMov.InactiveForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
      this.btnMouseRotMov.Location = new System.Drawing.Point(658, 455);
      this.btnMouseRotMov.Name = "mouserotateclick";
      this.btnMouseRotMov.SelectedBackColor = System.Drawing.Color.Black;
      this.btnMouseRotMov.SelectedForeColor = System.Drawing.Color.Black;
      this.btnMouseRotMov.Size = new System.Drawing.Size(40, 40);
      this.btnMouseRotMov.StayDown = false;
      this.btnMouseRotMov.TabIndex = 159;
      this.btnMouseRotMov.TransparentImage = false;
      this.btnMouseRotMov.Click += new System.EventHandler(this.btnMouseRotMov_Click);
      // 
      // btnRstTrace
      // 
      this.btnRstTrace.BackColor = System.Drawing.Color.White;
      this.btnRstTrace.BorderColor = System.Drawing.Color.LightGray;
      this.btnRstTrace.BorderRounded = false;
      this.btnRstTrace.BorderStyle = CalraDor.Btn.tBorderStyle.None;
      this.btnRstTrace.ButtonImage = Properties.Resources.eraseline;
      this.btnRstTrace.ButtonImageFit = false;
      this.btnRstTrace.ButtonSecondImage = null;
      this.btnRstTrace.ForeColor = System.Drawing.Color.White;
      this.btnRstTrace.InactiveBackColor = System.Drawing.Color.FromArgb(0, 0, 0);
      this.btnRstTrace.InactiveBorderColor = System.Drawing.Color.FromArgb(0, 0, 0);
      this.btnRstTrace.InactiveForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
      this.btnRstTrace.Location = new System.Drawing.Point(700, 455);
      this.btnRstTrace.Name = "btnRstTrace";
      this.btnRstTrace.SelectedBackColor = System.Drawing.Color.Black;
      this.btnRstTrace.SelectedForeColor = System.Drawing.Color.Black;
      this.btnRstTrace.Size = new System.Drawing.Size(40, 40);
      this.btnRstTrace.StayDown = false;
      this.btnRstTrace.TransparentImage = false;
      this.btnRstTrace.Click += new System.EventHandler(this.btnRstTrace_Click);
      // 
      // btnRstStock
      // 
      this.btnRstStock.BackColor = System.Drawing.Color.White;
      this.btnRstStock.BorderColor = System.Drawing.Color.LightGray;
      this.btnRstStock.BorderRounded = false;
      this.btnRstStock.BorderStyle = CalraDor.Btn.tBorderStyle.None;
      this.btnRstStock.ButtonImage = Properties.Resources.eraser_cube;
      this.btnRstStock.ButtonImageFit = false;
      this.btnRstStock.ButtonSecondImage = null;
      this.btnRstStock.ForeColor = System.Drawing.Color.White;
      this.btnRstStock.InactiveBackColor = System.Drawing.Color.FromArgb(0, 0, 0);
      this.btnRstStock.InactiveBorderColor = System.Drawing.Color.FromArgb(0, 0, 0);
      this.btnRstStock.InactiveForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
      this.btnRstStock.Location = new System.Drawing.Point(752, 455);
      this.btnRstStock.Name = "btnRstStock";
      this.btnRstStock.SelectedBackColor = System.Drawing.Color.Black;
      this.btnRstStock.SelectedForeColor = System.Drawing.Color.Black;
      this.btnRstStock.Size = new System.Drawing.Size(40, 40);
      this.btnRstStock.StayDown = false;
      this.btnRstStock.TransparentImage = false;
      this.btnRstStock.Click += new System.EventHandler(this.btnRstStock_Click);
      // 
      // Canvas
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.Controls.Add(this.panelDiag);
      this.Controls.Add(this.btnMouseRotMov);
      this.Controls.Add(this.btnVisibleMachine);
      this.Controls.Add(this.btnVisibleCoordSys);
      this.Controls.Add(this.btnRstTrace);
      this.Controls.Add(this.btnRstStock);
      this.Controls.Add(this.acttoolc);
      this.Controls.Add(this.stockPopUp);
      this.Controls.Add(this.viewPopUp);
      this.Controls.Add(this.menuStrip1);
      this.Controls.Add(this.panel1);
      this.Controls.Add(this.toolStrip2);
      this.Name = "Canvas";
      this.Size = new System.Drawing.Size(798, 515);
      this.ControlAdded += new System.Windows.Forms.ControlEventHandler(this.Canvas_ControlAdded);
      this.ControlRemoved += new System.Windows.Forms.ControlEventHandler(this.Canvas_ControlRemoved);
      this.Resize += new System.EventHandler(this.Canvas_Resize);
      this.toolStrip2.ResumeLayout(false);
      this.toolStrip2.PerformLayout();
      this.menuStrip1.ResumeLayout(false);
      this.menuStrip1.PerformLayout();
      this.menuStripErr.ResumeLayout(false);
      this.menuStripErr.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

#endregion
  }
}
