using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using TelmeDor;
using CalraDor;
using AlnoTo;
using MiriRel;

namespace JALDERIO.ECAT
{
    public partial class ConfigurationView : UserControl
    {
        /// <summary>
        /// Each call does at most one step of work, and every early return leaves the rest for the
        /// next call. Only one of the drive-click, import or parameter-set-copy state machines
        /// advances per call, and the row refresh below runs only when none of them is active.
        /// </summary>
        public void ToDo()
        {
            // Any exception is caught and traced, so one failing call does not reach the caller
            // and the next call simply tries again.
            try
            {
                //when exit firmware download page in another drive page. the timer is stopped.  
                if (timerStopped) return;

                // Exit function when PhysStatus is < reached EtherCatState_PreOP  or ESM is in INIT or BOOTSTRAP 
                // --> so the last function on PO is also read
                if (!actSlRef.Connected || ((actSlRef.ALstate & tALStatus.AllStates) == tALStatus.Init) || ((actSlRef.ALstate & tALStatus.AllStates) == tALStatus.Bootstrap))
                {
                    // Nothing is requested while the slave is disconnected or its masked AL state
                    // equals Init or Bootstrap; every other state falls through to the reads.
                    return;
                }

                // While the slave's mailbox state machine is still busy, no new request is added;
                // the whole call is skipped.
                if (actualSlave.getBusyFlag())
                {
                    // soe master communication state machine is still active
                    return;
                }

                // exit the function when read is in progress
                if (this.stateMachineS18S19()) return;

                //check channel for change --> if property grids are visible
                if (actualChannel != actSlRef.mailSoE.GetActDriveNo)
                {
                    // A changed drive channel marks the list as not ready. The rows are then
                    // rebuilt for the new channel by the fillListRdy check below, in this call or
                    // a later one.
                    fillListRdy = false;
                    this.applySoEChannel();
                }

                if (driveClickInProgress)
                {
                    driveClickInProgress = driveClick.ToDo();
                    return;
                }

                if (importInProgress)
                {
                    //state machine for send startup list
                    importInProgress = this.stateMachineImport();
                    return;
                }
                if (parSetCopyInProgress)
                {
                    //state machine for copy parameter set from slave to drive
                    parSetCopyInProgress = this.stateMachineParSetCopy();
                    return;
                }

                // when FillList() maybe display was in progress.. please wait
                if (!fillListRdy && actualSlave != null)
                {
                    // configDataListView_CreateRows sets fillListRdy to true, so this branch
                    // builds the rows only once per rebuild. Until the list is ready, each call
                    // only checks for a timeout.
                    if (actualSlave.IsListRdy())
                        //when SlaveList is ready, then fill the display with all parameter list
                        configDataListView_CreateRows(true, false);
                    else
                        // check the SOE comm with a timeout
                        CheckListTimeout();
                }

                // changeLayout gathers whether any visible cell text changed, so the control is
                // repainted once after the loop instead of once per cell.
                bool changeLayout = false, changeLayoutAddRemove = false;

                // -- display refreshment parameter set
                for (int rInd = configDataListView.VisibleItemsMin; rInd < configDataListView.VisibleItemsMax; rInd++)
                {
                    // Stops when the visible range reaches past the current row count, for example
                    // after the rows were rebuilt with fewer entries.
                    if (configDataListView.Items.Count <= rInd) break;
                    // The Tag holds ConfigViewRowInfo flags for the attributes already read for
                    // this row. The 0 set by configDataListView_CreateRows means every attribute
                    // is still to be read, and rows whose Tag equals Ready are skipped below.
                    ConfigViewRowInfo rowInfoActual = ((ConfigViewRowInfo)configDataListView.Items[rInd].Tag);

                    // With auto refresh, the Value flag is cleared on every pass, so the value is
                    // read again while the other attributes stay cached. Example: a Tag of
                    // Value|Name becomes Name.
                    if (checkBox_AutoRefresh.Checked) rowInfoActual = rowInfoActual & (~ConfigViewRowInfo.Value);

                    // The raw IDN number is parsed from hidden column 5, because column 0 holds
                    // the formatted IDN text.
                    ushort rIdn = ushort.Parse(configDataListView.Items[rInd].SubItems[5].Text);

                    //get all SoE informations for actual idn
                    if (actualSlave.GetSoEPar(rIdn, ref tPar) && rowInfoActual != ConfigViewRowInfo.Ready)
                    {
                        // value row
                        if ((rowInfoActual & ConfigViewRowInfo.Value) != ConfigViewRowInfo.Value)
                        {
                            // On success, tString carries the value text, which goes into column
                            // 2. On failure, the Value flag stays unset, so the value is asked for
                            // again on later passes.
                            if (actualSlave.GetData(rIdn, attrReq.Value, ref tString, ref actCommState))
                            {
                                configDataListView.Items[rInd].SubItems[2].Text = tString;

                                // Column 0 is overwritten with the write protection state derived
                                // from tPar, replacing the IDN text written when the row was
                                // created.
                                configDataListView.Items[rInd].Text = WriteProtectionStates(tPar);

                                changeLayout = true;

                                if (checkBox_AutoRefresh.Checked)
                                    //auto refreshment
                                {
                                    // readToggle flips once per call, so with auto refresh a new
                                    // value request is issued only on every other call.
                                    if (readToggle) actualSlave.NewAskReq(rIdn, attrReq.Value, false);
                                }
                                else
                                {
                                    // Without auto refresh, the Value flag is stored so the value
                                    // is read only once per row until the rows are rebuilt.
                                    rowInfoActual = rowInfoActual | ConfigViewRowInfo.Value;
                                    configDataListView.Items[rInd].Tag = rowInfoActual;
                                }
                            }
                            else
                            {
                                // An error resets the parameter's communication state to Init and
                                // shows "err". The Value flag is not set, so the value is
                                // requested again later.
                                if (tPar.CommunicationState == commStat.Stat_Error)
                                {
                                    tPar.ChangeCommunicationState(commStat.Stat_Init);
                                    configDataListView.Items[rInd].SubItems[2].Text = "err";
                                }
                            }
                        }
                        // name row
                        if ((rowInfoActual & ConfigViewRowInfo.Name) != ConfigViewRowInfo.Name)
                        {
                            if (actualSlave.GetData(rIdn, attrReq.Name, ref tString, ref actCommState))
                            {
                                // The name shown comes from tPar.Name, not from tString.
                                configDataListView.Items[rInd].SubItems[1].Text = tPar.Name;
                                changeLayout = true;
                                rowInfoActual = rowInfoActual | ConfigViewRowInfo.Name;
                                configDataListView.Items[rInd].Tag = rowInfoActual;
                            }
                            else
                            {
                                if (tPar.CommunicationState == commStat.Stat_Error)
                                {
                                    // Unlike the value, a failed name read sets the Name flag, so
                                    // "err" stays and the name is not requested again.
                                    configDataListView.Items[rInd].SubItems[1].Text = "err";
                                    tPar.ChangeCommunicationState(commStat.Stat_Init);
                                    rowInfoActual = rowInfoActual | ConfigViewRowInfo.Name;
                                    configDataListView.Items[rInd].Tag = rowInfoActual;
                                }
                            }
                        }
                        // minimum row
                        if ((rowInfoActual & ConfigViewRowInfo.Minimum) != ConfigViewRowInfo.Minimum)
                        {
                            if (actualSlave.GetData(rIdn, attrReq.Min, ref tString, ref actCommState))
                            {
                                // The minimum is not written to any cell here; setting the flag
                                // only stops further requests for it.
                                rowInfoActual = rowInfoActual | ConfigViewRowInfo.Minimum;
                                configDataListView.Items[rInd].Tag = rowInfoActual;
                            }
                            else
                            {
                                if (tPar.CommunicationState == commStat.Stat_Error)
                                {
                                    tPar.ChangeCommunicationState(commStat.Stat_Init);
                                    // An error also sets the Minimum flag, so a failed minimum is
                                    // not retried.
                                    rowInfoActual = rowInfoActual | ConfigViewRowInfo.Minimum;
                                    configDataListView.Items[rInd].Tag = rowInfoActual;
                                }
                            }
                        }
                        // maximum row
                        if ((rowInfoActual & ConfigViewRowInfo.Maximum) != ConfigViewRowInfo.Maximum)
                        {
                            if (actualSlave.GetData(rIdn, attrReq.Max, ref tString, ref actCommState))
                            {
                                // As with the minimum, nothing is displayed and the flag only ends
                                // the requests.
                                rowInfoActual = rowInfoActual | ConfigViewRowInfo.Maximum;
                                configDataListView.Items[rInd].Tag = rowInfoActual;
                            }
                            else
                            {
                                if (tPar.CommunicationState == commStat.Stat_Error)
                                {
                                    tPar.ChangeCommunicationState(commStat.Stat_Init);
                                    rowInfoActual = rowInfoActual | ConfigViewRowInfo.Maximum;
                                    configDataListView.Items[rInd].Tag = rowInfoActual;
                                }
                            }
                        }
                        // unit row
                        if ((rowInfoActual & ConfigViewRowInfo.Unit) != ConfigViewRowInfo.Unit)
                        {
                            if (actualSlave.GetData(rIdn, attrReq.Unit, ref tString, ref actCommState))
                            {
                                // The unit comes from tPar.Unit and goes into column 3.
                                configDataListView.Items[rInd].SubItems[3].Text = tPar.Unit;
                                changeLayout = true;
                                rowInfoActual = rowInfoActual | ConfigViewRowInfo.Unit;
                                configDataListView.Items[rInd].Tag = rowInfoActual;
                            }
                            else
                            {
                                if (tPar.CommunicationState == commStat.Stat_Error)
                                {
                                    tPar.ChangeCommunicationState(commStat.Stat_Init);
                                    // A failed unit read sets the flag without showing "err", so
                                    // the unit cell stays empty.
                                    rowInfoActual = rowInfoActual | ConfigViewRowInfo.Unit;
                                    configDataListView.Items[rInd].Tag = rowInfoActual;
                                }
                            }
                        }
                        // StartupList ...
                        if ((rowInfoActual & ConfigViewRowInfo.Startup) != ConfigViewRowInfo.Startup)
                        {
                            // mark the downloaded state of the paramter element    
                            rowInfoActual = rowInfoActual | ConfigViewRowInfo.Startup;
                            // The Startup flag is stored before the request is sent, so the
                            // startup index is requested once per row whatever the outcome. The
                            // answer arrives through MBInquireForListIndexCallBack.
                            configDataListView.Items[rInd].Tag = rowInfoActual;
                            // gHead is a shared header reused for every row. Index carries the IDN
                            // and SubIndex the current channel.
                            gHead.Index = rIdn;
                            gHead.SubIndex = (byte)actualChannel;
                            gHead.MailType = 0;    // --> serv-cmd request
                            AlnoTo.EtherCAT.MailBox.MBCallBack ecb = new AlnoTo.EtherCAT.MailBox.MBCallBack(MBInquireForListIndexCallBack);
                            if (!AlnoTo.EtherCAT.MailBox.AskReq(gHead, null, 0, actSlRef.physNum, (AlnoTo.Direct.EtherCAT.MailBox.MailTypes)gHead.MailType, AlnoTo.Direct.EtherCAT.MailBox.MailRequest.MailReq_GetInitCmdListIndex, ecb))
                            {
                                // When AskReq returns false, column 4 shows "err"; otherwise it
                                // keeps its current text here.
                                configDataListView.Items[rInd].SubItems[4].Text = "err";
                            }
                        }
                    }
                }
                // The flip happens once per pass over the visible rows, which sets the
                // every-other-call rhythm of the auto refresh requests.
                readToggle = !readToggle;
                // changeLayoutAddRemove is chosen over changeLayout, so scrollbar invalidation
                // takes precedence over repainting all rows.
                if (changeLayoutAddRemove) configDataListView.InvalidateScrollbar(true);
                else if (changeLayout) configDataListView.InvalidateAll();
            }
            catch (Exception ex)
            {
                // Exceptions are traced with the method name so the periodic call keeps running.
                System.Diagnostics.Trace.WriteLine("ConfigurationView.ToDo: " + ex);
            }
        }

