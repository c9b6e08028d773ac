/*
 * Shows a help panel with a version line, a contact e-mail line and link labels that open fixed
 * web addresses in the system's default handler through Process.Start. The constructor builds the
 * controls first, then hides one picture and its link, puts the caller's version text into the
 * label and whitens the client panel. SetParent then runs again: the base constructor already
 * called it before any size was set, and this second call recentres the form using its final size.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using TelmeDor;
using CalraDor;
using SELRADOR.MainCtrls;

namespace SELRADOR.Forms
{
	public class HelpForm : lorleToFormBase
	{
		public string url;

		private IContainer components;

		private PictureBox myNCTpictureBox;

		private PictureBox FBpictureBox;

		private PictureBox YTpictureBox;

		private LinkLabel YouTubeLink;

		private LinkLabel FacebookLink;

		private Label lorleTo_version;

		private Label Email;

		private PictureBox PLinepictureBox;

		private LinkLabel DocLinkLabel;

		public HelpForm(string version, Control iParent) : base(iParent)
		{
			this.InitializeComponent();
			// The picture and its link are hidden here, after InitializeComponent has made them
			// visible, so neither is shown at run time.
			this.FBpictureBox.Visible = false;
			this.FacebookLink.Visible = false;
			this.lorleTo_version.Text = version;
			base.ClientPanel.BackColor = Color.White;
			this.SetParent(iParent);
		}

		private void FacebookLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// The address is also kept in the public url field before the page is opened.
			this.url = "https://forum.example/videos/";
			Process.Start("https://forum.example/videos/");
		}

		private void YouTubeLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			Process.Start("https://videos.example/playlist/tutorials");
		}

		private void MillProgLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			Process.Start("https://videos.example/watch/milling-programming");
		}

		private void StartProcess(string url)
		{
			Process.Start(url);
		}

		private void OpSettingsLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			Process.Start("https://videos.example/watch/operation-settings");
		}

		private void DocLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// The culture name is lowercased before the compare, so "hu-HU" also matches; every
			// other culture gets the English manual.
			if (Language.Culture.Name.ToLower() == "hu-hu")
			{
				Process.Start("https://www.manuals.example/download.php?menu=manual&lang=hu");
				return;
			}
			Process.Start("https://www.manuals.example/download.php?menu=manual&lang=eng");
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(HelpForm));
			this.myNCTpictureBox = new PictureBox();
			this.FBpictureBox = new PictureBox();
			this.YTpictureBox = new PictureBox();
			this.YouTubeLink = new LinkLabel();
			this.FacebookLink = new LinkLabel();
			this.lorleTo_version = new Label();
			this.Email = new Label();
			this.PLinepictureBox = new PictureBox();
			this.DocLinkLabel = new LinkLabel();
			((ISupportInitialize)this.myNCTpictureBox).BeginInit();
			((ISupportInitialize)this.FBpictureBox).BeginInit();
			((ISupportInitialize)this.YTpictureBox).BeginInit();
			((ISupportInitialize)this.PLinepictureBox).BeginInit();
			base.SuspendLayout();
			base.captionBar.Size = new Size(685, 22);
			this.captionBar.Text = "lorleTo Help";
			base.ClientPanel.Size = new Size(685, 432);
			this.myNCTpictureBox.BackColor = Color.White;
			this.myNCTpictureBox.ErrorImage = null;
			this.myNCTpictureBox.Image = (Image)componentResourceManager.GetObject("myNCTpictureBox.Image");
			this.myNCTpictureBox.Location = new Point(12, -3);
			this.myNCTpictureBox.Name = "myNCTpictureBox";
			this.myNCTpictureBox.Size = new Size(273, 156);
			this.myNCTpictureBox.SizeMode = PictureBoxSizeMode.Zoom;
			this.myNCTpictureBox.TabIndex = 0;
			this.myNCTpictureBox.TabStop = false;
			this.FBpictureBox.BackColor = Color.White;
			this.FBpictureBox.ErrorImage = (Image)componentResourceManager.GetObject("FBpictureBox.ErrorImage");
			this.FBpictureBox.Image = (Image)componentResourceManager.GetObject("FBpictureBox.Image");
			this.FBpictureBox.Location = new Point(306, 179);
			this.FBpictureBox.Name = "FBpictureBox";
			this.FBpictureBox.Size = new Size(100, 84);
			this.FBpictureBox.SizeMode = PictureBoxSizeMode.Zoom;
			this.FBpictureBox.TabIndex = 1;
			this.FBpictureBox.TabStop = false;
			this.YTpictureBox.BackColor = Color.White;
			this.YTpictureBox.Image = (Image)componentResourceManager.GetObject("YTpictureBox.Image");
			this.YTpictureBox.Location = new Point(13, 158);
			this.YTpictureBox.Name = "YTpictureBox";
			this.YTpictureBox.Size = new Size(135, 124);
			this.YTpictureBox.SizeMode = PictureBoxSizeMode.Zoom;
			this.YTpictureBox.TabIndex = 2;
			this.YTpictureBox.TabStop = false;
			this.YouTubeLink.AutoSize = true;
			this.YouTubeLink.BackColor = Color.White;
			this.YouTubeLink.Font = new Font("Calibri", 18f, FontStyle.Bold, GraphicsUnit.Point, 238);
			this.YouTubeLink.LinkColor = Color.Purple;
			this.YouTubeLink.Location = new Point(163, 204);
			this.YouTubeLink.Name = "YouTubeLink";
			this.YouTubeLink.Size = new Size(98, 29);
			this.YouTubeLink.TabIndex = 6;
			this.YouTubeLink.TabStop = true;
			this.YouTubeLink.Text = "/nctuser";
			this.YouTubeLink.LinkClicked += new LinkLabelLinkClickedEventHandler(this.YouTubeLink_LinkClicked);
			this.FacebookLink.AutoSize = true;
			this.FacebookLink.BackColor = Color.White;
			this.FacebookLink.Font = new Font("Calibri", 18f, FontStyle.Bold, GraphicsUnit.Point, 238);
			this.FacebookLink.LinkColor = Color.Purple;
			this.FacebookLink.Location = new Point(423, 204);
			this.FacebookLink.Name = "FacebookLink";
			this.FacebookLink.Size = new Size(116, 29);
			this.FacebookLink.TabIndex = 7;
			this.FacebookLink.TabStop = true;
			this.FacebookLink.Text = "/nctforum";
			this.FacebookLink.LinkClicked += new LinkLabelLinkClickedEventHandler(this.FacebookLink_LinkClicked);
			this.lorleTo_version.AutoSize = true;
			this.lorleTo_version.BackColor = Color.White;
			this.lorleTo_version.Font = new Font("Calibri", 20.25f, FontStyle.Bold, GraphicsUnit.Point, 238);
			this.lorleTo_version.Location = new Point(317, 34);
			this.lorleTo_version.Name = "lorleTo_version";
			this.lorleTo_version.Size = new Size(334, 33);
			this.lorleTo_version.TabIndex = 9;
			this.lorleTo_version.Text = "lorleTo Smart Dialog: v 3.0.5";
			this.Email.AutoSize = true;
			this.Email.BackColor = Color.White;
			this.Email.Font = new Font("Calibri", 20.25f, FontStyle.Bold, GraphicsUnit.Point, 238);
			this.Email.Location = new Point(317, 81);
			this.Email.Name = "Email";
			this.Email.Size = new Size(188, 33);
			this.Email.TabIndex = 10;
			this.Email.Text = myMessage.GetmyEmailAddress();
			this.PLinepictureBox.Location = new Point(1, 126);
			this.PLinepictureBox.Name = "PLinepictureBox";
			this.PLinepictureBox.Size = new Size(683, 15);
			this.PLinepictureBox.SizeMode = PictureBoxSizeMode.Zoom;
			this.PLinepictureBox.TabIndex = 11;
			this.PLinepictureBox.TabStop = false;
			this.DocLinkLabel.AutoSize = true;
			this.DocLinkLabel.Font = new Font("Calibri", 18f, FontStyle.Bold, GraphicsUnit.Point, 238);
			this.DocLinkLabel.BackColor = Color.White;
			this.DocLinkLabel.LinkColor = Color.Purple;
			this.DocLinkLabel.Location = new Point(7, 286);
			this.DocLinkLabel.Name = "DocLinkLabel";
			this.DocLinkLabel.Size = new Size(201, 29);
			this.DocLinkLabel.TabIndex = 14;
			this.DocLinkLabel.TabStop = true;
			this.DocLinkLabel.Text = lorleToLang.Help_OperatorsManual;
			this.DocLinkLabel.Visible = true;
			this.DocLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.DocLinkLabel_LinkClicked);
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.AutoScroll = true;
			base.ClientSize = new Size(689, 458);
			base.ClientSizeMain = new Size(685, 432);
			base.Controls.Add(this.DocLinkLabel);
			base.Controls.Add(this.PLinepictureBox);
			base.Controls.Add(this.Email);
			base.Controls.Add(this.lorleTo_version);
			base.Controls.Add(this.FacebookLink);
			base.Controls.Add(this.YouTubeLink);
			base.Controls.Add(this.YTpictureBox);
			base.Controls.Add(this.FBpictureBox);
			base.Controls.Add(this.myNCTpictureBox);
			base.Location = new Point(0, 0);
			base.Name = "HelpForm";
			this.Text = "lorleTo" + lorleToLang.Help;
			base.Controls.SetChildIndex(base.ClientPanel, 0);
			base.Controls.SetChildIndex(this.myNCTpictureBox, 0);
			base.Controls.SetChildIndex(this.FBpictureBox, 0);
			base.Controls.SetChildIndex(this.YTpictureBox, 0);
			base.Controls.SetChildIndex(this.YouTubeLink, 0);
			base.Controls.SetChildIndex(this.FacebookLink, 0);
			base.Controls.SetChildIndex(this.lorleTo_version, 0);
			base.Controls.SetChildIndex(this.Email, 0);
			base.Controls.SetChildIndex(this.PLinepictureBox, 0);
			base.Controls.SetChildIndex(this.DocLinkLabel, 0);
			base.Controls.SetChildIndex(base.captionBar, 0);
			((ISupportInitialize)this.myNCTpictureBox).EndInit();
			((ISupportInitialize)this.FBpictureBox).EndInit();
			((ISupportInitialize)this.YTpictureBox).EndInit();
			((ISupportInitialize)this.PLinepictureBox).EndInit();
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
