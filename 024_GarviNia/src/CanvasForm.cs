/*
 * Hosts a Canvas control that fills the client panel, and forwards timer ticks, first activation,
 * the export and edit menu commands, and closing to it. The constructor parses
 * TelmeDor.Config.HMIProgArguments into a handle, a base point, a user rectangle, a culture, a
 * style id and an XML flag. OnLoad then uses the point and rectangle to place the window and fits
 * its height to the full screen. The 100 ms timer starts only at the end of OnLoad and stops in
 * OnClosing, before OnClosed closes the canvas.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using CalraDor;
using TelmeDor;

namespace GarviNia
{
	public class CanvasForm : CalraDor.TouchRealForm
	{
		/// <summary>
		/// A felépített WPF ablak referenciája
		/// </summary>
		Canvas belvariaCanvas = new Canvas();

		/// <summary>
		/// Base position from a "progloc:x,y" argument; it is applied only when a userbounds
		/// argument gave a positive width.
		/// </summary>
		private Point senderPoint = new Point();
		/// <summary>
		/// Set from "userbounds:x,y,w,h". Its Left and Top are offsets added to senderPoint, and
		/// the default zero width means no repositioning.
		/// </summary>
		private Rectangle senderUserRect;

		/// <summary>
		/// Default style id, which a "style:" argument can replace before SetNCTStyle runs in the
		/// constructor.
		/// </summary>
		int idStyle = 4;
		/// <summary>
		/// Parsed from an "id:" argument as a decimal Int64.
		/// </summary>
		IntPtr senderHandle = IntPtr.Zero;
		private FileDialogSaveNew sd;
		/// <summary>
		/// Set when an argument starts with "savexml", case-insensitively.
		/// </summary>
		private bool bVerifyXml = false;
		#region Construction
		public CanvasForm()
		{
			// Must run before SetNCTStyle(idStyle) below, or a "style:" argument would have no
			// effect.
			GetArgumentsValue();
			InitializeComponent();

			belvariaCanvas.Dock = DockStyle.Fill;

			FormClass = FormClassEnum.Nct3D;
			// A felépített WPF ablak hozzáadása a ClientPanel vezérlőhöz
			ClientPanel.Controls.Add(belvariaCanvas);

			captionBar.MenuBtnVisible = true;
			captionBar.MoveBtnVisible = true;

			// Ticks are forwarded to the canvas, but the timer is enabled only at the end of
			// OnLoad.
			TimerTick += new TimerEvent(CanvasForm_TimerTick);
			TimerInterval = 100;
			XPLocationExamine = false;
			SetNCTStyle(idStyle);

			//Ez enélkül NEM működik!!
			TelmeDor.Config.EnableWinOpen = true;
			captionBar.MenuBtnVisible = true;
			CloseReally = true;

			ServiceWindow = true;
			ChannelIndex = -1;
			MultiChannel = false;

			// One dialog owned by this form is reused for every export.
			sd = new FileDialogSaveNew(this);
		}

		private void GetArgumentsValue()
		{
			string [] args = TelmeDor.Config.HMIProgArguments;
			#region Parancsori paraméterek feldolgozása
			// A parse failure (bad number, bad culture name) skips only that argument.
			if(args != null && args.Length>0)
			{
				foreach(string str in args)
				{
					try
					{
						// Each argument is matched first by a lower-cased three-character prefix
						// and then by its full key. The length checks keep String.Remove from
						// throwing on short strings.
						if(str.Length>3 )
						{
							string modStr = str.Remove(3).ToLower();

							if(modStr == "id:")
							{
								// A non-numeric value throws here, and the catch below skips just
								// this argument.
								long id = System.Convert.ToInt64(str.Remove(0,3));
								senderHandle = new IntPtr(id);
								continue;
							}

							// Example: "ProgLoc:100,50" has prefix "pro" and key "progloc:",
							// giving senderPoint (100,50).
							if(modStr == "pro")
							{
								if(str.Length>8)
								{
									modStr = str.Remove(8).ToLower();

									if(modStr == "progloc:")
									{
										var locString = str.Remove(0, 8).Split(',');

										// A value with the wrong number of comma parts is ignored
										// silently, while a non-integer part throws into the
										// catch.
										if(locString.Length == 2)
										{
											senderPoint   = new System.Drawing.Point(int.Parse(locString[0]), int.Parse(locString[1]));
										}
									}
								}

								continue;
							}

							if(modStr == "use")
							{
								if(str.Length>11)
								{
									modStr = str.Remove(11).ToLower();

									if(modStr == "userbounds:")
									{
										var locString = str.Remove(0, 11).Split(',');

										if(locString.Length == 4)
										{
											// Example: "userbounds:10,20,800,600" gives X 10, Y
											// 20, width 800, height 600.
											senderUserRect = new System.Drawing.Rectangle(int.Parse(locString[0]),int.Parse(locString[1]),int.Parse(locString[2]),int.Parse(locString[3]));
										}
									}
								}
								continue;
							}

							if(modStr == "lan")
							{
								if(str.Length>5)
								{
									modStr = str.Remove(5).ToLower();

									if(modStr == "lang:")
									{
										modStr = str.Remove(0,5);
										// An empty culture name is skipped; an invalid one throws
										// and is caught.
										if(modStr.Length > 0)
											Language.Culture = new CultureInfo(modStr,true);
									}
								}

								continue;
							}

							if(modStr == "sty")
							{
								if(str.Length>6)
								{
									modStr = str.Remove(6).ToLower();

									if(modStr == "style:")
									{
										idStyle = System.Convert.ToInt32(str.Remove(0,6));
									}
								}
								continue;
							}

							if(modStr == "sav" && str.Length>6)
							{
								// At exactly seven characters, Remove(7) would throw, so the whole
								// string is compared instead. Longer arguments such as "savexml1"
								// also match.
								if(str.Length == 7)
								{
									modStr = str.ToLower();
								}
								else
								{
									modStr = str.Remove(7).ToLower();
								}

								if(modStr == "savexml")
								{
									bVerifyXml = true;
								}
							}
						}
					}
					catch(Exception ex)
					{
						// Failures are only written to debug output, and parsing continues with
						// the next argument.
						System.Diagnostics.Debug.WriteLine("Invalid program argument '" + str + "': " + ex.Message);
					}
				}
			}
			#endregion
		}


		private void CanvasForm_TimerTick(object sender, EventArgs e)
		{
			belvariaCanvas.Timer_Tick();
		}

		private void SetNCTStyle(int idStyle)
		{
			try
			{
				// Any exception here is discarded, so construction continues whatever the style
				// id.
				StyleForm style = new StyleForm();
				style.SelectedStyle = idStyle;
			}
			catch(Exception ex)
			{
				string s = ex.Message;
			}
		}

		#endregion
		#region Event overrides
		/// <summary>
		/// Raises the <see cref="Control.LocationChanged"/> event.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		protected override void OnLocationChanged(EventArgs e)
		{

			base.OnLocationChanged(e);
		}

		#endregion

		/// <summary>
		/// Raises the <see cref="TouchRealForm.Load"/> event.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			//Bitmapform title beállítása
			Caption = belvariaCanvas.Text;
			Text = Caption;
			Rectangle rBounds = new Rectangle();

			// Example: senderPoint (100,50) and user rectangle (10,20,800,600) give Bounds
			// (110,70,800,600).
			if (senderUserRect.Width > 0)
			{
				rBounds.Location = senderPoint;
				rBounds.X += senderUserRect.Left;
				rBounds.Y += senderUserRect.Top;
				rBounds.Width = senderUserRect.Width;
				rBounds.Height = senderUserRect.Height;
				Bounds = rBounds;
			}

			// Only Top and Height change. When the height already matches, no resize would occur,
			// so OnResize is raised directly.
			if (Height != Display.FullScreen.Height)
			{
				this.Top = Display.FullScreen.Top;
				this.Height = Display.FullScreen.Height;
			}
			else OnResize(e);

			ServiceWindow = true;
			ChannelIndex = -1;
			this.MultiChannel = false;
			this.TimerEnabled = true;
		}

		private void CanvasForm_EventFirstActivated(System.Windows.Forms.Control sender)
		{ //Ez arra jóó hogy az egeret vezérsűként megtalálja a wpfelembe!!! ez kell!!!
			// Widening by one pixel and back forces two size changes with no net change.
			Size = new System.Drawing.Size(Size.Width + 1, Size.Height);
			Size = new System.Drawing.Size(Size.Width - 1, Size.Height);
			belvariaCanvas.FirstActivated();
			Caption = belvariaCanvas.Text;
		}

		private void MiExport_Click(object sender, EventArgs e)
		{
			try
			{
				// FilterIndex is 1-based: 1 exports binary and 2 exports ASCII. The "All files"
				// entry falls to the default and exports binary.
				sd.Filter = "Binary stl (*.stl)|*.stl|ASCII stl (*.stl)|*.stl|All files (*.*)|*.*";

                if (sd.ShowDialog() == DialogResult.OK)
				{
					string f = sd.FileName;
					switch (sd.FilterIndex)
					{
						case 1 :
							belvariaCanvas.Cmd_ExportStock(f,0,true);
							break;
						case 2 :
							belvariaCanvas.Cmd_ExportStock(f,0,false);
							break;
						default :
							belvariaCanvas.Cmd_ExportStock(f, 0, true);
							break;
					}
				}
			}
			catch(Exception ex)
			{
				string s = ex.Message;
				// Any failure from the dialog or the export is shown with the window text as the
				// title.
				MessageBox.Show(this, s, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}            
		}

		private void MiExport_Command()
		{
		}

		private void MiEditModel_Click(object sender, EventArgs e)
		{
			miEditModel_Command();
		}

		#region Edit

		private void miEditModel_Command()
		{
			belvariaCanvas.ShowEditor();
		}

		#endregion


		/// <summary>
		/// Raises the Form.Closing event.
		/// </summary>
		/// <param name="e">A CancelEventArgs that contains the event data.</param>
		protected override void OnClosing(CancelEventArgs e)
		{
			// Stopping the timer first means no tick reaches the canvas after OnClosed closes it.
			TimerEnabled = false;

			base.OnClosing(e);
		}

		/// <summary>
		/// The empty bodies mean the base implementation never runs for these two calls.
		/// </summary>
		public override void DoResizeControls()
		{
		}

		public override void StoreOriginalSizes()
		{
		}

		protected override void OnClosed(EventArgs e)
		{
			// The canvas is closed before base cleanup runs.
			belvariaCanvas.Close();
			base.OnClosed (e);
		}

        private IContainer components = null;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GarviNia.CanvasForm));
            this.miExport = new TelmeDor.VelretorMenuItem();
            this.mi_2 = new TelmeDor.VelretorMenuItem();
            this.mi_3 = new TelmeDor.VelretorMenuItem();
            this.mi_4 = new TelmeDor.VelretorMenuItem();
            this.mi_5 = new TelmeDor.VelretorMenuItem();
            this.mi_6 = new TelmeDor.VelretorMenuItem();
            this.mi_7 = new TelmeDor.VelretorMenuItem();
            this.mi_8 = new TelmeDor.VelretorMenuItem();
            this.miEditModel = new TelmeDor.VelretorMenuItem();
            this.SuspendLayout();
            // 
            // mainMenuVELRETOR
            // 
            this.mainMenuVELRETOR.MenuItems.Add(this.miExport);
            this.mainMenuVELRETOR.MenuItems.Add(this.mi_2);
            this.mainMenuVELRETOR.MenuItems.Add(this.mi_3);
            this.mainMenuVELRETOR.MenuItems.Add(this.mi_4);
            this.mainMenuVELRETOR.MenuItems.Add(this.mi_5);
            this.mainMenuVELRETOR.MenuItems.Add(this.mi_6);
            this.mainMenuVELRETOR.MenuItems.Add(this.mi_7);
            this.mainMenuVELRETOR.MenuItems.Add(this.mi_8);
            this.mainMenuVELRETOR.MenuItems.Add(this.miEditModel);
            // 
            // miExport
            // 
            resources.ApplyResources(this.miExport, "miExport");
            this.miExport.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            this.miExport.Text = "Export Stock";
            this.miExport.Click += new System.EventHandler(this.MiExport_Click);
            this.miExport.Command += new TelmeDor.VelretorMenuItem.tCommand(this.MiExport_Command);
            // 
            // mi_2
            // 
            resources.ApplyResources(this.mi_2, "mi_2");
            this.mi_2.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            this.mi_2.Text = "";
            // 
            // mi_3
            // 
            resources.ApplyResources(this.mi_3, "mi_3");
            this.mi_3.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            this.mi_3.Text = "";
            // 
            // mi_4
            // 
            resources.ApplyResources(this.mi_4, "mi_4");
            this.mi_4.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            this.mi_4.Text = "";
            // 
            // mi_5
            // 
            resources.ApplyResources(this.mi_5, "mi_5");
            this.mi_5.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            this.mi_5.Text = "";
            // 
            // mi_6
            // 
            resources.ApplyResources(this.mi_6, "mi_6");
            this.mi_6.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            this.mi_6.Text = "";
            // 
            // mi_7
            // 
            resources.ApplyResources(this.mi_7, "mi_7");
            this.mi_7.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            this.mi_7.Text = "";
            // 
            // mi_8
            // 
            resources.ApplyResources(this.mi_8, "mi_8");
            this.mi_8.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            this.mi_8.Text = "";
            // 
            // miEditModel
            // 
            resources.ApplyResources(this.miEditModel, "miEditModel");
            this.miEditModel.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            this.miEditModel.Text = "";
            // 
            // CanvasForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "CanvasForm";
            this.Text = "CanvasForm";
            this.EventFirstActivated += new TelmeDor.VELRETORForm.EventFirstActivatedDelegate(this.CanvasForm_EventFirstActivated);
            this.ResumeLayout(false);

		}

        private VelretorMenuItem miExport;
        /// <summary>
        /// The designer sets Text to empty after ApplyResources, so these items end with empty text
        /// whatever the resources hold.
        /// </summary>
        private VelretorMenuItem mi_2;
        private VelretorMenuItem mi_3;
        private VelretorMenuItem mi_4;
        private VelretorMenuItem mi_5;
        private VelretorMenuItem mi_6;
        private VelretorMenuItem mi_7;
        private VelretorMenuItem mi_8;
        private VelretorMenuItem miEditModel;
		#endregion
	}
}
