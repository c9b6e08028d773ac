/*
 * A caption-bar control that paints a title, an optional two-state background image, a bevelled
 * frame and close, menu and move buttons, and turns mouse, WM_TOUCH and pointer messages into
 * per-button events. WndProc decodes raw messages, notes whether a mouse message came from touch,
 * and calls the On* handlers. Those handlers set the buttons' pressed state and leave flags that
 * WndProc reads afterwards to decide whether to raise the general Pointer events. OnResize sizes
 * the buttons, while OnPaint places the text and close button and enables or disables the buttons
 * on every paint. DPI read at the first paint is static, shared by all instances and passed to
 * touch decoding.
 */
#pragma warning disable CS8032

namespace CalraDor
{
	using System;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using System.ComponentModel;

	public class CaptionBar : Control
	{
		#region DLL elérések (STA):

		#region CaptionBar API:
		/// <summary>
		/// Logs stylus barrel, eraser and inverted transitions, and only when touch debugging is
		/// on. Each flag is compared with the flags saved from the previous pointer message, so a
		/// release is reported only when the old state had the flag set. The saved flags are also
		/// updated only in debug mode.
		/// </summary>
		private void GetPointerPenInfo(TelmeDor.WinCEAPI.POINTER_PEN_INFO penInfo)
		{
			if (TelmeDor.Config.Debug.DebugTouch)
			{
				// The flags are unchanged from the last message, so nothing is logged.
				if (penInfoSave != penInfo.PenFlags)
				{
					bool b = ((penInfo.PenFlags & TelmeDor.WinCEAPI.PEN_FLAGS.BARREL) == TelmeDor.WinCEAPI.PEN_FLAGS.BARREL);
					bool bsave = ((penInfoSave & TelmeDor.WinCEAPI.PEN_FLAGS.BARREL) == TelmeDor.WinCEAPI.PEN_FLAGS.BARREL);
					bool b2 = ((penInfo.PenFlags & TelmeDor.WinCEAPI.PEN_FLAGS.ERASER) == TelmeDor.WinCEAPI.PEN_FLAGS.ERASER);
					bool b2save = ((penInfoSave & TelmeDor.WinCEAPI.PEN_FLAGS.ERASER) == TelmeDor.WinCEAPI.PEN_FLAGS.ERASER);
					bool b3 = ((penInfo.PenFlags & TelmeDor.WinCEAPI.PEN_FLAGS.INVERTED) == TelmeDor.WinCEAPI.PEN_FLAGS.INVERTED);
					bool b3save = ((penInfoSave & TelmeDor.WinCEAPI.PEN_FLAGS.INVERTED) == TelmeDor.WinCEAPI.PEN_FLAGS.INVERTED);
					TelmeDor.Config.Debug.Write("Stylus változás van! " + b.ToString() + "/" + bsave.ToString() + "Eraser: " + b2.ToString() + "/" + b2save.ToString() + "Inverted: " + b3.ToString() + "/" + b3save.ToString() + " " + penInfo.PointerInfo.ButtonChangeType);

					if (b)
					{
						TelmeDor.Config.Debug.Write("Stylus oldalsó gomb (barrel button) megnyomva!");
					}
					else if (bsave)
					{
						TelmeDor.Config.Debug.Write("Stylus barrel button felengedve!");
					}

					if (b2)
					{
						TelmeDor.Config.Debug.Write("Stylus radír gomb megnyomva (Eraser)!");
					}
					else if (b2save)
					{
						TelmeDor.Config.Debug.Write("Stylus Eraser button felengedve!");
					}

					if (b3)
					{
						TelmeDor.Config.Debug.Write("Stylus fejjel lefelé van (inverted)!");
					}
					else if (b3save)
					{
						TelmeDor.Config.Debug.Write("Stylus inverted button felengedve!");
					}
				}
				// Saves the flags so the next pointer message can detect a press or a release.
				penInfoSave = penInfo.PenFlags;
			}
		}
		/// <summary>
		/// An iterator: nothing runs until WndProc enumerates it. The touch-point count comes from
		/// the low word of wParam, and lParam is the touch-input handle. The finally block closes
		/// that handle when the foreach ends, is left early or an exception is thrown, so the
		/// handle is closed once per WM_TOUCH message.
		/// </summary>
		private IEnumerable<TelmeDor.TouchEventArgs> DecodeMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam, float dpiX, float dpiY)
		{

			uint inputCount = (uint)TelmeDor.WinCEAPI.LOWORD(wParam);

			TelmeDor.WinCEAPI.TOUCHINPUT[] inputs = new TelmeDor.WinCEAPI.TOUCHINPUT[inputCount];

			try
			{
				// A failed read throws, and the finally block still closes the handle.
				if (!TelmeDor.WinCEAPI.GetTouchInputInfo(lParam, inputCount, ref inputs))
				{
					// error treatment
					throw new Exception("Error calling GetTouchInputInfo API");
				}

				Control control = this;

				for (int index = 0; index < inputCount; index++)
				{
					// Each touch point becomes one TouchEventArgs scaled with the DPI passed in.
					// The DPI is 0 until the first paint has stored it.
					yield return new TelmeDor.TouchEventArgs(control, dpiX, dpiY, ref inputs[index]);
				}
				control = null;
			}
			finally
			{
				TelmeDor.WinCEAPI.CloseTouchInputHandle(lParam);
			}
		}
		#endregion CaptionBar API:

		#endregion DLL elérések (STA):


		/// <summary>
		/// Raised from WndProc on WM_CAPTURECHANGED with null arguments.
		/// </summary>
		public event System.EventHandler<EventArgs> CaptureChanged = null;
		/// <summary>
		/// Raised only for presses that land outside all buttons, or that toggle the menu button
		/// off (see OnPointerDown).
		/// </summary>
		public event System.EventHandler<TelmeDor.PointerEventArgs> PointerDown = null;
		public event System.EventHandler<TelmeDor.PointerEventArgs> PointerUp = null;
		/// <summary>
		/// Raised only when the pointer position differs from the last position raised or pressed.
		/// </summary>
		public event System.EventHandler<TelmeDor.PointerEventArgs> PointerMove = null;

		#region Static: 

		/// <summary>
		/// Static, so every caption bar shares the DPI of whichever instance painted first; 0 means
		/// not yet measured.
		/// </summary>
		private static float dpiX = 0;
		private static float dpiY = 0;
		#endregion Static:

