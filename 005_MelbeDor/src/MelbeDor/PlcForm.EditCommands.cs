#define PLC_ONLY

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CalraDor;
using TelmeDor;
using RaldeRex;
using MelbeDor;
using MelbeDor.Elements;
using MelbeDor.Undo;
using AlnoTo;
using AlnoTo.Common;

namespace MelbeDor
{
    public partial class PlcForm : TouchForm
	{
        public void PasteButton_Command()
        {
            var clipBrd = ActiveLadder.getClipBoard(false);
            if (ActiveLadder.getClipBoard(false) == null)
                return;

            if (ActiveLadder.YellowFocused == null)
                return;

            var xl = -1;
            var yb = -1;
            var xr = -1;
            var yt = -1;
            foreach (var el in clipBrd)
                if (el != null)
                {
                    if (xl < 0 || el.myIndex.X < xl)
                        xl = el.myIndex.X;
                    if (yb < 0 || el.myIndex.Y < yb)
                        yb = el.myIndex.Y;
                    if (xr < 0 || el.myIndex.X > xr)
                        xr = el.myIndex.X;
                    if (yt < 0 || el.myIndex.Y > yt)
                        yt = el.myIndex.Y;
                }
            var xSpan = xr - xl;
            var ySpan = yt - yb;
            var startX = ActiveLadder.YellowFocused.myIndex.X + xSpan;
            var startY = ActiveLadder.YellowFocused.myIndex.Y + ySpan;
            var sizeX = ActiveLadder.Elements.GetUpperBound(0);
            var sizeY = ActiveLadder.Elements.GetUpperBound(1);
            if (startX > sizeX && startY > sizeY)
                ActiveLadder.ResizeElements(2 * startX, 2 * startY);
            else if (startX > sizeX)
                ActiveLadder.ResizeElements(2 * startX, sizeY);
            else if (startY > sizeY)
                ActiveLadder.ResizeElements(sizeX, 2 * startY);
            if (xl < 0 || yb < 0)
                return;
            foreach (var el in clipBrd)
                if (el != null)
                {
                    int newx = el.myIndex.X - xl;
                    int newy = el.myIndex.Y - yb;
                    if (ActiveLadder.Elements[newx + ActiveLadder.YellowFocused.myIndex.X, newy + ActiveLadder.YellowFocused.myIndex.Y] != null)
                        if (!(ActiveLadder.Elements[newx + ActiveLadder.YellowFocused.myIndex.X, newy + ActiveLadder.YellowFocused.myIndex.Y] is MelbeDor.Elements.EmptyElement))
                        {
                            VELRETORMessageBox.Show(this, "(15) " + PLC_Language.Err15);
                            return;
                        }
                }
            ExecutePaste(ActiveLadder.YellowFocused, ActiveLadder.YellowFocused.myIndex, false);
        }
        private void ExecutePaste(LadderElement focusAfterUndo, Point where, bool usePrivateClipBoard)
        {
            var data = ActiveLadder.PreparePaste(where, usePrivateClipBoard);
            if (data == null)
                return;

            var dba = new DataBasedAction<ReadOnlyInfo<LadderElement[], LadderElement>>(new ReadOnlyInfo<LadderElement[], LadderElement>(data, focusAfterUndo), "Paste", focusAfterUndo.myIndex.Y);
            dba.DataBasedEvent += new DataBasedAction<ReadOnlyInfo<LadderElement[], LadderElement>>.DataBasedDelegate(ActiveLadder.Paste);
            dba.DataBasedUndoEvent += new DataBasedAction<ReadOnlyInfo<LadderElement[], LadderElement>>.DataBasedDelegate(ActiveLadder.UndoPaste);
            theUndoEngine.DoAction(dba);
        }
		[Browsable(false)]
		private bool Compiled
		{
			get
			{
				return fCompiled;
			}
			set
			{
				fCompiled = value;
			}
		}
		[Browsable(false)]
		protected bool Modified
		{
			get
			{

                return fModified;
			}
			set
			{
				if (fModified != value)
				{
					fModified = value;
					if (value) Compiled = false;
					if (value) miComp.Enabled = true;
					if (value && Text[Text.Length - 1] != '*')
					{
						Text += "*";
						miSave.Enabled = true;
					}
					if (!value && Text[Text.Length - 1] == '*')
					{
						Text = Text.Remove(Text.Length - 1, 1);
						if (!PCVersion)
						miSave.Enabled = false;
					}
				}
			}
		}

