/*
 * Hosts a touch form that shows two parameter sets, side A and side B, in two tree views for
 * side-by-side comparison. Each side's data lives in a group of static fields. It is therefore
 * shared by every instance of the form and outlives a disposed one, and a third group of the same
 * shape is marked Temp. The constructor sets texts and defaults and fills the set pickers, then
 * applies colors through SetMyFormStyle. Init stores the main EtherCAT tree and refreshes the
 * form. The open handlers refuse to run while isRunning is set, load one side, then rebuild both
 * trees from the static fields.
 */
using AlnoTo;
using AlnoTo.Direct.EtherCAT;
using static AlnoTo.Direct.EtherCAT.MailBox;
using TelmeDor;
using GalveNia;
using MiriRel;
using System;

using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Policy;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace JALDERIO.ECAT
{
    public partial class ParamCompare : CalraDor.TouchRealForm
    {
        /// <summary>
        /// Runs InitializeComponent first so that every designer control exists before its text,
        /// state or colors are set below.
        /// </summary>
        public ParamCompare()
            : base()
        {
            // Dieser Aufruf ist für den Designer erforderlich.
            InitializeComponent();

            // TouchSystem verwendet ein Borderless, resizeless Fenster --> keine eigene Titelzeile, kein resize!
            this.Caption = ZentaDex_Resource.ECAT_CONFVIEW_CAPTIONTEXT;
            captionBar.MoveBtnVisible = true;

            // Captures the designer sizes of the window and of both trees once, after
            // InitializeComponent; the resize overrides below are empty, so nothing in this form
            // updates these values later.
            winHeight = Height;
            winWidth = Width;
            tV_B_LocX = treeView_B.Location.X;
            tV_A_Width = treeView_A.Width;

            pBar_Upload.Visible = false;
            pBar_Upload.Maximum = 101;

            nctButton_Compare.Text = ZentaDex_Resource.PAR_TXT_COMPARE;
            nctButton_OpenA.Text = TelmeDor.CommonText.MenuOpen;
            nctButton_OpenB.Text = TelmeDor.CommonText.MenuOpen;
            nctButton_Export_A.Text = ZentaDex_Resource.SOE_TXT_EXPORT;
            nctButton_Export_B.Text = ZentaDex_Resource.SOE_TXT_EXPORT;
            nctButton_ParFromDeviceA.Text = ZentaDex_Resource.PAR_TXT_FROMDEVICE;
            nctButton_ParFromDeviceB.Text = ZentaDex_Resource.PAR_TXT_FROMDEVICE;
            nctButton_Settings.Text = ZentaDex_Resource.PAR_TXT_SETTINGS;

            nctLabel_Settings.Text = ZentaDex_Resource.PAR_TXT_SETTINGS;
            checkBox_ParDiffOnly.Text = ZentaDex_Resource.PAR_TXT_SHOWPARDIFFONLY;
            checkBox_ValueOnly.Text = ZentaDex_Resource.PAR_TXT_NOCOMPSTARTUPORDER;
            // The caption is built from two resource texts joined by ": ", so both parts come from
            // the same resource source as the other labels.
            checkBox_ExportSoEOldFormat.Text = ZentaDex_Resource.SOE_TXT_EXPORT + ": " + ZentaDex_Resource.ADVSETTING_EXPORTOLDSOE;

            checkBox_ParDiffOnly.Checked = false;
            // ValueOnly starts checked and is disabled on the next line, so the user cannot
            // uncheck it from the form.
            checkBox_ValueOnly.Checked = true;
            checkBox_ValueOnly.Enabled = false;

            checkBox_ExportS15S16S24.Checked = true;

            nctButton_Copy_A_to_B.Enabled = true;
            nctButton_Copy_B_to_A.Enabled = true;
            nctButton_Copy_A_to_B.Visible = true;
            nctButton_Copy_B_to_A.Visible = true;

            // Each picker holds the "All" text at index 0 followed by "Set 0" to "Set 7" at
            // indices 1 to 8, so a selected index i above 0 names set i - 1; for example index 3
            // is "Set 2".
            comboBox_ParSetA.Items.Clear();
            // DropDownList lets the user pick only from these nine entries and never type free
            // text.
            comboBox_ParSetA.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox_ParSetA.Items.Add(TelmeDor.CommonText.TextMenuAll);
            for (int i = 0; i < 8; i++)
            {
                comboBox_ParSetA.Items.Add("Set " + i.ToString());
            }
            comboBox_ParSetB.Items.Clear();
            comboBox_ParSetB.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox_ParSetB.Items.Add(TelmeDor.CommonText.TextMenuAll);
            for (int i = 0; i < 8; i++)
            {
                comboBox_ParSetB.Items.Add("Set " + i.ToString());
            }
            // Selecting index 0 starts both sides on the "All" entry; this must follow the
            // filling, because setting SelectedIndex to 0 on an empty ComboBox throws.
            comboBox_ParSetA.SelectedIndex = 0;
            comboBox_ParSetB.SelectedIndex = 0;

            // true => form dispose, else form hide
            CloseReally = true;

            // Colors are applied last, after every control already has its text and state.
            SetMyFormStyle();
        }

        private Slave selSlave;

        #region staticLists

        //####################
        // static Lists A
        //####################

        static private List<object> paramObjList_A;
        /// <summary>
        /// Static, like the rest of this group, so side A's data is shared by every ParamCompare
        /// instance and outlives a disposed form; the B and Temp groups mirror this layout field
        /// for field.
        /// </summary>
        static private List<byte[]> initCmdDatas_A;     // takeover DATA for Startup list
        static private List<MBDataHeader> initCmdHeads_A;   // takeover HEADER for startup list
        static private List<string> fileComment_A;     // Comment of file
        static private List<string> fileInfo_A;        // Info from file
        static private string deviceIdentifier_A;
        static private sourceTypes sourceType_A;
        static private MailProt mailProt_A;
        static private Slave slaveRef_A;    // store reference to slave of A
        /// <summary>
        /// Both open handlers check this flag, and side A's tree is rebuilt only while it is true.
        /// </summary>
        static private bool listsOk_A;        // Flaq cleared if param read failed

        //####################
        // static Lists B
        //####################
        static private List<object> paramObjList_B;
        static private List<byte[]> initCmdDatas_B;     // takeover DATA for Startup list
        static private List<MBDataHeader> initCmdHeads_B;   // takeover HEADER for startup list
        static private List<string> fileComment_B;     // Comment of file
        static private List<string> fileInfo_B;        // Info from file
        static private string deviceIdentifier_B;
        static private sourceTypes sourceType_B;
        static private MailProt mailProt_B;
        static private Slave slaveRef_B;    // store reference to slaveRef of B
        /// <summary>
        /// Same role for side B: treeView_B is rebuilt by the open handlers only while this is
        /// true.
        /// </summary>
        static private bool listsOk_B;        // Flaq cleared if param read failed                                    

        //#####################
        // static Lists TEMP
        //#####################
        static private List<object> paramObjList_Temp;
        static private List<byte[]> initCmdDatas_Temp;     // takeover DATA for Startup list
        static private List<MBDataHeader> initCmdHeads_Temp;   // takeover HEADER for startup list
        static private List<string> fileComment_Temp;     // Comment of file
        static private List<string> fileInfo_Temp;        // Info from file
        static private string deviceIdentifier_Temp;
        static private sourceTypes sourceType_Temp;
        /// <summary>
        /// Unlike the A and B groups, the Temp group has no ok flag.
        /// </summary>
        static private Slave slaveRef_Temp;     // store reference to slaveRef during copy from a to b
        static private MailProt mailProt_Temp;  // store protocol for temp 
        #endregion staticLists

        private char getParamPanelLetter;
        private Thread getParamThread;
        private Thread copyParamThread; //#610 - CoE SetUnknown & all COE SDOs - copy slave info via multi-thread

        /// <summary>
        /// Volatile, so every read sees the latest value written by any thread instead of a cached
        /// copy; the open handlers read it on the UI thread.
        /// </summary>
        private volatile bool isRunning = false;
        private volatile bool terminatThread = false;

        // create delegate
        public ParamCompare.refreshDelegate refreshConfigView;
        public ParamCompare.refreshDelegate refreshStartupView;
        //#610 - CoE SetUnknown & all COE SDOs - copy slave info via multi-thread
        public ParamCompare.refreshDelegate refreshSetUnknownView;
        public ParamCompare.refreshDelegate refreshPdoSettingView;
        public ParamCompare.refreshDelegate refreshTimeoutView;
        //#610 - CoE SetUnknown & all COE SDOs - copy slave info via multi-thread
        public ParamCompare.refreshDelegate refreshDcSyncView;

        private string errMessage;

        //#608:cComparisonOfTheSetDeviceParameters
        private TreeView etherCatTreeView;

        //#608:cComparisonOfTheSetDeviceParameters
        public ParamCompare.rFuncType refreshDrive_dList;
        
        // ## Header and data of last received message
        private MBDataHeader qHead;
        private byte[] qData;

        // Hilfsmittel zum SOE Parameter erkennen
        private bool soeList;

        // compare results;
        private byte[,] compareTable = new byte[,] 
        {   {1,1,1,0,1,1},
            {1,1,1,0,1,1},
            {1,1,1,0,1,1},
            {0,0,0,1,1,1},
            {1,1,1,1,1,1},
            {1,1,1,1,1,1}};
        
        // color definitions
        private System.Drawing.Color colorNewA = System.Drawing.Color.LightGreen;
        /// <summary>
        /// Both new-entry colors are the same LightGreen, so color alone does not show which side
        /// an entry belongs to.
        /// </summary>
        private System.Drawing.Color colorNewB = System.Drawing.Color.LightGreen;
        private System.Drawing.Color colorDiff = System.Drawing.Color.DeepSkyBlue;
        private System.Drawing.Color colorErrB = Color.Red;
        private System.Drawing.Color colorErrF = Color.White;

        //#610 - CoE SetUnknown & all COE SDOs - copy slave info via multi-thread
        private int winHeight;
        private int winWidth;
        private int tV_B_LocX;
        private int tV_A_Width;

        private System.ComponentModel.IContainer components;
        private VELRETORPanel nctPanel_Comp;
        private VELRETORButton nctButton_ParFromDeviceA;
        private VELRETORButton nctButton_OpenA;
        private TreeView treeView_A;
        private TreeView treeView_B;
        private VELRETORButton nctButton_OpenB;
        private VELRETORButton nctButton_ParFromDeviceB;
        private VELRETORButton nctButton_Compare;
        private VELRETORButton nctButton_Export_A;
        private VELRETORButton nctButton_Export_B;
        private CheckBox checkBox_ParDiffOnly;
        private VELRETORButton nctButton_Copy_B_to_A;
        private VELRETORButton nctButton_Copy_A_to_B;
        private CheckBox checkBox_ValueOnly;
        private ProgressBar pBar_Upload;
        private VELRETORButton nctButton_Settings;
        private VELRETORPanel nctPanel_Settings;
        private CheckBox checkBox_ExportSoEOldFormat;
        private CheckBox checkBox_ExportTwinCATFormat;
        private VELRETORLabel nctLabel_Settings;
        private CheckBox checkBox_ExportS15S16S24;
        private ComboBox comboBox_ParSetB;
        private ComboBox comboBox_ParSetA;

        /// <summary>
        /// Stores the main EtherCAT tree for later use by this form, hides the settings panel so
        /// the form starts with it closed, then calls RefreshAll.
        /// </summary>
        public void Init(TreeView _etherCatTreeView)
        {
            etherCatTreeView = _etherCatTreeView;
            nctPanel_Settings.Visible = false;
            this.RefreshAll();
        }

        /// <summary>
        /// Suspends layout while the colors change, so the form lays itself out once at
        /// ResumeLayout instead of after each assignment.
        /// </summary>
        public void SetMyFormStyle()
        {
            SuspendLayout();

            // Form
            this.ForeColor = ForeColor;
            this.BackColor = BackColor;

            // Both panels, the settings label and the check boxes take the form's own ForeColor
            // and BackColor.
            this.nctPanel_Comp.SetColors(BackColor, ForeColor, BackColor);

            this.nctPanel_Settings.SetColors(BackColor, ForeColor, BackColor);

            this.nctLabel_Settings.ForeColor = ForeColor;
            this.nctLabel_Settings.BackColor = BackColor;


            
            this.checkBox_ParDiffOnly.ForeColor = ForeColor;
            this.checkBox_ParDiffOnly.BackColor = BackColor;
            this.checkBox_ValueOnly.ForeColor = ForeColor;
            this.checkBox_ValueOnly.BackColor = BackColor;
            this.checkBox_ExportSoEOldFormat.ForeColor = ForeColor;
            this.checkBox_ExportSoEOldFormat.BackColor = BackColor;
            this.checkBox_ExportTwinCATFormat.ForeColor = ForeColor;
            this.checkBox_ExportTwinCATFormat.BackColor = BackColor;
            this.checkBox_ExportS15S16S24.ForeColor = ForeColor;
            this.checkBox_ExportS15S16S24.BackColor = BackColor;

            // All ten buttons get the same four shared colors from CalraDor.Display rather than
            // the form's colors.
            this.nctButton_Compare.SetColors(CalraDor.Display.ColorActiveBack, CalraDor.Display.ColorActiveText, CalraDor.Display.ColorActiveBorder, CalraDor.Display.ColorSelectedText);
            this.nctButton_OpenA.SetColors(CalraDor.Display.ColorActiveBack, CalraDor.Display.ColorActiveText, CalraDor.Display.ColorActiveBorder, CalraDor.Display.ColorSelectedText);
            this.nctButton_OpenB.SetColors(CalraDor.Display.ColorActiveBack, CalraDor.Display.ColorActiveText, CalraDor.Display.ColorActiveBorder, CalraDor.Display.ColorSelectedText);
            this.nctButton_ParFromDeviceA.SetColors(CalraDor.Display.ColorActiveBack, CalraDor.Display.ColorActiveText, CalraDor.Display.ColorActiveBorder, CalraDor.Display.ColorSelectedText);
            this.nctButton_ParFromDeviceB.SetColors(CalraDor.Display.ColorActiveBack, CalraDor.Display.ColorActiveText, CalraDor.Display.ColorActiveBorder, CalraDor.Display.ColorSelectedText);
            this.nctButton_Export_A.SetColors(CalraDor.Display.ColorActiveBack, CalraDor.Display.ColorActiveText, CalraDor.Display.ColorActiveBorder, CalraDor.Display.ColorSelectedText);
            this.nctButton_Export_B.SetColors(CalraDor.Display.ColorActiveBack, CalraDor.Display.ColorActiveText, CalraDor.Display.ColorActiveBorder, CalraDor.Display.ColorSelectedText);
            this.nctButton_Copy_A_to_B.SetColors(CalraDor.Display.ColorActiveBack, CalraDor.Display.ColorActiveText, CalraDor.Display.ColorActiveBorder, CalraDor.Display.ColorSelectedText);
            this.nctButton_Copy_B_to_A.SetColors(CalraDor.Display.ColorActiveBack, CalraDor.Display.ColorActiveText, CalraDor.Display.ColorActiveBorder, CalraDor.Display.ColorSelectedText);
            this.nctButton_Settings.SetColors(CalraDor.Display.ColorActiveBack, CalraDor.Display.ColorActiveText, CalraDor.Display.ColorActiveBorder, CalraDor.Display.ColorSelectedText);

            //#710:EcTree_SoeFrames
            treeView_A.ForeColor = Color.Black;
            // Both trees stay black on white whatever the form's colors are, because these values
            // are fixed rather than taken from ForeColor and BackColor.
            treeView_A.BackColor = Color.White;
            treeView_B.ForeColor = Color.Black;
            treeView_B.BackColor = Color.White;

            // settings panel
            this.nctPanel_Settings.BorderColor = Color.Black;
            // The single black border sets the settings panel apart, since its background is the
            // same BackColor as the form.
            this.nctPanel_Settings.BorderStyle = VELRETORPanel.tBorderStyle.Single;

            this.ResumeLayout();
        }

        //#610 - CoE SetUnknown & all COE SDOs - copy slave info via multi-thread
        public override void DoResizeControls()
        {
        }
        //#610 - CoE SetUnknown & all COE SDOs - copy slave info via multi-thread
        public override void StoreOriginalSizes()
        {
        }

        /// <summary>
        /// Loads a file into side A; the running check comes first, so OpenFile is not called while
        /// isRunning is set.
        /// </summary>
        private void nctButton_OpenA_Click(object sender, EventArgs e)
        {
            if (isRunning == true)
            {
                // The warning has no owner window, and the handler returns without touching either
                // side.
                VELRETORMessageBox.Show(null, "Progress is running!", CommonText.TextWarning, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Warning);
                return;
            }

            try
            {
                // When OpenFile returns false, neither tree is touched; after a successful open
                // both trees are rebuilt, A then B, each only if its flag is true, so a side whose
                // flag is false keeps whatever it showed before.
                if (OpenFile('A'))
                {
                    if (listsOk_A == true)
                        fillTreeView(treeView_A, paramObjList_A, fileInfo_A, fileComment_A, deviceIdentifier_A, initCmdHeads_A, initCmdDatas_A, mailProt_A, sourceType_A);

                    if (listsOk_B == true)
                        fillTreeView(treeView_B, paramObjList_B, fileInfo_B, fileComment_B, deviceIdentifier_B, initCmdHeads_B, initCmdDatas_B, mailProt_B, sourceType_B);
                }
            }
            catch
            {
                // Any exception from opening or filling ends here as one generic error box and is
                // not rethrown, so the form stays open.
                VELRETORMessageBox.Show(this, "General " + CommonText.TextError + "!", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Same flow as the A handler but passes 'B' to OpenFile; after a successful open it also
        /// rebuilds both trees in the same A-then-B order.
        /// </summary>
        private void nctButton_OpenB_Click(object sender, EventArgs e)
        {
            if (isRunning == true)
            {
                VELRETORMessageBox.Show(null, "Progress is running!", CommonText.TextWarning, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Warning);
                return;
            }

            try
            {
                if (OpenFile('B'))
                {
                    if (listsOk_A == true)
                        fillTreeView(treeView_A, paramObjList_A, fileInfo_A, fileComment_A, deviceIdentifier_A, initCmdHeads_A, initCmdDatas_A, mailProt_A, sourceType_A);

                    if (listsOk_B == true)
                        fillTreeView(treeView_B, paramObjList_B, fileInfo_B, fileComment_B, deviceIdentifier_B, initCmdHeads_B, initCmdDatas_B, mailProt_B, sourceType_B);
                }
            }
            catch
            {
                VELRETORMessageBox.Show(this, "General " + CommonText.TextError + "!", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error);
            }
        }
    }
}
