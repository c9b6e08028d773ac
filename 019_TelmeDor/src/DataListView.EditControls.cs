/*
 * Keeps a list control's rows, column layout and in-cell editors in step. Assigning a
 * BindingSource copies each bound row's values into Items as subitem text, reusing and trimming
 * existing items, and then refreshes scrolling and painting. Setting Font recomputes line heights,
 * header sizes and widths. CheckControl lays a NumericTextBox or a drop-down ComboBox over the
 * selected cell, chosen by the column's CellType, or removes both when no cell is selected. The
 * editors' key and focus handlers validate input through the eValid handler and write accepted
 * text back to the selected cell. The helper methods measure column offsets, total scroll width,
 * visible line counts and hidden rows, and trim text with an ellipsis to fit a width.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Data;

namespace TelmeDor
{
    public partial class DataListView : TouchEventControl
    {
        #region ###### Public Members ######

        /// <summary>
        /// DataBinding a table or list to the control
        /// </summary>
        public object DataSource
        {
            get
            {
                return bsource;
            }
            set
            {
                // Only null or a BindingSource is accepted; any other value is ignored without an
                // exception and leaves rows and editors as they were.
                if (value == null || value.GetType() == typeof(BindingSource))
                {
                    if (value == null)
                        bsource = null;
                    else
                        bsource = (BindingSource)value;

                    // Any open editor is ended, raising the edit-end event, and removed before the
                    // rows under it are rewritten.
                    if (Controls.Contains(textbox))
                    {
                        EventEditDataEndFire();
                        Controls.Remove(textbox);
                    }

                    if (Controls.Contains(combobox))
                    {
                        EventEditDataEndFire();
                        Controls.Remove(combobox);
                    }
                    if (bsource != null)
                    {
                        //sort data in items
                        for (int i = 0; i < bsource.Count; i++)
                        {
                            // Items are reused by position; a new empty item is appended only when
                            // the source has more rows than there are items.
                            if (Items.Count < i + 1)
                                Items.Add(new DataListViewItem());
                            // a table row gives its fields, any other list item its properties
                            object[] values = bsource[i] is DataRowView ? ((DataRowView)bsource[i]).Row.ItemArray
                                : bsource.GetItemProperties(null).Cast<PropertyDescriptor>().Select(p => p.GetValue(bsource[i])).ToArray();
                            // Existing subitems are overwritten and missing ones appended;
                            // subitems past values.Length are left as they were, so an item keeps
                            // older extra cells when the new row has fewer fields.
                            for (int x = 0; x < values.Length; x++)
                            {
                                if (Items[i].SubItems.Count > x)
                                    Items[i].SubItems[x].Text = Convert.ToString(values[x]);
                                else
                                    Items[i].SubItems.Add(Convert.ToString(values[x]));
                            }
                            // When idIndex points at an existing cell, the item's own Text takes
                            // that cell's text, e.g. idIndex 2 copies the third field.
                            if (idIndex > -1 && Items[i].SubItems.Count> idIndex)
                                Items[i].Text = Items[i].SubItems[idIndex].Text;
                        }
                        // Surplus items are removed from the end, e.g. 5 items and 3 source rows
                        // remove index 4 and then index 3; an empty source clears everything.
                        if (bsource.Count == 0)
                        {
                            if (Items.Count > 0)
                                Items.Clear();
                        }
                        else if (bsource.Count < Items.Count)
                        {
                            for (int i = Items.Count - 1; i + 1 > bsource.Count; i--)
                                Items.RemoveAt(i);
                        }
                    }
                    else
                    {
                        if (Items.Count > 0)
                            Items.Clear();
                    }
                    // After every accepted assignment, including null, scroll bars are
                    // recalculated and the whole control is repainted.
                    ScrollBarOptions(true);
                    InvalidateAll();

                }
            }
        }
        public override Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                // The new font is compared with fontColumn, the caption font built from the last
                // accepted font, so an unchanged font skips all the measuring below.
                if (fontColumn.Name != value.Name || fontColumn.Size != value.Size || fontColumn.Style != value.Style)
                {
                    base.Font = value;

                    // lineHeightReal is the measured text height and a row gets 5 pixels more,
                    // e.g. 16 measured gives lineHeight 21.
                    lineHeightReal = (int)graphicsBuffer.MeasureString("Wy", Font).Height; ;
                    lineHeight = lineHeightReal + 5;
                    // iGroundW is the pixel width of "..." in the row font; CutText uses it as the
                    // room an ellipsis needs.
                    iGroundW = Convert.ToInt32(graphicsBuffer.MeasureString("...", Font).Width);
                    // lineHeightCap keeps the natural row height for the caption row before
                    // lineHeight is raised by either minimum below.
                    lineHeightCap = lineHeight;
                    // A positive iDefaultLineHeight is the floor for row height and takes
                    // precedence; HeightMinValue is used only when iDefaultLineHeight is not
                    // positive.
                    if (iDefaultLineHeight > 0)
                    {
                        if (lineHeight < iDefaultLineHeight)
                            lineHeight = iDefaultLineHeight;
                    }
                    else if (HeightMinValue > 0 && lineHeight < HeightMinValue)    // set height with default value
                        lineHeight = HeightMinValue;

                    // The previous caption font is disposed before it is replaced so its handle is
                    // released.
                    if (fontColumn != null)
                        fontColumn.Dispose();
                    fontColumn = new System.Drawing.Font(Font.Name, Font.Size, Config.FontStyleText);

                    // heightMain is the height of the header area: one line, or caption plus line
                    // when captions show, plus 10 for thick columns; e.g. 21 + 21 + 10 = 52.
                    heightMain = lineHeight;
                    if (bVisCaption)
                        heightMain = lineHeightCap + lineHeight;
                    if (bColumnThick)
                        heightMain += 10;
                    // offsThick insets the editors by 2 pixels top and bottom when the frame is
                    // thick.
                    if(bThickFrame)
                        offsThick=2;
                    else
                        offsThick = 0;

                    // Line count depends on heightMain, and the total scroll width depends on the
                    // row header and check widths, so these calls keep this order before the
                    // scroll bars are set.
                    SetLineNumber();
                    MeasRowWidth();
                    MeasCheckWidth();
                    ReCalculateItems(0);
                    ScrollBarOptions(true);
                    InvalidateAll();
                }
            }
        }
        #endregion

        #region measure width

        /// <summary>
        /// Sets widthMain, the row-header width, from the widest row text strMaxText plus 4 pixels
        /// with a 30 pixel minimum; nothing changes while row headers are hidden.
        /// </summary>
        private void MeasRowWidth()
        {
            if (bRowVis)  //if rows is visible
            {
                int maxwidth = 30;
                if (graphicsBuffer != null && strMaxText.Length > 0)
                    maxwidth = Convert.ToInt32(graphicsBuffer.MeasureString(strMaxText, Font).Width) + 4;
                if (maxwidth < 30)
                    maxwidth = 30;
                // With row images an empty strMaxText drops the text part to 0, so only the image
                // width counts.
                if (bRowsImageVis)
                {
                    if (strMaxText.Length == 0)
                        maxwidth = 0;
                    // In square mode 32 is added; any surplus over HeightOneItem becomes
                    // iRowsImageWidth and is added back below, e.g. 50 + 32 = 82 with
                    // HeightOneItem 30 gives iRowsImageWidth 52 and width 82. Without a surplus
                    // the previous iRowsImageWidth is added on top.
                    if (RowHeadersTextSquare)   // +square
                    {
                        maxwidth += 32;
                        int dif = maxwidth - HeightOneItem;
                        if (dif > 0)
                        {
                            iRowsImageWidth = dif;
                            maxwidth -= iRowsImageWidth;
                        }
                    }
                    maxwidth += iRowsImageWidth;
                }
                // Repaints only when the width actually changed and painting is enabled.
                if (maxwidth != widthMain)
                {
                    widthMain = maxwidth;
                    if (bPaint)
                        InvalidateAll();
                }
            }
        }
        /// <summary>
        /// checkwidth is the width each ComboList entry of a CheckLabel column adds: the wider of
        /// two sample strings in the caption font plus 4, never below 18.
        /// </summary>
        private void MeasCheckWidth()
        {
            float tmwWidth = graphicsBuffer.MeasureString("TMW", fontColumn).Width;
            float mrwWidth = graphicsBuffer.MeasureString("MRW", fontColumn).Width;
            if (mrwWidth > tmwWidth)
                tmwWidth = mrwWidth;
            checkwidth = Convert.ToInt32(tmwWidth) + 4;
            if (checkwidth < 18)
                checkwidth = 18;
        }
        #endregion
        #region Event datachane
        /// <summary>
        /// Lets the eValid handler check a new value for the selected cell; with no handler the
        /// value is accepted, and a handler rejects it by setting Cancel.
        /// </summary>
        private bool DataCorrect(string value, int id)
        {
            CancelEventArgs eval = new CancelEventArgs();
            if (eValid != null)
            {
                eValid(this, value, id, selectLine, selectCol, eval);
            }
            return !eval.Cancel;
        }
        /// <summary>
        /// Same check for an explicitly given row and column instead of selectLine and selectCol.
        /// </summary>
        private bool DataCorrect(string value, int id, int row, int col)
        {
            CancelEventArgs eval = new CancelEventArgs();
            if (eValid != null)
            {
                eValid(this, value, id, row, col, eval);
            }
            return !eval.Cancel;
        }
        #endregion
        #region Create columns
        /// <summary>
        /// Add a DataColumnItem to DataListView
        /// </summary>
        public int AddButton(DataColumnItem data)
        {
            // The column is appended before captioning, so the generated caption uses its index,
            // e.g. index 2 becomes "Columns3"; only visible columns with empty text get one, and
            // widths below minCellwidth are raised.
            columns.Add(data);
            int i = columns.Count - 1;
            if (data.Text.Length == 0 && data.Visible)
                data.Text = "Columns" + (i + 1);
            if (data.Width < minCellwidth)
                data.Width = minCellwidth;
            ReCalculateItems(i);
            ScrollBarOptions(true);
            return i;
        }
        /// <summary>
        /// Add a simple column with text as DataColumnItem to DataListView
        /// </summary>
        /// <param name="text">caption of the column</param>
        public int AddButton(string text)
        {
            // Unlike the overload above, the caption is taken as given and the width is clamped
            // before the column is added.
            DataColumnItem data = new DataColumnItem();
            data.Text = text;
            if (data.Width < minCellwidth)
                data.Width = minCellwidth;
            columns.Add(data);
            int i = columns.Count - 1;
            ReCalculateItems(i);
            ScrollBarOptions(true);
            return i;
        }
        #endregion
        /// <summary>Sets the selected cell's text; a row that lacks the cell gets empty cells up to it.</summary>
        private void SetSelectedCellText(string text)
        {
            // A row with fewer cells is padded with empty ones, e.g. 2 cells and selectCol 4 adds
            // cells 2, 3 and 4 before setting cell 4; selectLine must be a valid item index.
            for (int i = Items[selectLine].SubItems.Count; i <= selectCol; i++)
                Items[selectLine].SubItems.Add("");
            Items[selectLine].SubItems[selectCol].Text = text;
        }
        #region textbox control
        /// <summary>
        /// Font owned by this control for the zoomed text box; each replacement disposes the
        /// previous one.
        /// </summary>
        private Font textboxZoomFont;
        /// <summary>
        /// Shows the editor that fits cell (row, col) and removes the other; a negative row or
        /// column ends and removes both editors.
        /// </summary>
        private void CheckControl(int row, int col)
        {
            if (row < 0 || col < 0)// if no row is selected
            {
                // Errors while tearing the editors down are swallowed, and the method returns
                // without showing any editor.
                try
                {
                    if (textbox != null && Controls.Contains(textbox))
                    {
                        // Focus is moved to the list before removing a focused editor, and
                        // restored afterwards if removal still took it away.
                        if (textbox.Focused)
                            this.Focus();
                        EventEditDataEndFire();
                        textbox.Visible = false;
                        bool hadFocus = this.Focused; 
                        Controls.Remove(textbox);
                        if (hadFocus && !this.Focused)
                            this.Focus();
                    }
                    if (combobox != null && Controls.Contains(combobox))
                    {
                        if (combobox.Focused)
                            this.Focus();
                        combobox.Visible = false;
                        bool hadFocus = this.Focused; 
                        Controls.Remove(combobox);
                        if (hadFocus && !this.Focused)
                            this.Focus();
                        // listID maps combo item positions to item IDs, so it is emptied together
                        // with the combo box.
                        listID.Clear();
                    }
                }
                catch
                { }
                return;
            }
            bool visibletb = false;
            bool visiblecombobox = false;
            // Editors appear only in multi-column mode, when bClickIsColumn is not set and the
            // column index exists.
            if (ishowOnlyOneColumn < 0 && !bClickIsColumn && columns!=null && columns.Count > col)
            {
                // a combo column that carries the text box's flag list (only True/False words) is edited in the text box
                bool bFlags = columns[col].ComboList != null && columns[col].ComboList.Count > 0 &&
                    columns[col].ComboList.TrueForAll(x => x.Text.ToLower() == "true" || x.Text.ToLower() == "false");
                // ComboBox columns without the flag list, and every ComboList column, use the
                // drop-down; TextBox columns and flag-list ComboBox columns use the text box.
                if ((columns[col].CellType == CellType.ComboBox && !bFlags) || columns[col].CellType == CellType.ComboList)
                    visiblecombobox = true;
                if (columns[col].CellType == CellType.TextBox || (columns[col].CellType == CellType.ComboBox && bFlags))
                    visibletb = true;
            }
            // A row past the last item gets no editor, which also keeps the Items[row] lookups
            // below in range.
            if (row >= Items.Count)
            {
                visiblecombobox = false;
                visibletb = false;
            }

            //calc
            int colloc = 0;
            // colloc is the column's left edge in content pixels, including the row-header width.
            if(columns.Count>col)
                colloc = GetItemLocation(col);
            int offset = 0;
                if (row >= 0 && (visibletb|| visiblecombobox))
                    offset = GetHideLinesCount(row);
            #region textbox
            if ( visibletb )
            {
                // The text box is created once and reused; handlers are attached only here so they
                // are never added twice.
                if (textbox == null)
                {
                    textbox = new NumericTextBox();
                    textbox.SuspendLayout();
                    textbox.Name = "textbox";
                    textbox.Font = this.Font;
                    textbox.KeyDown += new KeyEventHandler(textbox_KeyDown);
                    textbox.KeyUp += new KeyEventHandler(textbox_KeyUp);
                    textbox.TextChanged += new EventHandler(textbox_TextChanged);
                    textbox.GotFocus += new EventHandler(textbox_GotFocus);
                    textbox.LostFocus += new EventHandler(textbox_LostFocus);
                    textbox.Enter += new EventHandler(textbox_Enter);
                    textbox.EventSendCalc += new EventHandler(textbox_EventSendCalc);
                    textbox.AutoSize = false;
                    textbox.ResumeLayout();
                }
                //textbox properties for updating
                textbox.Font = this.Font;
                if (textbox.Focused && bPaint)
                    this.Focus();

                textbox.Visible = false;
                textbox.BackColor = SystemColors.Window;
                // The first five ComboList entries switch keypad options by position, "true" in
                // any case enabling one; entries not present keep the defaults false, true, true,
                // false, false. A list of True, False enables AllEnabled, disables the decimal key
                // and keeps the rest at their defaults.
                if (columns[col].ComboList != null)
                {
                    int i = 0;
                    bool[] keyEnabled = { false, true, true, false, false };// dec,     neg,     add,   hash
                    for (i = 0; i < columns[col].ComboList.Count; i++)
                    {
                        if (i >= keyEnabled.Length)
                            break;
                        keyEnabled[i] = false;
                        if (columns[col].ComboList[i].Text.ToLower() == "true")
                            keyEnabled[i] = true;
                    }
                    textbox.AllEnabled = keyEnabled[0];
                    textbox.VisibleDecimal = keyEnabled[1];
                    textbox.VisibleNegative = keyEnabled[2];
                    textbox.VisibleIncrement = keyEnabled[3];
                    textbox.VisibleHashMark = keyEnabled[4];
                }

                // bChEnable is off while the cell text is loaded, and bChText is reset afterwards,
                // so only typing by the user counts as a change that Return commits.
                bChEnable = false;
                textbox.ReadOnly = bReadOnly;
                if (Items[row].SubItems.Count > col)
                    textbox.Text = Items[row].SubItems[col].Text;
                else
                    textbox.Text = "";
                bChEnable = true;
                bChText = false;
                // The box sits at the column's scrolled x and the row's visible line; its height
                // is lineHeight minus both insets, e.g. 21 - 2 * 2 = 17.
                textbox.Bounds = new Rectangle(colloc - hscrollValue, (row - vscrollValue - offset) * lineHeight + heightMain + offsThick,
                    columns[col].Width ,  lineHeight - offsThick*2);

                // When a minimum or default height makes rows taller than the font needs, the text
                // is either zoomed or vertically centred; EM_GETRECT reads the box's current
                // formatting rectangle.
                if (HeightMinValue > 0 || iDefaultLineHeight > 0)
                {
                    WinCEAPI.RECT rect = new WinCEAPI.RECT();
                    WinCEAPI.SendMessage(textbox.Handle, WinCEAPI.EM_GETRECT, IntPtr.Zero, ref rect);
                    // Zoom mode keeps one line and, when the box has spare height over its
                    // preferred height, sets a font sized half the box height times
                    // Config.ScaleDPI, e.g. height 40 gives size 20 * ScaleDPI.
                    if (btextzoom)
                    {
                        textbox.Multiline = false;
                        int hdif = textbox.Height - textbox.PreferredHeight;
                        rect.Top = 1 + hdif / 2;
                        rect.Bottom = rect.Bottom + hdif / 2;
                        if (hdif > 0)
                        {
                            // The new zoom font is assigned before the old one is disposed, so the
                            // text box never holds a disposed font.
                            Font oldZoomFont = textboxZoomFont;
                            textboxZoomFont = new Font(textbox.Font.Name, (textbox.Height / 2) * Config.ScaleDPI);
                            textbox.Font = textboxZoomFont;
                            if (oldZoomFont != null)
                                oldZoomFont.Dispose();
                        }
                    }
                    else
                    {
                        // The text height follows the font; recttop is the top that centres it,
                        // e.g. box height 30 and text height 16 give round(12 / 2.0) = 6.
                        int textHeight = rect.Bottom - rect.Top;
                        if (textbox.Font.Height != textHeight)
                            textHeight = textbox.Font.Height;
                        int recttop = Convert.ToInt32((textbox.Height - 2 - textHeight) / 2.0);
                        // A new rectangle is sent only when the current top differs, placing the
                        // text from recttop - 1 down over textHeight pixels and across the column
                        // width minus 2.
                        if (rect.Top + 1 != recttop)
                        {
                            textbox.Multiline = true;   //dont exchange this order
                            rect.Top = recttop - 1;
                            rect.Left = 0;
                            rect.Bottom = rect.Top + textHeight;
                            rect.Right = columns[col].Width - 2;
                            WinCEAPI.SendMessageRefRect(textbox.Handle, 0xB3, 0, ref rect);
                        }
                    }
                }

                // The control is added only once; later calls just move and refill it.
                if (!Controls.Contains(textbox))
                    Controls.Add(textbox);
            }
            else if (Controls.Contains(textbox))
            {
                // The cell needs no text box, so an open one is ended and removed, keeping focus
                // on the list as in the teardown above.
                if (textbox.Focused)
                    this.Focus();
                EventEditDataEndFire();
                textbox.Visible = false;
                bool hadFocus = this.Focused; 
                Controls.Remove(textbox);
                if (hadFocus && !this.Focused)
                    this.Focus();
            }
            #endregion
            #region combobox
            if ( visiblecombobox )
            {
                // The combo box is created once; its owner-draw choice and heightOffsCombo are
                // fixed at that moment.
                if (combobox == null)
                {
                    combobox = new ComboBox();
                    combobox.SuspendLayout();
                    combobox.Font = this.Font;
                    combobox.DropDownStyle = ComboBoxStyle.DropDownList;
                    combobox.KeyDown += new KeyEventHandler(combobox_KeyDown);
                    combobox.KeyUp += new KeyEventHandler(combobox_KeyUp);
                    combobox.GotFocus += new EventHandler(combobox_GotFocus);
                    combobox.LostFocus += new EventHandler(combobox_LostFocus);
                    combobox.SelectedIndexChanged += new EventHandler(combobox_SelectedIndexChanged);
                    // Owner drawing is wired only when the row height differs from the natural
                    // lineHeightReal + 5, that is when a minimum or default height changed it.
                    if (lineHeight != lineHeightReal + 5)
                    {
                        combobox.MeasureItem += new MeasureItemEventHandler(Combobox_MeasureItem);
                        combobox.DrawMode = DrawMode.OwnerDrawFixed;
                        combobox.DrawItem += new DrawItemEventHandler(Combobox_DrawItem);
                    }
                    // heightOffsCombo is the combo's chrome above its item height, reduced by 2
                    // when over 4; e.g. preferred 25 and item 17 give 8, then 6, so lineHeight 21
                    // yields ItemHeight 15.
                    heightOffsCombo = combobox.PreferredHeight - combobox.ItemHeight;
                    if (heightOffsCombo > 4)
                        heightOffsCombo -= 2;
                    combobox.IntegralHeight = false;
                    combobox.MaxDropDownItems = 8;
                    combobox.ResumeLayout();
                }

                // The list is refilled between BeginUpdate and EndUpdate so the combo box redraws
                // once.
                combobox.BeginUpdate();

                combobox.Font = this.Font;
                combobox.Height = lineHeight - offsThick * 2;
                combobox.ItemHeight = lineHeight - heightOffsCombo;
                combobox.Visible = false;
                bChEnable = false;
                combobox.Enabled = !bReadOnly;
                // Items and listID are refilled in step, so listID[k] is the ID of combo item k.
                combobox.Items.Clear();
                listID.Clear();
                // selComboList is kept for drawing item images and for the width calculation.
                selComboList = columns[col].ComboList;
                if (columns[col].ComboList != null)
                {
                    foreach (DataComboListItem item in columns[col].ComboList)
                    {
                        combobox.Items.Add(item.Text);
                        listID.Add(item.ID);
                    }
                }
                int maxwidth = CalcComboMaxWidth(combobox);
                // bChEnable is still off, so a SelectedIndexChanged raised by setting the text
                // does not write back to the cell.
                if (Items[row].SubItems.Count > col)
                    combobox.Text = Items[row].SubItems[col].Text;
                else
                    combobox.Text = "";
                bChEnable = true;
                combobox.Bounds = new Rectangle(colloc - hscrollValue, (row - vscrollValue - offset) * lineHeight + heightMain + offsThick, 
                    columns[col].Width, lineHeight - offsThick*2);

                // The drop-down is never narrower than the column.
                if (maxwidth < columns[col].Width)
                    maxwidth = columns[col].Width;
                combobox.DropDownWidth = maxwidth;

                combobox.EndUpdate();

                if (!Controls.Contains(combobox))
                    Controls.Add(combobox);
            }
            else if (Controls.Contains(combobox))
            {
                // The cell needs no drop-down, so an open one is hidden and removed and its ID
                // list emptied.
                if (combobox.Focused)
                    this.Focus();
                combobox.Visible = false;
                bool hadFocus = this.Focused; 
                Controls.Remove(combobox);
                if (hadFocus && !this.Focused)
                    this.Focus();
                listID.Clear();
            }
            #endregion

        }
        /// <summary>
        /// Control the combox listing
        /// </summary>
        private void Combobox_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Draws one drop-down entry: optional image, then vertically centred text; index -1
            // (no item) draws nothing.
            if (e.Index < 0)
                return;
            object item = ((ComboBox)sender).Items[e.Index];
            int imageheight = ((ComboBox)sender).ItemHeight;

            e.DrawBackground();

            // Create the text brush.
            using (Brush br = new SolidBrush(e.ForeColor))
            {
                // Fill your item position information in the variables below
                Rectangle bounds = e.Bounds;
                int inflateValue = bounds.Y;
                bounds = new Rectangle(bounds.X, inflateValue, bounds.Width, bounds.Height - (inflateValue - bounds.Y));
                // Draw the text accounting for the text alignment you require
                using (var format = new StringFormat())
                {
                    format.LineAlignment = StringAlignment.Center;
                    format.Alignment = StringAlignment.Near;
                    format.FormatFlags = StringFormatFlags.NoWrap | StringFormatFlags.NoClip;

                    e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
                    // An entry with an image gets a square of item-height size at the left, and
                    // its text is shifted right by that amount.
                    if (selComboList != null && selComboList.Count > e.Index && selComboList[e.Index].Image != null)
                    {
                        e.Graphics.DrawImage(selComboList[e.Index].Image, e.Bounds.X, e.Bounds.Y,
                                imageheight, imageheight);
                        bounds.X += imageheight;
                    }
                    e.Graphics.DrawString(item.ToString(), ((ComboBox)sender).Font, br, bounds, format);
                }
            }
            // Finish
            e.DrawFocusRectangle();
        }
        /// <summary>
        /// Item height comes from iDefaultLineHeight when positive, otherwise HeightMinValue; when
        /// HeightMinValue is below 1 the measured text height wins even over iDefaultLineHeight.
        /// The width is the measured text width, replacing the initial 260.
        /// </summary>
        private void Combobox_MeasureItem(object sender, MeasureItemEventArgs e)
        {
            if (e.Index < 0)
                return;

            object item = ((ComboBox)sender).Items[e.Index];

            e.ItemWidth = 260;
            if (iDefaultLineHeight > 0)
                e.ItemHeight = iDefaultLineHeight;
            else
                e.ItemHeight = HeightMinValue;
            Size strSize = e.Graphics.MeasureString(item.ToString(), ((Control)sender).Font).ToSize();
            e.ItemWidth = strSize.Width;
            if (HeightMinValue < 1)
                e.ItemHeight = strSize.Height;
        }
        /// <summary>
        /// Returns the drop-down width: widest item text, plus the item height when the entry at
        /// index 1 has an image, plus a vertical scroll bar, e.g. 80 + 15 + 17 = 112.
        /// </summary>
        private int CalcComboMaxWidth(ComboBox cb)
        {
            int maxWidth = 0;
            int itemWidth = 0;
            foreach (object item in cb.Items)
            {
                itemWidth = TextRenderer.MeasureText((string)item, cb.Font).Width;
                if (itemWidth > maxWidth)
                {
                    maxWidth = itemWidth;
                }
            }
            if (selComboList != null && selComboList.Count > 1 && selComboList[1].Image != null)
                maxWidth += cb.ItemHeight;
            return maxWidth + SystemInformation.VerticalScrollBarWidth;
        }
        /// <summary>
        /// Moves the open editor to its column's scrolled x, keeping its top, and matches its width
        /// to the selected column; the text box wins when both are present, and errors are
        /// swallowed.
        /// </summary>
        private void CheckControlLocation()
        {
            try
            {
                if (Controls.Contains(textbox) || Controls.Contains(combobox))
                {
                    //calc
                    int colloc = GetItemLocation(selectCol);
                    if (Controls.Contains(textbox))
                    {
                        textbox.Location = new Point(colloc - hscrollValue, textbox.Top);
                    }
                    else
                    {
                        combobox.Location = new Point(colloc - hscrollValue, combobox.Top);
                    }

                    if (columns.Count <= selectCol || selectCol < 0)
                        return;
                    if (Controls.Contains(textbox))
                        textbox.Width = columns[selectCol].Width;
                    else
                        combobox.Width = columns[selectCol].Width;
                }
            }
            catch { }
        }
        #endregion
        #region combobox events
        /// <summary>
        /// A new selection is written at once unless the list is read-only, loading is in progress
        /// or no column is selected; the ID passed to eValid comes from listID and is 0 when no ID
        /// exists for that position.
        /// </summary>
        private void combobox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(!bReadOnly && bChEnable && selectCol > -1)
            {
                int id = 0;
                if (listID.Count > combobox.SelectedIndex)
                    id = listID[combobox.SelectedIndex];
                if (DataCorrect((string)combobox.SelectedItem, id))
                {
                    SetSelectedCellText(combobox.Text);
                }
            }
        }
        private void combobox_GotFocus(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Leaving the combo box removes it, unless bConFocus has been set by Escape.
        /// </summary>
        private void combobox_LostFocus(object sender, EventArgs e)
        {
            if (!bConFocus && Controls.Contains(combobox))
            {
                Controls.Remove(combobox);
            }
        }
        /// <summary>
        /// Return without Alt is passed on to the list's key handling; Escape moves focus to the
        /// list and hides the combo box but keeps it in Controls.
        /// </summary>
        private void combobox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return && !e.Alt)
            {
                OnKeyDown(e);
            }
            if (e.KeyCode == Keys.Escape)
            {
                bConFocus = true;
                this.Focus();
                combobox.Visible = false;
            }
        }
        private void combobox_KeyUp(object sender, KeyEventArgs e)
        {
        }
        #endregion
        #region textbox events
        /// <summary>
        /// bNoHideTextbox stops the following focus loss from removing the text box while the calc
        /// event runs; textbox_Enter clears it again.
        /// </summary>
        private void textbox_EventSendCalc(object sender, EventArgs e)
        {
            bNoHideTextbox = true;
            if (_eSendCalc != null)
            {
                _eSendCalc(this, new EventArgs());
            }
        }
        private void textbox_TextChanged(object sender, EventArgs e)
        {
            bChText = true;
        }
        private void textbox_GotFocus(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// F11 always passes the key on; Return commits changed text only if eValid accepts it,
        /// colouring the box and passing the key on, or marks it with the error colour and keeps
        /// the editor; unchanged text just passes the key on.
        /// </summary>
        private void textbox_KeyDown(object sender, KeyEventArgs e)
        {
            bool btaborToRow = false;
            if (e.KeyCode == Keys.F11)
            {
                btaborToRow = true;
            }
            if (e.KeyCode == Keys.Return && !e.Alt)
            {
                e.SuppressKeyPress = true;      // the Return ends the entry: its key press is no character of the (next) cell's text
                if (bChEnable && bChText)
                {
                    if (DataCorrect(textbox.Text, 0))
                    {
                        textbox.BackColor = VELRETORColors.EditBackColor;
                        if (selectCol > -1)
                            SetSelectedCellText(textbox.Text);
                        btaborToRow = true;
                    }
                    else
                    {
                        textbox.BackColor = VELRETORColors.ErrorColor;
                        btaborToRow = false;
                    }
                }
                else
                    btaborToRow = true;
            }
            // Escape ends the edit without writing the text back and hides the box; the key is not
            // passed on.
            if (e.KeyCode == Keys.Escape)
            {
                bConFocus = true;
                EventEditDataEndFire();
                this.Focus();
                textbox.Visible = false;
            }
            if (btaborToRow)
            {
                OnKeyDown(e);
            }
        }
        /// <summary>
        /// Every key release is passed on to the list's own handling.
        /// </summary>
        private void textbox_KeyUp(object sender, KeyEventArgs e)
        {
            OnKeyUp(e);
        }
        private void textbox_Enter(object sender, EventArgs e)
        {
            bNoHideTextbox = false;
        }
        /// <summary>
        /// The text box is ended and removed when focus went to the list itself or left the control
        /// entirely, but not when it moved to another child control.
        /// </summary>
        private void textbox_LostFocus(object sender, EventArgs e)
        {
            if (this.Focused || !this.ContainsFocus)
            {
                if (!bNoHideTextbox && Controls.Contains(textbox))
                {
                    EventEditDataEndFire();
                    Controls.Remove(textbox);
                }
            }
            // Once no part of the control has focus, the selection switches to the inactive
            // colour.
            if (!this.Focused && !this.ContainsFocus && colorSelect != colorSelectInactiv)
            {
                bActive = false;
                colorSelect = colorSelectInactiv;
                brushBackSelect.Color = colorSelectInactiv;
                InvalidateItem(selectLine); //betrifft nur selektierte Zeile
            }
        }
        #endregion
        #region other functions
        /// <summary>
        /// hmaxLength is the total content width: widthMain plus each visible column, only the one
        /// shown column in single-column mode, and for CheckLabel columns checkwidth per entry
        /// capped at 8. E.g. 30 + 100 + 60 + 8 * 20 = 350 for a 10-entry check column.
        /// </summary>
        private void ReCalculateItems(int startindex)
        {
            if (startindex < 0)
                startindex = 0;
            hmaxLength = widthMain;
            bool bvisib = false;
            for (int i = 0; i < columns.Count; i++)
            {
                bvisib = columns[i].Visible;
                if (ishowOnlyOneColumn >= 0  & bvisib)
                    bvisib = ishowOnlyOneColumn == i;
                if (bvisib)
                {
                    hmaxLength += columns[i].Width;
                    if (columns[i].CellType == CellType.CheckLabel && columns[i].ComboList != null)
                    {
                        if (columns[i].ComboList.Count > 8)
                            hmaxLength += checkwidth * 8;
                        else
                            hmaxLength += checkwidth * columns[i].ComboList.Count;
                    }
                }
            }
        }
        /// <summary>
        /// Returns a column's left x: widthMain plus the widths, and CheckLabel extras, of visible
        /// columns before it; a negative index is treated as 0, e.g. index 2 with col 0 of width
        /// 100 visible and col 1 hidden gives 30 + 100 = 130.
        /// </summary>
        private int GetItemLocation(int index)
        {
            if (index < 0)
                index = 0;
            int ret = 0;
            ret = widthMain;
            if (ishowOnlyOneColumn < 0)
            {
                for (int i = 0; i < index; i++)
                {
                    if (i >= columns.Count)
                        break;
                    if (columns[i] != null && columns[i].Visible)
                    {
                        ret += columns[i].Width;
                        if (columns[i].CellType == CellType.CheckLabel && columns[i].ComboList != null)
                        {
                            if (columns[i].ComboList.Count > 8)
                                ret += checkwidth * 8;
                            else
                                ret += checkwidth * columns[i].ComboList.Count;
                        }
                    }
                }
            }
            else if (columns.Count > ishowOnlyOneColumn && columns[ishowOnlyOneColumn] != null)
            {
                ret += columns[ishowOnlyOneColumn].Width;
            }
            return ret;
        }
        /// <summary>
        /// lineNumber is how many whole rows fit below the header, the horizontal scroll bar and
        /// the goto panel; plusLine marks a partial row larger than a fifth of a line, e.g. 200 -
        /// 42 - 17 = 141 gives 6 rows of 21 and 15 &gt; 4 spare.
        /// </summary>
        private void SetLineNumber()
        {
            // The goto panel height is settled first because it shrinks the room for rows.
            SetRowgotoHeight();
            plusLine = false;
            if (lineHeight != 0)
            {
                lineNumber = (this.Height - heightMain - scrollHeight - rowgotoHeightVis) / lineHeight;
                if (this.Height - (lineNumber * lineHeight) - heightMain - scrollHeight - rowgotoHeightVis > (lineHeight / 5))
                    plusLine = true;
            }
        }
        /// <summary>
        /// With auto visibility the goto panel is shown when all items together are taller than
        /// twice the control height minus header and scroll bar; e.g. 200 * 2 - 42 - 17 = 341, so
        /// 17 rows of 21 (357) show it. Otherwise rowgotoHeightVis stays unchanged.
        /// </summary>
        private void SetRowgotoHeight()
        {
            if (EnableRowGotoAutoVisible && EnableRowGoto)
            {
                int maxitemlines = 0;
                if (Items != null)
                    maxitemlines = Items.Count;
                if (lineHeight * maxitemlines > this.Height * 2 - heightMain - scrollHeight)
                {
                    rowgotoHeightVis = rowgotoHeight;
                    if (panelRowGoto != null)
                        panelRowGoto.Visible = true;
                }
                else
                {
                    rowgotoHeightVis = 0;
                    if (panelRowGoto != null)
                        panelRowGoto.Visible = false;
                }
            }
        }
        private void CellChangeFire()
        {
            if (eCell != null)
            {
                eCell(this, new EventArgs());
            }
        }
        /// <summary>
        /// cut string and add '...' if there is not enough space
        /// </summary>
        /// <param name="original"></param>
        /// <param name="maxlength"></param>
        /// <param name="bfont"></param>
        /// <returns></returns>
        private string CutText(string original, int maxlength, bool bfont)
        {
            // Returns text that fits maxlength pixels: unchanged if it fits within maxlength - 2,
            // ".." or "" when even "..." does not fit, else the longest prefix that leaves room
            // for "..." plus the ellipsis; bfont picks the row font over the caption font.
            if (original.Length == 0)
                return "";
            if (bfont)
                measfont = Font;
            else
               measfont = fontColumn;
            float width;
            SizeF size = graphicsBuffer.MeasureString(original, measfont);
            width = size.Width;
            if (width <= maxlength - 2)
                return original;
            if (maxlength < iGroundW)
            {
                if (maxlength < iGroundW/2)
                    return "";
                else
                    return "..";
            }
            int i = 1;
            // Carriage returns are dropped so lines split on "\n" alone and are rejoined with
            // "\r\n".
            original = original.Replace("\r", "");
            string[] oristrings = original.Split(Convert.ToChar("\n"));
            if (oristrings.Length < 2)
            {
                // The search starts at half the text when that half plus the ellipsis fits, and
                // otherwise from the first character; it grows one character until the prefix is
                // too wide and then steps back one.
                size = graphicsBuffer.MeasureString(original.Substring(0, original.Length / 2), measfont);
                width = size.Width;
                if (width + iGroundW < maxlength - 2)
                {
                    i = original.Length / 2;
                    // When i reaches the end the whole string is measured; it is already known to
                    // be too wide, so the loop ends.
                    while (width < maxlength - 2 - iGroundW)
                    {
                        i += 1;
                        if (i < original.Length)
                        {
                            size = graphicsBuffer.MeasureString(original.Substring(0, i), measfont);
                            width = size.Width;
                        }
                        else
                        {
                            size = graphicsBuffer.MeasureString(original, measfont);
                            width = size.Width;
                        }
                    }
                    if (width > maxlength - 2 - iGroundW)
                        i -= 1;
                }
                else
                {
                    size = graphicsBuffer.MeasureString(original.Substring(0, 1), measfont);
                    width = size.Width;
                    while (width < maxlength - 2 - iGroundW)
                    {
                        i += 1;
                        size = graphicsBuffer.MeasureString(original.Substring(0, i), measfont);
                        width = size.Width;
                    }
                    if (width > maxlength - 2 - iGroundW)
                        i -= 1;
                }
                if (i < 1)
                    return "...";
                else
                    return original.Substring(0, i) + "...";
            }
            else
            {
                // Multi-line text is trimmed line by line against the full maxlength, without the
                // 2 pixel margin, and lines that fit stay as they are.
                int c = -1;
                original = "";
                foreach (String part in oristrings)
                {
                    c++;
                    i = 1;
                    size = graphicsBuffer.MeasureString(part, measfont);
                    width = size.Width;
                    if (width > maxlength)
                    {
                        size = graphicsBuffer.MeasureString(part.Substring(0, part.Length / 2), measfont);
                        width = size.Width;
                        if (width + iGroundW < maxlength)
                        {
                            i = part.Length / 2;
                            while (width < maxlength - iGroundW)
                            {
                                i += 1;
                                if (i < part.Length)
                                {
                                    size = graphicsBuffer.MeasureString(part.Substring(0, i), measfont);
                                    width = size.Width;
                                }
                                else
                                {
                                    size = graphicsBuffer.MeasureString(part, measfont);
                                    width = size.Width;
                                }
                            }
                            if (width > maxlength - iGroundW)
                                i -= 1;
                        }
                        else
                        {
                            size = graphicsBuffer.MeasureString(part.Substring(0, 1), measfont);
                            width = size.Width;
                            while (width < maxlength - iGroundW)
                            {
                                i += 1;
                                size = graphicsBuffer.MeasureString(part.Substring(0, i), measfont);
                                width = size.Width;
                            }
                            if (width > maxlength - iGroundW)
                                i -= 1;
                        }
                        if (i < 1)
                            oristrings[c] = "...";
                        else
                            oristrings[c] = part.Substring(0, i) + "...";
                    }
                    if (c > 0)
                        original = original + "\r\n" + oristrings[c];
                    else
                        original += oristrings[c];
                }
                return original;
            }
        }
        /// <summary>
        /// Counts hidden items before actline, plus actline itself when it is hidden and no visible
        /// item precedes it; e.g. hidden, hidden, visible with actline 2 gives 2, and bVisAllItem
        /// gives 0.
        /// </summary>
        private int GetHideLinesCount(int actline)
        {
            int hideLinesCount = 0;
            int extraLine = 0;
            if (actline < 0)
            {
                iHideItemVisNr = 0;
                iHideItemStartNr = 0;
            }
            if (!bVisAllItem)
            {
                int counter = 0;
                if (plusLine)
                    extraLine = 1;
                for (int i = 0; i < Items.Count; i++)
                {
                    if (i == actline)
                    {
                        if (counter != 0 || Items[i].Visible)
                            break;
                        hideLinesCount++;
                        break;
                    }
                    if (!Items[i].Visible)
                    {
                        hideLinesCount += 1;
                        // A negative actline also tallies hidden items before the scroll window
                        // into iHideItemStartNr and those inside the window into iHideItemVisNr;
                        // -10 stops once past the window, other negatives scan every item.
                        if (actline < 0)
                        {
                            if (counter < vscrollValue)
                                iHideItemStartNr++;
                            else if (counter < lineNumber + extraLine + vscrollValue)
                                iHideItemVisNr++;
                            if (actline == -10 && counter >= lineNumber + extraLine + vscrollValue)
                                break;
                        }
                    }
                    else
                        counter++;
                }
            }
            return hideLinesCount;
        }
        /// <summary>
        /// Counts hidden items passed before reaching the visible item at actshowline, scroll
        /// offset included unless withvscroll is false; e.g. hidden, visible, hidden, visible with
        /// 1 gives 2.
        /// </summary>
        private int GetHideLinesAct(int actshowline, bool withvscroll = true)
        {
            int hideLines = 0;
            if (!bVisAllItem)
            {
                if (withvscroll)
                    actshowline += vscrollValue;
                int counter = -1;
                hideLines = 0;
                for (int i = 0; i < Items.Count; i++)
                {
                    if (!Items[i].Visible)
                        hideLines++;
                    else
                        counter++;
                    if (counter >= actshowline)
                    {
                        break;
                    }
                }
            }
            return hideLines;
        }
        public int GetLineRowFromVisNr(int showLineNr)
        {
            int actline = showLineNr;
            try
            {
                if (!bVisAllItem && showLineNr > -1)
                {
                    actline += GetHideLinesAct(showLineNr, false);
                }
            }
            catch
            { }
            return actline;
        }
        /// <summary>
        /// Returns the index of the step-th visible item from actline, forward or backward, where a
        /// visible actline counts as step 0; with a hidden actline and step 0 it finds the nearest
        /// visible item. E.g. stepping forward by 1 from 2 over visible, hidden, visible gives 4.
        /// </summary>
        private int GetSelectLineAct(int actline, int step, bool bfore)
        {
            int ret = actline;
            if (!bVisAllItem)
            {
                if (Items.Count < 1)
                    return ret;
                if (actline < 0)
                    actline = 0;
                int hideLines = -1;
                int step2 = 0;
                int counter = 0;
                if (!Items[actline].Visible || step >= 1)
                {
                    bool bOk = false;
                    if (bfore)
                    {
                        for (int i = actline; i < Items.Count; i++)
                        {
                            if (Items[i].Visible)
                            {
                                hideLines++;
                                step2 += counter;
                                counter = 0;
                                if (hideLines < step)
                                    continue;
                                bOk = true;
                                ret = i;
                                break;
                            }
                            else
                                counter++;
                        }
                        // When too few visible items remain, ret is moved by the visible items and
                        // the hidden gaps passed between them.
                        if (bOk == false && !bOk && hideLines > 0)
                        {
                            ret += hideLines + step2;
                        }
                    }
                    else
                    {
                        for (int i = actline; i > -1; i--)
                        {
                            if (Items[i].Visible)
                            {
                                hideLines++;
                                step2 += counter;
                                counter = 0;
                                if (hideLines < step)
                                    continue;
                                bOk = true;
                                ret = i;
                                break;
                            }
                            else
                                counter++;
                        }
                        if (bOk == false && !bOk && hideLines > 0)
                        {
                            ret -= (hideLines + step2);
                        }
                    }
                }
            }
            return ret;
        }

        #endregion

    }
}
