using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace CalraDor
{
    public partial class StyleForm : TouchForm
    {
        // Windows Form Designer generierter Code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StyleForm));
            this.miTouchCal = new TelmeDor.VelretorMenuItem();
            this.menuItem2 = new TelmeDor.VelretorMenuItem();
            this.menuItem3 = new TelmeDor.VelretorMenuItem();
            this.menuItem4 = new TelmeDor.VelretorMenuItem();
            this.menuItem5 = new TelmeDor.VelretorMenuItem();
            this.menuItem6 = new TelmeDor.VelretorMenuItem();
            this.menuItem7 = new TelmeDor.VelretorMenuItem();
            this.menuItem8 = new TelmeDor.VelretorMenuItem();
            this.menuItem1 = new TelmeDor.VelretorMenuItem();
            this.SettingsTab = new System.Windows.Forms.TabControl();
            this.StylesPage = new System.Windows.Forms.TabPage();
            this.StylesTab = new System.Windows.Forms.TabControl();
            this.Brown = new System.Windows.Forms.TabPage();
            this.styleBrown = new CalraDor.Style();
            this.Blue = new System.Windows.Forms.TabPage();
            this.styleBlue = new CalraDor.Style();
            this.Gray = new System.Windows.Forms.TabPage();
            this.styleGray = new CalraDor.Style();
            this.SimpleFlat = new System.Windows.Forms.TabPage();
            this.styleSimpleFlat = new CalraDor.Style();
            this.SimpleWhite = new System.Windows.Forms.TabPage();
            this.styleSimpleWhite = new Style();
            this.SettingsPage = new System.Windows.Forms.TabPage();
            this.panelKeyb = new TelmeDor.VELRETORPanel();
            this.panelMouse = new TelmeDor.VELRETORPanel();
            this.labelmax = new System.Windows.Forms.Label();
            this.trackErrorSound = new System.Windows.Forms.TrackBar();
            this.checkBoxErrorSound = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.btnCancel = new CalraDor.Btn(this.components);
            this.btnApply = new CalraDor.Btn(this.components);
            this.panelMOP = new TelmeDor.VELRETORPanel();
            this.btnSelInactive = new CalraDor.Btn(this.components);
            this.checkBoxSound = new CheckBox();
            this.checkBoxLogButtons = new CheckBox();
            this.checkBoxSoundF100 = new CheckBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.labelPanel4 = new System.Windows.Forms.Label();
            this.radioHw4 = new System.Windows.Forms.RadioButton();
            this.radioSw4 = new System.Windows.Forms.RadioButton();
            this.panel3 = new System.Windows.Forms.Panel();
            this.labelPanel3 = new System.Windows.Forms.Label();
            this.radioHw3 = new System.Windows.Forms.RadioButton();
            this.radioSw3 = new System.Windows.Forms.RadioButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.radioSw2 = new System.Windows.Forms.RadioButton();
            this.radioHw2 = new System.Windows.Forms.RadioButton();
            this.labelPanel2 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.radioHw1 = new System.Windows.Forms.RadioButton();
            this.radioSw1 = new System.Windows.Forms.RadioButton();
            this.labelPanel1 = new System.Windows.Forms.Label();
            this.labelMOP = new System.Windows.Forms.Label();
            this.checkBoxBeepUsb = new System.Windows.Forms.CheckBox();
            this.comboKbUSBLang = new TelmeDor.VELRETORComboBox();
            this.labelKbUSBLang = new System.Windows.Forms.Label();
            this.labelKey = new System.Windows.Forms.Label();
            this.labelKey1 = new System.Windows.Forms.Label();
            this.labelMouse = new System.Windows.Forms.Label();
            this.labelDclickTime = new System.Windows.Forms.Label();
            this.textBoxDclickTime = new TelmeDor.NumericTextBox();
            this.DisplayPage = new System.Windows.Forms.TabPage();
            this.panelSysLang = new TelmeDor.VELRETORPanel();
            this.comboSysLang = new TelmeDor.VELRETORComboBox();
            this.labelSysLang = new System.Windows.Forms.Label();
            this.comboKbLang = new TelmeDor.VELRETORComboBox();
            this.labelKbLang = new System.Windows.Forms.Label();
            this.comboCodepage = new TelmeDor.VELRETORComboBox();
            this.labelCodepage = new System.Windows.Forms.Label();
            this.panelHelp = new TelmeDor.VELRETORPanel();
            this.panelCpage = new TelmeDor.VELRETORPanel();
            this.comboHelp = new TelmeDor.VELRETORComboBox();
            this.labelHelp = new System.Windows.Forms.Label();
            this.panelCal = new TelmeDor.VELRETORPanel();
            this.btnCal = new CalraDor.Btn(this.components);
            this.comboCalib = new TelmeDor.VELRETORComboBox();
            this.panelScreen = new TelmeDor.VELRETORPanel();
            this.checkBoxFreezSaved = new System.Windows.Forms.CheckBox();
            this.checkBoxFreezeAll = new System.Windows.Forms.CheckBox();
            this.checkBoxPosSign = new System.Windows.Forms.CheckBox();
            this.checkBoxPosPlus = new System.Windows.Forms.CheckBox();
            this.radioIconNone = new System.Windows.Forms.RadioButton();
            this.radioIconSmall = new System.Windows.Forms.RadioButton();
            this.radioIconBig = new System.Windows.Forms.RadioButton();
            this.checkBoxVisDrives = new System.Windows.Forms.CheckBox();
            this.panelXmlIcons = new TelmeDor.VELRETORPanel()    ;
            this.labelXmlIcons = new TelmeDor.VELRETORLabel();
            this.radioXmlBig = new System.Windows.Forms.RadioButton();
            this.radioXmlSmall = new System.Windows.Forms.RadioButton();
            this.checkBoxLeft = new System.Windows.Forms.CheckBox();
            this.checkBoxEditor = new System.Windows.Forms.CheckBox();
            this.checkBoxPlcButtonInverse = new System.Windows.Forms.CheckBox();
            this.checkBoxPlcNoChangeColor = new System.Windows.Forms.CheckBox();
            this.checkBoxOpenWin = new System.Windows.Forms.CheckBox();
            this.checkBoxAutoKb = new System.Windows.Forms.CheckBox();
            this.checkBoxSystemReport = new System.Windows.Forms.CheckBox();
            this.panelDirIcons = new TelmeDor.VELRETORPanel()    ;
            this.labelIcons = new System.Windows.Forms.Label();
            this.labelDirDrives = new System.Windows.Forms.Label();
            this.labelVis = new System.Windows.Forms.Label();
            this.btnCancel1 = new CalraDor.Btn(this.components);
            this.btnDispl = new CalraDor.Btn(this.components);
            this.panelRes = new TelmeDor.VELRETORPanel();
            this.btnScreenSaver = new CalraDor.Btn(this.components);
            this.labelRes = new System.Windows.Forms.Label();
            this.checkSize3 = new System.Windows.Forms.CheckBox();
            this.checkSize2 = new System.Windows.Forms.CheckBox();
            this.checkSize1 = new System.Windows.Forms.CheckBox();
            this.checkRes2 = new System.Windows.Forms.CheckBox();
            this.radioRes3 = new System.Windows.Forms.RadioButton();
            this.radioRes2 = new System.Windows.Forms.RadioButton();
            this.radioRes1 = new System.Windows.Forms.RadioButton();
            this.checkRes1 = new System.Windows.Forms.CheckBox();
            this.LanguagePage = new System.Windows.Forms.TabPage();
            this.checkBoxDisTouch = new System.Windows.Forms.CheckBox();
            this.checkBaseGesture = new System.Windows.Forms.CheckBox();
            this.DatePage = new System.Windows.Forms.TabPage();
            this.panelReg = new TelmeDor.VELRETORPanel();
            this.labelReg = new System.Windows.Forms.Label();
            this.checkBoxRegKeys = new System.Windows.Forms.CheckBox();
            this.btnRegSave = new CalraDor.Btn(this.components);
            this.btnRegAllSave = new CalraDor.Btn(this.components);
            this.btnRegLoad = new CalraDor.Btn(this.components);
            this.panelDate = new TelmeDor.VELRETORPanel();
            this.labelYear = new System.Windows.Forms.Label();
            this.numericYear = new System.Windows.Forms.NumericUpDown();
            this.monthCalendar = new System.Windows.Forms.MonthCalendar();
            this.labelTime = new System.Windows.Forms.Label();
            this.dateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.labelOpTime = new TelmeDor.VELRETORLabel();
            this.labelNowInfo = new System.Windows.Forms.Label();
            this.btnCancel3 = new CalraDor.Btn(this.components);
            this.btnCancel4 = new CalraDor.Btn(this.components);
            this.btnLang = new CalraDor.Btn(this.components);
            this.btnDate = new CalraDor.Btn(this.components);
            this.MemPage = new System.Windows.Forms.TabPage();
            this.panelMem = new TelmeDor.VELRETORPanel();
            this.labelMemExtra = new System.Windows.Forms.Label();
            this.labelMemSizePr = new System.Windows.Forms.Label();
            this.labelMemSizeSt = new System.Windows.Forms.Label();
            this.labelMemProg = new System.Windows.Forms.Label();
            this.labelMemStore = new System.Windows.Forms.Label();
            this.labelMemInfoS = new TelmeDor.VELRETORLabel();
            this.trackMem = new System.Windows.Forms.TrackBar();
            this.labelMemInfo = new TelmeDor.VELRETORLabel();
            this.labelMem = new System.Windows.Forms.Label();
            this.buttonGC = new CalraDor.Btn(this.components);
            this.IPPage = new System.Windows.Forms.TabPage();
            this.webBrowser = new System.Windows.Forms.WebBrowser();
            this.labelIPAddress = new System.Windows.Forms.Label();
            this.btnGetIP = new CalraDor.Btn(this.components);
            this.btnNetwork = new CalraDor.Btn(this.components);
            this.btnCancel2 = new CalraDor.Btn(this.components);
            this.btnIP = new CalraDor.Btn(this.components);
            this.panelIP = new TelmeDor.VELRETORPanel();
            this.labelCName = new System.Windows.Forms.Label();
            this.labelAdapter = new System.Windows.Forms.Label();
            this.comboAdapter = new TelmeDor.VELRETORComboBox();
            this.checkDHCP = new System.Windows.Forms.CheckBox();
            this.labelSWins = new System.Windows.Forms.Label();
            this.labelPWins = new System.Windows.Forms.Label();
            this.textBoxPWins = new TelmeDor.NumericTextBox();
            this.textBoxSWins = new TelmeDor.NumericTextBox();
            this.labelSDns = new System.Windows.Forms.Label();
            this.textBoxSDns = new TelmeDor.NumericTextBox();
            this.labelPDns = new System.Windows.Forms.Label();
            this.textBoxPDns = new TelmeDor.NumericTextBox();
            this.labelGateway = new System.Windows.Forms.Label();
            this.textBoxGateway = new TelmeDor.NumericTextBox();
            this.labelIP = new System.Windows.Forms.Label();
            this.textBoxIP = new TelmeDor.NumericTextBox();
            this.labelStaticIP = new System.Windows.Forms.Label();
            this.labelStaticMask = new System.Windows.Forms.Label();
            this.labelStaticGate = new System.Windows.Forms.Label();
            this.textBoxSubnet = new TelmeDor.NumericTextBox();
            this.labelSubnet = new System.Windows.Forms.Label();
            this.labelMAC = new System.Windows.Forms.Label();
            this.labelMACvalue = new System.Windows.Forms.Label();
            this.labelNetStatus = new System.Windows.Forms.Label();
            this.imageNetStatus = new TelmeDor.ImageControl();
            this.SystemPage = new System.Windows.Forms.TabPage();
            this.btnLoadBackup = new CalraDor.Btn(this.components);
            this.btnBackupPath = new CalraDor.Btn(this.components);
            this.btnCreatePosLog = new CalraDor.Btn(this.components);
            this.labelBackupPath = new System.Windows.Forms.Label();
            this.panelBackup = new TelmeDor.VELRETORPanel();
            this.checkBoxZip = new System.Windows.Forms.CheckBox();
            this.checkBoxSending = new System.Windows.Forms.CheckBox();
            this.checkBoxUsersExe = new System.Windows.Forms.CheckBox();
            this.checkBoxExportGraph = new System.Windows.Forms.CheckBox();
            this.checkBoxCopyMachine = new System.Windows.Forms.CheckBox();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.labelProgressSave = new System.Windows.Forms.Label();
            this.panelLastLogs = new TelmeDor.VELRETORPanel();
            this.labelLastLogs = new System.Windows.Forms.Label();
            this.radio3week2 = new System.Windows.Forms.RadioButton();
            this.radio1day = new System.Windows.Forms.RadioButton();
            this.radio2week1 = new System.Windows.Forms.RadioButton();
            this.radio4week3 = new System.Windows.Forms.RadioButton();
            this.btnBackupSave = new CalraDor.Btn(this.components);
            this.labelBackup = new System.Windows.Forms.Label();
            this.checkBoxLogs = new System.Windows.Forms.CheckBox();
            this.SecurityPage = new System.Windows.Forms.TabPage();
            this.panelSecurity = new TelmeDor.VELRETORPanel();
            this.nPanel_TimMod = new TelmeDor.VELRETORPanel();
            this.label_AddTime = new TelmeDor.VELRETORLabel();
            this.buttonDelay = new CalraDor.Btn(this.components);
            this.nPanel_ESMod = new TelmeDor.VELRETORPanel();
            this.labelOptMod = new TelmeDor.VELRETORLabel();
            this.buttonGenerate = new CalraDor.Btn(this.components);
            this.labelProgress = new TelmeDor.VELRETORLabel();
            this.comboPermType = new TelmeDor.VELRETORComboBox();
            this.buttonOpen = new CalraDor.Btn(this.components);
            this.textPermissions = new TelmeDor.VELRETORLabel();
            this.velretorOpenFileDialog = new CalraDor.FileDialogOpenNew(this.components);
            this.velretorSaveFileDialog = new CalraDor.FileDialogSaveNew(this.components);
            this.textBoxDescr = new TelmeDor.NumericTextBox();
            this.labelDescr = new System.Windows.Forms.Label();
            this.btnRegDelAdmin = new CalraDor.Btn(this.components);
            this.btnMail = new CalraDor.Btn(this.components);
            this.checkBoxMailSend = new System.Windows.Forms.CheckBox();
            this.panelNetwork = new TelmeDor.VELRETORPanel();
            this.labelNetworkSharing = new System.Windows.Forms.Label();
            this.BtnNetworkFixShare = new CalraDor.Btn();
            this.panelMail = new TelmeDor.VELRETORPanel();
            this.labelMail = new System.Windows.Forms.Label();
            this.labelMailSmtp = new System.Windows.Forms.Label();
            this.labelMailSmtpPort = new System.Windows.Forms.Label();
            this.labelMailUserName = new System.Windows.Forms.Label();
            this.labelMailPassword = new System.Windows.Forms.Label();
            this.labelMailSendFrom = new System.Windows.Forms.Label();
            this.labelMailSendTo = new System.Windows.Forms.Label();
            this.labelMailSendCc = new System.Windows.Forms.Label();
            this.checkBoxMailSsl = new System.Windows.Forms.CheckBox();
            this.checkBoxMailAuthor = new System.Windows.Forms.CheckBox();
            this.textBoxMailSmtp = new TelmeDor.NumericTextBox();
            this.textBoxMailSmtpPort = new TelmeDor.NumericTextBox();
            this.textBoxMailUserName = new TelmeDor.NumericTextBox();
            this.textBoxMailPassword = new TelmeDor.NumericTextBox();
            this.textBoxMailSendFrom = new TelmeDor.NumericTextBox();
            this.textBoxMailSendTo = new TelmeDor.NumericTextBox();
            this.textBoxMailSendCc = new TelmeDor.NumericTextBox();
            this.labelMailTUserName = new TelmeDor.VELRETORLabel();
            this.labelMailTPassword = new TelmeDor.VELRETORLabel();
            this.labelMailTSendTo = new TelmeDor.VELRETORLabel();
            this.panelMailAuto = new TelmeDor.VELRETORPanel();
            this.labelMailSendToAuto = new System.Windows.Forms.Label();
            this.labelMailEvent = new System.Windows.Forms.Label();
            this.textBoxMailSendToAuto = new TelmeDor.NumericTextBox();
            this.checkBoxMailAutoErr = new System.Windows.Forms.CheckBox();
            this.checkBoxMailAutoFin = new System.Windows.Forms.CheckBox();
            this.checkBoxMailAutoFinNr = new System.Windows.Forms.CheckBox();
            this.numMailAutoFinNr = new System.Windows.Forms.NumericUpDown();
            this.textPing = new TelmeDor.NumericTextBox();
            this.btnPing = new Btn();
            this.ClientPanel.SuspendLayout();
            this.SettingsTab.SuspendLayout();
            this.StylesPage.SuspendLayout();
            this.StylesTab.SuspendLayout();
            this.Brown.SuspendLayout();
            this.Blue.SuspendLayout();
            this.Gray.SuspendLayout();
            this.SimpleFlat.SuspendLayout();
            this.SimpleWhite.SuspendLayout();
            this.SettingsPage.SuspendLayout();
            this.panelKeyb.SuspendLayout();
            this.panelMouse.SuspendLayout();
            this.panelMOP.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.DisplayPage.SuspendLayout();
            this.panelCal.SuspendLayout();
            this.panelScreen.SuspendLayout();
            this.panelXmlIcons.SuspendLayout();
            this.panelDirIcons.SuspendLayout();
            this.panelRes.SuspendLayout();
            this.LanguagePage.SuspendLayout();
            this.panelSysLang.SuspendLayout();
            this.panelHelp.SuspendLayout();
            this.panelCpage.SuspendLayout();
            this.DatePage.SuspendLayout();
            this.panelReg.SuspendLayout();
            this.panelDate.SuspendLayout();
            this.MemPage.SuspendLayout();
            this.panelMem.SuspendLayout();
            this.IPPage.SuspendLayout();
            this.panelNetwork.SuspendLayout();
            this.panelMail.SuspendLayout();
            this.panelMailAuto.SuspendLayout();
            this.panelIP.SuspendLayout();
            this.SystemPage.SuspendLayout();
            this.panelBackup.SuspendLayout();
            this.panelLastLogs.SuspendLayout();
            this.SecurityPage.SuspendLayout();
            this.panelSecurity.SuspendLayout();
            this.nPanel_TimMod.SuspendLayout();
            this.nPanel_ESMod.SuspendLayout();
            this.SuspendLayout();
            // 
            // captionBar
            // 
            this.captionBar.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 12F, System.Drawing.FontStyle.Regular);
            this.captionBar.Size = new System.Drawing.Size(520, 22);
            this.captionBar.Text = "Settings";
            // 
            // ClientPanel
            // 
            this.ClientPanel.BackColor = System.Drawing.Color.LightGray;
            this.ClientPanel.Controls.Add(this.SettingsTab);
            this.ClientPanel.Size = new System.Drawing.Size(520, 368);
            // 
            // mainMenuVELRETOR
            // 
            this.mainMenuVELRETOR.MenuItems.Add(this.miTouchCal);
            this.mainMenuVELRETOR.MenuItems.Add(this.menuItem1);
            this.mainMenuVELRETOR.MenuItems.Add(this.menuItem2);
            this.mainMenuVELRETOR.MenuItems.Add(this.menuItem3);
            this.mainMenuVELRETOR.MenuItems.Add(this.menuItem4);
            this.mainMenuVELRETOR.MenuItems.Add(this.menuItem5);
            this.mainMenuVELRETOR.MenuItems.Add(this.menuItem6);
            this.mainMenuVELRETOR.MenuItems.Add(this.menuItem7);
            this.mainMenuVELRETOR.MenuItems.Add(this.menuItem8);
            // 
            // miTouchCal
            // 
    this.miTouchCal.MenuImage = null;
            this.miTouchCal.Text = "Touch Calibration";
            this.miTouchCal.Type = TelmeDor.VelretorMenuItem.tItemMode.Normal;
            this.miTouchCal.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miTouchCal_Command);
            // 
            // menuItem2
            // 
    this.menuItem2.MenuImage = null;
            this.menuItem2.Text = "";
            this.menuItem2.Type = TelmeDor.VelretorMenuItem.tItemMode.Normal;
            // 
            // menuItem3
            // 
    this.menuItem3.MenuImage = null;
            this.menuItem3.Text = "";
            this.menuItem3.Type = TelmeDor.VelretorMenuItem.tItemMode.Normal;
            // 
            // menuItem4
            // 
    this.menuItem4.MenuImage = null;
            this.menuItem4.Text = "";
            this.menuItem4.Type = TelmeDor.VelretorMenuItem.tItemMode.Normal;
            // 
            // menuItem5
            // 
    this.menuItem5.MenuImage = null;
            this.menuItem5.Text = "";
            this.menuItem5.Type = TelmeDor.VelretorMenuItem.tItemMode.Normal;
            // 
            // menuItem6
            // 
    this.menuItem6.MenuImage = null;
            this.menuItem6.Text = "";
            this.menuItem6.Type = TelmeDor.VelretorMenuItem.tItemMode.Normal;
            // 
            // menuItem7
            // 
    this.menuItem7.MenuImage = null;
            this.menuItem7.Text = "";
            this.menuItem7.Type = TelmeDor.VelretorMenuItem.tItemMode.Normal;
            // 
            // menuItem8
            // 
    this.menuItem8.MenuImage = null;
            this.menuItem8.Text = "";
            this.menuItem8.Type = TelmeDor.VelretorMenuItem.tItemMode.Normal;
            // 
            // menuItem1
            // 
    this.menuItem1.MenuImage = null;
            this.menuItem1.Text = "";
            this.menuItem1.Type = TelmeDor.VelretorMenuItem.tItemMode.Normal;
            //
            // SettingsTab
            //
            this.SettingsTab.Controls.Add(this.StylesPage);
            this.SettingsTab.Controls.Add(this.SettingsPage);
            this.SettingsTab.Controls.Add(this.DisplayPage);
            this.SettingsTab.Controls.Add(this.LanguagePage);
            this.SettingsTab.Controls.Add(this.DatePage);
            this.SettingsTab.Controls.Add(this.MemPage);
            this.SettingsTab.Controls.Add(this.IPPage);
            this.SettingsTab.Controls.Add(this.SystemPage);
            this.SettingsTab.Controls.Add(this.SecurityPage);
            this.SettingsTab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SettingsTab.ItemSize = new System.Drawing.Size(72, 28);
            this.SettingsTab.Location = new System.Drawing.Point(0, 0);
            this.SettingsTab.Name = "SettingsTab";
            this.SettingsTab.SelectedIndex = 0;
            this.SettingsTab.Size = new System.Drawing.Size(520, 368);
            this.SettingsTab.TabIndex = 63;
            this.SettingsTab.SelectedIndexChanged += new System.EventHandler(this.SettingsTab_SelectedIndexChanged);
            //
            // StylesPage
            //
            this.StylesPage.Controls.Add(this.StylesTab);
            this.StylesPage.Location = new System.Drawing.Point(4, 32);
            this.StylesPage.Name = "StylesPage";
            this.StylesPage.Size = new System.Drawing.Size(512, 332);
            this.StylesPage.TabIndex = 0;
            this.StylesPage.Text = "Styles";
            // 
            // StylesTab
            // 
            this.StylesTab.Controls.Add(this.Brown);
            this.StylesTab.Controls.Add(this.Blue);
            this.StylesTab.Controls.Add(this.Gray);
            this.StylesTab.Controls.Add(this.SimpleFlat);
            this.StylesTab.Controls.Add(this.SimpleWhite);
            this.StylesTab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.StylesTab.Location = new System.Drawing.Point(0, 0);
            this.StylesTab.ItemSize = new System.Drawing.Size(72, 24);
            this.StylesTab.Name = "StylesTab";
            this.StylesTab.SelectedIndex = 0;
            this.StylesTab.Size = new System.Drawing.Size(512, 332);
            this.StylesTab.TabIndex = 63;
            this.StylesTab.SelectedIndexChanged += new System.EventHandler(this.StylesTab_SelectedIndexChanged);
            // 
            // Brown
            // 
            this.Brown.BackColor = System.Drawing.Color.Silver;
            this.Brown.Controls.Add(this.styleBrown);
            this.Brown.Location = new System.Drawing.Point(4, 28);
            this.Brown.Name = "Brown";
            this.Brown.Size = new System.Drawing.Size(504, 300);
            this.Brown.TabIndex = 0;
            this.Brown.Text = "Brown";
            // 
            // styleBrown
            // 
            this.styleBrown.BackColor = System.Drawing.Color.Gainsboro;
            this.styleBrown.BmpButtonBack = ((System.Drawing.Bitmap)(resources.GetObject("styleBrown.BmpButtonBack")));
            this.styleBrown.BmpButtonBack2 = ((System.Drawing.Bitmap)(resources.GetObject("styleBrown.BmpButtonBack2")));
            this.styleBrown.BmpButtonClose = ((System.Drawing.Bitmap)(resources.GetObject("styleBrown.BmpButtonClose")));
            this.styleBrown.BmpButtonDis = ((System.Drawing.Bitmap)(resources.GetObject("styleBrown.BmpButtonDis")));
            this.styleBrown.BmpButtonEn = ((System.Drawing.Bitmap)(resources.GetObject("styleBrown.BmpButtonEn")));
            this.styleBrown.BmpButtonEnDis = ((System.Drawing.Bitmap)(resources.GetObject("styleBrown.BmpButtonEnDis")));
            this.styleBrown.BmpButtonEnter = ((System.Drawing.Bitmap)(resources.GetObject("styleBrown.BmpButtonEnter")));
            this.styleBrown.BmpButtonEnterH = ((System.Drawing.Bitmap)(resources.GetObject("styleBrown.BmpButtonEnterH")));
            this.styleBrown.BmpButtonEsc = ((System.Drawing.Bitmap)(resources.GetObject("styleBrown.BmpButtonEsc")));
            this.styleBrown.BmpButtonForward = ((System.Drawing.Bitmap)(resources.GetObject("styleBrown.BmpButtonForward")));
            this.styleBrown.BmpButtonForward2 = ((System.Drawing.Bitmap)(resources.GetObject("styleBrown.BmpButtonForward2")));
            this.styleBrown.BmpButtonOnOff = ((System.Drawing.Bitmap)(resources.GetObject("styleBrown.BmpButtonOnOff")));
            this.styleBrown.BmpButtonOnOff2 = ((System.Drawing.Bitmap)(resources.GetObject("styleBrown.BmpButtonOnOff2")));
            this.styleBrown.BmpButtonOnOffDis = ((System.Drawing.Bitmap)(resources.GetObject("styleBrown.BmpButtonOnOffDis")));
            this.styleBrown.BmpButtonSize = ((System.Drawing.Bitmap)(resources.GetObject("styleBrown.BmpButtonSize")));
            this.styleBrown.BmpCaption = ((System.Drawing.Bitmap)(resources.GetObject("styleBrown.BmpCaption")));
            this.styleBrown.ColorActiveBack = System.Drawing.Color.Khaki;
            this.styleBrown.ColorActiveBorder = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(220)))), ((int)(((byte)(128)))));
            this.styleBrown.ColorActiveCaption = System.Drawing.Color.DarkGoldenrod;
            this.styleBrown.ColorActiveCaptionText = System.Drawing.Color.White;
            this.styleBrown.ColorActiveForm = System.Drawing.Color.PaleGoldenrod;
            this.styleBrown.ColorActiveFormBorder = System.Drawing.Color.Yellow;
            this.styleBrown.ColorActiveText = System.Drawing.Color.SaddleBrown;
            this.styleBrown.ColorAlternateBack = System.Drawing.Color.DarkKhaki;
            this.styleBrown.ColorAltHeaderBack = System.Drawing.Color.Orange;
            this.styleBrown.ColorComment = System.Drawing.Color.Firebrick;
            this.styleBrown.ColorCommentSelect = System.Drawing.Color.LightCoral;
            this.styleBrown.ColorEditBack = System.Drawing.Color.Beige;
            this.styleBrown.ColorEditText = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(50)))), ((int)(((byte)(15)))));
            this.styleBrown.ColorGraphBack = System.Drawing.Color.Wheat;
            this.styleBrown.ColorGraphNorm = System.Drawing.Color.Green;
            this.styleBrown.ColorGraphRapid = System.Drawing.Color.Red;
            this.styleBrown.ColorGraphThread = System.Drawing.Color.Fuchsia;
            this.styleBrown.ColorGraphX = System.Drawing.Color.OrangeRed;
            this.styleBrown.ColorGraphY = System.Drawing.Color.YellowGreen;
            this.styleBrown.ColorGraphZ = System.Drawing.Color.HotPink;
            this.styleBrown.ColorHeaderBack = System.Drawing.Color.BurlyWood;
            this.styleBrown.ColorHeaderBorder = System.Drawing.Color.Chocolate;
            this.styleBrown.ColorHeaderText = System.Drawing.Color.PapayaWhip;
            this.styleBrown.ColorInactiveBack = System.Drawing.Color.Silver;
            this.styleBrown.ColorInactiveBorder = System.Drawing.Color.Silver;
            this.styleBrown.ColorInactiveCaption = System.Drawing.Color.Silver;
            this.styleBrown.ColorInactiveCaptionText = System.Drawing.Color.Gray;
            this.styleBrown.ColorInactiveText = System.Drawing.Color.Gray;
            this.styleBrown.ColorMenuBack = this.styleBrown.ColorActiveBack;
            this.styleBrown.ColorMenuBorder = this.styleBrown.ColorActiveBorder;
            this.styleBrown.ColorMenuFore = this.styleBrown.ColorActiveText;
            this.styleBrown.ColorMenuSelect = System.Drawing.Color.Firebrick;
            this.styleBrown.ColorSelectedBack = System.Drawing.Color.LightPink;
            this.styleBrown.ColorSelectedText = System.Drawing.Color.Firebrick;
            this.styleBrown.ColorSideBack = this.styleBrown.ColorActiveForm;
            this.styleBrown.ColorSideBorder = this.styleBrown.ColorActiveBorder;
            this.styleBrown.ColorSideButtonBack = this.styleBrown.ColorActiveBack;
            this.styleBrown.ColorSideButtonFore = System.Drawing.Color.SaddleBrown;
            this.styleBrown.ColorSideButtonSel = this.styleBrown.ColorSelectedBack;
            this.styleBrown.Dock = System.Windows.Forms.DockStyle.Fill;
            this.styleBrown.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 8F, System.Drawing.FontStyle.Regular);
            this.styleBrown.KeyBackSpButton = ((System.Drawing.Bitmap)(resources.GetObject("styleBrown.KeyBackSpButton")));
            this.styleBrown.KeyDownButton = ((System.Drawing.Bitmap)(resources.GetObject("styleBrown.KeyDownButton")));
            this.styleBrown.KeyEnterButton = ((System.Drawing.Bitmap)(resources.GetObject("styleBrown.KeyEnterButton")));
            this.styleBrown.KeyLeftButton = ((System.Drawing.Bitmap)(resources.GetObject("styleBrown.KeyLeftButton")));
            this.styleBrown.KeyRightButton = ((System.Drawing.Bitmap)(resources.GetObject("styleBrown.KeyRightButton")));
            this.styleBrown.KeyShiftButton = ((System.Drawing.Bitmap)(resources.GetObject("styleBrown.KeyShiftButton")));
            this.styleBrown.KeyShiftDpButton = ((System.Drawing.Bitmap)(resources.GetObject("styleBrown.KeyShiftDpButton")));
            this.styleBrown.KeyTabButton = ((System.Drawing.Bitmap)(resources.GetObject("styleBrown.KeyTabButton")));
            this.styleBrown.KeyUpButton = ((System.Drawing.Bitmap)(resources.GetObject("styleBrown.KeyUpButton")));
            this.styleBrown.Location = new System.Drawing.Point(0, 0);
            this.styleBrown.Name = "styleBrown";
            this.styleBrown.Size = new System.Drawing.Size(508, 308);
            this.styleBrown.TabIndex = 62;
            this.styleBrown.Text = "styleBrown";
            // 
            // Blue
            // 
            this.Blue.BackColor = System.Drawing.Color.Silver;
            this.Blue.Controls.Add(this.styleBlue);
            this.Blue.Location = new System.Drawing.Point(4, 28);
            this.Blue.Name = "Blue";
            this.Blue.Size = new System.Drawing.Size(504, 300);
            this.Blue.TabIndex = 1;
            this.Blue.Text = "Blue";
            // 
            // styleBlue
            // 
            this.styleBlue.BackColor = System.Drawing.Color.Gainsboro;
            this.styleBlue.BmpButtonBack = ((System.Drawing.Bitmap)(resources.GetObject("styleBlue.BmpButtonBack")));
            this.styleBlue.BmpButtonBack2 = ((System.Drawing.Bitmap)(resources.GetObject("styleBlue.BmpButtonBack2")));
            this.styleBlue.BmpButtonClose = ((System.Drawing.Bitmap)(resources.GetObject("styleBlue.BmpButtonClose")));
            this.styleBlue.BmpButtonDis = ((System.Drawing.Bitmap)(resources.GetObject("styleBlue.BmpButtonDis")));
            this.styleBlue.BmpButtonEn = ((System.Drawing.Bitmap)(resources.GetObject("styleBlue.BmpButtonEn")));
            this.styleBlue.BmpButtonEnDis = ((System.Drawing.Bitmap)(resources.GetObject("styleBlue.BmpButtonEnDis")));
            this.styleBlue.BmpButtonEnter = ((System.Drawing.Bitmap)(resources.GetObject("styleBlue.BmpButtonEnter")));
            this.styleBlue.BmpButtonEnterH = ((System.Drawing.Bitmap)(resources.GetObject("styleBlue.BmpButtonEnterH")));
            this.styleBlue.BmpButtonEsc = ((System.Drawing.Bitmap)(resources.GetObject("styleBlue.BmpButtonEsc")));
            this.styleBlue.BmpButtonForward = ((System.Drawing.Bitmap)(resources.GetObject("styleBlue.BmpButtonForward")));
            this.styleBlue.BmpButtonForward2 = ((System.Drawing.Bitmap)(resources.GetObject("styleBlue.BmpButtonForward2")));
            this.styleBlue.BmpButtonOnOff = ((System.Drawing.Bitmap)(resources.GetObject("styleBlue.BmpButtonOnOff")));
            this.styleBlue.BmpButtonOnOff2 = ((System.Drawing.Bitmap)(resources.GetObject("styleBlue.BmpButtonOnOff2")));
            this.styleBlue.BmpButtonOnOffDis = ((System.Drawing.Bitmap)(resources.GetObject("styleBlue.BmpButtonOnOffDis")));
            this.styleBlue.BmpButtonSize = ((System.Drawing.Bitmap)(resources.GetObject("styleBlue.BmpButtonSize")));
            this.styleBlue.BmpCaption = ((System.Drawing.Bitmap)(resources.GetObject("styleBlue.BmpCaption")));
            this.styleBlue.ColorActiveBack = System.Drawing.Color.PowderBlue;
            this.styleBlue.ColorActiveBorder = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.styleBlue.ColorActiveCaption = System.Drawing.Color.SteelBlue;
            this.styleBlue.ColorActiveCaptionText = System.Drawing.Color.White;
            this.styleBlue.ColorActiveForm = System.Drawing.Color.LightCyan;
            this.styleBlue.ColorActiveFormBorder = System.Drawing.Color.Cyan;
            this.styleBlue.ColorActiveText = System.Drawing.Color.Navy;
            this.styleBlue.ColorAlternateBack = System.Drawing.Color.SkyBlue;
            this.styleBlue.ColorAltHeaderBack = System.Drawing.Color.DodgerBlue;
            this.styleBlue.ColorComment = System.Drawing.Color.Green;
            this.styleBlue.ColorCommentSelect = System.Drawing.Color.LightGreen;
            this.styleBlue.ColorEditBack = System.Drawing.Color.White;
            this.styleBlue.ColorEditText = System.Drawing.Color.Black;
            this.styleBlue.ColorGraphBack = System.Drawing.Color.LightBlue;
            this.styleBlue.ColorGraphNorm = System.Drawing.Color.Green;
            this.styleBlue.ColorGraphRapid = System.Drawing.Color.Red;
            this.styleBlue.ColorGraphThread = System.Drawing.Color.Yellow;
            this.styleBlue.ColorGraphX = System.Drawing.Color.Magenta;
            this.styleBlue.ColorGraphY = System.Drawing.Color.LimeGreen;
            this.styleBlue.ColorGraphZ = System.Drawing.Color.MediumPurple;
            this.styleBlue.ColorHeaderBack = System.Drawing.Color.DeepSkyBlue;
            this.styleBlue.ColorHeaderBorder = System.Drawing.Color.RoyalBlue;
            this.styleBlue.ColorHeaderText = System.Drawing.Color.Navy;
            this.styleBlue.ColorInactiveBack = System.Drawing.Color.Silver;
            this.styleBlue.ColorInactiveBorder = System.Drawing.Color.Silver;
            this.styleBlue.ColorInactiveCaption = System.Drawing.Color.Silver;
            this.styleBlue.ColorInactiveCaptionText = System.Drawing.Color.Gray;
            this.styleBlue.ColorInactiveText = System.Drawing.Color.Gray;
            this.styleBlue.ColorMenuBack = this.styleBlue.ColorActiveBack;
            this.styleBlue.ColorMenuBorder = this.styleBlue.ColorActiveBorder;
            this.styleBlue.ColorMenuFore = this.styleBlue.ColorActiveText;
            this.styleBlue.ColorMenuSelect = System.Drawing.Color.White;
            this.styleBlue.ColorSelectedBack = System.Drawing.Color.SteelBlue;
            this.styleBlue.ColorSelectedText = System.Drawing.Color.White;
            this.styleBlue.ColorSideBack = this.styleBlue.ColorActiveForm;
            this.styleBlue.ColorSideBorder = this.styleBlue.ColorActiveBorder;
            this.styleBlue.ColorSideButtonBack = this.styleBlue.ColorActiveBack;
            this.styleBlue.ColorSideButtonFore = System.Drawing.Color.Navy;
            this.styleBlue.ColorSideButtonSel = this.styleBlue.ColorSelectedBack;
            this.styleBlue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.styleBlue.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 8F, System.Drawing.FontStyle.Regular);
            this.styleBlue.KeyBackSpButton = ((System.Drawing.Bitmap)(resources.GetObject("styleBlue.KeyBackSpButton")));
            this.styleBlue.KeyDownButton = ((System.Drawing.Bitmap)(resources.GetObject("styleBlue.KeyDownButton")));
            this.styleBlue.KeyEnterButton = ((System.Drawing.Bitmap)(resources.GetObject("styleBlue.KeyEnterButton")));
            this.styleBlue.KeyLeftButton = ((System.Drawing.Bitmap)(resources.GetObject("styleBlue.KeyLeftButton")));
            this.styleBlue.KeyRightButton = ((System.Drawing.Bitmap)(resources.GetObject("styleBlue.KeyRightButton")));
            this.styleBlue.KeyShiftButton = ((System.Drawing.Bitmap)(resources.GetObject("styleBlue.KeyShiftButton")));
            this.styleBlue.KeyShiftDpButton = ((System.Drawing.Bitmap)(resources.GetObject("styleBlue.KeyShiftDpButton")));
            this.styleBlue.KeyTabButton = ((System.Drawing.Bitmap)(resources.GetObject("styleBlue.KeyTabButton")));
            this.styleBlue.KeyUpButton = ((System.Drawing.Bitmap)(resources.GetObject("styleBlue.KeyUpButton")));
            this.styleBlue.Location = new System.Drawing.Point(0, 0);
            this.styleBlue.Name = "styleBlue";
            this.styleBlue.Size = new System.Drawing.Size(508, 308);
            this.styleBlue.TabIndex = 63;
            this.styleBlue.Text = "style1";
            // 
            // Gray
            // 
            this.Gray.BackColor = System.Drawing.Color.Silver;
            this.Gray.Controls.Add(this.styleGray);
            this.Gray.Location = new System.Drawing.Point(4, 28);
            this.Gray.Name = "Gray";
            this.Gray.Size = new System.Drawing.Size(504, 300);
            this.Gray.TabIndex = 2;
            this.Gray.Text = "Gray";
            // 
            // styleGray
            // 
            this.styleGray.BackColor = System.Drawing.Color.Gainsboro;
            this.styleGray.BmpButtonBack = ((System.Drawing.Bitmap)(resources.GetObject("styleGray.BmpButtonBack")));
            this.styleGray.BmpButtonBack2 = ((System.Drawing.Bitmap)(resources.GetObject("styleGray.BmpButtonBack2")));
            this.styleGray.BmpButtonClose = ((System.Drawing.Bitmap)(resources.GetObject("styleGray.BmpButtonClose")));
            this.styleGray.BmpButtonDis = ((System.Drawing.Bitmap)(resources.GetObject("styleGray.BmpButtonDis")));
            this.styleGray.BmpButtonEn = ((System.Drawing.Bitmap)(resources.GetObject("styleGray.BmpButtonEn")));
            this.styleGray.BmpButtonEnDis = ((System.Drawing.Bitmap)(resources.GetObject("styleGray.BmpButtonEnDis")));
            this.styleGray.BmpButtonEnter = ((System.Drawing.Bitmap)(resources.GetObject("styleGray.BmpButtonEnter")));
            this.styleGray.BmpButtonEnterH = ((System.Drawing.Bitmap)(resources.GetObject("styleGray.BmpButtonEnterH")));
            this.styleGray.BmpButtonEsc = ((System.Drawing.Bitmap)(resources.GetObject("styleGray.BmpButtonEsc")));
            this.styleGray.BmpButtonForward = ((System.Drawing.Bitmap)(resources.GetObject("styleGray.BmpButtonForward")));
            this.styleGray.BmpButtonForward2 = ((System.Drawing.Bitmap)(resources.GetObject("styleGray.BmpButtonForward2")));
            this.styleGray.BmpButtonOnOff = ((System.Drawing.Bitmap)(resources.GetObject("styleGray.BmpButtonOnOff")));
            this.styleGray.BmpButtonOnOff2 = ((System.Drawing.Bitmap)(resources.GetObject("styleGray.BmpButtonOnOff2")));
            this.styleGray.BmpButtonOnOffDis = ((System.Drawing.Bitmap)(resources.GetObject("styleGray.BmpButtonOnOffDis")));
            this.styleGray.BmpButtonSize = ((System.Drawing.Bitmap)(resources.GetObject("styleGray.BmpButtonSize")));
            this.styleGray.BmpCaption = null;
            this.styleGray.ColorActiveBack = System.Drawing.Color.Gainsboro;
            this.styleGray.ColorActiveBorder = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            this.styleGray.ColorActiveCaption = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(77)))), ((int)(((byte)(140)))));
            this.styleGray.ColorActiveCaptionText = System.Drawing.Color.White;
            this.styleGray.ColorActiveForm = System.Drawing.Color.WhiteSmoke;
            this.styleGray.ColorActiveFormBorder = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(77)))), ((int)(((byte)(140)))));
            this.styleGray.ColorActiveText = System.Drawing.Color.Black;
            this.styleGray.ColorAlternateBack = System.Drawing.Color.LightGray;
            this.styleGray.ColorAltHeaderBack = System.Drawing.Color.DarkGray;
            this.styleGray.ColorComment = System.Drawing.Color.Green;
            this.styleGray.ColorCommentSelect = System.Drawing.Color.LightGreen;
            this.styleGray.ColorEditBack = System.Drawing.Color.White;
            this.styleGray.ColorEditText = System.Drawing.Color.DarkBlue;
            this.styleGray.ColorGraphBack = System.Drawing.Color.WhiteSmoke;
            this.styleGray.ColorGraphNorm = System.Drawing.Color.Green;
            this.styleGray.ColorGraphRapid = System.Drawing.Color.Red;
            this.styleGray.ColorGraphThread = System.Drawing.Color.Gold;
            this.styleGray.ColorGraphX = System.Drawing.Color.Red;
            this.styleGray.ColorGraphY = System.Drawing.Color.Green;
            this.styleGray.ColorGraphZ = System.Drawing.Color.Blue;
            this.styleGray.ColorHeaderBack = System.Drawing.Color.DimGray;
            this.styleGray.ColorHeaderBorder = System.Drawing.Color.Black;
            this.styleGray.ColorHeaderText = System.Drawing.Color.White;
            this.styleGray.ColorInactiveBack = System.Drawing.Color.Silver;
            this.styleGray.ColorInactiveBorder = System.Drawing.Color.Silver;
            this.styleGray.ColorInactiveCaption = System.Drawing.Color.LightGray;
            this.styleGray.ColorInactiveCaptionText = System.Drawing.Color.Gray;
            this.styleGray.ColorInactiveText = System.Drawing.Color.Gray;
            this.styleGray.ColorMenuBack = this.styleGray.ColorActiveBack;
            this.styleGray.ColorMenuBorder = this.styleGray.ColorActiveBorder;
            this.styleGray.ColorMenuFore = this.styleGray.ColorActiveText;
            this.styleGray.ColorMenuSelect = System.Drawing.Color.White;
            this.styleGray.ColorSelectedBack = System.Drawing.Color.FromArgb(((int)(((byte)(79)))), ((int)(((byte)(156)))), ((int)(((byte)(211)))));
            this.styleGray.ColorSelectedText = System.Drawing.Color.White;
            this.styleGray.ColorSideBack = this.styleGray.ColorActiveForm;
            this.styleGray.ColorSideBorder = this.styleGray.ColorActiveBorder;
            this.styleGray.ColorSideButtonBack = this.styleGray.ColorActiveBack;
            this.styleGray.ColorSideButtonFore = System.Drawing.Color.Black;
            this.styleGray.ColorSideButtonSel = this.styleGray.ColorSelectedBack;
            this.styleGray.Dock = System.Windows.Forms.DockStyle.Fill;
            this.styleGray.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 8F, System.Drawing.FontStyle.Regular);
            this.styleGray.KeyBackSpButton = ((System.Drawing.Bitmap)(resources.GetObject("styleGray.KeyBackSpButton")));
            this.styleGray.KeyDownButton = ((System.Drawing.Bitmap)(resources.GetObject("styleGray.KeyDownButton")));
            this.styleGray.KeyEnterButton = ((System.Drawing.Bitmap)(resources.GetObject("styleGray.KeyEnterButton")));
            this.styleGray.KeyLeftButton = ((System.Drawing.Bitmap)(resources.GetObject("styleGray.KeyLeftButton")));
            this.styleGray.KeyRightButton = ((System.Drawing.Bitmap)(resources.GetObject("styleGray.KeyRightButton")));
            this.styleGray.KeyShiftButton = ((System.Drawing.Bitmap)(resources.GetObject("styleGray.KeyShiftButton")));
            this.styleGray.KeyShiftDpButton = ((System.Drawing.Bitmap)(resources.GetObject("styleGray.KeyShiftDpButton")));
            this.styleGray.KeyTabButton = ((System.Drawing.Bitmap)(resources.GetObject("styleGray.KeyTabButton")));
            this.styleGray.KeyUpButton = ((System.Drawing.Bitmap)(resources.GetObject("styleGray.KeyUpButton")));
            this.styleGray.Location = new System.Drawing.Point(0, 0);
            this.styleGray.Name = "styleGray";
            this.styleGray.Size = new System.Drawing.Size(508, 308);
            this.styleGray.TabIndex = 64;
            this.styleGray.Text = "style1";
            // 
            // SimpleFlat
            // 
            this.SimpleFlat.BackColor = System.Drawing.Color.Silver;
            this.SimpleFlat.Controls.Add(this.styleSimpleFlat);
            this.SimpleFlat.Location = new System.Drawing.Point(4, 28);
            this.SimpleFlat.Name = "SimpleFlat";
            this.SimpleFlat.Size = new System.Drawing.Size(504, 300);
            this.SimpleFlat.TabIndex = 3;
            this.SimpleFlat.Text = "SimpleFlat";
            // 
            // styleSimpleFlat
            // 
            this.styleSimpleFlat.BackColor = System.Drawing.Color.Gainsboro;
            this.styleSimpleFlat.BmpButtonBack = ((System.Drawing.Bitmap)(resources.GetObject("styleSimpleFlat.BmpButtonBack")));
            this.styleSimpleFlat.BmpButtonBack2 = ((System.Drawing.Bitmap)(resources.GetObject("styleSimpleFlat.BmpButtonBack2")));
            this.styleSimpleFlat.BmpButtonClose = ((System.Drawing.Bitmap)(resources.GetObject("styleSimpleFlat.BmpButtonClose")));
            this.styleSimpleFlat.BmpButtonDis = ((System.Drawing.Bitmap)(resources.GetObject("styleSimpleFlat.BmpButtonDis")));
            this.styleSimpleFlat.BmpButtonEn = ((System.Drawing.Bitmap)(resources.GetObject("styleSimpleFlat.BmpButtonEn")));
            this.styleSimpleFlat.BmpButtonEnDis = ((System.Drawing.Bitmap)(resources.GetObject("styleSimpleFlat.BmpButtonEnDis")));
            this.styleSimpleFlat.BmpButtonEnter = ((System.Drawing.Bitmap)(resources.GetObject("styleSimpleFlat.BmpButtonEnter")));
            this.styleSimpleFlat.BmpButtonEnterH = ((System.Drawing.Bitmap)(resources.GetObject("styleSimpleFlat.BmpButtonEnterH")));
            this.styleSimpleFlat.BmpButtonEsc = ((System.Drawing.Bitmap)(resources.GetObject("styleSimpleFlat.BmpButtonEsc")));
            this.styleSimpleFlat.BmpButtonForward = ((System.Drawing.Bitmap)(resources.GetObject("styleSimpleFlat.BmpButtonForward")));
            this.styleSimpleFlat.BmpButtonForward2 = ((System.Drawing.Bitmap)(resources.GetObject("styleSimpleFlat.BmpButtonForward2")));
            this.styleSimpleFlat.BmpButtonOnOff = ((System.Drawing.Bitmap)(resources.GetObject("styleSimpleFlat.BmpButtonOnOff")));
            this.styleSimpleFlat.BmpButtonOnOff2 = ((System.Drawing.Bitmap)(resources.GetObject("styleSimpleFlat.BmpButtonOnOff2")));
            this.styleSimpleFlat.BmpButtonOnOffDis = ((System.Drawing.Bitmap)(resources.GetObject("styleSimpleFlat.BmpButtonOnOffDis")));
            this.styleSimpleFlat.BmpButtonSize = ((System.Drawing.Bitmap)(resources.GetObject("styleSimpleFlat.BmpButtonSize")));
            this.styleSimpleFlat.BmpCaption = null;
            this.styleSimpleFlat.ColorActiveBack = System.Drawing.Color.Gainsboro;
            this.styleSimpleFlat.ColorActiveBorder = System.Drawing.Color.FromArgb(((int)(((byte)(138)))), ((int)(((byte)(133)))), ((int)(((byte)(140)))));
            this.styleSimpleFlat.ColorActiveCaption = System.Drawing.Color.FromArgb(((int)(((byte)(75)))), ((int)(((byte)(48)))), ((int)(((byte)(112)))));
            this.styleSimpleFlat.ColorActiveCaptionText = System.Drawing.Color.White;
            this.styleSimpleFlat.ColorActiveForm = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(225)))), ((int)(((byte)(230)))));
            this.styleSimpleFlat.ColorActiveFormBorder = System.Drawing.Color.FromArgb(((int)(((byte)(55)))), ((int)(((byte)(34)))), ((int)(((byte)(82)))));
            this.styleSimpleFlat.ColorActiveText = System.Drawing.Color.Black;
            this.styleSimpleFlat.ColorAlternateBack = System.Drawing.Color.LightGray;
            this.styleSimpleFlat.ColorAltHeaderBack = System.Drawing.Color.DarkGray;
            this.styleSimpleFlat.ColorComment = System.Drawing.Color.Green;
            this.styleSimpleFlat.ColorCommentSelect = System.Drawing.Color.LightGreen;
            this.styleSimpleFlat.ColorEditBack = System.Drawing.Color.White;
            this.styleSimpleFlat.ColorEditText = System.Drawing.Color.DarkBlue;
            this.styleSimpleFlat.ColorGraphBack = System.Drawing.Color.WhiteSmoke;
            this.styleSimpleFlat.ColorGraphNorm = System.Drawing.Color.Green;
            this.styleSimpleFlat.ColorGraphRapid = System.Drawing.Color.Red;
            this.styleSimpleFlat.ColorGraphThread = System.Drawing.Color.Gold;
            this.styleSimpleFlat.ColorGraphX = System.Drawing.Color.Red;
            this.styleSimpleFlat.ColorGraphY = System.Drawing.Color.Green;
            this.styleSimpleFlat.ColorGraphZ = System.Drawing.Color.Blue;
            this.styleSimpleFlat.ColorHeaderBack = System.Drawing.Color.DimGray;
            this.styleSimpleFlat.ColorHeaderBorder = System.Drawing.Color.Black;
            this.styleSimpleFlat.ColorHeaderText = System.Drawing.Color.White;
            this.styleSimpleFlat.ColorInactiveBack = System.Drawing.Color.Silver;
            this.styleSimpleFlat.ColorInactiveBorder = System.Drawing.Color.FromArgb(((int)(((byte)(163)))), ((int)(((byte)(158)))), ((int)(((byte)(165)))));
            this.styleSimpleFlat.ColorInactiveCaption = System.Drawing.Color.FromArgb(((int)(((byte)(163)))), ((int)(((byte)(157)))), ((int)(((byte)(166)))));
            this.styleSimpleFlat.ColorInactiveCaptionText = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(206)))), ((int)(((byte)(217)))));
            this.styleSimpleFlat.ColorInactiveText = System.Drawing.Color.Gray;
            this.styleSimpleFlat.ColorMenuBack = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(68)))), ((int)(((byte)(71)))));
            this.styleSimpleFlat.ColorMenuBorder = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(48)))), ((int)(((byte)(49)))));
            this.styleSimpleFlat.ColorMenuFore = System.Drawing.Color.White;
            this.styleSimpleFlat.ColorMenuSelect = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(245)))), ((int)(((byte)(140)))));
            this.styleSimpleFlat.ColorSelectedBack = System.Drawing.Color.FromArgb(((int)(((byte)(97)))), ((int)(((byte)(92)))), ((int)(((byte)(90)))));
            this.styleSimpleFlat.ColorSelectedText = System.Drawing.Color.White;
            this.styleSimpleFlat.ColorSideBack = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(48)))), ((int)(((byte)(51)))));
            this.styleSimpleFlat.ColorSideBorder = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(58)))), ((int)(((byte)(61)))));
            this.styleSimpleFlat.ColorSideButtonBack = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(68)))), ((int)(((byte)(71)))));
            this.styleSimpleFlat.ColorSideButtonFore = System.Drawing.Color.FromArgb(((int)(((byte)(254)))), ((int)(((byte)(254)))), ((int)(((byte)(254)))));
            this.styleSimpleFlat.ColorSideButtonSel = System.Drawing.Color.FromArgb(((int)(((byte)(97)))), ((int)(((byte)(92)))), ((int)(((byte)(90)))));
            this.styleSimpleFlat.Dock = System.Windows.Forms.DockStyle.Fill;
            this.styleSimpleFlat.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 8F, System.Drawing.FontStyle.Regular);
            this.styleSimpleFlat.KeyBackSpButton = ((System.Drawing.Bitmap)(resources.GetObject("styleSimpleFlat.KeyBackSpButton")));
            this.styleSimpleFlat.KeyDownButton = ((System.Drawing.Bitmap)(resources.GetObject("styleSimpleFlat.KeyDownButton")));
            this.styleSimpleFlat.KeyEnterButton = ((System.Drawing.Bitmap)(resources.GetObject("styleSimpleFlat.KeyEnterButton")));
            this.styleSimpleFlat.KeyLeftButton = ((System.Drawing.Bitmap)(resources.GetObject("styleSimpleFlat.KeyLeftButton")));
            this.styleSimpleFlat.KeyRightButton = ((System.Drawing.Bitmap)(resources.GetObject("styleSimpleFlat.KeyRightButton")));
            this.styleSimpleFlat.KeyShiftButton = ((System.Drawing.Bitmap)(resources.GetObject("styleSimpleFlat.KeyShiftButton")));
            this.styleSimpleFlat.KeyShiftDpButton = ((System.Drawing.Bitmap)(resources.GetObject("styleSimpleFlat.KeyShiftDpButton")));
            this.styleSimpleFlat.KeyTabButton = ((System.Drawing.Bitmap)(resources.GetObject("styleSimpleFlat.KeyTabButton")));
            this.styleSimpleFlat.KeyUpButton = ((System.Drawing.Bitmap)(resources.GetObject("styleSimpleFlat.KeyUpButton")));
            this.styleSimpleFlat.Location = new System.Drawing.Point(0, 0);
            this.styleSimpleFlat.Name = "styleSimpleFlat";
            this.styleSimpleFlat.Size = new System.Drawing.Size(508, 308);
            this.styleSimpleFlat.TabIndex = 65;
            this.styleSimpleFlat.Text = "style1";
            this.styleSimpleFlat.StyleFlat = 1;
             // 
            // SimpleWhite
            // 
            this.SimpleWhite.BackColor = System.Drawing.Color.Silver;
            this.SimpleWhite.Controls.Add(this.styleSimpleWhite);
            this.SimpleWhite.Location = new System.Drawing.Point(4, 28);
            this.SimpleWhite.Name = "SimpleWhite";
            this.SimpleWhite.Size = new System.Drawing.Size(504, 300);
            this.SimpleWhite.TabIndex = 4;
            this.SimpleWhite.Text = "SimpleFlatWhite";
            // 
            // styleSimpleWhite
            // 
            this.styleSimpleWhite.BackColor = System.Drawing.Color.Gainsboro;
            this.styleSimpleWhite.BmpButtonBack = ((System.Drawing.Bitmap)(resources.GetObject("styleGray.BmpButtonBack")));
            this.styleSimpleWhite.BmpButtonBack2 = ((System.Drawing.Bitmap)(resources.GetObject("styleGray.BmpButtonBack2")));
            this.styleSimpleWhite.BmpButtonClose = ((System.Drawing.Bitmap)(resources.GetObject("styleSimpleFlat.BmpButtonClose")));
            this.styleSimpleWhite.BmpButtonDis = ((System.Drawing.Bitmap)(resources.GetObject("styleSimpleFlat.BmpButtonDis")));
            this.styleSimpleWhite.BmpButtonEn = ((System.Drawing.Bitmap)(resources.GetObject("styleSimpleFlat.BmpButtonEn")));
            this.styleSimpleWhite.BmpButtonEnDis = ((System.Drawing.Bitmap)(resources.GetObject("styleSimpleFlat.BmpButtonEnDis")));
            this.styleSimpleWhite.BmpButtonEnter = ((System.Drawing.Bitmap)(resources.GetObject("styleSimpleFlat.BmpButtonEnter")));
            this.styleSimpleWhite.BmpButtonEnterH = ((System.Drawing.Bitmap)(resources.GetObject("styleGray.BmpButtonEnterH")));
            this.styleSimpleWhite.BmpButtonEsc = ((System.Drawing.Bitmap)(resources.GetObject("styleSimpleFlat.BmpButtonEsc")));
            this.styleSimpleWhite.BmpButtonForward = ((System.Drawing.Bitmap)(resources.GetObject("styleGray.BmpButtonForward")));
            this.styleSimpleWhite.BmpButtonForward2 = ((System.Drawing.Bitmap)(resources.GetObject("styleGray.BmpButtonForward2")));
            this.styleSimpleWhite.BmpButtonOnOff = ((System.Drawing.Bitmap)(resources.GetObject("styleSimpleWhite.BmpButtonOnOff")));
            this.styleSimpleWhite.BmpButtonOnOff2 = ((System.Drawing.Bitmap)(resources.GetObject("styleSimpleWhite.BmpButtonOnOff2")));
            this.styleSimpleWhite.BmpButtonOnOffDis = ((System.Drawing.Bitmap)(resources.GetObject("styleSimpleWhite.BmpButtonOnOffDis")));
            this.styleSimpleWhite.BmpButtonSize = ((System.Drawing.Bitmap)(resources.GetObject("styleSimpleFlat.BmpButtonSize")));
            this.styleSimpleWhite.BmpCaption = null;
            this.styleSimpleWhite.ColorActiveBack = System.Drawing.Color.Gainsboro;
            this.styleSimpleWhite.ColorActiveBorder = System.Drawing.Color.FromArgb(((int)(((byte)(135)))), ((int)(((byte)(70)))), ((int)(((byte)(164)))));
            this.styleSimpleWhite.ColorActiveCaption = System.Drawing.Color.FromArgb(((int)(((byte)(75)))), ((int)(((byte)(48)))), ((int)(((byte)(112)))));
            this.styleSimpleWhite.ColorActiveCaptionText = System.Drawing.Color.White;
            this.styleSimpleWhite.ColorActiveForm = System.Drawing.Color.FromArgb(((int)(((byte)(239)))), ((int)(((byte)(240)))), ((int)(((byte)(242)))));
            this.styleSimpleWhite.ColorActiveFormBorder = System.Drawing.Color.FromArgb(((int)(((byte)(56)))), ((int)(((byte)(34)))), ((int)(((byte)(82)))));
            this.styleSimpleWhite.ColorActiveText = System.Drawing.Color.Black;
            this.styleSimpleWhite.ColorAlternateBack = System.Drawing.Color.LightGray;
            this.styleSimpleWhite.ColorAltHeaderBack = System.Drawing.Color.DarkGray;
            this.styleSimpleWhite.ColorComment = System.Drawing.Color.Green;
            this.styleSimpleWhite.ColorCommentSelect = System.Drawing.Color.LightGreen;
            this.styleSimpleWhite.ColorEditBack = System.Drawing.Color.White;
            this.styleSimpleWhite.ColorEditText = System.Drawing.Color.DarkBlue;
            this.styleSimpleWhite.ColorGraphBack = System.Drawing.Color.WhiteSmoke;
            this.styleSimpleWhite.ColorGraphNorm = System.Drawing.Color.Green;
            this.styleSimpleWhite.ColorGraphRapid = System.Drawing.Color.Red;
            this.styleSimpleWhite.ColorGraphThread = System.Drawing.Color.Gold;
            this.styleSimpleWhite.ColorGraphX = System.Drawing.Color.Red;
            this.styleSimpleWhite.ColorGraphY = System.Drawing.Color.Green;
            this.styleSimpleWhite.ColorGraphZ = System.Drawing.Color.Blue;
            this.styleSimpleWhite.ColorHeaderBack = System.Drawing.Color.DimGray;
            this.styleSimpleWhite.ColorHeaderBorder = System.Drawing.Color.Black;
            this.styleSimpleWhite.ColorHeaderText = System.Drawing.Color.White;
            this.styleSimpleWhite.ColorInactiveBack = System.Drawing.Color.Silver;
            this.styleSimpleWhite.ColorInactiveBorder = System.Drawing.Color.FromArgb(((int)(((byte)(163)))), ((int)(((byte)(158)))), ((int)(((byte)(165)))));
            this.styleSimpleWhite.ColorInactiveCaption = System.Drawing.Color.FromArgb(((int)(((byte)(163)))), ((int)(((byte)(157)))), ((int)(((byte)(166)))));
            this.styleSimpleWhite.ColorInactiveCaptionText = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(206)))), ((int)(((byte)(217)))));
            this.styleSimpleWhite.ColorInactiveText = System.Drawing.Color.Gray;
            this.styleSimpleWhite.ColorMenuBack = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.styleSimpleWhite.ColorMenuBorder = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(193)))), ((int)(((byte)(196)))));
            this.styleSimpleWhite.ColorMenuFore = System.Drawing.Color.Black;
            this.styleSimpleWhite.ColorMenuSelect = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(100)))));
            this.styleSimpleWhite.ColorSelectedBack = System.Drawing.Color.FromArgb(((int)(((byte)(210)))), ((int)(((byte)(192)))), ((int)(((byte)(216)))));
            this.styleSimpleWhite.ColorSelectedText = System.Drawing.Color.White;
            this.styleSimpleWhite.ColorSideBack = System.Drawing.Color.FromArgb(((int)(((byte)(239)))), ((int)(((byte)(240)))), ((int)(((byte)(242)))));
            this.styleSimpleWhite.ColorSideBorder = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(230)))), ((int)(((byte)(232)))));
            this.styleSimpleWhite.ColorSideButtonBack = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.styleSimpleWhite.ColorSideButtonFore = System.Drawing.Color.FromArgb(((int)(((byte)(69)))), ((int)(((byte)(69)))), ((int)(((byte)(69)))));
            this.styleSimpleWhite.ColorSideButtonSel = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(216)))), ((int)(((byte)(213)))));
            this.styleSimpleWhite.Dock = System.Windows.Forms.DockStyle.Fill;
            this.styleSimpleWhite.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 8F, System.Drawing.FontStyle.Regular);
            this.styleSimpleWhite.KeyBackSpButton = ((System.Drawing.Bitmap)(resources.GetObject("styleGray.KeyBackSpButton")));
            this.styleSimpleWhite.KeyDownButton = ((System.Drawing.Bitmap)(resources.GetObject("styleGray.KeyDownButton")));
            this.styleSimpleWhite.KeyEnterButton = ((System.Drawing.Bitmap)(resources.GetObject("styleGray.KeyEnterButton")));
            this.styleSimpleWhite.KeyLeftButton = ((System.Drawing.Bitmap)(resources.GetObject("styleGray.KeyLeftButton")));
            this.styleSimpleWhite.KeyRightButton = ((System.Drawing.Bitmap)(resources.GetObject("styleGray.KeyRightButton")));
            this.styleSimpleWhite.KeyShiftButton = ((System.Drawing.Bitmap)(resources.GetObject("styleGray.KeyShiftButton")));
            this.styleSimpleWhite.KeyShiftDpButton = ((System.Drawing.Bitmap)(resources.GetObject("styleGray.KeyShiftDpButton")));
            this.styleSimpleWhite.KeyTabButton = ((System.Drawing.Bitmap)(resources.GetObject("styleGray.KeyTabButton")));
            this.styleSimpleWhite.KeyUpButton = ((System.Drawing.Bitmap)(resources.GetObject("styleGray.KeyUpButton")));
            this.styleSimpleWhite.Location = new System.Drawing.Point(0, 0);
            this.styleSimpleWhite.Name = "styleSimpleWhite";
            this.styleSimpleWhite.Size = new System.Drawing.Size(508, 308);
            this.styleSimpleWhite.TabIndex = 66;
            this.styleSimpleWhite.Text = "style2";
            this.styleSimpleWhite.StyleFlat = 2;
            //
            // SettingsPage
            //
            this.SettingsPage.Controls.Add(this.panelKeyb);
            this.SettingsPage.Controls.Add(this.panelMouse);
            this.SettingsPage.Controls.Add(this.btnCancel);
            this.SettingsPage.Controls.Add(this.btnApply);
            this.SettingsPage.Controls.Add(this.panelMOP);
            this.SettingsPage.Location = new System.Drawing.Point(4, 32);
            this.SettingsPage.Name = "SettingsPage";
            this.SettingsPage.Size = new System.Drawing.Size(512, 332);
            this.SettingsPage.TabIndex = 1;
            this.SettingsPage.Text = "Keyboard";
            // 
            // panelKeyb
            // 
            this.panelKeyb.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.panelKeyb.BorderColor = System.Drawing.SystemColors.GrayText;
            this.panelKeyb.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.Single;
            this.panelKeyb.Controls.Add(this.checkBoxAutoKb);
            this.panelKeyb.Controls.Add(this.labelmax);
            this.panelKeyb.Controls.Add(this.checkBoxErrorSound);
            this.panelKeyb.Controls.Add(this.label5);
            this.panelKeyb.Controls.Add(this.labelKey1);
            this.panelKeyb.Controls.Add(this.checkBoxBeepUsb);
            this.panelKeyb.Controls.Add(this.trackErrorSound);
            this.panelKeyb.Controls.Add(this.labelKey);
            this.panelKeyb.Location = new System.Drawing.Point(2, 2);
            this.panelKeyb.Name = "panelKeyb";
            this.panelKeyb.Size = new System.Drawing.Size(506, 98);
            // 
            // panelMouse
            // 
            this.panelMouse.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.panelMouse.BorderColor = System.Drawing.SystemColors.GrayText;
            this.panelMouse.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.Single;
            this.panelMouse.Controls.Add(this.textBoxDclickTime);
            this.panelMouse.Controls.Add(this.labelDclickTime);
            this.panelMouse.Controls.Add(this.labelMouse);
            this.panelMouse.Location = new System.Drawing.Point(2, 101);
            this.panelMouse.Name = "panelMouse";
            this.panelMouse.Size = new System.Drawing.Size(506, 44);
            // 
            // labelKey
            // 
            this.labelKey.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 12F, TelmeDor.Config.FontStyleText);
            this.labelKey.Location = new System.Drawing.Point(2, 2);
            this.labelKey.Name = "labelKey";
            this.labelKey.Size = new System.Drawing.Size(501, 20);
            this.labelKey.Text = "Keyboard";
            // 
            // checkBoxAutoKb
            // 
            this.checkBoxAutoKb.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10F, TelmeDor.Config.FontStyleText);
            this.checkBoxAutoKb.Location = new System.Drawing.Point(6, 20);
            this.checkBoxAutoKb.Name = "checkBoxAutoKb";
            this.checkBoxAutoKb.Size = new System.Drawing.Size(160, 26);
            this.checkBoxAutoKb.TabIndex = 10;
            this.checkBoxAutoKb.Text = "Auto keyboard";
            this.checkBoxAutoKb.CheckStateChanged += new System.EventHandler(this.checkBoxAutoKb_CheckStateChanged);
            // 
            // labelmax
            // 
            this.labelmax.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.labelmax.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 12F, TelmeDor.Config.FontStyleText);
            this.labelmax.Location = new System.Drawing.Point(450, 48);
            this.labelmax.Name = "labelmax";
            this.labelmax.Size = new System.Drawing.Size(50, 25);
            this.labelmax.Text = "Max";
            //
            // checkBoxErrorSound
            //
            this.checkBoxErrorSound.Checked = true;
            this.checkBoxErrorSound.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxErrorSound.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10F, TelmeDor.Config.FontStyleText);
            this.checkBoxErrorSound.Location = new System.Drawing.Point(208, 20);
            this.checkBoxErrorSound.Name = "checkBoxErrorSound";
            this.checkBoxErrorSound.Size = new System.Drawing.Size(240, 21);
            this.checkBoxErrorSound.TabIndex = 1;
            this.checkBoxErrorSound.Text = "Enable Error Beep";
            this.checkBoxErrorSound.CheckStateChanged += new System.EventHandler(this.checkBoxErrorSound_CheckStateChanged);
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10F, TelmeDor.Config.FontStyleText);
            this.label5.Location = new System.Drawing.Point(2, 50);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(198, 20);
            this.label5.Text = "Error message sound:";
            // 
            // trackErrorSound
            // 
            this.trackErrorSound.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.trackErrorSound.Location = new System.Drawing.Point(200, 36);
            this.trackErrorSound.Name = "trackErrorSound";
            this.trackErrorSound.Size = new System.Drawing.Size(250, 40);
            this.trackErrorSound.TabIndex = 3;
            this.trackErrorSound.Maximum = 65535;
            this.trackErrorSound.TickFrequency = 1000;
            this.trackErrorSound.ValueChanged += new System.EventHandler(this.trackErrorSound_ValueChanged);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.InitializeComponentPart2();
            this.InitializeComponentPart3();
            this.InitializeComponentPart4();
        }
    }
}
