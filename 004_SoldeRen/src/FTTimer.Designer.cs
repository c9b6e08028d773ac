namespace SoldeRen
{
    partial class FTTimer
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
    
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.treeViewTool = new System.Windows.Forms.TreeView();
            this.splitter = new TelmeDor.TouchSplitter();
            this.panel1 = new System.Windows.Forms.Panel();
            this.comboChannel = new System.Windows.Forms.ComboBox();
            this.labelTime = new TelmeDor.VELRETORLabel();
            this.treeViewTime = new System.Windows.Forms.TreeView();
            this.ClientPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // captionBar
            // 
            this.captionBar.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular);
            this.captionBar.Size = new System.Drawing.Size(424, 32);
            // 
            // ClientPanel
            // 
            this.ClientPanel.Controls.Add(this.panel1);
            this.ClientPanel.Controls.Add(this.splitter);
            this.ClientPanel.Controls.Add(this.treeViewTool);
            this.ClientPanel.Size = new System.Drawing.Size(424, 299);
            // 
            // treeViewTool
            // 
            this.treeViewTool.Dock = System.Windows.Forms.DockStyle.Left;
            this.treeViewTool.Location = new System.Drawing.Point(0, 0);
            this.treeViewTool.Name = "treeViewTool";
            this.treeViewTool.Size = new System.Drawing.Size(171, 299);
            this.treeViewTool.TabIndex = 0;
            this.treeViewTool.LostFocus += new System.EventHandler(this.treeViewTool_LostFocus);
            this.treeViewTool.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewTool_AfterSelect);
            this.treeViewTool.GotFocus += new System.EventHandler(this.treeViewTool_GotFocus);
            // 
            // splitter
            // 
            this.splitter.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.splitter.Dock = System.Windows.Forms.DockStyle.Left;
            this.splitter.Location = new System.Drawing.Point(150, 0);
            this.splitter.Name = "splitter";
            this.splitter.Size = new System.Drawing.Size(10, 299);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.treeViewTime);
            this.panel1.Controls.Add(this.labelTime);
            this.panel1.Controls.Add(this.comboChannel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(171, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(253, 299);
            // 
            // comboChannel
            // 
            this.comboChannel.Dock = System.Windows.Forms.DockStyle.Top;
            this.comboChannel.Location = new System.Drawing.Point(0, 0);
            this.comboChannel.Name = "comboChannel";
            this.comboChannel.Size = new System.Drawing.Size(253, 23);
            this.comboChannel.TabIndex = 0;
            this.comboChannel.SelectedIndexChanged += new System.EventHandler(this.comboChannel_SelectedIndexChanged);
            // 
            // labelTime
            // 
            this.labelTime.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelTime.Location = new System.Drawing.Point(0, 23);
            this.labelTime.Name = "labelTime";
            this.labelTime.Size = new System.Drawing.Size(253, 20);
            this.labelTime.Text = "Darab idő:";
            this.labelTime.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleRight;
            // 
            // treeViewTime
            // 
            this.treeViewTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewTime.Location = new System.Drawing.Point(0, 43);
            this.treeViewTime.Name = "treeViewTime";
            this.treeViewTime.Size = new System.Drawing.Size(253, 256);
            this.treeViewTime.TabIndex = 2;
            // 
            // FTTimer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(428, 335);
            this.ClientSizeMain = new System.Drawing.Size(424, 299);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "FTTimer";
            this.ClientPanel.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.TreeView treeViewTool;
        private TelmeDor.TouchSplitter splitter;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TreeView treeViewTime;
        private TelmeDor.VELRETORLabel labelTime;
        private System.Windows.Forms.ComboBox comboChannel;
    }
}