        /// <summary>
        /// Callback-function collecting the init commands to export
        /// </summary>
        /// <param name="iHeader">MBHeaber</param>
        /// <param name="iData">SoeData</param>
        /// <param name="iDataSize">size of soe data</param>
        /// <param name="iErrCode">EtherCAT ErrorCode</param>
        /// <param name="iMBState">MB StateChange</param>
        /// <param name="iSlaveIndex">actual device</param>
        private void collectInitCmdsToExport(AlnoTo.Direct.EtherCAT.MailBox.MBDataHeader iHeader, byte[] iData, UInt32 iDataSize, UInt32 iErrCode, AlnoTo.Direct.EtherCAT.MailBox.MBDataState iMBState,
                                             AlnoTo.Direct.EtherCAT.MailBox.MailRequest iLastReq, int iSlaveIndex)
        {
            // Only callbacks whose slave index equals the current slave's physical number are
            // processed.
            if (actSlRef.physNum != iSlaveIndex) return;

            // Once callBackError is set, later callbacks are dropped; this method never clears it.
            if (callBackError) return;

            // Header and data are appended together, so the same index in both lists belongs to
            // one init command. The append comes before the state check, so even an unexpected
            // callback adds an entry.
            exportInitCmdHeaderList.Add(iHeader);
            exportInitCmdDataList.Add(iData);

            if (stExport == exportStatesSoE.stInitCmdWait)
            {   
                //initcmd read
                if (++initCmdCounter == elementNumOfInitCmds || iErrCode != 0x0000)
                {
                    if (iErrCode == 0x0000) stExport = exportStatesSoE.stInitCmdCheck;
                    else
                    {
                        // The error flag blocks every further callback before the message is
                        // shown.
                        callBackError = true;
                        VELRETORMessageBox.Show("InitCmd read error! ErrorCode: 0x1234!");
                    }
                }
            }
            else
            {
                // callback running while no init cmd read is expected: returns an error flag
                callBackError = true;
                // Arriving outside stInitCmdWait is treated as an error, which also blocks later
                // callbacks through callBackError.
                VELRETORMessageBox.Show("InitCmd read error! ErrorCode: 0xC02F!");
            }
        }

