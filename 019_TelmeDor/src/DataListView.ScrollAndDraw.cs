/*
 * Keeps the list's scroll bars in step with the content size and draws the column header and the
 * rows into an off-screen buffer. ScrollBarOptions compares the total column width (hmaxLength,
 * refreshed by MeasFullLengthChange) and the row count times lineHeight with the free client area,
 * then adds, sizes or removes the vertical and horizontal bars. The wheel, drag and auto-scroll
 * helpers only change bar Values; the ValueChanged handlers copy them into vscrollValue (in lines)
 * and hscrollValue (in pixels, ten per horizontal step), move any open editor and redraw. bsetline
 * is raised around changes made by code so the handlers do not take focus.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
namespace TelmeDor
{
	public partial class DataListView : TouchEventControl
	{
		/// <summary>
		/// Runs in a fixed order: clamp the selection, take the early exit when everything fits,
		/// size both bars in two passes, then place the vertical bar and then the horizontal bar.
		/// </summary>
		private void ScrollBarOptions(bool all)
		{
			if (this.vScrollBar == null)
			{
				return;
			}
			int visibleCount = 0;
			if (this.Items != null)
			{
				visibleCount = this.Items.Count;
			}
			// The value from GetHideLinesCount(-2) is taken off the item count, so the height
			// checks below use only the reduced count.
			int hideLinesCount = this.GetHideLinesCount(-2);
			visibleCount -= hideLinesCount;
			// visibleCount plus hideLinesCount equals Items.Count, so this catches a selection
			// past the last item. With 10 items and 2 hidden, selectLine 12 becomes 7, and the
			// cell-change event fires.
			if (this.selectLine >= visibleCount + hideLinesCount)
			{
				this.selectLine = visibleCount - 1;
				if (!this.bVisAllItem)
				{
					this.selectLine = this.GetSelectLineAct(visibleCount - 1, 0, false);
				}
				this.CellChangeFire();
			}
			// Everything fits in both directions. The free height is Height minus the header
			// (heightMain) and the rowgoto strip, so both bars are detached and the scroll offsets
			// go back to zero.
			if (this.hmaxLength < base.ClientSize.Width && visibleCount * this.lineHeight < base.Height - this.heightMain - this.rowgotoHeightVis)
			{
				this.bsetline = true;
				if (base.Controls.Contains(this.vScrollBar))
				{
					base.Controls.Remove(this.vScrollBar);
					this.vScrollBar.Minimum = 0;
					this.vscrollValue = 0;
					this.vScrollBar.Maximum = 0;
					this.scrollWidth = 0;
				}
				if (this.hScrollBar != null)
				{
					// The handler is unhooked before Value is zeroed, so the reset does not
					// trigger a redraw. The bar is then dropped, and a new one is made the next
					// time one is needed.
					this.hScrollBar.ValueChanged -= this.hScrollBar_ValueChanged;
					if (base.Controls.Contains(this.hScrollBar))
					{
						base.Controls.Remove(this.hScrollBar);
					}
					this.hScrollBar.Minimum = 0;
					this.hscrollValue = 0;
					this.hScrollBar.Value = 0;
					this.hScrollBar.Maximum = 0;
					this.hScrollBar = null;
					this.scrollHeight = 0;
				}
				this.bsetline = false;
				return;
			}
			// Each bar takes room from the other, so the checks run twice. Content 500 wide in a
			// 510 client needs no horizontal bar at first. A vertical bar of scrollsize 17 leaves
			// 493, so a horizontal bar is needed, and that in turn lowers the free height for the
			// last vertical check.
			this.scrollHeight = 0;
			if (this.hmaxLength > base.ClientSize.Width)
			{
				this.scrollHeight = this.scrollsize;
			}
			this.scrollWidth = 0;
			if (visibleCount * this.lineHeight > base.Height - this.heightMain - this.rowgotoHeightVis)
			{
				this.scrollWidth = this.scrollsize;
			}
			if (this.hmaxLength > base.ClientSize.Width - this.scrollWidth)
			{
				this.scrollHeight = this.scrollsize;
			}
			if (visibleCount * this.lineHeight > base.Height - this.scrollHeight - this.heightMain - this.rowgotoHeightVis)
			{
				this.scrollWidth = this.scrollsize;
			}
			if (visibleCount * this.lineHeight > base.Height - this.scrollHeight - this.heightMain - this.rowgotoHeightVis)
			{
				this.SetLineNumber();
				this.bsetline = true;
				if (!base.Controls.Contains(this.vScrollBar))
				{
					base.Controls.Add(this.vScrollBar);
					this.vScrollBar.BringToFront();
				}
				this.vScrollBar.Minimum = 0;
				int vScrollMax = 0;
				// The range is the number of rows beyond one screen plus 9. With 50 rows and
				// lineNumber 20, vScrollMax is 39. A current Value of 35 (35 + 9 > 39) is then
				// pulled back to 30.
				if (visibleCount - this.lineNumber + 9 > 0)
				{
					vScrollMax = visibleCount - this.lineNumber + 9;
				}
				// Value is lowered before Maximum shrinks, so the bar never holds a Value above
				// its new Maximum.
				if (this.vScrollBar.Value + 9 > vScrollMax)
				{
					this.vScrollBar.Value = vScrollMax - 9;
				}
				this.vScrollBar.Maximum = vScrollMax;
				this.bsetline = false;
				int vScrollTop = 0;
				// The bar starts below the caption when one is shown, or below the whole header
				// when ScrollBarVTop is false. It reaches down to the horizontal bar and the
				// rowgoto strip.
				if (this.bVisCaption)
				{
					vScrollTop = this.lineHeightCap;
				}
				if (!this.ScrollBarVTop)
				{
					vScrollTop = this.heightMain;
				}
				this.vScrollBar.Bounds = new Rectangle(base.Width - this.scrollsize, vScrollTop, this.scrollsize, base.Height - this.scrollHeight - vScrollTop - this.rowgotoHeightVis);
			}
			else if (this.vScrollBar != null)
			{
				this.bsetline = true;
				if (base.Controls.Contains(this.vScrollBar))
				{
					base.Controls.Remove(this.vScrollBar);
				}
				this.vscrollValue = 0;
				this.vScrollBar.Minimum = 0;
				this.vScrollBar.Maximum = 0;
				this.bsetline = false;
			}
			// One horizontal step is 10 pixels. hmaxLength 800, a client width of 600 and
			// scrollWidth 17 give 217 hidden pixels, so the Maximum is 217 / 10 + 10 = 31.
			if (this.hmaxLength > base.ClientSize.Width - this.scrollWidth)
			{
				this.bsetline = true;
				if (this.hScrollBar == null)
				{
					this.hScrollBar = new HScrollBar();
					this.hScrollBar.Capture = false;
				}
				if (!base.Controls.Contains(this.hScrollBar))
				{
					base.Controls.Add(this.hScrollBar);
				}
				this.hScrollBar.Minimum = 0;
				int hScrollMax = 0;
				if (this.hmaxLength - (base.ClientSize.Width - this.scrollWidth) + 10 > 0)
				{
					hScrollMax = (this.hmaxLength - (base.ClientSize.Width - this.scrollWidth)) / 10 + 10;
				}
				else
				{
					hScrollMax = 0;
				}
				if (this.hScrollBar.Value + 9 > hScrollMax)
				{
					this.hScrollBar.Value = hScrollMax - 9;
				}
				this.hScrollBar.Maximum = hScrollMax;
				this.bsetline = false;
				// Removing the handler before adding it keeps exactly one subscription, however
				// often this method runs.
				this.hScrollBar.ValueChanged -= this.hScrollBar_ValueChanged;
				this.hScrollBar.ValueChanged += this.hScrollBar_ValueChanged;
				// The bar starts after the row-header column (widthMain), ends before the vertical
				// bar and sits just above the rowgoto strip.
				this.hScrollBar.Bounds = new Rectangle(this.widthMain, base.Height - this.scrollsize - this.rowgotoHeightVis, base.ClientSize.Width - this.scrollWidth - this.widthMain, this.scrollsize);
				return;
			}
			// No horizontal overflow remains. The bar is detached and set to null, so hScrollBar
			// != null also shows whether horizontal scrolling is active.
			if (this.hScrollBar != null)
			{
				this.bsetline = true;
				if (base.Controls.Contains(this.hScrollBar))
				{
					base.Controls.Remove(this.hScrollBar);
				}
				this.hScrollBar.Minimum = 0;
				this.hScrollBar.Value = 0;
				this.hScrollBar.Maximum = 0;
				this.bsetline = false;
				this.hScrollBar.ValueChanged -= this.hScrollBar_ValueChanged;
				this.hScrollBar = null;
			}
		}
		/// <summary>
		/// Calls from outside pass no sender control.
		/// </summary>
		public void ScrollWheel(int Clicks, int Delta)
		{
			this.ScrollWheel(null, Clicks, Delta);
		}
		private void ScrollWheel(Control sender, int Clicks, int Delta)
		{
			// A call without a sender is ignored while bIsMouseWheel is set, so in that state only
			// the path that carries a sender scrolls.
			if (sender == null && this.bIsMouseWheel)
			{
				return;
			}
			try
			{
				if (this.vScrollBar != null)
				{
					// A wheel delta of 120 becomes -3 lines: wheel-forward gives a negative step,
					// which scrolls toward the top.
					Delta /= -40;
					int maxStep = this.lineNumber;
					if (maxStep < 1)
					{
						maxStep = 1;
					}
					// With Ctrl held, the step becomes a whole page (lineNumber lines) in the
					// wheel's direction. The clamp below then caps it at one page, and at least
					// one line.
					if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
					{
						Delta = Delta / Math.Abs(Delta) * this.lineNumber;
					}
					if (Math.Abs(Delta) > maxStep)
					{
						Delta = Delta / Math.Abs(Delta) * maxStep;
					}
					int newValue = this.vScrollBar.Value + Delta;
					// The highest reachable Value is Maximum - LargeChange + 1. A step that lands
					// outside the range snaps to Minimum or to that top value. Any exception,
					// including from the sign arithmetic, is swallowed.
					if (newValue >= this.vScrollBar.Minimum && newValue < this.vScrollBar.Maximum - this.vScrollBar.LargeChange + 1)
					{
						this.vScrollBar.Value += Delta;
					}
					else if (newValue < 0)
					{
						this.vScrollBar.Value = this.vScrollBar.Minimum;
					}
					else
					{
						this.vScrollBar.Value = this.vScrollBar.Maximum - this.vScrollBar.LargeChange + 1;
					}
				}
			}
			catch
			{
			}
		}
		/// <summary>
		/// Scrolls by dif lines for a drag. oldIndex is moved only by the part of dif the bar could
		/// not take: with Value 5, dif 4 and a top of 7, the bar moves 2 and oldIndex drops by 2.
		/// It is then kept inside the item range.
		/// </summary>
		private void ScrollMove(int dif)
		{
			int newValue = this.vScrollBar.Value + dif;
			if (newValue > this.vScrollBar.Maximum - this.vScrollBar.LargeChange + 1)
			{
				newValue = this.vScrollBar.Maximum - this.vScrollBar.LargeChange + 1;
			}
			// A bar with no range (Maximum 0) is held at 0.
			if (this.vScrollBar.Maximum == 0 && newValue > this.vScrollBar.Maximum)
			{
				newValue = this.vScrollBar.Maximum;
			}
			if (newValue < this.vScrollBar.Minimum)
			{
				newValue = this.vScrollBar.Minimum;
			}
			if (newValue != this.vScrollBar.Value)
			{
				int value = this.vScrollBar.Value;
				this.vScrollBar.Value = newValue;
				this.oldIndex -= dif - (newValue - value);
				if (this.oldIndex < 0)
				{
					this.oldIndex = 0;
				}
				if (this.oldIndex > this.Items.Count - 1)
				{
					this.oldIndex = this.Items.Count - 1;
				}
			}
		}
		/// <summary>
		/// difh is in pixels. Moves under 10 pixels are ignored because one step is 10 pixels, and
		/// dragging right lowers Value. With Value 12 and difh 35, Value becomes 9.
		/// </summary>
		private void ScrollMoveX(int difh)
		{
			if (this.hScrollBar == null)
			{
				return;
			}
			if (Math.Abs(difh) < 10)
			{
				return;
			}
			int newValue = this.hScrollBar.Value - difh / 10;
			if (newValue > this.hScrollBar.Maximum - this.hScrollBar.LargeChange + 1)
			{
				newValue = this.hScrollBar.Maximum - this.hScrollBar.LargeChange + 1;
			}
			if (this.hScrollBar.Maximum == 0 && newValue > this.hScrollBar.Maximum)
			{
				newValue = this.hScrollBar.Maximum;
			}
			if (newValue < this.hScrollBar.Minimum)
			{
				newValue = this.hScrollBar.Minimum;
			}
			if (newValue != this.hScrollBar.Value)
			{
				int value = this.hScrollBar.Value;
				this.hScrollBar.Value = newValue;
				// oldX keeps the pixel remainder the bar did not absorb: 35 + (9 - 12) * 10 = 5.
				// It is then clamped to the scrollable width plus the control width.
				this.oldX += difh + (newValue - value) * 10;
				if (this.oldX < 0)
				{
					this.oldX = 0;
				}
				if (this.oldX > this.hScrollBar.Maximum * 10 + base.Width)
				{
					this.oldX = this.hScrollBar.Maximum * 10 + base.Width - 1;
				}
			}
		}
		/// <summary>
		/// Always takes the centring path. bFirstLineShow narrows the window to one line.
		/// </summary>
		public bool ScrollAuto(int index, bool bFirstLineShow)
		{
			return this.ScrollAuto(index, true, bFirstLineShow);
		}
		/// <summary>
		/// Returns true only when the bar Value actually changed. With bupper set and more than one
		/// line on screen, the window counts as one line.
		/// </summary>
		private bool ScrollAuto(int index, bool bmiddle, bool bupper)
		{
			bool scrolled = false;
			int visibleLines = this.lineNumber;
			if (bupper && this.lineNumber > 1)
			{
				visibleLines = 1;
			}
			try
			{
				// In centring mode an index past the end is pulled back to the last item. In edge
				// mode it makes the call do nothing.
				if (index >= this.Items.Count & bmiddle)
				{
					index = this.Items.Count - 1;
				}
				if (index > -1 && index < this.Items.Count)
				{
					int newValue = this.vScrollBar.Value;
					int hiddenBefore = this.iHideItemStartNr;
					// The item index minus the hidden lines before it gives the row's position on
					// the scroll bar.
					hiddenBefore = this.GetHideLinesCount(index);
					if (!bmiddle)
					{
						// Smallest scroll that brings the row into view. With Value 10 and 20
						// lines, position 35 gives 16, and position 5 gives 5.
						if (newValue + visibleLines < index - hiddenBefore + 1)
						{
							newValue = index - hiddenBefore + 1 - visibleLines;
						}
						if (newValue > index - hiddenBefore)
						{
							newValue = index - hiddenBefore;
						}
					}
					else
					{
						// Centring. With 20 lines, position 50 and Value 0, the first check gives
						// 41, and the second (41 + 10 > 50) gives 40, so the row sits ten lines
						// below the top.
						visibleLines -= this.iHideItemVisNr;
						int divisor = 2;
						if (this.vScrollBar.Value + visibleLines / divisor < index - hiddenBefore + 1)
						{
							newValue = index - hiddenBefore + 1 - visibleLines / divisor;
						}
						if (newValue + visibleLines / divisor > index - hiddenBefore)
						{
							newValue = index - hiddenBefore - visibleLines / divisor;
						}
					}
					// The result is clamped into the reachable range. An empty bar (Maximum 0)
					// stays at 0.
					if (this.vScrollBar.Maximum > 0)
					{
						if (newValue > this.vScrollBar.Maximum - this.vScrollBar.LargeChange + 1)
						{
							newValue = this.vScrollBar.Maximum - this.vScrollBar.LargeChange + 1;
						}
					}
					else if (newValue > this.vScrollBar.Maximum)
					{
						newValue = this.vScrollBar.Maximum;
					}
					if (newValue < this.vScrollBar.Minimum)
					{
						newValue = this.vScrollBar.Minimum;
					}
					if (newValue != this.vScrollBar.Value)
					{
						// bsetline marks this as a change by code, so the ValueChanged handler
						// does not take focus.
						this.bsetline = true;
						this.vScrollBar.Value = newValue;
						this.bsetline = false;
						scrolled = true;
					}
				}
			}
			catch
			{
			}
			return scrolled;
		}
		/// <summary>
		/// Scrolls horizontally until the selected cell is fully visible, and returns true when the
		/// bar moved.
		/// </summary>
		private bool HScrollAuto()
		{
			if (this.selectCol > -1 && this.selectCol < this.columns.Count)
			{
				int cellX = this.GetItemLocation(this.selectCol);
				int width = this.columns[this.selectCol].Width;
				if (this.hScrollBar != null)
				{
					// For check-label columns, selectColTemp picks a check cell, each checkwidth
					// wide, to the right of the column's text part.
					cellX += this.selectColTemp * this.checkwidth;
					int newScrollX = this.hscrollValue;
					bool scrollRight = false;
					// The visible pixel window runs from hscrollValue past the row-header column
					// to the client width less the vertical bar, with a 2-pixel margin on each
					// side.
					if (cellX - this.widthMain < newScrollX)
					{
						newScrollX = cellX - this.widthMain - 2;
					}
					if (newScrollX + base.ClientSize.Width - this.scrollWidth < cellX + width)
					{
						newScrollX = cellX + width - base.ClientSize.Width + this.scrollWidth + 2;
						scrollRight = true;
					}
					if (newScrollX < this.hScrollBar.Minimum * 10)
					{
						newScrollX = this.hScrollBar.Minimum * 10;
					}
					if (newScrollX > this.hScrollBar.Maximum * 10)
					{
						newScrollX = this.hScrollBar.Maximum * 10;
					}
					// The pixel offset becomes 10-pixel steps. A remainder rounds away from the
					// old position: 123 gives 12, then 13 when moving right and 11 when moving
					// left.
					int newValue = newScrollX / 10;
					if (newValue * 10 != newScrollX)
					{
						if (scrollRight)
						{
							newValue++;
						}
						else
						{
							newValue--;
						}
						if (newValue < this.hScrollBar.Minimum)
						{
							newValue = this.hScrollBar.Minimum;
						}
					}
					if (this.hScrollBar.Value != newValue)
					{
						this.hScrollBar.Value = newValue;
						return true;
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Nothing happens until the drawing buffer exists.
		/// </summary>
		private void vScrollBar_ValueChanged(object sender, EventArgs e)
		{
			if (this.graphicsBuffer == null)
			{
				return;
			}
			if (!this.bsetline && !this.bActive)
			{
				base.Focus();
			}
			// Open editors move with the rows. Scrolling down 2 lines with lineHeight 20 moves the
			// textbox or combobox up by 40 pixels.
			int lineDelta = this.vScrollBar.Value - this.vscrollValue;
			if (base.Controls.Contains(this.combobox))
			{
				this.combobox.Location = new Point(this.combobox.Left, this.combobox.Top - lineDelta * this.lineHeight);
			}
			if (base.Controls.Contains(this.textbox))
			{
				this.textbox.Location = new Point(this.textbox.Left, this.textbox.Top - lineDelta * this.lineHeight);
			}
			this.vscrollValue = this.vScrollBar.Value;
			try
			{
				// The eVscroll subscribers and GetHideLinesCount(-10) run before the redraw, and
				// exceptions from them are swallowed.
				this.eVscroll?.Invoke(this.vScrollBar, new EventArgs());
				this.GetHideLinesCount(-10);
			}
			catch
			{
			}
			this.InvalidateAll();
		}
		private void hScrollBar_ValueChanged(object sender, EventArgs e)
		{
			if (this.graphicsBuffer == null)
			{
				return;
			}
			// hscrollValue is in pixels, so Value 7 means 70. An unchanged offset skips the
			// redraw.
			if (this.hscrollValue == this.hScrollBar.Value * 10)
			{
				return;
			}
			this.hscrollValue = this.hScrollBar.Value * 10;
			if (!this.bsetline && !this.bActive)
			{
				base.Focus();
			}
			this.CheckControlLocation();
			this.InvalidateAll();
		}
		/// <summary>
		/// While the textbox is visible, the argument is ignored: the textbox text is parsed with
		/// nfi, halved and written back with a dot. For example, "7" becomes "3.5". Empty text, NaN
		/// or a parse failure return false.
		/// </summary>
		public bool ValueHalfing(double halfvalue)
		{
			bool result = false;
			try
			{
				bool fromTextbox = false;
				if (this.textbox != null && this.textbox.Visible)
				{
					fromTextbox = true;
					if (this.textbox.Text.Length == 0)
					{
						return result;
					}
					halfvalue = Convert.ToDouble(this.textbox.Text, this.nfi) / 2.0;
					this.textbox.Text = halfvalue.ToString().Replace(",", ".");
				}
				if (double.IsNaN(halfvalue))
				{
					return result;
				}
				// DataCorrect receives the halved value as dot-decimal text. When it succeeds
				// after a textbox edit, focus returns to the list.
				if (this.DataCorrect(halfvalue.ToString().Replace(",", "."), -2))
				{
					result = true;
					if (fromTextbox)
					{
						base.Focus();
					}
				}
			}
			catch
			{
			}
			return result;
		}
		protected override void SetControlCancelMode()
		{
			// The pressed flag is cleared before the base class cancels the interaction.
			if (this.bDown)
			{
				this.bDown = false;
			}
			base.SetControlCancelMode();
		}
		/// <summary>
		/// The total width is measured first, because ScrollBarOptions reads hmaxLength.
		/// </summary>
		public void InvalidateScrollbar(bool refresh)
		{
			this.MeasFullLengthChange();
			this.ScrollBarOptions(true);
			if (refresh)
			{
				this.InvalidateAll();
			}
		}
		/// <summary>
		/// Same redraw as InvalidateAll, but it refits the bars only when the total width changed
		/// and calls CheckControl for the current cell first.
		/// </summary>
		public void InvalidateColumn()
		{
			if (this.graphicsBuffer == null)
			{
				return;
			}
			this.bdrawAll = true;
			if (this.MeasFullLengthChange())
			{
				this.ScrollBarOptions(true);
			}
			this.CheckControl(this.selectLine, this.selectCol);
			this.graphicsBuffer.Clear(this.colorBackMain);
			this.DrawColumn(this.graphicsBuffer);
			this.DrawItems(this.graphicsBuffer);
			this.bdrawAll = false;
			base.Invalidate();
		}
		/// <summary>
		/// Copies bsource into Items in place. Missing rows are appended, and DataRowView fields
		/// are written as text into SubItems, which are updated or appended. Other entries get only
		/// an empty item. With 3 source rows and 5 items, items 4 and 3 are removed. An empty
		/// source clears Items.
		/// </summary>
		public void InvalidateData()
		{
			if (this.bsource == null)
			{
				return;
			}
			if (this.bsource.Count > 0)
			{
				for (int i = 0; i < this.bsource.Count; i++)
				{
					if (this.Items.Count < i + 1)
					{
						this.Items.Add(new DataListViewItem());
					}
					if (this.bsource[i].GetType() == typeof(DataRowView))
					{
						DataRow row = ((DataRowView)this.bsource[i]).Row;
						for (int j = 0; j < row.ItemArray.Length; j++)
						{
							if (this.Items[i].SubItems.Count > j)
							{
								this.Items[i].SubItems[j].Text = row[j].ToString();
							}
							else
							{
								this.Items[i].SubItems.Add(row[j].ToString());
							}
						}
					}
				}
				if (this.bsource.Count < this.Items.Count)
				{
					for (int k = this.Items.Count - 1; k + 1 > this.bsource.Count; k--)
					{
						this.Items.RemoveAt(k);
					}
				}
			}
			else if (this.Items.Count > 0)
			{
				this.Items.Clear();
			}
		}
		public void InvalidateAll()
		{
			if (this.graphicsBuffer == null)
			{
				return;
			}
			try
			{
				// The probe measurement fails when the buffer can no longer draw, and in that case
				// the redraw is skipped.
				this.graphicsBuffer.MeasureString("W", this.Font);
			}
			catch
			{
				return;
			}
			// bdrawAll stays true only while the full redraw of header and rows runs.
			this.bdrawAll = true;
			this.graphicsBuffer.Clear(this.colorBackMain);
			this.DrawColumn(this.graphicsBuffer);
			this.DrawItems(this.graphicsBuffer);
			this.bdrawAll = false;
			base.Invalidate();
		}
		private void InvalidateItem(int iItem)
		{
			// Without hidden items, the screen line is the item index minus the scroll offset.
			int line = iItem - this.vscrollValue;
			if (!this.bVisAllItem)
			{
				if (this.Items.Count < iItem)
				{
					return;
				}
				int visibleIndex = -1;
				for (int i = 0; i < this.Items.Count; i++)
				{
					if (this.Items[i].Visible)
					{
						visibleIndex++;
					}
					if (i == iItem)
					{
						line = visibleIndex - this.vscrollValue;
						break;
					}
				}
			}
			this.DrawItem(this.graphicsBuffer, line, iItem);
		}
		private bool MeasFullLengthChange()
		{
			// GetItemLocation past the last column gives the full content width. The method
			// returns true only when that width changed.
			int itemLocation = this.GetItemLocation(this.columns.Count);
			if (itemLocation != this.hmaxLength)
			{
				this.hmaxLength = itemLocation;
				return true;
			}
			return false;
		}
		private bool DrawCaption()
		{
			bool result = false;
			if (this.bVisCaption)
			{
				this.graphicsBuffer.FillRectangle(this.brushCapBack, 0, 0, base.Width, this.lineHeightCap);
				this.graphicsBuffer.DrawString(this.strCaption, this.Font, this.brushCapFore, 2f, 2f);
				// The right-hand caption text is right-aligned at the client edge over its own
				// background fill, so it covers any long left caption beneath it.
				if (this.strCaptionInit.Length > 0)
				{
					StringFormat stringFormat = new StringFormat();
					stringFormat.Alignment = StringAlignment.Far;
					int val = Convert.ToInt32(this.graphicsBuffer.MeasureString(this.strCaptionInit, this.Font).Width);
					this.graphicsBuffer.FillRectangle(this.brushCapBack, base.ClientSize.Width - val, 0, val, this.lineHeightCap);
					this.graphicsBuffer.DrawString(this.strCaptionInit, this.Font, this.brushCapFore, (float)base.ClientSize.Width, 2f, stringFormat);
					stringFormat.Dispose();
				}
				result = true;
			}
			return result;
		}
		private void DrawColumn(Graphics gr)
		{
			gr.FillRectangle(this.brushColumn, 0, 0, base.Width, this.heightMain);
			int colX = 0;
			if (this.bRowVis)
			{
				// Column x positions start after the row-header column when that column is shown.
				// hscrollValue is subtracted from them when drawing.
				colX += this.widthMain;
			}
			int columnTop = 0;
			int checksWidth = 0;
			StringFormat stringFormat = new StringFormat();
			stringFormat.LineAlignment = StringAlignment.Center;
			stringFormat.FormatFlags = StringFormatFlags.NoWrap;
			if (this.bVisCaption)
			{
				this.DrawCaption();
				columnTop = this.lineHeightCap;
			}
			bool colVisible = false;
			for (int i = 0; i < this.columns.Count; i++)
			{
				checksWidth = 0;
				if (this.columns[i].CellType == CellType.CheckLabel)
				{                    
                    int count = 0;

                    if (this.columns[i].ComboList != null)
					{
						count = this.columns[i].ComboList.Count;
					}
					// A check-label column adds one checkwidth cell per ComboList entry, up to 8.
					if (count > 8)
					{
						count = 8;
					}
					checksWidth = count * this.checkwidth;
				}
				colVisible = this.columns[i].Visible;
				// When ishowOnlyOneColumn is set, every other column counts as hidden.
				if (this.ishowOnlyOneColumn >= 0)
				{
					colVisible = (this.ishowOnlyOneColumn == i && this.columns[i].Visible);
				}
				// A column is drawn only if its right edge is not scrolled off the left and its
				// left edge is before the vertical bar. A hidden column in that range is skipped
				// without advancing colX.
				if (colX - this.widthMain - this.hscrollValue + this.columns[i].Width + checksWidth > -1)
				{
					if (colX - this.hscrollValue < base.ClientSize.Width - this.scrollWidth)
					{
						if (!colVisible)
						{
							continue;
						}
						// Columns up to index colCommon get the brushCommon background, one line
						// high below the caption.
						if (i <= this.colCommon)
						{
							if (this.bVisCaption)
							{
								gr.FillRectangle(this.brushCommon, colX - this.hscrollValue, this.lineHeightCap, this.columns[i].Width + checksWidth, this.lineHeight);
							}
							else
							{
								gr.FillRectangle(this.brushCommon, colX - this.hscrollValue, 0, this.columns[i].Width + checksWidth, this.lineHeight);
							}
						}
						stringFormat.Alignment = StringAlignment.Center;
						if (this.columns[i].TextAlign == TextAlignH.Left)
						{
							stringFormat.Alignment = StringAlignment.Near;
						}
						else if (this.columns[i].TextAlign == TextAlignH.Right)
						{
							stringFormat.Alignment = StringAlignment.Far;
						}
						gr.DrawRectangle(this.penControl, colX - this.hscrollValue, columnTop, this.columns[i].Width, this.heightMain - columnTop);
						if (!VELRETORColors.bStyleFlat)
						{
							gr.DrawLine(this.penWhite, colX + 1 - this.hscrollValue, 1 + columnTop, colX + 1 + this.columns[i].Width - 2 - this.hscrollValue, 1 + columnTop);
							gr.DrawLine(this.penWhite, colX + 1 - this.hscrollValue, 1 + columnTop, colX + 1 - this.hscrollValue, 1 + this.heightMain - 2);
						}
						string s = this.CutText(this.columns[i].Text, this.columns[i].Width, false);
						gr.DrawString(s, this.fontColumn, this.brushTextCol, new RectangleF((float)(colX + 3 - this.hscrollValue), (float)columnTop, (float)(this.columns[i].Width - 4), (float)this.lineHeight), stringFormat);
						colX += this.columns[i].Width;
						if (this.columns[i].CellType == CellType.CheckLabel && this.columns[i].ComboList != null)
						{
							StringFormat stringFormat2 = new StringFormat();
							stringFormat2.Alignment = StringAlignment.Center;
							stringFormat2.LineAlignment = StringAlignment.Center;
							// Check sub-headers run from entry 7 (or the last entry) down to 0,
							// left to right. With 3 entries, the labels read 2, 1, 0.
							int j = this.columns[i].ComboList.Count - 1;
							if (j > 7)
							{
								j = 7;
							}
							while (j >= 0)
							{
								gr.DrawRectangle(this.penControl, colX - this.hscrollValue, columnTop, this.checkwidth, this.heightMain - columnTop);
								if (!VELRETORColors.bStyleFlat)
								{
									gr.DrawLine(this.penWhite, colX + 1 - this.hscrollValue, 1 + columnTop, colX + 1 + this.checkwidth - 2 - this.hscrollValue, 1 + columnTop);
									gr.DrawLine(this.penWhite, colX + 1 - this.hscrollValue, 1 + columnTop, colX + 1 - this.hscrollValue, 1 + this.heightMain - 2);
								}
								gr.DrawString(this.CutText(this.columns[i].ComboList[j].Text, this.checkwidth, false), this.fontColumn, this.brushTextCol, new RectangleF((float)(colX - this.hscrollValue), (float)columnTop, (float)this.checkwidth, (float)this.lineHeight), stringFormat2);
								colX += this.checkwidth;
								j--;
							}
							stringFormat2.Dispose();
						}
						continue;
					}
				}
				// Once past the right edge, nothing further can show. Off-screen columns to the
				// left still advance colX when Visible.
				if (colX - this.hscrollValue > base.ClientSize.Width - this.scrollWidth)
				{
					break;
				}
				if (this.columns[i].Visible)
				{
					colX += this.columns[i].Width + checksWidth;
				}
			}
			stringFormat.Dispose();
			if (!this.bRowVis)
			{
				return;
			}
			// The row-header corner cell is drawn last, so it covers any column scrolled
			// underneath it. strFix is centred in it vertically.
			StringFormat stringFormat3 = new StringFormat();
			stringFormat3.Alignment = StringAlignment.Center;
			gr.FillRectangle(this.brushColumn, 0, columnTop, this.widthMain, this.heightMain - columnTop);
			if (!VELRETORColors.bStyleFlat)
			{
				gr.DrawRectangle(this.penWhite, 1, 1 + columnTop, this.widthMain, this.heightMain - columnTop);
			}
			gr.DrawRectangle(this.penControl, 0, columnTop, this.widthMain, this.heightMain - columnTop);
			if (this.strFix.Length > 0)
			{
				gr.DrawString(this.CutText(this.strFix, this.widthMain - 2, false), this.fontColumn, this.brushTextCol, new RectangleF(2f, (float)(columnTop + (this.lineHeight - this.lineHeightReal) / 2), (float)(this.widthMain - 2), (float)this.lineHeight), stringFormat3);
			}
			stringFormat3.Dispose();
		}
		private void DrawItems(Graphics gr)
		{
			// lineNumber + 1 rows are drawn to cover a partly visible last row. With 30 items,
			// vscrollValue 25 and lineNumber 10, the loop calls DrawItem for i from 0 through 5.
			for (int i = 0; i < this.lineNumber + 1; i++)
			{
				if (this.Items.Count < i + this.vscrollValue)
				{
					break;
				}
				this.DrawItem(gr, i, -2);
			}
		}
	}
}
