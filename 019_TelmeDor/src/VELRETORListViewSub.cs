/*
 * Stacks VELRETORListViewItem controls vertically in a user control and keeps an ArrayList of the
 * items in display order alongside the Controls collection. Add, Insert, the indexer setter and
 * Remove hook or unhook an item's events and then call ReCalculateItems; Clear unhooks every item
 * and also recalculates. ReCalculateItems places each item directly below the previous one, stamps
 * its row number on it and its sub-items, and sizes this control to fit. Clicks, focus, key
 * presses and refresh notifications from items update the last selected or refreshed item and are
 * passed on as this control's own events.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace TelmeDor
{
    public partial class VELRETORListViewSub : UserControl
    {
        /// <summary>
        /// Items in display order; position in this list, not in Controls, decides row numbers and
        /// vertical placement.
        /// </summary>
        public ArrayList controlList;
        /// <summary>
        /// Set by an item's Click or GotFocus handler; removing that item does not reset it.
        /// </summary>
        private VELRETORListViewItem previousSelectedItem;
        /// <summary>
        /// The item that last raised RefreshEventValue, read through PreviousRefreshItem by
        /// handlers of this control's event, whose sender is this control rather than the item.
        /// </summary>
        private VELRETORListViewItem previousRefreshItem;
        /// <summary>
        /// Last size forwarded by OnResize; both start at 0, so the first resize to any nonzero
        /// size is forwarded.
        /// </summary>
        private int oldWidth;
        private int oldHeight;

        /// <summary>
        /// Given to each item as it is added, inserted or set, and pushed to existing items by
        /// ItemFrameVisible.
        /// </summary>
        private bool itemFrameVisible = true;
        /// <summary>
        /// Pushed to existing items only when ItemSelectedVisible is set; items added afterwards
        /// are not given this value here.
        /// </summary>
        private bool bSelectedVisible = true;

        public VELRETORListViewItem PreviousSelectItem()
        {
            return this.previousSelectedItem;
        }

        public VELRETORListViewItem PreviousRefreshItem()
        {
            return previousRefreshItem;
        }

        public VELRETORListViewSub()
        {
            if (this.Height < 10)
                this.Height = 10;
            if (this.Width < 10)
                this.Width = 10;
            InitializeComponent();
            controlList = new ArrayList();
        }
        /// <summary>
        /// Events are hooked and the frame setting applied before the item enters either
        /// collection; the returned index is its position at the end of controlList, and adding the
        /// same item twice hooks its handlers twice.
        /// </summary>
        public int Add(VELRETORListViewItem value)
        {
            this.PrepareItemToAdd(value);
            value.ItemFrameVisible = itemFrameVisible;
            this.Controls.Add(value);
            int addedIndex = controlList.Add(value);
            ReCalculateItems();
            return addedIndex;
        }
        public int Count
        {
            get
            {
                return controlList.Count;
            }
        }
        /// <summary>
        /// Throws if the target array already holds anything other than null or items; Controls and
        /// then controlList are copied starting at the same index, so the controlList entries land
        /// over those from Controls.
        /// </summary>
        public void CopyTo(System.Array array, int index)
        {
            for (int iInd = 0; iInd < array.Length; iInd++)
            {
                if (array.GetValue(iInd) != null && !(array.GetValue(iInd) is VELRETORListViewItem))
                {
                    throw new Exception("Only VELRETORListViewItem class is expected");
                }
            }
            this.Controls.CopyTo(array, index);
            controlList.CopyTo(array, index);
        }
       
        /// <summary>
        /// Uses ArrayList equality and returns -1 when the item is not in the list.
        /// </summary>
        public int IndexOf(VELRETORListViewItem value)
        {
            return controlList.IndexOf(value);
        }
        /// <summary>
        /// Every item is unhooked before both collections are emptied, and ReCalculateItems then
        /// sets the empty size of 50 by 20.
        /// </summary>
        public void Clear()
        {
            foreach (VELRETORListViewItem lItem in controlList)
            {
                this.ReleaseItem(lItem);
            }
            controlList.Clear();
            this.Controls.Clear();
            this.ReCalculateItems();
        }
        /// <summary>
        /// Same steps as Add, but the item goes in at index and every later row moves down one when
        /// ReCalculateItems restacks.
        /// </summary>
        public void Insert(int index, VELRETORListViewItem value)
        {
            this.PrepareItemToAdd(value);
            value.ItemFrameVisible = itemFrameVisible;
            this.Controls.Add(value);
            controlList.Insert(index, value);
            ReCalculateItems();
        }
        public VELRETORListViewItem this[int index]
        {
            get
            {
                return (VELRETORListViewItem)controlList[index];
            }
            set
            {
                // The old item is unhooked and taken out of Controls before the new one is
                // prepared, so only the replacement keeps this control's handlers.
                VELRETORListViewItem oldItem = (VELRETORListViewItem)controlList[index];
                this.ReleaseItem(oldItem);
                this.Controls.Remove(oldItem);
                this.PrepareItemToAdd(value);
                value.ItemFrameVisible = itemFrameVisible;
                this.Controls.Add(value);
                controlList[index] = value;
                ReCalculateItems();
            }
        }
        public void RemoveAt(int index)
        {
            // An out-of-range index throws from the ArrayList indexer before anything is changed.
            this.Remove((VELRETORListViewItem)controlList[index]);
        }
        public void Remove(VELRETORListViewItem value)
        {
            // For an item not in the list, both collections stay unchanged but the control is
            // still restacked.
            this.ReleaseItem(value);
            controlList.Remove(value);
            this.Controls.Remove(value);
            this.ReCalculateItems();
        }
        /// <summary>
        /// index picks one sub-item column and the size goes to that sub-item in every row; rows
        /// with no SubItems or with no more than index sub-items are skipped, and a null font keeps
        /// each sub-item's font. Rows are not restacked here.
        /// </summary>
        public void ReSizeItems(int index, Size newSize, Font newFont)
        {
            VELRETORListViewItem lItem;
            for (int lInd = 0; lInd < controlList.Count; lInd++)
            {
                lItem = (VELRETORListViewItem)controlList[lInd];
                if (lItem.SubItems != null && lItem.SubItems.Count > index)
                {
                    lItem.SubItems[index].Size = newSize;
                    if (newFont != null)
                    {
                        lItem.SubItems[index].Font = newFont;
                    }
                }
            }
        }
        public void ReCalculateItems()
        {
            this.SuspendLayout();
            VELRETORListViewItem lItem;
            // Runs in ascending order because GetItemLocation reads the previous item's Location,
            // which this loop has just set; items of heights 20, 30 and 10 land at Y 0, 20 and 50.
            for (int lInd = 0; lInd < controlList.Count; lInd++)
            {
                lItem = (VELRETORListViewItem)controlList[lInd];
                lItem.Location = GetItemLocation(lInd);
                lItem.iRow = lInd;
                // Sub-items get the same row index as the item that holds them.
                for (int subIt = 0; subIt < lItem.SubItems.Count; subIt++)
                {
                    lItem.SubItems[subIt].iRow = lInd;
                }
            }
            // Height, then width; both run inside SuspendLayout, so child layout waits until
            // ResumeLayout.
            this.AdjustHeight();
            this.AdjustWidth();
            this.ResumeLayout();
        }

        /// <summary>
        /// Width follows the first item alone through WidthToShowAll; an empty list falls back to
        /// 50 and returns before this[0] would be read.
        /// </summary>
        private void AdjustWidth()
        {
            if (Count == 0)
            {
                this.Width = 50;
                return;
            }
            int newWidth = 20;

            newWidth = this.WidthToShowAll;

            if (this.Width != newWidth)
            {
                this.Width = newWidth;
            }

        }

        /// <summary>
        /// The Count check keeps HeightToShowAll, which reads the last item, from running on an
        /// empty list.
        /// </summary>
        private void AdjustHeight()
        {
            if (Count == 0)
            {
                this.Height = 20;
                return;
            }
            int newHeight = 20;
            newHeight = this.HeightToShowAll;

            if (this.Height != newHeight)
            {
                this.Height = newHeight;
            }
        }
        /// <summary>
        /// Bottom edge of the last item: its computed Y plus its height; for items of heights 20,
        /// 30 and 10 this is 50 + 10 = 60. Throws on an empty list.
        /// </summary>
        public int HeightToShowAll
        {
            get
            {
                return GetItemLocation(controlList.Count - 1).Y +
                    this[controlList.Count - 1].Height;
            }
        }
        public int WidthToShowAll
        {
            get
            {
                return this[0].Width;
            }
        }
        /// <summary>
        /// Item 0 sits at the top-left; any other item sits at the previous item's current Y plus
        /// its height, so earlier items must already be placed.
        /// </summary>
        private Point GetItemLocation(int index)
        {
            Point p = new Point(0, 0);
            if (index != 0)
            {
                p.Y = this[index - 1].Location.Y;
                p.Y += this[index - 1].Size.Height;
            }
            return p;
        }
        public bool ItemFrameVisible
        {
            get
            {
                return itemFrameVisible;
            }
            set
            {
                // The value is stored first so items added later get it, then pushed to every
                // current item.
                this.itemFrameVisible = value;
                for (int lInd = 0; lInd < controlList.Count; lInd++)
                {
                    ((VELRETORListViewItem)controlList[lInd]).ItemFrameVisible = value;
                }
                this.Invalidate();
            }
        }
        public bool ItemSelectedVisible
        {
            get
            {
                return bSelectedVisible;
            }
            set
            {
                this.bSelectedVisible = value;
                for (int lInd = 0; lInd < controlList.Count; lInd++)
                {
                    ((VELRETORListViewItem)controlList[lInd]).ItemSelectedVisible = value;
                }
            }
        }

        /// <summary>
        /// Pairs with ReleaseItem: each handler added here is removed there with the same method,
        /// since delegate removal matches on target and method; otherwise a removed item would
        /// still call into this control.
        /// </summary>
        private void PrepareItemToAdd(VELRETORListViewItem lItem)
        {
            lItem.MouseUp += new MouseEventHandler(lItem_MouseUp);
            lItem.MouseDown += new MouseEventHandler(lItem_MouseDown);
            lItem.Click += new EventHandler(lItem_Click);
            lItem.KeyDown += new KeyEventHandler(lItem_KeyDown);
            lItem.GotFocus += new EventHandler(lItem_GotFocus);
            lItem.Resize += new EventHandler(lItem_Resize);
            lItem.RefreshEventValue += 
                new VELRETORListViewItem.RefreshEvent(lItem_RefreshEventValue);
        }

        private void ReleaseItem(VELRETORListViewItem lItem)
        {
            lItem.MouseUp -= new MouseEventHandler(lItem_MouseUp);
            lItem.MouseDown -= new MouseEventHandler(lItem_MouseDown);
            lItem.Click -= new EventHandler(lItem_Click);
            lItem.KeyDown -= new KeyEventHandler(lItem_KeyDown);
            lItem.GotFocus -= new EventHandler(lItem_GotFocus);
            lItem.Resize -= new EventHandler(lItem_Resize);
            lItem.RefreshEventValue -= 
                new VELRETORListViewItem.RefreshEvent(lItem_RefreshEventValue);
        }

        void lItem_RefreshEventValue(object sender, EventArgs e)
        {
            // The sender is recorded before firing, so handlers can find the source item through
            // PreviousRefreshItem.
            previousRefreshItem = (VELRETORListViewItem)sender;
            this.RefreshFire();
        }

        public delegate void RefreshEvent(object sender, EventArgs e);
        RefreshEvent _r;

        /// <summary>
        /// Explicit accessors keep handlers in _r; RefreshFire invokes them only when at least one
        /// is attached.
        /// </summary>
        public event RefreshEvent RefreshEventValue
        {
            add { _r += value; }
            remove { _r -= value; }
        }
        void RefreshFire()
        {
            if (_r != null)
            {
                _r(this, new EventArgs());
            }
        }

        void lItem_Resize(object sender, EventArgs e)
        {
            // Keeps this control as wide as the item that resized, then calls UserControl's
            // OnResize directly, skipping the size-change check in the override below.
            this.Width = ((VELRETORListViewItem)sender).Width;
            base.OnResize(e);
        }

        void lItem_GotFocus(object sender, EventArgs e)
        {
            // Focus and Click on an item both record it as the selected item and raise the
            // matching event on this control.
            this.previousSelectedItem = (VELRETORListViewItem)sender;
            base.OnGotFocus(e);
        }

        void lItem_KeyDown(object sender, KeyEventArgs e)
        {
            // Key presses on an item are raised as this control's KeyDown.
            base.OnKeyDown(e);
        }

        void lItem_Click(object sender, EventArgs e)
        {
            this.previousSelectedItem = (VELRETORListViewItem)sender;
            base.OnClick(e);
        }
        void lItem_MouseDown(object sender, MouseEventArgs e)
        {

        }

        void lItem_MouseUp(object sender, MouseEventArgs e)
        {

        }

        protected override void OnResize(EventArgs e)
        {
            // Forwards Resize only when width or height differs from the last forwarded size, so
            // repeated calls with the same size raise nothing.
            if (oldWidth != this.Width || oldHeight != this.Height)
            {
                oldWidth = this.Width;
                oldHeight = this.Height;
                base.OnResize(e);
            }
        }
        protected override void OnPaint(PaintEventArgs e)
        {

            base.OnPaint(e);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
        }
    }
}
