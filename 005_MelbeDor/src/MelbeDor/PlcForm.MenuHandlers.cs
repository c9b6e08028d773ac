/*
 * Menu, mouse and keyboard handlers of the PLC editor form. Editing commands (delete lines, invert
 * condition, set/reset swap, channel change) are wrapped in DataBasedAction objects, whose do and
 * undo handlers sit on the active ladder, and passed to theUndoEngine. Commands that replace
 * symbol data reset the undo engine instead. Search and navigation work on the active ladder's
 * Elements grid, indexed [column, row]. The review tree is rebuilt only when CompareTreeview finds
 * a change against its cached Olditems and OldNumbofElement. The mouse and key handlers share
 * bMouseDown, bLeftSideNr and the static SHIFTKey for drag scrolling, selection anchoring and the
 * go-to-line dialog.
 */
using System;
using System.Windows.Forms;
using MelbeDor.Elements;
using TelmeDor;
using CalraDor;
using AlnoTo;
using System.IO;
using MelbeDor.Undo;
using System.Drawing;
using System.Collections.Generic;

namespace MelbeDor
{
    public partial class PlcForm : CalraDor.TouchForm
    {
        #region runtime tools

        /// <summary>
        /// Checks the element at column i, row j against FindWhat: its name, four index fields and
        /// icon name, plus its comment only when iSearchInComments is set. Matching follows
        /// LadderElement.Contains with the whole-word, case and split flags. A hit scrolls to row
        /// j, focuses the element and returns true; an empty cell returns false.
        /// </summary>
        private bool FindInElement(int i, int j, string FindWhat, bool iMatchWhole, bool iMatchCase, bool iSearchInComments, bool iSplit)
        {
            MelbeDor.Elements.LadderElement currentElement = ActiveLadder.Elements[i,j];
            if (currentElement != null)
            {
                bool found =
                   (MelbeDor.Elements.LadderElement.Contains(currentElement.ElemName, FindWhat, iMatchWhole, iMatchCase, iSplit)) ||
                   (MelbeDor.Elements.LadderElement.Contains(currentElement.ElemIndex, FindWhat, iMatchWhole, iMatchCase, iSplit)) ||
                   (MelbeDor.Elements.LadderElement.Contains(currentElement.ElemIndex2nd, FindWhat, iMatchWhole, iMatchCase, iSplit)) ||
                   (MelbeDor.Elements.LadderElement.Contains(currentElement.ElemIndex3rd, FindWhat, iMatchWhole, iMatchCase, iSplit)) ||
                   (MelbeDor.Elements.LadderElement.Contains(currentElement.ElemIndex4th, FindWhat, iMatchWhole, iMatchCase, iSplit)) ||
                   (MelbeDor.Elements.LadderElement.Contains(currentElement.IconName, FindWhat, iMatchWhole, iMatchCase, iSplit)) ||
                   ((iSearchInComments) && (MelbeDor.Elements.LadderElement.Contains(currentElement.Comment, FindWhat, iMatchWhole, iMatchCase, iSplit)));

                if (found)
                {
                    ActiveLadder.AutoScrollPosition = new Point(0, j);
                    ActiveLadder.YellowFocused = currentElement;
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Walks rows from y up to 0 when searching backward, or down to GetArraySizeY() - 1, and
        /// asks FindInLine about each row. The argument j != y is false only for the starting row.
        /// The first hit ends the search.
        /// </summary>
        private bool FindLadderElementFrom(string FindWhat, int x, int y, bool iMatchWhole, bool iMatchCase, bool iBackWard, bool iSearchInComments, bool iSplit)
        {
            if (iBackWard)
            {
                for (int j = y; j >= 0; j--)
                {
                    if (FindInLine(FindWhat, j, iMatchWhole, iMatchCase, x, iBackWard, j != y, iSearchInComments, iSplit))
                    {
                        return true;
                    }
                }
            }
            else
            {
                for (int j = y; j < ActiveLadder.GetArraySizeY(); j++)
                {
                    if (FindInLine(FindWhat, j, iMatchWhole, iMatchCase, x, iBackWard, j != y, iSearchInComments, iSplit))
                    {
                        return true;
                    }
                }
            }
            return(false);
        }

        /// <summary>
        /// The symbol check runs only while editing is allowed.
        /// </summary>
        public void CheckSymBut_Command()
        {
            if (EditDisabled == false)
            {
                fSymbolicView.CheckIt();
            }
        }

        /// <summary>
        /// Column 0 sorts by symbol and column 1 by physical address; other columns are ignored.
        /// </summary>
        private void SymbolicView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            switch (e.Column)
            {
                case 0: SortBySymbol_Command();
                    break;
                case 1: SortByPhysical_Command();
                    break;
            }
        }
        #endregion
        #region auto-generated code
        private void sizeofRhEl_ValueChanged(object sender, System.EventArgs e)
        {
        }
        #endregion

        private void ladderDiagram1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {

        }

        private void ladderDiagram1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
        }

        /// <summary>
        /// Deletes whole rows from the lowest to the highest selected row. For example, a selection
        /// in rows 3 to 5 passes (3, 3): start row and count. UndoDeleteLine restores them.
        /// </summary>
        public void miDeleteSelectedLines_Command()
        {
            if (ActiveLadder.SelectedItems.Count == 0)
                return;

            int minLine, maxLine;
            SearchMinMaxLine(out minLine, out maxLine, ActiveLadder.SelectedItems);

            DataBasedAction<ReadOnlyInfo<int, int>> doAction = new DataBasedAction<ReadOnlyInfo<int, int>>(new ReadOnlyInfo<int, int>(minLine, maxLine - minLine + 1), "Delete Selected Line", minLine);
            doAction.DataBasedEvent += new DataBasedAction<ReadOnlyInfo<int, int>>.DataBasedDelegate(ActiveLadder.DeleteLine);
            doAction.DataBasedUndoEvent += new DataBasedAction<ReadOnlyInfo<int, int>>.DataBasedDelegate(ActiveLadder.UndoDeleteLine);

            theUndoEngine.DoAction(doAction);
        }

        /// <summary>
        /// minLine starts at the first non-null element's row, so it can shrink from a real value;
        /// maxLine starts at 0. With no non-null element, both stay 0.
        /// </summary>
        private void SearchMinMaxLine(out int minLine, out int maxLine, System.Collections.Generic.ICollection<SelectionControlItem> searchInThis)
        {
            minLine = 0;
            foreach (MelbeDor.Elements.LadderElement el in searchInThis)
            {
                if (el != null)
                {
                    minLine = el.myIndex.Y;
                    break;
                }
            }
            maxLine = 0;

            foreach (MelbeDor.Elements.LadderElement el in searchInThis)
            {
                if (el != null)
                {
                    if (el.myIndex.Y < minLine)
                        minLine = el.myIndex.Y;

                    if (el.myIndex.Y > maxLine)
                        maxLine = el.myIndex.Y;
                }
            }
        }
        /// <summary>
        /// Needs a non-empty shared clipboard and a focused element. It inserts as many new rows as
        /// the clipboard spans (rows 2 to 4 give 3), deletes the column-0 elements of those rows
        /// through DeleteItems, then pastes at the focused column and the first inserted row. The
        /// element at [0, 0] is saved first and put back afterwards if it and its right neighbour
        /// still report a connection.
        /// </summary>
        public void miCreateLinesAndPaste_Command()
        {
            LadderElement[] le = ActiveLadder.getClipBoard(false);
            if (le == null)
                return;

            if (le.Length == 0)
                return;

            if (ActiveLadder.YellowFocused == null)
                return;

            int minLine, maxLine;
            SearchMinMaxLine(out minLine, out maxLine, le);

            int insertHeight = maxLine - minLine + 1;

            int insertColOffset = ActiveLadder.YellowFocused.myIndex.X;

            InsertNewLine(insertHeight, false);

            // Read after InsertNewLine, from the row of the element that has focus at that point.
            int startLine = ActiveLadder.YellowFocused.myIndex.Y;

            LadderElement[] copyOFSelection = new LadderElement[insertHeight];
            for (int jj = 0; jj < insertHeight; jj++)
            {
                copyOFSelection[jj] = ActiveLadder.Elements[0, startLine + jj];
            }
            // The reference element for the deletion is the column-0 element in the row above, or
            // else the one right after the inserted block. If neither exists, the command stops
            // with the new rows left in place.
            LadderElement lowerLeft = null;
            if ((startLine > 0) && (ActiveLadder.Elements[0, startLine - 1] != null))
            {
                lowerLeft = ActiveLadder.Elements[0, startLine - 1];
            }
            else if (ActiveLadder.Elements[0, startLine + insertHeight] != null)
            {
                lowerLeft = ActiveLadder.Elements[0, startLine + insertHeight];
            }
            else
            {
                return;
            }

            LadderElement tmp = ActiveLadder.Elements[0, 0];

            DeleteItems(copyOFSelection, lowerLeft);

            ExecutePaste(lowerLeft, new Point(insertColOffset, startLine), false);

            // Put back only when [0, 0] allows a neighbour at slot 1 and [1, 0] allows one at slot
            // 3.
            if (tmp != null && ActiveLadder.Elements[1, 0] != null && tmp.NeighBourEnabled[1] &&
                ActiveLadder.Elements[1, 0].NeighBourEnabled[3])
            {
                ActiveLadder.Elements[0, 0] = tmp;
            }
        }
        /// <summary>
        /// Attaches the same handler for do and undo, so undoing applies the inversion to the same
        /// cell again.
        /// </summary>
        public void miInvertCondition_Command()
        {
            if (ActiveLadder.YellowFocused == null)
                return;

            int x = ActiveLadder.YellowFocused.myIndex.X;
            int y = ActiveLadder.YellowFocused.myIndex.Y;
            DataBasedAction<ReadOnlyInfo<int, int>> doAction = new DataBasedAction<ReadOnlyInfo<int, int>>(new ReadOnlyInfo<int, int>(x, y), "Invert condition", y);
            doAction.DataBasedEvent += new DataBasedAction<ReadOnlyInfo<int, int>>.DataBasedDelegate(ActiveLadder.DoInvertCondition);
            doAction.DataBasedUndoEvent += new DataBasedAction<ReadOnlyInfo<int, int>>.DataBasedDelegate(ActiveLadder.DoInvertCondition);

            theUndoEngine.DoAction(doAction);
        }

        public void miInsertColumn_Command()
        {
            InsertColumn();
        }

        /// <summary>
        /// Asks for a column count cd in a dialog centered on the form, then copies the selection
        /// into the private clipboard, deletes it and pastes it cd columns to the right, and
        /// reselects the moved range. For example, a selection from (2, 5) to (4, 7) with cd = 3 is
        /// pasted from (5, 5) and reselected up to (7, 7). Any exception, such as non-numeric
        /// input, ends the command silently.
        /// </summary>
        private void InsertColumn()
        {
            Question askNumber = new Question(PLC_Language.Insert_Column_title);
            askNumber.Location = new Point((this.Width - askNumber.Width) / 2 + this.Location.X, (this.Height - askNumber.Height) / 2 + this.Location.Y);
            askNumber.ShowDialog();

            using (askNumber)
            if (askNumber.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    int cd = Convert.ToInt32(askNumber.NudLnNr.Text);

                    ActiveLadder.Copy(true);
                    LadderElement[] select = ActiveLadder.getClipBoard(true);
                    if (select == null)
                        return;

                    if (select.Length == 0)
                        return;

                    LadderElement startSelect = select[0];
                    LadderElement endSelect = select[0];
                    foreach (LadderElement el in select)
                    {
                        if (el != null)
                        {
                            // An element replaces startSelect when it lies further left or higher,
                            // and replaces endSelect when it lies further right or lower.
                            if (el.myIndex.X < startSelect.myIndex.X || el.myIndex.Y < startSelect.myIndex.Y)
                            {
                                startSelect = el;
                            }

                            if (el.myIndex.X > endSelect.myIndex.X || el.myIndex.Y > endSelect.myIndex.Y)
                            {
                                endSelect = el;
                            }
                        }
                    }

                    Point originalPos = new Point(startSelect.myIndex.X + cd, startSelect.myIndex.Y);
                    bool MoveToClipBoard = false;
                    // Uses the private clipboard so the shared one is not touched; AfterCut false
                    // means no empty rows are cleared.
                    ExecuteDelete(MoveToClipBoard, true);

                    ExecutePaste(ActiveLadder.YellowFocused, originalPos, true);

                    ActiveLadder.DownLocation = new Point(startSelect.myIndex.X + cd, startSelect.myIndex.Y);
                    ActiveLadder.RefreshSelectionWithoutCheckingMouseDown(new Point(endSelect.myIndex.X + cd, endSelect.myIndex.Y));
                }
                catch (Exception)
                { }
            }
        }

