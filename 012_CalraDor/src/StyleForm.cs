/*
 * Holds the instance state of the partial StyleForm class, a TouchForm: flags, counters, stream
 * and process handles grouped by region, followed by fields for the controls on its tab pages.
 * Only two members carry logic. EventValueApply routes subscriptions into the private _rApply
 * delegate, and Modified keeps the window caption and five buttons in step with the bModified
 * flag. Every field here starts at its language default of false, zero or null, so any method that
 * reads one before it is assigned sees that default.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.ComponentModel;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Security.AccessControl;
using System.Globalization;
using System.IO.Compression;
using System.Xml.Serialization;
using System.Net.Mail;
using TelmeDor;

namespace CalraDor
{
    public partial class StyleForm : TouchForm
    {
        #region Local objects
        /// <summary>
        /// Both start at zero. A long defaults to 0, and TimeSpan is a struct that defaults to
        /// TimeSpan.Zero rather than null, so reading either before assignment gives a zero
        /// duration instead of throwing.
        /// </summary>
        private long lOpTime;
        private TimeSpan tsOpTime;
        private bool bIsError;

        private bool bInitAll;

        // Special process ID
        private Process prExplorer;
        /// <summary>
        /// These Process references outlive the method that assigns them. Both are null until set,
        /// so any later access needs a null check. An exited process object also stays referenced
        /// here until the field is overwritten.
        /// </summary>
        private Process prTouch1;

        //Event
        public EventHandler EventDateChange;

        //File objects
        private StreamReader sr;
        /// <summary>
        /// The reader and writer live at instance level, so a stream opened in one method stays
        /// open across calls until something closes or replaces it. Both start null.
        /// </summary>
        private StreamWriter sw;


        //Set language
        private bool bSetLang;
        private bool bChangeIP;
        private bool bActIp;

        // Mail window
        private bool bChangeMail;

        //Display window
        private bool bChangeDispl;

        //Program language
        private bool bChangeProgLang;

        //Date window
        private bool bChangeDate;
        private bool bChangeTime;

        //Open/save window
        private bool bEnableFreezeAWin;
        private bool bEnableFreezeSWin;

        //OSK signals
        private bool bClickOk;
        private bool bEnableBeep;

        //End Beep
        private bool bEnableButtLogs;
        private bool bEnableBeepKey;

        private bool bLeftHand;

        private bool bIconsXml;
        private int iIconsDir;


        /// <summary>
        /// This is an int index that defaults to 0, which is a valid list position. An unassigned
        /// value therefore looks like the first entry, not like the -1 that Windows Forms combo
        /// boxes use for "no selection".
        /// </summary>
        private int languageKbUSBIndex;

        private bool bLoad;

        private int thWork;
        private int thComp;
        private int thCt;

        private bool bGetIPinfoRun;

        //info
        public bool VelretorNowIs;
        private bool NETLinkStatus;

        //Event delegates
        private EventValueApplyDelegate _rApply;


        #endregion //Local objects


        #region Obsluga CulturaInfo

        /// <summary>
        /// Both arrays are null until filled, so reading Length or indexing either one before
        /// assignment throws NullReferenceException.
        /// </summary>
        private CultureInfo[] cInfoList;
        private string[] cInfoListLayoutName;

        #endregion


        #region Obsluga USB dla programu CalibIni (Backup & Restore)

        /// <summary>
        /// No access modifier is given, so this field, like those in the next region, is private by
        /// C# default.
        /// </summary>
        bool btnDisForBackup;

        #endregion

        #region Obsluga pliku z uprawnieniami

        /// <summary>
        /// The widths here are narrow: sbyte holds -128 to 127 and UInt16 holds 0 to 65535.
        /// Arithmetic that goes past those ranges wraps silently unless it runs in a checked
        /// context.
        /// </summary>
        sbyte callSecurityNr;
        byte[] Security_FData;
        string Security_FileName;
        int Security_cnt;
        UInt16 Security_Refresh;
        int Security_Year;
        Int32 Security_Type;  //Numer 'serii'
        uint Security_Ser;  //Pelen numer 'serii'
        Int32 Security_ChMill;
        Int32 Security_ChTurn;
        Int32 Security_ChRobot;
        Int32 Security_Ax;
        Int32 Security_Sp;
        uint Security_Dat;
        /// <summary>
        /// long and Int64 name the same 64-bit type, so Security_PayDat and Security_PayOffset
        /// combine without conversion. Security_Dat is uint and widens to long implicitly.
        /// </summary>
        long Security_PayDat;
        Int64 Security_PayOffset;
        bool Security_GetNOk;


        private int iStorePages;
        private int iRamPage;
        private int iPageSize;

        /// <summary>
        /// A product of the int page fields above is computed in 32 bits before it could be stored
        /// in this ulong. For example, 70000 * 70000 overflows past 2,147,483,647 unless one
        /// operand is cast to a wider type first.
        /// </summary>
        private ulong uMemVal;

        #endregion


        #region Obsluga interfejsu OSK

        //Process exited
        private ProcExitedDelegate ProcExited;

        #endregion


        #region Obsluga dwukierunkowa

        /// <summary>
        /// This is the backing field for Modified. Write through the property instead, because
        /// assigning this field directly skips the caption and button updates.
        /// </summary>
        private bool bModified;
        //Event delegates
        private EventChangeColorDelegate _Color;

        #endregion


        #region Obsluga procesow zewnetrznych

        // uniwersalne dla aplikacji
        private bool? FixPassExp = null;
        /// <summary>
        /// FixPassExp, just above, is a bool? explicitly set to null, which gives it a third state
        /// distinct from true and false; tests on it need HasValue or an explicit comparison. The
        /// share name, directory, user array and process below all start null.
        /// </summary>
        private string FixShareName;
        private string FixShareDir;
        private string[] FixCreateShareUser;
        private Process FixShareProc;


        #endregion


        #region Components

        /// <summary>
        /// These menu items carry the full TelmeDor prefix even though the namespace is imported.
        /// Both spellings name the same type, as with the unprefixed VELRETORPanel fields further
        /// down.
        /// </summary>
        private TelmeDor.VelretorMenuItem miTouchCal;
        private TelmeDor.VelretorMenuItem menuItem2;
        private TelmeDor.VelretorMenuItem menuItem3;
        private TelmeDor.VelretorMenuItem menuItem4;
        private TelmeDor.VelretorMenuItem menuItem5;
        private TelmeDor.VelretorMenuItem menuItem6;
        private TelmeDor.VelretorMenuItem menuItem7;
        private TelmeDor.VelretorMenuItem menuItem8;
        private TelmeDor.VelretorMenuItem menuItem1;

        /// <summary>
        /// It is typed as IContainer, the interface Windows Forms uses to group components so that
        /// disposing the container disposes all of them. It is null until something creates it.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private TabControl SettingsTab;

        #region Style Tabs
        private TabPage StylesPage;
        private TabControl StylesTab;

        private TabPage LanguagePage;
        private TabPage Brown;
        private TabPage Blue;
        private TabPage Gray;
        private TabPage SimpleFlat;
        private TabPage SimpleWhite;

        private Style styleBrown;
        private Style styleBlue;
        private Style styleGray;
        private Style styleSimpleFlat;
        private Style styleSimpleWhite;
        #endregion
        #region Settings tab
        private TabPage SettingsPage;
        private CheckBox checkBoxSound;
        private CheckBox checkBoxLogButtons;
        private CheckBox checkBoxSoundF100;
        private TelmeDor.VELRETORPanel panelMOP;
        private Label labelMOP;
        private Label labelKbUSBLang;
        private Label labelKey;
        private Label labelKey1;
        private Label labelMouse;



        private Label labelDclickTime;
        private TelmeDor.NumericTextBox textBoxDclickTime;



        private TelmeDor.VELRETORComboBox comboKbUSBLang;
        private Label labelPanel1;
        /// <summary>
        /// Windows Forms radio buttons exclude each other only among siblings in the same parent
        /// control. The four Sw/Hw pairs stay independent of each other only if each pair sits in a
        /// different container, such as panel1 to panel4.
        /// </summary>
        private RadioButton radioSw1;
        private RadioButton radioHw1;
        private Label labelPanel4;
        private RadioButton radioSw4;
        private RadioButton radioHw4;
        private Label labelPanel3;
        private RadioButton radioSw3;
        private RadioButton radioHw3;
        private Label labelPanel2;
        private RadioButton radioSw2;
        private RadioButton radioHw2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel2;
        #endregion
        #region Buttons
        /// <summary>
        /// Several Btn fields share one declaration. btnApply, btnDate, btnDispl, btnIP and btnLang
        /// are the five that the Modified setter enables or disables; btnCancel through btnCancel4
        /// are not touched there.
        /// </summary>
        private Btn btnCancel, btnApply;
        private Btn btnRegAllSave;
        private Btn btnCal;
        private Btn btnRegLoad;
        private Btn btnRegSave;
        private Btn btnCancel1, btnDispl;
        private Btn btnCancel3, btnDate;
        private Btn btnCancel2, btnIP;
        private Btn btnGetIP;
        private Btn btnNetwork;
        private Btn btnCancel4;
        private Btn btnLang;
        #endregion
        #region IP tab
        private System.Windows.Forms.Label labelIPAddress;
        #endregion
        private System.Windows.Forms.CheckBox checkBoxBeepUsb;
        private System.Windows.Forms.CheckBox checkBoxCopyMachine;
        private TelmeDor.VELRETORPanel panelScreen;
        private System.Windows.Forms.CheckBox checkBoxLeft;
        private System.Windows.Forms.CheckBox checkBoxEditor;
        private System.Windows.Forms.CheckBox checkBoxPlcButtonInverse;
        private System.Windows.Forms.CheckBox checkBoxPlcNoChangeColor;
        private System.Windows.Forms.CheckBox checkBoxOpenWin;
        private TelmeDor.VELRETORPanel panelDirIcons;
        private System.Windows.Forms.Label labelIcons;
        private System.Windows.Forms.Label labelDirDrives;
        private System.Windows.Forms.Label labelVis;
        private System.Windows.Forms.RadioButton radioIconNone;
        private System.Windows.Forms.RadioButton radioIconSmall;
        private System.Windows.Forms.RadioButton radioIconBig;
        private System.Windows.Forms.CheckBox checkBoxVisDrives;
        private FileDialogOpenNew velretorOpenFileDialog;
        private FileDialogSaveNew velretorSaveFileDialog;
        private TelmeDor.VELRETORPanel panelRes;
        private System.Windows.Forms.RadioButton radioRes3;
        private System.Windows.Forms.RadioButton radioRes2;
        private System.Windows.Forms.RadioButton radioRes1;
        private System.Windows.Forms.CheckBox checkRes1;
        private System.Windows.Forms.CheckBox checkSize2;
        private System.Windows.Forms.CheckBox checkSize1;
        private System.Windows.Forms.CheckBox checkRes2;
        private System.Windows.Forms.CheckBox checkSize3;
        private System.Windows.Forms.CheckBox checkBoxDisTouch;
        private System.Windows.Forms.CheckBox checkBaseGesture;
        private System.Windows.Forms.MonthCalendar monthCalendar;
        private System.Windows.Forms.NumericUpDown numericYear;
        private System.Windows.Forms.DateTimePicker dateTimePicker;
        private System.Windows.Forms.TrackBar trackMem;
        private System.Windows.Forms.Label labelYear;
        private System.Windows.Forms.Label labelRes;
        private System.Windows.Forms.Label labelTime;
        private System.Windows.Forms.Label labelNowInfo;
        private TelmeDor.VELRETORLabel labelMemInfo;
        private Btn buttonGC;
        private System.Windows.Forms.Label labelMem;
        private TelmeDor.VELRETORLabel labelOpTime;
        private TelmeDor.VELRETORPanel panelMem;
        private TelmeDor.VELRETORPanel panelIP;
        private TelmeDor.NumericTextBox textBoxGateway;
        private System.Windows.Forms.Label labelGateway;
        private TelmeDor.NumericTextBox textBoxSubnet;
        private System.Windows.Forms.Label labelSubnet;
        private TelmeDor.NumericTextBox textBoxIP;
        private System.Windows.Forms.Label labelStaticIP;
        private System.Windows.Forms.Label labelStaticMask;
        private System.Windows.Forms.Label labelStaticGate;
        private System.Windows.Forms.Label labelIP;
        private System.Windows.Forms.Label labelSWins;
        private System.Windows.Forms.Label labelPWins;
        private TelmeDor.NumericTextBox textBoxPWins;
        private System.Windows.Forms.Label labelSDns;
        private TelmeDor.NumericTextBox textBoxSDns;
        private System.Windows.Forms.Label labelPDns;
        private TelmeDor.NumericTextBox textBoxPDns;
        private TelmeDor.NumericTextBox textBoxSWins;
        private System.Windows.Forms.Label labelNetStatus;
        private System.Windows.Forms.Label labelMAC;
        private System.Windows.Forms.Label labelMACvalue;
        private TelmeDor.ImageControl imageNetStatus;
        private System.Windows.Forms.CheckBox checkBoxRegKeys;
        private TelmeDor.VELRETORLabel labelMemInfoS;
        private System.Windows.Forms.Label labelMemProg;
        private System.Windows.Forms.Label labelMemStore;
        private TelmeDor.VELRETORPanel panelDate;
        private System.Windows.Forms.CheckBox checkDHCP;
        private System.Windows.Forms.Label labelMemSizePr;
        private System.Windows.Forms.Label labelMemSizeSt;
        private System.Windows.Forms.TabPage DisplayPage;
        private System.Windows.Forms.TabPage DatePage;
        private System.Windows.Forms.TabPage MemPage;
        private System.Windows.Forms.TabPage IPPage;
        private System.Windows.Forms.TabPage SystemPage;
        private System.Windows.Forms.TabPage SecurityPage;
        private Label labelMemExtra;
        private TelmeDor.VELRETORPanel panelReg;
        private Label labelReg;
        private Label labelCName;
        private Label labelAdapter;
        private VELRETORComboBox comboAdapter;
        private WebBrowser webBrowser;
        private CheckBox checkBoxErrorSound;
        private Label label5;
        private Label labelmax;
        private Btn btnSelInactive;
        private TelmeDor.VELRETORPanel panelKeyb;
        private TelmeDor.VELRETORPanel panelMouse;
        private CheckBox checkBoxFreezSaved;
        private CheckBox checkBoxFreezeAll;
        private CheckBox checkBoxPosSign;
        private CheckBox checkBoxPosPlus;
        private Btn btnScreenSaver;
        private TelmeDor.VELRETORPanel panelHelp;
        private TelmeDor.VELRETORPanel panelCpage;
        private System.Windows.Forms.Label labelHelp;
        private VELRETORComboBox comboHelp;
        private TrackBar trackErrorSound;
        private TelmeDor.VELRETORPanel panelBackup;
        private Btn btnBackupSave;
        private System.Windows.Forms.Label labelBackup;
        private CheckBox checkBoxLogs;
        private RadioButton radio4week3;
        private RadioButton radio3week2;
        private RadioButton radio2week1;
        private RadioButton radio1day;
        private TelmeDor.VELRETORPanel panelLastLogs;
        private System.Windows.Forms.Label labelLastLogs;
        private ProgressBar progressBar;
        private Label labelProgressSave;
        private TelmeDor.VELRETORPanel panelCal;
        private VELRETORComboBox comboCalib;
        private TelmeDor.VELRETORPanel panelSecurity;
        private Btn buttonDelay;
        private Btn buttonGenerate;
        private TelmeDor.VELRETORLabel labelProgress;
        private Btn buttonOpen;
        private TelmeDor.VELRETORComboBox comboPermType;
        private VELRETORLabel textPermissions;
        private VELRETORPanel nPanel_ESMod;
        private VELRETORLabel labelOptMod;
        private VELRETORPanel nPanel_TimMod;
        private VELRETORLabel label_AddTime;

        #region Change System Language

        //System and keyboard languages
        private Label labelDescr;
        private NumericTextBox textBoxDescr;

        private VELRETORPanel panelSysLang;
        private VELRETORComboBox comboSysLang;
        private Label labelSysLang;

        private VELRETORComboBox comboKbLang;
        private Label labelKbLang;

        private VELRETORComboBox comboCodepage;
        private Label labelCodepage;
        #endregion
        #region Logs
        private Btn btnRegDelAdmin;
        private System.Windows.Forms.CheckBox checkBoxZip;
        private System.Windows.Forms.CheckBox checkBoxSending;
        private CheckBox checkBoxAutoKb;
        private System.Windows.Forms.CheckBox checkBoxUsersExe;
        private System.Windows.Forms.CheckBox checkBoxSystemReport;
        private CheckBox checkBoxExportGraph;
        private Btn btnLoadBackup;

        private Btn btnBackupPath;
        private Label labelBackupPath;
        private Btn btnCreatePosLog;

        private VELRETORPanel panelXmlIcons;
        private VELRETORLabel labelXmlIcons;
        private RadioButton radioXmlBig;
        private RadioButton radioXmlSmall;
        #endregion
        #region SMTP - Wysylanie logow
        private Btn btnMail;
        private CheckBox checkBoxMailSend;
        private VELRETORPanel panelMail;
        private Label labelMail;
        private Label labelMailSmtp;
        private Label labelMailSmtpPort;
        private Label labelMailUserName;
        private Label labelMailPassword;
        private Label labelMailSendFrom;
        private Label labelMailSendTo;
        private Label labelMailSendCc;
        private CheckBox checkBoxMailSsl;
        private CheckBox checkBoxMailAuthor;
        private NumericTextBox textBoxMailSmtp;
        private NumericTextBox textBoxMailSmtpPort;
        private NumericTextBox textBoxMailUserName;
        private NumericTextBox textBoxMailPassword;
        private NumericTextBox textBoxMailSendFrom;
        private NumericTextBox textBoxMailSendTo;
        private NumericTextBox textBoxMailSendCc;
        private VELRETORLabel labelMailTUserName;
        private VELRETORLabel labelMailTPassword;
        private VELRETORLabel labelMailTSendTo;
        private VELRETORPanel panelMailAuto;
        private Label labelMailSendToAuto;
        private Label labelMailEvent;
        private NumericTextBox textBoxMailSendToAuto;
        private CheckBox checkBoxMailAutoErr;
        private CheckBox checkBoxMailAutoFin;
        private CheckBox checkBoxMailAutoFinNr;
        private NumericUpDown numMailAutoFinNr;


        #endregion
        #region Ping Jump
        private NumericTextBox textPing;
        private Btn btnPing;
        #endregion
        #region VELRETORInstall menu
        private VELRETORPanel panelNetwork;
        private Label labelNetworkSharing;
        private Btn BtnNetworkFixShare;
        #endregion



        #endregion //Components

        #region Methods
        #region Events
        /// <summary>
        /// Custom add and remove accessors forward subscriptions to the private _rApply delegate.
        /// += combines handlers into one multicast delegate, and -= removes the last matching one.
        /// _rApply is null while nobody is subscribed, so invoking it needs a null check. Outside
        /// code can only subscribe or unsubscribe, never invoke or overwrite it, unlike the public
        /// EventDateChange field, which any caller can assign or call directly.
        /// </summary>
        public event EventValueApplyDelegate EventValueApply
		{
			add{_rApply+=value;}
			remove{_rApply-=value;}
		}
        /// <summary>
        /// Reads return bModified. Writes update that flag together with the window caption and the
        /// enabled state of five buttons, so edits should be signalled through this property rather
        /// than the field.
        /// </summary>
        public bool Modified
        {
            get{return bModified;}
            set
            {
                // This guard means nothing happens when the value is unchanged. Because bModified
                // starts false, setting Modified to false before any edit leaves the caption and
                // buttons exactly as they were. Setting it to true twice appends the asterisk only
                // once.
                if(bModified!=value)
                {
                    bModified=value;
                    // The caption is rebuilt from Caption each time, not from the current Text, so
                    // asterisks cannot pile up. With Caption "Settings", setting true gives
                    // "Settings*" and setting false restores "Settings".
                    if(bModified)Text=Caption+"*";
                    else Text=Caption;
                    // All five buttons simply mirror the flag: true enables them and false
                    // disables them. Any other button keeps whatever state it already had.
                    btnApply.Enabled = bModified;
                    btnDate.Enabled=bModified;
                    btnDispl.Enabled=bModified;
                    btnIP.Enabled=bModified;
                    btnLang.Enabled=bModified;
                }
            }
        }
        #endregion
        #endregion //Methods
    }
}
