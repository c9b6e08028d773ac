/*
 * A WinForms user control that hosts a 3D machine-model scene in panel1 and overlays touch buttons
 * and pop-ups that forward user choices to a ModelMotor (simRun). The constructor builds the
 * controls, creates a Feedback object wired to this control's message-box, message-strip and
 * alarm-strip methods, and hands ModelMotor the Feedback and a CanvasFunc bundle of UI callbacks.
 * A 50 ms timer drains Feedback requests on the UI thread. FirstActivated must run once the
 * control is parented: it creates the scene, subclasses the first child window of panel1 for touch
 * and pointer focus handling, and starts simRun. InitButtons then reveals the overlay controls,
 * and the static VisibleProps flags decide which button images are shown.
 */
using GLVisualizerNET;
using CalraDor;
using PelnoZo;
using AlnoTo;
using AlnoTo.Direct.Channel;
using GarviNia.ModelOperations;
using GarviNia.Properties;
using TelmeDor;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;


namespace GarviNia
{
	/// <summary>
	/// Implements IFeedbackCtrl; the simRun and feedback fields created in the constructor are
	/// shared by almost every handler below, so most handlers assume the constructor completed.
	/// </summary>
	public class Canvas : UserControl, IFeedbackCtrl
	{
		/// <summary>
		/// Manipulation mode for the view; the stored value changes only when simRun exists and
		/// accepts the mode, so a rejected set leaves the getter returning the previous mode.
		/// </summary>
		public ManipModeNET ActManipMode
		{
			get
			{
				return this.fActManipMode;
			}
			set
			{
				if (this.simRun != null && this.simRun.SetManipMode(value))
				{
					this.fActManipMode = value;
				}
			}
		}

		/// <summary>
		/// Payload of the UpdateSoftKeyReq event, carrying the camera attributes passed to
		/// RefreshCameraBtns.
		/// </summary>
		public struct SoftKeyProps
		{
			public readonly GarviNia.ModelHandling.ViewProps.CameraBaseAttr Camera;

			public SoftKeyProps(GarviNia.ModelHandling.ViewProps.CameraBaseAttr iCamera)
			{
				this.Camera = iCamera;
			}
		}

		public delegate void tInitButtons(bool collActive, List<PopUpCtrl.PopUpCtrlItemBase> viewList);

		public delegate void tRefreshToolIcon(ToolSolid.eToolSolidType tType);

		public delegate void tRefreshCameraBtns(GarviNia.ModelHandling.ViewProps.CameraBaseAttr iCamera);

		public delegate void tUpdateSoftKeyReq(Canvas.SoftKeyProps iSettings);

		public delegate void tVoidFunc();

		/// <summary>
		/// Snapshot of three UI callbacks handed to ModelMotor; the setters are private, so only
		/// the explicit conversion from a Canvas fills them, copying whatever delegates the Canvas
		/// holds at that moment.
		/// </summary>
		public class CanvasFunc
		{
			public Canvas.tInitButtons pInitButtons { get; private set; } = null;

			public Canvas.tRefreshToolIcon pRefreshToolIcon { get; private set; } = null;

			public Canvas.tRefreshCameraBtns pRefreshCameraBtns { get; private set; } = null;

			public static explicit operator Canvas.CanvasFunc(Canvas ctrl)
			{
				return new Canvas.CanvasFunc
				{
					pInitButtons = ctrl.pInitButtons,
					pRefreshToolIcon = ctrl.pRefreshToolIcon,
					pRefreshCameraBtns = ctrl.pRefreshCameraBtns
				};
			}
		}

		/// <summary>
		/// Guards FirstActivated so the scene setup runs only on the first call.
		/// </summary>
		private bool IsFirstActivated = true;

		/// <summary>
		/// Lazily created model editor window; reset to null when its handle is destroyed so
		/// ShowEditor builds a fresh one.
		/// </summary>
		private Placement TreeEditor;

		private ModelMotor simRun;

		private Feedback.tMsgBoxShow pMsgBoxShow = null;

		private Feedback.tSetMessage pSetMessage = null;

		private Feedback.tSetMessage pSetAlarm = null;

		private Canvas.tInitButtons pInitButtons = null;

		private Canvas.tRefreshToolIcon pRefreshToolIcon = null;

		private Canvas.tRefreshCameraBtns pRefreshCameraBtns = null;

		private Feedback feedback;

		private ManipModeNET fActManipMode = ManipModeNET.Rotate;

		/// <summary>
		/// Nearest TouchForm ancestor, found in FirstActivated; WndProc focuses it when the view is
		/// touched or clicked.
		/// </summary>
		private TouchForm myForm = null;

		/// <summary>
		/// True while the mouse-mode button is in pan mode, false in rotate mode.
		/// </summary>
		private bool MouseMov = false;

		/// <summary>
		/// Placeholder label filling the control until InitButtons removes it.
		/// </summary>
		private Label loadText = new Label();

		/// <summary>
		/// Pumps feedback.ProcessRequests; as a WinForms timer it ticks on the UI thread.
		/// </summary>
		private Timer ReqProcessTimer = null;

		private IContainer components = null;

		private ToolStrip toolStrip2;

		private ToolStripButton collisionButton;

		private ToolStripButton CheckCollision;

		private TouchPanel panel1;

		private SaveFileDialog saveFileDialog1;

		private MenuStrip menuStrip1;

		private MenuStrip menuStripErr;

		private ToolStripTextBox LogInput;

		private ToolStripTextBox wpPoseText;

		private ToolStripTextBox almText;

		private ToolStripTextBox almDetail;

		private Btn acttoolc;

		private PopUpCtrl popupVisibleMachPart;

		private Btn btnVisibleCoordSys;

		private Btn btnMouseRotMov;

		private Btn btnRstTrace;

		private Btn btnRstStock;

		private PopUpCtrl stockPopUp;

		private PopUpCtrl viewPopUp;

		private Btn btnFitView;

		private Panel panelDiag;

		private Label LabelTime;

		public Canvas()
		{
			// The wait cursor covers control creation and is reset before Feedback and ModelMotor
			// are created.
			Cursor.Current = Cursors.WaitCursor;
			this.InitializeComponent();
			// Overlay buttons stay hidden until InitButtons is called.
			this.SetVisibleCtrl(false);
			this.loadText.Text = "";
			this.loadText.Dock = DockStyle.Fill;
			this.loadText.TextAlign = ContentAlignment.MiddleCenter;
			this.SetStyle();
			base.Controls.Add(this.loadText);
			// Puts loadText just before panel1 in the collection, which puts it in front in
			// z-order; with the designer order panel1 sits at index 12, loadText is added at 14
			// and moved to 11.
			base.Controls.SetChildIndex(this.loadText, this.Controls.IndexOf(this.panel1) - 1);
			this.loadText.Location = new Point(0, 0);
			// The callback delegates are created before the CanvasFunc cast on the ModelMotor
			// line, because that cast copies pInitButtons, pRefreshToolIcon and pRefreshCameraBtns
			// at that moment; assigning them later would hand ModelMotor nulls.
			this.pMsgBoxShow = new Feedback.tMsgBoxShow(this.MsgBoxShow);
			this.pInitButtons = new Canvas.tInitButtons(this.InitButtons);
			this.pSetMessage = new Feedback.tSetMessage(this.SetMessage);
			this.pSetAlarm = new Feedback.tSetMessage(this.SetAlarm);
			this.pRefreshToolIcon = new Canvas.tRefreshToolIcon(this.RefreshToolIcon);
			this.pRefreshCameraBtns = new Canvas.tRefreshCameraBtns(this.RefreshCameraBtns);
			Cursor.Current = Cursors.Default;
			this.feedback = new Feedback(this);
			this.feedback.Init(this.pMsgBoxShow, this.pSetMessage, this.pSetAlarm);
			this.feedback.ClearMessage();
			this.feedback.ClearAlarm();
			this.simRun = new ModelMotor(this, this.feedback, (Canvas.CanvasFunc)this);
			this.panelDiag.Visible = false;
			this.ReqProcessTimer = new Timer();
			this.ReqProcessTimer.Tick += new EventHandler(this.ReqProcessTimer_Tick);
			this.ReqProcessTimer.Interval = 50;
			this.ReqProcessTimer.Enabled = true;
			this.ReqProcessTimer.Start();
		}

