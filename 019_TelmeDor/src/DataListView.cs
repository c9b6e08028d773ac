/*
 * Owner-drawn, touch-capable list control that paints its caption, column header band, row headers
 * and item rows into an offscreen bitmap and copies the result to the screen. Row height is
 * measured once from the font and then raised to a configured minimum. heightMain, the caption
 * plus header band above the rows, comes from that height, and SetLineNumber is re-run whenever
 * either value changes. Moving the selection raises CurrentCellChanged and then scrolls or
 * repaints the affected rows. Inline edits go through cancellable begin and end events, and an
 * optional row-goto panel parses a typed row number and reports each change.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;

namespace TelmeDor
{
	public partial class DataListView : TouchEventControl
	{
		System.Globalization.NumberFormatInfo nfi = new System.Globalization.NumberFormatInfo();

		/// <summary>The columns of a parameter list: id (hidden), name, machine value, user value.</summary>
		public enum eDataColumns
		{
			/// <summary>
			/// Member order gives the indices 0 to 3 used for these columns.
			/// </summary>
			id, name, machineValue, userValue,
		}

		#region Events
		bool bIsMouseWheel = false;
		public bool RowHeadersClickable = false;
		bool bClickIsColumn = false;

		/// <summary>
		/// Offsets that VisibleItemsMinReal and VisibleItemsMaxReal add to the scroll window.
		/// </summary>
		int iHideItemStartNr;
		int iHideItemVisNr;

		bool btextzoom = false;
		int heightOffsCombo = 0;

		public bool CheckBoxNumber = false;

		private int iDefaultLineHeight = 0;
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public int DefaultLineHeight
		{
			// Write-only. Rebuilds every height from the measured text height so that a smaller
			// new default can shrink rows again. Example: measured 15 gives 20, and a default of
			// 28 raises rows to 28 while the caption stays 20. With the caption shown, heightMain
			// is then 48, or 58 with a thick column band.
			set
			{
				iDefaultLineHeight = value;

				lineHeight = lineHeightReal + 5;
				// The caption keeps the unfloored height; only item rows get the minimum below.
				lineHeightCap = lineHeight;

				// A positive default takes priority; HeightMinValue is consulted only when the
				// default is zero or negative.
				if (iDefaultLineHeight > 0)
				{
					if (lineHeight < iDefaultLineHeight)
						lineHeight = iDefaultLineHeight;
				}
				else if (HeightMinValue > 0 && lineHeight < HeightMinValue)
					lineHeight = HeightMinValue;


				heightMain = lineHeight;
				if (bVisCaption)
				{
					heightMain = lineHeightCap + lineHeight;
				}
				if (bColumnThick)
				{
					heightMain += 10;
				}
				// Called last, once lineHeight and heightMain hold their new values.
				SetLineNumber();
			}
		}

		private bool _inheritParentFont = true;
		public bool InheritParentFont
		{
			get { return _inheritParentFont; }
			set { _inheritParentFont = value; }
		}

		
		/// <summary>
		/// True only when the character at charPos is '1'. An index below zero or past the end
		/// reads as '0', so ("0110", 1) gives true, while ("0110", 3) and ("01", 5) give false. A
		/// null input throws when its Length is read.
		/// </summary>
		public static bool CheckNumber(string input, int charPos)
		{
			char charAt = '0';
			if ((charPos >= 0) && (charPos < input.Length))
			{
				charAt = input[charPos];
			}
			return (charAt == '1');
		}

		private List<int> listID = new List<int>();

		private string strFix = "";
		private bool bCreate = true;
		private int checkwidth = 32;
		private string strCaption = "";
		private string strCaptionInit = "";

		private bool bLimitIn = true;

		private Color colorBackAlt = SystemColors.ControlLight;
		private Color colorBackMain = SystemColors.AppWorkspace;
		/// <summary>
		/// Current selection background. The textboxFocus focus handlers swap it between
		/// colorSelectActiv and colorSelectInactiv, and comparing against those values decides
		/// whether a repaint is needed.
		/// </summary>
		private Color colorSelect = SystemColors.InactiveCaption;
		private Color colorSelectActiv = SystemColors.Highlight;
		private Color colorSelectInactiv = SystemColors.InactiveCaption;
		private Color colorGrid = SystemColors.Control;

		bool bVisCaption = true;

		string strMaxText = "";

		public bool ScrollBarVTop = true;		//Scrollbar Position
		public bool RowHeadersTextCenter = true;//Inhaltstext Horizontal zentriert
		public bool RowHeadersTextSquare = false;//Rowheaders nicht nur bei Betatigung ausgeben

		private bool bRowVis = true;

		/// <summary>
		/// -1 means all columns are shown; otherwise it holds the index set by ShowOnlyOneColumn.
		/// </summary>
		private int ishowOnlyOneColumn = -1;

		/// <summary>
		/// sf draws cell text vertically centred without wrapping, while sffix also centres it
		/// horizontally for the row header text.
		/// </summary>
		StringFormat sf = new StringFormat();
		StringFormat sffix = new StringFormat();
		readonly int scrollsize = Config.SizeScroll;
		private DataColumnItemCollection columns = new DataColumnItemCollection();
		private System.Drawing.Point mousePoint = new System.Drawing.Point(0, 0);

		/// <summary>
		/// -1 means no row is selected, which is the state CurrentRowIndex restores for negative
		/// values.
		/// </summary>
		private int selectLine = -1;
		private int selectCol = 0;
		private int selectColTemp = 0;

		/// <summary>
		/// Index of the first visible item, as returned by VisibleItemsMin.
		/// </summary>
		private int vscrollValue = 0;
		private int hscrollValue = 0;

		private int oldWidth = 0;
		private int oldHeight = 0;

		SolidBrush brushText = new SolidBrush(SystemColors.WindowText);
		SolidBrush brushTextCol = new SolidBrush(SystemColors.WindowText);
		SolidBrush brushTextSelect = new SolidBrush(SystemColors.HighlightText);
		SolidBrush brushBackSelect = new SolidBrush(SystemColors.InactiveCaption);
		SolidBrush brushWhite = new SolidBrush(Color.White);
		SolidBrush brushDraw = new SolidBrush(SystemColors.Window);

		Pen penWhite = new Pen(Color.White);
		SolidBrush brushCommon = new SolidBrush(Color.Chocolate);
		SolidBrush brushColumn = new SolidBrush(SystemColors.Control);
		SolidBrush brushCapBack = new SolidBrush(SystemColors.ActiveCaption);
		SolidBrush brushCapFore = new SolidBrush(SystemColors.ActiveCaptionText);
		Pen penGrid = new Pen(SystemColors.Control);

		Pen penControl = new Pen(SystemColors.WindowText);
		Pen penCheck = new Pen(Color.Green);
		Pen penTemp = new Pen(SystemColors.Control);

		bool bThickFrame = false;
		bool bFullrow = false;
		bool bFullrowSame = false;
		bool bColumnThick = false;

		/// <summary>
		/// Offscreen drawing surface. The constructor starts it at 10x10 so MeasureString has a
		/// Graphics, and RowHeadersText draws straight into graphicsBuffer.
		/// </summary>
		Bitmap bitmapBuffer;
		Graphics graphicsBuffer;

		int widthMain = 30;
		int heightMain = 20;

		/// <summary>
		/// -1 by default; ColumnsHeaderCommon changes it and redraws the column header.
		/// </summary>
		int colCommon = -1;

		/// <summary>
		/// Gates redraws in several setters, so properties set before painting starts only store
		/// their values.
		/// </summary>
		bool bPaint = false;

		BindingSource bsource;

		bool bChEnable = false;
		bool bChText = false;

		Font fontColumn;
		Font measfont;

		int iGroundW = 0;

		int lineHeight = 0;
		int lineHeightReal = 0;
		int lineHeightCap = 0;
		int lineNumber = 0;
		/// <summary>
		/// The constructor subscribes to its value-change event, so one changed value repaints only
		/// its own cell.
		/// </summary>
		public DataListViewItemCollection Items = new DataListViewItemCollection();
		private bool bConFocus = false;

		bool bMouseMove = false;
		bool bTouchMoved = false;
		bool bDown = false;
		public bool EnableRowGotoAutoVisible = false; 

		int mouseMovePos = 0;

		int moveSumY = 0;
		int saveSVValue = 0;
		int moveSumX = 0;
		int saveSHValue = 0;

		int getControlWidth = 0;

		int widthCol = 0;

		bool bsetline = false;
		bool bMouseRight = false;

		int oldIndex;
		private bool bReadOnly = false;

		bool bActive = false;

		int oldX;
		/// <summary>
		/// 2 with a thick frame, 0 without; kept in step by EnabledThickFrame, CaptionVisible and
		/// the constructor.
		/// </summary>
		int offsThick = 0;

		VScrollBar vScrollBar;
		HScrollBar hScrollBar;

		NumericTextBox textbox;
		ComboBox combobox;
		bool bdrawAll = false;

		private IContainer components;

		/// <summary>
		/// The visible window is the scroll value up to the scroll value plus the visible line
		/// count, e.g. scroll 10 with 8 lines gives 10 and 18.
		/// </summary>
		public int VisibleItemsMin { get { return vscrollValue; } }
		public int VisibleItemsMax { get { return vscrollValue + lineNumber; } }
		public int VisibleItemsMinReal { get { return vscrollValue +iHideItemStartNr; } }
		public int VisibleItemsMaxReal { get { return vscrollValue + lineNumber + iHideItemStartNr + iHideItemVisNr; } }

		/// <summary>
		/// Backed by _eSendCalc, declared further down the class.
		/// </summary>
		public event EventHandler EventSendCalc
		{
			add
			{
				_eSendCalc += value;
			}
			remove
			{
				_eSendCalc -= value;
			}
		}

		/// <summary>
		/// Write-only; the column header is redrawn only when the value actually changes.
		/// </summary>
		public int ColumnsHeaderCommon
		{
			set
			{
				if (colCommon != value)
				{
					colCommon = value;
					InvalidateColumn();
				}
			}
		}

		/// <summary>
		/// Only the selected row is repainted, because only it uses the full-row style.
		/// </summary>
		public bool SelectFullRow
		{
			get { return bFullrow; }
			set
			{
				if (bFullrow != value)
				{
					bFullrow = value;
					InvalidateItem(selectLine);
				}
			}
		}
		public bool SelectFullRowSameColor
		{
			get { return bFullrowSame; }
			set
			{
				if (bFullrowSame != value)
				{
					bFullrowSame = value;
					InvalidateItem(selectLine);
				}
			}
		}
		public bool EnabledThickFrame
		{
			get { return bThickFrame; }
			// Only updates offsThick; no repaint is requested here.
			set
			{
				if (bThickFrame != value)
				{
					bThickFrame = value;
					if (bThickFrame)
					{
						offsThick = 2;
					}
					else
					{
						offsThick = 0;
					}
				}
			}
		}
		public bool EnabledThickColumn
		{
			get { return bColumnThick; }
			// The extra 10 pixels are added to heightMain only when it is next recomputed, by
			// DefaultLineHeight, CaptionVisible or the constructor.
			set
			{
				if (bColumnThick != value)
				{
					bColumnThick = value;
				}
			}
		}

		bool bDrawBorder = false;

		bool bSearchNextNoLabel = false;
		public bool SearchNextNoLabel
		{
			get { return bSearchNextNoLabel; }
			set { bSearchNextNoLabel = value; }
		}

		public bool ShowVScrollbar
		{
			// True only when the scrollbar exists, is hosted in Controls and is Visible; the null
			// check comes first because the bar is created in the constructor.
			get
			{
				if(vScrollBar==null)
				    return false;
				return this.Controls.Contains(vScrollBar) && vScrollBar.Visible;
			}
		}
		public bool ShowHScrollbar
		{
			get
			{
				if (hScrollBar == null)
					return false;
				return this.Controls.Contains(hScrollBar) && hScrollBar.Visible;
			}
		}

		int scrollWidth = 0;
		int scrollHeight = 0;
		int hmaxLength = 0;

		public int ScrollWidth
		{
			get { return scrollWidth; }
		}
		public int ScrollSize
		{
			get { return scrollsize; }
		}
		public int HeightOneItem
		{
			get { return lineHeight; }
		}
		/// <summary>
		/// heightMain, i.e. caption plus header band, not the caption alone.
		/// </summary>
		public int HeightCaption
		{
			get { return heightMain; }
		}

		EventHandler eRowGotoChanging = null;
		public event EventHandler EventRowGotoChanging
		{
			add
			{
				eRowGotoChanging += value;
			}
			remove
			{
				eRowGotoChanging -= value;
			}
		}

		private bool bEnterDisabled = false;

		public bool EnterToNext
		{
			get { return bEnterToNext; }
			set { bEnterToNext = value; }
		}

		public bool EnterDisabled
		{
			get { return bEnterDisabled; }
			set { bEnterDisabled = value; }
		}

		public int CurrentRowIndex
		{
			get
			{
				return selectLine;
			}
			// Setting the current value does nothing and raises no event. Values at or above
			// Items.Count are ignored, and negative values clear the row and column selection.
			set
			{
				if (selectLine != value)
				{
					if (value >= 0 && value < Items.Count)
					{
						int oldItem = selectLine;
						selectLine = value;
						// The change event fires before scrolling, so handlers see the new index
						// while the old row still looks selected.
						CellChangeFire();
						// When ScrollAuto returns false, only the old and new rows are repainted.
						if (!ScrollAuto(selectLine, false, false))
						{
							InvalidateItem(oldItem);
							InvalidateItem(selectLine);
						}
					}
					else if (value < 0)
					{
						int oldItem = selectLine;
						selectLine = -1;
						// The column goes to -1 together with the row, so CurrentColIndex also
						// reports no selection.
						selectCol = -1;
						selectColTemp = 0;
						CellChangeFire();
						InvalidateItem(oldItem);
					}
				}
			}
		}
		public int CurrentColIndex
		{
			get
			{
				return selectCol;
			}
		}

		public int RowHeadersCommon
		{
			get { return iCommon; }
			set { iCommon = value; }
		}

		bool bEnRowGoto = false;
		bool plusLine = false;
		Label labelRowGoto;
		Panel panelRowGoto;
		NumericTextBox textboxFocus;
		NumericTextBox textboxRowGoto;
		string strRowGotoText = "";
		int rowgotoVal = -1;

		private bool bEnterToNext = true;

		bool bVisAllItem = true;

		bool bColorOther = true;

		/// <summary>
		/// Builds or tears down the panel through SetRowGoto, and only on a real change.
		/// </summary>
		public bool EnableRowGoto
		{
			get
			{
				return bEnRowGoto;
			}
			set
			{
				if (bEnRowGoto != value)
				{
					bEnRowGoto = value;
					SetRowGoto();
				}
			}
		}
		public string RowGotoText
		{
			get
			{
				return strRowGotoText;
			}
			set
			{
				// Stored even before the label exists; SetRowGoto copies it into a newly built
				// label.
				strRowGotoText = value;

				if (labelRowGoto != null)
				{
					labelRowGoto.Text = strRowGotoText;
				}
			}
		}
		public int RowGotoValue
		{
			get { return rowgotoVal; }
		}

		public bool EnableVisibleAllItem
		{
			get
			{
				return bVisAllItem;
			}
			set
			{
				if (bVisAllItem != value)
				{
					bVisAllItem = value;
					// Layout and scrollbars are recomputed only once painting has started.
					if (bPaint)
					{
						CheckControl(-1, -1);
						InvalidateScrollbar(true);
					}
				}
			}
		}

		/// <summary>
		/// Height of the row-goto text box while the feature is on, 0 while it is off.
		/// </summary>
		int rowgotoHeight = 0;
		int rowgotoHeightVis = 0;
		int iCommon = 0;

		/// <summary>
		/// A null item restores all columns by resetting to -1; otherwise the item's position in
		/// the column collection is stored, then scrollbars and layout are refreshed.
		/// </summary>
		public void ShowOnlyOneColumn(DataColumnItem dcItem)
		{
			ishowOnlyOneColumn = -1;

			if (dcItem != null)
			{
				ishowOnlyOneColumn = this.columns.IndexOf(dcItem);
			}

			InvalidateScrollbar(true);
		}

		#region Events

		EventHandler eDoubleClick;
		public event EventHandler EventDoubleClick
		{
			add
			{
				eDoubleClick += value;
			}
			remove
			{
				eDoubleClick -= value;
			}
		}

		EventHandler eCell;
		public event EventHandler CurrentCellChanged
		{
			add
			{
				eCell += value;
			}
			remove
			{
				eCell -= value;
			}
		}

		EventHandler eVscroll;
		public event EventHandler EventVScrollChanged
		{
			add
			{
				eVscroll += value;
			}
			remove
			{
				eVscroll -= value;
			}
		}

		CancelDataEventHandler eValid;
		public event CancelDataEventHandler ValidatingData
		{
			add
			{
				eValid += value;
			}
			remove
			{
				eValid -= value;
			}
		}

		CancelEventHandler eBegin;
		public event CancelEventHandler EventEditDataBegin
		{
			add
			{
				eBegin += value;
			}
			remove
			{
				eBegin -= value;
			}
		}

		CancelEventHandler eEnd;
		public event CancelEventHandler EventEditDataEnd
		{
			add
			{
				eEnd += value;
			}
			remove
			{
				eEnd -= value;
			}
		}

		/// <summary>
		/// Returns true unless a handler set Cancel, and true when no handler is attached. All
		/// handlers share one argument object, so the last one to write Cancel decides.
		/// </summary>
		bool EventEditDataEndFire()
		{
			CancelEventArgs arg = new CancelEventArgs();

			if (eEnd != null)
			{
				eEnd(this, arg);
			}

			return !arg.Cancel;
		}

		/// <summary>
		/// Same contract as EventEditDataEndFire, for the start of an edit.
		/// </summary>
		bool EventEditDataBeginFire()
		{
			CancelEventArgs arg = new CancelEventArgs();

			if (eBegin != null)
			{
				eBegin(this, arg);
			}

			return !arg.Cancel;
		}

		EventColWidthChangedDelegate eColWChanged;
		public event EventColWidthChangedDelegate EventColWidthChanged
		{
			add
			{
				eColWChanged += value;
			}
			remove
			{
				eColWChanged -= value;
			}
		}

		EventClickOnColumnDelegate eClickCol;
		public event EventClickOnColumnDelegate EventClickOnColumn
		{
			add
			{
				eClickCol += value;
			}
			remove
			{
				eClickCol -= value;
			}
		}

		#endregion Events

		/// <summary>
		/// Zeichne Bild in Zeile
		/// </summary>
		bool bRowsImageVis = false;
		Image[] imTypeList = null;
		
		int iRowsImageWidth = 32;
		/// <summary>
		/// Carries the transparency colour key that RowHeadersImageList derives from the second
		/// image.
		/// </summary>
		System.Drawing.Imaging.ImageAttributes imAttr = new System.Drawing.Imaging.ImageAttributes();

		/// <summary>
		/// Cleared by ResetSendCalc.
		/// </summary>
		bool bNoHideTextbox = false;
		EventHandler _eSendCalc;

		/// <summary>
		/// The buffer Graphics must exist before any text is measured, so it is created first. The
		/// row height is derived with the same floor rule as the DefaultLineHeight setter. The
		/// vertical scrollbar is created and wired here but not added to Controls.
		/// </summary>
		public DataListView()
		{
			BackColor = SystemColors.Window;

			if (this.Height < 10)
				this.Height = 10;
			if (this.Width < 10)
				this.Width = 10;

			bitmapBuffer = new Bitmap(10, 10);
			graphicsBuffer = Graphics.FromImage(bitmapBuffer);
			fontColumn = new Font(Font.Name, Font.Size, Config.FontStyleText);

			InitializeComponent();

			sf.FormatFlags = StringFormatFlags.NoWrap | StringFormatFlags.NoClip;
			sf.LineAlignment = StringAlignment.Center;

			sffix.FormatFlags = StringFormatFlags.NoWrap | StringFormatFlags.NoClip;
			sffix.Alignment = StringAlignment.Center;
			sffix.LineAlignment = StringAlignment.Center;

			hmaxLength = 0;

			vScrollBar = new VScrollBar();
			vScrollBar.Maximum = 0;
			vScrollBar.BringToFront();
			vScrollBar.ValueChanged += new EventHandler(vScrollBar_ValueChanged);

			// "Wy" has both a tall letter and a descender, so the measured height spans a full
			// text line.
			lineHeightReal = (int)graphicsBuffer.MeasureString("Wy", Font).Height;
			lineHeight = lineHeightReal + 5;
			lineHeightCap = lineHeight;

			if (iDefaultLineHeight > 0)
			{
				if (lineHeight < iDefaultLineHeight)
					lineHeight = iDefaultLineHeight;
			}
			else if (HeightMinValue > 0 && lineHeight < HeightMinValue)
				lineHeight = HeightMinValue;

			heightMain = bVisCaption ? lineHeightCap + lineHeight : lineHeight;
			if (bColumnThick)
			{
				heightMain += 10;
			}

			offsThick = bThickFrame ? 2 : 0;

			SetLineNumber();
			MeasCheckWidth();

			// Width of the three-dot string in the control font.
			iGroundW = Convert.ToInt32(graphicsBuffer.MeasureString("...", Font).Width);

			Items.EventValueChange += new DataListViewItemCollection.EventValueChangeDelegate(Items_EventValueChange);
		}

		public bool RowHeadersImageVisible
		{
			get { return bRowsImageVis; }
			set
			{
				if (bRowsImageVis != value)
				{
					bRowsImageVis = value;

					// Row header width is remeasured because the image takes space in that column.
					MeasRowWidth();

					if (bPaint)
					{
						InvalidateAll();
					}
				}
			}
		}

		/// <summary>
		/// Bildbreite der Zeilenköpfe (Standard 32)
		/// </summary>
		public int RowHeadersImageWidth
		{
			// Write-only; a redraw happens only after painting has started and while row images
			// are shown.
			set
			{
				if (iRowsImageWidth != value)
				{
					iRowsImageWidth = value;
					if (bPaint)
					{
						if (bRowsImageVis)
							InvalidateAll();
					}
				}
			}
		}

        public void ResetSendCalc()
	{ bNoHideTextbox = false; }

		/// <summary>
		/// setzt die Bilder für die Zeilenköpfe
		/// Erstes Element ist für Betrieb, zweites für Alarmmeldung
		/// zweites Element = erstes Element in der Zeileninfo (vom DataSet) = 0 für Betrieb, 1 für Fehler,...
		/// </summary>
		public System.Drawing.Image[] RowHeadersImageList
		{
			// The colour key comes from the top-left pixel of the second image and is then applied
			// to row images. With fewer than two images, or a null second image, the key is
			// cleared; for example, if that corner pixel is magenta, magenta is drawn transparent.
			set
			{
				imTypeList = value;

				if (imTypeList != null && imTypeList.Length > 1)
				{
					Color c = System.Drawing.Color.Transparent;

					if (imTypeList != null && imTypeList.Length > 1 && imTypeList[1] != null)
					{
						// Copying into a Bitmap allows GetPixel on any Image type; the copy is
						// disposed straight after.
						Bitmap bi = new Bitmap(imTypeList[1]);
						if (bi != null)
						{
							c = bi.GetPixel(0, 0);
							bi.Dispose();
						}
					}

					if (c.Equals(Color.Transparent))
					{
						imAttr.ClearColorKey();
					}
					else
					{
						imAttr.SetColorKey(c, c);
					}
				}
				else
				{
					imAttr.ClearColorKey();
				}
			}
		}

		#endregion
		private void Items_EventValueChange(object sender, int row, int col)
		{
			// A negative column means the row header image cell, which is redrawn only while
			// images are shown. Other columns must be in range and visible before DrawItem runs.
			if ((col < 0 && bRowsImageVis) || (this.columns.Count > col && col > -1 && this.columns[col].Visible))
			{
				DrawItem(row, col);
			}
		}

		#region public methods

		/// <summary>
		/// Ignored unless an inline text box exists and a cell is selected. The text is written to
		/// the editor and checked with DataCorrect, and is copied into the cell only when it
		/// passes; otherwise the editor shows the error colour.
		/// </summary>
		public void SetString(string value)
		{
			if (textbox != null && selectLine > -1 && selectCol > -1)
			{
				textbox.Text = value;

				if (DataCorrect(textbox.Text, 0))
				{
					textbox.BackColor = VELRETORColors.EditBackColor;
					SetSelectedCellText(value);
				}
				else
				{
					textbox.BackColor = VELRETORColors.ErrorColor;
				}
			}
		}

		public void SetColors(Color SelectFore, Color SelectBack, Color InactivSelectBack, Color Fore, Color Back, Color AlternateBack, Color BackGround, Color CaptionFore, Color CaptionBack, Color GridColor, Color BorderColor, Color ColumnHeaderFore, Color ColumnHeaderBack, Color AlternateColumnHeaderBack)
		{
			base.ForeColor = Fore;
			base.BackColor = Back;

			brushText.Color = Fore;
			brushTextSelect.Color = SelectFore;

			colorBackAlt = AlternateBack;
			colorBackMain = BackGround;

			brushCapFore.Color = CaptionFore;
			brushCapBack.Color = CaptionBack;

			brushColumn.Color = ColumnHeaderBack;
			brushTextCol.Color = ColumnHeaderFore;
			brushCommon.Color = AlternateColumnHeaderBack;

			colorSelectInactiv = InactivSelectBack;
			colorSelectActiv = SelectBack;
			// Selection starts in the inactive colour; textboxFocus_GotFocus switches it to the
			// active one.
			colorSelect = InactivSelectBack;
			brushBackSelect.Color = colorSelectInactiv;

			colorGrid = GridColor;
			penGrid.Color = GridColor;
			penControl.Color = BorderColor;

			if (panelRowGoto != null)
			{
				panelRowGoto.BackColor = colorBackMain;
			}
			if (labelRowGoto != null)
			{
				labelRowGoto.BackColor = colorBackMain;
				labelRowGoto.ForeColor = Fore;
			}
			if (textboxRowGoto != null)
			{
				textboxRowGoto.BackColor = VELRETORColors.EditBackColor;
				textboxRowGoto.ForeColor = VELRETORColors.EditTextColor;
			}

			InvalidateAll();
		}

		public override Color BackColor
		{
			get { return base.BackColor; }
			set
			{
				base.BackColor = value;
				InvalidateAll();
			}
		}

		public Color BackColorAlternating
		{
			get { return colorBackAlt; }
			set
			{
				colorBackAlt = value;
				InvalidateAll();
			}
		}

		public Color BackgroundColor
		{
			get { return colorBackMain; }
			set
			{
				colorBackMain = value;
				InvalidateAll();
			}
		}

		public bool ReadOnly
		{
			get { return bReadOnly; }
			set
			{
				if (bReadOnly != value)
				{
					bReadOnly = value;

					// Only editors currently hosted in Controls are updated.
					if (this.Controls.Contains(textbox))
					{
						textbox.ReadOnly = bReadOnly;
					}
					if (this.Controls.Contains(combobox))
					{
						combobox.Enabled = !bReadOnly;
					}
				}
			}
		}

		public bool CaptionVisible
		{
			get { return bVisCaption; }
			set
			{
				if (bVisCaption != value)
				{
					bVisCaption = value;

					// Same height rule as DefaultLineHeight, followed by the line count,
					// scrollbars and a full redraw.
					heightMain = bVisCaption ? lineHeightCap + lineHeight : lineHeight;
					if (bColumnThick)
					{
						heightMain += 10;
					}

					offsThick = bThickFrame ? 2 : 0;

					SetLineNumber();
					ScrollBarOptions(true);
					InvalidateAll();
				}
			}
		}

		public string CaptionText
		{
			get { return strCaption; }
			set
			{
				if (strCaption != value)
				{
					strCaption = value;
					// The control is invalidated only when DrawCaption returns true.
					if (DrawCaption())
					{
						this.Invalidate();
					}
				}
			}
		}

		public string CaptionTextUnit
		{
			get { return strCaptionInit; }
			set
			{
				if (strCaptionInit != value)
				{
					strCaptionInit = value;
					if (DrawCaption())
					{
						this.Invalidate();
					}
				}
			}
		}

		public Color CaptionBackColor
		{
			get { return brushCapBack.Color; }
			set
			{
				brushCapBack.Color = value;
				if (DrawCaption())
				{
					this.Invalidate();
				}
			}
		}

		public Color CaptionForeColor
		{
			get { return brushCapFore.Color; }
			set
			{
				brushCapFore.Color = value;
				if (DrawCaption())
				{
					this.Invalidate();
				}
			}
		}

		public DataColumnItemCollection Columns
		{
			get { return columns; }
		}

		public bool RowHeadersVisible
		{
			get { return bRowVis; }
			set
			{
				if (bRowVis != value)
				{
					bRowVis = value;

					if (bRowVis)
					{
						MeasRowWidth();
					}
					else
					{
						// Hiding sets the header width to 0 so rows start at the left edge;
						// showing measures the width again.
						widthMain = 0;
					}

					InvalidateAll();
				}
			}
		}

		public string RowHeadersText
		{
			get { return strFix; }
			set
			{
				if (strFix != value)
				{
					strFix = value;

					if (bRowVis && bPaint)
					{
						// Clears the whole header band, from x 0 to the client width and from y 0
						// to heightMain, before DrawColumn paints it again into the buffer.
						graphicsBuffer.FillRectangle(brushColumn, 0, 0, this.ClientSize.Width, heightMain);
						DrawColumn(graphicsBuffer);
						this.Invalidate();
					}
				}
			}
		}

		public string RowHeadersTextMax
		{
			get { return strMaxText; }
			set
			{
				if (strMaxText != value)
				{
					strMaxText = value;
					// Only the width is remeasured; no repaint is requested here.
					MeasRowWidth();
				}
			}
		}

		public int RowHeadersFixWidth
		{
			// widthMain, which is 0 while row headers are hidden.
			get { return widthMain; }
		}

		public int DataSourceIDIndexToFixText
		{
			get { return idIndex; }
			set { idIndex = value; }
		}

		#region Methods


		#region Other

		/// <summary>
		/// Enabling builds the panel once, with a zero-size textboxFocus that takes keyboard focus
		/// and passes keys on to the control. It then adds the number box and label. Disabling
		/// removes and disposes the box and label but keeps the panel and textboxFocus. This branch
		/// runs only after an earlier enable, because EnableRowGoto calls it only on a change from
		/// false, so those objects exist.
		/// </summary>
		void SetRowGoto()
		{
			if (bEnRowGoto)
			{
				if (panelRowGoto == null)
				{
					panelRowGoto = new Panel();
					panelRowGoto.GotFocus += new EventHandler(panelRowGoto_GotFocus);

					if (textboxFocus == null)
					{
						textboxFocus = new NumericTextBox();
						textboxFocus.Name = "textboxFocus";
						textboxFocus.GotFocus += new EventHandler(textboxFocus_GotFocus);
						textboxFocus.LostFocus += new EventHandler(textboxFocus_LostFocus);
						textboxFocus.KeyDown += new KeyEventHandler(textboxFocus_KeyDown);
						textboxFocus.KeyPress += new KeyPressEventHandler(textboxFocus_KeyPress);
						textboxFocus.Bounds = new Rectangle(0, 0, 0, 0);

						if (!panelRowGoto.Controls.Contains(textboxFocus))
						{
							panelRowGoto.Controls.Add(textboxFocus);
						}
					}
				}

				if (textboxRowGoto == null)
				{
					textboxRowGoto = new NumericTextBox();
					textboxRowGoto.Name = "textboxRowGoto";
					textboxRowGoto.GotFocus += new EventHandler(textboxRowGoto_GotFocus);
					textboxRowGoto.TextChanged += new EventHandler(textboxRowGoto_TextChanged);
					textboxRowGoto.Font = new Font("Arial", 10.0F, FontStyle.Regular);
					textboxRowGoto.Bounds = new Rectangle(this.Width - 200, 0, 200, textboxRowGoto.Height);
					textboxRowGoto.Dock = DockStyle.Right;
					textboxRowGoto.TabIndex = 4;
				}
				if (!panelRowGoto.Controls.Contains(textboxRowGoto))
				{
					panelRowGoto.Controls.Add(textboxRowGoto);
				}

				if (labelRowGoto == null)
				{
					labelRowGoto = new Label();
					labelRowGoto.Font = textboxRowGoto.Font;
					labelRowGoto.Bounds = new Rectangle(0, 0, textboxRowGoto.Left, textboxRowGoto.Height);
					labelRowGoto.Dock = DockStyle.Fill;
					labelRowGoto.TabIndex = 3;				
				}

				labelRowGoto.Text = strRowGotoText;

				// Only the box height is stored here; SetRowgotoHeight applies it.
				rowgotoHeight = textboxRowGoto.Height;
				rowgotoHeightVis = rowgotoHeight;

				SetRowgotoHeight();

				if (!panelRowGoto.Controls.Contains(labelRowGoto))
				{
					panelRowGoto.Controls.Add(labelRowGoto);
				}

				if (!this.Controls.Contains(panelRowGoto))
				{
					this.Controls.Add(panelRowGoto);
				}
			}
			else
			{
				rowgotoHeight = 0;
				rowgotoHeightVis = 0;

				if (this.Controls.Contains(panelRowGoto))
				{
					this.Controls.Remove(panelRowGoto);
				}
				if (panelRowGoto.Controls.Contains(textboxRowGoto))
				{
					panelRowGoto.Controls.Remove(textboxRowGoto);
				}
				if (panelRowGoto.Controls.Contains(labelRowGoto))
				{
					panelRowGoto.Controls.Remove(labelRowGoto);
				}

				// Handlers are detached before Dispose so the dead box raises no more events.
				textboxRowGoto.GotFocus -= new EventHandler(textboxRowGoto_GotFocus);
				textboxRowGoto.TextChanged -= new EventHandler(textboxRowGoto_TextChanged);

				// The font is kept aside and disposed last because the label was given the same
				// Font object.
				Font fontRowGoto = textboxRowGoto.Font;
				textboxRowGoto.Dispose();
				textboxRowGoto = null;

				labelRowGoto.Dispose();
				labelRowGoto = null;
				fontRowGoto.Dispose();
			}

			// Called after rowgotoHeight changes so the count of visible lines is recomputed.
			SetLineNumber();
		}

		private void textboxFocus_LostFocus(object sender, EventArgs e)
		{
			// Acts only when focus has left the control and all its children. The colour
			// comparison skips the repaint when the selection is already inactive.
			if (!(this.Focused || this.ContainsFocus))
			{
				bConFocus = false;

				if (colorSelect != colorSelectInactiv)
				{
					bActive = false;
					colorSelect = colorSelectInactiv;
					brushBackSelect.Color = colorSelectInactiv;

					InvalidateItem(selectLine);
				}
			}
		}

		void textboxFocus_KeyDown(object sender, KeyEventArgs e)
		{
			// Cleared on every key so the hidden box never builds up text before the key goes to
			// OnKeyDown.
			textboxFocus.Text = "";
			OnKeyDown(e);
		}
		void textboxFocus_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Characters are forwarded only while the inline text box has focus or a combobox
			// character is pending.
			if ((textbox != null && textbox.Focused) || bComboCharPending)
				OnKeyPress(e);
		}

		void textboxFocus_GotFocus(object sender, EventArgs e)
		{
			bConFocus = true;
			if (colorSelect != colorSelectActiv)
			{
				bActive = true;
				colorSelect = colorSelectActiv;
				brushBackSelect.Color = colorSelectActiv;

				InvalidateItem(selectLine);
			}
		}

		private void panelRowGoto_GotFocus(object sender, EventArgs e)
		{
		}

		private void textboxRowGoto_GotFocus(object sender, EventArgs e)
		{
		}

		void textboxRowGoto_TextChanged(object sender, EventArgs e)
		{
			// Empty text and text that Convert cannot parse, including overflow, both give -1;
			// "12" gives 12 and "abc" gives -1. The event fires on every change, including changes
			// to -1.
			if (bEnRowGoto)
			{
				try
				{
					if (textboxRowGoto.Text.Length > 0)
					{
						rowgotoVal = Convert.ToInt32(textboxRowGoto.Text);
					}
					else
					{
						rowgotoVal = -1;
					}
				}
				catch (Exception)
				{
					rowgotoVal = -1;
				}

				if (eRowGotoChanging != null)
				{
					eRowGotoChanging(this, new EventArgs());
				}
			}
		}
		#endregion
		#endregion


		#endregion

		int selindex = 0;

		DataComboList selComboList;
		/// <summary>
		/// Exposed through DataSourceIDIndexToFixText; 0 by default.
		/// </summary>
		int idIndex = 0;
	}
}
