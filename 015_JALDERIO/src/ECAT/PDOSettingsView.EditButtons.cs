/*
 * Handles the edit buttons of the PDO settings view: adding, deleting and reordering PDOs on the
 * selected sync manager, and adding, deleting and reordering entries inside the selected PDO.
 * Every handler reads its targets from the current rows of the list views and edits the selected
 * SM's pdos list in place. After any change it clears slRef.savedSuccesfully and
 * slRef.pdoSettingValid and refreshes the affected views through the filldListView_* methods. It
 * also writes a log line through CMessages.SetMsgFromCSharp, naming objects with tIDN text when
 * slRef.mailProt has the SOE bit and with hex index text otherwise.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TelmeDor;
using MiriRel;


namespace JALDERIO.ECAT
{
    public partial class PDOSettingsView : UserControl
    {
        /// <summary>
        /// Copies the PDO selected in the available list onto the selected sync manager's PDO list.
        /// It runs a chain of checks first: a duplicate index refuses the add outright, while a
        /// direction mismatch, an SM exclusion or a PDO exclusion each ask the user and stop on No.
        /// </summary>
        private void velretorButton_AddPDO_Click(object sender, EventArgs e)
        {
            // Every editing handler returns early when pdoSettingModifiable() is false, so no list
            // is touched.
            if(!pdoSettingModifiable()) return;
            try
            {
                // Needs a selected available PDO and a selected sync manager; if either row index
                // is -1, the click does nothing.
                if (dataListView_PDOAvailable.CurrentRowIndex > -1 && dataListView_SyncManList.CurrentRowIndex > -1)
                {
                    int pdopos;
                    try
                    {
                        // Subitem 5 of the selected row holds the PDO's position in
                        // pdoListAvailable, not its row number. Text that does not parse as an int
                        // shows a warning and aborts the add.
                        pdopos = Convert.ToInt32(dataListView_PDOAvailable.Items[dataListView_PDOAvailable.CurrentRowIndex].SubItems[5].Text); //index in pdolistavailable is @ subitem 5
                    } catch (Exception e1){
                        VELRETORMessageBox.Show(null, CommonText.TextError + ": " + e1.Message, CommonText.TextWarning, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Warning);
                        return;
                    }
                    // pdolist ends up as the SM's own pdos list, not a copy, so the Add below
                    // changes slaveSMList directly.
                    List<PDO> pdolist = new List<PDO>();
                    if (dataListView_SyncManList.CurrentRowIndex > -1)
                        pdolist = this.slaveSMList[dataListView_SyncManList.CurrentRowIndex].pdos;
                    else return;
                    // Two PDOs count as duplicates when their index values match; other fields are
                    // not compared.
                    foreach (PDO pdo in pdolist)
                    {
                        if (pdoListAvailable[pdopos].index == pdo.index)
                        {
                            VELRETORMessageBox.Show(null, ZentaDex_Resource.PAR_SELECTEDPDOEXISTS, CommonText.TextWarning, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Warning);
                            return;
                        }
                    }
                    // Only Inputs with an input PDO, or Outputs with an output PDO, passes
                    // silently. For example, an Outputs SM with a PDO whose input is true fails
                    // both clauses and prompts. So does any SM whose name is neither Inputs nor
                    // Outputs.
                    if (!((slaveSMList[dataListView_SyncManList.CurrentRowIndex].name == FMMUName.Inputs && pdoListAvailable[pdopos].input == true)
                    || (slaveSMList[dataListView_SyncManList.CurrentRowIndex].name == FMMUName.Outputs && pdoListAvailable[pdopos].input == false)))
                    { //data direction of the PDO doesn't match the SMs datadir
                        if (VELRETORMessageBox.Show(null, ZentaDex_Resource.PAR_PDOSMDATADIRDIFF + "\n" + CommonText.TextContinue, CommonText.TextWarning, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Stop) == VELRETORDialogResult.No)
                            return;
                    }
                    // excludedSMs may be null, which means no SM is excluded. smid is cast to uint
                    // so that Contains compares against the list's element type.
                    if (pdoListAvailable[pdopos].excludedSMs != null && 
                        pdoListAvailable[pdopos].excludedSMs.Contains((uint) slaveSMList[dataListView_SyncManList.CurrentRowIndex].smid))
                    { //which is available, but it's excluded
                        if (VELRETORMessageBox.Show(null, ZentaDex_Resource.PAR_PDOISEXCLUDEDBYSM + "\n" + CommonText.TextContinue, CommonText.TextWarning, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Stop) == VELRETORDialogResult.No)
                            return;
                    }
                    try
                    {
                        PDO excludingPDO = null;
                        // The check runs in both directions: the new PDO excluding one already
                        // assigned, and an assigned PDO excluding the new one. The loop stops at
                        // the first conflict, so only one excluding PDO is reported.
                        foreach (PDO pdoPair in pdolist) //inter pdo compatibility test
                        {
                            if (pdoListAvailable[pdopos].excludedPDOs != null && pdoListAvailable[pdopos].excludedPDOs.Contains(pdoPair.index))
                            { //selected pdo excludes a pdo that's already on the list
                                excludingPDO = pdoPair;
                                break;
                            }

                            if (pdoPair.excludedPDOs != null && pdoPair.excludedPDOs.Contains(pdoListAvailable[pdopos].index))
                            {//a pdo that's already on the SM list excludes the selected one
                                excludingPDO = pdoPair;
                                break;
                            }
                        }
                        if (excludingPDO != null)
                        {
                            // The conflicting PDO's index is shown as four hex digits, for example
                            // index 10 becomes 0x000A.
                            VELRETORDialogResult dlgBoxRes =
                                VELRETORMessageBox.Show(null, ZentaDex_Resource.PAR_PDOISEXCLUDEDBYPDO + " 0x" + excludingPDO.index.ToString("X4") + "\nFelvegyük?",
                                CommonText.TextWarning, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Exclamation);
                            if (dlgBoxRes == VELRETORDialogResult.No)
                                return;
                        };
                    }
                    catch
                    {}

                    // Both flags are cleared before the list changes, so the slave reads as
                    // unsaved and unverified from this point on.
                    this.slRef.savedSuccesfully = false;
                    this.slRef.pdoSettingValid = false; //assume that added settings is not yet verified
                    // The list gets the object returned by PDO.ClonePDO, not the pdoListAvailable
                    // element itself.
                    pdolist.Add(PDO.ClonePDO(pdoListAvailable[pdopos]));
                    // The assign view is rebuilt from pdolist, so it shows the newly appended PDO
                    // at the end.
                    filldListView_PDOAssign(pdolist);
                    //log PDO addition
                    try
                    {
                        // The log line's slave number is physNum + 1, so physNum 0 prints Sl:1.
                        // With the SOE bit set, the PDO is named by tIDN text; otherwise by hex,
                        // for example 0x000A.
                        if ((slRef.mailProt & MailProt.SOE) == MailProt.SOE)
                        {
                            CMessages.SetMsgFromCSharp(0, 9, 166,
                                                   (uint)(slRef.physNum + 1), 0, 0, 0, "PDOSET Sl:" + (slRef.physNum + 1).ToString() +
                                                   " AddPDO: " + new tIDN((UInt16)pdoListAvailable[pdopos].index).IDN_txt +
                                                   " (" + pdoListAvailable[pdopos].name + ") to " + "SM" + slaveSMList[dataListView_SyncManList.CurrentRowIndex].smid.ToString() +
                                                   " (" + slaveSMList[dataListView_SyncManList.CurrentRowIndex].name + ")");
                        }
                        else
                        {
                            CMessages.SetMsgFromCSharp(0, 9, 166,
                                                (uint)(slRef.physNum + 1), 0, 0, 0, "PDOSET Sl:" + (slRef.physNum + 1).ToString() +
                                                " AddPDO: 0x" + pdoListAvailable[pdopos].index.ToString("X4") +
                                                " (" + pdoListAvailable[pdopos].name + ") to " + "SM" + slaveSMList[dataListView_SyncManList.CurrentRowIndex].smid.ToString() +
                                                " (" + slaveSMList[dataListView_SyncManList.CurrentRowIndex].name + ")");
                        }
                    }
                    catch (Exception exc)
                    {
                        // If building or sending the log line throws, a second log line with the
                        // exception message is sent instead, and the add still stands.
                        CMessages.SetMsgFromCSharp(0, 9, 166,
                                        (uint)(slRef.physNum + 1), 0, 0, 0, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0C0 " + exc.Message);
                    }
                    // After the add, the first assigned PDO is selected and its content shown. The
                    // available list is refilled for the SM's direction, taking the updated
                    // pdolist into account.
                    if (this.dataListView_PDOAssign.Items.Count > 0)
                    {
                        dataListView_PDOAssign.CurrentRowIndex = 0;
                        filldListView_PDOContent(pdolist[0]);
                        filldListView_PDOAvailable(pdoListAvailable, slaveSMList[dataListView_SyncManList.CurrentRowIndex].name == FMMUName.Inputs, pdolist);
                    }
                }
            }
            catch (Exception exc)
            {
                // The sender is cast to VELRETORButton only to report its Name; a null sender is
                // reported as text instead.
                showDebugMessage(exc.Message, "Control name: " + (sender != null ? ((VELRETORButton)sender).Name : "Sender is null!"));
            }
        }

        /// <summary>
        /// Removes the selected PDO from the selected sync manager. Deleting a mandatory PDO is
        /// allowed only after the user confirms.
        /// </summary>
        private void velretorButton_DelPDO_Click(object sender, EventArgs e)
        {
            if(!pdoSettingModifiable()) return;
            try
            {
                if (dataListView_PDOAssign.CurrentRowIndex > -1 && dataListView_SyncManList.CurrentRowIndex > -1)
                {

                    List<PDO> pdolist = new List<PDO>();
                    if (dataListView_SyncManList.CurrentRowIndex > -1)
                        pdolist = this.slaveSMList[dataListView_SyncManList.CurrentRowIndex].pdos;
                    else return;
                    // The assign view's row index is used directly as the position in pdolist, so
                    // rows must stay in list order.
                    int pdoidx = dataListView_PDOAssign.CurrentRowIndex;
                    // For a mandatory PDO, answering No leaves the list and both flags untouched.
                    if (pdolist[pdoidx].mandatory)
                    {
                        if (VELRETORMessageBox.Show(null, ZentaDex_Resource.PAR_PDOISMANDATORY + "\n" + ZentaDex_Resource.PAR_AREYOUSURETODEL, CommonText.TextWarning, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Warning) == VELRETORDialogResult.No)
                            return;
                    }
                    this.slRef.savedSuccesfully = false;
                    this.slRef.pdoSettingValid = false; //assume that added settings is not yet verified
                    // Logging happens before RemoveAt because the message reads the PDO at pdoidx.
                    // A failure inside it is logged and the delete still goes ahead.
                    try//log PDO removal
                    {
                        if ((slRef.mailProt & MailProt.SOE) == MailProt.SOE)
                        {
                            CMessages.SetMsgFromCSharp(0, 9, 166,
                                                (uint)(slRef.physNum + 1), 0, 0, 0, "PDOSET Sl:" + (slRef.physNum + 1).ToString() +
                                                " DelPDO: " + new tIDN((UInt16)pdolist[pdoidx].index).IDN_txt +
                                                " (" + pdolist[pdoidx].name + ") from " + "SM" + slaveSMList[dataListView_SyncManList.CurrentRowIndex].smid.ToString() +
                                                " (" + slaveSMList[dataListView_SyncManList.CurrentRowIndex].name + ")");
                        }
                        else
                        {
                            CMessages.SetMsgFromCSharp(0, 9, 166,
                                                (uint)(slRef.physNum + 1), 0, 0, 0, "PDOSET Sl:" + (slRef.physNum + 1).ToString() +
                                                " DelPDO: 0x" + pdolist[pdoidx].index.ToString("X4") +
                                                " (" + pdolist[pdoidx].name + ") from " + "SM" + slaveSMList[dataListView_SyncManList.CurrentRowIndex].smid.ToString() +
                                                " (" + slaveSMList[dataListView_SyncManList.CurrentRowIndex].name + ")");
                        }
                    }
                    catch (Exception exc)
                    {
                        CMessages.SetMsgFromCSharp(0, 9, 166,
                                        (uint)(slRef.physNum + 1), 0, 0, 0, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0C0 " + exc.Message);
                    }
                    // RemoveAt shifts later PDOs up by one, so the old row numbers no longer apply
                    // after it.
                    pdolist.RemoveAt(pdoidx);
                    filldListView_PDOAssign(pdolist);
                    // When PDOs remain, selection goes back to the first one. When the list is now
                    // empty, the content view is cleared so it no longer shows the removed PDO's
                    // entries.
                    if (this.dataListView_PDOAssign.Items.Count > 0)
                    {
                        dataListView_PDOAssign.CurrentRowIndex = 0;
                        filldListView_PDOContent(pdolist[0]);
                    }
                    else
                    {
                        this.dataListView_PDOContent.Items.Clear();
                        dataListView_PDOContent.InvalidateScrollbar(true);
                    }
                    // The available list is refilled with the shorter pdolist, for the SM's
                    // direction.
                    filldListView_PDOAvailable(pdoListAvailable, slaveSMList[dataListView_SyncManList.CurrentRowIndex].name == FMMUName.Inputs, pdolist);
                }
            }
            catch (Exception exc)
            {
                showDebugMessage(exc.Message,"");
            }
        }

        /// <summary>
        /// Removes the selected entry from the selected PDO's entry list. If the PDO or the entry
        /// is marked fix, the user must confirm; when both are fixed, two prompts appear and either
        /// No aborts.
        /// </summary>
        private void velretorButton_DelObj_Click(object sender, EventArgs e)
        {
            if(!pdoSettingModifiable()) return;
            try
            {
                // Needs a selected entry and a selected PDO; the sync manager selection is checked
                // inside, and an unselected SM returns.
                if (dataListView_PDOContent.CurrentRowIndex > -1 && dataListView_PDOAssign.CurrentRowIndex > -1)
                {
                    int pdoidx = dataListView_PDOAssign.CurrentRowIndex;
                    // enridx is the content view's row index, used directly as the position in the
                    // PDO's entries list.
                    int enridx = dataListView_PDOContent.CurrentRowIndex;
                    List<PDO> pdolist = new List<PDO>();
                    if (dataListView_SyncManList.CurrentRowIndex > -1)
                        pdolist = this.slaveSMList[dataListView_SyncManList.CurrentRowIndex].pdos;
                    else return;
                    if (pdolist[pdoidx].fix)
                    {
                        if (VELRETORMessageBox.Show(null, ZentaDex_Resource.PAR_PDOISFIXED + "\n" + ZentaDex_Resource.PAR_AREYOUSURETOCHANGE,
                                               CommonText.TextWarning, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Warning) ==  VELRETORDialogResult.No)
                            return;
                    }
                    if (pdolist[pdoidx].entries[enridx].fix)
                    {
                        if (VELRETORMessageBox.Show(null, ZentaDex_Resource.PAR_ENTRYISFIXED + "\n" + ZentaDex_Resource.PAR_AREYOUSURETODEL,
                                               CommonText.TextWarning, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Warning) == VELRETORDialogResult.No)
                            return;
                    }
                    this.slRef.savedSuccesfully = false;
                    this.slRef.pdoSettingValid = false; //assume that added settings is not yet verified
                    // tobeDel keeps a reference to the entry being removed, so the log names it by
                    // its own index and name.
                    Entry tobeDel = pdolist[pdoidx].entries[enridx];
                    // In the non-SOE format, an entry is written as index:subindex in hex; for
                    // example, index 10 with subindex 1 prints 0x000A:01.
                    if ((slRef.mailProt & MailProt.SOE) == MailProt.SOE)
                       CMessages.SetMsgFromCSharp(0, 9, 166,
                               (uint)(slRef.physNum + 1), 0, 0, 0, "PDOSET Sl:" + (slRef.physNum + 1).ToString() +
                               " DelEntry: " + new tIDN((UInt16)tobeDel.index).IDN_txt + " (" + tobeDel.name + ") from " + new tIDN((UInt16)pdolist[pdoidx].index).IDN_txt + " (" + pdolist[pdoidx].name + ")");
                    else
                        CMessages.SetMsgFromCSharp(0, 9, 166,
                                (uint)(slRef.physNum + 1), 0, 0, 0, "PDOSET Sl:" + (slRef.physNum + 1).ToString() +
                                " DelEntry: 0x" + tobeDel.index.ToString("X4") + ":" + tobeDel.subindex.ToString("X2") +
                                " (" + tobeDel.name + ") from 0x" + pdolist[pdoidx].index.ToString("X4") + " (" + pdolist[pdoidx].name + ")");
                    // The content view is refilled right after the removal, so its rows match the
                    // shortened entries list.
                    pdolist[pdoidx].entries.RemoveAt(enridx); //remove from indexed position
                    filldListView_PDOContent(pdolist[pdoidx]);
                }
            }
            catch (Exception exc)
            {
                showDebugMessage(exc.Message, "");
            }
        }

        /// <summary>
        /// Appends a copy of the selected available object to the selected PDO as a new entry. A
        /// fixed PDO is refused with a warning and cannot be overridden, and an entry whose index
        /// and subindex are both already present is refused.
        /// </summary>
        private void velretorButton_AddObj_Click(object sender, EventArgs e)
        {
            if(!pdoSettingModifiable()) return;
            try
            {
                if (dataListView_ObjectsAvailable.CurrentRowIndex > -1 && dataListView_PDOAssign.CurrentRowIndex > -1)
                {
                    List<PDO> pdolist = new List<PDO>();
                    if (dataListView_SyncManList.CurrentRowIndex > -1) 
                        pdolist = this.slaveSMList[dataListView_SyncManList.CurrentRowIndex].pdos;
                    else return;
                    int pdoidx = dataListView_PDOAssign.CurrentRowIndex;
                    int objidx = dataListView_ObjectsAvailable.CurrentRowIndex;
                    if (pdolist[pdoidx].fix)
                    {
                        VELRETORMessageBox.Show(null, ZentaDex_Resource.PAR_PDOCONTENTISFIXED, CommonText.TextWarning, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Warning);
                        return;
                    }
                    // Subitem 6 of the selected row holds the object's position in the available
                    // list. The PDO's input flag decides whether that position indexes
                    // objListAvailableInp or objListAvailableOut.
                    ushort objPos = Convert.ToUInt16(dataListView_ObjectsAvailable.Items[objidx].SubItems[6].Text); //index in objlistavailable is @ subitem 6
                    Entry tmpEntryAvailable = pdolist[pdoidx].input ? objListAvailableInp[objPos] : objListAvailableOut[objPos];
                    // Entries match only when both index and subindex are equal; the same index
                    // with another subindex is still accepted.
                    foreach (Entry entr in pdolist[pdoidx].entries)
                    {
                        if (entr.index == tmpEntryAvailable.index && entr.subindex == tmpEntryAvailable.subindex)
                        {
                            VELRETORMessageBox.Show(null, ZentaDex_Resource.PAR_SELECTEDENTRYEXISTS, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Stop);
                            return;
                        }
                    }
                    this.slRef.savedSuccesfully = false;
                    this.slRef.pdoSettingValid = false; //assume that added settings is not yet verified
                    // The entry gets the object returned by Entry.CloneEntry, not the
                    // available-list element.
                    pdolist[pdoidx].entries.Add(Entry.CloneEntry(tmpEntryAvailable));
                    filldListView_PDOContent(pdolist[pdoidx]);
                    // Here the log is written after the view refresh; a failure in it falls
                    // through to the method's catch after the entry has already been added.
                    if ((slRef.mailProt & MailProt.SOE) == MailProt.SOE)
                        CMessages.SetMsgFromCSharp(0, 9, 166,
                            (uint)(slRef.physNum + 1), 0, 0, 0, "PDOSET Sl:" + (slRef.physNum + 1).ToString() +
                            " AddEntry: " + new tIDN((UInt16)tmpEntryAvailable.index).IDN_txt + " (" + tmpEntryAvailable.name + ") to " + new tIDN((UInt16)pdolist[pdoidx].index).IDN_txt + " (" + pdolist[pdoidx].name + ")");
                    else
                        CMessages.SetMsgFromCSharp(0, 9, 166,
                                (uint)(slRef.physNum + 1), 0, 0, 0, "PDOSET Sl:" + (slRef.physNum + 1).ToString() +
                                " AddEntry: 0x" + tmpEntryAvailable.index.ToString("X4") + ":" + tmpEntryAvailable.subindex.ToString("X2") +
                                " (" + tmpEntryAvailable.name + ") to 0x" + pdolist[pdoidx].index.ToString("X4") + " (" + pdolist[pdoidx].name + ")");
                }
            }
            catch (Exception exc)
            {
                // Unlike the other handlers, errors here are shown to the user in a message box
                // rather than passed to showDebugMessage.
                VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0A4\n" + exc.Message, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// Updates the dependent views when a PDO row is clicked. It has no pdoSettingModifiable
        /// check and only changes visibility and list contents.
        /// </summary>
        private void dataListView_PDOAssign_Click(object sender, EventArgs e)
        {
            try
            {
                if (dataListView_PDOAssign.CurrentRowIndex > -1)
                {
                    List<PDO> pdolist = new List<PDO>();
                    if (dataListView_SyncManList.CurrentRowIndex > -1)
                        pdolist = this.slaveSMList[dataListView_SyncManList.CurrentRowIndex].pdos;
                    else return;
                    // The manual-add button is shown only while the selected PDO's virtualPdo flag
                    // is set.
                    nctButton_AddObjManually.Visible = pdolist[this.dataListView_PDOAssign.CurrentRowIndex].virtualPdo;
                    filldListView_PDOContent(pdolist[this.dataListView_PDOAssign.CurrentRowIndex]);
                    // The objects offered for adding depend on the PDO's input direction and on
                    // the channel that GetChannelFromPDOIndex derives from its index.
                    filldListView_ObjAvailable(pdolist[dataListView_PDOAssign.CurrentRowIndex].input, GetChannelFromPDOIndex(pdolist[this.dataListView_PDOAssign.CurrentRowIndex].index));
                }
            }
            catch (Exception exc)
            {
                showDebugMessage(exc.Message, "Control name: " + (sender != null ? ((Control)sender).Name : "Sender is null!"));
            }
        }

        /// <summary>
        /// Swaps the selected PDO with the one above it in the SM's list, and the selection follows
        /// the PDO that moved.
        /// </summary>
        private void velretorButton_UpPDO_Click(object sender, EventArgs e)
        {
            if(!pdoSettingModifiable()) return;
            try
            {
                // The row index must be greater than 0, so the top row cannot move up; -1, meaning
                // no selection, is excluded as well.
                if (dataListView_PDOAssign.CurrentRowIndex > 0)
                {
                    List<PDO> pdolist = new List<PDO>();
                    if (dataListView_SyncManList.CurrentRowIndex > -1)
                        pdolist = this.slaveSMList[dataListView_SyncManList.CurrentRowIndex].pdos;
                    else return;
                    int pdoidx = dataListView_PDOAssign.CurrentRowIndex;
                    // For example, with pdoidx 2, the PDOs at positions 2 and 1 trade places and
                    // row 1 is selected. tempPdo keeps the moved PDO for the log line.
                    PDO tempPdo = pdolist[pdoidx];
                    pdolist[pdoidx] = pdolist[pdoidx - 1];
                    pdolist[pdoidx - 1] = tempPdo;
                    // The new row index is set before the assign view is rebuilt from the
                    // reordered list.
                    dataListView_PDOAssign.CurrentRowIndex = pdoidx - 1; //last (original) position selected
                    filldListView_PDOAssign(pdolist);
                    this.slRef.savedSuccesfully = false;
                    this.slRef.pdoSettingValid = false; //assume that added settings is not yet verified
                    // The log names tempPdo, the PDO that moved, and the SM it sits on. A logging
                    // failure is reported as a second log line.
                    try
                    {
                        if ((slRef.mailProt & MailProt.SOE) == MailProt.SOE)
                        {
                            CMessages.SetMsgFromCSharp(0, 9, 166,
                                                    (uint)(slRef.physNum + 1), 0, 0, 0, "PDOSET Sl:" + (slRef.physNum + 1).ToString() +
                                                    " UpPDO: " + new tIDN((UInt16)tempPdo.index).IDN_txt +
                                                    " (" + tempPdo.name + ") on " + "SM" + slaveSMList[dataListView_SyncManList.CurrentRowIndex].smid.ToString() +
                                                    " (" + slaveSMList[dataListView_SyncManList.CurrentRowIndex].name + ")");
                        }
                        else
                        {
                            CMessages.SetMsgFromCSharp(0, 9, 166,
                                                (uint)(slRef.physNum + 1), 0, 0, 0, "PDOSET Sl:" + (slRef.physNum + 1).ToString() +
                                                " UpPDO: 0x" + tempPdo.index.ToString("X4") +
                                                " (" + tempPdo.name + ") on " + "SM" + slaveSMList[dataListView_SyncManList.CurrentRowIndex].smid.ToString() +
                                                " (" + slaveSMList[dataListView_SyncManList.CurrentRowIndex].name + ")");
                        }
                    }
                    catch (Exception exc)
                    {
                        CMessages.SetMsgFromCSharp(0, 9, 166,
                                        (uint)(slRef.physNum + 1), 0, 0, 0, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0C0 " + exc.Message);
                    }
                }
            }
            catch (Exception exc)
            {
                showDebugMessage(exc.Message, "Control name: " + (sender != null ? ((VELRETORButton)sender).Name : "Sender is null!"));
            }
        }

        /// <summary>
        /// Swaps the selected PDO with the one below it, and the selection follows the PDO that
        /// moved.
        /// </summary>
        private void velretorButton_DownPDO_Click(object sender, EventArgs e)
        {
            if(!pdoSettingModifiable()) return;
            try
            {
                // The row must not be the last one. For example, with 3 rows, index 1 may move
                // down but index 2 may not.
                if (dataListView_PDOAssign.CurrentRowIndex > -1 &&
                    dataListView_PDOAssign.CurrentRowIndex < dataListView_PDOAssign.Items.Count - 1)
                {
                    List<PDO> pdolist = new List<PDO>();
                    if (dataListView_SyncManList.CurrentRowIndex > -1)
                        pdolist = this.slaveSMList[dataListView_SyncManList.CurrentRowIndex].pdos;
                    else return;
                    int pdoidx = dataListView_PDOAssign.CurrentRowIndex;
                    // For example, with pdoidx 0, positions 0 and 1 trade places and row 1 is
                    // selected.
                    PDO tempPdo = pdolist[pdoidx];
                    pdolist[pdoidx] = pdolist[pdoidx + 1];
                    pdolist[pdoidx + 1] = tempPdo;
                    dataListView_PDOAssign.CurrentRowIndex = pdoidx + 1; //next (orig) position selected
                    filldListView_PDOAssign(pdolist);
                    this.slRef.savedSuccesfully = false;
                    this.slRef.pdoSettingValid = false; //assume that added settings is not yet verified
                    try
                    {
                        if ((slRef.mailProt & MailProt.SOE) == MailProt.SOE)
                        {
                            CMessages.SetMsgFromCSharp(0, 9, 166,
                                                    (uint)(slRef.physNum + 1), 0, 0, 0, "PDOSET Sl:" + (slRef.physNum + 1).ToString() +
                                                    " DownPDO: " + new tIDN((UInt16)tempPdo.index).IDN_txt +
                                                    " (" + tempPdo.name + ") on " + "SM" + slaveSMList[dataListView_SyncManList.CurrentRowIndex].smid.ToString() +
                                                    " (" + slaveSMList[dataListView_SyncManList.CurrentRowIndex].name + ")");
                        }
                        else
                        {
                            CMessages.SetMsgFromCSharp(0, 9, 166,
                                                (uint)(slRef.physNum + 1), 0, 0, 0, "PDOSET Sl:" + (slRef.physNum + 1).ToString() +
                                                " DownPDO: 0x" + tempPdo.index.ToString("X4") +
                                                " (" + tempPdo.name + ") on " + "SM" + slaveSMList[dataListView_SyncManList.CurrentRowIndex].smid.ToString() +
                                                " (" + slaveSMList[dataListView_SyncManList.CurrentRowIndex].name + ")");
                        }
                    }
                    catch (Exception exc)
                    {
                        CMessages.SetMsgFromCSharp(0, 9, 166,
                                        (uint)(slRef.physNum + 1), 0, 0, 0, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0C0 " + exc.Message);
                    }
                }
            }
            catch (Exception exc)
            {
                showDebugMessage(exc.Message, "Control name: " + (sender != null ? ((VELRETORButton)sender).Name : "Sender is null!"));
            }
        }

        /// <summary>
        /// Moves the selected entry one place up inside the selected PDO. A fixed PDO cannot be
        /// reordered at all; a fixed entry can be moved after the user confirms.
        /// </summary>
        private void velretorButton_UpObj_Click(object sender, EventArgs e)
        {
            if(!pdoSettingModifiable()) return;
            try
            {
                if (dataListView_PDOAssign.CurrentRowIndex > -1)
                {
                    List<PDO> pdolist = new List<PDO>();
                    if (dataListView_SyncManList.CurrentRowIndex > -1)
                        pdolist = this.slaveSMList[dataListView_SyncManList.CurrentRowIndex].pdos;
                    else return;
                    int pdoidx = dataListView_PDOAssign.CurrentRowIndex;
                    PDO pdoref = pdolist[pdoidx];
                    // A fixed PDO only shows a warning, and nothing is swapped.
                    if (pdoref.fix == false)
                    {
                        // Row 0 cannot move up, and -1, meaning no entry selected, is also
                        // excluded; in both cases nothing happens.
                        if (dataListView_PDOContent.CurrentRowIndex > 0)
                        {
                            int enridx = dataListView_PDOContent.CurrentRowIndex;
                            Entry tempEntry = pdoref.entries[enridx];
                            // The prompt appears if either of the two entries taking part in the
                            // swap is fixed, so moving an entry past a fixed neighbour also needs
                            // confirmation.
                            if (pdoref.entries[enridx].fix || pdoref.entries[enridx - 1].fix)
                            {
                                if (VELRETORMessageBox.Show(null, ZentaDex_Resource.PAR_ENTRYISFIXED + "\n" + CommonText.TextContinue,
                                                       CommonText.TextWarning, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Warning) == VELRETORDialogResult.No)
                                    return;
                            }
                            // For example, with enridx 3, entries 3 and 2 trade places and row 2
                            // is selected.
                            pdoref.entries[enridx] = pdoref.entries[enridx - 1];
                            pdoref.entries[enridx - 1] = tempEntry;
                            dataListView_PDOContent.CurrentRowIndex = enridx - 1; //last (original) position selected
                            // Only the content view is refilled; the assign and available lists do
                            // not change because the PDO set is the same.
                            filldListView_PDOContent(pdoref);
                            this.slRef.savedSuccesfully = false;
                            this.slRef.pdoSettingValid = false; //assume that added settings is not yet verified
                            if ((slRef.mailProt & MailProt.SOE) == MailProt.SOE)
                                CMessages.SetMsgFromCSharp(0, 9, 166,
                                        (uint)(slRef.physNum + 1), 0, 0, 0, "PDOSET Sl:" + (slRef.physNum + 1).ToString() +
                                        " UpEntry: " + new tIDN((UInt16)tempEntry.index).IDN_txt + " (" + tempEntry.name + ") on " +
                                        new tIDN((UInt16)pdoref.index).IDN_txt + " (" + pdoref.name + ")");
                            else
                                CMessages.SetMsgFromCSharp(0, 9, 166,
                                        (uint)(slRef.physNum + 1), 0, 0, 0, "PDOSET Sl:" + (slRef.physNum + 1).ToString() +
                                        " UpEntry: 0x" + tempEntry.index.ToString("X4") + ":" + tempEntry.subindex.ToString("X2") + " (" + tempEntry.name + ") on 0x" +
                                        pdoref.index.ToString("X4") + " (" + pdoref.name + ")");
                        }
                    }
                    else
                    {
                        VELRETORMessageBox.Show(null, ZentaDex_Resource.PAR_PDOCONTENTISFIXED, CommonText.TextWarning, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception exc)
            {
                showDebugMessage(exc.Message, "Control name: " + (sender != null ? ((VELRETORButton)sender).Name : "Sender is null!"));
            }
        }

        /// <summary>
        /// Moves the selected entry one place down inside the selected PDO, with the same rules as
        /// moving an entry up.
        /// </summary>
        private void velretorButton_DownObj_Click(object sender, EventArgs e)
        {
            if(!pdoSettingModifiable()) return;
            try
            {
                if (dataListView_PDOAssign.CurrentRowIndex > -1 )
                {
                    List<PDO> pdolist = new List<PDO>();
                    if (dataListView_SyncManList.CurrentRowIndex > -1)
                        pdolist = this.slaveSMList[dataListView_SyncManList.CurrentRowIndex].pdos;
                    else return;
                    int pdoidx = dataListView_PDOAssign.CurrentRowIndex;
                    PDO pdoref = pdolist[pdoidx];
                    // A fixed PDO skips to the warning in the else branch, and nothing is swapped.
                    if(pdoref.fix == false) {
                        // The selected entry must not be the last one. For example, with 4
                        // entries, indices 0 through 2 may move down.
                        if (dataListView_PDOContent.CurrentRowIndex > -1 &&
                            dataListView_PDOContent.CurrentRowIndex < dataListView_PDOContent.Items.Count - 1)
                        {
                            int enridx = dataListView_PDOContent.CurrentRowIndex;
                            Entry tempEntry = pdoref.entries[enridx];
                            // Confirmation is needed if the selected entry or the entry below it
                            // is fixed.
                            if (pdoref.entries[enridx].fix || pdoref.entries[enridx + 1].fix)
                            {
                                if (VELRETORMessageBox.Show(null, ZentaDex_Resource.PAR_ENTRYISFIXED + "\n" + CommonText.TextContinue,
                                                       CommonText.TextWarning, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Warning) == VELRETORDialogResult.No)
                                    return;
                            }
                            // For example, with enridx 1, entries 1 and 2 trade places and row 2
                            // is selected. The log then names tempEntry, the entry that moved.
                            pdoref.entries[enridx] = pdoref.entries[enridx + 1];
                            pdoref.entries[enridx + 1] = tempEntry;
                            dataListView_PDOContent.CurrentRowIndex = enridx + 1; //next (orig) position selected
                            filldListView_PDOContent(pdoref);
                            this.slRef.savedSuccesfully = false;
                            this.slRef.pdoSettingValid = false; //assume that added settings is not yet verified
                            if ((slRef.mailProt & MailProt.SOE) == MailProt.SOE)
                                CMessages.SetMsgFromCSharp(0, 9, 166,
                                        (uint)(slRef.physNum + 1), 0, 0, 0, "PDOSET Sl:" + (slRef.physNum + 1).ToString() +
                                        " DownEntry: " + new tIDN((UInt16)tempEntry.index).IDN_txt + " (" + tempEntry.name + ") on " +
                                        new tIDN((UInt16)pdoref.index).IDN_txt + " (" + pdoref.name + ")");
                            else
                                CMessages.SetMsgFromCSharp(0, 9, 166,
                                        (uint)(slRef.physNum + 1), 0, 0, 0, "PDOSET Sl:" + (slRef.physNum + 1).ToString() +
                                        " DownEntry: 0x" + tempEntry.index.ToString("X4") + ":" + tempEntry.subindex.ToString("X2") + " (" + tempEntry.name + ") on 0x" +
                                        pdoref.index.ToString("X4") + " (" + pdoref.name + ")");
                        }
                    }
                    else
                    {
                        VELRETORMessageBox.Show(null, ZentaDex_Resource.PAR_PDOCONTENTISFIXED, CommonText.TextWarning, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception exc)
            {
                showDebugMessage(exc.Message, "Control name: " + (sender != null ? ((VELRETORButton)sender).Name : "Sender is null!"));
            }
        }
    }
}