		/// <summary>
		/// Runs every 50 ms for the whole lifetime of the control until OnHandleDestroyed stops it.
		/// </summary>
		private void ReqProcessTimer_Tick(object sender, EventArgs e)
		{
			this.feedback.ProcessRequests();
		}

		private void SetStyle()
		{
			Color backgroundColor = Color.White;
			this.loadText.BackColor = backgroundColor;
			this.panel1.BackColor = backgroundColor;
			this.toolStrip2.BackColor = backgroundColor;
			this.menuStrip1.BackColor = backgroundColor;
			this.menuStripErr.BackColor = backgroundColor;
		}

		/// <summary>
		/// Walks up the Parent chain and returns the nearest TouchForm, or null when none of the
		/// ancestors is one.
		/// </summary>
		private object LookupMyParentWin()
		{
			for (Control current = this.Parent; current != null; current = current.Parent)
			{
				if (current is TouchForm)
				{
					TouchForm result = current as TouchForm;
					bool flag = result != null;
					if (flag)
					{
						return result;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Public and driven from outside; exceptions are swallowed so a failing status query never
		/// breaks the caller's timer.
		/// </summary>
		public void Timer_Tick()
		{
			try
			{
				bool flag = this.simRun != null;
				if (flag)
				{
					this.CheckCollision.Enabled = this.simRun.GetCollSwitchEnabled();
				}
				// The timing text is built only while the diagnostics panel is visible; all values
				// are shown with a "us" unit, the first line holding the cycle values and the
				// last-time values, the second line the remaining maxima.
				bool visible = this.panelDiag.Visible;
				if (visible)
				{
					ModelMotor.TimeInfo timeInfo = this.simRun.GetTimeInfo();
					this.LabelTime.Text = string.Concat(new object[]
					{
						"Cycle[last]: ",
						timeInfo.LastCycleTime,
						"us | Cycle[max]: ",
						timeInfo.MaxCycleTime,
						"us | MovMach[last]: ",
						timeInfo.LastMovMachTime,
						"us | NCcomm[last]: ",
						timeInfo.LastCommTime,
						"us | RunOne[last]: ",
						timeInfo.LastRunOneTime,
						"us\r\nMovMach[max]: ",
						timeInfo.MaxMovMachTime,
						"us | NCcomm[max]: ",
						timeInfo.MaxCommTime,
						"us | RunOne[max]: ",
						timeInfo.MaxRunOneTime,
						"us"
					});
				}
			}
			catch (Exception ex)
			{
				string message = ex.Message;
			}
		}

		/// <summary>
		/// Clicking the timing label sets every maximum to 0 and every minimum to double.MaxValue
		/// on the TimeInfo returned by GetTimeInfo; the last-time fields are left as they are.
		/// </summary>
		private void LabelTime_Click(object sender, EventArgs e)
		{
			ModelMotor.TimeInfo timeInfo = this.simRun.GetTimeInfo();
			timeInfo.MaxRunOneTime = 0.0;
			timeInfo.MinRunOneTime = 1.7976931348623157E+308;
			timeInfo.MaxCommTime = 0.0;
			timeInfo.MinCommTime = 1.7976931348623157E+308;
			timeInfo.MinMovMachTime = 1.7976931348623157E+308;
			timeInfo.MaxMovMachTime = 0.0;
			timeInfo.MinCycleTime = 1.7976931348623157E+308;
			timeInfo.MaxCycleTime = 0.0;
		}

		/// <summary>
		/// Does nothing unless simRun is running. Reuses an open editor, otherwise builds one from
		/// simRun's editor data, attaches it to the parent panel's soft-key menus when that
		/// ancestor is a VELRETORFormPanelBase, and connects it to simRun before showing it. Any
		/// failure is reported in the message strip with the exception text.
		/// </summary>
		public void ShowEditor()
		{
			try
			{
				if (this.simRun != null && this.simRun.IsRunning)
				{
					bool flag = this.TreeEditor == null || this.TreeEditor.IsDisposed;
					if (flag)
					{
						this.feedback.SetMessage("Model editor starting...", "", true);
						ModelMotor.TempEditorInitData editorInitData = this.simRun.GetEditorInitData();
						this.TreeEditor = new Placement(editorInitData.ScHandler, editorInitData.ScLoader, editorInitData.ScNode);
						this.TreeEditor.Init(editorInitData.CMDAsync);
						this.TreeEditor.SetToolNodes(editorInitData.ToolNodeXFrameIDs);
						VELRETORFormPanelBase nctformPanelBase = this.LookupMyParentWin() as VELRETORFormPanelBase;
						bool flag2 = nctformPanelBase != null;
						if (flag2)
						{
							nctformPanelBase.softkeyForm.AddNctForm(this.TreeEditor);
							this.TreeEditor.FatherForm = nctformPanelBase;
							this.TreeEditor.skeyAllMenu.ParentForm = nctformPanelBase.GetThisForm;
							this.TreeEditor.skeyAllMenu.ParentPanel = nctformPanelBase.GetThisPanel;
							this.TreeEditor.skeyAllMenu.ParentMenu = nctformPanelBase.skeyAllMenu.MenuValue;
						}
						// Subscribing before ConnectEditor ensures that closing the editor always
						// disconnects it from simRun.
						this.TreeEditor.HandleDestroyed += new EventHandler(this.TreeEditor_HandleDestroyed);
						this.simRun.ConnectEditor(this.TreeEditor.GetEditor());
						this.feedback.ClearMessage();
					}
					this.TreeEditor.Show();
				}
			}
			catch (Exception ex)
			{
				this.feedback.SetMessage("Starting model editor failed!", ex.Message, false);
			}
		}

		/// <summary>
		/// Reverses ShowEditor's hookup when the editor window goes away; clearing TreeEditor makes
		/// the next ShowEditor create a new editor.
		/// </summary>
		private void TreeEditor_HandleDestroyed(object sender, EventArgs e)
		{
			this.TreeEditor.HandleDestroyed -= new EventHandler(this.TreeEditor_HandleDestroyed);
			this.simRun.DisconnectEditor();
			this.TreeEditor = null;
		}

		public void Close()
		{
		}

		/// <summary>
		/// The handler is detached before the editor is disposed; otherwise disposing it would
		/// raise HandleDestroyed, which disconnects again and sets TreeEditor to null, so the
		/// CloseItReally call after Dispose would hit a null reference. The request timer is
		/// stopped so ProcessRequests no longer runs after teardown.
		/// </summary>
		protected override void OnHandleDestroyed(EventArgs e)
		{
			bool flag = this.TreeEditor != null;
			if (flag)
			{
				this.TreeEditor.HandleDestroyed -= new EventHandler(this.TreeEditor_HandleDestroyed);
				this.simRun.DisconnectEditor();
				this.TreeEditor.Dispose();
				this.TreeEditor.CloseItReally();
			}
			bool flag2 = this.simRun.Dispose();
			this.ReqProcessTimer.Stop();
			this.ReqProcessTimer.Tick -= new EventHandler(this.ReqProcessTimer_Tick);
			base.OnHandleDestroyed(e);
		}

		/// <summary>
		/// Keeps the right-hand column 20 px from the right edge at its own Y, and the bottom-row
		/// buttons 35 px above the bottom edge at right offsets of 120, 68 and 16. For example, at
		/// 798x515 with 40 px buttons the column sits at x=738 and the mouse-mode button at (638,
		/// 440).
		/// </summary>
		private void Canvas_Resize(object sender, EventArgs e)
		{
			this.btnVisibleCoordSys.Location = new Point(base.Width - this.btnVisibleCoordSys.Width - 20, this.btnVisibleCoordSys.Location.Y);
			this.popupVisibleMachPart.Location = new Point(base.Width - this.popupVisibleMachPart.Width - 20, this.popupVisibleMachPart.Location.Y);
			this.acttoolc.Location = new Point(base.Width - this.acttoolc.Width - 20, this.acttoolc.Location.Y);
			this.stockPopUp.Location = new Point(base.Width - this.stockPopUp.Width - 20, this.stockPopUp.Location.Y);
			this.viewPopUp.Location = new Point(base.Width - this.viewPopUp.Width - 20, this.viewPopUp.Location.Y);
			this.btnFitView.Location = new Point(base.Width - this.btnFitView.Width - 20, this.btnFitView.Location.Y);
			this.btnMouseRotMov.Location = new Point(base.Width - this.btnMouseRotMov.Width - 120, base.Height - this.btnMouseRotMov.Height - 35);
			this.btnRstTrace.Location = new Point(base.Width - this.btnRstTrace.Width - 68, base.Height - this.btnRstTrace.Height - 35);
			this.btnRstStock.Location = new Point(base.Width - this.btnRstTrace.Width - 16, base.Height - this.btnRstTrace.Height - 35);
		}

		/// <summary>
		/// Chooses the tool icon from the tool type: the plain images when VisibleProps.VisibleTool
		/// is false and the "active" images when it is true. The three turning types share one
		/// image, DRILLTIP reuses the endmill image, and any other type shows the empty image.
		/// </summary>
		private void RefreshToolIcon(ToolSolid.eToolSolidType iTType)
		{
			try
			{
				bool flag = !VisibleProps.VisibleTool;
				if (flag)
				{
					switch (iTType)
					{
					case ToolSolid.eToolSolidType.BALLNOSE:
						this.acttoolc.ButtonImage = Resources.ballnose;
						break;
					case ToolSolid.eToolSolidType.DRILL:
						this.acttoolc.ButtonImage = Resources.drill;
						break;
					case ToolSolid.eToolSolidType.ENDMILL:
						this.acttoolc.ButtonImage = Resources.endmill;
						break;
					case ToolSolid.eToolSolidType.TURN_OD:
						this.acttoolc.ButtonImage = Resources.turn;
						break;
					case ToolSolid.eToolSolidType.TURN_ID:
						this.acttoolc.ButtonImage = Resources.turn;
						break;
					case ToolSolid.eToolSolidType.TURN_DIAM:
						this.acttoolc.ButtonImage = Resources.turn;
						break;
					case ToolSolid.eToolSolidType.DRILLTIP:
						this.acttoolc.ButtonImage = Resources.endmill;
						break;
					case ToolSolid.eToolSolidType.REAMER:
						this.acttoolc.ButtonImage = Resources.drill2;
						break;
					case ToolSolid.eToolSolidType.TS27R:
						this.acttoolc.ButtonImage = Resources.Probe;
						break;
					default:
						this.acttoolc.ButtonImage = Resources.empty;
						break;
					}
				}
				else
				{
					switch (iTType)
					{
					case ToolSolid.eToolSolidType.BALLNOSE:
						this.acttoolc.ButtonImage = Resources.ballnoseactive;
						break;
					case ToolSolid.eToolSolidType.DRILL:
						this.acttoolc.ButtonImage = Resources.drillactive;
						break;
					case ToolSolid.eToolSolidType.ENDMILL:
						this.acttoolc.ButtonImage = Resources.endmillactive;
						break;
					case ToolSolid.eToolSolidType.TURN_OD:
						this.acttoolc.ButtonImage = Resources.turnactive;
						break;
					case ToolSolid.eToolSolidType.TURN_ID:
						this.acttoolc.ButtonImage = Resources.turnactive;
						break;
					case ToolSolid.eToolSolidType.TURN_DIAM:
						this.acttoolc.ButtonImage = Resources.turnactive;
						break;
					case ToolSolid.eToolSolidType.DRILLTIP:
						this.acttoolc.ButtonImage = Resources.endmillactive;
						break;
					case ToolSolid.eToolSolidType.REAMER:
						this.acttoolc.ButtonImage = Resources.drill2active;
						break;
					case ToolSolid.eToolSolidType.TS27R:
						this.acttoolc.ButtonImage = Resources.Probeactive;
						break;
					default:
						this.acttoolc.ButtonImage = Resources.emptyactive;
						break;
					}
				}
				this.acttoolc.Refresh();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Machine model");
			}
		}

		/// <summary>
		/// Called for child windows of panel1. It replaces the window procedure with WndProc and
		/// stores the previous one for chaining. The delegate is kept in the wndProc field so the
		/// garbage collector cannot free it while native code still holds its function pointer.
		/// Returning false ends EnumChildWindows after the first child, so only that window is
		/// subclassed.
		/// </summary>
		private bool EnumChildWinCallbackDef(IntPtr hWnd, int lParam)
		{
			try
			{
				this.wndProc = new Canvas.WndProcHandler(this.WndProc);
				this.prevWndProcF = WinCEAPI.APIGetWindowLongPtr(hWnd, -4);
				IntPtr value = WinCEAPI.APISetWindowLongPtr(hWnd, -4, Marshal.GetFunctionPointerForDelegate<WndProcHandler>(wndProc));
			}
			catch (Exception ex)
			{
				string message = ex.Message;
			}
			return false;
		}

		/// <summary>
		/// Lazy iterator: GetTouchInputInfo runs on the first MoveNext, and the finally block
		/// closes the touch handle once enumeration ends or the foreach disposes the iterator. The
		/// low word of wParam gives the number of touch points, so one TouchEventArgs is yielded
		/// for each point.
		/// </summary>
		private IEnumerable<TouchEventArgs> DecodeMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam, float dpiX, float dpiY)
		{
			uint inputCount = (uint)WinCEAPI.LOWORD(wParam);
			WinCEAPI.TOUCHINPUT[] inputs = new WinCEAPI.TOUCHINPUT[inputCount];
			try
			{
				bool flag = !WinCEAPI.GetTouchInputInfo(lParam, inputCount, ref inputs);
				if (flag)
				{
					throw new Exception("Error calling GetTouchInputInfo API");
				}
				Control dispatchControl = this;
				for (int i = 0; i < (int)inputCount; i++)
				{
					TouchEventArgs retVal = new TouchEventArgs(dispatchControl, dpiX, dpiY, ref inputs[i]);
					yield return retVal;
					retVal = null;
				}
				dispatchControl = null;
			}
			finally
			{
				WinCEAPI.CloseTouchInputHandle(lParam);
			}
			yield break;
		}

		/// <summary>
		/// Subclassed window procedure: a touch-down, pointer activation or pointer down,
		/// left-button down or right-button up marks the window active, which focuses myForm if it
		/// is not already focused. Every message, handled or not and even after an exception, is
		/// then passed on to the previous window procedure.
		/// </summary>
		private IntPtr WndProc(IntPtr hwnd, uint msg, IntPtr wParam, IntPtr lParam)
		{
			try
			{
				bool mWndActive = false;
				
				switch ((WinCEAPI.WindowsMessages)msg)
				{
					
					case WinCEAPI.WindowsMessages.WM_TOUCH:
					{
						// Touch coordinates are always converted at a fixed 96 DPI.
						float dpiX = 96f;
						float dpiY = 96f;
						foreach (TouchEventArgs e in this.DecodeMessage(hwnd, (int)msg, wParam, lParam, dpiX, dpiY))
						{
							if (e.IsTouchDown)
							{
								mWndActive = true;
							}
							if (e.IsTouchMove)
							{
							}
							if (e.IsTouchUp)
							{
							}
						}
						break;
					}
					case WinCEAPI.WindowsMessages.WM_POINTERACTIVATE:
					{
						mWndActive = true;
						break;
					}
					
					case WinCEAPI.WindowsMessages.WM_POINTERENTER:
						break;
					case WinCEAPI.WindowsMessages.WM_POINTERLEAVE:
						break;
					case WinCEAPI.WindowsMessages.WM_POINTERDOWN:
					{
						mWndActive = true;
						PointerEventArgs pointerEvent = new PointerEventArgs(lParam, wParam);
						break;
					}
					case WinCEAPI.WindowsMessages.WM_POINTERUP:
						break;
					case WinCEAPI.WindowsMessages.WM_POINTERUPDATE:
					{
						PointerEventArgs pointerEvent = new PointerEventArgs(lParam, wParam);
						break;
					}
					
					case WinCEAPI.WindowsMessages.WM_MOUSEACTIVATE:
					{
						break;
					}
					case WinCEAPI.WindowsMessages.WM_LBUTTONDOWN:
					case WinCEAPI.WindowsMessages.WM_RBUTTONUP:
					{
						mWndActive = true;
						break;
					}
				}
				if (mWndActive)
				{
					if (this.myForm != null)
					{
						if (!this.myForm.Focused) this.myForm.Focus();
					}
				}
			}
			catch (Exception ex)
			{
				string message = ex.Message;
			}
			return TelmeDor.WinCEAPI.APICallWindowProc(this.prevWndProcF, hwnd, msg, wParam, lParam);
		}

		/// <summary>
		/// One-time setup that must follow parenting, because it searches ancestors for the
		/// TouchForm. It creates the scene handler and loader, binds the scene to panel1's handle,
		/// subclasses panel1's first child window, appends the scene product version to Text, and
		/// passes everything to simRun.Init. A setup failure is shown in a message box, and
		/// IsFirstActivated stays false, so the setup is not retried.
		/// </summary>
		public void FirstActivated()
		{
			if (!this.IsFirstActivated) return;
			this.IsFirstActivated = false;
			this.SetStyle();
			this.SetMessage("Initializing...", "", false);
			try
			{
				object myParent = this.LookupMyParentWin();
				if (myParent != null && myParent is TouchForm)
				this.myForm = (TouchForm)this.LookupMyParentWin();
			}
			catch (Exception ex)
			{
				string message = ex.Message;
			}
			try
			{
				SceneHandler pSceneHandler = new SceneHandler();
				SceneLoaderNET pSceneLoader = new SceneLoaderNET();
				TempNodeHandler dummy = new TempNodeHandler();
				pSceneHandler.SetupWindow(this.panel1.Handle);
				this.panel1.Refresh();
				// The callback is kept in a field so it stays reachable while EnumChildWindows
				// calls it.
				this.pCallback = new tCallback(this.EnumChildWinCallbackDef);
				EnumChildWindows(this.panel1.Handle, this.pCallback, 0);
				Assembly asem = Assembly.GetAssembly(typeof(GLVisualizerNET.SceneHandler));
				FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(asem.Location);
				string ver = pSceneHandler.ProductVersion;
				this.Text = this.Text + "Corvex Machine model " + ver;
				this.simRun.Init(pSceneHandler, pSceneLoader, dummy);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "MachineModel - load error");
			}
		}

		/// <summary>
		/// Callback that ModelMotor receives through CanvasFunc: removes the loading label, shows
		/// the overlay controls and syncs the collision toggle, the coordinate-system image and the
		/// view pop-up.
		/// </summary>
		public void InitButtons(bool collActive, List<PopUpCtrl.PopUpCtrlItemBase> iViewList)
		{
			if (this.Controls.Count > 0 && this.Controls.Contains(this.loadText))
			{
				this.Controls.Remove(this.loadText);
			}
			this.SetVisibleCtrl(true);
			this.CheckCollision.Checked = collActive;
			this.SetCollisionBtn();
			this.SetCoordSysBtnImage();
			this.InitViewButtons(iViewList);
		}

		/// <summary>
		/// iViewList must not be null. A non-empty list replaces the pop-up items with a 1xN grid,
		/// so three views fill Items[0,0] to Items[0,2] and the button shows Items[0,0].Normal. An
		/// empty list keeps any earlier items; the pop-up is hidden only when there is no first
		/// item at all.
		/// </summary>
		public void InitViewButtons(List<PopUpCtrl.PopUpCtrlItemBase> iViewList)
		{
			bool flag = iViewList.Count > 0;
			if (flag)
			{
				this.viewPopUp.Visible = true;
				this.viewPopUp.Items = new PopUpCtrl.PopUpCtrlItemBase[1, iViewList.Count];
				for (int i = 0; i < iViewList.Count; i++)
				{
					this.viewPopUp.Items[0, i] = iViewList[i];
				}
			}
			bool flag2 = this.viewPopUp.Items != null && this.viewPopUp.Items.Length > 0 && this.viewPopUp.Items[0, 0] != null;
			if (flag2)
			{
				this.viewPopUp.Visible = true;
				this.viewPopUp.BackgroundImage = this.viewPopUp.Items[0, 0].Normal;
				this.viewPopUp.Visible = true;
			}
			else
			{
				this.viewPopUp.Visible = false;
			}
			this.viewPopUp.Update();
		}

		/// <summary>
		/// Forwards camera changes to UpdateSoftKeyReq subscribers wrapped in SoftKeyProps.
		/// </summary>
		private void RefreshCameraBtns(GarviNia.ModelHandling.ViewProps.CameraBaseAttr iCamera)
		{
			this.UpdateSoftKeyReqFire(new Canvas.SoftKeyProps(iCamera));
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
			this.ActManipMode = ManipModeNET.Pan;
		}

		private void RotHToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.ActManipMode = ManipModeNET.Rotate;
		}

