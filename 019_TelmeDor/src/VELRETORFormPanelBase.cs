/*
 * Gives a UserControl panel the lifecycle of a top-level window: show, load, activate, deactivate,
 * close and a modal ShowDialog, with Closing, Closed, Activated, Deactivate and LoadForm raised by
 * hand. Show hooks focus and mouse handlers onto every descendant control, fires the load event
 * once, activates the panel and hosts it in the soft-key form, the main form or the parent panel.
 * Activation is kept exclusive through the static GotFocusCatch event: an activating panel raises
 * it, and every other activated instance that receives it deactivates itself. Close runs Closing
 * and, unless cancelled, runs Closed, detaches the panel and disposes it, which also drops the
 * static event subscriptions and the menus.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace TelmeDor
{
	public class VELRETORFormPanelBase : System.Windows.Forms.UserControl
	{
		public readonly bool IsForm;
		protected bool IsSidePanel = false;
		/// <summary>
		/// Keeps ShowDialog's wait loop running; OnClosing and OnClosed clear it, and CloseWindow
		/// restores it when closing is cancelled.
		/// </summary>
		bool bAlong = true;
		/// <summary>
		/// bLoad marks that descendant handlers were hooked and the load step was reached;
		/// bLoadCalling marks that OnLoad has run, so the load event is not fired a second time.
		/// </summary>
		private bool bFirstPaint;
		private bool bLoad;
		/// <summary>
		/// bActivated tracks the exclusive activation handled through GotFocusCatch; bActiv and
		/// IsActivatedSet are set by OnActivated and cleared by OnDeactivate.
		/// </summary>
		private bool bActivated;
		private DialogResult retResult;
		private bool bLoadCalling;
		private bool IsActivateDisableCall;
		/// <summary>
		/// True only while the constructor runs, so OnActivated and OnDeactivate skip their
		/// keyboard and help notifications then.
		/// </summary>
		private bool bInitStart = true;
		public bool ServiceWindow = false;
		protected bool SendShowKeyboardVisible;
		protected bool isTouchForm;
		private AlnoTo.Parameters.Params.FormTypeEnum formType;
		private bool bActiv;
		protected bool IsActivatedSet;
		private bool bNoActiv;
		/// <summary>
		/// Last control that received focus, recorded by C_GotFocus.
		/// </summary>
		private object obNS;
		private int index;
		private int channelIndex;
		public NCTSoftKeyForm softkeyForm;
		public SoftkeyMenu skeyAllMenu;
		private VELRETORFormPanelBase parentPanel;
		private bool bMultiChannel;
		/// <summary>
		/// String slots addressed by index through SetFormProperties and GetFormProperties; null
		/// until first used.
		/// </summary>
		private List<string> FormProperties;
		protected Rectangle DefaultLocSize;
		/// <summary>
		/// Set by ShowDialog so that MenuEscClick closes the panel only in dialog mode.
		/// </summary>
		private bool calldialog;
		private bool bSavedWindows;
		private bool bAfterLoad;
		/// <summary>
		/// bTopMost holds the requested value and bSetTop records that one was requested, so OnLoad
		/// can apply a request that arrived before load.
		/// </summary>
		private bool bTopMost;
		private bool bSetTop;
		private bool bCallClosed;
		protected int ViewParam;
		private VELRETORFormBase.EventNewUrlToWebBrowserDelegate _eNewUrlToWebBrowser;
		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.ContextMenu mainMenuVELRETOR;
		public System.Windows.Forms.ContextMenu mainMenuOperation;
		public bool SendShowKeyboard = true;
		private bool bSendKeyboardDeactivate = true;
		/// <summary>
		/// Location captured by ShowWindow; (-1,-1) means none, and OnHandleCreated restores a
		/// captured location when the handle is created.
		/// </summary>
		protected Point pLocation = new Point(-1, -1);
		private FormClassEnum formClass = FormClassEnum.None;
		private string comment = "";
		private string caption = "";
		protected bool AutoDrawCaption = true;
		protected bool SetMultiChannel = true;
		protected string HelpId = "";

		public event System.EventHandler Activated;
		public event System.EventHandler Closed;
		public event System.ComponentModel.CancelEventHandler Closing;
		public event System.EventHandler Deactivate;
		public event System.EventHandler LoadForm;
		/// <summary>
		/// Static, so every instance hears every other instance's activation; this is what keeps
		/// only one subscribed panel activated.
		/// </summary>
		public static event System.EventHandler GotFocusCatch;

		/// <summary>
		/// bInitStart stays true until the subscriptions are done, so activation callbacks raised
		/// during construction do nothing. The soft-key menu is built after InitializeComponent
		/// because it takes the two context menus created there, and the panel starts hidden until
		/// Show.
		/// </summary>
		public VELRETORFormPanelBase()
		{
			bInitStart = true;
			bDisposed = false;
			bAfterLoad = false;
			ActivateDisable();
			InitializeComponent();
			skeyAllMenu = new SoftkeyMenu();
			skeyAllMenu.ButtonBackColor = VELRETORColors.MenuBackColor;
			skeyAllMenu.ButtonBorderColor = VELRETORColors.MenuBorderColor;
			skeyAllMenu.ButtonForeColor = VELRETORColors.MenuTextColor;
			skeyAllMenu.ButtonSelectedColor = VELRETORColors.MenuSelectColor;
			skeyAllMenu.ButtonBackColorF12 = VELRETORColors.MenuF12BackColor;
			skeyAllMenu.ButtonBorderColorF12 = VELRETORColors.MenuF12BorderColor;
			skeyAllMenu.ButtonForeColorF12 = VELRETORColors.MenuF12ForeColor;
			skeyAllMenu.ButtonSelectedColorF12 = VELRETORColors.MenuF12SelColor;
			skeyAllMenu.ButtonSelectedBackColorF12 = VELRETORColors.MenuF12SelBackColor;
			skeyAllMenu.MenuValue = mainMenuVELRETOR;
			skeyAllMenu.ActiveMenu = mainMenuVELRETOR;
			skeyAllMenu.MenuValueF12 = mainMenuOperation;
			skeyAllMenu.ThisForm = null;
			skeyAllMenu.ThisPanel = this;
			// These are static events, which hold a reference to the panel; OnClosed and the
			// Disposed handler remove the subscriptions.
			VELRETOREventClass.EventChStepChange += new System.EventHandler(this.VELRETOREventClass_EventChStepChange);
			VELRETOREventClass.EventUserWinVisibleModified += new System.EventHandler(this.VELRETOREventClass_EventUserWinVisibleModified);
			VELRETOREventClass.EventLanguageModified += new System.EventHandler(this.VELRETOREventClass_EventLanguageModified);
			GotFocusCatch += new System.EventHandler(this.VELRETORFormPanelBase_GotFocusCatch);
			bInitStart = false;
			Visible = false;
			this.Disposed += new System.EventHandler(this.VELRETORFormBase_Disposed);
		}

		/// <summary>
		/// Plain stored result; ShowDialog returns it once the wait loop ends, so callers set it
		/// before Close.
		/// </summary>
		public new DialogResult DialogResult 
		{ 
			get 
			{ 
				return retResult; 
			} 
			set 
			{
				retResult = value; 
			} 
		}

		public bool GetActivated 
		{
			get {return bActivated;}
		}

		/// <summary>
		/// OnLoad runs before the public LoadForm event, so subclass load logic has finished when
		/// subscribers are called.
		/// </summary>
		protected void EventLoadFire()
		{
			EventArgs NCTE = new EventArgs();
			// publish event
			OnLoad(NCTE);
			if(LoadForm != null) 
			{
				LoadForm(this,NCTE);
			}
		}

		/// <summary>
		/// GotFocusCatch is raised first so other activated panels deactivate before this one is
		/// marked active; the public Activated event fires only when OnActivated has set
		/// IsActivatedSet.
		/// </summary>
		protected void EventActivatedFire()
		{
			EventArgs NCTE = new EventArgs();
			if(GotFocusCatch != null)
			{
				GotFocusCatch(this,NCTE);
			}

			bActivated = true;
			OnActivated(NCTE);
			if(IsActivatedSet && Activated != null) 
			{
				Activated(this,NCTE);
			}
			if(!Visible)
				Visible = true;
			BringToFront();
		}

		/// <summary>
		/// Clears bActivated before OnDeactivate and the Deactivate event, so handlers already see
		/// the panel as inactive.
		/// </summary>
		protected void EventDeActivatedFire()
		{
			bActivated = false;
			EventArgs NCTE = new EventArgs();
			
			OnDeactivate(NCTE);
			// publish event
			if(Deactivate != null) 
			{
				Deactivate(this,NCTE); 
			}
		}
		public bool GetInitializeRunning
		{
			get { return bInitStart;}
		}
		/// <summary>
		/// Setting false suppresses the keyboard-hide notification for the next deactivation only,
		/// because OnDeactivate resets it to true.
		/// </summary>
		protected bool EnableSendKeyboardDeactivate
		{
			set { bSendKeyboardDeactivate = value;}
		}
		public bool IsActivated
		{
			get { return IsActivatedSet; }
		}
		public bool GetCallClosed
		{
			get { return bCallClosed; }
		}
		public bool GetAfterLoad()
		{
			return bAfterLoad;
		}
		public int GetViewParam
		{
			get { return ViewParam; }
		}
		public event VELRETORFormBase.EventNewUrlToWebBrowserDelegate EventNewUrlToWebBrowser
		{
			add { _eNewUrlToWebBrowser += value; }
			remove { _eNewUrlToWebBrowser -= value; }
		}
		public void EventNewUrlToWebBrowserFire(string filename, string url)
		{
			if(_eNewUrlToWebBrowser != null)
			{
				_eNewUrlToWebBrowser(this, filename, url);
			}
		}
		/// <summary>
		/// Records the requested TopMost value; before load it is deferred to OnLoad through
		/// bSetTop. TopMost here is the stored property declared at the end of the class.
		/// </summary>
		public bool EnabledTopMost
		{
			set
			{
				bTopMost = value;
				bSetTop = true;
				if(bAfterLoad)
					TopMost = bTopMost;
			}
		}
		/// <summary>
		/// With a border style other than None, the height is grown by the non-client height; for
		/// example a value height of 200 with Height 230 and ClientSize.Height 210 gives 220.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public virtual Rectangle SavedBounds
		{
			get { return Bounds; }
			set
			{
				if(FormBorderStyle == FormBorderStyle.None)
				{
					Bounds = value;
					return;
				}
				Bounds = new Rectangle(value.X, value.Y, value.Width, value.Height + (Height - ClientSize.Height));
			}
		}
		public virtual string Comment
		{
			get { return comment; }
			set { comment = value; }
		}
		/// <summary>
		/// Only a changed value is stored and redrawn through DrawCaption, and only when
		/// AutoDrawCaption is on.
		/// </summary>
		public virtual string Caption
		{
			get { return caption; }
			set
			{
				if(caption.Length != value.Length || caption != value)
				{
					caption = value;
					if(AutoDrawCaption)
						DrawCaption();
				}
			}
		}
		public virtual FormClassEnum FormClass
		{
			get { return formClass; }
			set { formClass = value; }
		}
		/// <summary>
		/// A change redraws the caption; the form type is read from the channel parameters only
		/// when the index lies in 0 to Config.NumberOfChannels - 1, otherwise the previous form
		/// type stays.
		/// </summary>
		public virtual int ChannelIndex
		{
			get { return channelIndex; }
			set
			{
				if(channelIndex != value)
				{
					channelIndex = value;
					if(AutoDrawCaption)
						DrawCaption();
					if(channelIndex >= 0 && channelIndex < Config.NumberOfChannels)
						formType = AlnoTo.Parameters.Params.Channel[channelIndex].Type;
				}
			}
		}
		/// <summary>
		/// Turning it on reads the window long at index -20, ORs in a fixed flag and writes it
		/// back; turning it off only clears the field and leaves the window style as it was.
		/// </summary>
		public bool EnableNoActiv
		{
			get { return bNoActiv; }
			set
			{
				bNoActiv = value;
				if(bNoActiv)
				{
					IntPtr handle = this.Handle;
					uint dwExStyle = WinCEAPI.APIGetWindowLong(handle, -20);
					dwExStyle |= (uint)0x8000000;
					WinCEAPI.APISetWindowLong(handle, -20, dwExStyle);
				}
			}
		}
		public bool Activ
		{
			get { return bActiv; }
		}
		public AlnoTo.Parameters.Params.FormTypeEnum FormType
		{
			get { return formType; }
		}
		public bool DisposedForm
		{
			get { return bDisposed; }
		}
		/// <summary>
		/// A change always calls DrawCaption, which itself checks AutoDrawCaption before writing
		/// Text.
		/// </summary>
		public bool MultiChannel
		{
			get { return bMultiChannel; }
			set
			{
				if(bMultiChannel != value)
				{
					bMultiChannel = value;
					DrawCaption();
				}
			}
		}
		public virtual int Index
		{
			get { return index; }
			set { index = value; }
		}
		/// <summary>
		/// Appends the channel label and a one-based channel number when multi-channel; for example
		/// caption "Axis" with channelIndex 0 becomes "Axis " plus FormChannel plus "1".
		/// </summary>
		private void DrawCaption()
		{
			string text = caption;
			if(bMultiChannel)
			{
				text += " ";
				text += ResourceDirectory.FormChannel;
				text += (channelIndex + 1).ToString();
			}
			if(AutoDrawCaption)
				Text = text;
		}
		public string GetTextChannel
		{
			get { return ResourceDirectory.FormChannel; }
		}
		/// <summary>
		/// On assignment the panel takes over the parent's MultiChannel setting when
		/// SetMultiChannel is true; Show hosts the panel in this parent when there is no soft-key
		/// or main form.
		/// </summary>
		public VELRETORFormPanelBase ParentPanelForm
		{
			get { return parentPanel; }
			set
			{
				parentPanel = value;
				if(parentPanel != null && SetMultiChannel)
					MultiChannel = parentPanel.MultiChannel;
			}
		}
		public VELRETORFormPanelBase FatherForm
		{
			get { return ParentPanelForm; }
			set { ParentPanelForm = value; }
		}
		public VELRETORFormPanelBase GetThisPanel
		{
			get { return this; }
		}
		public VELRETORFormBase GetThisForm
		{
			get { return null; }
		}
		/// <summary>
		/// Closes only when the panel was shown with ShowDialog; returns false in every case.
		/// </summary>
		public virtual bool MenuEscClick()
		{
			if(calldialog)
				Close();
			return false;
		}
		public virtual bool GetChildFocus()
		{
			return false;
		}
		public bool GetLoadCalling()
		{
			return bLoadCalling;
		}
		public bool GetLoadPaint()
		{
			return bLoad;
		}
		public bool GetFirstPaint()
		{
			return bFirstPaint;
		}
		public virtual void ClickFocus()
		{
		}
		/// <summary>
		/// Stores the view index and, while active, passes class, view and comment to the soft-key
		/// form; returns false.
		/// </summary>
		public virtual bool SetViewState(int viewIndex)
		{
			ViewParam = viewIndex;
			if(softkeyForm != null && Activ)
				softkeyForm.SetActiveWindows(formClass, ViewParam, comment);
			return false;
		}
		public virtual bool SetJumpState(int jumpIndex)
		{
			return false;
		}
		/// <summary>
		/// A disposed panel is not shown, and a message is raised through the event class instead.
		/// The location is saved so OnHandleCreated can restore it.
		/// </summary>
		public virtual void ShowWindow()
		{
			if(DisposedForm)
			{
				string msg = Name + " " + index;
				msg += "Show error, after Disposed:";
				VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 902, msg);
				return;
			}
			pLocation = Location;
			Show();
			Activate();
		}
		/// <summary>
		/// On the first call it hooks handlers onto every descendant and fires the load event
		/// unless OnLoad already ran. If not activated, it activates and focuses the first eligible
		/// control when none has focus, or for a no-activate NCTSoftKeyPanel redirects focus to the
		/// soft-key text box. It then hosts itself in the soft-key form, falling back to
		/// Config.MainForm, else in the parent panel; with neither and no Parent it shows a message
		/// and throws.
		/// </summary>
		public new void Show()
		{
			base.Show();
			Control focusControl;
			if(!bLoad)
			{
				bLoad = true;
				foreach(Control c in Controls)
				{
					c.GotFocus += new System.EventHandler(this.C_GotFocus);
					c.LostFocus += new System.EventHandler(this.C_LostFocus);
					c.Click +=new EventHandler(this.C_Click);
					c.MouseDown +=new MouseEventHandler(this.C_MouseDown);
					c.MouseUp +=new MouseEventHandler(this.C_MouseUp);
					// Hooks the children of c as well, so nested controls also report focus and
					// mouse-down.
					SendEvents(c);
				}
				if(!bLoadCalling)
					EventLoadFire();
			}
			focusControl = null;
			if(!bActivated)
			{
				if(EnableNoActiv)
				{
					// Exact type match, so subclasses of NCTSoftKeyPanel do not take this branch.
					if(GetType() == typeof(NCTSoftKeyPanel))
					{
						GotFocusCatchFire(this);
						if(softkeyForm != null)
							softkeyForm.textboxNeedFocus.Focus();
					}
				}
				else
				{
					EventActivatedFire();
					if(WinCEAPI.APIGetFocus() != IntPtr.Zero)
					{
						if(SelectNextControl(this, true, true, true, true))
							WinCEAPI.APIGetFocus();
					}
					// When nothing inside has focus, the first visible control that is not a
					// label, panel, scroll bar or image control, found depth-first, receives
					// focus.
					if(GetFocusedControl(this) == null)
					{
						foreach(Control c in Controls)
						{
							focusControl = GetControlfromTIndex(c);
							if(focusControl != null)
								break;
						}
						if(focusControl != null)
							focusControl.Focus();
					}
				}
			}
			if(softkeyForm != null || Config.MainForm != null)
			{
				if(softkeyForm == null)
					softkeyForm = Config.MainForm;
				SuspendLayout();
				// Adding the panel to a new parent can change its inherited Font, so the font
				// copied beforehand is reapplied when it differs.
				System.Drawing.Font font = (System.Drawing.Font)this.Font.Clone();
				if(!softkeyForm.Controls.Contains(this))
					softkeyForm.Controls.Add(this);
				if(!object.Equals(font, this.Font))
					this.Font = font;
				ResumeLayout();
				if(!Visible)
					Visible = true;
				BringToFront();
				if(focusControl != null)
					focusControl.Focus();
			}
			else if(parentPanel != null)
			{
				// A panel set as its own parent is not added to itself.
				if(parentPanel != this)
				{
					parentPanel.SuspendLayout();
					System.Drawing.Font font = (System.Drawing.Font)this.Font.Clone();
					if(!parentPanel.Controls.Contains(this))
						parentPanel.Controls.Add(this);
					if(!object.Equals(font, this.Font))
						this.Font = font;
					parentPanel.ResumeLayout();
					if(!Visible)
						Visible = true;
					BringToFront();
				}
			}
			else
			{
				// With bAlong cleared here, a ShowDialog that reaches this branch without throwing
				// returns without waiting.
				bAlong = false;
				if(Parent == null)
				{
					VELRETORMessageBox.Show("The Window can not be displayed. There is no parentform or Panel");
					throw new Exception("Nincs megadva Form vagy Panel");
				}
			}
		}
		public virtual Control ActiveControlFocus
		{
			get { return GetFocusedControl(this); }
			set
			{
				if(value != null && !value.Focused)
					value.Focus();
			}
		}
		/// <summary>
		/// Depth-first search returning the first focused control, including parent itself; null
		/// when nothing is focused.
		/// </summary>
		private Control GetFocusedControl(Control parent)
		{
			if(parent == null)
				return null;
			if(parent.Focused)
				return parent;
			foreach(Control c in parent.Controls)
			{
				Control focused = GetFocusedControl(c);
				if(focused != null)
					return focused;
			}
			return null;
		}
		/// <summary>
		/// Returns C when it is visible and not one of the listed types; otherwise searches its
		/// children depth-first, so an excluded container such as a Panel can still yield a child.
		/// </summary>
		private Control GetControlfromTIndex(Control C)
		{
			if(!(C is Label) && !(C is Panel) && !(C is VELRETORLabel) && !(C is ScrollBar) && !(C is ImageControl) && C.Visible)
				return C;
			foreach(Control c in C.Controls)
			{
				Control found = GetControlfromTIndex(c);
				if(found != null)
					return found;
			}
			return null;
		}
		public virtual void HideWindow()
		{
			Hide();
		}
		public virtual void SetMenu()
		{
		}
		public virtual void SetFocusControlToForm()
		{
			Focus();
		}
		/// <summary>
		/// Shows the panel, then pumps messages every 100 ms with Application.DoEvents until
		/// closing clears bAlong, and returns DialogResult. OnLoad is called again here when the
		/// panel had loaded before this call, or when Show did not load it.
		/// </summary>
		public DialogResult ShowDialog()
		{
			if(!bAlong)
				bAlong = true;
			bool bHide = bLoadCalling;
			calldialog = true;
			ShowWindow();
			if(bHide || !bLoadCalling)
			{
				OnLoad(new EventArgs());
			}
			while(bAlong)
			{
				System.Threading.Thread.Sleep(100);
				Application.DoEvents();
			}
			return DialogResult;
		}
		/// <summary>
		/// Re-raises activation only for a non-side panel that has been activated before and is not
		/// currently fully active.
		/// </summary>
		public void Activate()
		{
			if(!IsSidePanel)
			{
				if(IsActivatedSet)
				{
					if(!bActivated || !bActiv)
					{
						SetResetActiveForm(true);
					}
				}
			}
		}
		/// <summary>
		/// OnClosing or a handler can cancel; bAlong then returns to its value from before
		/// OnClosing cleared it, so a ShowDialog keeps waiting. Otherwise Closed runs, the panel
		/// leaves the soft-key form, docking is cleared and the panel is disposed.
		/// </summary>
		private void CloseWindow()
		{
			System.ComponentModel.CancelEventArgs VELRETOREventArgs = new System.ComponentModel.CancelEventArgs();
			System.ComponentModel.CancelEventHandler invoker = this.Closing;
			bool bAlongSaved = bAlong;
			OnClosing(VELRETOREventArgs);
			if (invoker != null) 
			{
				invoker(this,VELRETOREventArgs);
			}
			if(!VELRETOREventArgs.Cancel) 
			{
				System.EventArgs NCTE = new System.EventArgs();
				System.EventHandler invoker1 = this.Closed;
				OnClosed(NCTE);
				if (invoker1 != null)
				{
					invoker1(this, NCTE);
				}
				if(softkeyForm != null)
				{
					if (softkeyForm.Controls.Contains(this))
						softkeyForm.Controls.Remove(this);
				}
				softkeyForm = null;
				SetControlsDockNone();
				Dispose(true);
				bDisposed = true;
			}
			else
			{
				bAlong = bAlongSaved;
			}
		}

		/// <summary>
		/// Clears Dock on this panel and on all descendants except splitters; nested docked
		/// controls also lose AutoSize. Any exception is swallowed.
		/// </summary>
		private void SetControlsDockNone()
		{
			try
			{
				if(Dock != System.Windows.Forms.DockStyle.None)
					Dock = System.Windows.Forms.DockStyle.None;
				foreach(Control C in Controls)
				{
					if(C.HasChildren)
					{
						SetControlsDockNone(C);
					}
					if(!(C is System.Windows.Forms.Splitter))
					{
						if(C.Dock != System.Windows.Forms.DockStyle.None)
							C.Dock = System.Windows.Forms.DockStyle.None;
					}
				}
			}
			catch
			{
			}
		}

		private void SetControlsDockNone(System.Windows.Forms.Control controlParent)
		{
			foreach(Control C in controlParent.Controls)
			{
				if(C.HasChildren)
				{
					SetControlsDockNone(C);
				}
				if(!(C is System.Windows.Forms.Splitter))
				{
					if(C.Dock != System.Windows.Forms.DockStyle.None)
					{
						if(C.AutoSize)
							C.AutoSize = false;
						C.Dock = System.Windows.Forms.DockStyle.None;
					}
				}
			}
		}

		public void Close()
		{
			CloseWindow();
		}

		/// <summary>
		/// Raised with null event args; the handler in this class does not read them.
		/// </summary>
		public static void GotFocusCatchFire(object sender)
		{
			if(GotFocusCatch != null)
			{
				GotFocusCatch(sender,null);
			}
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// On an explicit dispose the designer container goes first, then DisposeAll lets
			// subclasses release their own resources.
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}

			if (disposing) 
			{
				DisposeAll();
				GC.SuppressFinalize(this);
			}

			base.Dispose( disposing );
		}



		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.mainMenuVELRETOR = new System.Windows.Forms.ContextMenu();
			this.mainMenuOperation = new System.Windows.Forms.ContextMenu();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		}
		#endregion

		/// <summary>
		/// Sets the flag only on the CE7 platform; ActivateEnable clears it on load unless the
		/// panel is no-activate.
		/// </summary>
		protected void ActivateDisable()
		{
			if(Config.GetPlatformCE7)
			{
				IsActivateDisableCall = true;
			}
		}

		protected void ActivateEnable()
		{
			if(IsActivateDisableCall && !EnableNoActiv)
			{
				IsActivateDisableCall = false;
			}
		}
		/// <summary>
		/// Passes wheel data to the MouseWheelEvent hook before the base handling.
		/// </summary>
		protected override void OnMouseWheel(MouseEventArgs e)
		{
			MouseWheelEvent(e,e.Clicks,e.Delta);
			base.OnMouseWheel (e);
		}
		private void VELRETOREventClass_EventMouseWheel(System.Windows.Forms.MouseEventArgs e, int Clicks, int Delta)
		{
		}
		/// <summary>
		/// Steps channels only on the active multi-channel panel, through the ChannelStep hook.
		/// </summary>
		private void VELRETOREventClass_EventChStepChange(object sender, EventArgs e)
		{
			if(Activ)
			{
				if(MultiChannel)
					ChannelStep(true);
			}
		}
		protected virtual void ChannelStep(bool step)
		{
		}
		private void VELRETOREventClass_EventUserWinVisibleModified(object sender, EventArgs e)
		{
			EventUserWindowsVisibleModified();
		}
		protected virtual void EventUserWindowsVisibleModified()
		{
		}
		private void VELRETOREventClass_EventLanguageModified(object sender, EventArgs e)
		{
			SetLanguageModified();
		}
		protected virtual void SetLanguageModified()
		{
		}

		/// <summary>
		/// Sets or clears a fixed bit in the window long at index -20; returns true when the setter
		/// returned non-zero.
		/// </summary>
		public bool SetShowInTaskbar(bool show)
		{
			uint dwExStyle =WinCEAPI.APIGetWindowLong(this.Handle, -20);

			if(show)
				dwExStyle |= (uint)0x4000000;
			else
				dwExStyle &= ~(uint)0x4000000;
			return Convert.ToBoolean(WinCEAPI.APISetWindowLong(this.Handle, -20,dwExStyle));
		}

		public virtual void MouseWheelEvent(MouseEventArgs e, int Clicks, int Delta)
		{
		}
		/// <summary>
		/// Moves by the offsets; for example (10, -5) from (100, 50) gives (110, 45). Zero offsets
		/// leave Location untouched.
		/// </summary>
		public virtual void LocationMove(int movex, int movey)
		{
			if(movex != 0 || movey != 0)
				Location = new System.Drawing.Point(Location.X+movex,Location.Y + movey);
		}

		public virtual void TouchMovingEnabled(bool enabled)
		{
		}

		private bool bDisposed;
		#region DisposeAll
		protected virtual void DisposeAll()
		{
		}
		/// <summary>
		/// Removes the static subscriptions so the static events no longer reference the disposed
		/// panel, and cuts the soft-key menu's links to its menus and owners. When the menu's
		/// CloseLetItBe is set, the last main menu item is removed first.
		/// </summary>
		private void VELRETORFormBase_Disposed(object sender, EventArgs e)
		{
			this.Disposed -= new System.EventHandler(this.VELRETORFormBase_Disposed);
			VELRETOREventClass.EventChStepChange -= new System.EventHandler(this.VELRETOREventClass_EventChStepChange);
			VELRETOREventClass.EventUserWinVisibleModified -= new System.EventHandler(this.VELRETOREventClass_EventUserWinVisibleModified);
			VELRETOREventClass.EventLanguageModified -= new System.EventHandler(this.VELRETOREventClass_EventLanguageModified);
			GotFocusCatch -= new System.EventHandler(this.VELRETORFormPanelBase_GotFocusCatch);
			softkeyForm = null;
			parentPanel = null;
			if(skeyAllMenu != null)
			{
				if(skeyAllMenu.CloseLetItBe && mainMenuVELRETOR != null && (mainMenuVELRETOR.MenuItems.Count > 0))
				{
					mainMenuVELRETOR.MenuItems.RemoveAt(mainMenuVELRETOR.MenuItems.Count - 1);
				}
				skeyAllMenu.ThisForm = null;
				skeyAllMenu.ThisPanel = null;
				skeyAllMenu.ParentForm = null;
				skeyAllMenu.ParentPanel = null;
				skeyAllMenu.ActiveMenu = null;
				skeyAllMenu.ParentMenu = null;
				skeyAllMenu.MenuValue = null;
				skeyAllMenu.MenuValueF12 = null;
			}
			skeyAllMenu = null;
			if(FormProperties != null)
				FormProperties.Clear();
			FormProperties = null;
			comment = null;
			caption = null;
			if(mainMenuVELRETOR != null)
			{
				mainMenuVELRETOR.Dispose();
			}
			mainMenuVELRETOR = null;
			if(mainMenuOperation != null)
			{
				mainMenuOperation.Dispose();
			}
			mainMenuOperation = null;
			obNS = null;
			GC.Collect();
		}
		#endregion
		/// <summary>
		/// Clears bAlong to end a ShowDialog wait and marks the panel disposed; unsubscribing here
		/// and again on dispose is harmless, because removing a handler that is not attached does
		/// nothing.
		/// </summary>
		protected virtual void OnClosed(EventArgs e) 
		{
			bCallClosed = true;
			bAlong = false;
			bDisposed = true;
			VELRETOREventClass.EventChStepChange -= new System.EventHandler(this.VELRETOREventClass_EventChStepChange);
			VELRETOREventClass.EventUserWinVisibleModified -= new System.EventHandler(this.VELRETOREventClass_EventUserWinVisibleModified);
			VELRETOREventClass.EventLanguageModified -= new System.EventHandler(this.VELRETOREventClass_EventLanguageModified);
			GotFocusCatch -= new System.EventHandler(this.VELRETORFormPanelBase_GotFocusCatch);
		}

		protected virtual void OnClosing(System.ComponentModel.CancelEventArgs e) 
		{
			bAlong = false;
		}
	
		/// <summary>
		/// Marks the panel loaded so Show and OnPaint do not fire the load event again, refreshes
		/// the form type when the channel index and entry are valid, and applies a TopMost value
		/// requested before load.
		/// </summary>
		protected override void OnLoad(EventArgs e) 
		{
			bCallClosed = false;
			bAfterLoad = true;
			bLoadCalling= true;
			bDisposed = false;
			ActivateEnable();
			if(channelIndex >= 0 && channelIndex < Config.NumberOfChannels)
			{
				if(AlnoTo.Parameters.Params.Channel != null && AlnoTo.Parameters.Params.Channel[channelIndex] != null)
					formType = AlnoTo.Parameters.Params.Channel[channelIndex].Type;
			}

			base.OnLoad (e);
			if(bSetTop && bTopMost != TopMost)
				TopMost = bTopMost;

		}

		/// <summary>
		/// If the panel is painted before Show has done its first-time step, the load event is
		/// fired here, once.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			if(!bFirstPaint)
			{
				bFirstPaint = true;
				if(!bLoad)
				{
					bLoad = true;
					if(!bLoadCalling)
					{
						EventLoadFire();
					}
				}
			}


			base.OnPaint (e);
		}


		/// <summary>
		/// Creating the handle clears bAfterLoad, so later TopMost requests wait for OnLoad again.
		/// </summary>
		protected override void OnHandleCreated(EventArgs e)
		{
			bAfterLoad = false;
			bDisposed = false;
			base.OnHandleCreated (e);
			if(pLocation.Y != -1 && pLocation.X != -1 && Location != pLocation)
			{
				Location = pLocation;
			}
		}
		/// <summary>
		/// Resets bFirstPaint, bAfterLoad and bLoadCalling and marks the panel disposed; bLoad
		/// stays set, so descendant handlers are not hooked a second time.
		/// </summary>
		protected override void OnHandleDestroyed(EventArgs e)
		{
			bFirstPaint = false;
			bDisposed = true;
			bAfterLoad = false;
			bLoadCalling= false;
			base.OnHandleDestroyed (e);
		}
		/// <summary>
		/// Sets the activation flags, asks the event class to show or hide the keyboard text box
		/// according to SendShowKeyboardVisible, and sends HelpId as a URL when one is set.
		/// </summary>
		protected virtual void OnActivated(EventArgs e) 
		{
			if(bInitStart)
				return;
			bActiv = true;
			IsActivatedSet = true;
			if(SendShowKeyboard)
			{
				VELRETOREventClass.EventShowHideTextboxFire(this, SendShowKeyboardVisible, true);
			}
			if(HelpId.Length > 0)
				EventNewUrlToWebBrowserFire("", HelpId);
		}
		/// <summary>
		/// bActiv is cleared even during construction; the keyboard-hide notice is skipped once
		/// when EnableSendKeyboardDeactivate was set false.
		/// </summary>
		protected virtual void OnDeactivate(EventArgs e) 
		{
			bActiv = false;
			if(bInitStart)
				return;
			if(SendShowKeyboard)
			{
				if(bSendKeyboardDeactivate)
				{
					VELRETOREventClass.EventShowHideTextboxFire(this, false, true);
				}
			}
			bSendKeyboardDeactivate = true;
			IsActivatedSet = false;
		}

		#region SavedWindows property
		public virtual bool SavedWindows
		{	
			set
			{
				bSavedWindows = value;
			}
			get
			{
				return bSavedWindows;
			}	
		}
		#endregion
		#region FormProperties

		/// <summary>
		/// Grows the list so index number exists, filling with empty strings; for example number 2
		/// on an empty list adds three entries, then sets index 2. A negative number fails the
		/// indexer and the value is appended instead.
		/// </summary>
		public void SetFormProperties(int number, string value)
		{
			if(FormProperties == null)
			{
				FormProperties = new List<string>();
			}
			if(FormProperties.Count < number+1)
			{
				for(int i = FormProperties.Count-1;i<number;i++)
				{
					FormProperties.Add("");
				}
			}
			try
			{
				FormProperties[number] = value;
			}
			catch
			{
				FormProperties.Add(value);
			}
		}
		public void SetFormPropertiesClear()
		{
			if(FormProperties == null)
			{
				FormProperties = new List<string>();
				return;
			}
			FormProperties.Clear();
		}
		/// <summary>
		/// Returns an empty string when the list is null or number is past the end; a negative
		/// index throws inside the try and also yields an empty string.
		/// </summary>
		public string GetFormProperties(int number)
		{
			string value = "";
			try
			{
				if(FormProperties != null)
				{
					if(FormProperties.Count > number)
						value = FormProperties[number];
				}
			}
			catch
			{
			}
			return value;
		}
		/// <summary>
		/// -1 means the list was never created; 0 means it was created but is empty.
		/// </summary>
		public int GetFormPropCount()
		{
			if(FormProperties != null)
				return FormProperties.Count;
			return -1;
		}
		#endregion

		#region Eventek elkapása
		private void C_Click(object sender, EventArgs e)
		{

		}
		private void C_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// A mouse-down on a child of an inactive panel that is not no-activate focuses the
			// child and activates the panel.
			if((!bActivated && !bNoActiv))
			{	
				((Control)sender).Focus();
				if(!bActivated && !DisposedForm && !EnableNoActiv)
				{
					SetResetActiveForm(true);
				}
			}
		}

		private void C_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{

		}
		/// <summary>
		/// Lets controls added after the first Show report focus and mouse-down to this panel;
		/// SendEventsRemoveFromForm detaches the same handlers.
		/// </summary>
		public void SendEventsAddToForm(Control C)
		{
			C.GotFocus += new System.EventHandler(this.C_GotFocus);
			C.LostFocus += new System.EventHandler(this.C_LostFocus);
			C.Click +=new EventHandler(this.C_Click);
			C.MouseDown +=new MouseEventHandler(this.C_MouseDown);
			C.MouseUp +=new MouseEventHandler(this.C_MouseUp);

			SendEvents(C);
		}
		public void SendEventsRemoveFromForm(Control C)
		{
			C.GotFocus -= new System.EventHandler(this.C_GotFocus);
			C.LostFocus -= new System.EventHandler(this.C_LostFocus);
			C.Click -=new EventHandler(this.C_Click);
			C.MouseDown -=new MouseEventHandler(this.C_MouseDown);
			C.MouseUp -=new MouseEventHandler(this.C_MouseUp);
			RemoveEvents(C);
		}
		private void RemoveEvents(Control C)
		{
			foreach(Control c in C.Controls)
			{
				c.GotFocus -= new System.EventHandler(this.C_GotFocus);
				c.LostFocus -= new System.EventHandler(this.C_LostFocus);
				c.Click -=new EventHandler(this.C_Click);
				c.MouseDown -=new MouseEventHandler(this.C_MouseDown);
				c.MouseUp -=new MouseEventHandler(this.C_MouseUp);
				RemoveEvents(c);
			}
		}
		private void SendEvents(Control C)
		{
			foreach(Control c in C.Controls)
			{
				c.GotFocus += new System.EventHandler(this.C_GotFocus);
				c.LostFocus += new System.EventHandler(this.C_LostFocus);
				c.Click +=new EventHandler(this.C_Click);
				c.MouseDown +=new MouseEventHandler(this.C_MouseDown);
				c.MouseUp +=new MouseEventHandler(this.C_MouseUp);
				SendEvents(c);
			}
		}
		private void C_LostFocus(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Activates an inactive panel when a child gains focus, unless the GetChildFocus override
		/// returns true; the sender is kept as the last focused control.
		/// </summary>
		private void C_GotFocus(object sender, System.EventArgs e)
		{
			if(!bActivated && !DisposedForm && !bActiv)
			{
				if(!GetChildFocus())
				{
					SetResetActiveForm(true);
				}
			}
			else if(bActivated)
				bActivated = true;
			obNS = sender;

		}
		/// <summary>
		/// Activation brings the panel to the front before firing, so it is on top when the other
		/// panels deactivate.
		/// </summary>
		private void SetResetActiveForm(bool set)
		{
			bActivated = set;

			if(set)
			{
				BringToFront();
				EventActivatedFire();
			}
			else
			{
				EventDeActivatedFire();
			}
		}

		/// <summary>
		/// Deactivates this panel when another raises the shared event; the sender check keeps a
		/// panel's own broadcast from deactivating it.
		/// </summary>
		private void VELRETORFormPanelBase_GotFocusCatch(object sender, EventArgs e)
		{
			if(sender != this && bActivated)
			{
				SetResetActiveForm(false);
			}
		}
		#endregion 

		#region Form metódusok
		/// <summary>
		/// Form-like properties kept as plain stored values; setting them changes no window state
		/// by itself. SavedBounds reads FormBorderStyle, and EnabledTopMost and OnLoad write
		/// TopMost.
		/// </summary>
		public FormBorderStyle FormBorderStyle { get; set; }
		public FormWindowState WindowState { get; set; }
		public bool KeyPreview { get; set; }
		public MainMenu Menu { get; set; }
		public Icon Icon { get; set; }
		public bool MaximizeBox { get; set; }
		public bool MinimizeBox { get; set; }
		public bool ControlBox { get; set; }
		public bool TopMost { get; set; }
		#endregion
	}
}
