/*
 * One row of a VELRETORListViewSub: a control with a cell (a label) for each column, laid out
 * side by side. It raises RefreshEventValue when the text of a cell changes, draws a frame when
 * ItemFrameVisible and shows the selection colors while it has the focus when ItemSelectedVisible.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace TelmeDor
{
    public class VELRETORListViewItem : UserControl
    {
        /// <summary>A cell of the row; iRow is the row index that the list gives it.</summary>
        public class ItemCell : VELRETORLabel
        {
            public int iRow;
        }

        public delegate void RefreshEvent(object sender, EventArgs e);
        public event RefreshEvent RefreshEventValue;

        public readonly List<ItemCell> SubItems = new List<ItemCell>();
        /// <summary>Row index in the list.</summary>
        public int iRow;
        private bool itemFrameVisible = true;
        private bool itemSelectedVisible = true;

        public VELRETORListViewItem(params string[] texts)
        {
            foreach (string text in texts)
                AddCell(text);
        }

        private ItemCell AddCell(string text)
        {
            ItemCell cell = new ItemCell { Text = text, Size = new Size(100, Font.Height + 6) };
            cell.TextChanged += delegate { RefreshEventValue?.Invoke(this, EventArgs.Empty); };
            cell.Click += delegate { OnClick(EventArgs.Empty); };
            SubItems.Add(cell);
            Controls.Add(cell);
            LayoutCells();
            return cell;
        }

        public bool ItemFrameVisible
        {
            get { return itemFrameVisible; }
            set { itemFrameVisible = value; Invalidate(); }
        }

        public bool ItemSelectedVisible
        {
            get { return itemSelectedVisible; }
            set { itemSelectedVisible = value; Invalidate(); }
        }

        private void LayoutCells()
        {
            int x = 0, height = 0;
            foreach (ItemCell cell in SubItems)
            {
                cell.Location = new Point(x, 0);
                x += cell.Width;
                height = Math.Max(height, cell.Height);
            }
            Size = new Size(Math.Max(x, 1), Math.Max(height, 1));
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            if (e.AffectedControl is ItemCell)
                LayoutCells();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (itemSelectedVisible && ContainsFocus)
            {
                using (SolidBrush brush = new SolidBrush(VELRETORColors.SelectedBackColor))
                    e.Graphics.FillRectangle(brush, ClientRectangle);
            }
            if (itemFrameVisible)
            {
                using (Pen pen = new Pen(VELRETORColors.ActiveBorderColor))
                    e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
            }
            base.OnPaint(e);
        }
    }
}
