using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using TelmeDor;
using CalraDor;
using Display = CalraDor.Display;

using AlnoTo;
using AlnoTo.Direct;
using AlnoTo.Direct.Parameters;
using AlnoTo.Direct.Channel;

using CynoNex;
using GalveNia;
using VelriMex.SingleEditPanels;
using static CalraDor.Btn;
using static TelmeDor.VELRETORPanel;

namespace VelriMex
{
	public partial class SingleToolEdit : TouchRealForm
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label lToolType;
		private TelmeDor.NumericTextBox ToolType;
		private System.Windows.Forms.Label lNickName;
		private TelmeDor.NumericTextBox NickName;
		private System.Windows.Forms.Label lToolInfo;
		private TelmeDor.NumericTextBox ToolInfo;
		private System.Windows.Forms.Label lSpindle;
		private TelmeDor.NumericTextBox Spindle;
		private System.Windows.Forms.Label lFeed;
		private TelmeDor.NumericTextBox Feed;
		private SingleEditPanels.EditPanelOffsetIndexMill panel_mill;
		private SingleEditPanels.EditPanelOffsetTurn panel_lathe;
		private DataListView dataListView1;
		private CalraDor.Btn Cancel_Button;
		private CalraDor.Btn OK_Button;
		private VELRETORPanel panel_main;
		private VELRETORPanel panel_FS;
		private CalraDor.Btn btn1;
		private SingleEditPanels.EditPanelToolPot editPanelToolPot1;
		private SingleEditPanels.EditPanelFigure panel_toolwidth;
		private SingleEditPanels.EditPanelToolLife panel_life;


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Vom Windows Form-Designer generierter Code