		private void selectToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.ActManipMode = ManipModeNET.Select;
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
		/// Acts only while the simulation runs. The 1-based FilterIndex follows the dialog filter:
		/// 1 exports binary STL, 2 exports ASCII STL, and the "All files" entry (3) falls back to
		/// binary. Stock index 0 is always exported.
		/// </summary>
		private void SaveStockButton_Click(object sender, EventArgs e)
		{
			bool flag = !this.simRun.GetSimIsRunning();
			if (!flag)
			{
				bool flag2 = this.saveFileDialog1.ShowDialog() == DialogResult.OK;
				if (flag2)
				{
					string fileName = this.saveFileDialog1.FileName;
					int filterIndex = this.saveFileDialog1.FilterIndex;
					int num = filterIndex;
					switch (num)
					{
					case 1:
						this.Cmd_ExportStock(fileName, 0, true);
						break;
					case 2:
						this.Cmd_ExportStock(fileName, 0, false);
						break;
					default:
						this.Cmd_ExportStock(fileName, 0, true);
						break;
					}
				}
			}
		}

		public void Cmd_ExportStock(string iFilePath, int iStockIdx, bool STLBin)
		{
			this.simRun.ExportStock(iFilePath, iStockIdx, STLBin);
		}

		/// <summary>
		/// Ignored unless simRun exists and is running.
		/// </summary>
		public void SetCamera(GarviNia.ModelHandling.ViewProps.CameraBase iCameraBase)
		{
			bool flag = this.simRun != null && this.simRun.IsRunning;
			if (flag)
			{
				this.simRun.SetCamera(iCameraBase);
			}
		}