		public VELRETORDialogResult AskForSave()
		{
			VELRETORDialogResult temp;
			if (Modified)
			{
				temp = VELRETORMessageBox.Show(this, PLC_Language.Err16_1, PLC_Language.Err16_2,VELRETORMessageBoxButtons.YesNoCancel,
					VELRETORMessageBoxIcon.Question , VELRETORMessageBoxDefaultButton.Button1);
				if (temp == VELRETORDialogResult.Yes)
				{
					if (SaveImpl(false))
						return VELRETORDialogResult.Yes;
					else
						return VELRETORDialogResult.Cancel;
				}
				else if (temp == VELRETORDialogResult.No)
					return temp;
				else
					return VELRETORDialogResult.Cancel;
			}
			else
				return VELRETORDialogResult.Yes;
		}

		public void NewLineButton_Command()
		{
			var myQuestion = new Question(PLC_Language.Insert_Line_title);
            myQuestion.Location = new Point((this.Width - myQuestion.Width) / 2 + this.Location.X, (this.Height - myQuestion.Height) / 2 + this.Location.Y);
            myQuestion.ShowDialog();
			if (myQuestion.DialogResult == DialogResult.OK)
			{
				try
				{
					int nrLines = Convert.ToInt32(myQuestion.NudLnNr.Text);
					InsertNewLine(nrLines,true);
				}
				catch
				{
				}
			}
		}
        public void InsertNewLine(int nrLines, bool MoveSelection)
        {
            LadderElement newSelMin = ActiveLadder.YellowFocused;
            LadderElement newSelMax = ActiveLadder.YellowFocused;
            if (MoveSelection)
            {
                ActiveLadder.Copy(true);
                var le = ActiveLadder.getClipBoard(true);
                if (le != null && le.Length > 0)
                {
                    newSelMin = le[0];
                    newSelMax = le[0];
                    foreach (var elem in le)
                    {
                        if (elem != null)
                        {
                            if (elem.myIndex.X < newSelMin.myIndex.X || elem.myIndex.Y < newSelMin.myIndex.Y)
                                newSelMin = elem;
                            if (MoveSelection && (elem.myIndex.X > newSelMax.myIndex.X || elem.myIndex.Y > newSelMax.myIndex.Y))
                                newSelMax = elem;
                        }
                    }
                }
            }
            var dba = new DataBasedAction<ReadOnlyInfo<int, int>>(new ReadOnlyInfo<int, int>(ActiveLadder.YellowFocused.myIndex.Y, nrLines), "Insert New Line", ActiveLadder.YellowFocused.myIndex.Y);
            dba.DataBasedEvent += new DataBasedAction<ReadOnlyInfo<int, int>>.DataBasedDelegate(ActiveLadder.InsertNewLine);
            dba.DataBasedUndoEvent += new DataBasedAction<ReadOnlyInfo<int, int>>.DataBasedDelegate(ActiveLadder.UndoInsertLine);
            theUndoEngine.DoAction(dba);
            if (MoveSelection)
            {
                ActiveLadder.DownLocation = new Point(newSelMin.myIndex.X, newSelMin.myIndex.Y + nrLines);
                ActiveLadder.RefreshSelectionWithoutCheckingMouseDown(new Point(newSelMax.myIndex.X, newSelMax.myIndex.Y + nrLines));
            }
        }
		public void delLineButton_Command()
		{
            if (ActiveLadder.YellowFocused == null)
                return;
            var dba = new DataBasedAction<ReadOnlyInfo<int, int>>(new ReadOnlyInfo<int, int>(ActiveLadder.YellowFocused.myIndex.Y, 1), "Delete Line", ActiveLadder.YellowFocused.myIndex.Y);
            dba.DataBasedEvent += new DataBasedAction<ReadOnlyInfo<int, int>>.DataBasedDelegate(ActiveLadder.DeleteLine);
            dba.DataBasedUndoEvent += new DataBasedAction<ReadOnlyInfo<int, int>>.DataBasedDelegate(ActiveLadder.UndoDeleteLine);
            theUndoEngine.DoAction(dba);
		}
        private void newPlc() { newPlc(false); }
        private void newPlc(bool ladderOnly)
        {
            SwitchChannel(ladderDiagram1);
            oldChannel = ladderDiagram1;
            foreach (var ld in LadderControls)
                {
                    ld.New();
                    ld.ResetHistory();
                    ld.Refresh();
                }
            
            if (!ladderOnly)
            {
                fSymbolicView.New();
                plcMessageView1.Clear();
                plcButtons1.Clear();
                mCodesView1.Clear();
                newKeyboard.Clear();
                summaryBox.Text = "";
                CrossReferenceList.Items.Clear();
                myStatusBar.Text = "";
                
            }
            theUndoEngine.Reset();
        }