        #region file operations
        /// <summary>
        /// Raised by menuItem3_Command; nothing happens when no handler is attached.
        /// </summary>
        public event PrintDelegate PrintEvent;

        private void menuItem3_Click(object sender, System.EventArgs e)
        {
            menuItem3_Command();
        }

        private void miLoadNC_Click(object sender, System.EventArgs e)
        {
            miLoadNC_Command();
        }


        /// <summary>
        /// Shows the text plus Err23 in a Yes/No box with Yes as the default; returns true only for
        /// Yes.
        /// </summary>
        private bool AreYouSure(string MainText)
        {
            return (VELRETORMessageBox.Show(this, MainText + "\r\n" + PLC_Language.Err23, null, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button1) == VELRETORDialogResult.Yes);
        }

        private void menuItemDelNC_Click(object sender, System.EventArgs e)
        {
            // The clicked menu item's own text becomes the confirmation question.
            menuItemDelNC_Command(((VelretorMenuItem)sender).Text);
        }


        private void menuDelImported_Click(object sender, System.EventArgs e)
        {
            menuDelImported_Command(((VelretorMenuItem)sender).Text);
        }


        private void importNCSymbols_Click(object sender, System.EventArgs e)
        {
            importNCSymbols_Command();
        }
        private void exportNCSymbols_Click(object sender, System.EventArgs e)
        {
            exportNCSymbols_Command();
        }
        #endregion

