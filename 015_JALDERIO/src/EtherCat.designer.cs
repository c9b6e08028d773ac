namespace JALDERIO
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Windows.Forms;
    using CalraDor;
    using TelmeDor;
    using MiriRel;
    using GalveNia;
    using global::JALDERIO.ECAT;

    public partial class EtherCat : TouchForm
    {
        private static EtherCat.MailBoxDelegate _mailBoxEvent;
        private System.Windows.Forms.Timer TimerDataRef;
        private System.Windows.Forms.Timer TimerMailBox;
        private System.Windows.Forms.Timer TimerStatus;
        private int numSlave;
        private AlnoTo.Direct.EtherCAT.State.HwTypes hwtype;
        private bool firstSettingOk;
        private bool msgSetNeed;
        private ECATWork ecatWork_Window;
        private AlnoTo.Direct.EtherCAT.SlaveInfo.sSlaveInfo[] slave;
        private ImageList imL;
        private bool treeV_edit;
        private bool restart;
        private bool reScan;
        private bool savingSl;
        private bool softKeySaveRequest;
        private bool textSavingIsRunning;
        private bool slComReCalcEn;
        private bool xmlReaderRunning;
        private List<EtherCATInfo> slData;
        private bool errStateChange;
        private bool errStChAck;
        private System.Threading.Thread openThread;
        private bool windowVisible;
        private System.Threading.Thread backupThread;
        private volatile bool backupIsRunning;
        private string backupErrString;
        private string backupDirectory;
        private int globalBarValue;
        private bool clearInitErrorEvent;
        private NCData ncdatas;
        private BindingSource bsData;
        private List<Vendor> vendors;
        private int currentstat;
        private bool mchon;
        private EcatXMLReader xmlNCTreader;
        private bool xmlErrorOccurred;
        private ParamCompare confViewWin;
        private bool needOldFileLoad;
        private bool needOpenWindow;
        private bool ecatStartRdy;
        private bool setTabVisibleActive;
        private int skipCounter;
        private bool bOnlySim;
        private bool commentRead;
        private DriveWizard.DriveWizardWindow dwWin;
        private bool copyActive;
        private Slave settingSourceSlave;
        private List<tModule> Modules;
        private IContainer components = null;
        private TreeView tVSlaves;
        private ImageList imageList1;
        private TouchSplitter splitter1;
        private VelretorMenuItem menuSave;
        private VelretorMenuItem menuLoad;
        private VelretorMenuItem menuSet;
        private VelretorMenuItem menuViewConfig;
        private VelretorMenuItem menu9;
        private ProgressBar pBarWork;
        private VelretorMenuItem menuAutoScan;
        private VelretorMenuItem menu_Restart;
        private VelretorMenuItem menu_Authorize;
        private VelretorMenuItem menuXmlImport;
        private TabControl tabVend;
        private TabPage tabVendor;
        private TabPage tabSetNct;
        private SettingNCTView settingNCTView1;
        private TabPage tabMem;
        private EcatMemoryView ecatMemoryView1;
        private TabPage tabPDO2;
        private PDOView pdoView1;
        private TabPage tabDrv;
        private TabPage tabOnline;
        private TabPage tabAnalog;
        private TabPage tabTopology;
        private TabPage tabSoE;
        private MailBoxWin mailBoxWin1;
        private TabPage tabFoE;
        private FoEview foEview1;
        private TabPage tabEoE;
        private EoEview eoEview1;
        private TabPage tabFrameCnt;
        private FrameView frameView1;
        private DCSyncDiagn dcSyncDiagn1;
        private TouchSplitter splitter3;
        private TabPage tabEmulEthernet;
        private EmulEthView emulEthView;
        private TabPage tabUnSet;
        private SetUnknow setUnknow1;
        private TabPage tabDC;
        private VELRETORPanel nctPanel1;
        private TabPage tabEeprom;
        private EcatEepromHexView ecatEepromView1;
        private TabPage tabPDOSet;
        private PDOSettingsView pdoSettingsView1;
        private TabPage tabStartup;
        private StartupView startupView1;
        private TabPage tabDictionary;
        private DictionaryView dictionaryView1;
        private TabPage tabTimeouts;
        private TimeoutView timeoutView1;
        private DCSyncView dcSyncView1;
        private TabPage tabModules;
        private ModulesView modulesView1;
        private TabPage tabDiagnostic;
        private TabPage tabComment;
        private CommentView commentView1;
        private TabPage tabBalance;
        private BalanceView balanceView1;
        private OnlineView onlineView1;
        private TabPage tabXml;
        private XmlSettingsView xmlSettingsView1;
        private DriveTabOld driveTabOld1;
        private EcatDiagnosticView ecatDiagnosticView1;
        private VendorView vendorView1;
        private TopologyView topologyView1;
        private AnalogTempView analogTempView1;

        private int sizeTVBMP = 16;
        private bool firstSt = true;
        private AlnoTo.Direct.EtherCAT.State.EcatStates reqState = AlnoTo.Direct.EtherCAT.State.EcatStates.ECAT_Initial;
        private AlnoTo.Direct.EtherCAT.State.EcatStates actState = AlnoTo.Direct.EtherCAT.State.EcatStates.ECAT_Initial;
        private AlnoTo.Direct.EtherCAT.State.EcatStates lastState = AlnoTo.Direct.EtherCAT.State.EcatStates.ECAT_Initial;
        private AlnoTo.Direct.EtherCAT.State.EcatStates prevState = AlnoTo.Direct.EtherCAT.State.EcatStates.ECAT_Initial;
        private DataTable ncData = new DataTable("NC-Data");
        private List<Slave> slaves = new List<Slave>();
        private uint logOut = 16777216u;
        private uint logIn = 33554432u;
        private bool unconfSaveWarning = true;
        private bool showMachOnWarning = true;
        private bool deviceSwapCheckActive = true;

        public static event EtherCat.MailBoxDelegate EventMailBox
        {
            add
            {
                _mailBoxEvent += value;
            }
            remove
            {
                _mailBoxEvent -= value;
            }
        }

        #region Initialisierung

        public EtherCat()
        {
            ZentaDex_Resource.Culture = TelmeDor.Language.Culture;
            this.ChannelIndex = -1;
            InitializeComponent();
            SetMultiChannel = false;
            MultiChannel = false;

            // Fenster erzeugen; Grundliche Einstellung folgen.
            this.Text = "EtherCAT";
            if (AlnoTo.Direct.Config.NCT300Mode)
            {
                AutoDrawCaption = false;
            }
            else
            {
                AutoDrawCaption = true;
            }
            Comment = TelmeDor.Config.PathECATXml;
            this.Caption = "EtherCAT > " + Comment;
            ncDataInv();
            if (!TelmeDor.Config.GetPlatformCE && !TelmeDor.Config.HMIClientMode && !AlnoTo.Direct.Config.NCT300Mode && !TelmeDor.Config.GetDebug)
            {
                bOnlySim = true;
            }
            sizeTVBMP = EcatXMLReader.sizeTVBMP;
            ncdatas = new NCData();

            startupView1.SetParentForm(this);
            ecatEepromView1.SetParentForm(this);
            xmlSettingsView1.SetParentForm(this);
            analogTempView1.SetParentForm(this);
            driveTabOld1.SetEcatReference(this);
            onlineView1.stInitReqEvent = new OnlineView.VoidVoidFunctionDelegate(this.nctB_Init_Click);
            onlineView1.stPreOpReqEvent = new OnlineView.VoidVoidFunctionDelegate(this.nctB_PreOp_Click);
            onlineView1.stSafeOpReqEvent = new OnlineView.VoidVoidFunctionDelegate(this.nctB_SafeOp_Click);
            onlineView1.stOpReqEvent = new OnlineView.VoidVoidFunctionDelegate(this.nctB_Op_Click);
            onlineView1.stBootReqEvent = new OnlineView.VoidVoidFunctionDelegate(this.nctB_Boot_Click);
            onlineView1.stErrClearReqEvent = new OnlineView.VoidVoidFunctionDelegate(this.nctB_Res_Click);

            menuXmlImport.Text = ZentaDex_Resource.XML_MENU_IMPORT;

            menuViewConfig.Text = ZentaDex_Resource.ECAT_CONFVIEW_PARAMCOMPARE;
            //Form
            // MenüPunkte
            menuLoad.Text = ZentaDex_Resource.Form_menuLoad; //"Laden";
            menuSave.Text = ZentaDex_Resource.Form_menuSave; //"Speichern";
            menuSet.Text = ZentaDex_Resource.Form_menuSet; //"Set-File laden";
            menuAutoScan.Text = ZentaDex_Resource.Form_menuAutoScan; //"Automatischer XML-Import";
            menu_Restart.Text = ZentaDex_Resource.Form_menuRestart; //"Neu einlesen"
            menu_Authorize.Text = ZentaDex_Resource.Form_menuAuthorize;

            // TabPage
            tabVendor.Text = ZentaDex_Resource.Form_tabVendor_Text; //"Ethercat - Vendor"
            tabPDOSet.Text = ZentaDex_Resource.ECAT_PDO_SETTINGS;
            tabComment.Text = ZentaDex_Resource.COMMENT;
            TimerEnabled = false;
            TimerInterval = 100;
            TimerTick += this.EtherCat_TimerTick;

            slData = new List<EtherCATInfo>();

            SetMyFormStyle();

            this.TimerDataRef = new System.Windows.Forms.Timer();
            this.TimerDataRef.Enabled = false;
            this.TimerDataRef.Interval = 100;
            this.TimerDataRef.Tick += new System.EventHandler(this.TimerDataRef_Tick);
            // TimerMailBox
            this.TimerMailBox = new System.Windows.Forms.Timer();
            this.TimerMailBox.Enabled = false;
            this.TimerMailBox.Interval = 20;/* Frequenz ~ 50Hz ist zu gross */
            this.TimerMailBox.Tick += new System.EventHandler(this.TimerMailBox_Tick);
            // TimerStatus
            this.TimerStatus = new System.Windows.Forms.Timer();
            this.TimerStatus.Enabled = false;
            this.TimerStatus.Interval = 200;
            this.TimerStatus.Tick += new System.EventHandler(this.TimerStatus_Tick);

            ServiceWindow = true;
            commentRead = false;
            GetSetRegistry.EventUserNameChange += new GetSetRegistry.EventUserNameChangeDelegate(GetSetRegistry_EventUserNameChange);

            settingNCTView1.EventSettingChanged += new SettingNCTView.SettingChangedDelegate(settingChanged_EventSettingChanged);
            setUnknow1.EventSettingChanged += new SetUnknow.SettingChangedDelegate(settingChanged_EventSettingChanged);

            mailBoxWin1.SetDisEnaMenuFunc(softkeyMenuEnable, softkeyMenuDisable);
            startupView1.SetDisEnaMenuFunc(softkeyMenuEnable, softkeyMenuDisable);

            windowVisible = true;
            HideEventTick += this.EtherCat_HideEventTick;
            clearInitErrorEvent = false;
            ecatWork_Window = new ECATWork();
            AlnoTo.EtherCAT.MailBox.Init();
            vendorView1.SetSecurityLevel = security;
        }

        void settingChanged_EventSettingChanged()
        {
            TreeNode node = this.tVSlaves.SelectedNode;
            Slave sl = (Slave)this.tVSlaves.SelectedNode.Tag;
            if (sl != null)
            {
                this.tNodImage(ref node, sl);
            }
        }
        #endregion Initialisierung

        #region "Mouse Wheel-Event"
        /// <summary>
        /// Mouse Wheel-Event
        /// </summary>
        /// <param name="e">Event-Parameter</param>
        /// <param name="Clicks">Clicks</param>
        /// <param name="Delta">Delta-Wert</param>
        public override void MouseWheelEvent(MouseEventArgs e, int Clicks, int Delta)
        {
            base.MouseWheelEvent(e, Clicks, Delta);
        }
        #endregion  "Mouse Wheel-Event"

        #region "DisposeAll"
        protected override void DisposeAll()
        {
            this.TimerDataRef.Dispose();
            this.TimerMailBox.Dispose();
            this.TimerStatus.Dispose();
            if (ecatEepromView1 != null && !ecatEepromView1.IsDisposed)
            {
                ecatEepromView1.StopThread();
            }
            if (driveTabOld1 != null)
            {
                driveTabOld1.DisposeTimer();
            }
            if (slData != null)
            {
                this.slData.Clear();
            }
            if (ecatWork_Window != null)
            {
                this.ecatWork_Window.Dispose();
            }
            ecatWork_Window = null;
            if (imL != null)
            {
                this.imL.Dispose();
            }
            if (vendors != null)
            {
                vendors.Clear();
            }
            if (slaves != null)
            {
                foreach (Slave s in slaves)
                {
                    s.Close();
                }
                slaves.Clear();
            }
            if (bsData != null)
            {
                bsData.Dispose();
            }
            if (ncData != null)
            {
                ncData.Dispose();
            }
            AlnoTo.EtherCAT.MailBox.Close();
            base.DisposeAll();
        }
        #endregion "DisposeAll"

        #region "OnClosed"
        /// <summary>
        /// Fenster schließen
        /// Freigabe der Ressourcen
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnClosed(EventArgs e)
        {
            GetSetRegistry.EventUserNameChange -= new GetSetRegistry.EventUserNameChangeDelegate(GetSetRegistry_EventUserNameChange);
            mailBoxWin1.MailBox_Stop();
            if (ecatWork_Window.Opened)
            {
                ecatWork_Window.Close();
            }
            base.OnClosed(e);
        }
        #endregion "OnClosed"

        #region "OnClosing"
        /// <summary>
        /// Fenster schließen
        /// </summary>
        /// <param name="e">CancelEventArgs</param>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (!CloseReally)
            {
                DeviceSaveCheck();
            }
            softkeyMenuEnable();
            base.OnClosing(e);
        }
        #endregion "OnClosing"

        #region "OnResize"
        /// <summary>
        /// Event on resizing panel window.
        /// </summary>
        /// <param name="e">Parameter of ResizeArgs.</param>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (Activ)
            {
                if (splitter1.Left < 0 && tVSlaves.Width == 0)
                {
                    tabVend.Width = ClientPanel.Width - 20 - splitter1.Width;
                }
            }
        }
        #endregion "OnResize"

        #region "DeviceSaveCheck"
        private void DeviceSaveCheck()
        {
            if ((ConfigurationView.SettingFlag & SettingFlags.askSaveIfEcatSettingsChanged) == SettingFlags.askSaveIfEcatSettingsChanged)
            {
                try
                {
                    foreach (Slave sl in slaves)
                    {
                        if (!sl.savedSuccesfully)
                        {
                            if (VELRETORMessageBox.Show(this, ZentaDex_Resource.PAR_MSG_DEVSETTINGSCHANGED + "\r\n" + ZentaDex_Resource.SOE_MSG_DOYOUWANTTOSAVE, CommonText.TextWarning, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button1) == VELRETORDialogResult.Yes)
                            {
                                if (SaveSlaveSettings(false))
                                {
                                    foreach (Slave sl2 in slaves)
                                    {
                                        sl2.savedSuccesfully = true;
                                    }
                                }
                            }
                            else
                            {
                                foreach (Slave sl3 in slaves)
                                {
                                    sl3.savedSuccesfully = true;
                                }
                            }
                            break; //foreach
                        }
                    }
                }
                catch
                {
                    VELRETORMessageBox.Show(this, ZentaDex_Resource.SOE_ERR_SAVEFAILED + "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0BD");
                }
            }
        }
        #endregion "DeviceSaveCheck"

        #region " GetSetRegistry_EventUserNameChange"
        /// <summary>
        /// Security-Level ändern
        /// </summary>
        private int security = CUser.CurrentUser.Permissions;
        void GetSetRegistry_EventUserNameChange(string username, int permissions)
        {
            this.security = permissions;
            vendorView1.SetSecurityLevel = permissions;
        }
        #endregion " GetSetRegistry_EventUserNameChange"

        #region Reload

        #region "TimerStatus_Tick"
        /// <summary>
        /// Timer um Status abzufragen
        /// </summary>
        /// <param name="sender">Timer-Handle.</param>
        /// <param name="e">EventArgs.</param>
        void TimerStatus_Tick(Object sender, EventArgs e)
        {
            AlnoTo.Direct.EtherCAT.State.GetStatus(ref actState, ref errStateChange);
            if (actState > AlnoTo.Direct.EtherCAT.State.EcatStates.ECAT_Op && actState <= AlnoTo.Direct.EtherCAT.State.EcatStates.ECAT_Ready)
            {
                actState = AlnoTo.Direct.EtherCAT.State.EcatStates.ECAT_Op;
            }

            if (prevState != actState && tVSlaves.SelectedNode != null &&
                tabVend.TabPages != null &&
                tVSlaves.SelectedNode.Tag != null &&
                (actState >= AlnoTo.Direct.EtherCAT.State.EcatStates.ECAT_SafeOp) ^
                tabVend.TabPages.Contains(tabPDO2))
            {
                setTabVisible((Slave)tVSlaves.SelectedNode.Tag);
            }

            if (prevState != actState && prevState == AlnoTo.Direct.EtherCAT.State.EcatStates.ECAT_PreRdy && reqState == AlnoTo.Direct.EtherCAT.State.EcatStates.ECAT_Initial)
            {
                StartDataCommunication();
            }

            if (menuSet.Checked)
            {
                if (actState == AlnoTo.Direct.EtherCAT.State.EcatStates.ECAT_Op || actState == AlnoTo.Direct.EtherCAT.State.EcatStates.ECAT_ERR)
                {
                    menuSet.Checked = false;
                    if (softkeyForm != null && Activ)
                    {
                        softkeyForm.softkey.ChangeText();
                    }
                }
            }
            if (menuAutoScan.Checked)
            {
                if (!xmlReaderRunning && actState >= AlnoTo.Direct.EtherCAT.State.EcatStates.ECAT_Initial || actState == AlnoTo.Direct.EtherCAT.State.EcatStates.ECAT_ERR)
                {
                    menuAutoScan.Checked = false;
                    if (softkeyForm != null && Activ)
                    {
                        softkeyForm.softkey.ChangeText();
                    }
                }
            }

            // Meldung setzen falls erste Einstellungen im vorOP-Mode
            if (firstSettingOk && actState == AlnoTo.Direct.EtherCAT.State.EcatStates.ECAT_PreOp)
            {
                if (!msgSetNeed)
                {
                    CMessages.SetMsgFromCSharp(1, 9, 161, 0, 0, 0, 0, "");
                    msgSetNeed = true;
                }
            }
            else
            {
                if (msgSetNeed)
                {
                    CMessages.ClearMessageBin(-1, "00916100", true);
                    msgSetNeed = false;
                }
            }

            if (foEview1 != null && foEview1.RequestedStateFoE != AlnoTo.Direct.EtherCAT.State.EcatStates.ECAT_Ready)
            {
                reqState = foEview1.RequestedStateFoE;
                if (reqState == AlnoTo.Direct.EtherCAT.State.EcatStates.ECAT_PreRdy &&
                    tVSlaves.SelectedNode != tVSlaves.Nodes[0])
                {
                    AlnoTo.Direct.EtherCAT.SlaveSettings.SetSlaveMode(((Slave)tVSlaves.SelectedNode.Tag).physNum, 4);
                }
            }
            if (mailBoxWin1 != null && mailBoxWin1.PreOpRequest())
            {
                reqState = AlnoTo.Direct.EtherCAT.State.EcatStates.ECAT_PreOp;
            }

            MailBoxEnable();
            if (actState == reqState && reqState == lastState)
            {
                errStChAck = false;
                if (actState == AlnoTo.Direct.EtherCAT.State.EcatStates.ECAT_Op)
                {
                    if (ecatWork_Window.Opened)
                    {
                        ecatWork_Window.Close();
                    }
                }
                else
                {
                    if (!ecatWork_Window.CancelFunction)
                    {
                        foreach (Slave SL in slaves)
                        {
                            if (SL.Connected)
                            {
                                getSlInfo(SL.physNum);
                                ecatWork_Window.dList_Text_Fill(SL, SL.physNum, SL.type.ToString(), SL.GetStatusStr(), SL.GetStatusPercent());
                            }
                        }
                        ecatWork_Window.dList_Text_Refresh();
                    }
                }
                if (restart)
                {
                    reqState = AlnoTo.Direct.EtherCAT.State.EcatStates.ECAT_Op;
                    restart = false;
                    errStChAck = true;
                }
            }
            else
            {
                if (actState >= AlnoTo.Direct.EtherCAT.State.EcatStates.ECAT_Initial && reqState != lastState)
                {
                    bool allInReqState = true;
                    AlnoTo.Direct.EtherCAT.State.EcatStates compareState = reqState;
                    if (reqState > actState)
                    {
                        compareState = (AlnoTo.Direct.EtherCAT.State.EcatStates)(actState + 1);
                        if (compareState == AlnoTo.Direct.EtherCAT.State.EcatStates.ECAT_PreRdy && compareState != reqState)
                        {
                            compareState = (AlnoTo.Direct.EtherCAT.State.EcatStates)(compareState + 1);
                        }
                    }

                    foreach (Slave SL in slaves)
                    {
                        if (SL.Connected)
                        {
                            getSlInfo(SL.physNum);
                            int percent = SL.GetStatusPercent();
                            if (percent != 100)
                            {
                                allInReqState = false;
                            }
                            ecatWork_Window.dList_Text_Fill(SL, SL.physNum, SL.type.ToString(), SL.GetStatusStr(), percent);
                        }
                    }
                    ecatWork_Window.dList_Text_Refresh();

                    if (allInReqState)
                    {
                        AlnoTo.Direct.EtherCAT.State.SetStatus(compareState, errStChAck);
                        lastState = compareState;
                    }
                    else
                    {
                        if (!ecatWork_Window.CancelFunction)
                        {
                            ecatWork_Window.softkeyForm = this.softkeyForm;
                            if (!ecatWork_Window.Visible)
                            {
                                ecatWork_Window.ShowWindow();
                            }
                        }
                    }
                }
            }

            if (clearInitErrorEvent)
            {
                if (CMessages.MessageListByNumber.ContainsKey("00810200"))
                {
                    CMessages.ClearMessageBin(-1, "00810200", true);
                }
                if (CMessages.MessageListByNumber.ContainsKey("00811400"))
                {
                    CMessages.ClearMessageBin(-1, "00811400", true);
                }
                clearInitErrorEvent = false;
            }

            // Vendor aktuallisieren
            if (!menuAutoScan.Checked && !menuSet.Checked)
            {
                vendorView1.ToDo();
                checkInvalidIDNLists();
                checkDriveConfigurationError();
            }
            prevState = actState;
        }

        private void MailBoxEnable()
        {
            if (actState >= AlnoTo.Direct.EtherCAT.State.EcatStates.ECAT_PreOp)
            {
                if (actState >= AlnoTo.Direct.EtherCAT.State.EcatStates.ECAT_PreOp)
                {
                    TimerMailBox.Enabled = true;
                }
                else
                {
                    TimerMailBox.Enabled = false;
                }
            }
            else
            {
                TimerDataRef.Enabled = false;
                TimerMailBox.Enabled = false;
            }
        }

        private int skipCounter2 = 5;
        private void checkDriveConfigurationError()
        {
            try
            {
                skipCounter2++;
                if (skipCounter2 <= 10)
                {
                    return;
                }
                skipCounter2 = 0;
                foreach (Slave slv in slaves)
                {
                    if (slv.Connected && !slv.Deleted)
                    {
                        if ((slv.ALstate & tALStatus.AllStates) == tALStatus.PreOp ||
                            (slv.ALstate & tALStatus.AllStates) == tALStatus.SafeOp)
                        {
                            if ((slv.mailProt & MailProt.SOE) == MailProt.SOE &&
                                (slv.ALStCode & (tALStCode)0x025F) == (tALStCode)0x025F)
                            {

                                int num = 917100 + (slv.physNum + 1);
                                string nuStr = num.ToString().PadLeft(8, '0');
                                string gName = getAxisMapping(slv);
                                if (gName == "")
                                {
                                    num = slv.physNum + 1;
                                    gName = num.ToString();
                                }
                                if (!CMessages.MessageListByNumber.ContainsKey(nuStr))
                                {
                                    CMessages.SetMsgFromCSharp(3, 9, 171, slv.physNum + 1, 0, 0, 0, ZentaDex_Resource.DRIVE + " (" + gName + ")");
                                }
                            }
                        }
                    }
                }
            }
            catch { }
        }

        private void checkInvalidIDNLists()
        {
            skipCounter++;
            if (skipCounter <= 10)
            {
                return;
            }
            skipCounter = 0;
            try
            {
                tSoEParam reqP = null, maxP = null;
                foreach (Slave slv in slaves)
                {
                    if (slv.Connected && !slv.Deleted)
                    {
                        if ((slv.ALstate & tALStatus.AllStates) == tALStatus.PreOp ||
                            (slv.ALstate & tALStatus.AllStates) == tALStatus.SafeOp)
                        {
                            if ((slv.mailProt & MailProt.SOE) == MailProt.SOE &&
                                slv.ALStCode == tALStCode.ErrorSOE &&
                                slv.mailSoE != null &&
                                !slv.mailSoE.getBusyFlag() && slv.mailSoE.IsListRdy())
                            {
                                for (byte ch = 0; ch < 8; ch++)
                                {
                                    if (slv.mailSoE.GetSoEPar((ushort)21, ch, ref reqP))
                                    {
                                        int num = 916900 + (slv.physNum + 1);
                                        string nuStr = num.ToString().PadLeft(8, '0');
                                        if (!CMessages.MessageListByNumber.ContainsKey(nuStr))
                                        {
                                            if ((reqP.AttrRdy & attrReq.Attribute) == attrReq.Attribute)
                                            {
                                                if ((reqP.AttrRdy & attrReq.Value) == attrReq.Value &&
                                                    reqP.GetData() != null && reqP.GetData().Count > 0)
                                                {
                                                    string gName = getAxisMapping(slv);
                                                    if (gName == "")
                                                    {
                                                        num = slv.physNum + 1;
                                                        gName = num.ToString();
                                                    }
                                                    CMessages.SetMsgFromCSharp(3, 9, 169, slv.physNum + 1, 0, 0, 0, ZentaDex_Resource.DRIVE + " (" + gName + ")" + (slv.xmlSoEChannel > 1 ? " /Ch: " + ((char)('A' + ch)) + "/ " : " "));
                                                }
                                                slv.mailSoE.NewAskReq((ushort)21, ch, attrReq.Value, false);
                                            }
                                            else
                                            {
                                                slv.mailSoE.NewAskReq((ushort)21, ch, attrReq.Attribute, false);
                                            }
                                        }
                                    }
                                    if (slv.mailSoE.GetSoEPar((ushort)22, ch, ref maxP))
                                    {
                                        int num = 916900 + slv.physNum + 1;
                                        string nuStr = num.ToString().PadLeft(8, '0');
                                        if (!CMessages.MessageListByNumber.ContainsKey(nuStr))
                                        {
                                            if ((maxP.AttrRdy & attrReq.Attribute) == attrReq.Attribute)
                                            {
                                                if ((maxP.AttrRdy & attrReq.Value) == attrReq.Value &&
                                                    maxP.GetData() != null && maxP.GetData().Count > 0)
                                                {
                                                    string gName = getAxisMapping(slv);
                                                    if (gName == "")
                                                    {
                                                        num = slv.physNum + 1;
                                                        gName = num.ToString();
                                                    }
                                                    CMessages.SetMsgFromCSharp(3, 9, 169, slv.physNum + 1, 0, 0, 0, ZentaDex_Resource.DRIVE + " (" + gName + ")" + (slv.xmlSoEChannel > 1 ? " /Ch: " + ((char)('A' + ch)) + "/ " : " "));
                                                }
                                                slv.mailSoE.NewAskReq((ushort)22, ch, attrReq.Value, false);
                                            }
                                            else
                                            {
                                                slv.mailSoE.NewAskReq((ushort)22, ch, attrReq.Attribute, false);
                                            }
                                        }
                                    }
                                }// for
                            }
                        }
                    }
                }
            }
            catch { }
        }

        private string getAxisMapping(Slave iSl)
        {
            try
            {
                string gName = "";
                if (tVSlaves.Nodes != null && tVSlaves.Nodes.Count > 0)
                {
                    foreach (TreeNode nod in tVSlaves.Nodes)
                    {
                        if ((Slave)nod.Tag == iSl)
                        {
                            gName = nod.Text;
                            break;
                        }
                        if (nod.Nodes != null && nod.Nodes.Count > 0)
                        {
                            foreach (TreeNode snod in nod.Nodes)
                            {
                                if ((Slave)snod.Tag == iSl)
                                {
                                    gName = snod.Text;
                                    break;
                                }
                            }
                        }
                        if (gName != "")
                        {
                            break;
                        }
                    }

                    int p1, p2;
                    p1 = gName.IndexOf('/', 0);
                    p2 = gName.IndexOf('/', p1 + 1);
                    gName = gName.Substring(p1 + 1, p2 - p1 - 1);
                }
                return gName;
            }
            catch { return ""; }
        }
        #endregion "TimerStatus_Tick"

        #region "TimerMailBox_Tick"
        /// <summary>
        /// Timer um Mailbox-Nachrichten auszuwerten.
        /// </summary>
        /// <param name="sender">Timer-Handle.</param>
        /// <param name="e">EventArgs.</param>
        void TimerMailBox_Tick(Object sender, EventArgs e)
        {
            try
            {
                if (EtherCat._mailBoxEvent != null)
                {
                    EtherCat._mailBoxEvent();
                }
                // analog sens. box update.
                AnalogSensMailbox();
            }
            catch { }
        }

        private void AnalogSensMailbox()
        {
            if (tVSlaves.Nodes.Count > 0 && tVSlaves.SelectedNode != tVSlaves.Nodes[0] &&
                tabVend.TabPages[tabVend.SelectedIndex] == tabAnalog)
            {
                analogTempView1.ToDo();    // mailbox soe
                return;
            }
            if (analogTempView1.SaveIsRunning)
            {
                analogTempView1.ToDo();    // mailbox soe
            }
        }
        #endregion "TimerMailBox_Tick"
        #endregion

        #region " Hide&Show"
        /// <summary>
        /// Event for Fenster-Flag deaktiv setzen.
        /// </summary>
        /// <param name="sender">Object-Handle.</param>
        /// <param name="e">EventArgs.</param>
        void EtherCat_HideEventTick(Object sender, EventArgs e)
        {
            windowVisible = false;
        }

        /// <summary>
        /// Fenster anzeigen.
        /// </summary>
        public override void ShowWindow()
        {
            windowVisible = true;
            base.ShowWindow();
        }
        #endregion " Hide&Show"

        #region "TimerDataRef_Tick"
        /// <summary>
        /// Event für Timer Data_Ref.
        /// </summary>
        /// <param name="sender">Object-Handle.</param>
        /// <param name="e">EventArgs.</param>
        void TimerDataRef_Tick(Object sender, EventArgs e)
        {
            refReshCRC();
        }   //TimerDataRef_Tick()
        #endregion "TimerDataRef_Tick"

        #region " ResizeControls"
        public override void DoResizeControls()
        {
        }

        public override void SetFormStyle()
        {
            base.SetFormStyle();
            SetMyFormStyle();
        }
        #endregion " ResizeControls"

    }
}
