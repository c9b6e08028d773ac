/*
 * Paints one displayed row of the list into the given Graphics. Optionally it first works out
 * which item belongs in that row slot when some items are hidden. It then draws the striped
 * background, each column's cell (text, single check box, or a strip of up to eight check boxes),
 * the selection highlight for a full row or a single cell, and the optional row header with its
 * image and text. The shared brushes, pens and the StringFormat sf are recoloured or realigned
 * right before each use. The field iHideItemStartNr carries state from slot 0 to later slots, so
 * with hidden items slot 0 must be drawn first in a pass.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace TelmeDor
{
    /// <summary>
    /// DataListView - Listview display data
    /// </summary>
    public partial class DataListView : TouchEventControl
    {
        /// <summary>
        /// Reiheninhalt zeichnen
        /// </summary>
        private void DrawItem(Graphics gr, int i, int rowNr)
        {
            // i is the zero-based row slot on screen, counted from the first row below the
            // heightMain offset. rowNr is the item index, or a value below -1 to ask this method
            // to derive it. A negative slot or a missing Graphics draws nothing.
            if (i < 0 || gr == null)
            {
                return;
            }

            // Raster bei verstecketen Zeilen
            if (rowNr < -1)
            {
                // Without hidden items the item index is simply the slot plus the vertical scroll
                // offset. The block below corrects this when bVisAllItem is false and some items
                // are not Visible.
                rowNr = i + vscrollValue;
                int visibleCount = 0;
                int hiddenCount = 0;

                // Slot 0 rescans from item 0 and stores in iHideItemStartNr how many hidden items
                // come before the first displayed item. Later slots reuse that stored count
                // instead of scanning from the start.
                if (i == 0)
                {
                    iHideItemStartNr = 0;
                }
                else
                {
                    // For slots after 0 the scan starts at the first displayed item, so the
                    // vscrollValue visible items scrolled off the top are counted in advance.
                    visibleCount = vscrollValue;
                }
                if (!bVisAllItem)
                {
                    // For slot 0 the index is forced back to 0 so the hidden items above the
                    // scroll position can be counted into iHideItemStartNr.
                    int itemIndex = vscrollValue + iHideItemStartNr;
                    if (i == 0)
                    {
                        itemIndex = 0;
                    }
                    for (; itemIndex < Items.Count; itemIndex++)
                    {
                        if (Items[itemIndex].Visible)
                        {
                            visibleCount++;
                            // Stops at the visible item with 1-based visible number vscrollValue +
                            // i + 1, which is the one that belongs in this slot.
                            if (visibleCount >= vscrollValue + i + 1)
                            {
                                break;
                            }
                        }
                        else
                        {
                            // Hidden items seen while scanning slot 0 go into the shared start
                            // count. For other slots they are counted locally, between the first
                            // displayed item and this one.
                            if (i == 0)
                            {
                                iHideItemStartNr++;
                            }
                            else
                            {
                                hiddenCount++;
                            }
                        }
                    }
                    // Example with items V H V H V and vscrollValue 1. Slot 0 finds one hidden
                    // item before item 2, so rowNr = 0+1+0+1 = 2. Slot 1 starts at item 2, counts
                    // the hidden item 3 and stops at item 4, so rowNr = 1+1+1+1 = 4.
                    rowNr = rowNr + hiddenCount + iHideItemStartNr;
                }
            }

            // A passed rowNr of exactly -1 skips the mapping above and ends here. So does any slot
            // that maps past the last item, as happens for rows below the end of the list.
            if (rowNr < 0 || Items.Count <= rowNr)
            {
                return;
            }

            int iAnfX = widthMain;
            // j is the column index, counting every column including invisible ones. l is the
            // extra width of a column's check-box strip.
            int j = 0;
            int l = 0;

            // Stripes follow the displayed position (slot plus scroll), not the item index. With
            // hidden items the colours therefore still alternate on screen.
            if ((i + vscrollValue) % 2 == 0)
            {
                brushDraw.Color = BackColor;
            }
            else
            {
                brushDraw.Color = colorBackAlt;
            }
            // With a nonzero offsThick, the row gets a one- or two-pixel outline in colorBackMain.
            // The background fill below is then inset by offsThick at top and bottom so the
            // outline stays visible.
            if (offsThick != 0)
            {
                penTemp.Color = colorBackMain;
                gr.DrawRectangle(penTemp, 0, i * lineHeight + heightMain + 1, ClientSize.Width, lineHeight - 1);
                if (offsThick > 1)
                {
                    gr.DrawRectangle(penTemp, 1, i * lineHeight + heightMain + 2, ClientSize.Width - 2, lineHeight - 3);
                }
            }

            // Fills the cell area to the right of the header. Its height is lineHeight -
            // 2*offsThick, starting offsThick below the row's first pixel line.
            gr.FillRectangle(brushDraw, widthMain, i * lineHeight + heightMain + 1 + offsThick, ClientSize.Width - widthMain, lineHeight - offsThick * 2);
            if (Items[rowNr].DrawRowBorder)
            {
                // Bottom border line of the row, drawn along the row's last pixel line.
                gr.DrawLine(penGrid, 0, i * lineHeight + heightMain + lineHeight, ClientSize.Width, i * lineHeight + heightMain + lineHeight);
            }
            // Doubles the border from the item above by also drawing this row's top line. This is
            // only done when all items are shown, because with hidden items rowNr - 1 need not be
            // the row displayed above.
            if (bVisAllItem && rowNr > 0 && Items[rowNr - 1].DrawRowBorder)
            {
                gr.DrawLine(penGrid, 0, i * lineHeight + heightMain + 1, ClientSize.Width, i * lineHeight + heightMain + 1);
            }

            // Cells start right after the header column, shifted left by the horizontal scroll
            // position. The earlier assignment of widthMain is never used.
            iAnfX = widthMain - hscrollValue;

            bool b = false;
            foreach (DataColumnItem item in columns)
            {
                l = 0;
                // A CheckLabel column has a strip of check boxes to the right of its text cell,
                // one per ComboList entry, capped at 8. Example: 3 entries with checkwidth 20 give
                // l = 60.
                if (item.CellType == CellType.CheckLabel)
                {
                    int p = 0;
                    if (item.ComboList != null)
                    {
                        p = item.ComboList.Count;
                    }
                    if (p > 8)
                    {
                        p = 8;
                    }
                    l = p * checkwidth;
                }

                b = item.Visible;
                // When ishowOnlyOneColumn is set (0 or more), only that column index is drawn, and
                // only if it is visible. Every other column is treated as invisible and takes no
                // horizontal space.
                if (ishowOnlyOneColumn >= 0)
                {
                    if (ishowOnlyOneColumn == j && item.Visible)
                    {
                        b = true;
                    }
                    else
                    {
                        b = false;
                    }
                }

                // The column is drawn when its right edge, including any check strip, has not
                // scrolled left past the header, and its left edge is before the vertical
                // scrollbar area. Example: widthMain 50, hscrollValue 120 and a 60-pixel first
                // column give iAnfX - widthMain + 60 = -60, so that column is skipped by the else
                // branch.
                if (iAnfX - widthMain + item.Width + l > -1 && iAnfX < ClientSize.Width - scrollWidth)
                {
                    if (b)
                    {
                        // Right edge grid line of the text cell. Any check-box strip is drawn
                        // beyond this line.
                        gr.DrawLine(penGrid, iAnfX + item.Width, i * lineHeight + heightMain + 1, iAnfX + item.Width, i * lineHeight + heightMain + lineHeight);
                        // && binds tighter than ||, so this reads as: this item is the selected
                        // line, and either full-row selection is on or this column is the selected
                        // column.
                        if (selectLine == rowNr && bFullrow || selectLine == rowNr && !bFullrow && selectCol == j)
                        {
                            if (bFullrow)
                            {
                                // With bFullrowSame all cells of the selected row use the active
                                // selection brush. Otherwise a new inactive-colour brush is
                                // created here and disposed after the column.
                                Brush solidBrush = bFullrowSame ? brushBackSelect : new SolidBrush(colorSelectInactiv);
                                penTemp.Color = colorSelect;
                                // selectCol marks the focused cell inside the selected full row.
                                // It is drawn differently from the other cells of that row.
                                if (selectCol == j)
                                {
                                    if (!bFullrowSame)
                                    {
                                        // selectColTemp below 1 means the focus is on the text
                                        // cell itself. Otherwise it is on one of the cell's check
                                        // boxes, and the text cell gets only the inactive colour.
                                        if (selectColTemp < 1)
                                        {
                                            gr.FillRectangle(brushBackSelect, iAnfX + 1, i * lineHeight + heightMain + 1, item.Width - 1, lineHeight);
                                        }
                                        else
                                        {
                                            gr.FillRectangle(solidBrush, iAnfX + 1, i * lineHeight + heightMain + 1, item.Width - 1, lineHeight);
                                        }
                                    }
                                    else
                                    {
                                        // In bFullrowSame mode the focused cell keeps its own back
                                        // colour, if it has one, and is marked only by a frame.
                                        if (Items[rowNr].SubItems.Count > j && Items[rowNr].SubItems[j].BackColor != Color.Empty)
                                        {
                                            brushDraw.Color = Items[rowNr].SubItems[j].BackColor;
                                            gr.FillRectangle(brushDraw, iAnfX + 1, i * lineHeight + heightMain + 1 + offsThick, item.Width - 1, lineHeight - offsThick * 2);
                                        }
                                        // Three nested rectangles, each inset by one more pixel,
                                        // form a three-pixel frame in colorSelect inside the
                                        // cell's offsThick inset.
                                        gr.DrawRectangle(penTemp, iAnfX + 1, i * lineHeight + heightMain + 1 + offsThick, item.Width - 1 - 1, lineHeight - offsThick * 2 - 1);
                                        gr.DrawRectangle(penTemp, iAnfX + 2, i * lineHeight + heightMain + 1 + offsThick + 1, item.Width - 1 - 1 - 2, lineHeight - offsThick * 2 - 1 - 2);
                                        gr.DrawRectangle(penTemp, iAnfX + 3, i * lineHeight + heightMain + 1 + offsThick + 2, item.Width - 1 - 1 - 4, lineHeight - offsThick * 2 - 1 - 4);
                                    }
                                    // The check strip of a focused CheckLabel cell is tinted as a
                                    // whole unless bFullrowSame. Then the focused box is
                                    // highlighted and each box gets a white 14x14 square.
                                    if (item.CellType == CellType.CheckLabel && item.ComboList != null)
                                    {
                                        if (!bFullrowSame)
                                        {
                                            gr.FillRectangle(solidBrush, iAnfX + item.Width, i * lineHeight + heightMain + 1, checkwidth * item.ComboList.Count, lineHeight);
                                        }
                                        for (int k = 0; k < item.ComboList.Count; k++)
                                        {
                                            // selectColTemp is 1-based for check boxes, so box k
                                            // is highlighted when selectColTemp equals k + 1.
                                            if (k + 1 == selectColTemp)
                                            {
                                                gr.FillRectangle(brushBackSelect, iAnfX + item.Width + k * checkwidth, i * lineHeight + heightMain + 1, checkwidth, lineHeight);
                                            }
                                            // Centres the 14-pixel box in its slot. Example:
                                            // checkwidth 24 gives (24-14)/2 = 5 pixels from the
                                            // slot's left edge, and lineHeight 30 gives 8 pixels
                                            // from the row top.
                                            gr.FillRectangle(brushWhite, iAnfX + item.Width + k * checkwidth + (checkwidth - 14) / 2, i * lineHeight + (lineHeight - 14) / 2 + heightMain, 14, 14);
                                        }
                                        gr.DrawLine(penGrid, iAnfX + item.Width, i * lineHeight + heightMain + 1, iAnfX + item.Width, i * lineHeight + heightMain + lineHeight);
                                    }
                                }
                                else
                                {
                                    // Non-focused cells of the selected full row keep their own
                                    // back colour if set, and otherwise take solidBrush.
                                    if (Items[rowNr].SubItems.Count > j && Items[rowNr].SubItems[j].BackColor != Color.Empty)
                                    {
                                        brushDraw.Color = Items[rowNr].SubItems[j].BackColor;
                                        gr.FillRectangle(brushDraw, iAnfX + 1, i * lineHeight + heightMain + 1 + offsThick, item.Width - 1, lineHeight - offsThick * 2);
                                    }
                                    else
                                    {
                                        gr.FillRectangle(solidBrush, iAnfX + 1, i * lineHeight + heightMain + 1, item.Width - 1, lineHeight);
                                    }
                                    if (item.CellType == CellType.CheckLabel && item.ComboList != null)
                                    {
                                        gr.FillRectangle(solidBrush, iAnfX + item.Width, i * lineHeight + heightMain + 1, checkwidth * item.ComboList.Count, lineHeight);
                                        for (int m = 0; m < item.ComboList.Count; m++)
                                        {
                                            gr.FillRectangle(brushWhite, iAnfX + item.Width + m * checkwidth + (checkwidth - 14) / 2, i * lineHeight + (lineHeight - 14) / 2 + heightMain, 14, 14);
                                        }
                                    }
                                    gr.DrawLine(penGrid, iAnfX + item.Width, i * lineHeight + heightMain + 1, iAnfX + item.Width, i * lineHeight + heightMain + lineHeight);
                                }
                                if (!bFullrowSame)
                                {
                                    // Only the brush created for the inactive colour is disposed.
                                    // brushBackSelect is a shared field and is left alone.
                                    solidBrush.Dispose();
                                }
                            }
                            else
                            {
                                // Single-cell selection: either the whole text cell is
                                // highlighted, or only the one check box that selectColTemp points
                                // to.
                                if (selectColTemp < 1)
                                {
                                    gr.FillRectangle(brushBackSelect, iAnfX + 1, i * lineHeight + heightMain + 1, item.Width - 1, lineHeight);
                                }
                                else
                                {
                                    // Box slot selectColTemp - 1 lies that many checkwidths to the
                                    // right of the text cell's right edge.
                                    gr.FillRectangle(brushBackSelect, iAnfX + item.Width + (selectColTemp - 1) * checkwidth, i * lineHeight + heightMain + 1, checkwidth, lineHeight);
                                    gr.FillRectangle(brushWhite, iAnfX + item.Width + (selectColTemp - 1) * checkwidth + (checkwidth - 14) / 2, i * lineHeight + (lineHeight - 14) / 2 + heightMain, 14, 14);
                                }
                            }
                            // Cell content is drawn only when the item has a subitem for this
                            // column. Items with fewer subitems leave the trailing cells empty.
                            if (Items[rowNr].SubItems.Count > j)
                            {
                                // Any TextAlign other than Left or Right is drawn centred.
                                sf.Alignment = StringAlignment.Center;
                                if (item.TextAlign == TextAlignH.Left)
                                {
                                    sf.Alignment = StringAlignment.Near;
                                }
                                else if (item.TextAlign == TextAlignH.Right)
                                {
                                    sf.Alignment = StringAlignment.Far;
                                }
                                if (item.CellType == CellType.CheckBox)
                                {
                                    if (Items[rowNr].SubItems[j].Visible)
                                    {
                                        bool isNumber = Items[rowNr].SubItems[j].CheckNumber();
                                        // The square is refilled white because the selection fill
                                        // above painted over the cell. The unselected path below
                                        // skips this fill.
                                        gr.FillRectangle(brushWhite, iAnfX + (item.Width - 14) / 2, i * lineHeight + (lineHeight - 14) / 2 + heightMain, 14, 14);
                                        // When CheckBoxNumber is on and CheckNumber() is true, the
                                        // text is drawn in place of a bordered box. In every other
                                        // case the box border is drawn.
                                        if (!CheckBoxNumber || !isNumber)
                                        {
                                            gr.DrawRectangle(penControl, iAnfX + (item.Width - 14) / 2, i * lineHeight + (lineHeight - 14) / 2 + heightMain, 14, 14);
                                        }
                                        if (isNumber)
                                        {
                                            if (CheckBoxNumber)
                                            {
                                                gr.DrawString(Items[rowNr].SubItems[j].Text, fontColumn, brushText, new RectangleF(iAnfX + 1, i * lineHeight + 2 + heightMain, item.Width, lineHeight), sf);
                                            }
                                            else
                                            {
                                                // The six lines form a check mark three pixels
                                                // thick. Three parallel strokes go down-right from
                                                // box offset (3,5) to (6,8), and three go up-right
                                                // from (7,7) to (11,3), all relative to the centred
                                                // 14x14 box.
                                                gr.DrawLine(penCheck, iAnfX + (item.Width - 14) / 2 + 3, i * lineHeight + (lineHeight - 14) / 2 + 5 + heightMain, iAnfX + (item.Width - 14) / 2 + 6, i * lineHeight + (lineHeight - 14) / 2 + 8 + heightMain);
                                                gr.DrawLine(penCheck, iAnfX + (item.Width - 14) / 2 + 3, i * lineHeight + (lineHeight - 14) / 2 + 6 + heightMain, iAnfX + (item.Width - 14) / 2 + 6, i * lineHeight + (lineHeight - 14) / 2 + 9 + heightMain);
                                                gr.DrawLine(penCheck, iAnfX + (item.Width - 14) / 2 + 3, i * lineHeight + (lineHeight - 14) / 2 + 7 + heightMain, iAnfX + (item.Width - 14) / 2 + 6, i * lineHeight + (lineHeight - 14) / 2 + 10 + heightMain);
                                                gr.DrawLine(penCheck, iAnfX + (item.Width - 14) / 2 + 7, i * lineHeight + (lineHeight - 14) / 2 + 7 + heightMain, iAnfX + (item.Width - 14) / 2 + 11, i * lineHeight + (lineHeight - 14) / 2 + 3 + heightMain);
                                                gr.DrawLine(penCheck, iAnfX + (item.Width - 14) / 2 + 7, i * lineHeight + (lineHeight - 14) / 2 + 8 + heightMain, iAnfX + (item.Width - 14) / 2 + 11, i * lineHeight + (lineHeight - 14) / 2 + 4 + heightMain);
                                                gr.DrawLine(penCheck, iAnfX + (item.Width - 14) / 2 + 7, i * lineHeight + (lineHeight - 14) / 2 + 9 + heightMain, iAnfX + (item.Width - 14) / 2 + 11, i * lineHeight + (lineHeight - 14) / 2 + 5 + heightMain);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // The raw text is kept in cellText for the check-box pattern
                                    // below. shownText is the CutText result for the column width
                                    // and is used only for display.
                                    string cellText = Items[rowNr].SubItems[j].Text;
                                    if (Items[rowNr].SubItems[j].Visible)
                                    {
                                        string shownText = CutText(cellText, item.Width, true);
                                        // In full-row mode the focused cell under bFullrowSame has
                                        // only a frame, so it uses the normal text brush inset by
                                        // offsThick. Other cells of the selected row are filled,
                                        // so they use brushTextSelect.
                                        if (bFullrow)
                                        {
                                            if (bFullrowSame && selectCol == j)
                                            {
                                                gr.DrawString(shownText, Font, brushText, new RectangleF(iAnfX + 1, i * lineHeight + 2 + heightMain + offsThick, item.Width, lineHeight - offsThick * 2), sf);
                                            }
                                            else
                                            {
                                                gr.DrawString(shownText, Font, brushTextSelect, new RectangleF(iAnfX + 1, i * lineHeight + 2 + heightMain, item.Width, lineHeight), sf);
                                            }
                                        }
                                        else if (selectColTemp < 1)
                                        {
                                            // A cell filled with the selection colour uses
                                            // brushTextSelect. When only a check box is
                                            // highlighted, the text stays in the normal colour.
                                            gr.DrawString(shownText, Font, brushTextSelect, new RectangleF(iAnfX + 1, i * lineHeight + 2 + heightMain, item.Width, lineHeight), sf);
                                        }
                                        else
                                        {
                                            gr.DrawString(shownText, Font, brushText, new RectangleF(iAnfX + 1, i * lineHeight + 2 + heightMain, item.Width, lineHeight), sf);
                                        }
                                    }
                                    if (item.CellType == CellType.CheckLabel && item.ComboList != null)
                                    {
                                        // The text is treated as one character per check box, with
                                        // '1' meaning checked. It is brought to exactly
                                        // ComboList.Count characters. Short text is left-padded
                                        // with '0', and long text keeps its rightmost characters,
                                        // since PadLeft never shortens.
                                        if (cellText.Length != item.ComboList.Count)
                                        {
                                            // Example with 4 entries: "11" becomes "0011", and
                                            // "110101" stays 6 long after PadLeft and is cut to
                                            // "0101".
                                            cellText = cellText.PadLeft(item.ComboList.Count, '0');
                                            if (cellText.Length > item.ComboList.Count)
                                            {
                                                cellText = cellText.Substring(cellText.Length - item.ComboList.Count, item.ComboList.Count);
                                            }
                                        }
                                        // Only the rightmost 8 characters are kept, matching the
                                        // 8-box cap used for l.
                                        if (cellText.Length > 8)
                                        {
                                            cellText = cellText.Substring(cellText.Length - 8, 8);
                                        }
                                        // The loop ends at the smaller of ComboList.Count and 8,
                                        // so cellText[n] always stays within the normalised text.
                                        for (int n = 0; n < 8; n++)
                                        {
                                            if (item.ComboList.Count <= n)
                                            {
                                                break;
                                            }
                                            if (Items[rowNr].SubItems[j].Visible)
                                            {
                                                // No n term is needed here because iAnfX itself
                                                // moves right by checkwidth after each box.
                                                gr.DrawRectangle(penControl, iAnfX + item.Width + (checkwidth - 14) / 2, i * lineHeight + (lineHeight - 14) / 2 + heightMain, 14, 14);
                                                if (cellText[n] == '1')
                                                {
                                                    gr.DrawLine(penCheck, iAnfX + item.Width + (checkwidth - 14) / 2 + 3, i * lineHeight + (lineHeight - 14) / 2 + 5 + heightMain, iAnfX + item.Width + (checkwidth - 14) / 2 + 6, i * lineHeight + (lineHeight - 14) / 2 + 8 + heightMain);
                                                    gr.DrawLine(penCheck, iAnfX + item.Width + (checkwidth - 14) / 2 + 3, i * lineHeight + (lineHeight - 14) / 2 + 6 + heightMain, iAnfX + item.Width + (checkwidth - 14) / 2 + 6, i * lineHeight + (lineHeight - 14) / 2 + 9 + heightMain);
                                                    gr.DrawLine(penCheck, iAnfX + item.Width + (checkwidth - 14) / 2 + 3, i * lineHeight + (lineHeight - 14) / 2 + 7 + heightMain, iAnfX + item.Width + (checkwidth - 14) / 2 + 6, i * lineHeight + (lineHeight - 14) / 2 + 10 + heightMain);
                                                    gr.DrawLine(penCheck, iAnfX + item.Width + (checkwidth - 14) / 2 + 7, i * lineHeight + (lineHeight - 14) / 2 + 7 + heightMain, iAnfX + item.Width + (checkwidth - 14) / 2 + 11, i * lineHeight + (lineHeight - 14) / 2 + 3 + heightMain);
                                                    gr.DrawLine(penCheck, iAnfX + item.Width + (checkwidth - 14) / 2 + 7, i * lineHeight + (lineHeight - 14) / 2 + 8 + heightMain, iAnfX + item.Width + (checkwidth - 14) / 2 + 11, i * lineHeight + (lineHeight - 14) / 2 + 4 + heightMain);
                                                    gr.DrawLine(penCheck, iAnfX + item.Width + (checkwidth - 14) / 2 + 7, i * lineHeight + (lineHeight - 14) / 2 + 9 + heightMain, iAnfX + item.Width + (checkwidth - 14) / 2 + 11, i * lineHeight + (lineHeight - 14) / 2 + 5 + heightMain);
                                                }
                                            }
                                            if (bDrawBorder)
                                            {
                                                gr.DrawRectangle(penGrid, iAnfX + item.Width, i * lineHeight + heightMain, checkwidth, lineHeight);
                                            }
                                            // Advancing iAnfX per box puts the next box one slot
                                            // further right. It also means the iAnfX += item.Width
                                            // below lands after the whole strip.
                                            iAnfX += checkwidth;
                                            // Grid line at the right edge of the box just drawn.
                                            gr.DrawLine(penGrid, iAnfX + item.Width, i * lineHeight + heightMain + 1, iAnfX + item.Width, i * lineHeight + heightMain + lineHeight);
                                        }
                                    }
                                }
                            }
                        }
                        else if (Items[rowNr].SubItems.Count > j)
                        {
                            // Unselected cells are filled with their own back colour only when it
                            // is set and the subitem is visible. Otherwise the row stripe shows
                            // through.
                            if (Items[rowNr].SubItems[j].Visible && Items[rowNr].SubItems[j].BackColor != Color.Empty)
                            {
                                brushDraw.Color = Items[rowNr].SubItems[j].BackColor;
                                gr.FillRectangle(brushDraw, iAnfX + 1, i * lineHeight + heightMain + 1 + offsThick, item.Width - 1, lineHeight - offsThick * 2);
                                // The cell fill covers the row's border lines, so they are drawn
                                // again across this cell's width.
                                if (Items[rowNr].DrawRowBorder)
                                {
                                    gr.DrawLine(penGrid, iAnfX + 1, i * lineHeight + heightMain + lineHeight, iAnfX + 1 + item.Width - 1, i * lineHeight + heightMain + lineHeight);
                                }
                                if (bVisAllItem && rowNr > 0 && Items[rowNr - 1].DrawRowBorder)
                                {
                                    gr.DrawLine(penGrid, iAnfX + 1, i * lineHeight + heightMain + 1, iAnfX + 1 + item.Width - 1, i * lineHeight + heightMain + 1);
                                }
                            }
                            sf.Alignment = StringAlignment.Center;
                            if (item.TextAlign == TextAlignH.Left)
                            {
                                sf.Alignment = StringAlignment.Near;
                            }
                            else if (item.TextAlign == TextAlignH.Right)
                            {
                                sf.Alignment = StringAlignment.Far;
                            }
                            if (item.CellType == CellType.CheckBox)
                            {
                                if (Items[rowNr].SubItems[j].Visible)
                                {
                                    bool isNumber = Items[rowNr].SubItems[j].CheckNumber();
                                    if (!CheckBoxNumber || !isNumber)
                                    {
                                        // Unlike the selected path, there is no white fill here,
                                        // so the box shows the row or cell background.
                                        gr.DrawRectangle(penControl, iAnfX + (item.Width - 14) / 2, i * lineHeight + (lineHeight - 14) / 2 + heightMain, 14, 14);
                                    }
                                    if (isNumber)
                                    {
                                        if (CheckBoxNumber)
                                        {
                                            gr.DrawString(Items[rowNr].SubItems[j].Text, fontColumn, brushText, new RectangleF(iAnfX + 1, i * lineHeight + 2 + heightMain, item.Width, lineHeight), sf);
                                        }
                                        else
                                        {
                                            gr.DrawLine(penCheck, iAnfX + (item.Width - 14) / 2 + 3, i * lineHeight + (lineHeight - 14) / 2 + 5 + heightMain, iAnfX + (item.Width - 14) / 2 + 6, i * lineHeight + (lineHeight - 14) / 2 + 8 + heightMain);
                                            gr.DrawLine(penCheck, iAnfX + (item.Width - 14) / 2 + 3, i * lineHeight + (lineHeight - 14) / 2 + 6 + heightMain, iAnfX + (item.Width - 14) / 2 + 6, i * lineHeight + (lineHeight - 14) / 2 + 9 + heightMain);
                                            gr.DrawLine(penCheck, iAnfX + (item.Width - 14) / 2 + 3, i * lineHeight + (lineHeight - 14) / 2 + 7 + heightMain, iAnfX + (item.Width - 14) / 2 + 6, i * lineHeight + (lineHeight - 14) / 2 + 10 + heightMain);
                                            gr.DrawLine(penCheck, iAnfX + (item.Width - 14) / 2 + 7, i * lineHeight + (lineHeight - 14) / 2 + 7 + heightMain, iAnfX + (item.Width - 14) / 2 + 11, i * lineHeight + (lineHeight - 14) / 2 + 3 + heightMain);
                                            gr.DrawLine(penCheck, iAnfX + (item.Width - 14) / 2 + 7, i * lineHeight + (lineHeight - 14) / 2 + 8 + heightMain, iAnfX + (item.Width - 14) / 2 + 11, i * lineHeight + (lineHeight - 14) / 2 + 4 + heightMain);
                                            gr.DrawLine(penCheck, iAnfX + (item.Width - 14) / 2 + 7, i * lineHeight + (lineHeight - 14) / 2 + 9 + heightMain, iAnfX + (item.Width - 14) / 2 + 11, i * lineHeight + (lineHeight - 14) / 2 + 5 + heightMain);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                string cellText = Items[rowNr].SubItems[j].Text;
                                if (Items[rowNr].SubItems[j].Visible)
                                {
                                    string shownText = CutText(cellText, item.Width, true);
                                    // Empty display text is not drawn.
                                    if (shownText != null && shownText.Length > 0)
                                    {
                                        gr.DrawString(shownText, Font, brushText, new RectangleF(iAnfX + 1, i * lineHeight + 2 + heightMain, item.Width, lineHeight), sf);
                                    }
                                }
                                // Same normalisation and box drawing as in the selected path,
                                // without any highlighted slot.
                                if (item.CellType == CellType.CheckLabel && item.ComboList != null)
                                {
                                    if (cellText.Length != item.ComboList.Count)
                                    {
                                        cellText = cellText.PadLeft(item.ComboList.Count, '0');
                                        if (cellText.Length > item.ComboList.Count)
                                        {
                                            cellText = cellText.Substring(cellText.Length - item.ComboList.Count, item.ComboList.Count);
                                        }
                                    }
                                    if (cellText.Length > 8)
                                    {
                                        cellText = cellText.Substring(cellText.Length - 8, 8);
                                    }
                                    for (int n = 0; n < 8; n++)
                                    {
                                        if (item.ComboList.Count <= n)
                                        {
                                            break;
                                        }
                                        if (Items[rowNr].SubItems[j].Visible)
                                        {
                                            gr.DrawRectangle(penControl, iAnfX + item.Width + (checkwidth - 14) / 2, i * lineHeight + (lineHeight - 14) / 2 + heightMain, 14, 14);
                                            if (cellText[n] == '1')
                                            {
                                                gr.DrawLine(penCheck, iAnfX + item.Width + (checkwidth - 14) / 2 + 3, i * lineHeight + (lineHeight - 14) / 2 + 5 + heightMain, iAnfX + item.Width + (checkwidth - 14) / 2 + 6, i * lineHeight + (lineHeight - 14) / 2 + 8 + heightMain);
                                                gr.DrawLine(penCheck, iAnfX + item.Width + (checkwidth - 14) / 2 + 3, i * lineHeight + (lineHeight - 14) / 2 + 6 + heightMain, iAnfX + item.Width + (checkwidth - 14) / 2 + 6, i * lineHeight + (lineHeight - 14) / 2 + 9 + heightMain);
                                                gr.DrawLine(penCheck, iAnfX + item.Width + (checkwidth - 14) / 2 + 3, i * lineHeight + (lineHeight - 14) / 2 + 7 + heightMain, iAnfX + item.Width + (checkwidth - 14) / 2 + 6, i * lineHeight + (lineHeight - 14) / 2 + 10 + heightMain);
                                                gr.DrawLine(penCheck, iAnfX + item.Width + (checkwidth - 14) / 2 + 7, i * lineHeight + (lineHeight - 14) / 2 + 7 + heightMain, iAnfX + item.Width + (checkwidth - 14) / 2 + 11, i * lineHeight + (lineHeight - 14) / 2 + 3 + heightMain);
                                                gr.DrawLine(penCheck, iAnfX + item.Width + (checkwidth - 14) / 2 + 7, i * lineHeight + (lineHeight - 14) / 2 + 8 + heightMain, iAnfX + item.Width + (checkwidth - 14) / 2 + 11, i * lineHeight + (lineHeight - 14) / 2 + 4 + heightMain);
                                                gr.DrawLine(penCheck, iAnfX + item.Width + (checkwidth - 14) / 2 + 7, i * lineHeight + (lineHeight - 14) / 2 + 9 + heightMain, iAnfX + item.Width + (checkwidth - 14) / 2 + 11, i * lineHeight + (lineHeight - 14) / 2 + 5 + heightMain);
                                            }
                                        }
                                        if (bDrawBorder)
                                        {
                                            gr.DrawRectangle(penGrid, iAnfX + item.Width, i * lineHeight + heightMain, checkwidth, lineHeight);
                                        }
                                        iAnfX += checkwidth;
                                        gr.DrawLine(penGrid, iAnfX + item.Width, i * lineHeight + heightMain + 1, iAnfX + item.Width, i * lineHeight + heightMain + lineHeight);
                                    }
                                }
                            }
                        }
                        if (bDrawBorder)
                        {
                            // Optional border rectangle at the current iAnfX, which has already
                            // moved past any check strip drawn for this cell.
                            gr.DrawRectangle(penGrid, iAnfX, i * lineHeight + heightMain, item.Width, lineHeight);
                        }
                        // Invisible columns (b false) inside the view add no width, so later
                        // columns close up.
                        iAnfX += item.Width;
                        if (Items[rowNr].SubItems.Count > j)
                        {
                            // SetChangeDel is called on each subitem whose cell was drawn in the
                            // visible range.
                            Items[rowNr].SubItems[j].SetChangeDel();
                        }
                    }
                }
                else
                {
                    // Once the left edge is past the drawable width, no later column can be in
                    // view, so the loop ends.
                    if (iAnfX > ClientSize.Width - scrollWidth)
                    {
                        break;
                    }
                    if (b)
                    {
                        // A column scrolled off the left still advances the x position by its
                        // width plus any check strip.
                        iAnfX += item.Width + l;
                    }
                }
                j++;
            }

            // The row header covers x 0 to widthMain and is drawn after the cells. Because of this
            // order, its fill hides any cell that scrolled under it.
            if (bRowVis)
            {
                // Header colour: the selection brush for a selected full row under bFullrowSame,
                // brushCommon for items with an index below iCommon, and brushColumn for all
                // others.
                if (bFullrow && bFullrowSame && selectLine == rowNr)
                {
                    gr.FillRectangle(brushBackSelect, 0, i * lineHeight + heightMain + 1 + offsThick, widthMain, lineHeight - offsThick * 2);
                }
                else if (iCommon > rowNr)
                {
                    gr.FillRectangle(brushCommon, 0, i * lineHeight + heightMain + 1 + offsThick, widthMain, lineHeight - offsThick * 2);
                }
                else
                {
                    gr.FillRectangle(brushColumn, 0, i * lineHeight + heightMain + 1 + offsThick, widthMain, lineHeight - offsThick * 2);
                }
                // When row images are shown, the rightmost iRowsImageWidth pixels of the header
                // are kept for the image, and the header's horizontal lines stop short of it.
                int InsertWidth = 0;
                if (bRowsImageVis)
                {
                    InsertWidth = iRowsImageWidth;
                }
                // Only slot 0 draws a header top line. For later slots, the bottom line of the row
                // above serves as the top line.
                if (i == 0)
                {
                    gr.DrawLine(penGrid, 0, i * lineHeight + heightMain + 1, widthMain - InsertWidth, i * lineHeight + heightMain + 1);
                }
                gr.DrawLine(penGrid, 0, i * lineHeight + heightMain + lineHeight, widthMain - InsertWidth, i * lineHeight + heightMain + lineHeight);
                gr.DrawLine(penGrid, widthMain, i * lineHeight + heightMain + 1, widthMain, i * lineHeight + heightMain + lineHeight);
                gr.DrawLine(penGrid, 0, i * lineHeight + heightMain + 1, 0, i * lineHeight + heightMain + lineHeight);

                if (bRowsImageVis)
                {
                    // With bColorOther the image strip takes the same alternating stripe colour as
                    // the cells, not the header colour.
                    if (bColorOther)
                    {
                        if ((i + vscrollValue) % 2 == 0)
                        {
                            brushDraw.Color = BackColor;
                        }
                        else
                        {
                            brushDraw.Color = colorBackAlt;
                        }
                        gr.FillRectangle(brushDraw, widthMain - InsertWidth, i * lineHeight + heightMain + 1 + offsThick, InsertWidth, lineHeight - offsThick * 2);
                        // When the header itself is the selection (selectCol -1) and row headers
                        // are clickable, the image strip gets the same three-pixel colorSelect
                        // frame used for a focused cell.
                        if (bFullrow && bFullrowSame && selectLine == rowNr && selectCol == -1 && RowHeadersClickable)
                        {
                            penTemp.Color = colorSelect;
                            gr.DrawRectangle(penTemp, widthMain - InsertWidth + 1, i * lineHeight + heightMain + 1 + offsThick, InsertWidth - 1 - 1, lineHeight - offsThick * 2 - 1);
                            gr.DrawRectangle(penTemp, widthMain - InsertWidth + 2, i * lineHeight + heightMain + 1 + offsThick + 1, InsertWidth - 1 - 1 - 2, lineHeight - offsThick * 2 - 1 - 2);
                            gr.DrawRectangle(penTemp, widthMain - InsertWidth + 3, i * lineHeight + heightMain + 1 + offsThick + 2, InsertWidth - 1 - 1 - 4, lineHeight - offsThick * 2 - 1 - 4);
                        }
                    }
                    // Any exception while looking up or drawing the image is discarded, so the
                    // rest of the row is still drawn.
                    try
                    {
                        // Only an ImageIndex inside imTypeList with a non-null entry is drawn.
                        if (Items[rowNr].ImageIndex > -1 && Items[rowNr].ImageIndex < imTypeList.Length && imTypeList[Items[rowNr].ImageIndex] != null)
                        {
                            Size size = imTypeList[Items[rowNr].ImageIndex].Size;
                            int InstWidPos = 0;
                            int InsertHeightPos = 0;
                            int InsertHeightPosTemp = 0;
                            float InstRatio = 1f;
                            float InstRatio2 = 1f;
                            // InstRatio is the image's width/height and InstRatio2 is the slot's
                            // width/height. Each keeps 1 when its height is 0, which avoids
                            // dividing by zero.
                            if (size.Height > 0)
                            {
                                InstRatio = (float)size.Width / size.Height;
                            }
                            if (lineHeight > 0)
                            {
                                InstRatio2 = (float)InsertWidth / lineHeight;
                            }
                            // When the slot is relatively narrower than the image, the vertical
                            // leftover is the row height minus the image height. Otherwise the
                            // horizontal leftover is the slot width minus the image width scaled
                            // to row height, and the slot ratio is used from here on.
                            if (InstRatio2 != InstRatio)
                            {
                                if (InstRatio2 < InstRatio)
                                {
                                    InsertHeightPosTemp = lineHeight - size.Height;
                                }
                                else
                                {
                                    InsertHeightPosTemp = 0;
                                    // Example: slot 20 wide, lineHeight 30, image 16x32. InstRatio
                                    // 0.5 is below InstRatio2 0.667, so InstWidPos = 20 - 30*0.5 =
                                    // 5 and InstRatio becomes 0.667.
                                    InstWidPos = Convert.ToInt32(InsertWidth - lineHeight * InstRatio);
                                    InstRatio = InstRatio2;
                                }
                                InsertHeightPos = InsertHeightPosTemp / 2;
                            }
                            // A ratio below 1 draws the image scaled into the slot minus the
                            // leftovers. In the example that is 15 by 30 pixels, shifted right by
                            // 5/2 = 2. A ratio of 1 or more draws it at its own pixel size,
                            // centred.
                            if (InstRatio < 1f)
                            {
                                gr.DrawImage(imTypeList[Items[rowNr].ImageIndex], new Rectangle(widthMain - InsertWidth - 1 + InstWidPos / 2, i * lineHeight + 2 + heightMain + InsertHeightPos, InsertWidth - InstWidPos, lineHeight - InsertHeightPosTemp), 0, 0, size.Width, size.Height, GraphicsUnit.Pixel, imAttr);
                            }
                            else
                            {
                                // For unscaled drawing the offsets are recomputed from the real
                                // image size, halved for centring.
                                InstWidPos = InsertWidth - size.Width;
                                InsertHeightPos = (lineHeight - size.Height) / 2;
                                gr.DrawImage(imTypeList[Items[rowNr].ImageIndex], new Rectangle(widthMain - InsertWidth + InstWidPos / 2, i * lineHeight + 2 + heightMain + InsertHeightPos, size.Width, size.Height), 0, 0, size.Width, size.Height, GraphicsUnit.Pixel, imAttr);
                            }
                        }
                    }
                    catch
                    {
                    }
                    // Left edge line of the image strip.
                    gr.DrawLine(penGrid, widthMain - InsertWidth, i * lineHeight + heightMain + 1, widthMain - InsertWidth, i * lineHeight + heightMain + lineHeight);
                }
                // Row borders are drawn again across the header, because the header fill above
                // covered them.
                if (Items[rowNr].DrawRowBorder)
                {
                    gr.DrawLine(penGrid, 0, i * lineHeight + heightMain + lineHeight, widthMain, i * lineHeight + heightMain + lineHeight);
                }
                if (bVisAllItem && rowNr > 0 && Items[rowNr - 1].DrawRowBorder)
                {
                    gr.DrawLine(penGrid, 0, i * lineHeight + heightMain + 1, widthMain, i * lineHeight + heightMain + 1);
                }
                // Header text is cut to the header width minus the image strip.
                string headerText = CutText(Items[rowNr].Text, widthMain - InsertWidth, true);
                if (headerText != null && headerText.Length > 0)
                {
                    if (RowHeadersTextCenter)
                    {
                        gr.DrawString(headerText, Font, brushTextCol, new RectangleF(0, i * lineHeight + 2 + heightMain, widthMain - InsertWidth, lineHeight), sffix);
                    }
                    else
                    {
                        // Left-aligned header text starts 2 pixels in and is moved down by half
                        // the spare height. Example: lineHeight 30 and lineHeightReal 18 move it 6
                        // pixels.
                        gr.DrawString(headerText, Font, brushTextCol, new RectangleF(2, i * lineHeight + 2 + heightMain + (lineHeight - lineHeightReal) / 2, widthMain - InsertWidth, lineHeight));
                    }
                }
            }
            // The selected line is marked by two-pixel lines at its top and bottom across the full
            // width. In flat style they keep the grid colour, and otherwise they are drawn in
            // colorSelect.
            if (selectLine == rowNr)
            {
                if (!VELRETORColors.bStyleFlat)
                {
                    penGrid.Color = colorSelect;
                }
                // These marker lines are drawn on graphicsBuffer, not on the gr passed in.
                graphicsBuffer.DrawLine(penGrid, 0, i * lineHeight + heightMain + 1, Width, i * lineHeight + heightMain + 1);
                graphicsBuffer.DrawLine(penGrid, 0, i * lineHeight + heightMain + 2, Width, i * lineHeight + heightMain + 2);
                graphicsBuffer.DrawLine(penGrid, 0, i * lineHeight + heightMain + lineHeight - 1, Width, i * lineHeight + heightMain + lineHeight - 1);
                graphicsBuffer.DrawLine(penGrid, 0, i * lineHeight + heightMain + lineHeight, Width, i * lineHeight + heightMain + lineHeight);
                if (!VELRETORColors.bStyleFlat)
                {
                    // Restores the grid colour so grid lines drawn after this call are not in the
                    // selection colour.
                    penGrid.Color = colorGrid;
                }
            }
            // Repaints the strip at the bottom of the client area, scrollHeight plus
            // rowgotoHeightVis high. This covers any part of a row that reached into it.
            if (scrollHeight != 0)
            {
                brushDraw.Color = BackColor;
                gr.FillRectangle(brushDraw, 0, ClientSize.Height - scrollHeight - rowgotoHeightVis, ClientSize.Width, scrollHeight + rowgotoHeightVis);
            }
            if (!bdrawAll)
            {
                // When not redrawing everything, only this row's area is invalidated. The extra
                // pixel of height includes the bottom border line.
                Invalidate(new Rectangle(0, i * lineHeight + heightMain, Width, lineHeight + 1));
            }
        }
    }
}
