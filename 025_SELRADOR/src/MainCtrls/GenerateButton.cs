using System;
using System.Windows.Forms;

namespace SELRADOR.MainCtrls
{
	/// <summary>
	/// GenerateButton class
	/// </summary>
	public class GenerateButton : myButtonBase
	{
		/// <summary>
		/// Allows the drag
		/// </summary>
		public bool AllowDrag { get; set; }
		/// <summary>
		/// This is compared with the squared distance, so a drag starts after moving more than
		/// about 6.3 pixels: 6 right and 2 down gives 40 and stays a click, while 7 right gives 49.
		/// A value of 0 turns drag and drop off.
		/// </summary>
		private int _DDradius = 40;

		private bool _isDragging = false;
		private int _mX;
		private int _mY;

		private BtnOnMouseHover _OnMouseHover;
		private SelectedChangedEvent _SelectedChanged;
		private ToolTip _cutDirToolTip;

		public override bool isSelectBtn
		{
			get
			{
				return base.isSelectBtn;
			}
			protected set
			{
				base.isSelectBtn = value;
			}
		}

		int starttick;
		private long _timer;
		private int _clicks;
		bool btimerEnabled;
		private TimerEvent _t;
		/// <summary>
		/// the timer
		/// </summary>
		public int TimerInterval = 100;
		System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
		#region properties
		/// <summary>
		/// the clicked start position x
		/// </summary>
		public int MouseDragStartX
		{
			get { return _mX; }
		}
		/// <summary>
		/// is the btn locked
		/// </summary>
		public bool LockedBtn { get; private set; }
		#endregion

		public bool TimerEnabled
		{
			get
			{
				return btimerEnabled;
			}
			set
			{
				btimerEnabled = value;

			}
		}


		/// <summary>
		/// Init runs first, so its default text is replaced by the given name.
		/// </summary>
		public GenerateButton(string operationCustomName, bool iLockedBtn)
		{
			Init();
			this.Text = operationCustomName;
			this.LockedBtn = iLockedBtn;

		}