		private bool bLastMouseFromTouch = false;
		/// <summary>
		/// Set by WndProc for every mouse message: true when the message extra info carries the
		/// from-touch signature. Mouse handlers skip visual pressing when it is true, because the
		/// pointer handlers already did it.
		/// </summary>
		private bool bMouseFromTouch = false;
		/// <summary>
		/// When true, Cuttext may shorten a path-like caption that does not fit.
		/// </summary>
		public bool EnableCaptionTextCutoff = false;
		/// <summary>
		/// When true, property changes and resizes repaint at once with Refresh before also
		/// invalidating.
		/// </summary>
		public bool CallRefreshInvalidate = false;
		#region Pointerhez:

		/// <summary>
		/// Result of OnPointerDown, read by WndProc to decide whether PointerDown is raised;
		/// OnPointerUp also checks it before releasing the menu button.
		/// </summary>
		private bool bpointerDown = false;
		/// <summary>
		/// Result of OnPointerUp: true only when no button was pressed, which lets WndProc raise
		/// PointerUp.
		/// </summary>
		private bool bpointerUp = false;

		/// <summary>
		/// Last pointer args stored on a pointer down or a raised move; PointerMove is suppressed
		/// until the first down has set it.
		/// </summary>
		private TelmeDor.PointerEventArgs argSave = null;
		TelmeDor.WinCEAPI.PEN_FLAGS penInfoSave = 0;
		#endregion Pointerhez:

		#region Klassz belső:
		/// <summary>
		/// Reused by Cuttext to blank the area behind the shortened caption.
		/// </summary>
		private SolidBrush fClearBrush = new SolidBrush(SystemColors.Control);
		#endregion Klassz belső:

		#region Protected:
		protected bool fMenuBtnVisible;
		protected bool fMoveBtnVisible;
		protected bool fActive;
		private bool fSavedWindows;
		protected Pen fBorderPen = new Pen(Color.Gray);
		protected SolidBrush fTextBrush = new SolidBrush(Color.White);
		protected StringFormat TextAlignment = new StringFormat();
		/// <summary>
		/// Recomputed on each paint from style, button visibility and size.
		/// </summary>
		private Rectangle textRect;
		private Rectangle imageRect;
		/// <summary>
		/// Set on mouse down inside a button, then consumed by OnMouseUp and OnClick. A click fires
		/// only if the press started on that same button.
		/// </summary>
		private bool iscloseBtnDown;
		private bool ismoveBtnDown;
		private bool ismenuBtnDown;

		/// <summary>
		/// Holds both states side by side: the left half is drawn while active, the right half
		/// while inactive or disabled.
		/// </summary>
		protected Image fBackgroundImage;
		#region S-Color:
		protected Color fBorderColor = SystemColors.ControlLight;
		protected Color fInactiveForeColor = SystemColors.GrayText;
		protected Color fInactiveBackColor = SystemColors.ControlLight;
		protected Color fInactiveBorderColor = SystemColors.ControlLight;
		#endregion S-Color:

		#region Protectedek:
		protected BtnEnDisDrw menuBtn;
		protected BtnEnDisDrw moveBtn;
		protected BtnEnDisDrw closeBtn;
		#endregion Protectedek:
		#endregion Protected:
		private IContainer components = null;

		#region Konstruktorok: 
		/// <summary>
		/// Chains to the two-flag constructor first, so the buttons exist before the window is
		/// registered for touch. Reading Handle here forces the window handle to be created.
		/// Registration is tried only while NoCallErrorRTW allows it, and any exception is reported
		/// through SetCallErrorRTW and not rethrown.
		/// </summary>
		public CaptionBar() : this(false, false) 
		{
			try
			{
				if (TelmeDor.WinCEAPI.NoCallErrorRTW && !TelmeDor.WinCEAPI.RegisterTouchWindow(this.Handle, 0))
				{
					TelmeDor.Config.Debug.Write("RegisterTouchWindow error: CaptionBar");
				}
			}
			catch
			{
				TelmeDor.WinCEAPI.SetCallErrorRTW();
			}
		}
		public CaptionBar(bool MenuButton, bool MoveButton)
		{
			Init(MenuButton, MoveButton);
		}

		/// <summary>
		/// The buttons are created here and laid out in OnResize. Only close and move get
		/// CenterFit, so the wider menu button is left to its own drawing.
		/// </summary>
		private void Init(bool MenuButton, bool MoveButton)
		{
			InitializeComponent();

			this.TextAlignment.Alignment = StringAlignment.Near;
			this.TextAlignment.LineAlignment = StringAlignment.Center;
			// Goes through the overridden Font setter, which caps the size at 12.
			this.Font = new Font(TelmeDor.Config.FontNameForm, 12.0f, FontStyle.Regular);

			this.closeBtn = new BtnEnDisDrw();
			this.menuBtn = new BtnEnDisDrw();
			this.moveBtn = new BtnEnDisDrw();

			this.closeBtn.CenterFit = true;
			this.moveBtn.CenterFit = true;

			this.fMenuBtnVisible = MenuButton;
			this.fMoveBtnVisible = MoveButton;

			this.fBorderPen.Width = 1;
			this.fBorderPen.DashStyle = DashStyle.Solid;
		}
		#endregion Konstruktorok: 
		static CaptionBar()
		{
			/* static constructor */
		}
		#region Eventek:

		public event System.EventHandler EventSetActivPanel = null;
		public event System.EventHandler EventSizeDifference = null;

		#region Close
		public event MouseEventHandler CloseBtnMouseDown = null;
		protected virtual void OnCloseBtnMouseDown(MouseEventArgs e)
		{
			if (CloseBtnMouseDown != null)
				CloseBtnMouseDown(this, e);
		}
		public event MouseEventHandler CloseBtnMouseUp = null;
		protected virtual void OnCloseBtnMouseUp(MouseEventArgs e)
		{
			if (CloseBtnMouseUp != null)
				CloseBtnMouseUp(this, e);
		}
		public event System.EventHandler CloseBtnClick = null;
		protected virtual void OnCloseBtnClick(EventArgs e)
		{
			if (CloseBtnClick != null)
				CloseBtnClick(this, e);
		}
		#endregion Close