        /// <summary>
        /// textfile export as *.soe-file
        /// </summary>
        /// <param name="cPathFileName">full path for the export file</param>
        /// <returns>FALSE is error, otherwise TRUE</returns>
        public bool TextExportConfig_Legacy(string cPathFileName)
        {
            // Take Name and IO and Path separated
            if (cPathFileName == null || cPathFileName == "") return false;

            //make file-information list
            List<string> fileInfoStrList = new List<string>();

            // Each identity value is written in decimal and in hex; for example, a vendor ID of 2
            // gives "VendorID: 2 (0x2)".
            fileInfoStrList.Add("Name: " + actSlRef.name);
            fileInfoStrList.Add("VendorID: " + actSlRef.vendId + " (0x" + actSlRef.vendId.ToString("X") + ")");
            fileInfoStrList.Add("Product Code: " + actSlRef.prodCode + " (0x" + actSlRef.prodCode.ToString("X") + ")");
            fileInfoStrList.Add("Revision Number: " + actSlRef.revNum + " (0x" + actSlRef.revNum.ToString("X") + ")");
            fileInfoStrList.Add("Serial Number: " + actSlRef.serNum + " (0x" + actSlRef.serNum.ToString("X") + ")");
            fileInfoStrList.Add("Protocols: " + actSlRef.mailProt.ToString());
            // DateTime.Now is formatted with the current culture's default format.
            fileInfoStrList.Add("Date of export: " + DateTime.Now);

            //read SoE-Parameter
            List<tSoEParam> radParamList = new List<tSoEParam>();
            // par is reused as the ref target, so the list gets whatever par refers to after each
            // GetSoEPar call.
            tSoEParam par = null;
            foreach (ushort idn in actualSlave.GetIDNList())
            {
                actualSlave.GetSoEPar(idn, ref par);
                radParamList.Add(par);
            }

            //take Startup List IDNs
            List<ushort> startupIdns = new List<ushort>();
            // Startup IDNs come from the captured init commands. Only SoE mailbox entries count,
            // IDNs 0x000F, 0x0010 and 0x0018 are excluded, the IDN must be in the slave's list,
            // and each IDN is kept once in first-seen order.
            foreach (AlnoTo.Direct.EtherCAT.MailBox.MBDataHeader mbHeader in exportInitCmdHeaderList)
            {
                if (mbHeader.MailType == (byte)AlnoTo.Direct.EtherCAT.MailBox.MailTypes.ECT_MBXPROT_SOE)
                    if (mbHeader.Index != 0x000F && mbHeader.Index != 0x0010 && mbHeader.Index != 0x0018)
                        if (actualSlave.GetIDNList().Contains(mbHeader.Index))
                            if (!startupIdns.Contains(mbHeader.Index)) startupIdns.Add(mbHeader.Index);
            }

            // write file
            List<ushort> errorlist = new List<ushort>();

            // A false result from TextFileSave_Legacy makes this method return false; the three
            // trailing arguments are passed as null.
            if (!MailSoE.TextFileSave_Legacy(cPathFileName, fileInfoStrList, radParamList, startupIdns, errorlist, null, null, null)) return false;

            return true;
        }



