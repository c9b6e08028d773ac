/*
 * Switches the PLC editor form between run and edit mode, and handles its menu commands and the
 * editing of single ladder elements and symbol table entries. SetEnable greys or whitens the
 * ladders and turns menus and side views on or off. runDisplay and stopDisplay switch the
 * EditDisabled lock and TimerEnabled together. startButton_Command asks to save, compiles, starts
 * the PLC and raises EventReloadPLC after a recompile; the timer tick returns to edit mode once
 * the PLC leaves psRun. Each element edit (name, four indexes, tail, remark) becomes a data-based
 * action with a forward and an undo handler passed to theUndoEngine, while every closed add-symbol
 * dialog and every confirmed symbol delete resets that engine.
 */
using CalraDor;
using AlnoTo;
using System;
using System.Collections.Generic;
using PlcSymb;
using System.Drawing;
using System.Windows.Forms;
using TelmeDor;
using Direct = AlnoTo.Direct;
using Common = AlnoTo.Common;
using MelbeDor.Elements;
using MelbeDor.Undo;

namespace MelbeDor
{
    public partial class PlcForm : CalraDor.TouchForm
    {
        public void SetEnable(bool iEnable)
        {
            // A disposed form has no controls left to recolour, so the whole switch is skipped.
            if (DisposedForm)
            {
                return;
            }

            // Enabled means white backgrounds. LadderElement.WhiteBrush is reached through the
            // type, so the colour change reaches every element painted with that shared brush, not
            // only one ladder.
            if (iEnable)
            {
                ScrollableControl.ScrClientArea.whiteBrush.Color = Color.White;
                LadderElement.WhiteBrush.Color = Color.White;
                foreach (LadderDiagramCtrl ladder in LadderControls)
                {
                    ladder.BackColor = Color.White;
                }
            }
            else
            {
                // Disabled paints the same surfaces in LadderElement.InactiveColor, the visible
                // sign that the diagrams cannot be edited.
                ScrollableControl.ScrClientArea.whiteBrush.Color = LadderElement.InactiveColor;
                LadderElement.WhiteBrush.Color = LadderElement.InactiveColor;
                foreach (LadderDiagramCtrl ladder in LadderControls)
                {
                    ladder.BackColor = LadderElement.InactiveColor;
                }
            }

            foreach (LadderDiagramCtrl ladder in LadderControls)
            {
                ladder.LadderEnabled = iEnable;
                // Edge values are cleared on each ladder whenever the mode switches either way, so
                // no stale live values stay drawn.
                ladder.ClearEdgeValues();
                // Only the non-PC build lets context menu items follow iEnable; the PC build keeps
                // every context menu item enabled in both modes.
                if (!PCVersion)
                {
                    for (int i = 0; i < ladder.ContextMenu.MenuItems.Count; i++)
                    {
                        ladder.ContextMenu.MenuItems[i].Enabled = iEnable;
                    }
                }
                else
                {
                    for (int i = 0; i < ladder.ContextMenu.MenuItems.Count; i++)
                    {
                        ladder.ContextMenu.MenuItems[i].Enabled = true;
                    }
                }
            }
            // Refresh repaints the active ladder at once, so the new background shows without
            // waiting for the next paint cycle.
            ActiveLadder.Invalidate();
            ActiveLadder.Refresh();

            miDelete.Enabled = iEnable;
            miInsLine.Enabled = iEnable;
            miDelLine.Enabled = iEnable;
            miNew.Enabled = iEnable;
            miOpen.Enabled = iEnable;
            miCopy.Enabled = iEnable;
            miPaste.Enabled = iEnable;
            miSymAdd.Enabled = iEnable;
            miSymCheck.Enabled = iEnable;
            miSymDelete.Enabled = iEnable;
            miSymEdit.Enabled = iEnable;
            // Stop is the inverse of the other items: it is available only while editing is
            // disabled.
            miStop.Enabled = !iEnable;
            miStart.Enabled = iEnable;
            miLoadNC.Enabled = iEnable;
            // Deleting NC data stays disabled in both modes.
            menuItemDelNC.Enabled = false;
            menuDelImported.Enabled = iEnable;
            resetRemarkItem.Enabled = iEnable;
            miImport.Enabled = iEnable;
            importNCSymbols.Enabled = iEnable;
            miImpSymDefRef.Enabled = iEnable;
            miImportLadder.Enabled = iEnable;
            miEditCut.Enabled = iEnable;
            miUndo.Enabled = iEnable;
            miRedo.Enabled = iEnable;
            miDeleteSelectedLines.Enabled = iEnable;
            miCreateLinesAndPaste.Enabled = iEnable;
            miInsertColumn.Enabled = iEnable;
            miInvertCondition.Enabled = iEnable;
            itemSelect.Enabled = iEnable;

            MouseEventsEnable = iEnable;

            // summaryBox may be null, so its read-only state is only set when it exists.
            if (summaryBox != null)
            {
                summaryBox.ReadOnly = !iEnable;
            }

            // On non-PC builds the side views, keyboard, Save As and the symbol view menu follow
            // the mode. On PC builds the views stay editable, and Save As and the symbol menu are
            // left untouched.
            if (!PCVersion)
            {
                plcButtons1.EditDisabled = !iEnable;
                plcMessageView1.EditDisabled = !iEnable;
                mCodesView1.EditDisabled = !iEnable;
                newKeyboard.EditDisabled = !iEnable;
                miSaveAs.Enabled = iEnable;
                fSymbolicView.SetMenuEnable(iEnable);
            }
            else
            {
                plcButtons1.EditDisabled = false;
                plcMessageView1.EditDisabled = false;
                mCodesView1.EditDisabled = false;
                newKeyboard.EditDisabled = false;
            }
            // Recent-file entries follow the mode, so no other program can be opened while editing
            // is disabled.
            for (int i = 0; i < miRecent.MenuItems.Count; i++)
            {
                miRecent.MenuItems[i].Enabled = iEnable;
            }
        }

