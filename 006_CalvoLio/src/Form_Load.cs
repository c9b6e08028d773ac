/*
 * Shows parameter help pages in a WebBrowser that fills a touch form. ShowUrl builds the help file
 * path once, falling back to the en-US copy when the localized file is missing, and appends the
 * caller's anchor suffix. Closing blanks the page and clears Active, and after the form closes the
 * parent form is shown again unless it has been disposed. Styling copies the form's colours onto
 * the browser, both at construction and whenever SetFormStyle runs.
 */
using Params = AlnoTo.Direct.Parameters.Params;
using System.Drawing;
using System.Windows.Forms;
using System;
using CalraDor;


namespace CalvoLio
{

	public class Form_Load : TouchForm
	{
		public bool Active;
		string strPath = "";
		System.Windows.Forms.WebBrowser webBrowser1;
		public Form_Load()
		{
			ChannelIndex = -1;
			InitializeComponent();

			this.captionBar.MoveBtnVisible = true;

			this.SetMultiChannel = false;
			MultiChannel = false;
			this.AutoDrawCaption = false;
			// SetMyFormStyle must come after InitializeComponent, because it dereferences
			// webBrowser1 and only InitializeComponent creates it.
			SetMyFormStyle();
		}
		/// <summary>
		/// Sets webBrowser1 to null after disposing it, so a later ShowUrl call fails inside its
		/// catch and changes nothing.
		/// </summary>
		protected override void DisposeAll()
		{
			if (this.webBrowser1 != null)
				this.webBrowser1.Dispose();
			this.webBrowser1 = null;
			base.DisposeAll();
		}
		#region Event Handlers



		private void webBrowser1_Navigating(object sender, System.Windows.Forms.WebBrowserNavigatingEventArgs e)
		{
		}// webBrowser1_Navigating

		private void webBrowser1_Navigated(object sender, System.Windows.Forms.WebBrowserNavigatedEventArgs e)
		{
		}// webBrowser1_Navigated

		private void webBrowser1_DocumentCompleted(object sender,
			System.Windows.Forms.WebBrowserDocumentCompletedEventArgs e)
		{
		}//webBrowser1_DocumentCompleted

		#endregion Event Handlers

		/// <summary>
		/// These empty overrides do not call base, so no base resize logic runs for this form. The
		/// browser's Fill docking handles its sizing.
		/// </summary>
		public override void DoResizeControls()
		{
		}

		public override void StoreOriginalSizes()
		{
		}
		public override void SetFormStyle()
		{
			base.SetFormStyle();
			SetMyFormStyle();
		}
		void SetMyFormStyle()
		{

			SuspendLayout();
			webBrowser1.BackColor = this.BackColor;
			webBrowser1.ForeColor = ForeColor;
			ResumeLayout();
		}
		/// <summary>Places the help window (Param_Form1 puts it beside the parameter grid).</summary>
		public System.Drawing.Point SetLocation
		{
			set { Location = value; }
		}

		/// <summary>
		/// strPath is built on the first call and reused afterwards. The url argument is appended
		/// after the "#TOC2_" anchor, so "1500" gives param200.htm#TOC2_1500. Any exception, such
		/// as a malformed Uri, is caught and the page stays as it was.
		/// </summary>
		public void ShowUrl(string url)
		{
			try
			{
				if (strPath.Length == 0)
				{
					strPath = @"file://" + TelmeDor.Config.PathHelpHTM +
						TelmeDor.Config.LanguageHelp + @"\param200.htm#TOC2_";

					var fi = new System.IO.FileInfo(TelmeDor.Config.PathHelpHTM +
						TelmeDor.Config.LanguageHelp + @"\param200.htm");

					if (!fi.Exists)
					{
						// When the language is already en-US, a missing file leads to the copy
						// directly under PathHelpHTM. For any other language it leads to the copy
						// in the en-US subfolder.
						if (TelmeDor.Config.LanguageHelp == "en-US")
							strPath = @"file://" + TelmeDor.Config.PathHelpHTM + "param200.htm#TOC2_";
						else
							strPath = @"file://" + TelmeDor.Config.PathHelpHTM + @"en-US\param200.htm#TOC2_";

					}
				}
				webBrowser1.Url = new Uri(strPath + url);
			}
			catch
			{
			}
		}//ShowUrl
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{

			// Navigating to about:blank unloads the current help page before the base closing
			// logic runs.
			webBrowser1.Url = new Uri("about:blank");
			Active = false;
			base.OnClosing(e);
		}

		protected override void OnClosed(EventArgs e)
		{
			if (FatherForm != null)     // Parameters gets the activation (its soft keys) back, as from its error list
				if (!FatherForm.DisposedForm)
					FatherForm.ShowWindow();
			base.OnClosed(e);
		}

		/// <summary>
		/// The browser is docked with Fill inside ClientPanel, so it follows the form's size.
		/// KeyPreview lets the form see key presses before the browser does.
		/// </summary>
		private void InitializeComponent()
		{
			this.webBrowser1 = new System.Windows.Forms.WebBrowser();
			this.SuspendLayout();
			// 
			// webBrowser1
			// 
			this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.webBrowser1.Location = new System.Drawing.Point(0, 0);
			this.webBrowser1.Name = "webBrowser1";
			this.webBrowser1.Size = new System.Drawing.Size(512, 357);
			// 
			// Form_Load
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(512, 357);
			this.ClientPanel.Controls.Add(this.webBrowser1);
			this.KeyPreview = true;
			this.Location = new System.Drawing.Point(400, 300);
			this.MaximizeBox = true;
			this.MinimizeBox = true;
			this.Name = "Form_Load";
			this.Text = "Help";
			this.ResumeLayout(false);

		}
	}
}
