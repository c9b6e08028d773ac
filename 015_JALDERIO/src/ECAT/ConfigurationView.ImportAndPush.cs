/*
 * Imports a drive parameter file into the selected slave and, depending on SettingFlag bits,
 * passes its contents on as startup commands, PDO mapping or a parameter download. The click
 * handler picks a file and dispatches on its extension to a binary, XML or text loader. Each
 * loader fills header/data lists and, for binary and text files, an SoE parameter list.
 * Push_SoE_PDOSettingsToSlave rebuilds the slave's PDO tree from the fixed entries. The parameter
 * download is only armed here through importState, importInProgress and paramListFromImport.
 * timerStopped is held true while the dialog and import run.
 */
using System;
using System.Text;
using System.Linq;
using System.IO.Ports;
using System.Data;
using TelmeDor;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using CalraDor;
using AlnoTo;
using AlnoTo.Common;
using AlnoTo.Direct.EtherCAT;
using static AlnoTo.Direct.EtherCAT.MailBox;
using MiriRel;

namespace JALDERIO.ECAT
{
    public partial class ConfigurationView : UserControl
    {
        /// <summary>
        /// Bit in MBDataHeader.ExtraFlag that marks an entry as a fixed InitCmd; fixed entries
        /// carry the PDO settings, non-fixed ones can be pushed as startup commands.
        /// </summary>
        private const int FixedInitCmdFlag = 1;
        /// <summary>
        /// MailType value compared against imported headers; only headers with this type are
        /// checked against the device's SoE parameter list before being pushed.
        /// </summary>
        private const byte SoEMailType = 5;

        #region Import SoE Parameters