        /// <summary>
        /// Returns an empty string on success and an error text otherwise, unlike the bool result
        /// of the legacy export.
        /// </summary>
        public string TextExportConfig(string cPathFileName, int channel)
        {
            string tmpString = "";
            bool exportStartupList = true;
            int exportChannel;

            // Take Name and IO and Path separated
            if (cPathFileName == null || cPathFileName == "")
            {
                return "File name error!";
            }

            //make file-information list
            List<string> fileInfoStrList = new List<string>();
            // The list is replaced by the header lines that GenerateSoEFileInfo builds for the
            // given channel.
            fileInfoStrList = ConfigFiles.GenerateSoEFileInfo(actSlRef, channel);

            //read SoE-Parameter
            List<tSoEParam> radParamList = new List<tSoEParam>();
            tSoEParam par = null;
            foreach (ushort idn in actualSlave.GetIDNList())
            {
                actualSlave.GetSoEPar(idn, ref par);
                radParamList.Add(par);
            }

            // exportStartupList follows the settings flag. exportChannel is the current channel
            // when the only-actual-channel flag is set and -1 otherwise.
            exportStartupList = ((SettingFlag & SettingFlags.exportDeviceStartupList) == SettingFlags.exportDeviceStartupList);
            exportChannel = ((SettingFlag & SettingFlags.exportOnlyActualChSoEInitCmds) == SettingFlags.exportOnlyActualChSoEInitCmds) ? actualChannel : -1;


            // Add display device assignment to comments
            try
            {
                // The slave's shared commentList is cleared and refilled on every export, so any
                // earlier entries in it are lost; CommentDisplay reads the same list.
                actSlRef.commentList.Clear();
                // Keeps the connection string up to and including its last '/'. Example: "A/B/C"
                // gives "A/B/"; a string without '/' gives "None".
                actSlRef.commentList.Add("Device assignment: " + (actSlRef.GetConnectionStr().IndexOf("/") < 0 ? "None" : actSlRef.GetConnectionStr().Substring(0, actSlRef.GetConnectionStr().LastIndexOf("/") + 1)));
            }
            catch (Exception e)
            {
                // When reading the connection string throws, the exception message is written
                // instead and the export continues.
                actSlRef.commentList.Add("Device assignment: " + e.Message);
            }

            // Both init command lists filled by collectInitCmdsToExport are passed along; any
            // non-empty result from TextFileSave is returned as the error.
            if ((tmpString = MailSoE.TextFileSave(cPathFileName, fileInfoStrList, actSlRef.commentList, radParamList, exportStartupList, exportChannel, exportInitCmdHeaderList, exportInitCmdDataList)) != "")
            {
                return tmpString;
            }

            return "";
        }


