namespace JALDERIO
{
	partial class ECATWork
	{
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Verwendete Ressourcen bereinigen.
		/// </summary>
		/// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Windows Form-Designer generierter Code

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.dList_Text = new TelmeDor.DataListView();
			this.ClientPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// captionBar
			// 
			this.captionBar.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.captionBar.Size = new System.Drawing.Size(396, 22);
			this.captionBar.Text = "ECAT state machine";
			// 
			// ClientPanel
			// 
			this.ClientPanel.Controls.Add(this.dList_Text);
			this.ClientPanel.Controls.Add(this.progressBar1);
			this.ClientPanel.Size = new System.Drawing.Size(396, 174);
			// 
			// progressBar1
			// 
			this.progressBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.progressBar1.Location = new System.Drawing.Point(0, 152);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(396, 22);
			// 
			// dList_Text
			// 
			this.dList_Text.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dList_Text.Location = new System.Drawing.Point(0, 0);
			this.dList_Text.Name = "dList_Text";
			this.dList_Text.Size = new System.Drawing.Size(396, 152);
			this.dList_Text.TabIndex = 2;
			// 
			// ECATWork
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(400, 200);
			this.ClientSizeMain = new System.Drawing.Size(396, 174);
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "ECATWork";
			this.SavedBounds = new System.Drawing.Rectangle(15, 64, 400, 200);
			this.Text = "ECAT state machine";
			this.ClientPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.ProgressBar progressBar1;
		private TelmeDor.DataListView dList_Text;
	}
}
