namespace JALDERIO.ECAT
{
    partial class EmulEthView
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.AdapterSelect = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // AdapterSelect
            // 
            this.AdapterSelect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.AdapterSelect.FormattingEnabled = true;
            this.AdapterSelect.Location = new System.Drawing.Point(16, 39);
            this.AdapterSelect.Name = "AdapterSelect";
            this.AdapterSelect.Size = new System.Drawing.Size(364, 21);
            this.AdapterSelect.TabIndex = 2;
            this.AdapterSelect.SelectedIndexChanged += new System.EventHandler(this.AdapterSelect_SelectedIndexChanged);
            // 
            // EmulEthView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.AdapterSelect);
            this.Name = "EmulEthView";
            this.Size = new System.Drawing.Size(434, 192);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ComboBox AdapterSelect;
    }
}