        /// <summary>
        /// Create the columns of the list view.
        /// </summary>
        private void configDataListView_CreateColumns()
        {
            // The row header width is sized from this sample text.
            configDataListView.RowHeadersTextMax = ".XXXX.";

            configDataListView.CaptionVisible = false;

            for (int cInd = 0; cInd <= 6; cInd++)
            {
                // create Columns
                configDataListView.Columns.Add(new DataListView.DataColumnItem());
                configDataListView.Columns[cInd].CellType = CellType.Text;
                configDataListView.Columns[cInd].TextAlign = TextAlignH.Left;
                configDataListView.Columns[cInd].Width = 60;

                if (cInd == 0)
                {
                    configDataListView.Columns[cInd].Text = ZentaDex_Resource.SOE_TXT_IDN;
                    configDataListView.Columns[cInd].CellType = CellType.TextBox;
                    configDataListView.Columns[cInd].TextAlign = TextAlignH.Left;
                    configDataListView.Columns[cInd].Width = 60;
                }
                if (cInd == 1)
                {
                    configDataListView.Columns[cInd].Text = ZentaDex_Resource.SOE_TXT_NAME;
                    configDataListView.Columns[cInd].CellType = CellType.TextBox;
                    configDataListView.Columns[cInd].Width = 200;
                }
                if (cInd == 2)
                {
                    configDataListView.Columns[cInd].Text = ZentaDex_Resource.SOE_WATCH_VALUE;
                    configDataListView.Columns[cInd].CellType = CellType.TextBox;
                    configDataListView.Columns[cInd].Width = 130;
                }
                if (cInd == 3)
                {
                    configDataListView.Columns[cInd].Text = ZentaDex_Resource.SOE_TXT_UNIT;
                    configDataListView.Columns[cInd].CellType = CellType.TextBox;
                    configDataListView.Columns[cInd].Width = 60;
                }
                if (cInd == 4)
                {
                    configDataListView.Columns[cInd].Text = ZentaDex_Resource.STARTUP;
                    configDataListView.Columns[cInd].CellType = CellType.TextBox;
                    configDataListView.Columns[cInd].TextAlign = TextAlignH.Left;
                    configDataListView.Columns[cInd].Width = 60;
                }
                if (cInd == 5)
                {
                    //invisible
                    configDataListView.Columns[cInd].CellType = CellType.TextBox;
                    configDataListView.Columns[cInd].Width = 50;
                    configDataListView.Columns[cInd].Visible = false;
                }
                if (cInd == 6)
                {
                    configDataListView.Columns[cInd].Text = "    " + ZentaDex_Resource.COMMENT;
                    configDataListView.Columns[cInd].CellType = CellType.Text;
                    configDataListView.Columns[cInd].TextAlign = TextAlignH.Center;
                    // The comment column gets a combo list with the single entry "true".
                    configDataListView.Columns[cInd].ComboList = new DataListView.DataComboList();
                    configDataListView.Columns[cInd].ComboList.Add("true");
                    configDataListView.Columns[cInd].Width = 200;
                    configDataListView.Columns[cInd].Visible = true;
                }
            }
            // The columns are invalidated once, after all seven have been added.
            configDataListView.InvalidateColumn();
        }