		/// <summary>
		/// Shows the acknowledged look only while the simulation runs; SetCollisionBtn also calls
		/// it with null arguments.
		/// </summary>
		private void collisionButton_Click(object sender, EventArgs e)
		{
			bool flag = !this.simRun.GetSimIsRunning();
			if (!flag)
			{
				this.collisionButton.Image = Resources.Accept1;
				this.collisionButton.BackColor = Color.LimeGreen;
			}
		}

		/// <summary>
		/// CheckOnClick has already flipped Checked before Click fires, so the new state is sent to
		/// simRun; the button look is refreshed only when simRun reports the change.
		/// </summary>
		private void CheckCollision_Click(object sender, EventArgs e)
		{
			bool flag = this.simRun.CollSupervisionChanged(this.CheckCollision.Checked);
			if (flag)
			{
				this.SetCollisionBtn();
			}
		}

		/// <summary>
		/// Acts only on items whose AdditionalData is a VisibilityFlags value. After a successful
		/// change, item [0,1], the housing entry built in InitializeComponent, is enabled only
		/// while the machine is visible.
		/// </summary>
		private void PopupVisibleMachPart_SelectedItemChanged(PopUpCtrl.PopUpCtrlItemBase iSelected, EventArgs e)
		{
			bool flag = iSelected.AdditionalData is VisibleProps.VisibilityFlags;
			if (flag)
			{
				bool flag2 = this.simRun.SetVisibility((VisibleProps.VisibilityFlags)iSelected.AdditionalData);
				bool flag3 = flag2;
				if (flag3)
				{
					bool flag4 = !VisibleProps.VisibleMachine;
					if (flag4)
					{
						this.popupVisibleMachPart.Items[0, 1].Enabled = false;
					}
					else
					{
						this.popupVisibleMachPart.Items[0, 1].Enabled = true;
					}
				}
			}
		}

