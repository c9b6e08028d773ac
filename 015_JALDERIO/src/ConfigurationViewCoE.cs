using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using static AlnoTo.Direct.EtherCAT.MailBox;
using AlnoTo.Direct.EtherCAT;
using TelmeDor;
using MiriRel;
using System.IO;
using CalraDor;

namespace JALDERIO
{
    namespace ECAT
    {
        /// <summary>
        /// View CoE device
        /// </summary>
        public class ConfigurationViewCoE : System.Windows.Forms.UserControl
        {
            #region Constant data
            /// <summary>Columns of the data list view.</summary>
            enum Col
            {
                /// <summary>
                /// Each value is the SubItems position of that column. Index and Subindex are
                /// hidden and hold the object index and subindex as decimal text, which the
                /// handlers parse back with UInt16.Parse, Byte.Parse or Convert; Index_txt holds
                /// the display form with its expand prefix, and Comment is the only column left
                /// editable as a TextBox.
                /// </summary>
                Index_txt = 0,
                Name = 1,
                Value = 2,
                Startup = 3,
                Index = 4,
                Subindex = 5,
                Comment = 6,
            };
            /// <summary>
            /// Charater Info flags for rows
            /// </summary>
            [Flags]
            public enum ConfigViewRowInfo
            {
                /// <summary>Index of parameter filled</summary>
                Index = 0x01,
                /// <summary>Name of parameter filled</summary>
                Name = 0x02,
                /// <summary>Unit of parameter filled</summary>
                Unit = 0x04,
                /// <summary>Value of parameter filled</summary>
                Value = 0x08,
                /// <summary>Is it startup or not filled</summary>
                Startup = 0x10,
                /// <summary>Row is ready, no other feature needed</summary>
                Ready = 0x1B,
            }
            /// <summary>States of the parameter text file reading</summary>
            enum ImportFileReadStatesCOE
            {
                /// <summary>
                /// Steps of TextFileOpen in file order: version block, device info, comment block,
                /// then the parameter section. There an object tag runs SeekIndexStart,
                /// StartReadIndex and StartReadObject, while an entry tag runs SeekIndexStart,
                /// StartReadIndex, StartReadEntry, ReadSetVal and SeekIndexEnd; StopReadIndex ends
                /// the section.
                /// </summary>
                ReadVersionInfo = 0,
                ReadDeviceInfo = 1,
                ReadFileComment = 2,
                ReadDeviceParam = 3,
                StartReadIndex = 4,
                StartReadObject = 5,
                StartReadEntry = 6,
                ReadSetVal = 7,
                SeekIndexEnd = 8,
                SeekIndexStart = 9,
                StopReadIndex = 10,
            }
            /// <summary>States of the init command reading</summary>
            enum InitCmdReadStates
            {
                /// <summary>
                /// Steps of InitCmd_ReadFile: find the &lt;InitCmds&gt; tag, then for each
                /// &lt;InitCmd&gt; block read the header lines, read the &lt;Data&gt; lines, and
                /// require the closing &lt;/InitCmd&gt; before looking for the next block or for
                /// &lt;/InitCmds&gt;.
                /// </summary>
                InitCmdStartRead = 0,
                InitCmdSeekStart = 1,
                InitCmdReadData = 2,
                InitCmdReadValue = 3,
                InitCmdSeekEnd = 4,
                InitCmdStopRead = 5,
            }
            #endregion
            #region Private data
            /// <summary>Slave device reference</summary>
            private Slave actSlRef = null;
            /// <summary>Data list fill ready flag</summary>
            static bool fillListRdy = false;
            /// <summary>How many times polled list to fill up</summary>
            private int listTryCount = 0;
            /// <summary>StopConfigview timer flag</summary>
            static private bool stopTimer = false;
            /// <summary>Last index seek index used for debugging purposes</summary>
            private UInt16 debugIdx = 0x0000;
            /// <summary>Last subindex used for debugging purposes</summary>
            private UInt16 debugSdx = 0x0000;
            /// <summary>How many init cmds are in the device</summary>
            int elementNumOfInitCmds = 0;
            /// <summary>State machine current state</summary>
            exportStatesCoE stExport = exportStatesCoE.stExpInitCmdGet;
            /// <summary>Actual state of config windows</summary>
            configStates configState = configStates.dListViewFillState;
            /// <summary>CoE HW reference</summary>
            private MailCoE actualSlave = null;
            /// <summary>Local variable for mail header head data</summary>
            private MBDataHeader tHead;
            /// <summary>Debug counter</summary>
            private int debugCounter = 0;
            /// <summary>File name selected</summary>
            private string exportFileName;
            /// <summary>Staus bar length</summary>
            private int pBarLength = 0;
            /// <summary>Staus bar value</summary>
            private int pBarValue = 0;
            /// <summary>Staus bar value</summary>
            private int pBarActual = 0;
            /// <summary>Parameter list to export</summary>
            private List<tCoEEntry> exportParamListCoE = null;
            /// <summary>InitCmd header list to export</summary>
            private List<MBDataHeader> exportInitCmdHeaderList = null;
            /// <summary>Init cmd data list to export</summary>
            private List<byte[]> exportInitCmdDataList = null;
            /// <summary>Error message</summary>
            string stExportErrString = "";
            /// <summary>While initcmds exported there was a callback error</summary>
            bool callBackError = false;
            /// <summary>Finger pointing to actual init cmd to change</summary>
            tCoESDO actSDO = null;
            /// <summary>Finger pointing to Entry to operate on</summary>
            tCoEEntry tEntry = null;
            /// <summary>Local variable to store information states</summary>
            InfoState tState, infSt;
            /// <summary>Local variablefor string</summary>
            string tString;
            /// <summary>Upload procedure ready</summary>
            bool upLoadRdy = false;

            /// <summary>
            /// exportStateMachine calls these to disable the owner's EtherCAT menu when an export
            /// starts and enable it again when it ends; both are called without a null check, so
            /// the owner must assign them before an export is started.
            /// </summary>
            public MailBoxWin.ecatMenuHandlerDlg enaEcatMenu;
            public MailBoxWin.ecatMenuHandlerDlg disEcatMenu;

            /// <summary>
            /// Two-byte buffer that SlaveInfo.GetSlData fills with the slave's init command count
            /// at the start of an export; it is read as a UInt16 only when GetSlData returns 0x01.
            /// </summary>
            byte[] data = new byte[2];
            /// <summary>
            /// Answers kept across imports, this one for non-CoE init commands and the next for
            /// init commands whose index is absent from the device. They start as Yes and change
            /// only through the import prompts, so after YesToAll or NoToAll every later import
            /// reuses that answer without asking, while Yes or No leads to a new prompt for the
            /// next doubtful command.
            /// </summary>
            VELRETORDialogResult dResultInitCmdProtocol = VELRETORDialogResult.Yes;
            VELRETORDialogResult dResultInitCmdExistence = VELRETORDialogResult.Yes;
            /// <summary>
            /// Number of init commands that CoE_PDO_Teszt queued; nctButton_Copy_Click uses it as
            /// the number of list entries to request when GetSlData cannot supply the count.
            /// </summary>
            int startUpNumbers;
            /// <summary>
            /// While true, adding a row that already shows S or F in the Startup cell asks first;
            /// YesToAll in that prompt sets it false for the rest of this view's life.
            /// </summary>
            bool duplicatedInitCmdWarning = true;
            /// <summary>
            /// Filled by MBStartUpCallBack with the headers and data returned for
            /// nctButton_Copy_Click's requests, one pair per position in the two lists;
            /// CoE_PDO_Teszt clears both before building a new list.
            /// </summary>
            List<MBDataHeader> listHeaders = new List<MBDataHeader>();
            List<byte[]> listDatas = new List<byte[]>();
            #endregion
            #region VCL Components
            /// <summary>
            /// Designer container that owns the two file dialogs, so disposing it in Dispose
            /// releases them.
            /// </summary>
            private System.ComponentModel.IContainer components;
            /// <summary>
            /// Grid with one row per object and one per expanded sub-entry; its column positions
            /// follow Col, and each row's Tag holds the ConfigViewRowInfo bits that drive
            /// dListViewAutoFill.
            /// </summary>
            private TelmeDor.DataListView configDataListView;
            /// <summary>
            /// Visible only during an export; exportStateMachine sets its maximum to twice the
            /// total entry count, so finished descriptions fill the first half and finished value
            /// reads the second half.
            /// </summary>
            private System.Windows.Forms.ProgressBar configProgressBar1;
            private TelmeDor.VELRETORButton nctButton_Advanced;
            private CalraDor.FileDialogSaveNew nctSaveFileDialog1;
            private CalraDor.FileDialogOpenNew nctOpenFileDialog1;

