/*
 * Sets up a touch form for editing one tool-type entry, either a milling tool or a turning tool,
 * chosen by the bMill argument. The constructor shows only the matching panel set. For turning it
 * moves and sizes the geometry, wear, clear-button and sum controls in code. It then fills every
 * combo box with localized items and switches the Q, type and direction lists to owner drawing.
 * Finally it wires selection, focus and paint handlers, subscribes to global modal G-code and
 * parameter-change events, and scales the drawing font by Config.ScaleDPI. SetFormStyle reapplies
 * the form-specific style after the base style.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;
using TelmeDor;
using CalraDor;
using AlnoTo;
using AlnoTo.Channel;
using MiriRel;
using VELRETORReg = GalveNia;

namespace CynoNex
{
	public partial class FEditToolType : TouchRealForm
	{
		bool            bDiamOrRadius = true;
		/// <summary>
		/// Lathe cutting type kept as form state alongside the other flags below; its value is not
		/// set in the constructor.
		/// </summary>
		CuttingTypeLathe cuttingType;
		double          dDiamX = 1, dDiamY = 1, dDiamZ = 1, dDiamD = 1;
		bool            bMirrorIs = false;
		bool			blastTdir = false;
		bool			bNeedIC = false;
		bool            bEdgeActiv = false;
		bool			blastShowHolder = false;
		bool			bHandChanged = false;
		bool			bInvTaper = false;
		bool			bInvDiam = false;
		bool			bneedRefrPict = false;
		bool			bsetTtype = false;
		bool			bTempTchange = false;
		int             iNrLatheTool = 4;
		/// <summary>
		/// Wear limits are copied from Config once, when the form is created, so later Config
		/// changes do not reach an open form.
		/// </summary>
		double          LimitWearMax = Config.LimitWearValueMax;
		double          LimitWearMin = Config.LimitWearValueMin;
		/// <summary>
		/// Composite format string intended for use with String.Format when numbers are shown as
		/// text.
		/// </summary>
		string          FormatString = "{0:F4 }";
		/// <summary>
		/// Cell numbers of the geometry and wear entries being edited; -1 until the constructor
		/// stores its cellNr and cellNrWear arguments.
		/// </summary>
		int             modCellNr = -1;
		int             modCellNrWear = -1;
		bool			bEnMinMaxChange = false;
		/// <summary>
		/// Extra numeric box that the constructor creates in code, not through InitializeComponent.
		/// </summary>
		TelmeDor.NumericTextBox textDMinMax;
		/// <summary>
		/// Ten slots, matching the ten Q entries (Q = 0 to Q = 9) that the constructor puts in
		/// comboQ and comboQT.
		/// </summary>
		Image[]         imQs = new Image[10];
		Image[]         imType = new Image[16];
		/// <summary>
		/// Five slots, matching the five direction entries that the constructor adds to comboDir.
		/// </summary>
		Image[]         imDir = new Image[5];
		bool            bFirstcall = true;
		bool            onepageMill = true;
		bool            modMill = true;
		bool            modMillLoad = true;

		List<int>       listTurnType = new List<int>();

		Font      fontDraw = new Font("Arial", 12, FontStyle.Bold);
		SolidBrush      brushDraw = new SolidBrush(Color.Black);
		Pen             penArrow = new Pen(Color.Gray);
		Color[]         colorDraw = new Color[10];
		Color[]         colorDrawH = new Color[10];
		/// <summary>
		/// -1 means no color index has been recorded yet.
		/// </summary>
		int             lastColorInd = -1;
		int             lastColorIndH = -1;
		StringFormat    sf = new StringFormat();
		NumberFormatInfo nfi = new NumberFormatInfo();
		/// <summary>
		/// Two slots for standard designation strings.
		/// </summary>
		string[]        isoStandard = new string[2];
		string          strSecX = "";
		string          strSecY = "";
		string          strSecZ = "";
		string          strSecLang = ("Sec.");
		double          dActTCwidth;
		double          dActXg, dActXw;
		double          dActYg, dActYw;
		double dActZg, dActZw;
		double dActXsec, dActYsec, dActZsec;
		double dActD, dActR, dActL, dActLc, dActAngle;
		double dActDg, dActRg, dActLg;
		double dActDw, dActRw, dActLw;
		bool bQvalFromWear = false;
		int  saveLastTurnQselect = -1;
		bool bAfterLoad = false;

		IContainer              components;
		PictureBox              pictureBoxM;
		Label                   labelType;
		ComboBox                comboType;
		Panel                   panelMillMain;
		Label                   labelWear;
		Label                   labelGeometry;
		Label                   labelToolLength;
		TelmeDor.NumericTextBox   textLwear;
		TelmeDor.NumericTextBox   textLgeo;
		ComboBox                comboQ;
		Label                   labelQ;
		TelmeDor.NumericTextBox   textComment;
		Label                   labelComment;
		Label                   labelRcorner;
		TelmeDor.NumericTextBox   textRwear;
		TelmeDor.NumericTextBox   textRgeo;
		Label                   labelToolDia;
		TelmeDor.NumericTextBox   textDwear;
		TelmeDor.NumericTextBox   textDgeo;
		Label                   labelToolAngle;
		TelmeDor.NumericTextBox   textTipAngle;
		TelmeDor.NumericTextBox   textCutlength;
		Label                   labelCutLength;
		Label                   labelTeethNr;
		TelmeDor.NumericTextBox   textShaftDia;
		Label                   labelShaftDia;
		NumericUpDown           numTeeth;
		Panel                   panelPic;
		Panel                   panelOk;
		Panel                   panelMill;
		Panel                   panelLathe;
		Label                   labelQT;
		TelmeDor.VELRETORComboBox      comboSubtype;
		Label                   labelSubtype;
		ComboBox                comboQT;
		PictureBox              pictureBoxT;
		TelmeDor.VELRETORComboBox      comboDir;
		Label                   labelDir;
		TelmeDor.VELRETORComboBox      comboTypeT;
		Label                   labelTypeT;
		Panel                   panelLatheMain;
		TelmeDor.NumericTextBox   textComT;
		Label                   labelCommT;
		Label                   labelZlength;
		TelmeDor.NumericTextBox   textZwear;
		TelmeDor.NumericTextBox   textZgeo;
		Label                   labelYlength;
		TelmeDor.NumericTextBox   textYwear;
		TelmeDor.NumericTextBox   textYgeo;
		Label                   labelWearT;
		Label                   labelGeoT;
		Label                   labelXlength;
		TelmeDor.NumericTextBox   textXwear;
		TelmeDor.NumericTextBox   textXgeo;
		Label                   labelCornerT;
		TelmeDor.NumericTextBox   textRwearT;
		TelmeDor.NumericTextBox   textRgeoT;
		TelmeDor.NumericTextBox   textExtraE;
		Label                   labelExtraE;
		Label                   labelExtraD;
		TelmeDor.NumericTextBox   textExtraD;
		TelmeDor.NumericTextBox   textExtraC;
		Label                   labelExtraC;
		Label                   labelTThink;
		TelmeDor.NumericTextBox   textThink;
		TelmeDor.NumericTextBox   textTlength;
		Label                   labelTlength;
		Label                   labelTwidth;
		TelmeDor.NumericTextBox   textTwidth;
		TelmeDor.NumericTextBox   textTAngle;
		Label                   labelTAngle;
		Label                   labelTDia;
		TelmeDor.NumericTextBox   textTDia;
		CalraDor.BtnOnOff    btnOk;
		CalraDor.BtnOnOff    btnCancel;
		CalraDor.BtnOnOff    btnClearM1;
		CalraDor.BtnOnOff    btnClearM2;
		CalraDor.BtnOnOff    btnClearM3;
		CalraDor.BtnOnOff    btnClearM4;
		CalraDor.BtnOnOff    btnClearM5;
		Label                   labelDmin;
		Label                   labelDmax;
		PictureBox              pDminMaxRepl;
		Label                   labelPlus1;
		Label                   labelPlus2;
		Label                   labelPlus3;
		Label                   labelPlus4;
		Label                   labelSum1;
		Label                   labelSum2;
		Label                   labelSum3;
		Label                   labelSum4;
		Label                   labelUnit;
		Label                   labelUnitAngle;
		Label                   labelHolderType;
		TelmeDor.VELRETORComboBox      comboHolderType;
		Label                   labelHandType;
		TelmeDor.VELRETORComboBox      comboHandType;
		Label                   labelArborLength;
		TelmeDor.NumericTextBox   textboxArborLength;
		Label                   labelArborWidth;
		TelmeDor.NumericTextBox   textboxArborWidth;
		Label                   labelArborCornLength;
		TelmeDor.NumericTextBox   textboxArborCornLength;
		Label                   labelArborCornWidth;
		TelmeDor.NumericTextBox   textboxArborCornWidth;
		Label                   labelArborAngle;
		TelmeDor.NumericTextBox   textboxArborAngle;
		Label                   labelArborOverLength;
		TelmeDor.NumericTextBox   textboxArborOverLength;
		Label                   labelArborOverWidth;
		TelmeDor.NumericTextBox   textboxArborOverWidth;
		Label                   labelShaftLength;
		TelmeDor.NumericTextBox   textboxShaftLength;
		Label                   labelShaftWidth;
		TelmeDor.NumericTextBox   textboxShaftWidth;
		Label                   labelHolderHeight;
		TelmeDor.NumericTextBox   textboxHolderHeight;
		Label                   labelHolderError;
		TelmeDor.NumericTextBox   textboxStandard;
		Label                   labelStandard;
		CalraDor.BtnOnOff    btnClearStandard;
		CalraDor.BtnOnOff    btnOkStandard;
		TabControl              tabcontrolMain;
		TabPage                 tabpageCommon;
		TabPage                 tabpageInsert;
		TabPage                 tabpageHolder;

		/// <summary>
		/// cellNr and cellNrWear select the geometry and wear entries; bMill picks the milling
		/// layout when true and the turning layout when false.
		/// </summary>
		public FEditToolType(int chIndex, int cellNr, int cellNrWear, bool bMill)
		{
			InitializeComponent();
			this.CloseReally = true;
			this.ChannelIndex = chIndex;
			this.Caption = COffset_Language.WindowToolTypeCap;
			modCellNr = cellNr;
			modCellNrWear = cellNrWear;
			// Both mill flags start from the constructor argument.
			modMillLoad = bMill;
			modMill = bMill;
			panelMill.Visible = bMill;
			panelLathe.Visible = !bMill;
			// SetVisibleMillLathe is called after both panel visibilities are set from bMill.
			SetVisibleMillLathe(bMill);
			if(bMill)
			{
				panelLatheMain.Visible = false;
				comboDir.Visible = false;
				comboSubtype.Visible = false;
				// Every mill label gets the taller of the diameter text box and the corner label,
				// so each label row matches its text box row.
				int h = textDgeo.Height;
				if(h < labelRcorner.Height)
					h = labelRcorner.Height;
				labelComment.Height   = h;
				labelRcorner.Height   = h;
				labelToolDia.Height   = h;
				labelToolLength.Height = h;
				labelToolAngle.Height   = h;
				labelTeethNr.Height   = h;
				labelCutLength.Height = h;
				labelShaftDia.Height  = h;
				// Labels in the second column span from their left edge to the tip-angle box. For
				// example, with labelToolAngle.Left = 10 and textTipAngle.Left = 200, each gets
				// width 190.
				h = textTipAngle.Left - labelToolAngle.Left;
				labelToolAngle.Width = h;
				labelTeethNr.Width   = h;
				labelCutLength.Width = h;
				labelShaftDia.Width  = h;
			}
			else
			{
                // The holder-not-used message is prepared in red but stays hidden until other code
                // shows it.
                labelHolderError.Visible = false;
                labelHolderError.ForeColor = Color.Red;
                labelHolderError.Text = COffset_Language.TurnHolderNotUsed;
				// The insert-diameter box is read-only in turning mode.
				textTDia.Enabled = false;

				panelMillMain.Visible = false;
				comboType.Visible = false;

				// Layout is suspended during the many Add and Location changes and resumed once at
				// the end, so the panel lays out one time instead of after each change.
				panelLatheMain.SuspendLayout();
				// labelUnit is added only if not already present, then placed at the top right of
				// the lathe panel. In WinForms, adding a control takes it out of its previous
				// parent.
				if(!panelLatheMain.Controls.Contains(labelUnit))
				{
					panelLatheMain.Controls.Add(labelUnit);
					labelUnit.Location = new Point(456, 0);
					labelUnit.TextAlign = ContentAlignment.MiddleLeft;
				}
				panelLatheMain.Controls.Add(labelPlus1);
				panelLatheMain.Controls.Add(labelPlus2);
				panelLatheMain.Controls.Add(labelPlus3);
				panelLatheMain.Controls.Add(btnClearM1);
				panelLatheMain.Controls.Add(btnClearM2);
				panelLatheMain.Controls.Add(btnClearM3);
				panelLatheMain.Controls.Add(btnClearM4);
				// Z-order indices 1 to 4 bring the clear buttons near the front. Each button is
				// placed one pixel over the right edge of its wear box, and this keeps the button
				// drawn on top.
				panelLatheMain.Controls.SetChildIndex(btnClearM1, 1);
				panelLatheMain.Controls.SetChildIndex(btnClearM2, 2);
				panelLatheMain.Controls.SetChildIndex(btnClearM3, 3);
				panelLatheMain.Controls.SetChildIndex(btnClearM4, 4);

				panelLatheMain.Controls.Add(labelSum1);
				panelLatheMain.Controls.Add(labelSum2);
				panelLatheMain.Controls.Add(labelSum3);
				panelLatheMain.Controls.Add(labelSum4);

				// The plus label fills the gap between the geometry box and the wear box. For
				// example, textXgeo.Left 100 and Width 80 with textXwear.Left 200 place it at x
				// 180 with width 20.
				labelPlus1.Location = new Point(textXgeo.Left + textXgeo.Width, textXgeo.Top);
				labelPlus1.Width =   textXwear.Left - textXgeo.Left - textXgeo.Width;
				labelPlus2.Width =   labelPlus1.Width;
				labelPlus3.Width =   labelPlus1.Width;
				labelPlus4.Width =   labelPlus1.Width;
				// Row labels take the height of their text boxes so the text lines up vertically.
				labelXlength.Height = textXgeo.Height;
				labelYlength.Height = textYgeo.Height;
				labelZlength.Height = textZgeo.Height;
				labelCornerT.Height = textRgeoT.Height;
				labelCommT.Height   = textComT.Height;
				labelPlus2.Location = new Point(labelPlus1.Left, textYgeo.Top);
				labelPlus3.Location = new Point(labelPlus1.Left, textZgeo.Top);
				labelPlus4.Location = new Point(labelPlus1.Left, textRgeoT.Top);
				// All four clear buttons share the first button's x position and follow the Top of
				// the wear box in their own row.
				btnClearM1.Location = new Point(textXwear.Left + textXwear.Width - 1, textXwear.Top);
				btnClearM2.Location = new Point(btnClearM1.Left, textYwear.Top);
				btnClearM3.Location = new Point(btnClearM1.Left, textZwear.Top);
				btnClearM4.Location = new Point(btnClearM1.Left, textRwearT.Top);
				// Sum labels sit just right of the clear buttons and stretch to one pixel short of
				// the panel's right edge. For example, panel width 600 and Left 500 give width 99.
				labelSum1.Location = new Point(btnClearM1.Left + btnClearM1.Width,
											   labelPlus1.Top);
				labelSum2.Location = new Point(labelSum1.Left, labelPlus2.Top);
				labelSum3.Location = new Point(labelSum1.Left, btnClearM3.Top);
				labelSum4.Location = new Point(labelSum1.Left, btnClearM4.Top);
				labelSum1.Width = panelLatheMain.Width - labelSum1.Left - 1;
				labelSum2.Width = panelLatheMain.Width - labelSum2.Left - 1;
				labelSum3.Width = panelLatheMain.Width - labelSum3.Left - 1;
				labelSum4.Width = panelLatheMain.Width - labelSum4.Left - 1;
				// Tab stops 25, 30, 35 and 40 set where each clear button falls in the keyboard
				// tab order.
				btnClearM1.TabIndex =  25;
				btnClearM2.TabIndex =  30;
				btnClearM3.TabIndex =  35;
				btnClearM4.TabIndex =  40;
				// The clear button is 32 pixels wide and overlaps the standard box by one pixel.
				// The set button follows 4 pixels to its right, 65 pixels wide, at the same
				// height.
				btnClearStandard.Bounds = new Rectangle(textboxStandard.Left + textboxStandard.Width - 1,
														textboxStandard.Top,
														32, textboxStandard.Height);
				btnOkStandard.Bounds = new Rectangle(btnClearStandard.Left + btnClearStandard.Width + 4,
														btnClearStandard.Top,
														65, btnClearStandard.Height);

				panelLatheMain.ResumeLayout();
			}

			// DropDownList allows only a choice from the list, so the selected index is always a
			// valid list position or -1.
			comboDir.DropDownStyle = ComboBoxStyle.DropDownList;
			comboType.DropDownStyle = ComboBoxStyle.DropDownList;
			comboTypeT.DropDownStyle = ComboBoxStyle.DropDownList;
			comboSubtype.DropDownStyle = ComboBoxStyle.DropDownList;
			comboQ.DropDownStyle = ComboBoxStyle.DropDownList;
			comboQT.DropDownStyle = ComboBoxStyle.DropDownList;
			comboHolderType.DropDownStyle = ComboBoxStyle.DropDownList;
			comboHandType.DropDownStyle = ComboBoxStyle.DropDownList;

			// Item index equals the Q value, from "Q = 0" at index 0 to "Q = 9" at index 9.
			comboQ.Items.Clear();
			comboQT.Items.Clear();
			for(int i = 0; i < 10; i++)
			{
				comboQ.Items.Add("Q = " + i);
				comboQT.Items.Add("Q = " + i);
			}

			// Twelve holder entries: index 0 is none, 1 is the default holder, 2 to 8 are general
			// types A to G, and 9 to 11 are bore types A to C.
			comboHolderType.Items.Add(COffset_Language.MillTypeNone);
			comboHolderType.Items.Add(COffset_Language.HolderTypeDef);
			comboHolderType.Items.Add(COffset_Language.HolderTypeGen + " - A");
			comboHolderType.Items.Add(COffset_Language.HolderTypeGen + " - B");
			comboHolderType.Items.Add(COffset_Language.HolderTypeGen + " - C");
			comboHolderType.Items.Add(COffset_Language.HolderTypeGen + " - D");
			comboHolderType.Items.Add(COffset_Language.HolderTypeGen + " - E");
			comboHolderType.Items.Add(COffset_Language.HolderTypeGen + " - F");
			comboHolderType.Items.Add(COffset_Language.HolderTypeGen + " - G");
			comboHolderType.Items.Add(COffset_Language.HolderTypeBore + " - A");
			comboHolderType.Items.Add(COffset_Language.HolderTypeBore + " - B");
			comboHolderType.Items.Add(COffset_Language.HolderTypeBore + " - C");

			// Index 0 is right hand and index 1 is left hand.
			comboHandType.Items.Add(COffset_Language.HolderHandRight);
			comboHandType.Items.Add(COffset_Language.HolderHandLeft);

			// The trailing numbers give each mill type's list index, from 00 (none) to 11.
			comboType.Items.Clear();
			comboType.Items.Add(COffset_Language.MillTypeNone);          //00
			comboType.Items.Add(COffset_Language.MillType1);             //01
			comboType.Items.Add(COffset_Language.MillType2);             //02
			comboType.Items.Add(COffset_Language.MillType3);             //03
			comboType.Items.Add(COffset_Language.MillType4);             //04
			comboType.Items.Add(COffset_Language.MillType5);             //05
			comboType.Items.Add(COffset_Language.MillType6);             //06
			comboType.Items.Add(COffset_Language.MillType7);             //07
			comboType.Items.Add(COffset_Language.MillType8);             //08
			comboType.Items.Add(COffset_Language.MillType9);             //09
			comboType.Items.Add(COffset_Language.MillType10);            //10
			comboType.Items.Add(COffset_Language.MillType11);            //11
			// At most seven entries are visible before the drop-down list scrolls.
			comboType.MaxDropDownItems = 7;
			comboTypeT.MaxDropDownItems = 7;
			comboSubtype.MaxDropDownItems = 7;

			// Each list row is 32 pixels high. Under OwnerDrawFixed this fixed height applies to
			// every item.
			comboQ.ItemHeight = 32;
			comboQT.ItemHeight = 32;
			comboType.ItemHeight = 32;
			comboTypeT.ItemHeight = 32;
			comboSubtype.ItemHeight = 32;
			comboDir.ItemHeight = 32;
			comboHolderType.ItemHeight = 32;

			comboQ.MeasureItem += new MeasureItemEventHandler(Combobox_MeasureItem);
			// Owner drawing hands item painting to Combobox_DrawItem, a handler shared by the Q,
			// type and direction lists.
			comboQ.DrawMode = DrawMode.OwnerDrawFixed;
			comboQ.DrawItem += new DrawItemEventHandler(Combobox_DrawItem);

			comboQT.MeasureItem += new MeasureItemEventHandler(Combobox_MeasureItem);
			comboQT.DrawMode = DrawMode.OwnerDrawFixed;
			comboQT.DrawItem += new DrawItemEventHandler(Combobox_DrawItem);

			comboType.MeasureItem += new MeasureItemEventHandler(Combobox_MeasureItem);
			comboType.DrawMode = DrawMode.OwnerDrawFixed;
			comboType.DrawItem += new DrawItemEventHandler(Combobox_DrawItem);

			// The direction list opens 220 pixels wide, independent of the box width, and uses the
			// shared draw handler.
			comboDir.DropDownWidth = 220;
			comboDir.DrawMode = DrawMode.OwnerDrawFixed;
			comboDir.DrawItem += new DrawItemEventHandler(Combobox_DrawItem);
			comboDir.Items.Clear();
			comboDir.Items.Add(COffset_Language.MillToolDir1);
			comboDir.Items.Add(COffset_Language.MillToolDir2);
			comboDir.Items.Add(COffset_Language.MillToolDir3);
			comboDir.Items.Add(COffset_Language.MillToolDir4);
			comboDir.Items.Add(COffset_Language.MillToolDir5);

			// Selection handlers are attached after the lists are filled; from then on, every
			// change of selected index runs them.
			comboType.SelectedIndexChanged      += new EventHandler(ComboType_SelectedIndexChanged);
			comboTypeT.SelectedIndexChanged     += new EventHandler(ComboTypeT_SelectedIndexChanged);
			comboQ.SelectedIndexChanged         += new EventHandler(ComboQ_SelectedIndexChanged);
			comboQT.SelectedIndexChanged        += new EventHandler(ComboQT_SelectedIndexChanged);
			comboDir.SelectedIndexChanged       += new EventHandler(ComboDir_SelectedIndexChanged);
			comboSubtype.SelectedIndexChanged   += new EventHandler(ComboSubtype_SelectedIndexChanged);
			comboHandType.SelectedIndexChanged  += new EventHandler(comboHandType_SelectedIndexChanged);
			comboHolderType.SelectedIndexChanged += new EventHandler(comboHolderType_SelectedIndexChanged);

			// Focus handlers for the turning type, subtype and hand lists react to entering or
			// leaving those boxes rather than to a change of selection.
			comboTypeT.GotFocus += new EventHandler(ComboTypeT_GotFocus);
			comboSubtype.GotFocus += new EventHandler(ComboSubtype_GotFocus);
			comboHandType.LostFocus += new EventHandler(ComboHandType_LostFocus);

			btnOkStandard.Text = COffset_Language.EditSet;

			tabpageCommon.Text = COffset_Language.EditMainPart;
			tabpageInsert.Text = COffset_Language.EditCuttingPart;
			tabpageHolder.Text = COffset_Language.EditHolderPart;

			labelGeometry.Text = COffset_Language.WindowWoffaLGeom;
			labelWear.Text = COffset_Language.WindowWoffaLWear;
			labelQ.Text = COffset_Language.Q_value + ":";
			labelQT.Text = labelQ.Text;
			labelType.Text = COffset_Language.WindowPhaseNType + ":";
			labelTypeT.Text = labelType.Text;
			labelToolAngle.Text = COffset_Language.PhaseAngle + " (A):";
			labelToolLength.Text = COffset_Language.WindowToolTypeLength + " (L):";
			labelToolDia.Text    = COffset_Language.WindowToolTypeDia + " (D):";
			labelTeethNr.Text    = COffset_Language.MillNrTeeth + ":";
			// Exclamation marks are removed from the localized shank text before it is used as a
			// label.
			labelShaftDia.Text   = COffset_Language.MillShank.Replace("!","") + " (Ds):";
			labelRcorner.Text    = COffset_Language.MillRadiusFillet + " (r):";  
			labelCutLength.Text  = COffset_Language.MillCutLength + " (Lc):";
			labelComment.Text = COffset_Language.Comment + ":";
			labelCommT.Text = COffset_Language.Comment + ":";

			btnOk.Text = TelmeDor.CommonText.TextMenuOk;
			btnCancel.Text = TelmeDor.CommonText.TextMenuCancel;

			// These are static events, so the form gets modal G-code changes and parameter changes
			// from every channel. While subscribed, the static event keeps a reference to this
			// form.
			AlnoTo.Channel.ModalInfo.EventGCode += new AlnoTo.Channel.ModalInfo.EventGCodeDelegate(ModalInfo_EventGCode); // is there a change in modal values ?
			AlnoTo.Parameters.Params.EventParModified += new AlnoTo.Parameters.Params.EventParModifiedDelegate(Params_EventParModified);
			
			pDminMaxRepl.Click += new EventHandler(PDminMaxRepl_Click);
			// StretchImage scales the Replace bitmap to the picture box bounds.
			pDminMaxRepl.SizeMode = PictureBoxSizeMode.StretchImage;
			pDminMaxRepl.Image = ResourceBitmap.Replace;

			labelDir.Text = COffset_Language.LatheDir + ":";
			labelGeoT.Text = COffset_Language.WindowWoffaLGeom;
			labelWearT.Text = COffset_Language.WindowWoffaLWear;
			labelXlength.Text = "X " + COffset_Language.LatheTLength + ":";
			labelYlength.Text = "Y " + COffset_Language.LatheTLength + ":";
			labelZlength.Text = "Z " + COffset_Language.LatheTLength + ":";
			labelSubtype.Text = COffset_Language.LatheTypeSub + ":";
			labelStandard.Text = COffset_Language.LatheStandard + ":";
			// The letters in parentheses, A to I, label the holder dimensions; this matches the
			// lettered holder entries in the holder type list.
			labelArborAngle.Text = COffset_Language.HolderArborAngle + " (I):";
			labelArborOverLength.Text = COffset_Language.HolderArborOverLength + " (G):";
			labelArborOverWidth.Text = COffset_Language.HolderArborOverWidth + " (H):";
			labelArborCornWidth.Text = COffset_Language.HolderChamferWidth + " (F):";
			labelArborCornLength.Text = COffset_Language.HolderChamferLength + " (E):";
			labelArborWidth.Text = COffset_Language.HolderArborWidth + " (D):";
			labelArborLength.Text = COffset_Language.HolderArborLength + " (B):";
			labelShaftWidth.Text = COffset_Language.HolderShaftWidth + " (C):";
			labelShaftLength.Text = COffset_Language.HolderArborShaftLength + " (A):";
			labelHolderHeight.Text = COffset_Language.HolderHeight + ":";

			// κ marks the entering angle of the insert.
			labelExtraE.Text = COffset_Language.LatheTAngleEntering + " (κ):";
			labelTDia.Text = COffset_Language.LatheTInsDia + ":";
			labelExtraC.Text = "Extra C:";
			labelExtraD.Text = "Extra D:";
			strSecLang = "Sec.";

			labelHandType.Text = COffset_Language.HolderHand + ":";
			labelHolderType.Text = COffset_Language.HolderType + ":";

			ResetColorValues();

			// Text drawn with this StringFormat is centered horizontally.
			sf.Alignment = StringAlignment.Center;
			SendShowKeyboardVisible = true;

			// The form style is set, then the Q and direction state is loaded; GetToolDir gets -1
			// as its argument.
			SetMyFormStyle();
			GetToolNoseValueQ();
			GetToolDir(-1);

			// A scale of 1 needs no change and 0 is treated as unset; any other value resizes the
			// font. For example, ScaleDPI 1.5 gives an 18-point bold Arial. The old font is
			// disposed first to release its GDI handle.
			if( Config.ScaleDPI!=1 && Config.ScaleDPI!=0 )
			{
				fontDraw.Dispose();
				fontDraw = new Font("Arial", 12 * Config.ScaleDPI, FontStyle.Bold);
			}
			pictureBoxM.Paint += PictureBoxM_Paint;
			pictureBoxT.Paint += PictureBoxT_Paint;

			// Clear buttons take the height of the length text box so they line up with the text
			// box rows.
			btnClearM1.Height = textLgeo.Height;
			btnClearM2.Height = btnClearM1.Height;
			btnClearM3.Height = btnClearM1.Height;
			btnClearM4.Height = btnClearM1.Height;
			btnClearM5.Height = btnClearM1.Height;
			
			// The min/max entry box copies the diameter box font and is added to the mill panel
			// hidden, in both modes. Its KeyDown handler processes the typed value.
			textDMinMax = new TelmeDor.NumericTextBox();
			textDMinMax.Font = textDgeo.Font;
			textDMinMax.KeyDown += new KeyEventHandler(TextDMinMax_KeyDown);
			panelMillMain.Controls.Add(textDMinMax);
			textDMinMax.Visible = false;

			// SetUnitDigit(true) is the last constructor step, after every control has been
			// created and placed.
			SetUnitDigit(true);
		}
		/// <summary>
		/// These overrides are empty, so the base form's resize and size-recording steps do nothing
		/// for this form.
		/// </summary>
		public override void DoResizeControls() { }
		public override void StoreOriginalSizes() { }
		public override void SetFormStyle()
		{
			// The base style is applied first, then SetMyFormStyle applies the form's own style on
			// top.
			base.SetFormStyle();
			SetMyFormStyle();
		}
	}
}
