namespace JALDERIO
{
    using AlnoTo;
    using CalraDor;
    using TelmeDor;
	using System;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Drawing;
	using System.Windows.Forms;
    
	public partial class EtherCat : TouchForm
	{
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JALDERIO.EtherCat));
            this.tVSlaves = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.splitter1 = new TelmeDor.TouchSplitter();
            this.menuSave = new TelmeDor.VelretorMenuItem();
            this.menuLoad = new TelmeDor.VelretorMenuItem();
            this.menuSet = new TelmeDor.VelretorMenuItem();
            this.menuViewConfig = new TelmeDor.VelretorMenuItem();
            this.menu9 = new TelmeDor.VelretorMenuItem();
            this.pBarWork = new System.Windows.Forms.ProgressBar();
            this.menuAutoScan = new TelmeDor.VelretorMenuItem();
            this.menu_Restart = new TelmeDor.VelretorMenuItem();
            this.menu_Authorize = new TelmeDor.VelretorMenuItem();
            this.menuXmlImport = new TelmeDor.VelretorMenuItem();
            this.tabStartup = new System.Windows.Forms.TabPage();
            this.startupView1 = new StartupView();
            this.tabPDOSet = new System.Windows.Forms.TabPage();
            this.pdoSettingsView1 = new JALDERIO.ECAT.PDOSettingsView();
            this.tabEeprom = new System.Windows.Forms.TabPage();
            this.ecatEepromView1 = new JALDERIO.ECAT.EcatEepromHexView();
            this.tabDC = new System.Windows.Forms.TabPage();
            this.nctPanel1 = new TelmeDor.VELRETORPanel(this.components);
            this.dcSyncView1 = new JALDERIO.ECAT.DCSyncView();
            this.tabUnSet = new System.Windows.Forms.TabPage();
            this.setUnknow1 = new SetUnknow();
            this.tabFrameCnt = new System.Windows.Forms.TabPage();
            this.frameView1 = new FrameView();
            this.splitter3 = new TelmeDor.TouchSplitter();
            this.dcSyncDiagn1 = new JALDERIO.ECAT.DCSyncDiagn();
            this.tabEmulEthernet = new System.Windows.Forms.TabPage();
            this.emulEthView = new JALDERIO.ECAT.EmulEthView();
            this.tabFoE = new System.Windows.Forms.TabPage();
            this.foEview1 = new FoEview();
            this.tabEoE = new System.Windows.Forms.TabPage();
            this.eoEview1 = new EoEview();
            this.tabSoE = new System.Windows.Forms.TabPage();
            this.mailBoxWin1 = new MailBoxWin();
            this.tabTopology = new System.Windows.Forms.TabPage();
            this.topologyView1 = new JALDERIO.ECAT.TopologyView();
            this.tabAnalog = new System.Windows.Forms.TabPage();
            this.analogTempView1 = new JALDERIO.ECAT.AnalogTempView();
            this.tabOnline = new System.Windows.Forms.TabPage();
            this.onlineView1 = new JALDERIO.ECAT.OnlineView();
            this.tabDrv = new System.Windows.Forms.TabPage();
            this.driveTabOld1 = new JALDERIO.ECAT.DriveTabOld();
            this.tabPDO2 = new System.Windows.Forms.TabPage();
            this.pdoView1 = new PDOView();
            this.tabMem = new System.Windows.Forms.TabPage();
            this.ecatMemoryView1 = new JALDERIO.ECAT.EcatMemoryView();
            this.tabSetNct = new System.Windows.Forms.TabPage();
            this.settingNCTView1 = new SettingNCTView();
            this.tabVendor = new System.Windows.Forms.TabPage();
            this.vendorView1 = new JALDERIO.ECAT.VendorView();
            this.tabVend = new System.Windows.Forms.TabControl();
            this.tabDictionary = new System.Windows.Forms.TabPage();
            this.dictionaryView1 = new JALDERIO.ECAT.DictionaryView();
            this.tabTimeouts = new System.Windows.Forms.TabPage();
            this.timeoutView1 = new JALDERIO.ECAT.TimeoutView();
            this.tabModules = new System.Windows.Forms.TabPage();
            this.modulesView1 = new JALDERIO.ECAT.ModulesView();
            this.tabDiagnostic = new System.Windows.Forms.TabPage();
            this.ecatDiagnosticView1 = new EcatDiagnosticView();
            this.tabComment = new System.Windows.Forms.TabPage();
            this.commentView1 = new JALDERIO.ECAT.CommentView();
            this.tabBalance = new System.Windows.Forms.TabPage();
            this.balanceView1 = new JALDERIO.ECAT.BalanceView();
            this.tabXml = new System.Windows.Forms.TabPage();
            this.xmlSettingsView1 = new JALDERIO.ECAT.XmlSettingsView();
            this.ClientPanel.SuspendLayout();
            this.tabStartup.SuspendLayout();
            this.tabPDOSet.SuspendLayout();
            this.tabEeprom.SuspendLayout();
            this.tabDC.SuspendLayout();
            this.nctPanel1.SuspendLayout();
            this.tabUnSet.SuspendLayout();
            this.tabFrameCnt.SuspendLayout();
            this.tabEmulEthernet.SuspendLayout();
            this.tabFoE.SuspendLayout();
            this.tabEoE.SuspendLayout();
            this.tabSoE.SuspendLayout();
            this.tabTopology.SuspendLayout();
            this.tabAnalog.SuspendLayout();
            this.tabOnline.SuspendLayout();
            this.tabDrv.SuspendLayout();
            this.tabPDO2.SuspendLayout();
            this.tabMem.SuspendLayout();
            this.tabSetNct.SuspendLayout();
            this.tabVendor.SuspendLayout();
            this.tabVend.SuspendLayout();
            this.tabDictionary.SuspendLayout();
            this.tabTimeouts.SuspendLayout();
            this.tabModules.SuspendLayout();
            this.tabDiagnostic.SuspendLayout();
            this.tabComment.SuspendLayout();
            this.tabBalance.SuspendLayout();
            this.tabXml.SuspendLayout();
            this.SuspendLayout();
            // 
            // captionBar
            // 
            resources.ApplyResources(this.captionBar, "captionBar");
            this.captionBar.MoveBtnVisible = true;
            // 
            // ClientPanel
            // 
            this.ClientPanel.Controls.Add(this.pBarWork);
            this.ClientPanel.Controls.Add(this.tabVend);
            this.ClientPanel.Controls.Add(this.splitter1);
            this.ClientPanel.Controls.Add(this.tVSlaves);
            resources.ApplyResources(this.ClientPanel, "ClientPanel");
            // 
            // mainMenuNCT
            // 
            this.mainMenuVELRETOR.MenuItems.Add(this.menuSave);
            this.mainMenuVELRETOR.MenuItems.Add(this.menuLoad);
            this.mainMenuVELRETOR.MenuItems.Add(this.menuSet);
            this.mainMenuVELRETOR.MenuItems.Add(this.menuAutoScan);
            this.mainMenuVELRETOR.MenuItems.Add(this.menu_Restart);
            this.mainMenuVELRETOR.MenuItems.Add(this.menuXmlImport);
            this.mainMenuVELRETOR.MenuItems.Add(this.menuViewConfig);
            this.mainMenuVELRETOR.MenuItems.Add(this.menu_Authorize);
            this.mainMenuVELRETOR.MenuItems.Add(this.menu9);
            // 
            // tVSlaves
            // 
            resources.ApplyResources(this.tVSlaves, "tVSlaves");
            this.tVSlaves.ImageList = this.imageList1;
            this.tVSlaves.ItemHeight = 22;
            this.tVSlaves.Name = "tVSlaves";
            this.tVSlaves.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tVSlaves_AfterSelect);
            this.tVSlaves.GotFocus += new System.EventHandler(this.tVSlaves_GotFocus);
            this.tVSlaves.LostFocus += new System.EventHandler(this.tVSlaves_LostFocus);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            resources.ApplyResources(this.imageList1, "imageList1");
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // splitter1
            // 
            resources.ApplyResources(this.splitter1, "splitter1");
            this.splitter1.Name = "splitter1";
            this.splitter1.TabStop = false;
            // 
            // menuSave
            // 
            this.menuSave.ImageVerticalMiddle = true;
            this.menuSave.MenuImage = null;
            resources.ApplyResources(this.menuSave, "menuSave");
            this.menuSave.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            this.menuSave.Command += new TelmeDor.VelretorMenuItem.tCommand(this.menuSave_Command);
            // 
            // menuLoad
            // 
            this.menuLoad.ImageVerticalMiddle = true;
            this.menuLoad.MenuImage = null;
            resources.ApplyResources(this.menuLoad, "menuLoad");
            this.menuLoad.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            this.menuLoad.Command += new TelmeDor.VelretorMenuItem.tCommand(this.menuLoad_Command);
            // 
            // menuSet
            // 
            this.menuSet.ImageVerticalMiddle = true;
            this.menuSet.MenuImage = null;
            resources.ApplyResources(this.menuSet, "menuSet");
            this.menuSet.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            this.menuSet.Command += new TelmeDor.VelretorMenuItem.tCommand(this.menuSet_Command);
            // 
            // menuViewConfig
            // 
            this.menuViewConfig.ImageVerticalMiddle = true;
            this.menuViewConfig.MenuImage = null;
            resources.ApplyResources(this.menuViewConfig, "menuViewConfig");
            this.menuViewConfig.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            this.menuViewConfig.Command += new TelmeDor.VelretorMenuItem.tCommand(this.menuViewConfig_Command);
            // 
            // menu9
            // 
            this.menu9.ImageVerticalMiddle = true;
            this.menu9.MenuImage = null;
            resources.ApplyResources(this.menu9, "menu9");
            this.menu9.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            // 
            // pBarWork
            // 
            resources.ApplyResources(this.pBarWork, "pBarWork");
            this.pBarWork.Name = "pBarWork";
            // 
            // menuAutoScan
            // 
            this.menuAutoScan.ImageVerticalMiddle = true;
            this.menuAutoScan.MenuImage = null;
            resources.ApplyResources(this.menuAutoScan, "menuAutoScan");
            this.menuAutoScan.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            this.menuAutoScan.Command += new TelmeDor.VelretorMenuItem.tCommand(this.menuAutoScan_Command);
            // 
            // menu_Restart
            // 
            this.menu_Restart.ImageVerticalMiddle = true;
            this.menu_Restart.MenuImage = null;
            resources.ApplyResources(this.menu_Restart, "menu_Restart");
            this.menu_Restart.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            this.menu_Restart.Command += new TelmeDor.VelretorMenuItem.tCommand(this.menu_Restart_Command);
            // 
            // menu_Authorize
            // 
            this.menu_Authorize.ImageVerticalMiddle = true;
            this.menu_Authorize.MenuImage = null;
            resources.ApplyResources(this.menu_Authorize, "menu_Authorize");
            this.menu_Authorize.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            this.menu_Authorize.Command += new TelmeDor.VelretorMenuItem.tCommand(this.menu_Authorize_Command);
            // 
            // menuXmlImport
            // 
            this.menuXmlImport.ImageVerticalMiddle = true;
            this.menuXmlImport.MenuImage = null;
            resources.ApplyResources(this.menuXmlImport, "menuXmlImport");
            this.menuXmlImport.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            this.menuXmlImport.Command += new TelmeDor.VelretorMenuItem.tCommand(this.menuXmlImport_Command);
            // 
            // tabStartup
            // 
            this.tabStartup.Controls.Add(this.startupView1);
            resources.ApplyResources(this.tabStartup, "tabStartup");
            this.tabStartup.Name = "tabStartup";
            // 
            // startupView1
            // 
            this.startupView1.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.startupView1, "startupView1");
            this.startupView1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.startupView1.Name = "startupView1";
            // 
            // tabPDOSet
            // 
            this.tabPDOSet.Controls.Add(this.pdoSettingsView1);
            resources.ApplyResources(this.tabPDOSet, "tabPDOSet");
            this.tabPDOSet.Name = "tabPDOSet";
            // 
            // pdoSettingsView1
            // 
            resources.ApplyResources(this.pdoSettingsView1, "pdoSettingsView1");
            this.pdoSettingsView1.Name = "pdoSettingsView1";
            // 
            // tabEeprom
            // 
            this.tabEeprom.Controls.Add(this.ecatEepromView1);
            resources.ApplyResources(this.tabEeprom, "tabEeprom");
            this.tabEeprom.Name = "tabEeprom";
            // 
            // ecatEepromView1
            // 
            resources.ApplyResources(this.ecatEepromView1, "ecatEepromView1");
            this.ecatEepromView1.Name = "ecatEepromView1";
            // 
            // tabDC
            // 
            this.tabDC.Controls.Add(this.nctPanel1);
            resources.ApplyResources(this.tabDC, "tabDC");
            this.tabDC.Name = "tabDC";
            // 
            // nctPanel1
            // 
            this.nctPanel1.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctPanel1.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.Single;
            this.nctPanel1.Controls.Add(this.dcSyncView1);
            resources.ApplyResources(this.nctPanel1, "nctPanel1");
            this.nctPanel1.Name = "nctPanel1";
            // 
            // dcSyncView1
            // 
            resources.ApplyResources(this.dcSyncView1, "dcSyncView1");
            this.dcSyncView1.Name = "dcSyncView1";
            // 
            // tabUnSet
            // 
            this.tabUnSet.Controls.Add(this.setUnknow1);
            resources.ApplyResources(this.tabUnSet, "tabUnSet");
            this.tabUnSet.Name = "tabUnSet";
            // 
            // setUnknow1
            // 
            this.setUnknow1.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.setUnknow1, "setUnknow1");
            this.setUnknow1.Name = "setUnknow1";
            // 
            // tabFrameCnt
            // 
            this.tabFrameCnt.Controls.Add(this.frameView1);
            this.tabFrameCnt.Controls.Add(this.splitter3);
            this.tabFrameCnt.Controls.Add(this.dcSyncDiagn1);
            resources.ApplyResources(this.tabFrameCnt, "tabFrameCnt");
            this.tabFrameCnt.Name = "tabFrameCnt";
            // 
            // frameView1
            // 
            this.frameView1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.frameView1, "frameView1");
            this.frameView1.Name = "frameView1";
            // 
            // splitter3
            // 
            resources.ApplyResources(this.splitter3, "splitter3");
            this.splitter3.Name = "splitter3";
            this.splitter3.TabStop = false;
            // 
            // dcSyncDiagn1
            // 
            this.dcSyncDiagn1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.dcSyncDiagn1, "dcSyncDiagn1");
            this.dcSyncDiagn1.Name = "dcSyncDiagn1";
            // 
            // tabEmulEthernet
            // 
            this.tabEmulEthernet.Controls.Add(this.emulEthView);
            resources.ApplyResources(this.tabEmulEthernet, "tabEmulEthernet");
            this.tabEmulEthernet.Name = "tabEmulEthernet";
            // 
            // emulEthView
            // 
            resources.ApplyResources(this.emulEthView, "emulEthView");
            this.emulEthView.Name = "emulEthView";
            // 
            // tabFoE
            // 
            this.tabFoE.Controls.Add(this.foEview1);
            resources.ApplyResources(this.tabFoE, "tabFoE");
            this.tabFoE.Name = "tabFoE";
            // 
            // foEview1
            // 
            resources.ApplyResources(this.foEview1, "foEview1");
            this.foEview1.BackColor = System.Drawing.SystemColors.Window;
            this.foEview1.Name = "foEview1";
            // 
            // tabEoE
            // 
            this.tabEoE.Controls.Add(this.eoEview1);
            resources.ApplyResources(this.tabEoE, "tabEoE");
            this.tabEoE.Name = "tabEoE";
            // 
            // eoEview1
            // 
            resources.ApplyResources(this.eoEview1, "eoEview1");
            this.eoEview1.BackColor = System.Drawing.SystemColors.Window;
            this.eoEview1.Name = "eoEview1";
            // 
            // tabSoE
            // 
            this.tabSoE.Controls.Add(this.mailBoxWin1);
            resources.ApplyResources(this.tabSoE, "tabSoE");
            this.tabSoE.Name = "tabSoE";
            // 
            // mailBoxWin1
            // 
            resources.ApplyResources(this.mailBoxWin1, "mailBoxWin1");
            this.mailBoxWin1.Name = "mailBoxWin1";
            // 
            // tabTopology
            // 
            this.tabTopology.Controls.Add(this.topologyView1);
            resources.ApplyResources(this.tabTopology, "tabTopology");
            this.tabTopology.Name = "tabTopology";
            // 
            // topologyView1
            // 
            resources.ApplyResources(this.topologyView1, "topologyView1");
            this.topologyView1.Name = "topologyView1";
            // 
            // tabAnalog
            // 
            this.tabAnalog.Controls.Add(this.analogTempView1);
            resources.ApplyResources(this.tabAnalog, "tabAnalog");
            this.tabAnalog.Name = "tabAnalog";
            // 
            // analogTempView1
            // 
            resources.ApplyResources(this.analogTempView1, "analogTempView1");
            this.analogTempView1.Name = "analogTempView1";
            // 
            // tabOnline
            // 
            resources.ApplyResources(this.tabOnline, "tabOnline");
            this.tabOnline.Controls.Add(this.onlineView1);
            this.tabOnline.Name = "tabOnline";
            // 
            // onlineView1
            // 
            resources.ApplyResources(this.onlineView1, "onlineView1");
            this.onlineView1.Name = "onlineView1";
            // 
            // tabDrv
            // 
            this.tabDrv.Controls.Add(this.driveTabOld1);
            resources.ApplyResources(this.tabDrv, "tabDrv");
            this.tabDrv.Name = "tabDrv";
            // 
            // driveTabOld1
            // 
            resources.ApplyResources(this.driveTabOld1, "driveTabOld1");
            this.driveTabOld1.Name = "driveTabOld1";
            // 
            // tabPDO2
            // 
            this.tabPDO2.Controls.Add(this.pdoView1);
            resources.ApplyResources(this.tabPDO2, "tabPDO2");
            this.tabPDO2.Name = "tabPDO2";
            // 
            // pdoView1
            // 
            resources.ApplyResources(this.pdoView1, "pdoView1");
            this.pdoView1.Name = "pdoView1";
            // 
            // tabMem
            // 
            this.tabMem.Controls.Add(this.ecatMemoryView1);
            resources.ApplyResources(this.tabMem, "tabMem");
            this.tabMem.Name = "tabMem";
            // 
            // ecatMemoryView1
            // 
            resources.ApplyResources(this.ecatMemoryView1, "ecatMemoryView1");
            this.ecatMemoryView1.Name = "ecatMemoryView1";
            // 
            // tabSetNct
            // 
            this.tabSetNct.Controls.Add(this.settingNCTView1);
            resources.ApplyResources(this.tabSetNct, "tabSetNct");
            this.tabSetNct.Name = "tabSetNct";
            // 
            // settingNCTView1
            // 
            resources.ApplyResources(this.settingNCTView1, "settingNCTView1");
            this.settingNCTView1.Name = "settingNCTView1";
            // 
            // tabVendor
            // 
            resources.ApplyResources(this.tabVendor, "tabVendor");
            this.tabVendor.Controls.Add(this.vendorView1);
            this.tabVendor.Name = "tabVendor";
            // 
            // vendorView1
            // 
            resources.ApplyResources(this.vendorView1, "vendorView1");
            this.vendorView1.Name = "vendorView1";
            // 
            // tabVend
            // 
            this.tabVend.Controls.Add(this.tabVendor);
            this.tabVend.Controls.Add(this.tabSetNct);
            this.tabVend.Controls.Add(this.tabMem);
            this.tabVend.Controls.Add(this.tabPDO2);
            this.tabVend.Controls.Add(this.tabDrv);
            this.tabVend.Controls.Add(this.tabOnline);
            this.tabVend.Controls.Add(this.tabAnalog);
            this.tabVend.Controls.Add(this.tabSoE);
            this.tabVend.Controls.Add(this.tabFoE);
            this.tabVend.Controls.Add(this.tabEoE);
            this.tabVend.Controls.Add(this.tabFrameCnt);
            this.tabVend.Controls.Add(this.tabEmulEthernet);
            this.tabVend.Controls.Add(this.tabUnSet);
            this.tabVend.Controls.Add(this.tabDC);
            this.tabVend.Controls.Add(this.tabEeprom);
            this.tabVend.Controls.Add(this.tabPDOSet);
            this.tabVend.Controls.Add(this.tabStartup);
            this.tabVend.Controls.Add(this.tabDictionary);
            this.tabVend.Controls.Add(this.tabTimeouts);
            this.tabVend.Controls.Add(this.tabModules);
            this.tabVend.Controls.Add(this.tabDiagnostic);
            this.tabVend.Controls.Add(this.tabTopology);
            this.tabVend.Controls.Add(this.tabComment);
            this.tabVend.Controls.Add(this.tabBalance);
            this.tabVend.Controls.Add(this.tabXml);
            resources.ApplyResources(this.tabVend, "tabVend");
            this.tabVend.Name = "tabVend";
            this.tabVend.SelectedIndex = 0;
            this.tabVend.SelectedIndexChanged += new System.EventHandler(this.tabVend_SelectedIndexChanged);
            // 
            // tabDictionary
            // 
            this.tabDictionary.Controls.Add(this.dictionaryView1);
            resources.ApplyResources(this.tabDictionary, "tabDictionary");
            this.tabDictionary.Name = "tabDictionary";
            // 
            // dictionaryView1
            // 
            this.dictionaryView1.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.dictionaryView1, "dictionaryView1");
            this.dictionaryView1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dictionaryView1.Name = "dictionaryView1";
            // 
            // tabTimeouts
            // 
            this.tabTimeouts.Controls.Add(this.timeoutView1);
            resources.ApplyResources(this.tabTimeouts, "tabTimeouts");
            this.tabTimeouts.Name = "tabTimeouts";
            // 
            // timeoutView1
            // 
            resources.ApplyResources(this.timeoutView1, "timeoutView1");
            this.timeoutView1.Name = "timeoutView1";
            // 
            // tabModules
            // 
            this.tabModules.Controls.Add(this.modulesView1);
            resources.ApplyResources(this.tabModules, "tabModules");
            this.tabModules.Name = "tabModules";
            // 
            // modulesView1
            // 
            resources.ApplyResources(this.modulesView1, "modulesView1");
            this.modulesView1.Name = "modulesView1";
            // 
            // tabDiagnostic
            // 
            this.tabDiagnostic.Controls.Add(this.ecatDiagnosticView1);
            resources.ApplyResources(this.tabDiagnostic, "tabDiagnostic");
            this.tabDiagnostic.Name = "tabDiagnostic";
            this.tabDiagnostic.UseVisualStyleBackColor = true;
            // 
            // ecatDiagnosticView1
            // 
            resources.ApplyResources(this.ecatDiagnosticView1, "ecatDiagnosticView1");
            this.ecatDiagnosticView1.BackColor = System.Drawing.SystemColors.Control;
            this.ecatDiagnosticView1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ecatDiagnosticView1.Name = "ecatDiagnosticView1";
            // 
            // tabComment
            // 
            this.tabComment.Controls.Add(this.commentView1);
            resources.ApplyResources(this.tabComment, "tabComment");
            this.tabComment.Name = "tabComment";
            this.tabComment.UseVisualStyleBackColor = true;
            // 
            // commentView1
            // 
            resources.ApplyResources(this.commentView1, "commentView1");
            this.commentView1.Name = "commentView1";
            // 
            // tabBalance
            // 
            this.tabBalance.Controls.Add(this.balanceView1);
            resources.ApplyResources(this.tabBalance, "tabBalance");
            this.tabBalance.Name = "tabBalance";
            this.tabBalance.UseVisualStyleBackColor = true;
            // 
            // balanceView1
            // 
            this.balanceView1.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.balanceView1, "balanceView1");
            this.balanceView1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.balanceView1.Name = "balanceView1";
            // 
            // tabXml
            // 
            this.tabXml.Controls.Add(this.xmlSettingsView1);
            resources.ApplyResources(this.tabXml, "tabXml");
            this.tabXml.Name = "tabXml";
            this.tabXml.UseVisualStyleBackColor = true;
            // 
            // xmlSettingsView1
            // 
            resources.ApplyResources(this.xmlSettingsView1, "xmlSettingsView1");
            this.xmlSettingsView1.Name = "xmlSettingsView1";
            // 
            // EtherCat
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSizeMain = new System.Drawing.Size(596, 324);
            this.Name = "EtherCat";
            this.TimerInterval = 500;
            this.ClientPanel.ResumeLayout(false);
            this.tabStartup.ResumeLayout(false);
            this.tabPDOSet.ResumeLayout(false);
            this.tabEeprom.ResumeLayout(false);
            this.tabDC.ResumeLayout(false);
            this.nctPanel1.ResumeLayout(false);
            this.tabUnSet.ResumeLayout(false);
            this.tabFrameCnt.ResumeLayout(false);
            this.tabEmulEthernet.ResumeLayout(false);
            this.tabFoE.ResumeLayout(false);
            this.tabEoE.ResumeLayout(false);
            this.tabSoE.ResumeLayout(false);
            this.tabTopology.ResumeLayout(false);
            this.tabAnalog.ResumeLayout(false);
            this.tabOnline.ResumeLayout(false);
            this.tabDrv.ResumeLayout(false);
            this.tabPDO2.ResumeLayout(false);
            this.tabMem.ResumeLayout(false);
            this.tabSetNct.ResumeLayout(false);
            this.tabVendor.ResumeLayout(false);
            this.tabVend.ResumeLayout(false);
            this.tabDictionary.ResumeLayout(false);
            this.tabTimeouts.ResumeLayout(false);
            this.tabModules.ResumeLayout(false);
            this.tabDiagnostic.ResumeLayout(false);
            this.tabComment.ResumeLayout(false);
            this.tabBalance.ResumeLayout(false);
            this.tabXml.ResumeLayout(false);
            this.ResumeLayout(false);
        }
	
        public static float verEcatDefSys = -1f;
        public static ValidationMode CurrentValdationMode = ValidationMode.NeverValidate;
        public static bool validationExternalXsd = false;
        
        private delegate void ThreadDelegate();
        private delegate void ThreadDelegateArg(bool fromSoftkey);
		private delegate void MessageDelegate(string iMessageText);
		private delegate VELRETORDialogResult MBoxDelegate();
		private delegate VELRETORDialogResult MBoxDelegateMessage(string iMessageText);
        public delegate void MailBoxDelegate();
		private delegate void welcomDelegate(int progbar, int val, string pres);
		private delegate void pBarDelegate(int value);
		private delegate void ThreadDelegateTForm(TouchForm tForm);
        private delegate void GeneralVoidDelegate();
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class EtherCATInfo {
        
        private string[] infoReferenceField;
        
        private EtherCATInfoVendor vendorField;
        
        private EtherCATInfoDescriptions descriptionsField;
        
        private string versionField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("InfoReference")]
        public string[] InfoReference {
            get {
                return this.infoReferenceField;
            }
            set {
                this.infoReferenceField = value;
            }
        }
        
        /// <remarks/>
        public EtherCATInfoVendor Vendor {
            get {
                return this.vendorField;
            }
            set {
                this.vendorField = value;
            }
        }
        
        /// <remarks/>
        public EtherCATInfoDescriptions Descriptions {
            get {
                return this.descriptionsField;
            }
            set {
                this.descriptionsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class EtherCATInfoVendor : VendorType {
        
        private int fileVersionField;
        
        private bool fileVersionFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int FileVersion {
            get {
                return this.fileVersionField;
            }
            set {
                this.fileVersionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FileVersionSpecified {
            get {
                return this.fileVersionFieldSpecified;
            }
            set {
                this.fileVersionFieldSpecified = value;
            }
        }
    }
}