		private void btnVisibleCoordSys_Click(object sender, EventArgs e)
		{
			this.simRun.ChangeCoordSysVisible();
			this.SetCoordSysBtnImage();
		}

		private void btnFitView_Click(object sender, EventArgs e)
		{
			if (this.simRun != null) this.simRun.FitView();
		}

		private void Acttoolc_Click(object sender, EventArgs e)
		{
			try
			{
				this.simRun.SetVisibility(VisibleProps.VisibilityFlags.vTool);
			}
			catch (Exception ex)
			{
				string message = ex.Message;
			}
		}

		/// <summary>
		/// Toggles between pan and rotate; the button image follows MouseMov even if the
		/// ActManipMode setter rejects the mode.
		/// </summary>
		private void btnMouseRotMov_Click(object sender, EventArgs e)
		{
			this.MouseMov = !this.MouseMov;
			bool mouseMov = this.MouseMov;
			if (mouseMov)
			{
				this.ActManipMode = ManipModeNET.Pan;
				this.btnMouseRotMov.ButtonImage = Resources.mouse_move;
			}
			else
			{
				this.ActManipMode = ManipModeNET.Rotate;
				this.btnMouseRotMov.ButtonImage = Resources.mouse_rotate;
			}
		}

		private void stockPopUp_SelectedItemChanged(PopUpCtrl.PopUpCtrlItemBase iSelected, EventArgs e)
		{
			this.simRun.ChangeStockTraceVisible(iSelected);
		}

		private void viewPopUp_SelectedItemChanged(PopUpCtrl.PopUpCtrlItemBase iSelected, EventArgs e)
		{
			this.simRun.ChangeView(iSelected);
		}

		private void btnRstTrace_Click(object sender, EventArgs e)
		{
			this.simRun.ResetStockTraceVisible(false, true);
		}

		private void btnRstStock_Click(object sender, EventArgs e)
		{
			this.simRun.ResetStockTraceVisible(true, false);
		}

		private void traceLineButton_Click(object sender, EventArgs e)
		{
			
		}