        private void newButton_Command()
        {
            VELRETORDialogResult temp =  AskForSave();
            if (temp == VELRETORDialogResult.Yes || temp == VELRETORDialogResult.No )
                {
                    
                    newPlc();
                    PlcFileName = "";
                    tabControl1.SelectedIndex = 0;
                    Modified = false;
					Compiled = false;
                    if ( tabControl2.SelectedIndex == 1 )
                        RefreshPLCReview_tab2();
                    #if PLC_ONLY
                    if ( !PCVersion )
                    {    
                        miSave.Enabled = false;
                        miSaveAs.Enabled = false;
                    }    
                    #endif
               }
        }

		#region plc

		private void ladderDiagram1_EvTranslated()
		{
			Modified=true;

		}
        private bool GetModified()
        {
            return Modified;
        }
        private void ResetModified()
        {
            Modified = false;
        }
		private void UndoButton_Command()
		{
            var line = theUndoEngine.PerformUndo();
            GoLineAfterUndo(line);
		}

        private void GoLineAfterUndo(int line)
        {
            if (line != -1 && ActiveLadder.NotOnTheScreen(line))
                ActiveLadder.AutoScrollPosition = new Point(ActiveLadder.AutoScrollPosition.X, line);
        }

		private void RedoButton_Command()
		{
            var line = theUndoEngine.PerformRedo();
            GoLineAfterUndo(line);
            Update();
        }
        #endregion
        #region General
        private void SwitchChannel(LadderDiagramCtrl newCh)
        {
            foreach (var ld in LadderControls)
                ld.Enabled = false;
            if (newCh != null && ActiveLadder != null)
            {
                newCh.SelectedForInsert = ActiveLadder.SelectedForInsert;
                newCh.SelectionMode = ActiveLadder.SelectionMode;
            }
            if ( yellowDelegate != null )
                ActiveLadder.EventYellowFocusedChanged -= yellowDelegate;
            ActiveLadder = newCh;
            ActiveLadder.EventYellowFocusedChanged+= yellowDelegate;
            ActiveLadder.Enabled = true;
        }
        public void DoChChanged(ReadOnlyInfo<LadderDiagramCtrl, LadderDiagramCtrl> oldnew)
        {
            SwitchChannel(oldnew.Data2);
        }
        public void UndoChChanged(ReadOnlyInfo<LadderDiagramCtrl, LadderDiagramCtrl> oldnew)
        {
            SwitchChannel(oldnew.Data1);
        }
        #endregion
        
