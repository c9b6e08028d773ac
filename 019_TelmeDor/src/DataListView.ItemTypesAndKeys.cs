/*
 * Implements the nested item, column and row collection types of DataListView, together with its
 * pointer, keyboard, paint and resize handling. DataListViewItemCollection hooks each added row
 * and re-raises the row's value change as a (row, col) pair. In the header band, OnPointerMove
 * finds column edges for resizing, and in the row area it turns drags into scrolling; OnPaint then
 * draws the resize guide line. OnKeyDown opens the cell editors and moves the selection, and it
 * sets bComboCharPending so that the next OnKeyPress passes that keystroke's character on to the
 * combo box. OnResize rebuilds the back buffer that OnPaint copies to the screen, and lays out the
 * scroll bars.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace TelmeDor
{
    public partial class DataListView : TouchEventControl
    {
        /// <summary>
        /// Lower bound for DataColumnItem.Width. The setter clamps any smaller value up to this
        /// one.
        /// </summary>
        private static readonly int minCellwidth = 10;
        /// <summary>
        /// Public and static, so every DataListView instance shares one value, and a change to it
        /// affects all of them.
        /// </summary>
        public static int HeightMinValue = 40;
        /// <summary>
        /// Win32 WM_CHAR message id. OnKeyPress uses it to deliver a typed character straight to
        /// the combo box window.
        /// </summary>
        private const int WM_CHAR = 0x0102;
        /// <summary>
        /// Set by OnKeyDown when a keystroke opens the combo box, and cleared at the start of each
        /// OnKeyDown and by the next OnKeyPress. Only the character of the key that opened the
        /// combo box is forwarded.
        /// </summary>
        private bool bComboCharPending = false;

        /// <summary>
        /// One entry of a column's combo list: display text, an integer id and an optional image.
        /// Each constructor fills the fields that are not given with "", 0 and null.
        /// </summary>
        public class DataComboListItem
        {
            public string Text = "";
            public int ID = 0;
            public Image Image = null;
            public DataComboListItem()
            {
                Text = "";
                ID = 0;
                Image = null;
            }
            public DataComboListItem(string item)
            {
                Text = item;
                ID = 0;
                Image = null;
            }
            public DataComboListItem(string item, int id)
            {
                Text = item;
                ID = id;
                Image = null;
            }
            public DataComboListItem(string item, int id, Image im)
            {
                Text = item;
                ID = id;
                Image = im;
            }
        }
        /// <summary>
        /// The Add overloads build a DataComboListItem from the given text, id and image and append
        /// it, so callers do not construct items themselves.
        /// </summary>
        public class DataComboList : List<DataComboListItem>
        {
            new public void Add(DataComboListItem item)
            {
                base.Add(item);
            }
            public void Add(string text)
            {
                DataComboListItem data = new DataComboListItem(text);
                base.Add(data);
            }
            public void Add(string text, int id)
            {
                DataComboListItem data = new DataComboListItem(text, id);
                base.Add(data);
            }
            public void Add(string text, int id, Image im)
            {
                DataComboListItem data = new DataComboListItem(text, id, im);
                base.Add(data);
            }
        }
        /// <summary>
        /// Describes one column: its cell type, width, visibility, caption, format, alignment and
        /// the combo list its cells may use.
        /// </summary>
        public class DataColumnItem
        {
            public CellType CellType;
            /// <summary>
            /// Defaults to 60. The Width setter keeps it at or above minCellwidth.
            /// </summary>
            private int width = 60;
            public int Width
            {
                get
                {
                    return width;
                }
                // Clamps rather than rejects. Setting 4 stores 10, and setting 60 stores 60.
                set
                {
                    if (value < minCellwidth)
                    {
                        width = minCellwidth;
                    }
                    else
                    {
                        width = value;
                    }
                }
            }
            public bool Visible = true;
            public string Text = "";
            public string TextFormat = "";
            public TextAlignH TextAlign = TextAlignH.Center;
            public DataComboList ComboList = new DataComboList();
        }
        /// <summary>
        /// Column collection whose string overloads create a DataColumnItem with default width 60
        /// and centred text.
        /// </summary>
        public class DataColumnItemCollection : List<DataColumnItem>
        {
            new public void Add(DataColumnItem data)
            {
                base.Add(data);
            }
            /// <summary>
            /// 添加標題
            /// </summary>
            public void Add(string text)
            {
                DataColumnItem data = new DataColumnItem();
                data.Text = text;
                base.Add(data);
            }
            /// <summary>
            /// When no cellType is given, the column keeps the default enum value of CellType.
            /// </summary>
            public void Add(string text, CellType cellType)
            {
                DataColumnItem data = new DataColumnItem();
                data.Text = text;
                data.CellType = cellType;
                base.Add(data);
            }
        }
        /// <summary>
        /// Row collection that subscribes to each row's EventValueChange and re-raises it with the
        /// row index. Any listener hears about an edit through one event on the collection.
        /// </summary>
        public class DataListViewItemCollection : List<DataListViewItem>
        {
            public new void Add(DataListViewItem data)
            {
                // A null row can still be stored, but it is not subscribed, because subscribing
                // would dereference null.
                if (data != null)
                {
                    data.EventValueChange += item_EventValueChange;
                }
                base.Add(data);
            }

            public void Add(string text)
            {
                DataListViewItem data = new DataListViewItem(text);
                data.EventValueChange += item_EventValueChange;
                base.Add(data);
            }
            /// <summary>
            /// Turns a row-level change into a (row, col) pair. The row is found by IndexOf on the
            /// sender, and index is passed through as the column. A row that is no longer in the
            /// list gives row -1. The collection itself, not the row, is raised as the sender.
            /// </summary>
            void item_EventValueChange(object sender, int index)
            {
                int i = IndexOf((DataListViewItem)sender);
                if (_r != null)
                {
                    _r(this, i, index);
                }
            }
            public delegate void EventValueChangeDelegate(object sender, int row, int col);
            /// <summary>
            /// Private backing field behind the public EventValueChange accessors.
            /// item_EventValueChange invokes it directly.
            /// </summary>
            private event EventValueChangeDelegate _r;

            public event EventValueChangeDelegate EventValueChange
            {
                add
                {
                    _r += value;
                }
                remove
                {
                    _r -= value;
                }
            }
        }
        /// <summary>
        /// Wraps an arbitrary object so that it can sit in a list and display that object's text.
        /// </summary>
        public class SeparatorItem
        {
            object data;

            public SeparatorItem(object data)
            {
                this.data = data;
            }

            /// <summary>
            /// Returns the wrapped object's text. With null data it falls back to object.ToString,
            /// which gives the type name.
            /// </summary>
            public override string ToString()
            {
                if (data != null)
                {
                    return data.ToString();
                }
                return base.ToString();
            }
        }
        /// <summary>
        /// Handles only the primary pointer. In every case it still calls the base handler at the
        /// end.
        /// </summary>
        protected override void OnPointerMove(PointerEventArgs eventData)
        {
            if (eventData.IsPointerPrimary)
            {
                // Saved so the cursor is changed only when the resize state flips, not on every
                // move.
                bool bMouseMoveOld = bMouseMove;
                Point p = PointToClient(eventData.Location);
                mousePoint = p;

                // Pointer is in the header band above heightMain. Here the method looks for a
                // column edge to resize.
                if (p.Y < heightMain)
                {
                    // Hit testing runs only while no resize drag is under way (mouseMovePos is 0)
                    // and no button is down. This keeps the chosen column fixed during a drag.
                    if ((mouseMovePos == 0) && (bDown == false))
                    {
                        bMouseMove = false;
                        bool bVis = false;
                        // Running x of the right edge of each visible column. It starts at
                        // widthMain and is shifted left by the horizontal scroll.
                        widthCol = widthMain - hscrollValue;
                        for (int i = 0; i < columns.Count; i++)
                        {
                            bVis = columns[i].Visible;
                            // When ishowOnlyOneColumn is 0 or more, only that column counts as
                            // visible.
                            if (ishowOnlyOneColumn >= 0 & bVis)
                            {
                                bVis = ishowOnlyOneColumn == i;
                            }

                            if (bVis)
                            {
                                widthCol = widthCol + columns[i].Width;
                            }
                            else
                            {
                                continue;
                            }
                            // Edge hit within 4 px either side. Example: widthMain 0, no scroll,
                            // visible widths 60 and 80 put edges at 60 and 140. X = 137 gives
                            // selindex 1 and bMouseMove true.
                            if (((p.X > widthCol - 5) && (p.X < widthCol + 5)))
                            {
                                selindex = i;
                                bMouseMove = true;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // Row under the pointer. Example: heightMain 30, lineHeight 40, Y 115 and
                    // vscrollValue 5 give 85/40 = 2, plus 5, which is row 7.
                    int index = (p.Y - heightMain) / lineHeight + vscrollValue;
                    if (bMouseMove == false)
                    {
                        // While the button is held, a change of row under the pointer scrolls by
                        // the row difference from oldIndex.
                        if ((oldIndex != index) && (bDown == true))
                        {
                            ScrollMove(oldIndex - index);
                        }
                        if (bDown == true)
                        {
                            // While the button is held, horizontal scrolling follows the pointer's
                            // content x (screen x plus hscrollValue) relative to oldX.
                            ScrollMoveX(p.X + hscrollValue - oldX);
                        }
                    }
                    if ((mouseMovePos == 0))
                    {
                        bMouseMove = false;
                    }
                }
                // During a resize drag, repaints so that OnPaint redraws the guide line at the new
                // pointer position.
                if (mouseMovePos != 0)
                {
                    Invalidate();
                }
                if (bMouseMoveOld != bMouseMove)
                {
                    // Near a column edge, passes the handle from APILoadCursor(0, IDC_SIZEWE) to
                    // APISetCursor. Otherwise it sets Cursor.Current back to the default cursor.
                    if (bMouseMove)
                    {
                        WinCEAPI.APISetCursor(WinCEAPI.APILoadCursor(0, WinCEAPI.IDC_SIZEWE));
                    }
                    else
                    {
                        Cursor.Current = Cursors.Default;
                    }

                }
            }
            base.OnPointerMove(eventData);
        }
        /// <summary>
        /// Routes a typed character either to the combo box that OnKeyDown just opened or to the
        /// visible, editable cell textbox. Any other key press goes to the base handler.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Handles the first character after OnKeyDown opened the combo box. It is sent as
            // WM_CHAR to the combo box window and marked handled, so the textbox branch never sees
            // it.
            if (bComboCharPending)
            {
                bComboCharPending = false;
                if (Controls.Contains(combobox) && combobox.Visible)
                {
                    WinCEAPI.SendMessage(combobox.Handle, WM_CHAR, (int)e.KeyChar, 0);
                    e.Handled = true;
                    return;
                }
            }
            if (Controls.Contains(textbox) && textbox.Visible == true && textbox.ReadOnly == false)
            {
                string typedText = e.KeyChar.ToString();
                // When the textbox does not accept all input, only digits pass unchanged. Other
                // characters are mapped or dropped as follows.
                if (!textbox.AllEnabled)
                {
                    if (e.KeyChar < '0' || e.KeyChar > '9')
                    {

                        // Both '.' and ',' become "." when decimals are allowed, so either key
                        // enters the decimal point.
                        if (e.KeyChar == '.' || e.KeyChar == ',')
                        {
                            if (!textbox.VisibleDecimal)
                            {
                                typedText = "";
                            }
                            else
                            {
                                typedText = ".";
                            }
                        }
                        else if (e.KeyChar == '-' || e.KeyChar == 'm')
                        {
                            if (!textbox.VisibleNegative)
                            {
                                typedText = "";
                            }
                            else
                            {
                                typedText = "-";
                            }
                        }
                        else if (e.KeyChar == 'i' || e.KeyChar == 'I')
                        {
                            if (!textbox.VisibleIncrement)
                            {
                                typedText = "";
                            }
                            else
                            {
                                typedText = "I";
                            }
                        }
                        else
                        {
                            typedText = "";
                        }

                    }
                }
                // A dropped character leaves the text as it was. An accepted one replaces the
                // whole text rather than being appended, and the caret is put after it.
                if (typedText.Length > 0)
                {
                    textbox.Text = typedText;
                    textbox.SelectionStart = (textbox.Text).Length;
                }
            }
            else
            {
                base.OnKeyPress(e);
            }
        }
        /// <summary>
        /// Clears bComboCharPending first. The flag is set again only if this keystroke opens the
        /// combo box, so a stale flag cannot forward a later character.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            bComboCharPending = false;
            try
            {
                // With bSearchNextNoLabel set, a letter or digit pressed on a Text column moves
                // the selection to the next visible non-Text column before anything else happens.
                if (bSearchNextNoLabel && e.KeyCode >= Keys.D0 &&
                    e.KeyCode <= Keys.Z &&
                    selectCol > -1 && columns.Count > selectCol &&
                    (columns[selectCol].CellType) == CellType.Text)
                {
                    int searchNoLabelCol = -1;
                    bool bVis = false;
                    for (int i = selectCol + 1; i < columns.Count; i++)
                    {
                        bVis = columns[i].Visible;
                        if (ishowOnlyOneColumn >= 0 & bVis)
                        {
                            bVis = ishowOnlyOneColumn == i;
                        }

                        if (((columns[i].CellType != CellType.Text) & bVis))
                        {
                            searchNoLabelCol = i;
                            break;
                        }
                    }
                    // Nothing found to the right, so the search wraps to the columns before
                    // selectCol. Example: types [Text, Text, CheckBox, Text] with selectCol 3 give
                    // column 2.
                    if (searchNoLabelCol == -1)
                    {
                        for (int i = 0; i < selectCol; i++)
                        {
                            bVis = columns[i].Visible;
                            if (ishowOnlyOneColumn >= 0 & bVis)
                            {
                                bVis = ishowOnlyOneColumn == i;
                            }

                            if (((columns[i].CellType != CellType.Text) & bVis))
                            {
                                searchNoLabelCol = i;
                                break;
                            }
                        }
                    }
                    if (searchNoLabelCol > -1)
                    {
                        selectCol = searchNoLabelCol;
                        CheckControl(selectLine, selectCol);
                        HScrollAuto();
                    }
                }
                // A key that is not used for navigation or control, pressed while the cell textbox
                // is hidden, opens it. EventEditDataBeginFire runs before it is shown. An editable
                // textbox is emptied so that the following OnKeyPress can put in the typed
                // character.
                if (Controls.Contains(textbox) && textbox.Visible != true && e.KeyCode != Keys.Escape && e.KeyCode != Keys.Up && e.KeyCode != Keys.Down && e.KeyCode != Keys.Left && e.KeyCode != Keys.Home && e.KeyCode != Keys.End && e.KeyCode != Keys.Right && e.KeyCode != Keys.Next && e.KeyCode != Keys.Prior && e.KeyCode != Keys.Tab && e.KeyCode != Keys.Enter && e.KeyCode != Keys.ControlKey && e.KeyCode != Keys.F11)
                {
                    bConFocus = false;
                    EventEditDataBeginFire();
                    textbox.Visible = true;
                    textbox.Focus();
                    textbox.SelectAll();
                    if (!textbox.ReadOnly)
                    {
                        textbox.Text = "";
                    }
                    return;
                }
                // The same rule applies to the combo box. The key is not consumed here;
                // bComboCharPending makes OnKeyPress forward its character.
                if (Controls.Contains(combobox) && combobox.Visible != true && e.KeyCode != Keys.Escape && e.KeyCode != Keys.Up && e.KeyCode != Keys.Down && e.KeyCode != Keys.Left && e.KeyCode != Keys.Home && e.KeyCode != Keys.End && e.KeyCode != Keys.Right && e.KeyCode != Keys.Next && e.KeyCode != Keys.Prior && e.KeyCode != Keys.Tab && e.KeyCode != Keys.Enter && e.KeyCode != Keys.ControlKey && e.KeyCode != Keys.F11)
                {
                    bConFocus = false;
                    combobox.Visible = true;
                    combobox.Focus();
                    bComboCharPending = true;
                    return;
                }
                // Enter without Alt either moves to the next cell (bEnterToNext, when NextCell
                // succeeds) or moves down one row. It does nothing when bEnterDisabled is set or
                // the list is empty.
                if (e.KeyCode == Keys.Enter && e.Alt == false)
                {
                    if (bEnterDisabled) return;
                    if (Items.Count == 0)
                    {
                        return;
                    }
                    int oldpos = selectCol;
                    if (!bEnterToNext || !NextCell(true, false, true))
                    {
                        int i = selectLine;
                        // Stays on the last row instead of going past it. A selection of -1 is
                        // moved to row 0.
                        if (selectLine < Items.Count - 1)
                        {
                            selectLine++;
                        }
                        if (i < 0) selectLine = 0;
                        if (!bVisAllItem)
                        {
                            // When not every item is shown, GetSelectLineAct picks the row to land
                            // on, starting from the old row i.
                            selectLine = GetSelectLineAct(i, 1, true);
                        }
                        if (i != selectLine || oldpos != selectCol)
                            CellChangeFire();
                        if (oldpos != selectCol)
                        {
                            HScrollAuto();
                        }
                        // If ScrollAuto returns false, only the old and new rows are repainted.
                        if ((i != selectLine) && !ScrollAuto(selectLine, false, false))
                        {
                            InvalidateItem(i); //paint Begin
                            InvalidateItem(selectLine);
                        }
                        CheckControl(selectLine, selectCol);
                        
                    }
                }
                // Space toggles a checkbox or check-label cell of the selected cell. It needs a
                // selected row and column and a list that is not read-only.
                if (e.KeyCode == Keys.Space && selectLine > -1 && selectCol > -1 && columns.Count > selectCol && !bReadOnly)
                {
                    if ((columns[selectCol].CellType) == CellType.CheckBox)
                    {
                        int j;
                        // A checked cell is unchecked (0) and an unchecked one is checked (1).
                        if (Items[selectLine].SubItems[selectCol].CheckNumber())
                        {
                            j = 0;
                        }
                        else
                        {
                            j = 1;
                        }
                        int checknumber = -1;
                        if (j == 0)
                        {
                            if (CheckBoxNumber == true)
                            {
                                // In number mode, the old number is kept so that CheckReduceNumber
                                // can renumber after the uncheck. Text that does not parse counts
                                // as int.MaxValue.
                                if (!int.TryParse(Items[selectLine].SubItems[selectCol].Text, out checknumber))
                                {
                                    checknumber = int.MaxValue;
                                }
                            }
                        }
                        else
                        {
                            if (CheckBoxNumber == true)
                            {
                                // In number mode, checking stores the value from CheckNextNumber
                                // instead of 1.
                                j = CheckNextNumber(selectCol);
                            }
                        }
                        // The cell is written and repainted only when DataCorrect accepts the new
                        // value, and renumbering happens only after that.
                        if (DataCorrect(j.ToString(), j))
                        {
                            Items[selectLine].SubItems[selectCol].Text = j.ToString();
                            InvalidateItem(selectLine);
                            if (CheckBoxNumber == true && checknumber > -1)
                            {
                                CheckReduceNumber(selectCol, checknumber);
                            }
                        }

                    }
                    // A check-label cell holds one digit per combo entry. selectColTemp is a
                    // 1-based position from the left, and 0 means no sub-box is chosen.
                    if (((columns[selectCol].CellType) == CellType.CheckLabel) && (selectColTemp != 0))
                    {
                        string strcell = Items[selectLine].SubItems[selectCol].Text;
                        // Left-pads with zeros to one digit per entry. Example: 4 entries and text
                        // "101" give "0101". selectColTemp 2 then gives selectCell 4 - 2 = 2 and
                        // toggles character index 1.
                        strcell = strcell.PadLeft(columns[selectCol].ComboList.Count, '0');
                        int selectCell = columns[selectCol].ComboList.Count - selectColTemp;

                        // Sub-boxes whose combo entry has empty text cannot be toggled.
                        if (columns[selectCol].ComboList[selectCell].Text != "")
                        {
                            string strnumber = "1";
                            if (CheckNumber(strcell, selectColTemp - 1))
                            {
                                strnumber = "0";
                            }
                            // Replaces the one digit, then strips leading zeros. An all-zero
                            // result is stored as "0", so "0001" is stored as "1".
                            strcell = strcell.Remove(selectColTemp - 1, 1);
                            strcell = strcell.Insert(selectColTemp - 1, strnumber);
                            strcell = strcell.TrimStart('0');
                            if (strcell.Length == 0)
                                strcell = "0";
                            if (DataCorrect(strcell, 11))
                            {
                                Items[selectLine].SubItems[selectCol].Text = strcell;
                                InvalidateItem(selectLine);
                            }
                        }
                    }
                }
                // Up moves one row, but never above row 0.
                if (e.KeyCode == Keys.Up && selectLine > 0)
                {
                    int oldpos = selectLine;
                    selectLine--;
                    if (!bVisAllItem)
                    {
                        selectLine = GetSelectLineAct(selectLine, 0, false);
                    }

                    CellChangeFire();
                    if (!ScrollAuto(selectLine, false, false))
                    {
                        InvalidateItem(oldpos); //paint Begin
                        InvalidateItem(selectLine);
                    }
                    CheckControl(selectLine, selectCol);
                }
                // Down moves one row, but never past the last row. A selection of -1 goes to row
                // 0.
                if (e.KeyCode == Keys.Down && selectLine < Items.Count - 1)
                {
                    int oldpos = selectLine;
                    selectLine++;
                    if (oldpos < 0) selectLine = 0;
                    if (!bVisAllItem)
                    {
                        selectLine = GetSelectLineAct(selectLine, 0, true);
                    }
                    CellChangeFire();
                    if (!ScrollAuto(selectLine, false, false))
                    {
                        InvalidateItem(oldpos); //paint Begin
                        InvalidateItem(selectLine);
                    }
                    CheckControl(selectLine, selectCol);
                }
                if (e.KeyCode == Keys.Left)
                {
                    NextCell(false, false, false);
                }
                if (e.KeyCode == Keys.Right)
                {
                    NextCell(true, false, false);
                }
                // Page Down without Ctrl moves lineNumber - 1 rows. Example: lineNumber 10, row 5
                // and 12 items give 14, which is out of range, so the selection is clamped to row
                // 11.
                if (e.KeyCode == Keys.Next && e.Control == false)
                {
                    if (selectLine < Items.Count - 1)
                    {
                        int oldpos = selectLine;

                        if (bVisAllItem)
                        {
                            if (selectLine + (lineNumber - 1) < Items.Count)
                            {
                                selectLine = selectLine + (lineNumber - 1);
                            }
                            else
                            {
                                selectLine = Items.Count - 1;
                            }
                        }
                        else
                        {
                            selectLine = GetSelectLineAct(oldpos, (lineNumber - 1), true);
                        }
                        CellChangeFire();
                        if (!ScrollAuto(selectLine, false, false))
                        {
                            InvalidateItem(oldpos); //paint Begin
                            InvalidateItem(selectLine);
                        }
                        CheckControl(selectLine, selectCol);
                    }
                }
                // Page Up mirrors Page Down. Row 5 with lineNumber 10 gives -4, which is clamped
                // to row 0.
                if (e.KeyCode == Keys.Prior && e.Control == false)
                {
                    if (selectLine > 0)
                    {
                        int oldpos = selectLine;

                        if (bVisAllItem)
                        {
                            if (selectLine - (lineNumber - 1) > 0)
                            {
                                selectLine = selectLine - (lineNumber - 1);
                            }
                            else
                            {
                                selectLine = 0;
                            }
                        }
                        else
                        {
                            selectLine = GetSelectLineAct(oldpos, (lineNumber - 1), false);
                        }
                        CellChangeFire();
                        if (!ScrollAuto(selectLine, false, false))
                        {
                            InvalidateItem(oldpos); //paint Begin
                            InvalidateItem(selectLine);
                        }
                        CheckControl(selectLine, selectCol);
                    }
                }
                // Ctrl+Home goes to the first row, or the first acceptable one when not all items
                // are shown. Home alone moves within the row through NextCell.
                if (e.KeyCode == Keys.Home)
                {
                    if (e.Control == true)
                    {
                        if (selectLine != 0)
                        {
                            int oldpos = selectLine;
                            selectLine = 0;
                            if (!bVisAllItem)
                            {
                                selectLine = GetSelectLineAct(0, 0, true);
                            }
                            CellChangeFire();
                            if (!ScrollAuto(selectLine, false, false))
                            {
                                InvalidateItem(oldpos); //paint Begin
                                InvalidateItem(selectLine);
                            }
                            CheckControl(selectLine, selectCol);
                        }
                    }
                    else
                    {
                        NextCell(false, true, false);
                    }
                }
                // Ctrl+End goes to the last row. End alone moves within the row through NextCell.
                if (e.KeyCode == Keys.End)
                {
                    if (e.Control == true)
                    {
                        if (selectLine != (Items.Count - 1))
                        {
                            int oldpos = selectLine;
                            selectLine = Items.Count - 1;
                            if (!bVisAllItem)
                            {
                                selectLine = GetSelectLineAct(Items.Count - 1, 0, false);
                            }
                            CellChangeFire();
                            if (!ScrollAuto(selectLine, false, false))
                            {
                                InvalidateItem(oldpos); //paint Begin
                                InvalidateItem(selectLine);
                            }
                            CheckControl(selectLine, selectCol);
                        }
                    }
                    else
                    {
                        NextCell(true, true, false);
                    }
                }
            }
            catch
            {
            }
            // Runs after the try/catch, so the base handler still sees the key even when the
            // handling above threw.
            base.OnKeyDown(e);
        }
        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
        }
        /// <summary>
        /// Copies the whole back buffer to the screen, then draws the column-resize guide line over
        /// it. bPaint records that a paint has happened.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            bPaint = true;
            e.Graphics.DrawImage(bitmapBuffer, 0, 0);
            if (bMouseMove && mouseMovePos != 0)
            {
                // Follows the pointer unless that would put it within 2 px of mouseMovePos -
                // getControlWidth. Example: mouseMovePos 200 and getControlWidth 60 draw at X 150
                // for a pointer at 150, but at 142 for a pointer at 130.
                if ((getControlWidth + mousePoint.X - mouseMovePos) > 2)
                {
                    e.Graphics.DrawLine(penControl, mousePoint.X, heightMain, mousePoint.X, ClientSize.Height);
                }
                else
                {
                    e.Graphics.DrawLine(penControl, mouseMovePos - getControlWidth + 2, heightMain, mouseMovePos - getControlWidth + 2, ClientSize.Height);
                }
            }
            base.OnPaint(e);
        }
        /// <summary>
        /// Left empty on purpose, because OnPaint covers the client area from bitmapBuffer, which
        /// is created at the control's full size.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        /// <summary>
        /// Work is done only when the size really changed, which oldWidth and oldHeight track.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            if (oldWidth != Width || oldHeight != Height)
            {
                oldWidth = Width;
                oldHeight = Height;
                // The old buffer and its Graphics are disposed before new ones are made at the new
                // size, so a buffer of the wrong size is never drawn.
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
                // Keeps the control at least 10×10 px.
                if (Width < 10)
                {
                    Width = 10;
                }
                if (Height < 10)
                {
                    Height = 10;
                }
                // Before bCreate is set, the buffer stays null after a resize.
                if (bCreate)
                {
                    bitmapBuffer = new Bitmap(Width, Height);
                    graphicsBuffer = Graphics.FromImage(bitmapBuffer);
                }
                SetLineNumber();
                if (hScrollBar != null)
                    hScrollBar.Bounds = new Rectangle(widthMain, Height - scrollsize - rowgotoHeightVis, this.ClientSize.Width - scrollWidth - widthMain, scrollsize);
                if (vScrollBar != null)
                {
                    int y = 0;
                    if (bVisCaption)
                    {
                        y = lineHeightCap;
                    }
                    // The vertical bar starts below the caption when one is shown. When
                    // ScrollBarVTop is false it starts at heightMain instead, and this overrides
                    // the caption offset.
                    if (!ScrollBarVTop)
                    {
                        y = heightMain;
                    }
                    vScrollBar.Bounds = new Rectangle(Width - scrollsize, y, scrollsize, Height - y - scrollHeight - rowgotoHeightVis);
                    // After the vertical bar is placed, the content length and the scroll bar
                    // settings are recalculated for the new height.
                    MeasFullLengthChange();
                    ScrollBarOptions(true);
                }
                if (panelRowGoto != null && textboxRowGoto != null)
                {
                    // Pins the row-goto panel to the bottom edge, full width, as tall as its
                    // textbox.
                    panelRowGoto.Bounds = new Rectangle(0, Height - textboxRowGoto.Height, Width, textboxRowGoto.Height);
                }
                // Runs the base resize before repainting everything with the new layout.
                base.OnResize(e);
                InvalidateAll();
            }
        }
        public delegate void CancelDataEventHandler(object sender, string value, int id, int row, int col, CancelEventArgs e);
        public delegate void EventClickOnColumnDelegate(object sender, int changedcol);
        public delegate void EventColWidthChangedDelegate(object sender, int changedcol);

        /// <summary>
        /// Disposes the components container (when there is one) on an explicit dispose, then the
        /// base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Creates the components container and sets DPI-based auto scaling.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        }
    }
}