		#region Menu
		public event MouseEventHandler MenuBtnMouseDown = null;
		protected virtual void OnMenuBtnMouseDown(MouseEventArgs e)
		{
			if (MenuBtnMouseDown != null)
				MenuBtnMouseDown(this, e);
		}
		public event MouseEventHandler MenuBtnMouseUp = null;
		protected virtual void OnMenuBtnMouseUp(MouseEventArgs e)
		{
			if (MenuBtnMouseUp != null)
				MenuBtnMouseUp(this, e);
		}
		public event System.EventHandler MenuBtnClick = null;
		protected virtual void OnMenuBtnClick(EventArgs e)
		{
			if (MenuBtnClick != null)
				MenuBtnClick(this, e);
		}
		#endregion Menu

		#region Move
		public event MouseEventHandler MoveBtnMouseDown = null;
		protected virtual void OnMoveBtnMouseDown(MouseEventArgs e)
		{
			if (MoveBtnMouseDown != null)
				MoveBtnMouseDown(this, e);
		}
		public event MouseEventHandler MoveBtnMouseUp = null;
		protected virtual void OnMoveBtnMouseUp(MouseEventArgs e)
		{
			if (MoveBtnMouseUp != null)
				MoveBtnMouseUp(this, e);
		}
		public event System.EventHandler MoveBtnClick = null;
		protected virtual void OnMoveBtnClick(EventArgs e)
		{
			if (MoveBtnClick != null)
				MoveBtnClick(this, e);
		}
		public event System.EventHandler MoveBtnDoubleClick = null;
		protected virtual void OnMoveBtnDoubleClick(EventArgs e)
		{
			if (MoveBtnDoubleClick != null)
				MoveBtnDoubleClick(this, e);
		}
		public event System.EventHandler<TelmeDor.PointerEventArgs> MoveBtnPointerDown = null;
		public event System.EventHandler<TelmeDor.PointerEventArgs> MoveBtnPointerUp = null;
		protected virtual void OnMoveBtnPointerDown(TelmeDor.PointerEventArgs e)
		{
			if (MoveBtnPointerDown != null)
				MoveBtnPointerDown(this, e);
		}
		protected virtual void OnMoveBtnPointerUp(TelmeDor.PointerEventArgs e)
		{
			if (MoveBtnPointerUp != null)
				MoveBtnPointerUp(this, e);
		}

		#endregion Move

		#region Pointer
		public event System.EventHandler<TelmeDor.PointerEventArgs> MenuBtnPointerDown = null;
		public event System.EventHandler<TelmeDor.PointerEventArgs> MenuBtnPointerUp = null;
		public event System.EventHandler<TelmeDor.PointerEventArgs> CloseBtnPointerDown = null;
		public event System.EventHandler<TelmeDor.PointerEventArgs> CloseBtnPointerUp = null;
		#endregion Pointer
		#endregion Eventek:

		#region Publikus:
		#region Font:

		/// <summary>
		/// The setter ignores a font equal in name, size and style to the current one. A font over
		/// 12 points is replaced by a 12-point regular font of the same family, so a 14-point bold
		/// font becomes 12-point regular and the bold is dropped.
		/// </summary>
		public override Font Font
		{
			get { return base.Font; }
			set
			{
				if (base.Font.Name == value.Name && base.Font.Size == value.Size && base.Font.Style == value.Style)
				{
					return;
				}
				else
				{
					//Ha nagyobb fontot adunk meg, mint 12.0 akkor állítsuk vissza 12.0-ra hogy kiférjen
					if (value.Size > 12.0f)
					{
						value = new Font(value.Name, 12.0f, FontStyle.Regular);
					}
					base.Font = value;
				}
			}
		}

		#endregion Font:

		#region Base:
		/// <summary>
		/// The caption repaints only when the text really changes.
		/// </summary>
		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				if (base.Text != value)
				{
					base.Text = value;
					Invalidate();
				}
			}
		}
		#endregion Base:

		#region MenuBtn:
		public string MenuBtnText
		{
			get
			{
				return this.menuBtn.Text;
			}
			set
			{
				if (this.menuBtn.Text != value)
				{
					this.menuBtn.Text = value;
					Invalidate();
				}
			}
		}

		public bool MenuBtnVisible
		{
			get
			{
				return fMenuBtnVisible;
			}
			set
			{
				if (fMenuBtnVisible != value)
				{
					fMenuBtnVisible = value;
					Invalidate();
				}
			}
		}
		/// <summary>
		/// Write-only. Setting true releases the menu button if it is shown pressed; setting false
		/// does nothing.
		/// </summary>
		public bool MenuBtnClose
		{
			set
			{
				if (value && this.menuBtn.Down)
				{
					menuBtn.Down = false;
					Invalidate();
				}
			}
		}
		#endregion MenuBtn:

		#region MoveBtn:
		public bool MoveBtnVisible
		{
			get
			{
				return fMoveBtnVisible;
			}
			set
			{
				if (fMoveBtnVisible != value)
				{
					fMoveBtnVisible = value;
					Invalidate();
				}
			}
		}
		#endregion MoveBtn:

		#region Active:
		public bool Active
		{
			get
			{
				return fActive;
			}
			// Deactivating releases all three buttons so none stays drawn pressed. Enabled state
			// is not set here; OnPaint recalculates it from Active.
			set
			{
				if (fActive != value)
				{
					fActive = value;
					if (!value)
					{
						this.closeBtn.Down = false;
						this.menuBtn.Down = false;
						this.moveBtn.Down = false;
					}
					if (CallRefreshInvalidate)
					{
						Refresh();
					}
					Invalidate();
				}
			}
		}
		#endregion Active:

		#region SavedWindows:
		public bool SavedWindows
		{
			get
			{
				return fSavedWindows;
			}
			// Read during paint together with the EnabledFreezingSaveWindows setting to disable
			// the close and move buttons.
			set
			{
				if (fSavedWindows != value)
				{
					fSavedWindows = value;
					Invalidate();
				}
			}
		}
		#endregion SavedWindows:

		#region Images:
		public Image CloseBtnImage
		{
			get
			{
				return this.closeBtn.ButtonImage;
			}
			set
			{
				if (this.closeBtn.ButtonImage != value)
				{
					this.closeBtn.ButtonImage = value;
					Invalidate();
				}
			}
		}
		public Image MenuBtnImage
		{
			get
			{
				return this.menuBtn.ButtonImage;
			}
			set
			{
				if (this.menuBtn.ButtonImage != value)
				{
					this.menuBtn.ButtonImage = value;
					Invalidate();
				}
			}
		}
		public Image MoveBtnImage
		{
			get
			{
				return this.moveBtn.ButtonImage;
			}
			set
			{
				if (this.moveBtn.ButtonImage != value)
				{
					this.moveBtn.ButtonImage = value;
					Invalidate();
				}
			}
		}
		public Image BackgroundImage
		{
			get
			{
				return fBackgroundImage;
			}
			set
			{
				if (fBackgroundImage != value)
				{
					fBackgroundImage = value;
					Invalidate();
				}
			}
		}
		#endregion Images:

		#region Colors:
		/// <summary>
		/// Sets the caption colours and gives every button the same set, passing Fore and Back in
		/// two argument positions each. Only one repaint follows, because the base ForeColor and
		/// BackColor are set directly.
		/// </summary>
		public void SetColors(Color Fore, Color Back, Color Border, Color InactiveText, Color InactiveBack, Color InactiveBorder)
		{
			base.ForeColor = Fore;
			base.BackColor = Back;
			this.fBorderColor = Border;
			this.fInactiveForeColor = InactiveText;
			this.fInactiveBackColor = InactiveBack;
			this.fInactiveBorderColor = InactiveBorder;
			this.closeBtn.SetColors(Fore, Back, Fore, Back, Border, InactiveText, InactiveBack, InactiveBorder);
			this.menuBtn.SetColors(Fore, Back, Fore, Back, Border, InactiveText, InactiveBack, InactiveBorder);
			this.moveBtn.SetColors(Fore, Back, Fore, Back, Border, InactiveText, InactiveBack, InactiveBorder);
			Invalidate();
		}
		/// <summary>
		/// The setter adds no repaint of its own beyond what the base property does.
		/// </summary>
		public override Color BackColor
		{
			get
			{
				return base.BackColor;
			}
			set
			{
				base.BackColor = value;

			}
		}
		public Color BorderColor
		{
			get
			{
				return fBorderColor;
			}
			set
			{
				if (fBorderColor != value)
				{
					fBorderColor = value;
					Invalidate();
				}
			}
		}
		public Color InactiveForeColor
		{
			get
			{
				return fInactiveForeColor;
			}
			set
			{
				if (fInactiveForeColor != value)
				{
					fInactiveForeColor = value;
					Invalidate();
				}
			}
		}
		public Color InactiveBackColor
		{
			get
			{
				return fInactiveBackColor;
			}
			set
			{
				if (fInactiveBackColor != value)
				{
					fInactiveBackColor = value;
					Invalidate();
				}
			}
		}
		public Color InactiveBorderColor
		{
			get
			{
				return fInactiveBorderColor;
			}
			set
			{
				if (fInactiveBorderColor != value)
				{
					fInactiveBorderColor = value;
					Invalidate();
				}
			}
		}
		#endregion Colors:
		#endregion Publikus:

		#region Protected:
		#region Size&Update
		/// <summary>
		/// Repaints so the active or inactive look follows the Enabled state.
		/// </summary>
		protected override void OnEnabledChanged(EventArgs e)
		{
			this.Invalidate();
		}
		/// <summary>
		/// Flat style puts the buttons flush with the edges (inset 0) and expects a 1-pixel parent
		/// margin; the 3D style insets 2 pixels and expects 2. For a height of 24 in 3D style the
		/// close button is 20 high, 40 wide and 2 from the top. The move button sits at Width-42,
		/// and the menu button starts at x 2 with width 80. The close button's Left is set later in
		/// OnPaint.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			int heightbutton;
			int heightcaption;
			if (Display.CurrentStyle.StyleFlat > 0)
			{
				heightbutton = 0;
				heightcaption = 1;
			}
			else
			{
				heightbutton = 2;
				heightcaption = 2;
			}
			this.closeBtn.Height = this.Height - 2 * heightbutton;
			this.closeBtn.Width = 2 * this.closeBtn.Height;
			this.closeBtn.Top = heightbutton;
			this.moveBtn.Bounds = new Rectangle(this.Width - this.closeBtn.Width - heightbutton, heightbutton, this.closeBtn.Width, this.closeBtn.Height);
			this.menuBtn.Bounds = new Rectangle(heightbutton, heightbutton, this.closeBtn.Width + this.closeBtn.Width, this.closeBtn.Height);
			base.OnResize(e);
			if (CallRefreshInvalidate)
			{
				Refresh();
			}
			Invalidate();
			if (this.Parent != null)
			{
				// In 3D style with a parent client width of 500, any width other than 496 raises
				// EventSizeDifference so the owner can resize the bar.
				if ((this.Parent.ClientSize.Width - 2 * heightcaption != this.Width) && (EventSizeDifference != null))
				{
					EventSizeDifference(this, null);
				}

			}
		}
		#endregion Size&Update
		#region Paint:
		/// <summary>
		/// Left empty because OnPaint clears the whole surface itself; this avoids a second erase.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}
		protected override void OnPaint(PaintEventArgs e)
		{
			// Only the first paint of any instance stores the DPI, because the fields are static.
			if (dpiX == 0.0f)
			{
				dpiX = e.Graphics.DpiX;
				dpiY = e.Graphics.DpiY;
			}

			if (Display.CurrentStyle.StyleFlat > 0)
			{
				// Flat style leaves a 5-pixel left text margin and lets the background image cover
				// the full control. The 3D style keeps 2 pixels clear for the frame.
				textRect = new Rectangle(5, 1, this.Width - 5 - 2, this.Height - 2);
				imageRect = new Rectangle(0, 0, Width, Height);
			}
			else
			{
				textRect = new Rectangle(6, 2, this.Width - 10, this.Height - 4);
				imageRect = new Rectangle(2, 2, Width - 4, Height - 4);
			}
			// A visible menu button pushes both the text and the image right by its width. Only
			// the text is narrowed, so the image's right part runs past the control.
			if (fMenuBtnVisible)
			{
				textRect.X = textRect.X + menuBtn.Width;
				imageRect.X = imageRect.X + menuBtn.Width;
				textRect.Width = textRect.Width - menuBtn.Width;
			}
			// The close button always takes room from the text. Its Left depends on whether the
			// move button is shown, and it sits 2 pixels left of the move button when it is. In
			// the example of width 300 and close and move width 40, the close button goes to 218.
			textRect.Width = textRect.Width - closeBtn.Width;
			if (this.fMoveBtnVisible && !TelmeDor.Config.EnabledFreezingAllWindows)
			{
				textRect.Width = textRect.Width - moveBtn.Width;
				imageRect.Width = imageRect.Width - moveBtn.Width;
				closeBtn.Left = Width - closeBtn.Width - 2 - moveBtn.Width;
			}
			else
			{
				closeBtn.Left = Width - closeBtn.Width;
			}

			Color BorderNow;
			if (Enabled && fActive)
			{
				// Active and enabled: the back colour, the left half of the image and the
				// foreground text colour are used. Close and move are disabled while a saved
				// window is frozen, and the menu stays enabled.
				e.Graphics.Clear(this.BackColor);
				if (fBackgroundImage != null)
				{
					e.Graphics.DrawImage(fBackgroundImage, imageRect, new Rectangle(0, 0, fBackgroundImage.Width / 2, fBackgroundImage.Height), GraphicsUnit.Pixel);
				}
				//Ha elmentünk munka file-t, akkor nem enagedjük a Close és Move funkciókat.
				if (fSavedWindows && TelmeDor.Config.EnabledFreezingSaveWindows)
				{
					this.closeBtn.Enabled = false;
				}
				else
				{
					this.closeBtn.Enabled = true;
				}
				this.menuBtn.Enabled = true;
				if (fSavedWindows && TelmeDor.Config.EnabledFreezingSaveWindows)
				{
					this.moveBtn.Enabled = false;
				}
				else
				{
					this.moveBtn.Enabled = true;
				}
				BorderNow = fBorderColor;
				fTextBrush.Color = ForeColor;
			}
			else
			{
				// Inactive or disabled: all three buttons are disabled, so OnClick cannot fire
				// button clicks until the next active paint.
				e.Graphics.Clear(this.fInactiveBackColor);
				if (fBackgroundImage != null)
				{
					e.Graphics.DrawImage(fBackgroundImage, imageRect, new Rectangle(fBackgroundImage.Width / 2, 0, fBackgroundImage.Width / 2, fBackgroundImage.Height), GraphicsUnit.Pixel);
				}
				this.closeBtn.Enabled = false;
				this.menuBtn.Enabled = false;
				this.moveBtn.Enabled = false;
				BorderNow = InactiveBorderColor;
				fTextBrush.Color = InactiveForeColor;
			}
			// The text is drawn before the buttons and the frame, so those paint over any
			// overflow.
			if ((Text != null) && (Text != string.Empty) && (textRect.Width > 0))
			{
				e.Graphics.DrawString(Cuttext(e.Graphics, base.Text, textRect), Font, fTextBrush, textRect, TextAlignment);
			}

			closeBtn.Draw(e.Graphics);
			if ((this.fMenuBtnVisible))
			{
				menuBtn.Draw(e.Graphics);
			}
			if (fMoveBtnVisible && !TelmeDor.Config.EnabledFreezingAllWindows)
			{
				moveBtn.Draw(e.Graphics);
			}

			// The bevel is derived from the border colour with integer shading. For a border of
			// (160,160,160) the outer top-left and inner bottom-right lines are (140,140,140), the
			// inner top-left is (100,100,100) and the outer bottom-right is the border colour
			// itself.
			DrawFrame(e.Graphics, 0, 0, this.Width, this.Height,
				Color.FromArgb(BorderNow.R * 7 / 8, BorderNow.G * 7 / 8, BorderNow.B * 7 / 8),
				Color.FromArgb(BorderNow.R * 5 / 8, BorderNow.G * 5 / 8, BorderNow.B * 5 / 8),
				Color.FromArgb(BorderNow.R * 7 / 8, BorderNow.G * 7 / 8, BorderNow.B * 7 / 8),
				BorderNow
				);
			base.OnPaint(e);
		}
		#endregion Paint:

		#region Control Event
		/// <summary>
		/// Returns the text for the caller to draw. Shortening happens only when cutoff is enabled,
		/// the text is wider than textrect and it contains a backslash. In that case it returns the
		/// first segment plus "...". When that short form fits, the method also draws the full text
		/// right-aligned at the rect's right edge, so its start overflows left, and then covers the
		/// left part with background for the caller's short form to be drawn over. textrect is a
		/// copy, so changing it does not affect OnPaint.
		/// </summary>
		private string Cuttext(Graphics graphicsBuffer, string sttext, Rectangle textrect)
		{
			string result = sttext;

			//Nem hogy ne csökkentse hibásan a betűméretet
			if (EnableCaptionTextCutoff)
			{
				float textwidth = 0;
				if (sttext.Length > 0)
				{
					textwidth = graphicsBuffer.MeasureString(sttext, Font).Width;
				}
				if ((textwidth > textrect.Width))
				{
					string[] splittext = sttext.Split('\\');
					if (splittext.Length > 1)
					{
						//Esetleg meghajtó mellőzése
						if (!(TelmeDor.Config.GetPlatformCE) && (splittext[0].Length > 0) && (splittext[0][splittext[0].Length - 1] == ':'))
						{
							string sttmp = splittext[0].Substring(splittext[0].Length - 2);
							splittext[0] = splittext[0].Remove(splittext[0].Length - 2, 2);
							splittext[1] = sttmp + "\\" + splittext[1];
						}
						result = splittext[0] + "...";
						textwidth = graphicsBuffer.MeasureString(result, Font).Width;
						if (textwidth < textrect.Width)
						{
							StringFormat r_sf = new StringFormat();
							r_sf.Alignment = StringAlignment.Far;
							r_sf.FormatFlags = StringFormatFlags.NoWrap | StringFormatFlags.NoClip;
							r_sf.LineAlignment = TextAlignment.LineAlignment;
							// NoWrap and NoClip let the full path spill to the left of the anchor
							// point, which keeps the end of the path visible.
							graphicsBuffer.DrawString(sttext, Font, fTextBrush, new PointF(textrect.X + textrect.Width, textrect.Y + textrect.Height / 2), r_sf);
							r_sf.Dispose();
							// The cover runs from x 0 to the left margin plus the short form's
							// width, so only the area the prefix needs is blanked. The right end
							// of the path stays visible beside it.
							textrect.Width = (int)textwidth + textrect.Left;
							textrect.Location = new Point(0, textrect.Top);

							if (Enabled && fActive)
							{
								if (fBackgroundImage != null)
								{
									// The source width is reduced by 2 pixels, matching the half
									// used in OnPaint for this state.
									graphicsBuffer.DrawImage(fBackgroundImage, textrect, new Rectangle(0, 0, fBackgroundImage.Width / 2 - 2, fBackgroundImage.Height), GraphicsUnit.Pixel);
								}
								else
								{
									this.fClearBrush.Color = this.BackColor;
									graphicsBuffer.FillRectangle(fClearBrush, textrect);
								}
							}
							else
							{
								if (fBackgroundImage != null)
								{
									graphicsBuffer.DrawImage(fBackgroundImage, textrect, new Rectangle(fBackgroundImage.Width / 2, 0, fBackgroundImage.Width / 2 - 2, fBackgroundImage.Height), GraphicsUnit.Pixel);
								}
								else
								{
									this.fClearBrush.Color = this.fInactiveBackColor;
									graphicsBuffer.FillRectangle(fClearBrush, textrect);
								}
							}
						}
					}
				}
			}
			return result;
		}
		/// <summary>
		/// Draws nothing in flat style. Otherwise it draws two nested rings with exclusive X2/Y2
		/// ends: c1 on the outer top and left, c4 on the outer bottom and right, c2 on the inner
		/// top and left and c3 on the inner bottom and right.
		/// </summary>
		protected virtual void DrawFrame(Graphics graphicsBuffer, int X1, int Y1, int X2, int Y2, Color c1, Color c2, Color c3, Color c4)
		{

			if (Display.CurrentStyle.StyleFlat == 0)
			{
				fBorderPen.Color = c1;
				graphicsBuffer.DrawLine(fBorderPen, X1, Y1, X2 - 1, Y1);
				graphicsBuffer.DrawLine(fBorderPen, X1, Y1, X1, Y2 - 1);
				fBorderPen.Color = c4;
				graphicsBuffer.DrawLine(fBorderPen, X1 + 1, Y2 - 1, X2 - 1, Y2 - 1);
				graphicsBuffer.DrawLine(fBorderPen, X2 - 1, Y2 - 1, X2 - 1, Y1 + 1);
				fBorderPen.Color = c2;
				graphicsBuffer.DrawLine(fBorderPen, X1 + 1, Y1 + 1, X2 - 2, Y1 + 1);
				graphicsBuffer.DrawLine(fBorderPen, X1 + 1, Y1 + 1, X1 + 1, Y2 - 2);
				fBorderPen.Color = c3;
				graphicsBuffer.DrawLine(fBorderPen, X1 + 2, Y2 - 2, X2 - 2, Y2 - 2);
				graphicsBuffer.DrawLine(fBorderPen, X2 - 2, Y2 - 2, X2 - 2, Y1 + 2);
			}
		}
		/// <summary>
		/// Hit-tests the current cursor position in priority order close, move, menu. A button
		/// click fires only if the button is enabled and the press began on it. Clicking inside a
		/// button that does not qualify is swallowed, and only clicks outside all buttons reach the
		/// base Click.
		/// </summary>
		protected override void OnClick(EventArgs e)
		{

			Point cp = PointToClient(Control.MousePosition);
			if (closeBtn.Contains(cp.X, cp.Y))
			{
				if ((closeBtn.Enabled && iscloseBtnDown))
				{
					OnCloseBtnClick(e);
					return;
				}
			}
			else if (fMoveBtnVisible && moveBtn.Contains(cp.X, cp.Y))
			{
				if ((moveBtn.Enabled && ismoveBtnDown))
				{
					OnMoveBtnClick(e);
					return;
				}
			}
			else if (fMenuBtnVisible && menuBtn.Contains(cp.X, cp.Y))
			{
				if ((menuBtn.Enabled && ismenuBtnDown))
				{
					OnMenuBtnClick(e);
					return;
				}
			}
			else
			{
				base.OnClick(e);
			}
		}
		#region MouseDown/Up (Touch)
		/// <summary>
		/// Clicks below 2 keep the double-click message from overwriting the first press's touch
		/// origin. A move button still pressed from an unfinished press is released and reported as
		/// a down without an up; failures there are swallowed. The pressed flags are reset on every
		/// press, so only the button hit now can produce a later up or click.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			try
			{
				if (e.Clicks < 2)
				{
					bLastMouseFromTouch = bMouseFromTouch;
				}
				if (moveBtn != null && moveBtn.Down)
				{
					moveBtn.Down = false;
					string caption = this.Name;
					if (Parent != null) caption += " " + Parent.Name;
					TelmeDor.VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 902, "FormCaption Down without Up:" + caption);
				}
			}
			catch
			{
			}
			if (Active == false)
			{
				if (EventSetActivPanel != null)
				{
					EventSetActivPanel(this, null);
				}
			}
			this.iscloseBtnDown = false;
			this.ismoveBtnDown = false;
			this.ismenuBtnDown = false;
			if (closeBtn.Contains(e.X, e.Y))
			{
				// Touch-promoted presses skip the visual press, because the pointer handlers
				// already set Down for that input.
				if (!bMouseFromTouch && !closeBtn.Down)
				{
					closeBtn.Down = true;
					Invalidate();
				}
				this.iscloseBtnDown = true;
				OnCloseBtnMouseDown(e);
				return;
			}
			if (fMoveBtnVisible && !TelmeDor.Config.EnabledFreezingAllWindows && moveBtn.Contains(e.X, e.Y))
			{
				if (!bMouseFromTouch && !moveBtn.Down)
				{
					moveBtn.Down = true;
					Invalidate();
				}
				this.ismoveBtnDown = true;
				OnMoveBtnMouseDown(e);
				return;
			}
			if ((fMenuBtnVisible && menuBtn.Contains(e.X, e.Y)))
			{
				// For touch, the pointer handler has already toggled the menu button. The mouse
				// down only mirrors that state: it raises MenuBtnMouseDown if the button is now
				// pressed, otherwise the base MouseDown.
				if (bMouseFromTouch)
				{
					this.ismenuBtnDown = this.menuBtn.Down;
					if (this.ismenuBtnDown)
					{
						OnMenuBtnMouseDown(e);
						return;
					}
					else
					{
						base.OnMouseDown(e);
						return;
					}
				}
				else
				{
					// A mouse press toggles the menu button: the first press opens it and raises
					// MenuBtnMouseDown, and a second press closes it and falls through to the base
					// MouseDown.
					this.ismenuBtnDown = !this.menuBtn.Down;
					if (!menuBtn.Down)
					{
						menuBtn.Down = true;
						Invalidate();
						OnMenuBtnMouseDown(e);
						return;
					}
					else
					{
						menuBtn.Down = false;
						Invalidate();
						base.OnMouseDown(e);
						return;
					}
				}
			}
			// Presses outside every button reach the base MouseDown only while no button is shown
			// pressed.
			if (menuBtn.Down == true || moveBtn.Down == true || closeBtn.Down == true)
			{
			}
			else
			{
				base.OnMouseDown(e);
			}
		}
		/// <summary>
		/// Raises the up event for each button marked at mouse down and clears its mark. The visual
		/// press is released only for real mouse input, while touch input is released in
		/// OnPointerUp. Ups that match no button press go to the base handler.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			if (this.iscloseBtnDown || this.ismoveBtnDown || this.ismenuBtnDown)
			{
				if (this.iscloseBtnDown)
				{
					OnCloseBtnMouseUp(e);
					if (!bMouseFromTouch)
					{
						this.closeBtn.Down = false;
						Invalidate();
					}
					this.iscloseBtnDown = false;
				}
				if (this.ismoveBtnDown)
				{
					OnMoveBtnMouseUp(e);
					if (!bMouseFromTouch)
					{
						this.moveBtn.Down = false;
						Invalidate();
					}
					this.ismoveBtnDown = false;
				}
				if (this.ismenuBtnDown)
				{
					OnMenuBtnMouseUp(e);
					if (!bMouseFromTouch)
					{
						this.menuBtn.Down = false;
						Invalidate();
					}
					this.ismenuBtnDown = false;
				}
			}
			else
			{
				base.OnMouseUp(e);
			}
		}
		#endregion MouseDown/Up (Touch)

		#region Touch
		protected virtual void OnTouchUp(TelmeDor.TouchEventArgs e)
		{
		}
		/// <summary>
		/// A touch on an inactive bar asks the owner to activate it.
		/// </summary>
		protected virtual void OnTouchDown(TelmeDor.TouchEventArgs e)
		{
			if (Active == false)
			{
				if (EventSetActivPanel != null)
				{
					EventSetActivPanel(this, null);
				}
			}
		}
		protected virtual void OnTouchMove(TelmeDor.TouchEventArgs e)
		{
		}
		#endregion Touch

		#region Pointer
		/// <summary>
		/// Presses a button, repaints and raises its pointer-down event, then records in
		/// bpointerDown whether WndProc should raise the general PointerDown. A press on the menu
		/// button toggles it. Opening it leaves bpointerDown false, and the final check keeps it
		/// false even with no subscriber, because the menu is now down. Closing it sets
		/// bpointerDown to true. A press outside all buttons sets it true only when no button is
		/// pressed.
		/// </summary>
		protected virtual void OnPointerDown(TelmeDor.PointerEventArgs eventData)
		{
			bpointerDown = false;
			if (Active == false)
			{
				if (EventSetActivPanel != null)
				{
					EventSetActivPanel(this, null);
				}
			}
			Point cp = PointToClient(eventData.Location);

			if (closeBtn.Contains(cp.X, cp.Y))
			{
				closeBtn.Down = true;
				Invalidate();
				if (CloseBtnPointerDown != null)
				{
					CloseBtnPointerDown(this, eventData);
				}
				return;
			}
			if (fMoveBtnVisible && !TelmeDor.Config.EnabledFreezingAllWindows && moveBtn.Contains(cp.X, cp.Y))
			{
				moveBtn.Down = true;
				Invalidate();
				OnMoveBtnPointerDown(eventData);
				return;
			}
			if ((fMenuBtnVisible && menuBtn.Contains(cp.X, cp.Y)))
			{
				if (!menuBtn.Down)
				{
					menuBtn.Down = true;
					Invalidate();
					if (MenuBtnPointerDown != null)
					{
						MenuBtnPointerDown(this, eventData);
						return;
					}
				}
				else
				{
					menuBtn.Down = false;
					Invalidate();
					bpointerDown = true;
					return;
				}
			}
			if (menuBtn.Down == true || moveBtn.Down == true || closeBtn.Down == true)
			{
			}
			else
			{
				bpointerDown = true;
			}
		}
		protected virtual void OnPointerMove(TelmeDor.PointerEventArgs eventData)
		{
		}
		/// <summary>
		/// With no button pressed it only sets bpointerUp so WndProc raises PointerUp. Close and
		/// move are raised and released. The menu is released only when the preceding pointer down
		/// set bpointerDown. The press that opened the menu left it false, so the menu stays open
		/// until the next pointer down toggles it off.
		/// </summary>
		protected virtual void OnPointerUp(TelmeDor.PointerEventArgs eventData)
		{
			bpointerUp = false;
			if (closeBtn.Down == false && moveBtn.Down == false && menuBtn.Down == false)
			{
				bpointerUp = true;
				return;
			}
			if (closeBtn.Down)
			{
				if (CloseBtnPointerUp != null)
				{
					CloseBtnPointerUp(this, eventData);
				}
				closeBtn.Down = false;
				Invalidate();
			}
			if (moveBtn.Down)
			{
				OnMoveBtnPointerUp(eventData);
				moveBtn.Down = false;
				Invalidate();
			}
			if (menuBtn.Down)
			{
				if (bpointerDown == false)
				{
					return;
				}
				if (MenuBtnPointerUp != null)
				{
					MenuBtnPointerUp(this, eventData);
				}
				menuBtn.Down = false;
				Invalidate();
			}
		}
		#endregion Pointer
		/// <summary>
		/// Only the move button reacts to a double click. Double clicks on the menu or close button
		/// are swallowed, and elsewhere they reach the base handler.
		/// </summary>
		protected override void OnDoubleClick(EventArgs e)
		{
			Point cp = PointToClient(Control.MousePosition);
			if (fMoveBtnVisible && !TelmeDor.Config.EnabledFreezingAllWindows && moveBtn.Contains(cp.X, cp.Y))
			{
				OnMoveBtnDoubleClick(e);
				return;
			}
			if (fMenuBtnVisible && menuBtn.Contains(cp.X, cp.Y))
			{
				return;
			}
			if (closeBtn.Contains(cp.X, cp.Y))
			{
				return;
			}
			else
			{
				base.OnDoubleClick(e);
			}

		}
		#endregion Control Event
		#endregion Protected:

		protected override void WndProc(ref Message m)
		{
			switch (m.Msg)
			{
				#region Touch:

				// Each decoded touch point is sent to every matching handler. Result 1 is set and
				// the method returns without calling base.WndProc, so the default handling does
				// not see WM_TOUCH. Finishing the foreach closes the touch-input handle.
				case TelmeDor.WinCEAPI.WM_TOUCH:
					{
						foreach (TelmeDor.TouchEventArgs item in DecodeMessage(m.HWnd, m.Msg, m.WParam, m.LParam, dpiX, dpiY))
						{
							if (item.IsTouchDown)
							{
								OnTouchDown(item);
							}
							if (item.IsTouchMove)
							{
								OnTouchMove(item);
							}
							if (item.IsTouchUp)
							{
								OnTouchUp(item);
							}
						}
						m.Result = new IntPtr(1);
					}
					return;

				#endregion Touch:

				#region Pointer:

				case (int)TelmeDor.WinCEAPI.WindowsMessages.WM_POINTERDOWN:
					{
						// The pen flags are logged before the handler runs. The args are stored so
						// that PointerMove compares later positions with this press.
						TelmeDor.PointerEventArgs e = new TelmeDor.PointerEventArgs(m.LParam, m.WParam);
						GetPointerPenInfo(e.PenInfo);
						argSave = e;
						OnPointerDown(e);
						// PointerDown reaches subscribers only when OnPointerDown set
						// bpointerDown.
						if (PointerDown != null && bpointerDown)
						{
							PointerDown(this, e);
						}
						break;
					}
				case (int)TelmeDor.WinCEAPI.WindowsMessages.WM_POINTERUP:
					{
						TelmeDor.PointerEventArgs e = new TelmeDor.PointerEventArgs(m.LParam, m.WParam);
						GetPointerPenInfo(e.PenInfo);
						OnPointerUp(e);
						if (PointerUp != null && bpointerUp)
						{
							PointerUp(this, e);
						}
						break;
					}
				case (int)TelmeDor.WinCEAPI.WindowsMessages.WM_POINTERUPDATE:
					{
						TelmeDor.PointerEventArgs e = new TelmeDor.PointerEventArgs(m.LParam, m.WParam);
						GetPointerPenInfo(e.PenInfo);
						OnPointerMove(e);
						// Before any pointer down, argSave is null and updates are ignored.
						// Afterwards an update with the same position as the last one is dropped.
						if (argSave != null)
						{
							if (!argSave.Location.Equals(e.Location))
							{
								argSave = e;
								if (PointerMove != null)
								{
									PointerMove(this, e);
								}
							}
						}

						break;
					}
				#endregion Pointer:

				#region Mouse:
				// Each mouse message recomputes the touch origin from the message extra info,
				// masked and compared with the from-touch signature. It then still passes to
				// base.WndProc so the normal mouse events fire.
				case (int)TelmeDor.WinCEAPI.WindowsMessages.WM_MOUSEMOVE:
				case (int)TelmeDor.WinCEAPI.WindowsMessages.WM_RBUTTONDOWN:
				case (int)TelmeDor.WinCEAPI.WindowsMessages.WM_RBUTTONUP:
				case (int)TelmeDor.WinCEAPI.WindowsMessages.WM_LBUTTONDOWN:
				case (int)TelmeDor.WinCEAPI.WindowsMessages.WM_LBUTTONUP:
					bMouseFromTouch = false;
					// The extra info is read as 64-bit or 32-bit depending on the process pointer
					// size.
					if (IntPtr.Size == 8)
					{
						if ((TelmeDor.WinCEAPI.GetMessageExtraInfo().ToInt64() & 0xFF515700L /* MOUSEEVENTF_FROMTOUCH */) == 0xFF515700L /* MOUSEEVENTF_FROMTOUCH */)
						{
							bMouseFromTouch = true;
						}
					}
					else
					{
						if ((TelmeDor.WinCEAPI.GetMessageExtraInfo().ToInt32() & 0xFF515700L /* MOUSEEVENTF_FROMTOUCH */) == 0xFF515700L /* MOUSEEVENTF_FROMTOUCH */)
						{
							bMouseFromTouch = true;
						}
					}
					break;

				#endregion Mouse:
				case 0x0215 /* WM_CAPTURECHANGED */:
					if (CaptureChanged != null)
					{
						CaptureChanged(this, null);
					}
					break;
			}
			#region UIs msg
			// Right-button and non-client right-button messages get Result 1 before the base
			// handler runs.
			if (m.Msg == (int)TelmeDor.WinCEAPI.WindowsMessages.WM_NCRBUTTONDOWN || m.Msg == (int)TelmeDor.WinCEAPI.WindowsMessages.WM_NCRBUTTONUP || m.Msg == (int)TelmeDor.WinCEAPI.WindowsMessages.WM_RBUTTONDOWN ||
				m.Msg == (int)TelmeDor.WinCEAPI.WindowsMessages.WM_RBUTTONUP || m.Msg == (int)TelmeDor.WinCEAPI.WindowsMessages.WM_RBUTTONDBLCLK || m.Msg == (int)TelmeDor.WinCEAPI.WindowsMessages.WM_NCRBUTTONDBLCLK)
			{
				m.Result = new IntPtr(1);
			}
			#endregion UIs msg
			base.WndProc(ref m);

		}

		#region Dispose: 
		/// <summary>
		/// While the handle is only being recreated, the drawing resources are kept for the new
		/// handle. On a real destruction the pens, brushes, the string format and the buttons'
		/// resources are disposed, and the fields are set to null.
		/// </summary>
		protected override void OnHandleDestroyed(EventArgs e)
		{
			if (this.RecreatingHandle)
			{
				base.OnHandleDestroyed(e);
				return;
			}
			this.fBackgroundImage = null;
			if ((this.fBorderPen != null))
			{
				this.fBorderPen.Dispose();
			}
			this.fBorderPen = null;
			if ((this.fTextBrush != null))
			{
				this.fTextBrush.Dispose();
			}
			this.fTextBrush = null;
			if ((this.fClearBrush != null))
			{
				this.fClearBrush.Dispose();
			}
			this.fClearBrush = null;
			if ((this.TextAlignment != null))
			{
				this.TextAlignment.Dispose();
			}
			this.TextAlignment = null;
			if ((this.menuBtn != null))
			{
				this.menuBtn.DisposeContols();
			}
			if ((this.closeBtn != null))
			{
				this.closeBtn.DisposeContols();
			}
			if ((this.moveBtn != null))
			{
				this.moveBtn.DisposeContols();
			}
			base.OnHandleDestroyed(e);
		}

		/// <summary>
		/// Disposes only the designer container here; the drawing resources are released in
		/// OnHandleDestroyed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}


		#endregion Dispose:

		#region Component Designer generated code

		/// <summary>
		/// Creates the container that Dispose releases.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}

		#endregion
	};
}