        /// <summary>
        /// fill the DatagridListVie row
        /// </summary>
        private void configDataListView_CreateRows(bool initComSequence, bool multiInitCom)
        {
            // idnInd walks the IDN list and rowInd counts the rows actually added; they differ
            // whenever ApplyFilter rejects an IDN.
            int idnInd = 0, rowInd = 0;

            // so create..
            try
            {
                // The rows are cleared first, so the view stays empty when the list is not ready
                // or an early return follows.
                configDataListView.Items.Clear();

                if (actualSlave.IsListRdy())
                {
                    // all read before..
                    List<ushort> idns = actualSlave.GetIDNList();

                    if (idns == null)
                    {
                        timerStopped = true;
                        return;
                    }


                    if (actualParamType == ParamFilter_Type.ParamTypeS21S22 || actualParamType == ParamFilter_Type.ParamTypeP145
                        || actualParamType == ParamFilter_Type.ParamTypeCommand)
                    {
                        if (this.stateMachineGetLists()) return;

                        idns = filteredIDNList;
                    }

                    // List.Sort sorts in place, so the list returned by GetIDNList or
                    // filteredIDNList is itself reordered.
                    if (showParamListSorted) { idns.Sort(); }

                    for (idnInd = 0; idnInd < idns.Count; idnInd++)
                    {
                        if (ApplyFilter(idns[idnInd], actualParamSet, actualParamType, actualParamGroup))
                        {
                            // Sub-items are added so that the indices up to 6 used below exist.
                            configDataListView.Items.Add(new DataListViewItem());
                            configDataListView.Items[rowInd].SubItems.Add("");
                            configDataListView.Items[rowInd].SubItems.Add("");
                            configDataListView.Items[rowInd].SubItems.Add("");
                            configDataListView.Items[rowInd].SubItems.Add("");
                            configDataListView.Items[rowInd].SubItems.Add("");
                            configDataListView.Items[rowInd].SubItems.Add("");
                            configDataListView.Items[rowInd].SubItems.Add("");

                            // since this control has no textchanged even and should be added to the base time very fast,'
                            // submitchanges only works besed on tag 
                            configDataListView.Items[rowInd].SubItems[0].Text = new tIDN(idns[idnInd]).IDN_txt;
                            configDataListView.Items[rowInd].SubItems[5].Text = idns[idnInd].ToString();
                            configDataListView.Items[rowInd].SubItems[4].Text = "-";
                            configDataListView.Items[rowInd].SubItems[6].Text = "";
                            configDataListView.Items[rowInd].Tag = 0;// nothing of the row has been read yet
                            rowInd++;
                        }
                    }

                    fillListRdy = true;

                    // Comments from the slave's commentList are shown for the current channel.
                    CommentDisplay(configDataListView, actSlRef.commentList, actualChannel);
                }

                configDataListView.InvalidateScrollbar(true);

                // The selection first goes to selectedMaxLine. It moves to selectedActLine only
                // when that line lies strictly inside the visible range.
                configDataListView.CurrentRowIndex = selectedMaxLine;
                // check may save memory loaded selectedAct_Line
                if ((configDataListView.VisibleItemsMin < selectedActLine) && (configDataListView.VisibleItemsMax > selectedActLine))
                    configDataListView.CurrentRowIndex = selectedActLine;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("ConfigurationView.configDataListView_CreateRows: " + ex);
            }
        }


