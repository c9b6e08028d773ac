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
        private Slave slRef;
        private int minWidth;
        private int minHeight;
        private List<PDO> pdoListAvailable = new List<PDO>();
        private List<Entry> objListAvailableInp = new List<Entry>();
        private List<Entry> objListAvailableOut = new List<Entry>();
        private List<SM> slaveSMList = new List<SM>();
        private List<uint> upLoadedEntryList = new List<uint>();
        // ReSharper disable once UnusedMember.Local
        private bool isSmartSlave ;
        // ReSharper disable once NotAccessedField.Local
        private bool modifyUnconnected ;
        private tSoEParam tPar ;
        private bool doNotCallEvent;
        private enum pdoUploadStates
        {
            IDLE,
            IN_PROGRESS,
            READY,
            ERROR
        }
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
        private MailCoE actualSlave;
        private bool pdoDownloadIsRunning;
        #endregion Private fields ************************************************************
        #region Controls *********************************************************************
        private IContainer components;
        private DataListView dataListView_PDOContent;
        private DataListView dataListView_PDOAssign;
        private VELRETORLabel velretorLabel_PDOContent;
        private DataListView dataListView_PDOAvailable;
        private VELRETORLabel velretorLabel_PDOAssignment;
        private VELRETORLabel velretorLabel_PDOAvailable;
        private VELRETORButton velretorButton_PDOOverview;
        private VELRETORLabel velretorLabel_SelectedSM;
        private VELRETORButton velretorButton_AddPDO;
        private VELRETORButton velretorButton_DelPDO;
        private ComboBox comboBox1;
        private DataListView dataListView_ObjectsAvailable;
        private VELRETORLabel velretorLabel_ObjAvailable;
        private VELRETORButton velretorButton_AddObj;
        private VELRETORButton velretorButton_DelObj;
        private VELRETORButton velretorButton_UpPDO;
        private VELRETORButton velretorButton_DownPDO;
        private VELRETORButton velretorButton_UpObj;
        private VELRETORButton velretorButton_DownObj;
        private VELRETORButton velretorButton_ReadXmlDict;
        private CheckBox checkBox_PDOAssign;
        private CheckBox checkBox_PDOConfig;
        private VELRETORButton velretorButton_AddPDOManually;
        private VELRETORButton velretorButton_AddObjManually;
        private CheckBox checkBox_PDOMapping;
        private DataListView dataListView_SyncManList;
        private DataListView dataListView_PDOMapping;
        private VELRETORButton velretorButton_PDOUpload;
        private VELRETORButton velretorButton_PDODownload;
        private VELRETORPanel velretorPanel_AllPDOs;
        private TreeView treeView_AllAvailablePDOs;
        private VELRETORLabel velretorLabel_AllAvailablePDOs;
        private CheckBox checkBox_PdoDetails;
        private VELRETORButton velretorButton_HidePdoDetailsPanel;
        private VELRETORButton velretorButton1;
        private ProgressBar progressBar_PDOInfoUpload;
        private Label velretorLabel_PdoInfoState;
        #endregion Controls ******************************************************************
        #region Construction ******************************************************************
        public PDOSettingsView()
        {
            InitializeComponent();
            AutoScroll = true;
            minWidth = Width;
            minHeight = Height;
            dListCreate_PDOContent();
            dListCreate_PDOAvailable();
            dListCreate_PDOAssign();
            dListCreate_ObjectsAvailable();
            dListCreate_SyncManList();
            modifyUnconnected = false;
            velretorButton_PDOOverview.Text = ZentaDex_Resource.PDOSET_PDOOVERVIEW;
            velretorButton_ReadXmlDict.Text = ZentaDex_Resource.PDOSET_READXMLDICTIONARY;
            velretorButton_PDODownload.Text = ZentaDex_Resource.PDOSET_PDODOWNLOAD;
            velretorButton_PDOUpload.Text = ZentaDex_Resource.PDOSET_PDOUPLOAD;
            velretorLabel_ObjAvailable.Text = ZentaDex_Resource.PDOSET_AVAILABLEVARIABLES;
            velretorLabel_PDOAvailable.Text = ZentaDex_Resource.PDOSET_AVAILABLEPDOS;
            velretorPanel_AllPDOs.Visible = false;
            velretorButton_PDOOverview.ButtonState = VELRETORButton.tButtonState.ON;
            progressBar_PDOInfoUpload.Visible = false;
            velretorButton_PDOOverview.Enabled = true;
            velretorButton_PDODownload.Enabled = false;
            velretorButton_PDOUpload.Enabled = true;
            dataListView_SyncManList.DefaultLineHeight = 25;
            dataListView_ObjectsAvailable.DefaultLineHeight = 25;
            dataListView_PDOAvailable.DefaultLineHeight = 25;
            dataListView_PDOAssign.DefaultLineHeight = 25;
            dataListView_PDOContent.DefaultLineHeight = 25;
            SetMyFormStyle();                             // Color
        }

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
            velretorLabel_ObjAvailable.BackColor = BackColor; velretorLabel_ObjAvailable.ForeColor = ForeColor;
            velretorLabel_PDOAssignment.BackColor = BackColor; velretorLabel_PDOAssignment.ForeColor = ForeColor;
            velretorLabel_PDOAvailable.BackColor = BackColor; velretorLabel_PDOAvailable.ForeColor = ForeColor;
            velretorLabel_PDOContent.BackColor = BackColor; velretorLabel_PDOContent.ForeColor = ForeColor;
            velretorLabel_SelectedSM.BackColor = BackColor; velretorLabel_SelectedSM.ForeColor = ForeColor;
            velretorLabel_PDOAssignment.BackColor = BackColor; velretorLabel_PDOAssignment.ForeColor = ForeColor;
            velretorLabel_AllAvailablePDOs.BackColor = BackColor; velretorLabel_AllAvailablePDOs.ForeColor = ForeColor;
            velretorPanel_AllPDOs.BackColor = BackColor; velretorPanel_AllPDOs.ForeColor = ForeColor;
            checkBox_PDOAssign.BackColor = BackColor; checkBox_PDOAssign.ForeColor = ForeColor;
            checkBox_PDOConfig.BackColor = BackColor; checkBox_PDOConfig.ForeColor = ForeColor;
            checkBox_PdoDetails.BackColor = BackColor; checkBox_PdoDetails.ForeColor = ForeColor;
            velretorButton_AddObj.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            velretorButton_DelObj.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            velretorButton_AddPDO.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            velretorButton_DelPDO.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            velretorButton_UpObj.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            velretorButton_DownObj.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            velretorButton_UpPDO.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            velretorButton_DownPDO.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            velretorButton_ReadXmlDict.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            velretorButton_PDOOverview.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            velretorButton_AddPDOManually.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            velretorButton_AddObjManually.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            velretorButton_PDOUpload.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            velretorButton_PDODownload.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            velretorButton_HidePdoDetailsPanel.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);

            ResumeLayout();
        }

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
        public void Init(Slave sl)
        {
            if (sl == null) return;
            if (slRef == null) slRef = sl;
            else if (slRef != sl) slRef = sl;                       // Init only if a slave device selected
            else return;
            try
            {
                actualSlave = slRef.mailCoE;

                dataListView_ClearAll();
                isSmartSlave = false;
                velretorButton_PDOOverview.ButtonState = VELRETORButton.tButtonState.ON;
                velretorPanel_AllPDOs.Visible = false;
                // use SoE or CoE mailbox protocol for pdo uploads
                if ((sl.mailProt & MailProt.SOE) == MailProt.SOE
                     || (sl.mailProt & MailProt.COE) == MailProt.COE)
                    isSmartSlave = true;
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
                velretorLabel_ObjAvailable.Text = ZentaDex_Resource.PDOSET_AVAILABLEVARIABLES;
                velretorLabel_PDOAvailable.Text = ZentaDex_Resource.PDOSET_AVAILABLEPDOS + " (xml)";
                velretorLabel_PdoInfoState.Visible = false;
                velretorButton_AddObjManually.Visible = false;
                velretorButton_AddPDOManually.Visible = false;
                doNotCallEvent = true;
                checkBox_PDOConfig.Checked = slRef.PDOConfig;
                checkBox_PDOAssign.Checked = slRef.PDOAssign;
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
                fillSlaveSMList(slRef, ref slaveSMList);                // local SM list
                filldListView_SyncManList();
                pdoListAvailable.Clear();
                if (slRef.xmlPDOList != null)
                {
                    foreach (PDO item in slRef.xmlPDOList)
                        pdoListAvailable.Add(item);
                }
                objListAvailableInp.Clear();
                objListAvailableOut.Clear();
                if (((sl.mailProt & MailProt.COE) == MailProt.COE) && (sl.mailCoE != null))
                {
                    velretorLabel_PdoInfoState.Visible = true;
                    velretorLabel_PdoInfoState.Text = "PDOInfo: Please wait...";
                    GetCoEPDOInformation();
                }
                else if (((sl.mailProt & MailProt.SOE) == MailProt.SOE) && (sl.mailSoE != null))
                    GetSoEPDOInformation();
                else
                    GetXmlPDOInformation();
                dataListView_PDOContent.Columns[1].Text = ((sl.mailProt & MailProt.SOE) == MailProt.SOE) ? "Ch." : "Sub";
                dataListView_ObjectsAvailable.Columns[1].Text = ((sl.mailProt & MailProt.SOE) == MailProt.SOE) ? "Ch." : "Sub";
                if (dataListView_SyncManList.CurrentRowIndex == 0)
                {
                    dataListView_SyncManList_CurrentCellChanged(null, null);
                }
                else
                    dataListView_SyncManList.CurrentRowIndex = 0;
            }
            catch
            {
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
        private void dListCreate_PDOContent()                                 // PDO content dListView
        {
            dataListView_PDOContent.AutoScroll = false;
            dataListView_PDOContent.RowHeadersVisible = false;
            dataListView_PDOContent.RowHeadersTextMax = "8";
            dataListView_PDOContent.CaptionVisible = false;
            dataListView_PDOContent.SelectFullRow = true;
            const int clm = 6;
            for (int p = 0; p < clm; p++)
            {
                dataListView_PDOContent.Columns.Add(new DataListView.DataColumnItem());
                dataListView_PDOContent.Columns[p].CellType = CellType.TEXT;
                dataListView_PDOContent.Columns[p].TextAlign = TextAlignH.CENTER;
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
                    dataListView_PDOContent.Columns[p].TextAlign = TextAlignH.LEFT;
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
            dataListView_PDOContent.InvalidateColumn();
        }
        private void dListCreate_SyncManList()                                 // SyncMan List dListView
        {
            dataListView_SyncManList.AutoScroll = false;
            dataListView_SyncManList.RowHeadersVisible = false;
            dataListView_SyncManList.RowHeadersTextMax = "8";
            dataListView_SyncManList.CaptionVisible = false;
            dataListView_SyncManList.SelectFullRow = true;
            const int clm = 7;
            for (int p = 0; p < clm; p++)
            {
                dataListView_SyncManList.Columns.Add(new DataListView.DataColumnItem());
                dataListView_SyncManList.Columns[p].CellType = CellType.TEXT;
                dataListView_SyncManList.Columns[p].TextAlign = TextAlignH.CENTER;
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
                dataListView_ObjectsAvailable.Columns[p].CellType = CellType.TEXT;
                dataListView_ObjectsAvailable.Columns[p].TextAlign = TextAlignH.CENTER;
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
                    dataListView_ObjectsAvailable.Columns[p].TextAlign = TextAlignH.LEFT;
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
                    dataListView_ObjectsAvailable.Columns[p].Width = 45;
                    dataListView_ObjectsAvailable.Columns[p].Text = "SORSZAM";
                    dataListView_ObjectsAvailable.Columns[p].Visible = false;
                }
            }
            dataListView_ObjectsAvailable.InvalidateColumn();
        }
        #endregion DataListviews create *******************************************************
    }
}