            private TelmeDor.VELRETORButton nctButton_Export;
            private TelmeDor.VELRETORButton nctButton_Import;
            private TelmeDor.VELRETORLabel nctLabel1_Teszt;
            /// <summary>
            /// When checked, dListViewAutoFill clears each visible row's Value bit on every tick
            /// and queues another SDO read, so values keep refreshing; a double click on the Name
            /// cell does nothing while it is checked, and import, export and the upload handler
            /// uncheck it first.
            /// </summary>
            private CheckBox checkBox_AutoRefresh;
            private TelmeDor.VELRETORButton nctButton_AddToStartup;
            #endregion
            /// <summary>
            /// Initialize new view
            /// </summary>
            public ConfigurationViewCoE()
            {
                // InitializeComponent must run first because every following line uses the
                // controls it creates; the column setup then fixes the Col layout that all row
                // code depends on.
                InitializeComponent();

                this.nctButton_Advanced.Text = "Advanced";
                this.nctButton_Export.Text = ZentaDex_Resource.SOE_TXT_EXPORT;
                this.nctButton_Import.Text = ZentaDex_Resource.SOE_TXT_IMPORT;
                nctButton_AddToStartup.Text = ZentaDex_Resource.ADD_TO_STARTUP;
                checkBox_AutoRefresh.Text = ZentaDex_Resource.CONTINUOUS_REFRESH;
                checkBox_AutoRefresh.Checked = false;

                configDataListView_Columns();
                // The double click handler is the entry point for expanding objects, editing
                // values and re-reading one value; it is attached here in code, next to the
                // designer-attached ValidatingData handler.
                configDataListView.EventDoubleClick += new EventHandler(configDataListView_EventDoubleClick);
                // Both import answers start as Yes, so the first doubtful init command of the
                // first import always prompts.
                dResultInitCmdProtocol = VELRETORDialogResult.Yes;
                dResultInitCmdExistence = VELRETORDialogResult.Yes;
                configState = configStates.dListViewFillState;

                // Colors are applied only after the grid and the four buttons exist, since
                // SetMyFormStyle sets colors on each of them.
                this.SetMyFormStyle();
            }
            /// <summary>
            /// Calls the base.OnResize and performs layout processing.
            /// </summary>
            /// <param name="e">Event data.</param>
            protected override void OnResize(EventArgs e)
            {
                base.OnResize(e);
            }
            /// <summary>
            /// This method performs data list view tests.
            /// </summary>
            private void DListViewTest()
            {
                // Fills the grid with 200 rows whose first cell reads 0S through 199S and adds a
                // '+' cell to each, then redraws the scrollbar; no Tag and no hidden index or
                // subindex values are set on these rows.
                for (int i = 0; i < 200; i++)
                {
                    configDataListView.Items.Add(new DataListViewItem());
                    configDataListView.Items[i].SubItems.Add("+");
                    configDataListView.Items[i].SubItems[0].Text = i.ToString() + "S";
                }
                configDataListView.InvalidateScrollbar(true);
            }
            /// <summary>
            /// Initialize view
            /// </summary>
            /// <param name="sl">Slave device object</param>
            public void Init(Slave sl)
            {
                // The view keeps both the Slave, used for AL state, physical number, comments and
                // the saved flag, and its CoE mailbox, through which every dictionary read and
                // write goes.
                this.actSlRef = sl;
                actualSlave = sl.mailCoE;

                // Resetting the static flags restarts list filling for all instances, and
                // listTryCount restarts the CheckListTimeout count. If the object list is not
                // ready yet, the fill below leaves the grid empty and dListViewAutoFill retries on
                // later ticks.
                ConfigurationViewCoE.fillListRdy = false;
                listTryCount = 0;
                ConfigurationViewCoE.stopTimer = false;
                this.fillConfigDataListView(true, false);
            }
            /// <summary>
            /// Start mailbox handler, start talking to the device
            /// </summary>
            public void MailBox_Start()
            {
                // Does nothing before Init has bound a slave; the same holds for MailBox_Stop.
                if (actualSlave != null)
                {
                    actualSlave.MailBox_Start();
                }

            }
            /// <summary>
            /// Stop mailbox handler, stop talking to device
            /// </summary>
            public void MailBox_Stop()
            {
                if (actualSlave != null)
                {
                    actualSlave.MailBox_Stop();
                }
            }
            /// <summary>Stop data load from device</summary>
            static public void StopConfigView()
            {
                stopTimer = true;
                ConfigurationViewCoE.fillListRdy = false;
            }
            /// <summary>Get text from error list
            /// </summary>
            /// <param name="oTextMsg">error text extracted</param>
            /// <returns>returns false if error list is empty</returns>
            public bool GetErrTxt(ref string oTextMsg)
            {
                // Takes one message from the mailbox error list, to which this view appends import
                // and export progress and errors through AddToErrorList; actualSlave is used
                // without a check, so Init must have run.
                return actualSlave.GetErrorMsg(ref oTextMsg);
            }
            /// <summary>
            /// This method performs configuration view double click event.
            /// </summary>
            /// <param name="sender">Sender of the event.</param>
            /// <param name="e">Event data.</param>
            private void configDataListView_EventDoubleClick(object sender, EventArgs e)
            {
                // The clicked column picks the action: Index_txt expands or collapses an object,
                // Value edits and writes the entry, Name re-reads it; other columns do nothing.
                // Index and subindex come from the hidden columns, so a row whose hidden cells do
                // not parse lands in the catch at the end.
                int iCol = configDataListView.CurrentColIndex;
                int iRow = configDataListView.CurrentRowIndex;
                try
                {
                    UInt16 iparIdx = UInt16.Parse(configDataListView.Items[iRow].SubItems[(int)Col.Index].Text);
                    byte iparSidx = Byte.Parse(configDataListView.Items[iRow].SubItems[(int)Col.Subindex].Text);

                    switch ((Col)iCol)
                    {
                        case Col.Index_txt:
                            // Only subindex 0 rows of objects with sub-entries react. A '+' first
                            // character means collapsed: once IsSDOInfoRdy reports the object
                            // ready, rows for subindexes 1 up to the object's sub-entry count are
                            // inserted right after it and the prefix changes; before that the
                            // click has no effect.
                            if ((iparSidx == 0x00) && (actualSlave.GetIndexSubNumber(iparIdx) > 0))
                            {
                                if (configDataListView.Items[iRow].SubItems[(int)Col.Index_txt].Text[0] == '+')
                                {
                                    if (actualSlave.IsSDOInfoRdy(iparIdx, iparSidx) == InfoState.Rdy)
                                    {
                                        int ind = actualSlave.GetIndexSubNumber(iparIdx);
                                        for (int i = 1; i <= ind; i++)
                                        {
                                            DataListViewItem item = new DataListViewItem();
                                            // Ten empty cells make every Col position up to
                                            // Comment addressable on the new row.
                                            for (int j = 0; j < 10; j++)
                                            {
                                                item.SubItems.Add("");
                                            }
                                            // Tag 0 marks nothing filled, so dListViewAutoFill
                                            // requests index text, name, value and startup state
                                            // for the new row when it is visible; the hidden cells
                                            // give it the address to request.
                                            item.Tag = 0;

                                            item.SubItems[(int)Col.Index].Text = iparIdx.ToString();
                                            item.SubItems[(int)Col.Subindex].Text = i.ToString();
                                            item.SubItems[(int)Col.Value].Text = "---";

                                            configDataListView.Items.Insert(iRow + i, item);
                                        }
                                        String tStr = configDataListView.Items[iRow].SubItems[(int)Col.Index_txt].Text;
                                        // Example: '+ X' becomes ' - X'; the collapse branch drops
                                        // the first two characters of ' - X' and puts '+' back,
                                        // giving '+ X' again.
                                        configDataListView.Items[iRow].SubItems[(int)Col.Index_txt].Text = " -" + tStr.Substring(1, tStr.Length - 1);
                                        configDataListView.InvalidateScrollbar(false);
                                    }
                                }
                                else    // hide subitems
                                {
                                    // Removes rows right below while their subindex is above 0; i
                                    // stays 1 because each removal pulls the next row into the
                                    // same position. The loop stops at the next subindex 0 row or
                                    // at the end of the list.
                                    int i = 1;
                                    byte ii;
                                    do
                                    {
                                        ii = Byte.Parse(configDataListView.Items[iRow + i].SubItems[(int)Col.Subindex].Text);
                                        if (ii > 0x00) configDataListView.Items.RemoveAt(iRow + i);
                                    } while ((ii != 0x00) && ((iRow + i) < configDataListView.Items.Count));
                                    String tStr = configDataListView.Items[iRow].SubItems[(int)Col.Index_txt].Text;
                                    configDataListView.Items[iRow].SubItems[(int)Col.Index_txt].Text = "+" + tStr.Substring(2, tStr.Length - 2);
                                    configDataListView.InvalidateScrollbar(true);
                                }
                                
                                // Inserted rows start with empty Comment cells, so the slave's
                                // comment list is applied to the grid again.
                                CommentDisplay(actSlRef.commentList, 0);
                            }
                            break;
                        case Col.Value:
                            {
                                tCoEEntry item = null;
                                string comStr = "";
                                string valStr = "";
                                string newValStr = "";
                                List<string> valStrList = null;
                                byte[] valByte = null;
                                // A failed lookup or a null entry ends the action without a
                                // message.
                                if (actualSlave.GetEntry(iparIdx, iparSidx, ref item) && item != null)
                                {
                                    // Warn before editing a parameter that is write protected in the actual state
                                    if (((ConfigurationView.SettingFlag & SettingFlags.writeProtectedEditWarning) == SettingFlags.writeProtectedEditWarning) && ((item.DataType < 0x0260) || (0x0263 < item.DataType)))
                                    {
                                        if ((item.Access.WriteOp == false && (actSlRef.ALstate & tALStatus.Op) == tALStatus.Op) ||
                                           (item.Access.WriteSafeOp == false && (actSlRef.ALstate & tALStatus.SafeOp) == tALStatus.SafeOp) ||
                                           (item.Access.WritePreOp == false && (actSlRef.ALstate & tALStatus.PreOp) == tALStatus.PreOp))
                                        {
                                            switch (VELRETORMessageBox.Show(null, ZentaDex_Resource.ECAT_SoEParProtected + "" + actSlRef.ALstate.ToString() + "\n" + ZentaDex_Resource.PAR_ASK_WRITEATTEMPT, CommonText.TextQuestion, VELRETORMessageBoxButtons.YesNoYesToAllNoToAll, VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button1))
                                            {
                                                case VELRETORDialogResult.No:
                                                case VELRETORDialogResult.NoToAll:
                                                    return;
                                                case VELRETORDialogResult.YesToAll:
                                                    ConfigurationView.SettingFlag &= SettingFlags.askBeforeImportStartup | SettingFlags.askBeforeParameterDownload | SettingFlags.showAllProcedureCommands | SettingFlags.showAllCommunicationMessgages | SettingFlags.exportLegacyTextFormat | SettingFlags.exportLegacyTextActualValue | SettingFlags.importInitCmdDeleteExisting | SettingFlags.skipWriteProtectedDownload | SettingFlags.exportDeviceActualValues | SettingFlags.exportDeviceStartupList | SettingFlags.importFixedInitCmdAsNotFixed | SettingFlags.showWarningFixedParOperation | SettingFlags.pdoReadsNameTypeFromDevice | SettingFlags.applyChangesInStartup | SettingFlags.alwaysShowImportWindow | SettingFlags.importPDOSettingsToSlave | SettingFlags.showDetailedPCA | SettingFlags.cancelSuccesfulCommandExec | SettingFlags.tryXmlDictIfSDONotSupported | SettingFlags.xmlNeverWillBeValidatedToXsd | SettingFlags.showAllXmlDictionaryError | SettingFlags.coeDelEntryIfValueNotExist | SettingFlags.askBeforeSetPDOSettings | SettingFlags.importActualParameters | SettingFlags.importStartupList | SettingFlags.askSaveIfEcatSettingsChanged | SettingFlags.applyChangesInStartupIfExist | SettingFlags.importAllowedOnlyInPreOpState | SettingFlags.exportOnlyActualChSoEInitCmds | SettingFlags.saveTextParamsAtEcatSaveConfig | SettingFlags.dummyFlagDoNothing;
                                                    break;
                                            }
                                        }
                                    }

                                    SortedList<uint, string> enumStrList = null;
                                    // Types 0x0800 to 0x0FFF are the ones TextFileWrite labels
                                    // ENUM; their named values are fetched so the edit dialog can
                                    // offer them.
                                    if ((item.DataType >= 0x0800) && (item.DataType <= 0x0FFF))
                                    {
                                        actualSlave.GetEnumList(item.DataType, ref enumStrList);
                                    }

                                    // The edit goes on only when a current value text can be read;
                                    // otherwise a NotExist value state is reported below. Each
                                    // break inside leaves the switch, so a cancelled dialog or a
                                    // dialog that returns no bytes ends the action before anything
                                    // is written.
                                    if (actualSlave.GetSDOInfo(iparIdx, iparSidx, MailCoE.SDOInfoSel.Value, ref valStr))
                                    {
                                        if ((item.DataType == 0x0260) || (item.DataType == 0x0261) || (item.DataType == 0x0262) || (item.DataType == 0x0263))
                                        {
                                            using (EcatCoEArrayDialog frm = new EcatCoEArrayDialog())
                                            {
                                                // SetData returning false means the array dialog
                                                // cannot show this entry; the error is reported and
                                                // nothing is written.
                                                if (frm.SetData(item))
                                                {
                                                    if (frm.ShowDialog() == DialogResult.OK)
                                                    {
                                                        if ((valByte = frm.GetModValue()) == null)
                                                        {
                                                            VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_MSG_UNKNOWNERROR + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC173", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                                                            break;
                                                        }
                                                    }
                                                    else break;
                                                }
                                                else
                                                {
                                                    VELRETORMessageBox.Show(null, "CoE array type error!", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                                                    break;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            using (EcatCoEEditDialog frm = new EcatCoEEditDialog())
                                            {
                                                frm.SetData(item, enumStrList, null);
                                                if (frm.ShowDialog() == DialogResult.OK)
                                                {
                                                    if ((valByte = frm.GetModValue()) == null)
                                                    {
                                                        VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_MSG_UNKNOWNERROR + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC173", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                                                        break;
                                                    }
                                                }
                                                else break;
                                            }

                                        }
                                        // The new bytes are stored in the local entry first, then
                                        // an SDO write is queued for the same index and subindex;
                                        // each step reports its own failure with a separate error
                                        // code.
                                        if (!item.SetValue(valByte, 0x00, (UInt16)valByte.Length, true))
                                        {
                                            VELRETORMessageBox.Show(null, "Data setting error!\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0ED", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                                        }

                                        if (!actualSlave.AskReq(MailCoE.typeCoEQue.SDOWr, iparIdx, iparSidx, 0))
                                        {
                                            VELRETORMessageBox.Show(null, "Data sending error!\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0EE", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                                        }

                                        // The written bytes are turned into text for the log line:
                                        // no text gives NOVALUE, several lines give the list
                                        // placeholder, one line is used as is. The line reads '(n)
                                        // device, 0xIIII:SS writing (old -> new)', with n the
                                        // physical number plus one.
                                        MailCoE.getSimpleTextFromValue(0x00, 0x00, valByte, item.DataType, ref valStrList);

                                        newValStr = valStrList == null ? "NOVALUE" : valStrList.Count < 0x01 ? "NOVALUE" : valStrList.Count > 0x01 ? ZentaDex_Resource.SOE_TXT_LIST : valStrList[0x00];
                                        comStr = ((" (") + (actSlRef.physNum + 0x01) + ") " + ZentaDex_Resource.DEVICE + ", 0x" + iparIdx.ToString("X4") + ":" + iparSidx.ToString("X2") + " " + ZentaDex_Resource.PARLOG_MSG_WRITING + " (" + ((valStr == null) || (valStr == "") ? "NOVALUE" : valStr) + " -> " + newValStr + ")");
                                        CMessages.SetMsgFromCSharp(0, 9, 166, actSlRef.physNum + 1, 0x00, 0x00, 0x00, comStr);

                                        // If the Value cell was marked filled, the bit is cleared
                                        // and an SDO read queued, so the next autofill shows the
                                        // value the device reports after the write.
                                        if (((ConfigViewRowInfo)configDataListView.Items[iRow].Tag & ConfigViewRowInfo.Value) == ConfigViewRowInfo.Value)
                                        {
                                            ConfigViewRowInfo tValInfo = ((ConfigViewRowInfo)configDataListView.Items[iRow].Tag & ~ConfigViewRowInfo.Value);
                                            configDataListView.Items[iRow].Tag = tValInfo;
                                            actualSlave.AskReq(MailCoE.typeCoEQue.SDORd, iparIdx, iparSidx, 0);
                                        }

                                        // With applyChangesInStartup set, the written value also
                                        // goes into the startup list. tempBool is true when the
                                        // Startup cell shows S or F, meaning the entry is already
                                        // listed; with applyChangesInStartupIfExist also set, only
                                        // such rows are updated.
                                        if ((ConfigurationView.SettingFlag & SettingFlags.applyChangesInStartup) == SettingFlags.applyChangesInStartup)
                                        {
                                            bool tempBool = (iRow > -1) ? (((configDataListView.Items[iRow].SubItems[(int)Col.Startup].Text == "S") || (configDataListView.Items[iRow].SubItems[(int)Col.Startup].Text == "F")) ? true : false) : false;
                                            if (((ConfigurationView.SettingFlag & SettingFlags.applyChangesInStartupIfExist) != SettingFlags.applyChangesInStartupIfExist) || (tempBool == true))
                                            {
                                                // The fixed-parameter prompt appears only for
                                                // entries not yet listed and only when the index
                                                // falls in one of the three ranges below, the same
                                                // ranges nctButton_AddToStartup_Click checks; No or
                                                // NoToAll returns without adding.
                                                if (((ConfigurationView.SettingFlag & SettingFlags.showWarningFixedParOperation) == SettingFlags.showWarningFixedParOperation) & (tempBool == false))
                                                {
                                                    if (((0x1C10 <= iparIdx) && (iparIdx <= 0x1C2F)) || ((0x1600 <= iparIdx) && (iparIdx <= 0x17FF)) || (0x1A00 <= iparIdx) && (iparIdx <= 0x1BFF))
                                                    {
                                                        switch (VELRETORMessageBox.Show(null, ZentaDex_Resource.STARTUP_CANBEUSEDASFIXED + "\n" + ZentaDex_Resource.STARTUP_WARNING_FIXED + "\n" + ZentaDex_Resource.STARTUP_ASK_SURETOADD, CommonText.TextWarning, VELRETORMessageBoxButtons.YesNoYesToAllNoToAll, VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button1))
                                                        {
                                                            case VELRETORDialogResult.No:
                                                            case VELRETORDialogResult.NoToAll:
                                                                return;
                                                            case VELRETORDialogResult.YesToAll:
                                                                // YesToAll clears showWarningFixedParOperation, the
                                                                // flag left out of this mask, and any flag not in
                                                                // the list, so the prompt does not appear again.
                                                                ConfigurationView.SettingFlag &= SettingFlags.askBeforeImportStartup | SettingFlags.askBeforeParameterDownload | SettingFlags.showAllProcedureCommands | SettingFlags.showAllCommunicationMessgages | SettingFlags.exportLegacyTextFormat | SettingFlags.exportLegacyTextActualValue | SettingFlags.importInitCmdDeleteExisting | SettingFlags.skipWriteProtectedDownload | SettingFlags.exportDeviceActualValues | SettingFlags.exportDeviceStartupList | SettingFlags.importFixedInitCmdAsNotFixed | SettingFlags.writeProtectedEditWarning | SettingFlags.pdoReadsNameTypeFromDevice | SettingFlags.applyChangesInStartup | SettingFlags.alwaysShowImportWindow | SettingFlags.importPDOSettingsToSlave | SettingFlags.showDetailedPCA | SettingFlags.cancelSuccesfulCommandExec | SettingFlags.tryXmlDictIfSDONotSupported | SettingFlags.xmlNeverWillBeValidatedToXsd | SettingFlags.showAllXmlDictionaryError | SettingFlags.coeDelEntryIfValueNotExist | SettingFlags.askBeforeSetPDOSettings | SettingFlags.importActualParameters | SettingFlags.importStartupList | SettingFlags.askSaveIfEcatSettingsChanged | SettingFlags.applyChangesInStartupIfExist | SettingFlags.importAllowedOnlyInPreOpState | SettingFlags.exportOnlyActualChSoEInitCmds | SettingFlags.saveTextParamsAtEcatSaveConfig | SettingFlags.dummyFlagDoNothing;
                                                                break;
                                                        }
                                                    }
                                                }

                                                MBDataHeader iHeader = new MBDataHeader();
                                                iHeader.Index = iparIdx;
                                                iHeader.SubIndex = iparSidx;
                                                // An already listed entry gets ExtraFlag 0; a new
                                                // one gets 0x0c when writable in PreOp and 0x1e
                                                // otherwise. Bit 0 of ExtraFlag is the fixed marker
                                                // and bits 1 to 4 the transition, as
                                                // InitCmd_WriteFile decodes them. Service 0x02,
                                                // OpCode 0x01 and Flag 0 match what InitCmd_ReadFile
                                                // assigns to CoE init commands.
                                                iHeader.ExtraFlag = tempBool ? (byte)0x00 : (item.Access.WritePreOp ? (byte)0x0c: (byte)0x1e);
                                                iHeader.Service = 0x02;
                                                iHeader.OpCode = 0x01;
                                                iHeader.Flag = 0x00;
                                                iHeader.MailType = 0x03;
                                                iHeader.ListIndex = 0x00;

                                                // Sent as MailReq_SaveInitCmd with the new bytes and
                                                // no callback; a refused request shows 0xC001 and
                                                // leaves the switch.
                                                if (!AlnoTo.EtherCAT.MailBox.AskReq(iHeader, valByte, (uint)valByte.Length, actSlRef.physNum, (MailTypes)iHeader.MailType, MailRequest.MailReq_SaveInitCmd, null))
                                                {
                                                    VELRETORMessageBox.Show(null, ZentaDex_Resource.STARTUP_INITCMDMODERROR + "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC001", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                                                    break;
                                                }
                                                else
                                                {
                                                    // Clearing the Startup bit makes dListViewAutoFill
                                                    // ask for the row's startup state again on a later
                                                    // tick; savedSuccesfully false marks the slave as
                                                    // not saved.
                                                    configDataListView.Items[iRow].Tag = (ConfigViewRowInfo)configDataListView.Items[iRow].Tag & ~ConfigViewRowInfo.Startup;
                                                    actSlRef.savedSuccesfully = false;
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Reached when no current value text exists; only a
                                        // NotExist value state is reported, to both the message
                                        // log and a message box, and every other state ends the
                                        // action silently.
                                        if (item.ValueState == InfoState.NotExist)
                                        {
                                            comStr = ((" (") + (actSlRef.physNum + 0x01) + ") " + ZentaDex_Resource.DEVICE + ", 0x" + iparIdx.ToString("X4") + ":" + iparSidx.ToString("X2") + " " + ZentaDex_Resource.PARLOG_MSG_WRITING + ": NotExist!" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0CD");
                                            CMessages.SetMsgFromCSharp(0, 9, 166, actSlRef.physNum + 1, 0x00, 0x00, 0x00, comStr);
                                            VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_ERR_NOSUCHPARAMETERINTHEDEVICE + " 0x" + iparIdx.ToString("X4") + ":" + iparSidx.ToString("X2") + "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0CD", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                                            break;
                                        }
                                    }
                                }
                            }
                            break;
                        case Col.Name:
                            // With auto refresh off, the cell shows the reading text, the Value
                            // bit is cleared and one SDO read is queued; the next autofill tick
                            // puts the returned value into the cell.
                            if (checkBox_AutoRefresh.Checked == false)
                            {
                                configDataListView.Items[iRow].SubItems[(int)Col.Value].Text = ZentaDex_Resource.PAR_DIAGNOSTIC_READING;
                                configDataListView.InvalidateAll();
                                configDataListView.Items[iRow].Tag = (ConfigViewRowInfo)configDataListView.Items[iRow].Tag & ~ConfigViewRowInfo.Value;
                                actualSlave.AskReq(MailCoE.typeCoEQue.SDORd, iparIdx, iparSidx, 0);
                            }
                            break;
                    }
                }
                catch
                {
                    // Any exception in the three actions, such as a row whose hidden cells do not
                    // parse or a collapse past the last row, ends here with one error box.
                    VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC096", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                }
            }
            /// <summary>
            /// Timer periodic event
            /// </summary>
            public void ToDo()
            {
                // Returns early while stopTimer is set, while the slave is disconnected, or while
                // its masked AL state is Init or Bootstrap; an export in progress therefore waits
                // until the slave leaves those states.
                if (stopTimer) return;

                if ((actSlRef.Connected == false) || ((actSlRef.ALstate & tALStatus.AllStates) == tALStatus.Init) || ((actSlRef.ALstate & tALStatus.AllStates) == tALStatus.Bootstrap)) return;
                // configState picks the work: list filling by default, the export state machine
                // after nctButton_Export_Click; every export end state sets it back to list
                // filling.
                switch (configState)
                {
                    case configStates.dListViewFillState:
                        dListViewAutoFill();
                        break;
                    case configStates.exportState:
                        exportStateMachine();
                        break;
                    default:
                        break;
                }
                
            }
            /// <summary>Configurator view data list fill auto</summary>
            void dListViewAutoFill()
            {
                // Until the grid is built, each tick checks the mailbox's object list: once ready,
                // the grid gets one row per object; while the list request is in Work state,
                // CheckListTimeout counts ticks toward its timeout.
                if (!fillListRdy)
                {
                    if (actualSlave != null)
                    {
                        if (actualSlave.IsListRdy())
                        {
                            this.fillConfigDataListView(true, false);
                        }
                        else if (actualSlave.GetListState() == InfoState.Work)
                        {
                            CheckListTimeout();
                        }
                    }
                }

                bool tCompleteDetailsReady = false;
                bool tItemUpdateNeeded = false;
                // Only rows in the visible range are worked on, so scrolling decides which entries
                // are requested from the device. The count check stops the loop at the list end
                // when rows were removed earlier in the pass.
                for (int i = configDataListView.VisibleItemsMin; i < configDataListView.VisibleItemsMax; i++)
                {
                    if (configDataListView.Items.Count <= i)
                    {
                        break;
                    }
                    // Tags are set to a boxed int 0 when rows are built; the cast reads that as no
                    // bits set.
                    ConfigViewRowInfo tItemInfo = (ConfigViewRowInfo)configDataListView.Items[i].Tag;
                    if (checkBox_AutoRefresh.Checked == true)
                    {
                        // if autorefresh is on, always actualize setvalue 
                        tItemInfo = (tItemInfo & ~ConfigViewRowInfo.Value);
                    }

                    // Ready is Index|Name|Value|Startup, 0x01 + 0x02 + 0x08 + 0x10 = 0x1B; the
                    // Unit bit is never set here. Rows equal to Ready are skipped, but with auto
                    // refresh the local copy lacks Value, so every visible row is processed.
                    if (tItemInfo != ConfigViewRowInfo.Ready)   // fill up index, name, value #1
                    {
                        UInt16 cindex = UInt16.Parse(configDataListView.Items[i].SubItems[(int)Col.Index].Text);
                        byte csubindex = Byte.Parse(configDataListView.Items[i].SubItems[(int)Col.Subindex].Text);
                        // Rows are filled only when the description state is Rdy; NotExist removes
                        // the row, and any other state leaves the row for a later tick.
                        InfoState iState = actualSlave.IsSDOInfoRdy(cindex, csubindex);
                        if (iState == InfoState.Rdy)
                        {
                            if ((tItemInfo & ConfigViewRowInfo.Index) != ConfigViewRowInfo.Index)
                            {
                                string strIndex16 = "";
                                if (actualSlave.GetSDOInfo(cindex, csubindex, MailCoE.SDOInfoSel.Index, ref strIndex16))
                                {
                                    // The prefix encodes the row kind: '+ ' for a subindex 0 row
                                    // of an object with sub-entries, three spaces for one without,
                                    // '    • ' for a sub-entry. The double click handler looks for
                                    // '+' in the first character to expand.
                                    if (csubindex == 0x00)
                                    {
                                        if (actualSlave.GetIndexSubNumber(cindex) > 0x00)
                                        {
                                            strIndex16 = "+ " + strIndex16;
                                        }
                                        else
                                        {
                                            strIndex16 = "   " + strIndex16;
                                        }
                                    }
                                    else
                                    {
                                        strIndex16 = "    • " + strIndex16;
                                    }


                                    configDataListView.Items[i].SubItems[(int)Col.Index_txt].Text = strIndex16;
                                    // The row's Text shows writability per state as P, S and O,
                                    // with '-' for not writable; for example 'P - -' means
                                    // writable in PreOp only.
                                    configDataListView.Items[i].Text = (actualSlave.IsWriteAble(cindex, csubindex, tALStatus.PreOp) ? "P" : "-")
                                                                      + (actualSlave.IsWriteAble(cindex, csubindex, tALStatus.SafeOp) ? " S" : " -")
                                                                      + (actualSlave.IsWriteAble(cindex, csubindex, tALStatus.Op) ? " O" : " -");

                                    tItemUpdateNeeded = true;
                                    tItemInfo |= ConfigViewRowInfo.Index;
                                    configDataListView.Items[i].Tag = tItemInfo;
                                }
                            }

                            // The name is set once and never requested again for this row while
                            // its Name bit stays set.
                            if ((tItemInfo & ConfigViewRowInfo.Name) != ConfigViewRowInfo.Name)
                            {
                                string strName = "";
                                if (actualSlave.GetSDOInfo(cindex, csubindex, MailCoE.SDOInfoSel.Name, ref strName))
                                {
                                    configDataListView.Items[i].SubItems[(int)Col.Name].Text = strName;
                                    tItemUpdateNeeded = true;
                                    tItemInfo |= ConfigViewRowInfo.Name;
                                    configDataListView.Items[i].Tag = tItemInfo;
                                }
                            }

                            // fill up index, name, value #2
                            if ((tItemInfo & ConfigViewRowInfo.Value) != ConfigViewRowInfo.Value)
                            {
                                string strValue = "";
                                // When a value text exists it is shown. With auto refresh another
                                // SDO read is queued at once and the Value bit stays clear, so the
                                // cell refreshes every tick; without it the bit is set and the
                                // value is not read again until something clears the bit.
                                if (actualSlave.GetSDOInfo(cindex, csubindex, MailCoE.SDOInfoSel.Value, ref strValue))
                                {
                                    configDataListView.Items[i].SubItems[(int)Col.Value].Text = strValue;
                                    tItemUpdateNeeded = true;

                                    if (checkBox_AutoRefresh.Checked == true)
                                    {
                                        actualSlave.AskReq(MailCoE.typeCoEQue.SDORd, cindex, csubindex, 0x00);
                                    }
                                    else
                                    {
                                        tItemInfo |= ConfigViewRowInfo.Value;
                                        configDataListView.Items[i].Tag = tItemInfo;
                                    }
                                }
                                else
                                {
                                    //Delete the row if the value does not exist in the device and it is desired by user
                                    if (((actSDO = actualSlave.GetObject(cindex)) != null) && (actSDO.GetComState(csubindex, InfoSelect.Value) == InfoState.NotExist) && ((ConfigurationView.SettingFlag & SettingFlags.coeDelEntryIfValueNotExist) == SettingFlags.coeDelEntryIfValueNotExist))
                                    {
                                        // Removing the row and returning ends this tick's pass,
                                        // since the rows after it have shifted up one position.
                                        configDataListView.Items.Remove(configDataListView.Items[i]);
                                        return;
                                    }
                                }
                            }

                            // The Startup bit is set before the request, so each row is asked only
                            // once; the answer arrives in MBInquireForListIndexCallBack, which
                            // fills the Startup cell. If the request cannot be queued the cell
                            // shows 'err' and the row is not asked again.
                            if ((tItemInfo & ConfigViewRowInfo.Startup) != ConfigViewRowInfo.Startup)
                            {
                                tItemInfo |= ConfigViewRowInfo.Startup;
                                configDataListView.Items[i].Tag = tItemInfo;

                                MBDataHeader header;
                                header = new MBDataHeader();
                                header.Index = cindex;
                                header.SubIndex = csubindex;

                                header.MailType = 0x00;
                                AlnoTo.EtherCAT.MailBox.MBCallBack cb = new AlnoTo.EtherCAT.MailBox.MBCallBack(MBInquireForListIndexCallBack);
                                if (!AlnoTo.EtherCAT.MailBox.AskReq(header, null, 0, actSlRef.physNum, (MailTypes)header.MailType, MailRequest.MailReq_GetInitCmdListIndex, cb))
                                {
                                    configDataListView.Items[i].SubItems[(int)Col.Startup].Text = "err";
                                }
                            }
                        }
                        else if (iState == InfoState.NotExist)
                        {
                            // A row whose description does not exist is removed; the loop then
                            // goes on with i + 1, so the row that moved into position i is handled
                            // on a later tick.
                            configDataListView.Items.Remove(configDataListView.Items[i]);
                            tCompleteDetailsReady = true;
                        }
                    }
                }
                // A removal needs the scrollbar recomputed; other changes only need a repaint, and
                // a pass without changes redraws nothing.
                if (tCompleteDetailsReady)
                    configDataListView.InvalidateScrollbar(true);
                else if (tItemUpdateNeeded)
                    configDataListView.InvalidateAll();
            }
            /// <summary>
            /// Configurator data list view init columns
            /// </summary>
            void configDataListView_Columns()
            {
                configDataListView.RowHeadersTextMax = ".XXXX.";
                configDataListView.CaptionVisible = false;

                // Builds one column per Col value from Index_txt to Comment in order, so a
                // column's position equals its Col value. Every column starts as an editable
                // TextBox; all but Comment are switched to plain Text, and Index and Subindex are
                // hidden.
                for (int c = 0; c <= (int)Col.Comment; c++)
                {
                    configDataListView.Columns.Add(new DataListView.DataColumnItem());
                    configDataListView.Columns[c].CellType = CellType.TextBox;
                    configDataListView.Columns[c].TextAlign = TextAlignH.Left;
                    configDataListView.Columns[c].Width = 60;
                    //readOnly columns
                    if (c == (int)Col.Index_txt)
                    {
                        configDataListView.Columns[c].Text = ZentaDex_Resource.COE_TXT_INDEX;
                        configDataListView.Columns[c].CellType = CellType.Text;
                        configDataListView.Columns[c].Width = 80;
                    }
                    if (c == (int)Col.Name)
                    {
                        configDataListView.Columns[c].Text = ZentaDex_Resource.SOE_TXT_NAME;
                        configDataListView.Columns[c].CellType = CellType.Text;
                        configDataListView.Columns[c].Width = 140;
                    }
                    if (c == (int)Col.Value)
                    {
                        configDataListView.Columns[c].Text = ZentaDex_Resource.SOE_WATCH_VALUE;
                        configDataListView.Columns[c].CellType = CellType.Text;
                        configDataListView.Columns[c].Width = 130;
                    }
                    if (c == (int)Col.Startup)
                    {
                        configDataListView.Columns[c].Text = ZentaDex_Resource.STARTUP;
                        configDataListView.Columns[c].CellType = CellType.Text;
                        configDataListView.Columns[c].TextAlign = TextAlignH.Center;
                        configDataListView.Columns[c].Width = 60;
                    }
                    
                    if (c == (int)Col.Index)
                    {
                        configDataListView.Columns[c].Text = "IDX";
                        configDataListView.Columns[c].CellType = CellType.Text;
                        configDataListView.Columns[c].Width = 50;
                        configDataListView.Columns[c].Visible = false;
                    }
                    if (c == (int)Col.Subindex)
                    {
                        configDataListView.Columns[c].Text = "SDX";
                        configDataListView.Columns[c].CellType = CellType.Text;
                        configDataListView.Columns[c].Width = 50;
                        configDataListView.Columns[c].Visible = false;
                    }

                    if (c == (int)Col.Comment)
                    {
                        configDataListView.Columns[c].Text = "    " + ZentaDex_Resource.COMMENT;
                        configDataListView.Columns[c].CellType = CellType.TextBox;
                        configDataListView.Columns[c].TextAlign = TextAlignH.Left;
                        configDataListView.Columns[c].ComboList = new DataListView.DataComboList();
                        configDataListView.Columns[c].ComboList.Add("true");
                        configDataListView.Columns[c].Width = 200;
                        configDataListView.Columns[c].Visible = true;
                    }
                }
                configDataListView.InvalidateColumn();
            }
            /// <summary>
            /// Configurator fill data list view
            /// </summary>
            void fillConfigDataListView(bool validActVal, bool showIfParInError)
            {
                // Rebuilds the grid from the mailbox's object list: one row per object at subindex
                // 0 with a '---' value placeholder and Tag 0, so dListViewAutoFill fills it later.
                // If the list is not ready, the grid stays empty and fillListRdy stays false, so
                // the timer keeps trying.
                configDataListView.Items.Clear();
                int m = 0;
                int i = 0;
                if (actualSlave.IsListRdy())
                {
                    for (; m < actualSlave.ListLength; m++)
                    {
                        configDataListView.Items.Add(new DataListViewItem());
                        configDataListView.Items[i].SubItems.Add(""); configDataListView.Items[i].SubItems.Add(""); configDataListView.Items[i].SubItems.Add(""); configDataListView.Items[i].SubItems.Add(""); configDataListView.Items[i].SubItems.Add(""); configDataListView.Items[i].SubItems.Add(""); configDataListView.Items[i].SubItems.Add(""); configDataListView.Items[i].SubItems.Add(""); configDataListView.Items[i].SubItems.Add(""); configDataListView.Items[i].SubItems.Add("");
                        configDataListView.Items[i].SubItems[(int)Col.Value].Text = "---";
                        UInt16 iListAllObj = actualSlave.ListAllObjIndex(m);
                        configDataListView.Items[i].Tag = 0;

                        // The index is stored as decimal text, for example 0x1018 as '4120', the
                        // form the other methods parse back.
                        configDataListView.Items[i].SubItems[(int)Col.Index].Text = iListAllObj.ToString();
                        configDataListView.Items[i].SubItems[(int)Col.Subindex].Text = "0";
                        ++i;
                    }
                    // Set only once the rows exist, so dListViewAutoFill stops rebuilding;
                    // StopConfigView and Init clear it again.
                    ConfigurationViewCoE.fillListRdy = true;
                    CommentDisplay(actSlRef.commentList, 0);
                }

                configDataListView.InvalidateScrollbar(true);
            }
            /// <summary>
            /// Set layout style of the view
            /// </summary>
            public void SetMyFormStyle()
            {
                // Layout is suspended so all the color changes take effect in one pass at
                // ResumeLayout.
                this.SuspendLayout();

                configDataListView.SetColors(CalraDor.Display.ColorActiveCaptionText, CalraDor.Display.ColorActiveCaption,
                               CalraDor.Display.ColorInactiveBack, CalraDor.Display.ColorActiveText,
                               CalraDor.Display.ColorActiveBack, CalraDor.Display.ColorAlternateBack,
                               CalraDor.Display.ColorActiveForm, CalraDor.Display.ColorActiveCaptionText,
                               CalraDor.Display.ColorActiveCaption, CalraDor.Display.ColorActiveBorder,
                               CalraDor.Display.ColorHeaderBorder,
                               CalraDor.Display.ColorHeaderText, CalraDor.Display.ColorHeaderBack, CalraDor.Display.ColorAltHeaderBack);
                nctButton_Export.SetColors(CalraDor.Display.ColorActiveBack, CalraDor.Display.ColorActiveText, CalraDor.Display.ColorActiveBorder, CalraDor.Display.ColorSelectedText);
                nctButton_Import.SetColors(CalraDor.Display.ColorActiveBack, CalraDor.Display.ColorActiveText, CalraDor.Display.ColorActiveBorder, CalraDor.Display.ColorSelectedText);
                nctButton_Advanced.SetColors(CalraDor.Display.ColorActiveBack, CalraDor.Display.ColorActiveText, CalraDor.Display.ColorActiveBorder, CalraDor.Display.ColorSelectedText);
                nctButton_AddToStartup.SetColors(CalraDor.Display.ColorActiveBack, CalraDor.Display.ColorActiveText, CalraDor.Display.ColorActiveBorder, CalraDor.Display.ColorSelectedText);
                this.ForeColor = this.ForeColor;
                this.BackColor = this.BackColor;

                this.ResumeLayout();
            }
            private void nctButton_Advanced_Click(object sender, EventArgs e)
            {
                // The advanced dialog starts with the current SettingFlag bits; on OK its bits
                // replace SettingFlag completely, and if the comments were edited and a list comes
                // back, that list becomes the slave's comment list and is shown. The dialog is
                // disposed after either answer.
                AdvancedSoE tCoEAdvanced = new AdvancedSoE();
                //Initialise the advanced window
                tCoEAdvanced.Init(actSlRef);
                //Set selected setting flags
                tCoEAdvanced.SelectedSettingFlag = (UInt32)ConfigurationView.SettingFlag;

                if (tCoEAdvanced.ShowDialog() == DialogResult.OK)
                {
                    ConfigurationView.SettingFlag = (SettingFlags)tCoEAdvanced.SelectedSettingFlag;
                    if (tCoEAdvanced.CommentChanged)
                    {
                        List<string> tList;
                        if ((tList = tCoEAdvanced.CommentList()) != null)
                        {
                            actSlRef.commentList = tList;
                            CommentDisplay(actSlRef.commentList, 0x00);
                        }
                    }
                }
                tCoEAdvanced.Dispose();
            }
            private void nctButton_Watch_Click(object sender, EventArgs e)
            {
            }

            private void nctButton_Upload_Click(object sender, EventArgs e)
            {
                // Works only with a ready object list and in list filling state. Every row's Value
                // bit is cleared and its cell set to '-', and every entry of the row's object has
                // its Value cleared; a busy entry, in Run or Work, stops the loop with a message,
                // and any exception is swallowed.
                if (!actualSlave.IsListRdy()) return;

                try
                {
                    if (configState == configStates.dListViewFillState)
                    {
                        checkBox_AutoRefresh.Checked = false;
                        UInt16 iparIdx;
                        byte iparSidx;

                        for (int i = 0; i < configDataListView.Items.Count; i++)
                        {
                            iparIdx = UInt16.Parse(configDataListView.Items[i].SubItems[(int)Col.Index].Text);
                            iparSidx = Byte.Parse(configDataListView.Items[i].SubItems[(int)Col.Subindex].Text);
                            configDataListView.Items[i].Tag = (ConfigViewRowInfo)configDataListView.Items[i].Tag & ~ConfigViewRowInfo.Value;
                            configDataListView.Items[i].SubItems[(int)Col.Value].Text = "-";
                            tCoESDO tSDO;
                            if ((tSDO = actualSlave.GetObject(iparIdx)) != null)
                            {
                                if (tSDO.EntryList != null)
                                {
                                    foreach (tCoEEntry allpar in tSDO.EntryList.Values)
                                    {
                                        if ((allpar.ValueState == InfoState.Run) || (allpar.ValueState == InfoState.Work))
                                        {
                                            VELRETORMessageBox.Show("Error: 0xC002 Paraméter foglalt: 0x" + iparIdx.ToString("X4") + ":" + iparSidx.ToString("X2"));
                                            return;
                                        }
                                        else
                                        {
                                            allpar.ValueClear(tCoEData.dataSw.Value);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            private void nctButton_Export_Click(object sender, EventArgs e)
            {
                if ((actualSlave == null) || !actualSlave.IsListRdy()) return;
                checkBox_AutoRefresh.Checked = false;
                if (configState == configStates.dListViewFillState)
                {
                    nctSaveFileDialog1.Filter = CommonText.TextFilesFilterPar;
                    if (nctSaveFileDialog1.ShowDialog() == DialogResult.OK)
                    {
                        exportFileName = nctSaveFileDialog1.FileName;
                        if (exportFileName != "")
                        {
                            // The progress note goes to the mailbox error list, which GetErrTxt
                            // reads.
                            actualSlave.AddToErrorList(ZentaDex_Resource.PAR_MSG_EXPORTINPROGRESS);
                            configState = configStates.exportState;
                            stExport = exportStatesCoE.stExpInitCmdGet;
                        }
                    }
                }
            }

            private void nctButton_Import_Click(object sender, EventArgs e)
            {
                // Runs the whole import inside this handler: read a file, push its init commands
                // to the startup list and its values to the device as the setting flags allow, and
                // take over its comments. stopTimer is set before the file dialog so list filling
                // pauses, and every path below clears it again.
                if ((actualSlave == null) || !actualSlave.IsListRdy()) return;
                List<string> returnList = new List<string>();
                List<string> fileInfoList;
                List<string> fileCommentList = null;
                SortedList<UInt16, tCoESDO> tParamObjList = new SortedList<UInt16, tCoESDO>();
                MailProt tMailProt;
                String returnTxt = "";
                String returnCode = "";
                double fileVersion = 0.0;
                List<byte[]> tInitCmdDataList = new List<byte[]>();
                List<MBDataHeader> tInitCmdHeaderList = new List<MBDataHeader>();

                //Check the due state!
                if (((ConfigurationView.SettingFlag & SettingFlags.importAllowedOnlyInPreOpState) == SettingFlags.importAllowedOnlyInPreOpState) && ((actSlRef.ALstate & tALStatus.AllStates) != tALStatus.PreOp))
                {
                    VELRETORMessageBox.Show(null, "Import is allowed only in PreOp state!", CommonText.TextWarning, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button1);
                    return;
                }

                nctOpenFileDialog1.InitialDirectory = TelmeDor.Config.PathNameSystem;
                nctOpenFileDialog1.FileName = "";
                nctOpenFileDialog1.Filter = CommonText.TextFilesFilterPar + "|" + CommonText.TextFilesFilterTxt + "|" + CommonText.TextFilesFilterAll;
                checkBox_AutoRefresh.Checked = false;
                stopTimer = true;
                if (nctOpenFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    if ((nctOpenFileDialog1.FileName != null) && (nctOpenFileDialog1.FileName != ""))
                    {
                        try
                        {
                            actualSlave.AddToErrorList(ZentaDex_Resource.PAR_MSG_IMPORTINPROGRESS);
                            // The log line shows the physical number plus one and only the part of
                            // the path after the last backslash; a failure while building it only
                            // logs an error code and the import goes on.
                            string comm = (ZentaDex_Resource.PAR_MSG_IMPORTINPROGRESS + " (" + (actSlRef.physNum + 1).ToString() + ") " + ZentaDex_Resource.DEVICE + " <- " + nctOpenFileDialog1.FileName.Substring(nctOpenFileDialog1.FileName.LastIndexOf("\\") + 1));
                            CMessages.SetMsgFromCSharp(0, 9, 166, actSlRef.physNum + 1, 0x00, 0x00, 0x00, comm);
                        }
                        catch
                        {
                            CMessages.SetMsgFromCSharp(0, 9, 166, actSlRef.physNum + 1, 0x00, 0x00, 0x00, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC05E");
                        }
                        try
                        {
                            // The extension picks the reader: XML yields init commands only; any
                            // other file must give false from IsOldFormatTextFile and list CoE
                            // among its protocols before TextFileOpen reads parameters, comments
                            // and init commands. Each failure sets a message and a code and
                            // throws, and the catch below shows them.
                            if (nctOpenFileDialog1.FileName.Substring(nctOpenFileDialog1.FileName.LastIndexOf(".") + 1).ToUpper() == "XML")
                            {
                                if (ConfigurationView.TwinCAT_StartUp_Import_V2(nctOpenFileDialog1.FileName, Config.PathECATXml, ref tInitCmdHeaderList, ref tInitCmdDataList, true) == false)
                                {
                                    returnTxt = "File read error!";
                                    returnCode = "0xC0B9";
                                    throw new System.FormatException();
                                }

                            }
                            else if (ConfigurationView.IsOldFormatTextFile(nctOpenFileDialog1.FileName, out tMailProt) == false)
                            {
                                if ((tMailProt & MailProt.COE) == MailProt.COE)
                                {
                                    // TextFileOpen's own message is replaced by a generic one
                                    // here; its non-fatal errors come back in returnList and are
                                    // logged right after.
                                    if ((returnTxt = ConfigurationViewCoE.TextFileOpen(nctOpenFileDialog1.FileName, out returnList, out fileInfoList, out fileVersion, out fileCommentList, out tParamObjList, out tInitCmdDataList, out tInitCmdHeaderList)) != "")
                                    {
                                        returnTxt = "File read error!";
                                        returnCode = "0xC0AE";
                                        throw new System.FormatException();
                                    }
                                }
                                else
                                {
                                    returnTxt = "Invalid protocol!";
                                    returnCode = "0xC0AD";
                                    throw new System.FormatException();
                                }
                            }
                            else
                            {
                                returnTxt = "Invalid protocol!";
                                returnCode = "0xC0AD";
                                throw new System.FormatException();
                            }

                            // Non-fatal read problems are logged one per line before anything is
                            // sent.
                            foreach (string tStr in returnList)
                            {
                                actualSlave.AddToErrorList("File import error: " + tStr);
                            }

                            // Init commands are sent only with importStartupList set, both lists
                            // non-empty, and, when askBeforeImportStartup is set, a Yes.
                            if ((ConfigurationView.SettingFlag & SettingFlags.importStartupList) == SettingFlags.importStartupList)
                            {
                                if ((tInitCmdDataList != null) && (tInitCmdHeaderList != null))
                                {
                                    if ((tInitCmdDataList.Count > 0) && (tInitCmdHeaderList.Count > 0))
                                    {
                                        if (((ConfigurationView.SettingFlag & SettingFlags.askBeforeImportStartup) != SettingFlags.askBeforeImportStartup) ||
                                             (VELRETORMessageBox.Show(null, ZentaDex_Resource.PAR_IMPORT_ASK_STARTUPSETTING, CommonText.TextQuestion, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button1) == VELRETORDialogResult.Yes))
                                        {
                                            List<MBDataHeader> tSendInitCmdHeaderList = new List<MBDataHeader>();
                                            List<byte[]> tSendInitCmdDataList = new List<byte[]>();

                                            // Each header stays paired with the data at the same
                                            // position. A non-CoE command, or a CoE command whose
                                            // index is absent from ParamList, may prompt: a stored
                                            // YesToAll adds it silently, a stored NoToAll skips
                                            // it, and Yes or No asks again. With ParamList null
                                            // the index check is skipped. Accepted pairs reach
                                            // PushInitCmdsToRT in file order.
                                            for (int i = 0; i < tInitCmdHeaderList.Count; i++)
                                            {
                                                if (tInitCmdHeaderList[i].MailType != (byte)MailTypes.ECT_MBXPROT_COE)
                                                {
                                                    actualSlave.AddToErrorList(ZentaDex_Resource.STARTUP + ". Non-CoE InitCmd: " + tInitCmdHeaderList[i].MailType.ToString() + " (0x" + tInitCmdHeaderList[i].Index.ToString("X4") + ")");
                                                    if ((dResultInitCmdProtocol == VELRETORDialogResult.No) || (dResultInitCmdProtocol == VELRETORDialogResult.Yes))
                                                    {
                                                        dResultInitCmdProtocol = VELRETORMessageBox.Show(null, "The file contains a non-CoE InitCmd: " + tInitCmdHeaderList[i].MailType.ToString() + "\n" + ZentaDex_Resource.STARTUP_ASK_SURETOADD, CommonText.TextQuestion, VELRETORMessageBoxButtons.YesNoYesToAllNoToAll, VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button2);
                                                        if ((dResultInitCmdProtocol == VELRETORDialogResult.No) || (dResultInitCmdProtocol == VELRETORDialogResult.NoToAll))
                                                        {
                                                            continue;
                                                        }
                                                    }
                                                    else if (dResultInitCmdProtocol == VELRETORDialogResult.NoToAll)
                                                    {
                                                        continue;
                                                    }
                                                }

                                                if (tInitCmdHeaderList[i].MailType == (byte)MailTypes.ECT_MBXPROT_COE)
                                                {
                                                    if (actualSlave.ParamList != null)
                                                    {
                                                        if (!actualSlave.ParamList.ContainsKey(tInitCmdHeaderList[i].Index))
                                                        {
                                                            actualSlave.AddToErrorList(ZentaDex_Resource.STARTUP + ". " + ZentaDex_Resource.SOE_ERR_NOSUCHPARAMETERINTHEDEVICE + " 0x" + tInitCmdHeaderList[i].Index.ToString("X4") + ":" + tInitCmdHeaderList[i].SubIndex.ToString("X2"));
                                                            if ((dResultInitCmdExistence == VELRETORDialogResult.No) || (dResultInitCmdExistence == VELRETORDialogResult.Yes))
                                                            {
                                                                dResultInitCmdExistence = VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_ERR_NOSUCHPARAMETERINTHEDEVICE + " 0x" + tInitCmdHeaderList[i].Index.ToString("X4") + ":" + tInitCmdHeaderList[i].SubIndex.ToString("X2") + "\n" + ZentaDex_Resource.STARTUP_ASK_SURETOADD, CommonText.TextQuestion, VELRETORMessageBoxButtons.YesNoYesToAllNoToAll, VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button2);
                                                                if ((dResultInitCmdExistence == VELRETORDialogResult.No) || (dResultInitCmdExistence == VELRETORDialogResult.NoToAll))
                                                                {
                                                                    continue;
                                                                }
                                                            }
                                                            else if (dResultInitCmdExistence == VELRETORDialogResult.NoToAll)
                                                            {
                                                                continue;
                                                            }
                                                        }
                                                    }
                                                }

                                                tSendInitCmdHeaderList.Add(tInitCmdHeaderList[i]);
                                                tSendInitCmdDataList.Add(tInitCmdDataList[i]);
                                            }
                                            ConfigurationView.PushInitCmdsToRT(actSlRef, -1, tSendInitCmdHeaderList, tSendInitCmdDataList);

                                            // savedSuccesfully is cleared once the commands are
                                            // handed over.
                                            actSlRef.savedSuccesfully = false;
                                        }
                                    }
                                }
                            }

                            // Values are sent only with importActualParameters set, at least one
                            // object read, and a Yes when askBeforeParameterDownload is set.
                            if ((ConfigurationView.SettingFlag & SettingFlags.importActualParameters) == SettingFlags.importActualParameters)
                            {
                                if (tParamObjList.Count > 0)
                                {
                                    if (((ConfigurationView.SettingFlag & SettingFlags.askBeforeParameterDownload) != SettingFlags.askBeforeParameterDownload) ||
                                       (VELRETORMessageBox.Show(null, string.Format(ZentaDex_Resource.PAR_IMPORT_ASK_PARAMDOWNLOAD, "\n"), CommonText.TextQuestion, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button1) == VELRETORDialogResult.Yes))
                                    {
                                        SortedList<UInt16, tCoESDO> validParamObj = new SortedList<UInt16, tCoESDO>();
                                        // Only objects whose index exists in the device go to
                                        // PushCoEParamsToDevice; the others are logged one by one.
                                        foreach (tCoESDO actPar in tParamObjList.Values)
                                        {
                                            if (actualSlave.ParamList.ContainsKey(actPar.Index))
                                            {
                                                validParamObj.Add(actPar.Index, actPar);
                                            }
                                            else
                                            {
                                                actualSlave.AddToErrorList(ZentaDex_Resource.SOE_ERR_NOSUCHPARAMETERINTHEDEVICE + " 0x" + actPar.Index.ToString("X4"));
                                            }
                                        }
                                        PushCoEParamsToDevice(validParamObj);
                                    }
                                }
                            }

                            // A non-empty comment block from the file replaces the slave's comment
                            // list and is shown in the grid.
                            if ((fileCommentList != null) && (fileCommentList.Count > 0))
                            {
                                actSlRef.commentList = fileCommentList;
                                CommentDisplay(actSlRef.commentList, 0x00);
                            }

                            // Success is reported to the message log, in a message box and in the
                            // mailbox error list, then list filling resumes.
                            CMessages.SetMsgFromCSharp(0, 9, 166, actSlRef.physNum + 1, 0x00, 0x00, 0x00, ZentaDex_Resource.SOE_MSG_IMPORTCOMPLETE);
                            VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_MSG_IMPORTCOMPLETE);
                            actualSlave.AddToErrorList(ZentaDex_Resource.SOE_MSG_IMPORTCOMPLETE);
                            stopTimer = false;
                        }
                        catch (Exception exc)
                        {
                            // A failure with no message of its own shows the exception text with
                            // 0xC00A. debugIdx and debugSdx hold the last index and subindex
                            // PushCoEParamsToDevice reached, which may come from an earlier import
                            // if this one failed before it.
                            if ((returnTxt == "") && (returnCode == ""))
                            {
                                returnTxt = (exc.Message);
                                returnCode = ("0xC00A");
                            }
                            CMessages.SetMsgFromCSharp(0, 9, 166, actSlRef.physNum + 1, 0x00, 0x00, 0x00, ZentaDex_Resource.SOE_ERR_IMPORT + " " + returnTxt + " (Err: " + returnCode + " Idx: " + debugIdx.ToString("X4") + ":" + debugSdx.ToString() + ")");
                            VELRETORMessageBox.Show(null, returnTxt + "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " " + returnCode + " Index: " + debugIdx.ToString("X4") + ":" + debugSdx.ToString() + "\n" + ZentaDex_Resource.SOE_ERR_IMPORT, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);

                            actualSlave.AddToErrorList(ZentaDex_Resource.SOE_ERR_IMPORT);
                            stopTimer = false;
                        }
                    }
                    else
                    {
                        // An empty file name or a cancelled dialog also resumes list filling.
                        stopTimer = false;
                        return;
                    }
                }
                else
                {
                    stopTimer = false;
                }
            }
            /// <summary>
            /// Data download to slave
            /// </summary>
            /// <param name="pFileObjList">Parameter objects read from file</param>
            private void PushCoEParamsToDevice(SortedList<UInt16, tCoESDO> pFileObjList)
            {
                byte[] actVal;
                // Blanks the Value and Startup cells and clears both bits on every row, so
                // dListViewAutoFill reloads them after the writes.
                foreach (DataListViewItem tempItem in configDataListView.Items)
                {
                    tempItem.SubItems[(int)Col.Value].Text = "";
                    tempItem.SubItems[(int)Col.Startup].Text = "";
                    tempItem.Tag = (ConfigViewRowInfo)tempItem.Tag & ~(ConfigViewRowInfo.Value | ConfigViewRowInfo.Startup);
                }

                // Every device entry must be idle first: a Run or Work entry aborts the whole
                // download with a message. Idle entries get their SetValue buffer cleared.
                foreach (tCoESDO tempSDO in actualSlave.ParamList.Values)
                {
                    if (tempSDO != null)
                    {
                        foreach (tCoEEntry tempEntry in tempSDO.EntryList.Values)
                        {
                            if (tempEntry != null)
                            {
                                if ((tempEntry.ValueState == InfoState.Run) || (tempEntry.ValueState == InfoState.Work))
                                {
                                    stopTimer = false;
                                    VELRETORMessageBox.Show("Error: Interface busy!");
                                    return;
                                }
                                else
                                {
                                    tempEntry.ValueClear(tCoEData.dataSw.SetValue);
                                }
                            }
                        }
                    }
                }

                try
                {
                    if ((pFileObjList != null) && (pFileObjList.Count > 0))
                    {
                        foreach (UInt16 allIdx in pFileObjList.Keys)
                        {
                            // debugIdx and debugSdx track the position for the error messages here
                            // and in the import handler.
                            debugIdx = allIdx;
                            if (actualSlave.ParamList.ContainsKey(allIdx))
                            {
                                tCoESDO paritr1;
                                if ((paritr1 = pFileObjList[allIdx]) != null)
                                {
                                    foreach (tCoEEntry alPar in paritr1.EntryList.Values)
                                    {
                                        debugSdx = alPar.SubIndex;
                                        // With skipWriteProtectedDownload set, entries writable in
                                        // none of the three states are skipped without a log line;
                                        // entries whose file value has no bytes are skipped as
                                        // well.
                                        if (((ConfigurationView.SettingFlag & SettingFlags.skipWriteProtectedDownload) != SettingFlags.skipWriteProtectedDownload) || (alPar.Access.WritePreOp || alPar.Access.WriteSafeOp || alPar.Access.WriteOp))
                                        {
                                            if ((actVal = alPar.GetValue(tCoEData.dataSw.Value)) != null)
                                            {
                                                // The entry is written when the device object's
                                                // description is not Rdy, or when it is Rdy and
                                                // holds this subindex. In the first case, entries 0
                                                // up to this subindex are added as tCoEEntry(0x0000)
                                                // placeholders where absent, so the indexer below
                                                // finds one; with a Rdy description an absent
                                                // subindex is logged as 0xC005.
                                                if ((actualSlave.ParamList[allIdx].GetComState(0, InfoSelect.OD) != InfoState.Rdy) || (actualSlave.ParamList[allIdx].GetComState(0, InfoSelect.OD) == InfoState.Rdy) && (actualSlave.ParamList[allIdx].EntryList.ContainsKey(alPar.SubIndex)))
                                                {
                                                    if (actualSlave.ParamList[allIdx].GetComState(0, InfoSelect.OD) != InfoState.Rdy)
                                                    {
                                                        for (byte i = 0; i <= alPar.SubIndex; i++)
                                                        {
                                                            if (!actualSlave.ParamList[allIdx].EntryList.ContainsKey(i))
                                                            {
                                                                actualSlave.ParamList[allIdx].EntryList.Add(i, new tCoEEntry(0x0000));
                                                            }
                                                        }
                                                    }
                                                    // The file value is copied into the device entry, an
                                                    // SDO write is queued for it, then the entry's Value
                                                    // is cleared.
                                                    if (actualSlave.ParamList[allIdx].EntryList[alPar.SubIndex].SetValue(actVal, 0x00, (UInt16)actVal.Length, true))
                                                    {
                                                        if (!actualSlave.AskReq(MailCoE.typeCoEQue.SDOWr, paritr1.Index, alPar.SubIndex, 0x00))
                                                        {
                                                            // A write that cannot be queued is only logged; the
                                                            // remaining entries go on.
                                                            actualSlave.AddToErrorList("Import error: AskReq error (0x" + allIdx.ToString("X4") + ":" + alPar.SubIndex.ToString("X2") + ") Error: 0xC008");
                                                        }
                                                        actualSlave.ParamList[allIdx].EntryList[alPar.SubIndex].ValueClear(tCoEData.dataSw.Value);
                                                    }
                                                    else
                                                    {
                                                        actualSlave.AddToErrorList("Import error: SetValue error (0x" + allIdx.ToString("X4") + ":" + alPar.SubIndex.ToString("X2") + ") Error: 0xC004");
                                                    }
                                                }
                                                else
                                                {
                                                    actualSlave.AddToErrorList("Import error: there is no such an entry in the device (0x" + allIdx.ToString("X4") + ":" + alPar.SubIndex.ToString("X2") + ") Error: 0xC005");
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                actualSlave.AddToErrorList("Import error: there is no such an object in the device (0x" + allIdx.ToString("X4") + ") Error: 0xC006");
                            }
                        }
                    }
                }
                catch (Exception exc)
                {
                    // Any exception stops the remaining writes and shows the last index and
                    // subindex reached; stopTimer is cleared here as well.
                    VELRETORMessageBox.Show("General import error! Idx: " + debugIdx.ToString("X4") + ":" + debugSdx.ToString() + " Error: 0xC007\n" + exc.Message);
                    stopTimer = false;
                }
            }
            /// <summary>
            /// StartUp callback form mainwindow
            /// </summary>
            /// <param name="iHeader">Header</param>
            /// <param name="iData">Data</param>
            /// <param name="iDataSize">Data size</param>
            /// <param name="iErrCode">Error code</param>
            /// <param name="iMBState">MailBox state</param>
            /// <param name="iLastReq">Last request</param>
            /// <param name="iSlaveIndex">Slave index</param>
            public void MBStartUpCallBack(MBDataHeader iHeader, Byte[] iData, uint iDataSize, uint iErrCode, MBDataState iMBState, MailRequest iLastReq, int iSlaveIndex)
            {
                // Stores only Rdy answers. A ListIndex within the current count replaces that
                // slot; any other is appended at the end, so positions equal list indexes only
                // when answers arrive in order or land in existing slots.
                if (iMBState == MBDataState.MBDataSt_Rdy)
                {
                    if (iHeader.ListIndex <= (listHeaders.Count - 1))
                    {
                        listHeaders[iHeader.ListIndex] = iHeader;
                        listDatas[iHeader.ListIndex] = iData;
                    }
                    else
                    {
                        listHeaders.Add(iHeader);
                        listDatas.Add(iData);
                    }
                }
            }
            private void nctButton_Copy_Click(object sender, EventArgs e)
            {
                MBDataHeader iHeader;
                iHeader = new MBDataHeader();
                AlnoTo.EtherCAT.MailBox.MBCallBack iEnableCb = new AlnoTo.EtherCAT.MailBox.MBCallBack(MBStartUpCallBack);
                UInt16 iListlen = 0;
                byte[] d = new byte[2];
                // The count of init commands comes from GetSlData when it returns 0x01, otherwise
                // from startUpNumbers. One CoE request per list index is queued, each answered
                // through MBStartUpCallBack.
                if (SlaveInfo.GetSlData(ref d, 0x02, actSlRef.physNum, 8) == 0x01)
                {
                    iListlen = BitConverter.ToUInt16(d, 0x00);
                }
                else
                {
                    iListlen = (UInt16)startUpNumbers;
                }
                for (int i = 0; i < iListlen; i++)
                {
                    iHeader.ListIndex = (UInt16)i;

                    iHeader.MailType = (byte)MailTypes.ECT_MBXPROT_COE;
                    AlnoTo.EtherCAT.MailBox.AskReq(iHeader, null, 0, actSlRef.physNum, (MailTypes)iHeader.MailType, MailRequest.MailReq_GetInitCmdListIndex, iEnableCb);
                }
            }
            private void configDataListView_Click(object sender, EventArgs e)
            {

            }

            private void checkBox_refreshsetval_CheckStateChanged(object sender, EventArgs e)
            {

            }
            /// <summary>
            /// Convert index string & subindex string to index & subindex
            /// </summary>
            /// <param name="iStr">Index string</param>
            /// <param name="oIdx">Index number</param>
            /// <param name="oSidx">Subindex number</param>
            private void strToIndex(string iStr, ref UInt16 oIdx, ref Byte oSidx)
            {
                // Parses displayed index forms. With '+' or '-', spaces and signs are trimmed and
                // the text split at ':', so '+ 1A00:2' gives 0x1A00 and 2; a colon form trims
                // spaces and bullets, so '• 6040:3' gives 0x6040 and 3; a plain '6040' gives
                // subindex 0. The index is hex, the subindex decimal; a sign form without a colon
                // throws on the absent second part.
                if ((iStr.IndexOf("+") > -1) || (iStr.IndexOf("-") > -1))
                {
                    string[] idxList = iStr.Trim(new char[] { ' ', '+', '-' }).Split(new char[] { ':' });
                    oIdx = Convert.ToUInt16(idxList[0x00], 0x10);
                    oSidx = Convert.ToByte(idxList[0x01]);
                }
                else if (iStr.IndexOf(":") > -1)
                {
                    string[] idxList = iStr.Trim(new char[] { ' ', '•' }).Split(new char[] { ':' });
                    oIdx = Convert.ToUInt16(idxList[0x00], 0x10);
                    oSidx = Convert.ToByte(idxList[0x01]);
                }
                else
                {
                    oIdx = Convert.ToUInt16(iStr.Trim(new char[] { ' ', '•' }), 0x10);
                    oSidx = 0x00;
                }
            }
            /// <summary>
            /// Export all parameters (setvalue) into text file
            /// </summary>
            /// <param name="cPathFileName">File name & path</param>
            /// <param name="iParamObjList">Parameter list</param>
            /// <param name="iInitCmdDataList">Init Command data</param>
            /// <param name="iInitCmdHeaderList">Init Command header</param>
            /// <param name="oErr">Err occured</param>
            /// <returns>Error message string</returns>
            private string TextExportConfig(string cPathFileName, SortedList<UInt16, tCoESDO> iParamObjList, List<byte[]> iInitCmdDataList, List<MBDataHeader> iInitCmdHeaderList, ref bool oErr)
            {
                // An empty or null file name returns an error before anything is written.
                string returnErr = "";

                //Check filename content
                if ((cPathFileName == null) || (cPathFileName == ""))
                {
                    return ("File name error!");
                }

                List<string> fileInfo = new List<string>();
                // The DeviceInfo lines give name, vendor ID, product code, revision and serial
                // number each in decimal and hex, then the protocols and the local export time;
                // TextFileOpen keeps these lines as plain text.
                fileInfo.Add("Name: " + actSlRef.name);
                fileInfo.Add("VendorID: " + actSlRef.vendId + " (0x" + actSlRef.vendId.ToString("X") + ")");
                fileInfo.Add("Product Code: " + actSlRef.prodCode + " (0x" + actSlRef.prodCode.ToString("X") + ")");
                fileInfo.Add("Revision Number: " + actSlRef.revNum + " (0x" + actSlRef.revNum.ToString("X") + ")");
                fileInfo.Add("Serial Number: " + actSlRef.serNum + " (0x" + actSlRef.serNum.ToString("X") + ")");
                fileInfo.Add("Protocols: " + actSlRef.mailProt.ToString());
                fileInfo.Add("Date of export: " + DateTime.Now);

                // saveNotExist is false, so entries whose description state is NotExist are left
                // out; oErr reports entries written as ERR.
                returnErr = TextFileWrite(cPathFileName, fileInfo, actSlRef.commentList, iParamObjList, ref oErr, iInitCmdDataList, iInitCmdHeaderList, false);

                if (returnErr != "")
                {
                    return returnErr;
                }

                return ("");
            }
            /// <summary>Write whole datastructure into file</summary>
            /// <param name="fileName">File name</param>
            /// <param name="fileInfo">Info message to read when open file</param>
            /// <param name="fileComment">Comment lines of the file</param>
            /// <param name="paramObjList">Parameter list to export</param>
            /// <param name="oErr">Set if a value could not be read</param>
            /// <param name="initCmdDataList">InitCmd Data to export</param>
            /// <param name="initCmdHeaderList">InitCmd Header to export</param>
            /// <param name="saveNotExist">Save entries that do not exist</param>
            /// <returns>error message</returns>
            public static string TextFileWrite(string fileName, List<string> fileInfo, List<string> fileComment, SortedList<UInt16, tCoESDO> paramObjList, ref bool oErr, List<byte[]> initCmdDataList, List<MBDataHeader> initCmdHeaderList, bool saveNotExist)
            {
                // Writes, in order: version block, DeviceInfo, FileComment, DeviceParams with one
                // block per object and one per entry, then the InitCmds section. FileMode.Create
                // replaces an existing file; an error return midway leaves the lines written so
                // far, as the finally block still disposes the writer. oErr is set only when the
                // whole file is written.
                float fileVersion = 2.1f;

                bool returnValue = false;
                InfoState tState;
                List<string> tList = new List<string>();
                byte[] valByte;
                string returnErr = "";
                try
                {
                    StreamWriter xrSW = new StreamWriter(File.Open(fileName, FileMode.Create));
                    try
                    {
                        //Header information
                        xrSW.WriteLine("<DeviceParamFileVersion>");
                        // A new NumberFormatInfo uses '.' as decimal separator, so the line reads
                        // 'Version: 2.1' under any culture; TextFileOpen also turns commas into
                        // dots before parsing.
                        xrSW.WriteLine("\tVersion: " + fileVersion.ToString("F1", new System.Globalization.NumberFormatInfo()));
                        xrSW.WriteLine("</DeviceParamFileVersion>");
                        xrSW.WriteLine("<DeviceInfo>");
                        if (fileInfo != null)
                        {
                            if (fileInfo.Count > 0)
                            {
                                foreach (string tInfoString in fileInfo)
                                {
                                    xrSW.WriteLine("\t" + tInfoString);
                                }
                            }
                        }
                        xrSW.WriteLine("</DeviceInfo>");
                        xrSW.WriteLine("<FileComment>");
                        if (fileComment != null)
                        {
                            if (fileComment.Count > 0)
                            {
                                foreach (string tInfoString in fileComment)
                                {
                                    xrSW.WriteLine("\t" + tInfoString);
                                }
                            }
                        }
                        xrSW.WriteLine("</FileComment>");
                        xrSW.WriteLine("<DeviceParams>");

                        foreach (tCoESDO tdpt in paramObjList.Values)
                        {
                            // Objects below index 0x1000 are left out. Each written object needs a
                            // Rdy object description; any other state ends the export with an
                            // error naming the state.
                            if ((tdpt != null) && (tdpt.Index >= 0x1000))
                            {

                                if ((tState = tdpt.GetComState(0, InfoSelect.OD)) != InfoState.Rdy)
                                {
                                    return ("Object description error or object busy! Index: 0x" + tdpt.ObjIndexString + " (" + tState.ToString() + ")\n" + EcatError.ToMessage(ErrorCode.EXPORTERROROBJBUSYORERR));
                                }

                                // The object block is '<0xIIII>' with name ('-' when empty),
                                // object code, data type and max subindex; TextFileOpen reads the
                                // first three lines after the tag.
                                xrSW.WriteLine("\t<0x" + tdpt.ObjIndexString + ">");
                                xrSW.WriteLine("\t\tObject name: " + (tdpt.ObjName == "" ? "-" : tdpt.ObjName));
                                xrSW.WriteLine("\t\tObject code: " + tdpt.ObjCode);
                                xrSW.WriteLine("\t\tData type: 0x" + tdpt.ObjDataType.ToString("X4"));
                                xrSW.WriteLine("\t\tMax subindex: " + tdpt.MaxSubIndexes);
                                xrSW.WriteLine("\t</0x" + tdpt.ObjIndexString + ">");

                                // tSubIndex counts entries in list order from 0 and serves as
                                // their subindex, so it equals the entry keys while they run 0, 1,
                                // 2 without gaps.
                                Byte tSubIndex = 0x00;
                                foreach (tCoEEntry tde in tdpt.EntryList.Values)
                                {
                                    InfoState tEntryState = tdpt.GetComState(tSubIndex, InfoSelect.ED);
                                    tState = tEntryState;

                                    // Entries in Init state are skipped, as are NotExist ones
                                    // unless saveNotExist; any other state except Rdy ends the
                                    // export.
                                    if ((tEntryState != InfoState.Init) && ((tEntryState != InfoState.NotExist) || saveNotExist))
                                    {
                                        if (tState != InfoState.Rdy)
                                        {
                                            return ("Entry description error or busy: " + tState.ToString() + " (" + tdpt.IndexString(tSubIndex) + ")");
                                        }
                                        // Entry tags are '<0xIIII:SS>' with two hex digits of
                                        // subindex, matching the parser's hex read after the
                                        // colon.
                                        xrSW.WriteLine("\t<0x" + tdpt.ObjIndexString + ":" + tSubIndex.ToString("X2") + ">");
                                        xrSW.WriteLine("\t\tName: " + tde.Description);
                                        xrSW.WriteLine("\t\tBit length: " + tde.BitLength);
                                        // Shows the CoeTypes name when defined, ENUM for 0x0800 to
                                        // 0x0FFF, else UNKNOWN, then the hex code; TextFileOpen
                                        // takes only the four hex digits after the last 'x', so
                                        // 'Data type: X (0x0006)' gives 0x0006.
                                        xrSW.WriteLine("\t\tData type: " + (Enum.IsDefined(typeof(tCoEEntry.CoeTypes), tde.DataType) ? ((tCoEEntry.CoeTypes)tde.DataType).ToString() : (((tde.DataType >= 0x0800) && (tde.DataType <= 0x0FFF)) ? "ENUM" : "UNKNOWN")) + " (0x" + tde.DataType.ToString("X4") + ")");
                                        // Minimum, Maximum and Default each write the first text
                                        // of the converted value, '-' when that text is empty or
                                        // the info flag is not set, and 'N/A' when conversion
                                        // fails; with the flag set but no bytes stored, the line
                                        // is omitted.
                                        if ((tde.DataRdy & CoEValueInfo.Min) == CoEValueInfo.Min)
                                        {
                                            if ((valByte = tde.GetValue(tCoEData.dataSw.Min)) != null)
                                            {
                                                if (MailCoE.getSimpleTextFromValue(0x00, 0x00, valByte, tde.DataType, ref tList))
                                                {
                                                    xrSW.WriteLine("\t\tMinimum: " + ((tList[0] == "") ? "-" : tList[0]));
                                                }
                                                else
                                                {
                                                    xrSW.WriteLine("\t\tMinimum: N/A");
                                                }
                                            }
                                        }
                                        else
                                        {
                                            xrSW.WriteLine("\t\tMinimum: -");
                                        }
                                        if ((tde.DataRdy & CoEValueInfo.Max) == CoEValueInfo.Max)
                                        {
                                            if ((valByte = tde.GetValue(tCoEData.dataSw.Max)) != null)
                                            {
                                                if (MailCoE.getSimpleTextFromValue(0x00, 0x00, valByte, tde.DataType, ref tList))
                                                {
                                                    xrSW.WriteLine("\t\tMaximum: " + ((tList[0] == "") ? "-" : tList[0]));
                                                }
                                                else
                                                {
                                                    xrSW.WriteLine("\t\tMaximum: N/A");
                                                }
                                            }
                                        }
                                        else
                                        {
                                            xrSW.WriteLine("\t\tMaximum: -");
                                        }
                                        if ((tde.DataRdy & CoEValueInfo.Def) == CoEValueInfo.Def)
                                        {
                                            if ((valByte = tde.GetValue(tCoEData.dataSw.Default)) != null)
                                            {
                                                if (MailCoE.getSimpleTextFromValue(0x00, 0x00, valByte, tde.DataType, ref tList))
                                                {
                                                    xrSW.WriteLine("\t\tDefault: " + ((tList[0] == "") ? "-" : tList[0]));
                                                }
                                                else
                                                {
                                                    xrSW.WriteLine("\t\tDefault: N/A");
                                                }
                                            }
                                        }
                                        else
                                        {
                                            xrSW.WriteLine("\t\tDefault: -");
                                        }
                                        // Unit is written in hex when the Unit info flag is set,
                                        // otherwise as '-'.
                                        if ((tde.DataRdy & CoEValueInfo.Unit) == CoEValueInfo.Unit)
                                        {
                                            xrSW.WriteLine("\t\tUnit: 0x" + tde.UnitType.ToString("X"));
                                        }
                                        else
                                        {
                                            xrSW.WriteLine("\t\tUnit: -");
                                        }
                                        // Access is written as R/W pairs per state, for example
                                        // 'PreOp:RW SafeOp:R- Op:R-', followed by mapping letters
                                        // T and R and the BACKUP and SETTING markers; TextFileOpen
                                        // reads back only the three R/W pairs.
                                        xrSW.WriteLine("\t\tAccess: PreOp:" + (tde.Access.ReadPreOp ? "R" : "-") + (tde.Access.WritePreOp ? "W" : "-") + " SafeOp:" + (tde.Access.ReadSafeOp ? "R" : "-") + (tde.Access.WriteSafeOp ? "W" : "-") + " Op:" + (tde.Access.ReadOp ? "R" : "-") + (tde.Access.WriteOp ? "W" : "-") + ((tde.Access.MappingRxPDO || tde.Access.MappingTxPDO) ? " Mapping:" + (tde.Access.MappingTxPDO ? "T" : "-") + ((tde.Access.MappingRxPDO ? "R" : "-")) : "") + (tde.Access.Backup ? " BACKUP" : "") + (tde.Access.Setting ? " SETTING" : ""));
                                        // ExtraFlags is written as 0x0000 for every entry.
                                        xrSW.WriteLine("\t\tExtraFlags: 0x" + "0000".ToString());
                                        xrSW.WriteLine("\t\t<Value>");

                                        // A value whose state has the Rdy bit is written one text
                                        // line per element; otherwise the block holds 'ERR' and
                                        // oErr becomes true. A Rdy state without bytes or without
                                        // text ends the export.
                                        if ((tde.ValueState & InfoState.Rdy) == InfoState.Rdy)
                                        {
                                            if ((valByte = tde.GetValue(tCoEData.dataSw.Value)) != null)
                                            {
                                                List<string> values = null;
                                                MailCoE.getSimpleTextFromValue(tdpt.Index, tSubIndex, valByte, tde.DataType, ref values);
                                                if (values != null)
                                                {
                                                    foreach (string tvst in values)
                                                    {
                                                        xrSW.WriteLine("\t\t\t" + tvst);
                                                    }
                                                }
                                                else
                                                {
                                                    return ("Value error: " + tdpt.IndexString(tSubIndex) + " Error: 0xC00B");
                                                }
                                            }
                                            else
                                            {
                                                return ("Value error: " + tdpt.IndexString(tSubIndex) + " Error: 0xC00C");
                                            }

                                        }
                                        else
                                        {
                                            xrSW.WriteLine("\t\t\tERR");
                                            returnValue = true;
                                        }
                                        xrSW.WriteLine("\t\t</Value>");
                                        xrSW.WriteLine("\t</0x" + tdpt.ObjIndexString + ":" + tSubIndex.ToString("X2") + ">");
                                    }
                                    tSubIndex++;
                                }
                            }
                        }
                        xrSW.WriteLine("</DeviceParams>");

                        //Write and check init commands to file
                        if ((returnErr = InitCmd_WriteFile(xrSW, initCmdDataList, initCmdHeaderList, paramObjList, MailProt.COE)) != "")
                        {
                            return returnErr;
                        }
                    }
                    finally
                    {
                        if (xrSW != null) xrSW.Dispose();
                    }
                }
                catch (Exception exc)
                {
                    // Any I/O or conversion exception becomes error 0xC010 with the exception
                    // text.
                    return ("General export error! Error: 0xC010\n" + exc.Message);
                }

                // Reached only when the whole file was written; on an error return oErr keeps the
                // caller's value.
                oErr = returnValue;
                return "";
            }
            /// <summary>Read initcmd part of file</summary>
            /// <param name="sR">Streamer pointing to actual line</param>
            /// <param name="oInitCmdDataList">Output list of initCmd datas</param>
            /// <param name="oInitCmdHeaderList">Output list of InitCmd headers</param>
            /// <param name="numOfReadLines">Counter of the lines read</param>
            /// <param name="errList">List of the non fatal errors</param>
            /// <returns>Error message, empty if the init cmds were read ok or there are none</returns>
            public static string InitCmd_ReadFile(StreamReader sR, out List<byte[]> oInitCmdDataList, out List<MBDataHeader> oInitCmdHeaderList, ref int numOfReadLines, List<string> errList)
            {
                // Both outputs stay null until the whole section is read and only then are set
                // together. numOfReadLines continues the caller's count, so line numbers in
                // messages match the file. Fatal problems return a message; recoverable ones go to
                // errList and jump to the closing-tag search.
                oInitCmdDataList = null;
                oInitCmdHeaderList = null;

                String iscrVar1 = "", iscrVar2 = "";

                InitCmdReadStates internalInitCmdReadState = InitCmdReadStates.InitCmdStartRead;
                ushort tInitCmdDataLen = 0x00;
                UInt32 tInitCmdDataState = 0x00;
                byte[] instVal = null;

                bool stopRead = false;

                MBDataHeader tHeader = new MBDataHeader();
                List<byte[]> tempInitCmdDataList = new List<byte[]>();
                List<MBDataHeader> tempInitCmdHeaderList = new List<MBDataHeader>();

                internalInitCmdReadState = InitCmdReadStates.InitCmdStartRead;
                while (!stopRead)
                {
                    switch (internalInitCmdReadState)
                    {
                        case InitCmdReadStates.InitCmdStartRead:
                            try
                            {
                                // Reads to the next line that starts with '<' and ends with '>',
                                // which must hold <InitCmds>. Running out of lines throws on Trim,
                                // and the catch treats the file as having no init commands, so
                                // empty lists and an empty message come back.
                                do
                                {
                                    numOfReadLines++;
                                    iscrVar1 = sR.ReadLine(); iscrVar1 = iscrVar1.Trim();
                                } while (!iscrVar1.StartsWith("<") || !iscrVar1.EndsWith(">"));
                                if (iscrVar1.IndexOf("<InitCmds>") > -1)
                                {
                                    internalInitCmdReadState = InitCmdReadStates.InitCmdSeekStart;
                                }
                                else
                                {
                                    return "Syntax error at linenumber: " + numOfReadLines;
                                }

                            }
                            catch
                            {
                                //There is no InitCmd into the file!
                                stopRead = true;
                            }
                            break;
                        case InitCmdReadStates.InitCmdSeekStart:
                            do
                            {
                                numOfReadLines++;
                                iscrVar1 = sR.ReadLine(); iscrVar1 = iscrVar1.Trim();
                            } while (!iscrVar1.StartsWith("<") || !iscrVar1.EndsWith(">"));
                            // '<InitCmd' opens a block; '</InitCmds>' does not contain it, so the
                            // two checks cannot both match.
                            if (iscrVar1.IndexOf("<InitCmd") > -1)
                            {
                                internalInitCmdReadState = InitCmdReadStates.InitCmdReadData;
                            }
                            else if (iscrVar1.IndexOf("</InitCmds>") > -1)
                            {
                                //Finished InitCmd reading
                                stopRead = true;
                            }
                            else
                            {
                                return "Syntax error at linenumber: " + numOfReadLines;
                            }
                            break;
                        case InitCmdReadStates.InitCmdReadData:

                            tHeader = new MBDataHeader();
                            // Cuts the tag at its first space: '<InitCmd 0x2000:01>' becomes
                            // '0x2000:01', giving index 0x2000 from the four hex digits after 'x'
                            // and subindex 0x01 in hex after ':'. An IDN form such as 'S-0-0001
                            // Ch:01' uses its first eight characters as the IDN and reads the part
                            // after ':' in base 10.
                            iscrVar1 = iscrVar1.Substring(iscrVar1.IndexOf(" "));
                            iscrVar1 = iscrVar1.Trim(new char[] { '<', '>', '\t', ' ' });
                            if (iscrVar1.IndexOf("x") > -1)
                            {
                                tHeader.Index = Convert.ToUInt16((iscrVar1.Substring(iscrVar1.IndexOf("x") + 1, 0x04)), 0x10);
                                tHeader.SubIndex = Convert.ToByte((iscrVar1.Substring(iscrVar1.IndexOf(":") + 1)), 0x10);
                            }
                            else if (iscrVar1.StartsWith("S-") || iscrVar1.StartsWith("s-") || iscrVar1.StartsWith("P-") || iscrVar1.StartsWith("p-"))
                            {
                                tIDN tidn = new tIDN(iscrVar1.Substring(0, 8));
                                tHeader.Index = tidn.IDN;

                                if (iscrVar1.IndexOf(":") > -1)
                                {
                                    tHeader.SubIndex = Convert.ToByte((iscrVar1.Substring(iscrVar1.IndexOf(":") + 1)), 10);
                                }
                                else
                                {
                                    tHeader.SubIndex = 0x00;
                                }

                            }
                            else
                            {
                                errList.Add(ZentaDex_Resource.SOE_TXT_IMPORT + ": " + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC015 (InitCmd index invalid at line: " + (numOfReadLines) + ")");
                                internalInitCmdReadState = InitCmdReadStates.InitCmdSeekEnd;
                                break;
                            }

                            // Each header field is the next line containing a colon. Protocol is
                            // required and sets default Service, OpCode and Flag for CoE, SoE or
                            // other protocols; a protocol name that maps to 0 is fatal.
                            do
                            {
                                numOfReadLines++;
                                iscrVar1 = sR.ReadLine(); iscrVar1 = iscrVar1.Trim();
                            } while (iscrVar1.IndexOf(":") < 0);


                            if (iscrVar1.IndexOf("Protocol:") > -1)
                            {
                                iscrVar1 = iscrVar1.Substring(iscrVar1.IndexOf(":") + 1);
                                tHeader.MailType = (byte)StartupView.strToMailType(iscrVar1.Trim());

                                if (tHeader.MailType == 0x00)
                                {
                                    errList.Add(ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC05D (InitCmd protocol invalid at line: " + (numOfReadLines) + ")");
                                    return ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC05D (InitCmd protocol invalid at line: " + (numOfReadLines) + ")";
                                }

                                if (tHeader.MailType == (byte)MailTypes.ECT_MBXPROT_COE)
                                {
                                    tHeader.Service = 0x02;
                                    tHeader.OpCode = 0x01;
                                    tHeader.Flag = 0x00;
                                }
                                else if (tHeader.MailType == (byte)MailTypes.ECT_MBXPROT_SOE)
                                {
                                    tHeader.Service = 0x00;
                                    tHeader.OpCode = 0x03;
                                    tHeader.Flag = 0x40;
                                }
                                else
                                {
                                    tHeader.Service = 0x00;
                                    tHeader.OpCode = 0x00;
                                    tHeader.Flag = 0x00;
                                }
                            }
                            else
                            {
                                errList.Add(ZentaDex_Resource.SOE_TXT_IMPORT + ": " + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC05C (InitCmd protocol missing at line: " + (numOfReadLines) + ")");
                                internalInitCmdReadState = InitCmdReadStates.InitCmdSeekEnd;
                                break;
                            }

                            do
                            {
                                numOfReadLines++;
                                iscrVar1 = sR.ReadLine(); iscrVar1 = iscrVar1.Trim();
                            } while (iscrVar1.IndexOf(":") < 0);

                            // A block with a Service line must also have OpCode and Flag lines,
                            // each read as hex after its 'x', and lines are then skipped up to
                            // ExtraFlag. Without a Service line the protocol defaults stay and the
                            // line just read must be ExtraFlag.
                            if (iscrVar1.IndexOf("Service:") > -1)
                            {
                                iscrVar2 = iscrVar1.Substring(iscrVar1.IndexOf("x") + 1);
                                iscrVar2 = iscrVar2.Trim();
                                tHeader.Service = Convert.ToByte(iscrVar2, 0x10);

                                do
                                {
                                    numOfReadLines++;
                                    iscrVar1 = sR.ReadLine(); iscrVar1 = iscrVar1.Trim();
                                } while (iscrVar1.IndexOf(":") < 0);

                                if (iscrVar1.IndexOf("OpCode:") > -1)
                                {
                                    iscrVar2 = iscrVar1.Substring(iscrVar1.IndexOf("x") + 1);
                                    iscrVar2 = iscrVar2.Trim();
                                    tHeader.OpCode = Convert.ToByte(iscrVar2, 0x10);
                                }
                                else
                                {
                                    return "Error at line " + numOfReadLines + " (Opcode missing!)";
                                }

                                do
                                {
                                    numOfReadLines++;
                                    iscrVar1 = sR.ReadLine(); iscrVar1 = iscrVar1.Trim();
                                } while (iscrVar1.IndexOf(":") < 0);

                                if (iscrVar1.IndexOf("Flag:") > -1)
                                {
                                    iscrVar2 = iscrVar1.Substring(iscrVar1.IndexOf("x") + 1);
                                    iscrVar2 = iscrVar2.Trim();
                                    tHeader.Flag = Convert.ToByte(iscrVar2, 0x10);
                                }
                                else
                                {
                                    return "Error at line " + numOfReadLines + " Flag missing!";
                                }

                                do
                                {
                                    numOfReadLines++;
                                    iscrVar1 = sR.ReadLine(); iscrVar1 = iscrVar1.Trim();
                                } while (iscrVar1.IndexOf("ExtraFlag:") < 0);
                            }

                            if (iscrVar1.IndexOf("ExtraFlag:") < 0)
                            {
                                return "Error at line " + numOfReadLines + " ExtraFlag missing!";
                            }

                            // ExtraFlag is read as hex after the last 'x' on its line.
                            iscrVar2 = iscrVar1.Substring(iscrVar1.LastIndexOf("x") + 1);
                            iscrVar2 = iscrVar2.Trim();
                            tHeader.ExtraFlag = Convert.ToByte(iscrVar2, 0x10);

                            //Read transition
                            do
                            {
                                numOfReadLines++;
                                iscrVar1 = sR.ReadLine(); iscrVar1 = iscrVar1.Trim();
                            } while (iscrVar1.IndexOf(":") < 0);

                            // Transition is optional. Its text, upper-cased and cut at a comma so
                            // 'X, Fixed' keeps 'X', replaces bits 1 to 4 of ExtraFlag; the mask
                            // 0xE1 keeps bit 0 and bits 5 to 7 from the ExtraFlag line. An unknown
                            // name gives 0, which clears those bits and adds a non-fatal error.
                            if (iscrVar1.IndexOf("Transition:") > -1)
                            {
                                iscrVar1 = iscrVar1.Substring(iscrVar1.IndexOf(":") + 1);
                                iscrVar1 = iscrVar1.Trim();
                                iscrVar1 = iscrVar1.ToUpper();
                                if (iscrVar1.IndexOf(",") > -1)
                                {
                                    iscrVar1 = iscrVar1.Substring(0x00, iscrVar1.IndexOf(","));
                                    iscrVar1 = iscrVar1.Trim();
                                }
                                tHeader.ExtraFlag = (byte)((tHeader.ExtraFlag & 0xE1) | (byte)StartupView.tranFromStr(iscrVar1));

                                if (StartupView.tranFromStr(iscrVar1) == 0x00)
                                {
                                    errList.Add(("Error at line " + (numOfReadLines) + " Error: 0xC016 (Unknown transition state!)"));
                                }

                                //Read datatype line
                                do
                                {
                                    numOfReadLines++;
                                    iscrVar1 = sR.ReadLine(); iscrVar1 = iscrVar1.Trim();
                                } while (iscrVar1.IndexOf(":") < 0);
                            }

                            // The data type is read as hex after the last 'x' with the closing ')'
                            // trimmed: 'Data type: RAW (0x0)' gives 0, which later selects the raw
                            // hex path; a non-zero value is a CoE data type or, for SoE, an
                            // attribute word.
                            if (iscrVar1.IndexOf("Data type:") > -1)
                            {
                                iscrVar1 = iscrVar1.Substring(iscrVar1.LastIndexOf("x") + 1);
                                iscrVar1 = iscrVar1.Trim(new char[] { ' ', '\t', ')' });
                                tInitCmdDataState = Convert.ToUInt32(iscrVar1, 0x10);
                            }
                            else
                            {
                                return "Error at line " + numOfReadLines + " (Data type missing!)";
                            }

                            do
                            {
                                numOfReadLines++;
                                iscrVar1 = sR.ReadLine(); iscrVar1 = iscrVar1.Trim();
                            } while (!iscrVar1.StartsWith("<") || !iscrVar1.EndsWith(">"));
                            // A <Data> tag must follow the header lines; any other tag is fatal.
                            if (iscrVar1.IndexOf("<Data>") > -1)
                            {
                                internalInitCmdReadState = InitCmdReadStates.InitCmdReadValue;
                            }
                            else
                            {
                                return ("Error at line:" + numOfReadLines + " Error: 0xC017 (InitCmd data tag missing!)");
                            }

                            break;

                        case InitCmdReadStates.InitCmdReadValue:

                            try
                            {

                                iscrVar1 = "";
                                List<string> instList = new List<string>();
                                // Collects value lines up to the next tag with commas turned into
                                // dots; each pass adds the line read in the pass before, so the
                                // initial empty string is never added.
                                do
                                {
                                    iscrVar1 = iscrVar1.Replace(",", ".");
                                    if (iscrVar1 != "") instList.Add(iscrVar1);
                                    numOfReadLines++;
                                    iscrVar1 = sR.ReadLine(); iscrVar1 = iscrVar1.Trim();
                                } while (!iscrVar1.StartsWith("<") || !iscrVar1.EndsWith(">"));

                                if (iscrVar1.IndexOf("</Data>") > -1)
                                {

                                    // For CoE the data type converts the text lines into bytes,
                                    // and a failed conversion is logged while the block still
                                    // closes normally. For SoE the data type is parsed as a
                                    // four-byte attribute: lengths up to 4 take the first line as
                                    // one value, longer ones take all lines as a list that may be
                                    // empty, and a short type with no lines is rejected.
                                    if (tInitCmdDataState != 0x00)
                                    {
                                        if (tHeader.MailType == (byte)MailTypes.ECT_MBXPROT_COE)
                                        {
                                            //Import from text or newer XML
                                            if (MailCoE.getSimpleValueFromText(0x00, 0x00, ref instVal, out tInitCmdDataLen, (UInt16)tInitCmdDataState, instList))
                                            {
                                                tempInitCmdHeaderList.Add(tHeader);
                                                tempInitCmdDataList.Add(instVal);
                                            }
                                            else
                                            {
                                                errList.Add(ZentaDex_Resource.SOE_TXT_IMPORT + ": " + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC018 (InitCmd value error: 0x" + tHeader.Index.ToString("X4") + ":" + tHeader.SubIndex + ")");
                                            }
                                        }
                                        else if (tHeader.MailType == (byte)MailTypes.ECT_MBXPROT_SOE)
                                        {
                                            tSoEParam tempSoEParam = new tSoEParam(0x00);
                                            int wrLength = 0x00;
                                            if (tempSoEParam.SetAttr(BitConverter.GetBytes(tInitCmdDataState), 0x00, ref wrLength) && (wrLength == 0x04))
                                            {
                                                //Only in case if there is a value to transfer
                                                if (((instList.Count > 0) || ((instList.Count == 0) && ((UInt16)tempSoEParam.Attr.DataLen > 0x0004))))
                                                {
                                                    //Simple text
                                                    if ((UInt16)tempSoEParam.Attr.DataLen <= 0x0004)
                                                    {
                                                        tData tempValue = new tData(new byte[tempSoEParam.Attr.DataObjectLen], tempSoEParam.Attr.DataObjectLen, UInt16.MaxValue);
                                                        if (tempValue.SetData(instList[0x00], tempSoEParam.Attr))
                                                        {
                                                            tempSoEParam.Value = tempValue;
                                                            tempInitCmdHeaderList.Add(tHeader);
                                                            tempInitCmdDataList.Add(tempSoEParam.GetDataByte2(attrReq.Value));
                                                            //Special TwinCAT workaround
                                                            CheckIfTextPaddingNeeded(tempSoEParam, tempInitCmdDataList);
                                                        }
                                                        else
                                                        {
                                                            errList.Add(ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC05F (InitCmd value error: " + new tIDN(tHeader.Index).IDN_txt + ")");
                                                            internalInitCmdReadState = InitCmdReadStates.InitCmdSeekEnd;
                                                            break;
                                                        }
                                                    }
                                                    //Array (TwinCAT I/O list type) text
                                                    else
                                                    {
                                                        tData tempValue = new tData(new byte[tempSoEParam.Attr.DataObjectLen], 0x00, UInt16.MaxValue);
                                                        if (tempValue.SetData(instList, tempSoEParam.Attr))
                                                        {
                                                            tempSoEParam.Value = tempValue;
                                                            tempInitCmdHeaderList.Add(tHeader);
                                                            tempInitCmdDataList.Add(tempSoEParam.GetDataByte2(attrReq.Value));
                                                        }
                                                        else
                                                        {
                                                            errList.Add(ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC060 (InitCmd value error: " + new tIDN(tHeader.Index).IDN_txt + ")");
                                                            internalInitCmdReadState = InitCmdReadStates.InitCmdSeekEnd;
                                                            break;
                                                        }

                                                    }
                                                }
                                                else
                                                {
                                                    errList.Add(ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC061 (InitCmd has no value: " + new tIDN(tHeader.Index).IDN_txt + ")");
                                                    internalInitCmdReadState = InitCmdReadStates.InitCmdSeekEnd;
                                                    break;
                                                }
                                            }
                                            else
                                            {
                                                errList.Add(ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC062 (Attribute error: " + new tIDN(tHeader.Index).IDN_txt + ")");
                                                internalInitCmdReadState = InitCmdReadStates.InitCmdSeekEnd;
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            errList.Add(ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC063 (Protocol datatype mismatch: " + new tIDN(tHeader.Index).IDN_txt + ")");
                                            internalInitCmdReadState = InitCmdReadStates.InitCmdSeekEnd;
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        // A zero data type means raw hex text; when
                                        // hexStringToArray returns null the command is dropped
                                        // with an error.
                                        if ((instVal = hexStringToArray(instList)) != null)
                                        {
                                            //raw dataformat
                                            tempInitCmdHeaderList.Add(tHeader);
                                            tempInitCmdDataList.Add(instVal);
                                        }
                                        else
                                        {
                                            errList.Add(ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC064 (Invalid hexString datatype: " + new tIDN(tHeader.Index).IDN_txt + ")");
                                            internalInitCmdReadState = InitCmdReadStates.InitCmdSeekEnd;
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    return ("Error at line:" + numOfReadLines + "\nErrorCode: 0xC019 (InitCmd syntax error!)");
                                }

                            }
                            catch
                            {
                                // Any exception while reading the data, including running out of
                                // lines, is fatal with 0xC01A.
                                return ("Error at line:" + numOfReadLines + "\nErrorCode: 0xC01A (InitCmd syntax error!)");
                            }

                            // Close parameter read and wait "</"+ tParName + ">"
                            internalInitCmdReadState = InitCmdReadStates.InitCmdSeekEnd;
                            break;

                        case InitCmdReadStates.InitCmdSeekEnd:
                            // The next tag must be </InitCmd>, after which the search for the next
                            // block starts.
                            do
                            {
                                numOfReadLines++;
                                iscrVar1 = sR.ReadLine(); iscrVar1 = iscrVar1.Trim();
                            } while (!iscrVar1.StartsWith("<") || !iscrVar1.EndsWith(">"));

                            if (iscrVar1.IndexOf("</InitCmd>") > -1)
                            {
                                internalInitCmdReadState = InitCmdReadStates.InitCmdSeekStart;
                            }
                            else
                            {
                                return "Error at line " + numOfReadLines + " (InitCmd closing tag missing!)";
                            }
                            break;
                    }
                }

                // Reached only after </InitCmds> was found or when the file has no init command
                // section.
                oInitCmdDataList = tempInitCmdDataList;
                oInitCmdHeaderList = tempInitCmdHeaderList;
                return "";
            }
            /// <summary>Convert string hex format to byte []</summary>
            /// <param name="_hexString">Input string</param>
            /// <returns>Output byte []</returns>
            static private byte[] hexStringToArray(List<string> _hexString)
            {
                try
                {
                    // Joins all non-empty lines with spaces removed and reads two hex digits per
                    // byte: ['01 02', '0A'] gives {0x01, 0x02, 0x0A}. An empty list gives an empty
                    // array; a null list, an odd digit count or a bad digit gives null.
                    if (_hexString != null)
                    {
                        if (_hexString.Count > 0)
                        {

                            String text = "";
                            foreach (string tSt in _hexString)
                            {
                                if ((tSt != null) && (tSt != ""))
                                {
                                    text = text + tSt.Replace(" ", "").Trim();
                                }
                            }
                            if ((text.Length % 2) == 0)
                            {
                                byte[] returnValue = new byte[(text.Length / 2)];
                                for (int i = 0; i < returnValue.Length; i++)
                                {
                                    returnValue[i] = Convert.ToByte(text.Substring(2 * i, 2), 16);
                                }
                                return returnValue;
                            }
                        }
                        else
                        {
                            return new byte[0];
                        }
                    }
                }
                catch
                {
                    return null;
                }
                return null;
            }
            /// <summary>Some CoE devices with CANOPEN protocol behind, does not store correctly array of string type parameters. So it is necessary to add an additional byte.</summary>
            /// <param name="tPar">Input parameter</param>
            /// <param name="tInitCmdData">Input / Output array to modify</param>
            static private void CheckIfTextPaddingNeeded(tSoEParam tPar, List<byte[]> tInitCmdData)
            {
                try
                {
                    // Applies only to Bit8List text attributes and to the data entry just
                    // appended: when it is longer than 4 bytes with an odd length, a zero byte is
                    // appended and the UInt16 in its first two bytes is raised by 1. For example,
                    // 9 bytes whose first two read 5 become 10 bytes reading 6. Any exception
                    // leaves the entry as it was.
                    if ((tPar.Attr.DataLen == attrDataLen.Bit8List) && ((tPar.Attr.DataType & attrDataType.Text) == attrDataType.Text))
                    {
                        byte[] param = tInitCmdData[tInitCmdData.Count - 0x01];
                        if ((param != null) && (param.Length > 0x04) && ((param.Length & 0x01) == 0x01))
                        {
                            byte[] paramz = new byte[param.Length + 0x01];
                            Array.Clear(paramz, 0x00, paramz.Length);
                            Array.Copy(param, 0x00, paramz, 0x00, param.Length);
                            Array.Copy(BitConverter.GetBytes((UInt16)(BitConverter.ToUInt16(param, 0x00) + 0x01)), 0x00, paramz, 0x00, 0x02);
                            tInitCmdData[tInitCmdData.Count - 0x01] = paramz;
                        }
                    }
                }
                catch
                { }
            }
            /// <summary>Write init cmds to file</summary>
            /// <param name="sW">Streamwriter to write data to file</param>
            /// <param name="iInitCmdDataList">Input list to write</param>
            /// <param name="iInitCmdHeaderList">Input list to write</param>
            /// <param name="paramList">Parameter list of the device</param>
            /// <param name="deviceMail">Mailbox protocol of the parameter list</param>
            static public string InitCmd_WriteFile(StreamWriter sW, List<byte[]> iInitCmdDataList, List<MBDataHeader> iInitCmdHeaderList, object paramList, MailProt deviceMail)
            {
                List<string> instList = new List<string>();

                //COE definition
                tCoEEntry tempVar = null;
                //SOE definition
                tSoEParam tempSoEParam = null;
                int wrLength = 0x00;

                SortedList<UInt16, tCoESDO> actCoESDOList = null;
                SortedList<UInt16, tSoEParam> soeParamList = null;

                // paramList is cast according to deviceMail, CoE objects for COE and SoE
                // parameters for SOE; with another protocol or a null list, every command is
                // written as RAW.
                if (deviceMail == MailProt.COE) actCoESDOList = (SortedList<UInt16, tCoESDO>)paramList;
                if (deviceMail == MailProt.SOE) soeParamList = (SortedList<UInt16, tSoEParam>)paramList;

                sW.WriteLine("<InitCmds>");
                if ((iInitCmdDataList != null) && (iInitCmdHeaderList != null))
                {

                    // Walks the data list and reads the header at the same position, so both lists
                    // must be in the same order and the header list at least as long.
                    for (int i = 0; i < iInitCmdDataList.Count; i++)
                    {
                        bool isRAWFormat = true;
                        UInt16 tIndex = iInitCmdHeaderList[i].Index;
                        byte tSubIndex = iInitCmdHeaderList[i].SubIndex;
                        if (iInitCmdHeaderList[i].MailType == (byte)MailTypes.ECT_MBXPROT_SOE)
                        {
                            // SoE commands are tagged by IDN, with ' Ch:' and the subindex in hex
                            // only when it is above 0; all others as '0xIIII:SS'. The header lines
                            // then follow in the order InitCmd_ReadFile expects.
                            sW.WriteLine("\t<InitCmd " + new tIDN(tIndex).IDN_txt + ((tSubIndex > 0x00) ? " Ch:" + tSubIndex.ToString("X2") : "") + ">");
                        }
                        else
                        {
                            sW.WriteLine("\t<InitCmd 0x" + tIndex.ToString("X4") + ":" + tSubIndex.ToString("X2") + ">");
                        }
                        // The protocol name is read back with StartupView.strToMailType.
                        sW.WriteLine("\t\tProtocol: " + StartupView.mailTypeToString((MailTypes)iInitCmdHeaderList[i].MailType));
                        sW.WriteLine("\t\tService: 0x" + iInitCmdHeaderList[i].Service.ToString("X2"));
                        sW.WriteLine("\t\tOpCode: 0x" + iInitCmdHeaderList[i].OpCode.ToString("X2"));
                        sW.WriteLine("\t\tFlag: 0x" + iInitCmdHeaderList[i].Flag.ToString("X2"));
                        sW.WriteLine("\t\tExtraFlag: 0x" + iInitCmdHeaderList[i].ExtraFlag.ToString("X2"));
                        // The transition name comes from bits 1 to 4 of ExtraFlag, and ', Fixed'
                        // is added when bit 0 is set; the reader keeps only the part before the
                        // comma.
                        sW.WriteLine("\t\tTransition: " + ((Transitions)(byte)(iInitCmdHeaderList[i].ExtraFlag & 0x1E)).ToString() + (((iInitCmdHeaderList[i].ExtraFlag & 0x01) == 0x01) ? ", Fixed" : ""));

                        if (paramList != null)
                        {
                            //COE device
                            if (actCoESDOList != null)
                            {
                                // A CoE command gets typed text only when its index and subindex
                                // exist in the device list and the value converts; SoE needs a
                                // ready attribute and a successful decode. Whenever one of these
                                // fails, isRAWFormat stays true and the RAW form below is used.
                                if ((iInitCmdHeaderList[i].MailType == (byte)MailTypes.ECT_MBXPROT_COE) && (actCoESDOList.ContainsKey(iInitCmdHeaderList[i].Index)))
                                {
                                    if (actCoESDOList[iInitCmdHeaderList[i].Index].GetEntry(tSubIndex, ref tempVar))
                                    {
                                        if (MailCoE.getSimpleTextFromValue(tIndex, tSubIndex, iInitCmdDataList[i], tempVar.DataType, ref instList))
                                        {
                                            sW.WriteLine("\t\tData type: " + (Enum.IsDefined(typeof(tCoEEntry.CoeTypes), tempVar.DataType) ? ((tCoEEntry.CoeTypes)tempVar.DataType).ToString() : (((tempVar.DataType >= 0x0800) && (tempVar.DataType <= 0x0FFF)) ? "ENUM" : "UNKNOWN")) + " (0x" + tempVar.DataType.ToString("X4") + ")");
                                            sW.WriteLine("\t\t" + "<Data>");
                                            if (instList != null)
                                            {
                                                foreach (string tStr in instList)
                                                {
                                                    sW.WriteLine("\t\t\t" + tStr);
                                                }
                                                isRAWFormat = false;
                                            }
                                            else
                                            {
                                                return ("InitCmd value error: 0x" + tIndex.ToString("X4") + ":" + tSubIndex.ToString("X2") + "\nError: 0xC00E");
                                            }
                                            sW.WriteLine("\t\t" + "</Data>");
                                        }
                                    }
                                }
                            }
                            //SOE device
                            else if (soeParamList != null)
                            {
                                if ((iInitCmdHeaderList[i].MailType == (byte)MailTypes.ECT_MBXPROT_SOE) && (soeParamList.ContainsKey(iInitCmdHeaderList[i].Index)) && ((soeParamList[iInitCmdHeaderList[i].Index].AttrRdy & attrReq.Attribute) == attrReq.Attribute))
                                {
                                    tempSoEParam = new tSoEParam(0x00);
                                    if (tempSoEParam.SetAttr(soeParamList[iInitCmdHeaderList[i].Index].Attr.GetsaveData(), 0x00, ref wrLength))
                                    {
                                        if (tempSoEParam.SetData(iInitCmdDataList[i], 0x40))
                                        {
                                            if ((instList = tempSoEParam.GetData()) != null)
                                            {
                                                sW.WriteLine("\t\tData type: " + tempSoEParam.Attr.DataType + ", " + tempSoEParam.Attr.DataLen + " (0x" + tempSoEParam.Attr.GetAttrNum().ToString("X8") + ")");
                                                isRAWFormat = false;

                                                sW.WriteLine("\t\t" + "<Data>");
                                                if (instList != null)
                                                {
                                                    foreach (string tStr in instList)
                                                    {
                                                        sW.WriteLine("\t\t\t" + tStr);
                                                    }
                                                    isRAWFormat = false;
                                                }
                                                else
                                                {
                                                    return ("InitCmd value error: " + new tIDN(tIndex).IDN_txt + " Ch:" + tSubIndex.ToString("X2") + "\nError: 0xC05B");
                                                }
                                                sW.WriteLine("\t\t" + "</Data>");
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // RAW writes 'Data type: RAW (0x0)' and only the first text line of the
                        // value converted with type 0, which InitCmd_ReadFile reads back through
                        // hexStringToArray.
                        if (isRAWFormat)
                        {
                            sW.WriteLine("\t\tData type: RAW (0x0)");
                            sW.WriteLine("\t\t" + "<Data>");

                            MailCoE.getSimpleTextFromValue(0x00, 0x00, iInitCmdDataList[i], 0, ref instList);

                            if (instList != null)
                            {
                                sW.WriteLine("\t\t\t" + instList[0]);
                            }
                            else
                            {
                                return ("InitCmd value error: 0x" + tIndex.ToString("X4") + ":" + tSubIndex.ToString("X2") + " Error: 0xC00F");
                            }
                            sW.WriteLine("\t\t" + "</Data>");
                        }
                        sW.WriteLine("\t</InitCmd>");
                    }
                }
                // The section is written even with no commands, as an <InitCmds> line followed by
                // </InitCmds>, which the reader accepts as empty.
                sW.WriteLine("</InitCmds>");

                return "";
            }
            /// <summary>
            /// Text file read
            /// </summary>
            /// <param name="fileName">File to read</param>
            /// <param name="errList">Returned error list</param>
            /// <param name="fileInfo">read file info</param>
            /// <param name="fileVersion">Read file version</param>
            /// <param name="fileComment">Read file comment lines</param>
            /// <param name="oObjList">Object readed</param>
            /// <param name="initCmdDataList">Init command datas readed</param>
            /// <param name="initCmdHeaderList">Init command headers readed</param>
            /// <returns>returns a gloabel string for error, it is an empty if there is no error detected</returns>
            public static string TextFileOpen(string fileName, out List<string> errList, out List<string> fileInfo, out double fileVersion, out List<string> fileComment, out SortedList<UInt16, tCoESDO> oObjList, out List<byte[]> initCmdDataList, out List<MBDataHeader> initCmdHeaderList)
            {
                // Reads a file laid out as TextFileWrite writes it. Objects and entries go into a
                // new list keyed by index, each entry getting value, data type and bit length from
                // the file; InitCmd_ReadFile then reads the init commands from the same reader. A
                // non-empty return is fatal, errList holds problems that only skip one entry, and
                // any exception returns the unexpected end message with the line count.
                System.Globalization.NumberFormatInfo numFormat = new System.Globalization.NumberFormatInfo();
                float tFileVersion = 0f;
                bool stopRead = false;
                int lineCounter = 0;
                string strVar1 = "", strVar2 = "";
                string retString = "";
                string tStrPar = "";
                UInt16 tIDX = 0x0000;
                byte tSDX = 0x00;
                UInt16 tUriEnd = 0x0000;
                UInt16 tDataType = 0x0000;
                byte[] tRet = null;
                string debugText = "";
                UInt16 tBitlength = 0x0000;
                UInt16 tAccess = 0x0000;
                AlnoTo.Direct.EtherCAT.MailBox.MBDataHeader tHeader = new AlnoTo.Direct.EtherCAT.MailBox.MBDataHeader();
                tHeader.MailType = (byte)AlnoTo.Direct.EtherCAT.MailBox.MailTypes.ECT_MBXPROT_COE;
                tHeader.ExtraFlag = 0;
                tHeader.Flag = 0;
                tHeader.Index = 0;
                tHeader.SubIndex = 0;
                tHeader.Service = 0;
                tHeader.OpCode = 0;
                tHeader.ListIndex = 0;

                SortedList<UInt16, tCoESDO> tempObjList = new SortedList<ushort, tCoESDO>();
                List<byte[]> tempDataList = new List<byte[]>();
                List<MBDataHeader> tempHeaderList = new List<MBDataHeader>();

                errList = new List<string>();
                fileInfo = new List<string>();
                fileComment = new List<string>();

                fileVersion = 0;
                oObjList = null;
                initCmdDataList = null;
                initCmdHeaderList = null;
                ImportFileReadStatesCOE importFileReadState = ImportFileReadStatesCOE.ReadVersionInfo;

                try
                {
                    // The file is opened read-only and shared for reading; the using blocks close
                    // both streams on every return.
                    using (NCTFileStream fs = new NCTFileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        using (StreamReader sR = new StreamReader(fs))
                        {
                            while (!stopRead)
                            {
                                switch (importFileReadState)
                                {
                                    case ImportFileReadStatesCOE.ReadVersionInfo:
                                        // The version tag must equal the whole untrimmed line. The
                                        // next non-blank line is parsed after its colon with
                                        // commas as dots, so 'Version: 2,1' and 'Version: 2.1'
                                        // both give 2.1; a line that does not parse rejects the
                                        // file.
                                        do
                                        {
                                            lineCounter++; strVar1 = sR.ReadLine();
                                        } while (strVar1 != "<DeviceParamFileVersion>" && strVar1 != null);

                                        if (strVar1 == null)
                                        {
                                            return ZentaDex_Resource.SOE_ERR_ERRORIMPORTFILE + " " + lineCounter;
                                        }

                                        do
                                        {
                                            lineCounter++; strVar1 = sR.ReadLine();
                                        } while (strVar1.Trim() == "");

                                        try
                                        {
                                            strVar1 = strVar1.Replace(",", ".");
                                            tFileVersion = Convert.ToSingle(strVar1.Substring(strVar1.IndexOf(":") + 1).Trim(), numFormat);
                                        }
                                        catch
                                        {
                                            //Unknown version, do not read!
                                            return ZentaDex_Resource.SOE_ERR_WRONGIMPORTFILEVERSION;
                                        }
                                        importFileReadState = ImportFileReadStatesCOE.ReadDeviceInfo;
                                        break;
                                    case ImportFileReadStatesCOE.ReadDeviceInfo:
                                        //Ignore every line until <DeviceInfo>
                                        do
                                        {
                                            lineCounter++; strVar1 = sR.ReadLine();
                                        } while (strVar1.Trim() != "<DeviceInfo>" && strVar1 != null);
                                        if (strVar1 == null)
                                        {
                                            return ZentaDex_Resource.SOE_ERR_ERRORIMPORTFILE + " " + lineCounter;
                                        }

                                        //Read info lines until </DeviceInfo>
                                        List<string> infoLines = new List<string>();

                                        // fileInfo starts with the version as text, followed by
                                        // the info lines.
                                        fileVersion = tFileVersion;
                                        fileInfo.Add(tFileVersion.ToString());
                                        do
                                        {
                                            lineCounter++;

                                            strVar1 = sR.ReadLine();
                                            infoLines.Add(strVar1.Trim());

                                        } while (strVar1.Trim() != "</DeviceInfo>" && strVar1 != null);

                                        if (strVar1 == null)
                                        {
                                            return ZentaDex_Resource.SOE_ERR_ERRORIMPORTFILE + " " + lineCounter;
                                        }

                                        if (fileInfo == null)
                                        {
                                            fileInfo = new List<string>();
                                        }

                                        // Count - 1 leaves out the last collected line, which is
                                        // the closing tag itself.
                                        for (int i = 0; i < (infoLines.Count - 1); i++)
                                        {
                                            fileInfo.Add(infoLines[i]);
                                        }

                                        importFileReadState = ImportFileReadStatesCOE.ReadFileComment;
                                        break;
                                    case ImportFileReadStatesCOE.ReadFileComment:
                                        do
                                        {
                                            lineCounter++; strVar1 = sR.ReadLine();
                                        } while (strVar1.Trim() != "<FileComment>" && strVar1 != null);
                                        if (strVar1 == null)
                                        {
                                            return ZentaDex_Resource.SOE_ERR_ERRORIMPORTFILE + " " + lineCounter;
                                        }

                                        List<string> commentLines = new List<string>();
                                        do
                                        {
                                            lineCounter++;
                                            strVar1 = sR.ReadLine();
                                            commentLines.Add(strVar1);
                                        } while (strVar1.Trim() != "</FileComment>" && strVar1 != null);

                                        if (strVar1 == null)
                                        {
                                            return ZentaDex_Resource.SOE_ERR_ERRORIMPORTFILE + " " + lineCounter;
                                        }

                                        if (fileComment == null)
                                        {
                                            fileComment = new List<string>();
                                        }

                                        // Each comment line loses one leading tab, the one
                                        // TextFileWrite adds, and the closing tag is left out.
                                        for (int i = 0; i < (commentLines.Count - 1); i++)
                                        {
                                            if ((commentLines[i].Length > 0) && (commentLines[i].Substring(0, 1) == "\t"))
                                            {
                                                commentLines[i] = commentLines[i].Substring(1);
                                            }
                                            fileComment.Add(commentLines[i]);
                                        }

                                        importFileReadState = ImportFileReadStatesCOE.ReadDeviceParam;

                                        break;

                                    case ImportFileReadStatesCOE.ReadDeviceParam:
                                        do
                                        {
                                            lineCounter++; strVar1 = sR.ReadLine(); strVar1 = strVar1.Trim();
                                        } while (!strVar1.StartsWith("<") || !strVar1.EndsWith(">"));
                                        // The first tag after the comments decides: <DeviceParams>
                                        // starts the parameter loop, while <InitCmds> ends this
                                        // loop with no parameters read.
                                        if (strVar1.IndexOf("<DeviceParams>") > -1)
                                        {
                                            importFileReadState = ImportFileReadStatesCOE.SeekIndexStart;
                                        }
                                        else if (strVar1.IndexOf("<InitCmds>") > -1)
                                        {
                                            stopRead = true;
                                        }
                                        else
                                        {
                                            return ZentaDex_Resource.SOE_ERR_ERRORIMPORTFILE + " " + lineCounter;
                                        }
                                        break;

                                    case ImportFileReadStatesCOE.SeekIndexStart:
                                        do
                                        {
                                            lineCounter++; strVar1 = sR.ReadLine();
                                        } while (strVar1.Trim() == "");
                                        // Reads the next non-blank line: a '<0x...>' tag starts an
                                        // object or entry, '</DeviceParams>' ends the section, and
                                        // any other line is passed over on the next pass of the
                                        // loop.
                                        if (strVar1.Trim().StartsWith("<0x") && strVar1.Trim().EndsWith(">"))
                                        {
                                            importFileReadState = ImportFileReadStatesCOE.StartReadIndex;
                                        }
                                        if (strVar1.Trim() == "</DeviceParams>")
                                        {
                                            importFileReadState = ImportFileReadStatesCOE.StopReadIndex;
                                        }
                                        break;

                                    case ImportFileReadStatesCOE.StartReadIndex:
                                        // Works on the tag line SeekIndexStart just read, without
                                        // reading a new line.
                                        if (strVar1.Trim().StartsWith("<") && strVar1.Trim().EndsWith(">"))
                                        {
                                            try
                                            {
                                                // Trims '<', '>', tabs and spaces: '<0x2000:01>'
                                                // becomes '0x2000:01', giving index 0x2000 from
                                                // characters 2 to 5 and subindex 0x01 in hex after
                                                // ':'. Without ':' the tag is an object header with
                                                // subindex 0. strVar2 keeps this text for matching
                                                // the closing tag later.
                                                strVar2 = strVar1.Trim(new char[] { '<', '>', '\t', ' ' });
                                                if (strVar2.IndexOf(":") > -1)
                                                {
                                                    tIDX = Convert.ToUInt16(strVar2.Substring(0x02, 0x04), 0x10);
                                                    tSDX = Convert.ToByte(strVar2.Substring(strVar2.IndexOf(":") + 1), 0x10);
                                                    importFileReadState = ImportFileReadStatesCOE.StartReadEntry;
                                                }
                                                else
                                                {
                                                    tIDX = Convert.ToUInt16(strVar2.Substring(0x02, 0x04), 0x10);
                                                    tSDX = 0x00;
                                                    importFileReadState = ImportFileReadStatesCOE.StartReadObject;
                                                }
                                            }
                                            catch
                                            {
                                                retString = ZentaDex_Resource.SOE_ERR_ERRORIMPORTFILE + " " + lineCounter + " (" + strVar1 + ")";
                                                return retString;
                                            }
                                        }
                                        else
                                        {
                                            retString = ZentaDex_Resource.SOE_ERR_ERRORIMPORTFILE + " " + lineCounter;
                                            return retString;
                                        }
                                        break;
                                    case ImportFileReadStatesCOE.StartReadObject:
                                        // Creates the object if absent, then reads the next three
                                        // lines as name, object code and data type, each in its
                                        // own try so a malformed line only leaves that field
                                        // unset. The name starts two characters after the colon.
                                        if (!tempObjList.ContainsKey(tIDX))
                                        {
                                            tempObjList.Add(tIDX, new tCoESDO(tIDX));
                                        }
                                        try
                                        {
                                            lineCounter++;
                                            strVar1 = sR.ReadLine();
                                            tempObjList[tIDX].SetObjectName = (strVar1.Substring(strVar1.IndexOf(":") + 0x02));
                                        }
                                        catch
                                        {
                                        }
                                        try
                                        {
                                            lineCounter++;
                                            strVar1 = sR.ReadLine();
                                            // Object code names map to numbers: DOMAIN 0x02,
                                            // DEFTYPE 0x05, DEFSTRUCT 0x06, VAR 0x07, ARRAY 0x08,
                                            // RECORD 0x09; any other text gives 0.
                                            switch (strVar1.Substring(strVar1.IndexOf(":") + 0x02).ToUpper())
                                            {
                                                case "DOMAIN":
                                                    {
                                                        tempObjList[tIDX].SetObjectCode = 0x02;
                                                    }
                                                    break;
                                                case "DEFTYPE":
                                                    {
                                                        tempObjList[tIDX].SetObjectCode = 0x05;
                                                    }
                                                    break;
                                                case "DEFSTRUCT":
                                                    {
                                                        tempObjList[tIDX].SetObjectCode = 0x06;
                                                    }
                                                    break;
                                                case "VAR":
                                                    {
                                                        tempObjList[tIDX].SetObjectCode = 0x07;
                                                    }
                                                    break;
                                                case "ARRAY":
                                                    {
                                                        tempObjList[tIDX].SetObjectCode = 0x08;
                                                    }
                                                    break;
                                                case "RECORD":
                                                    {
                                                        tempObjList[tIDX].SetObjectCode = 0x09;
                                                    }
                                                    break;
                                                default:
                                                    {
                                                        tempObjList[tIDX].SetObjectCode = 0x00;
                                                    }
                                                    break;
                                            }
                                        }
                                        catch
                                        {
                                        }

                                        try
                                        {
                                            lineCounter++;
                                            strVar1 = sR.ReadLine();
                                            // Skips the four characters ': 0x' after the colon and
                                            // reads the rest as hex.
                                            tempObjList[tIDX].SetObjectDataType = Convert.ToUInt16(strVar1.Substring(strVar1.IndexOf(":") + 4), 0x10);
                                        }
                                        catch
                                        {
                                        }

                                        // The object description is marked Rdy, the state
                                        // PushCoEParamsToDevice and TextFileWrite look at for an
                                        // object.
                                        tempObjList[tIDX].SetComState(0x00, InfoSelect.OD, InfoState.Rdy);

                                        do  // Seek the closing tag of the object
                                        {
                                            lineCounter++; strVar1 = sR.ReadLine();
                                        } while (strVar1.Trim() != (("</" + strVar2) + ">") && strVar1 != null);

                                        importFileReadState = ImportFileReadStatesCOE.SeekIndexStart;

                                        break;

                                    case ImportFileReadStatesCOE.StartReadEntry:
                                        {
                                            tUriEnd++;
                                            // Searches forward for lines containing Name, Bit
                                            // length, Data type and Access, passing over other
                                            // lines. The name is the text after the last colon, so
                                            // a name containing a colon keeps only its last part.
                                            do  // Read name
                                            {
                                                lineCounter++; strVar1 = sR.ReadLine();
                                            } while (strVar1.IndexOf("Name") < 0);
                                            strVar1 = strVar1.Trim();
                                            strVar1 = strVar1.Substring(strVar1.LastIndexOf(":") + 0x01);
                                            tStrPar = strVar1.Trim();

                                            do  // Read bit length
                                            {
                                                lineCounter++; strVar1 = sR.ReadLine();
                                            } while (strVar1.IndexOf("Bit length") < 0);
                                            strVar1 = strVar1.Trim();
                                            strVar1 = strVar1.Substring(strVar1.LastIndexOf(":") + 0x01);
                                            strVar1 = strVar1.Trim();
                                            // Bit length is decimal; a non-number throws and ends
                                            // the read through the outer catch.
                                            tBitlength = Convert.ToUInt16(strVar1);

                                            do  // Read data type
                                            {
                                                lineCounter++; strVar1 = sR.ReadLine();
                                            } while (strVar1.IndexOf("Data type") < 0);
                                            strVar1 = strVar1.Trim();
                                            // Takes four hex digits after the last 'x', so 'Data
                                            // type: X (0x0006)' gives 0x0006.
                                            strVar1 = strVar1.Substring(strVar1.LastIndexOf("x") + 0x01, 0x04);
                                            tDataType = Convert.ToUInt16(strVar1, 0x10);

                                            //Read attribute
                                            do
                                            {
                                                lineCounter++; strVar1 = sR.ReadLine();
                                            } while (strVar1.IndexOf("Access") < 0);

                                            tAccess = 0x0000;
                                            try
                                            {
                                                strVar1 = strVar1.Trim();
                                                // Each search works on the rest of the line left by
                                                // the one before, so 'Op:' is not found inside
                                                // 'PreOp:' or 'SafeOp:'. For 'PreOp:RW SafeOp:R-
                                                // Op:R-' the bits are 0x01|0x08, then 0x02, then
                                                // 0x04, giving 0x000F. A line too short to index
                                                // lands in the catch, which sets all six bits,
                                                // 0x003F.
                                                if (strVar1.IndexOf("PreOp:") > -1)
                                                {
                                                    strVar1 = strVar1.Substring(strVar1.IndexOf("PreOp:") + "PreOp:".Length);
                                                    tAccess |= (UInt16)((strVar1[0x00] == 'R') ? 0x0001 : 0x0000);
                                                    tAccess |= (UInt16)((strVar1[0x01] == 'W') ? 0x0008 : 0x0000);
                                                }

                                                if (strVar1.IndexOf("SafeOp:") > -1)
                                                {
                                                    strVar1 = strVar1.Substring(strVar1.IndexOf("SafeOp:") + "SafeOp:".Length);
                                                    tAccess |= (UInt16)((strVar1[0x00] == 'R') ? 0x0002 : 0x0000);
                                                    tAccess |= (UInt16)((strVar1[0x01] == 'W') ? 0x0010 : 0x0000);
                                                }

                                                if (strVar1.IndexOf("Op:") > -1)
                                                {
                                                    strVar1 = strVar1.Substring(strVar1.IndexOf("Op:") + "Op:".Length);
                                                    tAccess |= (UInt16)((strVar1[0x00] == 'R') ? 0x0004 : 0x0000);
                                                    tAccess |= (UInt16)((strVar1[0x01] == 'W') ? 0x0020 : 0x0000);
                                                }
                                            }
                                            catch
                                            {
                                                tAccess = 0x003F;
                                            }

                                            do // Seek the value section
                                            {
                                                lineCounter++; strVar1 = sR.ReadLine(); strVar1 = strVar1.Trim();
                                            } while (!strVar1.StartsWith("<") || !strVar1.EndsWith(">"));
                                            // A <Value> tag must follow the entry header; anything
                                            // else is fatal.
                                            if (strVar1.IndexOf("<Value>") > -1)
                                            {
                                                importFileReadState = ImportFileReadStatesCOE.ReadSetVal;
                                            }
                                            else
                                            {
                                                return ZentaDex_Resource.SOE_ERR_ERRORIMPORTFILE + " " + lineCounter;
                                            }

                                            break;


                                        }
                                    case ImportFileReadStatesCOE.ReadSetVal:
                                        try
                                        {
                                            tCoESDO tempSDO;
                                            // Uses the object created by its object block, or
                                            // creates one for an entry without it. A new entry
                                            // takes name and access from this block and its
                                            // description is marked Rdy; an entry seen before
                                            // keeps them and only its value is replaced.
                                            if (tempObjList.ContainsKey(tIDX))
                                            {
                                                tempSDO = tempObjList[tIDX];
                                            }
                                            else
                                            {
                                                tempSDO = new tCoESDO(tIDX);
                                                tempObjList.Add(tIDX, tempSDO);
                                            }

                                            tCoEEntry tempSubVal;
                                            if (tempSDO.EntryList.ContainsKey(tSDX))
                                            {
                                                tempSubVal = tempSDO.EntryList[tSDX];
                                            }
                                            else
                                            {
                                                tempSubVal = new tCoEEntry(tSDX);
                                                tempSubVal.SetDescription = tStrPar;
                                                tempSubVal.SetAccess = new tCoEObjAccess(tAccess);
                                                tempSDO.EntryList.Add(tSDX, tempSubVal);
                                                tempSDO.SetComState(tSDX, InfoSelect.ED, InfoState.Rdy);
                                            }

                                            strVar1 = "";
                                            List<string> instList = new List<string>();
                                            try
                                            {
                                                do
                                                {
                                                    strVar1 = strVar1.Replace(",", ".");
                                                    if (strVar1 != "") instList.Add(strVar1);
                                                    lineCounter++;
                                                    strVar1 = sR.ReadLine();
                                                    strVar1 = strVar1.Trim();
                                                } while (!strVar1.StartsWith("<") || !strVar1.EndsWith(">"));
                                                if (strVar1.IndexOf("</Value>") > -1)
                                                {
                                                    // The text lines become bytes of the given data
                                                    // type, and the returned bit length replaces the one
                                                    // read from the file. The byte count is the bit
                                                    // length rounded up, for example 12 bits give 12 / 8
                                                    // + 1 = 2. Conversion failures go to errList and the
                                                    // value is not set.
                                                    if (MailCoE.getSimpleValueFromText(tIDX, tSDX, ref tRet, out tBitlength, tDataType, instList))
                                                    {
                                                        tempSubVal.SetDataType = tDataType;
                                                        tempSubVal.SetBitLength = tBitlength;
                                                        if (!tempSubVal.SetValue(tRet, 0x00, (UInt16)((tBitlength / 0x08) + (((tBitlength % 0x08) == 0x00) ? (0x00) : (0x01))), false))
                                                        {
                                                            errList.Add(ZentaDex_Resource.SOE_TXT_IMPORT + ": " + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC011 (Value error: " + strVar2 + ")");
                                                        }
                                                    }
                                                    else
                                                    {
                                                        errList.Add(ZentaDex_Resource.SOE_TXT_IMPORT + ": " + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC012 (Value error: " + strVar2 + ")");
                                                    }
                                                }
                                                else
                                                {
                                                    retString = ZentaDex_Resource.SOE_ERR_ERRORIMPORTFILE + " " + lineCounter;
                                                    return retString;
                                                }
                                            }
                                            catch
                                            {
                                                // Running out of lines inside the value block
                                                // reports an unexpected end of file.
                                                return ZentaDex_Resource.SOE_ERR_UNEXPENDOFFILE;
                                            }
                                        }
                                        catch
                                        {
                                            // Other exceptions in this entry are logged and
                                            // reading goes on with the closing-tag check.
                                            errList.Add(ZentaDex_Resource.SOE_TXT_IMPORT + ": " + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC013  (General error: " + strVar2 + ")");
                                        }

                                        // Close parameter read and wait "</"+ tParName + ">"
                                        importFileReadState = ImportFileReadStatesCOE.SeekIndexEnd;
                                        break;

                                    case ImportFileReadStatesCOE.SeekIndexEnd:
                                        do
                                        {
                                            lineCounter++;
                                            strVar1 = sR.ReadLine();
                                        } while (strVar1.Trim() == "");

                                        // The next non-blank line must close the same tag, for
                                        // example '</0x2000:01>'; anything else is fatal.
                                        if (strVar1.Trim() == ("</" + strVar2 + ">"))
                                        {
                                            importFileReadState = ImportFileReadStatesCOE.SeekIndexStart;
                                        }
                                        else
                                        {
                                            return "Error at line " + lineCounter + " (Parameter closing tag missing!)";
                                        }
                                        break;

                                    case ImportFileReadStatesCOE.StopReadIndex:
                                        stopRead = true;
                                        break;

                                    default:
                                        stopRead = true;
                                        errList.Add(ZentaDex_Resource.SOE_TXT_IMPORT + ": " + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC014  (General error: " + strVar2 + ")");
                                        return "General Error! Error: 0xC014";
                                }
                            }

                            // oObjList is handed out before the init command section is read, so
                            // it stays set even when that section fails.
                            oObjList = tempObjList;

                            // Continues on the same reader and line counter, so InitCmd_ReadFile
                            // starts right after the parameter section and its line numbers match
                            // the file.
                            if ((retString = InitCmd_ReadFile(sR, out tempDataList, out tempHeaderList, ref lineCounter, errList)) != "")
                            {
                                return retString;
                            }
                        }
                    }
                    // The init command lists are set only after the file was read through without
                    // a fatal error.
                    initCmdHeaderList = tempHeaderList;
                    initCmdDataList = tempDataList;
                }
                catch
                {
                    return ZentaDex_Resource.SOE_ERR_UNEXPENDOFFILEORLINE + " " + lineCounter;
                }
                return "";
            }
            /// <summary>Export state mahince cmd</summary>
            private void exportStateMachine()
            {
                switch (stExport)
                {
                    #region Read initCmds to export
                    case exportStatesCoE.stExpInitCmdGet:       // list of the init commands
                        configProgressBar1.Value = 0;
                        configProgressBar1.Visible = true;
                        this.disEcatMenu();
                        // The slave's init command count comes from GetSlData when it returns
                        // 0x01; otherwise the export goes on with none.
                        if (SlaveInfo.GetSlData(ref data, 0x02, actSlRef.physNum, 8) == 0x01)
                        {
                            elementNumOfInitCmds = BitConverter.ToUInt16(data, 0x00);
                        }
                        else
                        {
                            elementNumOfInitCmds = 0;
                        }
                        // Fresh lists for each export keep answers from an earlier export out.
                        exportInitCmdHeaderList = new List<MBDataHeader>();
                        exportInitCmdDataList = new List<byte[]>();
                        exportParamListCoE = new List<tCoEEntry>();
                        debugCounter = 0;
                        // One request per list index is queued, each answered by
                        // collectInitCmdsToExport, which appends to the export lists in arrival
                        // order and moves the machine on after the last answer or an error. A
                        // request that cannot be queued ends the export; with no commands the
                        // machine goes straight to the parameters.
                        for (int i = 0; i < elementNumOfInitCmds; i++)
                        {
                            tHead.ListIndex = (UInt16)i;
                            callBackError = false;
                            AlnoTo.EtherCAT.MailBox.MBCallBack callback = new AlnoTo.EtherCAT.MailBox.MBCallBack(collectInitCmdsToExport);
                            if (!AlnoTo.EtherCAT.MailBox.AskReq(tHead, null, 0, actSlRef.physNum, (MailTypes)tHead.MailType, MailRequest.MailReq_GetInitCmdListIndex, callback))
                            {
                                stExport = exportStatesCoE.stExpInitCmdErr;
                                return;
                            }
                        }
                        if (elementNumOfInitCmds > 0)
                        {
                            stExport = exportStatesCoE.stExpInitCmdWait;
                        }
                        else
                        {
                            stExport = exportStatesCoE.stExpParGet;
                        }
                        break;
                    case exportStatesCoE.stExpInitCmdCheck:
                        try
                        {
                            // An answer without data counts as no response and ends the export.
                            for (int i = 0; i < exportInitCmdDataList.Count; i++)
                            {
                                //Error no response from the device
                                if (exportInitCmdDataList[i] == null)
                                {
                                    stExport = exportStatesCoE.stExpInitCmdErr;
                                    return;
                                }
                            }
                        }
                        catch
                        {
                            stExport = exportStatesCoE.stExpInitCmdErr;
                            break;
                        }
                        stExport = exportStatesCoE.stExpParGet;
                        break;
                    case exportStatesCoE.stExpInitCmdErr:
                        stExportErrString = "Hiba a startup adat olvasásánál! Error: 0xC01D";
                        stExport = exportStatesCoE.stExpErrorState;
                        break;
                    #endregion
                    #region Get parameter list values
                    case exportStatesCoE.stExpParGet:
                        // COE selects the CoE path; when the slave also lists SoE, the SoE step
                        // wins because it is checked second.
                        if ((actSlRef.mailProt & MailProt.COE) == MailProt.COE)
                        {
                            stExport = exportStatesCoE.stExpParGetCoE;
                        }
                        if ((actSlRef.mailProt & MailProt.SOE) == MailProt.SOE)
                        {
                            stExport = exportStatesCoE.stExpParGetSoE;
                        }

                        break;

                    case exportStatesCoE.stExpParGetCoE:
                        // Only passes on to the step that resets stale description states.
                        stExport = exportStatesCoE.stExpParGetCoEClear;
                        break;

                    case exportStatesCoE.stExpParGetCoEClear:
                        if (actualSlave.IsListRdy())
                        {
                            foreach (tCoESDO tSDO in actualSlave.ParamList.Values)
                            {
                                if (tSDO != null)
                                {
                                    // Object descriptions left in Err or NotExist are reset to
                                    // Init so they are requested again; a description in any other
                                    // unfinished state stops the export as busy. Entry
                                    // descriptions are checked the same way below.
                                    tState = tSDO.GetComState(0x00, InfoSelect.OD);
                                    //Do not reread OD if state is not rdly!
                                    if ((tState != InfoState.Rdy) && (tState != InfoState.Init))
                                    {
                                        if ((tState == InfoState.Err) || (tState == InfoState.NotExist))
                                        {
                                            tSDO.SetComState(0x00, InfoSelect.OD, InfoState.Init);
                                        }
                                        else
                                        {
                                            stExportErrString = "Error: Interface busy! ErrorCode: 0xC01B";
                                            stExport = exportStatesCoE.stExpErrorState;
                                            return;
                                        }
                                    }

                                    foreach (tCoEEntry tSdoEntry in tSDO.EntryList.Values)
                                    {
                                        if (tSdoEntry != null)
                                        {
                                            //Do not reread description if state is not rdly!
                                            if ((tSdoEntry.InfoReqState != InfoState.Rdy) && (tSdoEntry.InfoReqState != InfoState.Init))
                                            {
                                                if ((tSdoEntry.InfoReqState == InfoState.Err) || (tSdoEntry.InfoReqState == InfoState.NotExist))
                                                {
                                                    tSdoEntry.InfoReqState = InfoState.Init;
                                                }
                                                else
                                                {
                                                    stExportErrString = "Error: Interface busy! ErrorCode: 0xC01C";
                                                    stExport = exportStatesCoE.stExpErrorState;
                                                    return;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            stExportErrString = "Error: OD list missing!";
                            stExport = exportStatesCoE.stExportErrorState;
                            break;
                        }
                        stExport = exportStatesCoE.stExpObjDescrGet;
                        break;
                    case exportStatesCoE.stExpObjDescrGet:
                        UInt16 iListAllObj;
                        // Assumed ready until an object still loading is found.
                        upLoadRdy = true;
                        if (actualSlave.IsListRdy())
                        {
                            for (int i = 0; i < actualSlave.ListAllObj().Count; i++)
                            {
                                iListAllObj = actualSlave.ListAllObjIndex(i);
                                // Only objects from 0x1000 up are checked; while any is still
                                // loading, upLoadRdy stays false and this step repeats on the next
                                // tick. An Err or NotExist object description ends the export.
                                if (iListAllObj >= 0x1000)
                                {
                                    if ((infSt = actualSlave.IsSDOInfoRdy(iListAllObj, 0x00)) != InfoState.Rdy)
                                    {
                                        if ((infSt == InfoState.NotExist) || (infSt == InfoState.Err))
                                        {
                                            stExportErrString = "Object descripiton error or object does not exist!\n" + EcatError.ToMessage(ErrorCode.EXPORTERROROBJECTSTERR);
                                            stExport = exportStatesCoE.stExpErrorState;
                                            return;
                                        }
                                        else
                                        {
                                            upLoadRdy = false;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            stExportErrString = "Error: OD list missing!";
                            stExport = exportStatesCoE.stExportErrorState;
                            break;
                        }

                        if (upLoadRdy)
                        {
                            pBarLength = 0;
                            // pBarLength is the total entry count, MaxSubIndexes + 1 per object
                            // over every listed object. Example: objects with 0 and 3 sub-indexes
                            // give 1 + 4 = 5, and the bar maximum becomes 2 × 5 = 10.
                            for (UInt16 i = 0; i < actualSlave.ListAllObj().Count; i++)
                            {
                                pBarLength += (actualSlave.GetObject(actualSlave.ListAllObjIndex(i)).MaxSubIndexes + 1);
                            }
                            configProgressBar1.Maximum = 2 * pBarLength;
                            configProgressBar1.Visible = true;
                            this.disEcatMenu();
                            stExport = exportStatesCoE.stExpEtyDescrGet;
                        }
                        break;
                    case exportStatesCoE.stExpEtyDescrGet:
                        // Calls IsSDOInfoRdy once for every entry of every object; the next step
                        // makes the same calls until all of them report a final state.
                        for (UInt16 i = 0; i < actualSlave.ListAllObj().Count; i++)
                        {
                            for (byte j = 0; j <= actualSlave.GetObject(actualSlave.ListAllObjIndex(i)).MaxSubIndexes; j++)
                            {
                                actualSlave.IsSDOInfoRdy(actualSlave.ListAllObjIndex(i), j);
                            }
                        }
                        stExport = exportStatesCoE.stExpEtyDescrChk;
                        break;

                    case exportStatesCoE.stExpEtyDescrChk:
                        pBarActual = 0;
                        for (UInt16 i = 0; i < actualSlave.ListAllObj().Count; i++)
                        {
                            for (byte j = 0; j <= actualSlave.GetObject(actualSlave.ListAllObjIndex(i)).MaxSubIndexes; j++)
                            {
                                // Counts entries whose description is Rdy or NotExist; the state
                                // is read a second time only when the first read was not Rdy. An
                                // Err ends the export, and the step repeats until the count equals
                                // pBarLength.
                                if ((((infSt = actualSlave.IsSDOInfoRdy(actualSlave.ListAllObjIndex(i), j)) == InfoState.Rdy) || (infSt = actualSlave.IsSDOInfoRdy(actualSlave.ListAllObjIndex(i), j)) == InfoState.NotExist))
                                {
                                    pBarActual++;
                                }
                                else if (infSt == InfoState.Err)
                                {
                                    stExportErrString = "Entry descripton error! Error: 0xC01E";
                                    stExport = exportStatesCoE.stExpErrorState;
                                    return;
                                }
                            }
                        }
                        configProgressBar1.Value = pBarActual;
                        if (pBarLength == pBarActual)
                        {
                            stExport = exportStatesCoE.stExpEtyValueGet;
                        }
                        break;
                    case exportStatesCoE.stExpEtyValueGet:
                        pBarValue = 0;
                        for (UInt16 i = 0; i < actualSlave.ListAllObj().Count; i++)
                        {
                            for (byte j = 0; j <= actualSlave.GetObject(actualSlave.ListAllObjIndex(i)).MaxSubIndexes; j++)
                            {
                                if ((infSt = actualSlave.IsSDOInfoRdy(actualSlave.ListAllObjIndex(i), j)) == InfoState.Rdy)
                                {
                                    if (actualSlave.GetEntry(actualSlave.ListAllObjIndex(i), j, ref tEntry) && (tEntry != null))
                                    {
                                        if ((tEntry.ValueState != InfoState.Run) && (tEntry.ValueState != InfoState.Work))
                                        {
                                            if (actualSlave.AskReq(MailCoE.typeCoEQue.SDORd, actualSlave.ListAllObjIndex(i), j, 0))
                                            {
                                                pBarValue++;
                                            }
                                            else
                                            {
                                                stExportErrString = "Export error: 0xC01F";
                                                stExport = exportStatesCoE.stExpErrorState;
                                                return;
                                            }
                                        }
                                        else
                                        {
                                            stopTimer = true;
                                            stExportErrString = "";
                                            VELRETORMessageBox.Show("Export error: 0xC020");
                                            stopTimer = false;
                                            return;
                                        }
                                    }
                                    else
                                    {
                                        stopTimer = true;
                                        stExportErrString = "";
                                        VELRETORMessageBox.Show("Export error: 0xC021");
                                        stopTimer = false;
                                        return;
                                    }
                                }
                                else if (infSt == InfoState.Err)
                                {
                                    stopTimer = true;
                                    stExportErrString = "";
                                    VELRETORMessageBox.Show("Export error: 0xC022");
                                    stopTimer = false;
                                    return;
                                }
                            }
                        }
                        stExport = exportStatesCoE.stExpEtyValueChk;
                        break;

                    case exportStatesCoE.stExpEtyValueChk:
                        pBarActual = 0;
                        for (UInt16 i = 0; i < actualSlave.ListAllObj().Count; i++)
                        {
                            for (byte j = 0; j <= actualSlave.GetObject(actualSlave.ListAllObjIndex(i)).MaxSubIndexes; j++)
                            {
                                if ((infSt = actualSlave.IsSDOInfoRdy(actualSlave.ListAllObjIndex(i), j)) == InfoState.Rdy)
                                {
                                    if (actualSlave.GetEntry(actualSlave.ListAllObjIndex(i), j, ref tEntry) && (tEntry != null))
                                    {
                                        // Counts entries whose value read has finished as Rdy, Err
                                        // or NotExist, logging the last two. When this count
                                        // equals the number of reads queued, the file is written;
                                        // until then the step repeats and the bar shows pBarLength
                                        // plus the count.
                                        if ((tEntry.ValueState == InfoState.Rdy) || (tEntry.ValueState == InfoState.Err) || (tEntry.ValueState == InfoState.NotExist))
                                        {
                                            if (tEntry.ValueState == InfoState.Rdy)
                                            {
                                                pBarActual++;
                                            }
                                            else if (tEntry.ValueState == InfoState.Err)
                                            {
                                                actualSlave.AddToErrorList("Export value error: 0x" + actualSlave.ListAllObjIndex(i).ToString("X4") + ":" + j.ToString("X2") + " (Error: 0xC023)");
                                                pBarActual++;
                                            }
                                            else if (tEntry.ValueState == InfoState.NotExist)
                                            {
                                                actualSlave.AddToErrorList("Export value not exist: 0x" + actualSlave.ListAllObjIndex(i).ToString("X4") + ":" + j.ToString("X2") + " (Error: 0xC0B0)");
                                                pBarActual++;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        configProgressBar1.Value = pBarLength + pBarActual;
                        if (pBarValue == pBarActual)
                        {
                            stExport = exportStatesCoE.stExpFileWrite;
                        }

                        break;
                    #endregion
                    case exportStatesCoE.stExpFileWrite:
                        // The timer stays stopped while the file is written and the message shown;
                        // the bar is hidden and the menu enabled first. The file uses the
                        // mailbox's full ParamList and the init commands collected at the start,
                        // and the view then returns to list filling.
                        stopTimer = true;
                        bool errOccur = false;
                        configProgressBar1.Value = 0;
                        configProgressBar1.Visible = false;
                        enaEcatMenu();
                        if ((tString = TextExportConfig(exportFileName, actSlRef.mailCoE.ParamList, exportInitCmdDataList, exportInitCmdHeaderList, ref errOccur)) == "")
                        {
                            VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_MSG_EXPORT, "Info", VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Information, VELRETORMessageBoxDefaultButton.Button1);
                            actualSlave.AddToErrorList(ZentaDex_Resource.SOE_MSG_EXPORT);
                        }
                        else
                        {
                            VELRETORMessageBox.Show(null, (ZentaDex_Resource.SOE_ERR_EXPORT + "\n" + tString), CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                            actualSlave.AddToErrorList(ZentaDex_Resource.SOE_ERR_EXPORT);
                        }

                        stExport = exportStatesCoE.stExpIdle;
                        configState = configStates.dListViewFillState;
                        stopTimer = false;
                        break;
                    case exportStatesCoE.stExpErrorState:
                        // Both end states undo the export setup the same way: stop the timer, hide
                        // the bar, enable the menu, show the message, log the failure and return
                        // to list filling.
                        stopTimer = true;
                        configProgressBar1.Value = 0;
                        configProgressBar1.Visible = false;
                        enaEcatMenu();
                        VELRETORMessageBox.Show(null, (stExportErrString), CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                        actualSlave.AddToErrorList(ZentaDex_Resource.SOE_ERR_EXPORT);
                        stExport = exportStatesCoE.stExpIdle;
                        configState = configStates.dListViewFillState;
                        stopTimer = false;
                        break;
                    case exportStatesCoE.stExpInitCmdCBErr:
                        stopTimer = true;
                        configProgressBar1.Value = 0;
                        configProgressBar1.Visible = false;
                        enaEcatMenu();
                        VELRETORMessageBox.Show(null, ("Callback error! Error: 0xC02E"), CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                        actualSlave.AddToErrorList(ZentaDex_Resource.SOE_ERR_EXPORT);
                        stExport = exportStatesCoE.stExpIdle;
                        configState = configStates.dListViewFillState;
                        stopTimer = false;
                        break;
                    default:
                        break;
                }
            }
            /// <summary>
            /// InitCmd export callback
            /// </summary>
            /// <param name="iHeader">Header of the init cmd</param>
            /// <param name="iData">Data of the init cmd</param>
            /// <param name="iDataSize">Data size</param>
            /// <param name="iErrCode">Error code</param>
            /// <param name="iMBState">MailBox state</param>
            /// <param name="iLastReq">Last request</param>
            /// <param name="iSlaveIndex">Slave index</param>
            void collectInitCmdsToExport(MBDataHeader iHeader, Byte[] iData, uint iDataSize, uint iErrCode, MBDataState iMBState, MailRequest iLastReq, int iSlaveIndex)
            {
                // Every answer is appended while no error has been seen, even one carrying an
                // error code. In stExpInitCmdWait, the answer that brings debugCounter to
                // elementNumOfInitCmds, or any answer with a non-zero error code, moves the
                // machine to Check or to InitCmdCBErr. An answer in any other state sets
                // callBackError, so later answers are ignored.
                if (!callBackError)
                {
                    exportInitCmdHeaderList.Add(iHeader);
                    exportInitCmdDataList.Add(iData);

                    if (stExport == exportStatesCoE.stExpInitCmdWait)
                    {
                        if ((++debugCounter == elementNumOfInitCmds) || (iErrCode != 0x00))
                        {
                            if (iErrCode == 0x00)
                            {
                                stExport = exportStatesCoE.stExpInitCmdCheck;
                            }
                            else
                            {
                                callBackError = true;
                                stExport = exportStatesCoE.stExpInitCmdCBErr;
                            }
                        }
                    }
                    else
                    {
                        callBackError = true;
                        stExport = exportStatesCoE.stExpInitCmdCBErr;
                        TelmeDor.VELRETORMessageBox.Show("InitCmd read error! ErrorCode: 0xC02F!\nState: " + stExport.ToString());
                    }
                }
            }
            private void nctButton_AddToStartup_Click(object sender, EventArgs e)
            {
                // Needs a selected row whose index and value are filled. An entry writable in
                // neither PreOp nor SafeOp asks first; a row already showing S or F warns of a
                // duplicate unless YesToAll was chosen before; the three index ranges may ask as
                // in the double click handler. The command carries the entry's current value and
                // is sent as MailReq_NewAlwaysInitCmd.
                if ((configDataListView.CurrentRowIndex > -1) && (((ConfigViewRowInfo)configDataListView.Items[configDataListView.CurrentRowIndex].Tag & ConfigViewRowInfo.Value) == ConfigViewRowInfo.Value) && (((ConfigViewRowInfo)configDataListView.Items[configDataListView.CurrentRowIndex].Tag & ConfigViewRowInfo.Index) == ConfigViewRowInfo.Index))
                {
                    try
                    {
                        tCoEEntry tempEntry = null;
                        UInt16 tIndex = 0x0000;
                        byte tSubIndex = 0x00;
                        try
                        {
                            // The hidden decimal cells give the address; a parse failure shows
                            // 0xC02D and stops.
                            tIndex = Convert.ToUInt16(configDataListView.Items[configDataListView.CurrentRowIndex].SubItems[(int)Col.Index].Text);
                            tSubIndex = Convert.ToByte(configDataListView.Items[configDataListView.CurrentRowIndex].SubItems[(int)Col.Subindex].Text);
                        }
                        catch
                        {
                            TelmeDor.VELRETORMessageBox.Show("Error occured during index:subindex conversion!\nError: 0xC02D");
                            return;
                        }

                        if (actualSlave.GetEntry(tIndex, tSubIndex, ref tempEntry))
                        {
                            if ((!tempEntry.Access.WritePreOp) && (!tempEntry.Access.WriteSafeOp))
                            {
                                if (TelmeDor.VELRETORMessageBox.Show(null, (ZentaDex_Resource.SOE_TXT_ERRWRITEPROTIDN + "\n" + ZentaDex_Resource.STARTUP_ASK_SURETOADD), CommonText.TextWarning, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button1) == VELRETORDialogResult.No)
                                {
                                    return;
                                }
                            }
                        }
                        else
                        {
                            TelmeDor.VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC031\nBad parameter, or parameter not exist!", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                            return;
                        }

                        if ((((ConfigViewRowInfo)configDataListView.Items[configDataListView.CurrentRowIndex].Tag & ConfigViewRowInfo.Startup) == ConfigViewRowInfo.Startup))
                        {
                            if ((configDataListView.Items[configDataListView.CurrentRowIndex].SubItems[(int)Col.Startup].Text == "S") || (configDataListView.Items[configDataListView.CurrentRowIndex].SubItems[(int)Col.Startup].Text == "F"))
                            {
                                if (duplicatedInitCmdWarning)
                                {
                                    switch (TelmeDor.VELRETORMessageBox.Show(null, (ZentaDex_Resource.STARTUP_WARNING_CONTAINS + "\n" + TelmeDor.CommonText.TextContinue), TelmeDor.CommonText.TextWarning, VELRETORMessageBoxButtons.YesNoYesToAllNoToAll, VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button1))
                                    {
                                        case VELRETORDialogResult.No:
                                        case VELRETORDialogResult.NoToAll:
                                            return;
                                        case VELRETORDialogResult.YesToAll:
                                            duplicatedInitCmdWarning = false;
                                            break;
                                    }
                                }

                            }
                        }

                        if ((ConfigurationView.SettingFlag & SettingFlags.showWarningFixedParOperation) == SettingFlags.showWarningFixedParOperation)
                        {
                            if (((0x1C10 <= tIndex) && (tIndex <= 0x1C2F)) || ((0x1600 <= tIndex) && (tIndex <= 0x17FF)) || (0x1A00 <= tIndex) && (tIndex <= 0x1BFF))
                            {
                                switch (VELRETORMessageBox.Show(null, ZentaDex_Resource.STARTUP_CANBEUSEDASFIXED + " " + ZentaDex_Resource.STARTUP_WARNING_FIXED + "\n" + ZentaDex_Resource.STARTUP_ASK_SURETOADD, CommonText.TextWarning, VELRETORMessageBoxButtons.YesNoYesToAllNoToAll, VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button1))
                                {
                                    case VELRETORDialogResult.No:
                                    case VELRETORDialogResult.NoToAll:
                                        return;
                                    case VELRETORDialogResult.YesToAll:
                                        ConfigurationView.SettingFlag &= SettingFlags.askBeforeImportStartup | SettingFlags.askBeforeParameterDownload | SettingFlags.showAllProcedureCommands | SettingFlags.showAllCommunicationMessgages | SettingFlags.exportLegacyTextFormat | SettingFlags.exportLegacyTextActualValue | SettingFlags.importInitCmdDeleteExisting | SettingFlags.skipWriteProtectedDownload | SettingFlags.exportDeviceActualValues | SettingFlags.exportDeviceStartupList | SettingFlags.importFixedInitCmdAsNotFixed | SettingFlags.writeProtectedEditWarning | SettingFlags.pdoReadsNameTypeFromDevice | SettingFlags.applyChangesInStartup | SettingFlags.alwaysShowImportWindow | SettingFlags.importPDOSettingsToSlave | SettingFlags.showDetailedPCA | SettingFlags.cancelSuccesfulCommandExec | SettingFlags.tryXmlDictIfSDONotSupported | SettingFlags.xmlNeverWillBeValidatedToXsd | SettingFlags.showAllXmlDictionaryError | SettingFlags.coeDelEntryIfValueNotExist | SettingFlags.askBeforeSetPDOSettings | SettingFlags.importActualParameters | SettingFlags.importStartupList | SettingFlags.askSaveIfEcatSettingsChanged | SettingFlags.applyChangesInStartupIfExist | SettingFlags.importAllowedOnlyInPreOpState | SettingFlags.exportOnlyActualChSoEInitCmds | SettingFlags.saveTextParamsAtEcatSaveConfig | SettingFlags.dummyFlagDoNothing;
                                        break;
                                }
                            }
                        }

                        if (actualSlave.GetEntry(tIndex, tSubIndex, ref tempEntry))
                        {
                            // If GetValue returns null, Length throws below and the catch shows
                            // 0xC095.
                            byte[] actValue = tempEntry.GetValue(tCoEData.dataSw.Value);

                            MBDataHeader iHeader;
                            iHeader = new MBDataHeader();
                            iHeader.Index = tIndex;
                            iHeader.SubIndex = tSubIndex;

                            // ExtraFlag 12 (0x0c) for entries writable in PreOp, 0x16 for SafeOp
                            // only, else 30 (0x1e); bits 1 to 4 form the transition as
                            // InitCmd_WriteFile decodes it, and bit 0, the fixed marker, stays
                            // clear.
                            iHeader.ExtraFlag = tempEntry.Access.WritePreOp ? (byte)12 : tempEntry.Access.WriteSafeOp ? (byte)0x16 : (byte)30;
                            iHeader.Service = 0x02;
                            iHeader.OpCode = 0x01;
                            iHeader.Flag = 0x00;
                            iHeader.MailType = 0x03;
                            iHeader.ListIndex = 0x00;

                            if (!AlnoTo.EtherCAT.MailBox.AskReq(iHeader, actValue, (uint)actValue.Length, actSlRef.physNum, (MailTypes)iHeader.MailType, MailRequest.MailReq_NewAlwaysInitCmd, null))
                            {
                                VELRETORMessageBox.Show(ZentaDex_Resource.STARTUP_ADD_ERROR + "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC030");
                            }
                            // Clearing the Startup cell and bit makes the next autofill tick ask
                            // for the row's startup state again; savedSuccesfully false marks the
                            // slave as not saved.
                            actSlRef.savedSuccesfully = false;
                            configDataListView.Items[configDataListView.CurrentRowIndex].SubItems[(int)Col.Startup].Text = "";
                            configDataListView.Items[configDataListView.CurrentRowIndex].Tag = (ConfigViewRowInfo)configDataListView.Items[configDataListView.CurrentRowIndex].Tag & ~ConfigViewRowInfo.Startup;
                        }
                        else
                        {
                            TelmeDor.VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC031\nBad parameter, or parameter not exist!", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                        }
                    }
                    catch
                    {
                        TelmeDor.VELRETORMessageBox.Show("Error occurred!\nBad parameter, or parameter not exist!\nError: 0xC095");
                    }
                }
                else
                {
                    TelmeDor.VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC032\n" + ZentaDex_Resource.PAR_ERR_NOVALUE, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                }
            }
            /// <summary>
            /// Builds the PDO assignment and mapping of the slave into the startup list
            /// </summary>
            private void CoE_PDO_Teszt()
            {
                // Replaces the whole startup list with commands built from the slave's FMMU, sync
                // manager and PDO layout: delete all, then per sync manager clear its assignment,
                // add each PDO with its mapping, and write the PDO count. For one sync manager
                // with one PDO of two entries that is 1 + (1 + 1 + 2 + 1) + 1 = 7 commands counted
                // in startUpNumbers.
                MBDataHeader header = new MBDataHeader();
                header.MailType = 0x00;
                byte[] pdoData = new byte[1];
                AlnoTo.EtherCAT.MailBox.AskReq(header, null, 0, actSlRef.physNum, (MailTypes)header.MailType, MailRequest.MailReq_DellAllInitCmd, null);
                startUpNumbers = 0;
                listHeaders.Clear();
                listDatas.Clear();

                foreach (FMMU fmmu in actSlRef.fmmu)
                {
                    foreach (SM sm in fmmu.sm)
                    {
                        //Clear the PDO assignment of the sync manager
                        header.Index = (UInt16)(0x1C10 + sm.smid);
                        header.SubIndex = 0x00;
                        header.ExtraFlag = 0x08;
                        header.Service = 0x02;
                        header.OpCode = 0x00;
                        header.Flag = 0x00;
                        header.MailType = 0x03;
                        // These header fields stay as set here for every later command of this
                        // sync manager; the following steps change only Index and SubIndex.
                        header.ListIndex = 1000;
                        pdoData = new byte[1];
                        // Each command is queued without a callback and its result is not checked,
                        // so startUpNumbers counts requests rather than confirmed commands.
                        AlnoTo.EtherCAT.MailBox.AskReq(header, pdoData, 1, actSlRef.physNum, (MailTypes)header.MailType, MailRequest.MailReq_NewAlwaysInitCmd, null);
                        startUpNumbers++;

                        byte pdoSubIndex = 0x01;
                        foreach (PDO pdo in sm.pdos)
                        {
                            //Assign the PDO to the sync manager
                            header.Index = (UInt16)(0x1C10 + sm.smid);
                            header.SubIndex = pdoSubIndex;
                            pdoData = new byte[2];
                            // Two bytes hold the PDO index as BitConverter gives them, with
                            // assignment subindexes counting up from 1.
                            Array.Copy(BitConverter.GetBytes(pdo.index), 0x00, pdoData, 0x00, 0x02);
                            AlnoTo.EtherCAT.MailBox.AskReq(header, pdoData, 2, actSlRef.physNum, (MailTypes)header.MailType, MailRequest.MailReq_NewAlwaysInitCmd, null);
                            startUpNumbers++;

                            //Clear the PDO mapping
                            header.Index = (UInt16)pdo.index;
                            header.SubIndex = 0x00;
                            pdoData = new byte[1];
                            AlnoTo.EtherCAT.MailBox.AskReq(header, pdoData, 1, actSlRef.physNum, (MailTypes)header.MailType, MailRequest.MailReq_NewAlwaysInitCmd, null);
                            startUpNumbers++;

                            byte entrySubIndex = 0x01;
                            foreach (Entry entry in pdo.entries)
                            {
                                //Map the entry
                                header.SubIndex = entrySubIndex;
                                // Mapping value layout: bit length, entry subindex, then the entry
                                // index in two bytes; on a little-endian host, index 0x2000,
                                // subindex 1 and 16 bits give {0x10, 0x01, 0x00, 0x20}.
                                pdoData = new byte[4];
                                pdoData[0] = (byte)entry.bitlen;
                                pdoData[1] = (byte)entry.subindex;
                                Array.Copy(BitConverter.GetBytes(entry.index), 0x00, pdoData, 0x02, 0x02);
                                AlnoTo.EtherCAT.MailBox.AskReq(header, pdoData, 4, actSlRef.physNum, (MailTypes)header.MailType, MailRequest.MailReq_NewAlwaysInitCmd, null);
                                entrySubIndex++;
                                startUpNumbers++;
                            }

                            //Number of the mapped entries
                            header.SubIndex = 0x00;
                            pdoData = new byte[1];
                            // entrySubIndex ends one past the last mapped entry, so the decrement
                            // yields the entry count; pdoSubIndex works the same way below.
                            if (entrySubIndex > 0)
                            {
                                entrySubIndex--;
                            }
                            pdoData[0] = entrySubIndex;
                            AlnoTo.EtherCAT.MailBox.AskReq(header, pdoData, 1, actSlRef.physNum, (MailTypes)header.MailType, MailRequest.MailReq_NewAlwaysInitCmd, null);
                            startUpNumbers++;
                            pdoSubIndex++;
                        }

                        //Number of the assigned PDOs
                        header.Index = (UInt16)(0x1C10 + sm.smid);
                        header.SubIndex = 0x00;
                        pdoData = new byte[1];
                        if (pdoSubIndex > 0)
                        {
                            pdoSubIndex--;
                        }
                        pdoData[0] = pdoSubIndex;
                        AlnoTo.EtherCAT.MailBox.AskReq(header, pdoData, 1, actSlRef.physNum, (MailTypes)header.MailType, MailRequest.MailReq_NewAlwaysInitCmd, null);
                        startUpNumbers++;
                    }
                }
            }
            /// <summary>
            /// This is a callback from check existence of index:subindex in index of startups
            /// </summary>
            /// <param name="iHeader">Header of sm command</param>
            /// <param name="iData">Actual data readed</param>
            /// <param name="iDataSize">Data size</param>
            /// <param name="iErrCode">Error code</param>
            /// <param name="iMBState">Internal state</param>
            /// <param name="iLastReq">Last request</param>
            /// <param name="iSlaveIndex">Slave index</param>
            void MBInquireForListIndexCallBack(MBDataHeader iHeader, byte[] iData, uint iDataSize, uint iErrCode, MBDataState iMBState, MailRequest iLastReq, int iSlaveIndex)
            {
                // Answers for other slaves are ignored. Invoke runs fillStartupStatus on the
                // thread that owns the control, passing state and header, and waits until it
                // returns.
                if (actSlRef.physNum != iSlaveIndex) return;
                this.Invoke(new FillStartupStatusDelegate(fillStartupStatus), new object[] { iMBState, iHeader });
            }
            delegate void FillStartupStatusDelegate(AlnoTo.Direct.EtherCAT.MailBox.MBDataState pMBState, AlnoTo.Direct.EtherCAT.MailBox.MBDataHeader pHeader);

            void fillStartupStatus(AlnoTo.Direct.EtherCAT.MailBox.MBDataState pMBState, AlnoTo.Direct.EtherCAT.MailBox.MBDataHeader pHeader)
            {
                try
                {
                    // Finds the first row whose hidden index and subindex equal the header's. Rdy
                    // means the entry is in the startup list, shown as 'F' when ExtraFlag bit 0 is
                    // set and 'S' otherwise; DataErr blanks the cell; any other state shows '?'.
                    // Without a matching row nothing changes.
                    int i = configDataListView.Items.FindIndex(Itm => ((UInt16.Parse(Itm.SubItems[(int)Col.Index].Text) == (pHeader.Index)) && (Byte.Parse(Itm.SubItems[(int)Col.Subindex].Text) == (pHeader.SubIndex))));
                    if (i > -1)
                    {
                        if ((pMBState == MBDataState.MBDataSt_Rdy) || (pMBState == MBDataState.MBDataSt_DataErr))
                        {
                            if (pMBState == MBDataState.MBDataSt_Rdy)
                            {
                                configDataListView.Items[i].SubItems[(int)Col.Startup].Text = (((pHeader.ExtraFlag & 1) == 1) ? "F" : "S");
                            }
                            else
                            {
                                configDataListView.Items[i].SubItems[(int)Col.Startup].Text = "";
                            }
                        }
                        else
                        {
                            configDataListView.Items[i].SubItems[(int)Col.Startup].Text = "?";
                        }

                        configDataListView.InvalidateAll();
                    }
                }
                catch
                {
                    VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC065", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                }
            }
            void CheckListTimeout()
            {
                // The post-increment means calls 1 to 100 see 0 to 99 and the 101st sees 100 and
                // triggers the timeout: timer stopped, message shown and logged. Later calls see
                // larger values and do not repeat it; Init resets the count.
                if (listTryCount++ == 100)
                {
                    //Stop the timer and show error message
                    stopTimer = true;
                    VELRETORMessageBox.Show(null, (ZentaDex_Resource.PAR_ERR_TIMEOUTLISTREQ) + "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0C4", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                    actualSlave.AddToErrorList(ZentaDex_Resource.PAR_ERR_TIMEOUTLISTREQ + " " + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0C4");
                }
            }
            /// <summary>
            /// Rebuilds the slave's comment list for one row. Lines starting with '*0X',
            /// case-insensitive, that point at this row's index and subindex are dropped, other
            /// lines kept, and a non-empty comment is added as '*0xIIII:SS text', so row 0x2000:01
            /// with 'abc' gives '*0x2000:01 abc'. A '*0X' line that fails to parse is dropped too;
            /// an outer failure replaces the list with two error lines.
            /// </summary>
            public void CommentChanged(Slave sl, int iRow, string iComment)
            {
                try
                {
                    if (configDataListView != null)
                    {
                        List<string> tList = new List<string>();
                        foreach (string tIn in sl.commentList)
                        {
                            try
                            {
                                string tStr = tIn.Trim().ToUpper();
                                if (tStr.StartsWith("*0X"))
                                {
                                    int tIdx = Convert.ToInt32(tStr.Substring(tStr.IndexOf("X") + 1, 0x04), 0x10);
                                    int tSIdx = Convert.ToInt32(tStr.Substring(tStr.IndexOf(":") + 1, 0x02), 0x10);

                                    if ((Convert.ToUInt16(configDataListView.Items[iRow].SubItems[(int)Col.Index].Text) != tIdx) || (Convert.ToInt32(configDataListView.Items[iRow].SubItems[(int)Col.Subindex].Text) != tSIdx))
                                    {
                                        tList.Add(tIn);
                                    }
                                }
                                else
                                {
                                    tList.Add(tIn);
                                }
                            }
                            catch
                            { }
                        }
                        if ((iComment != null) && (iComment != ""))
                        {
                            try
                            {
                                int tIdx = Convert.ToUInt16(configDataListView.Items[iRow].SubItems[(int)Col.Index].Text);
                                int tSIdx = Convert.ToUInt16(configDataListView.Items[iRow].SubItems[(int)Col.Subindex].Text);
                                tList.Add("*0x" + tIdx.ToString("X4") + ":" + tSIdx.ToString("X2") + " " + iComment);
                            }
                            catch
                            {
                                tList.Add(ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC14F " + iComment);
                            }
                        }

                        // The rebuilt list replaces the slave's comment list object.
                        sl.commentList = tList;
                    }
                }
                catch (Exception exc)
                {
                    List<string> tList = new List<string>();
                    tList.Add("Comment error! " + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC150");
                    tList.Add(exc.Message);
                    sl.commentList = tList;
                }
            }
            /// <summary>
            /// Puts each '*0xIIII:SS text' comment into the Comment cell of the first row with that
            /// index and subindex. The text starts four characters after the colon, past two
            /// subindex digits and a space, so '*0x2000:01 abc' shows 'abc'. Other lines are
            /// ignored, lines that fail to parse are skipped, and cells of rows without a comment
            /// line keep their text.
            /// </summary>
            private void CommentDisplay(List<string> iCommentList, int iCh)
            {
                try
                {
                    if ((configDataListView != null) && (iCommentList != null) && (iCommentList.Count > 0))
                    {
                        string tText;
                        foreach (string tIn in iCommentList)
                        {
                            try
                            {
                                if ((tIn != null) && (tIn != ""))
                                {
                                    // Only the prefix test is upper-cased; the shown text comes
                                    // from the line in its own case.
                                    tText = tIn.Trim().ToUpper();
                                    if (tText.StartsWith("*0X"))
                                    {
                                        try
                                        {
                                            int fIdx = Convert.ToInt32(tText.Substring(tText.IndexOf("X") + 1, 0x04), 0x10);
                                            int fSIdx = Convert.ToInt32(tText.Substring(tText.IndexOf(":") + 1, 0x02), 0x10);

                                            foreach (DataListViewItem dt1 in configDataListView.Items)
                                            {
                                                if (Convert.ToInt32(dt1.SubItems[(int)Col.Index].Text) == fIdx && Convert.ToInt32(dt1.SubItems[(int)Col.Subindex].Text) == fSIdx)
                                                {
                                                    if (tIn.IndexOf(":") > -1)
                                                    {
                                                        dt1.SubItems[(int)Col.Comment].Text = tIn.Substring(tIn.IndexOf(":") + 4);
                                                    }
                                                    break;
                                                }
                                            }
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                            }
                            catch
                            { }
                        }
                    }
                }
                catch
                {
                    // Any failure outside the per-line handling is reported once to the message
                    // log with 0xC154.
                    CMessages.SetMsgFromCSharp(0, 9, 166, 0, 0x00, 0x00, 0x00, "CoE device comment displaying failed! " + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC154");
                }
            }
            private void configDataListView_ValidatingData(object sender, string value, int id, int row, int col, System.ComponentModel.CancelEventArgs e)
            {
                // A finished edit in the Comment cell updates the slave's comment list through
                // CommentChanged; the Startup case takes no action.
                Col tCol = (Col)Enum.ToObject(typeof(Col), col);
                switch (tCol)
                {
                    case Col.Startup:
                        break;
                    case Col.Comment:
                        CommentChanged(actSlRef, row, value);
                        break;
                }
            }
            /// <summary>
            /// Clean up any resources being used.
            /// </summary>
            protected override void Dispose(bool disposing)
            {
                // Disposes the designer container, and with it the two file dialogs, before the
                // base control.
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            #region Component Designer generated code
            /// <summary>
            /// Required method for Designer support.
            /// </summary>
            private void InitializeComponent()
            {
                this.components = new System.ComponentModel.Container();
                this.configDataListView = new TelmeDor.DataListView();
                this.configProgressBar1 = new System.Windows.Forms.ProgressBar();
                this.nctButton_Advanced = new TelmeDor.VELRETORButton();
                this.nctSaveFileDialog1 = new CalraDor.FileDialogSaveNew(this.components);
                this.nctOpenFileDialog1 = new CalraDor.FileDialogOpenNew(this.components);
                this.nctButton_Export = new TelmeDor.VELRETORButton();
                this.nctButton_Import = new TelmeDor.VELRETORButton();
                this.nctLabel1_Teszt = new TelmeDor.VELRETORLabel();
                this.checkBox_AutoRefresh = new System.Windows.Forms.CheckBox();
                this.nctButton_AddToStartup = new TelmeDor.VELRETORButton();
                this.SuspendLayout();
                // 
                // configDataListView
                // 
                this.configDataListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
                this.configDataListView.BackColor = System.Drawing.SystemColors.Window;
                this.configDataListView.BackColorAlternating = System.Drawing.SystemColors.ControlLight;
                this.configDataListView.BackgroundColor = System.Drawing.SystemColors.AppWorkspace;
                this.configDataListView.CaptionBackColor = System.Drawing.SystemColors.ActiveCaption;
                this.configDataListView.CaptionForeColor = System.Drawing.SystemColors.ActiveCaptionText;
                this.configDataListView.CaptionText = "";
                this.configDataListView.CaptionTextUnit = "";
                this.configDataListView.CaptionVisible = true;
                this.configDataListView.CurrentRowIndex = -1;
                this.configDataListView.DataSource = null;
                this.configDataListView.DataSourceIDIndexToFixText = 0;
                this.configDataListView.EnableRowGoto = false;
                this.configDataListView.EnterToNext = true;
                this.configDataListView.Location = new System.Drawing.Point(3, 91);
                this.configDataListView.Name = "configDataListView";
                this.configDataListView.ReadOnly = false;
                this.configDataListView.RowGotoText = "";
                this.configDataListView.RowHeadersCommon = 0;
                this.configDataListView.RowHeadersText = "";
                this.configDataListView.RowHeadersTextMax = "";
                this.configDataListView.RowHeadersVisible = true;
                this.configDataListView.SearchNextNoLabel = false;
                this.configDataListView.SelectFullRow = false;
                this.configDataListView.Size = new System.Drawing.Size(739, 255);
                this.configDataListView.TabIndex = 0;
                this.configDataListView.ValidatingData += new TelmeDor.DataListView.CancelDataEventHandler(this.configDataListView_ValidatingData);
                this.configDataListView.Click += new System.EventHandler(this.configDataListView_Click);
                // 
                // configProgressBar1
                // 
                this.configProgressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
                this.configProgressBar1.Location = new System.Drawing.Point(33, 189);
                this.configProgressBar1.Name = "configProgressBar1";
                this.configProgressBar1.Size = new System.Drawing.Size(677, 20);
                this.configProgressBar1.TabIndex = 51;
                this.configProgressBar1.Visible = false;
                // 
                // nctButton_Advanced
                // 
                this.nctButton_Advanced.BorderColor = System.Drawing.SystemColors.GrayText;
                this.nctButton_Advanced.BorderRounded = true;
                this.nctButton_Advanced.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Once;
                this.nctButton_Advanced.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
                this.nctButton_Advanced.CaptureFocus = true;
                this.nctButton_Advanced.EnableBeepByDown = false;
                this.nctButton_Advanced.EnableStay = false;
                this.nctButton_Advanced.GlyphImage = null;
                this.nctButton_Advanced.ImageChangeClick = true;
                this.nctButton_Advanced.ImageChecked = false;
                this.nctButton_Advanced.ImageFromTwoBitmap = false;
                this.nctButton_Advanced.ImageMiddle = false;
                this.nctButton_Advanced.ImageNextText = false;
                this.nctButton_Advanced.ImageTransparent = false;
                this.nctButton_Advanced.ImageZoomFit = false;
                this.nctButton_Advanced.Inactiv = false;
                this.nctButton_Advanced.InactivVisible = false;
                this.nctButton_Advanced.Location = new System.Drawing.Point(10, 44);
                this.nctButton_Advanced.Multiline = false;
                this.nctButton_Advanced.Name = "nctButton_Advanced";
                this.nctButton_Advanced.SelectedColor = System.Drawing.SystemColors.Highlight;
                this.nctButton_Advanced.Size = new System.Drawing.Size(110, 35);
                this.nctButton_Advanced.TabIndex = 6;
                this.nctButton_Advanced.Text = "Advanced";
                this.nctButton_Advanced.VisibleFocus = true;
                this.nctButton_Advanced.Click += new System.EventHandler(this.nctButton_Advanced_Click);
                // 
                // nctSaveFileDialog1
                // 
                this.nctSaveFileDialog1.FileName = "";
                this.nctSaveFileDialog1.Filter = "";
                this.nctSaveFileDialog1.FilterIndex = 0;
                this.nctSaveFileDialog1.InitialDirectory = "";
                // 
                // nctOpenFileDialog1
                // 
                this.nctOpenFileDialog1.FileName = "";
                this.nctOpenFileDialog1.Filter = "";
                this.nctOpenFileDialog1.FilterIndex = 0;
                this.nctOpenFileDialog1.InitialDirectory = "";
                // 
                // nctButton_Export
                // 
                this.nctButton_Export.BorderColor = System.Drawing.SystemColors.GrayText;
                this.nctButton_Export.BorderRounded = true;
                this.nctButton_Export.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Once;
                this.nctButton_Export.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
                this.nctButton_Export.CaptureFocus = true;
                this.nctButton_Export.EnableBeepByDown = false;
                this.nctButton_Export.EnableStay = false;
                this.nctButton_Export.GlyphImage = null;
                this.nctButton_Export.ImageChangeClick = true;
                this.nctButton_Export.ImageChecked = false;
                this.nctButton_Export.ImageFromTwoBitmap = false;
                this.nctButton_Export.ImageMiddle = false;
                this.nctButton_Export.ImageNextText = false;
                this.nctButton_Export.ImageTransparent = false;
                this.nctButton_Export.ImageZoomFit = false;
                this.nctButton_Export.Inactiv = false;
                this.nctButton_Export.InactivVisible = false;
                this.nctButton_Export.Location = new System.Drawing.Point(128, 44);
                this.nctButton_Export.Multiline = false;
                this.nctButton_Export.Name = "nctButton_Export";
                this.nctButton_Export.SelectedColor = System.Drawing.SystemColors.Highlight;
                this.nctButton_Export.Size = new System.Drawing.Size(110, 35);
                this.nctButton_Export.TabIndex = 16;
                this.nctButton_Export.Text = "Export";
                this.nctButton_Export.VisibleFocus = true;
                this.nctButton_Export.Click += new System.EventHandler(this.nctButton_Export_Click);
                // 
                // nctButton_Import
                // 
                this.nctButton_Import.BorderColor = System.Drawing.SystemColors.GrayText;
                this.nctButton_Import.BorderRounded = true;
                this.nctButton_Import.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Once;
                this.nctButton_Import.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
                this.nctButton_Import.CaptureFocus = true;
                this.nctButton_Import.EnableBeepByDown = false;
                this.nctButton_Import.EnableStay = false;
                this.nctButton_Import.GlyphImage = null;
                this.nctButton_Import.ImageChangeClick = true;
                this.nctButton_Import.ImageChecked = false;
                this.nctButton_Import.ImageFromTwoBitmap = false;
                this.nctButton_Import.ImageMiddle = false;
                this.nctButton_Import.ImageNextText = false;
                this.nctButton_Import.ImageTransparent = false;
                this.nctButton_Import.ImageZoomFit = false;
                this.nctButton_Import.Inactiv = false;
                this.nctButton_Import.InactivVisible = false;
                this.nctButton_Import.Location = new System.Drawing.Point(128, 1);
                this.nctButton_Import.Multiline = false;
                this.nctButton_Import.Name = "nctButton_Import";
                this.nctButton_Import.SelectedColor = System.Drawing.SystemColors.Highlight;
                this.nctButton_Import.Size = new System.Drawing.Size(110, 35);
                this.nctButton_Import.TabIndex = 18;
                this.nctButton_Import.Text = "Import";
                this.nctButton_Import.VisibleFocus = true;
                this.nctButton_Import.Click += new System.EventHandler(this.nctButton_Import_Click);
                // 
                // nctLabel1_Teszt
                // 
                this.nctLabel1_Teszt.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
                this.nctLabel1_Teszt.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
                this.nctLabel1_Teszt.Location = new System.Drawing.Point(0, 0);
                this.nctLabel1_Teszt.MultiLine = false;
                this.nctLabel1_Teszt.Name = "nctLabel1_Teszt";
                this.nctLabel1_Teszt.ScrollEnable = false;
                this.nctLabel1_Teszt.Size = new System.Drawing.Size(200, 200);
                this.nctLabel1_Teszt.TabIndex = 0;
                this.nctLabel1_Teszt.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleCenter;
                this.nctLabel1_Teszt.TextImage = null;
                this.nctLabel1_Teszt.TextMarquee = false;
                this.nctLabel1_Teszt.VisibleAllText = true;
                // 
                // checkBox_AutoRefresh
                // 
                this.checkBox_AutoRefresh.Location = new System.Drawing.Point(262, 9);
                this.checkBox_AutoRefresh.Name = "checkBox_AutoRefresh";
                this.checkBox_AutoRefresh.Size = new System.Drawing.Size(260, 20);
                this.checkBox_AutoRefresh.TabIndex = 35;
                this.checkBox_AutoRefresh.Text = "Auto refresh";
                this.checkBox_AutoRefresh.CheckStateChanged += new System.EventHandler(this.checkBox_refreshsetval_CheckStateChanged);
                // 
                // nctButton_AddToStartup
                // 
                this.nctButton_AddToStartup.BorderColor = System.Drawing.SystemColors.GrayText;
                this.nctButton_AddToStartup.BorderRounded = true;
                this.nctButton_AddToStartup.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Once;
                this.nctButton_AddToStartup.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
                this.nctButton_AddToStartup.CaptureFocus = true;
                this.nctButton_AddToStartup.EnableBeepByDown = false;
                this.nctButton_AddToStartup.EnableStay = false;
                this.nctButton_AddToStartup.GlyphImage = null;
                this.nctButton_AddToStartup.ImageChangeClick = true;
                this.nctButton_AddToStartup.ImageChecked = false;
                this.nctButton_AddToStartup.ImageFromTwoBitmap = false;
                this.nctButton_AddToStartup.ImageMiddle = false;
                this.nctButton_AddToStartup.ImageNextText = false;
                this.nctButton_AddToStartup.ImageTransparent = false;
                this.nctButton_AddToStartup.ImageZoomFit = false;
                this.nctButton_AddToStartup.Inactiv = false;
                this.nctButton_AddToStartup.InactivVisible = false;
                this.nctButton_AddToStartup.Location = new System.Drawing.Point(10, 1);
                this.nctButton_AddToStartup.Multiline = false;
                this.nctButton_AddToStartup.Name = "nctButton_AddToStartup";
                this.nctButton_AddToStartup.SelectedColor = System.Drawing.SystemColors.Highlight;
                this.nctButton_AddToStartup.Size = new System.Drawing.Size(110, 35);
                this.nctButton_AddToStartup.TabIndex = 50;
                this.nctButton_AddToStartup.Text = "Add to Startup";
                this.nctButton_AddToStartup.VisibleFocus = true;
                this.nctButton_AddToStartup.Click += new System.EventHandler(this.nctButton_AddToStartup_Click);
                // 
                // ConfigurationViewCoE
                // 
                this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
                this.Controls.Add(this.configProgressBar1);
                this.Controls.Add(this.nctButton_AddToStartup);
                this.Controls.Add(this.checkBox_AutoRefresh);
                this.Controls.Add(this.nctButton_Import);
                this.Controls.Add(this.nctButton_Export);
                this.Controls.Add(this.nctButton_Advanced);
                this.Controls.Add(this.configDataListView);
                this.Name = "ConfigurationViewCoE";
                this.Size = new System.Drawing.Size(745, 349);
                this.ResumeLayout(false);

            }
            #endregion
        }
    }
}
