/*
 * The touch list view of the file screens: a HeaderBar with one NCTColumnHeader button for each
 * column on top, and an ItemArea below that draws the items (MultiListViewItem: a text and the
 * texts of its columns). The list view keeps the focused item, moves it up and down, and raises
 * ItemActivate / ItemDoubleClick for an item and ButtonClickEventValue for a column header.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace TelmeDor
{
    public class MultiListView : UserControl
    {
        public delegate void tItemActivate(MultiListViewItem item);
        public delegate void ButtonClickEvent(object sender, EventArgs e);

        public event tItemActivate ItemActivate;
        public event tItemActivate ItemDoubleClick;
        public event ButtonClickEvent ButtonClickEventValue;
        public event EventHandler EventMouseDrag;
        /// <summary>A tap in the list activates its window (sender null when it leaves it).</summary>
        public event EventHandler WindowActivated;
        /// <summary>The focused item changed.</summary>
        public event EventHandler ItemSelected;

        public HeaderBar theHeaderBar;
        public ItemArea theItemArea;
        public readonly ColumnCollection Columns;
        /// <summary>Text of the item that leads to the parent folder ("[..]").</summary>
        public readonly string FolderString;
        private MultiListViewItem focusedItem;

        /// <summary>The column headers, added by their caption.</summary>
        public class ColumnCollection
        {
            private readonly MultiListView owner;
            internal ColumnCollection(MultiListView owner) { this.owner = owner; }

            public void Add(string caption)
            {
                owner.theHeaderBar.AddButton(caption);
            }

            public int Count { get { return owner.theHeaderBar.buttons.Count; } }

            /// <summary>Caption of a column.</summary>
            public string this[int index]
            {
                get { return owner.theHeaderBar.buttons[index].Text; }
                set { owner.theHeaderBar.buttons[index].Text = value; }
            }

            /// <summary>Width of the last column (the extension); set 0 or less to leave it.</summary>
            public int LengthWidthExt
            {
                get { return Count > 0 ? owner.theHeaderBar.buttons[Count - 1].Width : 0; }
                set
                {
                    if (Count > 0 && value > 0)
                    {
                        owner.theHeaderBar.buttons[Count - 1].Width = value;
                        owner.theHeaderBar.ReCalculateItems();
                    }
                }
            }
        }

        public MultiListView(string folderString)
        {
            FolderString = folderString;
            theHeaderBar = new HeaderBar(this);
            theItemArea = new ItemArea(this);
            Columns = new ColumnCollection(this);
            theHeaderBar.Dock = DockStyle.Top;
            theItemArea.Dock = DockStyle.Fill;
            Controls.Add(theItemArea);
            Controls.Add(theHeaderBar);
            theHeaderBar.ButtonClickEventValue += delegate (object sender, EventArgs e) { ButtonClickEventValue?.Invoke(sender, e); };
        }

        public List<MultiListViewItem> Items
        {
            get { return theItemArea.Items; }
        }

        public List<MultiListViewItem> SelectedItems
        {
            get { return Items.Where(item => item.Selected).ToList(); }
        }

        public MultiListViewItem FocusedItem
        {
            get { return focusedItem; }
            set
            {
                bool changed = focusedItem != value;
                SetFocusedItem(value);
                if (changed)
                    ItemSelected?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>Makes this item (null: none) the one focused item and draws the list, without ItemSelected (an item's own Focused).</summary>
        internal void SetFocusedItem(MultiListViewItem item)
        {
            focusedItem = item;
            theItemArea.InvalidateAll();
        }

        public void SetColors(Color selectedText, Color selectedBack, Color inactiveBack, Color text, Color back, Color insert,
            Color headerBack, Color headerText, Color headerBorder)
        {
            theItemArea.SetColors(selectedText, selectedBack, inactiveBack, text, back, insert);
            theHeaderBar.SetColors(headerBack, headerText, headerBorder);
        }

        /// <summary>Removes the controls that screens put on the list besides its header and item area.</summary>
        public void RemoveExtraControls()
        {
            for (int i = Controls.Count - 1; i >= 0; i--)
            {
                if (Controls[i] != theHeaderBar && Controls[i] != theItemArea)
                    Controls.RemoveAt(i);
            }
        }

        public void FocusedItemUp()
        {
            MoveFocus(-1);
        }

        public void FocusedItemDown()
        {
            MoveFocus(1);
        }

        private void MoveFocus(int step)
        {
            if (Items.Count == 0)
                return;
            int index = focusedItem == null ? 0 : Items.IndexOf(focusedItem) + step;
            index = Math.Max(0, Math.Min(Items.Count - 1, index));
            FocusedItem = Items[index];
            theItemArea.ScrollAuto(focusedItem);
            theItemArea.InvalidateAll();
        }

        public void FireItemActivate(MultiListViewItem item)
        {
            ItemActivate?.Invoke(item);
        }

        public void FireItemDoubleClick(MultiListViewItem item)
        {
            ItemDoubleClick?.Invoke(item);
        }

        public void FireEventMouseDrag()
        {
            EventMouseDrag?.Invoke(this, EventArgs.Empty);
        }

        public void FireWindowActivated(bool activated)
        {
            WindowActivated?.Invoke(activated ? this : null, EventArgs.Empty);
        }
    }

    /// <summary>One item of a MultiListView: its text and the texts of its columns.</summary>
    public class MultiListViewItem
    {
        public string Text;
        public List<string> SubItems = new List<string>();
        public bool Selected;
        /// <summary>Whether this is the list's one focused item; set true, it becomes that item.</summary>
        public bool Focused
        {
            get { return ListView.FocusedItem == this; }
            set { if (value) ListView.SetFocusedItem(this); else if (Focused) ListView.SetFocusedItem(null); }
        }
        /// <summary>Draw the texts of all columns (false: only the first).</summary>
        public bool All = true;
        public readonly MultiListView ListView;

        public MultiListViewItem(string text, MultiListView listView)
        {
            Text = text;
            ListView = listView;
            SubItems.Add(text);
        }
    }

    /// <summary>A column header button of a HeaderBar; MoveMousePos is set while its width is dragged.</summary>
    public class NCTColumnHeader : VELRETORButton
    {
        public enum tTextUpDown { Left, Right }

        /// <summary>Side of the header where the sort mark is drawn.</summary>
        public tTextUpDown TextUpDown = tTextUpDown.Left;
        public bool MoveMousePos;
        private const int edge = 6;

        public void SetColors(Color back, Color fore, Color border)
        {
            SetColors(back, fore, border, fore);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.None)
            {
                MoveMousePos = e.X >= Width - edge;
                Cursor = MoveMousePos ? Cursors.SizeWE : Cursors.Default;
            }
            base.OnMouseMove(e);
        }
    }
}
