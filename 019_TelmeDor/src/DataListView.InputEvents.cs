using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace TelmeDor
{
    public partial class DataListView : TouchEventControl
    {
        /// <summary>
        /// Moves the selected column within the current row: right when next is true, left
        /// otherwise. It skips hidden columns and, while ishowOnlyOneColumn is 0 or more, every
        /// column except that one. In CheckLabel columns, selectColTemp steps through the label
        /// positions before the selection leaves the column. end jumps to the last usable column
        /// (right) or the first (left). first wraps a right move that finds no further column back
        /// to the first usable one. Returns true only when the closing refresh sequence ran.
        /// </summary>
        private bool NextCell(bool next, bool end, bool first)
        {
            bool b;
            // When rows exist but none is selected, start on row 0, or on whatever
            // GetSelectLineAct gives when not every item is visible.
            if ((Items.Count > 0) && (selectLine < 0))
            {
                selectLine = 0;
                if (!bVisAllItem)
                {
                    selectLine = GetSelectLineAct(0, 0, true);
                }
            }
            // Clamps a row index that lies past the list. With an empty list and selectLine at 0,
            // this gives -1.
            if (selectLine > Items.Count - 1)
            {
                selectLine = Items.Count - 1;
                if (!bVisAllItem)
                {
                    selectLine = GetSelectLineAct(Items.Count - 1, 0, false);
                }
            }
            // With no columns at all, selectCol drops to -1 here, and the method returns false a
            // few lines below.
            if (selectCol > columns.Count - 1) selectCol = columns.Count - 1;
            // With this condition firstly the row header cell is selected
            if (RowHeadersClickable && selectCol == -1 && columns.Count > 0)
            {
                // Leaving the row header takes the first column whose Visible flag is set; this
                // scan looks only at Visible. A right move ends at once with the refresh sequence.
                // A left move carries on into the left-step logic from this column.
                int iTempCol = 0;
                while (iTempCol < columns.Count && columns[iTempCol].Visible == false)
                {
                    iTempCol++;
                }
                if (iTempCol <= columns.Count - 1)
                {
                    selectCol = iTempCol;
                    if (next)
                    {
                        CellChangeFire();
                        HScrollAuto();
                        InvalidateItem(selectLine);
                        CheckControl(selectLine, selectCol);
                        return true;
                    }
                }
            }
            // Still on the row header, either because header clicking is off or because no column
            // is visible: there is nowhere to move.
            if (selectCol < 0) return false;
            b = false;
            int iCol = selectCol;
            if (next)  // "right key" was pressed
            {
                // iCount is the number of label positions in a CheckLabel column and 0 for other
                // columns. selectColTemp 0 is the cell itself; 1..iCount are its labels. With
                // three labels, right presses go 0, 1, 2, 3 and only then to the next column.
                int iCount = 0;
                if (columns[selectCol].CellType == CellType.CheckLabel && columns[selectCol].ComboList != null)
                {
                    iCount = columns[selectCol].ComboList.Count;
                }
                // A right step is possible while a column lies further right or label positions
                // remain in this one.
                if ((selectCol < columns.Count - 1) || (selectColTemp < iCount))
                {
                    if (selectColTemp < iCount)
                    {
                        selectColTemp++;
                    }
                    else
                    {
                        // Take one column to the right. With end, start instead from the last
                        // column, so the search below lands on the rightmost usable column.
                        iCol++;
                        if (end) iCol = columns.Count - 1;
                        b = columns[iCol].Visible;
                        // b is true only for a visible column that also matches ishowOnlyOneColumn
                        // when single-column mode is on. Both operands are bool, so & gives the
                        // same result as &&.
                        if (ishowOnlyOneColumn >= 0 & b) b = ishowOnlyOneColumn == iCol;
                        if (!b)
                        {
                            // The search steps right normally. With end it steps left from the
                            // last column, moving back toward the current one.
                            int I1 = 1;
                            if (end) I1 = -1;
                            while (!b)
                            {
                                iCol += I1;
                                if (iCol < 0) break;
                                if (iCol >= columns.Count) break;
                                b = columns[iCol].Visible;
                                if (ishowOnlyOneColumn >= 0 & b) b = ishowOnlyOneColumn == iCol;
                            }
                            // If the search ran off either end, it counts as no move at all.
                            if ((iCol < 0) || (iCol >= columns.Count)) iCol = selectCol;
                            // No usable column lies to the right. With first, the selection wraps
                            // to the first usable column, scanning from 0 and keeping selectCol if
                            // none is found. In both cases false is returned, so the refresh
                            // sequence at the end does not run, even when wrapping changed
                            // selectCol.
                            if (iCol == selectCol)
                            {
                                if (first)
                                {
                                    iCol = 0;
                                    selectColTemp = 0;
                                    b = columns[iCol].Visible;
                                    if (ishowOnlyOneColumn >= 0 & b) b = ishowOnlyOneColumn == iCol;
                                    if (!b)
                                    {
                                        while (!b)
                                        {
                                            iCol++;
                                            if (iCol < 0) break;
                                            if (iCol >= columns.Count) break;
                                            b = columns[iCol].Visible;
                                            if (ishowOnlyOneColumn >= 0 & b) b = ishowOnlyOneColumn == iCol;
                                        }
                                        if ((iCol < 0) || (iCol >= columns.Count)) iCol = selectCol;
                                    }
                                    selectCol = iCol;
                                }
                                return false;
                            }
                        }
                        // Commit the new column. Its label position resets to 0, so a CheckLabel
                        // column is entered at its cell.
                        selectCol = iCol;
                        selectColTemp = 0;
                    }
                }
                else
                {
                    // Already at the last column with no label positions left: the same wrap rule
                    // as above applies, and the result is still false.
                    if (first)
                    {
                        iCol = 0;
                        selectColTemp = 0;
                        b = columns[iCol].Visible;
                        if (ishowOnlyOneColumn >= 0 & b) b = ishowOnlyOneColumn == iCol;
                        if (!b)
                        {
                            while (!b)
                            {
                                iCol++;
                                if (iCol < 0) break;
                                if (iCol >= columns.Count) break;
                                b = columns[iCol].Visible;
                                if (ishowOnlyOneColumn >= 0 & b) b = ishowOnlyOneColumn == iCol;
                            }
                            if ((iCol < 0) || (iCol >= columns.Count)) iCol = selectCol;
                        }
                        selectCol = iCol;
                    }
                    return false;
                }
            }
            else  // "left key" was pressed
            {
                // A left step is possible from any column after the first, or from a label
                // position back toward the cell.
                if (selectCol > 0 || selectColTemp > 0)
                {
                    if (selectColTemp > 0)
                    {
                        selectColTemp--;
                    }
                    else
                    {
                        // Take one column to the left. With end, start from column 0, and the
                        // search below then walks right to the first usable column.
                        iCol--;
                        if (end) iCol = 0;
                        b = columns[iCol].Visible;
                        if (ishowOnlyOneColumn >= 0 & b) b = ishowOnlyOneColumn == iCol;
                        if (!b)
                        {
                            int I1 = -1;
                            if (end) I1 = 1;
                            while (!b)
                            {
                                iCol += I1;
                                if (iCol < 0) break;
                                if (iCol >= columns.Count) break;
                                b = columns[iCol].Visible;
                                if (ishowOnlyOneColumn >= 0 & b) b = ishowOnlyOneColumn == iCol;
                            }
                            // No usable column in the search direction, or the search came back to
                            // the current column: the selection stays as it is.
                            if ((iCol < 0) || (iCol >= columns.Count)) return false;
                            if (iCol == selectCol) return false;
                        }
                        // A CheckLabel column entered from the right starts on its last label
                        // position (ComboList.Count), so further left presses walk back through
                        // the labels to the cell. With three labels, selectColTemp becomes 3.
                        selectCol = iCol;
                        if (columns[selectCol].CellType == CellType.CheckLabel && columns[selectCol].ComboList != null)
                        {
                            selectColTemp = columns[selectCol].ComboList.Count;
                        }
                        else
                        {
                            selectColTemp = 0;
                        }
                    }
                }
                else
                {
                    return false;
                }
            }
            // The shared ending for a successful move: CellChangeFire, HScrollAuto, a repaint of
            // the selected row, then CheckControl on the new cell. This is the same sequence as
            // the row-header step above.
            CellChangeFire();
            HScrollAuto();
            InvalidateItem(selectLine);
            CheckControl(selectLine, selectCol);
            return true;
        }

        /// <summary>
        /// Handles touch gestures from the base class. Type 0 begins a gesture, later calls carry
        /// movement deltas, and type 255 ends a column resize. A touch down in the header band
        /// within 5 px of a visible column's right edge starts a resize drag. Other gestures in the
        /// row area pan both scroll bars, measured from the values saved at touch down. Exceptions
        /// are reported through EventSetMsgFromCSharpFire, and the base handler always runs
        /// afterwards.
        /// </summary>
        public override void MultiTouchMove(Control control, byte type, int movex, int movey)
        {
            try
            {
                
                // type is a byte, so type < 1 is the touch-down case, 0.
                if (type < 1) // touch down (0)
                {
                    bTouchMoved = false;
                    moveSumY = 0;
                    // Saves the scroll positions at touch down. Later calls compute the new
                    // positions from these saved values plus the total movement, not step by step,
                    // so rounding does not add up over many small moves.
                    saveSVValue = vscrollValue;
                    moveSumX = 0;
                    saveSHValue = hscrollValue;

                    if ((type == 0)&&(bMouseMove == false))   
                    {
                        // On touch down, movex and movey carry a screen position, which is
                        // converted to client coordinates here. On later calls they are deltas.
                        Point pNow = this.PointToClient(new Point(movex, movey));
                        mousePoint = pNow;
                        
                        if (pNow.Y < heightMain && mouseMovePos == 0 ) 
                        {
                            bMouseMove = false;
                            // widthCol starts at the left edge of the first column on screen, then
                            // adds each usable column's width to reach its right edge. Example:
                            // widthMain 40, hscrollValue 0, widths 100 and 80 give edges at 140
                            // and 220. A touch at X 137 falls within ±5 of 140 and picks column 0.
                            widthCol = widthMain - hscrollValue;
                            bool b = false;
                            for (int i = 0; i < columns.Count; i++)
                            {
                                b = columns[i].Visible;
                                if (ishowOnlyOneColumn >= 0 & b) b = ishowOnlyOneColumn == i;
                                if (b)
                                {
                                    widthCol += columns[i].Width;
                                    if (pNow.X >= widthCol - 5 && pNow.X <= widthCol + 5)
                                    {
                                        selindex = i;
                                        bMouseMove = true;
                                        mouseMovePos = widthCol;
                                        // The drag remembers the edge position (mouseMovePos) and
                                        // the column's width at the start (getControlWidth). The
                                        // final width is computed from these two.
                                        getControlWidth = columns[selindex].Width;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    
                    return;

                }
                // else type =1 >>move

                // detekcia ci doslo k pohybu v smere x alebo y
                if (!bTouchMoved)
                {
                    // bTouchMoved latches on the first nonzero delta. It is cleared again only at
                    // the next touch down or at the end of a drag.
                    if ((movex != 0) || (movey != 0)) bTouchMoved = true;
                }

                if (bMouseMove)// pohyb stlpec montoval
                {
                    // mousePoint.X adds up the deltas, so it follows the finger's current X during
                    // a resize.
                    mousePoint.X += movex; 
                    if (type == 255)  // koniec
                    {
                        bTouchMoved = false;
                        // New width = start width + (current X − start edge). Example: width 100,
                        // edge 140, finger now at 170 gives 130. Results not above minCellwidth
                        // become minCellwidth. Layout, scroll bars, editor location and painting
                        // are then recomputed, and eColWChanged receives the column index.
                        if (columns[selindex].Width != getControlWidth + mousePoint.X - mouseMovePos)
                        {
                            if (getControlWidth + mousePoint.X - mouseMovePos > minCellwidth)
                            {
                                columns[selindex].Width = getControlWidth + mousePoint.X - mouseMovePos;
                            }
                            else
                            {
                                columns[selindex].Width = minCellwidth;
                            }
                            
                            if (eColWChanged != null) eColWChanged.Invoke(this, selindex);
                            ReCalculateItems(0);
                            ScrollBarOptions(true);
                            CheckControlLocation();
                            InvalidateAll();
                        }
                        // The drag state is cleared whether or not the width changed.
                        mouseMovePos = 0;
                        bMouseMove = false;
                    }
                    else if (movex != 0) this.Invalidate();
                    
                    return;
                }
                else
                {
                    // Touches that start in the header band without hitting a column edge do not
                    // scroll.
                    if (mousePoint.Y < heightMain)
                    // nezobrazi sa tu v touchMove t.J. Kurzor v hlave slista a neriadkoch
                    {
                        return;
                    }
                }
                // Running totals since touch down. The saved scroll values are offset by these
                // totals.
                moveSumX += movex;
                moveSumY += movey;

                // do riadkov - vertikalne
                if ((vScrollBar != null) && (lineHeight != 0) && (bTouchMoved))
                {
                    // Each lineHeight pixels of vertical drag moves one row. A downward drag
                    // (positive) lowers the value, so the content follows the finger. Example:
                    // lineHeight 20 and moveSumY 45 give iMove 2, so the value becomes the saved
                    // value − 2. The upper clamp Maximum − LargeChange + 1 is the largest value a
                    // WinForms scroll bar reaches through user scrolling.
                    int iMove = moveSumY / lineHeight;
                    int newValue = saveSVValue - iMove;
                    if (vScrollBar.Maximum > 0)
                    {
                        if (newValue > vScrollBar.Maximum - vScrollBar.LargeChange + 1)
                            newValue = vScrollBar.Maximum - vScrollBar.LargeChange + 1;
                    }
                    else
                    {
                        if (newValue > vScrollBar.Maximum)
                            newValue = vScrollBar.Maximum;
                    }
                    if (newValue < vScrollBar.Minimum)
                        newValue = vScrollBar.Minimum;
                    
                    if (newValue != vScrollBar.Value)
                    {
                        vScrollBar.Value = newValue;
                    }
                }
                // horizontalny posun
                if ((hScrollBar != null) && (bTouchMoved))
                {
                    // Horizontal panning uses 10 px per scroll unit. Integer division truncates
                    // toward zero. Example: moveSumX −35 gives iMove −3, so the value becomes the
                    // saved value + 3, clamped in the same way as the vertical bar.
                    int iMove = moveSumX / 10;
                    int newValue = saveSHValue - iMove;
                    if (hScrollBar.Maximum > 0)
                    {
                        if (newValue > hScrollBar.Maximum - hScrollBar.LargeChange + 1)
                            newValue = hScrollBar.Maximum - hScrollBar.LargeChange + 1;
                    }
                    else
                    {
                        if (newValue > hScrollBar.Maximum)
                            newValue = hScrollBar.Maximum;
                    }
                    if (newValue < hScrollBar.Minimum)  newValue = hScrollBar.Minimum;
                    if (newValue != hScrollBar.Value)
                    {
                        hScrollBar.Value = newValue;
                    }
                }
            }
            catch (Exception exc)
            {
                // A failed gesture is only reported; the base handler below still receives the
                // event.
                VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 902, "dlistview multitouch: " + exc.Message);
            }
            base.MultiTouchMove(control, type, movex, movey);
        }

        /// <summary>
        /// Converts mousePoint.X into a column index and passes it to eClickCol. The index counts
        /// every column, hidden ones included. A click to the right of all columns gives
        /// columns.Count.
        /// </summary>
        private void GetColumsClick()
        {
            int xNow = 0;
            int iCol = -1;
            // j is the click X measured from the first column's left edge, plus hscrollValue.
            // Example: widthMain 40, hscrollValue 0 and X 170 give j 130. With widths 100 and 80,
            // column 0 ends at 100 (< 130), and column 1 ends at 180 (≥ 130), so the index is 1.
            int j = mousePoint.X - widthMain;
            if(j > -1)
            {
                j += hscrollValue;
                iCol = 0;
            }
            bool b = false;
            foreach (DataColumnItem dci in columns)
            {
                b = dci.Visible;
                if (ishowOnlyOneColumn >= 0 & b) b = ishowOnlyOneColumn == iCol;
                if (b)
                {
                    xNow += dci.Width;
                    if (xNow >= j) break;
                    // A CheckLabel column takes up an extra checkwidth pixels for each label after
                    // its own width. A click in that strip stops the search on this column.
                    if (dci.CellType == CellType.CheckLabel)
                    {
                        int CheckNumber = checkwidth * dci.ComboList.Count;
                        if (xNow + CheckNumber < j)
                        {
                            xNow += CheckNumber;
                        }
                        else
                        {
                            int cllocation = (j - xNow) / checkwidth;
                            break;
                        }
                    }
                }
                iCol++;
            }
            // The event is raised only when a handler is attached.
            if (eClickCol != null) eClickCol(this, iCol);
        }

        /// <summary>
        /// Reports whether focus lies with this control, its textboxFocus helper, or an editor
        /// textbox or combobox currently hosted in Controls. Any exception is swallowed, and the
        /// value reached so far is returned.
        /// </summary>
        public bool GetFocused()
        {
            bool b = false;
            try
            {
                b = this.Focused;
                if (!b)
                {
                    if ((textboxFocus != null) && textboxFocus.Focused) b = true;
                }
                if (!b)
                {
                    if (textbox != null)
                    {
                        if (this.Controls.Contains(textbox)) b = textbox.Focused;
                    }
                    if (combobox != null)
                    {
                        if (this.Controls.Contains(combobox)) b = combobox.Focused;
                    }
                }
            }
            catch
            { }
            return b;
        }

        /// <summary>
        /// For each row whose cell in column iCol parses to an integer above max, lowers that value
        /// by one. Each change is written only if DataCorrect accepts it. Text that does not parse
        /// counts as 0 and is never changed. Example: numbers 1, 2, 3 with max 2 become 1, 2, 2,
        /// which closes the gap after number 2 was cleared. Returns false only for a negative
        /// column.
        /// </summary>
        private bool CheckReduceNumber(int iCol, int max)
        {
            bool dRet = false;
            int iValue = 0;
            if (iCol > -1)
            {
                for (int i = 0; i < Items.Count; i++)
                {
                    iValue = 0;
                    if (Items[i].SubItems.Count > iCol)
                    {
                        if (!int.TryParse(Items[i].SubItems[iCol].Text, out iValue)) iValue = 0;
                        if (iValue > max)
                        {
                            iValue--;
                            if (DataCorrect(iValue.ToString(), iValue, i, iCol))
                            {
                                Items[i].SubItems[iCol].Text = iValue.ToString();
                                InvalidateItem(i);
                            }
                        }
                    }
                }
                dRet = true;
            }
            return dRet;
        }

        /// <summary>
        /// Returns one more than the largest integer in the column, with 1 as the minimum. Text
        /// that does not parse counts as 0. Example: 1, 3 and "x" give 4; an empty list gives 1.
        /// </summary>
        private int CheckNextNumber(int iCol)
        {
            int dRet = 1;
            int iValue = 0;
            if (iCol > -1)
            {
                for (int i = 0; i < Items.Count; i++)
                {
                    iValue = 0;
                    if (Items[i].SubItems.Count > iCol)
                    {
                        if (!int.TryParse(Items[i].SubItems[iCol].Text, out iValue)) iValue = 0;
                        if (dRet <= iValue)
                        {
                            dRet = iValue + 1;
                        }
                    }
                }
            }
            return dRet;
        }

        #region dotnet override
        
        /// <summary>
        /// Repaints everything before the base raises EnabledChanged.
        /// </summary>
        protected override void OnEnabledChanged(EventArgs e)
        {
            InvalidateAll();
            base.OnEnabledChanged(e);
        }

        /// <summary>
        /// Turns a click at mousePoint into a row and column selection. mousePoint comes from
        /// OnMouseDown or OnPointerDown. The click also records bClickIsColumn and bLimitIn for
        /// OnDoubleClick, which follows it.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            // Takes focus unless the control or its textboxFocus helper already has it.
            if ((this.Focused == false) && ((textboxFocus == null) || (textboxFocus.Focused == false)))  this.Focus();
            // na vsetkych zariadeniach focus nedostane, preto:
            if ((this.Focused == false) && (textboxFocus != null) && (textboxFocus.Focused == false)) textboxFocus.Focus();

            // If selectCol is beyond the current columns, the click is dropped completely, and the
            // base does not raise Click.
            if (selectCol > columns.Count - 1) return;
            // A click between the caption height and heightMain is a column-header click, unless a
            // resize drag is active. It is reported through GetColumsClick.
            bClickIsColumn = false;
            if (mousePoint.Y >= lineHeightCap && mousePoint.Y < heightMain)
            {
                if (!bMouseMove)
                {
                    bClickIsColumn = true;
                    GetColumsClick();
                }
            }
            // Row under the click = (Y − heightMain) / lineHeight + vscrollValue. Example:
            // heightMain 30, lineHeight 20, vscrollValue 5 and Y 75 give row 7. Clicks above the
            // rows stay negative and select nothing.
            int index = mousePoint.Y - heightMain;  // pozor nepouzivat MousePoint
            if (index >= 0)
            {
                index = index / lineHeight + vscrollValue;
            }

            // A click that ends a resize drag never selects a row.
            if (bMouseMove) index = -1;
            
            // zobrazenie dole bolo presunute sem. Problem je ze pri posledny items je vidno aj limit dole kde je grid aj items
            bLimitIn = false;
            // Only clicks on an existing row change the selection.
            if ((index >= 0) && (Items.Count > index))
            {
                int oldLine = selectLine;
                selectLine = index;
                
                int iLinesHide = GetHideLinesAct(index - vscrollValue, true);
                // iLinesHide je offset = o tolko riadkov movnut vpravo
                // ak je vyssie toto je # riadkov o ktore je index viac posunuty nadol t.j kliknut je vyssie
                // ak tento klik je nizsie ako Items tak funckia vracia komol celkovy pocet skrytych riadkov  
                selectLine += iLinesHide;
                
                // hlada ci riadky nad treba prepocitavat
                int iLinesHideDown = GetHideLinesCount(oldLine);
                
                // index is reused for the X position in content coordinates, counted from the
                // first column's left edge.
                index = mousePoint.X - widthMain;
                // len ak sme kliknuli do klietky a nie do scrollbaru
                if (index > -1 )
                {
                    index += hscrollValue;
                }
                else
                {
                    // A click left of the columns (on the row header) selects the whole row with
                    // selectCol −1. The old and new rows are drawn straight into graphicsBuffer,
                    // with no general invalidate, and the method returns after raising Click.
                    bool bVis = bRowVis;
                    selectCol = -1;
                    if (selectLine > -1) bLimitIn = true;
                    if(selectLine != oldLine)
                    {
                        CellChangeFire();
                    }
                    if (selectLine != oldLine)
                    {
                      // Screen row = absolute row − hidden rows counted above it − vscrollValue.
                      DrawItem(graphicsBuffer, (oldLine - iLinesHideDown) - vscrollValue, oldLine);
                      DrawItem(graphicsBuffer, (selectLine - iLinesHide) - vscrollValue, selectLine);
                    }
                    else
                    {
                        DrawItem(graphicsBuffer, (selectLine - iLinesHide) - vscrollValue, selectLine);
                    }
                    CheckControl(selectLine, selectCol);
                    base.OnClick(e);
                    return;
                }
                // The same column search as in GetColumsClick, except that find counts every
                // column and the CheckLabel strip also gives a label position.
                int size = 0;
                int find = 0;
                int iSelectColTemp = 0;
                bool b = false;
                foreach (DataColumnItem dci in columns)
                {
                    b = dci.Visible;
                    // In single-column mode only the column whose position equals
                    // ishowOnlyOneColumn can be hit.
                    if (ishowOnlyOneColumn >= 0) b = (ishowOnlyOneColumn == find) && dci.Visible;
                    if (b)
                    {
                        size += dci.Width;
                        if (size >= index)
                        {
                            break;
                        }
                        if (dci.CellType == CellType.CheckLabel)
                        {
                            int iSizeAdd = checkwidth * dci.ComboList.Count;
                            if (size + iSizeAdd < index)
                            {
                                size += iSizeAdd;
                            }
                            else
                            {
                                // The first label box is position 1, because 0 is kept for the
                                // cell itself. Example: columns end at 100, checkwidth 20 and
                                // index 145 give (45 / 20) + 1 = 3.
                                iSelectColTemp = ((index - size) / checkwidth) + 1;
                                break;
                            }
                        }
                    }
                    find++;
                }
                bool bChanged = false;
                // find below columns.Count means a column was hit. find equal to columns.Count
                // means the click lay right of every column, and selectCol becomes −2.
                if (find < columns.Count)
                {
                    bLimitIn = true;
                    if (selectCol != find)
                    {
                        bChanged = true;
                        selectCol = find;
                    }
                }
                else
                {
                    bLimitIn = false;
                    if (find == columns.Count)
                    {
                        find = -2; // kliknute do hlavicky na konci 
                        if (selectCol != find)
                        {
                            bChanged = true;
                            selectCol = find;
                        }
                    }
                }
                // Cell-change notification runs when either the row or the column changed.
                if(bChanged || selectLine != oldLine)
                {
                    CellChangeFire();
                }
                // The label position is taken over only on editable CheckLabel cells. This change
                // comes after the notification above, so on its own it causes a redraw but no
                // notification.
                if (selectLine > -1 && selectCol > -1 && bReadOnly == false)
                {
                    if (columns[selectCol].CellType == CellType.CheckLabel)
                    {
                        if (selectColTemp != iSelectColTemp)
                        {
                            selectColTemp = iSelectColTemp;
                            bChanged = true;
                        }
                    }
                }
                // If ScrollAuto scrolled, or otherwise HScrollAuto did, only the editor position
                // is rechecked. Only when neither scrolled are the affected rows drawn directly,
                // and a row is drawn only if it changed.
                if (ScrollAuto(selectLine, false, false))
                {
                    CheckControl(selectLine, selectCol);
                }
                else
                {
                    CheckControl(selectLine, selectCol);
                    if (! HScrollAuto())
                    {
                    // teraz riadok ak ma skryte riadky nad nim, prekresli iba posunute riadky a nie vsetky
                        if (selectLine != oldLine)
                        {
                            DrawItem(graphicsBuffer, (oldLine - iLinesHideDown) - vscrollValue, oldLine);
                            DrawItem(graphicsBuffer, (selectLine - iLinesHide) - vscrollValue, selectLine);
                        }
                        else
                        {
                            if (bChanged)
                            {
                                DrawItem(graphicsBuffer, (selectLine - iLinesHide) - vscrollValue, selectLine);
                            }
                        }
                    }
                }

            }
            // Click is raised after the selection state has been updated.
            base.OnClick(e);
        }

        /// <summary>
        /// Acts on the state left by the OnClick just before it. A double click that hit neither a
        /// cell nor the header is ignored.
        /// </summary>
        protected override void OnDoubleClick(EventArgs e)
        {
            if (!bLimitIn && bClickIsColumn == false)
            {
                 return;
            }
            try
            {
                // If an editor textbox is hosted, it is shown and focused with its text selected.
                // bConFocus is cleared first.
                if (this.Controls.Contains(textbox) && bClickIsColumn==false)
                {
                    bConFocus = false;
                    EventEditDataBeginFire();  // vsetko kvoli tomu aby sa prepaoval Selected Index ComboBoxu
                    textbox.Visible = true;
                    textbox.Focus();
                    textbox.SelectAll();
                }
                
                
                // The same for a hosted combobox. Its list opens only when the combobox is
                // enabled.
                if ((this.Controls.Contains(combobox)) && bClickIsColumn==false)
                {
                    bConFocus = false;
                    EventEditDataBeginFire();
                    combobox.Visible = true;
                    if (combobox.Enabled) combobox.DroppedDown = true; // otvori combobox
                    combobox.Focus();
                }
                
                
                //Vrati na nadradeny prvok tj.tabPage event dvojkliku na sloupec
                //pouziva sa na otvaranie modalneho okna parametrov programu atd. 
                if ((selectLine > -1) && (selectCol == -1))
                {
                     // A double click on the row header raises eDoubleClick. After a right-button
                     // press the argument is null, so handlers can tell which button was used.
                     if (eDoubleClick != null) eDoubleClick(this, bMouseRight? null: new EventArgs());
                }
                // toto je tu prepisane pre poskytovanie ovladania pri dblclicku v hlavicke
                // osetrene je len pre jeden dblclick na cell header, a nic konkretne sa nerobi, len vracia event s selindex == -1
                // event treba niekde osetrit v listWindows, pri settlimitd napriklad
                if ((bClickIsColumn == true) && (selectCol > -1))
                {
                    // A header double click clears the row selection and repaints the row before
                    // raising eDoubleClick. Because selectLine is then −1, the cell branch below
                    // does not run.
                    if (selectLine > -1)
                    {
                        int oldLine = selectLine;
                        selectLine = -1;
                        InvalidateItem(oldLine);
                    }
                    if (eDoubleClick != null) eDoubleClick(this, bMouseRight ? null : new EventArgs());
                }
             
                // editacia bunky
                if (selectLine > -1 && selectCol > -1 && columns.Count > selectCol && bReadOnly == false)
                {
                    // A double click on an editable cell raises eDoubleClick, then toggles
                    // CheckBox and CheckLabel values.
                    if (eDoubleClick != null) eDoubleClick(this, bMouseRight ? null : new EventArgs());
  
                    // A checked cell becomes 0. An unchecked one becomes 1, or in CheckBoxNumber
                    // mode the next free number. When a number is cleared, iMax keeps its old
                    // value, and CheckReduceNumber then moves every higher number down by one. A
                    // value that does not parse sets iMax to int.MaxValue, so nothing is
                    // renumbered. Example: with 1, 2, 3, clearing the 2 leaves 1, 0, 2.
                    if (columns[selectCol].CellType == CellType.CheckBox)
                    {
                        int i = 1;
                        int iMax = -1;
                        if (Items[selectLine].SubItems[selectCol].CheckNumber())
                        {
                            //  ak je actualna hodnota v checkbox kolone ina akoo 0, 1, iba pri checknumber stavoch je to check
                            if (CheckBoxNumber && !int.TryParse(Items[selectLine].SubItems[selectCol].Text, out iMax))
                            {
                                iMax = int.MaxValue;
                            }
                            i = 0;
                        }
                        else
                        {
                            if(CheckBoxNumber)
                            {
                                i = CheckNextNumber(selectCol);
                            }
                        }
                        if (DataCorrect(i.ToString(), i))
                        {
                            Items[selectLine].SubItems[selectCol].Text = i.ToString();
                            if (CheckBoxNumber && iMax > -1)
                            {
                                CheckReduceNumber(selectCol, iMax);
                            }
                        }
                    }
                    else if (columns[selectCol].CellType == CellType.CheckLabel && selectColTemp != 0)
                    {
                        // The cell text holds one digit per label, padded with leading zeros to
                        // ComboList.Count characters. Label position p is character p − 1 from the
                        // left. Example: 4 labels and "101" give "0101".
                        string sValue = Items[selectLine].SubItems[selectCol].Text;
                        sValue = sValue.PadLeft(columns[selectCol].ComboList.Count, '0');
                        // Positions map to ComboList in reverse order: with 4 labels, position 1
                        // uses entry 3. A label whose text is empty is never toggled.
                        int iadd = columns[selectCol].ComboList.Count - selectColTemp; // schhova v combolist... 4-1 = 3 su checkLabels[3]
                        if (columns[selectCol].ComboList[iadd].Text != "")
                        {
                            string sChange = "1";
                            // If CheckNumber reports the character as set, it becomes "0";
                            // otherwise it becomes "1". Leading zeros are then trimmed, with "0"
                            // as the floor. Example: clearing position 2 of "0101" gives "0001",
                            // which is stored as "1".
                            if (CheckNumber(sValue, selectColTemp - 1)) sChange = "0";
                            sValue = sValue.Remove(selectColTemp - 1, 1);
                            sValue = sValue.Insert(selectColTemp - 1, sChange);
                            sValue = sValue.TrimStart('0');
                            if (sValue.Length == 0) sValue = "0";


                            // The new text is written only when DataCorrect accepts it.
                            if (DataCorrect(sValue, 11))
                            {
                                Items[selectLine].SubItems[selectCol].Text = sValue;
                            }
                        }



                    }
                }
            }
            catch (Exception exc)
            {
                // The error message carries the selection indices together with the row count,
                // column count and the selected row's sub-item count, each −1 when unavailable. A
                // message box then shows the error.
                int par = -1;
                int parc = -1;
                int parr = -1;
                if(Items != null)
                {
                    par = Items.Count;
                    if (Items.Count > selectLine && selectLine > -1 && Items[selectLine].SubItems != null) parr = Items[selectLine].SubItems.Count;
                }
                if(columns != null)
                {
                    parc = columns.Count;
                }
                VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 902, exc.Message + " selL-C-2:" + selectLine + "_" + selectCol + "_" + selectColTemp + " MaxL-C-real:" + par + "_" + parc + "_" + parr);
                MessageBox.Show(exc.Message);
            }
            
            // The base handler runs even after an error.
            base.OnDoubleClick(e);
        }

        /// <summary>
        /// A parent font change is passed on only when _inheritParentFont is set.
        /// </summary>
        protected override void OnParentFontChanged(EventArgs e)
        {
            if (_inheritParentFont) base.OnParentFontChanged(e);
        }

        /// <summary>
        /// bCreate is set before the base raises HandleCreated, so HandleCreated handlers already
        /// see it as true.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            bCreate = true;
            base.OnHandleCreated(e);
        }

        /// <summary>
        /// Releases the drawing objects, child editors and lists owned by the control. Afterwards
        /// Items, columns and the buffers are null and bCreate is false.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            bCreate = false;

            if (bitmapBuffer != null)
            {
                bitmapBuffer.Dispose();
            }
            bitmapBuffer = null;
            if (graphicsBuffer != null)
            {
                graphicsBuffer.Dispose();
            }
            graphicsBuffer = null;
            
            if (vScrollBar != null) vScrollBar.Dispose();
            vScrollBar = null;
            if (hScrollBar != null) hScrollBar.Dispose();
            hScrollBar = null;
            if (textbox != null)
            {
                // Removing a new delegate to the same method takes away an earlier subscription of
                // that method, so the editors stop calling into this control before they are
                // disposed.
                textbox.KeyDown -= new KeyEventHandler(textbox_KeyDown);
                textbox.KeyUp -= new KeyEventHandler(textbox_KeyUp);
                textbox.TextChanged -= new EventHandler(textbox_TextChanged);
                textbox.GotFocus -= new EventHandler(textbox_GotFocus);
                textbox.LostFocus -= new EventHandler(textbox_LostFocus);
                textbox.Enter -= new EventHandler(textbox_Enter);
                textbox.EventSendCalc -= new EventHandler(textbox_EventSendCalc);
                textbox.Dispose();
            }
            textbox = null;
            if (combobox != null)
            {
                combobox.KeyDown -= new KeyEventHandler(combobox_KeyDown);
                combobox.KeyUp -= new KeyEventHandler(combobox_KeyUp);
                combobox.GotFocus -= new EventHandler(combobox_GotFocus);
                combobox.LostFocus -= new EventHandler(combobox_LostFocus);
                combobox.SelectedIndexChanged -= new EventHandler(combobox_SelectedIndexChanged);
                combobox.Dispose();
            }
            combobox = null;
            if (labelRowGoto != null) labelRowGoto.Dispose();
            labelRowGoto = null;
            if (panelRowGoto != null)
            {
                panelRowGoto.GotFocus -= new EventHandler(panelRowGoto_GotFocus);
                panelRowGoto.Dispose();
            }
            panelRowGoto = null;
            if (textboxFocus != null)
            {
                textboxFocus.GotFocus -= new EventHandler(textboxFocus_GotFocus);
                textboxFocus.LostFocus -= new EventHandler(textboxFocus_LostFocus);
                textboxFocus.KeyDown -= new KeyEventHandler(textboxFocus_KeyDown);
                textboxFocus.KeyPress -= new KeyPressEventHandler(textboxFocus_KeyPress);
                textboxFocus.Dispose();
            }
            textboxFocus = null;
            if (textboxRowGoto != null)
            {
                textboxRowGoto.GotFocus -= new EventHandler(textboxRowGoto_GotFocus);
                textboxRowGoto.TextChanged -= new EventHandler(textboxRowGoto_TextChanged);
                textboxRowGoto.Dispose();
            }
            textboxRowGoto = null;
            if (sf != null) sf.Dispose();
            sf = null;
            if (sffix != null) sffix.Dispose();
            sffix = null;
            if (fontColumn != null) fontColumn.Dispose();
            fontColumn = null;
            measfont = null;
            if (brushText != null) brushText.Dispose();
            brushText = null;
            if (brushTextSelect != null) brushTextSelect.Dispose();
            brushTextSelect = null;
            if (brushBackSelect != null) brushBackSelect.Dispose();
            brushBackSelect = null;
            if (penGrid != null) penGrid.Dispose();
            penGrid = null;
            if (penControl != null) penControl.Dispose();
            penControl = null;
            if (penCheck != null) penCheck.Dispose();
            penCheck = null;
            if (penTemp != null) penTemp.Dispose();
            penTemp = null;
            if (brushTextCol != null) brushTextCol.Dispose();
            brushTextCol = null;
            // The row, column and ID lists are emptied before their references are dropped.
            if (Items != null) Items.Clear();
            Items = null;
            if (columns != null) columns.Clear();
            columns = null;
            if (listID != null) listID.Clear();
            listID = null;
            
            if (bsource != null) bsource.Dispose();
            bsource = null;
            if (brushWhite != null) brushWhite.Dispose();
            brushWhite = null;
            if (brushDraw != null) brushDraw.Dispose();
            brushDraw = null;
            if (penWhite != null) penWhite.Dispose();
            penWhite = null;
            if (brushCommon != null) brushCommon.Dispose();
            brushCommon = null;
            if (brushColumn != null) brushColumn.Dispose();
            brushColumn = null;
            if (brushCapBack != null) brushCapBack.Dispose();
            brushCapBack = null;
            if (brushCapFore != null) brushCapFore.Dispose();
            brushCapFore = null;
            // The colours are reset to Color.Empty, so the next handle starts without the old
            // selection colours.
            colorBackAlt = Color.Empty;
            colorBackMain = Color.Empty;
            colorSelect = Color.Empty;
            colorSelectActiv = Color.Empty;
            colorSelectInactiv = Color.Empty;
            strFix = null;
            strCaption = null;
            strCaptionInit = null;
            strMaxText = null;
            strRowGotoText = null;
            if (imAttr != null) imAttr.Dispose();
            imAttr = null;
            imTypeList = null;

            base.OnHandleDestroyed(e);
        }
        /// <summary>
        /// On focus the selection switches to the active colour. The selected row is repainted only
        /// when the colour actually changes.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            bConFocus = true;
            if (colorSelect != colorSelectActiv)
            {
                bActive = true;
                colorSelect = colorSelectActiv;
                brushBackSelect.Color = colorSelectActiv;
                InvalidateItem(selectLine);
            }
            base.OnGotFocus(e);
        }

        /// <summary>
        /// The base runs first. If focus moved to a child such as an editor, ContainsFocus is still
        /// true and the active highlight stays.
        /// </summary>
        protected override void OnLostFocus(EventArgs e)
        {
            bConFocus = false;
            base.OnLostFocus(e);
            if (this.ContainsFocus) return;
            if (colorSelect != colorSelectInactiv)
            {
                bActive = false;
                colorSelect = colorSelectInactiv;
                brushBackSelect.Color = colorSelectInactiv;
                InvalidateItem(selectLine);
            }
        }

        /// <summary>
        /// Mouse move: hovering over a column edge in the header arms a resize, and dragging in the
        /// row area with the button down scrolls. Events marked MouseEventFromTouch are ignored
        /// here, because the touch and pointer handlers deal with them.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (MouseEventFromTouch) return;
            mousePoint = new Point(e.X, e.Y);
            // The edge hover test runs only when no resize is in progress and no button is down.
            // It sets bMouseMove and selindex. OnMouseDown then fixes the start edge and start
            // width.
            if (e.Y < heightMain)
            {
                if (mouseMovePos == 0 && bDown == false)
                {
                    bMouseMove = false;
                    bool b = false;
                    widthCol = widthMain - hscrollValue;
                    for (int i = 0; i < columns.Count; i++)
                    {
                        b = columns[i].Visible;
                        if (ishowOnlyOneColumn >= 0 & b) b = ishowOnlyOneColumn == i;
                        if (b)
                        {
                            widthCol += columns[i].Width;
                            if (e.X > widthCol - 5 && e.X < widthCol + 5)
                            {
                                selindex = i;
                                bMouseMove = true;
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                // While the button is down in the row area, the difference between the press row
                // and the current row goes to ScrollMove. The X offset from the press position
                // goes to ScrollMoveX.
                int line = (e.Y - heightMain) / lineHeight + vscrollValue;
                
                if (bMouseMove == false && oldIndex != line && bDown == true)  // touchmoved
                {
                    ScrollMove(oldIndex - line);
                }
                if ((bMouseMove == false) && bDown )
                {
                    ScrollMoveX((e.X + hscrollValue) - oldX);
                }
                if (mouseMovePos == 0) bMouseMove = false;
            }
            // While a resize is in progress, each move repaints the control.
            if (mouseMovePos != 0) this.Invalidate();
            base.OnMouseMove(e);
            // Over a column edge, or during a resize, a cursor is loaded through WinCEAPI;
            // otherwise the default cursor is restored.
            if (bMouseMove)
            {
                WinCEAPI.APISetCursor(WinCEAPI.APILoadCursor(0, 32644));
            }
            else
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Records where the button went down, for OnClick and for the drag handlers.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // mousePoint is updated before the touch check, so OnClick also uses the latest
            // position for touch-generated mouse events.
            mousePoint = new Point(e.X, e.Y);
            if (MouseEventFromTouch) return;
            bDown = true;
            // Remembered for OnDoubleClick, which passes null event arguments after a right-button
            // press.
            bMouseRight = (e.Button == MouseButtons.Right);
            // A press on an armed column edge starts the resize from the current edge and width.
            if (bMouseMove)
            {
                mouseMovePos = widthCol;
                getControlWidth = columns[selindex].Width;
                WinCEAPI.APISetCursor(WinCEAPI.APILoadCursor(0, 32644));
            }
            else
            {
                // Otherwise the press stores its content X and, inside the row area, the row under
                // the pointer. OnMouseMove scrolls relative to these.
                mousePoint = new Point(e.X, e.Y);
                int index = e.Y - heightMain;
                oldX = e.X + hscrollValue;
                if (index >= 0)
                {
                    oldIndex = index / lineHeight + vscrollValue;
                }

            }
            base.OnMouseDown(e);
        }

        /// <summary>
        /// Ends a mouse press and, if a resize is active, commits the new column width.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // bDown is cleared before the touch check, so any button release ends the drag state.
            bDown = false;
            if (MouseEventFromTouch) return;
            if (bMouseMove)
            {
                // Same width rule as for touch: start width + (release X − start edge), with
                // minCellwidth as the floor. Example: width 80, edge 220, release at 200 gives 60.
                if (columns[selindex].Width != getControlWidth + e.X - mouseMovePos)
                {
                    if (getControlWidth + e.X - mouseMovePos > minCellwidth)
                    {
                        columns[selindex].Width = getControlWidth + e.X - mouseMovePos;
                    }
                    else
                    {
                        columns[selindex].Width = minCellwidth;
                    }
                    
                    if (eColWChanged != null) eColWChanged(this, selindex);
                    ReCalculateItems(0);
                    ScrollBarOptions(true);
                    CheckControlLocation();
                    InvalidateAll();
                }
                mouseMovePos = 0;
                bMouseMove = false;
            }
            mouseMovePos = 0;
            base.OnMouseUp(e);
        }

        /// <summary>
        /// bIsMouseWheel is set before ScrollWheel receives the wheel click count and delta.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            bIsMouseWheel = true;
            ScrollWheel(this, e.Clicks, e.Delta);
            base.OnMouseWheel(e);
        }

        protected override void OnTouchDown(TouchEventArgs e)
        {
            base.OnTouchDown(e); // this very important else not receiving is touchevent
        }
        protected override void OnTouchUp(TouchEventArgs e)
        {
            base.OnTouchUp(e);
        }

        /// <summary>
        /// Only the primary pointer counts. A press resets any drag, then records the row and X
        /// position as OnMouseDown does. A press in the header within 5 px of a column edge starts
        /// a resize at once, because this path has no hover step to arm it.
        /// </summary>
        protected override void OnPointerDown(PointerEventArgs eventData)
        {
            if (eventData.IsPointerPrimary)
            {
                bDown = true;
                mouseMovePos = 0;
                bMouseMove = false;
                // The pointer location is in screen coordinates and is converted to client
                // coordinates before any hit testing.
                mousePoint = this.PointToClient(eventData.Location);
                // overit line na ktorej sa nachadza
                int index = mousePoint.Y - heightMain;
                oldX = mousePoint.X + hscrollValue;
                if (index >= 0)
                {
                    oldIndex = index / lineHeight + vscrollValue;
                }
               
                // mouseMovePos was just reset to 0, so the edge test here depends only on the
                // press lying above heightMain.
                if (mousePoint.Y < heightMain && mouseMovePos == 0 )
                {
                    bMouseMove = false;
                    bool b = false;
                    widthCol = widthMain - hscrollValue;
                    for (int i = 0; i < columns.Count; i++)
                    {
                        b = columns[i].Visible;
                        if (ishowOnlyOneColumn >= 0 & b) b = ishowOnlyOneColumn == i;
                        if (b)
                        {
                            widthCol += columns[i].Width;
                            if (mousePoint.X > widthCol - 5 && mousePoint.X < widthCol + 5)
                            {
                                selindex = i;
                                bMouseMove = true;
                                mouseMovePos = widthCol;
                                getControlWidth = columns[selindex].Width;
                                break;
                            }
                        }
                    }
                }
            }
            base.OnPointerDown(eventData);
        }

        /// <summary>
        /// On release of the primary pointer, any resize started in OnPointerDown is committed,
        /// using the pointer's client X.
        /// </summary>
        protected override void OnPointerUp(PointerEventArgs eventData)
        {
            if (eventData.IsPointerPrimary)
            {
                bDown = false;
                mousePoint = this.PointToClient(eventData.Location);
                if (bMouseMove)
                {
                    // Same width rule as the mouse and touch paths: start width + (X − start
                    // edge), never below minCellwidth. Then layout, scroll bars, editor location
                    // and painting are recomputed.
                    if (columns[selindex].Width != getControlWidth + mousePoint.X - mouseMovePos)
                    {
                        if (getControlWidth + mousePoint.X - mouseMovePos > minCellwidth)
                        {
                            columns[selindex].Width = getControlWidth + mousePoint.X - mouseMovePos;
                        }
                        else
                        {
                            columns[selindex].Width = minCellwidth;
                        }
                        if (eColWChanged != null) eColWChanged(this, selindex);
                        ReCalculateItems(0);
                        ScrollBarOptions(true);
                        CheckControlLocation();
                        InvalidateAll();
                    }
                    mouseMovePos = 0;
                    bMouseMove = false;
                }
            }
            base.OnPointerUp(eventData);
        }
        #endregion

    }
}
