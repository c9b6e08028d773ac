using CalraDor;
using MiriRel;
using MiriRel;
using GalveNia;
using System;
using System.Windows.Forms;

namespace CynoNex
{
	public partial class FPos : TouchForm
	{
		#region Variables
		public static bool AutoChangeMachPos = true;
		public static int ShowCurrentValue = 0;
		public static bool ShowMachPosDiff = TelmeDor.Config.GetDebug;
		public static bool G40position = TelmeDor.Config.G40position;
		public static bool ShowLimit = true;
		#endregion Variables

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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FPos));
			this.miposnew = new TelmeDor.VelretorMenuItem();
			this.miposmach = new TelmeDor.VelretorMenuItem();
			this.miposcar = new TelmeDor.VelretorMenuItem();
			this.miposrel = new TelmeDor.VelretorMenuItem();
			this.miposdis = new TelmeDor.VelretorMenuItem();
			this.miposend = new TelmeDor.VelretorMenuItem();
			this.miposset = new TelmeDor.VelretorMenuItem();
			this.miposG40 = new TelmeDor.VelretorMenuItem();
			this.miposWrkpc = new TelmeDor.VelretorMenuItem();
			this.miposprog = new TelmeDor.VelretorMenuItem();
			this.misubposrest = new TelmeDor.VelretorMenuItem();
			this.misubposcurr = new TelmeDor.VelretorMenuItem();
			this.misubposonoff = new TelmeDor.VelretorMenuItem();
			this.miclearrelpos = new TelmeDor.VelretorMenuItem();
			this.miclearrelposnull = new TelmeDor.VelretorMenuItem();
			this.misubvisH = new TelmeDor.VelretorMenuItem();
			this.misubvisRot = new TelmeDor.VelretorMenuItem();
			this.misubnoformat = new TelmeDor.VelretorMenuItem();
			this.misubpossetfont = new TelmeDor.VelretorMenuItem();
			this.misubposhlp = new TelmeDor.VelretorMenuItem();
			this.misubpossetslt = new TelmeDor.VelretorMenuItem();
			this.misubpossetmlt = new TelmeDor.VelretorMenuItem();
			this.misubpossetblt = new TelmeDor.VelretorMenuItem();
			this.misubpossetclt = new TelmeDor.VelretorMenuItem();
			this.miAutoChangeMach = new TelmeDor.VelretorMenuItem();
			this.velretorFontDialog1 = new TelmeDor.VELRETORFontDialog(this.components);
			this.PosAbs = new TelmeDor.QuataVelControl();
			this.PosRemaind = new TelmeDor.QuataVelControl();
			this.PosEnd = new TelmeDor.QuataVelControl();
			this.PosAbsText = new TelmeDor.VELRETORLabel();
			this.PosRemaindText = new TelmeDor.VELRETORLabel();
			this.PosEndText = new TelmeDor.VELRETORLabel();
			this.PosG54 = new TelmeDor.VELRETORLabel();
			this.PosRemaindAddDel = new TelmeDor.VELRETORLabel();
			this.comboWorkNr = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// mainMenuVELRETOR
			// 
			this.mainMenuVELRETOR.MenuItems.Add(this.miposnew);
			this.mainMenuVELRETOR.MenuItems.Add(this.miposmach);
			this.mainMenuVELRETOR.MenuItems.Add(this.miposrel);
			this.mainMenuVELRETOR.MenuItems.Add(this.miposcar);
			this.mainMenuVELRETOR.MenuItems.Add(this.miposprog);
			this.mainMenuVELRETOR.MenuItems.Add(this.miposWrkpc);
			this.mainMenuVELRETOR.MenuItems.Add(this.miposdis);
			this.mainMenuVELRETOR.MenuItems.Add(this.miposend);
			this.mainMenuVELRETOR.MenuItems.Add(this.miposG40);
			// 
			// mainMenuOperation
			// 
			this.mainMenuOperation.MenuItems.Add(this.misubposrest);
			this.mainMenuOperation.MenuItems.Add(this.misubposcurr);
			this.mainMenuOperation.MenuItems.Add(this.misubposonoff);
			this.mainMenuOperation.MenuItems.Add(this.miclearrelpos);
			this.mainMenuOperation.MenuItems.Add(this.miclearrelposnull);
			this.mainMenuOperation.MenuItems.Add(this.misubvisH);
			this.mainMenuOperation.MenuItems.Add(this.misubvisRot);
			this.mainMenuOperation.MenuItems.Add(this.misubnoformat);
			this.mainMenuOperation.MenuItems.Add(this.miAutoChangeMach);
			this.mainMenuOperation.MenuItems.Add(this.misubposhlp);
			// 
			// miposnew
			// 
			this.miposnew.MenuImage = null;
			resources.ApplyResources(this.miposnew, "miposnew");
			this.miposnew.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
			this.miposnew.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miposnew_Command);
			// 
			// miposmach
			// 
			this.miposmach.MenuImage = null;
			resources.ApplyResources(this.miposmach, "miposmach");
			this.miposmach.Type = TelmeDor.VelretorMenuItem.tItemMode.Radio;
			this.miposmach.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miposmach_Command);
			// 
			// miposcar
			// 
			this.miposcar.MenuImage = null;
			resources.ApplyResources(this.miposcar, "miposcar");
			this.miposcar.Type = TelmeDor.VelretorMenuItem.tItemMode.Radio;
			this.miposcar.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miposcar_Command);
			// 
			// miposrel
			// 
			this.miposrel.MenuImage = null;
			resources.ApplyResources(this.miposrel, "miposrel");
			this.miposrel.Type = TelmeDor.VelretorMenuItem.tItemMode.Radio;
			this.miposrel.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miposrel_Command);
			// 
			// miposdis
			// 
			this.miposdis.MenuImage = null;
			resources.ApplyResources(this.miposdis, "miposdis");
			this.miposdis.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
			this.miposdis.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miposdis_Command);
			// 
			// miposend
			// 
			this.miposend.MenuImage = null;
			resources.ApplyResources(this.miposend, "miposend");
			this.miposend.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
			this.miposend.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miposend_Command);
			// 
			// miposset
			// 
			this.miposset.MenuImage = null;
			resources.ApplyResources(this.miposset, "miposset");
			this.miposset.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
			this.miposset.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miposset_Command);
			// 
			// miposG40
			// 
			this.miposG40.MenuImage = null;
			resources.ApplyResources(this.miposG40, "miposG40");
			this.miposG40.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
			this.miposG40.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miposG40_Command);
			// 
			// miposWrkpc
			// 
			this.miposWrkpc.MenuImage = null;
			resources.ApplyResources(this.miposWrkpc, "miposWrkpc");
			this.miposWrkpc.Type = TelmeDor.VelretorMenuItem.tItemMode.Radio;
			this.miposWrkpc.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miposWrkpc_Command);
			// 
			// miposprog
			// 
			this.miposprog.MenuImage = null;
			resources.ApplyResources(this.miposprog, "miposprog");
			this.miposprog.Type = TelmeDor.VelretorMenuItem.tItemMode.Radio;
			this.miposprog.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miposprog_Command);
			// 
			// misubposrest
			// 
			this.misubposrest.MenuImage = null;
			resources.ApplyResources(this.misubposrest, "misubposrest");
			this.misubposrest.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
			this.misubposrest.Command += new TelmeDor.VelretorMenuItem.tCommand(this.misubposrest_Command);
			// 
			// misubposcurr
			// 
			this.misubposcurr.MenuImage = null;
			resources.ApplyResources(this.misubposcurr, "misubposcurr");
			this.misubposcurr.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
			this.misubposcurr.Command += new TelmeDor.VelretorMenuItem.tCommand(this.misubposcurr_Command);
			// 
			// misubposonoff
			// 
			this.misubposonoff.MenuImage = null;
			resources.ApplyResources(this.misubposonoff, "misubposonoff");
			this.misubposonoff.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			// 
			// miclearrelpos
			// 
			this.miclearrelpos.MenuImage = null;
			resources.ApplyResources(this.miclearrelpos, "miclearrelpos");
			this.miclearrelpos.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
			this.miclearrelpos.Click += new System.EventHandler(this.miclearrelpos_Click);
			// 
			// miclearrelposnull
			// 
			this.miclearrelposnull.MenuImage = null;
			resources.ApplyResources(this.miclearrelposnull, "miclearrelposnull");
			this.miclearrelposnull.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
			this.miclearrelposnull.Click += new System.EventHandler(this.miclearrelposnull_Click);
			// 
			// misubvisH
			// 
			this.misubvisH.MenuImage = null;
			resources.ApplyResources(this.misubvisH, "misubvisH");
			this.misubvisH.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
			// 
			// misubvisRot
			// 
			this.misubvisRot.MenuImage = null;
			resources.ApplyResources(this.misubvisRot, "misubvisRot");
			this.misubvisRot.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
			// 
			// misubnoformat
			// 
			this.misubnoformat.MenuImage = null;
			resources.ApplyResources(this.misubnoformat, "misubnoformat");
			this.misubnoformat.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
			this.misubnoformat.Click += new System.EventHandler(this.misubnoformat_Click);
			// 
			// misubpossetfont
			// 
			this.misubpossetfont.MenuImage = null;
			this.misubpossetfont.MenuItems.Add(this.misubpossetslt);
			this.misubpossetfont.MenuItems.Add(this.misubpossetmlt);
			this.misubpossetfont.MenuItems.Add(this.misubpossetblt);
			this.misubpossetfont.MenuItems.Add(this.misubpossetclt);
			resources.ApplyResources(this.misubpossetfont, "misubpossetfont");
			this.misubpossetfont.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			// 
			// misubpossetslt
			// 
			this.misubpossetslt.MenuImage = null;
			resources.ApplyResources(this.misubpossetslt, "misubpossetslt");
			this.misubpossetslt.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
			// 
			// misubpossetmlt
			// 
			this.misubpossetmlt.MenuImage = null;
			resources.ApplyResources(this.misubpossetmlt, "misubpossetmlt");
			this.misubpossetmlt.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
			// 
			// misubpossetblt
			// 
			this.misubpossetblt.MenuImage = null;
			resources.ApplyResources(this.misubpossetblt, "misubpossetblt");
			this.misubpossetblt.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
			// 
			// misubpossetclt
			// 
			this.misubpossetclt.MenuImage = null;
			resources.ApplyResources(this.misubpossetclt, "misubpossetclt");
			this.misubpossetclt.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
			this.misubpossetclt.Command += new TelmeDor.VelretorMenuItem.tCommand(this.misubpossetclt_Command);
			// 
			// miAutoChangeMach
			// 
			this.miAutoChangeMach.MenuImage = null;
			resources.ApplyResources(this.miAutoChangeMach, "miAutoChangeMach");
			this.miAutoChangeMach.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
			// 
			// misubposhlp
			// 
			this.misubposhlp.MenuImage = null;
			resources.ApplyResources(this.misubposhlp, "misubposhlp");
			this.misubposhlp.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
			// 
			// PosAbs
			// 
			resources.ApplyResources(this.PosAbs, "PosAbs");
			this.PosAbs.Name = "PosAbs";
			this.PosAbs.VScrollValue = 0;
			this.PosAbs.VscrollVisible = true;
			this.PosAbs.Click += new System.EventHandler(this.PosAbs_Click);
			// 
			// PosRemaind
			// 
			resources.ApplyResources(this.PosRemaind, "PosRemaind");
			this.PosRemaind.Name = "PosRemaind";
			this.PosRemaind.VScrollValue = 0;
			this.PosRemaind.VscrollVisible = true;
			this.PosRemaind.Click += new System.EventHandler(this.PosAbs_Click);
			// 
			// PosEnd
			// 
			resources.ApplyResources(this.PosEnd, "PosEnd");
			this.PosEnd.Name = "PosEnd";
			this.PosEnd.VScrollValue = 0;
			this.PosEnd.VscrollVisible = true;
			this.PosEnd.Click += new System.EventHandler(this.PosAbs_Click);
			// 
			// PosAbsText
			// 
			this.PosAbsText.BorderColor = System.Drawing.SystemColors.GrayText;
			this.PosAbsText.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
			resources.ApplyResources(this.PosAbsText, "PosAbsText");
			this.PosAbsText.MultiLine = false;
			this.PosAbsText.Name = "PosAbsText";
			this.PosAbsText.ScrollEnable = false;
			this.PosAbsText.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleCenter;
			this.PosAbsText.VisibleAllText = true;
			// 
			// PosRemaindText
			// 
			this.PosRemaindText.BorderColor = System.Drawing.SystemColors.GrayText;
			this.PosRemaindText.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
			resources.ApplyResources(this.PosRemaindText, "PosRemaindText");
			this.PosRemaindText.MultiLine = false;
			this.PosRemaindText.Name = "PosRemaindText";
			this.PosRemaindText.ScrollEnable = false;
			this.PosRemaindText.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleCenter;
			this.PosRemaindText.VisibleAllText = true;
			// 
			// PosEndText
			// 
			this.PosEndText.BorderColor = System.Drawing.SystemColors.GrayText;
			this.PosEndText.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
			resources.ApplyResources(this.PosEndText, "PosEndText");
			this.PosEndText.MultiLine = false;
			this.PosEndText.Name = "PosEndText";
			this.PosEndText.ScrollEnable = false;
			this.PosEndText.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleCenter;
			this.PosEndText.VisibleAllText = true;
			// 
			// PosG54
			// 
			this.PosG54.BorderColor = System.Drawing.SystemColors.GrayText;
			this.PosG54.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
			resources.ApplyResources(this.PosG54, "PosG54");
			this.PosG54.Text = "G54";
			this.PosG54.MultiLine = false;
			this.PosG54.Name = "PosG54";
			this.PosG54.ScrollEnable = false;
			this.PosG54.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
			this.PosG54.VisibleAllText = true;
			// 
			// PosRemaindAddDel
			// 
			this.PosRemaindAddDel.BorderColor = System.Drawing.SystemColors.GrayText;
			this.PosRemaindAddDel.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
			resources.ApplyResources(this.PosRemaindAddDel, "PosRemaindAddDel");
			this.PosRemaindAddDel.Bounds = new System.Drawing.Rectangle(100, 0, 20, 20);
			this.PosRemaindAddDel.MultiLine = false;
			this.PosRemaindAddDel.Name = "PosRemaindAddDel";
			this.PosRemaindAddDel.ScrollEnable = false;
			this.PosRemaindAddDel.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
			this.PosRemaindAddDel.VisibleAllText = true;
			// 
			// comboWorkNr
			// 
			this.comboWorkNr.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Regular);
			this.comboWorkNr.Location = new System.Drawing.Point(10, 10);
			this.comboWorkNr.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboWorkNr.Name = "comboWorkNr";
			this.comboWorkNr.Size = new System.Drawing.Size(198, 35);
			this.comboWorkNr.TabIndex = 10;
			this.comboWorkNr.SelectedIndexChanged += new System.EventHandler(this.comboWorkNr_SelectedIndexChanged);
			// 
			// FPos
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			resources.ApplyResources(this, "$this");
			this.ClientPanel.Controls.Add(comboWorkNr);
			this.ClientPanel.Controls.Add(PosRemaindAddDel);
			this.ClientPanel.Controls.Add(PosEndText);
			this.ClientPanel.Controls.Add(PosRemaindText);
			this.ClientPanel.Controls.Add(PosG54);
			this.ClientPanel.Controls.Add(PosAbsText);
			this.ClientPanel.Controls.Add(PosEnd);
			this.ClientPanel.Controls.Add(PosRemaind);
			this.ClientPanel.Controls.Add(PosAbs);
			this.Name = "FPos";
			this.Load += new System.EventHandler(this.FPos_Load);
			this.ResumeLayout(false);
		}
	}
}