        /// <summary>
        /// Run mode: editing locked and TimerEnabled set. These two flags are switched together
        /// only by this method and stopDisplay.
        /// </summary>
        public void runDisplay()
        {
            EditDisabled = true;
            TimerEnabled = true;
        }

        /// <summary>
        /// Edit mode: editing unlocked and TimerEnabled cleared, the mirror image of runDisplay.
        /// </summary>
        private void stopDisplay()
        {
            EditDisabled = false;
            TimerEnabled = false;
        }


        //Do a PLC Reload on NC when the PLC is valid
        public delegate void EventReloadPLCDelegate(EventArgs e);
        /// <summary>
        /// Handlers are stored in _ReloadPlcEv, which startButton_Command raises only on a
        /// successful start that follows a recompile.
        /// </summary>
        public event EventReloadPLCDelegate EventReloadPLC
        {
            add
            {
                _ReloadPlcEv += value;
            }
            remove
            {
                _ReloadPlcEv -= value;
            }
        }

        /// <summary>
        /// Starts the PLC only after the program is saved and compiled. Control continues only when
        /// AskForSave answers Yes and Modified is then false, so an unsaved program is never
        /// started.
        /// </summary>
        private void startButton_Command()
        {
            try
            {
                if (AskForSave() == VELRETORDialogResult.Yes)
                {
                    if (!Modified)
                    {
                        // Editing is locked while compiling. TintButton_Command's result is ORed
                        // into ReCompile so that a recompile flagged earlier, for example by
                        // miComp_Click, is not lost by a later false.
                        EditDisabled = true;

                        ReCompile |= TintButton_Command();
                        // The form can be disposed while compiling, and nothing below may touch it
                        // then.
                        if (DisposedForm)
                        {
                            return;
                        }

                        EditDisabled = false;

                        // All three conditions must hold: bCreate set, the last compile good, and
                        // StartPlc returning 1 for PlcFileName. Otherwise the form stays in edit
                        // mode.
                        if (bCreate && GoodCompile && Direct.PLC.PLCStates.StartPlc(PlcFileName) == 1)
                        {
                            //If Compile is ok
                            if (ReCompile)
                            {
                                //Just for reload
                                if (_ReloadPlcEv != null)
                                    _ReloadPlcEv(new EventArgs());
                                // Cleared so the reload event fires once per recompile, not on
                                // every later start.
                                ReCompile = false;
                            }
                            runDisplay();
                            // With AutoStartAfterOpen the form closes itself once the PLC has been
                            // started.
                            if (AutoStartAfterOpen && GoodCompile)
                            {
                                this.CloseItReally();
                            }
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                // Errors are reported with code 11 unless the form is already disposed.
                if ((this != null) && (!DisposedForm))
                {
                    VELRETORMessageBox.Show(this, "(11) " + PLC_Language.Err11 + ee.Message);
                }
            }
        }

        /// <summary>
        /// Stops the PLC. A StopPlc result of 0 counts as failure: code 12 is shown and the display
        /// stays in run mode.
        /// </summary>
        public void DoStop()
        {
            try
            {
                if (Direct.PLC.PLCStates.StopPlc() == 0)
                {
                    VELRETORMessageBox.Show(this, "(12) " + PLC_Language.Err12);
                    return;
                }
                stopDisplay();
            }
            catch (Exception ee)
            {
                VELRETORMessageBox.Show(this, "(13) " + PLC_Language.Err13 + ee.Message);
            }
        }

        private void stopButton_Command()
        {
            // On non-PC builds, access protection entry 11 blocks stopping altogether.
            if (!PCVersion)
                if (Common.State.NCAccessProtect[11])
                {
                    VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc11_PLC);
                    return;
                }

            // Stopping is allowed only while the machine is off or the NC is not ready. Otherwise
            // CommonText.TextEMGrequired is shown and nothing changes.
            if (!Common.State.MchOn || !Common.State.NcReady)
            {
                // If enablecallback agrees, the PLC is stopped and editing unlocked. Otherwise the
                // PLC is not stopped and editing stays locked.
                if (this.enablecallback())
                {
                    DoStop();
                    EditDisabled = false;
                }
                else
                {
                    EditDisabled = true;
                }
            }
            else
            {
                VELRETORMessageBox.Show(this, CommonText.TextEMGrequired);
            }
        }

        private void miPaste_Click(object sender, EventArgs e)
        {
            PasteButton_Command();
        }

        private void miCopy_Click(object sender, EventArgs e)
        {
            CopyButton_Command();
        }

        private void miInsLine_Click(object sender, EventArgs e)
        {
            NewLineButton_Command();
        }

        private void miDelLine_Click(object sender, EventArgs e)
        {
            delLineButton_Command();
        }

        private void miStop_Click(object sender, EventArgs e)
        {
            stopButton_Command();
        }

        private void miStart_Click(object sender, EventArgs e)
        {
            startButton_Command();
        }

        private void miComp_Click(object sender, EventArgs e)
        {
            // ORed so that a later start still raises EventReloadPLC, even if a compile in between
            // returned false.
            ReCompile |= TintButton_Command();
        }

        private void miSymSortByPhys_Click(object sender, EventArgs e)
        {
            SortByPhysical_Command();
        }

        private void miSymSortBySym_Click(object sender, EventArgs e)
        {
            SortBySymbol_Command();
        }

        private void miSymCheck_Click(object sender, EventArgs e)
        {
            CheckSymBut_Command();
        }

        private void miSymAdd_Click(object sender, EventArgs e)
        {
            // Goes through the one-argument overload, which ignores the request while editing is
            // disabled.
            AddSymbolicNameBut_SubCommand("");
        }

        private void miSymEdit_Click(object sender, EventArgs e)
        {
            EditSymbolicNameButton_Command();
        }

        private void miSymDelete_Click(object sender, EventArgs e)
        {
            // The clicked menu item's own text becomes the text shown by AreYouSure.
            DelItemBut_Command(((VelretorMenuItem)sender).Text);
        }

        private void miSymFindAllRef_Click(object sender, EventArgs e)
        {
            FindAllRefButton_Command();
        }

        private void miInsertColumn_Click(object sender, EventArgs e)
        {
            InsertColumn();
        }

        private void miInvertCondition_Click(object sender, EventArgs e)
        {
            miInvertCondition_Command();
        }

        private void miCreateLinesAndPaste_Click(object sender, EventArgs e)
        {
            miCreateLinesAndPaste_Command();
        }

        private void miDeleteSelectedLines_Click(object sender, EventArgs e)
        {
            miDeleteSelectedLines_Command();
        }

        private void miFind_Click(object sender, EventArgs e)
        {
            EnableClickFocus = false;
            FindButton_Command();
        }

        private void miDelete_Click(object sender, EventArgs e)
        {
            bool result = false;
            // DelButton_Command is always called with false from this menu item.
            DelButton_Command(result);
        }

        private void miRedo_Click(object sender, EventArgs e)
        {
            RedoButton_Command();
        }

        private void miUndo_Click(object sender, EventArgs e)
        {
            UndoButton_Command();
        }

        private void miImport_Click(object sender, EventArgs e)
        {
            LoadSymbolsButton_Command();
        }

        private void miExport_Click(object sender, EventArgs e)
        {
            SaveSymbolsButton_Command();
        }

        private void miSave_Click(object sender, EventArgs e)
        {
            SaveButton_Command();
        }

        private void miExportPlc_Click(object sender, EventArgs e)
        {
            miExportPlc_Command();
        }

        private void miOpen_Click(object sender, EventArgs e)
        {
            OpenButton_Command();
        }

        private void miNew_Click(object sender, EventArgs e)
        {
            newButton_Command();
        }

        private void PlcForm_TimerTick(object sender, EventArgs e)
        {
            // Any state other than psRun returns the form to edit mode. stopDisplay also clears
            // TimerEnabled.
            if (Direct.PLC.PLCStates.PlcGetStatus() != Direct.PLC.PLCStates.PlcStates.psRun)
            {
                stopDisplay();
            }
            // Live edge values are redrawn only while MiGreenEn is checked.
            if (MiGreenEn.Checked)
            {
                ActiveLadder.RefreshEdgeValues();
            }
        }

        /// <summary>
        /// Edits the name (address or symbol) and arguments of a contact, coil or box (a double touch, the diagram's
        /// menu): each one changed is a step of the undo engine; a wrong one is shown and nothing is changed.
        /// </summary>
        public void EditElement(LadderElement le)
        {
            // Only Opened, Out and Instruction elements can be edited, and nothing is edited while
            // editing is disabled.
            if (EditDisabled || !(le is Opened || le is Out || le is Instruction))
                return;
            ElementDialog dialog = new ElementDialog(le);
            dialog.ShowDialog();
            if (dialog.DialogResult != DialogResult.OK)
                return;
            // old, good and set are parallel arrays indexed like dialog.Values: entry 0 is the
            // name, and entries 1 to 4 are the four indexes.
            string[] old = { le.ElemName, le.ElemIndex, le.ElemIndex2nd, le.ElemIndex3rd, le.ElemIndex4th };
            Func<string, bool>[] good = { le.IsThisElemNameGood, le.IsThisElemIndexOk, le.IsThisElemIndex2Ok, le.IsThisElemIndex3Ok, le.IsThisElemIndex4Ok };
            Action<LadderElement, string>[] set = { SetElemName, SetIndex, SetIndex2, SetIndex3, SetIndex4 };
            // Every value is validated before any is applied, so one bad entry leaves the element
            // entirely unchanged.
            for (int i = 0; i < dialog.Values.Length; i++)
                if (!good[i](dialog.Values[i].Text.Trim()))
                {
                    VELRETORMessageBox.Show(this, PLC_Language.invalid_address + ": \"" + dialog.Values[i].Text + "\"");
                    return;
                }
            // Only trimmed values that differ from the old ones are applied, each as its own undo
            // step. For example, changing only the 2nd index from "3" to "4" calls SetIndex2 once,
            // while " 3 " would count as unchanged.
            for (int i = 0; i < dialog.Values.Length; i++)
                if (dialog.Values[i].Text.Trim() != old[i])
                    set[i](le, dialog.Values[i].Text.Trim());
        }

        /// <summary>
        /// Wraps the element and the new name into one action labelled "Set Item Name", tagged with
        /// the element's row (myIndex.Y). The action carries only the new value, not the old one.
        /// </summary>
        public void SetElemName(LadderElement dest, string name)
        {
            DataBasedAction<ReadOnlyInfo<LadderElement, string>> dA =
                new DataBasedAction<ReadOnlyInfo<LadderElement, string>>(
                new ReadOnlyInfo<LadderElement, string>(dest, name), "Set Item Name", dest.myIndex.Y);
            dA.DataBasedEvent += new DataBasedAction<ReadOnlyInfo<LadderElement, string>>.DataBasedDelegate(PerformSetName);
            dA.DataBasedUndoEvent += new DataBasedAction<ReadOnlyInfo<LadderElement, string>>.DataBasedDelegate(PerformUndoSetName);
            theUndoEngine.DoAction(dA);
        }

        /// <summary>
        /// Undo restores through the element's UndoElemName rather than a saved value, since the
        /// action holds only the new name.
        /// </summary>
        private void PerformUndoSetName(ReadOnlyInfo<LadderElement, string> dir)
        {
            dir.Data1.UndoElemName();
            dir.Data1.Update();
        }

        /// <summary>
        /// Forward step: assigns the name, then invalidates the element so it is repainted.
        /// </summary>
        private void PerformSetName(ReadOnlyInfo<LadderElement, string> dir)
        {
            dir.Data1.ElemName = dir.Data2;
            dir.Data1.Invalidate();
        }

        private void resetRemarkItem_Click(object sender, EventArgs e)
        {
            // Only Yes resets. The default button is the third one (Cancel), and both ladder
            // diagrams lose their rung comments together.
            if (!EditDisabled)
                if (VELRETORMessageBox.Show(this, PLC_Language.RungCommentsOverwritten, PLC_Language.Attention, VELRETORMessageBoxButtons.YesNoCancel, VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button3) == VELRETORDialogResult.Yes)
                {
                    ladderDiagram1.ResetRemark();
                    ladderDiagram2.ResetRemark();
                }
        }

        /// <summary>
        /// Same pattern as SetElemName, applied to the first index and labelled "Set Item Index".
        /// </summary>
        public void SetIndex(LadderElement le, string index)
        {
            DataBasedAction<ReadOnlyInfo<LadderElement, string>> dA =
                new DataBasedAction<ReadOnlyInfo<LadderElement, string>>(
                    new ReadOnlyInfo<LadderElement, string>(le, index), "Set Item Index", le.myIndex.Y);

            dA.DataBasedEvent +=
                new DataBasedAction<ReadOnlyInfo<LadderElement, string>>.DataBasedDelegate(PerFormSetIndex);

            dA.DataBasedUndoEvent +=
                new DataBasedAction<ReadOnlyInfo<LadderElement, string>>.DataBasedDelegate(PerformUndoSetIndex);

            theUndoEngine.DoAction(dA);
        }

        /// <summary>
        /// Undo goes through UndoElemIndex, again without any stored old value.
        /// </summary>
        private void PerformUndoSetIndex(ReadOnlyInfo<LadderElement, string> dir)
        {
            dir.Data1.UndoElemIndex();
            dir.Data1.Update();
        }

        private void PerFormSetIndex(ReadOnlyInfo<LadderElement, string> dir)
        {
            dir.Data1.ElemIndex = dir.Data2;
            dir.Data1.Invalidate();
        }

        private void AddSymbolicNameBut_Command()
        {

            AddSymbolicNameBut_SubCommand("");

        }

        /// <summary>
        /// Guarded entry point: it is ignored while editing is disabled, and it always opens the
        /// dialog as not coming from an element add.
        /// </summary>
        public void AddSymbolicNameBut_SubCommand(string SymbolicText)
        {
            if (!EditDisabled)
                AddSymbolicNameBut_SubCommand(SymbolicText, false);

        }

        /// <summary>
        /// Opens a modal AddSymbolForm centred on the form's centre; this overload does not check
        /// EditDisabled itself. The result is applied in wnd_Closing and wnd_Closed, and the window
        /// is disposed once ShowDialog returns.
        /// </summary>
        public void AddSymbolicNameBut_SubCommand(string SymbolicText, bool fromElementAdd)
        {
            AddSymbolForm asWindow = new AddSymbolForm(fSymbolicView, Location.X + (Width / 2), Location.Y + (Height / 2));
            asWindow.OriginalTextBox.Text = SymbolicText;

            asWindow.Closing += new System.ComponentModel.CancelEventHandler(wnd_Closing);
            asWindow.Closed += new EventHandler(wnd_Closed);
            asWindow.FromElementAdd = fromElementAdd;

            asWindow.ShowDialog();
            asWindow.Dispose();
        }

        /// <summary>
        /// Opens the add dialog prefilled from the selected symbol, so a similar one can be made.
        /// Nothing happens unless exactly one symbol is selected and editing is enabled.
        /// </summary>
        public void AddSameSymbolicNameBut_SubCommand()
        {
            if ((fSymbolicView.SelectedIndices.Count != 1) || (EditDisabled))
            {
                return;
            }
            PlcSymb.tPlcSymb Symbol1 = fSymbolicView.PlcSymbTable.GetSymb(fSymbolicView.Items[fSymbolicView.SelectedIndices[0]].Text);
            AddSymbolForm asWindow = null;
            string s = "";
            // Only bit numbers 0 to 31 are shown; any other value, for example -1, leaves the bit
            // field as "".
            if (Symbol1.Bit >= 0 && Symbol1.Bit <= 31)
            {
                s = Symbol1.Bit.ToString();
            }
            // A based symbol copies its base, offset and bit; an unbased one copies only its
            // address and comment.
            if (Symbol1.BaseName != null && Symbol1.BaseName != "")
                asWindow = new AddSymbolForm("", Symbol1.AddStr, Symbol1.Comment, Symbol1.BaseName, Symbol1.Offset.ToString(), s, fSymbolicView, Location.X + (Width / 2), Location.Y + (Height / 2));
            else
                asWindow = new AddSymbolForm("", Symbol1.AddStr, Symbol1.Comment, "", "", "", fSymbolicView, Location.X + (Width / 2), Location.Y + (Height / 2));
            asWindow.OriginalTextBox.Text = Symbol1.Name;

            asWindow.Closing += new System.ComponentModel.CancelEventHandler(wnd_Closing);
            asWindow.Closed += new EventHandler(wnd_Closed);
            asWindow.FromElementAdd = false;

            asWindow.ShowDialog();
            asWindow.Dispose();
        }

        /// <summary>
        /// Prefills only the base field, with the selected symbol's name, so the new symbol is
        /// based on it.
        /// </summary>
        public void AddRefSymbolicNameBut_SubCommand()
        {
            if ((fSymbolicView.SelectedIndices.Count != 1) || (EditDisabled))
            {
                return;
            }
            PlcSymb.tPlcSymb Symbol1 = fSymbolicView.PlcSymbTable.GetSymb(fSymbolicView.Items[fSymbolicView.SelectedIndices[0]].Text);
            AddSymbolForm asWindow = new AddSymbolForm("", "", "", Symbol1.Name, "", "", fSymbolicView, Location.X + (Width / 2), Location.Y + (Height / 2));

            asWindow.Closing += new System.ComponentModel.CancelEventHandler(wnd_Closing);
            asWindow.Closed += new EventHandler(wnd_Closed);
            asWindow.FromElementAdd = false;

            asWindow.ShowDialog();
            asWindow.Dispose();
        }

        /// <summary>
        /// Every closed add dialog, accepted or not, clears the undo history after unhooking this
        /// handler.
        /// </summary>
        private void wnd_Closed(object sender, EventArgs e)
        {
            ((AddSymbolForm)sender).Closed -= new EventHandler(wnd_Closed);
            theUndoEngine.Reset();
        }

        /// <summary>
        /// Applies an accepted dialog while it closes. Both OK and Yes count as accepted; any other
        /// result adds nothing.
        /// </summary>
        private void wnd_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            AddSymbolForm asWindow = (AddSymbolForm)sender;
            asWindow.TopMost = false;
            asWindow.Closing -= new System.ComponentModel.CancelEventHandler(wnd_Closing);
            if ((asWindow.DialogResult == DialogResult.OK)
                || (asWindow.DialogResult == DialogResult.Yes))
            {
                // A symbol without a base stores its own address (NewText). A based one stores an
                // empty address plus its base, offset and bit.
                if ((asWindow.Base == null) || (asWindow.Base == ""))
                    fSymbolicView.Items.Add(asWindow.SymbolicText, asWindow.NewText, asWindow.Remark, "", "", "");
                else
                    fSymbolicView.Items.Add(asWindow.SymbolicText, "", asWindow.Remark, asWindow.Base, asWindow.Offset, asWindow.Bit);
                // Right after Add the new row is the last one, so it is focused here, before
                // sorting moves it.
                fSymbolicView.Items[fSymbolicView.Items.Count - 1].Focused = true;
                if (fSymbolicView.SortBySymbol)
                    fSymbolicView.SortBySym();
                if (fSymbolicView.SortByPhysical)
                    fSymbolicView.SortByPhys();
                // When opened from an element add, the focused ladder element takes the new symbol
                // as its name directly, not through theUndoEngine.
                if ((asWindow.FromElementAdd) && (ActiveLadder.YellowFocused != null))
                {
                    ActiveLadder.YellowFocused.ElemName = asWindow.SymbolicText;
                    ActiveLadder.YellowFocused.Update();
                }
            }

        }

        /// <summary>
        /// Collects only the ladder controls that are direct children of a tab page; controls
        /// nested deeper are not found.
        /// </summary>
        private List<LadderDiagramCtrl> GetLadderDiagrams()
        {
            List<LadderDiagramCtrl> LadderDiagrams = new List<LadderDiagramCtrl>();

            foreach (TabPage actControl in tabControl1.TabPages)
                foreach (Control ladderDiagramControl in actControl.Controls)
                    if (ladderDiagramControl is LadderDiagramCtrl)
                        LadderDiagrams.Add((LadderDiagramCtrl)ladderDiagramControl);

            return LadderDiagrams;
        }

        /// <summary>
        /// Returns true at the first non-null cell, in any ladder, whose IsSymbolReferenced(s)
        /// result is non-empty. It returns false only after every cell of every ladder has been
        /// scanned.
        /// </summary>
        private bool CheckReferences(string s)
        {
            List<LadderDiagramCtrl> LadderAry = GetLadderDiagrams();

            foreach (LadderDiagramCtrl Ladder in LadderAry)
            {
                LadderElement[,] arrayElements = Ladder.Elements;

                int UpperX = arrayElements.GetUpperBound(0);
                int UpperY = arrayElements.GetUpperBound(1);

                for (int x = arrayElements.GetLowerBound(0); x <= UpperX; x++)
                {
                    for (int y = arrayElements.GetLowerBound(1); y <= UpperY; y++)
                    {
                        LadderElement Element = arrayElements[x, y];
                        if (Element != null && Element.IsSymbolReferenced(s).Length > 0)
                            return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Deletes the selected symbols after one confirmation, checking each one separately. A
        /// ladder reference blocks it with Err14, symbols based on it (BasedOnMe) block it with
        /// Err14_1, and only an unused symbol is removed.
        /// </summary>
        public void DelItemBut_Command(string MainText)
        {
            if (!EditDisabled)
                if (AreYouSure(MainText))
                {
                    foreach (ListViewItem lvItem in fSymbolicView.SelectedItems)
                    {
                        int itemIndex = (int)lvItem.Index;
                        try
                        {
                            tPlcSymb Symb = fSymbolicView.PlcSymbTable.GetSymb(fSymbolicView.Items[itemIndex].SubItems[0].Text);
                            int refs = 0;

                            if (Symb != null)
                            {
                                // A symbol not found in the table counts as having no dependents.
                                refs = Symb.BasedOnMe.Count;
                            }

                            // Ladder use is checked first, so a symbol that is both used and based
                            // upon reports only Err14.
                            if (CheckReferences(fSymbolicView.Items[itemIndex].SubItems[0].Text))
                            {
                                VELRETORMessageBox.Show(this, "(14) " + PLC_Language.Err14 + "\r\n\"" + fSymbolicView.Items[itemIndex].SubItems[0].Text + "\"");
                            }
                            else if (refs > 0)
                            {
                                VELRETORMessageBox.Show(this, "(14) " + PLC_Language.Err14_1 + "\r\n\"" + fSymbolicView.Items[itemIndex].SubItems[0].Text + "\"");
                            }
                            else
                            {
                                fSymbolicView.Items.RemoveAt(itemIndex);
                            }
                        }
                        catch
                        {
                            // A failure on one item is reported, and the loop goes on with the
                            // next item.
                            VELRETORMessageBox.Show(this, PLC_Language.symdelerr);
                        }
                    }
                    // The undo history is cleared after any confirmed delete, whether or not
                    // anything was removed.
                    theUndoEngine.Reset();
                }
        }

        /// <summary>
        /// Second-index counterpart of SetIndex, labelled "Set 2nd index". SetIndex3 and SetIndex4
        /// repeat the pattern for the third and fourth indexes.
        /// </summary>
        public void SetIndex2(LadderElement le, string index2)
        {
            DataBasedAction<ReadOnlyInfo<LadderElement, string>> dA =
                new DataBasedAction<ReadOnlyInfo<LadderElement, string>>(
                    new ReadOnlyInfo<LadderElement, string>(le, index2), "Set 2nd index", le.myIndex.Y);

            dA.DataBasedEvent +=
                new DataBasedAction<ReadOnlyInfo<LadderElement, string>>.DataBasedDelegate(PerformSetIndex2);

            dA.DataBasedUndoEvent +=
                new DataBasedAction<ReadOnlyInfo<LadderElement, string>>.DataBasedDelegate(PerformUndoSetIndex2);

            theUndoEngine.DoAction(dA);
        }

        public void SetIndex3(LadderElement le, string index3)
        {
            DataBasedAction<ReadOnlyInfo<LadderElement, string>> dA =
                new DataBasedAction<ReadOnlyInfo<LadderElement, string>>(
                    new ReadOnlyInfo<LadderElement, string>(le, index3), "Set 3rd index", le.myIndex.Y);

            dA.DataBasedEvent +=
                new DataBasedAction<ReadOnlyInfo<LadderElement, string>>.DataBasedDelegate(PerformSetIndex3);

            dA.DataBasedUndoEvent +=
                new DataBasedAction<ReadOnlyInfo<LadderElement, string>>.DataBasedDelegate(PerformUndoSetIndex3);

            theUndoEngine.DoAction(dA);
        }

        public void SetIndex4(LadderElement le, string index4)
        {
            DataBasedAction<ReadOnlyInfo<LadderElement, string>> dA =
                new DataBasedAction<ReadOnlyInfo<LadderElement, string>>(
                    new ReadOnlyInfo<LadderElement, string>(le, index4), "Set 4th index", le.myIndex.Y);

            dA.DataBasedEvent +=
                new DataBasedAction<ReadOnlyInfo<LadderElement, string>>.DataBasedDelegate(PerformSetIndex4);

            dA.DataBasedUndoEvent +=
                new DataBasedAction<ReadOnlyInfo<LadderElement, string>>.DataBasedDelegate(PerformUndoSetIndex4);

            theUndoEngine.DoAction(dA);
        }

        /// <summary>
        /// Each index's undo calls that index's own Undo method on the element, matching the
        /// forward handler that follows it.
        /// </summary>
        private void PerformUndoSetIndex2(ReadOnlyInfo<LadderElement, string> dir)
        {
            dir.Data1.UndoElemIndex2nd();
            dir.Data1.Update();
        }

        private void PerformSetIndex2(ReadOnlyInfo<LadderElement, string> dir)
        {
            dir.Data1.ElemIndex2nd = dir.Data2;
            dir.Data1.Invalidate();
        }

        private void PerformUndoSetIndex3(ReadOnlyInfo<LadderElement, string> dir)
        {
            dir.Data1.UndoElemIndex3rd();
            dir.Data1.Update();
        }

        private void PerformSetIndex3(ReadOnlyInfo<LadderElement, string> dir)
        {
            dir.Data1.ElemIndex3rd = dir.Data2;
            dir.Data1.Invalidate();
        }

        private void PerformUndoSetIndex4(ReadOnlyInfo<LadderElement, string> dir)
        {
            dir.Data1.UndoElemIndex4th();
            dir.Data1.Update();
        }

        private void PerformSetIndex4(ReadOnlyInfo<LadderElement, string> dir)
        {
            dir.Data1.ElemIndex4th = dir.Data2;
            dir.Data1.Invalidate();
        }

        /// <summary>
        /// Sets the tail flag of the focused (YellowFocused) element as one undo step; it does
        /// nothing when no element is focused.
        /// </summary>
        public void SetTail(bool newTail)
        {
            if (ActiveLadder.YellowFocused == null)
                return;

            DataBasedAction<ReadOnlyInfo<LadderElement, bool>> dA =
                new DataBasedAction<ReadOnlyInfo<LadderElement, bool>>(
                    new ReadOnlyInfo<LadderElement, bool>(ActiveLadder.YellowFocused, newTail), "Set Tail", ActiveLadder.YellowFocused.myIndex.Y);

            dA.DataBasedEvent +=
                new DataBasedAction<ReadOnlyInfo<LadderElement, bool>>.DataBasedDelegate(PerformSetTail);

            dA.DataBasedUndoEvent +=
                new DataBasedAction<ReadOnlyInfo<LadderElement, bool>>.DataBasedDelegate(PerformUndoSetTail);

            theUndoEngine.DoAction(dA);
        }

        /// <summary>
        /// Undo goes through the Tail object's own Undo, then updates the element.
        /// </summary>
        private void PerformUndoSetTail(ReadOnlyInfo<LadderElement, bool> dir)
        {
            dir.Data1.Tail.Undo();
            dir.Data1.Update();
        }

        private void PerformSetTail(ReadOnlyInfo<LadderElement, bool> dir)
        {
            dir.Data1.Tail.Value = dir.Data2;
            dir.Data1.Invalidate();
        }

        /// <summary>
        /// Sets the focused element's comment as an undo step labelled "Set Remark"; it does
        /// nothing without a focused element.
        /// </summary>
        public void SetRemark(string newRemark)
        {
            if (ActiveLadder.YellowFocused == null)
                return;

            DataBasedAction<ReadOnlyInfo<LadderElement, string>> dA =
                new DataBasedAction<ReadOnlyInfo<LadderElement, string>>(
                    new ReadOnlyInfo<LadderElement, string>(ActiveLadder.YellowFocused, newRemark), "Set Remark", ActiveLadder.YellowFocused.myIndex.Y);

            dA.DataBasedEvent +=
                new DataBasedAction<ReadOnlyInfo<LadderElement, string>>.DataBasedDelegate(PerformSetRemark);

            dA.DataBasedUndoEvent +=
                new DataBasedAction<ReadOnlyInfo<LadderElement, string>>.DataBasedDelegate(PerformUndoSetRemark);

            theUndoEngine.DoAction(dA);
        }

        private void PerformUndoSetRemark(ReadOnlyInfo<LadderElement, string> dir)
        {
            dir.Data1.UndoComment();
            dir.Data1.Update();
        }

        private void PerformSetRemark(ReadOnlyInfo<LadderElement, string> dir)
        {
            dir.Data1.Comment = dir.Data2;
            dir.Data1.Invalidate();
        }

        /// <summary>
        /// Copies from the active ladder, always passing false.
        /// </summary>
        private void CopyButton_Command()
        {
            ActiveLadder.Copy(false);
        }
    }
}