        /// <summary>
        /// Ignored while EnableReviewAfterSelect is false, which is the case during a rebuild. A
        /// node's Tag holds a row number. Nodes without a tag, and rows at or beyond the grid
        /// height, are ignored; otherwise the column-0 element of that row gets focus and the view
        /// scrolls to it.
        /// </summary>
        private void reviewBox_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            if (EnableReviewAfterSelect)
            {
                try
                {
                    if ((reviewBox.SelectedNode == null) || (reviewBox.SelectedNode.Tag == null))
                        return;

                    int line = (int)(reviewBox.SelectedNode.Tag);

                    int lineCount = ActiveLadder.Elements.GetLength(1);

                    if (line >= lineCount)
                        return;

                    ActiveLadder.YellowFocused = ActiveLadder.Elements[0, line];
                    ActiveLadder.AutoScrollPosition = new Point(0, line);
                }
                catch (Exception)
                {
                }
            }
        }

        private void tabControl2_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabControl2.SelectedIndex == 1)
            {
                RefreshPLCReview_tab2();
            }
        }
        /// <summary>
        /// Collects review strings from each ladder control, labelled with its tab text, together
        /// with a count per ladder; NumbofElement has two slots. A changed count updates
        /// OldNumbofElement and returns true at once, and Olditems then keeps its earlier strings.
        /// Otherwise the lists are compared item by item, and the new list becomes Olditems. Any
        /// exception counts as changed.
        /// </summary>
        private bool CompareTreeview()
        {
            List<string> items = new List<string>();
            int[] NumbofElement = new int[2];

            for (int i = 0; i < LadderControls.Count; i++)
            {
                LadderDiagramCtrl theLadder = LadderControls[i];
                NumbofElement[i] = theLadder.ReviewList(items, tabControl1.TabPages[i].Text);
            }
            bool hasChanged = false;
            for (int i = 0; i < LadderControls.Count; i++)
            {
                if (NumbofElement[i] != OldNumbofElement[i])
                {
                    OldNumbofElement[i] = NumbofElement[i];
                    hasChanged = true;
                }
            }
            if (hasChanged)
                return true;

            try
            {
                if (Olditems.Count == items.Count)
                {
                    for (int index = 0; index < items.Count; index++)
                    {
                        if (Olditems[index] != items[index])
                        {
                            hasChanged = true;
                            break;
                        }
                    }
                }
                else
                {
                    hasChanged = true;
                }
                Olditems.Clear();
                Olditems.AddRange(items);
            }
            catch (Exception)
            {
                return true;
            }
            return hasChanged;
        }

        /// <summary>
        /// Suppresses AfterSelect while comparing and rebuilding, and re-enables it on every path.
        /// The tree is cleared and rebuilt only when CompareTreeview reports a change.
        /// </summary>
        private void RefreshPLCReview_tab2()
        {
            EnableReviewAfterSelect = false;
            if (CompareTreeview())
            {
                reviewBox.BeginUpdate();
                reviewBox.Nodes.Clear();
                EnableReviewAfterSelect = true;
                for (int i = 0; i < LadderControls.Count; i++)
                    LadderControls[i].Review(reviewBox, tabControl1.TabPages[i].Text);

                reviewBox.EndUpdate();
                EnableReviewAfterSelect = true;
            }
            else
            {
                EnableReviewAfterSelect = true;
            }
        }
        /// <summary>
        /// Maps tab 0 or 1 to its ladder; any other index throws. The switch is recorded as an
        /// undoable action from oldChannel to the new ladder, with -1 as its row. oldChannel is
        /// updated before DoAction, so the next switch starts from this ladder.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            LadderDiagramCtrl selectedCh = ladderDiagram1;
            switch (tabControl1.SelectedIndex)
            {
                case 0:
                    selectedCh = ladderDiagram1;
                    break;

                case 1:
                    selectedCh = ladderDiagram2;
                    break;

                default:
                    throw new ApplicationException(PLC_Language.Err_invalid_ladder_select);
            }

            DataBasedAction<ReadOnlyInfo<LadderDiagramCtrl, LadderDiagramCtrl>> doAction = new DataBasedAction<ReadOnlyInfo<LadderDiagramCtrl, LadderDiagramCtrl>>(new ReadOnlyInfo<LadderDiagramCtrl, LadderDiagramCtrl>(this.oldChannel, selectedCh), "Change Channel", -1);
            this.oldChannel = selectedCh;
            doAction.DataBasedEvent += new DataBasedAction<ReadOnlyInfo<LadderDiagramCtrl, LadderDiagramCtrl>>.DataBasedDelegate(DoChChanged);
            doAction.DataBasedUndoEvent += new DataBasedAction<ReadOnlyInfo<LadderDiagramCtrl, LadderDiagramCtrl>>.DataBasedDelegate(UndoChChanged);

            theUndoEngine.DoAction(doAction);
        }

        private void itemSelect_Click(object sender, System.EventArgs e)
        {
            // Clears EnableClickFocus before the selection dialog opens.
            EnableClickFocus = false;
            itemSelect_Command();
        }
        private void selDlg_Closed(object sender, System.EventArgs e)
        {
            this.SelDlgOpen = false;
        }
        /// <summary>
        /// Parses the two corners entered in the dialog; a column of 0 becomes 1, so "0" gives X1 =
        /// 1. Parse errors are ignored, and nothing is selected.
        /// </summary>
        private void selDlg_Accepted(string sX1, string sY1, string sX2, string sY2)
        {
            try
            {
                int X1 = Convert.ToInt32(sX1);
                int Y1 = Convert.ToInt32(sY1);
                int X2 = Convert.ToInt32(sX2);
                int Y2 = Convert.ToInt32(sY2);
                if (X1 == 0) X1 = 1;
                if (X2 == 0) X2 = 1;
                ActiveLadder.SelectFromDialog(new Point(X1, Y1), new Point(X2, Y2));
            }
            catch
            { }
        }


        private void itemGo_Click(object sender, System.EventArgs e)
        {
            itemGo_Command();
        }

        private void miCodeBox_Click(object sender, System.EventArgs e)
        {
            miCodeBox_Command();
        }

        private void itNavFor_Click(object sender, System.EventArgs e)
        {
            ActiveLadder.Forward();
        }

        private void itNavBck_Click(object sender, System.EventArgs e)
        {
            ActiveLadder.Backward();
        }

        private void miRefreshInterVal_Click(object sender, System.EventArgs e)
        {
            miRefreshInterVal_Command();
        }
        private void miImpSymDefRef_Click(object sender, EventArgs e)
        {
            miImpSymDefRef_Command();
        }
        /// <summary>
        /// On non-PC builds, refuses to overwrite an existing file while protection flag 0 is set.
        /// Otherwise it creates or truncates the file and writes the Int32 33 ahead of the NC
        /// symbols. The append flag only records whether the file existed, for the file-modified
        /// event. The dialog is disposed after use.
        /// </summary>
        private void exportNCSymbols_Command()
        {
            FileDialogSaveNew FD = new FileDialogSaveNew(this);
            FD.Filter = CommonText.TextFilesFilterNcs + "|" + CommonText.TextFilesFilterAll;
            FD.FilterIndex = 1;
            FD.InitialDirectory = fPlcDirName;
            if (FD.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                WriteToStatus(PLC_Language.State_ExportNCSymbols + "...");
                WaitCursorOn();
                try
                {
                    FileInfo tmpFile = new FileInfo(FD.FileName);
                    bool append = tmpFile.Exists;

                    bool canWrite = true;
                    if (!PCVersion && append && AlnoTo.Common.State.NCAccessProtect[0])
                    {
                        VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc00_DIR);
                        canWrite = false;
                    }

                    if (canWrite)
                    {
                        using (BinaryWriter bw = new BinaryWriter(File.Open(FD.FileName,
                                                                            FileMode.Create)))
                        {
                            bw.Write(33);
                            fSymbolicView.SaveNCSyms(bw);
                        }
                        VELRETOREventClass.EventFileModifiedFire(FD.FileName, append);
                    }
                }
                catch (Exception exp)
                {
                    VELRETORMessageBox.Show(this, "(24) " + PLC_Language.Err24 + exp.Message);
                }
                WaitCursorOff();
                WriteToStatus(PLC_Language.State_Ready);
            }
            FD.Dispose();
        }
        /// <summary>
        /// Asks for confirmation (No is the default), then reads the NC symbols. The undo engine is
        /// reset even when the read failed. The status always ends with the open-file and ready
        /// texts, whether or not anything was imported.
        /// </summary>
        private void importNCSymbols_Command()
        {
            FileDialogOpenNew FD = new FileDialogOpenNew(this);
            FD.Filter = CommonText.TextFilesFilterNcs + "|" + CommonText.TextFilesFilterAll;
            FD.FilterIndex = 1;
            FD.InitialDirectory = fPlcDirName;
            if (FD.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {

                if (VELRETORMessageBox.Show(this,
                                       TelmeDor.CommonText.TextImportThisFile + "\r\n" +
                                       FD.FileName, "Import",
                                       VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button2) == VELRETORDialogResult.Yes)
                {
                    WriteToStatus(PLC_Language.State_ImportNCSymbols + "...");
                    WaitCursorOn();
                    try
                    {
                        using (BinaryReader br =
                            new BinaryReader(File.Open(FD.FileName, FileMode.Open, FileAccess.Read)))
                        {
                            fSymbolicView.OpenNcSyms(br);
                        }
                    }
                    catch (Exception exp)
                    {
                        VELRETORMessageBox.Show(this, "(25) " + PLC_Language.Err25 + exp.Message);
                    }
                    theUndoEngine.Reset();
                    WaitCursorOff();
                    WriteToStatus(PLC_Language.State_Ready);
                }
            }
            FD.Dispose();
            WriteToStatus(PLC_Language.State_OpenPLCFile);
            WriteToStatus(PLC_Language.State_Ready);
        }
        private void menuItem3_Command()
        {
            if (PrintEvent != null)
            {
                PrintEvent();
            }
        }

        /// <summary>
        /// The dialog opens with the current timer interval, and its value is taken over only on
        /// OK.
        /// </summary>
        private void miRefreshInterVal_Command()
        {
            SetRefresh ss = new SetRefresh();
            ss.RefreshInterval = this.TimerInterval;
            ss.TopMost = true;
            if (ss.ShowDialog() == DialogResult.OK)
            {
                TimerInterval = ss.RefreshInterval;
            }
        }

        private void miImpSymDefRef_Command()
        {
            LoadSyms(true);
        }

        /// <summary>
        /// Keeps at most one modeless selection dialog. If it is already open, it is only brought
        /// to the top; SelDlgOpen is cleared again by selDlg_Closed.
        /// </summary>
        private void itemSelect_Command()
        {
            if (SelDlgOpen)
            {
                if (selDlg != null)
                    selDlg.TopMost = true;
                return;
            }
            selDlg = new SelectDialog();
            selDlg.Accepted += new SelectDialog.delAccepted(selDlg_Accepted);
            selDlg.Closed += new EventHandler(selDlg_Closed);
            selDlg.TopMost = true;
            SelDlgOpen = true;
            selDlg.Show();

        }
        /// <summary>
        /// With GoEnd, scans up from the last row to the lowest row that has a column-0 element and
        /// scrolls there, stopping at row 0 even when that row is empty. Otherwise the typed line
        /// is parsed, invalid text returns, and rows beyond the grid are ignored.
        /// </summary>
        private void itemGo_Command()
        {
            GoDialog gd = new GoDialog();
            gd.TopMost = true;
            if (gd.ShowDialog() == DialogResult.OK)
            {
                if (gd.GoEnd)
                {
                    try
                    {
                        int tmp = ActiveLadder.Elements.GetUpperBound(1);
                        for (; tmp > 0; tmp--)
                        {
                            if (ActiveLadder.Elements[0, tmp] != null)
                                break;
                        }
                        ActiveLadder.AutoScrollPosition = new Point(0, tmp);
                    }
                    catch
                    {
                        gd.Dispose();
                        return;
                    }
                }
                else
                {
                    int tmp = 0;
                    try
                    {
                        tmp = Convert.ToInt32(gd.Line);
                    }
                    catch
                    {
                        gd.Dispose();
                        return;
                    }
                    if (tmp <= ActiveLadder.Elements.GetUpperBound(1))
                        ActiveLadder.AutoScrollPosition = new Point(0, tmp);
                }
            }
            gd.Dispose();
        }
        /// <summary>
        /// Symbol changes are blocked while editing is disabled, and each of these commands resets
        /// the undo engine after changing symbols.
        /// </summary>
        public void miLoadNC_Command()
        {
            if (EditDisabled)
                return;
            fSymbolicView.LoadNCSymbols();
            theUndoEngine.Reset();
        }
        public void menuItemDelNC_Command(string MainText)
        {
            if (EditDisabled)
                return;
            if (AreYouSure(MainText) == false)
                return;
            fSymbolicView.DeleteAllNCSymbols();
            theUndoEngine.Reset();
        }

        public void menuDelImported_Command(string MainText)
        {
            if (EditDisabled)
                return;
            if (AreYouSure(MainText) == false)
                return;
            fSymbolicView.DeleteAllImportedSymbols();
            theUndoEngine.Reset();
        }

        /// <summary>
        /// Toggles the check mark, then applies it to every ladder control's CodeDialog.
        /// </summary>
        private void miCodeBox_Command()
        {
            if (miCodeBox.Checked == true)
            {
                miCodeBox.Checked = false;
            }
            else
            {
                miCodeBox.Checked = true;
            }
            foreach (LadderDiagramCtrl tmp in LadderControls)
           {
               tmp.CodeDialog = miCodeBox.Checked;
           }
        }

        private void itNavBck_Command()
        {
            ActiveLadder.Backward();
        }

        private void itNavFor_Command()
        {
            ActiveLadder.Forward();
        }

        private void miExportLadder_Click(object sender, EventArgs e)
        {
            // Exports the ladder only, always through the save dialog.
            SaveImpl(true, true);
        }

        private void miImportLadder_Click(object sender, EventArgs e)
        {
            miImportLadder_Command();
        }

        private void miExportLadder_Command()
        {
            bool ConditionalSave = true;
            SaveImpl(true, ConditionalSave);
        }

        /// <summary>
        /// Loads only the ladder part; on success PlcFileName becomes the imported file's name.
        /// Every control is repainted either way.
        /// </summary>
        private void miImportLadder_Command()
        {
            FileDialogOpenNew FD = new FileDialogOpenNew(this);
            if (FD.ShowDialog() == DialogResult.OK)
            {
                if (LoadPlc(FD.FileName, true))
                {
                    PlcFileName = FD.FileName;
                }
                else
                {
                    VELRETORMessageBox.Show(this, "(26) " + PLC_Language.Err26);
                }
            }
            FD.Dispose();
            foreach (LadderDiagramCtrl tmp in LadderControls)
            {
                tmp.Refresh();
            }
        }

        /// <summary>
        /// Like the invert command, attaches the same conversion handler for do and undo.
        /// </summary>
        public void SetResetConv_Command()
        {
            if (ActiveLadder.YellowFocused == null)
                return;

            int x = ActiveLadder.YellowFocused.myIndex.X;
            int y = ActiveLadder.YellowFocused.myIndex.Y;
            DataBasedAction<ReadOnlyInfo<int, int>> doAction = new DataBasedAction<ReadOnlyInfo<int, int>>(new ReadOnlyInfo<int, int>(x, y), "Set <--> Reset", y);
            doAction.DataBasedEvent += new DataBasedAction<ReadOnlyInfo<int, int>>.DataBasedDelegate(ActiveLadder.DoSetResetConversion);
            doAction.DataBasedUndoEvent += new DataBasedAction<ReadOnlyInfo<int, int>>.DataBasedDelegate(ActiveLadder.DoSetResetConversion);

            theUndoEngine.DoAction(doAction);
        }

        private void miCompare_Click(object sender, EventArgs e)
        {
            miCompare_Command();
        }

        private void miCompare_Command()
        {
            // Compares against the current program file (name plus extension), shown modally, then
            // disposed.
            CompareForm compare = new CompareForm(PlcFileName + fPlcFileExt, PCVersion);
            compare.softkeyForm = this.softkeyForm;
            compare.ShowDialog();
            compare.Dispose();
        }

        private void selectionModeIcon1_Click(object sender, EventArgs e)
        {

        }

        private void miEditCut_Click(object sender, EventArgs e)
        {
            miEditCut_Command();
        }
        /// <summary>
        /// Copies into the shared clipboard first, then deletes with AfterCut true, so rows left
        /// empty are cleared.
        /// </summary>
        private void miEditCut_Command()
        {
            CopyButton_Command();
            bool MoveToClipBoard = true;
            DelButton_Command(MoveToClipBoard);
        }

        private void miSaveAs_Click(object sender, EventArgs e)
        {
            SaveAsButton_Command();
        }
        #region mouse handling
        /// <summary>
        /// While dragging with the left button and without Shift, a pointer left of or above the
        /// ladder scrolls by one step toward it. Right of or below the ladder, it scrolls only
        /// within a 30-pixel band past the edge. Every step stays within the scrollbar bounds.
        /// Non-PC builds then pass the event to the base class; PC builds instead set the cursor of
        /// the element chosen for insertion when not in selection mode.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && bMouseDown == true && PlcForm.SHIFTKey == false)
            {
                Point posi = panel1.PointToClient(Control.MousePosition);
                if (posi.X < ActiveLadderLocation.X)
                {
                    if (ActiveLadder.AutoScrollPosition.X > ActiveLadder.HorizontalScrollBarMinValue)
                    {
                        ActiveLadder.AutoScrollPosition = new Point(ActiveLadder.AutoScrollPosition.X - 1, ActiveLadder.AutoScrollPosition.Y);
                    }
                }

                if (posi.X > (ActiveLadderLocation.X + ActiveLadder.Width) && posi.X < (ActiveLadderLocation.X + ActiveLadder.Width + 30))
                {
                    if (ActiveLadder.AutoScrollPosition.X < ActiveLadder.HorizontalScrollBarMaxValue)
                    {
                        ActiveLadder.AutoScrollPosition = new Point(ActiveLadder.AutoScrollPosition.X + 1, ActiveLadder.AutoScrollPosition.Y);
                    }
                }

                if (posi.Y < ActiveLadderLocation.Y)
                {
                    if (ActiveLadder.AutoScrollPosition.Y > ActiveLadder.VerticalScrollBarMinValue)
                    {
                        ActiveLadder.AutoScrollPosition = new Point(ActiveLadder.AutoScrollPosition.X, ActiveLadder.AutoScrollPosition.Y - 1);
                    }
                }
                if (posi.Y > (ActiveLadderLocation.Y + ActiveLadder.Height) && posi.Y < (ActiveLadderLocation.Y + ActiveLadder.Height + 30))
                {
                    if (ActiveLadder.AutoScrollPosition.Y < ActiveLadder.VerticalScrollBarMaxValue)
                    {
                        ActiveLadder.AutoScrollPosition = new Point(ActiveLadder.AutoScrollPosition.X, ActiveLadder.AutoScrollPosition.Y + 1);
                    }
                }
            }
            if (PlcForm.PCVersion == false)
            {
                base.OnMouseMove(e);
            }
            else
            {
                if (ActiveLadder.SelectedForInsert != null && ActiveLadder.SelectionMode == false)
                    SetCursor(ActiveLadder.SelectedForInsert.Cursor_type);
            }

        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Ends the drag state that OnMouseMove checks.
            this.bMouseDown = false;
            base.OnMouseUp(e);
        }

        /// <summary>
        /// Hides any open group-icon popup. bLeftSideNr is set for clicks with X &lt; 50 and Y
        /// &gt;= 75 in form coordinates. A click outside the ladder's area switches back to
        /// selection mode. bMouseDown is set only inside the ladder, minus 20 pixels at the right
        /// and bottom edges.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            foreach (System.Windows.Forms.Control ctl in panel1.Controls)
            {
                if ((ctl is GroupIcon) && (((GroupIcon)ctl).isf != null) && (((GroupIcon)ctl).isf.Visible))
                {
                    ((GroupIcon)ctl).isf.Visible = false;
                }
            }

            Point posi = this.PointToClient(Control.MousePosition);
            if (posi.X < 50)
                bLeftSideNr = true;
            else
                bLeftSideNr = false;

            if (bLeftSideNr)
                if (posi.Y < 75)
                    bLeftSideNr = false;

            if (posi.X < ActiveLadderLocation.X || posi.X > ActiveLadderLocation.X + ActiveLadder.Width || posi.Y < 0 || posi.Y > ActiveLadderLocation.Y + ActiveLadder.Height)
            {
                panel1.SelectGroupIcon(selectionModeIcon1);
            }

            if (posi.X > ActiveLadderLocation.X && posi.X < (ActiveLadderLocation.X + ActiveLadder.Width - 20) && posi.Y > ActiveLadderLocation.Y && posi.Y < (ActiveLadderLocation.Y + ActiveLadder.Height - 20))
                bMouseDown = true;
            else
                bMouseDown = false;
            base.OnMouseDown(e);
        }
        #endregion

        protected override void OnClick(EventArgs e)
        {
            
            base.OnClick(e);
        }

        /// <summary>
        /// A double click recorded in that left strip opens the go-to-line dialog; the two ladder
        /// double-click handlers below do the same.
        /// </summary>
        protected override void OnDoubleClick(EventArgs e)
        {
            if (bLeftSideNr)
            {
                itemGo_Command();
            }
            base.OnDoubleClick(e);
        }
        private void ladderDiagram1_DoubleClick(object sender, EventArgs e)
        {
            if (bLeftSideNr)
            {
                itemGo_Command();
            }
        }

        private void ladderDiagram2_DoubleClick(object sender, EventArgs e)
        {
            if (bLeftSideNr)
            {
                itemGo_Command();
            }
        }
        #region key handling
        /// <summary>
        /// Ctrl+N, Ctrl+O and Ctrl+S (without Alt) work only while editing is allowed, and F7
        /// compiles only on PC builds. Pressing Shift sets the static SHIFTKey and anchors the
        /// selection start at the focused element. Escape returns to selection mode and, on PC
        /// builds, restores the default cursor.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (EditDisabled == false)
            {
                if (e.Control && e.Alt == false && e.KeyCode == Keys.N)
                {
                    newButton_Command();
                }
                if (e.Control && e.Alt == false && e.KeyCode == Keys.O)
                {
                    OpenButton_Command();
                }
                if (e.Control && e.Alt == false && e.KeyCode == Keys.S)
                {
                    SaveButton_Command();
                }
                if (e.KeyCode == Keys.F7 && PCVersion == true)
                {
                    ReCompile |= TintButton_Command();
                }
            }
            if (e.KeyCode == Keys.ShiftKey)
            {
                PlcForm.SHIFTKey = true;
                if (ActiveLadder.YellowFocused != null)
                    ActiveLadder.DownLocation = ActiveLadder.YellowFocused.myIndex;

            }
            if (e.KeyCode == Keys.Escape)
            {
                panel1.SelectGroupIcon(selectionModeIcon1);
                if (PCVersion == true)
                    Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
            base.OnKeyDown(e);
        }
        protected override void OnKeyUp(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.ShiftKey)
            {
                PlcForm.SHIFTKey = false;
            }
            base.OnKeyUp(e);
        }
        #endregion

        #region misc runtime tools
        /// <summary>
        /// True when the control or any control nested in it has focus; searched depth first.
        /// </summary>
        private bool CheckFocused(Control LDC)
        {
            if (LDC.Focused)
            {
                return true;
            }
            foreach (Control tmp in LDC.Controls)
            {
                if (CheckFocused(tmp))
                    return true;
            }
            return false;
        }
        #endregion

        /// <summary>
        /// Integer scaling: bmpSize = 75 * (index + 1) / 10, so index 0 gives 7, index 1 gives 15,
        /// index 3 gives 30 and index 9 gives 75. Each control then rescales and repaints.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < LadderControls.Count; i++)
            {
                LadderControls[i].bmpSize = 75 * (comboBox1.SelectedIndex + 1) / 10;
                LadderControls[i].SetScaleFactor();
                LadderControls[i].Refresh();
            }
        }
    }
}
