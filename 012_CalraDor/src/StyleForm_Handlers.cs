/*
 * Holds the settings screen's state and the handlers of its pages, with the registry as the store
 * behind them. The constructor fills the lists, loads the stored values through ReadSettings and
 * only then sets bLoad, so SetModified marks the screen as changed only for edits the user makes
 * afterwards. Each control's handler copies its value into a field or into Config and marks the
 * screen. Each page's OK handler writes its group through SetRegValue and clears Modified, and
 * some of them also raise events. Booleans are stored as the text "true"/"false" and read back by
 * GetRegBool. Security commands are handed to the kernel by SendSecurityCmd, and a 500 ms timer
 * polls only while the security page is selected.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using TelmeDor;

namespace CalraDor
{
    // Constructor, style selection and the handlers that the designer code wires. A setting is
    // taken into the form (and Config) when its control changes; the OK button of its page
    // stores it in the registry (Config.RkeyMain\Config.RegistryPathName) and applies it.
    partial class StyleForm
    {
        /// <summary>
        /// One flag per panel, indexed 0-3: true when its software radio (radioSwN) is checked,
        /// false for the hardware one; stored as EnableMOP1 to EnableMOP4.
        /// </summary>
        private bool[] bEnableMOP = new bool[4];
        private bool bEnableErrorSound = true;
        /// <summary>
        /// Set only by the track bar's ValueChanged handler and written by btnApply_Click as
        /// ErrorSoundFrequency; ReadSettings loads no stored value into it.
        /// </summary>
        private int errorSoundFreq;
        /// <summary>
        /// Holds the combo's text, not its index, and btnLang_Click stores that text; the help
        /// language below works the same way.
        /// </summary>
        private string languageKb = "";
        private string languageHelp = "";
        /// <summary>
        /// Stays Encoding.Default unless a stored Codepage or a combo choice replaces it;
        /// selEncodingCode mirrors its CodePage and is the value that is stored.
        /// </summary>
        private Encoding selEncoding = Encoding.Default;
        private int selEncodingCode;
        private string Security_DistN = "";
        /// <summary>
        /// NONE means no security command is pending; the open, save and delay buttons do nothing
        /// while it holds any other value, and SendSecurityCmd sets it.
        /// </summary>
        private eSecurCmd Security_Cmd = eSecurCmd.NONE;
        /// <summary>
        /// Enabled only while SecurityPage is the selected settings page, and disabled again in
        /// OnClosed; each tick runs SecurityTab_TimerMethod.
        /// </summary>
        private Timer securityTimer = new Timer();
        /// <summary>
        /// Stays -1 until ReadSettings finds a stored index in range or the SelectedStyle setter is
        /// used.
        /// </summary>
        private int selectedStyle = -1;
        /// <summary>
        /// The order must match the pages of StylesTab and the indices stored under "Style",
        /// because all three use the same index.
        /// </summary>
        private Style[] styles;

        public StyleForm()
        {
            // Must run first: every later line fills or reads controls that the designer code
            // creates.
            InitializeComponent();
            Caption = Text;     // the screen's name, which Modified marks with "*"
            styles = new Style[] { styleBrown, styleBlue, styleGray, styleSimpleFlat, styleSimpleWhite };
            // Order matters: index 1 maps to the Dist commands and index 2 to the DKey commands in
            // btn_Open_Click and buttonSave_Click, and any other index maps to Mast.
            comboPermType.Items.AddRange(new object[] { ResourceMain.Security_cOpt, ResourceMain.Security_cDist, ResourceMain.Security_cPay });
            comboPermType.SelectedIndex = 0;
            // comboSysLang shows LanguageStringsName, while btnLang_Click stores LanguageStrings
            // at the same index, so the two arrays must line up entry by entry.
            comboSysLang.Items.AddRange(Config.LanguageStringsName);
            // comboHelp holds the LanguageStrings codes themselves, so SetHelpLangIndex can find a
            // stored code by its text.
            comboHelp.Items.AddRange(Config.LanguageStrings);
            comboKbLang.Items.AddRange(Config.LanguageStringsforKb);
            comboKbUSBLang.Items.AddRange(Config.LanguageStringsforKb);
            // The entries are EncodingInfo.Name, the web name, which is what SetCPLangIndex looks
            // for first.
            comboCodepage.Items.AddRange(Array.ConvertAll(Encoding.GetEncodings(), c => (object)c.Name));
            // Only the names are kept; GetAdapter looks the interface up again by name each time
            // it is needed.
            comboAdapter.Items.AddRange(Array.ConvertAll(NetworkInterface.GetAllNetworkInterfaces(), n => (object)n.Name));
            securityTimer.Interval = 500;
            securityTimer.Tick += delegate { SecurityTab_TimerMethod(); };
            // Runs before bLoad is set, so the control handlers raised by loading the values fill
            // fields without marking the screen as modified.
            ReadSettings();
            bLoad = true;
            // Clears any mark left by the loading, so the caption starts without its "*".
            Modified = false;
        }

        /// <summary>Index of the display style (0 Brown, 1 Blue, 2 Gray, 3 SimpleFlat, 4 SimpleWhite): setting it makes it current and stores it.</summary>
        public int SelectedStyle
        {
            get { return selectedStyle; }
            set
            {
                // An index out of range, such as -1 or 5 with five styles, is ignored silently,
                // leaving the current style and the registry unchanged.
                if (value < 0 || value >= styles.Length)
                    return;
                selectedStyle = value;
                // Setting the tab raises StylesTab_SelectedIndexChanged, which only marks the
                // screen; the guard skips that when the tab already shows the style.
                if (StylesTab.SelectedIndex != value)
                    StylesTab.SelectedIndex = value;
                // Applies the style at once, stores it, and then hands the style index and the
                // current settings page index to _Color if a callback is set.
                Display.SetStyle(styles[value].GetStyle());
                SetRegValue("Style", value);
                if (_Color != null)
                    _Color(value, SettingsTab.SelectedIndex);
            }
        }

        /// <summary>The security page polls the kernel while it is shown.</summary>
        private bool TimerEnabled
        {
            get { return securityTimer.Enabled; }
            set { securityTimer.Enabled = value; }
        }

        #region registry
        private static void SetRegValue(string name, object value)
        {
            // CreateSubKey opens the key or creates it, so the first write also works when nothing
            // is stored yet; the using block closes the key after each single value.
            using (RegistryKey key = Config.RkeyMain.CreateSubKey(Config.RegistryPathName))
            {
                // Booleans become the text "true"/"false", which is the form GetRegBool expects;
                // other types keep the kind SetValue chooses for them (an int becomes a DWORD, a
                // string a string value).
                if (value is bool)
                    key.SetValue(name, (bool)value ? "true" : "false");
                else
                    key.SetValue(name, value);
            }
        }

        /// <summary>A value stored in the program's registry key; def when none is stored.</summary>
        public static string GetRegValue(string name, string def)
        {
            try
            {
                using (RegistryKey key = Config.RkeyMain.OpenSubKey(Config.RegistryPathName))
                {
                    // A missing key or a missing value both give def, and so does any exception
                    // below. Numbers come back as decimal text, so a stored DWORD 3 reads as "3".
                    object v = key == null ? null : key.GetValue(name);
                    return v == null ? def : v.ToString();
                }
            }
            catch (Exception)
            {
                return def;
            }
        }

        private static bool GetRegBool(string name, bool def)
        {
            // Only the exact text "true" counts, so "True" or "1" read as false. The default is
            // turned into its text first, which makes a missing value return def.
            return GetRegValue(name, def ? "true" : "false") == "true";
        }

        /// <summary>Fills the pages from the registry and Config.</summary>
        private void ReadSettings()
        {
            int style;
            // A value that does not parse, or is outside 0 to styles.Length - 1, is skipped. For
            // example "7" with five styles leaves selectedStyle at -1. The style is only selected
            // here; Display.SetStyle is not called.
            if (int.TryParse(GetRegValue("Style", "0"), out style) && style >= 0 && style < styles.Length)
            {
                selectedStyle = style;
                StylesTab.SelectedIndex = style;
            }
            // Each chained line sets both the field and the box; the box's handler then assigns
            // the same value again without marking, because bLoad is still false.
            checkBoxSound.Checked = bEnableBeep = GetRegBool("EnableBeep", false);
            checkBoxBeepUsb.Checked = bEnableBeepKey = GetRegBool("EnableBeepKeyboard", false);
            checkBoxLogButtons.Checked = bEnableButtLogs = GetRegBool("EnableButtonLogs", true);
            checkBoxErrorSound.Checked = bEnableErrorSound = GetRegBool("EnableErrorSound", true);
            // The registry names count from 1 while the array counts from 0: bEnableMOP[0] is
            // EnableMOP1.
            for (int i = 0; i < bEnableMOP.Length; i++)
                bEnableMOP[i] = GetRegBool("EnableMOP" + (i + 1), false);
            // Each software/hardware pair is set to opposite states, so exactly one radio of a
            // pair shows as checked.
            radioSw1.Checked = bEnableMOP[0]; radioHw1.Checked = !bEnableMOP[0];
            radioSw2.Checked = bEnableMOP[1]; radioHw2.Checked = !bEnableMOP[1];
            radioSw3.Checked = bEnableMOP[2]; radioHw3.Checked = !bEnableMOP[2];
            radioSw4.Checked = bEnableMOP[3]; radioHw4.Checked = !bEnableMOP[3];
            // This box shows the inverse of Config.InhibitKeyboard; checkBoxPlcNoChangeColor and
            // checkBoxDisTouch below are inverted in the same way.
            checkBoxAutoKb.Checked = !Config.InhibitKeyboard;
            checkBoxFreezeAll.Checked = bEnableFreezeAWin = Config.EnabledFreezingAllWindows;
            checkBoxFreezSaved.Checked = bEnableFreezeSWin = Config.EnabledFreezingSaveWindows;
            checkBoxPosSign.Checked = Config.SignBeforValue;
            checkBoxPosPlus.Checked = Config.SignPlusVisible;
            checkBoxPlcButtonInverse.Checked = Config.PlcImageInverse;
            checkBoxPlcNoChangeColor.Checked = !Config.EnabledChangeColor;
            checkBoxOpenWin.Checked = Config.EnableWinOpen;
            checkBoxVisDrives.Checked = Config.ShowActSysDrive;
            checkBoxDisTouch.Checked = !Config.EnabledTouchEvent;
            checkBoxLeft.Checked = bLeftHand = Display.Lefthand;
            // Two flags give three radio states: none when EnableDirIcons is false; otherwise
            // EnableDirLargeIcons chooses between small and big.
            radioIconNone.Checked = !Config.EnableDirIcons;
            radioIconSmall.Checked = Config.EnableDirIcons && !Config.EnableDirLargeIcons;
            radioIconBig.Checked = Config.EnableDirIcons && Config.EnableDirLargeIcons;
            radioXmlBig.Checked = Config.EnableXmlLargeIcons;
            radioXmlSmall.Checked = !Config.EnableXmlLargeIcons;
            // The label's designer text serves as the default path when nothing is stored.
            labelBackupPath.Text = GetRegValue("BackupPath", labelBackupPath.Text);
            int index, codepage;
            // A stored language that is not in LanguageStrings gives IndexOf -1, which Math.Max
            // turns into the first entry.
            comboSysLang.SelectedIndex = Math.Max(0, Array.IndexOf(Config.LanguageStrings, GetRegValue("Language", "en-US")));
            // The field is assigned inside the call. A stored code missing from the list gives
            // index -1, which leaves the box with no selection; the keyboard line below behaves
            // the same.
            SetHelpLangIndex(languageHelp = GetRegValue("HelpLanguage", Config.LanguageHelp));
            SetKbLangIndex(languageKb = GetRegValue("KeyboardLanguage", Config.LanguageKb));
            // A stored index that does not parse or is outside the list falls back to 0.
            comboKbUSBLang.SelectedIndex = int.TryParse(GetRegValue("KeyboardUSBLanguage", "0"), out index) && index >= 0 && index < comboKbUSBLang.Items.Count ? index : 0;
            // With nothing stored, TryParse of "" fails and the encoding stays Encoding.Default;
            // the stored value is the code page number that btnLang_Click writes.
            if (int.TryParse(GetRegValue("Codepage", ""), out codepage))
                selEncoding = Encoding.GetEncoding(codepage);
            SetCPLangIndex();
            // An adapter name not found among the current interfaces selects the first one.
            comboAdapter.SelectedIndex = Math.Max(0, comboAdapter.Items.IndexOf(GetRegValue("Adapter", "")));
            // CheckState, as a click sets it: its handler enables the boxes that the check box rules (Mono's Checked raises no CheckStateChanged)
            checkDHCP.CheckState = GetRegBool("DHCP", checkDHCP.Checked) ? CheckState.Checked : CheckState.Unchecked;
            textBoxIP.Text = GetRegValue("IPAddress", "");
            textBoxSubnet.Text = GetRegValue("SubnetMask", "");
            textBoxGateway.Text = GetRegValue("DefaultGateway", "");
            string[] dns = (GetRegValue("DNS", "") + ",").Split(','), wins = (GetRegValue("WINS", "") + ",").Split(',');
            textBoxPDns.Text = dns[0]; textBoxSDns.Text = dns[1];
            textBoxPWins.Text = wins[0]; textBoxSWins.Text = wins[1];
            // the mail settings, with the defaults that the shell's mails take
            textBoxMailSmtp.Text = GetRegValue("MailSmtp", "");
            // The port is kept as text, with 25 when nothing is stored.
            textBoxMailSmtpPort.Text = GetRegValue("MailSmtpPort", "25");
            checkBoxMailSsl.Checked = GetRegBool("MailSsl", false);
            // Set through CheckState like DHCP above, so its handler runs and enables the user
            // name and password boxes; the two lines with CheckState below follow the same
            // pattern.
            checkBoxMailAuthor.CheckState = GetRegBool("MailAuthorization", false) ? CheckState.Checked : CheckState.Unchecked;
            textBoxMailSendFrom.Text = GetRegValue("MailSendFrom", "");
            textBoxMailUserName.Text = GetRegValue("MailUserName", "");
            textBoxMailPassword.Text = GetRegValue("MailPassword", "");
            textBoxMailSendTo.Text = GetRegValue("MailSendTo", "");
            textBoxMailSendCc.Text = GetRegValue("MailSendCc", "");
            textBoxMailSendToAuto.Text = GetRegValue("MailSendToAuto", "");
            checkBoxMailAutoErr.Checked = GetRegBool("MailAutoErr", false);
            checkBoxMailAutoFin.Checked = GetRegBool("MailAutoFin", false);
            int parts;
            // A count above 0 means the option is on. A value of 0, or text that does not parse
            // (TryParse then leaves parts at 0), turns the box off.
            checkBoxMailAutoFinNr.CheckState = int.TryParse(GetRegValue("MailAutoFinNr", "0"), out parts) && parts > 0 ? CheckState.Checked : CheckState.Unchecked;
            numMailAutoFinNr.Value = Math.Max(0, parts);
            checkBoxMailSend.CheckState = GetRegBool("MailSendAuto", false) ? CheckState.Checked : CheckState.Unchecked;
            // Setting the controls above raised handlers that set these change flags. Clearing
            // them last means a page's OK writes a group only after the user really changed it.
            bChangeDispl = bChangeDate = bChangeTime = bChangeIP = bChangeMail = bChangeProgLang = false;
        }
        #endregion

        #region form
        protected override void OnClosed(EventArgs e)
        {
            // Stopped before closing, so no tick runs against a closed form.
            securityTimer.Enabled = false;
            base.OnClosed(e);
        }

        private void SetModified(object sender, EventArgs e)
        {
            // Wired as the handler of many controls; bLoad keeps the loading done in the
            // constructor from counting as an edit.
            if (bLoad)
                Modified = true;
        }

        private void SettingsTab_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Selecting the security page starts the poll and any other page stops it.
            TimerEnabled = SettingsTab.SelectedTab == SecurityPage;
            if (SettingsTab.SelectedTab == MemPage)
                ShowMemory();
            else if (SettingsTab.SelectedTab == DatePage)
            {
                // The panel's clock is the system time plus the stored offset in ticks. For
                // example, an offset of 36,000,000,000 ticks shows one hour later.
                DateTime now = DateTime.Now.AddTicks(Config.DateTimeOffset);
                // Clamped because a NumericUpDown rejects a Value outside Minimum to Maximum.
                numericYear.Value = Math.Max(numericYear.Minimum, Math.Min(numericYear.Maximum, now.Year));
                monthCalendar.SetDate(now);
                dateTimePicker.Value = now;
                // Setting the calendar and the picker raised their handlers, which set these
                // flags. Clearing them makes OK keep the shown date and time unless the user picks
                // new ones.
                bChangeDate = bChangeTime = false;
            }
        }

        private void StylesTab_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetModified(sender, e);
        }

        /// <summary>OK of the styles and keyboard pages: the chosen style and the sound, MOP and keyboard settings.</summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            // The setter applies the style, stores it and calls _Color; an index out of range is
            // ignored.
            SelectedStyle = StylesTab.SelectedIndex;
            SetRegValue("EnableBeep", bEnableBeep);
            SetRegValue("EnableBeepKeyboard", bEnableBeepKey);
            SetRegValue("EnableButtonLogs", bEnableButtLogs);
            SetRegValue("EnableErrorSound", bEnableErrorSound);
            SetRegValue("ErrorSoundFrequency", errorSoundFreq);
            for (int i = 0; i < bEnableMOP.Length; i++)
                SetRegValue("EnableMOP" + (i + 1), bEnableMOP[i]);
            // The handlers already changed these two in Config; only their storage waits for OK.
            SetRegValue("InhibitKeyboard", Config.InhibitKeyboard);
            SetRegValue("EnabledChangeColor", Config.EnabledChangeColor);
            // _rApply gets false after storing; btnCancel_Click passes true.
            if (_rApply != null)
                _rApply(false);
            Modified = false;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Writes nothing to the registry; _rApply gets true, then the form closes with
            // Modified cleared.
            if (_rApply != null)
                _rApply(true);
            Modified = false;
            Close();
        }

        private void miTouchCal_Command()
        {
            // Runs the same path as the calibration button.
            btnCal_Click(this, EventArgs.Empty);
        }
        #endregion

        #region keyboard page
        private void checkBoxSound_CheckStateChanged(object sender, EventArgs e) { bEnableBeep = checkBoxSound.Checked; SetModified(sender, e); }
        private void checkBoxBeepUsb_CheckStateChanged(object sender, EventArgs e) { bEnableBeepKey = checkBoxBeepUsb.Checked; SetModified(sender, e); }
        private void checkBoxLogButtons_CheckStateChanged(object sender, EventArgs e) { bEnableButtLogs = checkBoxLogButtons.Checked; SetModified(sender, e); }
        /// <summary>
        /// Unlike its neighbours, this one is stored at once and does not mark the screen.
        /// </summary>
        private void checkBoxSoundF100_CheckStateChanged(object sender, EventArgs e) { SetRegValue("BeepF100", checkBoxSoundF100.Checked); }
        /// <summary>
        /// The frequency bar is usable only while the error sound is on.
        /// </summary>
        private void checkBoxErrorSound_CheckStateChanged(object sender, EventArgs e) { bEnableErrorSound = checkBoxErrorSound.Checked; trackErrorSound.Enabled = bEnableErrorSound; SetModified(sender, e); }
        private void trackErrorSound_ValueChanged(object sender, EventArgs e) { errorSoundFreq = trackErrorSound.Value; SetModified(sender, e); }
        /// <summary>
        /// Config changes at once, while the registry gets the value only at OK in btnApply_Click;
        /// the PLC colour box below works the same way.
        /// </summary>
        private void checkBoxAutoKb_CheckStateChanged(object sender, EventArgs e) { Config.InhibitKeyboard = !checkBoxAutoKb.Checked; SetModified(sender, e); }
        private void checkBoxPlcNoChangeColor_CheckStateChanged(object sender, EventArgs e) { Config.EnabledChangeColor = !checkBoxPlcNoChangeColor.Checked; SetModified(sender, e); }
        /// <summary>
        /// Only the software radios have handlers: checking the hardware radio of a pair unchecks
        /// its software radio, whose handler then sets the flag to false.
        /// </summary>
        private void radioSw1_CheckedChanged(object sender, EventArgs e) { bEnableMOP[0] = radioSw1.Checked; SetModified(sender, e); }
        private void radioSw2_CheckedChanged(object sender, EventArgs e) { bEnableMOP[1] = radioSw2.Checked; SetModified(sender, e); }
        private void radioSw3_CheckedChanged(object sender, EventArgs e) { bEnableMOP[2] = radioSw3.Checked; SetModified(sender, e); }
        private void radioSw4_CheckedChanged(object sender, EventArgs e) { bEnableMOP[3] = radioSw4.Checked; SetModified(sender, e); }

        private void comboKbUSBLang_SelectedIndexChanged(object sender, EventArgs e)
        {
            // languageKbUSBIndex is the value btnLang_Click stores as KeyboardUSBLanguage.
            languageKbUSBIndex = comboKbUSBLang.SelectedIndex;
            SetModified(sender, e);
        }

        /// <summary>Shows the software machine operator panel, whose buttons are chosen there.</summary>
        private void btnSelInactive_Click(object sender, EventArgs e)
        {
            if (softkeyForm != null)
                softkeyForm.ShowMachineKeyboard();
        }
        #endregion

        #region display page
        private void checkBoxFreezeAll_CheckStateChanged(object sender, EventArgs e) { EnableFreezeAllWin = checkBoxFreezeAll.Checked; SetModified(sender, e); }
        private void checkBoxFreezSaved_CheckStateChanged(object sender, EventArgs e) { bEnableFreezeSWin = checkBoxFreezSaved.Checked; SetModified(sender, e); }
        /// <summary>
        /// These boxes only mark the screen; btnDispl_Click reads their Checked state directly.
        /// </summary>
        private void checkBoxPosSign_CheckStateChanged(object sender, EventArgs e) { SetModified(sender, e); }
        private void checkBoxPosPlus_CheckStateChanged(object sender, EventArgs e) { SetModified(sender, e); }
        private void checkBoxLeft_CheckStateChanged(object sender, EventArgs e) { bLeftHand = checkBoxLeft.Checked; SetModified(sender, e); }
        private void checkBoxEditor_CheckStateChanged(object sender, EventArgs e) { SetModified(sender, e); }
        private void checkBoxPlcButtonInverse_CheckStateChanged(object sender, EventArgs e) { SetModified(sender, e); }
        private void checkBoxOpenWin_CheckStateChanged(object sender, EventArgs e) { SetModified(sender, e); }
        private void checkBoxVisDrives_CheckedChanged(object sender, EventArgs e) { SetModified(sender, e); }
        private void checkBoxDisTouch_CheckStateChanged(object sender, EventArgs e) { SetModified(sender, e); }
        private void checkBaseGesture_CheckStateChanged(object sender, EventArgs e) { SetModified(sender, e); }
        /// <summary>
        /// A radio group raises CheckedChanged on both the button that is cleared and the one that
        /// is set; testing the sender marks the screen once for each choice.
        /// </summary>
        private void radioIcons_CheckedChanged(object sender, EventArgs e) { if (((RadioButton)sender).Checked) SetModified(sender, e); }
        private void radioXmlBig_CheckedChanged(object sender, EventArgs e) { if (((RadioButton)sender).Checked) SetModified(sender, e); }
        /// <summary>
        /// Any change of resolution makes btnDispl_Click write the display group.
        /// </summary>
        private void radioRes1_CheckedChanged(object sender, EventArgs e) { bChangeDispl = true; SetModified(sender, e); }
        private void radioRes2_CheckedChanged(object sender, EventArgs e) { bChangeDispl = true; SetModified(sender, e); }
        private void radioRes3_CheckedChanged(object sender, EventArgs e) { bChangeDispl = true; SetModified(sender, e); }

        // The colour depth and the panel size are one choice each.
        private void checkRes1_CheckStateChanged(object sender, EventArgs e) { if (checkRes1.Checked) checkRes2.Checked = false; bChangeDispl = true; SetModified(sender, e); }
        /// <summary>
        /// Unchecking the other box raises its handler, which does nothing more because its own
        /// Checked is now false. For example, checking Res2 while Res1 is checked leaves only Res2
        /// checked.
        /// </summary>
        private void checkRes2_CheckStateChanged(object sender, EventArgs e) { if (checkRes2.Checked) checkRes1.Checked = false; bChangeDispl = true; SetModified(sender, e); }
        private void checkSize1_CheckStateChanged(object sender, EventArgs e) { if (checkSize1.Checked) { checkSize2.Checked = false; checkSize3.Checked = false; } bChangeDispl = true; SetModified(sender, e); }
        private void checkSize2_CheckStateChanged(object sender, EventArgs e) { if (checkSize2.Checked) { checkSize1.Checked = false; checkSize3.Checked = false; } bChangeDispl = true; SetModified(sender, e); }
        private void checkSize3_CheckStateChanged(object sender, EventArgs e) { if (checkSize3.Checked) { checkSize1.Checked = false; checkSize2.Checked = false; } bChangeDispl = true; SetModified(sender, e); }

        /// <summary>OK of the display page.</summary>
        private void btnDispl_Click(object sender, EventArgs e)
        {
            // Config is updated first and the registry is then written from Config, so both hold
            // the same values.
            Config.EnabledFreezingAllWindows = bEnableFreezeAWin;
            Config.EnabledFreezingSaveWindows = bEnableFreezeSWin;
            Config.SignBeforValue = checkBoxPosSign.Checked;
            Config.SignPlusVisible = checkBoxPosPlus.Checked;
            Config.PlcImageInverse = checkBoxPlcButtonInverse.Checked;
            Config.EnableWinOpen = checkBoxOpenWin.Checked;
            Config.ShowActSysDrive = checkBoxVisDrives.Checked;
            Config.EnabledTouchEvent = !checkBoxDisTouch.Checked;
            Config.EnableDirIcons = !radioIconNone.Checked;
            Config.EnableDirLargeIcons = radioIconBig.Checked;
            Config.EnableXmlLargeIcons = radioXmlBig.Checked;
            SetRegValue("EnabledFreezingAllWindows", Config.EnabledFreezingAllWindows);
            SetRegValue("EnabledFreezingSaveWindows", Config.EnabledFreezingSaveWindows);
            SetRegValue("SignBeforValue", Config.SignBeforValue);
            SetRegValue("SignPlusVisible", Config.SignPlusVisible);
            SetRegValue("PlcImageInverse", Config.PlcImageInverse);
            SetRegValue("EnableWinOpen", Config.EnableWinOpen);
            SetRegValue("ShowActSysDrive", Config.ShowActSysDrive);
            SetRegValue("EnabledTouchEvent", Config.EnabledTouchEvent);
            SetRegValue("EnableDirIcons", Config.EnableDirIcons);
            SetRegValue("EnableDirLargeIcons", Config.EnableDirLargeIcons);
            SetRegValue("EnableXmlLargeIcons", Config.EnableXmlLargeIcons);
            SetRegValue("EditorNew", checkBoxEditor.Checked);
            SetRegValue("BaseGesture", checkBaseGesture.Checked);
            // Only a real change is stored, and only then is the sidebar told to redraw.
            if (Display.Lefthand != bLeftHand)
            {
                Display.Lefthand = bLeftHand;
                SetRegValue("Lefthand", bLeftHand);
                VELRETOREventClass.EventSidebarStateModifiedFire();
            }
            if (bChangeDispl)
            {
                // Written only when a display control was touched. When neither Res2 nor Res3 is
                // checked the value is 800x600; without checkRes1 the depth is 32; with no size
                // box checked the panel size is "".
                SetRegValue("Resolution", radioRes3.Checked ? "1280x1024" : radioRes2.Checked ? "1024x768" : "800x600");
                SetRegValue("ColorDepth", checkRes1.Checked ? 16 : 32);
                SetRegValue("PanelSize", checkSize1.Checked ? "10.4" : checkSize2.Checked ? "19" : checkSize3.Checked ? "15" : "");
                bChangeDispl = false;
            }
            Modified = false;
        }

        /// <summary>Starts the screen cleaning lock window.</summary>
        private void btnScreenSaver_Click(object sender, EventArgs e)
        {
            // Started from the program's folder; a failure is reported by StartProcess and no
            // process is kept.
            StartProcess(Path.Combine(Application.StartupPath, "ScreenCleaning.exe"), "");
        }

        private void comboCalib_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Stored at once, without OK or a modified mark.
            SetRegValue("TouchCalibration", comboCalib.SelectedIndex);
        }

        /// <summary>Starts the calibration tool of the touch screen chosen in the list.</summary>
        private void btnCal_Click(object sender, EventArgs e)
        {
            // Index 1 selects tbcalib.exe; any other index, including -1, selects touchkit.exe.
            // Neither path is qualified, so Process.Start searches for them in its usual way.
            string tool = comboCalib.SelectedIndex == 1 ? "tbcalib.exe" : "touchkit.exe";
            prTouch1 = StartProcess(tool, "");
        }

        private static Process StartProcess(string file, string args)
        {
            try
            {
                // Any exception is caught and reported with the file name. Null is returned, so
                // callers must check the result before using it.
                return Process.Start(file, args);
            }
            catch (Exception ex)
            {
                VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 902, file + ": " + ex.Message);
                return null;
            }
        }
        #endregion

        #region language page
        /// <summary>
        /// Only this flag makes btnLang_Click raise the language event.
        /// </summary>
        private void comboSysLang_SelectedIndexChanged(object sender, EventArgs e) { bChangeProgLang = true; SetModified(sender, e); }
        /// <summary>
        /// The text, not the index, is stored; SetKbLangIndex finds it again by IndexOf.
        /// </summary>
        private void comboKbLang_SelectedIndexChanged(object sender, EventArgs e) { languageKb = comboKbLang.Text; SetModified(sender, e); }
        private void comboHelp_SelectedIndexChanged(object sender, EventArgs e) { languageHelp = comboHelp.Text; SetModified(sender, e); }

        private void comboCodepage_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // GetEncoding throws for a name the platform does not know; the empty catch then
                // keeps the previous encoding and code, and the screen is still marked.
                selEncoding = Encoding.GetEncoding(comboCodepage.Text);
                selEncodingCode = selEncoding.CodePage;
            }
            catch (Exception)
            {
            }
            SetModified(sender, e);
        }

        private void SetHelpLangIndex(string value)
        {
            // A value that is not in the list gives -1, which clears the selection.
            comboHelp.SelectedIndex = comboHelp.Items.IndexOf(value);
        }

        private void SetKbLangIndex(string value)
        {
            comboKbLang.SelectedIndex = comboKbLang.Items.IndexOf(value);
        }

        private void SetCPLangIndex()
        {
            // Runs before the box is set, because setting SelectedIndex raises
            // comboCodepage_SelectedIndexChanged, which reads the encoding again by its name.
            selEncodingCode = selEncoding.CodePage;
            // Looks for the web name first, then for the number as text; when neither is found the
            // index is -1 and the box shows no selection.
            int i = comboCodepage.Items.IndexOf(selEncoding.WebName);
            if (i < 0)
                i = comboCodepage.Items.IndexOf(selEncoding.CodePage.ToString());
            comboCodepage.SelectedIndex = i;
        }

        /// <summary>OK of the language page.</summary>
        private void btnLang_Click(object sender, EventArgs e)
        {
            // Stores the code from LanguageStrings at the index of the combo, which is built from
            // LanguageStringsName, so both arrays must stay aligned.
            SetRegValue("Language", Config.LanguageStrings[comboSysLang.SelectedIndex]);
            SetRegValue("KeyboardLanguage", languageKb);
            SetRegValue("KeyboardUSBLanguage", languageKbUSBIndex);
            SetRegValue("HelpLanguage", languageHelp);
            // Stored as a number, which ReadSettings parses and passes to
            // Encoding.GetEncoding(int).
            SetRegValue("Codepage", selEncodingCode);
            if (bChangeProgLang)
            {
                bChangeProgLang = false;
                VELRETOREventClass.EventLanguageModifiedFire();
            }
            Modified = false;
        }
        #endregion

        #region date page
        private void numericYear_ValueChanged(object sender, EventArgs e)
        {
            // Keeps the month and clamps the day to the new year's month length. For example, 29
            // February 2024 with the year set to 2023 becomes 28 February 2023.
            DateTime d = monthCalendar.SelectionStart;
            int year = (int)numericYear.Value;
            monthCalendar.SetDate(new DateTime(year, d.Month, Math.Min(d.Day, DateTime.DaysInMonth(year, d.Month))));
        }

        /// <summary>
        /// These flags record which part the user chose; btnDate_Click takes the other part from
        /// the shown clock.
        /// </summary>
        private void monthCalendar_DateChanged(object sender, DateRangeEventArgs e) { bChangeDate = true; SetModified(sender, e); }
        private void dateTimePicker_ValueChanged(object sender, EventArgs e) { bChangeTime = true; SetModified(sender, e); }

        /// <summary>OK of the date page: the panel's clock runs with the offset to the system clock.</summary>
        private void btnDate_Click(object sender, EventArgs e)
        {
            // Now is read once, so the offset is computed against a single instant.
            DateTime now = DateTime.Now;
            DateTime shown = now.AddTicks(Config.DateTimeOffset);
            // A part the user did not change comes from the shown clock, so an earlier offset
            // survives for that part.
            DateTime day = bChangeDate ? monthCalendar.SelectionStart.Date : shown.Date;
            TimeSpan time = bChangeTime ? dateTimePicker.Value.TimeOfDay : shown.TimeOfDay;
            // Worked case: system time 10:00, offset 0, user picks 12:30 with no date change. Then
            // day + time - now is 2.5 hours, which is 90,000,000,000 ticks.
            Config.DateTimeOffset = (day + time - now).Ticks;
            // Stored as decimal text, not as a number.
            SetRegValue("DateTimeOffset", Config.DateTimeOffset.ToString());
            bChangeDate = bChangeTime = false;
            // Raised after the new offset is in Config and the registry.
            if (EventDateChange != null)
                EventDateChange(this, EventArgs.Empty);
            Modified = false;
        }
        #endregion

        #region memory page
        private void ShowMemory()
        {
            Process p = Process.GetCurrentProcess();
            // GetTotalMemory(false) estimates the managed heap without forcing a collection;
            // WorkingSet64 is the process's working set. Both are divided by 1024 with integer
            // division, so the kB values are truncated.
            labelMemInfo.Text = (GC.GetTotalMemory(false) / 1024).ToString() + " kB";
            labelMemInfoS.Text = (p.WorkingSet64 / 1024).ToString() + " kB";
        }

        private void buttonGC_Click(object sender, EventArgs e)
        {
            // Waiting for the finalizers before showing means memory released by finalizers is
            // included in the new figures.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            ShowMemory();
        }
        #endregion

        #region network page
        /// <summary>
        /// Sets the flag that makes btnIP_Click store the address group.
        /// </summary>
        private void textBoxGateway_TextChanged(object sender, EventArgs e) { bChangeIP = true; SetModified(sender, e); }

        /// <summary>An address box keeps only a valid IPv4 address (else its last one).</summary>
        private void ValidateAddress(Control box, Label last)
        {
            IPAddress a;
            // An empty box is allowed. Text that does not parse, or parses as a non-IPv4 address,
            // is replaced by the label's text (the adapter's current address) or by "" when there
            // is no label. TryParse also accepts short forms such as "10.1", read as 10.0.0.1.
            if (box.Text.Length > 0 && !(IPAddress.TryParse(box.Text, out a) && a.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork))
                box.Text = last != null ? last.Text : "";
        }

        /// <summary>
        /// Validated is raised after focus leaves the box, so the check runs once per edit and not
        /// on each key press.
        /// </summary>
        private void textBoxIP_Validated(object sender, EventArgs e) { ValidateAddress(textBoxIP, labelStaticIP); }
        private void textBoxSubnet_Validated(object sender, EventArgs e) { ValidateAddress(textBoxSubnet, labelStaticMask); }
        private void textBoxGateway_Validated(object sender, EventArgs e) { ValidateAddress(textBoxGateway, labelStaticGate); }
        private void textBoxPDns_Validated(object sender, EventArgs e) { ValidateAddress(textBoxPDns, null); }
        private void textBoxSDns_Validated(object sender, EventArgs e) { ValidateAddress(textBoxSDns, null); }
        private void textBoxPWins_Validated(object sender, EventArgs e) { ValidateAddress(textBoxPWins, null); }
        private void textBoxSWins_Validated(object sender, EventArgs e) { ValidateAddress(textBoxSWins, null); }

        private void checkDHCP_CheckStateChanged(object sender, EventArgs e)
        {
            // stat is true for static addressing: the boxes become editable and the labels are
            // hidden. With DHCP the boxes are disabled.
            bool stat = !checkDHCP.Checked;
            textBoxIP.Enabled = textBoxSubnet.Enabled = textBoxGateway.Enabled = stat;
            labelStaticIP.Visible = labelStaticMask.Visible = labelStaticGate.Visible = !stat;   // with DHCP the adapter's own addresses stand in the boxes' place
            textBoxPDns.Enabled = textBoxSDns.Enabled = textBoxPWins.Enabled = textBoxSWins.Enabled = stat;
            bChangeIP = true;
            SetModified(sender, e);
        }

        private NetworkInterface GetAdapter()
        {
            // Looked up by name on each call; returns null when no interface carries the chosen
            // name any more.
            foreach (NetworkInterface n in NetworkInterface.GetAllNetworkInterfaces())
                if (n.Name == comboAdapter.Text)
                    return n;
            return null;
        }

        /// <summary>Shows the MAC, state and addresses of the chosen adapter.</summary>
        private void comboAdapter_SelectedIndexChanged(object sender, EventArgs e)
        {
            NetworkInterface n = GetAdapter();
            if (n == null)
                return;
            labelMACvalue.Text = n.GetPhysicalAddress().ToString();
            labelNetStatus.Text = n.OperationalStatus.ToString();
            labelStaticIP.Text = labelStaticMask.Text = labelStaticGate.Text = "0.0.0.0";   // the designer's, where the adapter has none
            // When an adapter has several IPv4 addresses the last one listed wins; a null mask
            // leaves the previous text in place.
            foreach (UnicastIPAddressInformation u in n.GetIPProperties().UnicastAddresses)
                if (u.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                {
                    labelStaticIP.Text = u.Address.ToString();
                    if (u.IPv4Mask != null)
                        labelStaticMask.Text = u.IPv4Mask.ToString();
                }
            foreach (GatewayIPAddressInformation g in n.GetIPProperties().GatewayAddresses)
                labelStaticGate.Text = g.Address.ToString();
        }

        /// <summary>
        /// Pressing the image shows "..." until the release refreshes the adapter's status.
        /// </summary>
        private void imageNetStatus_MouseDown(object sender, MouseEventArgs e) { labelNetStatus.Text = "..."; }
        private void imageNetStatus_MouseUp(object sender, MouseEventArgs e) { comboAdapter_SelectedIndexChanged(sender, e); }

        /// <summary>OK of the network page: the address settings and the mail settings are stored.</summary>
        private void btnIP_Click(object sender, EventArgs e)
        {
            // Each group is written only when its flag is set, and each flag is cleared after its
            // write, so OK with no edits writes nothing.
            if (bChangeIP)
            {
                SetRegValue("Adapter", comboAdapter.Text);
                SetRegValue("DHCP", checkDHCP.Checked);
                SetRegValue("IPAddress", textBoxIP.Text);
                SetRegValue("SubnetMask", textBoxSubnet.Text);
                SetRegValue("DefaultGateway", textBoxGateway.Text);
                // The two servers are joined with a comma, the form ReadSettings splits back.
                SetRegValue("DNS", textBoxPDns.Text + "," + textBoxSDns.Text);
                SetRegValue("WINS", textBoxPWins.Text + "," + textBoxSWins.Text);
                bChangeIP = false;
            }
            if (bChangeMail)
            {
                SetRegValue("MailSmtp", textBoxMailSmtp.Text);
                SetRegValue("MailSmtpPort", textBoxMailSmtpPort.Text);
                SetRegValue("MailSsl", checkBoxMailSsl.Checked);
                SetRegValue("MailAuthorization", checkBoxMailAuthor.Checked);
                SetRegValue("MailSendFrom", textBoxMailSendFrom.Text);
                SetRegValue("MailUserName", textBoxMailUserName.Text);
                SetRegValue("MailPassword", textBoxMailPassword.Text);
                SetRegValue("MailSendTo", textBoxMailSendTo.Text);
                SetRegValue("MailSendCc", textBoxMailSendCc.Text);
                SetRegValue("MailSendAuto", checkBoxMailSend.Checked);
                SetRegValue("MailSendToAuto", textBoxMailSendToAuto.Text);
                SetRegValue("MailAutoErr", checkBoxMailAutoErr.Checked);
                SetRegValue("MailAutoFin", checkBoxMailAutoFin.Checked);
                // 0 stands for off, which is the same rule ReadSettings uses when reading it back.
                SetRegValue("MailAutoFinNr", checkBoxMailAutoFinNr.Checked ? (int)numMailAutoFinNr.Value : 0);
                bChangeMail = false;
            }
            Modified = false;
        }

        private void btnPing_Click(object sender, EventArgs e)
        {
            try
            {
                using (Ping ping = new Ping())
                {
                    // Waits up to 2000 ms. An unknown host or bad text throws, and the message is
                    // shown. The round trip time is added only on success.
                    PingReply r = ping.Send(textPing.Text, 2000);
                    labelIPAddress.Text = textPing.Text + ": " + r.Status + (r.Status == IPStatus.Success ? " " + r.RoundtripTime + " ms" : "");
                }
            }
            catch (Exception ex)
            {
                labelIPAddress.Text = textPing.Text + ": " + ex.Message;
            }
        }

        /// <summary>Shows the IPv4 address through which the panel reaches the network.</summary>
        private void btnGetIP_Click(object sender, EventArgs e)
        {
            string ip = "0.0.0.0";
            foreach (NetworkInterface n in NetworkInterface.GetAllNetworkInterfaces())
                if (n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                    foreach (UnicastIPAddressInformation u in n.GetIPProperties().UnicastAddresses)
                        if (u.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                            ip = u.Address.ToString();
            labelIPAddress.Text = "IP: " + ip;
        }

        /// <summary>The mail panel and the network sharing panel take the place of the address panel.</summary>
        private void btnMail_Click(object sender, EventArgs e)
        {
            // Toggles the panel; it is brought to front even when it is being hidden.
            panelMail.Visible = !panelMail.Visible;
            panelMail.BringToFront();
        }

        private void btnNetwork_Click(object sender, EventArgs e)
        {
            panelNetwork.Visible = !panelNetwork.Visible;
            panelNetwork.BringToFront();
        }

        /// <summary>Runs VellaNex to set up the shared program folder for the share user.</summary>
        private void BtnNetworkFixShare_Click(object sender, EventArgs e)
        {
            // The share values are read from the registry only on the first click; later clicks
            // reuse them.
            if (FixShareName == null)
            {
                FixShareName = GetRegValue("ShareName", "");
                FixShareDir = GetRegValue("ShareDir", "");
                // Split of "" gives [""], so index 0 below always exists; only the part before the
                // first comma is passed on.
                FixCreateShareUser = GetRegValue("ShareUser", "").Split(',');
            }
            // Nothing is started without both a share name and a folder.
            if (FixShareName.Length == 0 || FixShareDir.Length == 0)
                return;
            string args = "/share:\"" + FixShareName + "\" /dirpath:\"" + FixShareDir + "\" /user:\"" + FixCreateShareUser[0] + "\"";
            // Passed only when a value is set, as its text in lower case.
            if (FixPassExp.HasValue)
                args += " /passexp:" + FixPassExp.Value.ToString().ToLower();
            FixShareProc = StartProcess(Path.Combine(Application.StartupPath, "VellaNex.exe"), args);
            if (FixShareProc != null)
            {
                // Blocks the UI thread for up to 10 seconds. The exit code is shown only if the
                // process has ended by then; otherwise only the share name is shown.
                FixShareProc.WaitForExit(10000);
                labelNetworkSharing.Text = FixShareProc.HasExited ? FixShareName + ": " + FixShareProc.ExitCode : FixShareName;
            }
        }

        private void textBoxMailSmtp_TextChanged(object sender, EventArgs e) { bChangeMail = true; SetModified(sender, e); }
        /// <summary>
        /// Trims leading and trailing blanks when the box is left; the new text raises TextChanged
        /// again.
        /// </summary>
        private void textBoxMailSmtp_Validated(object sender, EventArgs e) { ((Control)sender).Text = ((Control)sender).Text.Trim(); }
        private void checkBoxMailSsl_CheckStateChanged(object sender, EventArgs e) { bChangeMail = true; SetModified(sender, e); }
        /// <summary>
        /// The automatic mail options are usable only while automatic sending is on; the count box
        /// also needs its own check box.
        /// </summary>
        private void checkBoxMailSend_CheckStateChanged(object sender, EventArgs e) { textBoxMailSendToAuto.Enabled = checkBoxMailAutoErr.Enabled = checkBoxMailAutoFin.Enabled = checkBoxMailAutoFinNr.Enabled = checkBoxMailSend.Checked; numMailAutoFinNr.Enabled = checkBoxMailSend.Checked && checkBoxMailAutoFinNr.Checked; bChangeMail = true; SetModified(sender, e); }
        private void checkBoxMailAutoErr_CheckStateChanged(object sender, EventArgs e) { numMailAutoFinNr.Enabled = checkBoxMailAutoFinNr.Checked; bChangeMail = true; SetModified(sender, e); }
        private void numMailAutoFinNr_ValueChanged(object sender, EventArgs e) { bChangeMail = true; SetModified(sender, e); }

        /// <summary>The typed count is taken when the box is left (Mono's box drops an edit of one key press: its value stayed).</summary>
        private void numMailAutoFinNr_Validated(object sender, EventArgs e)
        {
            decimal parts;
            // Unparsable text leaves Value unchanged; a number outside the range is clamped to
            // Minimum or Maximum.
            if (decimal.TryParse(numMailAutoFinNr.Text, out parts))
                numMailAutoFinNr.Value = Math.Max(numMailAutoFinNr.Minimum, Math.Min(numMailAutoFinNr.Maximum, parts));
        }

        private void checkBoxMailAuthor_CheckStateChanged(object sender, EventArgs e)
        {
            // User name and password can be edited only while authorization is on.
            textBoxMailUserName.Enabled = textBoxMailPassword.Enabled = checkBoxMailAuthor.Checked;
            bChangeMail = true;
            SetModified(sender, e);
        }
        #endregion

        #region system page
        /// <summary>Backup contents chosen by the check boxes (bit 0 NC files, 1 mail, 2 user programs, 3 system report, 4 graphic data, 5 machine model, 6 logs)
        /// and in bits 7-8 the age of the logs (0 one day, 1 one week, 2 two weeks, 3 four weeks).</summary>
        private int GetBackupType()
        {
            // Worked case: NC files, logs and two weeks gives 1 | 64 | (2 << 7) = 1 + 64 + 256 =
            // 321.
            int type = 0;
            CheckBox[] boxes = { checkBoxZip, checkBoxSending, checkBoxUsersExe, checkBoxSystemReport, checkBoxExportGraph, checkBoxCopyMachine, checkBoxLogs };
            for (int i = 0; i < boxes.Length; i++)
                if (boxes[i].Checked)
                    type |= 1 << i;
            RadioButton[] ages = { radio1day, radio2week1, radio3week2, radio4week3 };
            // Radio index i adds i << 7: one day adds 0, one week 128, two weeks 256, four weeks
            // 384. The age bits are added whether or not checkBoxLogs is checked.
            for (int i = 0; i < ages.Length; i++)
                if (ages[i].Checked)
                    type |= i << 7;
            return type;
        }

        private void btnBackupSave_Click(object sender, EventArgs e)
        {
            // error.txt is written only when the logs are part of the backup and their folder
            // exists or can be created.
            if (checkBoxLogs.Checked && Config.DirCreate(Config.PathLogs))   // error.txt: the error description, saved with the logs
                File.WriteAllText(Config.PathLogs + "error.txt", textBoxDescr.Text);
            if (softkeyForm != null)
                softkeyForm.BackupSave(GetBackupType());
        }

        private void btnLoadBackup_Click(object sender, EventArgs e)
        {
            velretorOpenFileDialog.SetParentForm(this);
            velretorOpenFileDialog.Filter = "Backup (*.zip)|*.zip";
            velretorOpenFileDialog.InitialDirectory = labelBackupPath.Text;
            // Loading needs both OK in the dialog and a softkey form; the backup type comes from
            // the check boxes as they are now.
            if (velretorOpenFileDialog.ShowDialog() == DialogResult.OK && softkeyForm != null)
                softkeyForm.BackupLoad(GetBackupType(), velretorOpenFileDialog.FileName);
        }

        private void btnBackupPath_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialogNew dialog = new FolderBrowserDialogNew(this))
            {
                dialog.SelectedPath = labelBackupPath.Text;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    labelBackupPath.Text = dialog.SelectedPath;
                    // Stored at once, without OK or a modified mark.
                    SetRegValue("BackupPath", dialog.SelectedPath);
                }
            }
        }

        private void btnCreatePosLog_Click(object sender, EventArgs e)
        {
            if (softkeyForm != null)
                softkeyForm.CreatePosLog();
        }

        /// <summary>The log age choice counts only when the logs are exported.</summary>
        private void checkBoxLogs_CheckStateChanged(object sender, EventArgs e)
        {
            // The age radios are usable only while the logs are exported.
            radio1day.Enabled = radio2week1.Enabled = radio3week2.Enabled = radio4week3.Enabled = checkBoxLogs.Checked;
        }

        /// <summary>Writes the program's registry key (or all of it, with its subkeys) into a text file.</summary>
        private void ExportRegistry(string filename, bool allKeys)
        {
            // The file is created or overwritten even when the program key does not exist, in
            // which case it stays empty.
            using (RegistryKey key = Config.RkeyMain.OpenSubKey(Config.RegistryPathName))
            using (StreamWriter sw = new StreamWriter(filename, false, Encoding.UTF8))
                if (key != null)
                    ExportKey(sw, key, Config.RegistryPathName, allKeys);
        }

        private static void ExportKey(StreamWriter sw, RegistryKey key, string path, bool subKeys)
        {
            // Format: a [path] line, one "name"="value" line per value, and a blank line.
            // Convert.ToString turns a DWORD such as 3 into "3", so every value is written as
            // text.
            sw.WriteLine("[" + path + "]");
            foreach (string name in key.GetValueNames())
                sw.WriteLine("\"" + name + "\"=\"" + Convert.ToString(key.GetValue(name)) + "\"");
            sw.WriteLine();
            if (subKeys)
                foreach (string sub in key.GetSubKeyNames())
                    using (RegistryKey k = key.OpenSubKey(sub))
                        ExportKey(sw, k, path + "\\" + sub, true);
        }

        private string AskRegistryFile(bool save)
        {
            if (save)
            {
                velretorSaveFileDialog.SetParentForm(this);
                velretorSaveFileDialog.Filter = "Registry (*.reg)|*.reg";
                velretorSaveFileDialog.InitialDirectory = labelBackupPath.Text;
                // Returns null when the dialog is cancelled; the open branch below behaves the
                // same.
                return velretorSaveFileDialog.ShowDialog() == DialogResult.OK ? velretorSaveFileDialog.FileName : null;
            }
            velretorOpenFileDialog.SetParentForm(this);
            velretorOpenFileDialog.Filter = "Registry (*.reg)|*.reg";
            velretorOpenFileDialog.InitialDirectory = labelBackupPath.Text;
            return velretorOpenFileDialog.ShowDialog() == DialogResult.OK ? velretorOpenFileDialog.FileName : null;
        }

        private void btnRegSave_Click(object sender, EventArgs e)
        {
            string file = AskRegistryFile(true);
            // checkBoxRegKeys decides whether the subkeys are included.
            if (file != null)
                ExportRegistry(file, checkBoxRegKeys.Checked);
        }

        /// <summary>Saves the whole program key into the backup folder.</summary>
        private void btnRegAllSave_Click(object sender, EventArgs e)
        {
            // The folder is created first so that the write has a place to go; the file always
            // includes the subkeys.
            Config.DirCreate(labelBackupPath.Text);
            ExportRegistry(Path.Combine(labelBackupPath.Text, "registry.reg"), true);
        }

        /// <summary>Reads back a file written by the export into the registry.</summary>
        private void btnRegLoad_Click(object sender, EventArgs e)
        {
            // Importing is allowed only when EnablePCLoadRegistry is set.
            if (!EnablePCLoadRegistry)
                return;
            string file = AskRegistryFile(false);
            if (file == null)
                return;
            RegistryKey key = null;
            foreach (string line in File.ReadAllLines(file))
            {
                // A [path] line closes the previous key and opens or creates the path under
                // RkeyMain. Lines before the first such line are ignored.
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    if (key != null)
                        key.Close();
                    key = Config.RkeyMain.CreateSubKey(line.Substring(1, line.Length - 2));
                }
                else if (key != null && line.StartsWith("\"") && line.Contains("\"=\""))
                {
                    int i = line.IndexOf("\"=\"");
                    // Splits at the first "=" between quotes. For the line "Style"="2" (11
                    // characters) i is 6, the name is Substring(1, 5) = Style and the value is
                    // Substring(9, 1) = 2. Every value is written back as a string.
                    key.SetValue(line.Substring(1, i - 1), line.Substring(i + 3, line.Length - i - 4));
                }
            }
            if (key != null)
                key.Close();
            // Reloads every page so the controls show what was imported.
            ReadSettings();
        }

        /// <summary>Deletes the stored administrator entries (the "Admin" subkey of the program key).</summary>
        private void btnRegDelAdmin_Click(object sender, EventArgs e)
        {
            // Opened writable; nothing happens when the key is missing or has no "Admin" subkey.
            using (RegistryKey key = Config.RkeyMain.OpenSubKey(Config.RegistryPathName, true))
                if (key != null && Array.IndexOf(key.GetSubKeyNames(), "Admin") >= 0)
                    key.DeleteSubKeyTree("Admin");
        }
        #endregion

        #region security page
        // The key files go to the kernel (Open) or come from it (Save) through the commands that
        // SecurityTab_TimerMethod follows; the kernel checks them.
        private void comboPermType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clears any result of the previous command when the key type changes.
            labelProgress.Text = "";
        }

        private void btn_Open_Click(object sender, EventArgs e)
        {
            if (Security_Cmd != eSecurCmd.NONE)
                return;
            velretorOpenFileDialog.SetParentForm(this);
            velretorOpenFileDialog.Filter = "Key (*.key)|*.key|All (*.*)|*.*";
            if (velretorOpenFileDialog.ShowDialog() != DialogResult.OK)
                return;
            // Index 1 selects the Dist command, index 2 the DKey command, and anything else,
            // including -1, the Mast command; Open uses the _D commands.
            eSecurCmd cmd = comboPermType.SelectedIndex == 1 ? eSecurCmd.WriteDist_D : comboPermType.SelectedIndex == 2 ? eSecurCmd.WriteDKey_D : eSecurCmd.WriteMast_D;
            SendSecurityCmd(cmd, velretorOpenFileDialog.FileName);
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            if (Security_Cmd != eSecurCmd.NONE)
                return;
            velretorSaveFileDialog.SetParentForm(this);
            velretorSaveFileDialog.Filter = "Key (*.key)|*.key|CSV (*.csv)|*.csv";
            if (velretorSaveFileDialog.ShowDialog() != DialogResult.OK)
                return;
            string file = velretorSaveFileDialog.FileName;
            // A CSV target is exported locally by Security_GetValExport, whose result 0 counts as
            // success; no kernel command is sent.
            if (file.ToLower().EndsWith(".csv"))
            {
                labelProgress.Text = Security_GetValExport(file) == 0 ? ResourceMain.Security_sSuccess : ResourceMain.Security_iErr_File;
                return;
            }
            // Saving uses the _R variants of the same commands.
            eSecurCmd cmd = comboPermType.SelectedIndex == 1 ? eSecurCmd.WriteDist_R : comboPermType.SelectedIndex == 2 ? eSecurCmd.WriteDKey_R : eSecurCmd.WriteMast_R;
            SendSecurityCmd(cmd, file);
        }

        /// <summary>Asks the kernel to read the additional time of the licence again.</summary>
        private void buttonDelay_Click(object sender, EventArgs e)
        {
            if (Security_Cmd == eSecurCmd.NONE)
                SendSecurityCmd(eSecurCmd.ReadR, null);
        }

        private void SendSecurityCmd(eSecurCmd cmd, string file)
        {
            // The file and the command are recorded before the hand-off so that
            // SecurityTab_TimerMethod can follow them; a null file is passed as "".
            Security_FileName = file;
            Security_Cmd = cmd;
            AlnoTo.Direct.Common.State.SetDatHMI((int)cmd, file ?? "", false);
            labelProgress.Text = ResourceMain.Security_sWait;
        }
        #endregion
    }
}