		/// <summary>
		/// mouse clicked
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);
		}

		/// <summary>
		/// mouse hovered over
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseHover(EventArgs e)
		{
			// Hover subscribers run before the base handler.
			OnMouseHoverEventFire(this, e);
			base.OnMouseHover(e);
		}

		/// <summary>
		/// on operation changed cutting direction get value
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		/// <param name="cutDir"></param>
		public void BtnData_OpCutDirValue(object sender, EventArgs e, string cutDir)
		{
			if (_cutDirToolTip == null)
				_cutDirToolTip = new ToolTip();
			_cutDirToolTip.SetToolTip(this, cutDir);
		}

		/// <summary>
		/// When the mouse hovered
		/// </summary>
		public event BtnOnMouseHover OnMouseHoverValue
		{
			add
			{
				_OnMouseHover += value;
			}
			remove
			{
				_OnMouseHover -= value;
			}
		}

		/// <summary>
		/// when mouse hover-ed and events executed
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnMouseHoverEventFire(object sender, EventArgs e)
		{
			if (_OnMouseHover != null)
			{
				_OnMouseHover(sender, e);
			}
		}

		/// <summary>
		/// when the selected state changed on button
		/// </summary>
		public event SelectedChangedEvent SelectedChangedValue
		{
			add
			{
				_SelectedChanged += value;
			}
			remove
			{
				_SelectedChanged -= value;
			}
		}

		/// <summary>
		/// when the selectedstatecahanges on the button event gets value
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		/// <param name="isSelected"></param>
		public void BtnData_BtnDataSelectedValue(object sender, EventArgs e, bool isSelected)
		{
			this.isSelectBtn = isSelected;
			// Invoked without a null check, so at least one SelectedChangedValue handler must be
			// attached before this is called.
			_SelectedChanged(this, e, isSelected);
		}

		/// <summary>
		/// gets double click message and fires event
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			base.OnMouseDoubleClick(e);
		}

		/// <summary>
		/// double click even on button fired
		/// </summary>
		/// <param name="e"></param>
		protected override void OnDoubleClick(EventArgs e)
		{
			base.OnDoubleClick(e);
		}

		/// <summary>
		/// get value from button data and sets it in the button
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		/// <param name="image"></param>
		public void BtnData_EnabledChangedValue(object sender, EventArgs e, System.Drawing.Image image)
		{
			this.Image = image;
		}

		/// <summary>
		/// init the button
		/// </summary>
		private void Init()
		{
			//The default value
			this.Width = 179;
			this.Height = 50;
			this.Margin = new Padding(0);
			this.Text = "BUTTON";
			this.BackColor = System.Drawing.Color.White;
			this.AllowDrag = true;
			this.Font = new System.Drawing.Font("Open Sans Semi", 10, System.Drawing.FontStyle.Regular);
			// The button listens to its own TimerTick, so each mouse down and each timer tick
			// advance starttick.
			this.TimerTick += (FDir_TimerTick);
			timer.Enabled = false;
			timer.Tick += (timer_Tick);
			timer.Interval = 100;

			this.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
		}

		/// <summary>
		/// custom name changed value
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		/// <param name="customName"></param>
		public void BtnData_CustomNameChangedValue(object sender, EventArgs e, string customName)
		{
			this.Text = customName;
		}

		/// <summary>
		/// Fire the action of holding down on the outside shortcut direction selection button
		/// 外側の逃げ方向選択ボタンの押下しっぱなしの動作の発火
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void FDir_TimerTick(object sender, EventArgs e)
		{
			starttick++;
			// On the 11th tick the hold ends and the counter restarts.
			if (starttick > 10)
			{

				TimerEnabled = false;
				starttick = 0;
				timer.Stop();

			}
		}

		/// <summary>
		/// detects a double click from two clicks
		/// </summary>
		/// <param name="e"></param>
		protected override void OnClick(EventArgs e)
		{
			this.Focus();
			// Base Click handlers run for every click, including the second of a double click.
			base.OnClick(e);

			// Ticks are 100-nanosecond units. _timer starts at 0, so the first click always counts
			// as the first of a pair.
			var timePresent = DateTime.Now.Ticks;
			var deltaTimer = new TimeSpan(timePresent - _timer);

			//The maximum wait time between two clicks
			//0.5 seconds that may be suitable for MouseHover event.
			if (deltaTimer.TotalSeconds >= 0.5)
				_clicks = 0;

			// The first click records its time; a second one within 0.5 seconds raises
			// OnDoubleClick and resets the count.
			if (_clicks == 0)
			{
				_timer = DateTime.Now.Ticks;
				_clicks++;
				return;
			}

			OnDoubleClick(e);
			_clicks = 0;
		}

		// Mouse event realization for the Drag&Drop beginning.

		/// <summary>
		/// holds the mouse and change the iisDragging
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			// Losing focus resets the pending click, so clicking elsewhere between two clicks
			// cancels a double click.
			this.Focus();

			base.OnMouseDown(e);
			_mX = e.X;
			_mY = e.Y;
			_isDragging = false;
			// Raises TimerTick once per press.
			TimerFire(this, e);
		}

		/// <summary>
		/// move the mouse and check if left click is pushed and drags the mouse
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			// Once a drag has started, further moves skip the base handler until the button is
			// released.
			if (!_isDragging)
			{
				if (e.Button == System.Windows.Forms.MouseButtons.Left)
				{
					if (_DDradius > 0)//0 ==> Drag&Drop disabled 
					{
						if (AllowDrag)
						{
							int lX = (_mX - e.X);
							int lY = (_mY - e.Y);
							if ((lX * lX) + (lY * lY) > _DDradius)
							{
								// DoDragDrop runs its own loop until the drop ends, passing this
								// button as the data; the flag is set only afterwards.
								this.DoDragDrop(this, DragDropEffects.All);
								_isDragging = true;
								return;
							}
						}
					}
				}
				base.OnMouseMove(e);
			}
		}

		/// <summary>
		/// when the mouse is up
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			_isDragging = false;
			base.OnMouseUp(e);

			if (e.Button == System.Windows.Forms.MouseButtons.Right)
			{
				// 15 pushes the counter past 10, so on a right-button release the call below ends
				// the hold at once.
				starttick = 15;
				FDir_TimerTick(null, null);

			}

			// Any release resets the hold counter and stops the timer.
			starttick = 0;
			timer.Stop();
		}

		/// <summary>
		/// when the control loses focus
		/// </summary>
		/// <param name="e"></param>
		protected override void OnLostFocus(EventArgs e)
		{
			// Forgets any pending first click.
			_timer = 0;
			_clicks = 0;
			base.OnLostFocus(e);
		}

		/// <summary>
		/// Add events to the holding down on the outside shortcut direction selection button
		/// 外側の逃げ方向選択ボタンの押下しっぱなし時のイベントの追加
		/// </summary>
		public event TimerEvent TimerTick
		{
			add
			{
				_t += value;
			}
			remove
			{
				_t -= value;
			}
		}

		/// <summary>
		/// fires the timer event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void TimerFire(object sender, EventArgs e)
		{
			if (_t != null)
			{
				_t(sender, e);
			}
		}

		protected override void OnHandleDestroyed(EventArgs e)
		{
			// Removes the self-subscription made in Init.
			TimerTick -= (FDir_TimerTick);
			base.OnHandleDestroyed(e);
		}

		private void timer_Tick(object sender, EventArgs e)
		{
			TimerFire(sender, e);
		}

		public void BtnData_DataColorChangedValue(object sender, EventArgs e, System.Drawing.Color color)
		{
			this.BackColor = color;
		}

		public void BtnData_ShowMessageBoxEventValue(object sender, EventArgs e, string iSenderName, string iMSGBOXmsg)
		{
			myMessage.ShowMessageBox(this, iMSGBOXmsg, iSenderName);
		}

		public delegate void BtnOnMouseHover(object sender, EventArgs e);
		public delegate void SelectedChangedEvent(object sender, EventArgs e, bool isSelected);
		public delegate void TimerEvent(object sender, EventArgs e);
	}
}