        /// <summary>
        /// Set Style from AdditionalSetting form
        /// </summary>
        public void SetMyFormStyle()
        {
            // Layout is suspended until ResumeLayout, so the colour changes below are applied in
            // one layout pass.
            this.SuspendLayout();

            // local colors..............			
            configDataListView.SetColors(Display.ColorActiveCaptionText, Display.ColorActiveCaption, Display.ColorInactiveBack, Display.ColorActiveText, Display.ColorActiveBack, Display.ColorAlternateBack, Display.ColorActiveForm,
                Display.ColorActiveCaptionText, Display.ColorActiveCaption, Display.ColorActiveBorder, Display.ColorHeaderBorder, Display.ColorHeaderText, Display.ColorHeaderBack, Display.ColorAltHeaderBack);

            //nctButton color
            velretorButton_Export.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            // All five buttons get the same four colours.
            velretorButton_Import.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            velretorButton_AddToStartup.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            velretorButton_Advanced.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            velretorButton_Identify.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);

            // The check box and the filtered-list label take the control's own colours.
            checkBox_AutoRefresh.ForeColor = this.ForeColor;
            checkBox_AutoRefresh.BackColor = this.BackColor;

            velretorLabel_FilteredList.ForeColor = this.ForeColor;
            velretorLabel_FilteredList.BackColor = this.BackColor;
            //Show used Channel
            comboBox_Channel.ForeColor = Display.ColorEditText;
            // The channel combo box uses the edit text and edit background colours.
            comboBox_Channel.BackColor = Display.ColorEditBack;

            // Set main color
            this.ForeColor = this.ForeColor;
            this.BackColor = this.BackColor;

            this.ResumeLayout();
        }
    }
}
