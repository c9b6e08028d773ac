/*
 * Builds a dialog that reads and writes a drive's SoE process data settings: the operation mode
 * slots, the telegram type and the AT and MDT IDN configuration lists. Init reads parameters
 * through GetSoESetParam and fills three things: the operation mode table, the telegram type
 * combo, and four string lists. Those lists hold the selected and the still available IDNs for the
 * MDT and for the AT, with the fixed entries from the slave's PDO description merged in.
 * listBox_ProcessData_Fill shows these lists, or the fixed contents of a standard telegram, in two
 * list boxes, where the Add, Remove, Up and Down buttons edit them. The two combo handlers copy
 * the list boxes back into the stored lists before the view changes, so edits survive a switch
 * between MDT and AT. The OK handler writes the telegram type, each operation mode and both lists
 * back; the constructor only builds the empty layout, so nothing holds data until Init has run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;


using CalraDor;
using TelmeDor;

namespace JALDERIO.ECAT
{

    /// <summary>
    /// Dialog form whose state lives in the fields below; most of it is rebuilt by each Init call
    /// and read back by the OK handler.
    /// </summary>
    public class FormProcessData : TouchRealForm
    {

        #region Privat Member

        MailSoE slSoE;
        /// <summary>
        /// Slave passed to Init; its xmlPDOList supplies the fixed PDO entries and whole fixed PDOs
        /// checked while the lists are built.
        /// </summary>
        Slave sl;
        /// <summary>
        /// Scratch parameter filled by GetSoESetParam through ref and reused for the list
        /// parameters, the telegram type and the byte sizes, so its content is only meaningful
        /// right after the call that filled it.
        /// </summary>
        tSoEParam mPar;
        /// <summary>
        /// Second scratch parameter used to read the name of each listed IDN, so that mPar keeps
        /// the list parameter whose entries are being walked at the same time.
        /// </summary>
        tSoEParam fPar;
        /// <summary>
        /// Raw telegram type value, the first byte read from IDN 15, for example 11; it stays 0
        /// when that IDN is missing or cannot be read.
        /// </summary>
        int telegramTypeActual;
        /// <summary>
        /// Index the telegram type combo had before the current change; the value 10, the
        /// application telegram, tells both change handlers that the list boxes hold editable
        /// content that must be saved.
        /// </summary>
        int comboBox_TelegramType_LastSelectedIndex;
        /// <summary>
        /// Index the AT/MDT combo had before the current change, so its handler knows whether the
        /// list boxes held MDT content (0) or AT content (1) at the moment of the switch.
        /// </summary>
        int comboBox_ConfProcData_LastSelectedIndex;

        /// <summary>
        /// Maps a telegram type combo index to the number stored in IDN 15, and back through
        /// Array.IndexOf: index 4, Standard telegram 3 (fb2), is 11, and the stored value 5 is
        /// index 7, Standard telegram 5 (fb1). Its order must match the combo items added in Init
        /// and the TelegramType enum.
        /// </summary>
        ushort[] numericTelegarmType = new ushort[11] { 0, 1, 2, 3, 11, 4, 12, 5, 13, 6, 7 };

        /// <summary>
        /// Texts used by the long OpMode2Text format when bit value 8 of a mode is clear; the next
        /// field is used when it is set.
        /// </summary>
        String position_control_with_lag = "with following error";
        String lagless_position_control = "without following error";


        List<Entry> enList = new List<Entry>();

        /// <summary>
        /// The eight operation mode slot IDNs, decimal 32 to 35 and 284 to 287; the table gets one
        /// row for each of them the drive lists, in this order, and the OK handler writes the same
        /// eight back.
        /// </summary>
        ushort[] idnsOfOpModeSlots = new ushort[] { 0x0020, 0x0021, 0x0022, 0x0023, 0x011C, 0x011D, 0x011E, 0x011F };
        /// <summary>
        /// All IDNs the drive reports; replaced by the list given to Init and used throughout as
        /// the support check before any parameter is read or written.
        /// </summary>
        List<ushort> idnListOfAll = new List<ushort>();
        /// <summary>
        /// Reused in three phases: fixed output PDO entries while the MDT lists are built, fixed
        /// input PDO entries while the AT lists are built, and finally the fixed entries of every
        /// PDO, which isFixed consults while the dialog is open.
        /// </summary>
        List<ushort> fixEntryList = new List<ushort>();
        /// <summary>
        /// Selected AT IDNs as strings of the form IDN text, space, name, with fixed entries at the
        /// head; shown in the right box for the application telegram.
        /// </summary>
        List<String> configListOf_AT = new List<String>();
        /// <summary>
        /// AT IDNs the drive offers that are not in the selected AT list; shown in the left box for
        /// the application telegram.
        /// </summary>
        List<String> configListOf_AT_REST = new List<String>();
        /// <summary>
        /// Selected MDT IDNs in the same text form, fixed entries first; shown in the right box
        /// when the MDT is chosen.
        /// </summary>
        List<String> configListOf_MDT = new List<String>();
        /// <summary>
        /// MDT IDNs the drive offers that are not selected; shown in the left box when the MDT is
        /// chosen.
        /// </summary>
        List<String> configListOf_MDT_REST = new List<String>();

        /// <summary>
        /// Maximum AT size read from IDN 185 in Init; -1 means it was not read.
        /// </summary>
        int maxByteSizeAT = -1;
        /// <summary>
        /// Maximum MDT size read from IDN 186 in Init; -1 means it was not read.
        /// </summary>
        int maxByteSizeMDT = -1;

        /// <summary>
        /// used to set default foreColor, bacColor, borderColor from Display class
        /// </summary>
        public void SetMyFormStyle()
        {
            // Layout is suspended while the colours of every control change and resumed at the
            // end, so the controls are laid out once rather than after each assignment.
            this.SuspendLayout();

            this.ForeColor = base.ForeColor;
            this.BackColor = base.BackColor;

            // The panel takes the form's own colours so it blends with the form; the list view and
            // the six buttons below take the Display palette.
            nctPanel_PData.SetColors(this.BackColor, this.ForeColor, this.BackColor);
            dataListView_OpModes.SetColors(Display.ColorActiveCaptionText, Display.ColorActiveCaption, Display.ColorInactiveBack, Display.ColorActiveText, Display.ColorActiveBack, Display.ColorAlternateBack, Display.ColorActiveForm, Display.ColorActiveCaptionText, Display.ColorActiveCaption, Display.ColorActiveBorder, Display.ColorHeaderBorder, Display.ColorHeaderText, Display.ColorHeaderBack, Display.ColorAltHeaderBack);
            nctButton_Add.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            nctButton_Remove.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            nctButton_Cancel.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            nctButton_OK.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            nctButton_Down.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            nctButton_Up.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);

            // Editable controls, the two combos and the two list boxes, use the Display edit
            // colours; the labels further down use the form's colours instead.
            comboBox_ConfProcData.ForeColor = Display.ColorEditText;
            comboBox_ConfProcData.BackColor = Display.ColorEditBack;
            comboBox_TelegramType.ForeColor = Display.ColorEditText;
            comboBox_TelegramType.BackColor = Display.ColorEditBack;
            listBox_DestList.ForeColor = Display.ColorEditText;
            listBox_DestList.BackColor = Display.ColorEditBack;
            listBox_SourceList.ForeColor = Display.ColorEditText;
            listBox_SourceList.BackColor = Display.ColorEditBack;

            // Labels get the form's back and fore colours so they show no box of their own on the
            // panel.
            this.nctLabel_OpModes.BackColor = this.BackColor;
            this.nctLabel_OpModes.ForeColor = this.ForeColor;
            this.nctLabel_SelectedIDNs.BackColor = this.BackColor;
            this.nctLabel_SelectedIDNs.ForeColor = this.ForeColor;
            this.nctLabel_TelegramType.BackColor = this.BackColor;
            this.nctLabel_TelegramType.ForeColor = this.ForeColor;
            this.nctLabel_ATorMDT.BackColor = this.BackColor;
            this.nctLabel_ATorMDT.ForeColor = this.ForeColor;
            this.nctLabel_Available.BackColor = this.BackColor;
            this.nctLabel_Available.ForeColor = this.ForeColor;

            this.ResumeLayout();
        }

        #endregion


        #region Constructor

        /// <summary>
        /// standard constructor
        /// </summary>
        public FormProcessData()
        {
            // Creates the controls and wires their event handlers; every step after this depends
            // on the controls existing.
            InitializeComponent();
            // The title comes from the resource text, overriding the text set by the designer
            // code.
            this.Text = ZentaDex_Resource.SOE_TXT_PROCDATAOPMODES;

            this.Location = Display.Center(this);

            this.dataListView_OpModes.AutoScroll = false;

            // Row headers are shown and sized for the text "8", which matches the eight operation
            // mode slots the table can hold.
            this.dataListView_OpModes.RowHeadersVisible = true;
            this.dataListView_OpModes.RowHeadersTextMax = "8";
            this.dataListView_OpModes.CaptionVisible = false;

            this.dataListView_OpModes.SelectFullRow = true;

            this.nctLabel_OpModes.Text = ZentaDex_Resource.SOE_TXT_OPMODES;
            this.nctLabel_ATorMDT.Text = ZentaDex_Resource.SOE_TXT_CONFIGPROCESSDATA;
            this.nctLabel_Available.Text = ZentaDex_Resource.SOE_TXT_IDN_AVAILABLE;
            this.nctLabel_SelectedIDNs.Text = ZentaDex_Resource.SOE_TXT_IDN_SELECTED;
            this.nctLabel_TelegramType.Text = ZentaDex_Resource.SOE_TXT_TELEGRAMTYPE;
            this.nctButton_Cancel.Text = ZentaDex_Resource.Cancel;
            this.nctButton_OK.Text = ZentaDex_Resource.SOE_TXT_OK;
            this.nctButton_Down.Text = ZentaDex_Resource.SOE_TXT_DOWN;
            this.nctButton_Up.Text = ZentaDex_Resource.SOE_TXT_UP;

            // Creates three columns: IDN at 60 pixels, name at 180 pixels and set value at 210
            // pixels. Only the third is a combo box cell; its choice list starts empty and Init
            // fills it with the modes the drive allows.
            for (int i = 0; i < 3; i++)
            {
                this.dataListView_OpModes.Columns.Add(new DataListView.DataColumnItem());
                this.dataListView_OpModes.Columns[i].CellType = CellType.Text;
                this.dataListView_OpModes.Columns[i].TextAlign = TextAlignH.Left;
                if (i == 0)
                {
                    this.dataListView_OpModes.Columns[i].Width = 60;
                    this.dataListView_OpModes.Columns[i].Text = ZentaDex_Resource.SOE_TXT_IDN;
                }
                if (i == 1)
                {
                    this.dataListView_OpModes.Columns[i].Width = 180;
                    this.dataListView_OpModes.Columns[i].Text = ZentaDex_Resource.SOE_TXT_NAME;
                }
                if (i == 2)
                {
                    this.dataListView_OpModes.Columns[i].CellType = CellType.ComboBox;
                    this.dataListView_OpModes.Columns[i].ComboList = new DataListView.DataComboList();
                    this.dataListView_OpModes.Columns[i].TextAlign = TextAlignH.Left;                    
                    this.dataListView_OpModes.Columns[i].Width = 210;
                    this.dataListView_OpModes.Columns[i].Text = ZentaDex_Resource.SOE_TXT_SETVAL;
                }
            }
            // Applies the column definitions after all three are in place.
            this.dataListView_OpModes.InvalidateColumn();

            // Runs while both combos are still empty, so the telegram type index is -1, no switch
            // case in the fill matches and both list boxes are left empty and enabled.
            listBox_ProcessData_Fill();

            this.CloseReally = true;

            // Colours are applied last, after all controls exist and their texts are set.
            SetMyFormStyle();
        }

        #endregion


        #region Public Methods

        /// <summary>
        /// initializes this form
        /// </summary>
        /// <param name="_sl">slave</param>
        /// <param name="_slSoE">Contains SoE Parameters</param>
        /// <param name="_idnListOfAll">List of all SoE IDNs. Needed to recognize, if the slave supports the identfied IDNs</param>
        public void Init(Slave _sl, MailSoE _slSoE, List<ushort> _idnListOfAll)
        {
            // Keeps the slave for the fixed PDO checks below.
            this.sl = _sl;
            this.slSoE = _slSoE;
            // The caller's list replaces the one created at construction; every supported check in
            // this form reads it.
            this.idnListOfAll = _idnListOfAll;
            // Reset before the telegram type is read, so a failed read leaves it at 0.
            this.telegramTypeActual = 0;

            #region Op modes
            this.dataListView_OpModes.Enabled = true;
            // Rows from an earlier Init are dropped before the slots are added again.
            this.dataListView_OpModes.Items.Clear();

            // The table is usable only when the drive lists IDN 0x0124 (292) and its value, the
            // list of allowed modes, can be read; otherwise the whole table is disabled.
            if (this.idnListOfAll.Contains(0x0124) && GetSoESetParam(0x0124, ref this.mPar))   // drive supports S-0-0292
            {
                // Each allowed mode becomes a combo choice made of its raw value string followed
                // by the short OpMode2Text description of it.
                foreach (String s in this.mPar.GetData())
                {
                    dataListView_OpModes.Columns[2].ComboList.Add(s + OpMode2Text(s, true));
                }
                
                // Row counter that rises only for slots the drive lists, so rows stay contiguous
                // and their headers read 1, 2, 3 even when some slots are skipped.
                int index = 0;
                foreach (ushort idn in idnsOfOpModeSlots)
                {
                    if (this.idnListOfAll.Contains(idn))
                    {
                        tSoEParam opPar = new tSoEParam(idn);
                        // The row is added whatever this read returns; a value that cannot be
                        // parsed below shows the error text in the value cell.
                        GetSoESetParam(idn, ref opPar);
                        
                        // Each row gets header text and three cells: the IDN text, the parameter
                        // name and the current value.
                        this.dataListView_OpModes.Items.Add(new DataListViewItem());
                        this.dataListView_OpModes.Items[index].Text = (index + 1).ToString();
                        this.dataListView_OpModes.Items[index].SubItems.Add("");
                        this.dataListView_OpModes.Items[index].SubItems.Add("");
                        this.dataListView_OpModes.Items[index].SubItems.Add("");
                        this.dataListView_OpModes.Items[index].SubItems[0].Text = opPar.IDN;
                        this.dataListView_OpModes.Items[index].SubItems[1].Text = opPar.Name;

                        try
                        {
                            // The first data string is read as a binary number: a leading 0b or 0B
                            // is dropped, dashes removed and the ends trimmed, so
                            // "0b0000-0000-0000-1011" becomes 11 and the cell shows "0xb" followed
                            // by the short mode text.
                            string sTmp = opPar.GetData()[0];
                            if (sTmp.StartsWith("0b") || sTmp.StartsWith("0B"))
                                sTmp = sTmp.Remove(0, 2);
                            sTmp = sTmp.Replace("-", "");
                            sTmp = sTmp.Trim();
                            UInt32 u32 = Convert.ToUInt32(sTmp, 2);
                            this.dataListView_OpModes.Items[index].SubItems[2].Text = "0x" + u32.ToString("x") + OpMode2Text(opPar.GetData()[0], true);
                        }
                        catch
                        {
                            this.dataListView_OpModes.Items[index].SubItems[2].Text = ZentaDex_Resource.SOE_TXT_ERR;
                        }

                        index++;
                    }
                }
            }
            else
            {
                this.dataListView_OpModes.Enabled = false;
            }
            // Redraws the whole table once all rows are in place, or in its disabled state.
            this.dataListView_OpModes.InvalidateAll();

            #endregion

            #region Telegram type
            // ushort.Parse("15") is IDN 15 (0x0F), the telegram type; without it the combo is
            // emptied and disabled.
            if (this.idnListOfAll.Contains(ushort.Parse("15")))
            {
                comboBox_TelegramType.Enabled = true;
                comboBox_TelegramType.Items.Clear();
                // Eleven entries whose order must match numericTelegarmType and TelegramType;
                // index 10 is the application telegram, the only one whose lists can be edited.
                comboBox_TelegramType.Items.Add("Standard telegram 0");
                comboBox_TelegramType.Items.Add("Standard telegram 1");
                comboBox_TelegramType.Items.Add("Standard telegram 2");
                comboBox_TelegramType.Items.Add("Standard telegram 3 (fb1)");
                comboBox_TelegramType.Items.Add("Standard telegram 3 (fb2)");
                comboBox_TelegramType.Items.Add("Standard telegram 4 (fb1)");
                comboBox_TelegramType.Items.Add("Standard telegram 4 (fb2)");
                comboBox_TelegramType.Items.Add("Standard telegram 5 (fb1)");
                comboBox_TelegramType.Items.Add("Standard telegram 5 (fb2)");
                comboBox_TelegramType.Items.Add("Standard telegram 6");
                comboBox_TelegramType.Items.Add("Application telegram");

                // Any exception inside this block falls back to index 0, Standard telegram 0.
                try
                {
                    if (GetSoESetParam(0x0F, ref this.mPar))
                    {
                        // The first byte of the value is the raw type; Array.IndexOf turns it into
                        // a combo index, so 12 selects index 6, Standard telegram 4 (fb2). A value
                        // not in the table gives -1 and clears the selection. Setting
                        // SelectedIndex raises SelectedIndexChanged, which refills the list boxes.
                        this.telegramTypeActual = this.mPar.GetDataByte(attrReq.Value)[0];
                        comboBox_TelegramType.SelectedIndex = Array.IndexOf(numericTelegarmType, (ushort)telegramTypeActual);
                    }
                    else
                    { comboBox_TelegramType.Enabled = false; }

                }
                catch { comboBox_TelegramType.SelectedIndex = 0; }
            }
            else
            {
                comboBox_TelegramType.Items.Clear();
                comboBox_TelegramType.Enabled = false;

            }
            #endregion

            #region AT or MDT
            // The fixed list is rebuilt from scratch for each direction below.
            fixEntryList.Clear();

            comboBox_ConfProcData.Enabled = true;
            comboBox_ConfProcData.Items.Clear();
            this.nctButton_OK.Enabled = true;
            // Choosing MDT or AT needs both configuration IDNs, 16 (0x0010) for the AT and 24
            // (0x0018) for the MDT; without them the choice and the OK button are disabled, so
            // nothing can be written.
            if (this.idnListOfAll.Contains(0x0010) && this.idnListOfAll.Contains(0x0018))
            {
                comboBox_ConfProcData.Items.Add("Master telegram (MDT)");
                comboBox_ConfProcData.Items.Add("Drive telegram (AT)");
                // Index 0 is the MDT, matching Telegram.MasterTelegram; setting it raises the
                // combo's change handler, which refills the list boxes.
                comboBox_ConfProcData.SelectedIndex = 0;
                comboBox_ConfProcData_LastSelectedIndex = 0;
            }
            else
            {
                comboBox_ConfProcData.Enabled = false;
                this.nctButton_OK.Enabled = false;
            }

            // Fresh lists replace anything left from an earlier Init or copied in by the combo
            // handlers.
            this.configListOf_MDT = new List<string>();
            this.configListOf_MDT_REST = new List<string>();
            List<ushort> offerList_MDT = new List<ushort>();
            // Collects one line for each MDT IDN that is dropped, for the combined warning shown
            // after the AT pass.
            String error_MDT = "";

            fixEntryList.Clear();

            // The MDT pass needs IDN 24, the current MDT, and IDN 188 (0x00BC), the IDNs the drive
            // offers for the MDT.
            if (this.idnListOfAll.Contains(0x0018) && this.idnListOfAll.Contains(0x00BC))
            {
                //offerList contains all IDNs which the drive offers as configurable mdt telegram
                GetSoESetParam(0x00bc, ref this.mPar);
                // The offered IDNs as numbers, for the membership checks further down.
                offerList_MDT = this.mPar.GetIDNList();

                // Every offered IDN starts in the available list as its data string plus its name;
                // fPar is read only for the name, and entries that turn out to be selected are
                // removed again at the end of this pass.
                foreach (String s in this.mPar.GetData())
                {
                    GetSoESetParam(new tIDN(s).IDN, ref this.fPar);
                    this.configListOf_MDT_REST.Add(s + " " + this.fPar.Name);
                }

                //check fix PDOs FromMaster
                if (sl.xmlPDOList != null)
                {
                    // PDOs whose input flag is false are used for the MDT here; the index of each
                    // fixed entry is collected as an IDN number.
                    foreach (PDO rxPDO in sl.xmlPDOList)
                    {
                        if (rxPDO.input == false)
                        {
                            foreach (Entry rxEntry in rxPDO.entries)
                            {
                                if (rxEntry.fix == true)
                                    fixEntryList.Add((ushort)rxEntry.index);
                            }

                            // A PDO fixed as a whole only raises a message box, once for each such
                            // PDO; its entries count as fixed only through their own flags.
                            if (rxPDO.fix == true)
                            { VELRETORMessageBox.Show(null, "Output PDO content is fixed!", CommonText.TextError); }
                        }

                    }
                }

                #region add IDNs to config mdt from drive S-0-0024
                // Walks the drive's current MDT. An IDN is kept only if it can be read, is not
                // fixed and is offered under IDN 188. Fixed ones are left out here because the
                // next step puts them at the front, so they never appear twice.
                GetSoESetParam(0x0018, ref this.mPar);
                foreach (ushort value in this.mPar.GetIDNList())
                {
                    if (GetSoESetParam(value, ref this.fPar))
                    {
                        // A fixed IDN is reported here as well, with the same message as one the
                        // drive does not offer; the message names S188.
                        if (fixEntryList.Contains(value) || (!offerList_MDT.Contains(value)))
                            error_MDT += (error_MDT == "" ? "" : "\n") + String.Format(ZentaDex_Resource.SOE_MSG_FIXORDOESNTEXIST, new tIDN(value).IDN_txt, "S188");
                        else
                            this.configListOf_MDT.Add(new tIDN(value).IDN_txt + " " + this.fPar.Name);
                    }
                    else
                        error_MDT += (error_MDT == "" ? "" : "\n") + String.Format(ZentaDex_Resource.SOE_MSG_DOESNTEXISTINDRIVE, new tIDN(value).IDN_txt);
                }
                #endregion


                #region set fix entries in configListOf_MDT

                if (sl.xmlPDOList != null)
                {
                    // Insert position for the fixed entries, so they keep their fixEntryList order
                    // at the head: fixed IDNs 134 and 40 end up as entries 0 and 1, ahead of every
                    // IDN kept from the drive's own list.
                    int fixSetCount = 0;

                    foreach (ushort value in fixEntryList)
                    {
                        // A fixed IDN the drive cannot read is reported and left out of the list.
                        if (this.GetSoESetParam(value, ref this.fPar))
                        {
                            this.configListOf_MDT.Insert(fixSetCount, new tIDN(value).IDN_txt + " " + this.fPar.Name);
                            fixSetCount += 1;
                        }
                        else
                            error_MDT += (error_MDT == "" ? "" : "\n") + String.Format(ZentaDex_Resource.SOE_MSG_DOESNTEXISTINDRIVE, new tIDN(value).IDN_txt);

                    }
                }
                #endregion

                #region delete from configListOf_MDT_REST which were placed in configListOf_MDT
                // Removes each selected IDN from the available list by comparing the first eight
                // characters, the IDN text such as "S-0-0036". count is incremented after a match,
                // so the hit sits at count - 1: a match on the first entry leaves count at 1 and
                // removes index 0. Only the first match is removed, and each entry must be at
                // least eight characters long for Substring.
                foreach (String s in this.configListOf_MDT)
                {
                    int count = 0;
                    bool find = false;
                    while (!find && count < this.configListOf_MDT_REST.Count)
                    {

                        if (s.Substring(0, 8) == this.configListOf_MDT_REST[count].Substring(0, 8))
                        {
                            find = true;
                        }
                        count++;
                    }

                    if (find)
                        this.configListOf_MDT_REST.RemoveAt(count - 1);
                }
                #endregion

            }

            // The AT pass repeats the MDT steps with fresh lists, the offer list from IDN 187
            // (0x00BB) and the current AT from IDN 16 (0x0010).
            this.configListOf_AT = new List<string>();
            this.configListOf_AT_REST = new List<string>();
            List<ushort> offerList_AT = new List<ushort>();
            // Collects one line for each AT IDN that is dropped.
            String info_AT = "";

            // Cleared so the MDT's fixed entries do not count as fixed for the AT.
            fixEntryList.Clear();
            if (this.idnListOfAll.Contains(0x0010) && this.idnListOfAll.Contains(0x00BB))
            {
                GetSoESetParam(0x00bb, ref this.mPar);
                offerList_AT = this.mPar.GetIDNList();
                foreach (String s in this.mPar.GetData())
                {
                    GetSoESetParam(new tIDN(s).IDN, ref this.fPar);
                    this.configListOf_AT_REST.Add(s + " " + this.fPar.Name);
                }

                //check fix PDOs FromSlave
                if (sl.xmlPDOList != null)
                {
                    // PDOs whose input flag is true are used for the AT here.
                    foreach (PDO txPDO in sl.xmlPDOList)
                    {
                        if (txPDO.input == true)
                        {
                            foreach (Entry txEntry in txPDO.entries)
                            {
                                if (txEntry.fix == true)
                                    fixEntryList.Add((ushort)txEntry.index);
                            }

                            if (txPDO.fix == true)          // PDO Inhalt ist fix
                            { VELRETORMessageBox.Show(null, "Input PDO content is fixed!", CommonText.TextError); }
                        }

                    }
                }

                // Walks the drive's current AT with the same rules as the MDT walk; the
                // fixed-or-not-offered message names S187.
                GetSoESetParam(0x0010, ref this.mPar);
                foreach (ushort value in this.mPar.GetIDNList())
                {
                    if (GetSoESetParam(value, ref this.fPar))
                    {
                        if (fixEntryList.Contains(value) || (!offerList_AT.Contains(value)))
                            info_AT += (info_AT == "" ? "" : "\n") + String.Format(ZentaDex_Resource.SOE_MSG_FIXORDOESNTEXIST, new tIDN(value).IDN_txt, "S187");
                        else
                            this.configListOf_AT.Add(new tIDN(value).IDN_txt + " " + this.fPar.Name);
                    }
                    else
                        info_AT += (info_AT == "" ? "" : "\n") + String.Format(ZentaDex_Resource.SOE_MSG_DOESNTEXISTINDRIVE, new tIDN(value).IDN_txt);
                }

                // now set fix entries in configListOf_AT
                if (sl.xmlPDOList != null)
                {
                    // Fixed AT entries are inserted at the head in fixEntryList order, just as for
                    // the MDT.
                    int fixSetCount = 0;

                    foreach (ushort value in fixEntryList)
                    {
                        if (this.GetSoESetParam(value, ref this.fPar))
                        {
                            this.configListOf_AT.Insert(fixSetCount, new tIDN(value).IDN_txt + " " + this.fPar.Name);
                            fixSetCount += 1;
                        }
                        else
                            info_AT += (info_AT == "" ? "" : "\n") + String.Format(ZentaDex_Resource.SOE_MSG_DOESNTEXISTINDRIVE, new tIDN(value).IDN_txt);

                    }
                }

                // Warnings from both passes are shown together, the AT block first and the MDT
                // block after a blank line. This call sits inside the AT branch, so it runs only
                // when IDN 16 and IDN 187 are both listed.
                if (info_AT != "" || error_MDT != "")
                    VELRETORMessageBox.Show(null, (info_AT != "" ? ZentaDex_Resource.SOE_MSG_IDNDELAT + "\n" + info_AT : "") + (error_MDT != "" ? "\n\n" + ZentaDex_Resource.SOE_MSG_IDNDELMDT + "\n" + error_MDT : ""));


                #region delete from configListOf_AT_REST which were placed in configListOf_AT
                // Same removal by eight-character IDN prefix as for the MDT, now taking the
                // selected AT entries out of the available AT list.
                foreach (String s in this.configListOf_AT)
                {
                    int count = 0;
                    bool find = false;
                    while (!find && count < this.configListOf_AT_REST.Count)
                    {

                        if (s.Substring(0, 8) == this.configListOf_AT_REST[count].Substring(0, 8))
                        {
                            find = true;
                        }
                        count++;
                    }

                    if (find)
                        this.configListOf_AT_REST.RemoveAt(count - 1);
                }
                #endregion

                // fixEntryList now gets the fixed entries of every PDO, in both directions, and
                // keeps them while the dialog is open. isFixed uses it to lock those entries in
                // the list boxes, and the OK handler to leave them out of the lists it writes.
                fixEntryList.Clear();
                // fill fixEntryList with fixed PDOs in index and subindex
                if (sl.xmlPDOList != null)
                {
                    foreach (PDO rxPDO in sl.xmlPDOList)
                    {
                        foreach (Entry rxEntry in rxPDO.entries)
                        {
                            if (rxEntry.fix == true)
                            {
                                fixEntryList.Add((ushort)rxEntry.index);
                            }
                        }

                    }


                }

            }
            #endregion

            #region maxByteSize mdt / at

            // Reset to -1 on each Init; it stays -1 when IDN 185 (0x00B9) is missing or
            // unreadable, or when its value is shorter than the two bytes ToInt16 needs, since the
            // empty catch swallows that.
            this.maxByteSizeAT = -1;
            if ((this.idnListOfAll.Contains(ushort.Parse("185")) && GetSoESetParam(0x00B9, ref this.mPar)))
            {
                try
                {
                    // The first two bytes of the value are read as a signed 16-bit number in the
                    // machine's byte order.
                    this.maxByteSizeAT = System.BitConverter.ToInt16(this.mPar.GetDataByte(attrReq.Value), 0);
                }
                catch
                {
                }
            }
            // The same steps for the MDT size from IDN 186 (0x00BA).
            this.maxByteSizeMDT = -1;
            if ((this.idnListOfAll.Contains(ushort.Parse("186")) && GetSoESetParam(0x00BA, ref this.mPar)))
            {
                try
                {
                    this.maxByteSizeMDT = System.BitConverter.ToInt16(this.mPar.GetDataByte(attrReq.Value), 0);
                }
                catch
                {
                }
            }

            #endregion
            // Refills the list boxes from the finished lists; the refills raised by the
            // SelectedIndex changes above ran before these lists were complete.
            listBox_ProcessData_Fill();
        }

        #endregion


        #region Private Methods


        /// <summary>
        /// Shows the IDNs for the chosen telegram type and direction. For a standard telegram the
        /// right box gets a fixed set of IDN texts and both boxes are disabled; only the
        /// application telegram shows the stored selected and available lists and enables editing.
        /// An index of -1 matches no case and leaves both boxes empty and enabled.
        /// </summary>
        private void listBox_ProcessData_Fill()
        {
            
            this.listBox_DestList.Items.Clear();
            this.listBox_SourceList.Items.Clear();
            this.listBox_SourceList.Enabled = true;
            this.listBox_DestList.Enabled = true;
            

            // The combo index is cast straight to TelegramType, which depends on the combo items
            // being in enum order.
            TelegramType telType = (TelegramType)comboBox_TelegramType.SelectedIndex;
            switch (telType)
            {
                #region telegram 0
                case TelegramType.Standard_telegram_0:
                    listBox_SourceList.Items.Clear();
                    listBox_DestList.Items.Clear();

                    // Index 0 of the AT/MDT combo is the MDT; any other index, including -1 when
                    // nothing is selected, shows the AT contents.
                    if (comboBox_ConfProcData.SelectedIndex == (int)Telegram.MasterTelegram)
                        listBox_DestList.Items.Add("S-0-0134 Master control word");
                    else
                        listBox_DestList.Items.Add("S-0-0135 Drive status word");

                    // Standard telegram contents cannot be edited, so both boxes are locked.
                    listBox_SourceList.Enabled = false;
                    listBox_DestList.Enabled = false;

                    break;
                #endregion

                #region telegram 1
                case TelegramType.Standard_telegram_1:
                    listBox_DestList.Items.Clear();
                    listBox_SourceList.Items.Clear();
                    if (comboBox_ConfProcData.SelectedIndex == (int)Telegram.MasterTelegram)
                    {
                        listBox_DestList.Items.Add("S-0-0134 Master control word");
                        listBox_DestList.Items.Add("S-0-0080 Torque command value");
                    }
                    else
                    {
                        listBox_DestList.Items.Add("S-0-0135 Drive status word");
                    }

                    listBox_SourceList.Enabled = false;
                    listBox_DestList.Enabled = false;
                    break;
                #endregion

                #region telegram 2
                case TelegramType.Standard_telegram_2:
                    listBox_DestList.Items.Clear();
                    listBox_SourceList.Items.Clear();
                    if (comboBox_ConfProcData.SelectedIndex == (int)Telegram.MasterTelegram)
                    {
                        listBox_DestList.Items.Add("S-0-0134 Master control word");
                        listBox_DestList.Items.Add("S-0-0036 Velocity command value");
                    }
                    else
                    {
                        listBox_DestList.Items.Add("S-0-0135 Drive status word");
                        listBox_DestList.Items.Add("S-0-0040 Velocity feedback value 1");
                    }

                    listBox_SourceList.Enabled = false;
                    listBox_DestList.Enabled = false;
                    break;
                #endregion

                #region telegram 3 (fb1)
                case TelegramType.Standard_telegram_3_fb1:
                    listBox_DestList.Items.Clear();
                    listBox_SourceList.Items.Clear();
                    if (comboBox_ConfProcData.SelectedIndex == (int)Telegram.MasterTelegram)
                    {
                        listBox_DestList.Items.Add("S-0-0134 Master control word");
                        listBox_DestList.Items.Add("S-0-0036 Velocity command value");
                    }
                    else
                    {
                        listBox_DestList.Items.Add("S-0-0135 Drive status word");
                        listBox_DestList.Items.Add("S-0-0051 Position feedback value 1 (motor feedback)");
                    }

                    listBox_SourceList.Enabled = false;
                    listBox_DestList.Enabled = false;
                    break;
                #endregion

                #region telegram 3 (fb2)
                case TelegramType.Standard_telegram_3_fb2:
                    listBox_DestList.Items.Clear();
                    listBox_SourceList.Items.Clear();
                    if (comboBox_ConfProcData.SelectedIndex == (int)Telegram.MasterTelegram)
                    {
                        listBox_DestList.Items.Add("S-0-0134 Master control word");
                        listBox_DestList.Items.Add("S-0-0036 Velocity command value");
                    }

                    else
                    {
                        listBox_DestList.Items.Add("S-0-0135 Drive status word");
                        listBox_DestList.Items.Add("S-0-0053 Position feedback value 2 (external feedback)");
                    }
                    listBox_SourceList.Enabled = false;
                    listBox_DestList.Enabled = false;
                    break;
                #endregion

                #region telegram 4 (fb1)
                case TelegramType.Standard_telegram_4_fb1:
                    listBox_DestList.Items.Clear();
                    listBox_SourceList.Items.Clear();
                    if (comboBox_ConfProcData.SelectedIndex == (int)Telegram.MasterTelegram)
                    {
                        listBox_DestList.Items.Add("S-0-0134 Master control word");
                        listBox_DestList.Items.Add("S-0-0047 Position command value");
                    }
                    else
                    {
                        listBox_DestList.Items.Add("S-0-0135 Drive status word");
                        listBox_DestList.Items.Add("S-0-0051 Position feedback value 1 (motor feedback)");
                    }

                    listBox_SourceList.Enabled = false;
                    listBox_DestList.Enabled = false;
                    break;
                #endregion

                #region telegram 4 (fb2)
                case TelegramType.Standard_telegram_4_fb2:
                    listBox_DestList.Items.Clear();
                    listBox_SourceList.Items.Clear();
                    if (comboBox_ConfProcData.SelectedIndex == (int)Telegram.MasterTelegram)
                    {
                        listBox_DestList.Items.Add("S-0-0134 Master control word");
                        listBox_DestList.Items.Add("S-0-0047 Position command value");
                    }

                    else
                    {
                        listBox_DestList.Items.Add("S-0-0135 Drive status word");
                        listBox_DestList.Items.Add("S-0-0053 Position feedback value 2 (external feedback)");
                    }
                    listBox_SourceList.Enabled = false;
                    listBox_DestList.Enabled = false;
                    break;
                #endregion

                #region telegram 5 (fb1)
                case TelegramType.Standard_telegram_5_fb1:
                    listBox_DestList.Items.Clear();
                    listBox_SourceList.Items.Clear();
                    if (comboBox_ConfProcData.SelectedIndex == (int)Telegram.MasterTelegram)
                    {
                        listBox_DestList.Items.Add("S-0-0134 Master control word");
                        listBox_DestList.Items.Add("S-0-0047 Position command value");
                        listBox_DestList.Items.Add("S-0-0036 Velocity command value");
                    }
                    else
                    {
                        listBox_DestList.Items.Add("S-0-0135 Drive status word");
                        listBox_DestList.Items.Add("S-0-0051 Position feedback value 1 (motor feedback)");
                        listBox_DestList.Items.Add("S-0-0040 Velocity feedback value 1");
                    }

                    listBox_SourceList.Enabled = false;
                    listBox_DestList.Enabled = false;
                    break;
                #endregion

                #region telegram 5 (fb2)
                case TelegramType.Standard_telegram_5_fb2:
                    listBox_DestList.Items.Clear();
                    listBox_SourceList.Items.Clear();
                    if (comboBox_ConfProcData.SelectedIndex == (int)Telegram.MasterTelegram)
                    {
                        listBox_DestList.Items.Add("S-0-0134 Master control word");
                        listBox_DestList.Items.Add("S-0-0047 Position command value");
                        listBox_DestList.Items.Add("S-0-0036 Velocity command value");
                    }
                    else
                    {
                        listBox_DestList.Items.Add("S-0-0135 Drive status word");
                        listBox_DestList.Items.Add("S-0-0053 Position feedback value 2 (external feedback)");
                        listBox_DestList.Items.Add("S-0-0040 Velocity feedback value 1");
                    }
                    listBox_SourceList.Enabled = false;
                    listBox_DestList.Enabled = false;
                    break;
                #endregion

                #region telegram 6
                case TelegramType.Standard_telegram_6:
                    listBox_DestList.Items.Clear();
                    listBox_SourceList.Items.Clear();
                    if (comboBox_ConfProcData.SelectedIndex == (int)Telegram.MasterTelegram)
                    {
                        listBox_DestList.Items.Add("S-0-0134 Master control word");
                        listBox_DestList.Items.Add("S-0-0036 Velocity command value");
                    }
                    else
                        listBox_DestList.Items.Add("S-0-0135 Drive status word");

                    listBox_SourceList.Enabled = false;
                    listBox_DestList.Enabled = false;
                    break;
                #endregion

                #region application telegram
                case TelegramType.Application_telegram:
                    listBox_DestList.Items.Clear();
                    listBox_SourceList.Items.Clear();

                    //for "Master telegram" take MDT; for "Drive telegram" take AT
                    if (comboBox_ConfProcData.SelectedIndex == (int)Telegram.MasterTelegram)
                    {
                        // The available list goes into the left box and the selected list into the
                        // right box; from here on the boxes hold the edits, and the combo handlers
                        // copy them back before the view changes.
                        foreach (String s in configListOf_MDT_REST)
                        { listBox_SourceList.Items.Add(s); }

                        foreach (String s in configListOf_MDT)
                        { listBox_DestList.Items.Add(s); }
                    }
                    else
                    {
                        foreach (String s in configListOf_AT_REST)
                        { listBox_SourceList.Items.Add(s); }

                        foreach (String s in configListOf_AT)
                        { listBox_DestList.Items.Add(s); }
                    }

                    // Both boxes are enabled only here, for the application telegram.
                    listBox_SourceList.Enabled = true;
                    listBox_DestList.Enabled = true;
                    break;
                #endregion
            }
            // Both boxes are redrawn whichever case ran.
            listBox_SourceList.Invalidate();
            listBox_DestList.Invalidate();
        }

        private bool GetSoESetParam(ushort idn, ref tSoEParam aPar)
        {
            return false;
        }

        #region Control Events

        /// <summary>
        /// Event if selection in telegram type is changed
        /// The actual drag drop lists saved for automatic telegram type 
        /// </summary>
        private void comboBox_TelegramType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // If the previous type was the application telegram (index 10), the boxes held
            // editable content, so it is copied into the stored MDT or AT lists before the refill
            // replaces it. The direction comes from the current AT/MDT index, which this event
            // does not change.
            if (comboBox_TelegramType_LastSelectedIndex == 10) //save singly application th particular conf mdt/at to
            {
                if (comboBox_ConfProcData.SelectedIndex == 0)
                {
                    this.configListOf_MDT.Clear();
                    this.configListOf_MDT_REST.Clear();
                    foreach (String s in listBox_SourceList.Items)
                    { this.configListOf_MDT_REST.Add(s); }

                    foreach (String s in listBox_DestList.Items)
                    { this.configListOf_MDT.Add(s); }
                }
                else
                {
                    this.configListOf_AT.Clear();
                    this.configListOf_AT_REST.Clear();
                    foreach (String s in listBox_SourceList.Items)
                    { this.configListOf_AT_REST.Add(s); }

                    foreach (String s in listBox_DestList.Items)
                    { this.configListOf_AT.Add(s); }
                }
            }

            // Refill first, then remember the new index, so the next change knows what the boxes
            // hold.
            listBox_ProcessData_Fill();
            comboBox_TelegramType_LastSelectedIndex = comboBox_TelegramType.SelectedIndex;


        }

        /// <summary>
        /// changes data set at process data for MDT or AT
        /// </summary>
        private void comboBox_ConfProcData_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Saves the box contents only when the application telegram is showing. The direction
            // is the previous AT/MDT index, because the combo already shows the new one; without
            // this, switching from MDT to AT would drop the edits made to the MDT.
            if (comboBox_TelegramType_LastSelectedIndex == 10) //save singly application th particular conf mdt/at to
            {
                if (comboBox_ConfProcData_LastSelectedIndex == 0)
                {
                    this.configListOf_MDT.Clear();
                    this.configListOf_MDT_REST.Clear();
                    foreach (String s in listBox_SourceList.Items)
                    { this.configListOf_MDT_REST.Add(s); }

                    foreach (String s in listBox_DestList.Items)
                    { this.configListOf_MDT.Add(s); }
                }
                else
                {
                    this.configListOf_AT.Clear();
                    this.configListOf_AT_REST.Clear();

                    foreach (String s in listBox_SourceList.Items)
                    { this.configListOf_AT_REST.Add(s); }

                    foreach (String s in listBox_DestList.Items)
                    { this.configListOf_AT.Add(s); }
                }
            }

            // Refill for the new direction, then remember it for the next switch.
            listBox_ProcessData_Fill();
            comboBox_ConfProcData_LastSelectedIndex = comboBox_ConfProcData.SelectedIndex;
        }

        /// <summary>
        /// information output about chosen operation mode
        /// </summary>
        /// <param name="s">operation mode</param>
        /// <param name="shortFormat">TRUE = short names for output / FALSE = long names for output</param>
        private String OpMode2Text(String s, bool shortFormat)
        {
            // Decodes a mode value given as a 0b or 0x string into a number, then returns its
            // description with a leading space so callers can append it to the raw value. Short
            // format builds text from the bit groups; long format names each combination in full.
            UInt16 value = 0;
            try
            {
                #region convert to Uint16

                // IndexOf returns -1 when a text is absent, so the sum is -2 only when neither
                // "0B" nor "0X" occurs; such a string is not decoded at all.
                if ((s.ToUpper().IndexOf("0B") + s.ToUpper().IndexOf("0X")) == (-2))    //no hex / no bin
                {
                    return " (unknown mode)";
                }

                // Binary only when "0B" occurs and no "X" occurs; a hex string such as "0x0B12"
                // also contains "0B", and the X test sends it to the hex branch.
                if (s.ToUpper().IndexOf("0B") > (-1) && s.ToUpper().IndexOf("X") == (-1))  //bin
                {
                    if (s.StartsWith("0b") || s.StartsWith("0B"))
                        s = s.Remove(0, 2);
                    s = s.Replace("-", "");
                    s = s.Trim();
                    // With dashes removed and ends trimmed, "0b0000-0000-0000-1011" parses as 11;
                    // more than 16 binary digits make Convert throw, which the catch turns into
                    // the unknown text.
                    value = Convert.ToUInt16(s, 2);
                }
                else        //hex
                {
                    if (s.StartsWith("0x") || s.StartsWith("0X"))
                        s = s.Remove(0, 2);
                    s = s.Replace("-", "");
                    s = s.Trim();
                    // Hex branch: "0x000B" parses as 11; a value above 0xFFFF throws and is caught
                    // below.
                    value = Convert.ToUInt16(s, 16);
                }
                #endregion
            }
            catch
            {
                // A string that cannot be parsed is reported as an unknown mode rather than
                // raising an exception to the caller.
                return " (unknown mode)";          //parse error
            }


            if (shortFormat)
            {
                #region short format
                // Bit value 8 adds ", lagless". Masking with 519, bits 0 to 2 and bit 9, selects
                // the feedback part: 3 adds ", fb1", 4 adds ", fb2", 5 adds ", fb1+fb2" and any
                // other result adds nothing.
                String sLagless = ((value & 8) == 0) ? "" : ", lagless";
                switch (value & 519)
                {
                    case 3:
                        sLagless = ", fb1" + sLagless;
                        break;
                    case 4:
                        sLagless = ", fb2" + sLagless;
                        break;
                    case 5:
                        sLagless = ", fb1+fb2" + sLagless;
                        break;
                    default:
                        sLagless = sLagless;
                        break;
                }


                // Checks run in this order and the first hit returns: bit 15 (32768) wins over
                // everything, then the exact values 0, 1, 2, 6 and 7, then the group in bits 4 to
                // 7 (mask 240). For example, 11 (0x000B) is in group 0 and returns " (Position
                // control, fb1, lagless)".
                if ((value & 32768) != 0)
                    return " (Manuf. defined)";
                if (value == 0)//0x0000:
                    return " (No mode defined)";
                if (value == 1)//0x0001:
                    return " (Torque control)";
                if (value == 2)//0x0002:
                    return " (Velocity control)";
                if (value == 6)//0x0006:
                    return " (Pressure control)";
                if (value == 7)//0x0007:
                    return " (w/o control loops)";
                // Group 0 also catches values such as 3, which return " (Position control, fb1)"
                // because only the exact values above are checked first.
                if ((value & 240) == 0)//0x0000:
                    return " (Position control" + sLagless + ")";
                if ((value & 240) == 16)//0x0010:
                    return " (Interpolation" + sLagless + ")";
                if ((value & 240) == 32)//0x0020:
                    return " (Positioning" + sLagless + ")";
                if ((value & 240) == 48)//0x0030:
                    return " (Block mode" + sLagless + ")";
                // The exact value 66 (0x0042) is checked before its group 64 so it gets its own
                // text; any other value in group 64 gets the synchronous position text.
                if ((value == 66))//0x0042:
                    return " (Sync. velo. control)";
                if ((value & 240) == 64)//0x0040:
                    return " (Sync. pos. control" + sLagless + ")";
                // Groups above 64, such as 80 or 240, fall through to the unknown text.
                return " (unknown mode)";
                #endregion
            }
            else
            {
                #region long format

                // Long format: the same bit 15 and exact value checks, then the group in bits 4 to
                // 7 and, inside it, the value masked with 519.
                if ((value & 32768) != 0)
                    return " (Operation mode defined by manufacturer)";

                switch (value)
                {
                    //No mode of operation defined
                    case 0: return " (No mode of operation defined)";
                    //Torque control:
                    case 1: return " (Torque control)";
                    //Velocity control:
                    case 2: return " (Velocity control)";
                    //Pressure control:
                    case 6: return " (Pressure control)";
                    //Operating mode without control loops:
                    case 7: return " (Operating mode without control loops)";
                    default:
                        // Group selects the kind of control: 0 position control, 16 interpolation,
                        // 32 positioning, 48 block mode, 64 synchronous operation; any other group
                        // is unknown.
                        switch (value & 240)
                        {
                            #region position control
                            //Position control:
                            case 0:
                                // 517 (0x0205) has bits 0, 2 and 9 set and selects the axis
                                // control word text; in cases 3, 4 and 5 bit value 8 chooses
                                // between the two lag texts. For example 0x0003 returns the text
                                // for position feedback value 1 with following error.
                                switch (value & 519)
                                {
                                    case 3: return " (Position control using position feedback value 1, " + ((value & 8) == 0 ? position_control_with_lag : lagless_position_control) + ")";
                                    case 4: return " (Position control using position feedback value 2, " + ((value & 8) == 0 ? position_control_with_lag : lagless_position_control) + ")";
                                    case 5: return " (Position control using position feedback values 1 and 2, " + ((value & 8) == 0 ? position_control_with_lag : lagless_position_control) + ")";
                                    case 517: return " (Position control using axis control word)";
                                    default: return " (unknown mode)";
                                }
                            #endregion
                            #region interpolation
                            //Interpolation:
                            case 16:
                                // Same selector and lag rules as position control, with
                                // interpolation texts.
                                switch (value & 519)
                                {
                                    case 3: return " (Interpolation using position feedback value 1, " + ((value & 8) == 0 ? position_control_with_lag : lagless_position_control) + ")";
                                    case 4: return " (Interpolation using position feedback value 2, " + ((value & 8) == 0 ? position_control_with_lag : lagless_position_control) + ")";
                                    case 5: return " (Interpolation using position feedback values 1 and 2, " + ((value & 8) == 0 ? position_control_with_lag : lagless_position_control) + ")";
                                    case 517: return " (Interpolation using axis control word)";
                                    default: return " (unknown mode)";
                                }
                            #endregion
                            #region positioning
                            //Positioning:
                            case 32:
                                // Same selector and lag rules, with positioning texts.
                                switch (value & 519)
                                {
                                    case 3: return " (Positioning using position feedback value 1, " + ((value & 8) == 0 ? position_control_with_lag : lagless_position_control) + ")";
                                    case 4: return " (Positioning using position feedback value 2, " + ((value & 8) == 0 ? position_control_with_lag : lagless_position_control) + ")";
                                    case 5: return " (Positioning using position feedback values 1 and 2, " + ((value & 8) == 0 ? position_control_with_lag : lagless_position_control) + ")";
                                    case 517: return " (Positioning using axis control word)";
                                    default: return " (unknown mode)";
                                }
                            #endregion
                            #region block mode
                            //Block mode:
                            case 48:
                                // Same selector and lag rules, with block mode texts.
                                switch (value & 519)
                                {
                                    case 3: return " (Block mode using position feedback value 1, " + ((value & 8) == 0 ? position_control_with_lag : lagless_position_control) + ")";
                                    case 4: return " (Block mode using position feedback value 2, " + ((value & 8) == 0 ? position_control_with_lag : lagless_position_control) + ")";
                                    case 5: return " (Block mode using position feedback value 1 and 2, " + ((value & 8) == 0 ? position_control_with_lag : lagless_position_control) + ")";
                                    case 517: return " (Block mode using axis control word)";
                                    default: return " (unknown mode)";
                                }
                            #endregion
                            #region synchronous operation
                            //Synchronous Operation:
                            case 64:
                                // Group 64 adds case 2, so 0x0042 returns the synchronous velocity
                                // control text; the other cases follow the same rules as position
                                // control.
                                switch (value & 519)
                                {
                                    case 2: return " (Synchronous Operation with velocity control)";
                                    case 3: return " (Synchronous Operation with position control using position feedback value 1, " + ((value & 8) == 0 ? position_control_with_lag : lagless_position_control) + ")";
                                    case 4: return " (Synchronous Operation with position control using position feedback value 2, " + ((value & 8) == 0 ? position_control_with_lag : lagless_position_control) + ")";
                                    case 5: return " (Synchronous Operation with position control using position feedback values 1 and 2, " + ((value & 8) == 0 ? position_control_with_lag : lagless_position_control) + ")";
                                    case 517: return " (Synchronous Operation with position control using axis control word)";
                                    default: return " (unknown mode)";
                                }
                            #endregion

                            // A group outside 0, 16, 32, 48 and 64 is unknown.
                            default: return " (unknown mode)";
                        }
                }
                #endregion

            }

        }

        /// <summary>
        /// checks if new added IDN in drag drop list of process data
        /// would exceed the maximum MDT / AT data set
        /// </summary>
        /// <param name="newIDN">IDN which should be added</param>
        /// <returns>true if new process data would exceed set size</returns>
        private bool processDataSizeOK(String newIDN)
        {
            return false;
        }

        /// <summary>
        /// moves the IDNs selected in the left listbox to the right listbox, depending on selected telegram type
        /// </summary>
        private void nctButton_Add_Click(object sender, EventArgs e)
        {
            // Only acts when an item is selected in the left box.
            if (this.listBox_SourceList.SelectedIndex != (-1))
            {
                int index = this.listBox_SourceList.SelectedIndex;
                object o = this.listBox_SourceList.Items[this.listBox_SourceList.SelectedIndex];
                this.processDataSizeOK((String)o);

                // The item is removed by object and appended at the end of the right box.
                this.listBox_SourceList.Items.Remove(o);
                this.listBox_DestList.Items.Add(o);
                
                // Keeps a selection at the same position, or on the new last item when the moved
                // item was last: moving index 2 of three leaves two items and selects index 1.
                if (this.listBox_SourceList.Items.Count > 0)
                    this.listBox_SourceList.SelectedIndex = (index >= this.listBox_SourceList.Items.Count ? index - 1 : index);

                this.listBox_SourceList.Invalidate();
                this.listBox_DestList.Invalidate();

            }
        }

        /// <summary>
        /// moves the IDNs selected in the right listbox to the left listbox, depending on selected telegram type
        /// </summary>
        private void nctButton_Remove_Click(object sender, EventArgs e)
        {
            // Fixed entries cannot be moved back out of the selected list; isFixed also treats
            // unparsable entries as fixed.
            if (this.listBox_DestList.SelectedIndex != -1 && (!this.isFixed((String)this.listBox_DestList.SelectedItem)))
            {
                int index = this.listBox_DestList.SelectedIndex;
                object o = this.listBox_DestList.Items[this.listBox_DestList.SelectedIndex];

                // The item is removed by object and appended at the end of the left box.
                this.listBox_DestList.Items.Remove(o);
                this.listBox_SourceList.Items.Add(o);
                // Same selection rule as in Add, now for the right box.
                if (this.listBox_DestList.Items.Count > 0)
                    this.listBox_DestList.SelectedIndex = (index >= this.listBox_DestList.Items.Count ? index - 1 : index);

                this.listBox_SourceList.Invalidate();
                this.listBox_DestList.Invalidate();
            }
        }

        /// <summary>
        /// moves an IDN upwards in the right listbox
        /// </summary>
        private void nctButton_Up_Click(object sender, EventArgs e)
        {
            // Any exception shows the generic error text instead of propagating out of the click
            // handler.
            try
            {
                // Index 0 cannot move up, and -1 means nothing is selected.
                if (this.listBox_DestList.SelectedIndex > 0)
                {
                    this.isFixed((String)this.listBox_DestList.SelectedItem);
                    this.isFixed((String)this.listBox_DestList.Items[this.listBox_DestList.SelectedIndex - 1]);
                    // The swap is allowed only if neither the selected entry nor the one above it
                    // is fixed, which keeps fixed entries in their leading positions.
                    if (!this.isFixed((String)this.listBox_DestList.SelectedItem) && !this.isFixed((String)this.listBox_DestList.Items[this.listBox_DestList.SelectedIndex - 1]))
                    {
                        int index = this.listBox_DestList.SelectedIndex;
                        object o = this.listBox_DestList.Items[index];
                        this.listBox_DestList.Items.Remove(o);
                        // Remove and reinsert one place higher, then reselect, so repeated clicks
                        // keep moving the same entry.
                        this.listBox_DestList.Items.Insert(index - 1, o);
                        this.listBox_DestList.SelectedIndex = index - 1;
                        this.listBox_DestList.Invalidate();
                    }
                }
            }
            catch
            {
                VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_ERR_ERRORCODE + " ", CommonText.TextError);
            }
        }

        /// <summary>
        /// moves an IDN downwards in the right listbox
        /// </summary>
        private void nctButton_Down_Click(object sender, EventArgs e)
        {
            try
            {
                // Needs a selection that is not fixed and not already the last item.
                if (this.listBox_DestList.SelectedIndex > (-1) && this.listBox_DestList.SelectedIndex < (this.listBox_DestList.Items.Count - 1) && !this.isFixed((String)this.listBox_DestList.SelectedItem))
                {
                    int index = this.listBox_DestList.SelectedIndex;
                    object o = this.listBox_DestList.Items[index];
                    this.listBox_DestList.Items.Remove(o);
                    // Remove and reinsert one place lower, then reselect the moved entry.
                    this.listBox_DestList.Items.Insert(index + 1, o);
                    this.listBox_DestList.SelectedIndex = index + 1;
                    this.listBox_DestList.Invalidate();
                }
            }
            catch
            {
                VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_ERR_ERRORCODE + " ", CommonText.TextError);
            }
        }

        /// <summary>
        /// set changed params in drive
        /// </summary>
        private void nctButton_OK_Click(object sender, EventArgs e)
        {
            // Writes to the drive in order: telegram type, the eight operation mode slots, then
            // the AT and MDT lists. A failed read or write sets setError and the rest still runs.
            // An exception skips the remaining writes, shows code 0x0015 and calls CloseItReally;
            // the code after the try still runs, so the result is set to OK in every case.
            UInt32 u32;
            bool setError = false;
            int i = 0;

            try
            {
                #region telegramtpye
                // The combo index is mapped back through numericTelegarmType and written as the
                // bytes of a ushort, so index 4 writes 11. With no selection the index is -1, the
                // array access throws and the catch takes over.
                if (idnListOfAll.Contains(ushort.Parse("15")))
                {
                    if (GetSoESetParam(0x0F, ref this.mPar))
                    {
                        if (!this.mPar.SetData(BitConverter.GetBytes(numericTelegarmType[this.comboBox_TelegramType.SelectedIndex]), 64))
                        { setError = true; }
                    }
                    else
                        setError = true;
                }
                #endregion

                #region operation modes
                // Each slot repeats the same steps: find its row by the IDN text in the first
                // cell, take the value cell up to its first space, drop 0x and parse the rest as
                // hex, then write it as a binary digit string. "0xb (Position control, fb1,
                // lagless)" gives "b" = 11 and is written as "1011".
                if (idnListOfAll.Contains(32))
                {
                    i = 0;
                    // This search has no bound of its own; if no row carries the text, Items[i]
                    // throws and the outer catch ends the writes.
                    while (this.dataListView_OpModes.Items[i].SubItems[0].Text != "S-0-0032")
                    {
                        i++;
                    }

                    if (GetSoESetParam(32, ref this.mPar))
                    {
                        String s = this.dataListView_OpModes.Items[i].SubItems[2].Text;
                        // A value cell without a space makes IndexOf return -1 and Substring
                        // throw, which also ends the writes through the catch.
                        s = s.Substring(0, s.IndexOf(" "));
                        if (s.StartsWith("0x") || s.StartsWith("0X"))
                            s = s.Remove(0, 2);

                        u32 = Convert.ToUInt32(s.Trim(), 16);
                        if (!this.mPar.SetValue(Convert.ToString(u32, 2)))
                        { setError = true; }
                    }
                }
                // Slot 33 uses the same steps as slot 32.
                if (idnListOfAll.Contains(33))
                {
                    i = 0;
                    while (this.dataListView_OpModes.Items[i].SubItems[0].Text != "S-0-0033")
                    {
                        i++;
                    }

                    if (GetSoESetParam(33, ref this.mPar))
                    {
                        String s = this.dataListView_OpModes.Items[i].SubItems[2].Text;
                        s = s.Substring(0, s.IndexOf(" "));
                        if (s.StartsWith("0x") || s.StartsWith("0X"))
                            s = s.Remove(0, 2);

                        u32 = Convert.ToUInt32(s.Trim(), 16);
                        if (!this.mPar.SetValue(Convert.ToString(u32, 2)))
                        { setError = true; }
                    }
                }
                // Slot 34 uses the same steps.
                if (idnListOfAll.Contains(34))
                {
                    i = 0;
                    while (this.dataListView_OpModes.Items[i].SubItems[0].Text != "S-0-0034")
                    {
                        i++;
                    }

                    if (GetSoESetParam(34, ref this.mPar))
                    {
                        String s = this.dataListView_OpModes.Items[i].SubItems[2].Text;
                        s = s.Substring(0, s.IndexOf(" "));
                        if (s.StartsWith("0x") || s.StartsWith("0X"))
                            s = s.Remove(0, 2);
                        
                        u32 = Convert.ToUInt32(s.Trim(), 16);
                        if (!this.mPar.SetValue(Convert.ToString(u32, 2)))
                        { setError = true; }
                    }
                }
                // Slot 35 uses the same steps.
                if (idnListOfAll.Contains(35))
                {
                    i = 0;
                    while (this.dataListView_OpModes.Items[i].SubItems[0].Text != "S-0-0035")
                    {
                        i++;
                    }

                    if (GetSoESetParam(35, ref this.mPar))
                    {
                        String s = this.dataListView_OpModes.Items[i].SubItems[2].Text;
                        s = s.Substring(0, s.IndexOf(" "));
                        if (s.StartsWith("0x") || s.StartsWith("0X"))
                            s = s.Remove(0, 2);

                        u32 = Convert.ToUInt32(s.Trim(), 16);
                        if (!this.mPar.SetValue(Convert.ToString(u32, 2)))
                        { setError = true; }
                    }
                }

                // Slots 284 to 287 use the same steps, each found by its own IDN text.
                if (idnListOfAll.Contains(284))
                {
                    i = 0;
                    while (this.dataListView_OpModes.Items[i].SubItems[0].Text != "S-0-0284")
                    {
                        i++;
                    }

                    if (GetSoESetParam(284, ref this.mPar))
                    {
                        String s = this.dataListView_OpModes.Items[i].SubItems[2].Text;
                        s = s.Substring(0, s.IndexOf(" "));
                        if (s.StartsWith("0x") || s.StartsWith("0X"))
                            s = s.Remove(0, 2);
                        
                        u32 = Convert.ToUInt32(s.Trim(), 16);
                        if (!this.mPar.SetValue(Convert.ToString(u32, 2)))
                        { setError = true; }
                    }
                }
                if (idnListOfAll.Contains(285))
                {
                    i = 0;
                    while (this.dataListView_OpModes.Items[i].SubItems[0].Text != "S-0-0285")
                    {
                        i++;
                    }

                    if (GetSoESetParam(285, ref this.mPar))
                    {
                        String s = this.dataListView_OpModes.Items[i].SubItems[2].Text;
                        s = s.Substring(0, s.IndexOf(" "));
                        if (s.StartsWith("0x") || s.StartsWith("0X"))
                            s = s.Remove(0, 2);
                        
                        u32 = Convert.ToUInt32(s.Trim(), 16);
                        if (!this.mPar.SetValue(Convert.ToString(u32, 2)))
                        { setError = true; }
                    }
                }
                if (idnListOfAll.Contains(286))
                {
                    i = 0;
                    while (this.dataListView_OpModes.Items[i].SubItems[0].Text != "S-0-0286")
                    {
                        i++;
                    }

                    if (GetSoESetParam(286, ref this.mPar))
                    {
                        String s = this.dataListView_OpModes.Items[i].SubItems[2].Text;
                        s = s.Substring(0, s.IndexOf(" "));
                        if (s.StartsWith("0x") || s.StartsWith("0X"))
                            s = s.Remove(0, 2);

                        u32 = Convert.ToUInt32(s.Trim(), 16);
                        if (!this.mPar.SetValue(Convert.ToString(u32, 2)))
                        { setError = true; }
                    }
                }
                if (idnListOfAll.Contains(287))
                {
                    i = 0;
                    while (this.dataListView_OpModes.Items[i].SubItems[0].Text != "S-0-0287")
                    {
                        i++;
                    }

                    if (GetSoESetParam(287, ref this.mPar))
                    {
                        String s = this.dataListView_OpModes.Items[i].SubItems[2].Text;
                        s = s.Substring(0, s.IndexOf(" "));
                        if (s.StartsWith("0x") || s.StartsWith("0X"))
                            s = s.Remove(0, 2);

                        u32 = Convert.ToUInt32(s.Trim(), 16);
                        if (!this.mPar.SetValue(Convert.ToString(u32, 2)))
                        { setError = true; }
                    }
                }
                #endregion
                #region AT/MDT
                // IDN texts to write, taken from each entry up to its first space: "S-0-0036
                // Velocity command value" gives "S-0-0036".
                List<String> ATList = new List<String>();
                List<String> MDTList = new List<String>();

                //takes the telegram if the telegram is an application telegram
                if (comboBox_TelegramType.SelectedIndex == (int)TelegramType.Application_telegram)//determine AT or MDT list for drag drop list
                {
                    #region fill storage lists for AT and MDT
                    // Only the direction on screen is read from the right box, because its stored
                    // list is updated only when the view switches; the other direction comes from
                    // its stored list. Index 0 is the MDT view. Fixed entries are left out of both
                    // lists.
                    if (comboBox_ConfProcData.SelectedIndex == 0)
                    {
                        foreach (String s in configListOf_AT)
                        {
                            if (!isFixed(s))
                                ATList.Add(s.Substring(0, s.IndexOf(" ")));
                        }
                        foreach (String s in listBox_DestList.Items)
                        {
                            if (!isFixed(s))
                                MDTList.Add(s.Substring(0, s.IndexOf(" ")));
                        }
                    }
                    else
                    {
                        foreach (String s in listBox_DestList.Items)
                        {
                            if (!isFixed(s))
                                ATList.Add(s.Substring(0, s.IndexOf(" ")));
                        }
                        foreach (String s in configListOf_MDT)
                        {
                            if (!isFixed(s))
                                MDTList.Add(s.Substring(0, s.IndexOf(" ")));
                        }

                    }
                    #endregion
                }
                else
                {
                    // For the standard telegrams both lists stay empty, so empty AT and MDT lists
                    // are written.
                    ATList.Clear();
                    MDTList.Clear();
                }

                //set AT and MDT in slave
                if (idnListOfAll.Contains(16))
                {
                    // IDN 16 receives the AT list; a parameter that cannot be read counts as an
                    // error like a failed write.
                    if (GetSoESetParam(0x0010, ref this.mPar))
                    {
                        if (!this.mPar.SetValue(ATList))
                        { setError = true; }
                    }
                    else
                        setError = true;
                }
                if (idnListOfAll.Contains(24))
                {
                    // IDN 24 receives the MDT list, with the same error rule.
                    if (GetSoESetParam(0x0018, ref this.mPar))
                    {
                        if (!this.mPar.SetValue(MDTList))
                        { setError = true; }
                    }
                    else
                        setError = true;
                }
                #endregion
            }
            catch
            {
                VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0x0015", CommonText.TextWarning);
                this.CloseItReally();
            }

            // Write failures are reported once, with code 0x0016, after all writes were tried.
            if (setError)
                VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0x0016", CommonText.TextWarning);

            this.DialogResult = DialogResult.OK;
            this.CloseItReally();
        }

        /// <summary>
        /// closes the form without saving data
        /// </summary>
        private void nctButton_Cancel_Click(object sender, EventArgs e)
        {
            // Closes without writing anything to the drive; the stored lists keep any edits until
            // the next Init rebuilds them.
            this.DialogResult = DialogResult.Cancel;
            this.CloseItReally();
        }

        private void listBox_SourceList_KeyUp(object sender, KeyEventArgs e)
        {
        }

        #endregion

        /// <summary>
        /// returns, if IDN is in the fix PDO entryList 
        /// the IDNs in fix entryList can't be deleted from drag drop list
        /// </summary>
        /// <param name="s">IDN long form</param>
        private bool isFixed(String s)
        {
            // Takes the first eight characters as the IDN text and compares its number with
            // fixEntryList. Any exception, such as a string shorter than eight characters or one
            // tIDN cannot parse, counts as fixed, so such an entry can neither be moved nor
            // written by the OK handler.
            try
            {
                int idnToAdd = new tIDN(s.Substring(0, 8)).IDN;

                foreach (ushort idn in fixEntryList)
                {
                    if (idn == idnToAdd)
                    {
                        return true;
                    }
                }
                return false;
            }
            catch
            {
                return true;
            }
        }

        /// <summary>
        /// forwards the mouse wheel to the operation mode list if it has the focus
        /// </summary>
        /// <param name="e"></param>
        /// <param name="Clicks"> The number of detents the mouse wheel has rotated, multiplied by the WHEEL_DELTA constant.</param>
        /// <param name="Delta"> A signed count of the number of detents the wheel has rotated.</param>
        public override void MouseWheelEvent(MouseEventArgs e, int Clicks, int Delta)
        {
            // The list view scrolls only while it has focus; the base handler runs in either case.
            if (this.dataListView_OpModes.Focused) this.dataListView_OpModes.ScrollWheel(Clicks, Delta);
            base.MouseWheelEvent(e, Clicks, Delta);
        }

        #endregion // private Methods


        #region Enum

        /// <summary>
        /// telegram type
        /// </summary>
        [Flags]
        enum TelegramType
        {
            /// <summary>
            /// Values 0 to 10 follow the order of the combo items added in Init; the cast in
            /// listBox_ProcessData_Fill and the literal 10 in the handlers depend on that order.
            /// </summary>
            Standard_telegram_0,
            Standard_telegram_1,
            Standard_telegram_2,
            Standard_telegram_3_fb1,
            Standard_telegram_3_fb2,
            Standard_telegram_4_fb1,
            Standard_telegram_4_fb2,
            Standard_telegram_5_fb1,
            Standard_telegram_5_fb2,
            Standard_telegram_6,
            Application_telegram,
        }

        /// <summary>
        /// for "Master Telegram" take MDT, for "Drive Telegram" take AT
        /// </summary>
        enum Telegram
        {
            /// <summary>
            /// 0 and 1 match the order of the MDT and AT items in the AT/MDT combo.
            /// </summary>
            MasterTelegram,
            AmplifierTelegram,
        }

        #endregion // Enum


        #region Dispose

        /// <summary>
        /// Drops the references to the slave, the scratch parameters and all lists and tables, then
        /// runs the base cleanup.
        /// </summary>
        protected override void DisposeAll()
        {
            this.position_control_with_lag = null;
            this.lagless_position_control = null;

            this.slSoE = null;
            this.sl = null;
            this.mPar = null;
            this.fPar = null;

            if (this.enList != null)
                this.enList = null;
            if (this.idnListOfAll != null)
                this.idnListOfAll = null;
            if (this.fixEntryList != null)
                this.fixEntryList = null;
            if (this.configListOf_AT != null)
                this.configListOf_AT = null;
            if (this.configListOf_AT_REST != null)
                this.configListOf_AT_REST = null;
            if (this.configListOf_MDT != null)
                this.configListOf_MDT = null;
            if (this.configListOf_MDT_REST != null)
                this.configListOf_MDT_REST = null;
            if (this.numericTelegarmType != null)
                this.numericTelegarmType = null;
            if (this.idnsOfOpModeSlots != null)
                this.idnsOfOpModeSlots = null;


            base.DisposeAll();
        }

        /// <summary>
        /// Disposes the designer container when called with disposing true, then the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Designer
        /// <summary>
        /// Container for the designer-created components, disposed in Dispose(bool).
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private TelmeDor.VELRETORPanel nctPanel_PData;
        /// <summary>
        /// AT/MDT choice; index 0 shows the MDT lists, index 1 the AT lists.
        /// </summary>
        private ComboBox comboBox_ConfProcData;
        /// <summary>
        /// Telegram type choice; its index maps to IDN 15 through numericTelegarmType.
        /// </summary>
        private ComboBox comboBox_TelegramType;
        /// <summary>
        /// Operation mode table: IDN, name and a combo cell for the value.
        /// </summary>
        private DataListView dataListView_OpModes;
        private VELRETORButton nctButton_Cancel;
        private VELRETORButton nctButton_OK;
        /// <summary>
        /// Right box with the selected IDNs, edited through Add, Remove, Up and Down.
        /// </summary>
        private ListBox listBox_DestList;
        /// <summary>
        /// Left box with the available IDNs that are not selected.
        /// </summary>
        private ListBox listBox_SourceList;
        private VELRETORButton nctButton_Remove;
        private VELRETORButton nctButton_Add;
        private VELRETORLabel nctLabel_OpModes;
        private VELRETORLabel nctLabel_TelegramType;
        private VELRETORLabel nctLabel_ATorMDT;
        private VELRETORLabel nctLabel_Available;
        private VELRETORLabel nctLabel_SelectedIDNs;
        private VELRETORButton nctButton_Down;
        private VELRETORButton nctButton_Up;

        /// <summary>
        /// Designer layout: creates the controls inside the panel, sets their sizes and positions,
        /// and wires the six button Click events, both combo SelectedIndexChanged events and the
        /// left box KeyUp event.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.nctPanel_PData = new TelmeDor.VELRETORPanel(this.components);
            this.nctButton_Down = new TelmeDor.VELRETORButton();
            this.nctButton_Up = new TelmeDor.VELRETORButton();
            this.nctLabel_SelectedIDNs = new TelmeDor.VELRETORLabel();
            this.nctLabel_Available = new TelmeDor.VELRETORLabel();
            this.nctLabel_ATorMDT = new TelmeDor.VELRETORLabel();
            this.nctLabel_OpModes = new TelmeDor.VELRETORLabel();
            this.nctLabel_TelegramType = new TelmeDor.VELRETORLabel();
            this.nctButton_Remove = new TelmeDor.VELRETORButton();
            this.nctButton_Add = new TelmeDor.VELRETORButton();
            this.nctButton_Cancel = new TelmeDor.VELRETORButton();
            this.nctButton_OK = new TelmeDor.VELRETORButton();
            this.listBox_DestList = new System.Windows.Forms.ListBox();
            this.listBox_SourceList = new System.Windows.Forms.ListBox();
            this.comboBox_ConfProcData = new System.Windows.Forms.ComboBox();
            this.comboBox_TelegramType = new System.Windows.Forms.ComboBox();
            this.dataListView_OpModes = new TelmeDor.DataListView();
            this.ClientPanel.SuspendLayout();
            this.nctPanel_PData.SuspendLayout();
            this.SuspendLayout();
            // 
            // captionBar
            // 
            this.captionBar.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular);
            this.captionBar.Size = new System.Drawing.Size(442, 22);
            this.captionBar.Text = "Process data and operation modes";
            // 
            // ClientPanel
            // 
            this.ClientPanel.Controls.Add(this.nctPanel_PData);
            this.ClientPanel.Size = new System.Drawing.Size(442, 464);
            // 
            // nctPanel_PData
            // 
            this.nctPanel_PData.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctPanel_PData.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.None;
            this.nctPanel_PData.Controls.Add(this.nctButton_Down);
            this.nctPanel_PData.Controls.Add(this.nctButton_Up);
            this.nctPanel_PData.Controls.Add(this.nctLabel_SelectedIDNs);
            this.nctPanel_PData.Controls.Add(this.nctLabel_Available);
            this.nctPanel_PData.Controls.Add(this.nctLabel_ATorMDT);
            this.nctPanel_PData.Controls.Add(this.nctLabel_OpModes);
            this.nctPanel_PData.Controls.Add(this.nctLabel_TelegramType);
            this.nctPanel_PData.Controls.Add(this.nctButton_Remove);
            this.nctPanel_PData.Controls.Add(this.nctButton_Add);
            this.nctPanel_PData.Controls.Add(this.nctButton_Cancel);
            this.nctPanel_PData.Controls.Add(this.nctButton_OK);
            this.nctPanel_PData.Controls.Add(this.listBox_DestList);
            this.nctPanel_PData.Controls.Add(this.listBox_SourceList);
            this.nctPanel_PData.Controls.Add(this.comboBox_ConfProcData);
            this.nctPanel_PData.Controls.Add(this.comboBox_TelegramType);
            this.nctPanel_PData.Controls.Add(this.dataListView_OpModes);
            this.nctPanel_PData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nctPanel_PData.Location = new System.Drawing.Point(0, 0);
            this.nctPanel_PData.Name = "nctPanel_PData";
            this.nctPanel_PData.Size = new System.Drawing.Size(442, 464);
            // 
            // nctButton_Down
            // 
            this.nctButton_Down.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctButton_Down.BorderRounded = true;
            this.nctButton_Down.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Double;
            this.nctButton_Down.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
            this.nctButton_Down.CaptureFocus = true;
            this.nctButton_Down.EnableBeepByDown = false;
            this.nctButton_Down.EnableStay = false;
            this.nctButton_Down.ImageChangeClick = true;
            this.nctButton_Down.ImageChecked = false;
            this.nctButton_Down.ImageFromTwoBitmap = false;
            this.nctButton_Down.ImageNextText = false;
            this.nctButton_Down.ImageZoomFit = false;
            this.nctButton_Down.Inactiv = false;
            this.nctButton_Down.InactivVisible = false;
            this.nctButton_Down.Location = new System.Drawing.Point(226, 419);
            this.nctButton_Down.Multiline = false;
            this.nctButton_Down.Name = "nctButton_Down";
            this.nctButton_Down.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton_Down.Size = new System.Drawing.Size(95, 30);
            this.nctButton_Down.TabIndex = 15;
            this.nctButton_Down.Text = "Down";
            this.nctButton_Down.VisibleFocus = true;
            this.nctButton_Down.Click += new System.EventHandler(this.nctButton_Down_Click);
            // 
            // nctButton_Up
            // 
            this.nctButton_Up.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctButton_Up.BorderRounded = true;
            this.nctButton_Up.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Double;
            this.nctButton_Up.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
            this.nctButton_Up.CaptureFocus = true;
            this.nctButton_Up.EnableBeepByDown = false;
            this.nctButton_Up.EnableStay = false;
            this.nctButton_Up.ImageChangeClick = true;
            this.nctButton_Up.ImageChecked = false;
            this.nctButton_Up.ImageFromTwoBitmap = false;
            this.nctButton_Up.ImageNextText = false;
            this.nctButton_Up.ImageZoomFit = false;
            this.nctButton_Up.Inactiv = false;
            this.nctButton_Up.InactivVisible = false;
            this.nctButton_Up.Location = new System.Drawing.Point(119, 419);
            this.nctButton_Up.Multiline = false;
            this.nctButton_Up.Name = "nctButton_Up";
            this.nctButton_Up.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton_Up.Size = new System.Drawing.Size(95, 30);
            this.nctButton_Up.TabIndex = 14;
            this.nctButton_Up.Text = "Up";
            this.nctButton_Up.VisibleFocus = true;
            this.nctButton_Up.Click += new System.EventHandler(this.nctButton_Up_Click);
            // 
            // nctLabel_SelectedIDNs
            // 
            this.nctLabel_SelectedIDNs.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabel_SelectedIDNs.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.nctLabel_SelectedIDNs.Location = new System.Drawing.Point(247, 226);
            this.nctLabel_SelectedIDNs.MultiLine = false;
            this.nctLabel_SelectedIDNs.Name = "nctLabel_SelectedIDNs";
            this.nctLabel_SelectedIDNs.ScrollEnable = false;
            this.nctLabel_SelectedIDNs.Size = new System.Drawing.Size(169, 16);
            this.nctLabel_SelectedIDNs.TabIndex = 13;
            this.nctLabel_SelectedIDNs.Text = "Selected IDNs:";
            this.nctLabel_SelectedIDNs.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabel_SelectedIDNs.VisibleAllText = true;
            // 
            // nctLabel_Available
            // 
            this.nctLabel_Available.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabel_Available.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.nctLabel_Available.Location = new System.Drawing.Point(4, 226);
            this.nctLabel_Available.MultiLine = false;
            this.nctLabel_Available.Name = "nctLabel_Available";
            this.nctLabel_Available.ScrollEnable = false;
            this.nctLabel_Available.Size = new System.Drawing.Size(157, 16);
            this.nctLabel_Available.TabIndex = 12;
            this.nctLabel_Available.Text = "Available IDNs:";
            this.nctLabel_Available.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabel_Available.VisibleAllText = true;
            // 
            // nctLabel_ATorMDT
            // 
            this.nctLabel_ATorMDT.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabel_ATorMDT.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.nctLabel_ATorMDT.Location = new System.Drawing.Point(247, 167);
            this.nctLabel_ATorMDT.MultiLine = false;
            this.nctLabel_ATorMDT.Name = "nctLabel_ATorMDT";
            this.nctLabel_ATorMDT.ScrollEnable = false;
            this.nctLabel_ATorMDT.Size = new System.Drawing.Size(169, 21);
            this.nctLabel_ATorMDT.TabIndex = 11;
            this.nctLabel_ATorMDT.Text = "Configure process data:";
            this.nctLabel_ATorMDT.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabel_ATorMDT.VisibleAllText = true;
            // 
            // nctLabel_OpModes
            // 
            this.nctLabel_OpModes.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabel_OpModes.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.nctLabel_OpModes.Location = new System.Drawing.Point(4, 3);
            this.nctLabel_OpModes.MultiLine = false;
            this.nctLabel_OpModes.Name = "nctLabel_OpModes";
            this.nctLabel_OpModes.ScrollEnable = false;
            this.nctLabel_OpModes.Size = new System.Drawing.Size(201, 21);
            this.nctLabel_OpModes.TabIndex = 10;
            this.nctLabel_OpModes.Text = "Operating modes:";
            this.nctLabel_OpModes.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabel_OpModes.VisibleAllText = true;
            // 
            // nctLabel_TelegramType
            // 
            this.nctLabel_TelegramType.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabel_TelegramType.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.nctLabel_TelegramType.Location = new System.Drawing.Point(4, 167);
            this.nctLabel_TelegramType.MultiLine = false;
            this.nctLabel_TelegramType.Name = "nctLabel_TelegramType";
            this.nctLabel_TelegramType.ScrollEnable = false;
            this.nctLabel_TelegramType.Size = new System.Drawing.Size(157, 21);
            this.nctLabel_TelegramType.TabIndex = 9;
            this.nctLabel_TelegramType.Text = "S-0-0015 Telegram type:";
            this.nctLabel_TelegramType.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabel_TelegramType.VisibleAllText = true;
            // 
            // nctButton_Remove
            // 
            this.nctButton_Remove.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctButton_Remove.BorderRounded = true;
            this.nctButton_Remove.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Double;
            this.nctButton_Remove.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
            this.nctButton_Remove.CaptureFocus = true;
            this.nctButton_Remove.EnableBeepByDown = false;
            this.nctButton_Remove.EnableStay = false;
            this.nctButton_Remove.ImageChangeClick = true;
            this.nctButton_Remove.ImageChecked = false;
            this.nctButton_Remove.ImageFromTwoBitmap = false;
            this.nctButton_Remove.ImageNextText = false;
            this.nctButton_Remove.ImageZoomFit = false;
            this.nctButton_Remove.Inactiv = false;
            this.nctButton_Remove.InactivVisible = false;
            this.nctButton_Remove.Location = new System.Drawing.Point(204, 356);
            this.nctButton_Remove.Multiline = false;
            this.nctButton_Remove.Name = "nctButton_Remove";
            this.nctButton_Remove.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton_Remove.Size = new System.Drawing.Size(35, 35);
            this.nctButton_Remove.TabIndex = 8;
            this.nctButton_Remove.Text = "<<";
            this.nctButton_Remove.VisibleFocus = true;
            this.nctButton_Remove.Click += new System.EventHandler(this.nctButton_Remove_Click);
            // 
            // nctButton_Add
            // 
            this.nctButton_Add.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.nctButton_Add.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctButton_Add.BorderRounded = true;
            this.nctButton_Add.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Double;
            this.nctButton_Add.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
            this.nctButton_Add.CaptureFocus = true;
            this.nctButton_Add.EnableBeepByDown = false;
            this.nctButton_Add.EnableStay = false;
            this.nctButton_Add.ImageChangeClick = true;
            this.nctButton_Add.ImageChecked = false;
            this.nctButton_Add.ImageFromTwoBitmap = false;
            this.nctButton_Add.ImageNextText = false;
            this.nctButton_Add.ImageZoomFit = false;
            this.nctButton_Add.Inactiv = false;
            this.nctButton_Add.InactivVisible = false;
            this.nctButton_Add.Location = new System.Drawing.Point(204, 268);
            this.nctButton_Add.Multiline = false;
            this.nctButton_Add.Name = "nctButton_Add";
            this.nctButton_Add.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton_Add.Size = new System.Drawing.Size(35, 35);
            this.nctButton_Add.TabIndex = 7;
            this.nctButton_Add.Text = ">>";
            this.nctButton_Add.VisibleFocus = true;
            this.nctButton_Add.Click += new System.EventHandler(this.nctButton_Add_Click);
            // 
            // nctButton_Cancel
            // 
            this.nctButton_Cancel.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctButton_Cancel.BorderRounded = true;
            this.nctButton_Cancel.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Double;
            this.nctButton_Cancel.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
            this.nctButton_Cancel.CaptureFocus = true;
            this.nctButton_Cancel.EnableBeepByDown = false;
            this.nctButton_Cancel.EnableStay = false;
            this.nctButton_Cancel.ImageChangeClick = true;
            this.nctButton_Cancel.ImageChecked = false;
            this.nctButton_Cancel.ImageFromTwoBitmap = false;
            this.nctButton_Cancel.ImageNextText = false;
            this.nctButton_Cancel.ImageZoomFit = false;
            this.nctButton_Cancel.Inactiv = false;
            this.nctButton_Cancel.InactivVisible = false;
            this.nctButton_Cancel.Location = new System.Drawing.Point(333, 419);
            this.nctButton_Cancel.Multiline = false;
            this.nctButton_Cancel.Name = "nctButton_Cancel";
            this.nctButton_Cancel.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton_Cancel.Size = new System.Drawing.Size(95, 30);
            this.nctButton_Cancel.TabIndex = 6;
            this.nctButton_Cancel.Text = "Cancel";
            this.nctButton_Cancel.VisibleFocus = true;
            this.nctButton_Cancel.Click += new System.EventHandler(this.nctButton_Cancel_Click);
            // 
            // nctButton_OK
            // 
            this.nctButton_OK.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctButton_OK.BorderRounded = true;
            this.nctButton_OK.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Double;
            this.nctButton_OK.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
            this.nctButton_OK.CaptureFocus = true;
            this.nctButton_OK.EnableBeepByDown = false;
            this.nctButton_OK.EnableStay = false;
            this.nctButton_OK.ImageChangeClick = true;
            this.nctButton_OK.ImageChecked = false;
            this.nctButton_OK.ImageFromTwoBitmap = false;
            this.nctButton_OK.ImageNextText = false;
            this.nctButton_OK.ImageZoomFit = false;
            this.nctButton_OK.Inactiv = false;
            this.nctButton_OK.InactivVisible = false;
            this.nctButton_OK.Location = new System.Drawing.Point(12, 419);
            this.nctButton_OK.Multiline = false;
            this.nctButton_OK.Name = "nctButton_OK";
            this.nctButton_OK.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton_OK.Size = new System.Drawing.Size(95, 30);
            this.nctButton_OK.TabIndex = 5;
            this.nctButton_OK.Text = "OK";
            this.nctButton_OK.VisibleFocus = true;
            this.nctButton_OK.Click += new System.EventHandler(this.nctButton_OK_Click);
            // 
            // listBox_DestList
            // 
            this.listBox_DestList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listBox_DestList.Location = new System.Drawing.Point(247, 244);
            this.listBox_DestList.Name = "listBox_DestList";
            this.listBox_DestList.Size = new System.Drawing.Size(192, 162);
            this.listBox_DestList.TabIndex = 4;
            // 
            // listBox_SourceList
            // 
            this.listBox_SourceList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.listBox_SourceList.Location = new System.Drawing.Point(4, 244);
            this.listBox_SourceList.Name = "listBox_SourceList";
            this.listBox_SourceList.Size = new System.Drawing.Size(192, 162);
            this.listBox_SourceList.TabIndex = 3;
            this.listBox_SourceList.KeyUp += new System.Windows.Forms.KeyEventHandler(this.listBox_SourceList_KeyUp);
            // 
            // comboBox_ConfProcData
            // 
            this.comboBox_ConfProcData.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox_ConfProcData.Location = new System.Drawing.Point(247, 190);
            this.comboBox_ConfProcData.Name = "comboBox_ConfProcData";
            this.comboBox_ConfProcData.Size = new System.Drawing.Size(192, 23);
            this.comboBox_ConfProcData.TabIndex = 2;
            this.comboBox_ConfProcData.SelectedIndexChanged += new System.EventHandler(this.comboBox_ConfProcData_SelectedIndexChanged);
            // 
            // comboBox_TelegramType
            // 
            this.comboBox_TelegramType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox_TelegramType.Location = new System.Drawing.Point(4, 190);
            this.comboBox_TelegramType.Name = "comboBox_TelegramType";
            this.comboBox_TelegramType.Size = new System.Drawing.Size(192, 23);
            this.comboBox_TelegramType.TabIndex = 1;
            this.comboBox_TelegramType.SelectedIndexChanged += new System.EventHandler(this.comboBox_TelegramType_SelectedIndexChanged);
            // 
            // dataListView_OpModes
            // 
            this.dataListView_OpModes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataListView_OpModes.Location = new System.Drawing.Point(4, 24);
            this.dataListView_OpModes.Name = "dataListView_OpModes";
            this.dataListView_OpModes.Size = new System.Drawing.Size(431, 137);
            this.dataListView_OpModes.TabIndex = 0;
            // 
            // FormProcessData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(446, 490);
            this.ClientSizeMain = new System.Drawing.Size(442, 464);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "FormProcessData";
            this.Text = "Process data and operation modes";
            this.ClientPanel.ResumeLayout(false);
            this.nctPanel_PData.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
