/*
 * Shows a window of consecutive PLC registers as stacked LineCtrl rows, each painting a register
 * number and its 32 bits with bit 31 on the left. IOTestCtrl holds the shared state: the register
 * number of the top row, the selected row and one bit cursor that every row reads through its
 * owner. Keys and the mouse wheel both go through SetAbsolutSelectedLineIndex, which clamps to the
 * PLC memory size, scrolls the window so the line stays visible and renumbers the rows. A click or
 * a write on a row is routed back to the owner, which raises PlcSetBit or PlcSetReg.
 * FloatConverter separately joins two register values into a double.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TelmeDor;

namespace ServiceApps
{
	/// <summary>
	/// The register lines of the IO test: one line a PLC register (its number, its 32 bits, bit 31 on the left).
	/// One line is selected, with a bit cursor on it; setting a bit or the whole register goes out through
	/// PlcSetBit / PlcSetReg (the screen sends it to the kernel).
	/// </summary>
	public class IOTestCtrl : Control
	{
		/// <summary>
		/// addr is the register number, mask holds the one bit to change and value is either mask
		/// or 0; the int returned comes back through SetBit.
		/// </summary>
		public delegate int PlcSetBitDelegate(int addr, int mask, int value);
		public delegate int PlcSetRegDelegate(int addr, int value);
		public delegate void SelectedLineChangedDelegate(uint val);
		public event PlcSetBitDelegate PlcSetBit;
		public event PlcSetRegDelegate PlcSetReg;
		public event SelectedLineChangedDelegate SelectedLineChanged;

		/// <summary>
		/// The row count is derived from it: Height / LineHeight rows, at least one.
		/// </summary>
		internal const int LineHeight = 24;
		/// <summary>
		/// Holds one slot more than the rows created; that last slot stays null, which is why loops
		/// over Lines skip nulls and why LastNumberOfLines is Length - 1.
		/// </summary>
		public LineCtrl[] Lines = new LineCtrl[2];
		private int firstLine;
		private int selectedIndex;
		private int selectedBit = -1;

		public IOTestCtrl()
		{
			CreateLines();
		}

		/// <summary>Number of lines shown.</summary>
		public int LastNumberOfLines
		{
			// Example: a Height of 100 gives 4 rows in a 5-slot array, so this returns 4.
			get { return Lines.Length - 1; }
		}

		public LineCtrl SelectedLine
		{
			get { return Lines[selectedIndex]; }
		}

		/// <summary>The bit cursor (0: bit 31 on the left; -1: none).</summary>
		public int SelectedBitIndex
		{
			get { return selectedBit; }
			set
			{
				// Clamped to -1..31, and every row repaints because every row reads this one
				// cursor.
				selectedBit = Math.Max(-1, Math.Min(31, value));
				foreach (LineCtrl l in Lines)
					if (l != null)
						l.Invalidate();
			}
		}

		public int GetSelectedLineIndex()
		{
			return selectedIndex;
		}

		public int GetAbsolutSelectedLineIndex()
		{
			return firstLine + selectedIndex;
		}

		public void SetAbsolutSelectedLineIndex(int line)
		{
			line = Math.Max(0, Math.Min(Config.NumberPlcMemSize - 1, line));
			if (line < firstLine)
				firstLine = line;
			else if (line >= firstLine + LastNumberOfLines)
				firstLine = line - LastNumberOfLines + 1;
			selectedIndex = line - firstLine;
			NumberLines();
			if (SelectedLineChanged != null)
				SelectedLineChanged(SelectedLine.RegisterValue);
		}

		public void SetAbsolutSelectedLineIndex(int line, int bit)
		{
			SetAbsolutSelectedLineIndex(line);
			// Turns a bit number into a cursor index: bit 31 gives 0, bit 0 gives 31.
			SelectedBitIndex = 31 - bit;
		}

		public void GeneralKeyDown(KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.Up: SetAbsolutSelectedLineIndex(GetAbsolutSelectedLineIndex() - 1); break;
				case Keys.Down: SetAbsolutSelectedLineIndex(GetAbsolutSelectedLineIndex() + 1); break;
				// PageUp and PageDown move by the number of visible rows; the clamping happens in
				// SetAbsolutSelectedLineIndex.
				case Keys.PageUp: SetAbsolutSelectedLineIndex(GetAbsolutSelectedLineIndex() - LastNumberOfLines); break;
				case Keys.PageDown: SetAbsolutSelectedLineIndex(GetAbsolutSelectedLineIndex() + LastNumberOfLines); break;
				// Goes through LineCtrl.Cursor into SelectedBitIndex, so Left at -1 stays at -1
				// and Right from -1 gives 0.
				case Keys.Left: SelectedLine.Cursor--; break;
				case Keys.Right: SelectedLine.Cursor++; break;
			}
		}

		public void ScrollWheel(int Clicks, int Delta)
		{
			// A positive Delta moves towards lower register numbers by |Clicks| lines, at least
			// one; Delta 120 with Clicks 3 moves up three lines.
			SetAbsolutSelectedLineIndex(GetAbsolutSelectedLineIndex() - Math.Sign(Delta) * Math.Max(1, Math.Abs(Clicks)));
		}

		internal int SetBit(LineCtrl line, bool value)
		{
			// Gives -1 when no handler is attached or no bit cursor is set.
			if (PlcSetBit == null || selectedBit < 0)
				return -1;
			// Cursor 0 gives the mask 1 << 31 (bit 31), cursor 31 gives 1.
			int mask = 1 << (31 - selectedBit);
			return PlcSetBit(line.RegisterName, mask, value ? mask : 0);
		}

		internal int SetReg(LineCtrl line, uint value)
		{
			if (PlcSetReg == null)
				return -1;
			// The cast keeps the bit pattern, so 0xFFFFFFFF arrives as -1.
			return PlcSetReg(line.RegisterName, (int)value);
		}

		internal void Select(LineCtrl line, int bit)
		{
			// The bit is set before the line so SelectedLineChanged handlers already see the new
			// cursor.
			SelectedBitIndex = bit;
			SetAbsolutSelectedLineIndex(line.RegisterName);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			CreateLines();
		}

		private void CreateLines()
		{
			int n = Math.Max(1, Height / LineHeight);
			// Skips rebuilding when the row count is unchanged; the Lines[0] check forces a build
			// over the initial array, whose slots are null.
			if (Lines.Length == n + 1 && Lines[0] != null)
				return;
			SuspendLayout();
			Controls.Clear();
			Lines = new LineCtrl[n + 1];
			for (int i = 0; i < n; i++)
			{
				Lines[i] = new LineCtrl(this);
				Lines[i].SetBounds(0, i * LineHeight, Width, LineHeight);
				Controls.Add(Lines[i]);
			}
			// Keeps the selection inside the new row count; firstLine is left as it was.
			selectedIndex = Math.Min(selectedIndex, n - 1);
			NumberLines();
			ResumeLayout();
		}

		private void NumberLines()
		{
			for (int i = 0; i < LastNumberOfLines; i++)
			{
				Lines[i].RegisterName = firstLine + i;
				Lines[i].Invalidate();
			}
		}
	}

	/// <summary>
	/// One register line of the IO test: number, value in bits (set bits filled), the bit cursor when selected.
	/// </summary>
	public class LineCtrl : Control
	{
		private readonly IOTestCtrl owner;
		public int RegisterName;
		private uint registerValue;

		public LineCtrl()
		{
		}

		internal LineCtrl(IOTestCtrl owner)
		{
			this.owner = owner;
			DoubleBuffered = true;
		}

		public uint RegisterValue
		{
			get { return registerValue; }
			set
			{
				if (registerValue != value)
				{
					registerValue = value;
					Invalidate();
				}
			}
		}

		/// <summary>The bit cursor of the control (0: bit 31).</summary>
		public new int Cursor
		{
			get { return owner.SelectedBitIndex; }
			set { owner.SelectedBitIndex = value; }
		}

		public void SetBit(bool value)
		{
			owner.SetBit(this, value);
		}

		public void HexaSet(uint value)
		{
			owner.SetReg(this, value);
		}

		private int BitWidth
		{
			// The first 60 pixels hold the number and the rest is split into 32 equal bits; a
			// Width of 380 gives 10 pixels per bit.
			get { return Math.Max(1, (Width - 60) / 32); }
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (owner != null)
				owner.Select(this, e.X < 60 ? owner.SelectedBitIndex : Math.Min(31, (e.X - 60) / BitWidth));
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			bool selected = owner != null && owner.SelectedLine == this;
			Graphics g = e.Graphics;
			using (Brush fore = new SolidBrush(ForeColor))
			using (Pen pen = new Pen(ForeColor))
			{
				g.DrawString(RegisterName.ToString("D4"), Font, fore, 2, 4);
				int w = BitWidth;
				for (int bit = 0; bit < 32; bit++)
				{
					Rectangle r = new Rectangle(60 + bit * w, 3, w - 2, Height - 7);
					// Column 0 tests bit 31, column 31 tests bit 0.
					if ((registerValue & (1u << (31 - bit))) != 0)
						g.FillRectangle(fore, r);
					g.DrawRectangle(pen, r);
					if (selected && owner.SelectedBitIndex == bit)
						g.DrawRectangle(Pens.Red, Rectangle.Inflate(r, 1, 1));
				}
				if (selected)
					g.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
			}
		}
	}

	/// <summary>
	/// Two PLC registers read as one double (lower word first), and the lower one as signed and unsigned number.
	/// </summary>
	public class FloatConverter
	{
		public readonly double dVal;
		public readonly int SignedVal;
		public readonly uint UnsignedVal;

		public FloatConverter(uint lower, uint upper)
		{
			// upper goes into the high 32 bits and lower into the low ones, and the 64 bits are
			// read as an IEEE double.
			dVal = BitConverter.Int64BitsToDouble((long)(((ulong)upper << 32) | lower));
			SignedVal = (int)lower;
			UnsignedVal = lower;
		}
	}
}