		private DialogResult MsgBoxShow(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
		{
			return MessageBox.Show(text, caption, buttons, icon, defaultButton);
		}

		/// <summary>
		/// The alarm strip is shown when either text is non-empty. A null argument leaves the
		/// existing text in place, so SetAlarm(null, null) hides the strip but keeps the old text.
		/// Layout is performed on resume only when iForceRefresh is set.
		/// </summary>
		private void SetAlarm(string iAlarmMessage, string iDetails, bool iForceRefresh = false)
		{
			this.menuStripErr.SuspendLayout();
			this.menuStripErr.Visible = ((iAlarmMessage != null && iAlarmMessage.Length > 0) || (iDetails != null && iDetails.Length > 0));
			if (iAlarmMessage != null)
			{
				this.almText.Text = iAlarmMessage;
			}
			if (iDetails != null)
			{
				this.almDetail.Text = iDetails;
			}
			if (iForceRefresh)
			{
				this.menuStripErr.Refresh();
			}
			this.menuStripErr.ResumeLayout(iForceRefresh);
		}

		/// <summary>
		/// Same rules as SetAlarm, applied to the message strip: LogInput holds the message and
		/// wpPoseText the details.
		/// </summary>
		private void SetMessage(string iMessage, string iDetails, bool iForceRefresh = false)
		{
			this.menuStrip1.SuspendLayout();
			this.menuStrip1.Visible = ((iMessage != null && iMessage.Length > 0) || (iDetails != null && iDetails.Length > 0));
			if (iMessage != null)
			{
				this.LogInput.Text = iMessage;
			}
			if (iDetails != null)
			{
				this.wpPoseText.Text = iDetails;
			}
			if (iForceRefresh)
			{
				this.menuStrip1.Refresh();
			}
			this.menuStrip1.ResumeLayout(iForceRefresh);
		}

		/// <summary>
		/// Covers the overlay buttons, the pop-ups and the bottom tool strip; panel1, panelDiag and
		/// both message strips are not affected.
		/// </summary>
		private void SetVisibleCtrl(bool iVisible)
		{
			this.btnMouseRotMov.Visible = iVisible;
			this.popupVisibleMachPart.Visible = iVisible;
			this.btnVisibleCoordSys.Visible = iVisible;
			this.btnRstTrace.Visible = iVisible;
			this.btnRstStock.Visible = iVisible;
			this.acttoolc.Visible = iVisible;
			this.stockPopUp.Visible = iVisible;
			this.viewPopUp.Visible = iVisible;
			this.toolStrip2.Visible = iVisible;
			this.btnFitView.Visible = iVisible;
		}

		/// <summary>
		/// The image follows the static VisibleProps.VisibleCoordSys flag, so callers change the
		/// flag first, as btnVisibleCoordSys_Click does through simRun.
		/// </summary>
		private void SetCoordSysBtnImage()
		{
			bool visibleCoordSys = VisibleProps.VisibleCoordSys;
			if (visibleCoordSys)
			{
				this.btnVisibleCoordSys.ButtonImage = Resources.XYZ_4_active;
			}
			else
			{
				this.btnVisibleCoordSys.ButtonImage = Resources.XYZ_4;
			}
		}

		/// <summary>
		/// When unchecked, it also calls collisionButton_Click, which turns the acknowledge button
		/// green while the simulation runs.
		/// </summary>
		private void SetCollisionBtn()
		{
			bool @checked = this.CheckCollision.Checked;
			if (@checked)
			{
				this.CheckCollision.Image = Resources.TurnOn1;
				this.CheckCollision.Text = "Stop at Collision";
			}
			else
			{
				this.CheckCollision.Image = Resources.TurnOff1;
				this.CheckCollision.Text = "Don't stop at Collision";
				this.collisionButton_Click(null, null);
			}
		}

		/// <summary>
		/// The event uses explicit accessors over the eUpdateSoftKeyReq field, and
		/// UpdateSoftKeyReqFire invokes it only when a handler is attached.
		/// </summary>
		public event Canvas.tUpdateSoftKeyReq UpdateSoftKeyReq
		{
			add
			{
				this.eUpdateSoftKeyReq = (Canvas.tUpdateSoftKeyReq)Delegate.Combine(this.eUpdateSoftKeyReq, value);
			}
			remove
			{
				this.eUpdateSoftKeyReq = (Canvas.tUpdateSoftKeyReq)Delegate.Remove(this.eUpdateSoftKeyReq, value);
			}
		}

		private void UpdateSoftKeyReqFire(Canvas.SoftKeyProps iSettings)
		{
			bool flag = this.eUpdateSoftKeyReq != null;
			if (flag)
			{
				this.eUpdateSoftKeyReq(iSettings);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Adding controls in this order sets their z-order, earlier ones in front, which the
		/// constructor's loadText index depends on. The stock pop-up maps its three items to
		/// vStock, vTrace and both flags. The visibility pop-up puts machine at index 0 and housing
		/// at index 1. The save dialog's filter order defines the FilterIndex values read in
		/// SaveStockButton_Click.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			this.toolStrip2 = new ToolStrip();
			this.collisionButton = new ToolStripButton();
			this.CheckCollision = new ToolStripButton();
			this.panel1 = new TouchPanel();
			this.saveFileDialog1 = new SaveFileDialog();
			this.menuStrip1 = new MenuStrip();
			this.menuStripErr = new MenuStrip();
			this.LogInput = new ToolStripTextBox();
			this.wpPoseText = new ToolStripTextBox();
			this.almText = new ToolStripTextBox();
			this.almDetail = new ToolStripTextBox();
			this.popupVisibleMachPart = new PopUpCtrl();
			this.btnVisibleCoordSys = new Btn();
			this.acttoolc = new Btn();
			this.btnMouseRotMov = new Btn(this.components);
			this.btnRstTrace = new Btn(this.components);
			this.btnRstStock = new Btn(this.components);
			this.stockPopUp = new PopUpCtrl();
			this.viewPopUp = new PopUpCtrl();
			this.btnFitView = new Btn(this.components);
			this.panelDiag = new Panel();
			this.LabelTime = new Label();
			this.toolStrip2.SuspendLayout();
			this.menuStrip1.SuspendLayout();
			this.menuStripErr.SuspendLayout();
			this.SuspendLayout();
			// toolStrip2
			this.toolStrip2.Dock = DockStyle.Bottom;
			this.toolStrip2.Items.AddRange(new ToolStripItem[] { this.collisionButton, this.CheckCollision });
			this.toolStrip2.Location = new Point(59, 490);
			this.toolStrip2.Name = "toolStrip2";
			this.toolStrip2.Size = new Size(739, 25);
			this.toolStrip2.TabIndex = 8;
			this.toolStrip2.Text = "toolStrip2";
			// collisionButton
			this.collisionButton.BackColor = Color.LimeGreen;
			this.collisionButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.collisionButton.ImageTransparentColor = Color.Magenta;
			this.collisionButton.Name = "collisionButton";
			this.collisionButton.Size = new Size(23, 22);
			this.collisionButton.Text = "Acknowledge Collision";
			this.collisionButton.Visible = false;
			this.collisionButton.Click += new EventHandler(this.collisionButton_Click);
			// CheckCollision
			this.CheckCollision.Checked = true;
			this.CheckCollision.CheckOnClick = true;
			this.CheckCollision.CheckState = CheckState.Checked;
			this.CheckCollision.ImageTransparentColor = Color.Magenta;
			this.CheckCollision.Name = "CheckCollision";
			this.CheckCollision.Size = new Size(97, 22);
			this.CheckCollision.Text = "Stop at Collision";
			this.CheckCollision.Click += new EventHandler(this.CheckCollision_Click);
			// panel1
			this.panel1.Dock = DockStyle.Fill;
			this.panel1.Location = new Point(60, 27);
			this.panel1.Name = "panel1";
			this.panel1.Size = new Size(738, 488);
			this.panel1.TabIndex = 7;
			// panelDiag
			this.panelDiag.Location = new Point(27, 27);
			this.panelDiag.AutoSize = false;
			this.panelDiag.Name = "panelDiag";
			this.panelDiag.Size = new Size(500, 60);
			this.panelDiag.BackColor = Color.Transparent;
			this.panelDiag.Controls.Add(this.LabelTime);
			// LabelTime
			this.LabelTime.Location = new Point(0, 0);
			this.LabelTime.AutoSize = false;
			this.LabelTime.Name = "LabelTime";
			this.LabelTime.Size = new Size(500, 60);
			this.LabelTime.BackColor = Color.Transparent;
			this.LabelTime.Click += new EventHandler(this.LabelTime_Click);
			// stockPopUp
			this.stockPopUp.Name = "stockPopUp";
			this.stockPopUp.BackColor = Color.Transparent;
			this.stockPopUp.BackgroundImageLayout = ImageLayout.None;
			this.stockPopUp.Location = new Point(761, 210);
			this.stockPopUp.Size = new Size(40, 40);
			this.stockPopUp.BackgroundImageLayout = ImageLayout.Zoom;
			this.stockPopUp.ItemsImageLayout = ImageLayout.Zoom;
			this.stockPopUp.Anchor = AnchorStyles.None;
			this.stockPopUp.SpaceBetweenItems = 6;
			this.stockPopUp.Items = new PopUpCtrl.PopUpCtrlItemBase[,]
			{
				{
					new PopUpCtrl.PopUpCtrlItemBase(Resources.solid_view, Resources.solid_view_active, null, VisibleProps.VisibilityFlags.vStock),
					new PopUpCtrl.PopUpCtrlItemBase(Resources.line_view, Resources.line_view_active, null, VisibleProps.VisibilityFlags.vTrace),
					new PopUpCtrl.PopUpCtrlItemBase(Resources.cube_3, Resources.cube_3_active, null, VisibleProps.VisibilityFlags.vStock | VisibleProps.VisibilityFlags.vTrace)
				}
			};
			this.stockPopUp.SelectedItemChanged += new PopUpCtrl.SelectedItemChangedDelegate(this.stockPopUp_SelectedItemChanged);
			this.stockPopUp.Update();
			// viewPopUp
			this.viewPopUp.Name = "viewPopUp";
			this.viewPopUp.BackColor = Color.Transparent;
			this.viewPopUp.BackgroundImageLayout = ImageLayout.None;
			this.viewPopUp.Location = new Point(761, 270);
			this.viewPopUp.Size = new Size(40, 40);
			this.viewPopUp.BackgroundImageLayout = ImageLayout.Zoom;
			this.viewPopUp.ItemsImageLayout = ImageLayout.Zoom;
			this.viewPopUp.Anchor = AnchorStyles.None;
			this.viewPopUp.SpaceBetweenItems = 6;
			this.viewPopUp.Visible = false;
			this.viewPopUp.SelectedItemChanged += new PopUpCtrl.SelectedItemChangedDelegate(this.viewPopUp_SelectedItemChanged);
			// saveFileDialog1
			this.saveFileDialog1.DefaultExt = "stl";
			this.saveFileDialog1.Filter = "Binary stl (*.stl)|*.stl|ASCII stl (*.stl)|*.stl|All files (*.*)|*.*";
			this.saveFileDialog1.Title = "Save Stock Geometry";
			// menuStrip1
			this.menuStrip1.CanOverflow = true;
			this.menuStrip1.Items.AddRange(new ToolStripItem[] { this.LogInput, this.wpPoseText });
			this.menuStrip1.Location = new Point(59, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new Size(739, 27);
			this.menuStrip1.TabIndex = 5;
			this.menuStrip1.Text = "menuStrip1";
			// menuStripErr
			this.menuStripErr.CanOverflow = true;
			this.menuStripErr.Items.AddRange(new ToolStripItem[] { this.almText, this.almDetail });
			this.menuStripErr.Location = new Point(59, 0);
			this.menuStripErr.Name = "menuStripErr";
			this.menuStripErr.Size = new Size(739, 27);
			this.menuStripErr.TabIndex = 5;
			this.menuStripErr.Text = "";
			// LogInput
			this.LogInput.BackColor = SystemColors.ActiveCaption;
			this.LogInput.Font = new Font("Segoe UI Semibold", 9f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
			this.LogInput.ForeColor = SystemColors.Window;
			this.LogInput.Name = "LogInput";
			this.LogInput.ReadOnly = true;
			this.LogInput.Size = new Size(350, 23);
			// wpPoseText
			this.wpPoseText.BackColor = Color.PaleGoldenrod;
			this.wpPoseText.Name = "wpPoseText";
			this.wpPoseText.ReadOnly = true;
			this.wpPoseText.Size = new Size(200, 23);
			// almText
			this.almText.BackColor = Color.LightPink;
			this.almText.Font = new Font("Segoe UI Semibold", 9f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
			this.almText.ForeColor = SystemColors.Window;
			this.almText.Name = "almText";
			this.almText.ReadOnly = true;
			this.almText.Size = new Size(350, 23);
			// almDetail
			this.almDetail.BackColor = Color.LightPink;
			this.almDetail.Name = "almDetail";
			this.almDetail.ReadOnly = true;
			this.almDetail.Size = new Size(200, 23);
			// popupVisibleMachPart
			this.popupVisibleMachPart.Name = "popupVisibleMachPart";
			this.popupVisibleMachPart.BackColor = Color.Transparent;
			this.popupVisibleMachPart.BackgroundImageLayout = ImageLayout.None;
			this.popupVisibleMachPart.Location = new Point(761, 90);
			this.popupVisibleMachPart.Size = new Size(40, 40);
			this.popupVisibleMachPart.BackgroundImageLayout = ImageLayout.Zoom;
			this.popupVisibleMachPart.ItemsImageLayout = ImageLayout.Zoom;
			this.popupVisibleMachPart.Anchor = AnchorStyles.None;
			this.popupVisibleMachPart.SpaceBetweenItems = 6;
			this.popupVisibleMachPart.Items = new PopUpCtrl.PopUpCtrlItemBase[,]
			{
				{
					new PopUpCtrl.PopUpCtrlItemBase(Resources.visiblemach, Resources.visiblemach, null, VisibleProps.VisibilityFlags.vMachine),
					new PopUpCtrl.PopUpCtrlItemBase(Resources.visiblehousing, Resources.visiblehousing, null, VisibleProps.VisibilityFlags.vHousing)
				}
			};
			this.popupVisibleMachPart.SelectedItemChanged += new PopUpCtrl.SelectedItemChangedDelegate(this.PopupVisibleMachPart_SelectedItemChanged);
			this.popupVisibleMachPart.Update();
			// btnVisibleCoordSys
			this.btnVisibleCoordSys.Anchor = AnchorStyles.None;
			this.btnVisibleCoordSys.BackColor = Color.White;
			this.btnVisibleCoordSys.BorderColor = Color.LightGray;
			this.btnVisibleCoordSys.BorderRounded = false;
			this.btnVisibleCoordSys.BorderStyle = Btn.tBorderStyle.None;
			this.btnVisibleCoordSys.ButtonImage = Resources.XYZ_4;
			this.btnVisibleCoordSys.ButtonImageFit = false;
			this.btnVisibleCoordSys.ButtonSecondImage = null;
			this.btnVisibleCoordSys.ForeColor = Color.White;
			this.btnVisibleCoordSys.SelectedBackColor = Color.Black;
			this.btnVisibleCoordSys.SelectedForeColor = Color.Black;
			this.btnVisibleCoordSys.StayDown = false;
			this.btnVisibleCoordSys.TransparentImage = false;
			this.btnVisibleCoordSys.Size = new Size(40, 40);
			this.btnVisibleCoordSys.Location = new Point(761, 30);
			this.btnVisibleCoordSys.Margin = new Padding(50);
			this.btnVisibleCoordSys.Padding = new Padding(50);
			this.btnVisibleCoordSys.Name = "btnVisibleCoordSys";
			this.btnVisibleCoordSys.Click += new EventHandler(this.btnVisibleCoordSys_Click);
			// btnFitView
			this.btnFitView.Anchor = AnchorStyles.None;
			this.btnFitView.BackColor = Color.White;
			this.btnFitView.BorderColor = Color.LightGray;
			this.btnFitView.BorderRounded = false;
			this.btnFitView.BorderStyle = Btn.tBorderStyle.None;
			this.btnFitView.ButtonImage = null;
			this.btnFitView.ButtonImageFit = false;
			this.btnFitView.ButtonSecondImage = null;
			this.btnFitView.ForeColor = Color.DarkSlateGray;
			this.btnFitView.SelectedBackColor = Color.DarkGray;
			this.btnFitView.SelectedForeColor = Color.White;
			this.btnFitView.StayDown = false;
			this.btnFitView.TransparentImage = false;
			this.btnFitView.Size = new Size(40, 40);
			this.btnFitView.Location = new Point(761, 330);
			this.btnFitView.Margin = new Padding(50);
			this.btnFitView.Padding = new Padding(50);
			this.btnFitView.Name = "btnFitView";
			this.btnFitView.TabIndex = 159;
			this.btnFitView.Font = new Font("Segoe UI Semibold", 10f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.btnFitView.Text = "FIT";
			this.btnFitView.Click += new EventHandler(this.btnFitView_Click);
			// acttoolc
			this.acttoolc.BackColor = Color.White;
			this.acttoolc.BorderColor = Color.LightGray;
			this.acttoolc.BorderRounded = false;
			this.acttoolc.BorderStyle = Btn.tBorderStyle.None;
			this.acttoolc.ButtonImage = Resources.emptyactive;
			this.acttoolc.ButtonImageFit = false;
			this.acttoolc.ButtonSecondImage = null;
			this.acttoolc.ForeColor = Color.White;
			this.acttoolc.SelectedBackColor = Color.Black;
			this.acttoolc.SelectedForeColor = Color.Black;
			this.acttoolc.StayDown = false;
			this.acttoolc.TransparentImage = false;
			this.acttoolc.Margin = new Padding(50);
			this.acttoolc.Padding = new Padding(50);
			this.acttoolc.Location = new Point(761, 150);
			this.acttoolc.Name = "acttoolc";
			this.acttoolc.Size = new Size(40, 40);
			this.acttoolc.TabIndex = 157;
			this.acttoolc.Anchor = AnchorStyles.None;
			this.acttoolc.Click += new EventHandler(this.Acttoolc_Click);
			// btnMouseRotMov
			this.btnMouseRotMov.BackColor = Color.White;
			this.btnMouseRotMov.BorderColor = Color.LightGray;
			this.btnMouseRotMov.BorderRounded = false;
			this.btnMouseRotMov.BorderStyle = Btn.tBorderStyle.None;
			this.btnMouseRotMov.ButtonImage = Resources.mouse_rotate;
			this.btnMouseRotMov.ButtonImageFit = false;
			this.btnMouseRotMov.ButtonSecondImage = null;
			this.btnMouseRotMov.ForeColor = Color.White;
			this.btnMouseRotMov.InactiveBackColor = Color.FromArgb(0, 0, 0);
			this.btnMouseRotMov.InactiveBorderColor = Color.FromArgb(0, 0, 0);
			this.btnMouseRotMov.InactiveForeColor = Color.FromArgb(0, 0, 0);
			this.btnMouseRotMov.Location = new Point(658, 455);
			this.btnMouseRotMov.Name = "mouserotateclick";
			this.btnMouseRotMov.SelectedBackColor = Color.Black;
			this.btnMouseRotMov.SelectedForeColor = Color.Black;
			this.btnMouseRotMov.Size = new Size(40, 40);
			this.btnMouseRotMov.StayDown = false;
			this.btnMouseRotMov.TabIndex = 159;
			this.btnMouseRotMov.TransparentImage = false;
			this.btnMouseRotMov.Click += new EventHandler(this.btnMouseRotMov_Click);
			// btnRstTrace
			this.btnRstTrace.BackColor = Color.White;
			this.btnRstTrace.BorderColor = Color.LightGray;
			this.btnRstTrace.BorderRounded = false;
			this.btnRstTrace.BorderStyle = Btn.tBorderStyle.None;
			this.btnRstTrace.ButtonImage = Resources.eraseline;
			this.btnRstTrace.ButtonImageFit = false;
			this.btnRstTrace.ButtonSecondImage = null;
			this.btnRstTrace.ForeColor = Color.White;
			this.btnRstTrace.InactiveBackColor = Color.FromArgb(0, 0, 0);
			this.btnRstTrace.InactiveBorderColor = Color.FromArgb(0, 0, 0);
			this.btnRstTrace.InactiveForeColor = Color.FromArgb(0, 0, 0);
			this.btnRstTrace.Location = new Point(700, 455);
			this.btnRstTrace.Name = "btnRstTrace";
			this.btnRstTrace.SelectedBackColor = Color.Black;
			this.btnRstTrace.SelectedForeColor = Color.Black;
			this.btnRstTrace.Size = new Size(40, 40);
			this.btnRstTrace.StayDown = false;
			this.btnRstTrace.TransparentImage = false;
			this.btnRstTrace.Click += new EventHandler(this.btnRstTrace_Click);
			// btnRstStock
			this.btnRstStock.BackColor = Color.White;
			this.btnRstStock.BorderColor = Color.LightGray;
			this.btnRstStock.BorderRounded = false;
			this.btnRstStock.BorderStyle = Btn.tBorderStyle.None;
			this.btnRstStock.ButtonImage = Resources.eraser_cube;
			this.btnRstStock.ButtonImageFit = false;
			this.btnRstStock.ButtonSecondImage = null;
			this.btnRstStock.ForeColor = Color.White;
			this.btnRstStock.InactiveBackColor = Color.FromArgb(0, 0, 0);
			this.btnRstStock.InactiveBorderColor = Color.FromArgb(0, 0, 0);
			this.btnRstStock.InactiveForeColor = Color.FromArgb(0, 0, 0);
			this.btnRstStock.Location = new Point(752, 455);
			this.btnRstStock.Name = "btnRstStock";
			this.btnRstStock.SelectedBackColor = Color.Black;
			this.btnRstStock.SelectedForeColor = Color.Black;
			this.btnRstStock.Size = new Size(40, 40);
			this.btnRstStock.StayDown = false;
			this.btnRstStock.TransparentImage = false;
			this.btnRstStock.Click += new EventHandler(this.btnRstStock_Click);
			// Canvas
			this.AutoScaleDimensions = new SizeF(96f, 96f);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.BorderStyle = BorderStyle.FixedSingle;
			this.Controls.Add(this.panelDiag);
			this.Controls.Add(this.btnMouseRotMov);
			this.Controls.Add(this.popupVisibleMachPart);
			this.Controls.Add(this.btnVisibleCoordSys);
			this.Controls.Add(this.btnRstTrace);
			this.Controls.Add(this.btnRstStock);
			this.Controls.Add(this.acttoolc);
			this.Controls.Add(this.stockPopUp);
			this.Controls.Add(this.viewPopUp);
			this.Controls.Add(this.btnFitView);
			this.Controls.Add(this.menuStrip1);
			this.Controls.Add(this.menuStripErr);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.toolStrip2);
			this.Name = "Canvas";
			this.Size = new Size(798, 515);
			this.ControlAdded += new ControlEventHandler(this.Canvas_ControlAdded);
			this.ControlRemoved += new ControlEventHandler(this.Canvas_ControlRemoved);
			this.Resize += new EventHandler(this.Canvas_Resize);
			this.toolStrip2.ResumeLayout(false);
			this.toolStrip2.PerformLayout();
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.menuStripErr.ResumeLayout(false);
			this.menuStripErr.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		[DllImport("user32.dll", EntryPoint = "EnumChildWindows")]
		private static extern int EnumChildWindows(IntPtr hWndParent, Canvas.tCallback callback, int IParam);

		/// <summary>
		/// Signature of a native window procedure, used both for WndProc and the function pointer
		/// installed in EnumChildWinCallbackDef.
		/// </summary>
		private delegate IntPtr WndProcHandler(IntPtr hwnd, uint msg, IntPtr wParam, IntPtr lParam);

		private Canvas.WndProcHandler wndProc;

		/// <summary>
		/// Previous window procedure of the subclassed child; WndProc forwards every message to it.
		/// </summary>
		private IntPtr prevWndProcF = IntPtr.Zero;

		private delegate bool tCallback(IntPtr hWnd, int lParam);

		private Canvas.tCallback pCallback;

		private Canvas.tUpdateSoftKeyReq eUpdateSoftKeyReq;
	}
}