        #region SymbolicFunction
        public void GeneralFindRef(string s)
        {
            var idx = s.IndexOf(',');
            if (idx != -1)
                s = s.Substring(0, idx);
            WriteToStatus(PLC_Language.State_FindingReferences + ": \"" + s + "\"...");
            CrossReferenceList.BeginUpdate();
            CrossReferenceList.Items.Clear();
            var arrYmax = ActiveLadder.Elements.GetUpperBound(1);
            var arrXmax = ActiveLadder.Elements.GetUpperBound(0);
            var allcount = arrXmax * arrYmax;
            var percentInterval = allcount/10;
            if (percentInterval < 10)
                percentInterval = 10;
            for (var j = 0; j <= arrYmax; ++j)
                for (var i = 0; i <= arrXmax; ++i)
                {
                    var theElement = ActiveLadder.Elements[i, j];
                    if (theElement != null)
                    {
                        var t = theElement.IsSymbolReferenced(s);
                        var c = theElement.Comment;
                        if (t.Length > 0)
                            CrossReferenceList.Items.Add(new ListViewItem(new string[] { theElement.myIndex.Y.ToString(), theElement.GetType().Name, t, c }));
                    }
                    var indexall = j*arrXmax + i + 1;
                    if (indexall%percentInterval == 0 || indexall == allcount)
                        WriteToStatus(PLC_Language.State_FindingReferences + ": \"" + s + "\"..." + ((indexall * 100 / allcount) / 10) * 10 + "%");
                }

            CrossReferenceList.EndUpdate();
            WriteToStatus("");
        }
        public void FindAllRefButton_Command()
        {
            var idx = fSymbolicView.SelectedIndices;
            if (idx.Count > 1 || idx.Count == 0)
                return;
            var selStr = fSymbolicView.Items[idx[0]].SubItems[0].Text;
            GeneralFindRef(selStr);
        }
        public void EditSymbolFromPopup(string name)
        {
            for (int i = 0; i < fSymbolicView.Items.Count; ++i)
                if (fSymbolicView.Items[i].SubItems[0].Text == name)
                {
                    ModSymb(i);
                    break;
                }
        }
        public void EditSymbolicNameButton_Command()
        {
            if (EditDisabled)
                return;
            var idx = fSymbolicView.SelectedIndices;
            if (idx.Count > 1 || idx.Count == 0)
                return;
            var selInx = idx[0];

            ModSymb(selInx);
        }
        private void ModSymb(int selectedIndex)
        {
            var selectedItem = fSymbolicView.Items[selectedIndex];
            var myAddSymbolForm = new AddSymbolForm(
                selectedItem.SubItems[0].Text, selectedItem.SubItems[1].Text,
                selectedItem.SubItems[2].Text, selectedItem.SubItems[3].Text,
                selectedItem.SubItems[4].Text, selectedItem.SubItems[5].Text,
                fSymbolicView, this.Location.X + this.Width / 2,
                this.Location.Y + this.Height / 2);
            if (fSymbolicView.GetGroup(selectedItem.SubItems[0].Text) == PlcSymb.tPlcSymb.GroupEnum.NC)
                myAddSymbolForm.DisableTextBoxes();
            var origSymbName = selectedItem.SubItems[0].Text;
            var origSymbType = selectedItem.SubItems[1].Text;
            var origSymbAddr = selectedItem.SubItems[2].Text;
            var origSymbBase = selectedItem.SubItems[3].Text;
            var origSymbOffs = selectedItem.SubItems[4].Text;
            var origSymbBit = selectedItem.SubItems[5].Text;
            if (myAddSymbolForm.ShowDialog() == DialogResult.OK)
            {
                fSymbolicView.ChangeItem(selectedIndex, myAddSymbolForm.SymbolicText, myAddSymbolForm.NewText, myAddSymbolForm.Remark, myAddSymbolForm.Base, myAddSymbolForm.Offset, myAddSymbolForm.Bit);
                var badPos = IsReplaceGood(origSymbName, myAddSymbolForm.SymbolicText);
                if (badPos.X >= 0)
                {
                    VELRETORMessageBox.Show(this, "(17) " + PLC_Language.Err17 + badPos.Y + PLC_Language.ErrCol + badPos.X);
                    fSymbolicView.ChangeItem(selectedIndex, origSymbName, origSymbType, origSymbAddr, origSymbBase, origSymbOffs, origSymbBit);
                }
                else
                    DoReplaceAll(origSymbName, myAddSymbolForm.SymbolicText, true, false, true, true);
				switch (Sort_by)
				{
					case 0:
						if (myAddSymbolForm.fPhysAddr_Value_Change)
							fSymbolicView.SortByPhys();
						break;
					case 1:
						if (myAddSymbolForm.fSymbAddr_Value_Change)
							fSymbolicView.SortBySym();
						break;
				}
            }
            myAddSymbolForm.Dispose();
            theUndoEngine.Reset();
        }
        public void SortBySymbol_Command()
        {
            Sort_by = 1;
            fSymbolicView.SortBySym();
        }
        public void SortByPhysical_Command()
        {
            Sort_by = 0;
            fSymbolicView.SortByPhys();
        }
        private void SaveSymbolsButton_Command()
        {
            var myFileDialogSaveNew = new FileDialogSaveNew(this);
            if (myFileDialogSaveNew.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    var fileOk = new FileInfo(myFileDialogSaveNew.FileName).Exists;
                    if (PCVersion == false && fileOk && State.NCAccessProtect[0])
                    {
                        VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc00_DIR);
                        return;
                    }
                    using (var sw = new StreamWriter(File.Open(myFileDialogSaveNew.FileName, FileMode.Create)))
                        fSymbolicView.Export(sw);
                    VELRETOREventClass.EventFileModifiedFire(myFileDialogSaveNew.FileName, fileOk);
                }
                catch (Exception ei)
                {
                    VELRETORMessageBox.Show(this, ei.Message);
                }
            }
            myFileDialogSaveNew.Dispose();
            foreach (var ld in LadderControls)
                ld.ResetHistory();
            theUndoEngine.Reset();
        }
        private void PerformLoadSyms(bool byRef, string FileName, ImportSymbolsForm.ImportResults iRes)
        {
            try
            {
                using (var sr = new StreamReader(FileName))
                {
                    if (byRef)
                    {
                        if (!fSymbolicView.AddSymDefRef(sr))
                            VELRETORMessageBox.Show(this, "(18) " + PLC_Language.Err18);
                    }
                    else if (!fSymbolicView.OpenAllSym(sr, iRes))
                        VELRETORMessageBox.Show(this, "(19) " + PLC_Language.Err19);
                }
            }
            catch (Exception ei)
            {
                VELRETORMessageBox.Show(this, "(20) " + PLC_Language.Err20 + ei.Message);
            }
        }

        private void LoadSyms(bool byRef)
        {
            var myFileDialogOpenNew = new FileDialogOpenNew(this);
            if (myFileDialogOpenNew.ShowDialog() == DialogResult.OK)
            {
                if (VELRETORMessageBox.Show(this, TelmeDor.CommonText.TextImportThisFile + "\r\n" + myFileDialogOpenNew.FileName, "Import", VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button2) != VELRETORDialogResult.Yes)
                    return;
                if (byRef)
                    PerformLoadSyms(byRef, myFileDialogOpenNew.FileName, ImportSymbolsForm.ImportResults.Cancel);
                else
                {
                    var f = new ImportSymbolsForm();
                    f.softkeyForm = this.softkeyForm;
                    f.TopMost = true;
                    if (f.ShowDialog() == DialogResult.OK)
                        PerformLoadSyms(byRef, myFileDialogOpenNew.FileName, f.ImportResult);
                    f.Dispose();
                }
                foreach (var ld in GetLadderDiagrams())
                    ld.Modified = true;
            }
            myFileDialogOpenNew.Dispose();
            theUndoEngine.Reset();
        }

        private void LoadSymbolsButton_Command()
        {
            LoadSyms(false);
        }

        private void CrossReferenceList_ItemActivate(object sender, EventArgs e)
        {
            var yLine = 0;
            try
            {
                yLine = Convert.ToInt32(CrossReferenceList.Items[CrossReferenceList.SelectedIndices[0]].SubItems[0].Text);
                ActiveLadder.YellowFocused = ActiveLadder.Elements[0, yLine];
                ActiveLadder.AutoScrollPosition = new Point(0, yLine);
            }catch{}
        }
        #endregion
        
        #region FIND AND REPLACE
        private Point IsReplaceGood(string what, string replaceWith)
        {
            foreach (var ld in GetLadderDiagrams())
            {
                var arrElems = ld.Elements;
                var arrXmax = arrElems.GetUpperBound(0);
                var arrYmax = arrElems.GetUpperBound(1);
                for (var i = arrElems.GetLowerBound(0); i <= arrXmax; ++i)
                {
                    for (var j = arrElems.GetLowerBound(1); j <= arrYmax; ++j)
                    {
                        var x = arrElems[i, j];
                        if ( x == null )
                            continue;
                        if (x.ElemName == what && !x.IsThisElemNameGood(replaceWith))
                            return x.myIndex;
                        if (x.ElemIndex == what && !x.IsThisElemIndexOk(replaceWith))
                            return x.myIndex;
                        if (x.ElemIndex2nd == what && !x.IsThisElemIndex2Ok(replaceWith))
                            return x.myIndex;
                        if (x.ElemIndex3rd == what && !x.IsThisElemIndex3Ok(replaceWith))
                            return x.myIndex;
                        if (x.ElemIndex4th == what && !x.IsThisElemIndex4Ok(replaceWith))
                            return x.myIndex;
                    }
                }
            }
            return new Point(-1, -1);
        }
        public void DoReplace(string what, string replaceWith, bool iMatchWhole, bool iMatchCase,
                                bool normal, bool iSearchInComments, bool iSplit)
        {
            var le = ActiveLadder.YellowFocused;
            DoReplaceElement(what, replaceWith, iMatchWhole, iMatchCase, le, normal, iSearchInComments, iSplit);
            ActiveLadder.Modified = true;
            ActiveLadder.Refresh();
        }

        private void DoReplaceElement(string what, string replaceWith, bool iMatchWhole, bool iMatchCase, LadderElement le, bool normal, bool iSearchInComments, bool iSplit)
        {
            if (le == null) return;

            if (LadderElement.Contains(le.ElemName, what, iMatchWhole, iMatchCase, iSplit))
                try
                {
                    if (normal)
                        le.ElemName = le.ElemName.Replace(what, replaceWith);
                    else
                        le.ElemName = Replacer.StaticReplace(le.ElemName, what, replaceWith);
                }
                catch
                {
                }
            if (LadderElement.Contains(le.ElemIndex, what, iMatchWhole, iMatchCase, iSplit))
                try
                {
                    if (normal)
                        le.ElemIndex = le.ElemIndex.Replace(what, replaceWith);
                    else
                        le.ElemIndex = Replacer.StaticReplace(le.ElemIndex, what, replaceWith);
                }
                catch
                {
                }
            if (LadderElement.Contains(le.ElemIndex2nd, what, iMatchWhole, iMatchCase, iSplit))
                try
                {
                    if (normal)
                        le.ElemIndex2nd = le.ElemIndex2nd.Replace(what, replaceWith);
                    else
                        le.ElemIndex2nd = Replacer.StaticReplace(le.ElemIndex2nd, what, replaceWith);
                }
                catch
                {
                }
            if (LadderElement.Contains(le.ElemIndex3rd, what, iMatchWhole, iMatchCase, iSplit))
                try
                {
                    if (normal)
                        le.ElemIndex3rd = le.ElemIndex3rd.Replace(what, replaceWith);
                    else
                        le.ElemIndex3rd = Replacer.StaticReplace(le.ElemIndex3rd, what, replaceWith);
                }
                catch
                {
                }
            if (LadderElement.Contains(le.ElemIndex4th, what, iMatchWhole, iMatchCase, iSplit))
                try
                {
                    if (normal)
                        le.ElemIndex4th = le.ElemIndex4th.Replace(what, replaceWith);
                    else
                        le.ElemIndex4th = Replacer.StaticReplace(le.ElemIndex4th, what, replaceWith);
                }
                catch
                {
                }
        }

        public void DoReplaceAll(string what, string replaceWith, bool iMatchWhole, bool iMatchCase, bool iSearchInComments, bool iSplit)
        {
            foreach (var ld in GetLadderDiagrams() )
            { 
                var arrElems = ld.Elements;
                var arrXmax = arrElems.GetUpperBound(0);
                var arrYmax = arrElems.GetUpperBound(1);
                for (var i = arrElems.GetLowerBound(0); i <= arrXmax; ++i)
                    for (var j = arrElems.GetLowerBound(1); j <= arrYmax; ++j)
                    {
                        var le = arrElems[i, j];
                        DoReplaceElement(what, replaceWith, iMatchWhole, iMatchCase, le, false, iSearchInComments, iSplit);
                    }
                ld.Modified = true;
                ld.Refresh();
            }
        }
        private void FindButton_Command()
		{
            if (farfOpen)
                return;
            farf = new FindAndReplaceForm(this);
            farf.TopMost = true;
            farf.Closed += new EventHandler(farf_Closed);
            farfOpen = true;
            farf.ShowWindow();
		}
        private void farf_Closed(object sender, EventArgs e)
        {
            farfOpen = false;
            if (ActiveLadder != null && !ActiveLadder.Focused)
                ActiveLadder.Focus();
        }

        public void FindLadderElement(string FindWhat, bool iMatchWhole, bool iMatchCase, bool iBackWard,
                                      bool iSearchInComments, bool iSplit)
        {
            var xCurrent = 0;
            var yCurrent = 0;
            if (ActiveLadder.YellowFocused != null)
            {
                yCurrent = ActiveLadder.YellowFocused.myIndex.Y;
                xCurrent = ActiveLadder.YellowFocused.myIndex.X;
            }
            if (iBackWard)
            {
                if (!FindLadderElementFrom(FindWhat, xCurrent, yCurrent, iMatchWhole, iMatchCase, iBackWard,
                                     iSearchInComments, iSplit))
                {
                    var YMax = ActiveLadder.GetArraySizeY() - 1;
                    var XMax = ActiveLadder.GetArraySizeX() - 1;

                    VELRETORMessageBox.Show(this, PLC_Language.Err21);
                    FindLadderElementFrom(FindWhat, XMax, YMax, iMatchWhole, iMatchCase, iBackWard, iSearchInComments, iSplit);
                    return;
                }
            }
            else
                if (!FindLadderElementFrom(FindWhat, xCurrent, yCurrent, iMatchWhole, iMatchCase, iBackWard,
                                     iSearchInComments, iSplit))
                {
                    VELRETORMessageBox.Show(this, PLC_Language.Err22);
                    FindLadderElementFrom(FindWhat, 0, 0, iMatchWhole, iMatchCase, iBackWard, iSearchInComments, iSplit);
                }
        }

        private bool FindInLine(string FindWhat, int j, bool iMatchWhole, bool iMatchCase, int startFrom,
                                bool iBackward, bool allLine, bool iSearchInComments, bool iSplit)
        {
            if (allLine)
            {
                if (iBackward)
                {
                    for (var i = ActiveLadder.GetArraySizeX() - 1; i >= 0; i--)
                    {
                        if (FindInElement(i, j, FindWhat, iMatchWhole, iMatchCase, iSearchInComments, iSplit))
                            return true;
                    }
                }
                else
                {
                    for (var i = 0; i < ActiveLadder.GetArraySizeX(); i++)
                    {
                        if (FindInElement(i, j, FindWhat, iMatchWhole, iMatchCase, iSearchInComments, iSplit))
                            return true;
                    }
                }
            }
            else
            {
                if (iBackward)
                {
                    for (var i = startFrom - 1; i >= 0; i--)
                    {
                        if (FindInElement(i, j, FindWhat, iMatchWhole, iMatchCase, iSearchInComments, iSplit))
                            return true;
                    }
                }
                else
                {
                    for (var i = startFrom + 1; i < ActiveLadder.GetArraySizeX(); i++)
                    {
                        if (FindInElement(i, j, FindWhat, iMatchWhole, iMatchCase, iSearchInComments, iSplit))
                            return true;
                    }
                }
            }
            return false;
        }
        #endregion
    }
}
