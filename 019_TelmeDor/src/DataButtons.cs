/*
 * Draws groups of three-state toggle buttons into an off-screen bitmap that OnPaint copies to the
 * screen. Each group is an item with a title and a grid of subitem buttons. ScrollBarOptions lays
 * the items out: it fixes how many buttons fit per row, records each item's first display row in
 * countList, and shows or removes a vertical scroll bar whose value, mirrored in vscrollValue, is
 * the top visible row. InvalidateAll clears the bitmap and redraws every item through DrawItem,
 * and the property setters that change layout or colour end in one of these two calls. Mouse and
 * pointer presses are hit-tested against the same layout numbers and passed to ClickButton, which
 * cycles the button's state, raises the click and state-change events and redraws that item;
 * dragging or a multi-touch pan moves the scroll bar row by row.
 */
using AlnoTo;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace TelmeDor
{
	/// <summary>
	/// Button List
	/// </summary>
	public class DataButtons : TouchEventControl
	{
		#region variablen
		/// <summary>
		/// Click handlers, invoked for every button that is hit, before any state change and even
		/// when EnabledButtonClick is false.
		/// </summary>
		private EventItemsClickDelegate _iclick;
		/// <summary>
		/// State-change handlers, invoked only after a click has stored a new state for a button.
		/// </summary>
		private EventDataButtonStateChangeDelegate _state;
		/// <summary>
		/// Scroll handlers, invoked from vScrollBar_ValueChanged while the bar is part of the
		/// control.
		/// </summary>
		private EventHandler _iScroll;

		/// <summary>
		/// First display row of each item, index-parallel to Items; ScrollBarOptions rebuilds it,
		/// and DrawItem, the hit tests and ScrollTo index it by item position, so it must be
		/// rebuilt after Items changes and before the next redraw or click.
		/// </summary>
		private List<int> countList = new List<int>();
		/// <summary>
		/// Content row (screen row plus scroll value) under the pointer at the last press;
		/// OnMouseMove compares against it to drag-scroll.
		/// </summary>
		private int oldLine;

		/// <summary>
		/// Button List Item List with Subitems
		/// </summary>
		public DataButtonsItemCollection Items = new DataButtonsItemCollection();

		/// <summary>
		/// True from a press until release or focus loss; only then does OnMouseMove drag-scroll.
		/// </summary>
		private bool bDown = false;
		/// <summary>
		/// Buttons per row, set by ScrollBarOptions; at least 1, and forced to 1 while comments are
		/// shown.
		/// </summary>
		private int buttonNr = 1;// Nr of button rows
		/// <summary>
		/// Width of every button: 62 unless TextMax is set, then the measured width of TextMax plus
		/// 5.
		/// </summary>
		private int buttonWidth = 62;
		private readonly int scrollsize = Config.SizeScroll;

		private bool bShowBorders = true;
		private bool bEnClick = true;

		/// <summary>
		/// X offset of the first button column: 20 with borders, 4 without.
		/// </summary>
		private int leftWidth = 20;

		/// <summary>
		/// Enabled text in middle in button position
		/// </summary>
		public bool EnabledMiddleText = false;
		/// <summary>
		/// Sample text whose measured width sets buttonWidth; empty means the default width.
		/// </summary>
		private string textMax = "";

		private Color colorButtonDownMiddle = Color.Red;
		private Color colorButtonDown = Color.Gold;
		private Color colorButtonUp = Color.Green;

		private SolidBrush brushText = new SolidBrush(SystemColors.WindowText);
		private SolidBrush brushInText = new SolidBrush(SystemColors.InactiveCaptionText);
		private SolidBrush brushTextSelect = new SolidBrush(SystemColors.HighlightText);
		private SolidBrush brushBackSelect = new SolidBrush(SystemColors.Highlight);
		private SolidBrush brushButtonMiddle = new SolidBrush(Color.Red);
		private SolidBrush brushButtonDown = new SolidBrush(Color.Gold);
		private SolidBrush brushButtonUp = new SolidBrush(Color.Green);
		private Pen penControl = new Pen(SystemColors.ControlLight);
		private Pen penWhite = new Pen(Color.White);
		private Pen penGray = new Pen(Color.Gray);
		/// <summary>
		/// Font for comment text, separate from the control font used for titles and labels.
		/// </summary>
		private Font fontText = new Font("Arial", 10, FontStyle.Regular);

		/// <summary>
		/// Last size the buffer was built for; OnResize rebuilds only when the size differs.
		/// </summary>
		private int oldWidth = 0;
		private int oldHeight = 0;
		/// <summary>
		/// Off-screen image holding the whole drawn control; OnPaint only copies it.
		/// </summary>
		private Bitmap bitmapBuffer;
		private Graphics graphicsBuffer;

		/// <summary>
		/// Pixel height of one row: measured height of "Wy" in the control font plus 7.
		/// </summary>
		private int lineHeight;
		/// <summary>
		/// Number of whole rows that fit in the visible height.
		/// </summary>
		private int lineNumber;
		/// <summary>
		/// Pixel width of ".." in the control font, the room CutText keeps for an ellipsis.
		/// </summary>
		private int iGroundW = 0;
		private System.Windows.Forms.VScrollBar vScrollBar = null;
		/// <summary>
		/// Copy of the scroll bar value, the content row drawn at the top; 0 when no bar is shown.
		/// </summary>
		private int vscrollValue = 0;
		/// <summary>
		/// Equals scrollsize while the bar is shown, otherwise 0; narrows the group frames and
		/// comment text.
		/// </summary>
		private int scrollWidth = 0;
		private int scrollHeight = 0;
		/// <summary>
		/// True only during InvalidateAll, so DrawItem skips its own per-button Invalidate calls.
		/// </summary>
		private bool bdrawAll = false;
		private bool bShowCom = false;
		/// <summary>
		/// Vertical pan distance summed since the gesture began, paired with the scroll value saved
		/// at that start.
		/// </summary>
		private int moveSumY = 0;
		private int saveVValue = 0;
		private System.ComponentModel.IContainer components;
		#endregion
		#region konstruktor

		/// <summary>
		/// Constructor
		/// </summary>
		public DataButtons()
		{
			DoubleBuffered = Config.DoubleBuffered;

			BackColor = SystemColors.Window;

			if (Height < 10)
			{
				Height = 10;
			}

			if (Width < 10)
			{
				Width = 10;
			}

			if (bitmapBuffer != null)
			{
				bitmapBuffer.Dispose();
			}

			if (graphicsBuffer != null)
			{
				graphicsBuffer.Dispose();
			}

			// A 10 by 10 buffer exists from the start so that MeasureString below and the Font and
			// TextMax setters have a Graphics before the first OnResize builds a full-size one.
			bitmapBuffer = new Bitmap(10, 10);
			graphicsBuffer = Graphics.FromImage(bitmapBuffer);

			InitializeComponent();

			// Example: if "Wy" measures 16 pixels high, each row is 23 pixels tall.
			lineHeight = (int)(graphicsBuffer.MeasureString("Wy", Font).Height) + 7;
			iGroundW = System.Convert.ToInt32(graphicsBuffer.MeasureString("..", Font).Width);
		}
		#endregion
		#region Members

		/// <summary>
		/// Enabled Sub Comment 
		/// </summary>
		public bool ShowComment
		{
			get
			{
				return (bShowCom);
			}
			set
			{
				// Comments are drawn to the right of each button, so ScrollBarOptions drops to one
				// button per row and rebuilds the layout.
				if (bShowCom != value)
				{
					bShowCom = value;
					ScrollBarOptions(true);
				}
			}
		}

		/// <summary>
		/// Gets a value indicating whether mouse button down.
		/// Trandkey Input use.  
		/// </summary>
		public bool GetIsMouseDown
		{
			get
			{
				return (bDown);
			}
		}

		/// <summary>
		/// EnabledButtonClick
		/// </summary>
		public bool EnabledButtonClick
		{
			get
			{
				return (bEnClick);
			}
			set
			{
				// When false, clicks still raise EventItemsClick but ClickButton leaves the button
				// state unchanged.
				if (bEnClick != value)
				{
					bEnClick = value;
				}
			}
		}

		/// <summary>
		/// Show Toggel Button Form Buttons
		/// </summary>
		public bool ShowBorders
		{
			get
			{
				return (bShowBorders);
			}
			set
			{
				if (bShowBorders != value)
				{
					bShowBorders = value;

					// Without borders there is no title row or frame, so buttons move left and
					// each item takes one row fewer; ScrollBarOptions recomputes the rows.
					leftWidth = 20;
					if (!bShowBorders)
					{
						leftWidth = 4;
					}
					ScrollBarOptions(true);
				}
			}
		}


		/// <summary>
		/// Color 
		/// </summary>
		public Color ColorButtonUp
		{
			get
			{
				return (colorButtonUp);
			}
			set
			{
				// The colour is kept both in the field and in the brush DrawItem fills with, so
				// both are updated before the full redraw.
				colorButtonUp = value;

				if (brushButtonUp != null)
				{
					brushButtonUp.Color = value;
				}

				InvalidateAll();
			}
		}

		/// <summary>
		/// Color from Ok
		/// </summary>
		public Color ColorButtonDown
		{
			get
			{
				return (colorButtonDown);
			}
			set
			{
				colorButtonDown = value;

				if (brushButtonDown != null)
				{
					brushButtonDown.Color = value;
				}

				InvalidateAll();
			}
		}

		/// <summary>
		/// Color from OkMiddle
		/// </summary>
		public Color ColorButtonDownMiddle
		{
			get
			{
				return (colorButtonDownMiddle);
			}
			set
			{
				colorButtonDownMiddle = value;

				if (brushButtonMiddle != null)
				{
					brushButtonMiddle.Color = value;
				}

				InvalidateAll();
			}
		}


		#endregion
		#region override

		/// <summary>
		///  Gets or sets the background color for the control.
		/// </summary>
		public override Color BackColor
		{
			get
			{
				return base.BackColor;
			}
			set
			{
				if (base.BackColor != value)
				{
					// InvalidateAll clears the buffer with BackColor, so a change only shows after
					// a full redraw.
					base.BackColor = value;
					InvalidateAll();
				}
			}
		}

		/// <summary>
		/// Gets or sets the font for the control.
		/// </summary>
		public override Font Font
		{
			get
			{
				return base.Font;
			}
			set
			{
				// On the compact platform the font is replaced only when name, size or style
				// differ; elsewhere every assignment recomputes the metrics.
				if (Config.GetPlatformCE)
				{
					if (base.Font.Name != value.Name || base.Font.Size != value.Size || base.Font.Style != value.Style)
					{
						base.Font = value;
						// Row height, ellipsis width and button width all depend on the font, and
						// the layout is then rebuilt from them.
						lineHeight = (int)(graphicsBuffer.MeasureString("Wy", Font).Height) + 7;
						iGroundW = (int)(graphicsBuffer.MeasureString("..", Font).Width);
						if (textMax.Length == 0)
						{
							buttonWidth = 62;
						}
						else
						{
							buttonWidth = (int)(graphicsBuffer.MeasureString(textMax, Font).Width) + 5;
						}
						ScrollBarOptions(true);
					}
				}
				else
				{
					base.Font = value;
					lineHeight = (int)(graphicsBuffer.MeasureString("Wy", Font).Height) + 7;
					iGroundW = (int)(graphicsBuffer.MeasureString("..", Font).Width);
					if (textMax.Length == 0)
					{
						buttonWidth = 62;
					}
					else
					{
						buttonWidth = (int)(graphicsBuffer.MeasureString(textMax, Font).Width) + 5;
					}
					ScrollBarOptions(true);
				}
			}
		}
		#endregion
		#region public Methods

		/// <summary>
		/// Sets the combination color values for the control.
		/// </summary>
		public void SetColors(Color Back, Color Fore, Color InactivFore, Color SelectFore, Color SelectBack, Color GridColor, Color ControlColor, Color UpColor, Color DownColor, Color DownMiddleColor)
		{
			// Each brush or pen is recoloured in place when it exists and created otherwise, as
			// after OnHandleDestroyed has set it to null.
			if (brushText != null)
			{
				brushText.Color = Fore;
			}
			else
			{
				brushText = new SolidBrush(Fore);
			}

			if (brushInText != null)
			{
				brushInText.Color = InactivFore;
			}
			else
			{
				brushInText = new SolidBrush(InactivFore);
			}

			if (brushTextSelect != null)
			{
				brushTextSelect.Color = SelectFore;
			}
			else
			{
				brushTextSelect = new SolidBrush(SelectFore);
			}

			if (brushBackSelect != null)
			{
				brushBackSelect.Color = SelectBack;
			}
			else
			{
				brushBackSelect = new SolidBrush(SelectBack);
			}

			if (penControl != null)
			{
				penControl.Color = ControlColor;
			}
			else
			{
				penControl = new Pen(ControlColor);
			}

			colorButtonUp = UpColor;
			if (brushButtonUp != null)
			{
				brushButtonUp.Color = UpColor;
			}
			else
			{
				brushButtonUp = new SolidBrush(UpColor);
			}

			colorButtonDown = DownColor;
			if (brushButtonDown != null)
			{
				brushButtonDown.Color = DownColor;
			}
			else
			{
				brushButtonDown = new SolidBrush(DownColor);
			}

			colorButtonDownMiddle = DownMiddleColor;
			if (brushButtonMiddle != null)
			{
				brushButtonMiddle.Color = DownMiddleColor;
			}
			else
			{
				brushButtonMiddle = new SolidBrush(DownMiddleColor);
			}

			// Sets the base property directly, so only the single redraw below runs instead of
			// also one through the BackColor override.
			base.BackColor = Back;

			InvalidateAll();
		}

		/// <summary>
		/// Text with may width
		/// </summary>
		public string TextMax
		{
			get
			{
				return (textMax);
			}
			set
			{
				if (textMax != value)
				{
					textMax = value;

					// Example: if TextMax measures 57 pixels, each button is 62 wide; an empty
					// string restores the default 62.
					if (textMax.Length == 0)
					{
						buttonWidth = 62;
					}
					else
					{
						buttonWidth = (int)(graphicsBuffer.MeasureString(textMax, Font).Width) + 5;
					}
					ScrollBarOptions(true);
				}
			}
		}
		#endregion
		#region private Methods

		private void SetLineNumber()
		{
			// Counts whole rows only: with a height of 200 and rows of 23, 8 rows are counted and
			// the remaining 16 pixels are ignored. Skipped while lineHeight is 0.
			if (lineHeight != 0)
			{
				lineNumber = (Height - scrollHeight) / lineHeight;
			}
		}

		/// <summary>
		/// Scroll Bar Options set and show 
		/// </summary>
		public void ScrollBarOptions(bool draw)
		{
			// countRow sums the display rows of all items and ends as the total content height in
			// rows.
			int countRow = 0;// number row
			int countRowOneSub = 0;
			int rightWidth = 30;

			// Without borders the reserve on the right is the scroll bar width plus 2 instead of
			// 30.
			if (!bShowBorders)
			{
				rightWidth = scrollsize + 2;
			}

			// button nr for row
			buttonNr = (Width - rightWidth) / (buttonWidth + 3);

			if (bShowCom)
			{
				buttonNr = 1;
			}

			if (buttonNr < 1)
			{
				buttonNr = 1;
			}

			countList.Clear();

			foreach (DataButtonsItem item in Items)
			{
				// An item's first row is recorded before its rows are added, so an item with no
				// subitems takes no rows and shares the next item's start.
				countList.Add(countRow);
				if (item.SubItems.Count > 0)
				{
					// With borders an item takes a title row plus its first button row; without
					// borders, just the button row.
					if (bShowBorders)
					{
						countRow += 2;// next item position
					}
					else
					{
						countRow += 1;// next item position
					}

					// Each further button row adds one: Count - 1 with one button per row,
					// otherwise ceil(Count / buttonNr) - 1 when the buttons overflow the width.
					// Example: 7 buttons at 3 per row add 2, so 4 rows in all with borders.
					if (buttonNr == 1)
					{
						countRow += item.SubItems.Count - 1;
					}
					else
					{
						countRowOneSub = (item.SubItems.Count * (buttonWidth + 3));

						if (countRowOneSub > Width - rightWidth)
						{
							int nm;
							double count = (double)item.SubItems.Count / (double)(buttonNr);
							nm = (int)(System.Math.Ceiling(count));

							countRow += nm - 1;
						}
					}
				}
			}

			// The bar is needed only when the content rows are taller than the visible height.
			if ((countRow * lineHeight) > (Height - scrollHeight))
			{
				scrollWidth = scrollsize;

				if (vScrollBar == null)
				{
					// The bar is created once and kept; later calls only resize, move and re-add
					// it.
					vScrollBar = new VScrollBar();
					vScrollBar.Bounds = new Rectangle(this.Width - (scrollsize), 0, scrollsize, this.Height);
					vScrollBar.ValueChanged += new EventHandler(vScrollBar_ValueChanged);
				}

				SetLineNumber();

				if (!Controls.Contains(vScrollBar))
				{
					Controls.Add(vScrollBar);
					vScrollBar.BringToFront();
				}

				vScrollBar.Minimum = 0;

				countRowOneSub = 0;
				// Maximum is countRow - lineNumber + 9, at least 0; with the ScrollBar default
				// LargeChange of 10 the highest reachable value is Maximum - 9, which shows the
				// last row at the bottom. Example: 20 rows with 8 visible gives Maximum 21 and a
				// top row of at most 12.
				if (countRow - lineNumber + 9 > 0)
				{
					countRowOneSub = countRow - lineNumber + 9;
				}

				// Pulls the current value into the reachable range before Maximum shrinks, such as
				// after the control grew taller or items were removed.
				if (vScrollBar.Value + 9 > countRowOneSub)
				{
					vScrollBar.Value = countRowOneSub - 9;
				}

				vScrollBar.Maximum = countRowOneSub;

				if (vScrollBar.Height != (this.Height - scrollHeight))
				{
					vScrollBar.Size = new Size(scrollsize, this.Height - scrollHeight);
				}

				if (vScrollBar.Left != this.Width - scrollsize)
				{
					vScrollBar.Left = this.Width - scrollsize;
				}
			}
			else
			{
				// When everything fits, the bar is taken out of the control and the view returns
				// to the first row.
				if (vScrollBar != null)
				{
					if (Controls.Contains(vScrollBar))
					{
						Controls.Remove(vScrollBar);
					}

					vScrollBar.Minimum = 0;
					vscrollValue = 0;
					vScrollBar.Maximum = 0;
				}

				scrollWidth = 0;
			}

			// OnResize passes false because it runs one full redraw itself after the base resize.
			if (draw)
				InvalidateAll();
		}

		private void vScrollBar_ValueChanged(object sender, System.EventArgs e)
		{
			if (!Focused)
			{
				this.Focus();
			}
			// Every value change, whether from the bar, the wheel, ScrollTo, ScrollMove or a pan,
			// ends here and triggers a full redraw from the new top row.
			vscrollValue = vScrollBar.Value;
			InvalidateAll();

			// The scroll event is raised only while the bar is part of the control.
			if (Controls.Contains(vScrollBar))
			{
				if (_iScroll != null)
				{
					_iScroll.Invoke(this, new EventArgs());
				}
			}
		}


		public void InvalidateAll()
		{
			// Does nothing once OnHandleDestroyed has released the buffer.
			if (graphicsBuffer != null)
			{
				// With bdrawAll set, DrawItem skips its per-button invalidation and one Invalidate
				// of the whole control follows instead.
				bdrawAll = true;
				graphicsBuffer.Clear(BackColor);
				DrawItems(graphicsBuffer);
				bdrawAll = false;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Draw Grid and grid text
		/// </summary>
		/// <param name="gr">Graphics for draw</param>
		private void DrawItems(Graphics gr)
		{
			for (int i = 0; i < Items.Count; i++)
			{
				DrawItem(gr, i);
			}
		}

		private void DrawItem(Graphics gr, int row)
		{
			if (buttonNr < 1)
			{
				return;
			}
			int kmoj = Items[row].SubItems.Count;
			int r;
			int c = 0;

			// Items without subitems draw nothing, not even their title.
			if (kmoj > 0)
			{
				int ym = lineHeight - 1;

				if (!bShowBorders)
				{
					ym = 2;
				}

				// pl is the item's number of button rows, for example 3 for 7 buttons at 3 per
				// row.
				int pl = (int)(System.Math.Ceiling((double)(kmoj) / (double)(buttonNr)));

				// Skips an item whose rows all lie above the top visible row, and one that starts
				// below the last visible row.
				if ((countList[row]) + (pl) + 2 - vscrollValue <= 0)
				{
					return;
				}

				if (countList[row] - vscrollValue > lineNumber)
				{
					return;
				}

				// yi is the item's first row relative to the top of the view; it is negative for
				// an item partly scrolled off, whose upper parts then fall outside the bitmap.
				int yi = countList[row] - vscrollValue;
				int i;

				Rectangle rec;

				if (bShowBorders)
				{
					int
						scroll = 0;

					if (scrollWidth > 0)
					{
						// While the scroll bar is shown the frame is narrowed by scrollWidth - 5
						// so it ends left of the bar.
						scroll = 12 + scrollWidth - 17;
					}

					// The frame starts about half a row down, so the title drawn at the top of the
					// row sits on its upper edge, and it spans the title row plus pl button rows.
					gr.DrawRectangle(penControl, 8, ((lineHeight - 5) / 2) + (yi * lineHeight) + 1, Width - 15 - scroll, (lineHeight * (pl + 1)) - (lineHeight - 5) / 2);

					if (((yi + 1) * lineHeight) > 0)
					{
						int iw = System.Convert.ToInt32(gr.MeasureString(Items[row].Text, Font).Width);
						if (iw > this.Width - 19)
						{
							iw = this.Width - 19;
						}

						// A background-coloured line over the frame's top edge, as wide as the
						// title text and at most Width - 19, clears the edge behind the title.
						Pen pen = new Pen(BackColor);

						gr.DrawLine(pen, 10, ((lineHeight - 5) / 2) + (yi * lineHeight) + 1, 10 + (iw), ((lineHeight - 5) / 2) + (yi * lineHeight) + 1);

						if (Enabled)
						{
							gr.DrawString(Items[row].Text, Font, brushText, 10, 1 + (yi * lineHeight));
						}
						else
						{
							gr.DrawString(Items[row].Text, Font, brushInText, 10, 1 + (yi * lineHeight));
						}

						pen.Dispose();
					}
				}

				c = 0;
				for (i = 0; i < kmoj; i++)
				{
					// r is the column and c the row of button i within the item; c grows each time
					// i wraps to a new row.
					r = i % buttonNr;

					if (i != 0 && r == 0)
					{ // next line +1
						c++;
					}

					// Stops at the first button row below the visible rows; with borders, button
					// rows start one row after the title.
					if (bShowBorders)
					{
						if ((countList[row] + 1) + c - vscrollValue > lineNumber)
						{
							return;
						}
					}
					else
					{
						if (countList[row] + c - vscrollValue > lineNumber)
						{
							return;
						}
					}

					// Example with borders, lineHeight 23, buttonWidth 62 and yi 0: button 4 at 3
					// per row has r 1 and c 1, so its box sits at x 85, y 45 with size 62 by 20.
					rec = new Rectangle(leftWidth + r * (buttonWidth + 3), ym + yi * lineHeight + c * lineHeight, (buttonWidth), lineHeight - 3);
					gr.DrawRectangle(penControl, rec);

					// ButtonUp gets a raised look with white top and left edges and gray bottom
					// and right; both down states swap the edge colours and differ only in fill.
					if (Items[row].SubItems[i].DataButtonState == DataButtonState.ButtonUp)
					{
						gr.FillRectangle(brushButtonUp, rec.Left + 1, rec.Top + 1, buttonWidth - 2, rec.Height - 2);

						gr.DrawLine(penWhite, rec.Left + 1, rec.Top + 1, rec.Left + 1 + buttonWidth - 2, rec.Top + 1);
						gr.DrawLine(penWhite, rec.Left + 1, rec.Top + 1, rec.Left + 1, rec.Top + 1 + rec.Height - 2);

						gr.DrawLine(penGray, rec.Left + 1, rec.Top + 1 + rec.Height - 2, rec.Left + 1 + buttonWidth - 2, rec.Top + 1 + rec.Height - 2);
						gr.DrawLine(penGray, rec.Left + 1 + buttonWidth - 2, rec.Top + 1, rec.Left + 1 + buttonWidth - 2, rec.Top + 1 + rec.Height - 2);
					}
					else
					{
						if (Items[row].SubItems[i].DataButtonState == DataButtonState.ButtonDownMiddle)
						{
							gr.FillRectangle(brushButtonMiddle, rec.Left + 1, rec.Top + 1, buttonWidth - 2, rec.Height - 2);
						}
						else
						{
							gr.FillRectangle(brushButtonDown, rec.Left + 1, rec.Top + 1, buttonWidth - 2, rec.Height - 2);
						}

						gr.DrawLine(penGray, rec.Left + 1, rec.Top + 1, rec.Left + 1 + buttonWidth - 2, rec.Top + 1);
						gr.DrawLine(penGray, rec.Left + 1, rec.Top + 1, rec.Left + 1, rec.Top + 1 + rec.Height - 2);

						gr.DrawLine(penWhite, rec.Left + 1, rec.Top + 1 + rec.Height - 2, rec.Left + 1 + buttonWidth - 2, rec.Top + 1 + rec.Height - 2);
						gr.DrawLine(penWhite, rec.Left + 1 + buttonWidth - 2, rec.Top + 1, rec.Left + 1 + buttonWidth - 2, rec.Top + 1 + rec.Height - 2);
					}

					// The label is inset 3 pixels and cut by CutText to the button width; a
					// comment, if any, fills the rest of the row right of the button up to the
					// scroll bar.
					RectangleF rec1 = new RectangleF((float)(rec.Left + 3), (float)(rec.Top + 3), (float)(buttonWidth - 2), (float)(rec.Height - 3));
					StringFormat sFormat = new StringFormat();

					if (EnabledMiddleText)
					{
						sFormat.Alignment = StringAlignment.Center;
					}

					if (Enabled)
					{
						gr.DrawString(CutText(Items[row].SubItems[i].Text, buttonWidth - 2), Font, brushText, rec1, sFormat);

						if (bShowCom)
						{
							if (Items[row].SubItems[i].TextComment != null)
							{
								if (Items[row].SubItems[i].TextComment.Length > 0)
								{
									rec1 = new RectangleF((float)(rec.Left + buttonWidth + 3), (float)(rec.Top + 3), (float)(Width - rec.Left - buttonWidth - scrollWidth), (float)(rec.Height - 3));
									gr.DrawString(Items[row].SubItems[i].TextComment, fontText, brushText, rec1);
								}
							}
						}
					}
					else
					{
						gr.DrawString(CutText(Items[row].SubItems[i].Text, buttonWidth - 2), Font, brushInText, rec1, sFormat);

						if (bShowCom)
						{
							if (Items[row].SubItems[i].TextComment != null)
							{
								if (Items[row].SubItems[i].TextComment.Length > 0)
								{
									rec1 = new RectangleF((float)(rec.Left + buttonWidth + 3), (float)(rec.Top + 3), (float)(Width - rec.Left - buttonWidth - scrollWidth), (float)(rec.Height - 3));
									gr.DrawString(Items[row].SubItems[i].TextComment, fontText, brushInText, rec1);
								}
							}
						}
					}

					sFormat.Dispose();

					// Outside a full redraw only the button, or its whole row when comments are
					// shown, is invalidated.
					if (!bdrawAll)
					{
						if (bShowCom)
						{
							Invalidate(new Rectangle(0, rec.Top, Width, lineHeight));
						}
						else
						{
							Invalidate(rec);
						}
					}
				}

				if (!bdrawAll)
				{
					this.Invalidate();
				}
			}
		}

		private string CutText(string original, int maxlength)
		{
			// Returns the text unchanged when it fits in maxlength - 2 pixels; otherwise keeps the
			// longest prefix narrower than maxlength - 2 - iGroundW and appends "...".
			if (original.Length == 0)
			{
				return ("");
			}

			int iww;
			SizeF f;
			f = graphicsBuffer.MeasureString(original, Font);
			iww = System.Convert.ToInt32(f.Width);

			if (iww <= maxlength - 2)
			{// no cut
				return (original);
			}

			// When even the width of ".." does not fit, returns "..", or nothing below half that
			// width.
			if (maxlength < iGroundW)
			{
				if (maxlength < iGroundW / 2)
				{
					return ("");
				}
				return ("..");
			}

			int mid = 1;

			// If the first half already fits, the search starts there instead of at one character,
			// saving measurements on long text.
			f = graphicsBuffer.MeasureString(original.Substring(0, (original.Length / 2)), Font);
			iww = System.Convert.ToInt32(f.Width);
			if (iww + iGroundW < maxlength - 2)
			{
				mid = original.Length / 2;
				f = graphicsBuffer.MeasureString(original.Substring(0, mid), Font);
				iww = System.Convert.ToInt32(f.Width);
				// Grows the prefix until it reaches the limit, then steps back one character if it
				// overshot. Example: maxlength 60 and iGroundW 8 give a limit of 50 pixels.
				while (iww < maxlength - 2 - iGroundW)
				{
					mid++;
					if (mid > original.Length)
					{
						break;
					}
					f = graphicsBuffer.MeasureString(original.Substring(0, mid), Font);
					iww = System.Convert.ToInt32(f.Width);
				}
				if (iww > maxlength - 2 - iGroundW)
				{
					mid--;
				}
			}
			else
			{
				f = graphicsBuffer.MeasureString(original.Substring(0, 1), Font);
				iww = System.Convert.ToInt32(f.Width);
				while (iww < maxlength - 2 - iGroundW)
				{
					mid++;
					if (mid > original.Length)
					{
						break;
					}
					f = graphicsBuffer.MeasureString(original.Substring(0, mid), Font);
					iww = System.Convert.ToInt32(f.Width);
				}
				if (iww > maxlength - 2 - iGroundW)
				{
					mid--;
				}
			}

			// A prefix of zero characters leaves only the ellipsis.
			if (mid < 1)
			{
				return ("...");
			}

			return (original.Substring(0, mid) + "...");
		}
		#endregion
		#region Fire Event

		/// <summary>
		/// event Button State Change Fire
		/// </summary>
		/// <param name="i">item position</param>
		/// <param name="j">subitem position</param>
		private void DataButtonStateChangeFire(int i, int j)
		{
			if (_state != null)
			{
				_state(this, i, j, new EventArgs());
			}
		}

		private void ClickFire(int i, int j)
		{
			if (_iclick != null)
			{
				// Handlers receive null in place of an EventArgs object.
				_iclick(this, i, j, null);
			}
		}

		private void ClickButton(int i, int j)
		{
			ClickFire(i, j);

			if (bEnClick)
			{
				// Cycles ButtonUp, ButtonDown, ButtonDownMiddle and back to ButtonUp, skipping the
				// item's InhibitState; for example, if ButtonDown is inhibited, ButtonUp goes
				// straight to ButtonDownMiddle.
				DataButtonState sta = Items[i].SubItems[j].DataButtonState;

				if (sta == DataButtonState.ButtonUp)
				{
					sta = DataButtonState.ButtonDown;

					if (sta == Items[i].InhibitState)
					{
						sta = DataButtonState.ButtonDownMiddle;
					}
				}
				else if (sta == DataButtonState.ButtonDown)
				{
					sta = DataButtonState.ButtonDownMiddle;

					if (sta == Items[i].InhibitState)
					{
						sta = DataButtonState.ButtonUp;
					}
				}
				else
				{
					sta = DataButtonState.ButtonUp;

					if (sta == Items[i].InhibitState)
					{
						sta = DataButtonState.ButtonDown;
					}
				}

				if (sta != Items[i].SubItems[j].DataButtonState)
				{
					Items[i].SubItems[j].DataButtonState = sta;

					// With ChangeAllSubitems every button of the item takes the new state, so the
					// item acts as one group switch.
					if (Items[i].ChangeAllSubitems)
					{
						foreach (DataButtonsItem.DataButtonsSubItem item in Items[i].SubItems)
						{
							item.DataButtonState = sta;
						}
					}

					// Handlers already see the new state stored in the subitem.
					DataButtonStateChangeFire(i, j);

					if (Items[i].ChangeAllSubitems)
					{
						j = -1;
					}
					// Redraws the whole item into the buffer; DrawItem invalidates the changed
					// areas itself because this is not a full redraw.
					DrawItemAgain(i, j);
				}
			}
		}

		private void DrawItemAgain(int i, int j)
		{
			DrawItem(graphicsBuffer, i);
		}
		#endregion
		#region override Events Touch
		protected override void OnTouchDown(TouchEventArgs e)
		{
			base.OnTouchDown(e);
		}

		protected override void OnPointerDown(PointerEventArgs eventData)
		{
			try
			{
				bDown = true;
				Point p = PointToClient(eventData.Location);

				// Records the content row under the press as the reference for drag-scrolling.
				oldLine = (p.Y / lineHeight) + vscrollValue;

				if (Enabled)
				{
					bool click = false;
					bool sonCom;
					// Button rows start one row down under a title, or 2 pixels down without
					// borders.
					int off = lineHeight;
					int scroll;
					int dummy = 0;
					int iLine = 0;
					int m;
					int t;

					if (!bShowBorders)
					{
						off = 2;
					}

					for (int i = 0; i < Items.Count; i++)
					{
						// sonCom is true when all the item's buttons fit in one row; then the row
						// test runs once for the item, otherwise once per button row.
						sonCom = true;
						if (buttonNr < Items[i].SubItems.Count)
						{
							sonCom = false;
						}

						scroll = (countList[i] - vscrollValue);

						if ((!sonCom) || (p.Y >= off + scroll * lineHeight && p.Y <= off + lineHeight - 2 + scroll * lineHeight))
						{
							iLine = 0;
							for (int j = 0; j < Items[i].SubItems.Count; j++)
							{
								dummy = j % buttonNr;

								if (j != 0 && dummy == 0)
								{
									iLine++;
								}

								// A row's Y band runs from its top to lineHeight - 2 below it, the
								// X band over the button's width; the first button hit is clicked
								// and both loops end.
								if ((sonCom) || (p.Y >= off + scroll * lineHeight + iLine * lineHeight && p.Y <= off + lineHeight - 2 + scroll * lineHeight + iLine * lineHeight))
								{
									m = leftWidth + dummy * (buttonWidth + 3);
									t = leftWidth + buttonWidth + dummy * (buttonWidth + 3);

									if (p.X >= m && p.X <= t)
									{
										ClickButton(i, j);
										click = true;
										break;
									}
								}
							}
						}

						if (click)
						{
							break;
						}
					}
				}
			}
			catch
			{
			}

			// Runs even when hit-testing threw, since the catch above swallows every exception.
			base.OnPointerDown(eventData);
		}

		protected override void OnPointerUp(PointerEventArgs eventData)
		{
			bDown = false;
			base.OnPointerUp(eventData);
		}
		/// <summary>
		/// Multi Touch Move (Drag,....)
		/// </summary>
		/// <param name="control">Control there Event occurs</param>
		/// <param name="type">0=begin,1=pan,2=inertia,3=end</param>
		/// <param name="movex">move x for this instant from start</param>
		/// <param name="movey">move y for this instant from start</param>
		public override void MultiTouchMove(Control control, byte type, int movex, int movey)
		{
			try
			{
				// Type 0 starts a gesture: the running sum resets and the scroll value is saved as
				// the reference.
				if (type < 1)
				{
					moveSumY = 0;

					if (vScrollBar != null)
					{
						saveVValue = vScrollBar.Value;
					}
					else
					{
						saveVValue = 0;
					}
					return;
				}
				else
				{
					if (movex != 0 || movey != 0)
					{
						moveSumY += movey;

						if (vScrollBar != null)
						{
							if (lineHeight != 0)
							{
								// The summed movement becomes whole rows, truncated toward zero;
								// moving up (negative movey) raises the value. Example: lineHeight
								// 23 and a sum of -50 give linemove -2, so the value becomes the
								// saved value plus 2.
								int linemove = moveSumY / lineHeight;
								int newValue = saveVValue - linemove;

								// Clamps to what the bar can reach: at most Maximum - LargeChange
								// + 1, or Maximum when that is 0.
								if (vScrollBar.Maximum > 0)
								{
									if (newValue > (vScrollBar.Maximum - vScrollBar.LargeChange) + 1)
									{
										newValue = (vScrollBar.Maximum - vScrollBar.LargeChange) + 1;
									}
								}
								else
								{
									if (newValue > vScrollBar.Maximum)
									{
										newValue = vScrollBar.Maximum;
									}
								}

								if (newValue < vScrollBar.Minimum)
								{
									newValue = vScrollBar.Minimum;
								}

								if (newValue != vScrollBar.Value)
								{
									vScrollBar.Value = newValue;
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Failures are reported through the external message event instead of being
				// thrown.
				VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 902, "databuttons multitouch: " + ex.Message);
			}

			base.MultiTouchMove(control, type, movex, movey);
		}

		#endregion
		#region override Events

		/// <summary>
		/// Methode of Scroll To
		/// </summary>
		/// <param name="rowJump">row number in Items</param>
		/// <param name="colJump">col number in subitem</param>
		public void ScrollTo(int rowJump, int colJump = -1)
		{
			// Any exception, including one from a scroll bar that was never created, is swallowed
			// and leaves the view unchanged.
			try
			{
				if (rowJump >= 0)
				{
					// rowJump is decreased by one before use: with a single item it becomes a
					// button-row offset within that item, with several it indexes countList.
					rowJump--;
					int newVal = -1;

					if (Items.Count == 1)
					{
						if (Items[0].SubItems.Count > rowJump)
						{
							newVal = countList[0] + rowJump;
						}
					}
					else
					if (Items.Count > 1)
					{
						if (Items.Count > rowJump)
						{
							newVal = countList[rowJump];
						}
						// A column adds the row of that button within the item plus one; example:
						// colJump 5 at 3 per row adds 5 / 3 + 1 = 2.
						if(newVal>=0 && colJump>=0 && buttonNr>0)
						{
							newVal += colJump/buttonNr + 1;
						}
					}

					if (newVal < 0)
					{
						return;
					}

					int newValue = newVal;

					// Targets outside the reachable range snap to the first row or to the highest
					// reachable value.
					if (newValue >= vScrollBar.Minimum && (newValue < (vScrollBar.Maximum - vScrollBar.LargeChange) + 1))
					{
						vScrollBar.Value = newValue;
					}
					else
					{
						if (newValue < 0)
						{
							vScrollBar.Value = vScrollBar.Minimum;
						}
						else
						{
							vScrollBar.Value = (vScrollBar.Maximum - vScrollBar.LargeChange) + 1;
						}
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Scroll Change
		/// </summary>
		public void ScrollWheel(int Clicks, int Delta)
		{
			if (vScrollBar != null)
			{
				// A wheel delta of 120 becomes -3, so rolling forward scrolls up three rows.
				Delta = Delta / -40;
				int newValue = vScrollBar.Value + Delta;
				if (newValue >= vScrollBar.Minimum && (newValue < (vScrollBar.Maximum - vScrollBar.LargeChange) + 1))
				{
					vScrollBar.Value = vScrollBar.Value + Delta;
				}
				else
				{
					if (newValue < 0)
					{
						vScrollBar.Value = vScrollBar.Minimum;
					}
					else
					{
						vScrollBar.Value = (vScrollBar.Maximum - vScrollBar.LargeChange) + 1;
					}
				}
			}
		}

		private void ScrollMove(int dif)
		{
			if (vScrollBar != null)
			{
				int newValue = vScrollBar.Value + dif;

				// Clamps the target to the range the bar can reach before applying it.
				if (newValue > (vScrollBar.Maximum - vScrollBar.LargeChange) + 1)
				{
					newValue = (vScrollBar.Maximum - vScrollBar.LargeChange) + 1;
				}

				if (newValue < vScrollBar.Minimum)
				{
					newValue = vScrollBar.Minimum;
				}

				if (newValue != vScrollBar.Value)
				{
					int oldVal = vScrollBar.Value;
					vScrollBar.Value = newValue;

					// oldLine is shifted by any part of dif the bar could not apply, so the
					// pointer's row matches oldLine again and the next move does not repeat the
					// lost distance. Example: dif 2 with only 1 row left moves oldLine back by 1.
					oldLine = oldLine - (dif - (newValue - oldVal));

					if (oldLine < 0)
					{
						oldLine = 0;
					}
				}
			}
		}
		#endregion

		/// <summary>
		/// Clean Up
		/// </summary>
		protected override void OnHandleDestroyed(EventArgs e)
		{
			// During handle recreation the control lives on, so buffers, brushes and items are
			// kept.
			if (RecreatingHandle)
			{
				base.OnHandleDestroyed(e);
				return;
			}

			if (bitmapBuffer != null)
			{
				bitmapBuffer.Dispose();
			}
			bitmapBuffer = null;

			if (graphicsBuffer != null)
			{
				graphicsBuffer.Dispose();
			}
			// With graphicsBuffer null, later InvalidateAll calls do nothing.
			graphicsBuffer = null;

			if (Items != null)
			{
				Items.Clear();
			}
			Items = null;

			if (countList != null)
			{
				countList.Clear();
			}
			countList = null;

			if (brushText != null)
			{
				brushText.Dispose();
			}
			brushText = null;

			if (brushInText != null)
			{
				brushInText.Dispose();
			}
			brushInText = null;

			if (brushTextSelect != null)
			{
				brushTextSelect.Dispose();
			}
			brushTextSelect = null;

			if (brushBackSelect != null)
			{
				brushBackSelect.Dispose();
			}
			brushBackSelect = null;

			if (penControl != null)
			{
				penControl.Dispose();
			}
			penControl = null;

			if (vScrollBar != null)
			{
				vScrollBar.Dispose();
			}
			vScrollBar = null;

			if (fontText != null)
			{
				fontText.Dispose();
			}
			fontText = null;

			if (penWhite != null)
			{
				penWhite.Dispose();
			}
			penWhite = null;

			if (penGray != null)
			{
				penGray.Dispose();
			}
			penGray = null;

			if (brushButtonMiddle != null)
			{
				brushButtonMiddle.Dispose();
			}
			brushButtonMiddle = null;

			if (brushButtonDown != null)
			{
				brushButtonDown.Dispose();
			}
			brushButtonDown = null;

			if (brushButtonUp != null)
			{
				brushButtonUp.Dispose();
			}
			brushButtonUp = null;

			base.OnHandleDestroyed(e);
		}
		#region Events Override

		/// <summary>
		/// event EnabledChanged
		/// </summary>
		/// <param name="e">EventArgs</param>
		protected override void OnEnabledChanged(EventArgs e)
		{
			// Disabled text uses the inactive brush, so the whole buffer is redrawn.
			InvalidateAll();
			base.OnEnabledChanged(e);
		}

		/// <summary>
		/// event OnMouseDown
		/// </summary>
		/// <param name="e">MouseEventArgs</param>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			// Skipped when MouseEventFromTouch is set; OnPointerDown has its own copy of the same
			// hit test.
			if (MouseEventFromTouch)
			{
				return;
			}

			bDown = true;

			oldLine = (e.Y / lineHeight) + vscrollValue;

			if (Enabled)
			{
				bool click = false;
				bool sonCom;
				int off = lineHeight;
				int scroll;
				int dummy = 0;
				int iLine = 0;
				int m;
				int t;
				if (!bShowBorders)
				{
					off = 2;
				}

				for (int i = 0; i < Items.Count; i++)
				{
					sonCom = true;
					if (buttonNr < Items[i].SubItems.Count)
					{
						sonCom = false;
					}

					scroll = (countList[i] - vscrollValue);

					if ((!sonCom) || (e.Y >= off + scroll * lineHeight && e.Y <= off + lineHeight - 2 + scroll * lineHeight))
					{
						iLine = 0;
						for (int j = 0; j < Items[i].SubItems.Count; j++)
						{
							dummy = j % buttonNr;

							if (j != 0 && dummy == 0)
							{
								iLine++;
							}

							if ((sonCom) || (e.Y >= off + scroll * lineHeight + iLine * lineHeight && e.Y <= off + lineHeight - 2 + scroll * lineHeight + iLine * lineHeight))
							{
								m = leftWidth + dummy * (buttonWidth + 3);
								t = leftWidth + buttonWidth + dummy * (buttonWidth + 3);

								if (e.X >= m && e.X <= t)
								{
									ClickButton(i, j);
									click = true;
									break;
								}
							}
						}
					}

					if (click)
					{
						break;
					}
				}
			}

			base.OnMouseDown(e);
		}


		/// <summary>
		/// event OnMouseMove
		/// </summary>
		/// <param name="e">MouseEventArgs</param>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (MouseEventFromTouch)
			{
				return;
			}

			int ol2 = e.Y / lineHeight;

			// Example: pressed on row 3 at value 0 (oldLine 3) and dragged to row 1 gives
			// ScrollMove(2), so the content follows the pointer; afterwards 1 + 2 equals oldLine
			// again.
			if (oldLine != ol2 + vscrollValue && bDown)
			{
				ScrollMove(oldLine - (ol2 + vscrollValue));
			}

			base.OnMouseMove(e);
		}

		/// <summary>
		/// event OnMouseUp
		/// </summary>
		/// <param name="e">MouseEventArgs</param>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			if (MouseEventFromTouch)
			{
				return;
			}

			bDown = false;
			base.OnMouseUp(e);
		}

		/// <summary>
		/// event OnClick
		/// </summary>
		/// <param name="e">EventArgs</param>
		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
		}

		/// <summary>
		/// event LostFocus
		/// </summary>
		/// <param name="e">EventArgs</param>
		protected override void OnLostFocus(EventArgs e)
		{
			bDown = false;
			base.OnLostFocus(e);
		}

		/// <summary>
		/// event OnPaint
		/// </summary>
		/// <param name="e">PaintEventArgs</param>
		protected override void OnPaint(PaintEventArgs e)
		{
			// Only copies the buffer; all drawing happens earlier in InvalidateAll or DrawItem.
			e.Graphics.DrawImage(bitmapBuffer, 0, 0);
			base.OnPaint(e);
		}

		/// <summary>
		/// event OnPaintBackground
		/// </summary>
		/// <param name="e">PaintEventArgs</param>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}

		/// <summary>
		/// event Resize
		/// </summary>
		/// <param name="e">EventArgs</param>
		protected override void OnResize(EventArgs e)
		{
			// Resize events with an unchanged size do nothing.
			if (oldWidth != Width || oldHeight != Height)
			{
				oldWidth = Width;
				oldHeight = Height;

				if (bitmapBuffer != null)
				{
					bitmapBuffer.Dispose();
					bitmapBuffer = null;
				}

				if (graphicsBuffer != null)
				{
					graphicsBuffer.Dispose();
					graphicsBuffer = null;
				}

				if (Width < 10)
				{
					Width = 10;
				}

				if (Height < 10)
				{
					Height = 10;
				}

				// The buffer is rebuilt at the full client size, at least 10 by 10, before layout
				// and redraw use it.
				bitmapBuffer = new Bitmap(Width, Height);
				graphicsBuffer = Graphics.FromImage(bitmapBuffer);

				SetLineNumber();

				// Layout runs without drawing, then one full redraw follows the base handler.
				ScrollBarOptions(false);

				base.OnResize(e);

				InvalidateAll();
			}
		}
		#endregion

		/// <summary>
		/// event button state change deginition
		/// </summary>
		public delegate void EventDataButtonStateChangeDelegate(object sender, int rowitem, int colSub, EventArgs e);
		/// <summary>
		/// event button state change add
		/// </summary>
		public event EventDataButtonStateChangeDelegate EventDataButtonStateChange
		{
			add { _state += value; }
			remove { _state -= value; }
		}

		/// <summary>
		/// event item click deginition
		/// </summary>
		public delegate void EventItemsClickDelegate(object sender, int rowitem, int colSub, EventArgs e);
		/// <summary>
		/// event item click add
		/// </summary>
		public event EventItemsClickDelegate EventItemsClick
		{
			add { _iclick += value; }
			remove { _iclick -= value; }
		}

		/// <summary>
		/// event Scroll Change 
		/// </summary>
		public event EventHandler EventScrollChange
		{
			add { _iScroll += value; }
			remove { _iScroll -= value; }
		}

		/// <summary>
		/// Clean up
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Komponenten-Designer generierter Code

		/// <summary>
		/// Creates the components container that Dispose releases and sets DPI-based scaling.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		}
		#endregion
		/// <summary>
		/// Items Collection
		/// </summary>
		public class DataButtonsItemCollection : List<DataButtonsItem>
		{
			/// <summary>
			/// Add Items
			/// </summary>
			/// <param name="data"></param>
			public void Add(DataButtonsItem data)
			{
				base.Add(data);
			}

			/// <summary>
			/// Add Items Text
			/// </summary>
			/// <param name="text"></param>
			public void Add(string text)
			{
				// Creates an item with the given title and no subitems.
				DataButtonsItem item = new DataButtonsItem(text);
				base.Add(item);
			}
		}

		/// <summary>
		/// Data Button Items
		/// </summary>
		public class DataButtonsItem
		{
			/// <summary>
			/// The state ClickButton skips when cycling this item's buttons.
			/// </summary>
			public DataButtonState InhibitState;

			/// <summary>
			/// When true, a click gives every button of the item the clicked button's new state.
			/// </summary>
			public bool ChangeAllSubitems = false;

			/// <summary>
			/// Items Text
			/// </summary>
			public string Text = "";

			/// <summary>
			/// Collection SubItems
			/// </summary>
			public DataButtonsSubItemCollection SubItems = new DataButtonsSubItemCollection();

			/// <summary>
			/// Klasse Constructor
			/// </summary>
			public DataButtonsItem()
			{
			}

			/// <summary>
			/// Constructor
			/// </summary>
			/// <param name="text">Text in Items</param>
			public DataButtonsItem(string text)
			{
				Text = text;
			}

			/// <summary>
			/// Collection Subitems
			/// </summary>
			public class DataButtonsSubItemCollection : List<DataButtonsSubItem>
			{
				public void Add(DataButtonsSubItem data)
				{
					base.Add(data);
				}

				public void Add(string text)
				{
					// Subitems added by text alone get ID -1.
					DataButtonsSubItem data = new DataButtonsSubItem(text);
					base.Add(data);
				}

				public void Add(string text, int id)
				{
					DataButtonsSubItem data = new DataButtonsSubItem(text, id);
					base.Add(data);
				}
			}

			/// <summary>
			/// Item Subitem
			/// </summary>
			public class DataButtonsSubItem
			{
				/// <summary>
				/// -1 means no ID was given.
				/// </summary>
				private int idNr = -1;
				/// <summary>
				/// ID
				/// </summary>
				public int ID
				{
					get
					{
						return (idNr);
					}

					set
					{
						idNr = value;
					}
				}

				private string strText = "";
				/// <summary>
				/// Text
				/// </summary>
				public string Text
				{
					get
					{
						return (strText);
					}

					set
					{
						if (strText != value)
						{
							strText = value;
						}
					}
				}


				/// <summary>
				/// Drawn beside the button only while ShowComment is true; null or empty draws
				/// nothing.
				/// </summary>
				private string comment = "";
				public string TextComment
				{
					get
					{
						return (comment);
					}

					set
					{
						if (comment != value)
						{
							comment = value;
						}
					}
				}

				/// <summary>
				/// New buttons start in ButtonUp.
				/// </summary>
				private DataButtonState bstate = DataButtonState.ButtonUp;
				public DataButtonState DataButtonState
				{
					get
					{
						return (bstate);
					}

					set
					{
						bstate = value;
					}
				}


				/// <summary>
				/// Class Constructor
				/// </summary>
				public DataButtonsSubItem() : this("")
				{
				}

				/// <summary>
				/// Constructor
				/// </summary>
				/// <param name="text">Text</param>
				public DataButtonsSubItem(string text)
				{
					strText = text;
					idNr = -1;
				}

				/// <summary>
				/// Constructor
				/// </summary>
				/// <param name="text">Text</param>
				/// <param name="id">ID Number</param>
				public DataButtonsSubItem(string text, int id)
				{
					strText = text;
					idNr = id;
				}
			}
		}
	}
}
