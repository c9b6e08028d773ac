namespace JALDERIO.DiagPanels
{
    partial class RtTimers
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.RtStatusList = new TelmeDor.DataListView();
            this.SuspendLayout();
            // 
            // RtStatusList
            // 
            this.RtStatusList.BackColor = System.Drawing.SystemColors.Window;
            this.RtStatusList.BackColorAlternating = System.Drawing.SystemColors.ControlLight;
            this.RtStatusList.BackgroundColor = System.Drawing.SystemColors.AppWorkspace;
            this.RtStatusList.CaptionBackColor = System.Drawing.SystemColors.ActiveCaption;
            this.RtStatusList.CaptionForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.RtStatusList.CaptionText = "";
            this.RtStatusList.CaptionTextUnit = "";
            this.RtStatusList.CaptionVisible = false;
            this.RtStatusList.CurrentRowIndex = -1;
            this.RtStatusList.DataSource = null;
            this.RtStatusList.DataSourceIDIndexToFixText = 0;
            this.RtStatusList.EnableRowGoto = false;
            this.RtStatusList.EnterToNext = true;
            this.RtStatusList.Location = new System.Drawing.Point(0, 0);
            this.RtStatusList.Name = "RtStatusList";
            this.RtStatusList.ReadOnly = false;
            this.RtStatusList.RowGotoText = "";
            this.RtStatusList.RowHeadersCommon = TelmeDor.DataListView.RowHeadersPrint._0;
            this.RtStatusList.RowHeadersText = "";
            this.RtStatusList.RowHeadersTextMax = "";
            this.RtStatusList.RowHeadersVisible = true;
            this.RtStatusList.SearchNextNoLabel = false;
            this.RtStatusList.SelectFullRow = false;
            this.RtStatusList.Size = new System.Drawing.Size(260, 418);
            this.RtStatusList.TabIndex = 4;
            // 
            // RtTimers
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.RtStatusList);
            this.Name = "RtTimers";
            this.Size = new System.Drawing.Size(602, 422);
            this.ResumeLayout(false);

        }

        #endregion

        private TelmeDor.DataListView RtStatusList;
    }
}
