/*
 * Applies the form's colours to its tree, tab pages and embedded views, and runs the periodic UI
 * update that follows the EtherCAT master. Each timer tick sets the menus from the security level
 * and machine-on state, polls every slave node's online flag, switches the data-refresh and
 * mailbox timers by selected tab and bus state, and advances any rescan, configuration save or
 * text-parameter save. Saving runs in two stages: once the ECATDefSave request reports Ready,
 * textParamSavingStart may begin the drive text backup, which textParamSavingCheck then polls on
 * every tick. refReshCRC refreshes only the view of the selected tab. ShowW and ECATStart handle
 * first opening and bus start-up.
 */
using System;
using System.Windows.Forms;

namespace JALDERIO {
    partial class EtherCat {
        private void SetMyFormStyle()
        {
            // Suspending layout batches all the colour changes below into one relayout; the
            // ResumeLayout at the end must stay paired with this call.
            this.SuspendLayout();
            tVSlaves.BackColor = this.BackColor;
            tVSlaves.ForeColor = this.ForeColor;

            tabDrv.BackColor = this.BackColor;
            tabDrv.ForeColor = this.ForeColor;

            tabVendor.BackColor = this.BackColor;
            tabVendor.ForeColor = this.ForeColor;

            tabMem.BackColor = this.BackColor;
            tabMem.ForeColor = this.ForeColor;

            tabVend.BackColor = this.BackColor;
            tabVend.ForeColor = this.ForeColor;

            tabOnline.BackColor = this.BackColor;
            tabOnline.ForeColor = this.ForeColor;

            tabEmulEthernet.BackColor = this.BackColor;
            tabEmulEthernet.ForeColor = this.ForeColor;

            tabTopology.BackColor = this.BackColor;
            tabTopology.ForeColor = this.ForeColor;

            tabFoE.ForeColor = this.ForeColor;
            tabFoE.BackColor = this.BackColor;

            tabEoE.ForeColor = this.ForeColor;
            tabEoE.BackColor = this.BackColor;

            tabUnSet.ForeColor = this.ForeColor;
            tabUnSet.BackColor = this.BackColor;

            tabSoE.BackColor = this.BackColor;
            tabSoE.ForeColor = this.ForeColor;

            tabDC.BackColor = this.BackColor;
            tabDC.ForeColor = this.ForeColor;

            tabPDOSet.BackColor = this.BackColor;
            tabPDOSet.ForeColor = this.ForeColor;

            tabStartup.BackColor = this.BackColor;
            tabStartup.ForeColor = this.ForeColor;

            tabDiagnostic.BackColor = this.BackColor;
            tabDiagnostic.ForeColor = this.ForeColor;

            tabComment.BackColor = this.BackColor;
            tabComment.ForeColor = this.ForeColor;

            tabBalance.BackColor = this.BackColor;
            tabBalance.ForeColor = this.ForeColor;

            tabXml.BackColor = this.BackColor;
            tabXml.ForeColor = this.ForeColor;

            tabDrv.BackColor = this.BackColor;
            tabDrv.ForeColor = this.ForeColor;

            nctPanel1.BackColor = this.BackColor;
            nctPanel1.ForeColor = this.ForeColor;

            //MailBox
            mailBoxWin1.ForeColor = this.ForeColor;
            mailBoxWin1.BackColor = this.BackColor;

            //MEmory
            ecatMemoryView1.ForeColor = this.ForeColor;
            ecatMemoryView1.BackColor = this.BackColor;
            
            //EEEprom
            ecatEepromView1.ForeColor = this.ForeColor;
            ecatEepromView1.BackColor = this.BackColor;

            //PDOsett
            pdoSettingsView1.ForeColor = this.ForeColor;
            pdoSettingsView1.BackColor = this.BackColor;

            //Startup
            startupView1.ForeColor = this.ForeColor;
            startupView1.BackColor = this.BackColor;
            
            //Timeout
            timeoutView1.ForeColor = this.ForeColor;
            timeoutView1.BackColor = this.BackColor;

            //DC
            dcSyncView1.ForeColor = this.ForeColor;
            dcSyncView1.BackColor = this.BackColor;

            //Comment
            commentView1.ForeColor = this.ForeColor;
            commentView1.BackColor = this.BackColor;
            
            //Online
            onlineView1.ForeColor = this.ForeColor;
            onlineView1.BackColor = this.BackColor;

            //XmlSett
            xmlSettingsView1.ForeColor = this.ForeColor;
            xmlSettingsView1.BackColor = this.BackColor;

            //Drive
            driveTabOld1.ForeColor = this.ForeColor;
            driveTabOld1.BackColor = this.BackColor;
            
            //Diagnostic
            ecatDiagnosticView1.ForeColor = this.ForeColor;
            ecatDiagnosticView1.BackColor = this.BackColor;

            //Topology
            topologyView1.ForeColor = this.ForeColor;
            topologyView1.BackColor = this.BackColor;

            this.ResumeLayout();
        }//SetMyFormStyle

