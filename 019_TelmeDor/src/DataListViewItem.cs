/*
 * Models a list-view row whose text, image index and cells report edits upward through a chain of
 * events. Each cell raises its own change event when its text or back color actually changes. The
 * collection it was added to turns that into the cell's current position. The row then forwards
 * that index to its subscribers, or -1 for changes to its own Text and ImageIndex. Cells also keep
 * a change flag that their setters raise and only SetChangeDel clears.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace TelmeDor
{
    public class DataListViewItem
    {
        /// <summary>
        /// Row-level subscribers, called with the index of the changed cell or with -1 when the
        /// row's own Text or ImageIndex changed.
        /// </summary>
        private DataListViewItem.EventValueChangeDelegate _r;

        public class DataListViewSubItem
        {
            public bool Visible = true;
            /// <summary>
            /// Change flag: Text, BackColor and SetValue set it on any real change; only
            /// SetChangeDel clears it.
            /// </summary>
            private bool bChange;
            private string _text = "";
            private Color _backcolor = Color.Empty;
            public delegate void EventValueChangeDelegate(object sender, EventArgs e);
            private DataListViewItem.DataListViewSubItem.EventValueChangeDelegate _r;
            public void SetChangeDel()
            {
                this.bChange = false;
            }
            public void SetChange()
            {
                this.bChange = true;
            }
            public bool GetChange()
            {
                return this.bChange;
            }

            public Color BackColor
            {
                set
                {
                    // Equality check first, so assigning the same color neither flags nor
                    // notifies.
                    if (!this._backcolor.Equals(value))
                    {
                        _backcolor = value;
                        // Unlike Text, the event fires here only on the clean-to-changed
                        // transition; once flagged, later color changes update silently until
                        // SetChangeDel resets the flag.
                        if (!bChange)
                        {
                            this.bChange = true;
                            if(_r != null)
                            _r(this, new EventArgs());
                        }
                    }
                }
                get { return _backcolor; }
            }

            public string Text
            {
                get { return _text; }
                set
                {
                    // Every distinct value fires the event, whether or not the cell was already
                    // flagged.
                    if (_text != value)
                    {
                        _text = value;
                        this.bChange = true;
                        if (_r != null)
                            _r(this, new EventArgs());
                    }
                }
            }
            /// <summary>
            /// True only when the text parses as a nonzero int: "12" or "-3" give true, while "0",
            /// "abc", "" or a value beyond int range give false.
            /// </summary>
            public bool CheckNumber()
            {
                int value = 0;
                
                if (int.TryParse(_text, out value))
                {
                    if (value == 0) return false;
                }
                else
                {
                    return false;
                }
                return true;
            }

            public void SetValue(string text, Color backcolor)
            {
                // Both values are compared before either is assigned, so a call that changes text
                // and color together raises one event, not two.
                bool bmove = (_text != text || !this._backcolor.Equals(backcolor));
                _text = text;
                _backcolor = backcolor;
                if (bmove)
                {
                    bChange = true;
                    if(_r != null)
                    _r(this, new EventArgs());
                }


            }
            public event DataListViewItem.DataListViewSubItem.EventValueChangeDelegate EventValueChange
            {
                add { this._r += value; }
                remove { this._r -= value; }
            }
            public DataListViewSubItem():this("")
            {
            }

            public DataListViewSubItem(string text)
            {
                _text = text;
                _backcolor = Color.Empty;
            }
            public DataListViewSubItem(string text,Color backcolor)
            {
                _text = text;
                _backcolor = backcolor;
            }
        }

        public class DataListViewSubItemCollection : List<DataListViewSubItem>
        {
            public delegate void EventValueChangeDelegate(object sender, int index);
            private EventValueChangeDelegate _r;

            /// <summary>
            /// A null entry is still stored, just without a handler attached.
            /// </summary>
            new public void Add(DataListViewSubItem data)
            {
                if (data != null)
                {
                    data.EventValueChange += new DataListViewSubItem.EventValueChangeDelegate(this.data_EventValueChange);
                }
                base.Add(data);
            }
            void data_EventValueChange(object sender, EventArgs e)
            {
                // The index is looked up when the event fires, so it reflects the cell's position
                // after any insertions or removals. If one instance sits at several positions,
                // IndexOf reports the first.
                int index = IndexOf((DataListViewSubItem)sender);
                if (_r != null)
                    _r(this, index);
            }
            public event EventValueChangeDelegate EventValueChange
            {
                add { this._r += value; }
                remove { this._r -= value; }
            }

            public void Add(string text)
            {
                DataListViewSubItem sitem = new DataListViewSubItem(text);
                // Wires the new cell the same way as the other Add overload, so its edits also
                // reach the collection's subscribers.
                sitem.EventValueChange += new DataListViewSubItem.EventValueChangeDelegate(data_EventValueChange);
                base.Add(sitem);
            }
        }

        public delegate void EventValueChangeDelegate(object sender, int index);

        private string strText="";
        private int iImageIndex = -1;
        public object Tag;
        public DataListViewSubItemCollection SubItems = new DataListViewSubItemCollection();
        public bool DrawRowBorder = false;
        public bool Visible = true;
        public string Text
        {
            get { return strText; }
            set
            {
                if (strText != value)
                {
                    strText = value;
                    // -1 tells subscribers the change belongs to the row itself rather than to any
                    // cell.
                    SubItems_EventValueChange(this,-1);
                }
            }
        }

        public int ImageIndex
        {
            get { return iImageIndex; }
            set
            {
                if (iImageIndex != value)
                {
                    iImageIndex = value;
                    SubItems_EventValueChange(this, -1);
                }
            }
        }

        public DataListViewItem()
        {
            // Each constructor must hook the collection, otherwise cell edits never reach row
            // subscribers.
            this.SubItems.EventValueChange += new DataListViewItem.DataListViewSubItemCollection.EventValueChangeDelegate(this.SubItems_EventValueChange);
        }
        public DataListViewItem(string text)
        {
            this.strText = text;
            this.SubItems.EventValueChange += new DataListViewItem.DataListViewSubItemCollection.EventValueChangeDelegate(this.SubItems_EventValueChange);

        }
        /// <summary>
        /// Single funnel for both cell and row changes; whatever the original sender, subscribers
        /// receive the row as sender.
        /// </summary>
        private void SubItems_EventValueChange(object sender, int index)
        {
            if (_r != null)
            {
                _r(this,index);
            }
        }

        public event EventValueChangeDelegate EventValueChange
        {
            add { this._r += value; }
            remove { this._r -= value; }
        }
    }
}