		/// <summary>
		/// Erforderliche Methode fï¿½r die Designerunterstï¿½tzung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geï¿½ndert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.lToolType = new System.Windows.Forms.Label();
			this.lToolInfo = new System.Windows.Forms.Label();
			this.lSpindle = new System.Windows.Forms.Label();
			this.lFeed = new System.Windows.Forms.Label();
			this.lNickName = new System.Windows.Forms.Label();
			this.ToolType = new TelmeDor.NumericTextBox();
			this.NickName = new TelmeDor.NumericTextBox();
			this.ToolInfo = new TelmeDor.NumericTextBox();
			this.Spindle = new TelmeDor.NumericTextBox();
			this.Feed = new TelmeDor.NumericTextBox();
			this.panel_mill = new SingleEditPanels.EditPanelOffsetIndexMill();
			this.panel_lathe = new SingleEditPanels.EditPanelOffsetTurn();
			this.dataListView1 = new DataListView();
			this.OK_Button = new CalraDor.Btn(this.components);
			this.Cancel_Button = new CalraDor.Btn(this.components);
			this.panel_main = new VELRETORPanel(this.components);
			this.btn1 = new CalraDor.Btn(this.components);
			this.panel_FS = new VELRETORPanel(this.components);
			this.editPanelToolPot1 = new SingleEditPanels.EditPanelToolPot();
			this.panel_toolwidth = new SingleEditPanels.EditPanelFigure();
			this.panel_life = new SingleEditPanels.EditPanelToolLife();
			this.ClientPanel.SuspendLayout();
			this.panel_mill.SuspendLayout();
			this.panel_lathe.SuspendLayout();
			this.panel_main.SuspendLayout();
			this.panel_FS.SuspendLayout();
			this.SuspendLayout();
			// 
			// captionBar
			// 
			this.captionBar.Size = new System.Drawing.Size(741, 22);
			this.captionBar.Text = "SingleToolEdit";
			// 
			// ClientPanel
			// 
			this.ClientPanel.Controls.Add(this.panel_toolwidth);
			this.ClientPanel.Controls.Add(this.panel_life);
			this.ClientPanel.Controls.Add(this.editPanelToolPot1);
			this.ClientPanel.Controls.Add(this.panel_FS);
			this.ClientPanel.Controls.Add(this.panel_main);
			this.ClientPanel.Controls.Add(this.Cancel_Button);
			this.ClientPanel.Controls.Add(this.OK_Button);
			this.ClientPanel.Controls.Add(this.dataListView1);
			this.ClientPanel.Controls.Add(this.panel_lathe);
			this.ClientPanel.Controls.Add(this.panel_mill);
			this.ClientPanel.Size = new System.Drawing.Size(741, 390);
			// 
			// lToolType
			// 
			this.lToolType.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.lToolType.Location = new System.Drawing.Point(6, 10);
			this.lToolType.Name = "lToolType";
			this.lToolType.Size = new System.Drawing.Size(135, 22);
			this.lToolType.TabIndex = 6;
			this.lToolType.Text = "ToolType";
			// 
			// lToolInfo
			// 
			this.lToolInfo.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.lToolInfo.Location = new System.Drawing.Point(6, 72);
			this.lToolInfo.Name = "lToolInfo";
			this.lToolInfo.Size = new System.Drawing.Size(135, 22);
			this.lToolInfo.TabIndex = 7;
			this.lToolInfo.Text = "ToolInfo";
			// 
			// lSpindle
			// 
			this.lSpindle.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.lSpindle.Location = new System.Drawing.Point(6, 8);
			this.lSpindle.Name = "lSpindle";
			this.lSpindle.Size = new System.Drawing.Size(135, 22);
			this.lSpindle.TabIndex = 0;
			this.lSpindle.Text = "Spindle";
			// 
			// lFeed
			// 
			this.lFeed.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.lFeed.Location = new System.Drawing.Point(6, 38);
			this.lFeed.Name = "lFeed";
			this.lFeed.Size = new System.Drawing.Size(135, 22);
			this.lFeed.TabIndex = 1;
			this.lFeed.Text = "Feed";
			// 
			// lNickName
			// 
			this.lNickName.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.lNickName.Location = new System.Drawing.Point(6, 41);
			this.lNickName.Name = "lNickName";
			this.lNickName.Size = new System.Drawing.Size(135, 22);
			this.lNickName.TabIndex = 8;
			this.lNickName.Text = "NickName";
			// 
			// ToolType
			// 
			this.ToolType.AllEnabled = false;
			this.ToolType.HideSelection = false;
			this.ToolType.Location = new System.Drawing.Point(143, 7);
			this.ToolType.MaxLength = 8;
			this.ToolType.Name = "ToolType";
			this.ToolType.Size = new System.Drawing.Size(100, 20);
			this.ToolType.TabIndex = 2;
			this.ToolType.VisibleDecimal = true;
			this.ToolType.VisibleHashMark = false;
			this.ToolType.VisibleIncrement = false;
			this.ToolType.VisibleNegative = true;
			this.ToolType.WordWrap = false;
			this.ToolType.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Data_KeyDown);
			this.ToolType.Validating += new System.ComponentModel.CancelEventHandler(this.Data_Validating);
			// 
			// NickName
			// 
			this.NickName.AllEnabled = true;
			this.NickName.HideSelection = false;
			this.NickName.Location = new System.Drawing.Point(143, 38);
			this.NickName.MaxLength = 31;
			this.NickName.Name = "NickName";
			this.NickName.Size = new System.Drawing.Size(100, 20);
			this.NickName.TabIndex = 3;
			this.NickName.VisibleDecimal = true;
			this.NickName.VisibleHashMark = false;
			this.NickName.VisibleIncrement = false;
			this.NickName.VisibleNegative = true;
			this.NickName.WordWrap = false;
			this.NickName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Data_KeyDown);
			this.NickName.Validating += new System.ComponentModel.CancelEventHandler(this.Data_Validating);
			// 
			// ToolInfo
			// 
			this.ToolInfo.AllEnabled = false;
			this.ToolInfo.HideSelection = false;
			this.ToolInfo.Location = new System.Drawing.Point(143, 69);
			this.ToolInfo.MaxLength = 8;
			this.ToolInfo.Name = "ToolInfo";
			this.ToolInfo.Size = new System.Drawing.Size(47, 20);
			this.ToolInfo.TabIndex = 4;
			this.ToolInfo.TabStop = false;
			this.ToolInfo.VisibleDecimal = true;
			this.ToolInfo.VisibleHashMark = false;
			this.ToolInfo.VisibleIncrement = false;
			this.ToolInfo.VisibleNegative = true;
			this.ToolInfo.WordWrap = false;
			// 
			// Spindle
			// 
			this.Spindle.AllEnabled = false;
			this.Spindle.HideSelection = false;
			this.Spindle.Location = new System.Drawing.Point(143, 5);
			this.Spindle.MaxLength = 9;
			this.Spindle.Name = "Spindle";
			this.Spindle.Size = new System.Drawing.Size(100, 20);
			this.Spindle.TabIndex = 26;
			this.Spindle.VisibleDecimal = true;
			this.Spindle.VisibleHashMark = false;
			this.Spindle.VisibleIncrement = false;
			this.Spindle.VisibleNegative = true;
			this.Spindle.WordWrap = false;
			this.Spindle.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Data_KeyDown);
			this.Spindle.Validating += new System.ComponentModel.CancelEventHandler(this.Data_Validating);
			// 
			// Feed
			// 
			this.Feed.AllEnabled = false;
			this.Feed.HideSelection = false;
			this.Feed.Location = new System.Drawing.Point(143, 35);
			this.Feed.MaxLength = 9;
			this.Feed.Name = "Feed";
			this.Feed.Size = new System.Drawing.Size(100, 20);
			this.Feed.TabIndex = 27;
			this.Feed.VisibleDecimal = true;
			this.Feed.VisibleHashMark = false;
			this.Feed.VisibleIncrement = false;
			this.Feed.VisibleNegative = true;
			this.Feed.WordWrap = false;
			this.Feed.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Data_KeyDown);
			this.Feed.Validating += new System.ComponentModel.CancelEventHandler(this.Data_Validating);
			// 
			// panel_mill
			// 
			this.panel_mill.BorderColor = System.Drawing.SystemColors.GrayText;
			this.panel_mill.BorderStyle = VELRETORPanel.tBorderStyle.Single;
			this.panel_mill.Location = new System.Drawing.Point(260, 6);
			this.panel_mill.Name = "panel_mill";
			this.panel_mill.Size = new System.Drawing.Size(248, 231);
			this.panel_mill.TabIndex = 30;
			// 
			// panel_lathe
			// 
			this.panel_lathe.AutoScroll = true;
			this.panel_lathe.BorderColor = System.Drawing.SystemColors.GrayText;
			this.panel_lathe.BorderStyle = VELRETORPanel.tBorderStyle.Single;
			this.panel_lathe.Location = new System.Drawing.Point(260, 6);
			this.panel_lathe.Name = "panel_lathe";
			this.panel_lathe.Size = new System.Drawing.Size(248, 231);
			this.panel_lathe.TabIndex = 29;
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
			this.dataListView1.CaptionVisible = true;
			this.dataListView1.CurrentRowIndex = -1;
			this.dataListView1.DataSource = null;
			this.dataListView1.DataSourceIDIndexToFixText = 0;
			this.dataListView1.EnableRowGoto = false;
			this.dataListView1.EnterToNext = true;
			this.dataListView1.Location = new System.Drawing.Point(514, 6);
			this.dataListView1.Name = "dataListView1";
			this.dataListView1.ReadOnly = false;
			this.dataListView1.RowGotoText = "";
			this.dataListView1.RowHeadersCommon = 0;
			this.dataListView1.RowHeadersText = "";
			this.dataListView1.RowHeadersTextMax = "";
			this.dataListView1.RowHeadersVisible = true;
			this.dataListView1.SearchNextNoLabel = false;
			this.dataListView1.SelectFullRow = false;
			this.dataListView1.Size = new System.Drawing.Size(220, 367);
			this.dataListView1.TabIndex = 28;
			// 
			// OK_Button
			// 
			this.OK_Button.BorderColor = System.Drawing.SystemColors.GrayText;
			this.OK_Button.BorderRounded = true;
			this.OK_Button.BorderStyle = CalraDor.Btn.tBorderStyle.Single;
			this.OK_Button.ButtonImage = null;
			this.OK_Button.ButtonImageFit = false;
			this.OK_Button.ButtonSecondImage = null;
			this.OK_Button.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
			this.OK_Button.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
			this.OK_Button.InactiveForeColor = System.Drawing.SystemColors.GrayText;
			this.OK_Button.Location = new System.Drawing.Point(297, 325);
			this.OK_Button.Name = "OK_Button";
			this.OK_Button.SelectedBackColor = System.Drawing.SystemColors.Highlight;
			this.OK_Button.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
			this.OK_Button.Size = new System.Drawing.Size(66, 41);
			this.OK_Button.StayDown = false;
			this.OK_Button.TabIndex = 0;
			this.OK_Button.Text = "OK";
			this.OK_Button.TransparentImage = false;
			this.OK_Button.Click += new System.EventHandler(this.OK_Button_Click);
			// 
			// Cancel_Button
			// 
			this.Cancel_Button.BorderColor = System.Drawing.SystemColors.GrayText;
			this.Cancel_Button.BorderRounded = true;
			this.Cancel_Button.BorderStyle = CalraDor.Btn.tBorderStyle.Single;
			this.Cancel_Button.ButtonImage = null;
			this.Cancel_Button.ButtonImageFit = false;
			this.Cancel_Button.ButtonSecondImage = null;
			this.Cancel_Button.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
			this.Cancel_Button.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
			this.Cancel_Button.InactiveForeColor = System.Drawing.SystemColors.GrayText;
			this.Cancel_Button.Location = new System.Drawing.Point(403, 325);
			this.Cancel_Button.Name = "Cancel_Button";
			this.Cancel_Button.SelectedBackColor = System.Drawing.SystemColors.Highlight;
			this.Cancel_Button.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
			this.Cancel_Button.Size = new System.Drawing.Size(66, 41);
			this.Cancel_Button.StayDown = false;
			this.Cancel_Button.TabIndex = 1;
			this.Cancel_Button.Text = "Cancel";
			this.Cancel_Button.TransparentImage = false;
			this.Cancel_Button.Click += new System.EventHandler(this.Cancel_Button_Click);
			// 
			// panel_main
			// 
			this.panel_main.BorderColor = System.Drawing.SystemColors.GrayText;
			this.panel_main.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.None;
			this.panel_main.Controls.Add(this.btn1);
			this.panel_main.Controls.Add(this.lToolType);
			this.panel_main.Controls.Add(this.lToolInfo);
			this.panel_main.Controls.Add(this.lNickName);
			this.panel_main.Controls.Add(this.ToolType);
			this.panel_main.Controls.Add(this.NickName);
			this.panel_main.Controls.Add(this.ToolInfo);
			this.panel_main.Location = new System.Drawing.Point(6, 61);
			this.panel_main.Name = "panel_main";
			this.panel_main.Size = new System.Drawing.Size(248, 100);
			this.panel_main.TabIndex = 3;
			// 
			// btn1
			// 
			this.btn1.BorderColor = System.Drawing.SystemColors.ControlLight;
			this.btn1.BorderRounded = true;
			this.btn1.BorderStyle = CalraDor.Btn.tBorderStyle.Single;
			this.btn1.ButtonImage = null;
			this.btn1.ButtonImageFit = true;
			this.btn1.ButtonSecondImage = null;
			this.btn1.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.btn1.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
			this.btn1.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
			this.btn1.InactiveForeColor = System.Drawing.SystemColors.GrayText;
			this.btn1.Location = new System.Drawing.Point(196, 68);
			this.btn1.Name = "btn1";
			this.btn1.SelectedBackColor = System.Drawing.SystemColors.Highlight;
			this.btn1.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
			this.btn1.Size = new System.Drawing.Size(47, 25);
			this.btn1.StayDown = false;
			this.btn1.TabIndex = 5;
			this.btn1.Text = "Edit";
			this.btn1.TransparentImage = false;
			this.btn1.Click += new System.EventHandler(this.btn1_Click);
			// 
			// panel_FS
			// 
			this.panel_FS.BorderColor = System.Drawing.SystemColors.GrayText;
			this.panel_FS.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.None;
			this.panel_FS.Controls.Add(this.lSpindle);
			this.panel_FS.Controls.Add(this.lFeed);
			this.panel_FS.Controls.Add(this.Spindle);
			this.panel_FS.Controls.Add(this.Feed);
			this.panel_FS.Location = new System.Drawing.Point(260, 243);
			this.panel_FS.Name = "panel_FS";
			this.panel_FS.Size = new System.Drawing.Size(248, 67);
			this.panel_FS.TabIndex = 1;
			// 
			// editPanelToolPot1
			// 
			this.editPanelToolPot1.BorderColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.editPanelToolPot1.BorderStyle = VELRETORPanel.tBorderStyle.Single;
			this.editPanelToolPot1.CartAndPotNum = null;
			this.editPanelToolPot1.Location = new System.Drawing.Point(6, 6);
			this.editPanelToolPot1.Name = "editPanelToolPot1";
			this.editPanelToolPot1.ShowToolType = false;
			this.editPanelToolPot1.Size = new System.Drawing.Size(248, 49);
			this.editPanelToolPot1.TabIndex = 31;
			this.editPanelToolPot1.ToolRow = -1;
			// 
			// panel_toolwidth
			// 
			this.panel_toolwidth.BorderColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.panel_toolwidth.BorderStyle = VELRETORPanel.tBorderStyle.Single;
			this.panel_toolwidth.CartAndPotNum = null;
			this.panel_toolwidth.Location = new System.Drawing.Point(6, 167);
			this.panel_toolwidth.Name = "panel_toolwidth";
			this.panel_toolwidth.Size = new System.Drawing.Size(248, 70);
			this.panel_toolwidth.TabIndex = 0;
			// 
			// panel_life
			// 
			this.panel_life.BorderColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.panel_life.BorderStyle = VELRETORPanel.tBorderStyle.Single;
			this.panel_life.CartAndPotNum = null;
			this.panel_life.LifeCountTimeBased = false;
			this.panel_life.Location = new System.Drawing.Point(6, 243);
			this.panel_life.Name = "panel_life";
			this.panel_life.Size = new System.Drawing.Size(248, 130);
			this.panel_life.TabIndex = 0;
			// 
			// SingleToolEdit
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(745, 416);
			this.ClientSizeMain = new System.Drawing.Size(741, 390);
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "SingleToolEdit";
			this.Text = "SingleToolEdit";
			this.ClientPanel.ResumeLayout(false);
			this.panel_mill.ResumeLayout(false);
			this.panel_mill.PerformLayout();
			this.panel_lathe.ResumeLayout(false);
			this.panel_lathe.PerformLayout();
			this.panel_main.ResumeLayout(false);
			this.panel_main.PerformLayout();
			this.panel_FS.ResumeLayout(false);
			this.panel_FS.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion
	}
}
