using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TelmeDor;

namespace JALDERIO.ECAT
{
    public partial class PDOSettingsView : System.Windows.Forms.UserControl
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.dataListView_PDOContent = new TelmeDor.DataListView();
            this.dataListView_PDOAssign = new TelmeDor.DataListView();
            this.nctLabel_PDOContent = new TelmeDor.VELRETORLabel();
            this.dataListView_PDOAvailable = new TelmeDor.DataListView();
            this.nctLabel_PDOAssignment = new TelmeDor.VELRETORLabel();
            this.nctLabel_PDOAvailable = new TelmeDor.VELRETORLabel();
            this.nctButton_PDOOverview = new TelmeDor.VELRETORButton();
            this.nctLabel_SelectedSM = new TelmeDor.VELRETORLabel();
            this.nctButton_AddPDO = new TelmeDor.VELRETORButton();
            this.nctButton_DelPDO = new TelmeDor.VELRETORButton();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.dataListView_ObjectsAvailable = new TelmeDor.DataListView();
            this.nctLabel_ObjAvailable = new TelmeDor.VELRETORLabel();
            this.nctButton_AddObj = new TelmeDor.VELRETORButton();
            this.nctButton_DelObj = new TelmeDor.VELRETORButton();
            this.nctButton_UpPDO = new TelmeDor.VELRETORButton();
            this.nctButton_DownPDO = new TelmeDor.VELRETORButton();
            this.nctButton_UpObj = new TelmeDor.VELRETORButton();
            this.nctButton_DownObj = new TelmeDor.VELRETORButton();
            this.nctButton_ReadXmlDict = new TelmeDor.VELRETORButton();
            this.checkBox_PDOAssign = new System.Windows.Forms.CheckBox();
            this.checkBox_PDOConfig = new System.Windows.Forms.CheckBox();
            this.nctButton_AddPDOManually = new TelmeDor.VELRETORButton();
            this.nctButton_AddObjManually = new TelmeDor.VELRETORButton();
            this.checkBox_PDOMapping = new System.Windows.Forms.CheckBox();
            this.dataListView_SyncManList = new TelmeDor.DataListView();
            this.dataListView_PDOMapping = new TelmeDor.DataListView();
            this.nctButton_PDOUpload = new TelmeDor.VELRETORButton();
            this.nctButton_PDODownload = new TelmeDor.VELRETORButton();
            this.nctPanel_AllPDOs = new TelmeDor.VELRETORPanel(this.components);
            this.nctButton_HidePdoDetailsPanel = new TelmeDor.VELRETORButton();
            this.checkBox_PdoDetails = new System.Windows.Forms.CheckBox();
            this.treeView_AllAvailablePDOs = new System.Windows.Forms.TreeView();
            this.nctLabel_AllAvailablePDOs = new TelmeDor.VELRETORLabel();
            this.nctButton1 = new TelmeDor.VELRETORButton();
            this.progressBar_PDOInfoUpload = new System.Windows.Forms.ProgressBar();
            this.nctLabel_PdoInfoState = new System.Windows.Forms.Label();
            this.nctPanel_AllPDOs.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataListView_PDOContent
            // 
            this.dataListView_PDOContent.BackColor = System.Drawing.SystemColors.Window;
            this.dataListView_PDOContent.BackColorAlternating = System.Drawing.SystemColors.ControlLight;
            this.dataListView_PDOContent.BackgroundColor = System.Drawing.SystemColors.AppWorkspace;
            this.dataListView_PDOContent.CaptionBackColor = System.Drawing.SystemColors.ActiveCaption;
            this.dataListView_PDOContent.CaptionForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.dataListView_PDOContent.CaptionText = "";
            this.dataListView_PDOContent.CaptionTextUnit = "";
            this.dataListView_PDOContent.CaptionVisible = true;
            this.dataListView_PDOContent.CurrentRowIndex = -1;
            this.dataListView_PDOContent.DataSource = null;
            this.dataListView_PDOContent.DataSourceIDIndexToFixText = 0;
            this.dataListView_PDOContent.EnabledThickColumn = false;
            this.dataListView_PDOContent.EnabledThickFrame = false;
            this.dataListView_PDOContent.EnableRowGoto = false;
            this.dataListView_PDOContent.EnableVisibleAllItem = true;
            this.dataListView_PDOContent.EnterToNext = true;
            this.dataListView_PDOContent.Location = new System.Drawing.Point(255, 356);
            this.dataListView_PDOContent.Name = "dataListView_PDOContent";
            this.dataListView_PDOContent.ReadOnly = false;
            this.dataListView_PDOContent.RowGotoText = "";
            this.dataListView_PDOContent.RowHeadersCommon = 0;
            this.dataListView_PDOContent.RowHeadersImageVisible = false;
            this.dataListView_PDOContent.RowHeadersText = "";
            this.dataListView_PDOContent.RowHeadersTextMax = "";
            this.dataListView_PDOContent.RowHeadersVisible = true;
            this.dataListView_PDOContent.SearchNextNoLabel = false;
            this.dataListView_PDOContent.SelectFullRow = false;
            this.dataListView_PDOContent.SelectFullRowSameColor = false;
            this.dataListView_PDOContent.Size = new System.Drawing.Size(210, 140);
            this.dataListView_PDOContent.TabIndex = 0;
            // 
            // dataListView_PDOAssign
            // 
            this.dataListView_PDOAssign.BackColor = System.Drawing.SystemColors.Window;
            this.dataListView_PDOAssign.BackColorAlternating = System.Drawing.SystemColors.ControlLight;
            this.dataListView_PDOAssign.BackgroundColor = System.Drawing.SystemColors.AppWorkspace;
            this.dataListView_PDOAssign.CaptionBackColor = System.Drawing.SystemColors.ActiveCaption;
            this.dataListView_PDOAssign.CaptionForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.dataListView_PDOAssign.CaptionText = "";
            this.dataListView_PDOAssign.CaptionTextUnit = "";
            this.dataListView_PDOAssign.CaptionVisible = true;
            this.dataListView_PDOAssign.CurrentRowIndex = -1;
            this.dataListView_PDOAssign.DataSource = null;
            this.dataListView_PDOAssign.DataSourceIDIndexToFixText = 0;
            this.dataListView_PDOAssign.EnabledThickColumn = false;
            this.dataListView_PDOAssign.EnabledThickFrame = false;
            this.dataListView_PDOAssign.EnableRowGoto = false;
            this.dataListView_PDOAssign.EnableVisibleAllItem = true;
            this.dataListView_PDOAssign.EnterToNext = true;
            this.dataListView_PDOAssign.Location = new System.Drawing.Point(255, 189);
            this.dataListView_PDOAssign.Name = "dataListView_PDOAssign";
            this.dataListView_PDOAssign.ReadOnly = false;
            this.dataListView_PDOAssign.RowGotoText = "";
            this.dataListView_PDOAssign.RowHeadersCommon = 0;
            this.dataListView_PDOAssign.RowHeadersImageVisible = false;
            this.dataListView_PDOAssign.RowHeadersText = "";
            this.dataListView_PDOAssign.RowHeadersTextMax = "";
            this.dataListView_PDOAssign.RowHeadersVisible = true;
            this.dataListView_PDOAssign.SearchNextNoLabel = false;
            this.dataListView_PDOAssign.SelectFullRow = false;
            this.dataListView_PDOAssign.SelectFullRowSameColor = false;
            this.dataListView_PDOAssign.Size = new System.Drawing.Size(210, 140);
            this.dataListView_PDOAssign.TabIndex = 1;
            this.dataListView_PDOAssign.Click += new System.EventHandler(this.dataListView_PDOAssign_Click);
            // 
            // nctLabel_PDOContent
            // 
            this.nctLabel_PDOContent.AutoEllipsis = TelmeDor.VELRETORLabel.EllipsisFormat.None;
            this.nctLabel_PDOContent.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabel_PDOContent.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.nctLabel_PDOContent.Location = new System.Drawing.Point(255, 335);
            this.nctLabel_PDOContent.MultiLine = false;
            this.nctLabel_PDOContent.Name = "nctLabel_PDOContent";
            this.nctLabel_PDOContent.ScrollEnable = false;
            this.nctLabel_PDOContent.Size = new System.Drawing.Size(170, 21);
            this.nctLabel_PDOContent.TabIndex = 2;
            this.nctLabel_PDOContent.Text = "PDO Content (mapping)";
            this.nctLabel_PDOContent.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabel_PDOContent.TextImage = null;
            this.nctLabel_PDOContent.TextMarquee = false;
            this.nctLabel_PDOContent.VisibleAllText = true;
            // 
            // dataListView_PDOAvailable
            // 
            this.dataListView_PDOAvailable.BackColor = System.Drawing.SystemColors.Window;
            this.dataListView_PDOAvailable.BackColorAlternating = System.Drawing.SystemColors.ControlLight;
            this.dataListView_PDOAvailable.BackgroundColor = System.Drawing.SystemColors.AppWorkspace;
            this.dataListView_PDOAvailable.CaptionBackColor = System.Drawing.SystemColors.ActiveCaption;
            this.dataListView_PDOAvailable.CaptionForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.dataListView_PDOAvailable.CaptionText = "";
            this.dataListView_PDOAvailable.CaptionTextUnit = "";
            this.dataListView_PDOAvailable.CaptionVisible = true;
            this.dataListView_PDOAvailable.CurrentRowIndex = -1;
            this.dataListView_PDOAvailable.DataSource = null;
            this.dataListView_PDOAvailable.DataSourceIDIndexToFixText = 0;
            this.dataListView_PDOAvailable.EnabledThickColumn = false;
            this.dataListView_PDOAvailable.EnabledThickFrame = false;
            this.dataListView_PDOAvailable.EnableRowGoto = false;
            this.dataListView_PDOAvailable.EnableVisibleAllItem = true;
            this.dataListView_PDOAvailable.EnterToNext = true;
            this.dataListView_PDOAvailable.Location = new System.Drawing.Point(3, 189);
            this.dataListView_PDOAvailable.Name = "dataListView_PDOAvailable";
            this.dataListView_PDOAvailable.ReadOnly = false;
            this.dataListView_PDOAvailable.RowGotoText = "";
            this.dataListView_PDOAvailable.RowHeadersCommon = 0;
            this.dataListView_PDOAvailable.RowHeadersImageVisible = false;
            this.dataListView_PDOAvailable.RowHeadersText = "";
            this.dataListView_PDOAvailable.RowHeadersTextMax = "";
            this.dataListView_PDOAvailable.RowHeadersVisible = true;
            this.dataListView_PDOAvailable.SearchNextNoLabel = false;
            this.dataListView_PDOAvailable.SelectFullRow = false;
            this.dataListView_PDOAvailable.SelectFullRowSameColor = false;
            this.dataListView_PDOAvailable.Size = new System.Drawing.Size(210, 140);
            this.dataListView_PDOAvailable.TabIndex = 3;
            this.dataListView_PDOAvailable.DoubleClick += new System.EventHandler(this.dataListView_ShowPdoDetails_DoubleClick);
            // 
            // nctLabel_PDOAssignment
            // 
            this.nctLabel_PDOAssignment.AutoEllipsis = TelmeDor.VELRETORLabel.EllipsisFormat.None;
            this.nctLabel_PDOAssignment.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabel_PDOAssignment.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.nctLabel_PDOAssignment.Location = new System.Drawing.Point(255, 170);
            this.nctLabel_PDOAssignment.MultiLine = false;
            this.nctLabel_PDOAssignment.Name = "nctLabel_PDOAssignment";
            this.nctLabel_PDOAssignment.ScrollEnable = false;
            this.nctLabel_PDOAssignment.Size = new System.Drawing.Size(149, 19);
            this.nctLabel_PDOAssignment.TabIndex = 4;
            this.nctLabel_PDOAssignment.Text = "PDO Assignment";
            this.nctLabel_PDOAssignment.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabel_PDOAssignment.TextImage = null;
            this.nctLabel_PDOAssignment.TextMarquee = false;
            this.nctLabel_PDOAssignment.VisibleAllText = true;
            // 
            // nctLabel_PDOAvailable
            // 
            this.nctLabel_PDOAvailable.AutoEllipsis = TelmeDor.VELRETORLabel.EllipsisFormat.None;
            this.nctLabel_PDOAvailable.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabel_PDOAvailable.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.nctLabel_PDOAvailable.Location = new System.Drawing.Point(3, 170);
            this.nctLabel_PDOAvailable.MultiLine = false;
            this.nctLabel_PDOAvailable.Name = "nctLabel_PDOAvailable";
            this.nctLabel_PDOAvailable.ScrollEnable = false;
            this.nctLabel_PDOAvailable.Size = new System.Drawing.Size(156, 19);
            this.nctLabel_PDOAvailable.TabIndex = 5;
            this.nctLabel_PDOAvailable.Text = "Available PDOs";
            this.nctLabel_PDOAvailable.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabel_PDOAvailable.TextImage = null;
            this.nctLabel_PDOAvailable.TextMarquee = false;
            this.nctLabel_PDOAvailable.VisibleAllText = true;
            // 
            // nctButton_PDOOverview
            // 
            this.nctButton_PDOOverview.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctButton_PDOOverview.BorderRounded = true;
            this.nctButton_PDOOverview.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Raised;
            this.nctButton_PDOOverview.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.nctButton_PDOOverview.CaptureFocus = true;
            this.nctButton_PDOOverview.EnableBeepByDown = false;
            this.nctButton_PDOOverview.EnableStay = false;
            this.nctButton_PDOOverview.GlyphImage = null;
            this.nctButton_PDOOverview.ImageChangeClick = true;
            this.nctButton_PDOOverview.ImageChecked = false;
            this.nctButton_PDOOverview.ImageFromTwoBitmap = false;
            this.nctButton_PDOOverview.ImageMiddle = false;
            this.nctButton_PDOOverview.ImageNextText = false;
            this.nctButton_PDOOverview.ImageTransparent = false;
            this.nctButton_PDOOverview.ImageZoomFit = false;
            this.nctButton_PDOOverview.Inactiv = false;
            this.nctButton_PDOOverview.InactivVisible = false;
            this.nctButton_PDOOverview.Location = new System.Drawing.Point(305, 504);
            this.nctButton_PDOOverview.Multiline = false;
            this.nctButton_PDOOverview.Name = "nctButton_PDOOverview";
            this.nctButton_PDOOverview.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton_PDOOverview.Size = new System.Drawing.Size(145, 30);
            this.nctButton_PDOOverview.TabIndex = 6;
            this.nctButton_PDOOverview.Text = "PDO Overview";
            this.nctButton_PDOOverview.VisibleFocus = true;
            this.nctButton_PDOOverview.Click += new System.EventHandler(this.velretorButton_PDOOverview_Click);
            // 
            // nctLabel_SelectedSM
            // 
            this.nctLabel_SelectedSM.AutoEllipsis = TelmeDor.VELRETORLabel.EllipsisFormat.None;
            this.nctLabel_SelectedSM.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabel_SelectedSM.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.nctLabel_SelectedSM.Location = new System.Drawing.Point(3, 0);
            this.nctLabel_SelectedSM.MultiLine = false;
            this.nctLabel_SelectedSM.Name = "nctLabel_SelectedSM";
            this.nctLabel_SelectedSM.ScrollEnable = false;
            this.nctLabel_SelectedSM.Size = new System.Drawing.Size(156, 23);
            this.nctLabel_SelectedSM.TabIndex = 8;
            this.nctLabel_SelectedSM.Text = "Device SM list:";
            this.nctLabel_SelectedSM.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabel_SelectedSM.TextImage = null;
            this.nctLabel_SelectedSM.TextMarquee = false;
            this.nctLabel_SelectedSM.VisibleAllText = true;
            // 
            // nctButton_AddPDO
            // 
            this.nctButton_AddPDO.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctButton_AddPDO.BorderRounded = true;
            this.nctButton_AddPDO.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Raised;
            this.nctButton_AddPDO.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.nctButton_AddPDO.CaptureFocus = true;
            this.nctButton_AddPDO.EnableBeepByDown = false;
            this.nctButton_AddPDO.EnableStay = false;
            this.nctButton_AddPDO.GlyphImage = null;
            this.nctButton_AddPDO.ImageChangeClick = true;
            this.nctButton_AddPDO.ImageChecked = false;
            this.nctButton_AddPDO.ImageFromTwoBitmap = false;
            this.nctButton_AddPDO.ImageMiddle = false;
            this.nctButton_AddPDO.ImageNextText = false;
            this.nctButton_AddPDO.ImageTransparent = false;
            this.nctButton_AddPDO.ImageZoomFit = false;
            this.nctButton_AddPDO.Inactiv = false;
            this.nctButton_AddPDO.InactivVisible = false;
            this.nctButton_AddPDO.Location = new System.Drawing.Point(219, 201);
            this.nctButton_AddPDO.Multiline = false;
            this.nctButton_AddPDO.Name = "nctButton_AddPDO";
            this.nctButton_AddPDO.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton_AddPDO.Size = new System.Drawing.Size(30, 30);
            this.nctButton_AddPDO.TabIndex = 9;
            this.nctButton_AddPDO.Text = ">>";
            this.nctButton_AddPDO.VisibleFocus = true;
            this.nctButton_AddPDO.Click += new System.EventHandler(this.velretorButton_AddPDO_Click);
            // 
            // nctButton_DelPDO
            // 
            this.nctButton_DelPDO.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctButton_DelPDO.BorderRounded = true;
            this.nctButton_DelPDO.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Raised;
            this.nctButton_DelPDO.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.nctButton_DelPDO.CaptureFocus = true;
            this.nctButton_DelPDO.EnableBeepByDown = false;
            this.nctButton_DelPDO.EnableStay = false;
            this.nctButton_DelPDO.GlyphImage = null;
            this.nctButton_DelPDO.ImageChangeClick = true;
            this.nctButton_DelPDO.ImageChecked = false;
            this.nctButton_DelPDO.ImageFromTwoBitmap = false;
            this.nctButton_DelPDO.ImageMiddle = false;
            this.nctButton_DelPDO.ImageNextText = false;
            this.nctButton_DelPDO.ImageTransparent = false;
            this.nctButton_DelPDO.ImageZoomFit = false;
            this.nctButton_DelPDO.Inactiv = false;
            this.nctButton_DelPDO.InactivVisible = false;
            this.nctButton_DelPDO.Location = new System.Drawing.Point(219, 290);
            this.nctButton_DelPDO.Multiline = false;
            this.nctButton_DelPDO.Name = "nctButton_DelPDO";
            this.nctButton_DelPDO.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton_DelPDO.Size = new System.Drawing.Size(30, 30);
            this.nctButton_DelPDO.TabIndex = 10;
            this.nctButton_DelPDO.Text = "<<";
            this.nctButton_DelPDO.VisibleFocus = true;
            this.nctButton_DelPDO.Click += new System.EventHandler(this.velretorButton_DelPDO_Click);
            // 
            // comboBox1
            // 
            this.comboBox1.Location = new System.Drawing.Point(175, 18);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(232, 21);
            this.comboBox1.TabIndex = 7;
            // 
            // dataListView_ObjectsAvailable
            // 
            this.dataListView_ObjectsAvailable.BackColor = System.Drawing.SystemColors.Window;
            this.dataListView_ObjectsAvailable.BackColorAlternating = System.Drawing.SystemColors.ControlLight;
            this.dataListView_ObjectsAvailable.BackgroundColor = System.Drawing.SystemColors.AppWorkspace;
            this.dataListView_ObjectsAvailable.CaptionBackColor = System.Drawing.SystemColors.ActiveCaption;
            this.dataListView_ObjectsAvailable.CaptionForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.dataListView_ObjectsAvailable.CaptionText = "";
            this.dataListView_ObjectsAvailable.CaptionTextUnit = "";
            this.dataListView_ObjectsAvailable.CaptionVisible = true;
            this.dataListView_ObjectsAvailable.CurrentRowIndex = -1;
            this.dataListView_ObjectsAvailable.DataSource = null;
            this.dataListView_ObjectsAvailable.DataSourceIDIndexToFixText = 0;
            this.dataListView_ObjectsAvailable.EnabledThickColumn = false;
            this.dataListView_ObjectsAvailable.EnabledThickFrame = false;
            this.dataListView_ObjectsAvailable.EnableRowGoto = false;
            this.dataListView_ObjectsAvailable.EnableVisibleAllItem = true;
            this.dataListView_ObjectsAvailable.EnterToNext = true;
            this.dataListView_ObjectsAvailable.Location = new System.Drawing.Point(3, 356);
            this.dataListView_ObjectsAvailable.Name = "dataListView_ObjectsAvailable";
            this.dataListView_ObjectsAvailable.ReadOnly = false;
            this.dataListView_ObjectsAvailable.RowGotoText = "";
            this.dataListView_ObjectsAvailable.RowHeadersCommon = 0;
            this.dataListView_ObjectsAvailable.RowHeadersImageVisible = false;
            this.dataListView_ObjectsAvailable.RowHeadersText = "";
            this.dataListView_ObjectsAvailable.RowHeadersTextMax = "";
            this.dataListView_ObjectsAvailable.RowHeadersVisible = true;
            this.dataListView_ObjectsAvailable.SearchNextNoLabel = false;
            this.dataListView_ObjectsAvailable.SelectFullRow = false;
            this.dataListView_ObjectsAvailable.SelectFullRowSameColor = false;
            this.dataListView_ObjectsAvailable.Size = new System.Drawing.Size(210, 140);
            this.dataListView_ObjectsAvailable.TabIndex = 11;
            // 
            // nctLabel_ObjAvailable
            // 
            this.nctLabel_ObjAvailable.AutoEllipsis = TelmeDor.VELRETORLabel.EllipsisFormat.None;
            this.nctLabel_ObjAvailable.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabel_ObjAvailable.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.nctLabel_ObjAvailable.Location = new System.Drawing.Point(3, 335);
            this.nctLabel_ObjAvailable.MultiLine = false;
            this.nctLabel_ObjAvailable.Name = "nctLabel_ObjAvailable";
            this.nctLabel_ObjAvailable.ScrollEnable = false;
            this.nctLabel_ObjAvailable.Size = new System.Drawing.Size(200, 21);
            this.nctLabel_ObjAvailable.TabIndex = 14;
            this.nctLabel_ObjAvailable.Text = "Available Objects";
            this.nctLabel_ObjAvailable.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabel_ObjAvailable.TextImage = null;
            this.nctLabel_ObjAvailable.TextMarquee = false;
            this.nctLabel_ObjAvailable.VisibleAllText = true;
            // 
            // nctButton_AddObj
            // 
            this.nctButton_AddObj.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctButton_AddObj.BorderRounded = true;
            this.nctButton_AddObj.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Raised;
            this.nctButton_AddObj.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.nctButton_AddObj.CaptureFocus = true;
            this.nctButton_AddObj.EnableBeepByDown = false;
            this.nctButton_AddObj.EnableStay = false;
            this.nctButton_AddObj.GlyphImage = null;
            this.nctButton_AddObj.ImageChangeClick = true;
            this.nctButton_AddObj.ImageChecked = false;
            this.nctButton_AddObj.ImageFromTwoBitmap = false;
            this.nctButton_AddObj.ImageMiddle = false;
            this.nctButton_AddObj.ImageNextText = false;
            this.nctButton_AddObj.ImageTransparent = false;
            this.nctButton_AddObj.ImageZoomFit = false;
            this.nctButton_AddObj.Inactiv = false;
            this.nctButton_AddObj.InactivVisible = false;
            this.nctButton_AddObj.Location = new System.Drawing.Point(219, 369);
            this.nctButton_AddObj.Multiline = false;
            this.nctButton_AddObj.Name = "nctButton_AddObj";
            this.nctButton_AddObj.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton_AddObj.Size = new System.Drawing.Size(30, 30);
            this.nctButton_AddObj.TabIndex = 15;
            this.nctButton_AddObj.Text = ">>";
            this.nctButton_AddObj.VisibleFocus = true;
            this.nctButton_AddObj.Click += new System.EventHandler(this.velretorButton_AddObj_Click);
            // 
            // nctButton_DelObj
            // 
            this.nctButton_DelObj.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctButton_DelObj.BorderRounded = true;
            this.nctButton_DelObj.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Raised;
            this.nctButton_DelObj.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.nctButton_DelObj.CaptureFocus = true;
            this.nctButton_DelObj.EnableBeepByDown = false;
            this.nctButton_DelObj.EnableStay = false;
            this.nctButton_DelObj.GlyphImage = null;
            this.nctButton_DelObj.ImageChangeClick = true;
            this.nctButton_DelObj.ImageChecked = false;
            this.nctButton_DelObj.ImageFromTwoBitmap = false;
            this.nctButton_DelObj.ImageMiddle = false;
            this.nctButton_DelObj.ImageNextText = false;
            this.nctButton_DelObj.ImageTransparent = false;
            this.nctButton_DelObj.ImageZoomFit = false;
            this.nctButton_DelObj.Inactiv = false;
            this.nctButton_DelObj.InactivVisible = false;
            this.nctButton_DelObj.Location = new System.Drawing.Point(219, 457);
            this.nctButton_DelObj.Multiline = false;
            this.nctButton_DelObj.Name = "nctButton_DelObj";
            this.nctButton_DelObj.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton_DelObj.Size = new System.Drawing.Size(30, 30);
            this.nctButton_DelObj.TabIndex = 16;
            this.nctButton_DelObj.Text = "<<";
            this.nctButton_DelObj.VisibleFocus = true;
            this.nctButton_DelObj.Click += new System.EventHandler(this.velretorButton_DelObj_Click);
            // 
            // nctButton_UpPDO
            // 
            this.nctButton_UpPDO.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctButton_UpPDO.BorderRounded = true;
            this.nctButton_UpPDO.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Raised;
            this.nctButton_UpPDO.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.nctButton_UpPDO.CaptureFocus = true;
            this.nctButton_UpPDO.EnableBeepByDown = false;
            this.nctButton_UpPDO.EnableStay = false;
            this.nctButton_UpPDO.GlyphImage = null;
            this.nctButton_UpPDO.ImageChangeClick = true;
            this.nctButton_UpPDO.ImageChecked = false;
            this.nctButton_UpPDO.ImageFromTwoBitmap = false;
            this.nctButton_UpPDO.ImageMiddle = false;
            this.nctButton_UpPDO.ImageNextText = false;
            this.nctButton_UpPDO.ImageTransparent = false;
            this.nctButton_UpPDO.ImageZoomFit = false;
            this.nctButton_UpPDO.Inactiv = false;
            this.nctButton_UpPDO.InactivVisible = false;
            this.nctButton_UpPDO.Location = new System.Drawing.Point(472, 201);
            this.nctButton_UpPDO.Multiline = false;
            this.nctButton_UpPDO.Name = "nctButton_UpPDO";
            this.nctButton_UpPDO.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton_UpPDO.Size = new System.Drawing.Size(30, 30);
            this.nctButton_UpPDO.TabIndex = 17;
            this.nctButton_UpPDO.Text = "/\\";
            this.nctButton_UpPDO.VisibleFocus = true;
            this.nctButton_UpPDO.Click += new System.EventHandler(this.velretorButton_UpPDO_Click);
            // 
            // nctButton_DownPDO
            // 
            this.nctButton_DownPDO.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctButton_DownPDO.BorderRounded = true;
            this.nctButton_DownPDO.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Raised;
            this.nctButton_DownPDO.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.nctButton_DownPDO.CaptureFocus = true;
            this.nctButton_DownPDO.EnableBeepByDown = false;
            this.nctButton_DownPDO.EnableStay = false;
            this.nctButton_DownPDO.GlyphImage = null;
            this.nctButton_DownPDO.ImageChangeClick = true;
            this.nctButton_DownPDO.ImageChecked = false;
            this.nctButton_DownPDO.ImageFromTwoBitmap = false;
            this.nctButton_DownPDO.ImageMiddle = false;
            this.nctButton_DownPDO.ImageNextText = false;
            this.nctButton_DownPDO.ImageTransparent = false;
            this.nctButton_DownPDO.ImageZoomFit = false;
            this.nctButton_DownPDO.Inactiv = false;
            this.nctButton_DownPDO.InactivVisible = false;
            this.nctButton_DownPDO.Location = new System.Drawing.Point(472, 290);
            this.nctButton_DownPDO.Multiline = false;
            this.nctButton_DownPDO.Name = "nctButton_DownPDO";
            this.nctButton_DownPDO.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton_DownPDO.Size = new System.Drawing.Size(30, 30);
            this.nctButton_DownPDO.TabIndex = 18;
            this.nctButton_DownPDO.Text = "\\/";
            this.nctButton_DownPDO.VisibleFocus = true;
            this.nctButton_DownPDO.Click += new System.EventHandler(this.velretorButton_DownPDO_Click);
            // 
            // nctButton_UpObj
            // 
            this.nctButton_UpObj.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctButton_UpObj.BorderRounded = true;
            this.nctButton_UpObj.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Raised;
            this.nctButton_UpObj.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.nctButton_UpObj.CaptureFocus = true;
            this.nctButton_UpObj.EnableBeepByDown = false;
            this.nctButton_UpObj.EnableStay = false;
            this.nctButton_UpObj.GlyphImage = null;
            this.nctButton_UpObj.ImageChangeClick = true;
            this.nctButton_UpObj.ImageChecked = false;
            this.nctButton_UpObj.ImageFromTwoBitmap = false;
            this.nctButton_UpObj.ImageMiddle = false;
            this.nctButton_UpObj.ImageNextText = false;
            this.nctButton_UpObj.ImageTransparent = false;
            this.nctButton_UpObj.ImageZoomFit = false;
            this.nctButton_UpObj.Inactiv = false;
            this.nctButton_UpObj.InactivVisible = false;
            this.nctButton_UpObj.Location = new System.Drawing.Point(472, 369);
            this.nctButton_UpObj.Multiline = false;
            this.nctButton_UpObj.Name = "nctButton_UpObj";
            this.nctButton_UpObj.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton_UpObj.Size = new System.Drawing.Size(30, 30);
            this.nctButton_UpObj.TabIndex = 19;
            this.nctButton_UpObj.Text = "/\\";
            this.nctButton_UpObj.VisibleFocus = true;
            this.nctButton_UpObj.Click += new System.EventHandler(this.velretorButton_UpObj_Click);
            // 
            // nctButton_DownObj
            // 
            this.nctButton_DownObj.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctButton_DownObj.BorderRounded = true;
            this.nctButton_DownObj.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Raised;
            this.nctButton_DownObj.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.nctButton_DownObj.CaptureFocus = true;
            this.nctButton_DownObj.EnableBeepByDown = false;
            this.nctButton_DownObj.EnableStay = false;
            this.nctButton_DownObj.GlyphImage = null;
            this.nctButton_DownObj.ImageChangeClick = true;
            this.nctButton_DownObj.ImageChecked = false;
            this.nctButton_DownObj.ImageFromTwoBitmap = false;
            this.nctButton_DownObj.ImageMiddle = false;
            this.nctButton_DownObj.ImageNextText = false;
            this.nctButton_DownObj.ImageTransparent = false;
            this.nctButton_DownObj.ImageZoomFit = false;
            this.nctButton_DownObj.Inactiv = false;
            this.nctButton_DownObj.InactivVisible = false;
            this.nctButton_DownObj.Location = new System.Drawing.Point(472, 457);
            this.nctButton_DownObj.Multiline = false;
            this.nctButton_DownObj.Name = "nctButton_DownObj";
            this.nctButton_DownObj.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton_DownObj.Size = new System.Drawing.Size(30, 30);
            this.nctButton_DownObj.TabIndex = 20;
            this.nctButton_DownObj.Text = "\\/";
            this.nctButton_DownObj.VisibleFocus = true;
            this.nctButton_DownObj.Click += new System.EventHandler(this.velretorButton_DownObj_Click);
            // 
            // nctButton_ReadXmlDict
            // 
            this.nctButton_ReadXmlDict.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctButton_ReadXmlDict.BorderRounded = true;
            this.nctButton_ReadXmlDict.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Raised;
            this.nctButton_ReadXmlDict.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.nctButton_ReadXmlDict.CaptureFocus = true;
            this.nctButton_ReadXmlDict.EnableBeepByDown = false;
            this.nctButton_ReadXmlDict.EnableStay = false;
            this.nctButton_ReadXmlDict.GlyphImage = null;
            this.nctButton_ReadXmlDict.ImageChangeClick = true;
            this.nctButton_ReadXmlDict.ImageChecked = false;
            this.nctButton_ReadXmlDict.ImageFromTwoBitmap = false;
            this.nctButton_ReadXmlDict.ImageMiddle = false;
            this.nctButton_ReadXmlDict.ImageNextText = false;
            this.nctButton_ReadXmlDict.ImageTransparent = false;
            this.nctButton_ReadXmlDict.ImageZoomFit = false;
            this.nctButton_ReadXmlDict.Inactiv = false;
            this.nctButton_ReadXmlDict.InactivVisible = false;
            this.nctButton_ReadXmlDict.Location = new System.Drawing.Point(456, 504);
            this.nctButton_ReadXmlDict.Multiline = false;
            this.nctButton_ReadXmlDict.Name = "nctButton_ReadXmlDict";
            this.nctButton_ReadXmlDict.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton_ReadXmlDict.Size = new System.Drawing.Size(145, 30);
            this.nctButton_ReadXmlDict.TabIndex = 21;
            this.nctButton_ReadXmlDict.Text = "Read XML Dictionary";
            this.nctButton_ReadXmlDict.VisibleFocus = true;
            this.nctButton_ReadXmlDict.Click += new System.EventHandler(this.nctButton_ReadXmlDict_Click);
            // 
            // checkBox_PDOAssign
            // 
            this.checkBox_PDOAssign.Location = new System.Drawing.Point(420, 136);
            this.checkBox_PDOAssign.Name = "checkBox_PDOAssign";
            this.checkBox_PDOAssign.Size = new System.Drawing.Size(151, 20);
            this.checkBox_PDOAssign.TabIndex = 24;
            this.checkBox_PDOAssign.Text = "PDO Assignment";
            this.checkBox_PDOAssign.CheckStateChanged += new System.EventHandler(this.checkBox_PDOAssign_CheckStateChanged);
            // 
            // checkBox_PDOConfig
            // 
            this.checkBox_PDOConfig.Location = new System.Drawing.Point(420, 162);
            this.checkBox_PDOConfig.Name = "checkBox_PDOConfig";
            this.checkBox_PDOConfig.Size = new System.Drawing.Size(151, 20);
            this.checkBox_PDOConfig.TabIndex = 25;
            this.checkBox_PDOConfig.Text = "PDO Configuration";
            this.checkBox_PDOConfig.CheckStateChanged += new System.EventHandler(this.checkBox_PDOConfig_CheckStateChanged);
            // 
            // nctButton_AddPDOManually
            // 
            this.nctButton_AddPDOManually.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctButton_AddPDOManually.BorderRounded = true;
            this.nctButton_AddPDOManually.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Raised;
            this.nctButton_AddPDOManually.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.nctButton_AddPDOManually.CaptureFocus = true;
            this.nctButton_AddPDOManually.EnableBeepByDown = false;
            this.nctButton_AddPDOManually.EnableStay = false;
            this.nctButton_AddPDOManually.GlyphImage = null;
            this.nctButton_AddPDOManually.ImageChangeClick = true;
            this.nctButton_AddPDOManually.ImageChecked = false;
            this.nctButton_AddPDOManually.ImageFromTwoBitmap = false;
            this.nctButton_AddPDOManually.ImageMiddle = false;
            this.nctButton_AddPDOManually.ImageNextText = false;
            this.nctButton_AddPDOManually.ImageTransparent = false;
            this.nctButton_AddPDOManually.ImageZoomFit = false;
            this.nctButton_AddPDOManually.Inactiv = false;
            this.nctButton_AddPDOManually.InactivVisible = false;
            this.nctButton_AddPDOManually.Location = new System.Drawing.Point(472, 245);
            this.nctButton_AddPDOManually.Multiline = false;
            this.nctButton_AddPDOManually.Name = "nctButton_AddPDOManually";
            this.nctButton_AddPDOManually.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton_AddPDOManually.Size = new System.Drawing.Size(30, 30);
            this.nctButton_AddPDOManually.TabIndex = 26;
            this.nctButton_AddPDOManually.Text = "+";
            this.nctButton_AddPDOManually.VisibleFocus = true;
            this.nctButton_AddPDOManually.Click += new System.EventHandler(this.nctButton_AddPDOManually_Click);
            // 
            // nctButton_AddObjManually
            // 
            this.nctButton_AddObjManually.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctButton_AddObjManually.BorderRounded = true;
            this.nctButton_AddObjManually.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Raised;
            this.nctButton_AddObjManually.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.nctButton_AddObjManually.CaptureFocus = true;
            this.nctButton_AddObjManually.EnableBeepByDown = false;
            this.nctButton_AddObjManually.EnableStay = false;
            this.nctButton_AddObjManually.GlyphImage = null;
            this.nctButton_AddObjManually.ImageChangeClick = true;
            this.nctButton_AddObjManually.ImageChecked = false;
            this.nctButton_AddObjManually.ImageFromTwoBitmap = false;
            this.nctButton_AddObjManually.ImageMiddle = false;
            this.nctButton_AddObjManually.ImageNextText = false;
            this.nctButton_AddObjManually.ImageTransparent = false;
            this.nctButton_AddObjManually.ImageZoomFit = false;
            this.nctButton_AddObjManually.Inactiv = false;
            this.nctButton_AddObjManually.InactivVisible = false;
            this.nctButton_AddObjManually.Location = new System.Drawing.Point(472, 413);
            this.nctButton_AddObjManually.Multiline = false;
            this.nctButton_AddObjManually.Name = "nctButton_AddObjManually";
            this.nctButton_AddObjManually.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton_AddObjManually.Size = new System.Drawing.Size(30, 30);
            this.nctButton_AddObjManually.TabIndex = 27;
            this.nctButton_AddObjManually.Text = "+";
            this.nctButton_AddObjManually.VisibleFocus = true;
            this.nctButton_AddObjManually.Click += new System.EventHandler(this.nctButton_AddObjManually_Click);
            // 
            // checkBox_PDOMapping
            // 
            this.checkBox_PDOMapping.Location = new System.Drawing.Point(416, 158);
            this.checkBox_PDOMapping.Name = "checkBox_PDOMapping";
            this.checkBox_PDOMapping.Size = new System.Drawing.Size(151, 20);
            this.checkBox_PDOMapping.TabIndex = 25;
            this.checkBox_PDOMapping.Text = "PDO Configuration";
            this.checkBox_PDOMapping.CheckStateChanged += new System.EventHandler(this.checkBox_PDOConfig_CheckStateChanged);
            // 
            // dataListView_SyncManList
            // 
            this.dataListView_SyncManList.BackColor = System.Drawing.SystemColors.Window;
            this.dataListView_SyncManList.BackColorAlternating = System.Drawing.SystemColors.ControlLight;
            this.dataListView_SyncManList.BackgroundColor = System.Drawing.SystemColors.AppWorkspace;
            this.dataListView_SyncManList.CaptionBackColor = System.Drawing.SystemColors.ActiveCaption;
            this.dataListView_SyncManList.CaptionForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.dataListView_SyncManList.CaptionText = "";
            this.dataListView_SyncManList.CaptionTextUnit = "";
            this.dataListView_SyncManList.CaptionVisible = true;
            this.dataListView_SyncManList.CurrentRowIndex = -1;
            this.dataListView_SyncManList.DataSource = null;
            this.dataListView_SyncManList.DataSourceIDIndexToFixText = 0;
            this.dataListView_SyncManList.EnabledThickColumn = false;
            this.dataListView_SyncManList.EnabledThickFrame = false;
            this.dataListView_SyncManList.EnableRowGoto = false;
            this.dataListView_SyncManList.EnableVisibleAllItem = true;
            this.dataListView_SyncManList.EnterToNext = true;
            this.dataListView_SyncManList.Location = new System.Drawing.Point(3, 22);
            this.dataListView_SyncManList.Name = "dataListView_SyncManList";
            this.dataListView_SyncManList.ReadOnly = false;
            this.dataListView_SyncManList.RowGotoText = "";
            this.dataListView_SyncManList.RowHeadersCommon = 0;
            this.dataListView_SyncManList.RowHeadersImageVisible = false;
            this.dataListView_SyncManList.RowHeadersText = "";
            this.dataListView_SyncManList.RowHeadersTextMax = "";
            this.dataListView_SyncManList.RowHeadersVisible = true;
            this.dataListView_SyncManList.SearchNextNoLabel = false;
            this.dataListView_SyncManList.SelectFullRow = false;
            this.dataListView_SyncManList.SelectFullRowSameColor = false;
            this.dataListView_SyncManList.Size = new System.Drawing.Size(462, 108);
            this.dataListView_SyncManList.TabIndex = 28;
            this.dataListView_SyncManList.EventDoubleClick += new System.EventHandler(this.dataListView_SyncManList_EventDoubleClick);
            this.dataListView_SyncManList.CurrentCellChanged += new System.EventHandler(this.dataListView_SyncManList_CurrentCellChanged);
            // 
            // dataListView_PDOMapping
            // 
            this.dataListView_PDOMapping.BackColor = System.Drawing.SystemColors.Window;
            this.dataListView_PDOMapping.BackColorAlternating = System.Drawing.SystemColors.ControlLight;
            this.dataListView_PDOMapping.BackgroundColor = System.Drawing.SystemColors.AppWorkspace;
            this.dataListView_PDOMapping.CaptionBackColor = System.Drawing.SystemColors.ActiveCaption;
            this.dataListView_PDOMapping.CaptionForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.dataListView_PDOMapping.CaptionText = "";
            this.dataListView_PDOMapping.CaptionTextUnit = "";
            this.dataListView_PDOMapping.CaptionVisible = true;
            this.dataListView_PDOMapping.CurrentRowIndex = -1;
            this.dataListView_PDOMapping.DataSource = null;
            this.dataListView_PDOMapping.DataSourceIDIndexToFixText = 0;
            this.dataListView_PDOMapping.EnabledThickColumn = false;
            this.dataListView_PDOMapping.EnabledThickFrame = false;
            this.dataListView_PDOMapping.EnableRowGoto = false;
            this.dataListView_PDOMapping.EnableVisibleAllItem = true;
            this.dataListView_PDOMapping.EnterToNext = true;
            this.dataListView_PDOMapping.Location = new System.Drawing.Point(255, 356);
            this.dataListView_PDOMapping.Name = "dataListView_PDOMapping";
            this.dataListView_PDOMapping.ReadOnly = false;
            this.dataListView_PDOMapping.RowGotoText = "";
            this.dataListView_PDOMapping.RowHeadersCommon = 0;
            this.dataListView_PDOMapping.RowHeadersImageVisible = false;
            this.dataListView_PDOMapping.RowHeadersText = "";
            this.dataListView_PDOMapping.RowHeadersTextMax = "";
            this.dataListView_PDOMapping.RowHeadersVisible = true;
            this.dataListView_PDOMapping.SearchNextNoLabel = false;
            this.dataListView_PDOMapping.SelectFullRow = false;
            this.dataListView_PDOMapping.SelectFullRowSameColor = false;
            this.dataListView_PDOMapping.Size = new System.Drawing.Size(210, 140);
            this.dataListView_PDOMapping.TabIndex = 0;
            // 
            // nctButton_PDOUpload
            // 
            this.nctButton_PDOUpload.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctButton_PDOUpload.BorderRounded = true;
            this.nctButton_PDOUpload.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Raised;
            this.nctButton_PDOUpload.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.nctButton_PDOUpload.CaptureFocus = true;
            this.nctButton_PDOUpload.EnableBeepByDown = false;
            this.nctButton_PDOUpload.EnableStay = false;
            this.nctButton_PDOUpload.GlyphImage = null;
            this.nctButton_PDOUpload.ImageChangeClick = true;
            this.nctButton_PDOUpload.ImageChecked = false;
            this.nctButton_PDOUpload.ImageFromTwoBitmap = false;
            this.nctButton_PDOUpload.ImageMiddle = false;
            this.nctButton_PDOUpload.ImageNextText = false;
            this.nctButton_PDOUpload.ImageTransparent = false;
            this.nctButton_PDOUpload.ImageZoomFit = false;
            this.nctButton_PDOUpload.Inactiv = false;
            this.nctButton_PDOUpload.InactivVisible = false;
            this.nctButton_PDOUpload.Location = new System.Drawing.Point(3, 504);
            this.nctButton_PDOUpload.Multiline = false;
            this.nctButton_PDOUpload.Name = "nctButton_PDOUpload";
            this.nctButton_PDOUpload.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton_PDOUpload.Size = new System.Drawing.Size(145, 30);
            this.nctButton_PDOUpload.TabIndex = 29;
            this.nctButton_PDOUpload.Text = "PDO Upload";
            this.nctButton_PDOUpload.VisibleFocus = true;
            this.nctButton_PDOUpload.Click += new System.EventHandler(this.nctButton_PDOUpload_Click);
            // 
            // nctButton_PDODownload
            // 
            this.nctButton_PDODownload.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctButton_PDODownload.BorderRounded = true;
            this.nctButton_PDODownload.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Raised;
            this.nctButton_PDODownload.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.nctButton_PDODownload.CaptureFocus = true;
            this.nctButton_PDODownload.EnableBeepByDown = false;
            this.nctButton_PDODownload.EnableStay = false;
            this.nctButton_PDODownload.GlyphImage = null;
            this.nctButton_PDODownload.ImageChangeClick = true;
            this.nctButton_PDODownload.ImageChecked = false;
            this.nctButton_PDODownload.ImageFromTwoBitmap = false;
            this.nctButton_PDODownload.ImageMiddle = false;
            this.nctButton_PDODownload.ImageNextText = false;
            this.nctButton_PDODownload.ImageTransparent = false;
            this.nctButton_PDODownload.ImageZoomFit = false;
            this.nctButton_PDODownload.Inactiv = false;
            this.nctButton_PDODownload.InactivVisible = false;
            this.nctButton_PDODownload.Location = new System.Drawing.Point(154, 504);
            this.nctButton_PDODownload.Multiline = false;
            this.nctButton_PDODownload.Name = "nctButton_PDODownload";
            this.nctButton_PDODownload.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton_PDODownload.Size = new System.Drawing.Size(145, 30);
            this.nctButton_PDODownload.TabIndex = 30;
            this.nctButton_PDODownload.Text = "PDO Download";
            this.nctButton_PDODownload.VisibleFocus = true;
            this.nctButton_PDODownload.Click += new System.EventHandler(this.nctButton_PDODownload_Click);
            // 
            // nctPanel_AllPDOs
            // 
            this.nctPanel_AllPDOs.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctPanel_AllPDOs.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.Single;
            this.nctPanel_AllPDOs.Controls.Add(this.nctButton_HidePdoDetailsPanel);
            this.nctPanel_AllPDOs.Controls.Add(this.checkBox_PdoDetails);
            this.nctPanel_AllPDOs.Controls.Add(this.treeView_AllAvailablePDOs);
            this.nctPanel_AllPDOs.Controls.Add(this.nctLabel_AllAvailablePDOs);
            this.nctPanel_AllPDOs.Location = new System.Drawing.Point(50, 89);
            this.nctPanel_AllPDOs.Name = "nctPanel_AllPDOs";
            this.nctPanel_AllPDOs.Size = new System.Drawing.Size(373, 73);
            this.nctPanel_AllPDOs.TabIndex = 0;
            // 
            // nctButton_HidePdoDetailsPanel
            // 
            this.nctButton_HidePdoDetailsPanel.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.nctButton_HidePdoDetailsPanel.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctButton_HidePdoDetailsPanel.BorderRounded = true;
            this.nctButton_HidePdoDetailsPanel.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Raised;
            this.nctButton_HidePdoDetailsPanel.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.nctButton_HidePdoDetailsPanel.CaptureFocus = true;
            this.nctButton_HidePdoDetailsPanel.EnableBeepByDown = false;
            this.nctButton_HidePdoDetailsPanel.EnableStay = false;
            this.nctButton_HidePdoDetailsPanel.GlyphImage = null;
            this.nctButton_HidePdoDetailsPanel.ImageChangeClick = true;
            this.nctButton_HidePdoDetailsPanel.ImageChecked = false;
            this.nctButton_HidePdoDetailsPanel.ImageFromTwoBitmap = false;
            this.nctButton_HidePdoDetailsPanel.ImageMiddle = false;
            this.nctButton_HidePdoDetailsPanel.ImageNextText = false;
            this.nctButton_HidePdoDetailsPanel.ImageTransparent = false;
            this.nctButton_HidePdoDetailsPanel.ImageZoomFit = false;
            this.nctButton_HidePdoDetailsPanel.Inactiv = false;
            this.nctButton_HidePdoDetailsPanel.InactivVisible = false;
            this.nctButton_HidePdoDetailsPanel.Location = new System.Drawing.Point(290, 4);
            this.nctButton_HidePdoDetailsPanel.Multiline = false;
            this.nctButton_HidePdoDetailsPanel.Name = "nctButton_HidePdoDetailsPanel";
            this.nctButton_HidePdoDetailsPanel.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton_HidePdoDetailsPanel.Size = new System.Drawing.Size(75, 20);
            this.nctButton_HidePdoDetailsPanel.TabIndex = 35;
            this.nctButton_HidePdoDetailsPanel.Text = "Close";
            this.nctButton_HidePdoDetailsPanel.VisibleFocus = true;
            this.nctButton_HidePdoDetailsPanel.Click += new System.EventHandler(this.velretorButton_HidePdoDetailsPanel_Click);
            // 
            // checkBox_PdoDetails
            // 
            this.checkBox_PdoDetails.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.checkBox_PdoDetails.Location = new System.Drawing.Point(209, 4);
            this.checkBox_PdoDetails.Name = "checkBox_PdoDetails";
            this.checkBox_PdoDetails.Size = new System.Drawing.Size(76, 20);
            this.checkBox_PdoDetails.TabIndex = 34;
            this.checkBox_PdoDetails.Text = "Details";
            // 
            // treeView_AllAvailablePDOs
            // 
            this.treeView_AllAvailablePDOs.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.treeView_AllAvailablePDOs.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.treeView_AllAvailablePDOs.Location = new System.Drawing.Point(7, 27);
            this.treeView_AllAvailablePDOs.Name = "treeView_AllAvailablePDOs";
            this.treeView_AllAvailablePDOs.Size = new System.Drawing.Size(359, 39);
            this.treeView_AllAvailablePDOs.TabIndex = 33;
            // 
            // nctLabel_AllAvailablePDOs
            // 
            this.nctLabel_AllAvailablePDOs.AutoEllipsis = TelmeDor.VELRETORLabel.EllipsisFormat.None;
            this.nctLabel_AllAvailablePDOs.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabel_AllAvailablePDOs.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.nctLabel_AllAvailablePDOs.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.nctLabel_AllAvailablePDOs.Location = new System.Drawing.Point(6, 5);
            this.nctLabel_AllAvailablePDOs.MultiLine = false;
            this.nctLabel_AllAvailablePDOs.Name = "nctLabel_AllAvailablePDOs";
            this.nctLabel_AllAvailablePDOs.ScrollEnable = false;
            this.nctLabel_AllAvailablePDOs.Size = new System.Drawing.Size(197, 19);
            this.nctLabel_AllAvailablePDOs.TabIndex = 32;
            this.nctLabel_AllAvailablePDOs.Text = "All available PDOs from XML";
            this.nctLabel_AllAvailablePDOs.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabel_AllAvailablePDOs.TextImage = null;
            this.nctLabel_AllAvailablePDOs.TextMarquee = false;
            this.nctLabel_AllAvailablePDOs.VisibleAllText = true;
            // 
            // nctButton1
            // 
            this.nctButton1.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctButton1.BorderRounded = true;
            this.nctButton1.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Raised;
            this.nctButton1.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.nctButton1.CaptureFocus = true;
            this.nctButton1.EnableBeepByDown = false;
            this.nctButton1.EnableStay = false;
            this.nctButton1.GlyphImage = null;
            this.nctButton1.ImageChangeClick = true;
            this.nctButton1.ImageChecked = false;
            this.nctButton1.ImageFromTwoBitmap = false;
            this.nctButton1.ImageMiddle = false;
            this.nctButton1.ImageNextText = false;
            this.nctButton1.ImageTransparent = false;
            this.nctButton1.ImageZoomFit = false;
            this.nctButton1.Inactiv = false;
            this.nctButton1.InactivVisible = false;
            this.nctButton1.Location = new System.Drawing.Point(280, 4);
            this.nctButton1.Multiline = false;
            this.nctButton1.Name = "nctButton1";
            this.nctButton1.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton1.Size = new System.Drawing.Size(57, 20);
            this.nctButton1.TabIndex = 35;
            this.nctButton1.Text = "Close";
            this.nctButton1.VisibleFocus = true;
            // 
            // progressBar_PDOInfoUpload
            // 
            this.progressBar_PDOInfoUpload.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.progressBar_PDOInfoUpload.Location = new System.Drawing.Point(38, 261);
            this.progressBar_PDOInfoUpload.Name = "progressBar_PDOInfoUpload";
            this.progressBar_PDOInfoUpload.Size = new System.Drawing.Size(393, 23);
            this.progressBar_PDOInfoUpload.TabIndex = 31;
            // 
            // nctLabel_PdoInfoState
            // 
            this.nctLabel_PdoInfoState.AutoSize = true;
            this.nctLabel_PdoInfoState.Location = new System.Drawing.Point(4, 133);
            this.nctLabel_PdoInfoState.Name = "nctLabel_PdoInfoState";
            this.nctLabel_PdoInfoState.Size = new System.Drawing.Size(73, 13);
            this.nctLabel_PdoInfoState.TabIndex = 32;
            this.nctLabel_PdoInfoState.Text = "PDOInfoState";
            // 
            // PDOSettingsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.progressBar_PDOInfoUpload);
            this.Controls.Add(this.nctPanel_AllPDOs);
            this.Controls.Add(this.nctButton_PDODownload);
            this.Controls.Add(this.nctButton_PDOUpload);
            this.Controls.Add(this.dataListView_SyncManList);
            this.Controls.Add(this.nctButton_AddObjManually);
            this.Controls.Add(this.nctButton_AddPDOManually);
            this.Controls.Add(this.checkBox_PDOConfig);
            this.Controls.Add(this.checkBox_PDOAssign);
            this.Controls.Add(this.nctButton_ReadXmlDict);
            this.Controls.Add(this.nctButton_DownObj);
            this.Controls.Add(this.nctButton_UpObj);
            this.Controls.Add(this.nctButton_DownPDO);
            this.Controls.Add(this.nctButton_UpPDO);
            this.Controls.Add(this.nctButton_DelObj);
            this.Controls.Add(this.nctButton_AddObj);
            this.Controls.Add(this.nctLabel_ObjAvailable);
            this.Controls.Add(this.dataListView_ObjectsAvailable);
            this.Controls.Add(this.nctButton_DelPDO);
            this.Controls.Add(this.nctButton_AddPDO);
            this.Controls.Add(this.nctLabel_SelectedSM);
            this.Controls.Add(this.nctButton_PDOOverview);
            this.Controls.Add(this.nctLabel_PDOAvailable);
            this.Controls.Add(this.nctLabel_PDOAssignment);
            this.Controls.Add(this.dataListView_PDOAvailable);
            this.Controls.Add(this.nctLabel_PDOContent);
            this.Controls.Add(this.dataListView_PDOAssign);
            this.Controls.Add(this.dataListView_PDOContent);
            this.Controls.Add(this.nctLabel_PdoInfoState);
            this.Name = "PDOSettingsView";
            this.Size = new System.Drawing.Size(532, 544);
            this.nctPanel_AllPDOs.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    
        // The designer's fields (their declarations were missing).
        private TelmeDor.VELRETORLabel nctLabel_PDOContent;
        private TelmeDor.VELRETORLabel nctLabel_PDOAssignment;
        private TelmeDor.VELRETORLabel nctLabel_PDOAvailable;
        private TelmeDor.VELRETORButton nctButton_PDOOverview;
        private TelmeDor.VELRETORLabel nctLabel_SelectedSM;
        private TelmeDor.VELRETORButton nctButton_AddPDO;
        private TelmeDor.VELRETORButton nctButton_DelPDO;
        private TelmeDor.VELRETORLabel nctLabel_ObjAvailable;
        private TelmeDor.VELRETORButton nctButton_AddObj;
        private TelmeDor.VELRETORButton nctButton_DelObj;
        private TelmeDor.VELRETORButton nctButton_UpPDO;
        private TelmeDor.VELRETORButton nctButton_DownPDO;
        private TelmeDor.VELRETORButton nctButton_UpObj;
        private TelmeDor.VELRETORButton nctButton_DownObj;
        private TelmeDor.VELRETORButton nctButton_ReadXmlDict;
        private TelmeDor.VELRETORButton nctButton_AddPDOManually;
        private TelmeDor.VELRETORButton nctButton_AddObjManually;
        private TelmeDor.VELRETORButton nctButton_PDOUpload;
        private TelmeDor.VELRETORButton nctButton_PDODownload;
        private TelmeDor.VELRETORPanel nctPanel_AllPDOs;
        private TelmeDor.VELRETORButton nctButton_HidePdoDetailsPanel;
        private TelmeDor.VELRETORLabel nctLabel_AllAvailablePDOs;
        private TelmeDor.VELRETORButton nctButton1;
        private System.Windows.Forms.Label nctLabel_PdoInfoState;
    }
}
