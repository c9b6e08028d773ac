/*
 * Shows and edits the process-data (PDO) layout of one slave device in a WinForms user control,
 * which holds its sync managers, its available and assigned PDOs, the entries of a PDO and the
 * objects that can be mapped. The constructor builds the column layout of five list views once,
 * sets button texts and states, and applies the Display color palette. Init binds a Slave and
 * picks where PDO information comes from by its mailbox protocol flags: CoE first, then SoE,
 * otherwise the slave's XML data. It then fills the sync-manager list and selects its first row so
 * the lists that depend on it load. Setting BackColor or ForeColor reapplies the whole palette.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using TelmeDor;
using CalraDor;
using AlnoTo;

namespace JALDERIO.ECAT
{
    public partial class PDOSettingsView : UserControl
    {
        #region Private fields ***************************************************************
        /// <summary>
        /// The slave currently shown. Init compares the incoming slave with this reference and
        /// returns early when it is the same instance.
        /// </summary>
        private Slave slRef;
        /// <summary>
        /// Captured from the designer width in the constructor, before any resize happens.
        /// </summary>
        private int minWidth;
        /// <summary>
        /// Captured from the designer height in the constructor, together with minWidth.
        /// </summary>
        private int minHeight;
        /// <summary>
        /// Working copy of the bound slave's xmlPDOList. Init clears it and refills it, so PDOs of
        /// an earlier slave do not remain.
        /// </summary>
        private List<PDO> pdoListAvailable = new List<PDO>();
        /// <summary>
        /// Cleared by Init, together with objListAvailableOut, before the CoE, SoE or XML
        /// information step runs.
        /// </summary>
        private List<Entry> objListAvailableInp = new List<Entry>();
        private List<Entry> objListAvailableOut = new List<Entry>();
        /// <summary>
        /// Filled from slRef by fillSlaveSMList through a ref argument, then shown by
        /// filldListView_SyncManList.
        /// </summary>
        private List<SM> slaveSMList = new List<SM>();
        private List<uint> upLoadedEntryList = new List<uint>();
        // ReSharper disable once UnusedMember.Local
        private bool isSmartSlave ;
        // ReSharper disable once NotAccessedField.Local
        private bool modifyUnconnected ;
        private tSoEParam tPar ;
        /// <summary>
        /// Init sets this to true only while it copies the slave's PDOConfig and PDOAssign flags
        /// into the two checkboxes, and resets it to false right after. It marks those Checked
        /// changes as made by code rather than by the user.
        /// </summary>
        private bool doNotCallEvent;
        private pdoUploadStates stPdoUpload; 

        
        // PDO upload 
        private bool pdoUploadIsRunning;
        private Thread pdoUploadThread;
        private int timeoutCounter;
        private InfoState infSt;
        private bool upLoadRdy;
        private int pBarLength;
        private string stErrString;

        private int pRespCountExpected;
        private int pRespCountActual;
        private List<PDO> upLoadedPDOList;
        private tCoEEntry tEntry ;
        private int pBarActual;
        /// <summary>
        /// The bound slave's CoE mailbox, read in Init. It can be null for a slave without CoE,
        /// because Init tests sl.mailCoE for null before using the CoE path.
        /// </summary>
        private MailCoE actualSlave;
        private bool pdoDownloadIsRunning;
        #endregion Private fields ************************************************************
        #region Controls *********************************************************************
        private IContainer components;
        private DataListView dataListView_PDOContent;
        private DataListView dataListView_PDOAssign;
        private DataListView dataListView_PDOAvailable;
        private ComboBox comboBox1;
        private DataListView dataListView_ObjectsAvailable;
        private CheckBox checkBox_PDOAssign;
        private CheckBox checkBox_PDOConfig;
        private CheckBox checkBox_PDOMapping;
        private DataListView dataListView_SyncManList;
        private DataListView dataListView_PDOMapping;
        private TreeView treeView_AllAvailablePDOs;
        private CheckBox checkBox_PdoDetails;
        private ProgressBar progressBar_PDOInfoUpload;
        #endregion Controls ******************************************************************
        #region Construction ******************************************************************
        /// <summary>
        /// Builds the control's fixed layout. Init must run later to bind a slave and fill the
        /// lists.
        /// </summary>
        public PDOSettingsView()
        {
            // Must come first, because every later line touches controls that it creates.
            InitializeComponent();
            AutoScroll = true;
            minWidth = Width;
            minHeight = Height;
            // Each dListCreate method appends columns with Columns.Add without clearing first, so
            // they run only here; calling one again would double its columns.
            dListCreate_PDOContent();
            dListCreate_PDOAvailable();
            dListCreate_PDOAssign();
            dListCreate_ObjectsAvailable();
            dListCreate_SyncManList();
            modifyUnconnected = false;
            nctButton_PDOOverview.Text = ZentaDex_Resource.PDOSET_PDOOVERVIEW;
            nctButton_ReadXmlDict.Text = ZentaDex_Resource.PDOSET_READXMLDICTIONARY;
            nctButton_PDODownload.Text = ZentaDex_Resource.PDOSET_PDODOWNLOAD;
            nctButton_PDOUpload.Text = ZentaDex_Resource.PDOSET_PDOUPLOAD;
            nctLabel_ObjAvailable.Text = ZentaDex_Resource.PDOSET_AVAILABLEVARIABLES;
            nctLabel_PDOAvailable.Text = ZentaDex_Resource.PDOSET_AVAILABLEPDOS;
            // The all-PDOs panel starts hidden while the overview button is held down. Init
            // repeats both settings for every newly bound slave.
            nctPanel_AllPDOs.Visible = false;
            nctButton_PDOOverview.ButtonState = VELRETORButton.tButtonState.StayDown;
            progressBar_PDOInfoUpload.Visible = false;
            nctButton_PDOOverview.Enabled = true;
            // Download starts disabled, while overview and upload are enabled.
            nctButton_PDODownload.Enabled = false;
            nctButton_PDOUpload.Enabled = true;
            // All five list views use the same row height of 25.
            dataListView_SyncManList.DefaultLineHeight = 25;
            dataListView_ObjectsAvailable.DefaultLineHeight = 25;
            dataListView_PDOAvailable.DefaultLineHeight = 25;
            dataListView_PDOAssign.DefaultLineHeight = 25;
            dataListView_PDOContent.DefaultLineHeight = 25;
            SetMyFormStyle();                             // Color
        }

        /// <summary>
        /// Applies the same fourteen Display colors, in the same argument order, to all five list
        /// views, and the same four colors to every button. Labels, the panel and the checkboxes
        /// copy this control's own BackColor and ForeColor instead, so they follow the property
        /// setters. SuspendLayout and ResumeLayout bracket the changes so layout runs once at the
        /// end rather than after each control.
        /// </summary>
        public void SetMyFormStyle()
        {
            SuspendLayout();
            dataListView_PDOContent.SetColors(Display.ColorActiveCaptionText, Display.ColorActiveCaption, Display.ColorInactiveBack, Display.ColorActiveText, Display.ColorActiveBack,
           Display.ColorAlternateBack, Display.ColorActiveForm, Display.ColorActiveCaptionText, Display.ColorActiveCaption, Display.ColorActiveBorder, Display.ColorHeaderBorder,
                Display.ColorHeaderText, Display.ColorHeaderBack, Display.ColorAltHeaderBack);
            dataListView_PDOAvailable.SetColors(Display.ColorActiveCaptionText, Display.ColorActiveCaption, Display.ColorInactiveBack, Display.ColorActiveText, Display.ColorActiveBack,
               Display.ColorAlternateBack, Display.ColorActiveForm, Display.ColorActiveCaptionText, Display.ColorActiveCaption, Display.ColorActiveBorder, Display.ColorHeaderBorder,
                Display.ColorHeaderText, Display.ColorHeaderBack, Display.ColorAltHeaderBack);
            dataListView_PDOAssign.SetColors(Display.ColorActiveCaptionText, Display.ColorActiveCaption, Display.ColorInactiveBack, Display.ColorActiveText, Display.ColorActiveBack,
               Display.ColorAlternateBack, Display.ColorActiveForm, Display.ColorActiveCaptionText, Display.ColorActiveCaption, Display.ColorActiveBorder, Display.ColorHeaderBorder,
                Display.ColorHeaderText, Display.ColorHeaderBack, Display.ColorAltHeaderBack);
            dataListView_ObjectsAvailable.SetColors(Display.ColorActiveCaptionText, Display.ColorActiveCaption, Display.ColorInactiveBack, Display.ColorActiveText, Display.ColorActiveBack,
               Display.ColorAlternateBack, Display.ColorActiveForm, Display.ColorActiveCaptionText, Display.ColorActiveCaption, Display.ColorActiveBorder, Display.ColorHeaderBorder,
                Display.ColorHeaderText, Display.ColorHeaderBack, Display.ColorAltHeaderBack);
            dataListView_SyncManList.SetColors(Display.ColorActiveCaptionText, Display.ColorActiveCaption, Display.ColorInactiveBack, Display.ColorActiveText, Display.ColorActiveBack,
               Display.ColorAlternateBack, Display.ColorActiveForm, Display.ColorActiveCaptionText, Display.ColorActiveCaption, Display.ColorActiveBorder, Display.ColorHeaderBorder,
                Display.ColorHeaderText, Display.ColorHeaderBack, Display.ColorAltHeaderBack);
            // These read the control's current colors, so they must run after the base color has
            // been stored.
            nctLabel_ObjAvailable.BackColor = BackColor; nctLabel_ObjAvailable.ForeColor = ForeColor;
            nctLabel_PDOAssignment.BackColor = BackColor; nctLabel_PDOAssignment.ForeColor = ForeColor;
            nctLabel_PDOAvailable.BackColor = BackColor; nctLabel_PDOAvailable.ForeColor = ForeColor;
            nctLabel_PDOContent.BackColor = BackColor; nctLabel_PDOContent.ForeColor = ForeColor;
            nctLabel_SelectedSM.BackColor = BackColor; nctLabel_SelectedSM.ForeColor = ForeColor;
            nctLabel_PDOAssignment.BackColor = BackColor; nctLabel_PDOAssignment.ForeColor = ForeColor;
            nctLabel_AllAvailablePDOs.BackColor = BackColor; nctLabel_AllAvailablePDOs.ForeColor = ForeColor;
            nctPanel_AllPDOs.BackColor = BackColor; nctPanel_AllPDOs.ForeColor = ForeColor;
            checkBox_PDOAssign.BackColor = BackColor; checkBox_PDOAssign.ForeColor = ForeColor;
            checkBox_PDOConfig.BackColor = BackColor; checkBox_PDOConfig.ForeColor = ForeColor;
            checkBox_PdoDetails.BackColor = BackColor; checkBox_PdoDetails.ForeColor = ForeColor;
            // Buttons take the palette rather than the control's colors, so changing BackColor
            // does not change their look beyond reapplying the same palette.
            nctButton_AddObj.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            nctButton_DelObj.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            nctButton_AddPDO.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            nctButton_DelPDO.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            nctButton_UpObj.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            nctButton_DownObj.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            nctButton_UpPDO.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            nctButton_DownPDO.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            nctButton_ReadXmlDict.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            nctButton_PDOOverview.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            nctButton_AddPDOManually.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            nctButton_AddObjManually.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            nctButton_PDOUpload.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            nctButton_PDODownload.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            nctButton_HidePdoDetailsPanel.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);

            ResumeLayout();
        }

        /// <summary>
        /// Stores the new color in the base first and then calls SetMyFormStyle, which reads
        /// BackColor back for labels, the panel and the checkboxes. Swapping the two steps would
        /// give the children the old color.
        /// </summary>
        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
                SetMyFormStyle();
            }
        }
        /// <summary>
        /// Same order as BackColor: the base ForeColor is stored before SetMyFormStyle reads it for
        /// the child controls.
        /// </summary>
        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                base.ForeColor = value;
                SetMyFormStyle();
            }
        }
        /// <summary>
        /// Binds a slave only when it differs from the current one. For example, Init(a) with
        /// nothing bound binds a, a second Init(a) returns at once with no change, and Init(b)
        /// rebinds to b. A null argument is ignored and keeps the current binding.
        /// </summary>
        public void Init(Slave sl)
        {
            if (sl == null) return;
            // slRef is assigned before any check of the protocol flags, so even a slave rejected
            // further down stays bound.
            if (slRef == null) slRef = sl;
            else if (slRef != sl) slRef = sl;                       // Init only if a slave device selected
            else return;
            // Any exception in the binding steps goes to the catch block, which shows an error box
            // and empties the lists instead of leaving them half filled.
            try
            {
                actualSlave = slRef.mailCoE;

                // Removes rows of the previously bound slave before new data is loaded.
                dataListView_ClearAll();
                isSmartSlave = false;
                nctButton_PDOOverview.ButtonState = VELRETORButton.tButtonState.StayDown;
                nctPanel_AllPDOs.Visible = false;
                // use SoE or CoE mailbox protocol for pdo uploads
                if ((sl.mailProt & MailProt.SOE) == MailProt.SOE
                     || (sl.mailProt & MailProt.COE) == MailProt.COE)
                    isSmartSlave = true;
                // A slave with both SoE and CoE flags is rejected: an error box is shown, controls
                // are disabled and the method returns. slRef already points to this slave, so a
                // repeated Init with the same instance returns early without showing the message
                // again.
                if ((sl.mailProt & MailProt.SOE) == MailProt.SOE
                && (sl.mailProt & MailProt.COE) == MailProt.COE)
                {
                             VELRETORMessageBox.Show(null,
                        "Both SoE and CoE are enabled\n" +
                        "on this device!",
                         CommonText.TextError,
                         VELRETORMessageBoxButtons.OK,
                         VELRETORMessageBoxIcon.Error,
                         VELRETORMessageBoxDefaultButton.Button1);
                             enableControls(false);
                             return;
                }
                // Labels and manual-add buttons are reset to their defaults for the new slave. The
                // PDO info label stays hidden unless the CoE path shows it below.
                nctLabel_ObjAvailable.Text = ZentaDex_Resource.PDOSET_AVAILABLEVARIABLES;
                nctLabel_PDOAvailable.Text = ZentaDex_Resource.PDOSET_AVAILABLEPDOS + " (xml)";
                nctLabel_PdoInfoState.Visible = false;
                nctButton_AddObjManually.Visible = false;
                nctButton_AddPDOManually.Visible = false;
                doNotCallEvent = true;
                // Checkbox states come from the slave's stored PDOConfig and PDOAssign flags while
                // doNotCallEvent is raised.
                checkBox_PDOConfig.Checked = slRef.PDOConfig;
                checkBox_PDOAssign.Checked = slRef.PDOAssign;
                // With the CoE flag and a CoE mailbox, both checkboxes are editable. With the SoE
                // flag and an SoE mailbox, only the config checkbox is editable. Otherwise neither
                // is. A CoE flag with a null mailCoE falls through to the SoE test.
                if (((sl.mailProt & MailProt.COE) == MailProt.COE) && (sl.mailCoE != null))
                {
                    checkBox_PDOAssign.Enabled = true;
                    checkBox_PDOConfig.Enabled = true;
                }
                else if (((sl.mailProt & MailProt.SOE) == MailProt.SOE) && (sl.mailSoE != null))
                {
                    checkBox_PDOAssign.Enabled = false;
                    checkBox_PDOConfig.Enabled = true;
                }
                else
                {
                    checkBox_PDOAssign.Enabled = false;
                    checkBox_PDOConfig.Enabled = false;
                }
                doNotCallEvent = false;
                // The sync-manager list must be filled before the PDO information step and before
                // the first row is selected at the end.
                fillSlaveSMList(slRef, ref slaveSMList);                // local SM list
                filldListView_SyncManList();
                // pdoListAvailable is rebuilt from xmlPDOList on every bind; a null xmlPDOList
                // leaves it empty.
                pdoListAvailable.Clear();
                if (slRef.xmlPDOList != null)
                {
                    foreach (PDO item in slRef.xmlPDOList)
                        pdoListAvailable.Add(item);
                }
                objListAvailableInp.Clear();
                objListAvailableOut.Clear();
                // Same priority as the checkbox choice: CoE with a mailbox, then SoE with a
                // mailbox, then XML data. Only the CoE path shows the "Please wait" text in the
                // PDO info label.
                if (((sl.mailProt & MailProt.COE) == MailProt.COE) && (sl.mailCoE != null))
                {
                    nctLabel_PdoInfoState.Visible = true;
                    nctLabel_PdoInfoState.Text = "PDOInfo: Please wait...";
                    GetCoEPDOInformation();
                }
                else if (((sl.mailProt & MailProt.SOE) == MailProt.SOE) && (sl.mailSoE != null))
                    GetSoEPDOInformation();
                else
                    GetXmlPDOInformation();
                // The header of column 1 depends on the SoE flag alone, not on whether mailSoE is
                // null. For example, an SoE slave without a mailbox still shows "Ch." while its
                // data comes from XML.
                dataListView_PDOContent.Columns[1].Text = ((sl.mailProt & MailProt.SOE) == MailProt.SOE) ? "Ch." : "Sub";
                dataListView_ObjectsAvailable.Columns[1].Text = ((sl.mailProt & MailProt.SOE) == MailProt.SOE) ? "Ch." : "Sub";
                // When row 0 is already current, the handler is called directly with null sender
                // and arguments, so the dependent lists are refreshed for the new slave. Otherwise
                // setting the index to 0 selects the first sync manager.
                if (dataListView_SyncManList.CurrentRowIndex == 0)
                {
                    dataListView_SyncManList_CurrentCellChanged(null, null);
                }
                else
                    dataListView_SyncManList.CurrentRowIndex = 0;
            }
            catch
            {
                // Shows a fixed error code text and "Init error!", then empties all five lists.
                // The four lists other than the sync-manager list also get their scrollbars
                // recalculated.
                VELRETORMessageBox.Show(null,
                         ZentaDex_Resource.SOE_ERR_ERRORCODE +  " 0xC0EF"+ "\nInit error!",
                         CommonText.TextError,
                         VELRETORMessageBoxButtons.OK,
                         VELRETORMessageBoxIcon.Error,
                         VELRETORMessageBoxDefaultButton.Button1);
                dataListView_SyncManList.Items.Clear();
                dataListView_ObjectsAvailable.Items.Clear();
                dataListView_ObjectsAvailable.InvalidateScrollbar(true);
                dataListView_PDOAssign.Items.Clear();
                dataListView_PDOAssign.InvalidateScrollbar(true);
                dataListView_PDOAvailable.Items.Clear();
                dataListView_PDOAvailable.InvalidateScrollbar(true);
                dataListView_PDOContent.Items.Clear();
                dataListView_PDOContent.InvalidateScrollbar(true);
            }

        }
        #endregion Construction *************************************************************
        #region DataListviews create *********************************************************
        /// <summary>
        /// Builds six centered text columns for the PDO content view: Index 60, Sub 40, Name 200
        /// (left aligned), Flags 45, BitLen 50 and Type 45, for 440 pixels in all. Init later
        /// renames the Sub header to "Ch." for SoE slaves.
        /// </summary>
        private void dListCreate_PDOContent()                                 // PDO content dListView
        {
            dataListView_PDOContent.AutoScroll = false;
            dataListView_PDOContent.RowHeadersVisible = false;
            dataListView_PDOContent.RowHeadersTextMax = "8";
            dataListView_PDOContent.CaptionVisible = false;
            dataListView_PDOContent.SelectFullRow = true;
            // The column count has to match the if branches below; a column index without a branch
            // would get no width or header text.
            const int clm = 6;
            for (int p = 0; p < clm; p++)
            {
                dataListView_PDOContent.Columns.Add(new DataListView.DataColumnItem());
                dataListView_PDOContent.Columns[p].CellType = CellType.Text;
                dataListView_PDOContent.Columns[p].TextAlign = TextAlignH.Center;
                if (p == 0)
                {
                    dataListView_PDOContent.Columns[p].Width = 60;
                    dataListView_PDOContent.Columns[p].Text = "Index";
                }
                if (p == 1)
                {
                    dataListView_PDOContent.Columns[p].Width = 40;
                    dataListView_PDOContent.Columns[p].Text = "Sub";
                }
                if (p == 2)
                {
                    dataListView_PDOContent.Columns[p].Width = 200;
                    dataListView_PDOContent.Columns[p].Text = ZentaDex_Resource.SOE_TXT_NAME;
                    dataListView_PDOContent.Columns[p].TextAlign = TextAlignH.Left;
                }
                if (p == 3)
                {
                    dataListView_PDOContent.Columns[p].Width = 45;
                    dataListView_PDOContent.Columns[p].Text = "Flags";
                }
                if (p == 4)
                {
                    dataListView_PDOContent.Columns[p].Width = 50;
                    dataListView_PDOContent.Columns[p].Text = "BitLen";
                }
                if (p == 5)
                {
                    dataListView_PDOContent.Columns[p].Width = 45;
                    dataListView_PDOContent.Columns[p].Text = ZentaDex_Resource.Type;
                }
            }
            // Called once after all columns exist, so the column layout is recalculated a single
            // time.
            dataListView_PDOContent.InvalidateColumn();
        }
        /// <summary>
        /// Builds seven centered text columns for the sync-manager list: SM 25, Ena. 35, Size 50,
        /// Name 230, StartAddress 100, Mode 50 and Fmmu 70, for 560 pixels in all. Init selects row
        /// 0 of this list to drive the other views.
        /// </summary>
        private void dListCreate_SyncManList()                                 // SyncMan List dListView
        {
            dataListView_SyncManList.AutoScroll = false;
            dataListView_SyncManList.RowHeadersVisible = false;
            dataListView_SyncManList.RowHeadersTextMax = "8";
            dataListView_SyncManList.CaptionVisible = false;
            dataListView_SyncManList.SelectFullRow = true;
            // Seven columns, matching the branches for p from 0 to 6.
            const int clm = 7;
            for (int p = 0; p < clm; p++)
            {
                dataListView_SyncManList.Columns.Add(new DataListView.DataColumnItem());
                dataListView_SyncManList.Columns[p].CellType = CellType.Text;
                dataListView_SyncManList.Columns[p].TextAlign = TextAlignH.Center;
                if (p == 0)
                {
                    dataListView_SyncManList.Columns[p].Width = 25;
                    dataListView_SyncManList.Columns[p].Text = "SM";
                }
                if (p == 1)
                {
                    dataListView_SyncManList.Columns[p].Width = 35;
                    dataListView_SyncManList.Columns[p].Text = "Ena.";
                }
                if (p == 2)
                {
                    dataListView_SyncManList.Columns[p].Width = 50;
                    dataListView_SyncManList.Columns[p].Text = ZentaDex_Resource.Size;
                }
                if (p == 3)
                {
                    dataListView_SyncManList.Columns[p].Width = 230;
                    dataListView_SyncManList.Columns[p].Text = ZentaDex_Resource.SOE_TXT_NAME;
                }
                if (p == 4)
                {
                    dataListView_SyncManList.Columns[p].Width = 100;
                    dataListView_SyncManList.Columns[p].Text = "StartAddress";
                }
                if (p == 5)
                {
                    dataListView_SyncManList.Columns[p].Width = 50;
                    dataListView_SyncManList.Columns[p].Text = "Mode";
                }
                if (p == 6)
                {
                    dataListView_SyncManList.Columns[p].Width = 70;
                    dataListView_SyncManList.Columns[p].Text = "Fmmu";
                }
            }
            dataListView_SyncManList.InvalidateColumn();
        }
        /// <summary>
        /// Builds the same six visible columns as the PDO content view, with the same widths and
        /// headers, plus a seventh hidden column. Its Sub header is also switched to "Ch." by Init
        /// for SoE slaves.
        /// </summary>
        private void dListCreate_ObjectsAvailable()                                 // Available Objects dList
        {
            dataListView_ObjectsAvailable.AutoScroll = false;
            dataListView_ObjectsAvailable.RowHeadersVisible = false;
            dataListView_ObjectsAvailable.RowHeadersTextMax = "8";
            dataListView_ObjectsAvailable.CaptionVisible = false;
            dataListView_ObjectsAvailable.SelectFullRow = true;
            const int clm = 7;
            for (int p = 0; p < clm; p++)
            {
                dataListView_ObjectsAvailable.Columns.Add(new DataListView.DataColumnItem());
                dataListView_ObjectsAvailable.Columns[p].CellType = CellType.Text;
                dataListView_ObjectsAvailable.Columns[p].TextAlign = TextAlignH.Center;
                if (p == 0)
                {
                    dataListView_ObjectsAvailable.Columns[p].Width = 60;
                    dataListView_ObjectsAvailable.Columns[p].Text = "Index";
                }
                if (p == 1)
                {
                    dataListView_ObjectsAvailable.Columns[p].Width = 40;
                    dataListView_ObjectsAvailable.Columns[p].Text = "Sub";
                }
                if (p == 2)
                {
                    dataListView_ObjectsAvailable.Columns[p].Width = 200;
                    dataListView_ObjectsAvailable.Columns[p].Text = ZentaDex_Resource.SOE_TXT_NAME;
                    dataListView_ObjectsAvailable.Columns[p].TextAlign = TextAlignH.Left;
                }
                if (p == 3)
                {
                    dataListView_ObjectsAvailable.Columns[p].Width = 45;
                    dataListView_ObjectsAvailable.Columns[p].Text = "Flags";
                }
                if (p == 4)
                {
                    dataListView_ObjectsAvailable.Columns[p].Width = 50;
                    dataListView_ObjectsAvailable.Columns[p].Text = "BitLen";
                }
                if (p == 5)
                {
                    dataListView_ObjectsAvailable.Columns[p].Width = 45;
                    dataListView_ObjectsAvailable.Columns[p].Text = ZentaDex_Resource.Type;
                }
                if (p == 6)                                       // index for original order
                {
                    // Width 45 is set, but the column is hidden, so the visible width stays 440
                    // pixels like the PDO content view.
                    dataListView_ObjectsAvailable.Columns[p].Width = 45;
                    dataListView_ObjectsAvailable.Columns[p].Text = "SORSZAM";
                    dataListView_ObjectsAvailable.Columns[p].Visible = false;
                }
            }
            // Recalculates the layout once, after the hidden column has been added.
            dataListView_ObjectsAvailable.InvalidateColumn();
        }
        #endregion DataListviews create *******************************************************
    }
}
