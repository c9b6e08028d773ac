/*
 * A Windows Forms user control that lists the SoE parameters of one slave and lets the user
 * refresh, edit and comment them. Init binds the control to a slave's SoE mailbox and resets
 * per-session state. Double-clicks are routed either to a refresh request or to editing, which
 * passes checkWriteProtection and then opens a command form or editParValue. editParValue writes
 * the value through the mailbox and can also add it to the startup list with MailBox.AskReq.
 * Comments are kept in the slave's commentList as tagged strings; CommentChanged writes them and
 * CommentDisplay parses them back into the list.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.ComponentModel;

using static AlnoTo.Direct.EtherCAT.MailBox;
using AlnoTo.EtherCAT;
using TelmeDor;
using MiriRel;


#endregion

namespace JALDERIO.ECAT
{

    public partial class ConfigurationView : UserControl
    {
        #region Variables

        private MBDataHeader gHead;
        EcatSoEListDialog ModListDial = new EcatSoEListDialog();
        EcatSoEEditDialog ModValueDial = new EcatSoEEditDialog();
        
        public MailBoxWin.ecatMenuHandlerDlg enaEcatMenu;
        public MailBoxWin.ecatMenuHandlerDlg disEcatMenu;
        
        tSoEParam tPar;
        /// <summary>
        /// SoE mailbox of the slave given to Init; it serves cached parameters through GetSoEPar
        /// and takes value writes through NewAskReq.
        /// </summary>
        MailSoE actualSlave;
        /// <summary>
        /// Slave given to Init; it supplies the AL state, the physical number used for startup
        /// writes and log text, the comment list and the saved flag.
        /// </summary>
        Slave actSlRef;
        
        /// <summary>
        /// Set while a modal edit dialog is open and when Init gets no usable slave; cleared again
        /// when editing ends or Init succeeds.
        /// </summary>
        bool timerStopped;
        bool readToggle;
        int tryCount;
        
        //Par Copy
        int parSetSource;
        int parSetDest;
        bool parSetModStartup;
        
        
        //ParameterSet
        parSetCopyStates parSetCopyState = parSetCopyStates.ChkS219List;
        string errorStrCopy;
        List<tSoEParam> srcCopyList;
        List<tSoEParam> trgCopyList;

        //Param
        tSoEParam cPar; 
        
        /// <summary>
        /// Channel index used as the SubIndex of startup write headers and as the comment channel
        /// letter, where 0 gives 'A' and 1 gives 'B'.
        /// </summary>
        int actualChannel;
        

        
        /// <summary>
        /// Filter state is kept across slaves, because Init passes these four values to
        /// SetParamFilters each time it binds a new slave.
        /// </summary>
        ParamFilter_Set actualParamSet = ParamFilter_Set.All;
        ParamFilter_Type actualParamType = ParamFilter_Type.All;
        int actualParamGroup = -1;
        bool showParamListSorted = false;
        int selectedActLine, selectedMaxLine;
        bool fillListRdy;
        
        //Export
        bool exportInProgress;
        
        //Import
        bool importInProgress;
        
        // Copy
        bool parSetCopyInProgress;

        //DriveClick
        bool driveClickInProgress;

        int elementNumOfInitCmds;
        int initCmdCounter; //add and remove operation
        bool callBackError;
        DriveClick driveClick;
        string exportFileName;
        
        bool duplicatedInitCmdWarning = true;
        
        string lastUsedDirectory = "";
        List<ushort> filteredIDNList = new List<ushort>();
        List<ushort> getParList = new List<ushort>();

        /// <summary>
        /// Steps of the SoE export state machine; start is explicitly 0, so it is also the default
        /// value of stExport.
        /// </summary>
        enum exportStatesSoE{
            start =0,
            stExizst,
            paramExists,
            initCmdWriteList,
            reqPar,
            exportReq,
            writeToFile,
            done,
            error,
            stInitCmdWait,
            stInitCmdCheck
        };

        exportStatesSoE stExport;
        List<MBDataHeader> exportInitCmdHeaderList;
        List<byte[]> exportInitCmdDataList;
        
        Thread exportThread;
        Slave exportSlave;
        /// <summary>
        /// Volatile, so that the export thread and the UI thread see each other's writes to these
        /// flags without cached values.
        /// </summary>
        volatile bool uploadIsRunning;
        volatile bool exportIsRunning;
        
        string tString;

        commStat actCommState;


        GetS18S19 stGetS18S19;
        
        
        /// <summary>
        /// Steps of the GetS21S22 sequence; the check state is 0, so it is also the default value
        /// of stGetS21S22.
        /// </summary>
        enum GetS21S22
        {
            stChkS21S22 = 0,
            stGetS21List,
            stGetS22List
        }
        
        GetS21S22 stGetS21S22;
        
        

        GetLists stGetLists;
        int actParList;


        ImportStates importState;
        bool preOpRequest;
        
        /// <summary>
        /// Cached S18 and S19 lists; Init sets both to null while it resets stGetS18S19 to its
        /// check state, so they are fetched again for the new slave.
        /// </summary>
        List<ushort> s18List;
        List<ushort> s19List;

        List<tSoEParam> paramListFromImport;
        List<tSoEParam> checkParList;
        
        #endregion
        #region Controls
        private System.ComponentModel.IContainer components;
        private DataListView configDataListView;
        private ProgressBar configProgressBar1;
        private CheckBox checkBox_AutoRefresh;
        private ComboBox comboBox1;
        private CheckBox checkBox_refreshsetval;
        private CheckBox checkBox_AutoRefreshsetval;
        private ComboBox comboBox_Channel;
        private ComboBox comboBox2;
        #endregion
        #region Constructor
        /// <summary>
        /// Sets localized texts, hides the Identify button, builds the list columns and wires the
        /// list's double-click and validation events before the style is applied.
        /// </summary>
        public ConfigurationView()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();
            
            velretorButton_AddToStartup.Text = ZentaDex_Resource.ADD_TO_STARTUP;
            velretorButton_Export.Text = ZentaDex_Resource.SOE_TXT_EXPORT;
            velretorButton_Import.Text = ZentaDex_Resource.SOE_TXT_IMPORT;
            
            velretorButton_Advanced.Text = "Advanced";
            velretorButton_Advanced.Enabled = true;

            velretorLabel_FilteredList.Text = ZentaDex_Resource.PAR_TXT_DISPLAYEDLISTFILTERED;
            
            checkBox_AutoRefresh.Text = ZentaDex_Resource.CONTINUOUS_REFRESH;
            checkBox_AutoRefresh.Checked = false;
            // DropDownList limits the channel box to its own items; the location is set after
            // InitializeComponent, so it overrides the designer position.
            comboBox_Channel.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox_Channel.Location = new Point(253, 48);
            velretorButton_Identify.Visible = false;
            // Columns must exist before the handlers run, since both handlers index sub-items by
            // column position.
            configDataListView_CreateColumns();
            configDataListView.EventDoubleClick += new EventHandler(configDataListView_EventDoubleClick);
            configDataListView.ValidatingData += new DataListView.CancelDataEventHandler(configDataListView_ValidatingData);
            
            SetMyFormStyle();
        }
        #endregion
        
        #region Events
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
        }
        #endregion

        #region Method
        /********************************************************************Init*/
        public void Init(Slave sl)
        {
            // While an import is running, Init does nothing at all, so the import keeps its slave
            // and all of its state.
            if (!importInProgress){
                // Without a slave or an SoE mailbox, the timer flag is set and the previous slave
                // references stay in place.
                if (sl == null || sl.mailSoE == null){
                    timerStopped = true;
                    return;
                }

                actSlRef=sl;
                actualSlave = sl.mailSoE;

                // Resets every per-session flag and step state, so nothing left over from the
                // previous slave carries over.
                fillListRdy = false;
                tryCount = 0;
                checkBox_AutoRefresh.Checked = false;
                configProgressBar1.Visible = false;

                importInProgress = false;
                exportInProgress = false;
                parSetCopyInProgress = false;
                preOpRequest = false;
                driveClickInProgress = false;
                stGetS18S19 = GetS18S19.stChkS18S19;

                s18List = null;
                s19List = null;

                // Reapplies the current filters, applies the channel and clears the list before
                // the timer flag is released for the new slave.
                SetParamFilters(actualParamSet, actualParamType, actualParamGroup, showParamListSorted);
                applySoEChannel();
                clearDataListView();

                // Both flags are set last, after the list has been cleared.
                readToggle = true;
                timerStopped = false;
            }
        }
        

        /// <summary>
        /// Fills the list with 200 rows whose first cell is the index followed by "S" (row 5 shows
        /// "5S") and which each get an added "+" sub-item, then refreshes the scrollbar.
        /// </summary>
        private void DListViewTest()
        {

            for (int i = 0; i < 200; i++)
            {
                configDataListView.Items.Add(new DataListViewItem());
                configDataListView.Items[i].SubItems.Add("+");
                configDataListView.Items[i].SubItems[0].Text = i.ToString() + "S";
            }           
            configDataListView.InvalidateScrollbar(true);
        }

        /// <summary>
        /// Double-click handler; the column decides the action: Get asks for a new read, Data opens
        /// an editor. Any exception is caught and ignored, so a bad row does nothing.
        /// </summary>
        private void configDataListView_EventDoubleClick(object sender, EventArgs e)
        {
            int iCol = configDataListView.CurrentColIndex;
            int iRow = configDataListView.CurrentRowIndex;
            tSoEParam par = null;
            try
            {
                // CurrentRowIndex is -1 when no row is selected; the handler then does nothing.
                if (configDataListView.CurrentRowIndex > -1)
                {
                    // Column 5 holds the IDN number as decimal text, which is the key for every
                    // GetSoEPar lookup.
                    ushort idn = Convert.ToUInt16(configDataListView.Items[iRow].SubItems[5].Text);
                    switch (iCol)
                    {
                        // Ignored while continuous refresh is on.
                        case ((int)Col.Get): //RefreshValue
                            if (!checkBox_AutoRefresh.Checked)
                            {
                                if (actualSlave.GetSoEPar(idn, ref par) && par != null)
                                {
                                    // Clearing the Value-ready bit marks the value as unread; an
                                    // error state is reset to Init, so the parameter is no longer
                                    // flagged as failed.
                                    par.AttrRdy &= ~attrReq.Value;
                                    if (par.CommunicationState == commStat.Stat_Error)
                                    {
                                        par.ChangeCommunicationState(commStat.Stat_Init);
                                    }
                                    
                                    // Clears the row's RefreshVal bit and puts the reading text
                                    // into the value cell until the new value arrives.
                                    configDataListView.Items[iRow].Tag = ((ConfigViewRowInfo)configDataListView.Items[iRow].Tag & ~ConfigViewRowInfo.RefreshVal);
                                    configDataListView.Items[iRow].SubItems[2].Text = ZentaDex_Resource.PAR_DIAGNOSTIC_READING;
                                }
                            }   
                        break;
                        
                        // Editing needs a value that has already been read; otherwise, or if the
                        // parameter is not cached, an error box with a fixed code is shown
                        // instead.
                        case ((int)Col.Data)://Modification
                            if (actualSlave.GetSoEPar(idn, ref par) && par != null)
                            {
                                if ((par.AttrRdy & attrReq.Value) == attrReq.Value)
                                {
                                    // The timer flag is set for the whole modal edit, so the value
                                    // is not changed under the open dialog, and it is cleared
                                    // again afterwards on every path that does not throw.
                                    timerStopped = true;
                                    bool chgVal = false;
                                    
                                    // A false result means the user refused to write a protected
                                    // parameter, so no dialog opens.
                                    if (checkWriteProtection(par, actSlRef.ALstate))
                                    {
                                        // Command parameters open the procedure command form; the
                                        // showAllProcedureCommands setting decides what that form
                                        // lists. After any command, the row counts as changed.
                                        if (par.Attr.Command == true)
                                        {
                                            using (SoECommandForm procCommForm = new SoECommandForm())
                                            {
                                                procCommForm.Init(actSlRef, par, ((SettingFlag & SettingFlags.showAllProcedureCommands) == SettingFlags.showAllProcedureCommands));
                                                procCommForm.ShowDialog();
                                            }
                                            chgVal = true;
                                        }
                                        else if (editParValue(par, actSlRef.ALstate, iRow))
                                        {
                                            chgVal = true;
                                        }
                                        
                                        // After a change, the value is marked unread and both row
                                        // flags are cleared, so the row is read and drawn again
                                        // instead of showing a stale value.
                                        if (chgVal)
                                        {
                                            par.AttrRdy &= ~attrReq.Value;
                                            configDataListView.Items[iRow].Tag = (ConfigViewRowInfo)configDataListView.Items[iRow].Tag & ~ConfigViewRowInfo.RefreshVal;
                                            configDataListView.Items[iRow].Tag = (ConfigViewRowInfo)configDataListView.Items[iRow].Tag & ~ConfigViewRowInfo.SetVal;
                                            configDataListView.Items[iRow].SubItems[2].Text = "";
                                        }
                                    }

                                    timerStopped = false;
                                }
                                else
                                {
                                    VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC06F", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                                }
                            }
                            else
                            {
                                VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC070", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                            }
                        break;
                    }
                }
            }
            catch {}
        }
            
        /******************************************EditDialogOperations*/
        private bool checkWriteProtection(tSoEParam _par, tALStatus _slStat)
        {
            // Warns only when writeProtectedEditWarning is set. The warning fires when a
            // write-protect attribute matches a bit in the current AL state; for example WrPrSOp
            // together with a state containing SafeOp.
            if ((SettingFlag & SettingFlags.writeProtectedEditWarning) == SettingFlags.writeProtectedEditWarning)
            {
                //Check if param is only PreOp editable and send it to SafeOp or Op, check Dlc
                if ((_par.Attr.WrPrPOp && (_slStat & tALStatus.PreOp) == tALStatus.PreOp) ||
                    (_par.Attr.WrPrSOp && (_slStat & tALStatus.SafeOp) == tALStatus.SafeOp) ||
                    (_par.Attr.WrPrOp && (_slStat & tALStatus.Op) == tALStatus.Op))
                {
                    // Only parameters shorter than 4 bytes get the question; longer ones, and
                    // those not matching, return true without asking.
                    if ((int)_par.Attr.DataLen < 4)
                    {
                        // No or Abort cancels the edit. Yes goes on, and any other result returns
                        // true without changing settings.
                        switch (VELRETORMessageBox.Show(null, ZentaDex_Resource.ECAT_SoEParProtected + _slStat.ToString() +"\n"+ ZentaDex_Resource.PAR_ASK_WRITEATTEMPT, CommonText.TextQuestion, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button1))
                        {
                            case VELRETORDialogResult.No:
                            case VELRETORDialogResult.Abort: return false;//No,Abort
                            // After Yes, SettingFlag keeps only the listed flags.
                            // writeProtectedEditWarning is not in the list, so it is cleared and
                            // the question is not asked again.
                            case VELRETORDialogResult.Yes: break;
                            default: return true;
                        }
                        //Disable the next MsgBoxes
                        SettingFlag &= (  SettingFlags.askBeforeImportStartup
                                         | SettingFlags.askBeforeParameterDownload
                                         | SettingFlags.showAllProcedureCommands
                                         | SettingFlags.showAllCommunicationMessgages
                                         | SettingFlags.exportLegacyTextFormat
                                         | SettingFlags.exportLegacyTextActualValue
                                         | SettingFlags.importInitCmdDeleteExisting
                                         | SettingFlags.skipWriteProtectedDownload
                                         | SettingFlags.exportDeviceActualValues
                                         | SettingFlags.exportDeviceStartupList
                                         | SettingFlags.importFixedInitCmdAsNotFixed
                                         | SettingFlags.showWarningFixedParOperation
                                         | SettingFlags.pdoReadsNameTypeFromDevice
                                         | SettingFlags.applyChangesInStartup
                                         | SettingFlags.alwaysShowImportWindow
                                         | SettingFlags.importPDOSettingsToSlave
                                         | SettingFlags.showDetailedPCA
                                         | SettingFlags.cancelSuccesfulCommandExec
                                         | SettingFlags.tryXmlDictIfSDONotSupported
                                         | SettingFlags.xmlNeverWillBeValidatedToXsd
                                         | SettingFlags.showAllXmlDictionaryError
                                         | SettingFlags.coeDelEntryIfValueNotExist
                                         | SettingFlags.askBeforeSetPDOSettings
                                         | SettingFlags.importActualParameters
                                         | SettingFlags.importStartupList
                                         | SettingFlags.askSaveIfEcatSettingsChanged
                                         | SettingFlags.applyChangesInStartupIfExist
                                         | SettingFlags.importAllowedOnlyInPreOpState
                                         | SettingFlags.exportOnlyActualChSoEInitCmds
                                         | SettingFlags.saveTextParamsAtEcatSaveConfig   
                                         | SettingFlags.dummyFlagDoNothing);
                    }
                }
            }
            // Reached when no warning applies, or after the user confirmed with Yes.
            return true;
        }
        
        private void SetSaveStatus(ushort idn, bool setToSave, DownloadStateType dState)
        {
        }
        #endregion

        #region dataListView
        /// <summary>
        /// Cell validation callback: a changed Comment cell is stored in the slave's comment list,
        /// while Startup edits are accepted without further action.
        /// </summary>
        private void configDataListView_ValidatingData(object sender, string value, int id, int row, int col, System.ComponentModel.CancelEventArgs e)
        {
            Col iCol = (Col)col;
            int iRow = row;
            
            switch (iCol)
            {
                case Col.Comment:
                    // The slave and channel of the bound session are used, not values from the
                    // event.
                    CommentChanged(actSlRef, actualChannel, iRow, value);
                    
                    break;
                    
                case Col.Startup:
                    break;
            }
        }
        
        /// <summary>
        /// Rebuilds the slave's comment list: it drops the entry of this row's IDN on the current
        /// channel, then appends the new one if it is not empty. An empty comment therefore deletes
        /// the stored one.
        /// </summary>
        public void CommentChanged(Slave sl, int iCh, int iRow, string iComment)
        {
            try
            {
                if (configDataListView != null)
                {
                    // A new list is built and assigned at the end, so the slave's list is replaced
                    // only once the rebuild has finished.
                    List<String> temComList = new List<string>();
                    
                    foreach (String str in sl.commentList)
                    {
                        try
                        {
                            // Tag matching uses a trimmed, upper-cased copy, while the original
                            // string is what is kept.
                            string temStr = str.Trim().ToUpper();
                            
                            if (temStr.StartsWith("*P-") || temStr.StartsWith("*S-"))
                            {
                                // In a tag such as "*S-0-0100(B) text", characters 1 to 8 give the
                                // IDN text and the character at index 10 is the channel letter;
                                // 'B' minus 65 gives channel 1.
                                int temIdn = new tIDN(temStr.Substring(1, 8)).IDN;
                                int temCh = (temStr.Substring(10, 1)[0] - 65);
                                // Entries are kept unless both IDN and channel match this row. The
                                // channel comes from actualChannel, not from iCh.
                                if ((Convert.ToUInt16(configDataListView.Items[iRow].SubItems[5].Text) != temIdn) || (actualChannel != temCh))
                                {
                                    temComList.Add(str);
                                }
                            }
                            else
                            {
                                temComList.Add(str);
                            }
                        }
                        catch
                        {
                            // An entry that cannot be parsed is kept unchanged, so malformed text
                            // is never lost.
                            temComList.Add(str);
                        }
                    }

                    if ((iComment != null) && (iComment != ""))
                    {
                        try
                        {
                            int idn = Convert.ToUInt16(configDataListView.Items[iRow].SubItems[5].Text);
                            // Builds the tag "*" + IDN text + "(letter) " + comment; channel 0
                            // gives 'A'. The parsers read fixed offsets, so they expect an IDN
                            // text of eight characters.
                            temComList.Add("*" + new tIDN((ushort)idn).IDN_txt + "(" + ((Char)(65 + actualChannel)) + ") " + iComment);
                        }
                        catch
                        {
                            // If the row's IDN cannot be read, the comment is still kept, prefixed
                            // with an error code.
                            temComList.Add(ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC14D "+iComment);
                        }
                    }
                    
                    sl.commentList = temComList;
                }
            }
            catch (Exception ex)
            {
                // On any other failure, the slave's comment list is replaced by an error line and
                // the exception message.
                List<String> list = new List<string>();
                list.Add(("Comment error! " + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC14E"));
                list.Add(ex.Message);
                sl.commentList = list;
            }
        }
        
        /// <summary>
        /// Static, so any list view can show comments. For each tagged entry on channel iCh, it
        /// writes the text after the tag into column 6 of the first row whose column 5 matches the
        /// IDN.
        /// </summary>
        public static void CommentDisplay(DataListView iDataListView, List<String> iCommentList, int iCh)
        {
            try
            {
                // A null view or a null or empty list leaves the view untouched.
                if ((iDataListView != null) && (iCommentList != null) && (iCommentList.Count > 0))
                {
                    foreach (String str in iCommentList)
                    {
                        try
                        {
                            if (str != null && str != "")
                            {
                                string temStr = str.Trim().ToUpper();
                                
                                if (temStr.StartsWith("*P-") || temStr.StartsWith("*S-"))
                                {
                                    try
                                    {
                                        ushort temIDN = new tIDN(temStr.Substring(1, 8)).IDN;
                                        // The channel letter at index 10 is turned back into an
                                        // index with minus 65, the inverse of the 65 + channel
                                        // used when the tag is written.
                                        int temCh = (temStr.Substring(10, 1)[0] - 65);
                                        if (temCh == iCh)
                                        {
                                            foreach (DataListViewItem item in iDataListView.Items)
                                            {
                                                // Only the first matching row is updated, because of
                                                // the break.
                                                if (Convert.ToInt32(item.SubItems[5].Text) == temIDN)
                                                {
                                                    // Index 13 skips "*", eight IDN characters, "(", the
                                                    // letter, ")" and the space; "*S-0-0100(B) note"
                                                    // yields "note".
                                                    item.SubItems[6].Text = str.Substring(13);
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    catch {}
                                }
                            }
                        }
                        catch {}
                    }
                }
            }
            catch
            {
                // Only a failure outside the per-entry handling reaches this point; it is reported
                // as a warning message.
                CMessages.SetMsgFromCSharp((int)AlnoTo.Direct.Common.Messages.tMsgT.Warning, (int)KMessInterface.ICMessages, 166, 0, 0, 0, 0.0, "SoE device comment displaying failed! " + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC153");
            }
        }
        #endregion
        #region Parameter edit
        /************************************Edit parameter value*/
        private bool editParValue(tSoEParam _par, tALStatus _slStat, int pRow)
        {
            // Shows the edit dialog for the parameter and writes the new value through NewAskReq.
            // With applyChangesInStartup set, it can also write the value into the startup list,
            // then logs the change and marks the slave unsaved. It returns false on cancel, on a
            // write failure or on an exception.
            string oldVal ="";
            string sMsg;
            try
            {
                // The old value is taken from the first data element only for values of up to 4
                // bytes that have already been read; otherwise the log shows it as empty.
                if ((int)_par.Attr.DataLen <= 4)
                {
                    if ((_par.AttrRdy & attrReq.Value) == attrReq.Value)
                    {
                        oldVal = _par.GetData()[0];
                    }
                }

                // Parameters longer than 4 bytes open the list dialog; shorter ones open the
                // single-value dialog.
                if ((int)_par.Attr.DataLen > 4)
                {
                    using (EcatSoEListDialog editListDiag = new EcatSoEListDialog())
                    {
                        editListDiag.SetData(_par, _slStat);
                        
                        if (editListDiag.ShowDialog() != DialogResult.OK)
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    using (EcatSoEEditDialog editDiag = new EcatSoEEditDialog())
                    {
                        // IDN 267 is shown masked, so its current value never appears in the
                        // dialog.
                        if (_par.GetIDNNum() == 267)
                            editDiag.SetData(_par, "**********");
                        else
                            editDiag.SetData(_par, _par.GetData()[0]);
                        
                        if (editDiag.ShowDialog() != DialogResult.OK)
                        {
                            return false;
                        }
                    }
                }
                
                // The value written is the one the dialog stored in the parameter; if the write
                // fails, an error is shown and the method returns false before any startup change.
                if (actualSlave.NewAskReq(_par.GetIDNNum(), attrReq.Value, true) != true)
                {
                    VELRETORMessageBox.Show(null, "Parameter writing error!\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0A6", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                    return false;
                }

                if ((SettingFlag & SettingFlags.applyChangesInStartup) == SettingFlags.applyChangesInStartup)
                {
                    // The row counts as already in the startup list when column 4 shows "S" or
                    // "F". With no row (pRow is -1), it counts as not present.
                    bool exist = (pRow > -1) ? configDataListView.Items[pRow].SubItems[4].Text == "S" || configDataListView.Items[pRow].SubItems[4].Text == "F" : false;
                    
                    // The startup write is skipped for IDN 267, and also for parameters not in the
                    // list while applyChangesInStartupIfExist is set.
                    if (!(((SettingFlag & SettingFlags.applyChangesInStartupIfExist) == SettingFlags.applyChangesInStartupIfExist) && !exist) && _par.GetIDNNum() != 267)
                    {
                        if (((SettingFlag & SettingFlags.showWarningFixedParOperation) == SettingFlags.showWarningFixedParOperation) && !exist)
                        {
                            // IDNs 15, 16 and 24 get a fixed-use warning before they are added,
                            // but only when showWarningFixedParOperation is set and they are not
                            // already listed.
                            if ((_par.GetIDNNum() == 15) || (_par.GetIDNNum() == 16) || (_par.GetIDNNum() == 24))
                            {
                                switch (VELRETORMessageBox.Show(null, ZentaDex_Resource.STARTUP_CANBEUSEDASFIXED + "\n"+ZentaDex_Resource.STARTUP_WARNING_FIXED + "\n" + ZentaDex_Resource.STARTUP_ASK_SURETOADD, CommonText.TextWarning, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button1))
                                {
                                    case VELRETORDialogResult.No:
                                    case VELRETORDialogResult.Abort: return false;//No,Abort
                                    // After Yes, SettingFlag keeps only the listed flags.
                                    // showWarningFixedParOperation is not in the list, so the
                                    // warning is not shown again.
                                    case VELRETORDialogResult.Yes:
                                        //Disable the next MsgBoxes
                                        SettingFlag &= ( SettingFlags.askBeforeImportStartup
                                                         | SettingFlags.askBeforeParameterDownload
                                                         | SettingFlags.showAllProcedureCommands
                                                         | SettingFlags.showAllCommunicationMessgages
                                                         | SettingFlags.exportLegacyTextFormat
                                                         | SettingFlags.exportLegacyTextActualValue
                                                         | SettingFlags.importInitCmdDeleteExisting
                                                         | SettingFlags.skipWriteProtectedDownload
                                                         | SettingFlags.exportDeviceActualValues
                                                         | SettingFlags.exportDeviceStartupList
                                                         | SettingFlags.importFixedInitCmdAsNotFixed
                                                         | SettingFlags.writeProtectedEditWarning
                                                         | SettingFlags.pdoReadsNameTypeFromDevice
                                                         | SettingFlags.applyChangesInStartup
                                                         | SettingFlags.alwaysShowImportWindow
                                                         | SettingFlags.importPDOSettingsToSlave
                                                         | SettingFlags.showDetailedPCA
                                                         | SettingFlags.cancelSuccesfulCommandExec
                                                         | SettingFlags.tryXmlDictIfSDONotSupported
                                                         | SettingFlags.xmlNeverWillBeValidatedToXsd
                                                         | SettingFlags.showAllXmlDictionaryError
                                                         | SettingFlags.coeDelEntryIfValueNotExist
                                                         | SettingFlags.askBeforeSetPDOSettings
                                                         | SettingFlags.importActualParameters
                                                         | SettingFlags.importStartupList
                                                         | SettingFlags.askSaveIfEcatSettingsChanged
                                                         | SettingFlags.applyChangesInStartupIfExist
                                                         | SettingFlags.importAllowedOnlyInPreOpState
                                                         | SettingFlags.exportOnlyActualChSoEInitCmds
                                                         | SettingFlags.saveTextParamsAtEcatSaveConfig
                                                         | SettingFlags.dummyFlagDoNothing);
                                        break;
                                    default: break;
                                }
                            }
                        }
                        // Builds an SoE parameter-write mailbox header for the startup entry,
                        // keyed by IDN, with the channel as SubIndex.
                        MBDataHeader head = new MBDataHeader();
                        head.Index = _par.GetIDNNum();
                        head.SubIndex = (byte)actualChannel;
                        head.Service = (byte)MBoxSoE.ServiceChannel.Parameter_Write_Request;
                        head.OpCode = (byte)MBoxSoE.OpCodes.Parameter_Write;
                        head.Flag = (byte)attrReq.Value;
                        head.MailType = (byte)MailTypes.ECT_MBXPROT_SOE;
                        head.ListIndex = 0;
                        // An existing entry gets ErrorCodeAndObjectReadWrite. A new one gets
                        // ErrorCodeAndObjectWrite if the parameter is write-protected in Op, and
                        // ObjectWrite otherwise.
                        head.ExtraFlag = exist ? (byte)eSoEFrameExtraFlag.ErrorCodeAndObjectReadWrite : (_par.Attr.WrPrOp ? (byte)eSoEFrameExtraFlag.ErrorCodeAndObjectWrite : (byte)eSoEFrameExtraFlag.ObjectWrite);
                        
                        // The payload is the Value bytes, with their length as size, sent to the
                        // slave's physical number. A failure only shows an error; the method still
                        // goes on to log and return true.
                        if (MailBox.AskReq(head, _par.GetDataByte2(attrReq.Value), (uint)_par.GetDataByte2(attrReq.Value).Length, actSlRef.physNum, (MailTypes)head.MailType, MailRequest.MailReq_Normal, null) != true)
                        {
                            VELRETORMessageBox.Show(null, ZentaDex_Resource.STARTUP_INITCMDMODERROR + "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC001", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                        }
                    }
                }
                // The device number in the log is one-based (physNum + 1). List values are logged
                // as the list text, single values as "old -> new", and IDN 267 is masked.
                sMsg = " (" + (actSlRef.physNum+1).ToString() + ") "+ZentaDex_Resource.DEVICE+", " + _par.IDN + " Ch:" + actualChannel.ToString() +" '"+_par.Name+"' "+ ZentaDex_Resource.PARLOG_MSG_WRITING +" (" + ((_par.GetData().Count > 1) ? (ZentaDex_Resource.SOE_TXT_LIST): (oldVal + " -> " + ((_par.GetIDNNum() == 267) ? "**********" : _par.GetData()[0]))) + ")";
                // The message is sent as a warning with the one-based device number.
                CMessages.SetMsgFromCSharp((int)AlnoTo.Direct.Common.Messages.tMsgT.Warning, (int)KMessInterface.ICMessages, 166, actSlRef.physNum+1, 0, 0, 0.0, sMsg);

                //save button
                actSlRef.savedSuccesfully = false;
            }
            catch(Exception ex)
            {
                // Any exception during editing or writing is shown with its message and cancels
                // the edit.
                VELRETORMessageBox.Show(null, "Parameter writing error: " + ex.Message+"\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC094");
                return false;
            }
            return true;
        }
        #endregion
    }
}
