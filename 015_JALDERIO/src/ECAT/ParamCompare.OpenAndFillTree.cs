/*
 * Loads a parameter or startup file chosen by the user into one of two comparison panels, A or B,
 * and renders a panel's loaded data as a tree. OpenFile picks a parser from the file extension and
 * builds every result into the *_Temp fields. Only when the whole load succeeds are those
 * references copied into the matching _A or _B fields and listsOk set, so a failed or cancelled
 * load leaves that panel's earlier data untouched. fillTreeView then takes one panel's lists and
 * builds FileInfo, FileComment, Parameters and Startup branches, reading the startup header and
 * data lists by the same index. OnResize enforces a minimum window size and splits any extra width
 * between the two tree views.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using CalraDor;
using static AlnoTo.Direct.EtherCAT.MailBox;
using TelmeDor;
using MiriRel;

namespace JALDERIO.ECAT
{
	public partial class ParamCompare : TouchRealForm
    {

        #region FORM EVENTS
        /// <summary>
        /// Returns true only when a file was chosen, parsed without a fatal error and committed to
        /// the panel named by panelLetter. Parse and protocol failures show a message and return
        /// false. A bad panel letter, a cancelled dialog, an empty file name or a declined TwinCAT
        /// prompt return false without a message.
        /// </summary>
        private bool OpenFile(char panelLetter)
        {
            //Initialisation
            paramObjList_Temp = new List<object>();
            // New lists are created on every call because a successful load hands these same list
            // objects to the _A or _B fields. Reusing them would let a later load rewrite the data
            // of a panel that is already loaded.
            initCmdDatas_Temp = new List<byte[]>();
            initCmdHeads_Temp = new List<MBDataHeader>();
            fileComment_Temp = new List<string>();
            fileInfo_Temp = new List<string>();
            deviceIdentifier_Temp = "";

            // fileVers stays 0 unless a text parser writes it, and only the PAR/TXT branches read
            // it.
            double fileVers = 0;

            // Working collections that the parsers fill. initCmdList_DRV and initCmdChkList_DRV
            // hold the IDN numbers of startup parameters (a write list and a check list), which
            // are later looked up in paramList_DRV.
            SortedList<ushort, tCoESDO> objDict_COE = new SortedList<ushort, tCoESDO>();
            List<tSoEParam> paramList_DRV = new List<tSoEParam>();
            List<ushort> initCmdList_DRV = new List<ushort>();
            List<ushort> initCmdChkList_DRV = new List<ushort>();
            SortedList<ushort, configParamInfo> cfgPInfo = new SortedList<ushort, configParamInfo>();


            // loadResult collects non-fatal messages from the text parsers and is only looked at
            // near the end of the PAR/TXT case.
            List<string> loadResult = null;

            // The filter offers text parameter files, .drv and .old binaries, device .bin files
            // and all files. The chosen file is dispatched by its extension below, not by the
            // filter index.
            FileDialogOpenNew fDS = new FileDialogOpenNew();
            fDS.Filter = CommonText.TextFilesFilterPar;
            fDS.Filter += "|Bináris fájl (*.drv)|*.drv";
            fDS.Filter += "|Bináris fájl (*.old)|*.old";
            fDS.Filter += "|Device file (*.bin)|*.bin";
            fDS.Filter += "|" + CommonText.TextFilesFilterAll;

            // An invalid panel letter is rejected before the dialog is shown, so nothing is read
            // for it.
            if (panelLetter != 'A' && panelLetter != 'B')
                return false;

            try
            {
                if (fDS.ShowDialog() == DialogResult.OK)
                {
                    if (fDS.FileName != "")
                    {
                        // The extension is everything after the last dot, upper-cased, so
                        // "C:\data\axis1.par" gives "PAR". A name with no dot makes LastIndexOf
                        // return -1, so the whole name is taken and normally lands in the default
                        // case.
                        string fileType = fDS.FileName.Substring(fDS.FileName.LastIndexOf(".") + 1).ToUpper();
                        switch (fileType)
                        {
                            case "PAR":
                            case "TXT":
                                //Check Protocol
                                if (ConfigurationView.IsOldFormatTextFile(fDS.FileName, out mailProt_Temp))
                                {//old file type
                                    // The XOR is true only when exactly one of the SOE and COE
                                    // flags is set. A file declaring both protocols, or neither,
                                    // is rejected.
                                    if (!((mailProt_Temp & MailProt.SOE) == MailProt.SOE ^ (mailProt_Temp & MailProt.COE) == MailProt.COE))
                                    {
                                        VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0AD" + "\nInvalid protocol!", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                                        return false;
                                    }

                                    //Check protocol.
                                    if ((mailProt_Temp & MailProt.SOE) == MailProt.SOE)
                                    {//oldSOE type
                                        // The legacy SOE reader fills the local lists by ref. A
                                        // non-empty errMessage means a fatal error, so nothing is
                                        // committed.
                                        errMessage = ConfigurationView.TextFileOpen_Legacy(fDS.FileName, ref loadResult, ref fileInfo_Temp,
                                            ref fileVers, ref paramList_DRV, ref cfgPInfo, ref initCmdList_DRV, ref initCmdChkList_DRV);
                                        if (errMessage != "")
                                        {
                                            VELRETORMessageBox.Show(null, errMessage, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                                            return false;
                                        }
                                        else
                                        { //SUCCESS

                                            sourceType_Temp = sourceTypes.PARSOEOLD;
                                            mailProt_Temp = MailProt.SOE;
                                            deviceIdentifier_Temp = Path.GetFileName(fDS.FileName);
                                            // The version is cut to two decimals: 1.237 becomes
                                            // (int)123.7 = 123, then 1.23, giving the info line
                                            // "PARSOEOLD v1.23".
                                            fileInfo_Temp.Add(sourceType_Temp.ToString() + " v" + ((int)(fileVers * 100) / 100d).ToString());

                                            foreach (tSoEParam param in paramList_DRV)
                                            {
                                                paramObjList_Temp.Add(param);
                                            }

                                            //Set Startup
                                            //Startup elements which were not read from DP
                                            foreach (ushort idnToWrite in initCmdList_DRV)
                                            {
                                                // Each IDN in the write list is looked up in the
                                                // parameter list, and the first match wins. An IDN
                                                // with no matching parameter is skipped and adds
                                                // nothing to either startup list.
                                                tSoEParam param = paramList_DRV.Find(lPar => { return lPar.GetIDNNum() == idnToWrite; });
                                                if (param != null)
                                                {
                                                    // Header for a write-list entry. Its ExtraFlag
                                                    // (0x0C) is the only field that differs from the
                                                    // check-list headers (0x16) built below.
                                                    MBDataHeader head = new MBDataHeader();
                                                    head.Index = param.GetIDNNum();
                                                    head.SubIndex = 0;
                                                    head.MailType = (byte)MailTypes.ECT_MBXPROT_SOE;
                                                    head.ExtraFlag = 0x0C;
                                                    head.Service = 0x00;
                                                    head.OpCode = 0x03;
                                                    head.Flag = 0x40;
                                                    head.ListIndex = 0x00;


                                                    // Header and data are appended together so that
                                                    // index i of initCmdHeads_Temp always pairs with
                                                    // index i of initCmdDatas_Temp. fillTreeView reads
                                                    // both lists by that shared index.
                                                    initCmdHeads_Temp.Add(head);
                                                    // Clone gives the startup entry its own array, so
                                                    // later edits to it do not change the array that
                                                    // GetDataByte2 returned.
                                                    initCmdDatas_Temp.Add((byte[])param.GetDataByte2(attrReq.Value).Clone());
                                                }
                                            }
                                            //atomatikus? g¿r¿k vÕgvelþ paramÕterek
                                            foreach (ushort idnToCheck in initCmdChkList_DRV)
                                            {
                                                // The check list is resolved the same way and
                                                // appended after every write-list entry, so the
                                                // startup list holds writes first, then checks.
                                                tSoEParam param = paramList_DRV.Find(lPar => { return lPar.GetIDNNum() == idnToCheck; });
                                                if (param != null)
                                                {
                                                    MBDataHeader head = new MBDataHeader();
                                                    head.Index = param.GetIDNNum();
                                                    head.SubIndex = 0;
                                                    head.ExtraFlag = 0x16;
                                                    head.Service = 0x00;
                                                    head.OpCode = 0x03;
                                                    head.Flag = 0x40;
                                                    head.MailType = (byte)MailTypes.ECT_MBXPROT_SOE;
                                                    head.ListIndex = 0x00;


                                                    initCmdHeads_Temp.Add(head);
                                                    initCmdDatas_Temp.Add((byte[])param.GetDataByte2(attrReq.Value).Clone());
                                                }
                                            }
                                            // This break leaves the switch and goes straight to
                                            // the commit, skipping the loadResult message block
                                            // further down in this case.
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        // Old-format files are accepted only for SOE. An old file
                                        // whose single protocol flag is COE ends here.
                                        VELRETORMessageBox.Show(null, "Invalid protocol!", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                                        return false;
                                    }

                                }
                                else if ((mailProt_Temp & MailProt.SOE) == MailProt.SOE ^ (mailProt_Temp & MailProt.COE) == MailProt.COE)
                                { //new file type

                                    //Check Protocol
                                    if ((mailProt_Temp & MailProt.COE) == MailProt.COE)
                                    {//COE type
                                        // The COE reader uses out parameters, so it replaces
                                        // initCmdDatas_Temp, initCmdHeads_Temp, fileInfo_Temp and
                                        // fileComment_Temp with the lists it returns. The empty
                                        // lists created at the start are dropped.
                                        errMessage = ConfigurationViewCoE.TextFileOpen(fDS.FileName, out loadResult, out fileInfo_Temp,
                                            out fileVers, out fileComment_Temp, out objDict_COE, out initCmdDatas_Temp, out initCmdHeads_Temp);
                                        if (errMessage != "")
                                        {
                                            VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_ERR_IMPORT + "\n" + errMessage, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                                            return false;
                                        }
                                        else
                                        { //SUCCESS
                                            sourceType_Temp = sourceTypes.PARCOE;
                                            mailProt_Temp = MailProt.COE;
                                            // The identifier is the text after the last backslash,
                                            // which is the file name for a backslash-separated
                                            // path. If there is no backslash, LastIndexOf gives -1
                                            // and the whole string is used.
                                            deviceIdentifier_Temp = fDS.FileName.Substring(fDS.FileName.LastIndexOf("\\") + 1);
                                            fileInfo_Temp.Add(sourceType_Temp.ToString() + " v" + ((int)(fileVers * 100) / 100d).ToString());

                                            // SortedList values come out in ascending key order,
                                            // so the COE objects are stored sorted by their ushort
                                            // key.
                                            foreach (tCoESDO param in objDict_COE.Values)
                                            {
                                                paramObjList_Temp.Add(param);
                                            }
                                        }


                                    }
                                    else if ((mailProt_Temp & MailProt.SOE) == MailProt.SOE)
                                    {//SOE type
                                        // The new-format SOE reader takes loadResult,
                                        // fileInfo_Temp and fileComment_Temp by ref and returns
                                        // the version, the parameters and both startup lists as
                                        // out values.
                                        errMessage = ConfigurationView.TextFileOpen(fDS.FileName, ref loadResult, ref fileInfo_Temp,
                                            ref fileComment_Temp, out fileVers, out paramList_DRV, out initCmdHeads_Temp, out initCmdDatas_Temp);
                                        if (errMessage != "")
                                        {
                                            VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_ERR_IMPORT + "\n" + errMessage, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                                            return false;
                                        }
                                        else
                                        { //SUCCESS

                                            sourceType_Temp = sourceTypes.PARSOE;
                                            mailProt_Temp = MailProt.SOE;
                                            deviceIdentifier_Temp = fDS.FileName.Substring(fDS.FileName.LastIndexOf("\\") + 1);
                                            fileInfo_Temp.Add(sourceType_Temp.ToString() + " v" + fileVers.ToString());

                                            foreach (tSoEParam param in paramList_DRV)
                                            {
                                                paramObjList_Temp.Add(param);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // This is the new-format text file whose protocol flags are
                                    // both set or both clear.
                                    VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0AD" + "\nInvalid protocol!", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                                    return false;
                                }


                                // Non-fatal messages are shown after a successful text load,
                                // capped at ten lines. With 12 messages the box lists the first 10
                                // followed by "...". The load still commits after the box is
                                // closed.
                                if (loadResult == null || loadResult.Count <= 0)
                                    break;
                                string str = "";
                                for (int i = 0; (i < 10) && (i < loadResult.Count); i++)
                                    str += loadResult[i] + "\n";
                                if (loadResult.Count > 10)
                                    str += "...";
                                VELRETORMessageBox.Show(null, str, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                                break;
                            case "OLD":
                            case "DRV":
                                // The binary reader fills the parameter list and both startup IDN
                                // lists in place. An empty errMessage means success.
                                errMessage = ConfigurationView.BinaryFileOpen(fDS.FileName, ref paramList_DRV, ref initCmdList_DRV, ref initCmdChkList_DRV);
                                if (errMessage == "")
                                {//Success

                                    sourceType_Temp = sourceTypes.DRV;
                                    mailProt_Temp = MailProt.SOE;
                                    deviceIdentifier_Temp = fDS.FileName.Substring(fDS.FileName.LastIndexOf("\\") + 1);

                                    //fix an imported element (null element bugfix)
                                    for (int i = paramList_DRV.Count - 1; i > -1; i--)
                                    {
                                        if (paramList_DRV[i] == null || paramList_DRV[i].Value == null)
                                        {
                                            paramList_DRV.RemoveAt(i);
                                        }
                                    }

                                    //Set Startup
                                    //Startup elements which were not read from DP
                                    foreach (ushort idnToWrite in initCmdList_DRV)
                                    {
                                        tSoEParam param = paramList_DRV.Find(lPar => lPar != null && lPar.GetIDNNum() == idnToWrite);
                                        if (param != null)
                                        {
                                            MBDataHeader head = new MBDataHeader();
                                            // The header index is the IDN that was looked up,
                                            // which equals the matched parameter's IDN number.
                                            head.Index = (idnToWrite);
                                            head.SubIndex = 0;
                                            head.ExtraFlag = 0x0C;
                                            head.Service = 0x00;
                                            head.OpCode = 0x03;
                                            head.Flag = 0x40;
                                            head.MailType = (byte)MailTypes.ECT_MBXPROT_SOE;
                                            head.ListIndex = 0x00;


                                            initCmdHeads_Temp.Add(head);
                                            initCmdDatas_Temp.Add((byte[])param.GetDataByte2(attrReq.Value).Clone());
                                        }
                                    }

                                    // Check-list entries are built the same way with ExtraFlag
                                    // 0x16, after all write-list entries, so the order matches the
                                    // text-file branches.
                                    foreach (ushort idnToWrite in initCmdChkList_DRV)
                                    {
                                        tSoEParam param = paramList_DRV.Find(lPar => lPar != null && lPar.GetIDNNum() == idnToWrite);
                                        if (param != null)
                                        {
                                            MBDataHeader head = new MBDataHeader();
                                            head.Index = (idnToWrite);
                                            head.SubIndex = 0;
                                            head.ExtraFlag = 0x16;
                                            head.Service = 0x00;
                                            head.OpCode = 0x03;
                                            head.Flag = 0x40;
                                            head.MailType = (byte)MailTypes.ECT_MBXPROT_SOE;
                                            head.ListIndex = 0x00;

                                            initCmdHeads_Temp.Add(head);
                                            initCmdDatas_Temp.Add((byte[])param.GetDataByte2(attrReq.Value).Clone());
                                        }
                                    }
                                    // Parameters are added only after the cleanup above, so the
                                    // DRV panel list contains no null entries.
                                    foreach (tSoEParam param in paramList_DRV)
                                    {
                                        paramObjList_Temp.Add(param);
                                    }

                                    //Get BECKHOFF Info
                                    try
                                    {
                                        // The file name is read as four 8-character hex fields
                                        // after the last backslash: vendor ID, product code,
                                        // revision number and serial number. For example, a name
                                        // starting "0000000A" gives vendor ID 10. A shorter or
                                        // non-hex name makes Substring or Convert throw, and the
                                        // catch adds placeholder lines instead. The load continues
                                        // either way.
                                        int i = fDS.FileName.LastIndexOf("\\") + 1;
                                        UInt32 vendId = Convert.ToUInt32(fDS.FileName.Substring(i, 8), 16);
                                        UInt32 prodCode = Convert.ToUInt32(fDS.FileName.Substring(i + 8, 8), 16);
                                        UInt32 revNum = Convert.ToUInt32(fDS.FileName.Substring(i + 16, 8), 16);
                                        UInt32 serNum = Convert.ToUInt32(fDS.FileName.Substring(i + 24, 8), 16);

                                        fileInfo_Temp.Add("Name: " + "-");
                                        fileInfo_Temp.Add("VendorID: " + vendId + " (0x" + vendId.ToString("X") + ")");
                                        fileInfo_Temp.Add("Product Code: " + prodCode + " (0x" + prodCode.ToString("X") + ")");
                                        fileInfo_Temp.Add("Revision Number: " + revNum + " (0x" + revNum.ToString("X") + ")");
                                        fileInfo_Temp.Add("Serial Number: " + serNum + " (0x" + serNum.ToString("X") + ")");
                                        fileInfo_Temp.Add("Protocols: SOE");
                                    }
                                    catch
                                    {
                                        fileInfo_Temp.Add("Name: " + "-");
                                        fileInfo_Temp.Add("VendorID: - (-)");
                                        fileInfo_Temp.Add("Product Code: - (-)");
                                        fileInfo_Temp.Add("Revision Number: - (-)");
                                        fileInfo_Temp.Add("Serial Number: - (-)");
                                        fileInfo_Temp.Add("Protocols: SOE");
                                    }
                                    // The source type is always appended as the last info line,
                                    // after the six device lines.
                                    fileInfo_Temp.Add(sourceType_Temp.ToString());

                                    break;
                                }
                                else
                                {
                                    VELRETORMessageBox.Show(null, errMessage, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                                    return false;
                                }
                            case "BIN":
                                // A placeholder Slave is passed by ref for ParseDeviceBIN to fill
                                // with the device identity and protocol.
                                Slave devEcatDat = new Slave("", 0, 0, 0, 0, 0, 0); uint eepromSize = 0;
                                // A BIN load carries only startup data, so paramObjList_Temp stays
                                // empty and the Parameters branch will have no entries.
                                if (DriveFileBrowser.ParseDeviceBIN(fDS.FileName, ref devEcatDat, ref eepromSize, ref initCmdHeads_Temp, ref initCmdDatas_Temp))
                                {
                                    // An empty startup list is rejected, because for BIN loads the
                                    // startup list is the only content to compare.
                                    if (initCmdHeads_Temp.Count == 0)
                                    {
                                        VELRETORMessageBox.Show("Startup list is empty!");
                                        return false;
                                    }

                                    sourceType_Temp = sourceTypes.DEVICEBIN;
                                    // The protocol comes from the parsed device data here, rather
                                    // than being fixed to SOE as in the DRV branch.
                                    mailProt_Temp = devEcatDat.mailProt;
                                    deviceIdentifier_Temp = fDS.FileName.Substring(fDS.FileName.LastIndexOf("\\") + 1);

                                    //Get Device Info
                                    try
                                    {
                                        fileInfo_Temp.Add("Name: " + "-");
                                        fileInfo_Temp.Add("VendorID: " + devEcatDat.vendId + " (0x" + devEcatDat.vendId.ToString("X") + ")");
                                        fileInfo_Temp.Add("Product Code: " + devEcatDat.prodCode + " (0x" + devEcatDat.prodCode.ToString("X") + ")");
                                        fileInfo_Temp.Add("Revision Number: " + devEcatDat.revNum + " (0x" + devEcatDat.revNum.ToString("X") + ")");
                                        fileInfo_Temp.Add("Serial Number: " + devEcatDat.serNum + " (0x" + devEcatDat.serNum.ToString("X") + ")");
                                        fileInfo_Temp.Add("Protocols: SOE");
                                    }
                                    catch
                                    {
                                        fileInfo_Temp.Add("Name: " + "-");
                                        fileInfo_Temp.Add("VendorID: - (-)");
                                        fileInfo_Temp.Add("Product Code: - (-)");
                                        fileInfo_Temp.Add("Revision Number: - (-)");
                                        fileInfo_Temp.Add("Serial Number: - (-)");
                                        fileInfo_Temp.Add("Protocols: SOE");
                                    }

                                    fileInfo_Temp.Add(sourceType_Temp.ToString());

                                }
                                else
                                {
                                    VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_ERR_IMPORT, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                                    return false;
                                }
                                break;
                            case "XML": //TwinCAT
                                // The XML file is read only after the user confirms the TwinCAT
                                // interpretation. Cancelling returns false without an error box.
                                if (VELRETORMessageBox.Show(null, "This file will be considered as TwinCAT startup file!", "Info", VELRETORMessageBoxButtons.OKCancel, VELRETORMessageBoxIcon.Information, VELRETORMessageBoxDefaultButton.Button1) == VELRETORDialogResult.OK)
                                {
                                    // The TwinCAT import fills only the two startup lists. The
                                    // parameter list stays empty, and no device identity is
                                    // available, so only placeholder info lines are added.
                                    if (ConfigurationView.TwinCAT_StartUp_Import_V2(fDS.FileName, null, ref initCmdHeads_Temp, ref initCmdDatas_Temp, false))
                                    {
                                        if (initCmdHeads_Temp.Count == 0)
                                        {
                                            VELRETORMessageBox.Show("Startup list is empty!");
                                            return false;
                                        }

                                        // The XML load is recorded with the same source type as a
                                        // device BIN load.
                                        sourceType_Temp = sourceTypes.DEVICEBIN;
                                        mailProt_Temp = MailProt.SOE;
                                        deviceIdentifier_Temp = fDS.FileName.Substring(fDS.FileName.LastIndexOf("\\") + 1);

                                        fileInfo_Temp.Add("Name: " + "-");
                                        fileInfo_Temp.Add("VendorID: - (-)");
                                        fileInfo_Temp.Add("Product Code: - (-)");
                                        fileInfo_Temp.Add("Revision Number: - (-)");
                                        fileInfo_Temp.Add("Serial Number: - (-)");
                                        fileInfo_Temp.Add("Protocols: SOE");

                                        fileInfo_Temp.Add("Converted from BECKHOFF TwinCAT");
                                    }
                                    else
                                    {
                                        // Import failure is reported with its own error code, and
                                        // the panel keeps its previous data.
                                        VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0B9", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);//XML import error
                                        return false;
                                    }
                                }
                                else
                                {
                                    return false;
                                }

                                break;
                            default:
                                // Any other extension (for example "CSV", or a full name without a
                                // dot) is rejected before anything is committed.
                                VELRETORMessageBox.Show(null, "Unknown file extension: " + fileType, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                                return false;
                        }

                        //SUCCESS ---> Refresh tree node lists

                        //!Letter check!
                        if (panelLetter == 'A')
                        {
                            //A
                            paramObjList_A = paramObjList_Temp;
                            // The panel fields take the same list objects as the temporaries, not
                            // copies. That is why the temporaries are recreated at the start of
                            // each call. listsOk_A marks panel A as holding a successful load.
                            initCmdDatas_A = initCmdDatas_Temp;
                            initCmdHeads_A = initCmdHeads_Temp;
                            fileComment_A = fileComment_Temp;
                            fileInfo_A = fileInfo_Temp;
                            deviceIdentifier_A = deviceIdentifier_Temp;
                            sourceType_A = sourceType_Temp;
                            mailProt_A = mailProt_Temp;
                            listsOk_A = true;
                        }
                        else
                        {
                            //B
                            paramObjList_B = paramObjList_Temp;
                            // Panel B gets the same hand-over. Only the chosen panel is touched,
                            // so the other panel keeps its data.
                            initCmdDatas_B = initCmdDatas_Temp;
                            initCmdHeads_B = initCmdHeads_Temp;
                            fileComment_B = fileComment_Temp;
                            fileInfo_B = fileInfo_Temp;
                            deviceIdentifier_B = deviceIdentifier_Temp;
                            sourceType_B = sourceType_Temp;
                            mailProt_B = mailProt_Temp;
                            listsOk_B = true;
                        }
                        return true;
                    }
                    // An OK dialog with an empty file name commits nothing.
                    return false;
                }
                // The user cancelled the dialog.
                return false;
            }
            catch
            {
                // Any exception in the loading steps, including one from a parser, Substring or
                // Clone, ends here with a generic unknown-format message. The panel assignment is
                // the last step, so a thrown load never reaches it.
                VELRETORMessageBox.Show(null, ZentaDex_Resource.PAR_TXT_FILEFORMATUNKNOWN, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                return false;
            }
        }

        protected override void OnResize(EventArgs e)
        {
            // Size clamping and tree layout are skipped while minimized, so the minimized bounds
            // never change the tree sizes.
            if (WindowState != FormWindowState.Minimized)
            {
                //Minimum size management
                if (this.Width < winWidth)
                    this.Width = winWidth;

                // The form cannot shrink below winWidth by winHeight. Setting Width or Height here
                // can trigger another resize pass, which then finds the size within limits.
                if (this.Height < winHeight)
                    this.Height = winHeight;

                // The base handler runs after clamping, so Resize subscribers see the corrected
                // size.
                base.OnResize(e);

                //befûlt listbox szÚlessÕgÕnek helyes ÕrtÕkre ÃllÃt·sa ablak ·tmÕretezÕsÕkor
                if (treeView_A != null)
                    //original width + added window size
                    treeView_A.Width = tV_A_Width - 5 + (this.Width - winWidth) / 2;
                // Extra width beyond winWidth is split evenly with integer division. If winWidth
                // were 800 and the form 1001 wide, each tree would gain 100 pixels, and tree B
                // would also move 100 pixels right so it stays beside tree A. Tree B's width is
                // derived from tV_A_Width.
                if (treeView_B != null)
                    treeView_B.Bounds = new System.Drawing.Rectangle(
                        tV_B_LocX + (this.Width - winWidth) / 2,
                        treeView_B.Location.Y,
                        tV_A_Width - 2 + (this.Width - winWidth) / 2,
                        treeView_B.Height);
            }
        }

        #endregion

        #region Common Tools

        //create the tree
        private void fillTreeView(TreeView tV, List<object> parList, List<string> fInfoList, List<string> fCommentList, string devIndentifier,
            List<MBDataHeader> initCmdHeaderList, List<byte[]> initCmdDataList, MailProt mProt, sourceTypes fFileType)
        {
            // Clears tV and rebuilds it from one panel's lists: info lines, comment lines,
            // parameters (SOE or COE, chosen by mProt) and startup entries. Faults in single
            // entries are marked by colour and summed up in one message per kind. Any other
            // exception shows its message and clears listsOk for both panels.
            try
            {
                // The Parameters root is created before the early-return check but only filled
                // after the Startup branch is built.
                TreeNode root2 = new TreeNode("Parameters");
                tSoEParam SoEpar;

                bool erroneousMain = false;
                bool nullPointer = false;
                bool erroneousSubElem = false;

                // A null tree or node collection returns without drawing or touching the listsOk
                // flags.
                if (tV != null && tV.Nodes != null)
                    tV.Nodes.Clear();
                else
                    return;
                tV.CheckBoxes = false;

                // The device identifier goes into the root label, for example "FileInfo
                // (axis1.par)".
                TreeNode root0 = new TreeNode("FileInfo" + " (" + devIndentifier + ")");
                foreach (string str in fInfoList)
                {
                    root0.Nodes.Add(str);
                }

                TreeNode root1 = new TreeNode("FileComment");
                foreach (string str in fCommentList)
                {
                    root1.Nodes.Add(str);
                }

                TreeNode root3 = new TreeNode("Startup");
                // The loop runs over the header count, and the matching data entry is read inside
                // the try. If the data list is shorter, the missing index throws and that entry is
                // shown as an error node rather than ending the whole tree.
                for (int iter = 0; iter < initCmdHeaderList.Count; iter++)
                {
                    TreeNode tVN_obj = new TreeNode("");
                    try
                    {
                        //fill the temporary tus node object with the header and data
                        treeNodeFromInitCmd(tVN_obj, initCmdHeaderList[iter], initCmdDataList[iter], parList, mProt);
                    }
                    catch
                    {
                        //an error occured
                        tVN_obj.Text += "  Error!";
                        // Error colours mark the failed startup node. These same colours are
                        // tested below to flag the whole Startup root.
                        tVN_obj.BackColor = colorErrB;
                        tVN_obj.ForeColor = colorErrF;
                    }
                    // The colour test flags the node whether colorErrB was set by the catch above
                    // or during filling.
                    if (tVN_obj.BackColor == colorErrB)
                    {
                        //Add to the diff list
                        erroneousSubElem = true;
                    }

                    //set the node tag to be the index of the initecmd objct in the initcmd list
                    tVN_obj.Tag = iter;

                    //add treenode to the tree
                    root3.Nodes.Add(tVN_obj);
                }

                
                // SOE is tested first, so a protocol value with both flags set is drawn as SOE.
                if ((mProt & MailProt.SOE) == MailProt.SOE)
                {
                    //SOE SO IT IS A DRV FILE

                    //fill the tree with parameter elements. iterate through the paramlist
                    foreach (object obj in parList)
                    {
                        // The as cast gives null both for null entries and for objects of another
                        // type. Both cases set nullPointer and add no node.
                        SoEpar = obj as tSoEParam;
                        if (SoEpar != null)
                        {//if the object is an SOE element

                            // SOE nodes are labelled with the parameter's IDN text before
                            // treeNodeFromSoE fills them.
                            TreeNode tVN_par = new TreeNode(SoEpar.IDN);
                            treeNodeFromSoE(tVN_par, SoEpar);
                            if (tVN_par.BackColor == colorErrB)
                            {
                                //Add to the diff list
                                erroneousMain = true;
                            }

                            //add treenode to the tree
                            root2.Nodes.Add(tVN_par);
                        }
                        else
                        {//else (should not happen. Not an SOE element)
                            nullPointer = true;
                            continue;
                        }
                    }


                }

                else if ((mProt & MailProt.COE) == MailProt.COE)
                {
                    //COE SO IT IS A PAR FILE

                    //fill the tree with parameter elements. iterate through the paramlist
                    foreach (object obj in parList)
                    {
                        // For COE, each entry of an object's EntryList gets its own node, in the
                        // list's value order.
                        tCoESDO coeObj = obj as tCoESDO;
                        if (coeObj != null)
                        {//if the object is an COE element

                            //Sorted on the top by subindex too
                            foreach (tCoEEntry coeEntryObj in coeObj.EntryList.Values)
                            {

                                // The label is the object index in 4 hex digits and the subindex
                                // in 2. For example, index 0x6040 with subindex 1 gives
                                // "0x6040:01".
                                TreeNode tVN_par = new TreeNode("" + "0x" + coeObj.Index.ToString("X4") + ":" + coeEntryObj.SubIndex.ToString("X2"));
                                tV.Text = tVN_par.Text;
                                treeNodeFromCoE(tVN_par, coeEntryObj);
                                // A COE entry node coloured as an error marks the Parameters root,
                                // the same way as for SOE nodes.
                                if (tVN_par.BackColor == colorErrB)
                                {
                                    //Add to the diff list
                                    erroneousMain = true;
                                }

                                //add treenode to the tree
                                root2.Nodes.Add(tVN_par);
                            }


                            
                        }
                        else
                        {//else (should not happen. Not an COE element)
                            nullPointer = true;
                            continue;
                        }
                    }

                }
                else
                {//Unknown Protocol
                    // With neither flag set, the Parameters branch stays empty, but the tree is
                    // still built and shown.
                    VELRETORMessageBox.Show(null, "Unknown protocol!\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0C8", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                }

                //Display NULL error
                if (nullPointer)
                {
                    // One message covers every skipped entry, however many there were.
                    VELRETORMessageBox.Show(null, "NULL parameter was found!\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0AF", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                }

                //Color error
                if (erroneousMain)
                {
                    // The whole Parameters root is coloured when any parameter node carried the
                    // error colour.
                    root2.ForeColor = colorErrF;
                    root2.BackColor = colorErrB;
                }

                //Color error 2
                if (erroneousSubElem)
                {
                    // Startup errors colour the Startup root and also raise a message box, unlike
                    // parameter errors, which are only coloured.
                    root3.ForeColor = colorErrF;
                    root3.BackColor = colorErrB;
                    VELRETORMessageBox.Show(null, "Startup reading error occured!\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0C6", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                }

                //IF BINARY FILE
                if (fFileType == sourceTypes.DRV)
                {
                    //Refresh the tree node root.
                    root2 = new TreeNode("Parameters");
                }
                

                


                //Add the node with specified params to the main node list
                tV.Nodes.Add(root0);
                // The roots are added in a fixed order: FileInfo, FileComment, Parameters,
                // Startup.
                tV.Nodes.Add(root1);
                tV.Nodes.Add(root2);
                tV.Nodes.Add(root3);


                // Invalidate asks the control to repaint with the new nodes.
                tV.Invalidate();
            }
            catch (Exception ex)
            {
                // A failure while drawing either panel marks both panels as not loaded, whichever
                // tree was being filled.
                listsOk_A = false;
                listsOk_B = false;
                VELRETORMessageBox.Show(null, ex.Message, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
            }
        }

        #endregion


    }
}