        /// <summary>
        /// Runs under a catch-all, so an exception in any step skips the rest of that tick and is
        /// retried on the next one.
        /// </summary>
        private void EtherCat_TimerTick(object sender, EventArgs e) {
            try {
                // menuSave.Enabled records which menu set is applied: this branch refreshes only
                // when MchOn differs from the cached mchon or after the other branch has disabled
                // saving, and the other branch runs only while saving is still enabled, so each
                // transition is applied once.
                if (this.security < 1) {
                    if (AlnoTo.Common.State.MchOn != mchon || menuSave.Enabled == false) {
                        this.menuSave.Enabled = true;
                        // Settings can be edited only while the machine is off; Restart and
                        // AutoScan follow the same rule, and Authorize is always disabled at this
                        // security level.
                        if(AlnoTo.Common.State.MchOn==false) this.menuSet.Enabled = true;
                        else this.menuSet.Enabled = false;
                        this.menu_Restart.Enabled = !AlnoTo.Common.State.MchOn;
                        this.menuAutoScan.Enabled = !AlnoTo.Common.State.MchOn;
                        this.menu_Authorize.Enabled = false;

                        if (this.softkeyForm != null && this.Activ == true)
                        {
                            this.softkeyForm.softkey.ChangeText();
                        }
                        
                        // Caching the state seen here keeps the block from rerunning until MchOn
                        // changes again.
                        this.mchon = AlnoTo.Common.State.MchOn;
                    }
                } else if (this.menuSave.Enabled) {
                    this.menu_Restart.Enabled = false;
                    this.menuAutoScan.Enabled = false;
                    this.menuLoad.Enabled = false;
                    this.menuSave.Enabled = false;
                    this.menuSet.Enabled = false;

                    if (this.softkeyForm != null && this.Activ == true)
                    {
                        this.softkeyForm.softkey.ChangeText();
                    }
                }//AlnoTo.Common.State.MchOn
                
                // Online polling and timer switching run only when no rescan, tree edit or XML
                // read is in progress and the bus state is at least ECAT_Initial.
                if (!this.reScan && !this.treeV_edit && !this.xmlReaderRunning && this.actState >= AlnoTo.Direct.EtherCAT.State.EcatStates.ECAT_Initial) {

                    // Only root nodes and their direct children are checked; deeper nodes are not
                    // polled.
                    foreach (TreeNode tn1 in tVSlaves.Nodes) {
                        chkTnSlave(tn1);
                        foreach (TreeNode tn2 in tn1.Nodes) {
                            chkTnSlave(tn2);
                        }
                    }
                    
                    // SelectedIndex is -1 when no tab is selected, and TimerDataRef then keeps its
                    // previous setting.
                    if (this.tabVend.SelectedIndex >= 0) {
                        if (tabVend.TabPages[this.tabVend.SelectedIndex] == this.tabOnline || tabVend.TabPages[this.tabVend.SelectedIndex] == this.tabSoE
                            || tabVend.TabPages[this.tabVend.SelectedIndex] == this.tabDrv
                            || tabVend.TabPages[this.tabVend.SelectedIndex] == this.tabTopology || tabVend.TabPages[this.tabVend.SelectedIndex] == this.tabPDO2
                            || tabVend.TabPages[this.tabVend.SelectedIndex] == this.tabFoE
                            || tabVend.TabPages[this.tabVend.SelectedIndex] == this.tabFrameCnt
                            || tabVend.TabPages[this.tabVend.SelectedIndex] == this.tabMem
                            || tabVend.TabPages[this.tabVend.SelectedIndex] == this.tabEeprom
                            || tabVend.TabPages[this.tabVend.SelectedIndex] == this.tabStartup
                            || tabVend.TabPages[this.tabVend.SelectedIndex] == this.tabDiagnostic
                            || tabVend.TabPages[this.tabVend.SelectedIndex] == this.tabBalance
                            || tabVend.TabPages[this.tabVend.SelectedIndex] == this.tabModules
                            )
                            this.TimerDataRef.Enabled = true;
                        else
                            this.TimerDataRef.Enabled = false;
                    }//end selectedIndex
                    // Mailbox polling is needed only from Op upward; any lower state stops it.
                    if (this.actState >= AlnoTo.Direct.EtherCAT.State.EcatStates.ECAT_Op) { this.TimerMailBox.Enabled = true; }
                    else { this.TimerMailBox.Enabled = false; }
                } else { 
                    // While busy or below Initial, data refresh continues only in simulation mode
                    // and mailbox polling stops.
                    this.TimerDataRef.Enabled = bOnlySim; this.TimerMailBox.Enabled = false;
                }//reScan
                
                // GetSlaveNum returning 1 marks the scan as finished; any other value leaves
                // reScan set so the query repeats on the next tick, and the slave count and
                // diagnosis values are not used.
                if (this.reScan) {
                    int numberOfSl = -1;
                    hwtype = AlnoTo.Direct.EtherCAT.State.HwTypes.Hw_NotUsed;
                    Byte EtherCAT_diagnosisReasons = 0;
                    Int32 w=AlnoTo.Direct.EtherCAT.State.GetSlaveNum(ref numberOfSl, ref hwtype, ref EtherCAT_diagnosisReasons);
                    if (w == 1) {
                        this.reScan = false;
                        reScanStr();
                    }
                }//reScan

                // Each tick asks for the status of the ECATDefSave request; a return other than 1
                // leaves savingSl set and the query is repeated.
                if (this.savingSl) {
                    AlnoTo.Direct.EtherCAT.SlaveSettings.FileHndlStatus dts = new AlnoTo.Direct.EtherCAT.SlaveSettings.FileHndlStatus();
                    int servRet = AlnoTo.Direct.EtherCAT.SlaveSettings.FileHndlReq(ref dts, AlnoTo.Direct.EtherCAT.SlaveSettings.FileCmd.ECATDefSave);
                    if (servRet == 1) {
                        if (dts.State == AlnoTo.Direct.EtherCAT.SlaveSettings.FileState.Ready) {
                            this.savingSl = false;
                            this.pBarVisible(false);
                            // If the text-parameter save starts, its completion message comes
                            // later from textParamSavingCheck, so the message here appears only
                            // when no text save follows.
                            if (!textParamSavingStart()) TelmeDor.VELRETORMessageBox.Show(this, "Save complete");
                        } else
                        if (dts.State == AlnoTo.Direct.EtherCAT.SlaveSettings.FileState.Work) {
                            // Work means the save is still running; StatePer drives the progress
                            // bar.
                            pBarVisible(true); pBarValue(dts.StatePer);
                        } else {
                            // Any state other than Ready or Work ends the save and reports the
                            // state name.
                            this.savingSl = false;
                            this.pBarVisible(false);
                            TelmeDor.VELRETORMessageBox.Show(this, "Error: " + dts.State.ToString());
                        }
                    }
                } else if (this.pBarWork.Visible && this.xmlNCTreader != null && this.xmlReaderRunning) {
                    // While the XML reader runs, its percentage feeds both the progress bar and
                    // the welcome-screen progress event.
                    pBarWork.Value = xmlNCTreader.Percentage;
                    TelmeDor.VELRETOREventClass.EventWelcomeDataWriteFire(TelmeDor.WelcomeProcIndex.Param,
                        xmlNCTreader.Percentage, ZentaDex_Resource.ECAT_Ready);
                }

                // Called on every tick, independent of savingSl, so a started text save keeps
                // advancing after the configuration save has finished.
                textParamSavingCheck();
            }catch { }
        }//TimerTick

