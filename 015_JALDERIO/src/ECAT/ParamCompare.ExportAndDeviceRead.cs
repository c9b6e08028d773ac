/*
 * Handles three jobs for the comparison form: exporting the loaded parameter set to a file,
 * reading a parameter set from the EtherCAT slave selected in the tree into panel A or B, and
 * copying settings and parameters between the two panels. The read button takes the slave's SoE
 * mailbox busy flag on the UI thread and then starts getDataFromDevice on a worker thread. That
 * thread polls the upload state machine and passes progress, messages and the final refresh back
 * through Invoke. isRunning and terminatThread are the state shared between the UI and that
 * worker, and OnClosing sets terminatThread to stop it. Export reads only the _Temp fields, so
 * they must be filled before TextExport runs; the copy handler is the shown place that fills them.
 */
#region using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;

using static AlnoTo.Direct.EtherCAT.MailBox;

using CalraDor;
using TelmeDor;
using MiriRel;
using GalveNia;

#endregion

namespace JALDERIO.ECAT
{
	public partial class ParamCompare : TouchRealForm
	{
        #region --- Text export option ---

        /// <summary>
        /// Asks for a target file and writes the _Temp parameter set in one of three forms. The
        /// checkBox_ExportTwinCATFormat XML form is for SoE only and returns without taking the
        /// other paths. Otherwise the legacy SoE text form or the current SoE or CoE text form is
        /// used, chosen by the bits in mailProt_Temp. Any exception, including a duplicate CoE
        /// index, ends in the 0xC0B2 message.
        /// </summary>
        private void TextExport()
        {
            try
            {
                // error is set by the legacy save or through the CoE writer's ref argument;
                // errString receives message text from the current-format writers, and an empty
                // string means success.
                bool error = false;
                string errString = "";
                // Keyed by object index, so the CoE writer gets the objects sorted by index;
                // SortedList.Add throws on a second object with the same index, which lands in the
                // catch below.
                SortedList<ushort, tCoESDO> exportCSDO = new SortedList<ushort, tCoESDO>();
                List<tSoEParam> exportSoE = new List<tSoEParam>();

                FileDialogSaveNew saveDialog = new FileDialogSaveNew();
                saveDialog.Filter = "(*.par)|*.par";
                if (saveDialog.ShowDialog() == DialogResult.OK)
                {
                    // This choice overrides the protocol switch further down: after its own
                    // messages it returns, so no text file is written.
                    if (checkBox_ExportTwinCATFormat.Checked)
                    {
                        if ((mailProt_Temp & MailProt.SOE) == MailProt.SOE)
                        {
                            if (VELRETORMessageBox.Show(null, "TwinCAT export format is selected!\n" + CommonText.TextContinue,
								CommonText.TextQuestion, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Warning) == VELRETORDialogResult.Yes)
                            {
                                // The S15/S16/S24 check box is passed as exportFixedInitCmds, so
                                // init commands whose ExtraFlag has bit 0 set are written only
                                // when it is ticked.
                                String msg = ExportSoE_InitCmd2XML(saveDialog.FileName, paramObjList_Temp, initCmdDatas_Temp, initCmdHeads_Temp,
                                    checkBox_ExportS15S16S24.Checked, true);
                                if (msg == "")
                                    VELRETORMessageBox.Show(null, "Export was successful!", "Info", VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Information);
                                else
                                    VELRETORMessageBox.Show(null, "Error occured during export!\n" + msg, CommonText.TextError + "!", VELRETORMessageBoxButtons.OK,
										VELRETORMessageBoxIcon.Warning);
                            }
                        }
                        else
                            VELRETORMessageBox.Show(null, "TwinCAT export format is selected!\nThis applicable only on SoE devices!", CommonText.TextWarning + "!",
								VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Warning);
                        return;
                    }

                    // Copies the header lines except the last, then adds an export time stamp that
                    // quotes the last one; for example ["Name: X", "ONLINE"] becomes ["Name: X",
                    // "Date of export: <now> (ONLINE)"]. An empty fileInfo_Temp gives an empty
                    // header.
                    List<string> tempFileInfo = new List<string>();
                    for (int i = 0; i < fileInfo_Temp.Count - 1; i++)
                        tempFileInfo.Add(fileInfo_Temp[i]);
                    if (fileInfo_Temp.Count > 0)
                        tempFileInfo.Add("Date of export: " + DateTime.Now + " (" + fileInfo_Temp[fileInfo_Temp.Count - 1] + ")");

                    // SoE is tested first, so a value with both the SoE and CoE bits set is
                    // exported as SoE.
                    if ((mailProt_Temp & MailProt.SOE) == MailProt.SOE)
                    {
                        // The cast expects every entry of paramObjList_Temp to be a tSoEParam; any
                        // other entry throws InvalidCastException into the catch.
                        foreach (Object item in paramObjList_Temp)
                            exportSoE.Add((tSoEParam)item);

                        if (checkBox_ExportSoEOldFormat.Checked)
                        {
                            // Answering No cancels the export after the file name was chosen, and
                            // nothing is written.
                            if (VELRETORMessageBox.Show(null, ZentaDex_Resource.ADVSETTING_EXPORTOLDSOE + "\n" + CommonText.TextContinue,
								CommonText.TextWarning + "!", VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Warning) == VELRETORDialogResult.No)
                                return;
                            // SaveLegacySoEParamFile shows its own error box when it fails, so a
                            // failed legacy save produces that box and then the generic one below.
                            error = !SaveLegacySoEParamFile(saveDialog.FileName, tempFileInfo, exportSoE);
                        }
                        else
                            errString = MailSoE.TextFileSave(saveDialog.FileName, tempFileInfo, fileComment_Temp, exportSoE, true, -1,
                                initCmdHeads_Temp, initCmdDatas_Temp);
                    }
                    else if ((mailProt_Temp & MailProt.COE) == MailProt.COE)
                    {
                        foreach (Object item in paramObjList_Temp)
                        {
                            tCoESDO csItem = (tCoESDO)item;
                            exportCSDO.Add(csItem.Index, csItem);
                        }
                        errString = ConfigurationViewCoE.TextFileWrite(saveDialog.FileName, tempFileInfo, fileComment_Temp,
                            exportCSDO, ref error, initCmdDatas_Temp, initCmdHeads_Temp, false);
                    }
                    else
                    {
                        // Reached when mailProt_Temp has neither the SoE nor the CoE bit; no
                        // writer is called.
                        VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_ERR_EXPORT + "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0B1",
							CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error);
                    }

                    if (error)
                        VELRETORMessageBox.Show("An error occured during export!");

                    if (errString != "")
                        VELRETORMessageBox.Show(null, errString + "\n" + ZentaDex_Resource.SOE_ERR_EXPORT, CommonText.TextError, VELRETORMessageBoxButtons.OK,
							VELRETORMessageBoxIcon.Error);
                    else
                        VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_MSG_EXPORT, CommonText.TextWarning, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Information);
                }
            }
            catch
            {
                // Any exception from the dialog, the casts or the writers is reported with code
                // 0xC0B2.
                VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_ERR_EXPORT + "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0B2",
					CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error);
                return;
            }
        }

        #endregion

        #region --- General message handler for progressbar ---

        /// <summary>
        /// Starts reading parameters from the slave selected in etherCatTreeView into the panel
        /// named by the pressed button. The slave's SoE mailbox busy flag is taken before the
        /// confirmation dialogs, so each way out before the thread starts must call resetBusyFlag.
        /// Once the thread has started, getDataFromDevice releases the flag.
        /// </summary>
        private void nctButton_GetParFromDevice_Click(object sender, EventArgs e)
        {
            // Blocks a second read while getDataFromDevice is still running.
            if (isRunning)
            {
                VELRETORMessageBox.Show(null, "Progress is running!", CommonText.TextWarning, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Warning);
                return;
            }

            try
            {
                if (etherCatTreeView != null && etherCatTreeView.SelectedNode != null)
                {
                    // The node's Tag is cast to Slave; a Tag of another type throws and ends in
                    // the 0xC110 message, while a null Tag reaches the 'no slave selected' branch.
                    selSlave = (Slave)etherCatTreeView.SelectedNode.Tag;
                    if (selSlave != null && selSlave.mailSoE != null)
                    {
                        if (!isRunning)
                        {
                            // setBusyFlag returns false when the mailbox is already in use; then
                            // 'MailSoE is busy!' is shown, followed by the message after this
                            // block.
                            if (selSlave.mailSoE.setBusyFlag())
                            {
                                // A connected slave gives its parameters and startup list; an
                                // unconnected one gives only its startup list, and
                                // getDataFromDevice then leaves the parameter list empty.
                                if (selSlave.Connected)
                                {
                                    if (VELRETORMessageBox.Show(null, "Would you like to take data from the device:\n'" +
                                        selSlave.name + "' ?\n(Vendor: 0x" + selSlave.vendId.ToString("X") + ", product code: 0x" +
                                        selSlave.prodCode.ToString("X") + ", revision: 0x" + selSlave.revNum.ToString("X") + ", serial: " +
										selSlave.serNum.ToString() + ")", CommonText.TextQuestion, VELRETORMessageBoxButtons.YesNo,
										VELRETORMessageBoxIcon.Question) != VELRETORDialogResult.Yes)
                                    {
                                        selSlave.mailSoE.resetBusyFlag();
                                        return;
                                    }
                                }
                                else if (VELRETORMessageBox.Show(null, "Device is not connected! You can take only the startup list.\n" +
                                    "Would you like to take the startup list from the device:\n'" +
                                    selSlave.name + "' ?\n(Vendor: 0x" + selSlave.vendId.ToString("X") +
									", product code: 0x" + selSlave.prodCode.ToString("X") + ", revision: 0x" + selSlave.revNum.ToString("X") +
									", serial: " + selSlave.serNum.ToString() + ")", CommonText.TextQuestion, VELRETORMessageBoxButtons.YesNo,
									VELRETORMessageBoxIcon.Question) != VELRETORDialogResult.Yes)
                                {
                                    selSlave.mailSoE.resetBusyFlag();
                                    return;
                                }
                                // A button whose Name ends in 'A' fills panel A; every other
                                // sender fills panel B.
                                getParamPanelLetter = ((VELRETORButton)sender).Name.EndsWith("A") ? 'A' : 'B';
                                // With Maximum 101, SetProgressBar accepts values from 0 to 101;
                                // anything larger throws inside it and is swallowed.
                                pBar_Upload.Maximum = 101;
                                // Cleared before the start so that a value left true earlier does
                                // not end the new thread's loop at its first check.
                                terminatThread = false;
                                getParamThread = new Thread(getDataFromDevice);
                                getParamThread.Name = "getDataFromDeviceThread";
                                // The return keeps the trailing 'Process is running!' message from
                                // showing after a successful start.
                                getParamThread.Start();
                                return;
                            }
                            else
                                VELRETORMessageBox.Show(null, "MailSoE is busy!", CommonText.TextWarning, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Warning);
                        }
                        VELRETORMessageBox.Show(null, "Process is running!", CommonText.TextWarning, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Warning);
                    }
                    else
                        VELRETORMessageBox.Show(null, "Error! There is no slave selected,\nor not SoE device!", CommonText.TextError, VELRETORMessageBoxButtons.OK,
					        VELRETORMessageBoxIcon.Error);
                }
            }
            catch
            {
                VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC110\nThere is no slave selected,\nor not SoE device!",
					CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Asks for confirmation and, on Yes, rebuilds fileInfo_Temp with the selected slave's
        /// identity lines, each number written in decimal and hex. It returns false when there is
        /// no slave or SoE mailbox, or when the user declines.
        /// </summary>
        private bool getDataFromDevice_XXX()
        {
            if (selSlave != null && selSlave.mailSoE != null)
            {
                if (VELRETORMessageBox.Show(null, "Take data from the device: '" + selSlave.name + "'?\n(Vendor: 0x" + selSlave.vendId.ToString("X") + ", product code: 0x" +
                    selSlave.prodCode.ToString("X") + ", revision: 0x" + selSlave.revNum.ToString("X") + ", serial: " + selSlave.serNum.ToString() + ")",
					CommonText.TextQuestion, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Question) == VELRETORDialogResult.Yes)
                {
                    fileInfo_Temp = new List<string>();
                    fileInfo_Temp.Add("CNC control connected device!");
                    fileInfo_Temp.Add("Name: " + selSlave.name);
                    fileInfo_Temp.Add("VendorID: " + selSlave.vendId + " (0x" + selSlave.vendId.ToString("X") + ")");
                    fileInfo_Temp.Add("Product Code: " + selSlave.prodCode + " (0x" + selSlave.prodCode.ToString("X") + ")");
                    fileInfo_Temp.Add("Revision Number: " + selSlave.revNum + " (0x" + selSlave.revNum.ToString("X") + ")");
                    fileInfo_Temp.Add("Serial Number: " + selSlave.serNum + " (0x" + selSlave.serNum.ToString("X") + ")");
                    return true;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Runs on getParamThread. It keeps isRunning true while uploadStateMachine reports more
        /// work, then stores the finished upload into panel A or B according to
        /// getParamPanelLetter. It also releases the mailbox busy flag taken by the click handler.
        /// Every access to controls goes through this.Invoke because this method runs off the UI
        /// thread.
        /// </summary>
        private void getDataFromDevice()
        {
            try
            {
                // -1 is the value SetProgressBar treats as hide, so the bar stays hidden until the
                // state machine reports progress.
                int pbarValue = -1;
                MailSoE.uploadStates state = MailSoE.uploadStates.stIdle;
                String errString = "";
                // Set on this thread; the read and copy handlers check it to refuse a second
                // operation.
                isRunning = true;

                // A false return from StartUploadStateMachine is reported as 0xC0F6 'MailBox is
                // busy!'.
                if (selSlave.mailSoE.StartUploadStateMachine())
                {
                    // The loop ends when uploadStateMachine returns false or OnClosing sets
                    // terminatThread. The 50 ms sleep sets the polling rate, and each pass shows
                    // pbarValue, which the state machine updates through ref.
                    while (isRunning && !terminatThread)
                    {
                        isRunning = selSlave.mailSoE.uploadStateMachine(ref pbarValue);
                        this.Invoke(new PBarDelegate(SetProgressBar), pbarValue);
                        Thread.Sleep(50);
                    }

                    // After a close request the thread returns at once, without the message boxes,
                    // the refresh or the busy-flag reset below; OnClosing has already reset the
                    // flag and isRunning.
                    if (terminatThread)
                        return;

                    state = selSlave.mailSoE.GetUploadState;
                    errString = selSlave.mailSoE.GetUploadErrString;

                    if (state == MailSoE.uploadStates.stParGetComplete)
                    {
                        // Short-circuit: for an unconnected slave the parameter list is not cloned
                        // and becomes an empty list. For a connected slave, a null result from
                        // CloneAndConvertToObjList leads to the 0xC0F5 message.
                        if (selSlave.Connected == false || (paramObjList_Temp = CloneAndConvertToObjList(selSlave.mailSoE.GetParamList)) != null)
                        {
                            if (selSlave.Connected == false)
                                paramObjList_Temp = new List<object>();
                            this.Invoke(new MsgBoxDelegate(SetMessageBox), "Upload OK", false);
                            // 65 is the character code of 'A', so drive number 0 gives 'Ch:A' and
                            // 1 gives 'Ch:B'.
                            String deviceIdentifier = "ONLINE, SoE Ch:" + ((char)(65 + selSlave.mailSoE.GetActDriveNo)).ToString()
                                + ", V: 0x" + selSlave.vendId.ToString("X") + ", P: 0x" + selSlave.prodCode.ToString("X") +
                                ", R: 0x" + selSlave.revNum.ToString("X") + ", S: " + selSlave.serNum.ToString();

                            // Both branches fill the same set of fields and set listsOk last; the
                            // copy handler needs listsOk_A and listsOk_B both true.
                            if (getParamPanelLetter == 'A')
                            {
                                paramObjList_A = paramObjList_Temp;
                                initCmdDatas_A = selSlave.mailSoE.GetUploadInitCmdDataList;
                                initCmdHeads_A = selSlave.mailSoE.GetUploadInitCmdHeadList;
                                fileComment_A = new List<string>();
                                fileInfo_A = ConfigFiles.GenerateSoEFileInfo(selSlave, selSlave.mailSoE.GetActDriveNo);
                                deviceIdentifier_A = deviceIdentifier;
                                sourceType_A = sourceTypes.SLAVE;
                                mailProt_A = MailProt.SOE;
                                slaveRef_A = selSlave;
                                // 'ONLINE' becomes the last header line, which TextExport later
                                // quotes in its export time stamp once the copy handler has moved
                                // this header into fileInfo_Temp.
                                fileInfo_A.Add("ONLINE");
                                listsOk_A = true;
                            }
                            else
                            {
                                paramObjList_B = paramObjList_Temp;
                                initCmdDatas_B = selSlave.mailSoE.GetUploadInitCmdDataList;
                                initCmdHeads_B = selSlave.mailSoE.GetUploadInitCmdHeadList;
                                fileComment_B = new List<string>();
                                fileInfo_B = ConfigFiles.GenerateSoEFileInfo(selSlave, selSlave.mailSoE.GetActDriveNo);
                                deviceIdentifier_B = deviceIdentifier;
                                sourceType_B = sourceTypes.SLAVE;
                                mailProt_B = MailProt.SOE;
                                slaveRef_B = selSlave;
                                fileInfo_B.Add("ONLINE");
                                listsOk_B = true;
                            }
                            // Invoked only after all the panel fields are assigned, so the refresh
                            // sees a complete set.
                            this.Invoke(new GeneralVoidDelegate(RefreshAll));
                        }
                        else
                            this.Invoke(new MsgBoxDelegate(SetMessageBox), ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0F5", true);
                    }
                    else if (state == MailSoE.uploadStates.stParGetError)
                        this.Invoke(new MsgBoxDelegate(SetMessageBox), "Upload Failed: " + errString, true);
                    else
                        this.Invoke(new MsgBoxDelegate(SetMessageBox), ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0F8\nInvalid state!", true);
                }
                else
                    this.Invoke(new MsgBoxDelegate(SetMessageBox), ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0F6\nMailBox is busy!", true);

                // Reached on every path that was not terminated, so the busy flag from the click
                // handler is released here; a false return is reported as 0xC0F4.
                if (!selSlave.mailSoE.resetBusyFlag())
                    this.Invoke(new MsgBoxDelegate(SetMessageBox), ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0F4", true);

                // The bar is hidden before isRunning is cleared, so a new read cannot start while
                // the bar still shows.
                this.Invoke(new PBarDelegate(SetProgressBar), -1);
                isRunning = false;
            }
            catch (Exception exc)
            {
                // The catch repeats the cleanup of the normal path, so an exception still hides
                // the bar, clears isRunning and releases the flag before the 0xC0F7 message with
                // the exception text.
                this.Invoke(new PBarDelegate(SetProgressBar), -1);
                isRunning = false;
                if (!selSlave.mailSoE.resetBusyFlag())
                    this.Invoke(new MsgBoxDelegate(SetMessageBox), ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0F4", true);
                this.Invoke(new MsgBoxDelegate(SetMessageBox), ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0F7\n" + exc.Message, true);
            }
        }

        /// <summary>
        /// Shows the bar with the given value for 0 and above and hides it for any negative value.
        /// An out-of-range value makes Value throw before Visible is set, and the empty catch
        /// swallows it, leaving the bar as it was.
        /// </summary>
        private void SetProgressBar(int iPbarValue)
        {
            try
            {
                if (iPbarValue > -1)
                {
                    pBar_Upload.Value = iPbarValue;
                    pBar_Upload.Visible = true;
                }
                else
                    pBar_Upload.Visible = false;
            }
            catch
            {
            }
        }

        /// <summary>
        /// isError only chooses the caption and icon; both variants have a single OK button.
        /// </summary>
        private void SetMessageBox(String msgString, bool isError)
        {
            if (isError)
                VELRETORMessageBox.Show(null, msgString, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error);
            else
                VELRETORMessageBox.Show(null, msgString, "Info", VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Information);
        }

        #endregion

        /// <summary>
        /// DialogResult is set to Abort on every close attempt, even when the close is cancelled.
        /// While a read is running, Yes sets terminatThread so the worker leaves its polling loop.
        /// The busy flag and isRunning are reset here because the worker skips that cleanup after
        /// termination. No cancels the close.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            DialogResult = DialogResult.Abort;
            if (isRunning)
            {
                if (VELRETORMessageBox.Show(null, "Process is running!\nAre you sure to close the window?", CommonText.TextWarning,
					VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Warning) == VELRETORDialogResult.Yes)
                {
                    terminatThread = true;
                    selSlave.mailSoE.resetBusyFlag();
                    isRunning = false;
                }
                else
                {
                    e.Cancel = true;
                    return;
                }
            }
            base.OnClosing(e);
        }

        #region --- COPY ---

        /// <summary>
        /// Copies between panels A and B. Slave settings (PDO/FMMU/SM, entry connect, timeouts, DC)
        /// are copied here on the UI thread, while the parameter set and startup list go through
        /// copyParams on a worker thread. The button whose Name ends in 'A' copies B to A, and the
        /// other copies A to B.
        /// </summary>
        private void nctButton_Copy_Click(object sender, EventArgs e)
        {
            bool copyParSet, copyStartup, copyFmmuSm, copyEntryComplete, copyTimeout, copyDc;
            Slave readSlave, writeSlave;
            // Stays true unless the user declines after an FMMU/SM count difference, so without a
            // difference the PDO copy runs without asking.
            bool tryCopy_FmmuSm = true;
            List<string> errors = new List<string>();

            try
            {
                // Ignores any other sender, and returns silently when either panel has no loaded
                // lists.
                if (sender != nctButton_Copy_A_to_B && sender != nctButton_Copy_B_to_A)
                    return;
                if (listsOk_A == false || listsOk_B == false)
                    return;
                if (isRunning)
                {
                    VELRETORMessageBox.Show(null, "Progress is running!", CommonText.TextWarning, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Warning);
                    return;
                }

                if (mailProt_A != mailProt_B)
                {
                    VELRETORMessageBox.Show(null, "Protocols are different!", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error);
                    return;
                }
                if (mailProt_A != MailProt.SOE)
                {
                    VELRETORMessageBox.Show(null, "This function applicable\nonly on SoE devices!", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error);
                    return;
                }
                // The copy is allowed only when both parameter-set combo boxes are at index 0.
                if (comboBox_ParSetA.SelectedIndex != 0 || comboBox_ParSetB.SelectedIndex != 0)
                {
                    VELRETORMessageBox.Show(null, "It is not possible copy between different parameter sets,\n" +
                        "you can copy only the whole startup list!", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error);
                    return;
                }

                if (((VELRETORButton)sender).Name.EndsWith("A"))
                {
                    readSlave = slaveRef_B;
                    writeSlave = slaveRef_A;

                    // chooseCopyItems is told whether each side is a slave and sets the six copy
                    // flags; a false return ends the copy before anything is written.
                    if (!chooseCopyItems((sourceType_B == sourceTypes.SLAVE), (sourceType_A == sourceTypes.SLAVE), slaveRef_B, slaveRef_A,
                        out copyParSet, out copyStartup, out copyFmmuSm, out copyEntryComplete, out copyTimeout, out copyDc))
                        return;

                    // The _Temp fields take the source panel's lists and identity but the target
                    // slave, so slaveRef_Temp names the slave whose mailbox is locked further
                    // down.
                    slaveRef_Temp = slaveRef_A; paramObjList_Temp = paramObjList_B; initCmdDatas_Temp = initCmdDatas_B; initCmdHeads_Temp = initCmdHeads_B;
                    fileComment_Temp = fileComment_B; fileInfo_Temp = fileInfo_B; deviceIdentifier_Temp = deviceIdentifier_B;
                    sourceType_Temp = sourceType_B; mailProt_Temp = mailProt_B;
                }
                else
                {
                    readSlave = slaveRef_A;
                    writeSlave = slaveRef_B;

                    if (!chooseCopyItems((sourceType_A == sourceTypes.SLAVE), (sourceType_B == sourceTypes.SLAVE), slaveRef_A, slaveRef_B,
                        out copyParSet, out copyStartup, out copyFmmuSm, out copyEntryComplete, out copyTimeout, out copyDc))
                        return;

                    slaveRef_Temp = slaveRef_B; paramObjList_Temp = paramObjList_A; initCmdDatas_Temp = initCmdDatas_A; initCmdHeads_Temp = initCmdHeads_A;
                    fileComment_Temp = fileComment_A; fileInfo_Temp = fileInfo_A; deviceIdentifier_Temp = deviceIdentifier_A;
                    sourceType_Temp = sourceType_A; mailProt_Temp = mailProt_A;
                }

                // Slave settings are copied only when both panels have a slave reference; the
                // parameter copy below checks only slaveRef_Temp.
                if (writeSlave != null && readSlave != null)
                {
                    if (copyFmmuSm)
                    {
                        if (seekFmmuSmDifference(writeSlave, readSlave))
                        {
                            // Button2 is the default, so pressing Enter answers No and skips the
                            // PDO copy.
                            tryCopy_FmmuSm = VELRETORMessageBox.Show(null, "There is difference between the number of FMMUs/SMs!\n" + CommonText.TextContinue,
								CommonText.TextWarning, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button2) == VELRETORDialogResult.Yes;
                        }

                        if (tryCopy_FmmuSm)
                        {
							// On success the target is marked unsaved and its PDO setting not
							// valid; on failure the error lines are joined, each on its own line
							// after the heading.
							if (writeSlave.SetPdoSettingsFrom(readSlave, out errors))
							{
								if (refreshPdoSettingView != null)
									this.Invoke(refreshPdoSettingView, writeSlave);
								writeSlave.savedSuccesfully = false;
								writeSlave.pdoSettingValid = false;
							}
							else
							{
								String err = "";
								foreach (String ss in errors)
									err += "\n" + ss;
								VELRETORMessageBox.Show(null, "PDO setting error:" + err, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error,
									VELRETORMessageBoxDefaultButton.Button2);
							}
                        }
                    }

                    if (copyEntryComplete)
                    {
                        writeSlave.SetEntryConnectFrom(readSlave);
                        writeSlave.savedSuccesfully = false;
                        if (refreshSetUnknownView != null)
                            this.Invoke(refreshSetUnknownView, writeSlave);
                    }

                    if (copyTimeout)
                    {
                        writeSlave.SetTimeoutSettingsFrom(readSlave);
                        writeSlave.savedSuccesfully = false;
                        if (refreshTimeoutView != null)
                            this.Invoke(refreshTimeoutView, writeSlave);
                    }

                    if (copyDc)
                    {
                        writeSlave.SetDcSettingsFrom(readSlave);
                        writeSlave.savedSuccesfully = false;
                        if (refreshDcSyncView != null)
                            this.Invoke(refreshDcSyncView, writeSlave);
                    }
                }

                // The parameter copy needs a confirmation and the target's busy flag; if
                // slaveRef_Temp has no mailbox or setBusyFlag fails, no thread starts and no
                // message is shown.
                if (copyParSet || copyStartup)
                {
                    if (VELRETORMessageBox.Show(null, "Are you sure to copy parameters and/or\nstartup to the device? ",
						CommonText.TextQuestion, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Question) == VELRETORDialogResult.Yes)
                    {
                        if (slaveRef_Temp != null && slaveRef_Temp.mailSoE != null && slaveRef_Temp.mailSoE.setBusyFlag())
                        {
                            terminatThread = false;
                            copyParamThread = new Thread(copyParams);
                            copyParamThread.Name = "copyParamsThread";
                            copyParamThread.Start();
                        }
                    }
                }
                else
                    VELRETORMessageBox.Show(null, "Copy has ended!", "Info", VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Information);
            }
            catch (Exception exc)
            {
                // Any exception in the copy steps ends here with the exception text and code
                // 0xC0FA; settings already copied to the target stay as they are.
                VELRETORMessageBox.Show(null, "General parameter copy error:\n" + exc.Message + "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0FA",
					CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error);
            }
        }

        #endregion
	}
}
