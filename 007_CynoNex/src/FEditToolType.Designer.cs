using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CynoNex
{
	public partial class FEditToolType : CalraDor.TouchRealForm
	{
		#region Constructor, Close form

		private void InitializeComponent()
		{
			components = new Container();
			tabcontrolMain = new TabControl();
			tabpageCommon = new TabPage();
			tabpageInsert = new TabPage();
			tabpageHolder = new TabPage();
			pictureBoxM = new PictureBox();
			labelType = new Label();
			comboType = new ComboBox();
			panelMillMain = new Panel();
			textComment = new TelmeDor.NumericTextBox();
			labelComment = new Label();
			labelRcorner = new Label();
			textRwear = new TelmeDor.NumericTextBox();
			textRgeo = new TelmeDor.NumericTextBox();
			labelToolDia = new Label();
			textDwear = new TelmeDor.NumericTextBox();
			textDgeo = new TelmeDor.NumericTextBox();
			labelWear = new Label();
			labelGeometry = new Label();
			labelToolLength = new Label();
			textLwear = new TelmeDor.NumericTextBox();
			textLgeo = new TelmeDor.NumericTextBox();
			comboQ = new ComboBox();
			labelQ = new Label();
			labelToolAngle = new Label();
			textTipAngle = new TelmeDor.NumericTextBox();
			textCutlength = new TelmeDor.NumericTextBox();
			labelCutLength = new Label();
			labelTeethNr = new Label();
			textShaftDia = new TelmeDor.NumericTextBox();
			labelShaftDia = new Label();
			numTeeth = new NumericUpDown();
			panelMill = new Panel();
			panelLathe = new Panel();
			textExtraE = new TelmeDor.NumericTextBox();
			labelExtraE = new Label();
			labelExtraD = new Label();
			textExtraD = new TelmeDor.NumericTextBox();
			textExtraC = new TelmeDor.NumericTextBox();
			labelExtraC = new Label();
			labelTThink = new Label();
			textThink = new TelmeDor.NumericTextBox();
			textTlength = new TelmeDor.NumericTextBox();
			labelTlength = new Label();
			labelTwidth = new Label();
			textTwidth = new TelmeDor.NumericTextBox();
			textTAngle = new TelmeDor.NumericTextBox();
			labelTAngle = new Label();
			labelTDia = new Label();
			textTDia = new TelmeDor.NumericTextBox();
			panelLatheMain = new Panel();
			labelCornerT = new Label();
			textRwearT = new TelmeDor.NumericTextBox();
			textRgeoT = new TelmeDor.NumericTextBox();
			textComT = new TelmeDor.NumericTextBox();
			labelCommT = new Label();
			labelZlength = new Label();
			textZwear = new TelmeDor.NumericTextBox();
			textZgeo = new TelmeDor.NumericTextBox();
			labelYlength = new Label();
			textYwear = new TelmeDor.NumericTextBox();
			textYgeo = new TelmeDor.NumericTextBox();
			labelWearT = new Label();
			labelGeoT = new Label();
			labelXlength = new Label();
			textXwear = new TelmeDor.NumericTextBox();
			textXgeo = new TelmeDor.NumericTextBox();
			labelQT = new Label();
			comboSubtype = new TelmeDor.VELRETORComboBox();
			labelSubtype = new Label();
			comboQT = new ComboBox();
			pictureBoxT = new PictureBox();
			comboDir = new TelmeDor.VELRETORComboBox();
			labelDir = new Label();
			comboTypeT = new TelmeDor.VELRETORComboBox();
			labelTypeT = new Label();
			btnOk = new CalraDor.BtnOnOff(components);
			btnCancel = new CalraDor.BtnOnOff(components);
			btnClearM1 = new CalraDor.BtnOnOff();
			btnClearM2 = new CalraDor.BtnOnOff();
			btnClearM3 = new CalraDor.BtnOnOff();
			btnClearM4 = new CalraDor.BtnOnOff();
			btnClearM5 = new CalraDor.BtnOnOff();
			labelDmin = new Label();
			labelDmax = new Label();
			pDminMaxRepl = new PictureBox();
			labelPlus1 = new Label();
			labelPlus2 = new Label();
			labelPlus3 = new Label();
			labelPlus4 = new Label();
			labelSum1 = new Label();
			labelSum2 = new Label();
			labelSum3 = new Label();
			labelSum4 = new Label();
			labelUnit = new Label();
			labelUnitAngle = new Label();
			labelHolderType = new Label();
			comboHolderType = new TelmeDor.VELRETORComboBox();
			labelHandType = new Label();
			comboHandType = new TelmeDor.VELRETORComboBox();
			labelArborLength = new Label();
			textboxArborLength = new TelmeDor.NumericTextBox();
			labelArborWidth = new Label();
			textboxArborWidth = new TelmeDor.NumericTextBox();
			labelArborCornLength = new Label();
			textboxArborCornLength = new TelmeDor.NumericTextBox();
			labelArborCornWidth = new Label();
			textboxArborCornWidth = new TelmeDor.NumericTextBox();
			labelArborAngle = new Label();
			textboxArborAngle = new TelmeDor.NumericTextBox();
			labelArborOverLength = new Label();
			textboxArborOverLength = new TelmeDor.NumericTextBox();
			labelArborOverWidth = new Label();
			textboxArborOverWidth = new TelmeDor.NumericTextBox();
			labelShaftLength = new Label();
			textboxShaftLength = new TelmeDor.NumericTextBox();
			labelShaftWidth = new Label();
			textboxShaftWidth = new TelmeDor.NumericTextBox();
			labelHolderHeight = new Label();
			labelHolderError = new Label();
			textboxHolderHeight = new TelmeDor.NumericTextBox();
			labelStandard = new Label();
			textboxStandard = new TelmeDor.NumericTextBox();
			btnClearStandard = new CalraDor.BtnOnOff();
			btnOkStandard = new CalraDor.BtnOnOff();
			panelPic = new Panel();
			panelOk = new Panel();
			((ISupportInitialize)(pDminMaxRepl)).BeginInit();
			((ISupportInitialize)(pictureBoxM)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(numTeeth)).BeginInit();
			panelPic.SuspendLayout();
			panelOk.SuspendLayout();
			panelMill.SuspendLayout();
			panelMillMain.SuspendLayout();
			panelLathe.SuspendLayout();
			panelLatheMain.SuspendLayout();
			tabpageCommon.SuspendLayout();
			tabpageInsert.SuspendLayout();
			tabpageHolder.SuspendLayout();
			((ISupportInitialize)(pictureBoxT)).BeginInit();
			ClientPanel.SuspendLayout();
			SuspendLayout();
			// 
			// ClientPanel
			// 
			ClientPanel.Controls.Add(tabcontrolMain);
			// 
			// tabcontrolMain
			// 
			tabcontrolMain.Controls.Add(tabpageCommon);
			tabcontrolMain.Controls.Add(tabpageInsert);
			tabcontrolMain.Controls.Add(tabpageHolder);
			tabcontrolMain.Dock = DockStyle.Fill;
			tabcontrolMain.ItemSize = new Size(200, 50);
			tabcontrolMain.Location = new Point(0, 0);
			tabcontrolMain.Name = "tabcontrolMain";
			tabcontrolMain.SelectedIndex = 0;
			tabcontrolMain.Size = new Size(816, 504);
			tabcontrolMain.TabIndex = 10;
			tabcontrolMain.SelectedIndexChanged += TabcontrolMain_SelectedIndexChanged;
			// 
			// tabpageCommon
			// 
			tabpageCommon.Controls.Add(panelLatheMain);
			tabpageCommon.Controls.Add(panelMillMain);
			tabpageCommon.Controls.Add(comboType);
			tabpageCommon.Controls.Add(labelType);
			tabpageCommon.Controls.Add(comboTypeT);
			tabpageCommon.Controls.Add(labelTypeT);
			tabpageCommon.Controls.Add(comboDir);
			tabpageCommon.Controls.Add(labelDir);
			tabpageCommon.Controls.Add(panelPic);
			tabpageCommon.Controls.Add(panelOk);
			tabpageCommon.Location = new Point(4, 54);
			tabpageCommon.Name = "tabpageCommon";
			tabpageCommon.Size = new Size(808, 446);
			tabpageCommon.TabIndex = 0;
			tabpageCommon.Text = "Adatok";
			//	
			// tabpageInsert
			//
			tabpageInsert.Controls.Add(labelSubtype);
			tabpageInsert.Controls.Add(comboSubtype);
			tabpageInsert.Controls.Add(btnOkStandard);
			tabpageInsert.Controls.Add(btnClearStandard);
			tabpageInsert.Controls.Add(textboxStandard);
			tabpageInsert.Controls.Add(labelStandard);
			tabpageInsert.Controls.Add(panelMill);
			tabpageInsert.Controls.Add(panelLathe);
			tabpageInsert.Location = new Point(4, 54);
			tabpageInsert.Name = "tabpageInsert";
			tabpageInsert.Size = new Size(808, 446);
			tabpageInsert.TabIndex = 1;
			tabpageInsert.Text = "Cutting part";
			//	
			// tabpageHolder
			//
			tabpageHolder.Controls.Add(labelHandType);
			tabpageHolder.Controls.Add(comboHandType);
			tabpageHolder.Controls.Add(labelHolderType);
			tabpageHolder.Controls.Add(comboHolderType);
			tabpageHolder.Controls.Add(labelArborLength);
			tabpageHolder.Controls.Add(textboxArborLength);
			tabpageHolder.Controls.Add(labelArborWidth);
			tabpageHolder.Controls.Add(textboxArborWidth);
			tabpageHolder.Controls.Add(labelArborCornLength);
			tabpageHolder.Controls.Add(textboxArborCornLength);
			tabpageHolder.Controls.Add(labelArborCornWidth);
			tabpageHolder.Controls.Add(textboxArborCornWidth);
			tabpageHolder.Controls.Add(labelArborAngle);
			tabpageHolder.Controls.Add(textboxArborAngle);
			tabpageHolder.Controls.Add(labelShaftLength);
			tabpageHolder.Controls.Add(textboxShaftLength);
			tabpageHolder.Controls.Add(labelShaftWidth);
			tabpageHolder.Controls.Add(textboxShaftWidth);
			tabpageHolder.Controls.Add(labelHolderHeight);
			tabpageHolder.Controls.Add(textboxHolderHeight);
			tabpageHolder.Controls.Add(labelArborOverLength);
			tabpageHolder.Controls.Add(textboxArborOverLength);
			tabpageHolder.Controls.Add(labelArborOverWidth);
			tabpageHolder.Controls.Add(textboxArborOverWidth);
			tabpageHolder.Location = new Point(4, 54);
			tabpageHolder.Name = "tabpageHolder";
			tabpageHolder.Size = new Size(808, 446);
			tabpageHolder.TabIndex = 2;
			tabpageHolder.Text = "Holder part";
			//
			// panelOk
			// 
			panelOk.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			panelOk.Controls.Add(btnCancel);
			panelOk.Controls.Add(btnOk);
			panelOk.Location = new Point(408, 381);
			panelOk.Size = new Size(400, 45);
			//
			// panelPic
			//
			panelPic.Controls.Add(pictureBoxT);
			panelPic.Controls.Add(labelHolderError);
			panelPic.Location = new Point(0, 0);
			panelPic.Size = new Size(213, 500);
			panelPic.Dock = DockStyle.Left;
			// 
			// pictureBoxM
			// 
			pictureBoxM.Location = new Point(10, 10);
			pictureBoxM.Name = "pictureBoxM";
			pictureBoxM.Size = new Size(200, 416);
			pictureBoxM.TabIndex = 0;
			pictureBoxM.TabStop = false;
			// 
			// labelType
			// 
			labelType.AutoSize = false;
			labelType.Font = new Font(TelmeDor.Config.FontNameForm, 9.75F, TelmeDor.Config.FontStyleText);
			labelType.Location = new Point(220, 15);
			labelType.Name = "labelType";
			labelType.Size = new Size(70, 32);
			labelType.TabIndex = 1;
			labelType.Text = "Type:";
			labelType.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// comboType
			// 
			comboType.Font = new Font(TelmeDor.Config.FontNameForm, 12F, TelmeDor.Config.FontStyleText);
			comboType.FormattingEnabled = true;
			comboType.Location = new Point(290, 15);
			comboType.Name = "comboType";
			comboType.Size = new Size(200, 32);
			comboType.TabIndex = 0;
			comboType.GotFocus += comboMill_GotFocus;
			// 
			// labelUnit
			// 
			labelUnit.AutoSize = false;
			labelUnit.Font = new Font(TelmeDor.Config.FontNameForm, 9.75F, TelmeDor.Config.FontStyleText);
			labelUnit.Location = new Point(480, 5);
			labelUnit.Name = "labelUnit";
			labelUnit.Size = new Size(120, 26);
			labelUnit.Text = "[mm]";
			labelUnit.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// panelMillMain
			// 
			panelMillMain.BorderStyle = BorderStyle.FixedSingle;
			panelMillMain.Controls.Add(labelPlus1);
			panelMillMain.Controls.Add(labelPlus2);
			panelMillMain.Controls.Add(labelPlus3);
			panelMillMain.Controls.Add(labelSum1);
			panelMillMain.Controls.Add(labelSum2);
			panelMillMain.Controls.Add(labelSum3);
			panelMillMain.Controls.Add(pDminMaxRepl);
			panelMillMain.Controls.Add(labelDmin);
			panelMillMain.Controls.Add(labelDmax);
			panelMillMain.Controls.Add(btnClearM1);
			panelMillMain.Controls.Add(btnClearM2);
			panelMillMain.Controls.Add(btnClearM3);
			panelMillMain.Controls.Add(btnClearM4);
			panelMillMain.Controls.Add(textComment);
			panelMillMain.Controls.Add(labelComment);
			panelMillMain.Controls.Add(labelRcorner);
			panelMillMain.Controls.Add(textRwear);
			panelMillMain.Controls.Add(textRgeo);
			panelMillMain.Controls.Add(labelToolDia);
			panelMillMain.Controls.Add(textDwear);
			panelMillMain.Controls.Add(textDgeo);
			panelMillMain.Controls.Add(labelWear);
			panelMillMain.Controls.Add(labelGeometry);
			panelMillMain.Controls.Add(labelToolLength);
			panelMillMain.Controls.Add(textLwear);
			panelMillMain.Controls.Add(textLgeo);
			panelMillMain.Controls.Add(labelUnit);
			panelMillMain.Location = new Point(220, 75);
			panelMillMain.Name = "panelMillMain";
			panelMillMain.Size = new Size(584, 300);
			panelMillMain.TabIndex = 3;
			// 
			// textComment
			// 
			textComment.AllEnabled = true;
			textComment.Font = new Font(TelmeDor.Config.FontNameForm, 12F, TelmeDor.Config.FontStyleText);
			textComment.Location = new Point(200, 230);
			textComment.Name = "textComment";
			textComment.Size = new Size(321, 26);
			textComment.TabIndex = 19;
			textComment.WordWrap = true;
			textComment.GotFocus += textMillAll_GotFocus;
			textComment.KeyDown += textMillAll_KeyDown;
			// 
			// labelComment
			// 
			labelComment.AutoSize = false;
			labelComment.Font = new Font(TelmeDor.Config.FontNameForm, 9.75F, TelmeDor.Config.FontStyleText);
			labelComment.Location = new Point(15, 230);
			labelComment.Name = "labelComment";
			labelComment.Size = new Size(185, 26);
			labelComment.TabIndex = 18;
			labelComment.Text = "Comment:";
			labelComment.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// labelRcorner
			// 
			labelRcorner.AutoSize = false;
			labelRcorner.Font = new Font(TelmeDor.Config.FontNameForm, 9.75F, TelmeDor.Config.FontStyleText);
			labelRcorner.Location = new Point(15, 170);
			labelRcorner.Name = "labelRcorner";
			labelRcorner.Size = new Size(185, 26);
			labelRcorner.TabIndex = 14;
			labelRcorner.Text = "Tool corner radius:";
			labelRcorner.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// textRwear
			// 
			textRwear.IndexItemNr = 4;
			textRwear.Font = new Font(TelmeDor.Config.FontNameForm, 12F, TelmeDor.Config.FontStyleText);
			textRwear.Location = new Point(340, 170);
			textRwear.Name = "textRwear";
			textRwear.Size = new Size(101, 26);
			textRwear.TabIndex = 16;
			textRwear.GotFocus += textMillAll_GotFocus;
			textRwear.KeyDown += textMillAll_KeyDown;
			textRwear.TextChanged += textMillAll_TextChanged;
			// 
			// textRgeo
			// 
			textRgeo.IndexItemNr = 4;
			textRgeo.Font = new Font(TelmeDor.Config.FontNameForm, 12F, TelmeDor.Config.FontStyleText);
			textRgeo.Location = new Point(200, 170);
			textRgeo.Name = "textRgeo";
			textRgeo.Size = new Size(100, 26);
			textRgeo.TabIndex = 15;
			textRgeo.GotFocus += textMillAll_GotFocus;
			textRgeo.KeyDown += textMillAll_KeyDown;
			textRgeo.TextChanged += textMillAll_TextChanged;
			// 
			// labelPlus3
			// 
			labelPlus3.AutoSize = false;
			labelPlus3.Font = new Font(TelmeDor.Config.FontNameForm, 9.75F, TelmeDor.Config.FontStyleText);
			labelPlus3.Location = new Point(300, 170);
			labelPlus3.Name = "labelPlus3";
			labelPlus3.Size = new Size(40, 26);
			labelPlus3.Text = "+";
			labelPlus3.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// labelPlus4
			// 
			labelPlus4.AutoSize = false;
			labelPlus4.Font = new Font(TelmeDor.Config.FontNameForm, 9.75F, TelmeDor.Config.FontStyleText);
			labelPlus4.Location = new Point(256, 170);
			labelPlus4.Name = "labelPlus4";
			labelPlus4.Size = new Size(40, 26);
			labelPlus4.Text = "+";
			labelPlus4.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// labelSum3
			// 
			labelSum3.AutoSize = false;
			labelSum3.Font = new Font(TelmeDor.Config.FontNameForm, 9.75F, TelmeDor.Config.FontStyleText);
			labelSum3.Location = new Point(470, 170);
			labelSum3.Name = "labelSum3";
			labelSum3.Size = new Size(80, 26);
			labelSum3.Text = "= 0.000";
			labelSum3.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// labelToolDia
			// 
			labelToolDia.AutoSize = false;
			labelToolDia.Font = new Font(TelmeDor.Config.FontNameForm, 9.75F, TelmeDor.Config.FontStyleText);
			labelToolDia.Location = new Point(15, 90);
			labelToolDia.Name = "labelToolDia";
			labelToolDia.Size = new Size(185, 26);
			labelToolDia.TabIndex = 10;
			labelToolDia.Text = "Tool diameter:";
			labelToolDia.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// textDwear
			// 
			textDwear.IndexItemNr = 2;
			textDwear.Font = new Font(TelmeDor.Config.FontNameForm, 12F, TelmeDor.Config.FontStyleText);
			textDwear.Location = new Point(340, 90);
			textDwear.Name = "textDwear";
			textDwear.Size = new Size(101, 26);
			textDwear.TabIndex = 12;
			textDwear.GotFocus += textMillAll_GotFocus;
			textDwear.KeyDown += textMillAll_KeyDown;
			textDwear.TextChanged += textMillAll_TextChanged;
			// 
			// textDgeo
			// 
			textDgeo.IndexItemNr = 2;
			textDgeo.Font = new Font(TelmeDor.Config.FontNameForm, 12F, TelmeDor.Config.FontStyleText);
			textDgeo.Location = new Point(200, 90);
			textDgeo.Name = "textDgeo";
			textDgeo.Size = new Size(100, 26);
			textDgeo.TabIndex = 11;
			textDgeo.GotFocus += textMillAll_GotFocus;
			textDgeo.KeyDown += textMillAll_KeyDown;
			textDgeo.TextChanged += textMillAll_TextChanged;
			// 
			// labelPlus2
			// 
			labelPlus2.AutoSize = false;
			labelPlus2.Font = new Font(TelmeDor.Config.FontNameForm, 9.75F, TelmeDor.Config.FontStyleText);
			labelPlus2.Location = new Point(300, 90);
			labelPlus2.Name = "labelPlus2";
			labelPlus2.Size = new Size(40, 26);
			labelPlus2.Text = "+";
			labelPlus2.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// labelSum2
			// 
			labelSum2.AutoSize = false;
			labelSum2.Font = new Font(TelmeDor.Config.FontNameForm, 9.75F, TelmeDor.Config.FontStyleText);
			labelSum2.Location = new Point(470, 90);
			labelSum2.Name = "labelSum2";
			labelSum2.Size = new Size(80, 26);
			labelSum2.Text = "= 0.000";
			labelSum2.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// labelDmax
			// 
			labelDmax.AutoSize = false;
			labelDmax.Font = new Font(TelmeDor.Config.FontNameForm, 9.75F, TelmeDor.Config.FontStyleText);
			labelDmax.Location = new Point(340, 120);
			labelDmax.Name = "labelDmax";
			labelDmax.Size = new Size(140, 26);
			labelDmax.Text = "Dmax:";
			labelDmax.TextAlign = ContentAlignment.MiddleLeft;
			labelDmax.DoubleClick += LabelDmax_DoubleClick;
			// 
			// labelDmin
			// 
			labelDmin.AutoSize = false;
			labelDmin.Font = new Font(TelmeDor.Config.FontNameForm, 9.75F, TelmeDor.Config.FontStyleText);
			labelDmin.Location = new Point(200, 120);
			labelDmin.Name = "labelDmin";
			labelDmin.Size = new Size(140, 26);
			labelDmin.Text = "Dmin:";
			labelDmin.TextAlign = ContentAlignment.MiddleLeft;
			labelDmin.DoubleClick += LabelDmax_DoubleClick;
			// 
			// pDminMaxRepl
			// 
			pDminMaxRepl.Location = new Point(300, 120);
			pDminMaxRepl.Name = "pDminMaxRepl";
			pDminMaxRepl.Size = new Size(40, 26);
			pDminMaxRepl.TabIndex = 30;
			pDminMaxRepl.TabStop = false;
			// 
			// labelWear
			// 
			labelWear.AutoSize = false;
			labelWear.Font = new Font(TelmeDor.Config.FontNameForm, 9.75F, TelmeDor.Config.FontStyleText);
			labelWear.Location = new Point(340, 5);
			labelWear.Name = "labelWear";
			labelWear.Size = new Size(100, 26);
			labelWear.TabIndex = 5;
			labelWear.Text = "Wear";
			labelWear.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// labelGeometry
			// 
			labelGeometry.AutoSize = false;
			labelGeometry.Font = new Font(TelmeDor.Config.FontNameForm, 9.75F, TelmeDor.Config.FontStyleText);
			labelGeometry.Location = new Point(200, 5);
			labelGeometry.Name = "labelGeometry";
			labelGeometry.Size = new Size(100, 26);
			labelGeometry.TabIndex = 4;
			labelGeometry.Text = "Geometry";
			labelGeometry.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// labelToolLength
			// 
			labelToolLength.AutoSize = false;
			labelToolLength.Font = new Font(TelmeDor.Config.FontNameForm, 9.75F, TelmeDor.Config.FontStyleText);
			labelToolLength.Location = new Point(15, 35);
			labelToolLength.Name = "labelToolLength";
			labelToolLength.Size = new Size(185, 26);
			labelToolLength.TabIndex = 6;
			labelToolLength.Text = "Tool length:";
			labelToolLength.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// textLwear
			// 
			textLwear.IndexItemNr = 0;
			textLwear.Font = new Font(TelmeDor.Config.FontNameForm, 12F, TelmeDor.Config.FontStyleText);
			textLwear.Location = new Point(340, 35);
			textLwear.Name = "textLwear";
			textLwear.Size = new Size(101, 26);
			textLwear.TabIndex = 8;
			textLwear.GotFocus += textMillAll_GotFocus;
			textLwear.KeyDown += textMillAll_KeyDown;
			textLwear.TextChanged += textMillAll_TextChanged;
			// 
			// textLgeo
			// 
			textLgeo.IndexItemNr = 0;
			textLgeo.Font = new Font(TelmeDor.Config.FontNameForm, 12F, TelmeDor.Config.FontStyleText);
			textLgeo.Location = new Point(200, 35);
			textLgeo.Name = "textLgeo";
			textLgeo.Size = new Size(100, 26);
			textLgeo.TabIndex = 7;
			textLgeo.GotFocus += textMillAll_GotFocus;
			textLgeo.KeyDown += textMillAll_KeyDown;
			textLgeo.TextChanged += textMillAll_TextChanged;
			// 
			// labelPlus1
			// 
			labelPlus1.AutoSize = false;
			labelPlus1.Font = new Font(TelmeDor.Config.FontNameForm, 9.75F, TelmeDor.Config.FontStyleText);
			labelPlus1.Location = new Point(300, 35);
			labelPlus1.Name = "labelPlus1";
			labelPlus1.Size = new Size(40, 26);
			labelPlus1.Text = "+";
			labelPlus1.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// labelSum1
			// 
			labelSum1.AutoSize = false;
			labelSum1.Font = new Font(TelmeDor.Config.FontNameForm, 9.75F, TelmeDor.Config.FontStyleText);
			labelSum1.Location = new Point(470, 35);
			labelSum1.Name = "labelSum1";
			labelSum1.Size = new Size(80, 26);
			labelSum1.Text = "= 0.000";
			labelSum1.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// btnClearM1
			// 
			btnClearM1.Font = new Font(TelmeDor.Config.FontNameForm, 12F, TelmeDor.Config.FontStyleText);
			btnClearM1.Location = new Point(440, 35);
			btnClearM1.Name = "btnClearM1";
			btnClearM1.Size = new Size(30, 26);
			btnClearM1.TabIndex = 9;
			btnClearM1.Click += btnClearM1_Click;
			btnClearM1.Text = "X";
			btnClearM1.TabStop = false;
			btnClearM1.KeyDown += textMillAll_KeyDown;
			// 
			// btnClearM2
			// 
			btnClearM2.Font = new Font(TelmeDor.Config.FontNameForm, 12F, TelmeDor.Config.FontStyleText);
			btnClearM2.Location = new Point(440, 90);
			btnClearM2.Name = "btnClearM2";
			btnClearM2.Size = new Size(30, 26);
			btnClearM2.TabIndex = 13;
			btnClearM2.Click += btnClearM2_Click;
			btnClearM2.Text = "X";
			btnClearM2.TabStop = false;
			btnClearM2.KeyDown += textMillAll_KeyDown;
			// 
			// btnClearM3
			// 
			btnClearM3.Font = new Font(TelmeDor.Config.FontNameForm, 12F, TelmeDor.Config.FontStyleText);
			btnClearM3.Location = new Point(440, 170);
			btnClearM3.Name = "btnClearM3";
			btnClearM3.Size = new Size(30, 26);
			btnClearM3.TabIndex = 17;
			btnClearM3.Click += btnClearM3_Click;
			btnClearM3.Text = "X";
			btnClearM3.TabStop = false;
			btnClearM3.KeyDown += textMillAll_KeyDown;
			// 
			// btnClearM4
			// 
			btnClearM4.Font = new Font(TelmeDor.Config.FontNameForm, 12F, TelmeDor.Config.FontStyleText);
			btnClearM4.Location = new Point(520, 230);
			btnClearM4.Name = "btnClearM4";
			btnClearM4.Size = new Size(30, 26);
			btnClearM4.TabIndex = 20;
			btnClearM4.Click += btnClearM4_Click;
			btnClearM4.Text = "X";
			btnClearM4.TabStop = false;
			btnClearM4.KeyDown += textMillAll_KeyDown;
			// 
			// btnClearM5
			// 
			btnClearM5.Font = new Font(TelmeDor.Config.FontNameForm, 12F, TelmeDor.Config.FontStyleText);
			btnClearM5.Location = new Point(476, 260);
			btnClearM5.Name = "btnClearM5";
			btnClearM5.Size = new Size(30, 26);
			btnClearM5.TabIndex = 45;
			btnClearM5.Click += btnClearM5_Click;
			btnClearM5.Text = "X";
			btnClearM5.TabStop = false;
			btnClearM5.KeyDown += textLatheAll_KeyDown;
			// 
			// comboQ
			// 
			comboQ.Font = new Font(TelmeDor.Config.FontNameForm, 12F, TelmeDor.Config.FontStyleText);
			comboQ.FormattingEnabled = true;
			comboQ.Location = new Point(650, 8);
			comboQ.Name = "comboQ";
			comboQ.Size = new Size(150, 32);
			comboQ.TabIndex = 2;
			comboQ.GotFocus += comboMill_GotFocus;
			// 
			// labelQ
			// 
			labelQ.AutoSize = false;
			labelQ.Font = new Font(TelmeDor.Config.FontNameForm, 9.75F, TelmeDor.Config.FontStyleText);
			labelQ.Location = new Point(540, 8);
			labelQ.Name = "labelQ";
			labelQ.Size = new Size(110, 32);
			labelQ.TabIndex = 3;
			labelQ.Text = "Q:";
			labelQ.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// labelToolAngle
			// 
			labelToolAngle.AutoSize = false;
			labelToolAngle.Font = new Font(TelmeDor.Config.FontNameForm, 9.75F, TelmeDor.Config.FontStyleText);
			labelToolAngle.Location = new Point(20, 20);
			labelToolAngle.Name = "labelToolAngle";
			labelToolAngle.Size = new Size(250, 26);
			labelToolAngle.TabIndex = 21;
			labelToolAngle.Text = "Tool tip angle:";
			labelToolAngle.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// textTipAngle
			// 
			textTipAngle.IndexItemNr = 5;
			textTipAngle.Font = new Font(TelmeDor.Config.FontNameForm, 12F, TelmeDor.Config.FontStyleText);
			textTipAngle.Location = new Point(346, 20);
			textTipAngle.Name = "textTipAngle";
			textTipAngle.Size = new Size(100, 26);
			textTipAngle.TabIndex = 22;
			textTipAngle.GotFocus += textMillAll_GotFocus;
			textTipAngle.LostFocus += textTipAngle_LostFocus;
			textTipAngle.KeyDown += textMillAll_KeyDown;
			textTipAngle.TextChanged += textMillAll_TextChanged;
			// 
			// labelUnitAngle
			// 
			labelUnitAngle.AutoSize = false;
			labelUnitAngle.Font = new Font(TelmeDor.Config.FontNameForm, 9.75F, TelmeDor.Config.FontStyleText);
			labelUnitAngle.Location = new Point(446, 20);
			labelUnitAngle.Name = "labelUnitAngle";
			labelUnitAngle.Size = new Size(60, 26);
			labelUnitAngle.Text = "[°]";
			labelUnitAngle.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// labelSum4
			// 
			labelSum4.AutoSize = false;
			labelSum4.Font = new Font(TelmeDor.Config.FontNameForm, 9.75F, TelmeDor.Config.FontStyleText);
			labelSum4.Location = new Point(446, 80);
			labelSum4.Name = "labelSum4";
			labelSum4.Size = new Size(120, 26);
			labelSum4.Text = "max: 0.000";
			labelSum4.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// textCutlength
			// 
			textCutlength.IndexItemNr = 1;
			textCutlength.Font = new Font(TelmeDor.Config.FontNameForm, 12F, TelmeDor.Config.FontStyleText);
			textCutlength.Location = new Point(346, 80);
			textCutlength.Name = "textCutlength";
			textCutlength.Size = new Size(100, 26);
			textCutlength.TabIndex = 24;
			textCutlength.GotFocus += textMillAll_GotFocus;
			textCutlength.LostFocus += textCutlength_LostFocus;
			textCutlength.KeyDown += textMillAll_KeyDown;
			textCutlength.TextChanged += textMillAll_TextChanged;
			// 
			// labelCutLength
			// 
			labelCutLength.AutoSize = false;
			labelCutLength.Font = new Font(TelmeDor.Config.FontNameForm, 9.75F, TelmeDor.Config.FontStyleText);
			labelCutLength.Location = new Point(20, 80);
			labelCutLength.Name = "labelCutLength";
			labelCutLength.Size = new Size(250, 26);
			labelCutLength.TabIndex = 23;
			labelCutLength.Text = "Tool cut length:";
			labelCutLength.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// labelTeethNr
			// 
			labelTeethNr.AutoSize = false;
			labelTeethNr.Font = new Font(TelmeDor.Config.FontNameForm, 9.75F, TelmeDor.Config.FontStyleText);
			labelTeethNr.Location = new Point(20, 140);
			labelTeethNr.Name = "labelTeethNr";
			labelTeethNr.Size = new Size(250, 26);
			labelTeethNr.TabIndex = 25;
			labelTeethNr.Text = "Tool cutting edge:";
			labelTeethNr.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// textShaftDia
			// 
			textShaftDia.IndexItemNr = 3;
			textShaftDia.Font = new Font(TelmeDor.Config.FontNameForm, 12F, TelmeDor.Config.FontStyleText);
			textShaftDia.Location = new Point(346, 200);
			textShaftDia.Name = "textShaftDia";
			textShaftDia.Size = new Size(100, 26);
			textShaftDia.TabIndex = 28;
			textShaftDia.GotFocus += textMillAll_GotFocus;
			textShaftDia.KeyDown += textMillAll_KeyDown;
			textShaftDia.TextChanged += textMillAll_TextChanged;
			// 
			// labelShaftDia
			// 
			labelShaftDia.AutoSize = false;
			labelShaftDia.Font = new Font(TelmeDor.Config.FontNameForm, 9.75F, TelmeDor.Config.FontStyleText);
			labelShaftDia.Location = new Point(20, 200);
			labelShaftDia.Name = "labelShaftDia";
			labelShaftDia.Size = new Size(250, 26);
			labelShaftDia.TabIndex = 27;
			labelShaftDia.Text = "Tool shaft diameter:";
			labelShaftDia.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// numTeeth
			// 
			numTeeth.Font = new Font(TelmeDor.Config.FontNameForm, 12F, TelmeDor.Config.FontStyleText);
			numTeeth.Location = new Point(346, 140);
			numTeeth.Name = "numTeeth";
			numTeeth.Size = new Size(100, 26);
			numTeeth.TabIndex = 26;
			numTeeth.Value = new decimal(new int[] { 2, 0, 0, 0 });
			numTeeth.GotFocus += comboMill_GotFocus;
			numTeeth.LostFocus += numTeeth_LostFocus;
			numTeeth.KeyDown += textMillAll_KeyDown;
			numTeeth.ValueChanged += NumTeeth_ValueChanged;
			// panelMill
			// 
			panelMill.Controls.Add(labelUnitAngle);
			panelMill.Controls.Add(labelSum4);
			panelMill.Controls.Add(numTeeth);
			panelMill.Controls.Add(textShaftDia);
			panelMill.Controls.Add(labelShaftDia);
			panelMill.Controls.Add(labelTeethNr);
			panelMill.Controls.Add(textCutlength);
			panelMill.Controls.Add(labelCutLength);
			panelMill.Controls.Add(textTipAngle);
			panelMill.Controls.Add(labelToolAngle);
			panelMill.Location = new Point(220, 130);
			panelMill.Name = "panelMill";
			panelMill.Size = new Size(580, 250);
			panelMill.TabIndex = 29;
			// 
			// panelLathe
			//
			panelLathe.Controls.Add(textExtraE);
			panelLathe.Controls.Add(labelExtraE);
			panelLathe.Controls.Add(textExtraD);
			panelLathe.Controls.Add(labelExtraD);
			panelLathe.Controls.Add(textExtraC);
			panelLathe.Controls.Add(labelExtraC);
			panelLathe.Controls.Add(textThink);
			panelLathe.Controls.Add(labelTThink);
			panelLathe.Controls.Add(textTlength);
			panelLathe.Controls.Add(labelTlength);
			panelLathe.Controls.Add(textTwidth);
			panelLathe.Controls.Add(labelTwidth);
			panelLathe.Controls.Add(textTAngle);
			panelLathe.Controls.Add(labelTAngle);
			panelLathe.Controls.Add(textTDia);
			panelLathe.Controls.Add(labelTDia);
			panelLathe.Location = new Point(220, 130);
			panelLathe.Name = "panelLathe";
			panelLathe.Size = new Size(580, 250);
			panelLathe.TabIndex = 21;
			// labelHolderHeight
			//
			labelHolderHeight.AutoSize = false;
			labelHolderHeight.Font = new Font(TelmeDor.Config.FontNameForm, 9.75F, TelmeDor.Config.FontStyleText);
			labelHolderHeight.Location = new Point(220, 140);
			labelHolderHeight.Name = "labelHolderHeight";
			labelHolderHeight.Size = new Size(145, 26);
			labelHolderHeight.TabIndex = 1;
			labelHolderHeight.Text = "Holder height:";
			labelHolderHeight.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// textboxHolderHeight
			// 
			textboxHolderHeight.Font = new Font(TelmeDor.Config.FontNameForm, 12F, TelmeDor.Config.FontStyleText);
			textboxHolderHeight.Location = new Point(365, 140);
			textboxHolderHeight.IndexItemNr = -1;
			textboxHolderHeight.Name = "textboxHolderHeight";
			textboxHolderHeight.Size = new Size(100, 26);
			textboxHolderHeight.TabIndex = 2;
			textboxHolderHeight.GotFocus += textLatheAllH_GotFocus;
			textboxHolderHeight.KeyDown += textLatheAll_KeyDown;
			textboxHolderHeight.TextChanged += textLatheAll_TextChanged;
			// 
			// labelShaftLength
			// 
			labelShaftLength.AutoSize = false;
			labelShaftLength.Font = new Font(TelmeDor.Config.FontNameForm, 9.75F, TelmeDor.Config.FontStyleText);
			labelShaftLength.Location = new Point(220, 190);
			labelShaftLength.Name = "labelShaftLength";
			labelShaftLength.Size = new Size(145, 26);
			labelShaftLength.TabIndex = 3;
			labelShaftLength.Text = "Arbor-shaft length (A):";
			labelShaftLength.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// textboxShaftLength
			// 
			textboxShaftLength.Font = new Font(TelmeDor.Config.FontNameForm, 12F, TelmeDor.Config.FontStyleText);
			textboxShaftLength.Location = new Point(365, 190);
			textboxShaftLength.IndexItemNr = 0;
			textboxShaftLength.Name = "textboxShaftLength";
			textboxShaftLength.Size = new Size(100, 26);
			textboxShaftLength.TabIndex = 4;
			textboxShaftLength.GotFocus += textLatheAllH_GotFocus;
			textboxShaftLength.KeyDown += textLatheAll_KeyDown;
			textboxShaftLength.TextChanged += textLatheAll_TextChanged;
			// 
			// labelShaftWidth
			// 
			labelShaftWidth.AutoSize = false;
			labelShaftWidth.Font = new Font(TelmeDor.Config.FontNameForm, 9.75F, TelmeDor.Config.FontStyleText);
			labelShaftWidth.Location = new Point(220, 240);
			labelShaftWidth.Name = "labelShaftWidth";
			labelShaftWidth.Size = new Size(145, 26);
			labelShaftWidth.TabIndex = 5;
			labelShaftWidth.Text = "Shaft width (C):";
			labelShaftWidth.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// textboxShaftWidth
			// 
			textboxShaftWidth.Font = new Font(TelmeDor.Config.FontNameForm, 12F, TelmeDor.Config.FontStyleText);
			textboxShaftWidth.Location = new Point(365, 240);
			textboxShaftWidth.IndexItemNr = 2;
			textboxShaftWidth.Name = "textboxShaftWidth";
			textboxShaftWidth.Size = new Size(100, 26);
			textboxShaftWidth.TabIndex = 6;
			textboxShaftWidth.GotFocus += textLatheAllH_GotFocus;
			textboxShaftWidth.KeyDown += textLatheAll_KeyDown;
			textboxShaftWidth.TextChanged += textLatheAll_TextChanged;
			// 
			// labelArborLength
			// 
			labelArborLength.AutoSize = false;
			labelArborLength.Font = new Font(TelmeDor.Config.FontNameForm, 9.75F, TelmeDor.Config.FontStyleText);
			labelArborLength.Location = new Point(220, 290);
			labelArborLength.Name = "labelArborLength";
			labelArborLength.Size = new Size(145, 26);
			labelArborLength.TabIndex = 7;
			labelArborLength.Text = "Arbor length (B):";
			labelArborLength.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// textboxArborLength
			// 
			textboxArborLength.Font = new Font(TelmeDor.Config.FontNameForm, 12F, TelmeDor.Config.FontStyleText);
			textboxArborLength.Location = new Point(365, 290);
			textboxArborLength.IndexItemNr = 1;
			textboxArborLength.Name = "textboxArborLength";
			textboxArborLength.Size = new Size(100, 26);
			textboxArborLength.TabIndex = 8;
			textboxArborLength.GotFocus += textLatheAllH_GotFocus;
			textboxArborLength.KeyDown += textLatheAll_KeyDown;
			textboxArborLength.TextChanged += textLatheAll_TextChanged;
			// 
			// labelArborWidth
			// 
			labelArborWidth.AutoSize = false;
			labelArborWidth.Font = new Font(TelmeDor.Config.FontNameForm, 9.75F, TelmeDor.Config.FontStyleText);
			labelArborWidth.Location = new Point(220, 340);
			labelArborWidth.Name = "labelArborWidth";
			labelArborWidth.Size = new Size(145, 26);
			labelArborWidth.TabIndex = 9;
			labelArborWidth.Text = "Arbor width (D):";
			labelArborWidth.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// textboxArborWidth
			// 
			textboxArborWidth.Font = new Font(TelmeDor.Config.FontNameForm, 12F, TelmeDor.Config.FontStyleText);
			textboxArborWidth.Location = new Point(365, 340);
			textboxArborWidth.IndexItemNr = 3;
			textboxArborWidth.Name = "textboxArborWidth";
			textboxArborWidth.Size = new Size(100, 26);
			textboxArborWidth.TabIndex = 10;
			textboxArborWidth.GotFocus += textLatheAllH_GotFocus;
			textboxArborWidth.KeyDown += textLatheAll_KeyDown;
			textboxArborWidth.TextChanged += textLatheAll_TextChanged;
			// 
			// labelArborCornLength
			// 
			labelArborCornLength.AutoSize = false;
			labelArborCornLength.Font = new Font(TelmeDor.Config.FontNameForm, 9.75F, TelmeDor.Config.FontStyleText);
			labelArborCornLength.Location = new Point(500, 140);
			labelArborCornLength.Name = "labelArborCornLength";
			labelArborCornLength.Size = new Size(165, 26);
			labelArborCornLength.TabIndex = 11;
			labelArborCornLength.Text = "Chamfer length (E):";
			labelArborCornLength.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// textboxArborCornLength
			// 
			textboxArborCornLength.Font = new Font(TelmeDor.Config.FontNameForm, 12F, TelmeDor.Config.FontStyleText);
			textboxArborCornLength.Location = new Point(665, 140);
			textboxArborCornLength.IndexItemNr = 5;
			textboxArborCornLength.Name = "textboxArborCornLength";
			textboxArborCornLength.Size = new Size(100, 26);
			textboxArborCornLength.TabIndex = 12;
			textboxArborCornLength.GotFocus += textLatheAllH_GotFocus;
			textboxArborCornLength.KeyDown += textLatheAll_KeyDown;
			textboxArborCornLength.TextChanged += textLatheAll_TextChanged;
			// 
			// labelArborCornWidth
			// 
			labelArborCornWidth.AutoSize = false;
			labelArborCornWidth.Font = new Font(TelmeDor.Config.FontNameForm, 9.75F, TelmeDor.Config.FontStyleText);
			labelArborCornWidth.Location = new Point(500, 190);
			labelArborCornWidth.Name = "labelArborCornWidth";
			labelArborCornWidth.Size = new Size(165, 26);
			labelArborCornWidth.TabIndex = 13;
			labelArborCornWidth.Text = "Chamfer width (F):";
			labelArborCornWidth.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// textboxArborCornWidth
			// 
			textboxArborCornWidth.Font = new Font(TelmeDor.Config.FontNameForm, 12F, TelmeDor.Config.FontStyleText);
			textboxArborCornWidth.Location = new Point(665, 190);
			textboxArborCornWidth.IndexItemNr = 6;
			textboxArborCornWidth.Name = "textboxArborCornWidth";
			textboxArborCornWidth.Size = new Size(100, 26);
			textboxArborCornWidth.TabIndex = 14;
			textboxArborCornWidth.GotFocus += textLatheAllH_GotFocus;
			textboxArborCornWidth.KeyDown += textLatheAll_KeyDown;
			textboxArborCornWidth.TextChanged += textLatheAll_TextChanged;
			// 
			// labelArborAngle
			// 
			labelArborAngle.AutoSize = false;
			labelArborAngle.Font = new Font(TelmeDor.Config.FontNameForm, 9.75F, TelmeDor.Config.FontStyleText);
			labelArborAngle.Location = new Point(500, 240);
			labelArborAngle.Name = "labelArborAngle";
			labelArborAngle.Size = new Size(165, 26);
			labelArborAngle.TabIndex = 15;
			labelArborAngle.Text = "Arbor angle (G):";
			labelArborAngle.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// textboxArborAngle
			// 
			textboxArborAngle.Font = new Font(TelmeDor.Config.FontNameForm, 12F, TelmeDor.Config.FontStyleText);
			textboxArborAngle.Location = new Point(665, 240);
			textboxArborAngle.IndexItemNr = 4;
			textboxArborAngle.Name = "textboxArborAngle";
			textboxArborAngle.Size = new Size(100, 26);
			textboxArborAngle.TabIndex = 16;
			textboxArborAngle.GotFocus += textLatheAllH_GotFocus;
			textboxArborAngle.KeyDown += textLatheAll_KeyDown;
			textboxArborAngle.TextChanged += textLatheAll_TextChanged;
			// 
			// labelArborOverLength
			// 
			labelArborOverLength.AutoSize = false;
			labelArborOverLength.Font = new Font(TelmeDor.Config.FontNameForm, 9.75F, TelmeDor.Config.FontStyleText);
			labelArborOverLength.Location = new Point(500, 290);
			labelArborOverLength.Name = "labelArborOverLength";
			labelArborOverLength.Size = new Size(165, 26);
			labelArborOverLength.TabIndex = 17;
			labelArborOverLength.Text = "Arbor overlength (H):";
			labelArborOverLength.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// textboxArborOverLength
			// 
			textboxArborOverLength.Font = new Font(TelmeDor.Config.FontNameForm, 12F, TelmeDor.Config.FontStyleText);
			textboxArborOverLength.Location = new Point(665, 290);
			textboxArborOverLength.IndexItemNr = 7;
			textboxArborOverLength.Name = "textboxArborOverLength";
			textboxArborOverLength.Size = new Size(100, 26);
			textboxArborOverLength.TabIndex = 18;
			textboxArborOverLength.GotFocus += textLatheAllH_GotFocus;
			textboxArborOverLength.KeyDown += textLatheAll_KeyDown;
			textboxArborOverLength.TextChanged += textLatheAll_TextChanged;
			// 
			// labelArborOverWidth
			// 
			labelArborOverWidth.AutoSize = false;
			labelArborOverWidth.Font = new Font(TelmeDor.Config.FontNameForm, 9.75F, TelmeDor.Config.FontStyleText);
			labelArborOverWidth.Location = new Point(500, 340);
			labelArborOverWidth.Name = "labelArborOverWidth";
			labelArborOverWidth.Size = new Size(165, 26);
			labelArborOverWidth.TabIndex = 19;
			labelArborOverWidth.Text = "Arbor overwidth (I):";
			labelArborOverWidth.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// textboxArborOverWidth
			// 
			textboxArborOverWidth.Font = new Font(TelmeDor.Config.FontNameForm, 12F, TelmeDor.Config.FontStyleText);
			textboxArborOverWidth.Location = new Point(665, 340);
			textboxArborOverWidth.IndexItemNr = 8;
			textboxArborOverWidth.Name = "textboxArborOverWidth";
			textboxArborOverWidth.Size = new Size(100, 26);
			textboxArborOverWidth.TabIndex = 20;
			textboxArborOverWidth.GotFocus += textLatheAllH_GotFocus;
			textboxArborOverWidth.KeyDown += textLatheAll_KeyDown;
			textboxArborOverWidth.TextChanged += textLatheAll_TextChanged;
			// 
			// labelStandard
			// 
			labelStandard.AutoSize = false;
			labelStandard.Font = new Font(TelmeDor.Config.FontNameForm, 9.75F, TelmeDor.Config.FontStyleText);
			labelStandard.Location = new Point(220, 85);
			labelStandard.Name = "labelStandard";
			labelStandard.Size = new Size(145, 26);
			labelStandard.TabIndex = 18;
			labelStandard.Text = "Standard:";
			labelStandard.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// textboxStandard
			// 
			textboxStandard.AllEnabled = true;
			textboxStandard.Font = new Font(TelmeDor.Config.FontNameForm, 12F, TelmeDor.Config.FontStyleText);
			textboxStandard.Location = new Point(365, 85);
			textboxStandard.Name = "textboxStandard";
			textboxStandard.Size = new Size(300, 26);
			textboxStandard.TabIndex = 19;
			textboxStandard.GotFocus += textLatheAll_GotFocus;
			textboxStandard.KeyDown += textLatheAll_KeyDown;
			textboxStandard.TextChanged += textLatheAll_TextChanged;
			// 
			// btnClearStandard
			// 
			btnClearStandard.Font = new Font(TelmeDor.Config.FontNameForm, 12F, TelmeDor.Config.FontStyleText);
			btnClearStandard.Location = new Point(665, 85);
			btnClearStandard.Name = "btnClearStandard";
			btnClearStandard.Size = new Size(30, 26);
			btnClearStandard.TabIndex = 20;
			btnClearStandard.Click += btnClearStandard_Click;
			btnClearStandard.Text = "X";
			btnClearStandard.TabStop = false;
			btnClearStandard.KeyDown += textMillAll_KeyDown;
			// 
			// btnOkStandard
			// 
			btnOkStandard.Font = new Font(TelmeDor.Config.FontNameForm, 12F, TelmeDor.Config.FontStyleText);
			btnOkStandard.Location = new Point(700, 85);
			btnOkStandard.Name = "btnOkStandard";
			btnOkStandard.Size = new Size(65, 26);
			btnOkStandard.TabIndex = 21;
			btnOkStandard.Click += btnOkStandard_Click;
			btnOkStandard.Text = "set";
			btnOkStandard.TabStop = false;
			btnOkStandard.KeyDown += textMillAll_KeyDown;
			// 
			// textExtraE
			// 
			textExtraE.IndexItemNr = 8;
			textExtraE.Font = new Font(TelmeDor.Config.FontNameForm, 12F, TelmeDor.Config.FontStyleText);
			textExtraE.Location = new Point(170, 15);
			textExtraE.Name = "textExtraE";
			textExtraE.Size = new Size(100, 20);
			textExtraE.TabIndex = 13;
			textExtraE.GotFocus += textLatheAll_GotFocus;
			textExtraE.KeyDown += textLatheAll_KeyDown;
			textExtraE.TextChanged += textLatheAll_TextChanged;
			// 
			// labelExtraE
			// 
			labelExtraE.AutoSize = false;
			labelExtraE.Font = new Font(TelmeDor.Config.FontNameForm, 9.75F, TelmeDor.Config.FontStyleText);
			labelExtraE.Location = new Point(0, 15);
			labelExtraE.Name = "labelExtraE";
			labelExtraE.Size = new Size(170, 26);
			labelExtraE.TabIndex = 14;
			labelExtraE.Text = "Rake angle:";
			labelExtraE.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// labelExtraD
			// 
			labelExtraD.AutoSize = false;
			labelExtraD.Font = new Font(TelmeDor.Config.FontNameForm, 9.75F, TelmeDor.Config.FontStyleText);
			labelExtraD.Location = new Point(300, 75);
			labelExtraD.Name = "labelExtraD";
			labelExtraD.Size = new Size(155, 26);
			labelExtraD.TabIndex = 24;
			labelExtraD.Text = "Extra D:";
			labelExtraD.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// textExtraD
			// 
			textExtraD.IndexItemNr = 7;
			textExtraD.Font = new Font(TelmeDor.Config.FontNameForm, 12F, TelmeDor.Config.FontStyleText);
			textExtraD.Location = new Point(455, 75);
			textExtraD.Name = "textExtraD";
			textExtraD.Size = new Size(100, 26);
			textExtraD.TabIndex = 23;
			textExtraD.GotFocus += textLatheAll_GotFocus;
			textExtraD.KeyDown += textLatheAll_KeyDown;
			textExtraD.TextChanged += textLatheAll_TextChanged;
			// 
			// textExtraC
			// 
			textExtraC.IndexItemNr = 6;
			textExtraC.Font = new Font(TelmeDor.Config.FontNameForm, 12F, TelmeDor.Config.FontStyleText);
			textExtraC.Location = new Point(455, 135);
			textExtraC.Name = "textExtraC";
			textExtraC.Size = new Size(100, 26);
			textExtraC.TabIndex = 26;
			textExtraC.GotFocus += textLatheAll_GotFocus;
			textExtraC.KeyDown += textLatheAll_KeyDown;
			textExtraC.TextChanged += textLatheAll_TextChanged;
			// 
			// labelExtraC
			// 
			labelExtraC.AutoSize = false;
			labelExtraC.Font = new Font(TelmeDor.Config.FontNameForm, 9.75F, TelmeDor.Config.FontStyleText);
			labelExtraC.Location = new Point(300, 135);
			labelExtraC.Name = "labelExtraC";
			labelExtraC.Size = new Size(155, 26);
			labelExtraC.TabIndex = 25;
			labelExtraC.Text = "Extra C:";
			labelExtraC.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// labelTThink
			// 
			labelTThink.AutoSize = false;
			labelTThink.Font = new Font(TelmeDor.Config.FontNameForm, 9.75F, TelmeDor.Config.FontStyleText);
			labelTThink.Location = new Point(300, 15);
			labelTThink.Name = "labelTThink";
			labelTThink.Size = new Size(155, 26);
			labelTThink.TabIndex = 22;
			labelTThink.Text = "Thinkness:";
			labelTThink.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// textThink
			// 
			textThink.IndexItemNr = 5;
			textThink.Font = new Font(TelmeDor.Config.FontNameForm, 12F, TelmeDor.Config.FontStyleText);
			textThink.Location = new Point(455, 15);
			textThink.Name = "textThink";
			textThink.Size = new Size(100, 26);
			textThink.TabIndex = 21;
			textThink.GotFocus += textLatheAll_GotFocus;
			textThink.KeyDown += textLatheAll_KeyDown;
			textThink.TextChanged += textLatheAll_TextChanged;
			// 
			// textTAngle
			// 
			textTAngle.IndexItemNr = 4;
			textTAngle.Font = new Font(TelmeDor.Config.FontNameForm, 12F, TelmeDor.Config.FontStyleText);
			textTAngle.Location = new Point(170, 195);
			textTAngle.Name = "textTAngle";
			textTAngle.Size = new Size(100, 26);
			textTAngle.TabIndex = 20;
			textTAngle.GotFocus += textLatheAll_GotFocus;
			textTAngle.LostFocus += textTAngle_LostFocus;
			textTAngle.KeyDown += textLatheAll_KeyDown;
			textTAngle.TextChanged += textLatheAll_TextChanged;
			// 
			// labelTAngle
			// 
			labelTAngle.AutoSize = false;
			labelTAngle.Font = new Font(TelmeDor.Config.FontNameForm, 9.75F, TelmeDor.Config.FontStyleText);
			labelTAngle.Location = new Point(0, 195);
			labelTAngle.Name = "labelTAngle";
			labelTAngle.Size = new Size(170, 26);
			labelTAngle.TabIndex = 19;
			labelTAngle.Text = "Form angle:";
			labelTAngle.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// textTlength
			// 
			textTlength.IndexItemNr = 3;
			textTlength.Font = new Font(TelmeDor.Config.FontNameForm, 12F, TelmeDor.Config.FontStyleText);
			textTlength.Location = new Point(170, 135);
			textTlength.Name = "textTlength";
			textTlength.Size = new Size(100, 26);
			textTlength.TabIndex = 17;
			textTlength.GotFocus += textLatheAll_GotFocus;
			textTlength.LostFocus += textTlength_LostFocus;
			textTlength.KeyDown += textLatheAll_KeyDown;
			textTlength.TextChanged += textLatheAll_TextChanged;
			// 
			// labelTlength
			// 
			labelTlength.AutoSize = false;
			labelTlength.Font = new Font(TelmeDor.Config.FontNameForm, 9.75F, TelmeDor.Config.FontStyleText);
			labelTlength.Location = new Point(0, 135);
			labelTlength.Name = "labelTlength";
			labelTlength.Size = new Size(170, 26);
			labelTlength.TabIndex = 18;
			labelTlength.Text = "Cut Length:";
			labelTlength.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// labelTwidth
			// 
			labelTwidth.AutoSize = false;
			labelTwidth.Font = new Font(TelmeDor.Config.FontNameForm, 9.75F, TelmeDor.Config.FontStyleText);
			labelTwidth.Location = new Point(0, 75);
			labelTwidth.Name = "labelTwidth";
			labelTwidth.Size = new Size(170, 26);
			labelTwidth.TabIndex = 15;
			labelTwidth.Text = "Cut Width:";
			labelTwidth.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// textTwidth
			// 
			textTwidth.IndexItemNr = 2;
			textTwidth.Font = new Font(TelmeDor.Config.FontNameForm, 12F, TelmeDor.Config.FontStyleText);
			textTwidth.Location = new Point(170, 75);
			textTwidth.Name = "textTwidth";
			textTwidth.Size = new Size(100, 26);
			textTwidth.TabIndex = 16;
			textTwidth.GotFocus += textLatheAll_GotFocus;
			textTwidth.KeyDown += textLatheAll_KeyDown;
			textTwidth.TextChanged += textLatheAll_TextChanged;
			// 
			// labelTDia
			// 
			labelTDia.AutoSize = false;
			labelTDia.Font = new Font(TelmeDor.Config.FontNameForm, 9.75F, TelmeDor.Config.FontStyleText);
			labelTDia.Location = new Point(300, 195);
			labelTDia.Name = "labelTDia";
			labelTDia.Size = new Size(160, 26);
			labelTDia.TabIndex = 27;
			labelTDia.Text = "Inscribed circle diameter:";
			labelTDia.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// textTDia
			// 
			textTDia.Font = new Font(TelmeDor.Config.FontNameForm, 12F, TelmeDor.Config.FontStyleText);
			textTDia.Location = new Point(455, 195);
			textTDia.Name = "textTDia";
			textTDia.Size = new Size(100, 26);
			textTDia.TabIndex = 28;
			textTDia.GotFocus += textLatheAll_GotFocus;
			textTDia.KeyDown += textLatheAll_KeyDown;
			textTDia.TextChanged += textLatheAll_TextChanged;
			// 
			// panelLatheMain
			//
			panelLatheMain.Controls.Add(labelQT);
			panelLatheMain.Controls.Add(comboQT);
			panelLatheMain.Controls.Add(btnClearM5);
			panelLatheMain.Controls.Add(textComT);
			panelLatheMain.Controls.Add(labelCommT);
			panelLatheMain.Controls.Add(textRwearT);
			panelLatheMain.Controls.Add(labelPlus4);
			panelLatheMain.Controls.Add(textRgeoT);
			panelLatheMain.Controls.Add(labelCornerT);
			panelLatheMain.Controls.Add(textZwear);
			panelLatheMain.Controls.Add(textZgeo);
			panelLatheMain.Controls.Add(labelZlength);
			panelLatheMain.Controls.Add(textYwear);
			panelLatheMain.Controls.Add(textYgeo);
			panelLatheMain.Controls.Add(labelYlength);
			panelLatheMain.Controls.Add(textXwear);
			panelLatheMain.Controls.Add(textXgeo);
			panelLatheMain.Controls.Add(labelXlength);
			panelLatheMain.Controls.Add(labelWearT);
			panelLatheMain.Controls.Add(labelGeoT);
			panelLatheMain.Location = new Point(220, 75);
			panelLatheMain.Name = "panelLatheMain";
			panelLatheMain.Size = new Size(584, 300);
			panelLatheMain.TabIndex = 16;
			// 
			// labelCornerT
			// 
			labelCornerT.AutoSize = false;
			labelCornerT.Font = new Font(TelmeDor.Config.FontNameForm, 9.75F, TelmeDor.Config.FontStyleText);
			labelCornerT.Location = new Point(15, 175);
			labelCornerT.Name = "labelCornerT";
			labelCornerT.Size = new Size(158, 26);
			labelCornerT.TabIndex = 37;
			labelCornerT.Text = "Corner radius (r):";
			labelCornerT.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// textRwearT
			// 
			textRwearT.IndexItemNr = 1;
			textRwearT.Font = new Font(TelmeDor.Config.FontNameForm, 12F, TelmeDor.Config.FontStyleText);
			textRwearT.Location = new Point(314, 175);
			textRwearT.Name = "textRwearT";
			textRwearT.Size = new Size(100, 26);
			textRwearT.TabIndex = 39;
			textRwearT.GotFocus += textLatheAll_GotFocus;
			textRwearT.KeyDown += textLatheAll_KeyDown;
			textRwearT.TextChanged += textLatheAll_TextChanged;
			// 
			// textRgeoT
			// 
			textRgeoT.IndexItemNr = 1;
			textRgeoT.Font = new Font(TelmeDor.Config.FontNameForm, 12F, TelmeDor.Config.FontStyleText);
			textRgeoT.Location = new Point(174, 175);
			textRgeoT.Name = "textRgeoT";
			textRgeoT.Size = new Size(100, 26);
			textRgeoT.TabIndex = 38;
			textRgeoT.GotFocus += textLatheAll_GotFocus;
			textRgeoT.KeyDown += textLatheAll_KeyDown;
			textRgeoT.TextChanged += textLatheAll_TextChanged;
			// 
			// textComT
			// 
			textComT.AllEnabled = true;
			textComT.Font = new Font(TelmeDor.Config.FontNameForm, 12F, TelmeDor.Config.FontStyleText);
			textComT.Location = new Point(174, 260);
			textComT.Name = "textComT";
			textComT.Size = new Size(303, 26);
			textComT.TabIndex = 43;
			textComT.GotFocus += textLatheAll_GotFocus;
			textComT.KeyDown += textLatheAll_KeyDown;
			textComT.TextChanged += textLatheAll_TextChanged;
			// 
			// labelCommT
			// 
			labelCommT.AutoSize = false;
			labelCommT.Font = new Font(TelmeDor.Config.FontNameForm, 9.75F, TelmeDor.Config.FontStyleText);
			labelCommT.Location = new Point(15, 260);
			labelCommT.Name = "labelCommT";
			labelCommT.Size = new Size(158, 26);
			labelCommT.TabIndex = 42;
			labelCommT.Text = "Comment:";
			labelCommT.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// labelZlength
			// 
			labelZlength.AutoSize = false;
			labelZlength.Font = new Font(TelmeDor.Config.FontNameForm, 9.75F, TelmeDor.Config.FontStyleText);
			labelZlength.Location = new Point(15, 125);
			labelZlength.Name = "labelZlength";
			labelZlength.Size = new Size(158, 26);
			labelZlength.TabIndex = 32;
			labelZlength.Text = "Z length:";
			labelZlength.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// textZwear
			// 
			textZwear.IndexItemNr = 0;
			textZwear.Font = new Font(TelmeDor.Config.FontNameForm, 12F, TelmeDor.Config.FontStyleText);
			textZwear.Location = new Point(314, 125);
			textZwear.Name = "textZwear";
			textZwear.Size = new Size(100, 26);
			textZwear.TabIndex = 34;
			textZwear.GotFocus += textLatheAll_GotFocus;
			textZwear.KeyDown += textLatheAll_KeyDown;
			textZwear.TextChanged += textLatheAll_TextChanged;
			//
			// textZgeo
			// 
			textZgeo.IndexItemNr = 0;
			textZgeo.Font = new Font(TelmeDor.Config.FontNameForm, 12F, TelmeDor.Config.FontStyleText);
			textZgeo.Location = new Point(174, 125);
			textZgeo.Name = "textZgeo";
			textZgeo.Size = new Size(100, 26);
			textZgeo.TabIndex = 33;
			textZgeo.GotFocus += textLatheAll_GotFocus;
			textZgeo.KeyDown += textLatheAll_KeyDown;
			textZgeo.TextChanged += textLatheAll_TextChanged;
			// 
			// labelYlength
			// 
			labelYlength.AutoSize = false;
			labelYlength.Font = new Font(TelmeDor.Config.FontNameForm, 9.75F, TelmeDor.Config.FontStyleText);
			labelYlength.Location = new Point(15, 75);
			labelYlength.Name = "labelYlength";
			labelYlength.Size = new Size(158, 26);
			labelYlength.TabIndex = 27;
			labelYlength.Text = "Y length:";
			labelYlength.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// textYwear
			// 
			textYwear.IndexItemNr = 0;
			textYwear.Font = new Font(TelmeDor.Config.FontNameForm, 12F, TelmeDor.Config.FontStyleText);
			textYwear.Location = new Point(314, 75);
			textYwear.Name = "textYwear";
			textYwear.Size = new Size(100, 26);
			textYwear.TabIndex = 29;
			textYwear.GotFocus += textLatheAll_GotFocus;
			textYwear.KeyDown += textLatheAll_KeyDown;
			textYwear.TextChanged += textLatheAll_TextChanged;
			// 
			// textYgeo
			// 
			textYgeo.IndexItemNr = 0;
			textYgeo.Font = new Font(TelmeDor.Config.FontNameForm, 12F, TelmeDor.Config.FontStyleText);
			textYgeo.Location = new Point(174, 75);
			textYgeo.Name = "textYgeo";
			textYgeo.Size = new Size(100, 26);
			textYgeo.TabIndex = 28;
			textYgeo.GotFocus += textLatheAll_GotFocus;
			textYgeo.KeyDown += textLatheAll_KeyDown;
			textYgeo.TextChanged += textLatheAll_TextChanged;
			// 
			// labelWearT
			// 
			labelWearT.AutoSize = false;
			labelWearT.Font = new Font(TelmeDor.Config.FontNameForm, 9.75F, TelmeDor.Config.FontStyleText);
			labelWearT.Location = new Point(314, 0);
			labelWearT.Name = "labelWearT";
			labelWearT.Size = new Size(100, 22);
			labelWearT.TabIndex = 21;
			labelWearT.Text = "Wear";
			labelWearT.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// labelGeoT
			// 
			labelGeoT.AutoSize = false;
			labelGeoT.Font = new Font(TelmeDor.Config.FontNameForm, 9.75F, TelmeDor.Config.FontStyleText);
			labelGeoT.Location = new Point(174, 0);
			labelGeoT.Name = "labelGeoT";
			labelGeoT.Size = new Size(100, 22);
			labelGeoT.TabIndex = 20;
			labelGeoT.Text = "Geometry";
			labelGeoT.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// labelXlength
			// 
			labelXlength.AutoSize = false;
			labelXlength.Font = new Font(TelmeDor.Config.FontNameForm, 9.75F, TelmeDor.Config.FontStyleText);
			labelXlength.Location = new Point(15, 25);
			labelXlength.Name = "labelXlength";
			labelXlength.Size = new Size(158, 26);
			labelXlength.TabIndex = 22;
			labelXlength.Text = "X length:";
			labelXlength.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// textXwear
			// 
			textXwear.IndexItemNr = 0;
			textXwear.Font = new Font(TelmeDor.Config.FontNameForm, 12F, TelmeDor.Config.FontStyleText);
			textXwear.Location = new Point(314, 25);
			textXwear.Name = "textXwear";
			textXwear.Size = new Size(100, 26);
			textXwear.TabIndex = 24;
			textXwear.GotFocus += textLatheAll_GotFocus;
			textXwear.KeyDown += textLatheAll_KeyDown;
			textXwear.TextChanged += textLatheAll_TextChanged;
			// 
			// textXgeo
			// 
			textXgeo.IndexItemNr = 0;
			textXgeo.Font = new Font(TelmeDor.Config.FontNameForm, 12F, TelmeDor.Config.FontStyleText);
			textXgeo.Location = new Point(174, 25);
			textXgeo.Name = "textXgeo";
			textXgeo.Size = new Size(100, 26);
			textXgeo.TabIndex = 23;
			textXgeo.GotFocus += textLatheAll_GotFocus;
			textXgeo.KeyDown += textLatheAll_KeyDown;
			textXgeo.TextChanged += textLatheAll_TextChanged;
			// 
			// comboSubtype
			// 
			comboSubtype.Font = new Font(TelmeDor.Config.FontNameForm, 12F, TelmeDor.Config.FontStyleText);
			comboSubtype.FormattingEnabled = true;
			comboSubtype.Location = new Point(650, 15);
			comboSubtype.Name = "comboSubtype";
			comboSubtype.Size = new Size(150, 28);
			comboSubtype.TabIndex = 5;
			comboSubtype.GotFocus += comboLathe_GotFocus;
			// 
			// labelSubtype
			// 
			labelSubtype.AutoSize = false;
			labelSubtype.Font = new Font(TelmeDor.Config.FontNameForm, 9.75F, TelmeDor.Config.FontStyleText);
			labelSubtype.Location = new Point(540, 15);
			labelSubtype.Name = "labelSubtype";
			labelSubtype.Size = new Size(110, 32);
			labelSubtype.TabIndex = 4;
			labelSubtype.Text = "Subtype:";
			labelSubtype.TextAlign = ContentAlignment.MiddleLeft;
			//
			// comboHandType
			//
			comboHandType.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 12, TelmeDor.Config.FontStyleText);
			comboHandType.FormattingEnabled = true;
			comboHandType.Location = new Point(650, 15);
			comboHandType.Name = "comboHandType";
			comboHandType.Size = new Size(150, 32);
			comboHandType.TabIndex = 13;
			comboHandType.GotFocus += comboLathe_GotFocus;
			// 
			// labelHandType
			// 
			labelHandType.AutoSize = false;
			labelHandType.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 9.75F, TelmeDor.Config.FontStyleText);
			labelHandType.Location = new Point(540, 15);
			labelHandType.Name = "labelHandType";
			labelHandType.Size = new Size(110, 32);
			labelHandType.TabIndex = 12;
			labelHandType.Text = "Hand type:";
			labelHandType.TextAlign = ContentAlignment.MiddleLeft; 
			// 
			// comboHolderType
			// 
			comboHolderType.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 12F, TelmeDor.Config.FontStyleText);
			comboHolderType.FormattingEnabled = true;
			comboHolderType.Location = new Point(330, 15);
			comboHolderType.Name = "comboHolderType";
			comboHolderType.Size = new Size(200, 32);
			comboHolderType.TabIndex = 9;
			comboHolderType.GotFocus += comboLathe_GotFocus;
			// 
			// labelHolderType
			// 
			labelHolderType.AutoSize = false;
			labelHolderType.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 9.75F, TelmeDor.Config.FontStyleText);
			labelHolderType.Location = new Point(220, 15);
			labelHolderType.Name = "labelHolderType";
			labelHolderType.Size = new Size(110, 32);
			labelHolderType.TabIndex = 8;
			labelHolderType.Text = "Holder type:";
			labelHolderType.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// labelQT
			// 
			labelQT.AutoSize = false;
			labelQT.Font = new Font(TelmeDor.Config.FontNameForm, 9.75F, TelmeDor.Config.FontStyleText);
			labelQT.Location = new Point(15, 215);
			labelQT.Name = "labelQT";
			labelQT.Size = new Size(90, 32);
			labelQT.TabIndex = 10;
			labelQT.Text = "Q:";
			labelQT.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// comboQT
			// 
			comboQT.Font = new Font(TelmeDor.Config.FontNameForm, 12F, TelmeDor.Config.FontStyleText);
			comboQT.FormattingEnabled = true;
			comboQT.Location = new Point(174, 215);
			comboQT.Name = "comboQT";
			comboQT.Size = new Size(150, 32);
			comboQT.TabIndex = 11;
			comboQT.GotFocus += comboLathe_GotFocus;
			// 
			// pictureBoxT
			// 
			pictureBoxT.Location = new Point(10, 10);
			pictureBoxT.Name = "pictureBoxT";
			pictureBoxT.Size = new Size(200, 416);
			pictureBoxT.TabIndex = 1;
			pictureBoxT.TabStop = false;
			// 
			// labelHolderError
			// 
			labelHolderError.AutoSize = false;
			labelHolderError.Font = new Font(TelmeDor.Config.FontNameForm, 9.75F, TelmeDor.Config.FontStyleText);
			labelHolderError.Location = new Point(10, 18);
			labelHolderError.Name = "labelHolderError";
			labelHolderError.Size = new Size(200, 60);
			labelHolderError.TabIndex = 14;
			labelHolderError.Text = "Error";
			labelHolderError.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// comboDir
			// 
			comboDir.Font = new Font(TelmeDor.Config.FontNameForm, 12F, TelmeDor.Config.FontStyleText);
			comboDir.FormattingEnabled = true;
			comboDir.Location = new Point(650, 15);
			comboDir.Name = "comboDir";
			comboDir.Size = new Size(150, 32);
			comboDir.TabIndex = 7;
			comboDir.GotFocus += comboLathe_GotFocus;
			// 
			// labelDir
			// 
			labelDir.AutoSize = false;
			labelDir.Font = new Font(TelmeDor.Config.FontNameForm, 9.75F, TelmeDor.Config.FontStyleText);
			labelDir.Location = new Point(540, 15);
			labelDir.Name = "labelDir";
			labelDir.Size = new Size(110, 32);
			labelDir.TabIndex = 6;
			labelDir.Text = "Direction:";
			labelDir.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// comboTypeT
			// 
			comboTypeT.Font = new Font(TelmeDor.Config.FontNameForm, 12F, TelmeDor.Config.FontStyleText);
			comboTypeT.FormattingEnabled = true;
			comboTypeT.Location = new Point(290, 15);
			comboTypeT.Name = "comboTypeT";
			comboTypeT.Size = new Size(200, 32);
			comboTypeT.TabIndex = 3;
			comboTypeT.GotFocus += comboLathe_GotFocus;
			// 
			// labelTypeT
			// 
			labelTypeT.AutoSize = false;
			labelTypeT.Font = new Font(TelmeDor.Config.FontNameForm, 9.75F, TelmeDor.Config.FontStyleText);
			labelTypeT.Location = new Point(220, 15);
			labelTypeT.Name = "labelTypeT";
			labelTypeT.Size = new Size(70, 32);
			labelTypeT.TabIndex = 2;
			labelTypeT.Text = "Type:";
			labelTypeT.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// btnOk
			// 
			btnOk.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			btnOk.BorderColor = SystemColors.ControlLight;
			btnOk.BorderRounded = true;
			btnOk.BorderStyle = CalraDor.Btn.tBorderStyle.Double;
			btnOk.ButtonImage = null;
			btnOk.ButtonSecondImage = null;
			btnOk.InactiveBackColor = SystemColors.ControlLight;
			btnOk.InactiveBorderColor = SystemColors.ControlLight;
			btnOk.InactiveForeColor = SystemColors.GrayText;
			btnOk.Location = new Point(170, 5);
			btnOk.Name = "btnOk";
			btnOk.On = false;
			btnOk.OnText = "";
			btnOk.SelectedBackColor = SystemColors.Highlight;
			btnOk.SelectedForeColor = SystemColors.HighlightText;
			btnOk.Size = new Size(140, 40);
			btnOk.StayDown = false;
			btnOk.TabIndex = 44;
			btnOk.Text = "Ok";
			btnOk.TransparentImage = false;
			btnOk.Click += btnOk_Click;
			// 
			// btnCancel
			// 
			btnCancel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			btnCancel.BorderColor = SystemColors.ControlLight;
			btnCancel.BorderRounded = true;
			btnCancel.BorderStyle = CalraDor.Btn.tBorderStyle.Double;
			btnCancel.ButtonImage = null;
			btnCancel.ButtonSecondImage = null;
			btnCancel.InactiveBackColor = SystemColors.ControlLight;
			btnCancel.InactiveBorderColor = SystemColors.ControlLight;
			btnCancel.InactiveForeColor = SystemColors.GrayText;
			btnCancel.Location = new Point(20, 5);
			btnCancel.Name = "btnCancel";
			btnCancel.On = false;
			btnCancel.OnText = "";
			btnCancel.SelectedBackColor = SystemColors.Highlight;
			btnCancel.SelectedForeColor = SystemColors.HighlightText;
			btnCancel.Size = new Size(140, 40);
			btnCancel.StayDown = false;
			btnCancel.TabIndex = 45;
			btnCancel.Text = "Cancel";
			btnCancel.TransparentImage = false;
			btnCancel.Click += btnCancel_Click;
			// 
			// FEditToolType
			// 
			AutoScaleMode = AutoScaleMode.Dpi;
			ClientSize = new Size(820, 530);
			Name = "FEditToolType";
			Text = "Edit Tool Type";
			((ISupportInitialize)(pDminMaxRepl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(pictureBoxM)).EndInit();
			((System.ComponentModel.ISupportInitialize)(numTeeth)).EndInit();
			panelPic.ResumeLayout(false);
			panelPic.PerformLayout();
			panelOk.ResumeLayout(false);
			panelOk.PerformLayout();
			panelMill.ResumeLayout(false);
			panelMill.PerformLayout();
			panelMillMain.ResumeLayout(false);
			panelMillMain.PerformLayout();
			panelLathe.ResumeLayout(false);
			panelLathe.PerformLayout();
			panelLatheMain.ResumeLayout(false);
			panelLatheMain.PerformLayout();
			tabpageCommon.ResumeLayout(false);
			tabpageCommon.PerformLayout();
            tabpageInsert.ResumeLayout(false);
			tabpageInsert.PerformLayout();
			tabpageHolder.ResumeLayout(false);
			tabpageHolder.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(pictureBoxT)).EndInit();
			ClientPanel.ResumeLayout(false);
			ClientPanel.PerformLayout();
			ResumeLayout(false);
		}

		#endregion
	}
}
