/*
 * The text box of the panel (plain text and number entry): limits for numbers (MinVal/MaxVal,
 * checked when LimitValEnable), which keys the number entry accepts (AllEnabled false: digits and
 * the signs of VisibleNegative, VisibleDecimal, VisibleIncrement, VisibleHashMark), AutoBackColor (edit/inactive color with
 * ReadOnly), and an event when the selection moves (SelectionTextChanged).
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TelmeDor
{
    public class NumericTextBox : TextBox
    {
        /// <summary>value: -1 when the user moved the selection (mouse, keys), else the new selection start.</summary>
        public delegate void EventSelChangedDelegate(Control sender, int value, EventArgs e);
        public event EventSelChangedDelegate SelectionTextChanged;
        /// <summary>The user asks for the calculator (double click on the box).</summary>
        public event EventHandler EventSendCalc;

        public double MaxVal { get; set; } = double.MaxValue;
        public double MinVal { get; set; } = double.MinValue;
        public bool LimitValEnable { get; set; }
        public bool VisibleNegative { get; set; } = true;
        public bool VisibleDecimal { get; set; } = true;
        public bool VisibleIncrement { get; set; }
        public bool VisibleHashMark { get; set; }
        public bool AutoBackColor { get; set; }
        /// <summary>The number of the value the box edits (the form reads it back in its handlers).</summary>
        public int IndexItemNr { get; set; }
        /// <summary>The box takes a tolerance (upper/lower deviation) instead of one number.</summary>
        public bool ToleranceInput { get; set; }

        /// <summary>Any character may be typed; false: only digits and the signs that the Visible* options allow.</summary>
        public bool AllEnabled { get; set; } = true;

        private int lastSelStart = -1;
        private int lastSelLength = -1;

        private void CheckSelection(bool byUser)
        {
            if (SelectionStart != lastSelStart || SelectionLength != lastSelLength)
            {
                lastSelStart = SelectionStart;
                lastSelLength = SelectionLength;
                SelectionTextChanged?.Invoke(this, byUser ? -1 : SelectionStart, EventArgs.Empty);
            }
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            EventSendCalc?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            char c = e.KeyChar;
            if (!AllEnabled && !ReadOnly && !char.IsControl(c) && !char.IsDigit(c)
                && !(VisibleDecimal && (c == '.' || c == ','))
                && !(VisibleNegative && c == '-')
                && !(VisibleIncrement && (c == 'i' || c == 'I'))
                && !(VisibleHashMark && c == '#'))
                e.Handled = true;
            base.OnKeyPress(e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            CheckSelection(true);
        }

        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            base.OnMouseUp(mevent);
            CheckSelection(true);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            CheckSelection(false);
        }

        /// <summary>Moves the text by a touch (pan) gesture: scrolls by whole lines.</summary>
        public void MultiTouchMove(Control control, int type, int movex, int movey)
        {
            if (!Multiline || Lines.Length == 0)
                return;
            int lineHeight = Math.Max(1, Font.Height);
            int lines = -movey / lineHeight;
            if (lines != 0)
                WinCEAPI.SendMessage(Handle, 0x00B6 /*EM_LINESCROLL*/, 0, lines);
        }
    }
}
