namespace JALDERIO.ECAT
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using TelmeDor;
    using CalraDor;

    public partial class ConfigurationView : System.Windows.Forms.UserControl
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.configDataListView = new TelmeDor.DataListView();
            this.configProgressBar1 = new System.Windows.Forms.ProgressBar();
            this.velretorButton_AddToStartup = new TelmeDor.VELRETORButton();
            this.velretorButton1 = new TelmeDor.VELRETORButton();
            this.velretorButton2 = new TelmeDor.VELRETORButton();
            this.velretorButton3 = new TelmeDor.VELRETORButton();
            this.velretorButton4 = new TelmeDor.VELRETORButton();
            this.velretorButton5 = new TelmeDor.VELRETORButton();
            this.velretorSaveFileDialog1 = new CalraDor.FileDialogSaveNew(this.components);
            this.velretorOpenFileDialog1 = new CalraDor.FileDialogOpenNew(this.components);
            this.velretorButton_Export = new TelmeDor.VELRETORButton();
            this.velretorButton6 = new TelmeDor.VELRETORButton();
            this.velretorButton_Import = new TelmeDor.VELRETORButton();
            this.velretorButton7 = new TelmeDor.VELRETORButton();
            this.velretorButton8 = new TelmeDor.VELRETORButton();
            this.velretorLabel1 = new TelmeDor.VELRETORLabel();
            this.velretorLabel1_Teszt = new TelmeDor.VELRETORLabel();
            this.checkBox_AutoRefresh = new System.Windows.Forms.CheckBox();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.velretorLabel2 = new TelmeDor.VELRETORLabel();
            this.velretorButton_Advanced = new TelmeDor.VELRETORButton();
            this.velretorButton_ProcessData = new TelmeDor.VELRETORButton();
            this.velretorButton_SaveConfig = new TelmeDor.VELRETORButton();
            this.checkBox_refreshsetval = new System.Windows.Forms.CheckBox();
            this.checkBox_AutoRefreshsetval = new System.Windows.Forms.CheckBox();
            this.comboBox_Channel = new System.Windows.Forms.ComboBox();
            this.comboBox2 = new System.Windows.Forms.ComboBox();
            this.velretorLabel_FilteredList = new TelmeDor.VELRETORLabel();
            this.velretorButton_Identify = new TelmeDor.VELRETORButton();
            this.SuspendLayout();
            // 
            // configDataListView
            // 
            this.configDataListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.configDataListView.BackColor = System.Drawing.SystemColors.Window;
            this.configDataListView.BackColorAlternating = System.Drawing.SystemColors.ControlLight;
            this.configDataListView.BackgroundColor = System.Drawing.SystemColors.AppWorkspace;
            this.configDataListView.CaptionBackColor = System.Drawing.SystemColors.ActiveCaption;
            this.configDataListView.CaptionForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.configDataListView.CaptionText = "";
            this.configDataListView.CaptionTextUnit = "";
            this.configDataListView.CaptionVisible = true;
            this.configDataListView.CurrentRowIndex = -1;
            this.configDataListView.DataSource = null;
            this.configDataListView.DataSourceIDIndexToFixText = 0;
            this.configDataListView.EnableRowGoto = false;
            this.configDataListView.EnterToNext = true;
            this.configDataListView.Location = new System.Drawing.Point(3, 91);
            this.configDataListView.Name = "configDataListView";
            this.configDataListView.ReadOnly = false;
            this.configDataListView.RowGotoText = "";
            this.configDataListView.RowHeadersCommon = 0;
            this.configDataListView.RowHeadersImageVisible = false;
            this.configDataListView.RowHeadersText = "";
            this.configDataListView.RowHeadersTextMax = "";
            this.configDataListView.RowHeadersVisible = true;
            this.configDataListView.SearchNextNoLabel = false;
            this.configDataListView.SelectFullRow = false;
            this.configDataListView.Size = new System.Drawing.Size(742, 278);
            this.configDataListView.TabIndex = 0;
            this.configDataListView.Click += new System.EventHandler(this.configDataListView_Click);
            // 
            // configProgressBar1
            // 
            this.configProgressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.configProgressBar1.Location = new System.Drawing.Point(33, 189);
            this.configProgressBar1.Name = "configProgressBar1";
            this.configProgressBar1.Size = new System.Drawing.Size(680, 20);
            this.configProgressBar1.TabIndex = 57;
            this.configProgressBar1.Visible = false;
            // 
            // velretorButton_AddToStartup
            // 
            this.velretorButton_AddToStartup.BorderColor = System.Drawing.SystemColors.GrayText;
            this.velretorButton_AddToStartup.BorderRounded = true;
            this.velretorButton_AddToStartup.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Single;
            this.velretorButton_AddToStartup.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.velretorButton_AddToStartup.CaptureFocus = true;
            this.velretorButton_AddToStartup.EnableBeepByDown = false;
            this.velretorButton_AddToStartup.EnableStay = false;
            this.velretorButton_AddToStartup.GlyphImage = null;
            this.velretorButton_AddToStartup.ImageChangeClick = true;
            this.velretorButton_AddToStartup.ImageChecked = false;
            this.velretorButton_AddToStartup.ImageFromTwoBitmap = false;
            this.velretorButton_AddToStartup.ImageMiddle = false;
            this.velretorButton_AddToStartup.ImageNextText = false;
            this.velretorButton_AddToStartup.ImageTransparent = false;
            this.velretorButton_AddToStartup.ImageZoomFit = false;
            this.velretorButton_AddToStartup.Inactiv = false;
            this.velretorButton_AddToStartup.InactivVisible = false;
            this.velretorButton_AddToStartup.Location = new System.Drawing.Point(10, 1);
            this.velretorButton_AddToStartup.Multiline = false;
            this.velretorButton_AddToStartup.Name = "velretorButton_AddToStartup";
            this.velretorButton_AddToStartup.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.velretorButton_AddToStartup.Size = new System.Drawing.Size(110, 35);
            this.velretorButton_AddToStartup.TabIndex = 6;
            this.velretorButton_AddToStartup.Text = "Add to Startup";
            this.velretorButton_AddToStartup.VisibleFocus = true;
            this.velretorButton_AddToStartup.Click += new System.EventHandler(this.nctButton_AddToStartup_Click);
            // 
            // velretorButton1
            // 
            this.velretorButton1.BorderColor = System.Drawing.SystemColors.GrayText;
            this.velretorButton1.BorderRounded = true;
            this.velretorButton1.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Single;
            this.velretorButton1.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.velretorButton1.CaptureFocus = true;
            this.velretorButton1.EnableBeepByDown = false;
            this.velretorButton1.EnableStay = false;
            this.velretorButton1.GlyphImage = null;
            this.velretorButton1.ImageChangeClick = true;
            this.velretorButton1.ImageChecked = false;
            this.velretorButton1.ImageFromTwoBitmap = false;
            this.velretorButton1.ImageMiddle = false;
            this.velretorButton1.ImageNextText = false;
            this.velretorButton1.ImageTransparent = false;
            this.velretorButton1.ImageZoomFit = false;
            this.velretorButton1.Inactiv = false;
            this.velretorButton1.InactivVisible = false;
            this.velretorButton1.Location = new System.Drawing.Point(348, 4);
            this.velretorButton1.Multiline = false;
            this.velretorButton1.Name = "velretorButton1";
            this.velretorButton1.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.velretorButton1.Size = new System.Drawing.Size(111, 23);
            this.velretorButton1.TabIndex = 5;
            this.velretorButton1.Text = "velretorButton1";
            this.velretorButton1.VisibleFocus = true;
            // 
            // velretorButton2
            // 
            this.velretorButton2.BorderColor = System.Drawing.SystemColors.GrayText;
            this.velretorButton2.BorderRounded = true;
            this.velretorButton2.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Single;
            this.velretorButton2.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.velretorButton2.CaptureFocus = true;
            this.velretorButton2.EnableBeepByDown = false;
            this.velretorButton2.EnableStay = false;
            this.velretorButton2.GlyphImage = null;
            this.velretorButton2.ImageChangeClick = true;
            this.velretorButton2.ImageChecked = false;
            this.velretorButton2.ImageFromTwoBitmap = false;
            this.velretorButton2.ImageMiddle = false;
            this.velretorButton2.ImageNextText = false;
            this.velretorButton2.ImageTransparent = false;
            this.velretorButton2.ImageZoomFit = false;
            this.velretorButton2.Inactiv = false;
            this.velretorButton2.InactivVisible = false;
            this.velretorButton2.Location = new System.Drawing.Point(348, 33);
            this.velretorButton2.Multiline = false;
            this.velretorButton2.Name = "velretorButton2";
            this.velretorButton2.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.velretorButton2.Size = new System.Drawing.Size(111, 23);
            this.velretorButton2.TabIndex = 6;
            this.velretorButton2.Text = "velretorButton2";
            this.velretorButton2.VisibleFocus = true;
            // 
            // velretorButton3
            // 
            this.velretorButton3.BorderColor = System.Drawing.SystemColors.GrayText;
            this.velretorButton3.BorderRounded = true;
            this.velretorButton3.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Single;
            this.velretorButton3.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.velretorButton3.CaptureFocus = true;
            this.velretorButton3.EnableBeepByDown = false;
            this.velretorButton3.EnableStay = false;
            this.velretorButton3.GlyphImage = null;
            this.velretorButton3.ImageChangeClick = true;
            this.velretorButton3.ImageChecked = false;
            this.velretorButton3.ImageFromTwoBitmap = false;
            this.velretorButton3.ImageMiddle = false;
            this.velretorButton3.ImageNextText = false;
            this.velretorButton3.ImageTransparent = false;
            this.velretorButton3.ImageZoomFit = false;
            this.velretorButton3.Inactiv = false;
            this.velretorButton3.InactivVisible = false;
            this.velretorButton3.Location = new System.Drawing.Point(348, 63);
            this.velretorButton3.Multiline = false;
            this.velretorButton3.Name = "velretorButton3";
            this.velretorButton3.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.velretorButton3.Size = new System.Drawing.Size(111, 24);
            this.velretorButton3.TabIndex = 7;
            this.velretorButton3.Text = "velretorButton3";
            this.velretorButton3.VisibleFocus = true;
            // 
            // velretorButton4
            // 
            this.velretorButton4.BorderColor = System.Drawing.SystemColors.GrayText;
            this.velretorButton4.BorderRounded = true;
            this.velretorButton4.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Single;
            this.velretorButton4.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.velretorButton4.CaptureFocus = true;
            this.velretorButton4.EnableBeepByDown = false;
            this.velretorButton4.EnableStay = false;
            this.velretorButton4.GlyphImage = null;
            this.velretorButton4.ImageChangeClick = true;
            this.velretorButton4.ImageChecked = false;
            this.velretorButton4.ImageFromTwoBitmap = false;
            this.velretorButton4.ImageMiddle = false;
            this.velretorButton4.ImageNextText = false;
            this.velretorButton4.ImageTransparent = false;
            this.velretorButton4.ImageZoomFit = false;
            this.velretorButton4.Inactiv = false;
            this.velretorButton4.InactivVisible = false;
            this.velretorButton4.Location = new System.Drawing.Point(347, 46);
            this.velretorButton4.Multiline = false;
            this.velretorButton4.Name = "velretorButton4";
            this.velretorButton4.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.velretorButton4.Size = new System.Drawing.Size(112, 23);
            this.velretorButton4.TabIndex = 9;
            this.velretorButton4.Text = "velretorButton4";
            this.velretorButton4.VisibleFocus = true;
            // 
            // velretorButton5
            // 
            this.velretorButton5.BorderColor = System.Drawing.SystemColors.GrayText;
            this.velretorButton5.BorderRounded = true;
            this.velretorButton5.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Single;
            this.velretorButton5.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.velretorButton5.CaptureFocus = true;
            this.velretorButton5.EnableBeepByDown = false;
            this.velretorButton5.EnableStay = false;
            this.velretorButton5.GlyphImage = null;
            this.velretorButton5.ImageChangeClick = true;
            this.velretorButton5.ImageChecked = false;
            this.velretorButton5.ImageFromTwoBitmap = false;
            this.velretorButton5.ImageMiddle = false;
            this.velretorButton5.ImageNextText = false;
            this.velretorButton5.ImageTransparent = false;
            this.velretorButton5.ImageZoomFit = false;
            this.velretorButton5.Inactiv = false;
            this.velretorButton5.InactivVisible = false;
            this.velretorButton5.Location = new System.Drawing.Point(480, 46);
            this.velretorButton5.Multiline = false;
            this.velretorButton5.Name = "velretorButton5";
            this.velretorButton5.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.velretorButton5.Size = new System.Drawing.Size(111, 23);
            this.velretorButton5.TabIndex = 10;
            this.velretorButton5.Text = "velretorButton5";
            this.velretorButton5.VisibleFocus = true;
            // 
            // velretorSaveFileDialog1
            // 
            this.velretorSaveFileDialog1.FileName = "";
            this.velretorSaveFileDialog1.Filter = "";
            this.velretorSaveFileDialog1.FilterIndex = 0;
            this.velretorSaveFileDialog1.InitialDirectory = "";
            // 
            // velretorOpenFileDialog1
            // 
            this.velretorOpenFileDialog1.FileName = "";
            this.velretorOpenFileDialog1.Filter = "";
            this.velretorOpenFileDialog1.FilterIndex = 0;
            this.velretorOpenFileDialog1.InitialDirectory = "";
            // 
            // velretorButton_Export
            // 
            this.velretorButton_Export.BorderColor = System.Drawing.SystemColors.GrayText;
            this.velretorButton_Export.BorderRounded = true;
            this.velretorButton_Export.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Single;
            this.velretorButton_Export.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.velretorButton_Export.CaptureFocus = true;
            this.velretorButton_Export.EnableBeepByDown = false;
            this.velretorButton_Export.EnableStay = false;
            this.velretorButton_Export.GlyphImage = null;
            this.velretorButton_Export.ImageChangeClick = true;
            this.velretorButton_Export.ImageChecked = false;
            this.velretorButton_Export.ImageFromTwoBitmap = false;
            this.velretorButton_Export.ImageMiddle = false;
            this.velretorButton_Export.ImageNextText = false;
            this.velretorButton_Export.ImageTransparent = false;
            this.velretorButton_Export.ImageZoomFit = false;
            this.velretorButton_Export.Inactiv = false;
            this.velretorButton_Export.InactivVisible = false;
            this.velretorButton_Export.Location = new System.Drawing.Point(128, 44);
            this.velretorButton_Export.Multiline = false;
            this.velretorButton_Export.Name = "velretorButton_Export";
            this.velretorButton_Export.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.velretorButton_Export.Size = new System.Drawing.Size(110, 35);
            this.velretorButton_Export.TabIndex = 16;
            this.velretorButton_Export.Text = "Export";
            this.velretorButton_Export.VisibleFocus = true;
            this.velretorButton_Export.Click += new System.EventHandler(this.velretorButton_Export_Click);
            // 
            // velretorButton6
            // 
            this.velretorButton6.BorderColor = System.Drawing.SystemColors.GrayText;
            this.velretorButton6.BorderRounded = true;
            this.velretorButton6.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Single;
            this.velretorButton6.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.velretorButton6.CaptureFocus = true;
            this.velretorButton6.EnableBeepByDown = false;
            this.velretorButton6.EnableStay = false;
            this.velretorButton6.GlyphImage = null;
            this.velretorButton6.ImageChangeClick = true;
            this.velretorButton6.ImageChecked = false;
            this.velretorButton6.ImageFromTwoBitmap = false;
            this.velretorButton6.ImageMiddle = false;
            this.velretorButton6.ImageNextText = false;
            this.velretorButton6.ImageTransparent = false;
            this.velretorButton6.ImageZoomFit = false;
            this.velretorButton6.Inactiv = false;
            this.velretorButton6.InactivVisible = false;
            this.velretorButton6.Location = new System.Drawing.Point(347, 78);
            this.velretorButton6.Multiline = false;
            this.velretorButton6.Name = "velretorButton6";
            this.velretorButton6.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.velretorButton6.Size = new System.Drawing.Size(111, 23);
            this.velretorButton6.TabIndex = 16;
            this.velretorButton6.Text = "velretorButton6";
            this.velretorButton6.VisibleFocus = true;
            // 
            // velretorButton_Import
            // 
            this.velretorButton_Import.BorderColor = System.Drawing.SystemColors.GrayText;
            this.velretorButton_Import.BorderRounded = true;
            this.velretorButton_Import.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Single;
            this.velretorButton_Import.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.velretorButton_Import.CaptureFocus = true;
            this.velretorButton_Import.EnableBeepByDown = false;
            this.velretorButton_Import.EnableStay = false;
            this.velretorButton_Import.GlyphImage = null;
            this.velretorButton_Import.ImageChangeClick = true;
            this.velretorButton_Import.ImageChecked = false;
            this.velretorButton_Import.ImageFromTwoBitmap = false;
            this.velretorButton_Import.ImageMiddle = false;
            this.velretorButton_Import.ImageNextText = false;
            this.velretorButton_Import.ImageTransparent = false;
            this.velretorButton_Import.ImageZoomFit = false;
            this.velretorButton_Import.Inactiv = false;
            this.velretorButton_Import.InactivVisible = false;
            this.velretorButton_Import.Location = new System.Drawing.Point(128, 1);
            this.velretorButton_Import.Multiline = false;
            this.velretorButton_Import.Name = "velretorButton_Import";
            this.velretorButton_Import.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.velretorButton_Import.Size = new System.Drawing.Size(110, 35);
            this.velretorButton_Import.TabIndex = 18;
            this.velretorButton_Import.Text = "Import";
            this.velretorButton_Import.VisibleFocus = true;
            this.velretorButton_Import.Click += new System.EventHandler(this.velretorButton_Import_Click);
            // 
            // velretorButton7
            // 
            this.velretorButton7.BorderColor = System.Drawing.SystemColors.GrayText;
            this.velretorButton7.BorderRounded = true;
            this.velretorButton7.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Single;
            this.velretorButton7.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.velretorButton7.CaptureFocus = true;
            this.velretorButton7.EnableBeepByDown = false;
            this.velretorButton7.EnableStay = false;
            this.velretorButton7.GlyphImage = null;
            this.velretorButton7.ImageChangeClick = true;
            this.velretorButton7.ImageChecked = false;
            this.velretorButton7.ImageFromTwoBitmap = false;
            this.velretorButton7.ImageMiddle = false;
            this.velretorButton7.ImageNextText = false;
            this.velretorButton7.ImageTransparent = false;
            this.velretorButton7.ImageZoomFit = false;
            this.velretorButton7.Inactiv = false;
            this.velretorButton7.InactivVisible = false;
            this.velretorButton7.Location = new System.Drawing.Point(347, 78);
            this.velretorButton7.Multiline = false;
            this.velretorButton7.Name = "velretorButton7";
            this.velretorButton7.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.velretorButton7.Size = new System.Drawing.Size(111, 23);
            this.velretorButton7.TabIndex = 16;
            this.velretorButton7.Text = "velretorButton7";
            this.velretorButton7.VisibleFocus = true;
            // 
            // velretorButton8
            // 
            this.velretorButton8.BorderColor = System.Drawing.SystemColors.GrayText;
            this.velretorButton8.BorderRounded = true;
            this.velretorButton8.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Single;
            this.velretorButton8.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.velretorButton8.CaptureFocus = true;
            this.velretorButton8.EnableBeepByDown = false;
            this.velretorButton8.EnableStay = false;
            this.velretorButton8.GlyphImage = null;
            this.velretorButton8.ImageChangeClick = true;
            this.velretorButton8.ImageChecked = false;
            this.velretorButton8.ImageFromTwoBitmap = false;
            this.velretorButton8.ImageMiddle = false;
            this.velretorButton8.ImageNextText = false;
            this.velretorButton8.ImageTransparent = false;
            this.velretorButton8.ImageZoomFit = false;
            this.velretorButton8.Inactiv = false;
            this.velretorButton8.InactivVisible = false;
            this.velretorButton8.Location = new System.Drawing.Point(480, 78);
            this.velretorButton8.Multiline = false;
            this.velretorButton8.Name = "velretorButton8";
            this.velretorButton8.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.velretorButton8.Size = new System.Drawing.Size(111, 23);
            this.velretorButton8.TabIndex = 18;
            this.velretorButton8.Text = "velretorButton8";
            this.velretorButton8.VisibleFocus = true;
            // 
            // velretorLabel1
            // 
            this.velretorLabel1.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.velretorLabel1.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.velretorLabel1.Location = new System.Drawing.Point(478, 25);
            this.velretorLabel1.MultiLine = false;
            this.velretorLabel1.Name = "velretorLabel1";
            this.velretorLabel1.ScrollEnable = false;
            this.velretorLabel1.Size = new System.Drawing.Size(78, 23);
            this.velretorLabel1.TabIndex = 22;
            this.velretorLabel1.Text = "velretorLabel1";
            this.velretorLabel1.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleCenter;
            this.velretorLabel1.TextImage = null;
            this.velretorLabel1.TextMarquee = false;
            this.velretorLabel1.VisibleAllText = true;
            // 
            // velretorLabel1_Teszt
            // 
            this.velretorLabel1_Teszt.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.velretorLabel1_Teszt.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.velretorLabel1_Teszt.Location = new System.Drawing.Point(0, 0);
            this.velretorLabel1_Teszt.MultiLine = false;
            this.velretorLabel1_Teszt.Name = "velretorLabel1_Teszt";
            this.velretorLabel1_Teszt.ScrollEnable = false;
            this.velretorLabel1_Teszt.Size = new System.Drawing.Size(200, 200);
            this.velretorLabel1_Teszt.TabIndex = 0;
            this.velretorLabel1_Teszt.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleCenter;
            this.velretorLabel1_Teszt.TextImage = null;
            this.velretorLabel1_Teszt.TextMarquee = false;
            this.velretorLabel1_Teszt.VisibleAllText = true;
            // 
            // checkBox_AutoRefresh
            // 
            this.checkBox_AutoRefresh.Location = new System.Drawing.Point(260, 9);
            this.checkBox_AutoRefresh.Name = "checkBox_AutoRefresh";
            this.checkBox_AutoRefresh.Size = new System.Drawing.Size(151, 20);
            this.checkBox_AutoRefresh.TabIndex = 35;
            this.checkBox_AutoRefresh.Text = "Auto Refresh";
            this.checkBox_AutoRefresh.CheckStateChanged += new System.EventHandler(this.checkBox_refreshsetval_CheckStateChanged);
            // 
            // comboBox1
            // 
            this.comboBox1.Location = new System.Drawing.Point(277, 92);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(85, 21);
            this.comboBox1.TabIndex = 45;
            // 
            // velretorLabel2
            // 
            this.velretorLabel2.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.velretorLabel2.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.velretorLabel2.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold);
            this.velretorLabel2.Location = new System.Drawing.Point(581, 51);
            this.velretorLabel2.MultiLine = false;
            this.velretorLabel2.Name = "velretorLabel2";
            this.velretorLabel2.ScrollEnable = false;
            this.velretorLabel2.Size = new System.Drawing.Size(21, 21);
            this.velretorLabel2.TabIndex = 48;
            this.velretorLabel2.Text = ">>";
            this.velretorLabel2.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleCenter;
            this.velretorLabel2.TextImage = null;
            this.velretorLabel2.TextMarquee = false;
            this.velretorLabel2.VisibleAllText = true;
            // 
            // velretorButton_Advanced
            // 
            this.velretorButton_Advanced.BorderColor = System.Drawing.SystemColors.GrayText;
            this.velretorButton_Advanced.BorderRounded = true;
            this.velretorButton_Advanced.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Single;
            this.velretorButton_Advanced.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.velretorButton_Advanced.CaptureFocus = true;
            this.velretorButton_Advanced.EnableBeepByDown = false;
            this.velretorButton_Advanced.EnableStay = false;
            this.velretorButton_Advanced.GlyphImage = null;
            this.velretorButton_Advanced.ImageChangeClick = true;
            this.velretorButton_Advanced.ImageChecked = false;
            this.velretorButton_Advanced.ImageFromTwoBitmap = false;
            this.velretorButton_Advanced.ImageMiddle = false;
            this.velretorButton_Advanced.ImageNextText = false;
            this.velretorButton_Advanced.ImageTransparent = false;
            this.velretorButton_Advanced.ImageZoomFit = false;
            this.velretorButton_Advanced.Inactiv = false;
            this.velretorButton_Advanced.InactivVisible = false;
            this.velretorButton_Advanced.Location = new System.Drawing.Point(10, 44);
            this.velretorButton_Advanced.Multiline = false;
            this.velretorButton_Advanced.Name = "velretorButton_Advanced";
            this.velretorButton_Advanced.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.velretorButton_Advanced.Size = new System.Drawing.Size(110, 35);
            this.velretorButton_Advanced.TabIndex = 50;
            this.velretorButton_Advanced.Text = "Advanced";
            this.velretorButton_Advanced.VisibleFocus = true;
            this.velretorButton_Advanced.Click += new System.EventHandler(this.velretorButton_Advanced_Click);
            // 
            // velretorButton_ProcessData
            // 
            this.velretorButton_ProcessData.BorderColor = System.Drawing.SystemColors.GrayText;
            this.velretorButton_ProcessData.BorderRounded = true;
            this.velretorButton_ProcessData.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Single;
            this.velretorButton_ProcessData.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.velretorButton_ProcessData.CaptureFocus = true;
            this.velretorButton_ProcessData.EnableBeepByDown = false;
            this.velretorButton_ProcessData.EnableStay = false;
            this.velretorButton_ProcessData.GlyphImage = null;
            this.velretorButton_ProcessData.ImageChangeClick = true;
            this.velretorButton_ProcessData.ImageChecked = false;
            this.velretorButton_ProcessData.ImageFromTwoBitmap = false;
            this.velretorButton_ProcessData.ImageMiddle = false;
            this.velretorButton_ProcessData.ImageNextText = false;
            this.velretorButton_ProcessData.ImageTransparent = false;
            this.velretorButton_ProcessData.ImageZoomFit = false;
            this.velretorButton_ProcessData.Inactiv = false;
            this.velretorButton_ProcessData.InactivVisible = false;
            this.velretorButton_ProcessData.Location = new System.Drawing.Point(187, 46);
            this.velretorButton_ProcessData.Multiline = false;
            this.velretorButton_ProcessData.Name = "velretorButton_ProcessData";
            this.velretorButton_ProcessData.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.velretorButton_ProcessData.Size = new System.Drawing.Size(93, 30);
            this.velretorButton_ProcessData.TabIndex = 50;
            this.velretorButton_ProcessData.Text = "Advanced";
            this.velretorButton_ProcessData.VisibleFocus = true;
            this.velretorButton_ProcessData.Click += new System.EventHandler(this.velretorButton_Advanced_Click);
            // 
            // velretorButton_SaveConfig
            // 
            this.velretorButton_SaveConfig.BorderColor = System.Drawing.SystemColors.GrayText;
            this.velretorButton_SaveConfig.BorderRounded = true;
            this.velretorButton_SaveConfig.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Single;
            this.velretorButton_SaveConfig.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.velretorButton_SaveConfig.CaptureFocus = true;
            this.velretorButton_SaveConfig.EnableBeepByDown = false;
            this.velretorButton_SaveConfig.EnableStay = false;
            this.velretorButton_SaveConfig.GlyphImage = null;
            this.velretorButton_SaveConfig.ImageChangeClick = true;
            this.velretorButton_SaveConfig.ImageChecked = false;
            this.velretorButton_SaveConfig.ImageFromTwoBitmap = false;
            this.velretorButton_SaveConfig.ImageMiddle = false;
            this.velretorButton_SaveConfig.ImageNextText = false;
            this.velretorButton_SaveConfig.ImageTransparent = false;
            this.velretorButton_SaveConfig.ImageZoomFit = false;
            this.velretorButton_SaveConfig.Inactiv = false;
            this.velretorButton_SaveConfig.InactivVisible = false;
            this.velretorButton_SaveConfig.Location = new System.Drawing.Point(187, 5);
            this.velretorButton_SaveConfig.Multiline = false;
            this.velretorButton_SaveConfig.Name = "velretorButton_SaveConfig";
            this.velretorButton_SaveConfig.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.velretorButton_SaveConfig.Size = new System.Drawing.Size(93, 30);
            this.velretorButton_SaveConfig.TabIndex = 6;
            this.velretorButton_SaveConfig.Text = "Save Params";
            this.velretorButton_SaveConfig.VisibleFocus = true;
            this.velretorButton_SaveConfig.Click += new System.EventHandler(this.nctButton_AddToStartup_Click);
            // 
            // checkBox_refreshsetval
            // 
            this.checkBox_refreshsetval.Location = new System.Drawing.Point(15, 63);
            this.checkBox_refreshsetval.Name = "checkBox_refreshsetval";
            this.checkBox_refreshsetval.Size = new System.Drawing.Size(156, 20);
            this.checkBox_refreshsetval.TabIndex = 35;
            this.checkBox_refreshsetval.Text = "Auto Refresh";
            this.checkBox_refreshsetval.CheckStateChanged += new System.EventHandler(this.checkBox_refreshsetval_CheckStateChanged);
            // 
            // checkBox_AutoRefreshsetval
            // 
            this.checkBox_AutoRefreshsetval.Location = new System.Drawing.Point(15, 63);
            this.checkBox_AutoRefreshsetval.Name = "checkBox_AutoRefreshsetval";
            this.checkBox_AutoRefreshsetval.Size = new System.Drawing.Size(156, 20);
            this.checkBox_AutoRefreshsetval.TabIndex = 35;
            this.checkBox_AutoRefreshsetval.Text = "Auto Refresh";
            this.checkBox_AutoRefreshsetval.CheckStateChanged += new System.EventHandler(this.checkBox_refreshsetval_CheckStateChanged);
            // 
            // comboBox_Channel
            // 
            this.comboBox_Channel.Location = new System.Drawing.Point(376, 51);
            this.comboBox_Channel.Name = "comboBox_Channel";
            this.comboBox_Channel.Size = new System.Drawing.Size(113, 21);
            this.comboBox_Channel.TabIndex = 54;
            this.comboBox_Channel.SelectedIndexChanged += new System.EventHandler(this.comboBox_Channel_SelectedIndexChanged);
            // 
            // comboBox2
            // 
            this.comboBox2.Location = new System.Drawing.Point(255, 51);
            this.comboBox2.Name = "comboBox2";
            this.comboBox2.Size = new System.Drawing.Size(145, 21);
            this.comboBox2.TabIndex = 54;
            // 
            // velretorLabel_FilteredList
            // 
            this.velretorLabel_FilteredList.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.velretorLabel_FilteredList.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.velretorLabel_FilteredList.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.velretorLabel_FilteredList.Location = new System.Drawing.Point(377, 2);
            this.velretorLabel_FilteredList.MultiLine = false;
            this.velretorLabel_FilteredList.Name = "velretorLabel_FilteredList";
            this.velretorLabel_FilteredList.ScrollEnable = false;
            this.velretorLabel_FilteredList.Size = new System.Drawing.Size(333, 28);
            this.velretorLabel_FilteredList.TabIndex = 56;
            this.velretorLabel_FilteredList.Text = "Megjelenített paraméter lista szűrt!";
            this.velretorLabel_FilteredList.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleRight;
            this.velretorLabel_FilteredList.TextImage = null;
            this.velretorLabel_FilteredList.TextMarquee = false;
            this.velretorLabel_FilteredList.VisibleAllText = true;
            // 
            // velretorButton_Identify
            // 
            this.velretorButton_Identify.BorderColor = System.Drawing.SystemColors.GrayText;
            this.velretorButton_Identify.BorderRounded = true;
            this.velretorButton_Identify.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Single;
            this.velretorButton_Identify.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.velretorButton_Identify.CaptureFocus = true;
            this.velretorButton_Identify.EnableBeepByDown = false;
            this.velretorButton_Identify.EnableStay = false;
            this.velretorButton_Identify.GlyphImage = null;
            this.velretorButton_Identify.ImageChangeClick = true;
            this.velretorButton_Identify.ImageChecked = false;
            this.velretorButton_Identify.ImageFromTwoBitmap = false;
            this.velretorButton_Identify.ImageMiddle = false;
            this.velretorButton_Identify.ImageNextText = false;
            this.velretorButton_Identify.ImageTransparent = false;
            this.velretorButton_Identify.ImageZoomFit = false;
            this.velretorButton_Identify.Inactiv = false;
            this.velretorButton_Identify.InactivVisible = false;
            this.velretorButton_Identify.Location = new System.Drawing.Point(245, 44);
            this.velretorButton_Identify.Multiline = false;
            this.velretorButton_Identify.Name = "velretorButton_Identify";
            this.velretorButton_Identify.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.velretorButton_Identify.Size = new System.Drawing.Size(110, 35);
            this.velretorButton_Identify.TabIndex = 58;
            this.velretorButton_Identify.Text = "Identify";
            this.velretorButton_Identify.VisibleFocus = true;
            this.velretorButton_Identify.Click += new System.EventHandler(this.nctButton_Identify_Click);
            // 
            // ConfigurationView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.configProgressBar1);
            this.Controls.Add(this.velretorButton_Identify);
            this.Controls.Add(this.velretorLabel_FilteredList);
            this.Controls.Add(this.comboBox_Channel);
            this.Controls.Add(this.velretorButton_Advanced);
            this.Controls.Add(this.checkBox_AutoRefresh);
            this.Controls.Add(this.velretorButton_Import);
            this.Controls.Add(this.velretorButton_Export);
            this.Controls.Add(this.velretorButton_AddToStartup);
            this.Controls.Add(this.configDataListView);
            this.Name = "ConfigurationView";
            this.Size = new System.Drawing.Size(748, 372);
            this.ResumeLayout(false);

        }
    
        // The designer's fields (their declarations were missing).
        private TelmeDor.VELRETORButton velretorButton_AddToStartup;
        private TelmeDor.VELRETORButton velretorButton1;
        private TelmeDor.VELRETORButton velretorButton2;
        private TelmeDor.VELRETORButton velretorButton3;
        private TelmeDor.VELRETORButton velretorButton4;
        private TelmeDor.VELRETORButton velretorButton5;
        private CalraDor.FileDialogSaveNew velretorSaveFileDialog1;
        private CalraDor.FileDialogOpenNew velretorOpenFileDialog1;
        private TelmeDor.VELRETORButton velretorButton_Export;
        private TelmeDor.VELRETORButton velretorButton6;
        private TelmeDor.VELRETORButton velretorButton_Import;
        private TelmeDor.VELRETORButton velretorButton7;
        private TelmeDor.VELRETORButton velretorButton8;
        private TelmeDor.VELRETORLabel velretorLabel1;
        private TelmeDor.VELRETORLabel velretorLabel1_Teszt;
        private TelmeDor.VELRETORLabel velretorLabel2;
        private TelmeDor.VELRETORButton velretorButton_Advanced;
        private TelmeDor.VELRETORButton velretorButton_ProcessData;
        private TelmeDor.VELRETORButton velretorButton_SaveConfig;
        private TelmeDor.VELRETORLabel velretorLabel_FilteredList;
        private TelmeDor.VELRETORButton velretorButton_Identify;
    }
}
