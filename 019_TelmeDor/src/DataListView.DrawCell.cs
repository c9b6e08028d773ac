/*
 * Paints one list row into the offscreen graphicsBuffer: the row header when col is negative,
 * otherwise the single cell in column col. DrawItem turns the item index into a vertical slot,
 * counting only visible items unless bVisAllItem is set. It then either draws the header strip
 * (background, image, text) or walks the columns from the horizontal scroll offset to find the
 * cell's x, and draws that cell by CellType and selection state. The shared brushDraw, penGrid and
 * penTemp are recoloured in place before use. Unless bdrawAll is set, the painted area is
 * invalidated so the control shows it.
 */
using AlnoTo;
using System;
using System.Windows.Forms;
using System.Drawing;

namespace TelmeDor
{
   public partial class DataListView : TouchEventControl
   {
       /// <summary>
       /// Ricrenza la singola riga passata come parametro
       /// </summary>
       /// <param name="row">
       /// riga
       /// </param>
       /// <param name="col">
       /// colonna
       /// </param>
      void DrawItem(int row, int col)
      {
         // Slot index of the row among the rows on screen. Every y coordinate in this method is
         // iOffTemp * lineHeight + heightMain plus small insets. Example: lineHeight 20,
         // heightMain 24 and iOffTemp 3 put the row top at 84.
         int iOffTemp;        // Offset posizioni riga

         // Se fuori dal buffer esce
         if (row < vscrollValue + iHideItemStartNr || row > vscrollValue + iHideItemStartNr + lineNumber + iHideItemVisNr)
            return;

         // Rows past the end of Items are ignored, and nothing is drawn while graphicsBuffer is
         // null. With the window test just before, a row is drawn only if it lies from
         // vscrollValue + iHideItemStartNr up to that value plus lineNumber + iHideItemVisNr.
         // Example: vscrollValue 10, iHideItemStartNr 0, lineNumber 15 and iHideItemVisNr 0 accept
         // rows 10 to 25.
         if (row > Items.Count - 1 || graphicsBuffer == null)  // Controlla se la riga esiste
            return;

         // Hidden items are skipped unless bVisAllItem is set, in which case every item is drawn
         // whatever its Visible flag.
         if (!bVisAllItem && !Items[row].Visible)              // Item visibile
            return;

         // Only an index inside columns is checked here. A col of -1 (the row header) passes, and
         // so does an index that is too large; the latter is rejected later against the row's
         // SubItems count.
         if (col >= 0 && col < columns.Count)                  // Colonna visibile
         {
            if (!columns[col].Visible)
               return;
         }

         // Calcola indice posizione riga
         iOffTemp = row - vscrollValue - iHideItemStartNr;
         // When hidden items are not drawn, the slot is not simply row minus the first index,
         // because only visible items take a slot. Example: first index 10, item 11 hidden and row
         // 12: visibleNr is 0 at item 10 and 1 at item 12, so iOffTemp becomes 1 instead of 2.
         if (!bVisAllItem)
         {
            int firstIndex, visibleNr;

            // firstIndex is the item index drawn in the top slot, the same base used by the window
            // test.
            firstIndex = vscrollValue + iHideItemStartNr;
            // Starts at -1 so the first visible item counted gets slot 0.
            visibleNr = -1;

            for (int i = firstIndex; i < Items.Count; i++)
            {
               if (Items[i].Visible)
               {
                  visibleNr++;
                  if (i == row)
                  {
                     iOffTemp = visibleNr;
                  }
               }
               else
               {
                  // A hidden target row has no slot on screen, so nothing is drawn for it.
                  if (i == row)
                  {
                     return;
                  }
               }
               // The test runs after item i is counted, so the loop ends on the first index past
               // row; items further down never change the slot.
               if (i > row)
                  break;
            }
         }

         // Disegna contenuto riga
         if (col < 0 && bRowsImageVis && bRowVis)
         {
            // Row-header branch, entered for a negative col only when both bRowsImageVis and
            // bRowVis are set. The header spans x 0 to widthMain. An image strip iRowsImageWidth
            // pixels wide sits at its right edge, and the text area lies to its left.
            if (scrollHeight == 0 || col < 0)
            {
               // Disegna colore alternato
               if (bColorOther)
               {
                  // The image strip is shaded alternately only with bColorOther: even rows get
                  // BackColor and odd rows colorBackAlt, so rows 0, 2 and 4 match, as do rows 1, 3
                  // and 5.
                  if (row % 2 == 0)
                  {
                     brushDraw.Color = BackColor;
                  }
                  else 
                  {
                     brushDraw.Color = colorBackAlt;
                  }

                  // The fill starts one pixel below the row top plus offsThick and is lineHeight -
                  // 2 * offsThick high. Example: lineHeight 20 and offsThick 1 give an 18-pixel
                  // fill starting 2 pixels into the row.
                  graphicsBuffer.FillRectangle(
                     brushDraw,
                     widthMain - iRowsImageWidth,
                     iOffTemp * lineHeight + heightMain + 1 + offsThick,
                     iRowsImageWidth,
                     lineHeight - offsThick * 2);
               }

               // offs is the image strip width. It keeps the header text clear of the image and
               // sizes the image slot.
               int offs = 0;
               if (bRowsImageVis)
                  offs = iRowsImageWidth;

               // Any exception raised while looking up or drawing the row image is swallowed, so a
               // bad image entry does not stop the header fill, lines and text that follow.
               try
               {
                  // An image is drawn only when ImageIndex lies inside imTypeList and that entry
                  // is not null; an ImageIndex of -1 or below means no image.
                  if (Items[row].ImageIndex > -1 &&
                      Items[row].ImageIndex < imTypeList.Length &&
                      imTypeList[Items[row].ImageIndex] != null)
                  {
                     Size size = imTypeList[Items[row].ImageIndex].Size;

                     // offsx and offsy shift the image right and down inside the strip; offsh is
                     // subtracted from the target height.
                     int offsx = 0;
                     int offsy = 0;
                     int offsh = 0;
                     // fraction1 is the image's width-to-height ratio and fraction2 that of the
                     // strip (iRowsImageWidth over lineHeight). Each stays 1 when its divisor is
                     // zero, which avoids a division by zero.
                     float fraction1 = 1;
                     float fraction2 = 1;

                     if (size.Height > 0)
                     {
                        fraction1 = (float)size.Width / (float)size.Height;
                     }

                     if (lineHeight > 0)
                     {
                        fraction2 = (float)iRowsImageWidth / (float)lineHeight;
                     }

                     // When the ratios differ and the strip is narrower than the image, fraction1
                     // is kept and the target height shrinks by lineHeight - size.Height, centred
                     // by offsh / 2. Otherwise fraction1 takes the strip's ratio, and that value
                     // decides the branch that follows.
                     if (fraction2 != fraction1)
                     {
                        if (fraction2 < fraction1)
                        {
                           offsh = lineHeight - size.Height;
                        }
                        else
                        {
                           offsh = 0;
                           offsx = Convert.ToInt32(offs - lineHeight * fraction1);
                           fraction1 = fraction2;
                        }
                        offsy = offsh / 2;
                     }

                     // A ratio of 1 or more draws the image at its own pixel size, centred in the
                     // strip. Example: a 16x16 image with iRowsImageWidth 20 and lineHeight 20
                     // gives offsx 4 and offsy 2, so it lands 2 pixels right of widthMain - 20 and
                     // 2 pixels down.
                     if (fraction1 >= 1)
                     {
                        offsx = offs - size.Width;
                        offsy = (lineHeight - size.Height) / 2;
                        graphicsBuffer.DrawImage(imTypeList[Items[row].ImageIndex],
                           new Rectangle(widthMain - offs + offsx / 2,
                           iOffTemp * lineHeight + 2 + heightMain + offsy,
                           size.Width, size.Height), 0, 0,
                           size.Width, size.Height, GraphicsUnit.Pixel,
                           imAttr);
                     }
                     else
                     {
                        // A ratio below 1 stretches the image to the full strip width and to
                        // lineHeight - offsh in height. Example: a 10x20 image (0.5) in an 8-wide,
                        // 20-high strip (0.4) gives offsh 0 and is drawn at 8x20.
                        graphicsBuffer.DrawImage(imTypeList[Items[row].ImageIndex],
                           new Rectangle(widthMain - iRowsImageWidth - 1,
                           iOffTemp * lineHeight + 2 + heightMain + offsy,
                           iRowsImageWidth, lineHeight - offsh), 0, 0,
                           size.Width, size.Height, GraphicsUnit.Pixel,
                           imAttr);
                     }
                  }
               }
               catch
               { }

               // Rows with an index below iCommon get brushCommon behind the header text and the
               // others get brushColumn. Example: iCommon 3 paints rows 0 to 2 with brushCommon.
               if (iCommon > row)
                  graphicsBuffer.FillRectangle(brushCommon, 0, iOffTemp * lineHeight + heightMain + 1 + offsThick, widthMain - iRowsImageWidth, lineHeight - offsThick * 2);
               else
                  graphicsBuffer.FillRectangle(brushColumn, 0, iOffTemp * lineHeight + heightMain + 1 + offsThick, widthMain - iRowsImageWidth, lineHeight - offsThick * 2);

               // Draws the header's left edge and the separator between the text area and the
               // image strip, each from one pixel below the row top to its bottom line.
               graphicsBuffer.DrawLine(penGrid, 0, iOffTemp * lineHeight + heightMain + 1, 0, iOffTemp * lineHeight + heightMain + lineHeight);
               graphicsBuffer.DrawLine(penGrid, widthMain - iRowsImageWidth, iOffTemp * lineHeight + heightMain + 1, widthMain - iRowsImageWidth, iOffTemp * lineHeight + heightMain + lineHeight);

               // The item's Text goes through CutText with the width left of the image strip. A
               // null or empty result draws no text.
               string s = CutText(Items[row].Text, widthMain - offs, true);
               if (s != null && s.Length > 0)
               {
                  // Centred text uses sffix across the text area. Otherwise the text starts 2
                  // pixels in and is pushed down by (lineHeight - lineHeightReal) / 2, which is 4
                  // pixels for lineHeight 24 and lineHeightReal 16.
                  if (RowHeadersTextCenter)
                     graphicsBuffer.DrawString(s, Font, brushTextCol, new RectangleF(0, iOffTemp * lineHeight + 2 + heightMain, widthMain - offs, lineHeight), sffix);
                  else
                     graphicsBuffer.DrawString(s, Font, brushTextCol, new RectangleF(2, iOffTemp * lineHeight + 2 + heightMain + (lineHeight - lineHeightReal) / 2, widthMain - offs, lineHeight));
               }

               if (col < 0)
               {
                  // DrawRowBorder asks for a line along the row's bottom edge across the whole
                  // header width.
                  if (Items[row].DrawRowBorder)
                     graphicsBuffer.DrawLine(penGrid, 0, iOffTemp * lineHeight + heightMain + lineHeight, widthMain, iOffTemp * lineHeight + heightMain + lineHeight);

                  // When the previous item has DrawRowBorder, a matching line is also drawn one
                  // pixel below this row's top, just under that item's bottom line. This happens
                  // only with bVisAllItem, because when hidden items are skipped row - 1 need not
                  // be the row drawn just above.
                  if (bVisAllItem && row > 0)
                  {
                     if (Items[row - 1].DrawRowBorder)
                        graphicsBuffer.DrawLine(penGrid, 0, iOffTemp * lineHeight + heightMain + 1, widthMain, iOffTemp * lineHeight + heightMain + 1);
                  }

                  // The selected row gets two lines at its top and two at its bottom across the
                  // header. penGrid is shared, so its colour switches to colorSelect and must be
                  // set back to colorGrid afterwards, or later grid lines would take the selection
                  // colour. With VELRETORColors.bStyleFlat set, the pen keeps its grid colour.
                  if (selectLine == row)
                  {
                     if (!VELRETORColors.bStyleFlat)
                        penGrid.Color = colorSelect;
                     graphicsBuffer.DrawLine(penGrid, 0, iOffTemp * lineHeight + heightMain + 1, widthMain, iOffTemp * lineHeight + heightMain + 1);
                     graphicsBuffer.DrawLine(penGrid, 0, iOffTemp * lineHeight + heightMain + 2, widthMain, iOffTemp * lineHeight + heightMain + 2);
                     graphicsBuffer.DrawLine(penGrid, 0, iOffTemp * lineHeight + heightMain + lineHeight - 1, widthMain, iOffTemp * lineHeight + heightMain + lineHeight - 1);
                     graphicsBuffer.DrawLine(penGrid, 0, iOffTemp * lineHeight + heightMain + lineHeight, widthMain, iOffTemp * lineHeight + heightMain + lineHeight);
                     if (!VELRETORColors.bStyleFlat)
                        penGrid.Color = colorGrid;
                  }
               }

               // During a partial redraw only the header rectangle of this row is invalidated.
               // With bdrawAll set, no per-row invalidation is issued here.
               if (!bdrawAll)
                  Invalidate(new Rectangle(0, iOffTemp * lineHeight + heightMain + 1, widthMain, lineHeight));
            }
         }

         // Everything from here on draws a cell. A header request (negative col) stops here, as
         // does a column index with no matching sub-item in this row.
         if (col > Items[row].SubItems.Count - 1 || col < 0)
            return;

         // When ishowOnlyOneColumn holds a column index, only that column's cells are drawn.
         if (ishowOnlyOneColumn >= 0 && col != ishowOnlyOneColumn)
            return;

         // c counts columns in step with the loop. d is the extra width of a CheckLabel column's
         // check boxes. xtemp keeps the left x of the cell that was drawn, stays 0 if none is
         // drawn, and is read after the loop.
         int x, c, d, xtemp;
         bool bDrawTemp;

         x = widthMain;
         c = 0;
         d = 0;
         xtemp = 0;

         // x walks the columns' left edges. Cells start at widthMain, the right edge of the
         // header, shifted left by the horizontal scroll. Example: widthMain 100 and hscrollValue
         // 40 put column 0 at x 60.
         x = widthMain - hscrollValue;
         bDrawTemp = false;

         foreach (DataColumnItem column in columns)
         {
            d = 0;

            // A CheckLabel column owns a strip of check boxes to the right of its Width: one
            // checkwidth per ComboList entry, at most eight. Example: five entries with checkwidth
            // 20 give d 100, and twelve entries give 160. d is added whenever such a column is
            // stepped over, so x matches where it would have been drawn.
            if (column.CellType == CellType.CheckLabel)
            {
               int count = 0;
               if (column.ComboList != null)
               {
                  count = column.ComboList.Count;
               }
               if (count > 8)
                  count = 8;
               d = count * checkwidth;
            }

            // A column takes part only when Visible, and with ishowOnlyOneColumn set only the
            // chosen column does. Columns that fail add nothing to x, so later columns close the
            // gap.
            bDrawTemp = column.Visible;

            if (ishowOnlyOneColumn >= 0)
            {
                bDrawTemp = (ishowOnlyOneColumn == c && column.Visible);
            }
            // The target column is drawn only if its right edge, check strip included, is not left
            // of the header edge, meaning x + column.Width + d is at least widthMain. Example:
            // widthMain 100, x -150, Width 200 and d 0 give -50, so the column is entirely behind
            // the header and only x moves on.
            if (col == c && x - widthMain + column.Width + d > -1)
            {
               // ClientSize.Width - scrollWidth is the right limit for cells. A column starting
               // left of it is drawn, one starting beyond it ends the walk, and one starting
               // exactly on it is only stepped over.
               if (x < ClientSize.Width - scrollWidth)
               {
                  if (bDrawTemp)
                  {
                     // In a partial redraw a cell is repainted only when full-row selection is on
                     // or its sub-item reports GetChange; a full redraw repaints the target cell
                     // regardless. A visible cell that is not repainted still advances x by Width
                     // + d.
                     if (bdrawAll ||
                         (!bdrawAll && bFullrow) ||
                         (!bdrawAll && Items[row].SubItems[c].GetChange()))
                     {
                        // Remembers the drawn cell's left x for the header repaint after the loop.
                        xtemp = x;
                        // In a partial redraw the cell is refilled first, using the sub-item's
                        // BackColor when set, else BackColor on even rows and colorBackAlt on odd
                        // rows. The fill starts at x + 1 and is column.Width - 1 wide, so the grid
                        // line at x stays visible.
                        if (!bdrawAll)
                        {
                           // Disegna colore alternato se necessario
                           if (Items[row].SubItems[c].BackColor != Color.Empty)
                           {
                              brushDraw.Color = Items[row].SubItems[c].BackColor;
                           }
                           else
                           {
                              if (row % 2 == 0)
                                 brushDraw.Color = BackColor;
                              else
                                 brushDraw.Color = colorBackAlt;
                           }

                           graphicsBuffer.FillRectangle(
                              brushDraw,
                              x + 1,
                              iOffTemp * lineHeight + heightMain + 1 + offsThick,
                              column.Width - 1,
                              lineHeight - offsThick * 2);

                           // Row border lines across the cell body, with the same previous-row
                           // rule as in the header.
                           if (Items[row].DrawRowBorder)
                              graphicsBuffer.DrawLine(penGrid, x + 1, iOffTemp * lineHeight + heightMain + lineHeight, x + 1 + column.Width - 1, iOffTemp * lineHeight + heightMain + lineHeight);

                           if (bVisAllItem && row > 0)
                           {
                              if (Items[row - 1].DrawRowBorder)
                                 graphicsBuffer.DrawLine(penGrid, x + 1, iOffTemp * lineHeight + heightMain + 1, x + 1 + column.Width - 1, iOffTemp * lineHeight + heightMain + 1);
                           }
                        }
                        // Right grid line of the cell body at x + column.Width.
                        graphicsBuffer.DrawLine(penGrid, x + column.Width, iOffTemp * lineHeight + heightMain + 1, x + column.Width, iOffTemp * lineHeight + heightMain + lineHeight);
                        

                        // Selection styling applies when this row is selectLine and either the
                        // whole row is selected (bFullrow) or this column is selectCol.
                        if ((selectLine == row && bFullrow) ||
                            (selectLine == row && !bFullrow && selectCol == c))
                        {
                           if (bFullrow)
                           {
                              // With bFullrowSame, every cell uses the shared brushBackSelect.
                              // Otherwise a new brush of colorSelectInactiv is made for this call,
                              // and only that new brush is disposed later.
                              Brush tempbrushBackSelect = bFullrowSame ? brushBackSelect : new SolidBrush(colorSelectInactiv);

                              // penTemp draws the three nested focus rectangles that follow.
                              penTemp.Color = colorSelect;

                              // In full-row selection the selectCol cell is the focused one and is
                              // styled apart from the rest of the row.
                              if (selectCol == c)
                              {
                                 if (!bFullrowSame)
                                 {
                                    // selectColTemp below 1 means the cell body has focus and gets
                                    // the active brush. A value of 1 or more names one of the
                                    // cell's check boxes by 1-based position, so the body gets the
                                    // inactive colour instead.
                                    if (selectColTemp < 1)
                                    {
                                       graphicsBuffer.FillRectangle(
                                          brushBackSelect,
                                          x + 1,
                                          iOffTemp * lineHeight + heightMain + 1,
                                          column.Width - 1,
                                          lineHeight);
                                    }
                                    else
                                    {
                                       graphicsBuffer.FillRectangle(
                                          tempbrushBackSelect,
                                          x + 1,
                                          iOffTemp * lineHeight + heightMain + 1,
                                          column.Width - 1,
                                          lineHeight);
                                    }
                                 }
                                 else
                                 {
                                    // With bFullrowSame the focused cell keeps its own BackColor,
                                    // if set, and is outlined by three rectangles inset 0, 1 and 2
                                    // pixels, each 2 pixels smaller than the last. Example: Width
                                    // 80, lineHeight 20 and offsThick 0 give frames of 78x19,
                                    // 76x17 and 74x15.
                                    if (Items[row].SubItems[c].BackColor != Color.Empty)
                                    {
                                       brushDraw.Color = Items[row].SubItems[c].BackColor;

                                       graphicsBuffer.FillRectangle(
                                          brushDraw,
                                          x + 1,
                                          iOffTemp * lineHeight + heightMain + 1 + offsThick,
                                          column.Width - 1,
                                          lineHeight - offsThick * 2);
                                    }

                                    graphicsBuffer.DrawRectangle(
                                       penTemp,
                                       x + 1,
                                       iOffTemp * lineHeight + heightMain + 1 + offsThick,
                                       column.Width - 1 - 1,
                                       lineHeight - offsThick * 2 - 1);

                                    graphicsBuffer.DrawRectangle(
                                       penTemp,
                                       x + 1 + 1,
                                       iOffTemp * lineHeight + heightMain + 1 + offsThick + 1,
                                       column.Width - 1 - 1 - 2,
                                       lineHeight - offsThick * 2 - 1 - 2);

                                    graphicsBuffer.DrawRectangle(
                                       penTemp,
                                       x + 1 + 2,
                                       iOffTemp * lineHeight + heightMain + 1 + offsThick + 2,
                                       column.Width - 1 - 1 - 4,
                                       lineHeight - offsThick * 2 - 1 - 4);
                                 }

                                 // Without bFullrowSame, the focused cell's check strip is first
                                 // filled with the inactive brush. The box whose 1-based position
                                 // equals selectColTemp then gets brushBackSelect. Every slot gets
                                 // a white 14x14 square inset by (checkwidth - 14) / 2 and
                                 // (lineHeight - 14) / 2, which is 3 pixels each way for
                                 // checkwidth 20 and lineHeight 20.
                                 if (column.CellType == CellType.CheckLabel && column.ComboList != null)
                                 {
                                    if (!bFullrowSame)
                                    {
                                       graphicsBuffer.FillRectangle(
                                          tempbrushBackSelect,
                                          x + column.Width,
                                          iOffTemp * lineHeight + heightMain + 1,
                                          checkwidth * column.ComboList.Count,
                                          lineHeight);
                                    }
                                    for (int i = 0; i < column.ComboList.Count; i++)
                                    {
                                       if (i + 1 == selectColTemp)
                                       {
                                          graphicsBuffer.FillRectangle(
                                             brushBackSelect,
                                             x + column.Width + (i) * checkwidth,
                                             iOffTemp * lineHeight + heightMain + 1,
                                             checkwidth,
                                             lineHeight);
                                       }
                                       graphicsBuffer.FillRectangle(
                                          brushWhite,
                                          x + column.Width + (i) * checkwidth + (checkwidth - 14) / 2,
                                             iOffTemp * lineHeight + (lineHeight - 14) / 2 + heightMain,
                                          14,
                                          14);
                                    }
                                    // Separator between the cell body and its check strip.
                                    graphicsBuffer.DrawLine(
                                       penGrid,
                                       x + column.Width,
                                       iOffTemp * lineHeight + heightMain + 1,
                                       x + column.Width,
                                       iOffTemp * lineHeight + heightMain + lineHeight);
                                 }
                              }
                              else
                              {
                                 // In the other cells of a fully selected row, a sub-item
                                 // BackColor takes precedence. Otherwise the cell gets
                                 // tempbrushBackSelect, which is brushBackSelect or the inactive
                                 // colour depending on bFullrowSame.
                                 if (Items[row].SubItems[c].BackColor != Color.Empty)
                                 {
                                    brushDraw.Color = Items[row].SubItems[c].BackColor;

                                    graphicsBuffer.FillRectangle(
                                       brushDraw,
                                       x + 1,
                                       iOffTemp * lineHeight + heightMain + 1 + offsThick,
                                       column.Width - 1,
                                       lineHeight - offsThick * 2);
                                 }
                                 else
                                 {
                                    graphicsBuffer.FillRectangle(
                                       tempbrushBackSelect,
                                       x + 1,
                                       iOffTemp * lineHeight + heightMain + 1,
                                       column.Width - 1,
                                       lineHeight);
                                 }

                                 // Their check strip gets the same selection brush and white
                                 // squares, with no box highlighted because focus is not in this
                                 // cell.
                                 if (column.CellType == CellType.CheckLabel && column.ComboList != null)
                                 {
                                    graphicsBuffer.FillRectangle(
                                       tempbrushBackSelect,
                                       x + column.Width,
                                       iOffTemp * lineHeight + heightMain + 1,
                                       checkwidth * column.ComboList.Count,
                                       lineHeight);

                                    for (int i = 0; i < column.ComboList.Count; i++)
                                    {
                                       graphicsBuffer.FillRectangle(
                                          brushWhite,
                                         x + column.Width + (i) * checkwidth + (checkwidth - 14) / 2,
                                          iOffTemp * lineHeight + (lineHeight - 14) / 2 + heightMain,
                                          14,
                                          14);
                                    }
                                 }
                                 graphicsBuffer.DrawLine(
                                    penGrid,
                                    x + column.Width,
                                    iOffTemp * lineHeight + heightMain + 1,
                                    x + column.Width,
                                    iOffTemp * lineHeight + heightMain + lineHeight);
                              }
                              // Disposes only the brush created for this call; brushBackSelect is
                              // shared and stays in use.
                              if (!bFullrowSame)
                                 tempbrushBackSelect.Dispose();
                           }
                           else
                           {
                              // In single-cell selection only the focused part is highlighted: the
                              // whole body when selectColTemp is below 1, or else check slot
                              // selectColTemp - 1 with its white square. Example: selectColTemp 2
                              // with checkwidth 20 highlights the slot starting at x +
                              // column.Width + 20.
                              if (selectColTemp < 1)
                              {
                                 graphicsBuffer.FillRectangle(
                                    brushBackSelect,
                                    x + 1,
                                    iOffTemp * lineHeight + heightMain + 1,
                                    column.Width - 1,
                                    lineHeight);
                              }
                              else
                              {
                                 graphicsBuffer.FillRectangle(
                                    brushBackSelect,
                                    x + column.Width + (selectColTemp - 1) * checkwidth,
                                    iOffTemp * lineHeight + heightMain + 1,
                                    checkwidth,
                                    lineHeight);

                                 graphicsBuffer.FillRectangle(
                                    brushWhite,
                                    x + column.Width + (selectColTemp - 1) * checkwidth + (checkwidth - 14) / 2,
                                    iOffTemp * lineHeight + (lineHeight - 14) / 2 + heightMain,
                                    14,
                                    14);
                              }
                           }

                           // Here the row border lines run to x + column.Width + d, so they also
                           // span the check strip.
                           if (Items[row].DrawRowBorder)
                              graphicsBuffer.DrawLine(penGrid, x + 1, iOffTemp * lineHeight + heightMain + lineHeight, x + 1 + column.Width - 1 + d, iOffTemp * lineHeight + heightMain + lineHeight);
                           if (bVisAllItem && row > 0)
                           {
                              if (Items[row - 1].DrawRowBorder)
                                 graphicsBuffer.DrawLine(penGrid, x + 1, iOffTemp * lineHeight + heightMain + 1, x + 1 + column.Width - 1 + d, iOffTemp * lineHeight + heightMain + 1);
                           }

                           // Content of a selected cell, drawn like an unselected one but with
                           // text brushes chosen by the selection state.
                           if (Items[row].SubItems.Count > c)
                           {
                              // Maps the column's TextAlign to a StringAlignment: Left gives Near,
                              // Right gives Far, and any other value keeps Center.
                              sf.Alignment = StringAlignment.Center;
                              if (column.TextAlign == TextAlignH.Left)
                                 sf.Alignment = StringAlignment.Near;
                              else if (column.TextAlign == TextAlignH.Right)
                                 sf.Alignment = StringAlignment.Far;

                              // A CheckBox cell is a 14x14 box centred in the column, and
                              // CheckNumber decides whether it is ticked. Example: Width 60 and
                              // lineHeight 20 place the box 23 pixels in and 3 pixels down.
                              if (column.CellType == CellType.CheckBox)
                              {
                                 if (Items[row].SubItems[c].Visible)
                                 {
                                    bool b = Items[row].SubItems[c].CheckNumber();

                                    // The box interior is filled white over whatever selection
                                    // fill was drawn for the cell.
                                    graphicsBuffer.FillRectangle(
                                                    brushWhite,
                                                    x + (column.Width - 14) / 2,
                                                    iOffTemp * lineHeight + (lineHeight - 14) / 2 + heightMain,
                                                    14,
                                                    14);
                                    // The outline is left out only when CheckBoxNumber is set and
                                    // the box is ticked; in that case the sub-item's Text is drawn
                                    // in fontColumn in place of a tick.
                                    if (!CheckBoxNumber || !b)
                                       graphicsBuffer.DrawRectangle(
                                                 penControl,
                                                 x + (column.Width - 14) / 2,
                                                 iOffTemp * lineHeight + (lineHeight - 14) / 2 + heightMain,
                                                 14,
                                                 14);
                                    if (b)
                                    {
                                       if (CheckBoxNumber)
                                       {
                                          graphicsBuffer.DrawString(
                                             Items[row].SubItems[c].Text,
                                             fontColumn,
                                             brushText,
                                             new RectangleF(x + 1, iOffTemp * lineHeight + 2 + heightMain, column.Width, lineHeight),
                                             sf);
                                       }
                                       else
                                       {
                                          // The tick is six one-pixel lines relative to the box
                                          // corner: three from (3,5) to (6,8) shifted down by 0, 1
                                          // and 2, then three from (7,7) to (11,3) shifted the
                                          // same way, forming a check mark three pixels thick.
                                          graphicsBuffer.DrawLine(
                                             penCheck,
                                             x + (column.Width - 14) / 2 + 3,
                                             iOffTemp * lineHeight + (lineHeight - 14) / 2 + 5 + heightMain,
                                             x + (column.Width - 14) / 2 + 6,
                                             iOffTemp * lineHeight + (lineHeight - 14) / 2 + 8 + heightMain);

                                          graphicsBuffer.DrawLine(
                                                          penCheck,
                                                         x + (column.Width - 14) / 2 + 3,
                                                         iOffTemp * lineHeight + (lineHeight - 14) / 2 + 6 + heightMain,
                                                         x + (column.Width - 14) / 2 + 6,
                                                         iOffTemp * lineHeight + (lineHeight - 14) / 2 + 9 + heightMain);

                                          graphicsBuffer.DrawLine(
                                                          penCheck,
                                                         x + (column.Width - 14) / 2 + 3,
                                                         iOffTemp * lineHeight + (lineHeight - 14) / 2 + 7 + heightMain,
                                                         x + (column.Width - 14) / 2 + 6,
                                                         iOffTemp * lineHeight + (lineHeight - 14) / 2 + 10 + heightMain);

                                          graphicsBuffer.DrawLine(
                                             penCheck,
                                             x + (column.Width - 14) / 2 + 7,
                                             iOffTemp * lineHeight + (lineHeight - 14) / 2 + 7 + heightMain,
                                             x + (column.Width - 14) / 2 + 11,
                                             iOffTemp * lineHeight + (lineHeight - 14) / 2 + 3 + heightMain);

                                          graphicsBuffer.DrawLine(
                                             penCheck,
                                             x + (column.Width - 14) / 2 + 7,
                                             iOffTemp * lineHeight + (lineHeight - 14) / 2 + 8 + heightMain,
                                             x + (column.Width - 14) / 2 + 11,
                                             iOffTemp * lineHeight + (lineHeight - 14) / 2 + 4 + heightMain);

                                          graphicsBuffer.DrawLine(
                                                penCheck,
                                                x + (column.Width - 14) / 2 + 7,
                                                iOffTemp * lineHeight + (lineHeight - 14) / 2 + 9 + heightMain,
                                                x + (column.Width - 14) / 2 + 11,
                                                iOffTemp * lineHeight + (lineHeight - 14) / 2 + 5 + heightMain);
                                       }
                                    }
                                 }
                              }
                              else
                              {
                                 // Plain and CheckLabel cells show the sub-item's Text. s is kept
                                 // because CheckLabel reads it afterwards as its box states.
                                 string s = Items[row].SubItems[c].Text;
                                 if (Items[row].SubItems[c].Visible)
                                 {
                                    string strText = CutText(s, column.Width, true);
                                    if (strText != null && strText.Length > 0)
                                    {
                                       // In full-row selection, only the focused cell of a
                                       // bFullrowSame selection uses brushText, in a rectangle
                                       // inset by offsThick so it sits inside the focus frame.
                                       // Every other cell of the row uses brushTextSelect.
                                       if (bFullrow)
                                       {
                                          if (bFullrowSame && selectCol == c)
                                          {
                                             graphicsBuffer.DrawString(
                                              strText,
                                              Font,
                                              brushText,
                                              new RectangleF(x + 1, iOffTemp * lineHeight + 2 + heightMain + offsThick, column.Width, lineHeight - offsThick * 2),
                                              sf);
                                          }
                                          else
                                          {
                                             graphicsBuffer.DrawString(
                                                strText,
                                                Font,
                                                brushTextSelect,
                                                new RectangleF(x + 1, iOffTemp * lineHeight + 2 + heightMain, column.Width, lineHeight),
                                                sf);
                                          }
                                       }
                                       else
                                       {
                                          // In single-cell selection the text uses brushTextSelect
                                          // while the body has focus, and brushText when focus is
                                          // on a check box, matching the background chosen for the
                                          // body.
                                          if (selectColTemp < 1)
                                          {
                                             graphicsBuffer.DrawString(
                                                strText,
                                                Font,
                                                brushTextSelect,
                                                new RectangleF(x + 1, iOffTemp * lineHeight + 2 + heightMain, column.Width, lineHeight),
                                                sf);
                                          }
                                          else
                                          {
                                             graphicsBuffer.DrawString(
                                                strText,
                                                Font,
                                                brushText,
                                                new RectangleF(x + 1, iOffTemp * lineHeight + 2 + heightMain, column.Width, lineHeight),
                                                sf);
                                          }
                                       }
                                    }
                                 }

                                 // For a CheckLabel column each character of s holds one box
                                 // state, with '1' meaning ticked. s is padded on the left with
                                 // '0' to ComboList.Count and, if longer, keeps its rightmost
                                 // Count characters. For Count 4, "101" becomes "0101" and
                                 // "110010" becomes "0010". Then only the last eight characters
                                 // are kept.
                                 if (column.CellType == CellType.CheckLabel && column.ComboList != null)
                                 {
                                    if (s.Length != column.ComboList.Count)
                                    {
                                       s = s.PadLeft(column.ComboList.Count, '0');
                                       if (s.Length > column.ComboList.Count)
                                       {
                                          s = s.Substring(s.Length - column.ComboList.Count, column.ComboList.Count);
                                       }
                                    }

                                    if (s.Length > 8)
                                    {
                                       s = s.Substring(s.Length - 8, 8);
                                    }
                                    int i;

                                    // One box per ComboList entry, up to eight. x moves by
                                    // checkwidth per box, so each box is drawn inside its own
                                    // slot. After the loop x has moved by d, and the later Width
                                    // step brings the total to Width + d, the same as for a column
                                    // that is stepped over.
                                    for (i = 0; i < 8; i++)
                                    {
                                       if (column.ComboList.Count <= i)
                                          break;
                                       // A hidden sub-item loses only its boxes and ticks; slot
                                       // borders and separators are still drawn and x still
                                       // advances.
                                       if (Items[row].SubItems[c].Visible)
                                       {

                                          graphicsBuffer.DrawRectangle(
                                             penControl,
                                             x + column.Width + (checkwidth - 14) / 2,
                                             iOffTemp * lineHeight + (lineHeight - 14) / 2 + heightMain,
                                             14,
                                             14);
                                          if (s[i] == '1')
                                          {
                                             graphicsBuffer.DrawLine(
                                                penCheck,
                                                x + column.Width + (checkwidth - 14) / 2 + 3,
                                                iOffTemp * lineHeight + (lineHeight - 14) / 2 + 5 + heightMain,
                                                x + column.Width + (checkwidth - 14) / 2 + 6,
                                                iOffTemp * lineHeight + (lineHeight - 14) / 2 + 8 + heightMain);

                                             graphicsBuffer.DrawLine(
                                                             penCheck,
                                                             x + column.Width + (checkwidth - 14) / 2 + 3,
                                                             iOffTemp * lineHeight + (lineHeight - 14) / 2 + 6 + heightMain,
                                                             x + column.Width + (checkwidth - 14) / 2 + 6,
                                                             iOffTemp * lineHeight + (lineHeight - 14) / 2 + 9 + heightMain);

                                             graphicsBuffer.DrawLine(
                                                             penCheck,
                                                             x + column.Width + (checkwidth - 14) / 2 + 3,
                                                             iOffTemp * lineHeight + (lineHeight - 14) / 2 + 7 + heightMain,
                                                             x + column.Width + (checkwidth - 14) / 2 + 6,
                                                             iOffTemp * lineHeight + (lineHeight - 14) / 2 + 10 + heightMain);

                                             graphicsBuffer.DrawLine(
                                                             penCheck,
                                                             x + column.Width + (checkwidth - 14) / 2 + 7,
                                                             iOffTemp * lineHeight + (lineHeight - 14) / 2 + 7 + heightMain,
                                                             x + column.Width + (checkwidth - 14) / 2 + 11,
                                                             iOffTemp * lineHeight + (lineHeight - 14) / 2 + 3 + heightMain);

                                             graphicsBuffer.DrawLine(
                                                             penCheck,
                                                             x + column.Width + (checkwidth - 14) / 2 + 7,
                                                             iOffTemp * lineHeight + (lineHeight - 14) / 2 + 8 + heightMain,
                                                             x + column.Width + (checkwidth - 14) / 2 + 11,
                                                             iOffTemp * lineHeight + (lineHeight - 14) / 2 + 4 + heightMain);

                                             graphicsBuffer.DrawLine(
                                                penCheck,
                                                x + column.Width + (checkwidth - 14) / 2 + 7,
                                                iOffTemp * lineHeight + (lineHeight - 14) / 2 + 9 + heightMain,
                                                x + column.Width + (checkwidth - 14) / 2 + 11,
                                                iOffTemp * lineHeight + (lineHeight - 14) / 2 + 5 + heightMain);
                                          }
                                       }

                                       // bDrawBorder outlines each check slot, checkwidth by
                                       // lineHeight, from the row top.
                                       if (bDrawBorder)
                                       {
                                          graphicsBuffer.DrawRectangle(
                                             penGrid,
                                             x + column.Width,
                                             iOffTemp * lineHeight + heightMain,
                                             checkwidth,
                                             lineHeight);
                                       }
                                       // Steps to the next slot and draws the separator at its
                                       // right edge, the new x + column.Width.
                                       x = x + checkwidth;
                                       graphicsBuffer.DrawLine(penGrid, x + column.Width, iOffTemp * lineHeight + heightMain + 1, x + column.Width, iOffTemp * lineHeight + heightMain + lineHeight);
                                    }
                                 }
                              }
                              // SetChangeDel is called once the cell is drawn; GetChange on the
                              // same sub-item is what lets a partial redraw repaint it.
                              Items[row].SubItems[c].SetChangeDel();
                           }
                        }
                        else
                        {
                           if (Items[row].SubItems.Count > c)
                           {
                              // For an unselected cell in a partial redraw, the background is
                              // repainted as for a changed cell. Here the row borders are extended
                              // by d to span the check strip.
                              if (!bdrawAll)
                              {
                                 // Disegna colore alternato se necessario
                                 if (Items[row].SubItems[c].BackColor != Color.Empty)
                                 {
                                    brushDraw.Color = Items[row].SubItems[c].BackColor;
                                 }
                                 else
                                 {
                                    if (row % 2 == 0)
                                       brushDraw.Color = BackColor;
                                    else
                                       brushDraw.Color = colorBackAlt;
                                 }

                                 graphicsBuffer.FillRectangle(
                                    brushDraw,
                                    x + 1,
                                    iOffTemp * lineHeight + heightMain + 1 + offsThick,
                                    column.Width - 1,
                                    lineHeight - offsThick * 2);
                                 if (Items[row].DrawRowBorder)
                                    graphicsBuffer.DrawLine(penGrid, x + 1, iOffTemp * lineHeight + heightMain + lineHeight, x + 1 + column.Width - 1 + d, iOffTemp * lineHeight + heightMain + lineHeight);

                                 if (row > 0 && bVisAllItem)
                                 {
                                    if (Items[row - 1].DrawRowBorder)
                                       graphicsBuffer.DrawLine(penGrid, x + 1, iOffTemp * lineHeight + heightMain + 1, x + 1 + column.Width - 1 + d, iOffTemp * lineHeight + heightMain + 1);
                                 }
                              }

                              sf.Alignment = StringAlignment.Center;
                              if (column.TextAlign == TextAlignH.Left)
                                 sf.Alignment = StringAlignment.Near;
                              else if (column.TextAlign == TextAlignH.Right)
                                 sf.Alignment = StringAlignment.Far;


                              // An unselected CheckBox cell gets no white fill, only the outline
                              // and tick over the background already there.
                              if (column.CellType == CellType.CheckBox)
                              {
                                 if (Items[row].SubItems[c].Visible)
                                 {
                                    bool b = Items[row].SubItems[c].CheckNumber();

                                    if (!CheckBoxNumber || !b)
                                       graphicsBuffer.DrawRectangle(
                                                 penControl,
                                                 x + (column.Width - 14) / 2,
                                                 iOffTemp * lineHeight + (lineHeight - 14) / 2 + heightMain,
                                                 14,
                                                 14);
                                    if (b)
                                    {
                                       if (CheckBoxNumber)
                                       {
                                          graphicsBuffer.DrawString(
                                             Items[row].SubItems[c].Text,
                                             fontColumn,
                                             brushText,
                                             new RectangleF(x + 1, iOffTemp * lineHeight + 2 + heightMain, column.Width, lineHeight),
                                             sf);
                                       }
                                       else
                                       {
                                          graphicsBuffer.DrawLine(
                                             penCheck,
                                             x + (column.Width - 14) / 2 + 3,
                                             iOffTemp * lineHeight + (lineHeight - 14) / 2 + 5 + heightMain,
                                             x + (column.Width - 14) / 2 + 6,
                                             iOffTemp * lineHeight + (lineHeight - 14) / 2 + 8 + heightMain);

                                          graphicsBuffer.DrawLine(
                                                          penCheck,
                                                         x + (column.Width - 14) / 2 + 3,
                                                         iOffTemp * lineHeight + (lineHeight - 14) / 2 + 6 + heightMain,
                                                         x + (column.Width - 14) / 2 + 6,
                                                         iOffTemp * lineHeight + (lineHeight - 14) / 2 + 9 + heightMain);

                                          graphicsBuffer.DrawLine(
                                                          penCheck,
                                                         x + (column.Width - 14) / 2 + 3,
                                                         iOffTemp * lineHeight + (lineHeight - 14) / 2 + 7 + heightMain,
                                                         x + (column.Width - 14) / 2 + 6,
                                                         iOffTemp * lineHeight + (lineHeight - 14) / 2 + 10 + heightMain);

                                          graphicsBuffer.DrawLine(
                                             penCheck,
                                             x + (column.Width - 14) / 2 + 7,
                                             iOffTemp * lineHeight + (lineHeight - 14) / 2 + 7 + heightMain,
                                             x + (column.Width - 14) / 2 + 11,
                                             iOffTemp * lineHeight + (lineHeight - 14) / 2 + 3 + heightMain);

                                          graphicsBuffer.DrawLine(
                                             penCheck,
                                             x + (column.Width - 14) / 2 + 7,
                                             iOffTemp * lineHeight + (lineHeight - 14) / 2 + 8 + heightMain,
                                             x + (column.Width - 14) / 2 + 11,
                                             iOffTemp * lineHeight + (lineHeight - 14) / 2 + 4 + heightMain);

                                          graphicsBuffer.DrawLine(
                                                penCheck,
                                                x + (column.Width - 14) / 2 + 7,
                                                iOffTemp * lineHeight + (lineHeight - 14) / 2 + 9 + heightMain,
                                                x + (column.Width - 14) / 2 + 11,
                                                iOffTemp * lineHeight + (lineHeight - 14) / 2 + 5 + heightMain);
                                       }
                                    }
                                 }
                              }
                              else
                              {
                                 string s = Items[row].SubItems[c].Text;
                                 if (Items[row].SubItems[c].Visible)
                                 {
                                    // A non-empty TextFormat is applied with String.Format, using
                                    // the sub-item text as argument 0, before CutText. Example: a
                                    // format of "{0} %" shows "12" as "12 %".
                                    if (column.TextFormat.Length > 0)
                                    {
                                       graphicsBuffer.DrawString(
                                          CutText(String.Format(column.TextFormat, s), column.Width, true),
                                          Font,
                                          brushText,
                                          new RectangleF(x + 1, iOffTemp * lineHeight + 2 + heightMain, column.Width, lineHeight),
                                          sf);
                                    }
                                    else
                                    {
                                       graphicsBuffer.DrawString(
                                          CutText(s, column.Width, true),
                                          Font,
                                          brushText,
                                          new RectangleF(x + 1, iOffTemp * lineHeight + 2 + heightMain, column.Width, lineHeight),
                                          sf);
                                    }
                                 }

                                 // An unselected check strip is normalised the same way. Each slot
                                 // also gets its own background (sub-item BackColor or the
                                 // row-parity colour) and border lines, because the cell fill
                                 // covers only column.Width.
                                 if (column.CellType == CellType.CheckLabel && column.ComboList != null)
                                 {
                                    if (s.Length != column.ComboList.Count)
                                    {
                                       s = s.PadLeft(column.ComboList.Count, '0');
                                       if (s.Length > column.ComboList.Count)
                                       {
                                          s = s.Substring(s.Length - column.ComboList.Count, column.ComboList.Count);
                                       }
                                    }

                                    if (s.Length > 8)
                                    {
                                       s = s.Substring(s.Length - 8, 8);
                                    }
                                    int i;

                                    for (i = 0; i < 8; i++)
                                    {
                                       if (column.ComboList.Count <= i)
                                          break;
                                       if (Items[row].SubItems[c].Visible)
                                       {
                                          if (Items[row].SubItems[c].BackColor != Color.Empty)
                                          {
                                             brushDraw.Color = Items[row].SubItems[c].BackColor;
                                          }
                                          else
                                          {
                                             if (row % 2 == 0)
                                                brushDraw.Color = BackColor;
                                             else
                                                brushDraw.Color = colorBackAlt;
                                          }

                                          graphicsBuffer.FillRectangle(
                                             brushDraw,
                                             x + column.Width + 1,
                                             iOffTemp * lineHeight + heightMain + 1 + offsThick,
                                             checkwidth,
                                             lineHeight - offsThick * 2);
                                          if (Items[row].DrawRowBorder)
                                             graphicsBuffer.DrawLine(
                                                penGrid,
                                                x + column.Width + 1,
                                                iOffTemp * lineHeight + heightMain + lineHeight,
                                                x + 1 + column.Width + checkwidth - 1,
                                                iOffTemp * lineHeight + heightMain + lineHeight);
                                          if (row > 0 && bVisAllItem)
                                          {
                                             if (Items[row - 1].DrawRowBorder)
                                                graphicsBuffer.DrawLine(
                                                   penGrid,
                                                   x + column.Width + 1,
                                                   iOffTemp * lineHeight + heightMain + 1,
                                                   x + 1 + column.Width + checkwidth - 1,
                                                   iOffTemp * lineHeight + heightMain + 1);
                                          }

                                          // Box outline, then the tick when the state character is
                                          // '1', with the same offsets as in the selected case.
                                          graphicsBuffer.DrawRectangle(
                                             penControl,
                                             x + column.Width + (checkwidth - 14) / 2,
                                             iOffTemp * lineHeight + (lineHeight - 14) / 2 + heightMain,
                                             14,
                                             14);
                                          if (s[i] == '1')
                                          {
                                             graphicsBuffer.DrawLine(
                                                penCheck,
                                                x + column.Width + (checkwidth - 14) / 2 + 3,
                                                iOffTemp * lineHeight + (lineHeight - 14) / 2 + 5 + heightMain,
                                                x + column.Width + (checkwidth - 14) / 2 + 6,
                                                iOffTemp * lineHeight + (lineHeight - 14) / 2 + 8 + heightMain);

                                             graphicsBuffer.DrawLine(
                                                             penCheck,
                                                             x + column.Width + (checkwidth - 14) / 2 + 3,
                                                             iOffTemp * lineHeight + (lineHeight - 14) / 2 + 6 + heightMain,
                                                             x + column.Width + (checkwidth - 14) / 2 + 6,
                                                             iOffTemp * lineHeight + (lineHeight - 14) / 2 + 9 + heightMain);

                                             graphicsBuffer.DrawLine(
                                                             penCheck,
                                                             x + column.Width + (checkwidth - 14) / 2 + 3,
                                                             iOffTemp * lineHeight + (lineHeight - 14) / 2 + 7 + heightMain,
                                                             x + column.Width + (checkwidth - 14) / 2 + 6,
                                                             iOffTemp * lineHeight + (lineHeight - 14) / 2 + 10 + heightMain);

                                             graphicsBuffer.DrawLine(
                                                             penCheck,
                                                             x + column.Width + (checkwidth - 14) / 2 + 7,
                                                             iOffTemp * lineHeight + (lineHeight - 14) / 2 + 7 + heightMain,
                                                             x + column.Width + (checkwidth - 14) / 2 + 11,
                                                             iOffTemp * lineHeight + (lineHeight - 14) / 2 + 3 + heightMain);

                                             graphicsBuffer.DrawLine(
                                                             penCheck,
                                                             x + column.Width + (checkwidth - 14) / 2 + 7,
                                                             iOffTemp * lineHeight + (lineHeight - 14) / 2 + 8 + heightMain,
                                                             x + column.Width + (checkwidth - 14) / 2 + 11,
                                                             iOffTemp * lineHeight + (lineHeight - 14) / 2 + 4 + heightMain);

                                             graphicsBuffer.DrawLine(
                                                penCheck,
                                                x + column.Width + (checkwidth - 14) / 2 + 7,
                                                iOffTemp * lineHeight + (lineHeight - 14) / 2 + 9 + heightMain,
                                                x + column.Width + (checkwidth - 14) / 2 + 11,
                                                iOffTemp * lineHeight + (lineHeight - 14) / 2 + 5 + heightMain);
                                          }
                                       }

                                       if (bDrawBorder)
                                       {
                                          graphicsBuffer.DrawRectangle(
                                             penGrid,
                                             x + column.Width,
                                             iOffTemp * lineHeight + heightMain,
                                             checkwidth,
                                             lineHeight);
                                       }
                                       x = x + checkwidth;
                                       graphicsBuffer.DrawLine(penGrid, x + column.Width, iOffTemp * lineHeight + heightMain + 1, x + column.Width, iOffTemp * lineHeight + heightMain + lineHeight);
                                    }
                                 }
                              }

                              // As for selected cells, SetChangeDel follows the drawing.
                              Items[row].SubItems[c].SetChangeDel();
                           }
                        }

                        // bDrawBorder outlines the cell with penGrid from the current x, which for
                        // a CheckLabel column has already moved past its check slots.
                        if (bDrawBorder)
                        {
                           graphicsBuffer.DrawRectangle(
                              penGrid,
                              x,
                              iOffTemp * lineHeight + heightMain,
                              column.Width,
                              lineHeight);
                        }
                        // Finishes the advance to the next column's left edge.
                        x = x + column.Width;
                     }
                     else
                     {
                        // A visible cell that needs no repaint is stepped over by its full Width +
                        // d.
                        x = x + column.Width + d;
                     }
                  }
               }
               else if (x > ClientSize.Width - scrollWidth)
               {
                  // A column starting beyond the right limit cannot be on screen, so the walk
                  // ends.
                  break;
               }
               else
               {
                  // A column starting exactly on the limit is stepped over without drawing.
                  if (bDrawTemp)
                  {
                     x = x + column.Width + d;
                  }
               }
            }
            else
            {
               // A column that is not the target, or that lies fully behind the header, is only
               // measured. The walk stops past the right limit; otherwise a visible column
               // advances x by Width + d.
               if (x > ClientSize.Width - scrollWidth)
                  break;
               if (bDrawTemp)
               {
                  x = x + column.Width + d;
               }
            }
            c++;
            // In a partial redraw nothing after the target column is needed, so the walk stops.
            // With bdrawAll it keeps advancing x until the right limit.
            if (!bdrawAll && c > col)
               break;
         }

         // se orizzintale e non line fino a fondo disegna
         // delimitatore scriviania vuota
         if (bRowVis && scrollHeight != 0 && hscrollValue > 0 && xtemp < widthMain)
         {
            // With a horizontal scroll offset the drawn cell can start left of widthMain and
            // extend under the header, so this row's header is painted again over it. xtemp stays
            // 0 when no cell was drawn, which also passes the xtemp < widthMain test whenever
            // widthMain is positive.
            if (iCommon > row)
               graphicsBuffer.FillRectangle(brushCommon, 0, iOffTemp * lineHeight + heightMain + 1 + offsThick, widthMain, lineHeight - offsThick * 2);
            else
               graphicsBuffer.FillRectangle(brushColumn, 0, iOffTemp * lineHeight + heightMain + 1 + offsThick, widthMain, lineHeight - offsThick * 2);

            int offs = 0;
            if (bRowsImageVis)
               offs = iRowsImageWidth;

            // The top line is drawn only for the first slot; lower rows have the bottom line of
            // the row above.
            if (iOffTemp == 0)
               graphicsBuffer.DrawLine(penGrid, 0, iOffTemp * lineHeight + heightMain + 1, widthMain - offs, iOffTemp * lineHeight + heightMain + 1);

            // Bottom, right (at widthMain) and left edges of the repainted header.
            graphicsBuffer.DrawLine(penGrid, 0, iOffTemp * lineHeight + heightMain + lineHeight, widthMain - offs, iOffTemp * lineHeight + heightMain + lineHeight);
            graphicsBuffer.DrawLine(penGrid, widthMain, iOffTemp * lineHeight + heightMain + 1, widthMain, iOffTemp * lineHeight + heightMain + lineHeight);
            graphicsBuffer.DrawLine(penGrid, 0, iOffTemp * lineHeight + heightMain + 1, 0, iOffTemp * lineHeight + heightMain + lineHeight);

            if (bRowsImageVis)
            {
               // Disegna colore alternato
               if (bColorOther)
               {
                  // Alternating fill of the image strip when bColorOther is set, as in the header
                  // branch.
                  if (row % 2 == 0)
                  {
                     brushDraw.Color = BackColor;
                  }
                  else
                  {
                     brushDraw.Color = colorBackAlt;
                  }

                  graphicsBuffer.FillRectangle(
                     brushDraw,
                     widthMain - offs,
                     iOffTemp * lineHeight + heightMain + 1 + offsThick,
                     offs,
                     lineHeight - offsThick * 2);

                  // When the row header itself is the focus of a bFullrowSame full-row selection
                  // (selectCol -1 and RowHeadersClickable), the image strip gets three nested
                  // focus rectangles inset 1, 2 and 3 pixels from widthMain - offs.
                  if (bFullrow && bFullrowSame && selectLine == row && selectCol == -1 && RowHeadersClickable)
                  {
                     penTemp.Color = colorSelect;

                     graphicsBuffer.DrawRectangle(
                        penTemp,
                        widthMain - offs + 1,
                        iOffTemp * lineHeight + heightMain + 1 + offsThick,
                        offs - 1 - 1,
                        lineHeight - offsThick * 2 - 1);

                     graphicsBuffer.DrawRectangle(
                        penTemp,
                        widthMain - offs + 2,
                        iOffTemp * lineHeight + heightMain + 1 + offsThick + 1,
                        offs - 1 - 1 - 2,
                        lineHeight - offsThick * 2 - 1 - 2);

                     graphicsBuffer.DrawRectangle(
                        penTemp,
                        widthMain - offs + 3,
                        iOffTemp * lineHeight + heightMain + 1 + offsThick + 2,
                        offs - 1 - 1 - 4,
                        lineHeight - offsThick * 2 - 1 - 4);
                  }
               }

               // Image placement is the same as in the header branch, with offs as the slot width.
               // Here the stretched image is also narrowed by offsx, which keeps its ratio when
               // the slot is wider than the image. Example: offs 10, lineHeight 20 and a 6x20
               // image give fraction2 0.5 against fraction1 0.3, so offsx is 4 and the image is
               // drawn 6 wide and 20 high.
               try
               {
                  if (Items[row].ImageIndex > -1 &&
                      Items[row].ImageIndex < imTypeList.Length &&
                      imTypeList[Items[row].ImageIndex] != null)
                  {
                     Size size = imTypeList[Items[row].ImageIndex].Size;

                     int offsx = 0;
                     int offsy = 0;
                     int offsh = 0;
                     float fraction1 = 1;
                     float fraction2 = 1;

                     if (size.Height > 0)
                     {
                        fraction1 = (float)size.Width / (float)size.Height;
                     }

                     if (lineHeight > 0)
                     {
                        fraction2 = (float)offs / (float)lineHeight;
                     }

                     if (fraction2 != fraction1)
                     {
                        if (fraction2 < fraction1)
                        {
                           offsh = lineHeight - size.Height;
                        }
                        else
                        {
                           offsh = 0;
                           offsx = Convert.ToInt32(offs - lineHeight * fraction1);
                           fraction1 = fraction2;
                        }
                        offsy = offsh / 2;
                     }

                     if (fraction1 >= 1)
                     {
                        offsx = offs - size.Width;
                        offsy = (lineHeight - size.Height) / 2;
                        graphicsBuffer.DrawImage(imTypeList[Items[row].ImageIndex],
                           new Rectangle(widthMain - offs + offsx / 2,
                           iOffTemp * lineHeight + 2 + heightMain + offsy,
                           size.Width, size.Height), 0, 0,
                           size.Width, size.Height, GraphicsUnit.Pixel,
                           imAttr);
                     }
                     else
                     {
                        graphicsBuffer.DrawImage(imTypeList[Items[row].ImageIndex],
                           new Rectangle(widthMain - offs - 1,
                           iOffTemp * lineHeight + 2 + heightMain + offsy,
                           offs - offsx, lineHeight - offsh), 0, 0,
                           size.Width, size.Height, GraphicsUnit.Pixel,
                           imAttr);
                     }
                  }
               }
               catch
               { }

               // Separator between the header text area and the image strip.
               graphicsBuffer.DrawLine(penGrid, widthMain - offs, iOffTemp * lineHeight + heightMain + 1, widthMain - offs, iOffTemp * lineHeight + heightMain + lineHeight);
            }

            // Row border lines for the repainted header, with the same previous-row rule as
            // elsewhere.
            if (Items[row].DrawRowBorder)
               graphicsBuffer.DrawLine(penGrid, 0, iOffTemp * lineHeight + heightMain + lineHeight, widthMain, iOffTemp * lineHeight + heightMain + lineHeight);

            if (bVisAllItem && row > 0)
            {
               if (Items[row - 1].DrawRowBorder)
                  graphicsBuffer.DrawLine(penGrid, 0, iOffTemp * lineHeight + heightMain + 1, widthMain, iOffTemp * lineHeight + heightMain + 1);
            }

            // Header text is drawn after the fills so it sits on top, with the same centring rules
            // as in the header branch.
            string s = CutText(Items[row].Text, widthMain - offs, true);
            if (s != null && s.Length > 0)
            {
               if (RowHeadersTextCenter)
                  graphicsBuffer.DrawString(s, Font, brushTextCol, new RectangleF(0, iOffTemp * lineHeight + 2 + heightMain, widthMain - offs, lineHeight), sffix);
               else
                  graphicsBuffer.DrawString(s, Font, brushTextCol, new RectangleF(2, iOffTemp * lineHeight + 2 + heightMain + (lineHeight - lineHeightReal) / 2, widthMain - offs, lineHeight));
            }
         }

         // For a selected row the top and bottom line pairs are drawn across the full control
         // Width, after every fill of this row, so no cell or header background covers them.
         // penGrid is recoloured and restored as before.
         if (selectLine == row)
         {
            if (!VELRETORColors.bStyleFlat)
               penGrid.Color = colorSelect;
            graphicsBuffer.DrawLine(penGrid, 0, iOffTemp * lineHeight + heightMain + 1, Width, iOffTemp * lineHeight + heightMain + 1);
            graphicsBuffer.DrawLine(penGrid, 0, iOffTemp * lineHeight + heightMain + 2, Width, iOffTemp * lineHeight + heightMain + 2);
            graphicsBuffer.DrawLine(penGrid, 0, iOffTemp * lineHeight + heightMain + lineHeight - 1, Width, iOffTemp * lineHeight + heightMain + lineHeight - 1);
            graphicsBuffer.DrawLine(penGrid, 0, iOffTemp * lineHeight + heightMain + lineHeight, Width, iOffTemp * lineHeight + heightMain + lineHeight);
            if (!VELRETORColors.bStyleFlat)
               penGrid.Color = colorGrid;
         }

         // With a nonzero scrollHeight, the band of scrollHeight + rowgotoHeightVis pixels at the
         // bottom of the client area is refilled with BackColor, covering any part of the row
         // drawn into it. Example: ClientSize.Height 300, scrollHeight 17 and rowgotoHeightVis 0
         // clear y 283 to 300.
         if (scrollHeight != 0)
         {
            brushDraw.Color = BackColor;
            graphicsBuffer.FillRectangle(brushDraw, 0, ClientSize.Height - scrollHeight - rowgotoHeightVis, ClientSize.Width, scrollHeight + rowgotoHeightVis);
         }

         // A partial redraw invalidates the row from its top line across the full Width, one pixel
         // taller than lineHeight so the bottom line is included.
         if (!bdrawAll)
            Invalidate(new Rectangle(0, iOffTemp * lineHeight + heightMain, Width, lineHeight + 1));
      }
   }
}
