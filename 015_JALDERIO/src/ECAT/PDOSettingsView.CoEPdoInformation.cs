/*
 * Fills the PDO settings view's lists of mappable objects and handles its buttons, checkboxes and
 * layout. Entries come from the CoE mailbox's Tx and Rx mappable lists, which are read either from
 * an XML dictionary or from the device on a background thread. For slaves with neither CoE nor
 * SoE, they come from the slave's XML PDO list; input entries go to objListAvailableInp and output
 * entries to objListAvailableOut. The checkbox handlers write PDOAssign and PDOConfig to slRef and
 * post a message, and they undo the click under the doNotCallEvent guard when settings may not be
 * changed. OnResize shares any size above the minimum between the two list columns and the two
 * list rows.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32.SafeHandles;
using System.IO.Ports;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using Microsoft.Win32; //Registry
using MiriRel;
using TelmeDor;
using CalraDor;
using AlnoTo;
using static AlnoTo.Direct.EtherCAT.MailBox;

namespace JALDERIO.ECAT
{
    public partial class PDOSettingsView : UserControl
    {

        /// <summary>
        /// A "#" anywhere switches to hex parsing of everything after the first two characters,
        /// e.g. "#x1A00" gives "1A00" = 6656, while "6656" without "#" is parsed as decimal to the
        /// same value. Null text throws from IndexOf, bad digits throw FormatException and a
        /// negative decimal such as "-1" throws OverflowException.
        /// </summary>
        public static uint HexDecValueToUint(string HexDecValueString)
        {
            if (HexDecValueString.IndexOf("#") > -1)
                return Convert.ToUInt32(HexDecValueString.Substring(2), 16);
            return Convert.ToUInt32(HexDecValueString);
        }

        /// <summary>
        /// Same parse as HexDecValueToUint, but signed: hex digits are read as a 32-bit
        /// two's-complement pattern, so "#xFFFFFFFF" yields -1, while decimal text may carry a
        /// minus sign.
        /// </summary>
        static int HexDecValueToSint(string HexDecValueString)
        {
            if (HexDecValueString.IndexOf("#") > -1)
                return Convert.ToInt32(HexDecValueString.Substring(2), 16);
            return Convert.ToInt32(HexDecValueString);
        }

        #region EventHanndles

        /// <summary>
        /// The checks run from the outside in: a slave is set, it speaks CoE, the
        /// tryXmlDictIfSDONotSupported setting is on, its CoE mailbox exists, no earlier dictionary
        /// read failed, and its parameter list does not already come from XML. The first check that
        /// fails decides which message box appears. Only when all of them pass is the dictionary
        /// read and the available lists rebuilt.
        /// </summary>
        private void nctButton_ReadXmlDict_Click(object sender, EventArgs e)
        {
            if (slRef != null)
            {
                if ((slRef.mailProt & MailProt.COE) == MailProt.COE)
                {
                    if((ConfigurationView.SettingFlag & SettingFlags.tryXmlDictIfSDONotSupported) == SettingFlags.tryXmlDictIfSDONotSupported)
                    {
                        if (slRef != null)
                        {
                            if (slRef.mailCoE != null)
                            {
                                if (!slRef.mailCoE.DicionaryAlreadyFailed)
                                {
                                    if (!slRef.mailCoE.ParamListFromXmlDictionary)
                                    {
                                        // ReadXmlDictionary is called outside the try block below,
                                        // so an exception from it is not reported by the
                                        // refresh-failed message.
                                        slRef.mailCoE.ReadXmlDictionary();

                                        //Refresh Available list
                                        try
                                        {
                                            // Both lists are emptied before refilling, so entries
                                            // from the earlier source are not kept next to the
                                            // dictionary entries. Tx entries feed the input list
                                            // and Rx entries feed the output list.
                                            objListAvailableInp.Clear();
                                            objListAvailableOut.Clear();

                                            foreach (Entry temp in slRef.mailCoE.TxPDOMappableEntryList)
                                            {
                                                objListAvailableInp.Add(temp);
                                            }
                                            foreach (Entry temp in slRef.mailCoE.RxPDOMappableEntryList)
                                            {
                                                objListAvailableOut.Add(temp);
                                            }

                                            // The " (xml)" suffix marks where the available list
                                            // came from, matching the suffix GetCoEPDOInformation
                                            // sets when ParamListFromXmlDictionary is true.
                                            nctLabel_ObjAvailable.Text = ZentaDex_Resource.PDOSET_AVAILABLEVARIABLES
                                              + " (xml)";
                                            // The state label reads OK only when both lists were
                                            // refilled without an exception.
                                            nctLabel_PdoInfoState.Text = "PDOInfo: OK";
                                        }
                                        catch (Exception ex)
                                        {
                                            // A null entry list makes foreach throw and ends here.
                                            // The lists may then be partly filled, because they
                                            // were cleared before the failure.
                                            VELRETORMessageBox.Show(null, "Refreshing available variables from XML Dictionary failed!\n" + ex.Message,
                                                CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error);
                                        }
                                    }
                                    else
                                        VELRETORMessageBox.Show("Dictionary has been already read!\nRestart CNC controller to re-read XML Dictionary!");
                                }
                                else
                                    VELRETORMessageBox.Show("Dictionary has been already failed!\nPress AutoScan to enable XML Dictionary re-reading!");
                            }
                            else
                                VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0E6", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error);
                        }
                        else
                            VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0E7", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error);
                    }
                    else
                        VELRETORMessageBox.Show("Dictionary reading is disabled!\nEnable XML Dictionary reading in Advanced settigs!");
                }
                else
                    VELRETORMessageBox.Show("Device does not support CoE protocol!");
            }
            else
                VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC104"
                + "\nDevice is NULL!", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error);
        }

        private void nctButton_AvailablePDOs_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Controls move only when the control is wider than 532 or taller than 544; below those
        /// sizes the designer layout stays. Growth beyond minWidth or minHeight is split in half,
        /// and integer division drops an odd pixel. Any exception during layout is swallowed by the
        /// empty catch.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            try
            {
                base.OnResize(e);
                if (Width > 532)
                {
                    // The right-hand arrow and manual-add buttons keep a 30 px gap from the right
                    // edge, e.g. at Width 800 a 24 px wide button lands at X = 800 - 24 - 30 =
                    // 746.
                    nctButton_DownObj.Bounds = new Rectangle(
                        Width - nctButton_DownObj.Width - 30, nctButton_DownObj.Location.Y,
                        nctButton_DownObj.Width, nctButton_DownObj.Height);
                    nctButton_UpObj.Bounds = new Rectangle(
                        Width - nctButton_UpObj.Width - 30, nctButton_UpObj.Location.Y,
                        nctButton_UpObj.Width, nctButton_UpObj.Height);
                    nctButton_DownPDO.Bounds = new Rectangle(
                        Width - nctButton_DownPDO.Width - 30, nctButton_DownPDO.Location.Y,
                        nctButton_DownPDO.Width, nctButton_DownPDO.Height);
                    nctButton_UpPDO.Bounds = new Rectangle(
                        Width - nctButton_UpPDO.Width - 30, nctButton_UpPDO.Location.Y,
                        nctButton_UpPDO.Width, nctButton_UpPDO.Height);

                    nctButton_AddPDOManually.Bounds = new Rectangle(
                        Width - nctButton_AddPDOManually.Width - 30, nctButton_AddPDOManually.Location.Y,
                        nctButton_AddPDOManually.Width, nctButton_AddPDOManually.Height);
                    nctButton_AddObjManually.Bounds = new Rectangle(
                        Width - nctButton_AddObjManually.Width - 30, nctButton_AddObjManually.Location.Y,
                        nctButton_AddObjManually.Width, nctButton_AddObjManually.Height);

                    // The right list column starts at 255 plus half the extra width, and both
                    // columns grow by that half. With Width = minWidth + 100, the assignment list
                    // sits at X 305 and is 260 wide, and the available PDO list on the left is
                    // also 260 wide.
                    dataListView_PDOAssign.Bounds = new Rectangle(255 + (Width - minWidth) / 2,
                        dataListView_PDOAssign.Location.Y, 210 + (Width - minWidth) / 2,
                        dataListView_PDOAssign.Height);
                    // The available PDO list copies the assignment list's Y and height, which
                    // keeps the top row of lists aligned.
                    dataListView_PDOAvailable.Bounds = new Rectangle(dataListView_PDOAvailable.Location.X,
                        dataListView_PDOAssign.Location.Y, 210 + (Width - minWidth) / 2,
                        dataListView_PDOAssign.Height);

                    dataListView_PDOContent.Bounds = new Rectangle(255 + (Width - minWidth) / 2,
                        dataListView_PDOContent.Location.Y, 210 + (Width - minWidth) / 2,
                        dataListView_PDOContent.Height);
                    dataListView_ObjectsAvailable.Bounds = new Rectangle(dataListView_ObjectsAvailable.Location.X,
                        dataListView_ObjectsAvailable.Location.Y, 210 + (Width - minWidth) / 2,
                        dataListView_ObjectsAvailable.Height);


                    // The sync manager list's width equals the content list's right-edge
                    // coordinate (X + Width), which was set just above, so this line must stay
                    // after the content list's bounds.
                    dataListView_SyncManList.Bounds = new Rectangle(dataListView_SyncManList.Location.X,
                    dataListView_SyncManList.Location.Y, dataListView_PDOContent.Location.X+ dataListView_PDOContent.Width,
                    dataListView_SyncManList.Height);


                    // The add and delete buttons sit 5 px right of the available PDO list's new
                    // right edge, so these lines depend on that list's width being set first.
                    // Their Y is set later in the height block, which keeps this X.
                    nctButton_AddPDO.Bounds = new Rectangle(
                        dataListView_PDOAvailable.Location.X + dataListView_PDOAvailable.Width + 5, nctButton_AddPDO.Location.Y,
                        nctButton_AddPDO.Width, nctButton_AddPDO.Height);
                    nctButton_DelPDO.Bounds = new Rectangle(
                        dataListView_PDOAvailable.Location.X + dataListView_PDOAvailable.Width + 5, nctButton_DelPDO.Location.Y,
                        nctButton_DelPDO.Width, nctButton_DelPDO.Height);
                    nctButton_AddObj.Bounds = new Rectangle(
                        dataListView_PDOAvailable.Location.X + dataListView_PDOAvailable.Width + 5, nctButton_AddObj.Location.Y,
                        nctButton_AddObj.Width, nctButton_AddObj.Height);
                    nctButton_DelObj.Bounds = new Rectangle(
                        dataListView_PDOAvailable.Location.X + dataListView_PDOAvailable.Width + 5, nctButton_DelObj.Location.Y,
                        nctButton_DelObj.Width, nctButton_DelObj.Height);

                    nctLabel_PDOAssignment.Bounds = new Rectangle(dataListView_PDOAssign.Location.X,
                        nctLabel_PDOAssignment.Location.Y,
                        nctLabel_PDOAssignment.Width, nctLabel_PDOAssignment.Height);
                    nctLabel_PDOContent.Bounds = new Rectangle(dataListView_PDOContent.Location.X,
                        nctLabel_PDOContent.Location.Y,
                        nctLabel_PDOContent.Width, nctLabel_PDOContent.Height);
                    // Both checkboxes are kept 10 px from the right edge.
                    checkBox_PDOAssign.Bounds = new Rectangle(Width - checkBox_PDOAssign.Width - 10,
                    checkBox_PDOAssign.Location.Y, checkBox_PDOAssign.Width, checkBox_PDOAssign.Height);
                    checkBox_PDOConfig.Bounds = new Rectangle(Width - checkBox_PDOConfig.Width - 10,
                    checkBox_PDOConfig.Location.Y, checkBox_PDOConfig.Width, checkBox_PDOConfig.Height);
                }

                // The vertical pass runs after the horizontal one and reads the Location.X values
                // it has just set, so only Y values and heights change here.
                if (Height > 544)
                {
                    // Bottom-row buttons are pinned 12 px above the bottom edge.
                    nctButton_PDOOverview.Bounds = new Rectangle(nctButton_PDOOverview.Location.X,
                           Height - nctButton_PDOOverview.Height - 12,
                           nctButton_PDOOverview.Width, nctButton_PDOOverview.Height);

                    nctButton_ReadXmlDict.Bounds = new Rectangle(nctButton_ReadXmlDict.Location.X,
                        Height - nctButton_ReadXmlDict.Height - 12,
                        nctButton_ReadXmlDict.Width, nctButton_ReadXmlDict.Height);

                    nctButton_PDOUpload.Bounds = new Rectangle(nctButton_PDOUpload.Location.X,
                   Height - nctButton_PDOUpload.Height - 12,
                   nctButton_PDOUpload.Width, nctButton_PDOUpload.Height);

                    nctButton_PDODownload.Bounds = new Rectangle(nctButton_PDODownload.Location.X,
                   Height - nctButton_PDODownload.Height - 12,
                   nctButton_PDODownload.Width, nctButton_PDODownload.Height);

                    // Each list is 140 px plus half the extra height, and the lower row starts at
                    // 356 plus that half. Height = minHeight + 60 gives 170 px lists with the
                    // lower row at Y 386.
                    dataListView_PDOAssign.Bounds = new Rectangle(dataListView_PDOAssign.Location.X,
                        dataListView_PDOAssign.Location.Y, dataListView_PDOAssign.Width,
                        140 + (Height - minHeight) / 2);
                    dataListView_PDOAvailable.Bounds = new Rectangle(dataListView_PDOAvailable.Location.X,
                        dataListView_PDOAvailable.Location.Y, dataListView_PDOAvailable.Width,
                        140 + (Height - minHeight) / 2);

                    dataListView_PDOContent.Bounds = new Rectangle(dataListView_PDOContent.Location.X,
                        356 + (Height - minHeight) / 2, dataListView_PDOContent.Width,
                        140 + (Height - minHeight) / 2);
                    dataListView_ObjectsAvailable.Bounds = new Rectangle(dataListView_ObjectsAvailable.Location.X,
                        356 + (Height - minHeight) / 2, dataListView_ObjectsAvailable.Width,
                        140 + (Height - minHeight) / 2);

                    // Labels sit one pixel above the list they title, following the lower lists'
                    // new Y.
                    nctLabel_ObjAvailable.Bounds = new Rectangle(nctLabel_ObjAvailable.Location.X,
                        dataListView_ObjectsAvailable.Location.Y - nctLabel_ObjAvailable.Height - 1,
                        nctLabel_ObjAvailable.Width, nctLabel_ObjAvailable.Height);
                    nctLabel_PDOContent.Bounds = new Rectangle(nctLabel_PDOContent.Location.X,
                        dataListView_PDOContent.Location.Y - nctLabel_PDOContent.Height - 1,
                        nctLabel_PDOContent.Width, nctLabel_PDOContent.Height);

                    // These positions use the list heights set above. Delete and down buttons
                    // start one button height below the list's middle, while up and add buttons
                    // start two button heights above it, which leaves room around the middle for
                    // the manual-add button.
                    nctButton_DelPDO.Bounds = new Rectangle(nctButton_DelPDO.Location.X,
                        dataListView_PDOAssign.Location.Y + dataListView_PDOAssign.Height / 2 + nctButton_DelPDO.Height,
                        nctButton_DelPDO.Width, nctButton_DelPDO.Height);
                    nctButton_DownPDO.Bounds = new Rectangle(nctButton_DownPDO.Location.X,
                        dataListView_PDOAssign.Location.Y + dataListView_PDOAssign.Height / 2 + nctButton_DownPDO.Height,
                        nctButton_DownPDO.Width, nctButton_DownPDO.Height);
                    nctButton_UpPDO.Bounds = new Rectangle(nctButton_UpPDO.Location.X,
                        dataListView_PDOAssign.Location.Y + dataListView_PDOAssign.Height / 2 - 2 * nctButton_UpPDO.Height,
                        nctButton_UpPDO.Width, nctButton_UpPDO.Height);
                    nctButton_AddPDO.Bounds = new Rectangle(nctButton_AddPDO.Location.X,
                        dataListView_PDOAssign.Location.Y + dataListView_PDOAssign.Height / 2 - 2 * nctButton_AddPDO.Height,
                        nctButton_AddPDO.Width, nctButton_AddPDO.Height);

                    nctButton_UpObj.Bounds = new Rectangle(nctButton_UpObj.Location.X,
                        dataListView_PDOContent.Location.Y + dataListView_PDOContent.Height / 2 - 2 * nctButton_UpObj.Height,
                        nctButton_UpObj.Width, nctButton_UpObj.Height);
                    nctButton_AddObj.Bounds = new Rectangle(nctButton_AddObj.Location.X,
                        dataListView_PDOContent.Location.Y + dataListView_PDOContent.Height / 2 - 2 * nctButton_AddObj.Height,
                        nctButton_AddObj.Width, nctButton_AddObj.Height);
                    nctButton_DownObj.Bounds = new Rectangle(nctButton_DownObj.Location.X,
                        dataListView_PDOContent.Location.Y + dataListView_PDOContent.Height / 2 + nctButton_DownObj.Height,
                        nctButton_DownObj.Width, nctButton_DownObj.Height);
                    nctButton_DelObj.Bounds = new Rectangle(nctButton_DelObj.Location.X,
                        dataListView_PDOContent.Location.Y + dataListView_PDOContent.Height / 2 + nctButton_DelObj.Height,
                        nctButton_DelObj.Width, nctButton_DelObj.Height);

                    // Manual-add buttons are centred on their lists: list Y plus half of (list
                    // height minus button height).
                    nctButton_AddPDOManually.Bounds = new Rectangle(nctButton_AddPDOManually.Location.X,
                        dataListView_PDOAssign.Location.Y + (dataListView_PDOAssign.Height - nctButton_AddPDOManually.Height) / 2,
                        nctButton_AddPDOManually.Width, nctButton_AddPDOManually.Height);
                    nctButton_AddObjManually.Bounds = new Rectangle(nctButton_AddObjManually.Location.X,
                        dataListView_PDOContent.Location.Y + (dataListView_PDOContent.Height - nctButton_AddObjManually.Height) / 2,
                        nctButton_AddObjManually.Width, nctButton_AddObjManually.Height);
                }
            }
            catch { }
        }

        private void nctButton_AddPDOManually_Click(object sender, EventArgs e)
        {
        }

        private void nctButton_AddObjManually_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// When the handler flips the checkbox back, that assignment raises CheckStateChanged
        /// again. doNotCallEvent makes the nested call do nothing, which prevents a loop.
        /// </summary>
        private void checkBox_PDOAssign_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                if (!doNotCallEvent)
                {
                    // When pdoSettingModifiable returns false, the click is undone by inverting
                    // Checked again, and the slave keeps its old value.
                    if (!pdoSettingModifiable())
                    {
                        doNotCallEvent = true;
                        checkBox_PDOAssign.Checked = !checkBox_PDOAssign.Checked;
                        doNotCallEvent = false;
                        return;
                    }

                    // The new state goes to slRef.PDOAssign, and a message carrying the 1-based
                    // slave number (physNum + 1) and the new CheckState is passed to CMessages.
                    // Any exception here or above is dropped by the empty catch.
                    slRef.PDOAssign = checkBox_PDOAssign.Checked;
                    CMessages.SetMsgFromCSharp(
                       0,
                       9,
                       166,
                       slRef.physNum + 1, 0, 0, 0.0,
                       "PDOSET Sl:" + (slRef.physNum + 1).ToString() + " PDOAssign:" + checkBox_PDOAssign.CheckState.ToString());
                }
            }
            catch { }
        }

        /// <summary>
        /// Same flow as the PDOAssign handler, but there is no try/catch, so exceptions from
        /// pdoSettingModifiable, slRef or CMessages leave the event handler.
        /// </summary>
        private void checkBox_PDOConfig_CheckStateChanged(object sender, EventArgs e)
        {
            if (!doNotCallEvent)
            {
                if (!pdoSettingModifiable())
                {
                    doNotCallEvent = true;
                    checkBox_PDOConfig.Checked = !checkBox_PDOConfig.Checked;
                    doNotCallEvent = false;
                    return;
                }

                slRef.PDOConfig = checkBox_PDOConfig.Checked;
                CMessages.SetMsgFromCSharp(
                   0,
                   9,
                   166,
                   slRef.physNum + 1, 0, 0, 0.0,
                   "PDOSET Sl:" + (slRef.physNum + 1).ToString() + " PDOConfig:" + checkBox_PDOConfig.CheckState.ToString());

                // checkFixedPdoAttribute runs only when PDOConfig is switched on. A true result
                // only shows an information box, and the setting stays on.
                if (checkBox_PDOConfig.Checked)
                {
                    if (checkFixedPdoAttribute(slRef))
                        VELRETORMessageBox.Show(null, "The process data contains Fixed PDOs!\n"
                        + "Fixed PDOs do not generate InitCmds!", "Info", VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Information);
                }
            }
        }

        public void cbPDOMappingCheck(MBDataHeader iHeader, byte[] iData, uint iDataSize, uint iErrCode, MBDataState iMBState, MailRequest iLastReq, int iSlaveIndex)
        {
        }

        public void cbPDOMappingInit(MBDataHeader iHeader, byte[] iData, uint iDataSize, uint iErrCode, MBDataState iMBState, MailRequest iLastReq, int iSlaveIndex)
        {
        }

        public void chBoxMapControl(bool setVal)
        {
        }

        public void cbPDOAssignInit(MBDataHeader iHeader, byte[] iData, uint iDataSize, uint iErrCode, MBDataState iMBState, MailRequest iLastReq, int iSlaveIndex)
        {
        }

        public void chBoxAssControl(bool setVal)
        {
        }

        /// <summary>
        /// Enables or disables the ten list-editing buttons together; the bottom-row buttons and
        /// the two checkboxes are left as they are.
        /// </summary>
        private void enableControls(bool enaBttn)
        {
            nctButton_AddObj.Enabled = enaBttn;
            nctButton_DelObj.Enabled = enaBttn;
            nctButton_AddPDO.Enabled = enaBttn;
            nctButton_DelPDO.Enabled = enaBttn;
            nctButton_UpObj.Enabled = enaBttn;
            nctButton_DownObj.Enabled = enaBttn;
            nctButton_UpPDO.Enabled = enaBttn;
            nctButton_DownPDO.Enabled = enaBttn;
            nctButton_AddPDOManually.Enabled = enaBttn;
            nctButton_AddObjManually.Enabled = enaBttn;
        }

        #endregion

        #region OnObjectRead informations
        /// <summary>
        /// Works only for slaves with CoE and a CoE mailbox. While either mappable list is null, it
        /// either uses an XML dictionary that is already loaded or starts a device read whose
        /// result comes back through pdoInfoUploadEnded. Once both lists exist, it copies them in
        /// and refreshes the whole view. Any exception ends in the 0xC174 box and message.
        /// </summary>
        private void GetCoEPDOInformation()
        {
            //On CoE based slaves I can read objects directly
            try
            {
                if ((slRef.mailProt & MailProt.COE) == MailProt.COE && slRef.mailCoE != null)
                {
                    // A null list on either side means the PDO information has not been gathered
                    // yet, so the read path below is taken.
                    if(slRef.mailCoE.TxPDOMappableEntryList == null || slRef.mailCoE.RxPDOMappableEntryList == null)
                    {
                        slRef.mailCoE.IsListRdy();
                        // With an XML dictionary, the lists are filled at once. Then, if a sync
                        // manager row and a PDO row are selected and the sync manager index lies
                        // inside slaveSMList, the object list is filled for the selected PDO.
                        if (slRef.mailCoE.ParamListFromXmlDictionary)
                        {
                            fillMappableEntryList(slRef);

                            List<PDO> tempPdoList = new List<PDO>();

                            if (dataListView_SyncManList.CurrentRowIndex > -1)
                            {
                                if (dataListView_PDOAssign.CurrentRowIndex > -1)
                                {
                                    if (slaveSMList.Count > 0)
                                    {
                                        if (slaveSMList.Count > dataListView_SyncManList.CurrentRowIndex)
                                        {
                                            List<PDO> tempRdList = slaveSMList[dataListView_SyncManList.CurrentRowIndex].pdos;
                                            tempPdoList = tempRdList;
                                            if (tempPdoList != null)
                                                if (tempPdoList.Count > 0)
                                                {
                                                    // filldListView_ObjAvailable receives the selected
                                                    // PDO's input flag and the channel that
                                                    // GetChannelFromPDOIndex derives from its index.
                                                    filldListView_ObjAvailable(tempPdoList[dataListView_PDOAssign.CurrentRowIndex].input,
                                                        GetChannelFromPDOIndex(tempPdoList[dataListView_PDOAssign.CurrentRowIndex].index));
                                                }
                                        }
                                    }
                                }
                            }
                        }else
                        {
                            // A device read starts only for a connected slave whose CoE mailbox is
                            // not busy. Otherwise nothing starts and no message appears, except
                            // that the PDOInfo label is hidden when the slave is disconnected.
                            if (slRef.Connected)
                            {
                                if (!slRef.mailCoE.getBusyFlag())
                                {
                                    // StartPDOInfoThread returning false means the read did not
                                    // start. Error text containing 0xC175 is shown as an
                                    // in-progress note rather than an error, and it is not passed
                                    // to CMessages.
                                    if (!slRef.mailCoE.StartPDOInfoThread(new MailCoE.pdoInfoCBFunction(pdoInfoUploadEnded)))
                                    {
                                        if (slRef.mailCoE.pdoInfoErrorString.IndexOf("0xC175") < 0)
                                        {
                                            VELRETORMessageBox.Show(null, slRef.mailCoE.pdoInfoErrorString, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error);
                                            CMessages.SetMsgFromCSharp(
                                                0,
                                                9,
                                                166,
                                                slRef.physNum + 1, 0, 0, 0.0, slRef.mailCoE.pdoInfoErrorString);
                                        }
                                        else
                                            VELRETORMessageBox.Show(null, "Gathering PDO information is in progress.\nPlease wait...", "Info",
                                                VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Information);
                                    }
                                }
                            }
                            else
                            {
                                nctLabel_PdoInfoState.Visible = false;
                            }
                        }
                    }else
                    {
                        // Both lists exist, so they are appended to the available lists without
                        // clearing here. The label suffix shows whether they came from the XML
                        // dictionary or the device, and refreshPdoSettingView(null) redraws the
                        // view.
                        fillMappableEntryList(slRef);
                        nctLabel_ObjAvailable.Text = ZentaDex_Resource.PDOSET_AVAILABLEVARIABLES
                           + (slRef.mailCoE.ParamListFromXmlDictionary ? " (xml)" : " (" + ZentaDex_Resource.DEVICE.ToLower() + ")");
                        nctLabel_PdoInfoState.Visible = true;
                        nctLabel_PdoInfoState.Text = "PDOInfo: OK";
                        refreshPdoSettingView(null);
                    }
                }
            }
            catch
            {
                // Failures from any step above, including starting the background read, are
                // reported under code 0xC174, both in a box and through CMessages.
                VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC174"
                + "\nCoE PDO Information failed!", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error);
                CMessages.SetMsgFromCSharp(
                  0,
                  9,
                  166,
                  slRef.physNum + 1, 0, 0, 0.0, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC174"
                  + "\nCoE PDO Information failed!");
            }
        }

        /// <summary>
        /// Appends the mappable entries of sl to objListAvailableInp and objListAvailableOut
        /// without clearing them first. The protocol tests use sl while the entries are read from
        /// slRef; the callers shown pass slRef, so both name the same slave. Any exception is
        /// swallowed, and the lists keep whatever was appended before it.
        /// </summary>
        private void fillMappableEntryList(Slave sl)
        {
            try
            {
                if(sl != null)
                {
                    // CoE is tested before SoE, so a slave with both flags set takes the CoE
                    // branch. A null Tx or Rx list is simply skipped.
                    if ((sl.mailProt & MailProt.COE) == MailProt.COE)
                    {
                        if(sl.mailCoE != null)
                        {
                            if(slRef.mailCoE.TxPDOMappableEntryList != null)
                            {
                                foreach (Entry temp in slRef.mailCoE.TxPDOMappableEntryList)
                                {
                                     objListAvailableInp.Add(temp);
                                }
                            }
                                
                            if(slRef.mailCoE.RxPDOMappableEntryList != null)
                            {
                                foreach (Entry temp in slRef.mailCoE.RxPDOMappableEntryList)
                                {
                                    objListAvailableOut.Add(temp);
                                }
                            }
                        }
                    }else if ((sl.mailProt & MailProt.SOE) == MailProt.SOE)
                    {
                        // Nothing is added for SoE slaves.
                        if (sl.mailSoE != null)
                        {
                        }
                    }else
                    {
                        // Slaves with neither CoE nor SoE use the XML PDO list. Each non-null
                        // PDO's non-null entries go to the input list when PDO.input is true, and
                        // to the output list otherwise.
                        if(slRef.xmlPDOList != null)
                        {
                            foreach (PDO temp in slRef.xmlPDOList)
                            {
                                if (temp != null)
                                {
                                    if (temp.input)
                                    {
                                        if (temp.entries != null)
                                        {
                                            foreach (Entry temp2 in temp.entries)
                                            {
                                                if(temp2 != null)
                                                {
                                                    objListAvailableInp.Add(temp2);
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (temp.entries != null)
                                        {
                                            foreach (Entry temp2 in temp.entries)
                                            {
                                                if (temp2 != null)
                                                {
                                                    objListAvailableOut.Add(temp2);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                
            }catch { }
        }

        /// <summary>
        /// Forwards to receiveSoEPDOInfo_TESZT.
        /// </summary>
        private void GetSoEPDOInformations_TESZT()
        {
            receiveSoEPDOInfo_TESZT();
        }
        #endregion
    }
}