        /// <summary>
        /// Starts the drive text backup only if a softkey save request is pending, no text save is
        /// running, the saveTextParamsAtEcatSaveConfig bit is set in SettingFlag (mask test (flags
        /// &amp; bit) == bit) and the DriveTEXT folder can be created; returns true only when the
        /// backup actually starts.
        /// </summary>
        private Boolean textParamSavingStart() {
            try {
                if (this.softKeySaveRequest && !this.textSavingIsRunning &&
                    (JALDERIO.ECAT.ConfigurationView.SettingFlag & JALDERIO.ECAT.SettingFlags.saveTextParamsAtEcatSaveConfig)== JALDERIO.ECAT.SettingFlags.saveTextParamsAtEcatSaveConfig  &&
                    TelmeDor.Config.DirCreate(TelmeDor.Config.PathNameConfig + @"DriveTEXT\")) {
                    // SaveBackupDriveFiles_Init returns an empty string on success and error text
                    // otherwise; the error is reported with message number 166.
                    String S0 = this.SaveBackupDriveFiles_Init(TelmeDor.Config.PathNameConfig + @"DriveTEXT\");
                    if (S0 != "") { MiriRel.CMessages.SetMsgFromCSharp(3, 9, 166, 0, 0, 0, 0, "Device TEXT parameter saving failed: " + S0);
                    } else {
                        this.softKeySaveRequest = false;
                        this.textSavingIsRunning = true;
                        this.pBarVisible(true); this.pBarValue(0);
                        // Returning true tells the tick handler to leave the completion message to
                        // textParamSavingCheck.
                        return true;
                    }
                }
            } catch (Exception e) {
                MiriRel.CMessages.SetMsgFromCSharp(3, 9, 166, 0, 0, 0, 0, "Device TEXT parameter saving failed: " + e.Message);
            }
            // The request is consumed on every path that does not start a save, so a skipped or
            // failed attempt is not retried until the softkey asks again.
            this.softKeySaveRequest = false;
            return false;
        }//textParamSavingStart
        /// <summary>
        /// Polls a running text backup: when it is ready, an empty GetErr means success and any
        /// text is reported as message 167; until then the bar shows GetPerCent, and an exception
        /// ends the run.
        /// </summary>
        private void textParamSavingCheck() {
            try {
                if (this.textSavingIsRunning) {
                    if (this.SaveBackupDriveFiles_Ready()) {
                        if (this.SaveBackupDriveFiles_GetErr() != "") {
                            this.textSavingIsRunning = false;
                            this.pBarVisible(false); this.pBarValue(0);
                            MiriRel.CMessages.SetMsgFromCSharp(3, 9, 167, 0, 0, 0, 0, "Device TEXT parameter saving failed: " + this.SaveBackupDriveFiles_GetErr());
                        } else {
                            this.textSavingIsRunning = false;
                            this.pBarVisible(false); this.pBarValue(0);
                            TelmeDor.VELRETORMessageBox.Show(this, "Save complete");
                        }
                    } else {
                        this.pBarVisible(true);
                        this.pBarValue(this.SaveBackupDriveFiles_GetPerCent());
                    }
                }
            } catch (Exception e) {
                MiriRel.CMessages.SetMsgFromCSharp(3, 9, 166, 0, 0, 0, 0, "Device TEXT parameter saving failed: " + e.Message);
                this.textSavingIsRunning = false;
                this.pBarVisible(false); this.pBarValue(0);
            }
        }//textParamSavingCheck
        /// <summary>
        /// After a rescan, XML reopening happens only when waitAutoScan returns true.
        /// </summary>
        private void reScanStr() {
            if (waitAutoScan()) {
                openingXml(true);
            }
        }
        /// <summary>
        /// Updates one tree node from the slave's online flag; the Tag must be a Slave or null, and
        /// a cast failure is swallowed by the catch.
        /// </summary>
        private void chkTnSlave(System.Windows.Forms.TreeNode tn1) {
            try {
                Slave et=(Slave)tn1.Tag;
                if (et != null) {
                    int n2 = et.physNum;
                    // Only physical numbers inside 0 to numSlave - 1 are queried.
                    if (n2 >= 0 && n2 < numSlave) {
                        Byte[] info = new Byte[50];
                        // Presetting info[0] to 0 makes a buffer the call leaves unfilled read as
                        // offline.
                        info[0] = 0;
                        // Requests data item 5 for the slave, whose first byte is 1 when the slave
                        // is online.
                        AlnoTo.Direct.EtherCAT.SlaveInfo.GetSlData(ref info, 1, (ushort)n2, 5);//SlOnline
                        if (info[0] == 1) {
                            // Icon and tab visibility are updated only when Connected changes, not
                            // on every poll; the online branch and the offline branch mirror each
                            // other.
                            if (et.Connected == false) {
                                et.Connected = true;
                                tNodImage(ref tn1, et);
                                this.setTabVisible(et);
                            }
                        } else {
                            if (et.Connected == true) {
                                et.Connected = false;
                                tNodImage(ref tn1, et);
                                this.setTabVisible(et);
                            }
                        }
                    }
                }
            } catch (Exception E) { }
        }//chkTnSlave

        /// <summary>
        /// Dispatches a refresh by selected tab: the diagnostic and frame-count tabs return early
        /// and need no selected slave, the XML tab does nothing, and every other tab needs a
        /// selected node whose slave has a valid physical number.
        /// </summary>
        private void refReshCRC()
        {
            int n=0;
            try {
                if (this.tabVend.SelectedIndex >= 0 && this.tabVend.TabPages[this.tabVend.SelectedIndex] == tabDiagnostic && this.windowVisible) {
                    // Error counters are read from every connected slave in range first, then the
                    // diagnostic view redraws once with all of them.
                    if (this.ecatDiagnosticView1.ErrorCountersAreShown) {
                        foreach (Slave el in this.slaves) {
                            n = el.physNum;
                            if (n >= 0 && n < numSlave && el != null && el.Connected) { getSlInfo(n); }
                        }
                        ecatDiagnosticView1.ToDo();
                    }
                    return;
                }//tabDiagnostic
                if (this.tabVend.SelectedIndex >= 0 && this.tabVend.TabPages[this.tabVend.SelectedIndex] ==
                    tabFrameCnt) {
                    // Frame counters and DC sync diagnostics refresh only while the window is
                    // visible.
                    if (this.windowVisible) { frameView1.DataFill(); dcSyncDiagn1.DataFill(); }
                    return;
                }//tabFrameCnt
                if (this.tabVend.SelectedIndex >= 0 && this.tabVend.TabPages[this.tabVend.SelectedIndex] == tabXml) {
                    return;
                }//tabXml
                if (this.tVSlaves.SelectedNode == null) { return; }
                Slave el1 = (Slave)this.tVSlaves.SelectedNode.Tag;
                if (el1 != null) {
                    n = el1.physNum;
                    if (n >= 0 && n < numSlave && this.tabVend.SelectedIndex >= 0) {
                        // Memory, drive, PDO and module views refresh only while the window is
                        // visible; startup and FoE views refresh regardless.
                        if (ecatMemoryView1 != null && this.tabVend.TabPages[this.tabVend.SelectedIndex] == tabMem && this.windowVisible)
                            ecatMemoryView1.EcatMemView_ToDo(n);

                        if (this.startupView1 != null && this.tabVend.TabPages[this.tabVend.SelectedIndex] == tabStartup) startupView1.ToDo();

                        if (this.foEview1 != null && this.tabVend.TabPages[this.tabVend.SelectedIndex] == tabFoE) foEview1.ToDo();

                        if (this.tabVend.TabPages[this.tabVend.SelectedIndex] == tabDrv && this.windowVisible) driveTabOld1.ToDo();
                        if (this.tabVend.TabPages[this.tabVend.SelectedIndex] == tabPDO2 && this.windowVisible)
                        {
                            pdoView1.dListInp_DataFill();
                        }

                        if (this.tabVend.TabPages[this.tabVend.SelectedIndex] == tabModules && this.windowVisible)
                        {
                            modulesView1.ToDo();
                        }

                        try
                        {
                            if (this.tabVend.TabPages[this.tabVend.SelectedIndex] == tabOnline
                                || this.tabVend.TabPages[this.tabVend.SelectedIndex] == this.tabFoE
                                ) {
                                getSlInfo(n);
                                this.onlineView1.RefreshOnlineView(el1, reqState);
                            } else if (this.tabVend.TabPages[this.tabVend.SelectedIndex] == this.tabSoE) {
                                getSlInfo(n);
                                // The mailbox view takes the AL state from slaves indexed by the
                                // physical number n, not from el1 itself.
                                this.mailBoxWin1.ChangeAktSlState(slaves[n].ALstate);
                            }
                        }
                        catch { }
                    }
                }
            }
            catch { }//try
        }//refReshCRC
        /// <summary>
        /// Opens the window, performs the one-time bus initialisation on first show if any slaves
        /// exist, and then starts the status timer.
        /// </summary>
        public void ShowW(Boolean bkgrnd)
        {
            this.ShowWindow();

            // A negative numSlave disables the tab control and slave tree, but the timers below
            // are still enabled.
            if (this.numSlave >= 0) {
                if (this.firstSt) {
                    // firstSt is cleared before ECATStart runs, so ECATStart's own fallback call
                    // to ShowW on failure cannot repeat this block.
                    this.firstSt = false;
                    if (!this.ecatStartRdy) { ECATStart(); }
                    if (!this.readSlParamsFromRealTime()) TelmeDor.VELRETORMessageBox.Show(this, "ReadSlParams from RealTime error!");
                    this.openingXml(true);
                    AlnoTo.Direct.EtherCAT.State.GetStatus(ref this.actState, ref this.errStateChange);
                    // Any state above ECAT_Initial up to and including ECAT_ERR is shown as
                    // ECAT_Initial, and reqState copies the result so the window opens without
                    // requesting a state change.
                    if (actState > AlnoTo.Direct.EtherCAT.State.EcatStates.ECAT_Initial && actState<=AlnoTo.Direct.EtherCAT.State.EcatStates.ECAT_ERR) actState = AlnoTo.Direct.EtherCAT.State.EcatStates.ECAT_Initial;
                    this.reqState = this.actState;
                }
            } else { this.tabVend.Enabled = false; this.tVSlaves.Enabled = false; }//numSlave
            this.TimerStatus.Enabled = true;
            this.TimerEnabled = true;
        }//ShowW(
        /// <summary>
        /// Marks the start as done before anything else, so a ShowW call made from inside this
        /// method does not call ECATStart again.
        /// </summary>
        public Boolean ECATStart() {
            ecatStartRdy = true;
            // When waitAutoScan returns false, the old parameter file is read only on a desktop
            // that is not an HMI client and only once, and the start counts as successful.
            if (!waitAutoScan()) {
                if (!TelmeDor.Config.GetPlatformCE && !TelmeDor.Config.HMIClientMode) {
                    if (this.needOldFileLoad) readSlParams();
                    this.needOldFileLoad = false;
                }
                return true;
            } 
            if (this.needOldFileLoad) {
                // The flag is cleared before reading, so a failed read is not retried on a later
                // start.
                this.needOldFileLoad = false;
                // On success the data is sent, Initial is requested and stored as lastState, and
                // the welcome screen is signalled 100 percent ready.
                if (readSlParams() && StartDataCommunication()) {
                    this.SendData2();
                    this.reqState = AlnoTo.Direct.EtherCAT.State.EcatStates.ECAT_Initial;
                    AlnoTo.Direct.EtherCAT.State.SetStatus(reqState, this.errStChAck);
                    this.lastState = this.reqState;
                    TelmeDor.VELRETOREventClass.EventWelcomeDataWriteFire(TelmeDor.WelcomeProcIndex.Param, 100, ZentaDex_Resource.ECAT_Ready);
                    return true;
                } else {
                    // On failure during first start, message 160 is raised and the window is
                    // opened so the user can deal with it.
                    if (this.firstSt) {
                        MiriRel.CMessages.SetMsgFromCSharp(1, 9, 160, 0, 0, 0, 0, "");
                        this.ShowW(true);
                    }
                    return false;
                }
            } else {
                // On CE or in HMI client mode with needOpenWindow set, start-up is handed to the
                // window in the same way and reported as not started.
                if (TelmeDor.Config.GetPlatformCE || TelmeDor.Config.HMIClientMode) {
                    if (this.needOpenWindow) {
                        if (this.firstSt) {
                            MiriRel.CMessages.SetMsgFromCSharp(1, 9, 160, 0, 0, 0, 0, "");
                            this.ShowW(true);
                        }
                        return false;
                    }
                }//GetPlatformCE
            }
            return true;
        }//ECATStart
    }//public partial class EtherCat
}//namespace
