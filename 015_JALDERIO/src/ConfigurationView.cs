/*
 * Reads, exports and imports the SoE parameter configuration of an EtherCAT slave for this view.
 * The three step functions stateMachineS18S19, stateMachineGetLists and stateMachineImport keep
 * their position in enum fields and return true while work remains, so each must be called
 * repeatedly until it returns false. exportStateMachine runs its own loop instead: it polls the
 * slave's upload state machine, marshals progress and messages onto the UI thread with Invoke, and
 * then writes the file. The methods share fields such as tPar, tString and timerStopped. The
 * s18List and s19List results filled by stateMachineS18S19 are later compared by
 * checkImportedStartup against imported startup commands.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.Security.Cryptography;
using static AlnoTo.Direct.EtherCAT.MailBox;
using TelmeDor;
using MiriRel;
using GalveNia;

namespace JALDERIO
{
    namespace ECAT
    {

        public partial class ConfigurationView : UserControl
        {
            /// <summary>
            /// States for stateMachineS18S19, which fetches the IDN lists held in parameters 18 and
            /// 19. stNop means idle or finished.
            /// </summary>
            enum GetS18S19
            {
                stNop,
                stChkS18S19,
                stChkS18Resp,
                stChkS19Req,
                stChkS19Resp
            }

            /// <summary>
            /// States for stateMachineGetLists: stStart resets the list index, stCheckLists issues
            /// a read, stWaitResp polls it, stGetNextList advances to the next entry, and stEnd
            /// merges the results.
            /// </summary>
            enum GetLists
            {
                stNop,
                stStart,
                stCheckLists,
                stWaitResp,
                stGetNextList,
                stEnd
            }

            /// <summary>
            /// States for stateMachineImport: wait for PreOp, push the parameters, poll the written
            /// parameters, then report completion.
            /// </summary>
            enum ImportStates
            {
                stNop,
                stWaitPreOp,
                stDoDownload,
                stChkDownload,
                stReady
            }

            public bool stopConfigWin()
            {
                return false;
            }

            public bool startConfigWin()
            {
                return false;
            }

            // Package Name    : ECAT
            // Class Name    : ConfigurationView
            // Method Name    : exportStateMachine
            // Discription    : this function export the actual IdN list of a SoE channel
            //                  and saves it as a file
            // Parameters : -
            //
            void exportStateMachine()
            {
                // Every exit, normal or by exception, clears the running flags, resets the
                // progress bar with -1 and calls resetBusyFlag, so that another export or upload
                // can start afterwards.
                try
                {
                    int lFiFoMailSoESendBufCount = -1;
                    MailSoE.uploadStates pUS1;

                    string exportMsg = "";

                    pUS1 = MailSoE.uploadStates.stIdle;
                    // uploadIsRunning is the loop condition below and is overwritten by each
                    // uploadStateMachine result. timerStopped stays true for the whole export.
                    uploadIsRunning = true;
                    exportIsRunning = true;
                    timerStopped = true;
                    // A false result from StartUploadStateMachine is treated as an export already
                    // in progress, which only produces a non-error message.
                    if (exportSlave.mailSoE.StartUploadStateMachine())
                    {
                        exportSlave.mailSoE.AddToErrorList(ZentaDex_Resource.PAR_MSG_EXPORTINPROGRESS);
                        // Polls the upload every 50 ms until uploadStateMachine returns false. The
                        // ref argument returns the send buffer count that drives the progress bar,
                        // and Invoke runs SetProgressBar on the control's UI thread.
                        while (uploadIsRunning == true)
                        {
                            uploadIsRunning = exportSlave.mailSoE.uploadStateMachine(ref lFiFoMailSoESendBufCount);
                            this.Invoke(new PBarDelegate(SetProgressBar), lFiFoMailSoESendBufCount);
                            Thread.Sleep(50);
                        }

                        uploadIsRunning = false;

                        // The final state and error text are read after the loop because the state
                        // decides which message follows.
                        pUS1 = exportSlave.mailSoE.GetUploadState;
                        exportMsg = exportSlave.mailSoE.GetUploadErrString;

                        // Copies the uploaded init commands, skipping every entry whose Index is
                        // 0x10B. Header and data lists are read with the same index i, so they
                        // must be the same length and in matching order, and the copies stay
                        // paired the same way.
                        if ((exportSlave.mailSoE.GetUploadInitCmdHeadList != null) &&
                            (exportSlave.mailSoE.GetUploadInitCmdDataList != null))
                        {
                            exportInitCmdHeaderList = new List<MBDataHeader>();

                            exportInitCmdDataList = new List<byte[]>();

                            for (int i = 0; i < exportSlave.mailSoE.GetUploadInitCmdHeadList.Count; i++)
                            {
                                if (exportSlave.mailSoE.GetUploadInitCmdHeadList[i].Index != 0x10B)
                                {
                                    exportInitCmdHeaderList.Add(exportSlave.mailSoE.GetUploadInitCmdHeadList[i]);
                                    exportInitCmdDataList.Add(exportSlave.mailSoE.GetUploadInitCmdDataList[i]);
                                }
                            }
                        }

                        // Only a complete upload writes a file. The SettingFlag bit selects the
                        // legacy writer, which returns true on success, or the current writer,
                        // which returns an empty string on success and error text otherwise.
                        if (pUS1 == MailSoE.uploadStates.stParGetComplete)
                        {
                            if ((SettingFlag & SettingFlags.exportLegacyTextFormat) == SettingFlags.exportLegacyTextFormat)
                            {
                                if (TextExportConfig_Legacy(exportFileName))
                                {
                                    this.Invoke(new MsgBoxDelegate(SetMessageBox), ZentaDex_Resource.SOE_MSG_EXPORT, false);
                                }
                                else
                                {
                                    this.Invoke(new MsgBoxDelegate(SetMessageBox), ZentaDex_Resource.SOE_ERR_EXPORT, true);
                                }
                            }
                            else
                            {
                                if ((tString = TextExportConfig(exportFileName, actualChannel)) == "")
                                {
                                    this.Invoke(new MsgBoxDelegate(SetMessageBox), ZentaDex_Resource.SOE_MSG_EXPORT, false);
                                }
                                else
                                {
                                    this.Invoke(new MsgBoxDelegate(SetMessageBox), ZentaDex_Resource.SOE_ERR_EXPORT, true);
                                }
                            }
                        }
                        else if (pUS1 == MailSoE.uploadStates.stParGetError)
                        {
                            // stParGetError shows the upload's own error text. Any other final
                            // state gets the fixed 0xC0F1 message.
                            this.Invoke(new MsgBoxDelegate(SetMessageBox), exportMsg, true);
                        }
                        else
                        {
                            this.Invoke(new MsgBoxDelegate(SetMessageBox), "Export error occured!" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0F1", true);
                        }
                    }
                    else
                    {
                        this.Invoke(new MsgBoxDelegate(SetMessageBox), "Export already running!", false);
                    }
                    // resetBusyFlag runs on every path after the start attempt, including the
                    // "already running" branch. A false result is reported as code 0xC0F4.
                    if (exportSlave.mailSoE.resetBusyFlag() == false)
                    {
                        this.Invoke(new MsgBoxDelegate(SetMessageBox), ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0F4", true);
                    }

                    this.Invoke(new PBarDelegate(SetProgressBar), -1);
                    exportIsRunning = false;
                    uploadIsRunning = false;
                    timerStopped = false;
                }
                catch (System.Exception e)
                {
                    // The cleanup mirrors the normal exit. The failure is logged to the slave's
                    // error list with code 0xC0F0 and shown with the exception message in a modal
                    // box.
                    this.Invoke(new PBarDelegate(SetProgressBar), -1);
                    exportIsRunning = false;
                    uploadIsRunning = false;
                    timerStopped = false;
                    if (exportSlave.mailSoE.resetBusyFlag() == false)
                    {
                        this.Invoke(new MsgBoxDelegate(SetMessageBox), ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0F4", true);
                    }
                    actualSlave.AddToErrorList(ZentaDex_Resource.SOE_ERR_EXPORT + " " + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0F0");
                    TelmeDor.VELRETORMessageBox.Show(
                        null,
                        "Export error occured:\n" + e.Message + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0F0",
                        TelmeDor.CommonText.TextError,
                        TelmeDor.VELRETORMessageBoxButtons.OK,
                        TelmeDor.VELRETORMessageBoxIcon.Error,
                        TelmeDor.VELRETORMessageBoxDefaultButton.Button1);
                }
            }

            /// <summary>
            /// Blanks the value column (sub-item 2) and range column (sub-item 4) of every row. It
            /// clears only the outOfRange bit of the row's ConfigViewRowInfo tag, so a tag holding
            /// outOfRange plus another flag keeps just the other flag.
            /// </summary>
            public void refreshValues()
            {
                // Any exception is swallowed, so once one row fails, for example a row with fewer
                // than five sub-items, the rows after it stay unchanged.
                try
                {
                    if (configDataListView != null)
                    {
                        foreach (TelmeDor.DataListViewItem item in configDataListView.Items)
                        {
                            item.SubItems[2].Text = "";                 // Value
                            item.SubItems[4].Text = "";                 // range
                            item.Tag = (ConfigViewRowInfo)item.Tag & ~ConfigViewRowInfo.outOfRange;  // out of range
                        }
                    }
                }
                catch
                {
                }
            }

            // Package Name    : ECAT
            // Class Name      : ConfigurationView
            // Method Name     : applySoEChannel
            // Discription     : selects the actual SoE channel of the slave
            // Parameters      : -
            //
            private void applySoEChannel()
            {
                // Channel 0 and a hidden combo box are the defaults. They stay in place when the
                // slave has one channel or reports an invalid channel index.
                actualChannel = 0;
                
                comboBox_Channel.Visible = false;
                // The combo box appears only for more than one channel and only if the drive's
                // current number is below the channel count. Entries are labelled by letter, so
                // three channels give A, B and C, and the current number preselects its entry.
                if (actSlRef.SoEChannelCount > 1)
                {
                    if (actSlRef.mailSoE.GetActDriveNo < actSlRef.SoEChannelCount)
                    {
                        actualChannel = actSlRef.mailSoE.GetActDriveNo;
                        comboBox_Channel.Visible = true;
                        comboBox_Channel.Items.Clear();
                        for (int i = 0; i < actSlRef.SoEChannelCount; i++)
                        {
                            comboBox_Channel.Items.Add(ZentaDex_Resource.PAR_SOECHANNEL + ": " + ((char)('A' + i)));
                        }
                        comboBox_Channel.SelectedIndex = actualChannel;
                    }
                    else
                    {
                        // timerStopped is held true while the modal error box is open and is
                        // cleared once it closes.
                        timerStopped = true;
                        TelmeDor.VELRETORMessageBox.Show(
                            null,
                            "Invalid SoE channel index!\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC108",
                            TelmeDor.CommonText.TextError,
                            TelmeDor.VELRETORMessageBoxButtons.OK,
                            TelmeDor.VELRETORMessageBoxIcon.Error,
                            TelmeDor.VELRETORMessageBoxDefaultButton.Button1);
                        timerStopped = false;
                    }
                }
            }

            /// <summary>
            /// Plain accessor over preOpRequest with no checks.
            /// </summary>
            public bool PreOpReq
            {
                set { preOpRequest = value; }
                get { return preOpRequest; }
            }

            /// <summary>
            /// Advances one step per call. It returns true while a request is outstanding or
            /// another step follows, and false once it is back at stNop. Results land in s18List
            /// and s19List, and a list stays unchanged when its read fails.
            /// </summary>
            private bool stateMachineS18S19()
            {
                switch (stGetS18S19)
                {
                    case GetS18S19.stNop:
                        return false;
                    case GetS18S19.stChkS18S19:
                        // Only slaves with vendor id 1326 are handled. Any other slave ends the
                        // machine at once.
                        if (actSlRef.vendId != 1326u)
                        {
                            stGetS18S19 = GetS18S19.stNop;
                            return false;
                        }

                        // Until the slave's IDN list is ready, each call runs CheckListTimeout and
                        // stays in this state.
                        if (actualSlave.IsListRdy())
                        {
                            // Ends when neither 18 nor 19 appears among the slave's IDNs.
                            if (!actualSlave.GetIDNList().Contains(18) &&
                                !actualSlave.GetIDNList().Contains(19))
                            {
                                stGetS18S19 = GetS18S19.stNop;
                                return false;
                            }

                            // If both the value and attribute of 18 are already held, the cached
                            // list is used with no request. Otherwise both flags are cleared and
                            // the state is reset to Stat_Init, so the response check below only
                            // sees the result of the new request, which asks for both.
                            if (actualSlave.GetSoEPar(18, ref tPar))
                            {
                                if (((tPar.AttrRdy & (attrReq.Value)) == attrReq.Value) &&
                                    ((tPar.AttrRdy & (attrReq.Attribute)) == attrReq.Attribute))
                                {
                                    s18List = tPar.GetIDNList();
                                }
                                else
                                {
                                    tPar.AttrRdy &= ~(attrReq.Value);
                                    tPar.AttrRdy &= ~(attrReq.Attribute);
                                    tPar.ChangeCommunicationState(commStat.Stat_Init);
                                    actualSlave.NewAskReq(18, attrReq.Attribute | attrReq.Value, false);
                                    stGetS18S19 = GetS18S19.stChkS18Resp;
                                    return true;
                                }
                            }

                            // Reached when 18 was already cached or is unknown to GetSoEPar. 19 is
                            // read next only if the slave lists it.
                            if (actualSlave.GetIDNList().Contains(19))
                            {
                                stGetS18S19 = GetS18S19.stChkS19Req;
                                return true;
                            }

                            stGetS18S19 = GetS18S19.stNop;
                            return false;
                        }
                        else
                        {
                            CheckListTimeout();
                            return true;
                        }
                    case GetS18S19.stChkS18Resp:
                        // Waits until 18 ends in Stat_OK or Stat_Error. An error still moves on to
                        // 19, and the list is taken only on Stat_OK with the value flag set.
                        if (actualSlave.GetSoEPar(18, ref tPar))
                        {
                            if (tPar.CommunicationState == commStat.Stat_OK ||
                                tPar.CommunicationState == commStat.Stat_Error)
                            {
                                if (tPar.CommunicationState == commStat.Stat_OK &&
                                    (tPar.AttrRdy & attrReq.Value) == attrReq.Value)
                                {
                                    s18List = tPar.GetIDNList();
                                }

                                if (actualSlave.GetIDNList().Contains(19))
                                {
                                    stGetS18S19 = GetS18S19.stChkS19Req;
                                    return true;
                                }

                                stGetS18S19 = GetS18S19.stNop;
                                return false;
                            }

                            return true;
                        }

                        // If GetSoEPar cannot find 18 at this point, the machine stops without
                        // reading 19.
                        stGetS18S19 = GetS18S19.stNop;
                        return false;
                    case GetS18S19.stChkS19Req:
                        // Same cache-or-request step as for 18. The machine ends at once when 19
                        // is already held.
                        if (actualSlave.GetSoEPar(19, ref tPar))
                        {
                            if (((tPar.AttrRdy & (attrReq.Value)) == attrReq.Value) &&
                                ((tPar.AttrRdy & (attrReq.Attribute)) == attrReq.Attribute))
                            {
                                s19List = tPar.GetIDNList();
                                stGetS18S19 = GetS18S19.stNop;
                                return false;
                            }
                            else
                            {
                                tPar.AttrRdy &= ~(attrReq.Value);
                                tPar.AttrRdy &= ~(attrReq.Attribute);
                                tPar.ChangeCommunicationState(commStat.Stat_Init);
                                actualSlave.NewAskReq(19, attrReq.Attribute | attrReq.Value, false);
                                stGetS18S19 = GetS18S19.stChkS19Resp;
                                return true;
                            }
                        }

                        stGetS18S19 = GetS18S19.stNop;
                        return false;
                    case GetS18S19.stChkS19Resp:
                        // Same wait as for 18, except that either finished state ends the machine.
                        if (actualSlave.GetSoEPar(19, ref tPar))
                        {
                            if (tPar.CommunicationState == commStat.Stat_OK ||
                                tPar.CommunicationState == commStat.Stat_Error)
                            {
                                if (tPar.CommunicationState == commStat.Stat_OK &&
                                    (tPar.AttrRdy & attrReq.Value) == attrReq.Value)
                                {
                                    s19List = tPar.GetIDNList();
                                }

                                stGetS18S19 = GetS18S19.stNop;
                                return false;
                            }

                            return true;
                        }

                        stGetS18S19 = GetS18S19.stNop;
                        return false;
                    default:
                        break;
                }
                return false;
            }

            /// <summary>
            /// Reads the value of each parameter number in getParList in order, one request at a
            /// time, then merges their IDN lists into filteredIDNList. It returns false only when
            /// idle or after stEnd.
            /// </summary>
            private bool stateMachineGetLists()
            {
                switch(stGetLists)
                {
                    case GetLists.stNop:
                        return false;
                    case GetLists.stStart:
                        // actParList indexes getParList and is reset for every run.
                        actParList = 0;
                        stGetLists = GetLists.stCheckLists;
                        return true;
                    case GetLists.stCheckLists:
                        // Clearing the value flag forces a fresh read. An entry left in Stat_Error
                        // is returned to Stat_Init first. The return value of GetData is not
                        // checked here; the same call is repeated in stWaitResp until it returns
                        // true.
                        if (actualSlave.GetSoEPar(getParList[actParList], ref tPar))
                        {
                            tPar.AttrRdy &= ~(attrReq.Value);
                            if (tPar.CommunicationState == commStat.Stat_Error)
                            {
                                tPar.ChangeCommunicationState(commStat.Stat_Init);
                            }
                            actualSlave.GetData(getParList[actParList], attrReq.Value, ref tString, ref actCommState);
                            stGetLists = GetLists.stWaitResp;
                            return true;
                        }
                        // An entry unknown to GetSoEPar stops the loop, skips the remaining
                        // entries and goes straight to merging.
                        stGetLists = GetLists.stEnd;
                        return true;
                    case GetLists.stWaitResp:
                        // Polls with the same GetData call and moves on only once it reports true.
                        if(actualSlave.GetData(getParList[actParList], attrReq.Value, ref tString, ref actCommState))
                        {
                            stGetLists = GetLists.stGetNextList;
                        }
                        return true;
                    case GetLists.stGetNextList:
                        // With three entries, actParList goes 0, 1, 2, and the third advance
                        // reaches 3 and ends the loop.
                        actParList++;
                        if (actParList < getParList.Count)
                        {
                            stGetLists = GetLists.stCheckLists;
                        }
                        else
                        {
                            stGetLists = GetLists.stEnd;
                        }
                        return true;
                    case GetLists.stEnd:
                        // A new list is built on every run. Only entries with the value flag set
                        // and a non-null IDN list contribute, appended in getParList order with
                        // duplicates kept.
                        filteredIDNList = new List<UInt16>();
                        foreach (UInt16 list in getParList)
                        {
                            if (actualSlave.GetSoEPar(list, ref tPar))
                            {
                                if ((tPar.AttrRdy & attrReq.Value) == attrReq.Value)
                                {
                                    if (tPar.GetIDNList() != null)
                                    {
                                        filteredIDNList.AddRange(tPar.GetIDNList());
                                    }
                                }
                            }
                        }
                        stGetLists = GetLists.stNop;
                        return false;
                    default:
                        break;
                }
                return false;
            }

            /// <summary>
            /// For each IDN in s18List and s19List, finds the first imported header with that
            /// Index. It records the IDN if no header exists, or if the header's ExtraFlag masked
            /// with 0x1E differs from the value expected for its list: 0x0C for 18 and 0x16 for 19.
            /// ExtraFlag 0x0D masks to 0x0C and passes for 18, while 0x16 fails there with
            /// "Transition error!". Null lists are skipped and any exception is dropped.
            /// </summary>
            private void checkImportedStartup(List<MBDataHeader> importedHeaders)
            {
                try
                {
                    if (importedHeaders != null)
                    {
                        if (importedHeaders != null)
                        {
                            List<string> missingIdns = new List<string>();

                            if (s18List != null)
                            {
                                foreach (var rIdn in s18List)
                                {
                                    int idx = importedHeaders.FindIndex(lInitCmd => lInitCmd.Index == rIdn);
                                    if (idx < 0)
                                    {
                                        missingIdns.Add(new tIDN(rIdn).IDN_txt);
                                    }
                                    else if ((importedHeaders[idx].ExtraFlag & 0x1E) != 0x0C)
                                    {
                                        missingIdns.Add(new tIDN(rIdn).IDN_txt + "  Transition error!");
                                    }
                                }
                            }

                            if (s19List != null)
                            {
                                foreach (var rIdn in s19List)
                                {
                                    int idx = importedHeaders.FindIndex(lInitCmd => lInitCmd.Index == rIdn);
                                    if (idx < 0)
                                    {
                                        missingIdns.Add(new tIDN(rIdn).IDN_txt);
                                    }
                                    else if ((importedHeaders[idx].ExtraFlag & 0x1E) != 0x16)
                                    {
                                        missingIdns.Add(new tIDN(rIdn).IDN_txt + "  Transition error!");
                                    }
                                }
                            }

                            if (missingIdns.Count != 0)
                            {
                                int messageMaxCount = 0;
                                string temp = "";
                                // Lists at most ten entries, adds "..." when more exist and shows
                                // the full count in parentheses. For example, 13 missing IDNs show
                                // (13), the first ten, then "...".
                                while (messageMaxCount < 10 && messageMaxCount < missingIdns.Count)
                                {
                                    temp += "\n" + missingIdns[messageMaxCount++];
                                }
                                if (messageMaxCount < missingIdns.Count)
                                {
                                    temp += "\n...";
                                }
                                TelmeDor.VELRETORMessageBox.Show(
                                    null,
                                    string.Format(ZentaDex_Resource.PAR_MSG_SOEMISSINGIDN, "\n") + " (" + missingIdns.Count.ToString() + ")\n" + temp,
                                    TelmeDor.CommonText.TextWarning,
                                    TelmeDor.VELRETORMessageBoxButtons.OK,
                                    TelmeDor.VELRETORMessageBoxIcon.None,
                                    TelmeDor.VELRETORMessageBoxDefaultButton.Button1);
                            }
                        }
                    }
                }
                catch
                {
                    // no operation!
                }
            }

            public static void CommentMerge(
                List<string> existingSlaveComment,
                List<string> newImportedComment)
            {
            }

            /// <summary>
            /// One step per call. It returns true while the import is still running and false when
            /// idle, cancelled, failed or finished. paramListFromImport is pushed to actualSlave,
            /// and checkParList then tracks each written parameter.
            /// </summary>
            private bool stateMachineImport()
            {
                switch (importState)
                {
                    case ImportStates.stNop:
                        return false;
                    case ImportStates.stWaitPreOp:
                        // Moves on as soon as the PreOp bit is set in the slave's AL state.
                        if ((actSlRef.ALstate & tALStatus.PreOp) == tALStatus.PreOp)
                        {
                            importState = ImportStates.stDoDownload;
                            return true;
                        }
                        // tryCount rises by one per call and, before the increment, is multiplied
                        // by 100 and compared with the slave's PreOp time. With PreOp 3000 the
                        // question appears on the call where tryCount is 31. Yes downloads anyway;
                        // No stops and logs the completion text.
                        if (actSlRef.time.PreOp < (100 * tryCount++))
                        {
                            timerStopped = true;
                            if (
                                TelmeDor.VELRETORMessageBox.Show(
                                null,
                                string.Format(ZentaDex_Resource.PAR_MSG_IMPORTPREOPFAILED, "\n"),
                                TelmeDor.CommonText.TextQuestion,
                                TelmeDor.VELRETORMessageBoxButtons.YesNo,
                                TelmeDor.VELRETORMessageBoxIcon.Question,
                                TelmeDor.VELRETORMessageBoxDefaultButton.Button1) == TelmeDor.VELRETORDialogResult.Yes)
                            {
                                importState = ImportStates.stDoDownload;
                                timerStopped = false;
                                return true;
                            }
                            else
                            {
                                importState = ImportStates.stNop;
                                timerStopped = false;
                                actualSlave.AddToErrorList(ZentaDex_Resource.SOE_MSG_IMPORTCOMPLETE);
                                return false;
                            }
                        }
                        else
                            return true;
                    case ImportStates.stDoDownload:
                        // The state is set to stNop before pushing, so a failed push leaves the
                        // machine idle. On success the progress bar starts at 0 and tryCount is
                        // reset for the download timeout.
                        importState = ImportStates.stNop;
                        timerStopped = true;
                        if (PushSoEParamsToDevice(paramListFromImport, actualSlave, ref checkParList))
                        {
                            configProgressBar1.Value = 0;
                            configProgressBar1.Visible = true;
                            importState = ImportStates.stChkDownload;
                            tryCount = 0;
                            timerStopped = false;
                        }
                        else
                        {
                            actualSlave.AddToErrorList(ZentaDex_Resource.SOE_MSG_IMPORTCOMPLETE);
                            importState = ImportStates.stNop;
                            timerStopped = false;
                            return false;
                        }
                        return true;
                    case ImportStates.stChkDownload:
                        // An entry counts as finished once it reports Stat_OK or Stat_Error. The
                        // bar shows the finished share: 3 of 8 gives 37.5, truncated to 37.
                        if (checkParList.Count > 0)
                        {
                            int crossCount = 0;
                            foreach (var item in checkParList)
                            {
                                if (item.CommunicationState == commStat.Stat_OK ||
                                    item.CommunicationState == commStat.Stat_Error)
                                {
                                    crossCount++;
                                }
                            }

                            configProgressBar1.Value = (int)(100.0 * crossCount / checkParList.Count);

                            if (crossCount == checkParList.Count)
                            {
                                importState = ImportStates.stReady;
                            }
                            else
                            {
                                // Counting from 0, the product first exceeds 15000 when tryCount
                                // is 151, so the timeout fires on the 152nd incomplete poll and
                                // logs both messages.
                                if ((100 * tryCount++) > 15000)
                                {
                                    configProgressBar1.Visible = false;
                                    timerStopped = false;
                                    actualSlave.AddToErrorList("Parameter download timeout expired!");
                                    actualSlave.AddToErrorList(ZentaDex_Resource.SOE_MSG_IMPORTCOMPLETE);
                                    return false;
                                }
                            }
                            return true;
                        }
                        else
                        {
                            // An empty checkParList only refreshes the view and returns false.
                            refreshValues();
                            return false;
                        }
                    case ImportStates.stReady:
                        // On completion the values are refreshed and the completion message is
                        // posted through CMessages for this slave using physNum + 1. It is also
                        // shown in a box and logged, and the progress bar is hidden.
                        timerStopped = true;
                        refreshValues();
                        CMessages.SetMsgFromCSharp(
                            0, 9, 0xA6, actSlRef.physNum + 1, 0, 0, 0.0,
                            ZentaDex_Resource.SOE_MSG_IMPORTCOMPLETE);
                        TelmeDor.VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_MSG_IMPORTCOMPLETE);
                        actualSlave.AddToErrorList(ZentaDex_Resource.SOE_MSG_IMPORTCOMPLETE);

                        configProgressBar1.Visible = false;
                        timerStopped = false;
                        return false;
                    default:
                        break;
                }

                return false;
            }

            /// <summary>
            /// Does nothing when the slave is disconnected, when checkCurrentProgresses returns
            /// true, or when the identify button is hidden.
            /// </summary>
            private void nctButton_Identify_Click(object sender, EventArgs e)
            {
                if (!actSlRef.Connected)
                {
                    return;
                }
                
                if (checkCurrentProgresses())
                {
                    return;
                }

                if (velretorButton_Identify.Visible)
                {
                    // Only vendor id 1326 is supported. The DriveClick instance is created on
                    // first use and reused for later clicks. An empty string from Init sets
                    // driveClickInProgress, and any other text is shown as the error.
                    if (actSlRef.vendId == 1326u)
                    {
                        if (driveClick == null)
                        {
                            driveClick = new DriveClick();
                        }
                        if ((tString = driveClick.Init(actSlRef)) == "")
                        {
                            driveClickInProgress = true;
                        }
                        else
                        {
                            TelmeDor.VELRETORMessageBox.Show(
                                null,
                                tString,
                                TelmeDor.CommonText.TextError,
                                TelmeDor.VELRETORMessageBoxButtons.OK,
                                TelmeDor.VELRETORMessageBoxIcon.Error,
                                TelmeDor.VELRETORMessageBoxDefaultButton.Button1);
                        }
                    }
                    else
                    {
                        // Any other vendor gets an information box and no state change.
                        TelmeDor.VELRETORMessageBox.Show(
                            null,
                            "This function applicable only on Northwind servo drives!",
                            "Info",
                            TelmeDor.VELRETORMessageBoxButtons.OK,
                            TelmeDor.VELRETORMessageBoxIcon.Information,
                            TelmeDor.VELRETORMessageBoxDefaultButton.Button1);
                    }
                }                
            }

            /// <summary> 
            /// Clean up any resources being used.
            /// </summary> 
            protected override void Dispose(bool disposing)
            {
                // The designer components container is disposed only on explicit disposal, and the
                // base control then releases its own resources.
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
        }
    }
}
