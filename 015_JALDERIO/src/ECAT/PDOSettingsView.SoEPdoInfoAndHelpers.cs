/*
 * Fills and maintains the PDO settings grids for one slave device, slRef. The objects that may be
 * mapped come either from the device description, through fillMappableEntryList, or from the
 * device over SoE. The SoE path is an asynchronous upload whose completion callback,
 * receiveSoEPDOInfo, appends entries to objListAvailableInp and objListAvailableOut. slaveSMList
 * backs dataListView_SyncManList, and that grid's row indices index straight into it, so selecting
 * a sync manager row decides which PDOs, PDO contents and available objects are shown. Static
 * helpers turn description objects, CoE entries and SoE IDNs into Entry records, work out access
 * and mapping flags, and format indices and channels; edits are gated by pdoSettingModifiable and
 * the CoE upload runs on its own thread guarded by pdoUploadIsRunning.
 */
using TelmeDor;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Forms;
// xml parse
using static JALDERIO.SoE;
using MiriRel;
using System.Threading;
using JALDERIO.Dict;

namespace JALDERIO.ECAT
{
    public partial class PDOSettingsView : UserControl
    {
        /// <summary>
        /// Loads fixed sixteen-bit IDNs into the available lists: four inputs and four outputs per
        /// channel, with the P-1 IDNs on channel 0 and the P-2 IDNs on channel 1. It then redraws
        /// the available-objects grid for the selected PDO, the same way receiveSoEPDOInfo does.
        /// Entries are appended and nothing is cleared first.
        /// </summary>
        private void receiveSoEPDOInfo_TESZT()
        {
            try
            {
                // The third argument, which coeEntryToSlaveEntry fills with a subindex, carries
                // the channel here: 0 for ChA and 1 for ChB, shown as A and B by indexToCh.
                Entry ent = new Entry("Input_1_ChA", new tIDN("P-1-1001").IDN, 0, 16, SlType.UNKNOWN);
                objListAvailableInp.Add(ent);
                ent = new Entry("Input_2_ChA", new tIDN("P-1-1002").IDN, 0, 16, SlType.UNKNOWN);
                objListAvailableInp.Add(ent);
                ent = new Entry("Input_3_ChA", new tIDN("P-1-1003").IDN, 0, 16, SlType.UNKNOWN);
                objListAvailableInp.Add(ent);
                ent = new Entry("Input_4_ChA", new tIDN("P-1-1004").IDN, 0, 16, SlType.UNKNOWN);
                objListAvailableInp.Add(ent);
                ent = new Entry("Input_1_ChB", new tIDN("P-2-1001").IDN, 1, 16, SlType.UNKNOWN);
                objListAvailableInp.Add(ent);
                ent = new Entry("Input_2_ChB", new tIDN("P-2-1002").IDN, 1, 16, SlType.UNKNOWN);
                objListAvailableInp.Add(ent);
                ent = new Entry("Input_3_ChB", new tIDN("P-2-1003").IDN, 1, 16, SlType.UNKNOWN);
                objListAvailableInp.Add(ent);
                ent = new Entry("Input_4_ChB", new tIDN("P-2-1004").IDN, 1, 16, SlType.UNKNOWN);
                objListAvailableInp.Add(ent);

                // Outputs mirror the inputs, using IDN numbers 2001 to 2004 on each channel.
                ent = new Entry("Output_1_ChA", new tIDN("P-1-2001").IDN, 0, 16, SlType.UNKNOWN);
                objListAvailableOut.Add(ent);
                ent = new Entry("Output_2_ChA", new tIDN("P-1-2002").IDN, 0, 16, SlType.UNKNOWN);
                objListAvailableOut.Add(ent);
                ent = new Entry("Output_3_ChA", new tIDN("P-1-2003").IDN, 0, 16, SlType.UNKNOWN);
                objListAvailableOut.Add(ent);
                ent = new Entry("Output_4_ChA", new tIDN("P-1-2004").IDN, 0, 16, SlType.UNKNOWN);
                objListAvailableOut.Add(ent);
                ent = new Entry("Output_1_ChB", new tIDN("P-2-2001").IDN, 1, 16, SlType.UNKNOWN);
                objListAvailableOut.Add(ent);
                ent = new Entry("Output_2_ChB", new tIDN("P-2-2002").IDN, 1, 16, SlType.UNKNOWN);
                objListAvailableOut.Add(ent);
                ent = new Entry("Output_3_ChB", new tIDN("P-2-2003").IDN, 1, 16, SlType.UNKNOWN);
                objListAvailableOut.Add(ent);
                ent = new Entry("Output_4_ChB", new tIDN("P-2-2004").IDN, 1, 16, SlType.UNKNOWN);
                objListAvailableOut.Add(ent);

                List<PDO> pdos = new List<PDO>();
                // The redraw needs both a sync manager row and a PDO row selected. The selected
                // PDO's input flag picks the input or output list, and GetChannelFromPDOIndex
                // picks the channel.
                if (dataListView_SyncManList.CurrentRowIndex > -1 && dataListView_PDOAssign.CurrentRowIndex > -1)
                {
                    // The assignment inside the condition reuses pdos; a sync manager whose PDO
                    // list is null skips the redraw.
                    if ((pdos = slaveSMList[dataListView_SyncManList.CurrentRowIndex].pdos) != null)
                    {
                        filldListView_ObjAvailable(pdos[dataListView_PDOAssign.CurrentRowIndex].input, GetChannelFromPDOIndex(pdos[dataListView_PDOAssign.CurrentRowIndex].index));
                    }
                }
            }
            catch (Exception ex)
            {
                VELRETORMessageBox.Show(null, "TESZT try/catch!\n" + ex.Message, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Takes the mappable objects from slRef's description data instead of asking the device,
        /// labels the source as xml and redraws the whole view. An exception from
        /// fillMappableEntryList skips the label updates and the redraw and is shown in a message
        /// box.
        /// </summary>
        private void GetXmlPDOInformation()
        {
            try
            {
                fillMappableEntryList(slRef);
                nctLabel_ObjAvailable.Text = ZentaDex_Resource.PDOSET_AVAILABLEVARIABLES + " (xml)";
                nctLabel_PdoInfoState.Text = "PDOInfo: OK";
                refreshPdoSettingView(null);
            }
            catch (Exception ex)
            {
                VELRETORMessageBox.Show(null, "Process data information reading error!\n" + ex.Message, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Starts an asynchronous SoE upload of PDO information. It does nothing unless the device
        /// is connected, lists SoE among its mailbox protocols and has a SoE mailbox object.
        /// Results arrive later through receiveSoEPDOInfo, not through a return value.
        /// </summary>
        private void GetSoEPDOInformation()
        {
            if (slRef.Connected && (slRef.mailProt & MailProt.SOE) == MailProt.SOE && slRef.mailSoE != null)
            {
                // Only the low four bits of the AL status are compared, so that field must be
                // PreOp or higher for the upload to start.
                if ((slRef.ALstate & (tALStatus)(0x0F)) >= tALStatus.PreOp)
                {
                    NCTProgressBarBox.Show(null, "Wait...");
                    // The callback is registered before uploadPDOInfoStart, so it is in place
                    // whenever the upload reports that it has finished.
                    slRef.mailSoE.pdoInfReady = receiveSoEPDOInfo;
                    slRef.mailSoE.uploadPDOInfoStart();
                }
                else
                {
                    // The state shown in the error text is masked with AllStates.
                    VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0BE\nALState: " + (slRef.ALstate & tALStatus.AllStates).ToString(), CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Hand);
                }
            }
        }

        /// <summary>
        /// Completion callback for the SoE upload. For each drive number from 0 up to and including
        /// GetMaxDriveNo, it reads a list parameter and then every IDN named in that list, turning
        /// each readable IDN into an Entry. Parameter 187 feeds objListAvailableInp and 188 feeds
        /// objListAvailableOut, and the entries are appended to whatever the lists already hold.
        /// </summary>
        private void receiveSoEPDOInfo()
        {
            List<ushort> idnList = new List<ushort>();

            try
            {
                // Sets the progress box to full before the results are processed.
                NCTProgressBarBox.SetValue(100);

                // Editing controls are enabled only when the AL state, with the error bit masked
                // off, is PreOp or lower.
                enableControls((slRef.ALstate & (~tALStatus.Error)) <= tALStatus.PreOp);

                for (byte drivNo = 0; drivNo <= slRef.mailSoE.GetMaxDriveNo; drivNo++)
                {
                    // tPar is a shared field that every GetSoEPar call overwrites, so the IDN list
                    // is copied into idnList here before the inner loop reuses tPar for each
                    // listed IDN. A drive whose list read fails, or whose value attribute is not
                    // ready, is skipped.
                    if (slRef.mailSoE.GetSoEPar(187, drivNo, ref tPar) && (tPar.AttrRdy & attrReq.Value) == attrReq.Value)
                    {
                        if ((idnList = tPar.GetIDNList()).Count != 0)
                        {
                            foreach (ushort idnItem in idnList)
                            {
                                // Each listed IDN needs a successful read with its name attribute
                                // ready. SoEIDN_2_XMLEntry returning null also drops the IDN.
                                if (slRef.mailSoE.GetSoEPar(idnItem, drivNo, ref tPar) && (tPar.AttrRdy & attrReq.Name) == attrReq.Name)
                                {
                                    Entry ent;
                                    if ((ent = MailSoE.SoEIDN_2_XMLEntry(tPar, drivNo)) != null)
                                    {
                                        objListAvailableInp.Add(ent);
                                    }
                                }
                            }
                        }
                    }
                }

                // The same pass as above, for the output side.
                for (byte drivNo = 0; drivNo <= slRef.mailSoE.GetMaxDriveNo; drivNo++)
                {
                    if (slRef.mailSoE.GetSoEPar(188, drivNo, ref tPar) && (tPar.AttrRdy & attrReq.Value) == attrReq.Value)
                    {
                        if ((idnList = tPar.GetIDNList()).Count != 0)
                        {
                            foreach (ushort idnItem in idnList)
                            {
                                if (slRef.mailSoE.GetSoEPar(idnItem, drivNo, ref tPar) && (tPar.AttrRdy & attrReq.Name) == attrReq.Name)
                                {
                                    Entry ent;
                                    if ((ent = MailSoE.SoEIDN_2_XMLEntry(tPar, drivNo)) != null)
                                    {
                                        objListAvailableOut.Add(ent);
                                    }
                                }
                            }
                        }
                    }
                }

                nctLabel_ObjAvailable.Text = ZentaDex_Resource.PDOSET_AVAILABLEVARIABLES + " (" + ZentaDex_Resource.DEVICE.ToLower() + ")";

                List<PDO> pdos = new List<PDO>();
                // Redraws the available objects for the selected PDO, as the fixed-list loader
                // above does.
                if (dataListView_SyncManList.CurrentRowIndex > -1 && dataListView_PDOAssign.CurrentRowIndex > -1)
                {
                    if ((pdos = slaveSMList[dataListView_SyncManList.CurrentRowIndex].pdos) != null)
                    {
                        filldListView_ObjAvailable(pdos[dataListView_PDOAssign.CurrentRowIndex].input, GetChannelFromPDOIndex(pdos[dataListView_PDOAssign.CurrentRowIndex].index));
                    }
                }
            }
            catch
            {
                // Any exception, even one from a single drive or IDN, ends the whole pass with
                // this fixed message; entries already added stay in the lists.
                VELRETORMessageBox.Show(null, "Process data information reading error!\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC038", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Adds sync managers to slaveSMList in this order: mailbox out and mailbox in when the
        /// device uses a mailbox, then each FMMU's SMs in FMMU order, then the extra SMs. The sync
        /// manager grid's row indices are used as indices into slaveSMList, both in
        /// dataListView_SyncManList_CurrentCellChanged and reCalcSmLengths, so the grid rows and
        /// this list must keep the same order. Exceptions are swallowed, leaving whatever was added
        /// up to that point.
        /// </summary>
        private void fillSlaveSMList(Slave sl, ref List<SM> slSMList)
        {
            try
            {
                slSMList = new List<SM>();

                if (slRef.mail)
                {
                    if (slRef.mailOut != null)
                        slaveSMList.Add(slRef.mailOut);
                    if (slRef.mailIn != null)
                        slaveSMList.Add(slRef.mailIn);
                }

                foreach (FMMU f in slRef.fmmu)
                {
                    foreach (SM s in f.sm)
                        slaveSMList.Add(s);
                }

                foreach (SM extraSM in slRef.extraSM)
                {
                    slaveSMList.Add(extraSM);
                }
            }
            catch { }
        }

        /// <summary>
        /// Runs when the selected sync manager row changes. It retitles the assignment label with
        /// the SM id and logs the selection. For an Inputs or Outputs SM, it fills the available
        /// and assigned PDO grids, selects the first assigned PDO, and shows that PDO's content and
        /// the objects available for its direction and channel. A cleared selection, row -1,
        /// returns without touching anything.
        /// </summary>
        private void dataListView_SyncManList_CurrentCellChanged(object sender, EventArgs e)
        {
            try
            {
                int cRowSmList = -1;

                if (dataListView_SyncManList.CurrentRowIndex > -1)
                {
                    cRowSmList = dataListView_SyncManList.CurrentRowIndex;
                    nctLabel_PDOAssignment.Text = "PDO Assignment(SM" + slaveSMList[cRowSmList].smid.ToString() + ")";
                }
                else
                {
                    return;
                }

                // physNum is passed plus one, and the message text carries the SM id and name.
                CMessages.SetMsgFromCSharp(0, 9, 166, slRef.physNum + 1, 0, 0, 0, ("PDOSET SM:" + slaveSMList[cRowSmList].smid.ToString() + " (" + slaveSMList[cRowSmList].name + ")"));

                if (slaveSMList[cRowSmList].name == FMMUName.Inputs || slaveSMList[cRowSmList].name == FMMUName.Outputs)
                {
                    filldListView_PDOAvailable((slaveSMList[cRowSmList].name == FMMUName.Inputs) ? pdoListAvailable : pdoListAvailable, (slaveSMList[cRowSmList].name == FMMUName.Inputs), slaveSMList[cRowSmList].pdos);

                    filldListView_PDOAssign(slaveSMList[cRowSmList].pdos);

                    // Row 0 is selected in code, so the content and object grids show the first
                    // assigned PDO.
                    if (dataListView_PDOAssign.Items.Count > 0)
                    {
                        dataListView_PDOAssign.CurrentRowIndex = 0;

                        if (slaveSMList[cRowSmList].pdos != null && slaveSMList[cRowSmList].pdos.Count >= 0)
                        {
                            filldListView_PDOContent(slaveSMList[cRowSmList].pdos[0]);
                            // The object grid is cleared before it is refilled. The direction
                            // comes from the SM name and the channel from bits 12 to 14 of the
                            // first PDO's index.
                            dataListView_ObjectsAvailable.Items.Clear();
                            filldListView_ObjAvailable(slaveSMList[cRowSmList].name == FMMUName.Inputs, GetChannelFromPDOIndex(slaveSMList[cRowSmList].pdos[0].index));
                        }
                    }
                    else
                    {
                        // With no assigned PDOs, only the content grid is emptied; the object grid
                        // keeps its current rows.
                        dataListView_PDOContent.Items.Clear();
                        dataListView_PDOContent.InvalidateScrollbar(true);
                    }
                }
                else
                {
                    // Any other SM, such as a mailbox SM, has no PDOs to show, so all four
                    // dependent grids are emptied and their scrollbars reset.
                    dataListView_PDOAssign.Items.Clear();
                    dataListView_PDOAssign.InvalidateScrollbar(true);

                    dataListView_PDOAvailable.Items.Clear();
                    dataListView_PDOAvailable.InvalidateScrollbar(true);

                    dataListView_PDOContent.Items.Clear();
                    dataListView_PDOContent.InvalidateScrollbar(true);

                    dataListView_ObjectsAvailable.Items.Clear();
                    dataListView_ObjectsAvailable.InvalidateScrollbar(true);
                }
            }
            catch (Exception ex)
            {
                showDebugMessage(ex.Message, "Selected SM changed error!");
            }
        }

        private void showDebugMessage(string exMessage, string userMessage)
        {
        }

        /// <summary>
        /// Empties every DataListView that is a direct child of this control. Controls is not
        /// recursive, so grids inside nested containers are left alone. Errors are ignored.
        /// </summary>
        private void dataListView_ClearAll()
        {
            try
            {
                foreach (Control ctrl in Controls)
                    if (ctrl is DataListView)
                    {
                        (ctrl as DataListView).Items.Clear();
                        (ctrl as DataListView).InvalidateScrollbar(true);
                    }
            }
            catch { }
        }

        /// <summary>
        /// Returns the entry's name when name is true and its data type when name is false. For a
        /// smart slave, the entry is looked up by index and subindex in the available inputs and
        /// then the outputs, and the first match wins; with no match, the entry's own value is
        /// used, with null turned into an empty string. For other slaves, the entry's own value is
        /// returned as is and may be null. Any exception yields an empty string.
        /// </summary>
        private string getEntryNameType(Entry iEntry, bool iIsSmartSlave, bool name)
        {
            try
            {
                if (iIsSmartSlave)
                {
                    if (objListAvailableInp.Count > 0)
                    {
                        foreach (Entry ent in objListAvailableInp)
                        {
                            if (ent.index == iEntry.index && ent.subindex == iEntry.subindex)
                                return name ? ent.name : ent.dataType;
                        }
                    }

                    if (objListAvailableOut.Count > 0)
                    {
                        foreach (Entry ent in objListAvailableOut)
                        {
                            if (ent.index == iEntry.index && ent.subindex == iEntry.subindex)
                                return name ? ent.name : ent.dataType;
                        }
                    }

                    if (name)
                        return iEntry.name == null ? "" : iEntry.name;
                    else
                        return iEntry.dataType == null ? "" : iEntry.dataType;
                }
                else
                {
                    return name ? iEntry.name : iEntry.dataType;
                }
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Converts a dictionary object into an Entry with subindex 0, built from the first name,
        /// the index read by HexDecValueToUint, the bit size and the object's type text. Returns
        /// false if any step throws, for example when Name has no element.
        /// </summary>
        private static bool dictObjectToEntry(ObjectType iObject, ref Entry oEntry)
        {
            try
            {
                oEntry = new Entry(iObject.Name[0].Value, HexDecValueToUint(iObject.Index), 0, (uint)iObject.BitSize, SlType.UNKNOWN);
                oEntry.dataType = iObject.Type;
            }

            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Writes each enabled process-data SM's length into column 2 of the sync manager grid, as
        /// whole bytes rounded up, with a trailing ^ when the bit total is not a multiple of 8. For
        /// example, entries of 16 and 4 bits give 20 bits: 20 / 8 = 2, plus 1 for the 4 leftover
        /// bits, shown as 3^; 16 bits alone show as 2. Disabled SMs show -, and enabled mailbox SMs
        /// keep their current text.
        /// </summary>
        private void reCalcSmLengths(List<SM> smList)
        {
            try
            {
                // i counts every SM, enabled or not, so it stays equal to the current SM's grid
                // row; smList must be in the same order as the grid rows.
                int i = 0;
                if (smList != null)
                {
                    foreach (SM sm in smList)
                    {
                        if (sm.chEnable == 1)
                        {
                            uint inBitDataLength = 0;
                            if (sm.name != FMMUName.MBoxOut && sm.name != FMMUName.MBoxIn)
                            {
                                foreach (PDO pdo in sm.pdos)
                                {
                                    foreach (Entry ent in pdo.entries)
                                    {
                                        inBitDataLength += ent.bitlen;
                                    }
                                }

                                dataListView_SyncManList.Items[i].SubItems[2].Text = ((inBitDataLength / 8) + ((inBitDataLength % 8 > 0) ? 1 : 0)).ToString() + ((inBitDataLength % 8 > 0) ? "^" : "");
                            }
                        }
                        else
                        {
                            dataListView_SyncManList.Items[i].SubItems[2].Text = "-";
                        }

                        i++;
                    }

                    // A single repaint once every row has been updated.
                    dataListView_SyncManList.InvalidateAll();
                }
            }
            catch (Exception ex)
            {
                showDebugMessage(ex.Message, "SM length recalculation error!\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0C9");
            }
        }

        /// <summary>
        /// This and the next two tests look only at the first element; an empty array throws
        /// IndexOutOfRangeException and a null array throws NullReferenceException.
        /// </summary>
        public static bool IsSubItemType(object[] iObjectArray)
        {
            return iObjectArray[0] is SubItemType;
        }

        public static bool IsArrayInfoType(object[] iObjectArray)
        {
            return iObjectArray[0] is ArrayInfoType;
        }

        public static bool IsEnumInfoType(object[] iObjectArray)
        {
            return iObjectArray[0] is EnumInfoType;
        }

        // PDO Mapping lesekérdezése
        public static bool IsMappable(ObjectType pObject, SubItemType pSubItem, out string oMapString)
        {
            // A sub item's own mapping flag takes priority over its parent object's, and without a
            // sub item only the object is checked. When neither specifies PdoMapping, oMapString
            // becomes an empty string and false is returned.
            if (pSubItem != null)
            {
                if (pSubItem.Flags != null && pSubItem.Flags.PdoMappingSpecified)
                {
                    oMapString = pSubItem.Flags.PdoMapping.ToString();
                    return true;
                }
                else if (pObject.Flags != null && pObject.Flags.PdoMappingSpecified)
                {
                    oMapString = pObject.Flags.PdoMapping.ToString();
                    return true;
                }
            }
            else
            {
                if (pObject != null && pObject.Flags != null && pObject.Flags.PdoMappingSpecified)
                {
                    oMapString = pObject.Flags.PdoMapping.ToString();
                    return true;
                }
            }

            oMapString = "";
            return false;
        }

        // PDO Access lesekérdezése
        public static tCoEObjAccess AccessFlag(ObjectType pObject, SubItemType pSubItem)
        {
            // Builds access flags from the description's access type, taking the sub item's Access
            // before the object's. RO sets only read flags, WO only write flags and RW both; a
            // side whose restrictions are not specified gets PreOp, SafeOp and Op. Each matching
            // restriction pattern ORs in its states, so patterns add up. Access text other than
            // RO, RW or WO gives tCoEObjAccess(0), while a missing access type or any exception
            // gives tCoEObjAccess(0x3F).
            MailCoE.tCoEObjAccessFlags iAccess = 0;
            AccessType pAccessType = null;

            try
            {
                if (pSubItem != null)
                {
                    if (pSubItem.Flags != null && pSubItem.Flags.Access != null)
                        pAccessType = pSubItem.Flags.Access;
                    else if (pObject.Flags != null && pObject.Flags.Access != null)
                        pAccessType = pObject.Flags.Access;
                }
                else
                {
                    if (pObject != null && pObject.Flags != null && pObject.Flags.Access != null)
                        pAccessType = pObject.Flags.Access;
                }

                if (pAccessType != null)
                {
                    // ToUpper makes the match case-insensitive, so rw is handled as RW.
                    switch (pAccessType.Value.ToUpper())
                    {
                        case "RO":
                            {
                                if (pAccessType.ReadRestrictionsSpecified)
                                {
                                    // ReadPreOp is added when none of the PreOp restriction bits
                                    // are set, or when all of the PreOP bits are set.
                                    if ((pAccessType.ReadRestrictions & AccessTypeReadRestrictions.PreOp) == 0 || (pAccessType.ReadRestrictions & AccessTypeReadRestrictions.PreOP) == AccessTypeReadRestrictions.PreOP)
                                    {
                                        iAccess |= MailCoE.tCoEObjAccessFlags.ReadPreOp;
                                    }

                                    if ((pAccessType.ReadRestrictions & AccessTypeReadRestrictions.PreOP_SafeOP) == AccessTypeReadRestrictions.PreOP_SafeOP)
                                    {
                                        iAccess |= MailCoE.tCoEObjAccessFlags.ReadPreOp | MailCoE.tCoEObjAccessFlags.ReadSafeOp;
                                    }

                                    if ((pAccessType.ReadRestrictions & AccessTypeReadRestrictions.PreOP_OP) == AccessTypeReadRestrictions.PreOP_OP)
                                    {
                                        iAccess |= MailCoE.tCoEObjAccessFlags.ReadPreOp | MailCoE.tCoEObjAccessFlags.ReadOp;
                                    }

                                    if ((pAccessType.ReadRestrictions & AccessTypeReadRestrictions.SafeOP) == AccessTypeReadRestrictions.SafeOP)
                                    {
                                        iAccess |= MailCoE.tCoEObjAccessFlags.ReadSafeOp;
                                    }

                                    if ((pAccessType.ReadRestrictions & AccessTypeReadRestrictions.SafeOP_OP) == AccessTypeReadRestrictions.SafeOP_OP)
                                    {
                                        iAccess |= MailCoE.tCoEObjAccessFlags.ReadSafeOp | MailCoE.tCoEObjAccessFlags.ReadOp;
                                    }

                                    if ((pAccessType.ReadRestrictions & AccessTypeReadRestrictions.OP) == AccessTypeReadRestrictions.OP)
                                    {
                                        iAccess |= MailCoE.tCoEObjAccessFlags.ReadOp;
                                    }
                                }
                                else
                                {
                                    iAccess |= MailCoE.tCoEObjAccessFlags.ReadPreOp | MailCoE.tCoEObjAccessFlags.ReadSafeOp | MailCoE.tCoEObjAccessFlags.ReadOp;
                                }
                            }
                            break;
                        case "RW":
                            {
                                if (pAccessType.ReadRestrictionsSpecified)
                                {
                                    if ((pAccessType.ReadRestrictions & AccessTypeReadRestrictions.PreOp) == 0 || (pAccessType.ReadRestrictions & AccessTypeReadRestrictions.PreOP) == AccessTypeReadRestrictions.PreOP)
                                    {
                                        iAccess |= MailCoE.tCoEObjAccessFlags.ReadPreOp;
                                    }

                                    if ((pAccessType.ReadRestrictions & AccessTypeReadRestrictions.PreOP_SafeOP) == AccessTypeReadRestrictions.PreOP_SafeOP)
                                    {
                                        iAccess |= MailCoE.tCoEObjAccessFlags.ReadPreOp | MailCoE.tCoEObjAccessFlags.ReadSafeOp;
                                    }

                                    if ((pAccessType.ReadRestrictions & AccessTypeReadRestrictions.PreOP_OP) == AccessTypeReadRestrictions.PreOP_OP)
                                    {
                                        iAccess |= MailCoE.tCoEObjAccessFlags.ReadPreOp | MailCoE.tCoEObjAccessFlags.ReadOp;
                                    }

                                    if ((pAccessType.ReadRestrictions & AccessTypeReadRestrictions.SafeOP) == AccessTypeReadRestrictions.SafeOP)
                                    {
                                        iAccess |= MailCoE.tCoEObjAccessFlags.ReadSafeOp;
                                    }

                                    if ((pAccessType.ReadRestrictions & AccessTypeReadRestrictions.SafeOP_OP) == AccessTypeReadRestrictions.SafeOP_OP)
                                    {
                                        iAccess |= MailCoE.tCoEObjAccessFlags.ReadSafeOp | MailCoE.tCoEObjAccessFlags.ReadOp;
                                    }

                                    if ((pAccessType.ReadRestrictions & AccessTypeReadRestrictions.OP) == AccessTypeReadRestrictions.OP)
                                    {
                                        iAccess |= MailCoE.tCoEObjAccessFlags.ReadOp;
                                    }
                                }
                                else
                                {
                                    iAccess |= MailCoE.tCoEObjAccessFlags.ReadPreOp | MailCoE.tCoEObjAccessFlags.ReadSafeOp | MailCoE.tCoEObjAccessFlags.ReadOp;
                                }

                                // Write restrictions are read separately from read restrictions,
                                // so an RW object can be readable in more states than it is
                                // writable.
                                if (pAccessType.WriteRestrictionsSpecified)
                                {
                                    if ((pAccessType.WriteRestrictions & AccessTypeWriteRestrictions.PreOp) == 0 || (pAccessType.WriteRestrictions & AccessTypeWriteRestrictions.PreOP) == AccessTypeWriteRestrictions.PreOP)
                                    {
                                        iAccess |= MailCoE.tCoEObjAccessFlags.WritePreOp;
                                    }

                                    if ((pAccessType.WriteRestrictions & AccessTypeWriteRestrictions.PreOP_SafeOP) == AccessTypeWriteRestrictions.PreOP_SafeOP)
                                    {
                                        iAccess |= MailCoE.tCoEObjAccessFlags.WritePreOp | MailCoE.tCoEObjAccessFlags.WriteSafeOp;
                                    }

                                    if ((pAccessType.WriteRestrictions & AccessTypeWriteRestrictions.PreOP_OP) == AccessTypeWriteRestrictions.PreOP_OP)
                                    {
                                        iAccess |= MailCoE.tCoEObjAccessFlags.WritePreOp | MailCoE.tCoEObjAccessFlags.WriteOp;
                                    }

                                    if ((pAccessType.WriteRestrictions & AccessTypeWriteRestrictions.SafeOP) == AccessTypeWriteRestrictions.SafeOP)
                                    {
                                        iAccess |= MailCoE.tCoEObjAccessFlags.WriteSafeOp;
                                    }

                                    if ((pAccessType.WriteRestrictions & AccessTypeWriteRestrictions.SafeOP_OP) == AccessTypeWriteRestrictions.SafeOP_OP)
                                    {
                                        iAccess |= MailCoE.tCoEObjAccessFlags.WriteSafeOp | MailCoE.tCoEObjAccessFlags.WriteOp;
                                    }

                                    if ((pAccessType.WriteRestrictions & AccessTypeWriteRestrictions.OP) == AccessTypeWriteRestrictions.OP)
                                    {
                                        iAccess |= MailCoE.tCoEObjAccessFlags.WriteOp;
                                    }
                                }
                                else
                                {
                                    iAccess |= MailCoE.tCoEObjAccessFlags.WritePreOp | MailCoE.tCoEObjAccessFlags.WriteSafeOp | MailCoE.tCoEObjAccessFlags.WriteOp;
                                }
                            }
                            break;
                        case "WO":
                            {
                                if (pAccessType.WriteRestrictionsSpecified)
                                {
                                    if ((pAccessType.WriteRestrictions & AccessTypeWriteRestrictions.PreOp) == 0 || (pAccessType.WriteRestrictions & AccessTypeWriteRestrictions.PreOP) == AccessTypeWriteRestrictions.PreOP)
                                    {
                                        iAccess |= MailCoE.tCoEObjAccessFlags.WritePreOp;
                                    }

                                    if ((pAccessType.WriteRestrictions & AccessTypeWriteRestrictions.PreOP_SafeOP) == AccessTypeWriteRestrictions.PreOP_SafeOP)
                                    {
                                        iAccess |= MailCoE.tCoEObjAccessFlags.WritePreOp | MailCoE.tCoEObjAccessFlags.WriteSafeOp;
                                    }

                                    if ((pAccessType.WriteRestrictions & AccessTypeWriteRestrictions.PreOP_OP) == AccessTypeWriteRestrictions.PreOP_OP)
                                    {
                                        iAccess |= MailCoE.tCoEObjAccessFlags.WritePreOp | MailCoE.tCoEObjAccessFlags.WriteOp;
                                    }

                                    if ((pAccessType.WriteRestrictions & AccessTypeWriteRestrictions.SafeOP) == AccessTypeWriteRestrictions.SafeOP)
                                    {
                                        iAccess |= MailCoE.tCoEObjAccessFlags.WriteSafeOp;
                                    }

                                    if ((pAccessType.WriteRestrictions & AccessTypeWriteRestrictions.SafeOP_OP) == AccessTypeWriteRestrictions.SafeOP_OP)
                                    {
                                        iAccess |= MailCoE.tCoEObjAccessFlags.WriteSafeOp | MailCoE.tCoEObjAccessFlags.WriteOp;
                                    }

                                    if ((pAccessType.WriteRestrictions & AccessTypeWriteRestrictions.OP) == AccessTypeWriteRestrictions.OP)
                                    {
                                        iAccess |= MailCoE.tCoEObjAccessFlags.WriteOp;
                                    }
                                }
                                else
                                {
                                    iAccess |= MailCoE.tCoEObjAccessFlags.WritePreOp | MailCoE.tCoEObjAccessFlags.WriteSafeOp | MailCoE.tCoEObjAccessFlags.WriteOp;
                                }
                            }
                            break;
                        default:
                            break;
                    }

                    // The combined flags are cast to ushort for tCoEObjAccess.
                    return new tCoEObjAccess((ushort)iAccess);
                }
            }
            catch { }

            return new tCoEObjAccess(0x3F);
        }

        /// <summary>
        /// Copies a CoE entry's description, subindex and bit length into a new Entry under the
        /// given index, and stores the base type's XML name as its data type. Returns false if
        /// anything throws.
        /// </summary>
        public static bool coeEntryToSlaveEntry(tCoEEntry iCoEEntry, ushort iIndex, EcatDataTypes.BaseType iType, ref Entry oSlaveEntry)
        {
            try
            {
                oSlaveEntry = new Entry(iCoEEntry.Description, iIndex, iCoEEntry.SubIndex, iCoEEntry.BitLength, SlType.UNKNOWN);
                oSlaveEntry.dataType = iType.NameXml;
            }

            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The channel is bits 12 to 14 of the PDO index, giving 0 to 7. For example, 0x1A00 &amp;
        /// 0x7000 = 0x1000, and shifting right by 12 gives 1; bit 15 and the low twelve bits are
        /// ignored.
        /// </summary>
        public static byte GetChannelFromPDOIndex(uint pdoIndex)
        {
            return (byte)((pdoIndex & 0x7000) >> 12);
        }

        /// <summary>
        /// Formats an IDN from the low sixteen bits of index, since the ushort cast drops higher
        /// bits, optionally followed by the channel letter in parentheses. If this throws, the
        /// fallback is the hex index and decimal channel, so index 0x1A with channel 1 gives 1A:1.
        /// </summary>
        public static string indexToIDNCh(uint index, uint channel, bool showChannel)
        {
            try
            {
                return new tIDN((ushort)index).IDN_txt + ((showChannel == true) ? (" (" + indexToCh(channel).ToString() + ")") : "");
            }
            catch
            {
                return index.ToString("X") + ":" + channel.ToString();
            }
        }

        /// <summary>
        /// Maps a channel number to a letter by adding it to 'A', so 0 gives A, 1 gives B and 25
        /// gives Z. Results that are not letters become ?: 26 gives [ and so ?, but 32 to 57 land
        /// on lowercase a to z and are returned as they are.
        /// </summary>
        public static string indexToCh(uint ch)
        {
            string output = ((char)('A' + ch)).ToString();

            if (char.IsLetter(output, 0))
                return output;
            else
                return "?";
        }

        /// <summary>
        /// Checks, in order, whether PDO settings may be changed, showing a message and returning
        /// false at the first failure. The device must exist, an unconnected device needs the
        /// user's consent, the device must be a smart slave, and a connected device must be in
        /// PreOp.
        /// </summary>
        private bool pdoSettingModifiable()
        {
            if (slRef == null)
            {
                VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC104\nDevice is NULL!", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Hand);
                return false;
            }

            if (slRef.Connected == false && modifyUnconnected == false)
            {
                // YesToAll sets modifyUnconnected, so later calls skip this prompt. No and NoToAll
                // both refuse and neither is remembered, and any other result lets the checks go
                // on.
                switch (VELRETORMessageBox.Show(null, "Device is not connected!\nWould you like to modify PDO settings?", CommonText.TextWarning, VELRETORMessageBoxButtons.YesNoYesToAllNoToAll, VELRETORMessageBoxIcon.Warning))
                {
                    case VELRETORDialogResult.YesToAll:
                        modifyUnconnected = true;
                        break;
                    case VELRETORDialogResult.No:
                    case VELRETORDialogResult.NoToAll:
                        return false;
                }
            }

            if (!isSmartSlave)
            {
                VELRETORMessageBox.Show(null, "Device does not support any mailbox protocol!", CommonText.TextWarning, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Warning);
                return false;
            }

            // The error bit is masked off, so PreOp with an error still passes; an unconnected
            // device skips this state check.
            if (((slRef.ALstate & (~tALStatus.Error))) != tALStatus.PreOp && slRef.Connected)
            {
                VELRETORMessageBox.Show(null, "PDO settings are changeable only in PreOp state!", CommonText.TextWarning, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Warning);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the name of the first FMMU that holds an SM with the same smid as iSm. Returns -
        /// when nothing matches, when the slave or its FMMU list is null, or on any exception.
        /// </summary>
        private static string GetFmmuName(Slave iSl, SM iSm)
        {
            try
            {
                if (iSl != null && iSl.fmmu != null)
                {
                    foreach (FMMU fmmu in iSl.fmmu)
                    {
                        foreach (SM sm in fmmu.sm)
                        {
                            if (sm.smid == iSm.smid)
                                return fmmu.name.ToString();
                        }
                    }
                }

                return "-";
            }
            catch
            {
                return "-";
            }
        }

        /// <summary>
        /// Starts the CoE PDO upload on a background thread after checking, in order, that the
        /// device exists, supports CoE, is in PreOp, has no upload running, and that the user
        /// agrees to lose the current settings. A missing or busy CoE mailbox ends the click
        /// silently, after the confirmation.
        /// </summary>
        private void nctButton_PDOUpload_Click(object sender, EventArgs e)
        {
            if (slRef == null)
            {
                VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC104\nDevice is NULL!", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Hand);
                return;
            }

            if ((slRef.mailProt & MailProt.COE) != MailProt.COE)
            {
                VELRETORMessageBox.Show(null, "PDO Upload function is applicable\nonly to CoE devices!", CommonText.TextWarning, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Warning);
                return;
            }

            // Masks with AllStates, unlike the checks elsewhere here that mask only the error bit.
            if ((slRef.ALstate & tALStatus.AllStates) != tALStatus.PreOp)
            {
                VELRETORMessageBox.Show(null, "Switch to PreOp state to use this function!", CommonText.TextWarning, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Warning);
                return;
            }

            if (pdoUploadIsRunning)
            {
                VELRETORMessageBox.Show(null, "PDO Upload is already running!", CommonText.TextWarning, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Warning);
                return;
            }

            if (VELRETORMessageBox.Show(null, "Current PDO settings will be deleted!\nContinue?", CommonText.TextWarning, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Warning) != VELRETORDialogResult.Yes)
            {
                return;
            }

            if (slRef.mailCoE == null || slRef.mailCoE.getBusyFlag())
            {
                return;
            }

            // The flag is set on the UI thread before the thread starts, so a second click during
            // the upload is refused by the check above.
            pdoUploadIsRunning = true;
            pdoUploadThread = new Thread(pdoUploader);
            pdoUploadThread.Name = "pdoUploadThread";
            pdoUploadThread.Start();
        }
    }
}
