/*
 * Adds SoE parameters of the selected slave as startup init commands, and imports parameter sets
 * from text files into parallel lists of mailbox headers and data. The startup button handler
 * reads the IDN from the selected list row and runs a series of confirmation prompts. It then
 * sends one init command through MailBox.AskReq, built from the slave's current value. The two
 * import methods parse a file through TextFileOpen or TextFileOpen_Legacy, forward collected
 * errors to the slave's error list, and return header and byte-array lists whose entries match
 * index by index. PushInitCmdsToRT takes such a pair of lists and sends each entry to a slave,
 * optionally after deleting its existing init commands.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TelmeDor;
using static AlnoTo.Direct.EtherCAT.MailBox;
using AlnoTo.EtherCAT;
using MiriRel;
using GalveNia;

namespace JALDERIO.ECAT
{
    public partial class ConfigurationView : UserControl
    {
        /// <summary>
        /// Adds the parameter in the selected row as a startup init command for actualSlave on
        /// actualChannel. Any prompt answered with No or Cancel ends the method before anything is
        /// sent. Any exception is swallowed by the empty catch, so failures inside show no message.
        /// </summary>
        private void nctButton_AddToStartup_Click(object sender, System.EventArgs e)
        {
            try
            {
                // CurrentRowIndex of -1 means no row is selected, and then nothing happens.
                if (configDataListView.CurrentRowIndex > -1)
                {
                    tSoEParam tParHelp = null;
                    // Column 5 is parsed as decimal text. Convert.ToUInt16 throws on non-numeric
                    // or out-of-range text, which ends in the silent catch.
                    ushort i = Convert.ToUInt16(configDataListView.Items[configDataListView.CurrentRowIndex].SubItems[5].Text);
                    // The row index is kept so that this same row can be updated after the mailbox
                    // request.
                    int sel = configDataListView.CurrentRowIndex;
                    // This one IDN is refused outright with a warning.
                    if(i == 0x010B)
                    {
                        VELRETORMessageBox.Show(null, ZentaDex_Resource.STARTUP_ADD_NOTALLOWED, "Info", VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button1);
                        return;
                    }
                    // tParHelp receives the slave's descriptor for the IDN. An IDN the slave does
                    // not know reports 0xC031 and stops.
                    if (!actualSlave.GetSoEPar(i, ref tParHelp))
                    {
                        VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC031\nBad parameter, or parameter not exist!", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                        return;
                    }
                    else
                    {
                        // The user is asked to confirm only when both write-protection flags are
                        // set. With one flag or none, the add goes ahead without asking.
                        if (tParHelp.Attr.WrPrPOp && tParHelp.Attr.WrPrSOp)
                        {
                            if (VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_TXT_ERRWRITEPROTIDN + "\n" + ZentaDex_Resource.STARTUP_ASK_SURETOADD, CommonText.TextWarning, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button1) == VELRETORDialogResult.No)
                                return;
                        }
                    }
                    // Tag is a ConfigViewRowInfo bit set. A row that already has the Startup bit
                    // and shows S or F in column 4 triggers the duplicate warning, but only while
                    // duplicatedInitCmdWarning is still true.
                    if (((ConfigViewRowInfo)configDataListView.Items[configDataListView.CurrentRowIndex].Tag & ConfigViewRowInfo.Startup) == ConfigViewRowInfo.Startup)
                    {
                        if (configDataListView.Items[configDataListView.CurrentRowIndex].SubItems[4].Text == "S" || configDataListView.Items[configDataListView.CurrentRowIndex].SubItems[4].Text == "F")
                        {
                            if(duplicatedInitCmdWarning)
                            {
                                // No is handled like Cancel. TryAgain falls to default and goes
                                // ahead with the add.
                                switch (VELRETORMessageBox.Show(null, ZentaDex_Resource.STARTUP_WARNING_CONTAINS + "\n" + CommonText.TextContinue, CommonText.TextWarning, VELRETORMessageBoxButtons.CancelTryAgainContinue, VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button1))
                                {
                                    case VELRETORDialogResult.No:
                                    case VELRETORDialogResult.Cancel:
                                        return;
                                    case VELRETORDialogResult.Continue:
                                        // Continue adds the command and turns the duplicate
                                        // warning off for later adds.
                                        duplicatedInitCmdWarning = false;
                                        break;
                                    default:
                                        break;
                                }
                            }

                        }
                    }
                    // The fixed-parameter warning depends on a settings bit and applies only to
                    // the three IDNs checked below.
                    if ((SettingFlag & SettingFlags.showWarningFixedParOperation) == SettingFlags.showWarningFixedParOperation)
                    {
                        if (i == 0x00F || i == 0x0010 || i == 0x0018)
                        {
                            switch (VELRETORMessageBox.Show(null, ZentaDex_Resource.STARTUP_CANBEUSEDASFIXED + " " + ZentaDex_Resource.STARTUP_WARNING_FIXED + "\n" + ZentaDex_Resource.STARTUP_ASK_SURETOADD, CommonText.TextWarning, VELRETORMessageBoxButtons.CancelTryAgainContinue, VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button1))
                            {
                                case VELRETORDialogResult.No:
                                case VELRETORDialogResult.Cancel:
                                    return;
                                case VELRETORDialogResult.Continue:
                                    // Clearing the bit in SettingFlag silences this warning for
                                    // later adds that read the same flag.
                                    SettingFlag &= ~SettingFlags.showWarningFixedParOperation;
                                    break;
                                default:
                                    break;
                            }
                        }
                    }

                    // The descriptor is fetched again before the request is built. If it cannot be
                    // found, 0xC031 is shown as before.
                    if (actualSlave.GetSoEPar(i, ref tParHelp))
                    {
                        // Every bit in attrReq.Value must be present in AttrRdy. Otherwise the
                        // value counts as not loaded and 0xC032 is shown.
                        if ((tParHelp.AttrRdy & attrReq.Value) == attrReq.Value)
                        {
                            // Load from actslave
                            byte[] readD = tParHelp.GetDataByte2(attrReq.Value);
                            // The header for the write is MailType 5, OpCode 0x03, Flag 0x40, with
                            // Index set to the IDN and SubIndex to the active channel. The legacy
                            // import builds headers with the same fields.
                            MBDataHeader mbHeader = new MBDataHeader();
                            mbHeader.Index = i;
                            mbHeader.SubIndex = (byte)actualChannel;
                            mbHeader.Service = 0x00;
                            mbHeader.OpCode = 0x03;
                            mbHeader.Flag = 0x40;
                            mbHeader.MailType = 5;
                            // ExtraFlag follows the write protection. WrPrPOp false gives 0x0C
                            // whatever WrPrSOp is. WrPrPOp true with WrPrSOp false gives 0x16, and
                            // both true gives 0x1E.
                            mbHeader.ExtraFlag = tParHelp.Attr.WrPrPOp ? (tParHelp.Attr.WrPrSOp ? (byte)0x1E : (byte)0x16) : (byte)0x0C;
                            // MailReq_NewAlwaysInitCmd adds the data as a new init command on the
                            // slave at actSlRef.physNum. A false result only shows 0xC030, and the
                            // steps below still run.
                            if (!MailBox.AskReq(mbHeader, readD, (uint)readD.Length, actSlRef.physNum, (MailTypes)mbHeader.MailType, MailRequest.MailReq_NewAlwaysInitCmd, null))
                            {
                                VELRETORMessageBox.Show(ZentaDex_Resource.STARTUP_ADD_ERROR + "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC030");
                            }
                            // The slave reference is marked unsaved whether or not the request
                            // succeeded.
                            actSlRef.savedSuccesfully = false;
                            
                            // Remove from warning from activation
                            configDataListView.Items[sel].SubItems[4].Text = "";
                            // Clearing the column 4 marker and the InitWarning bit removes the
                            // row's activation warning. The Startup bit is left unchanged.
                            configDataListView.Items[sel].Tag = (ConfigViewRowInfo)configDataListView.Items[sel].Tag & ~ConfigViewRowInfo.InitWarning;
                        }
                        else
                        {
                            VELRETORMessageBox.Show("Error occurred: No value!\nError: 0xC032");
                        }
                    }
                    else
                    {
                        VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC031\nBad parameter, or parameter not exist!", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                        return;
                    }
                }
            }
            catch
            {
            }
            return;
        }

        /// <summary>
        /// Imports a text configuration through TextFileOpen, which fills all five out lists.
        /// Returns false with a message when TextFileOpen returns a non-empty error string, or when
        /// it throws (0xC068). Otherwise it returns true even if non-fatal errors were collected;
        /// these are appended to actualSlave's error list and summed up in one message.
        /// </summary>
        private bool TextImportConfig(string path, out List<tSoEParam> oImportedParaList, out List<MBDataHeader> oListHeaders, out List<byte[]> oListDatas, out List<string> oFileInfo, out List<string> oFileComment)
        {
            bool bErrorWasCaptured = false;
            List<tSoEParam> listParIDN = new List<tSoEParam>();
            List<ushort> list_PhysIDN = new List<ushort>();
            List<ushort> list_VirtIDN = new List<ushort>();
            // The out parameters are set to null first so that every return path, the catch
            // included, leaves them assigned.
            oImportedParaList = null;
            oFileComment = null;
            oListHeaders = null;
            oListDatas = null;
            oFileInfo = null;
            double oECATver = 0;

            List<string> fileErrorsList = new List<string>();



            try
            {
                string textFileOpenResult = TextFileOpen(path, ref fileErrorsList, ref oFileInfo, ref oFileComment, out oECATver, out oImportedParaList, out oListHeaders, out oListDatas);

                // An empty string means success. Any other text is shown as the reason the import
                // failed.
                if(textFileOpenResult != "")
                {
                    VELRETORMessageBox.Show(null, "Import error: " + textFileOpenResult, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                    return false;
                }

                // Process errors if any
                if(fileErrorsList.Count != 0)
                {
                    // Each collected error is copied to the slave's error list, where it can be
                    // reviewed after the summary message.
                    foreach(string s in fileErrorsList)
                    {
                        actualSlave.AddToErrorList(s);
                    }
                    bErrorWasCaptured = true;
                }

                if(bErrorWasCaptured)
                {
                    VELRETORMessageBox.Show(null, "There were errors during the import!", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                }

                // Non-fatal errors do not change the result. The caller gets the lists exactly as
                // TextFileOpen produced them.
                return true;
            }
            catch
            {
                VELRETORMessageBox.Show(null, "Text file read error!" + "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC068");
                return false;
            }
        }

        /// <summary>
        /// Reads the legacy text format and produces the same kind of outputs as TextImportConfig:
        /// a filtered parameter list plus parallel header and data lists. Null entries, parameters
        /// without a value, and IDNs unknown to actualSlave go to its error list instead of being
        /// imported.
        /// </summary>
        private bool TextImportConfig_Legacy(string path, out List<tSoEParam> oImportedParaList, out List<MBDataHeader> oListHeaders, out List<byte[]> oListDatas)
        {
            // This is only for Legacy file format
            // Load file first
            bool bErrorWasCaptured = false;
            List<tSoEParam> listParIDN = new List<tSoEParam>();
            SortedList<ushort, configParamInfo> oImportOpFlags = new SortedList<ushort, configParamInfo>();
            List<ushort> list_PhysIDN = new List<ushort>();
            List<ushort> list_VirtIDN = new List<ushort>();
            oImportedParaList = null;
            oListHeaders = null;
            oListDatas = null;

            List<string> fileErrorsList = new List<string>();
            List<string> oFileInfo = new List<string>();
            double oECATver = 0;

            try
            {
                // returns list of compleater params, not only the to be written!!!
                string textFileOpenResult = TextFileOpen_Legacy(path, ref fileErrorsList, ref oFileInfo, ref oECATver, ref listParIDN, ref oImportOpFlags, ref list_PhysIDN, ref list_VirtIDN );

                if (textFileOpenResult != "")
                {
                    VELRETORMessageBox.Show(null, "Import error: " + textFileOpenResult, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                    return false;
                }

                // Process errors if any
                if (fileErrorsList.Count != 0)
                {
                    foreach (string s in fileErrorsList)
                    {
                        actualSlave.AddToErrorList(s);
                    }
                    bErrorWasCaptured = true;
                }

                // The output lists are created only after a successful parse, so the early return
                // above leaves them null.
                oImportedParaList = new List<tSoEParam>();
                oListHeaders = new List<MBDataHeader>();
                oListDatas = new List<byte[]>();

                // Prepare for save
                foreach (tSoEParam izPar in listParIDN)
                {
                    // Each entry has one of three outcomes. It is imported, or reported as an IDN
                    // unknown to the slave, or reported as missing data; a null entry gets 0xC076.
                    if (izPar != null && izPar.Value != null)
                    {
                        // Tartalmaz ilyen IDN-t egyáltalán? - Egyáltalán létezik ilyen IDN a csatlakoztatott eszközhöz képest?
                        if (actualSlave.GetSoEPar(izPar.GetIDNNum(), ref tPar))
                        {
                            oImportedParaList.Add(izPar);
                        }
                        else
                        {
                            List<string> lsPar = izPar.GetData();
                            // The message shows SOE_TXT_LIST when the parameter holds more than
                            // one data string, that string when it holds exactly one, and nothing
                            // when it holds none.
                            actualSlave.AddToErrorList(ZentaDex_Resource.SOE_TXT_IMPORT + ": " + ZentaDex_Resource.SOE_ERR_STANDARD_NOIDN + ": " + izPar.IDN + " '" + (lsPar.Count > 1 ? ZentaDex_Resource.SOE_TXT_LIST : lsPar.Count == 1 ? lsPar[0] : "") + "'");
                        }
                    }
                    else if (izPar != null)
                    {
                        actualSlave.AddToErrorList(ZentaDex_Resource.SOE_TXT_IMPORT + ": " + ZentaDex_Resource.SOE_TXT_ERRDATAORATTR + " IDN: " + izPar.IDN);
                    }
                    else
                    {
                        actualSlave.AddToErrorList(ZentaDex_Resource.SOE_TXT_IMPORT + ": " + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC076");
                    }
                }

                // Headers come from the full parsed list, not from oImportedParaList, by looking
                // up each IDN named in the physical list. An IDN with no parsed parameter is
                // skipped. A header and its data are always added together, so index i in
                // oListHeaders matches index i in oListDatas.
                foreach (ushort sIDN in list_PhysIDN)
                {
                    tSoEParam izPar = null;
                    if ((izPar = listParIDN.Find(zPar => zPar.GetIDNNum() == sIDN)) != null)
                    {
                        MBDataHeader mbh = new MBDataHeader();
                        mbh.Index = izPar.GetIDNNum();
                        mbh.SubIndex = (byte)actualChannel;
                        mbh.Service = 0x00;
                        mbh.OpCode = 0x03; // alap
                        mbh.Flag = 0x40;
                        mbh.MailType = 5;
                        // Physical IDNs get ExtraFlag 0x0C.
                        mbh.ExtraFlag = 0x0C;
                        oListHeaders.Add(mbh);
                        oListDatas.Add(izPar.GetDataByte2(attrReq.Value));

                    }
                }
                // Virtual IDNs come next with ExtraFlag 0x16, so the output holds all physical
                // entries first and then all virtual ones.
                foreach (ushort sIDN in list_VirtIDN)
                {
                    tSoEParam izPar = null;
                    if ((izPar = listParIDN.Find(zPar => zPar.GetIDNNum() == sIDN)) != null)
                    {
                        MBDataHeader mbh = new MBDataHeader();
                        mbh.Index = izPar.GetIDNNum();
                        mbh.SubIndex = (byte)actualChannel;
                        mbh.Service = 0x00;
                        mbh.OpCode = 0x03; // alap
                        mbh.Flag = 0x40;
                        mbh.MailType = 5;
                        mbh.ExtraFlag = 0x16;
                        oListHeaders.Add(mbh);
                        oListDatas.Add(izPar.GetDataByte2(attrReq.Value));

                    }
                }
                if (bErrorWasCaptured)
                {
                    VELRETORMessageBox.Show(null, "There were errors during the import!", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                }

                return true;
            }
            catch
            {
                VELRETORMessageBox.Show(null, "Text file read error!" + "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC068");
                return false;
            }
        }

        // Can be called from outside
        public static void PushInitCmdsToRT(Slave pSl, int ch, List<MBDataHeader> iHeaderList, List<byte[]> iDataList)
        {
            // Sends each header/data pair to slave pSl as an init command. iDataList[i] is read
            // for every header that is not skipped, so the two lists must correspond by index.
            // bAllOk starts true and becomes false once the user picks Continue after a failure.
            bool error = false, bAllOk = true;
            try
            {
                // Ask if devices should be cleared first
                if ((SettingFlag & SettingFlags.importInitCmdDeleteExisting) == SettingFlags.importInitCmdDeleteExisting)
                {
                    // With the delete setting on, answering No aborts the whole push, not just the
                    // deletion.
                    if (VELRETORMessageBox.Show(null, ZentaDex_Resource.STARTUP_EXISTINGDELETE + "\n" + CommonText.TextContinue, CommonText.TextQuestion, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button1) == VELRETORDialogResult.Yes)
                    {
                        MBDataHeader mbHeader = new MBDataHeader();
                        mbHeader.MailType = 0;
                        // The delete request has an empty payload and MailType 0. If it fails, the
                        // method stops before any command is added.
                        error = !MailBox.AskReq(mbHeader, new byte[0], 0, pSl.physNum, (MailTypes)mbHeader.MailType, MailRequest.MailReq_DellAllInitCmd, null);
                        if (error)
                        {
                            VELRETORMessageBox.Show(null, ZentaDex_Resource.STARTUP_DELETINGERROR, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                            return;
                        }
                    }
                    else
                    {
                        return;
                    }
                }

                // Both branches give MailReq_NewAlwaysInitCmd, so every command is sent as a new
                // init command.
                MailRequest opType = ((SettingFlag & SettingFlags.importInitCmdDeleteExisting) == SettingFlags.importInitCmdDeleteExisting ? MailRequest.MailReq_NewAlwaysInitCmd : MailRequest.MailReq_NewAlwaysInitCmd);
                for (int i = 0; i < iHeaderList.Count; i++)
                {
                    // A header with bit 0 of ExtraFlag set is skipped entirely.
                    if ((iHeaderList[i].ExtraFlag & 1) != 1)
                    {
                        // And finally, for SoE parameter lists only
                        MBDataHeader mbHeader = iHeaderList[i];
                        mbHeader.ExtraFlag = (byte)(iHeaderList[i].ExtraFlag & ~0x01);
                        // The target channel replaces SubIndex only for MailType 5 with ch from 0
                        // to 7. For example, ch = 3 sets SubIndex to 3, while ch = -1 keeps the
                        // SubIndex stored in the header.
                        if (0 <= ch && ch <= 7 && iHeaderList[i].MailType == 5)
                        {
                            mbHeader.SubIndex = (byte)ch;
                        }
                        // AskReq is evaluated before bAllOk, so the request is always sent. Once
                        // bAllOk is false, later failures pass without a prompt.
                        if(!MailBox.AskReq(mbHeader, iDataList[i], (uint)iDataList[i].Length, pSl.physNum, (MailTypes)iHeaderList[i].MailType, opType, null) && bAllOk)
                        {
                            switch (VELRETORMessageBox.Show(null, ZentaDex_Resource.STARTUP_ADD_ERROR + "\n" + CommonText.TextContinue, CommonText.TextError, VELRETORMessageBoxButtons.CancelTryAgainContinue, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1))
                            {
                                case VELRETORDialogResult.No:
                                case VELRETORDialogResult.Cancel:
                                    return;
                                case VELRETORDialogResult.Continue:
                                    bAllOk = false; // Continue
                                    break;
                                case VELRETORDialogResult.TryAgain:
                                    // Decrementing i cancels the loop's increment, so the same
                                    // index is sent again on each TryAgain.
                                    i--; // the same command once more
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                }
            }
            catch
            {
                // Any exception ends the push at whatever command was reached and reports 0xC06E.
                VELRETORMessageBox.Show(null, ZentaDex_Resource.STARTUP_INITCMDMODERROR + "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC06E", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
            }
        }
    }
}
