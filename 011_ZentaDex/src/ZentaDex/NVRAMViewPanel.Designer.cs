namespace ZentaDex
{
    partial class NVRAMViewPanel
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btn_NVRead = new System.Windows.Forms.Button();
            this.btn_NVWrite = new System.Windows.Forms.Button();
            this.cb_NVRAM = new TelmeDor.VELRETORComboBox();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.labelArrayIndex = new System.Windows.Forms.Label();
            this.labelStartIndex = new System.Windows.Forms.Label();
            this.labelNumbOfData = new System.Windows.Forms.Label();
            this.label_NVStatus2 = new TelmeDor.VELRETORLabel();
            this.label_NVStatus1 = new TelmeDor.VELRETORLabel();
            this.tbArrayIndex = new TelmeDor.NumericTextBox();
            this.tbStartIndex = new TelmeDor.NumericTextBox();
            this.tbNumbOfData = new TelmeDor.NumericTextBox();
            this.dataListView1 = new TelmeDor.DataListView();
            this.btnExport = new System.Windows.Forms.Button();
            this.btnImportSelected = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btn_NVRead
            // 
            this.btn_NVRead.Location = new System.Drawing.Point(14, 126);
            this.btn_NVRead.Name = "btn_NVRead";
            this.btn_NVRead.Size = new System.Drawing.Size(90, 26);
            this.btn_NVRead.TabIndex = 8;
            this.btn_NVRead.Text = "Read";
            this.btn_NVRead.Click += new System.EventHandler(this.btn_NVRead_Click);
            // 
            // btn_NVWrite
            // 
            this.btn_NVWrite.Location = new System.Drawing.Point(128, 126);
            this.btn_NVWrite.Name = "btn_NVWrite";
            this.btn_NVWrite.Size = new System.Drawing.Size(90, 26);
            this.btn_NVWrite.TabIndex = 9;
            this.btn_NVWrite.Text = "Write";
            this.btn_NVWrite.Click += new System.EventHandler(this.btn_NVWrite_Click);
            // 
            // cb_NVRAM
            // 
            this.cb_NVRAM.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cb_NVRAM.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_NVRAM.IntegralHeight = false;
            this.cb_NVRAM.ItemHeight = 30;
            this.cb_NVRAM.Location = new System.Drawing.Point(14, 10);
            this.cb_NVRAM.Margin = new System.Windows.Forms.Padding(2);
            this.cb_NVRAM.MaxDropDownItems = 7;
            this.cb_NVRAM.Name = "cb_NVRAM";
            this.cb_NVRAM.Size = new System.Drawing.Size(204, 38);
            this.cb_NVRAM.TabIndex = 12;
            this.cb_NVRAM.SelectedIndexChanged += new System.EventHandler(this.cb_NVRAM_SelectedIndexChanged);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // labelArrayIndex
            // 
            this.labelArrayIndex.Location = new System.Drawing.Point(14, 52);
            this.labelArrayIndex.Name = "labelArrayIndex";
            this.labelArrayIndex.Size = new System.Drawing.Size(135, 20);
            this.labelArrayIndex.TabIndex = 20;
            this.labelArrayIndex.Text = "Array index:";
            // 
            // labelStartIndex
            // 
            this.labelStartIndex.Location = new System.Drawing.Point(14, 76);
            this.labelStartIndex.Name = "labelStartIndex";
            this.labelStartIndex.Size = new System.Drawing.Size(135, 20);
            this.labelStartIndex.TabIndex = 19;
            this.labelStartIndex.Text = "Start index:";
            // 
            // labelNumbOfData
            // 
            this.labelNumbOfData.Location = new System.Drawing.Point(14, 102);
            this.labelNumbOfData.Name = "labelNumbOfData";
            this.labelNumbOfData.Size = new System.Drawing.Size(135, 20);
            this.labelNumbOfData.TabIndex = 18;
            this.labelNumbOfData.Text = "Numb of data:";
            // 
            // label_NVStatus2
            // 
            this.label_NVStatus2.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.label_NVStatus2.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.label_NVStatus2.Location = new System.Drawing.Point(14, 246);
            this.label_NVStatus2.MultiLine = true;
            this.label_NVStatus2.Name = "label_NVStatus2";
            this.label_NVStatus2.ScrollEnable = false;
            this.label_NVStatus2.Size = new System.Drawing.Size(229, 57);
            this.label_NVStatus2.TabIndex = 15;
            this.label_NVStatus2.Text = "velretorLabel2";
            this.label_NVStatus2.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.label_NVStatus2.TextImage = null;
            this.label_NVStatus2.TextMarquee = false;
            this.label_NVStatus2.VisibleAllText = true;
            // 
            // label_NVStatus1
            // 
            this.label_NVStatus1.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.label_NVStatus1.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.label_NVStatus1.Location = new System.Drawing.Point(14, 188);
            this.label_NVStatus1.MultiLine = true;
            this.label_NVStatus1.Name = "label_NVStatus1";
            this.label_NVStatus1.ScrollEnable = false;
            this.label_NVStatus1.Size = new System.Drawing.Size(229, 56);
            this.label_NVStatus1.TabIndex = 14;
            this.label_NVStatus1.Text = "Status1";
            this.label_NVStatus1.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.label_NVStatus1.TextImage = null;
            this.label_NVStatus1.TextMarquee = false;
            this.label_NVStatus1.VisibleAllText = true;
            // 
            // tbArrayIndex
            // 
            this.tbArrayIndex.AllEnabled = false;
            this.tbArrayIndex.Location = new System.Drawing.Point(168, 50);
            this.tbArrayIndex.MaxLength = 2;
            this.tbArrayIndex.Name = "tbArrayIndex";
            this.tbArrayIndex.Size = new System.Drawing.Size(50, 20);
            this.tbArrayIndex.TabIndex = 16;
            this.tbArrayIndex.VisibleDecimal = true;
            this.tbArrayIndex.VisibleHashMark = false;
            this.tbArrayIndex.VisibleIncrement = false;
            this.tbArrayIndex.VisibleNegative = true;
            // 
            // tbStartIndex
            // 
            this.tbStartIndex.AllEnabled = false;
            this.tbStartIndex.Location = new System.Drawing.Point(168, 74);
            this.tbStartIndex.MaxLength = 5;
            this.tbStartIndex.Name = "tbStartIndex";
            this.tbStartIndex.Size = new System.Drawing.Size(50, 20);
            this.tbStartIndex.TabIndex = 10;
            this.tbStartIndex.VisibleDecimal = true;
            this.tbStartIndex.VisibleHashMark = false;
            this.tbStartIndex.VisibleIncrement = false;
            this.tbStartIndex.VisibleNegative = true;
            // 
            // tbNumbOfData
            // 
            this.tbNumbOfData.AllEnabled = false;
            this.tbNumbOfData.Location = new System.Drawing.Point(168, 100);
            this.tbNumbOfData.MaxLength = 5;
            this.tbNumbOfData.Name = "tbNumbOfData";
            this.tbNumbOfData.Size = new System.Drawing.Size(50, 20);
            this.tbNumbOfData.TabIndex = 11;
            this.tbNumbOfData.VisibleDecimal = true;
            this.tbNumbOfData.VisibleHashMark = false;
            this.tbNumbOfData.VisibleIncrement = false;
            this.tbNumbOfData.VisibleNegative = true;
            // 
            // dataListView1
            // 
            this.dataListView1.BackColor = System.Drawing.SystemColors.Window;
            this.dataListView1.BackColorAlternating = System.Drawing.SystemColors.ControlLight;
            this.dataListView1.BackgroundColor = System.Drawing.SystemColors.AppWorkspace;
            this.dataListView1.CaptionBackColor = System.Drawing.SystemColors.ActiveCaption;
            this.dataListView1.CaptionForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.dataListView1.CaptionText = "";
            this.dataListView1.CaptionTextUnit = "";
            this.dataListView1.CaptionVisible = false;
            this.dataListView1.CurrentRowIndex = -1;
            this.dataListView1.DataSource = null;
            this.dataListView1.DataSourceIDIndexToFixText = 0;
            this.dataListView1.EnableRowGoto = false;
            this.dataListView1.EnterToNext = true;
            this.dataListView1.Location = new System.Drawing.Point(262, 14);
            this.dataListView1.Name = "dataListView1";
            this.dataListView1.ReadOnly = false;
            this.dataListView1.RowGotoText = "";
            this.dataListView1.RowHeadersCommon = 0;
            this.dataListView1.RowHeadersText = "";
            this.dataListView1.RowHeadersTextMax = "";
            this.dataListView1.RowHeadersVisible = true;
            this.dataListView1.SearchNextNoLabel = false;
            this.dataListView1.SelectFullRow = false;
            this.dataListView1.Size = new System.Drawing.Size(246, 293);
            this.dataListView1.TabIndex = 13;
            // 
            // btnExport
            // 
            this.btnExport.Location = new System.Drawing.Point(14, 160);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(90, 26);
            this.btnExport.TabIndex = 17;
            this.btnExport.Text = "Export all";
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnImportSelected
            // 
            this.btnImportSelected.Location = new System.Drawing.Point(128, 160);
            this.btnImportSelected.Name = "btnImportSelected";
            this.btnImportSelected.Size = new System.Drawing.Size(90, 26);
            this.btnImportSelected.TabIndex = 21;
            this.btnImportSelected.Text = "Import selected";
            this.btnImportSelected.Click += new System.EventHandler(this.btnImportSelected_Click);
            // 
            // NVRAMViewPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.btnImportSelected);
            this.Controls.Add(this.btnExport);
            this.Controls.Add(this.labelNumbOfData);
            this.Controls.Add(this.labelStartIndex);
            this.Controls.Add(this.labelArrayIndex);
            this.Controls.Add(this.label_NVStatus2);
            this.Controls.Add(this.label_NVStatus1);
            this.Controls.Add(this.tbArrayIndex);
            this.Controls.Add(this.btn_NVRead);
            this.Controls.Add(this.btn_NVWrite);
            this.Controls.Add(this.tbStartIndex);
            this.Controls.Add(this.tbNumbOfData);
            this.Controls.Add(this.cb_NVRAM);
            this.Controls.Add(this.dataListView1);
            this.Name = "NVRAMViewPanel";
            this.Size = new System.Drawing.Size(523, 320);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private TelmeDor.VELRETORLabel label_NVStatus2;
        private TelmeDor.VELRETORLabel label_NVStatus1;
        private System.Windows.Forms.Button btn_NVRead;
        private System.Windows.Forms.Button btn_NVWrite;
        private TelmeDor.NumericTextBox tbStartIndex;
        private TelmeDor.NumericTextBox tbNumbOfData;
        private TelmeDor.VELRETORComboBox cb_NVRAM;
        private TelmeDor.DataListView dataListView1;
        private System.Windows.Forms.Timer timer1;
        private TelmeDor.NumericTextBox tbArrayIndex;
        private System.Windows.Forms.Label labelArrayIndex;
        private System.Windows.Forms.Label labelStartIndex;
        private System.Windows.Forms.Label labelNumbOfData;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.Button btnImportSelected;
    }
}