        /// <summary>
        /// Runs the whole import synchronously in the UI thread. Loaders report failure by setting
        /// rErrorText and rErrorCodes and then throwing FormatException, so the single outer catch
        /// can show and log the specific error. Successful runs end in one of three ways: a
        /// completion message, a PreOp request, or an armed download state.
        /// </summary>
        private void velretorButton_Import_Click(object sender, EventArgs e)
        {
            // Created up front so that loaders which only fill some lists leave the others empty
            // rather than null; the later Count checks rely on this.
            List<MBDataHeader> rImportHeaders = new List<MBDataHeader>();
            List<byte[]> rImportDatas = new List<byte[]>();
            List<tSoEParam> rImportParList = new List<tSoEParam>();
            RESULT rRes = RESULT.E_NOERROR;
            MailProt rFromTracerOrHardwareRead;

            // Stay empty unless a loader branch sets them before throwing; the catch block uses
            // emptiness to fall back to the exception message.
            string rErrorText = "";
            string rErrorCodes = "";
            List<string> rPDOSettingsComments = null;
            List<string> rImportedComments = null;

            try
            {
                // These early returns happen before timerStopped is set, so nothing has to be
                // restored on these paths.
                if (!actualSlave.IsListRdy())
                    return;
           
                /* Check if any operation is in progress and ask user to break it if yes*/
                
                if (checkCurrentProgresses())
                    return;

                // Only a warning is shown here and the import continues; the PreOp condition is
                // checked again before the parameter download is armed.
                if ((SettingFlag & SettingFlags.importAllowedOnlyInPreOpState) == SettingFlags.importAllowedOnlyInPreOpState
                    && (actSlRef.ALstate & tALStatus.AllStates) != tALStatus.PreOp && AlnoTo.Common.State.MchOn)
                    VELRETORMessageBox.Show(null, "Import is allowed only in PreOp state!", TelmeDor.CommonText.TextWarning, TelmeDor.VELRETORMessageBoxButtons.OK, TelmeDor.VELRETORMessageBoxIcon.Warning, TelmeDor.VELRETORMessageBoxDefaultButton.Button1);

                // reset the initial directory to work directory if it is empty
                if (velretorOpenFileDialog1.InitialDirectory == "")
                {
                    // Used on the first import only; later imports start in the folder remembered
                    // in lastUsedDirectory.
                    if (Directory.Exists(Config.PathECATDrv))
                        velretorOpenFileDialog1.InitialDirectory = Config.PathECATDrv;
                    else
                        velretorOpenFileDialog1.InitialDirectory = Config.PathNameSystem;
                }
                else if (lastUsedDirectory != "")
                    velretorOpenFileDialog1.InitialDirectory = lastUsedDirectory;
                // Filter order decides the dialog's filter indices: par, txt, all, then the two
                // binary types.
                velretorOpenFileDialog1.FileName = "";
                velretorOpenFileDialog1.Filter = CommonText.TextFilesFilterPar + "|" + CommonText.TextFilesFilterTxt + "|"
                    + CommonText.TextFilesFilterAll + "|" + "Binary file (*.drv)|*.drv" + "|" + "Binary file (*.old)|*.old";
                // Auto refresh is switched off and timerStopped set while the dialog and import
                // run; every exit after this point sets timerStopped back to false.
                checkBox_AutoRefresh.Checked = false;
                timerStopped = true;
                if (velretorOpenFileDialog1.ShowDialog() != DialogResult.OK)
                {
                    timerStopped = false;
                    return;
                }

                if (velretorOpenFileDialog1.FileName == null || velretorOpenFileDialog1.FileName == "")
                {
                    timerStopped = false;
                    return;
                }

                // Import-Ordner merken
                try
                {
                    // If the directory cannot be derived, the empty catch leaves lastUsedDirectory
                    // at its previous value.
                    lastUsedDirectory = System.IO.Path.GetDirectoryName(velretorOpenFileDialog1.FileName);
                }
                catch
                {
                }

                try
                {
                    actualSlave.AddToErrorList(ZentaDex_Resource.PAR_MSG_IMPORTINPROGRESS);
                    // The file name is cut after the last backslash, e.g. "C:\cfg\axis1.par" gives
                    // "axis1.par"; physNum is shown one-based.
                    string message = ZentaDex_Resource.PAR_MSG_IMPORTINPROGRESS+" ("+(actSlRef.physNum+1)+") "
                        + ZentaDex_Resource.DEVICE + " <- " + velretorOpenFileDialog1.FileName.Substring(velretorOpenFileDialog1.FileName.LastIndexOf(@"\") + 1);
                    MiriRel.CMessages.SetMsgFromCSharp(0,9,166,actSlRef.physNum + 1, 0,0,0.0, message);
                }
                catch
                {
                    // If building the progress message throws, a message with a fixed error code
                    // is sent instead and the import continues.
                    MiriRel.CMessages.SetMsgFromCSharp(0, 9, 166,actSlRef.physNum + 1, 0, 0, 0.0, ZentaDex_Resource.SOE_ERR_ERRORCODE + " "
                        + "0xC05E");
                }

                // Uses the text after the last dot, uppercased: "axis1.drv" gives "DRV". A name
                // with no dot yields the whole file name, which falls into the default text
                // branch.
                switch (velretorOpenFileDialog1.FileName.Substring(velretorOpenFileDialog1.FileName.LastIndexOf(@".") + 1).ToUpper())
                {
                    case "OLD":
                    case "DRV":
                        // The binary loader fills all three lists, including the SoE parameter
                        // list used by the download step.
                        if (!BinaryLoadConfig_Legacy(velretorOpenFileDialog1.FileName, out rImportParList, out rImportHeaders, out rImportDatas))
                        {
                            rErrorText = "File read error!";
                            rErrorCodes = "0xC0AE";
                            throw new FormatException();
                        }
                        break;

                    case "XML":
                        {
                            // The XML path fills only headers and datas; rImportParList stays
                            // empty, so the parameter download at the end is skipped for XML
                            // files.
                            if (!TwinCAT_StartUp_Import_V2(velretorOpenFileDialog1.FileName,
                                Config.PathECATXml,
                                ref rImportHeaders,
                                ref rImportDatas, true))
                            {
                                /* Shows a common file read(write) error */

                                rErrorText = "File read error!";
                                rErrorCodes = "0xC0B9";
                                throw new FormatException();
                            }
                        }
                        break;

                    default:
                        // Any other extension is read as text; IsOldFormatTextFile picks the
                        // legacy or current text loader and reports the protocol(s) named in the
                        // header.
                        if (IsOldFormatTextFile(velretorOpenFileDialog1.FileName, out rFromTracerOrHardwareRead))
                        {
                            // Requires exactly one of SOE and COE: a file naming both makes both
                            // sides true and the XOR false, and a file naming neither makes both
                            // false; either case is rejected.
                            if (!((((rFromTracerOrHardwareRead) & MailProt.SOE) == MailProt.SOE) ^
                                (((rFromTracerOrHardwareRead) & MailProt.COE) == MailProt.COE)))
                            {
                                rErrorText = "Invalid protocol!";
                                rErrorCodes = "0xC0AD";
                                throw new FormatException();
                            }

                            // With exactly one protocol set, this branch is reached for SOE; a
                            // COE-only file is rejected in the else branch.
                            if ((((rFromTracerOrHardwareRead) & MailProt.SOE) == MailProt.SOE))
                            {
                                if (!TextImportConfig_Legacy(velretorOpenFileDialog1.FileName, out rImportParList, out rImportHeaders,
                                out rImportDatas))
                                {
                                    /* Shows a common file read(write) error */

                                    rErrorText = "File read error!";
                                    rErrorCodes = "0xC0AE";
                                    throw new FormatException();
                                }
                            }
                            else
                            {
                                rErrorText = "Invalid protocol!";
                                rErrorCodes = "0xC0AD";
                                throw new FormatException();
                            }
                        }
                        else
                        {
                            // Same single-protocol rule as the legacy text branch.
                            if (!((((rFromTracerOrHardwareRead) & MailProt.SOE) == MailProt.SOE) ^
                                (((rFromTracerOrHardwareRead) & MailProt.COE) == MailProt.COE)))
                            {
                                rErrorText = "Invalid protocol!";
                                rErrorCodes = "0xC0AD";
                                throw new FormatException();
                            }

                            if ((((rFromTracerOrHardwareRead) & MailProt.SOE) == MailProt.SOE))
                            {
                                // The current text format also returns the PDO-settings comments,
                                // used to pick the channel, and the general file comments.
                                if (!TextImportConfig(velretorOpenFileDialog1.FileName, out rImportParList, out rImportHeaders,
                                out rImportDatas, out rPDOSettingsComments, out rImportedComments))
                                {
                                    /* Shows a common file read(write) error */

                                    rErrorText = "File read error!";
                                    rErrorCodes = "0xC0AE";
                                    throw new FormatException();
                                }
                                // Iterates backwards so RemoveAt does not shift entries not yet
                                // visited; headers and datas are removed in pairs to keep their
                                // indices aligned.
                                for (int i = rImportHeaders.Count - 1; i >= 0; i--)
                                {
                                    if (rImportHeaders[i].Index == 0x010B)
                                    { // Inhibit Time Parameter -> PDO Settings, shall not be imported!
                                        rImportHeaders.RemoveAt(i);
                                        rImportDatas.RemoveAt(i);
                                    }
                                }
                            }
                            else
                            {
                                rErrorText = "Invalid protocol!";
                                rErrorCodes = "0xC0AD";
                                throw new FormatException();
                            }
                        }
                        break;
                }
                // Imported comments replace the slave's comment list, which then gets a footer
                // with the import time and file name before being redrawn. Only the current text
                // format sets rImportedComments.
                if (rImportedComments != null && rImportedComments.Count > 0)
                {
                    actSlRef.commentList = rImportedComments;
                    actSlRef.commentList.Add("");
                    actSlRef.commentList.Add("===========================================");
                    actSlRef.commentList.Add("Last parameter import date: " + DateTime.Now);
                    actSlRef.commentList.Add("Last imported parameter file: " + velretorOpenFileDialog1.FileName.Substring(velretorOpenFileDialog1.FileName.LastIndexOf(@"\") + 1)); ;
                    actSlRef.commentList.Add("");
                    CommentDisplay(configDataListView, actSlRef.commentList, actualChannel);
                }
                // Startup push needs at least one header that is not a fixed InitCmd; a list
                // holding only fixed entries produces a warning instead.
                if ((SettingFlag & SettingFlags.importStartupList) == SettingFlags.importStartupList)
                {
                    if (rImportHeaders != null && rImportDatas != null && rImportHeaders.Count != 0 && rImportDatas.Count != 0)
                    { // List has something
                        if (rImportHeaders.FindIndex(lHead => !((lHead.ExtraFlag & FixedInitCmdFlag) == FixedInitCmdFlag)) > -1)
                        {   // There is something that could be changed by a PushInitCmd
                            // When askBeforeImportStartup is not set the || short-circuits, so the
                            // question is never shown.
                            if ((SettingFlag & SettingFlags.askBeforeImportStartup) != SettingFlags.askBeforeImportStartup
                            || VELRETORMessageBox.Show(null, ZentaDex_Resource.PAR_IMPORT_ASK_STARTUPSETTING,
                                CommonText.TextQuestion, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button1)
                                    == VELRETORDialogResult.Yes) // Or question is not needed asking this
                            {
                                List<MBDataHeader> rStartupHeaders = new List<MBDataHeader>();
                                List<byte[]> rStartupDatas = new List<byte[]>();
                                for (int i = 0; i < rImportHeaders.Count; i++)
                                {
                                    // An entry is kept if the device knows its IDN or if it is not
                                    // an SoE mail; non-SoE entries pass through unchecked. Unknown
                                    // SoE IDNs are only logged.
                                    if (actualSlave.GetSoEPar(rImportHeaders[i].Index, ref tPar) || rImportHeaders[i].MailType != SoEMailType)
                                    {
                                        rStartupHeaders.Add(rImportHeaders[i]);
                                        rStartupDatas.Add(rImportDatas[i]);
                                    }
                                    else
                                    {
                                        // Logs the IDN text and the channel, taken from SubIndex.
                                        actualSlave.AddToErrorList(ZentaDex_Resource.STARTUP + ". " + ZentaDex_Resource.SOE_ERR_NOSUCHPARAMETERINTHEDEVICE + " " + new tIDN(rImportHeaders[i].Index).IDN_txt + " Ch:" + rImportHeaders[i].SubIndex);
                                    }
                                }
                                // Only the filtered lists are pushed; the unfiltered import lists
                                // are still used by the PDO step below.
                                PushInitCmdsToRT(actSlRef, -1, rStartupHeaders, rStartupDatas);
                                checkImportedStartup(rStartupHeaders);
                                // Marks the slave configuration as changed so it counts as not
                                // saved.
                                actSlRef.savedSuccesfully = false;
                            }
                        }
                        else
                        {
                            VELRETORMessageBox.Show(null, "Imported startup list contains only Fixed InitCmds!", TelmeDor.CommonText.TextWarning, TelmeDor.VELRETORMessageBoxButtons.OK, TelmeDor.VELRETORMessageBoxIcon.Warning, TelmeDor.VELRETORMessageBoxDefaultButton.Button1);
                        }
                    }
                    else
                    {
                        VELRETORMessageBox.Show(null, "Imported startup list is empty!", TelmeDor.CommonText.TextWarning, TelmeDor.VELRETORMessageBoxButtons.OK, TelmeDor.VELRETORMessageBoxIcon.Warning, TelmeDor.VELRETORMessageBoxDefaultButton.Button1);
                    }
                }
                // The PDO step uses the complete import lists, independent of whether the startup
                // push ran or was declined.
                if ((SettingFlag & SettingFlags.importPDOSettingsToSlave) == SettingFlags.importPDOSettingsToSlave && rImportHeaders != null && rImportDatas != null && rImportHeaders.Count != 0 && rImportDatas.Count != 0)
                {
                    if ((SettingFlag & SettingFlags.askBeforeSetPDOSettings) != SettingFlags.askBeforeSetPDOSettings
                        || VELRETORMessageBox.Show(null, string.Format("Are you sure to import PDO settings?", "\n"),
                        CommonText.TextQuestion, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button1)
                        == VELRETORDialogResult.Yes)
                    {
                        int rChannel = 0;
                        try
                        {
                           // Only the current text format supplies these comments; otherwise
                           // rChannel stays 0.
                           if(rPDOSettingsComments != null)
                            foreach (string rItem in rPDOSettingsComments)
                            {
                                if (rItem.IndexOf("Ch:") > -1)
                                {
                                    // Reads the number after "Ch:", e.g. "Ch: 3" gives 3. The
                                    // clamp below turns values outside 0..7 into 0. When several
                                    // comments match, the last one wins; a parse exception ends
                                    // the loop with the value found so far.
                                    rChannel = Convert.ToInt16(rItem.Substring(rItem.IndexOf("Ch:") + 3).Trim());
                                }
                                rChannel = (0 <= rChannel && rChannel <= 7) ? rChannel : 0;
                            }
                        }
                        catch { }
                        // Requires at least one fixed InitCmd for the chosen channel before
                        // attempting to rebuild the PDO mapping.
                        if (rImportHeaders.FindIndex(mbH => mbH.SubIndex == rChannel && (mbH.ExtraFlag & FixedInitCmdFlag) == FixedInitCmdFlag) > -1)
                        {
                            // The returned text is stored in rErrorText; an empty string means
                            // success.
                            if ((rErrorText = Push_SoE_PDOSettingsToSlave(actSlRef, rImportHeaders, rImportDatas, rImportParList, rChannel)) != "")
                            {
                                VELRETORMessageBox.Show(null, "Error occured during importing PDO settings!\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " " + rErrorText, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                                actualSlave.AddToErrorList(ZentaDex_Resource.SOE_TXT_IMPORT + ". " + ZentaDex_Resource.SOE_ERR_ERRORCODE + " " + rErrorText);
                            }
                        }
                        else
                        {
                            VELRETORMessageBox.Show(null, "The file does not contain PDO Settings information for this channel: " + rChannel, TelmeDor.CommonText.TextWarning, TelmeDor.VELRETORMessageBoxButtons.OK, TelmeDor.VELRETORMessageBoxIcon.Warning, TelmeDor.VELRETORMessageBoxDefaultButton.Button1);
                        }
                    }
                }
                // Only binary and text imports can reach this, since only they fill
                // rImportParList.
                if ((SettingFlag & SettingFlags.importActualParameters) == SettingFlags.importActualParameters && rImportParList.Count > 0)
                {
                    if ((SettingFlag & SettingFlags.askBeforeParameterDownload) != SettingFlags.askBeforeParameterDownload || VELRETORMessageBox.Show(null, string.Format(ZentaDex_Resource.PAR_IMPORT_ASK_PARAMDOWNLOAD, "\n"), TelmeDor.CommonText.TextQuestion, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button1) == TelmeDor.VELRETORDialogResult.Yes)
                    {
                        // Only parameters that the device reports through GetSoEPar are queued;
                        // the rest are logged by IDN.
                        paramListFromImport = new List<tSoEParam>();
                        foreach (tSoEParam rParam in rImportParList)
                        {
                            if (actualSlave.GetSoEPar(rParam.GetIDNNum(), ref tPar))
                            {
                                paramListFromImport.Add(rParam);
                            }
                            else
                            {
                                actualSlave.AddToErrorList(ZentaDex_Resource.SOE_ERR_NOSUCHPARAMETERINTHEDEVICE + " " + rParam.IDN);
                            }
                        }
                        // PreOp rule enforced before arming the download.
                        if ((SettingFlag & SettingFlags.importAllowedOnlyInPreOpState) == SettingFlags.importAllowedOnlyInPreOpState
                                && (actSlRef.ALstate & tALStatus.AllStates) != tALStatus.PreOp)
                        {
                            if (AlnoTo.Common.State.MchOn)
                            {
                                VELRETORMessageBox.Show(null, ZentaDex_Resource.PAR_MSG_IMPORTDENIEDMACHON + "\n" + ZentaDex_Resource.PAR_MSG_PRESSEMERGENCYBTN
                                    + "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC14A");
                                MiriRel.CMessages.SetMsgFromCSharp(0, 9, 166, actSlRef.physNum + 1, 0, 0, 0.0, ZentaDex_Resource.SOE_ERR_IMPORT +
                                    " " + ZentaDex_Resource.PAR_MSG_IMPORTDENIEDMACHON + " (0xC14A)");
                            }
                            else
                            {
                                // With the machine not on, a PreOp request is raised and the
                                // download waits in stWaitPreOp; returning here skips the
                                // completion message.
                                tryCount = 0;
                                importState = ImportStates.stWaitPreOp;
                                importInProgress = true;
                                preOpRequest = true;
                                MiriRel.CMessages.SetMsgFromCSharp(0, 9, 166, actSlRef.physNum + 1, 0, 0, 0.0, "Import! PreOp request was sent!");
                                timerStopped = false;
                                return;
                            }
                        }
                        // Arms the download state and returns without the completion message,
                        // since the download itself is not carried out in this method.
                        tryCount = 0;
                        importState = ImportStates.stDoDownload;
                        importInProgress = true;
                        timerStopped = false;
                        return;
                    }
                }
                MiriRel.CMessages.SetMsgFromCSharp(0, 9, 166, actSlRef.physNum + 1, 0, 0, 0.0, ZentaDex_Resource.SOE_MSG_IMPORTCOMPLETE);
                VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_MSG_IMPORTCOMPLETE);
                actualSlave.AddToErrorList(ZentaDex_Resource.SOE_MSG_IMPORTCOMPLETE);
                timerStopped = false;
            }
            catch (Exception f)
            {
                // Branch-specific errors keep their own text and code; any other exception reports
                // its message with a generic code.
                if (rErrorText == "" && rErrorCodes == "")
                {
                    rErrorText = f.Message;
                    rErrorCodes = "0xC074";
                }
                MiriRel.CMessages.SetMsgFromCSharp(0, 9, 166, actSlRef.physNum + 1, 0, 0, 0.0, ZentaDex_Resource.SOE_ERR_IMPORT + " " + rErrorText + " (" + rErrorCodes + ")");
                VELRETORMessageBox.Show(null, rErrorText + "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " " + rErrorCodes + "\n" + ZentaDex_Resource.SOE_ERR_IMPORT, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                actualSlave.AddToErrorList(ZentaDex_Resource.SOE_ERR_IMPORT);
                timerStopped = false;
            }
        }
        #endregion

        #region Push SoEParams to Device
        /// <summary>
        /// Writes each input parameter through pActualMailSoE and collects the device-side objects
        /// that were sent. Parameters unknown to the device are skipped without notice. A failed
        /// step asks the user whether to continue; answering No returns false. Returns true when
        /// the loop completes. It is static, so SettingFlag and attrReq must be reachable without
        /// an instance.
        /// </summary>
        public static bool PushSoEParamsToDevice(List<tSoEParam> iParList, MailSoE pActualMailSoE, ref List<tSoEParam> sentParList)
        {
            try
            {
                bool allMessageWasAnswered = false;
                tSoEParam lActualParameter = null;
                int lRevAttr = 0;
                // Reset before the loop, so on a false return it holds the parameters sent up to
                // that point.
                sentParList = new List<tSoEParam>(0);
                if (iParList != null && iParList.Count != 0)
                    foreach (tSoEParam lTempPar in iParList)
                    {
                        if (pActualMailSoE.GetSoEPar(lTempPar.GetIDNNum(), ref lActualParameter))
                        {
                            // A parameter is skipped only when skipWriteProtectedDownload is set
                            // and all three WrPr flags are set; IDN 17 is never written.
                            if ((SettingFlag & SettingFlags.skipWriteProtectedDownload) != SettingFlags.skipWriteProtectedDownload
                                || !lTempPar.Attr.WrPrOp || !lTempPar.Attr.WrPrPOp || !lTempPar.Attr.WrPrSOp)
                                if (lActualParameter.GetIDNNum() != 17)
                                {
                                    // The attribute is copied first, then the data is read back
                                    // from the input in the form that attribute defines.
                                    if (lActualParameter.SetAttr(BitConverter.GetBytes(lTempPar.Attr.GetAttrNum()), 0, ref lRevAttr))
                                    {
                                        if (lActualParameter.SetData(lTempPar.GetDataByte2(attrReq.Value), 64))
                                        {
                                            // NewAskReq failures prompt once per parameter until
                                            // YesToAll sets allMessageWasAnswered, after which
                                            // later failures are ignored. After Yes the parameter
                                            // is still recorded as sent.
                                            if (!pActualMailSoE.NewAskReq(lTempPar.GetIDNNum(), attrReq.Value, true)
                                            && !allMessageWasAnswered)
                                                switch (VELRETORMessageBox.Show(null, "Request error!" + "\n" + CommonText.TextContinue, CommonText.TextError, VELRETORMessageBoxButtons.YesNoYesToAllNoToAll, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1))
                                                {
                                                    case VELRETORDialogResult.No:
                                                    case VELRETORDialogResult.NoToAll:
                                                        return false;
                                                    case VELRETORDialogResult.YesToAll:
                                                        allMessageWasAnswered = true;
                                                        break;
                                                    default:
                                                        break;
                                                }
                                            // Records the device-side object, not the input one,
                                            // and clears its ErrorSave and BGTask ready flags.
                                            sentParList.Add(lActualParameter);
                                            lActualParameter.AttrRdy &= ~attrReq.ErrorSave;
                                            lActualParameter.AttrRdy &= ~attrReq.BGTask;
                                            continue;
                                        }
                                        // Data could not be set: any answer except No moves to the
                                        // next parameter.
                                        if (VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC072" + "\n" + CommonText.TextContinue, CommonText.TextError,
                                     VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1) != VELRETORDialogResult.No)
                                        {
                                            continue;
                                        }
                                        return false;
                                    }
                                    // Attribute could not be set: No aborts, otherwise the loop
                                    // moves on without recording the parameter.
                                    if (VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC073" + "\n"
                                        + CommonText.TextContinue, CommonText.TextError, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Error,
                                        VELRETORMessageBoxDefaultButton.Button1) == VELRETORDialogResult.No)
                                    {
                                        return false;
                                    }
                                }
                        }
                    }
            }
            catch
            {
                // Any exception aborts the whole push with a single error message.
                VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC071", TelmeDor.CommonText.TextError, VELRETORMessageBoxButtons.OK,
                    VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                return false;
            }
            return true;
        }
        #endregion

        #region Push_SoE_PDOSettingsToSlave
        /// <summary>
        /// Rebuilds the slave's AT and MDT PDO entries for one channel from the fixed InitCmds of
        /// IDN 0x0010 and 0x0018. Returns "" on success and an error string otherwise; exceptions
        /// are returned as their message. Both IDNs must be present, and every IDN they list must
        /// occur in iParamList.
        /// </summary>
        private string Push_SoE_PDOSettingsToSlave(Slave iSlave, List<MBDataHeader> iHeaders, List<byte[]> iDatas, List<tSoEParam> iParamList, int iParamChannel)
        {
            try
            {
                int rRevAttr = 0;
                byte[] pTXData = null;
                byte[] pRXData = null;
                // Scratch parameters used only to decode the imported IDN lists; they are not
                // taken from the device.
                tSoEParam lActualParameter1 = new tSoEParam(0x0010);
                tSoEParam lActualParameter2 = new tSoEParam(0x0018);
                // Only fixed InitCmds of the requested channel count; a later match for the same
                // IDN replaces an earlier one.
                for (int i = 0; i < iHeaders.Count; i++)
                {
                    if ((iHeaders[i].ExtraFlag & FixedInitCmdFlag) == FixedInitCmdFlag && iHeaders[i].SubIndex == iParamChannel)
                    {
                        if (iHeaders[i].Index == 0x0010)
                        {
                            pTXData = iDatas[i];
                        }
                        if (iHeaders[i].Index == 0x0018)
                        {
                            pRXData = iDatas[i];
                        }
                    }
                }
                // Both of them are Fixed PDO Mapping, but no need for further check.
                if (pTXData != null && pRXData != null)
                {
                    List<Entry> pTx = new List<Entry>();
                    // The decode needs both SetAttr to succeed and the returned attribute value to
                    // be 4; otherwise the data is not interpreted.
                    if (lActualParameter1.SetAttr(BitConverter.GetBytes(0x60550001), 0, ref rRevAttr) && rRevAttr == 4)
                    {
                        if (lActualParameter1.SetData(pTXData, 64))
                        {
                            // Each IDN in the decoded list is looked up in iParamList and turned
                            // into a PDO entry for the channel; the first IDN that is missing or
                            // fails conversion ends the method with an error, before the slave is
                            // touched.
                            foreach (ushort rIDN in lActualParameter1.GetIDNList())
                            {
                                tSoEParam rTmpPar = null;
                                if ((rTmpPar = iParamList.Find(rSp => rSp.GetIDNNum() == rIDN)) != null)
                                {
                                    Entry rEntry;
                                    if ((rEntry = MailSoE.SoEIDN_2_XMLEntry(rTmpPar, (byte)iParamChannel)) != null)
                                        pTx.Add(rEntry);
                                    else
                                        return "0xC0 (" + new tIDN(rIDN).IDN_txt + ")"; ;
                                }
                                else
                                    return "0xC0 (Parameter list does not contain: " + new tIDN(rIDN).IDN_txt + ", or paramlist not available!)";
                            }
                        }
                        else
                        {
                            return "0xC0"; 
                        }
                    }
                    else
                    {
                        return "0xC0";
                    }
                    // Same decode and conversion for the MDT side; the PDO tree is only modified
                    // after both lists are complete.
                    List<Entry> pRx = new List<Entry>();
                    if (lActualParameter2.SetAttr(BitConverter.GetBytes(0x60550001), 0, ref rRevAttr) && rRevAttr == 4)
                    {
                        if (lActualParameter2.SetData(pRXData, 64))
                        {
                            foreach (ushort rIDN in lActualParameter2.GetIDNList())
                            {
                                tSoEParam rTmpPar = null;
                                if ((rTmpPar = iParamList.Find(rSp => rSp.GetIDNNum() == rIDN)) != null)
                                {
                                    Entry rEntry;
                                    if ((rEntry = MailSoE.SoEIDN_2_XMLEntry(rTmpPar, (byte)iParamChannel)) != null)
                                        pRx.Add(rEntry);
                                    else
                                        return "0xC0 (" + new tIDN(rIDN).IDN_txt + ")"; ;
                                }
                                else
                                    return "0xC0 (Parameter list does not contain: " + new tIDN(rIDN).IDN_txt + ", or paramlist not available!)";
                            }
                        }
                        else
                        {
                            return "0xC0"; 
                        }
                    }
                    else
                    {
                        return "0xC0"; 
                    }
                    // Every FMMU is visited; its Inputs sync manager receives the AT entries and
                    // its Outputs sync manager the MDT entries.
                    foreach (FMMU rFMMU in iSlave.fmmu)
                    {
                        SM rTmpSm = null;
                        PDO rTmpPDO = null;
                        // For Input FMMU find SM with Input name 
                        if ((rTmpSm = rFMMU.sm.Find(lSm => lSm.name == FMMUName.Inputs)) != null)
                        { //If there is input SM find PDO with ActualChannel Index
                            // The channel's PDO is found by decoding each PDO index; if absent one
                            // is created.
                            if ((rTmpPDO = rTmpSm.pdos.Find(lPdo => PDOSettingsView.GetChannelFromPDOIndex(lPdo.index) == iParamChannel)) == null)
                                rTmpSm.pdos.Add(rTmpPDO = new PDO(true, "AT " + iParamChannel, (uint)(0x0010 + (iParamChannel << 12))));
                            // The same list instance is assigned to the matching PDO of every
                            // FMMU, so a later change to one PDO's entries shows in all of them.
                            rTmpPDO.entries = pTx;
                        }
                        if ((rTmpSm = rFMMU.sm.Find(lSm => lSm.name == FMMUName.Outputs)) != null)
                        {
                            if ((rTmpPDO = rTmpSm.pdos.Find(lPdo => PDOSettingsView.GetChannelFromPDOIndex(lPdo.index) == iParamChannel)) == null)
                                rTmpSm.pdos.Add(rTmpPDO = new PDO(false, "MDT " + iParamChannel, (uint)(0x0018 + (iParamChannel << 12))));
                            rTmpPDO.entries = pRx;
                        }
                    }
                    return "";
                }
                // Reached when either the 0x0010 or the 0x0018 data is missing for the channel.
                return "0xC0";

            }
            catch (Exception e)
            {
                return e.Message;
            }
        }
        #endregion Push_SoE_PDOSettingsToSlave

        /// <summary>
        /// Returns true if the file is in the legacy format ("DriveParamFileVersion"), otherwise false
        /// </summary>
        /// <param name="fPath">File path to check</param>
        /// <param name="fProt">Protocol(s) found in the file</param>
        /// <returns></returns>
        public static bool IsOldFormatTextFile(string fPath, out MailProt fProt)
        {
            // The file is opened read-only with FileShare.Read, so other readers may keep it open.
            using (NCTFileStream fVELRETORFileStream = new NCTFileStream(fPath, FileMode.Open, FileAccess.Read, FileShare.Read))
            using (StreamReader fStreamReader = new StreamReader(fVELRETORFileStream)) //Open fil for read, and allow reading form anothers process concurrently
            {
                string line = "";
                bool lLegacyFormat = false;
                fProt = 0;
                // Skips lines until the first one holding either version marker; everything before
                // it is ignored.
                do
                {
                    line = fStreamReader.ReadLine();
                }
                while (line.IndexOf("DeviceParamFileVersion") < 0 && line.IndexOf("DriveParamFileVersion") < 0);
                // If one line holds both markers, the Drive check runs second, so the file counts
                // as legacy.
                if (line.IndexOf("DeviceParamFileVersion") > -1)
                {
                    lLegacyFormat = false;
                }
                if (line.IndexOf("DriveParamFileVersion") > -1)
                {
                    lLegacyFormat = true;
                }
                // The search for "Protocol" starts on the line after the version marker and is
                // case-sensitive, while SOE and COE below are matched case-insensitively; both can
                // be set from the same line.
                do
                {
                    line = fStreamReader.ReadLine();
                }
                while (line.IndexOf("Protocol") < 0);
                if (line.ToUpper().IndexOf("SOE") > -1)
                {
                    fProt |= MailProt.SOE;
                }
                if (line.ToUpper().IndexOf("COE") > -1)
                {
                    fProt |= MailProt.COE;
                }
                return lLegacyFormat;
            }
        }
    }
}
