/*
 * Shows the cartridge table from CartridgeTable in two lists: magazine rows in the upper list, and
 * spindle and standby rows in the lower one. The constructor sizes both lists and labels each row
 * with its table row number. GetData reads that label back to fill four columns: cartridge,
 * pocket, tool and pattern. RefreshTable fills every row at load, and a 500 ms timer then
 * refreshes only the visible rows. The two lists clear each other's selection, so menu commands
 * and double-clicks act on one row. They open SingleToolEdit with the tool row id parsed from the
 * brackets in column 2, or NCT_SelectionForm for the selected cartridge row.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Drawing.Text;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using TelmeDor;
using CalraDor;
using MiriRel;
using AlnoTo;
using AlnoTo.Channel;
using AlnoTo.Parameters;
using AlnoTo.Direct.ToolManagement;
using TOOL = AlnoTo.Direct.ToolManagement;

namespace VelriMex
{
	public class CartridgeManagement : TouchForm
	{
		/// <summary>
		/// Set to the last installed family named Arial, if any; stays null otherwise, and then
		/// Arial is never created.
		/// </summary>
		private FontFamily ArialFamily;
		private Font Arial;

		/// <summary>
		/// Save and open dialogs share one filter string, so FilterIndex 1 or 2 means the same CSV
		/// variant in both, and import and export map it to the same format flag.
		/// </summary>
		private FileDialogSaveNew sd;
		private FileDialogOpenNew od;
		private System.ComponentModel.IContainer components; 

		private VelretorMenuItem miImport;
		private VelretorMenuItem miExport;
		private VelretorMenuItem miSave;
		private VelretorMenuItem miChangeTool;
		private VelretorMenuItem miEditData;

		private VelretorMenuItem menuItem6;
		private VelretorMenuItem menuItem7;
		private VelretorMenuItem menuItem8;
		private VelretorMenuItem menuItem9;
		/// <summary>
		/// Upper list for magazine rows; each item's Text is a table row number, not a list index.
		/// </summary>
		private DataListView dataListViewMan;

				
		/// <summary>
		/// Lower list for spindle and standby rows; its labels start at
		/// getCartridgeStartOfSpCart().
		/// </summary>
		private DataListView dataListView_Spindle;

		//Parameter for search list in correct magazin, first and last index
		struct Mag
		{
			/// <summary>
			/// Both fields are filled by reference from CartridgeTable in the constructor, one
			/// entry per magazine number 1 to 4.
			/// </summary>
			public int FirstIndex; //first Magazine list index
			public int LastIndex;  //last Magazine list index
		}
		

		/// <summary>
		/// Static, so every new form refills the same four entries.
		/// </summary>
		private static Mag[] Magazines = new Mag[4];

		public CartridgeManagement() : base()
		{
			this.FormClass = TelmeDor.FormClassEnum.ToolCartridge;
			ChannelIndex = -1;
			// Must run before the lines below, which set texts and commands on the menu items it
			// creates.
			InitializeComponent();
            captionBar.MoveBtnVisible = true;

            //set language for form title
			VelriMex_Language.Culture = TelmeDor.Language.Culture;
			
			Caption = VelriMex_Language.cartridge_window_title;
			Text = Caption;

			SetMultiChannel = false;
			MultiChannel = false;

			this.AutoDrawCaption = false;
			this.CloseReally = true;
			this.ServiceWindow = true;

			this.miExport.Text = VelriMex_Language.manage_miExport;
            this.miImport.Text = VelriMex_Language.manage_miImport;
			this.miSave.Text = VelriMex_Language.manage_miSave;
			this.miSave.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			// Save is wired here rather than in InitializeComponent, straight to ToolGlobal.Save,
			// with no handler of this form in between.
			this.miSave.Command += new TelmeDor.VelretorMenuItem.tCommand(ToolGlobal.Save);
			this.miChangeTool.Text = VelriMex_Language.cartridge_ChangeTool;
			this.miEditData.Text = VelriMex_Language.manage_miEditSingle;

			// FileDialog			
			od = new FileDialogOpenNew(this);
			sd = new FileDialogSaveNew(this);
			// The semicolon entry comes first, so FilterIndex 1 selects it and 2 selects the comma
			// entry.
			sd.Filter = od.Filter = VelriMex_Language.file_csv_semicolon + " (*.csv)|*.csv|" + VelriMex_Language.file_csv_comma + " (*.csv)|*.csv";
			od.FilterIndex = sd.FilterIndex = 1;

			InstalledFontCollection iFC = new InstalledFontCollection();
			// There is no break, so with several families named Arial the last match wins.
			foreach (FontFamily ff in iFC.Families)
			{
				if (ff.Name == "Arial")
				{
					ArialFamily = ff;
				}
			}
			// The collection is disposed here, while ArialFamily keeps its reference and is
			// disposed separately in DisposeAll.
			iFC.Dispose();
			if (ArialFamily != null)
			{
				Arial = new Font(ArialFamily, 10F, FontStyle.Regular);
			}


			//get the first and last indices for each magazine
            for (int MagazineIndex = 0; MagazineIndex < 4; MagazineIndex++)
			{
                // Magazine numbers are 1-based while the array is 0-based, hence MagazineIndex +
                // 1.
                TOOL.CartridgeTable.getCartridgeRow_CartIndex(MagazineIndex + 1, ref Magazines[MagazineIndex].FirstIndex, ref Magazines[MagazineIndex].LastIndex);
			}
		
			this.dataListViewMan.CaptionVisible = false;
			this.dataListViewMan.SelectFullRow = true;
			this.dataListViewMan.RowHeadersText = VelriMex_Language.cartridge_row;
			this.dataListViewMan.RowHeadersTextMax = VelriMex_Language.cartridge_row;
			// Four columns: cartridge, pocket, tool table row and pattern; GetData writes SubItems
			// 0 to 3 in this order, so order and count must match it.
			this.dataListViewMan.Columns.Add(new DataListView.DataColumnItem());
			this.dataListViewMan.Columns.Add(new DataListView.DataColumnItem());
			this.dataListViewMan.Columns.Add(new DataListView.DataColumnItem());
			this.dataListViewMan.Columns.Add(new DataListView.DataColumnItem());


			this.dataListView_Spindle.CaptionVisible = false;
			this.dataListView_Spindle.SelectFullRow = true;
			this.dataListView_Spindle.RowHeadersText = VelriMex_Language.cartridge_row;
			this.dataListView_Spindle.RowHeadersTextMax = VelriMex_Language.cartridge_row;
			this.dataListView_Spindle.Columns.Add(new DataListView.DataColumnItem());
			this.dataListView_Spindle.Columns.Add(new DataListView.DataColumnItem());
			this.dataListView_Spindle.Columns.Add(new DataListView.DataColumnItem());
			this.dataListView_Spindle.Columns.Add(new DataListView.DataColumnItem());
			
			//Columns
			this.dataListViewMan.Columns[0].Text = VelriMex_Language.cartridge_cartridge;
			this.dataListViewMan.Columns[0].TextAlign = TextAlignH.Center;
			this.dataListViewMan.Columns[0].Width = 110;

			this.dataListView_Spindle.Columns[0].Text = VelriMex_Language.cartridge_cartridge;
			this.dataListView_Spindle.Columns[0].TextAlign = TextAlignH.Center;
			this.dataListView_Spindle.Columns[0].Width = 110;
		
			this.dataListViewMan.Columns[1].Text = VelriMex_Language.cartridge_pot;
			this.dataListViewMan.Columns[1].TextAlign = TextAlignH.Center;


			this.dataListView_Spindle.Columns[1].Text = VelriMex_Language.cartridge_pot;
			this.dataListView_Spindle.Columns[1].TextAlign = TextAlignH.Center;
			// The spindle list hides the pocket column, but GetData still writes SubItems[1] for
			// it.
			this.dataListView_Spindle.Columns[1].Visible = false;

			this.dataListViewMan.Columns[2].Text = VelriMex_Language.cartridge_tooltable_row;
			this.dataListViewMan.Columns[2].TextAlign = TextAlignH.Center;
			this.dataListViewMan.Columns[2].Width = 120;

		
			this.dataListView_Spindle.Columns[2].Text = VelriMex_Language.cartridge_tooltable_row;
			this.dataListView_Spindle.Columns[2].TextAlign = TextAlignH.Center;
			this.dataListView_Spindle.Columns[2].Width = 120;

			this.dataListViewMan.Columns[3].Text = VelriMex_Language.cartridge_oversizetool_figure_no;
			this.dataListViewMan.Columns[3].TextAlign = TextAlignH.Center;


			this.dataListView_Spindle.Columns[3].Text = VelriMex_Language.cartridge_oversizetool_figure_no;
			this.dataListView_Spindle.Columns[3].TextAlign = TextAlignH.Center;

			// CarTabLength is read here but not used in the constructor.
			int CarTabLength = TOOL.CartridgeTable.getCartridgeTableLength();
			int CartTabSpSbyLength = TOOL.CartridgeTable.getCartridgeSpSbyLength();
			// Table row number at which spindle and standby rows begin; all rows before it go into
			// the upper list.
			int StartOfSpAndSby = TOOL.CartridgeTable.getCartridgeStartOfSpCart();

			#region listItems			
			//Rows and SubItems
			for (int i = 0; i < (StartOfSpAndSby - 1); i++)
			{
				this.dataListViewMan.Items.Add(new DataListViewItem());
				foreach (DataListView.DataColumnItem colItem in this.dataListViewMan.Columns)
				{
					// One empty sub-item per column, so GetData can index SubItems[0] to [3]
					// without adding any.
					this.dataListViewMan.Items[i].SubItems.Add("");
				}
				this.dataListViewMan.Items[i].Text = (i + 1).ToString();
			}

			for (int i = 0; i < (CartTabSpSbyLength); i++)
			{
				this.dataListView_Spindle.Items.Add(new DataListViewItem());
				foreach (DataListView.DataColumnItem colItem in this.dataListView_Spindle.Columns)
				{
					this.dataListView_Spindle.Items[i].SubItems.Add("");
				}
				// Labels continue at the start row: with a start of 41, item 0 is labelled 41,
				// item 1 is labelled 42, and so on.
				this.dataListView_Spindle.Items[i].Text = (i + StartOfSpAndSby).ToString();
			}

			this.dataListViewMan.InvalidateColumn();
            #endregion listItems
        	
			this.dataListViewMan.ValidatingData += new DataListView.CancelDataEventHandler(this.dataListViewMan_ValidatingData);

			// The window width is the row header width plus 20, plus the widths of all visible
			// columns of the upper list, plus 4 set on the form below.
			int gridWidth = dataListViewMan.RowHeadersFixWidth + 20;
			for (int i = 0; i < this.dataListViewMan.Columns.Count; i++)
			{
				if (this.dataListViewMan.Columns[i].Visible == true)
				{
					gridWidth += this.dataListViewMan.Columns[i].Width;
				}
			}
			Width = gridWidth + 4;


            //Events
			this.dataListViewMan.DoubleClick += new System.EventHandler(this.dataListViewMan_DoubleClick);
			this.dataListView_Spindle.DoubleClick += new System.EventHandler(this.dataListView_Spindle_DoubleClick);

    		TimerTick += new TimerEvent(CartridgeManagement_TimerTick);
			// Every 500 ms, CartridgeManagement_TimerTick reloads the visible rows of both lists
			// from the table.
			TimerInterval = 500;
			TimerEnabled = true;

			this.SetMyFormStyle ();

			// These two handlers keep at most one list with a selected row; miChangeTool and
			// miEditData rely on that when they pick a row.
			this.dataListViewMan.CurrentCellChanged += new System.EventHandler (this.dataListViewMan_CurrentCellChanged);
			this.dataListView_Spindle.CurrentCellChanged += new System.EventHandler (this.dataListView_Spindle_CurrentCellChanged);

		}


		/// <summary>
		/// Opens the single tool editor for the tool in the selected spindle or standby row, but
		/// only when column 2 was double-clicked.
		/// </summary>
		private void dataListView_Spindle_DoubleClick (object sender, EventArgs e)
		{
			try
			{
				int colIndex = this.dataListView_Spindle.CurrentColIndex;
				int rowIndex = this.dataListView_Spindle.CurrentRowIndex;

				// The result is discarded; a label that can't be converted throws, and the empty
				// catch ends the handler with no dialog.
				Convert.ToInt32(this.dataListView_Spindle.Items[rowIndex].Text);

				if (colIndex == 2)
				{
					// The spindle list checks this access-protect flag before editing; when it is
					// set, only the message shows.
					if (AlnoTo.Common.State.NCAccessProtect[5])
					{
						VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc05_TLTAB);
						return;
					}
					int NoWear = -1;			

					if (0 <= this.dataListView_Spindle.CurrentRowIndex)
					{
						// Column 2 reads like "T5 [12] Drill"; Split('[', ']') gives "T5 ", "12"
						// and " Drill", so element 1 is the tool row id 12. An empty cell has no
						// element 1 and throws into the catch.
						NoWear = Convert.ToInt32(Convert.ToInt32(this.dataListView_Spindle.Items[this.dataListView_Spindle.CurrentRowIndex].SubItems[2].Text.Split('[', ']')[1]));
					}

					// The editor opens only while a softkey form is attached and a row id was
					// found.
					if (softkeyForm != null && 0 <= NoWear)
					{
						SingleToolEdit MessForm = new SingleToolEdit(NoWear, this);
						MessForm.ShowDialog();
						MessForm.Dispose();
						MessForm = null;
					}
				}	

			}
			catch
			{
			}
		}

		private void dataListView_Spindle_CurrentCellChanged (object sender, EventArgs e)
		{
			if (this.dataListView_Spindle.CurrentRowIndex != -1)
			{
				// Selecting a spindle row clears the magazine list's selection, so later commands
				// don't take the row from the list they check first.
				this.dataListViewMan.CurrentRowIndex = -1;
			}
		}

		private void dataListViewMan_CurrentCellChanged (object sender, EventArgs e)
		{
			if (this.dataListViewMan.CurrentRowIndex != -1)
			{
				this.dataListView_Spindle.CurrentRowIndex = -1;
			}
		}

		
		/// <summary>
		/// Same as the spindle double-click, for magazine rows, but without the access-protect
		/// check.
		/// </summary>
		private void dataListViewMan_DoubleClick (object sender, EventArgs e)
		{
			try
			{
				int colIndex = this.dataListViewMan.CurrentColIndex;
				int rowIndex = this.dataListViewMan.CurrentRowIndex;

				Convert.ToInt32(this.dataListViewMan.Items[rowIndex].Text);

				if (colIndex == 2)
				{

					int NoWear = -1;			

					if (0 <= this.dataListViewMan.CurrentRowIndex)
					{
						NoWear = Convert.ToInt32(Convert.ToInt32(this.dataListViewMan.Items[this.dataListViewMan.CurrentRowIndex].SubItems[2].Text.Split('[', ']')[1]));
					}

					if (softkeyForm != null && 0 <= NoWear)
					{
						SingleToolEdit MessForm = new SingleToolEdit(NoWear, this);
						MessForm.ShowDialog();
						MessForm.Dispose();
						MessForm = null;
					}
				}	

			}
			catch
			{
			}
		}

		/// <summary>
		/// Refresh of all fields with current data.
		/// </summary>
		private void CartridgeManagement_TimerTick(object sender, EventArgs e)
		{		
			// The refresh runs only when the table reports more than one row.
			int CartTabLength = TOOL.CartridgeTable.getCartridgeTableLength() - 1;
			
			if (CartTabLength > 0)
			{
				// Only items between VisibleItemsMin and VisibleItemsMax are reloaded, bounded by
				// Count, so each tick's cost follows the visible rows, not the table size.
				for (int i = this.dataListViewMan.VisibleItemsMin; (i < this.dataListViewMan.VisibleItemsMax && i < this.dataListViewMan.Items.Count); i++)
				{
					GetData(i, false);
				}
				for (int i = this.dataListView_Spindle.VisibleItemsMin; (i < this.dataListView_Spindle.VisibleItemsMax && i < this.dataListView_Spindle.Items.Count); i++)
				{
					GetData(i, true);
				}
			}
		}
		#region set font size and color
		public override void DoResizeControls()
		{
		}

		public override void StoreOriginalSizes()
		{
		}

		public override void SetFormStyle()
		{
			base.SetFormStyle();
			// Runs after the base style, so the list colors follow the current display colors
			// whenever the style is reapplied.
			SetMyFormStyle();
		}

		/// <summary>
		/// set format of lists and buttons
		/// </summary>
		private void SetMyFormStyle ()
		{
			// Layout is suspended while both lists are recolored, and resumed in one step.
			SuspendLayout();
            this.dataListViewMan.SetColors(CalraDor.Display.ColorActiveCaptionText, CalraDor.Display.ColorActiveCaption, CalraDor.Display.ColorInactiveBack, CalraDor.Display.ColorActiveText, CalraDor.Display.ColorActiveBack, CalraDor.Display.ColorAlternateBack, CalraDor.Display.ColorActiveForm, CalraDor.Display.ColorActiveCaptionText, CalraDor.Display.ColorActiveCaption, CalraDor.Display.ColorActiveBorder, CalraDor.Display.ColorHeaderBorder, CalraDor.Display.ColorHeaderText, CalraDor.Display.ColorHeaderBack, CalraDor.Display.ColorAltHeaderBack);
            this.dataListView_Spindle.SetColors(CalraDor.Display.ColorActiveCaptionText, CalraDor.Display.ColorActiveCaption, CalraDor.Display.ColorInactiveBack, CalraDor.Display.ColorActiveText, CalraDor.Display.ColorActiveBack, CalraDor.Display.ColorAlternateBack, CalraDor.Display.ColorActiveForm, CalraDor.Display.ColorActiveCaptionText, CalraDor.Display.ColorActiveCaption, CalraDor.Display.ColorActiveBorder, CalraDor.Display.ColorHeaderBorder, CalraDor.Display.ColorHeaderText, CalraDor.Display.ColorHeaderBack, CalraDor.Display.ColorAltHeaderBack);
			
			ResumeLayout();		
		}
		#endregion set font size and color

		#region data validation and checks
		// DataListView-Event when data will be saved

		private void dataListViewMan_ValidatingData(object sender, string value, int id, int row, int col, System.ComponentModel.CancelEventArgs e)
		{
		}
		#endregion data validation and checks

		#region basic form test
		public override void MouseWheelEvent(MouseEventArgs e, Int32 Clicks, Int32 Delta)
		{
			// Only the upper list scrolls with the wheel; the lower one shows at most six rows
			// (see OnResize).
			this.dataListViewMan.ScrollWheel(Clicks, Delta);
			base.MouseWheelEvent(e, Clicks, Delta);
		}
		#endregion basic form test

		#region dispose
		protected override void DisposeAll()
		{
			// Each resource is disposed only if it exists, then set to null, so a second call does
			// nothing before the base cleanup.
			if (od != null)
			{
				od.Dispose();
			}
			od = null;
			if (sd != null)
			{
				sd.Dispose();
			}
			sd = null;
			if (ArialFamily != null)
			{
				ArialFamily.Dispose();
			}
			ArialFamily = null;
			if (Arial != null)
			{
				Arial.Dispose();
			}
			Arial = null;
			
			base.DisposeAll();
		}
		#endregion dispose

		#region OnLoad, OnResize, Size
		protected override void OnLoad(System.EventArgs e)
		{
			// The timer only refreshes visible rows, so the whole table is loaded here once,
			// before the first display.
			RefreshTable();
			this.dataListViewMan.InvalidateData();
			base.OnLoad(e);
		}


		
	
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			if (this.dataListViewMan != null && this.dataListView_Spindle != null)
			{
				// The lower list shows at most 6 rows: with HeightCaption 20, HeightOneItem 18 and
				// 8 items, it gets 20 + 6 * 18 = 128 pixels.
				int setVisibleItemsNoSpSby = this.dataListView_Spindle.Items.Count;
				if (setVisibleItemsNoSpSby > 6)
				{
					setVisibleItemsNoSpSby = 6;
				}
				int heightSpindle = this.dataListView_Spindle.HeightCaption + (this.dataListView_Spindle.HeightOneItem * setVisibleItemsNoSpSby);

				#region Bounds, Location
				int delta = 5;

				// The spindle list is pinned to the bottom of the client area across its full
				// width.
				this.dataListView_Spindle.Bounds = new Rectangle(0, ClientSizeMain.Height - heightSpindle, ClientSizeMain.Width, heightSpindle);
				this.dataListView_Spindle.Location = new System.Drawing.Point(0, ClientSizeMain.Height - heightSpindle);
				this.dataListView_Spindle.Size = new System.Drawing.Size(ClientSizeMain.Width, heightSpindle);

				// The magazine list fills the space above it, leaving a 5 pixel gap.
				this.dataListViewMan.Bounds = new Rectangle(0, 0, ClientSizeMain.Width, this.dataListView_Spindle.Location.Y - delta);

				#endregion Bounds, Location
			}
		}
		#endregion OnLoad, OnResize, Size
		#region events and refreshing
		/// <summary>
		/// Raised by NCT_SelectionForm; reloads only the selected row of each list, then repaints
		/// both so the changed cartridge shows at once.
		/// </summary>
		private void listform_refreshRowevent()
		{
			if (0 <= this.dataListViewMan.CurrentRowIndex)
			{
				this.GetData(this.dataListViewMan.CurrentRowIndex, false);
			}
			if (0 <= this.dataListView_Spindle.CurrentRowIndex)
			{
				this.GetData(this.dataListView_Spindle.CurrentRowIndex, true);
			}
			this.dataListViewMan.InvalidateData();
			this.dataListView_Spindle.InvalidateData();
		}

		/// <summary>
		/// Höchstens die Anzahl die cartTab hat darf genutzt werden (=cartCount)
		/// </summary>
		public void RefreshTable()
		{	
			// Both values are reduced by one. With a table length of 50 and a start of 41,
			// RowCount 0 to 39 fill upper items 0 to 39, and RowCount 40 to 48 fill lower items 0
			// to 8.
			int CartTabLength = TOOL.CartridgeTable.getCartridgeTableLength() - 1;
			int StartOfSpAndSby = TOOL.CartridgeTable.getCartridgeStartOfSpCart() - 1;

			for (int RowCount = 0; RowCount < CartTabLength; RowCount++)
			{
				if (RowCount < StartOfSpAndSby)
				{
					GetData(RowCount, false);
				}
				else
				{
					GetData((RowCount - StartOfSpAndSby), true);
				}
			}
		}

		#region GetData
		/// <summary>
		/// Ansteuerung des Ausgabelistenfelders
		/// <summery>
		private void GetData(int RowCount, bool SpSby)
		{			
			// StartOfSpAndSby is read here but not used in this method; the table row comes from
			// the item's label instead.
			int StartOfSpAndSby = TOOL.CartridgeTable.getCartridgeStartOfSpCart();
			int rowcount;

			if (SpSby)
			{
				// The label gives the table row, so index 0 of the lower list with label 41 reads
				// table row 41.
				rowcount = Convert.ToInt32(this.dataListView_Spindle.Items[RowCount].Text);
			}
			else
			{
				rowcount = Convert.ToInt32(this.dataListViewMan.Items[RowCount].Text);
			}

            int CartridgeId = TOOL.CartridgeTable.getCartridgeRow_CartridgeId(rowcount);

			if (SpSby)
			{// nicht getestet
				//Numbering of Cartridges:	Spindle	|	Standby
				//			../Pocket/Cartridge
				//		n: 1.:	101-110	|	111-120
				//		n: 2.:	201-210	|	211-220
				//		n: 3.:	301-310	|	311-320
				//		n: 4.:	401-410	|	411-420

				if (!Convert.ToBoolean(CartridgeId % 10))
				{// Spindle => 101, ... 201..
					int SpIndex = (CartridgeId / 10) - 1;
					string SpName = "";
					if (0 <= SpIndex && SpIndex < Config.NumberOfSpindles)
					{
						SpName = Params.Spindle[SpIndex].Name;
					}
					this.dataListView_Spindle.Items[RowCount].SubItems[0].Text = SpName + " " + VelriMex_Language.cartridge_spindle + " [" + CartridgeId.ToString() + "]";
				}
				else
				{// Standby => 111, ... 211..
					// For id 21 the remainder is 1 and the spindle index is (21 - 1) / 10 - 1 = 1,
					// so 20 and 21 share the same spindle name.
					int SbyCartNum = CartridgeId % 10;
					int SpIndex = (CartridgeId - SbyCartNum) / 10 - 1;
					string SpName = "";
					// Ids outside the configured spindles keep an empty name, so the text begins
					// with a space.
					if (0 <= SpIndex && SpIndex < Config.NumberOfSpindles)
					{
						SpName = Params.Spindle[SpIndex].Name;
					}
					this.dataListView_Spindle.Items[RowCount].SubItems[0].Text = SpName + " " + VelriMex_Language.cartridge_stadby + " [" + CartridgeId.ToString() + "]";
				}
			}
			else
			{
				this.dataListViewMan.Items[RowCount].SubItems[0].Text = CartridgeId.ToString();
			}

			if (SpSby)
			{// nicht getestet
                this.dataListView_Spindle.Items[RowCount].SubItems[1].Text = TOOL.CartridgeTable.getCartridgeRow_PocketId(rowcount).ToString();
			}
			else
			{	
                this.dataListViewMan.Items[RowCount].SubItems[1].Text = TOOL.CartridgeTable.getCartridgeRow_PocketId(rowcount).ToString();
			}
			
            // Zero, or a value at or beyond the tool table length, means no valid tool, and the
            // else branch below clears columns 2 and 3.
            int Wid = TOOL.CartridgeTable.getCartridgeRow_ToolRowId(rowcount);
            if (Wid != 0 && Wid < AlnoTo.Direct.ToolManagement.ToolTable.getToolTableLength())
			{
                string NickName = "";
                AlnoTo.Direct.ToolManagement.ToolTable.getToolRow_NickName(Wid, ref NickName);

				if (SpSby)
				{// nicht getestet
					// The tool row id goes in square brackets because the edit handlers parse it
					// back from this text by splitting on '[' and ']'.
					this.dataListView_Spindle.Items[RowCount].SubItems[2].Text = "T" + AlnoTo.Direct.ToolManagement.ToolTable.getToolRow_Id(Wid).ToString() + " [" + Wid.ToString() + "] " + NickName;
				}
				else
				{
					this.dataListViewMan.Items[RowCount].SubItems[2].Text = "T" + AlnoTo.Direct.ToolManagement.ToolTable.getToolRow_Id(Wid).ToString() + " [" + Wid.ToString() + "] " + NickName;
				}

                // A pattern id of 0 shows as "0" in column 3; any other id is looked up in
                // PatternTable.
                int PatId = AlnoTo.Direct.ToolManagement.ToolTable.getToolRow_Width(Wid);
				if (PatId !=0)
				{

                    sbyte PatL = AlnoTo.Direct.ToolManagement.PatternTable.getPattern_Left(PatId);
                    sbyte PatR = AlnoTo.Direct.ToolManagement.PatternTable.getPattern_Right(PatId);
					// With both values non-negative, the text reads, for example, "7[2;3]" when
					// the tool info has bit value 4 set, and "7[N]" otherwise. If either value is
					// negative, only "7" shows.
					if (0 <= PatL && 0 <= PatR)
					{
                        if ((AlnoTo.Direct.ToolManagement.ToolTable.getToolRow_Info(Wid) & 4) != 0)
						{
							if (SpSby)
							{// nicht getestet
								this.dataListView_Spindle.Items[RowCount].SubItems[3].Text = PatId.ToString() + "[" + PatL.ToString() + ";" + PatR.ToString() + "]" ;
							}
							else
							{
								this.dataListViewMan.Items[RowCount].SubItems[3].Text = PatId.ToString() + "[" + PatL.ToString() + ";" + PatR.ToString() + "]" ;
							}
						}
						else
						{
							if (SpSby)
							{// nicht getestet
								this.dataListView_Spindle.Items[RowCount].SubItems[3].Text = PatId.ToString()+ "[N]";
							}
							else
							{
								this.dataListViewMan.Items[RowCount].SubItems[3].Text = PatId.ToString()+ "[N]";
							}
						}
					}
					else
					{
						if (SpSby)
						{
							this.dataListView_Spindle.Items[RowCount].SubItems[3].Text = PatId.ToString();
						}
						else
						{
							this.dataListViewMan.Items[RowCount].SubItems[3].Text = PatId.ToString();
						}
					}
				}
				else
				{
					if (SpSby)
					{// nicht getestet
						this.dataListView_Spindle.Items[RowCount].SubItems[3].Text = "0";	
					}
					else
					{
						this.dataListViewMan.Items[RowCount].SubItems[3].Text = "0";
					}
				}
			}
			else
			{
				if (SpSby)
				{// nicht getestet
					this.dataListView_Spindle.Items[RowCount].SubItems[2].Text = "";
					this.dataListView_Spindle.Items[RowCount].SubItems[3].Text = "";
				}
				else
				{
					this.dataListViewMan.Items[RowCount].SubItems[2].Text = "";
					this.dataListViewMan.Items[RowCount].SubItems[3].Text = "";
				}
			}	
		}
		#endregion GetData

		private void miImport_Command()
		{
			// The file is imported only after the dialog returns OK and the user answers Yes to
			// the confirmation.
			if (od.ShowDialog() == DialogResult.OK)
			{
				VELRETORDialogResult Result = VELRETORMessageBox.Show (this, CommonText.TextImportThisFile + "\r\n" + od.FileName, miImport.Text.Replace("!", ""), VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Question);

				if (Result != VELRETORDialogResult.Yes) 
				{
					return;
				}
				
				string FileName;
				FileName = od.FileName;
				bool format = false;

				// FilterIndex 1 (semicolon entry) passes false and 2 (comma entry) passes true;
				// any other index leaves it false.
				if (od.FilterIndex == 1)
				{
					format = false;
				}
				else if (od.FilterIndex == 2)
				{
					format = true;
				}

				int e = 11;
				CSV_ExportImport form = new CSV_ExportImport(false, FileName, format);
				form.softkeyForm = this.softkeyForm;
				// Centers the import form over this window before it opens modally.
				form.Location = new System.Drawing.Point(Location.X + (Width - form.Width) / 2, Location.Y + (Height - form.Height) / 2);
				form.ShowDialog();

				// Posts the form's result text with the menu caption, with "!" removed, and the
				// file name.
				CMessages.SetMsgFromCSharp(0, 9, 124, (short) (e), 0, 0, 0.0F, form.GetResultData + " " + miImport.Text.Replace("!", "") + " <- '" + FileName + "'");
				form.Dispose();
			}
		}

		private void miExport_Command()
		{
			if (sd.ShowDialog() == DialogResult.OK)
			{
				string FileName;
				FileName = sd.FileName;

				if (File.Exists(FileName))
				{
					// The write-protect flag is checked only when an existing file would be
					// overwritten; a new file is written regardless.
					if (AlnoTo.Common.State.NCAccessProtect[(int)AlnoTo.Common.CommonConst.NcAccessProtectIndex.DiskLocalWrite])
					{
						VELRETORMessageBox.Show (this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc00_DIR);
						return;
					}
				}

				bool format = false;

				if (sd.FilterIndex == 1)
				{
					format = false;
				}
				else if (sd.FilterIndex == 2)
				{
					format = true;
				}

				int e = 11;
				// A negative return counts as failure: the warning shows and the posted message
				// code changes from 11 to 10.
				if (ToolGlobal.ToolCSVExport(FileName, format, false) < 0)
				{
					VELRETORMessageBox.Show(this, VelriMex_Language.warning_export_error);
					e = 10;
				}

				CMessages.SetMsgFromCSharp(0, 9, 124, (short) (e), 0, 0, 0.0f, miExport.Text.Replace("!", "") + " -> '" + FileName + "'");
			}
		}

		private void miChangeTool_Command()
		{
			try
			{
				// If any used channel is not in edit state 1 and the PLC flag for tool table
				// editing is not set, a warning shows and no change dialog opens.
				if (Params.NumbOfUsedChannels > 0)
				{
					for (int Channel = 0; Channel < Config.NumberOfChannels; Channel++)
					{
						if (Params.Channel[Channel].Used && (State.ChMemState[Channel].Edit != 1) && !AlnoTo.Common.State.RtStatus.PLC_ToolTableEditEnable)
						{
							VELRETORMessageBox.Show(this, VelriMex_Language.warning_just_edit_mode);
							return;
						}
					}
				}

				//fill data
				int PotIndexVal = -1;
				
				//remember selected row
				if (0 <= this.dataListViewMan.CurrentRowIndex)
				{					
					// The row label, not the list index, is the table row number passed on.
					PotIndexVal = Convert.ToInt32(this.dataListViewMan.Items[this.dataListViewMan.CurrentRowIndex].Text);					
				}
				else if (0 <= this.dataListView_Spindle.CurrentRowIndex)
				{					
					PotIndexVal = Convert.ToInt32(this.dataListView_Spindle.Items[this.dataListView_Spindle.CurrentRowIndex].Text);					
				}

				if (0 <= PotIndexVal)
				{
					NCT_SelectionForm ToolForm = new NCT_SelectionForm(PotIndexVal, AlnoTo.Direct.ToolManagement.CartridgeTable.getCartridgeRow_CartridgeId(PotIndexVal), AlnoTo.Direct.ToolManagement.CartridgeTable.getCartridgeRow_PocketId(PotIndexVal));
					// Lets the selection form ask this window to reload the changed row while it
					// is still open.
					ToolForm.refreshRowevent += new NCT_SelectionForm.refreshRow_delegate(listform_refreshRowevent);
					ToolForm.ShowDialog();
					ToolForm.Dispose();
				}
			}
			catch
			{
			}
		}


		private void miEditData_Command()
		{
			try
			{
				int WearID = -1;

				// The tool row id is parsed from column 2's brackets, as in the double-click
				// handlers. With no selection or an empty cell, nothing opens, because the id
				// stays -1 or the split throws into the catch.
				if (0 <= this.dataListViewMan.CurrentRowIndex)
				{					
					WearID = Convert.ToInt32(Convert.ToInt32(this.dataListViewMan.Items[this.dataListViewMan.CurrentRowIndex].SubItems[2].Text.Split('[', ']')[1]));
				}
				else if (0 <= this.dataListView_Spindle.CurrentRowIndex)
				{					
					WearID = Convert.ToInt32(Convert.ToInt32(this.dataListView_Spindle.Items[this.dataListView_Spindle.CurrentRowIndex].SubItems[2].Text.Split('[', ']')[1]));
				}
			
				if ((this.softkeyForm != null) && (0 <= WearID))
				{
					SingleToolEdit MessForm = new SingleToolEdit(WearID, this);
					MessForm.ShowDialog();
					MessForm.Dispose();
					MessForm = null;
				}
				
			}
			catch
			{
			}
		}
		#endregion events and refreshing

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Disposes designer components only on an explicit dispose, then always hands over
				// to the base class.
				if (components != null) 
					{
						components.Dispose();
					}
			}//Close if disposing
			base.Dispose (disposing);
		}//Close Dispose

		#region Code from Designer
		/// <summary>
		/// Creates the menu items and both lists, and applies their designer resources. Import,
		/// export, change and edit are wired to this form's handlers here, while menu items 6 to 9
		/// get no command.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CartridgeManagement));
			this.miImport = new TelmeDor.VelretorMenuItem();
			this.miExport = new TelmeDor.VelretorMenuItem();
			this.miSave = new TelmeDor.VelretorMenuItem();
			this.miChangeTool = new TelmeDor.VelretorMenuItem();
			this.miEditData = new TelmeDor.VelretorMenuItem();
			this.menuItem6 = new TelmeDor.VelretorMenuItem();
			this.menuItem7 = new TelmeDor.VelretorMenuItem();
			this.menuItem8 = new TelmeDor.VelretorMenuItem();
			this.menuItem9 = new TelmeDor.VelretorMenuItem();
			this.dataListViewMan = new TelmeDor.DataListView();
			this.dataListView_Spindle = new TelmeDor.DataListView();
			this.ClientPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// captionBar
			// 
			resources.ApplyResources(this.captionBar, "captionBar");
			// 
			// ClientPanel
			// 
			this.ClientPanel.Controls.Add(this.dataListView_Spindle);
			this.ClientPanel.Controls.Add(this.dataListViewMan);
			resources.ApplyResources(this.ClientPanel, "ClientPanel");
			// 
			// mainMenuVELRETOR
			// 
			this.mainMenuVELRETOR.MenuItems.Add(this.miImport);
			this.mainMenuVELRETOR.MenuItems.Add(this.miExport);
			this.mainMenuVELRETOR.MenuItems.Add(this.miSave);
			this.mainMenuVELRETOR.MenuItems.Add(this.miChangeTool);
			this.mainMenuVELRETOR.MenuItems.Add(this.miEditData);
			this.mainMenuVELRETOR.MenuItems.Add(this.menuItem6);
			this.mainMenuVELRETOR.MenuItems.Add(this.menuItem7);
			this.mainMenuVELRETOR.MenuItems.Add(this.menuItem8);
			this.mainMenuVELRETOR.MenuItems.Add(this.menuItem9);
			// 
			// miImport
			// 
			resources.ApplyResources(this.miImport, "miImport");
			this.miImport.Type = TelmeDor.VelretorMenuItem.tItemMode.LabelKey;
			this.miImport.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miImport_Command);
			// 
			// miExport
			// 
			resources.ApplyResources(this.miExport, "miExport");
			this.miExport.Type = TelmeDor.VelretorMenuItem.tItemMode.LabelKey;
			this.miExport.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miExport_Command);
			// 
			// miChangeTool
			// 
			resources.ApplyResources(this.miChangeTool, "miChangeTool");
			this.miChangeTool.Type = TelmeDor.VelretorMenuItem.tItemMode.LabelKey;
			this.miChangeTool.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miChangeTool_Command);
			// 
			// miEditData
			// 
			resources.ApplyResources(this.miEditData, "miEditData");
			this.miEditData.Type = TelmeDor.VelretorMenuItem.tItemMode.LabelKey;
			this.miEditData.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miEditData_Command);
			// 
			// menuItem6
			// 
			resources.ApplyResources(this.menuItem6, "menuItem6");
			this.menuItem6.Type = TelmeDor.VelretorMenuItem.tItemMode.LabelKey;
			// 
			// menuItem7
			// 
			resources.ApplyResources(this.menuItem7, "menuItem7");
			this.menuItem7.Type = TelmeDor.VelretorMenuItem.tItemMode.LabelKey;
			// 
			// menuItem8
			// 
			resources.ApplyResources(this.menuItem8, "menuItem8");
			this.menuItem8.Type = TelmeDor.VelretorMenuItem.tItemMode.LabelKey;
			// 
			// menuItem9
			// 
			resources.ApplyResources(this.menuItem9, "menuItem9");
			this.menuItem9.Type = TelmeDor.VelretorMenuItem.tItemMode.LabelKey;
			// 
			// dataListViewMan
			// 
			resources.ApplyResources(this.dataListViewMan, "dataListViewMan");
			this.dataListViewMan.Name = "dataListViewMan";
			// 
			// dataListView_Spindle
			// 
			resources.ApplyResources(this.dataListView_Spindle, "dataListView_Spindle");
			this.dataListView_Spindle.Name = "dataListView_Spindle";
			// 
			// CartridgeManagement
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			resources.ApplyResources(this, "$this");
			this.ClientSizeMain = new System.Drawing.Size(438, 450);
			this.Name = "CartridgeManagement";
			this.ClientPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion Code from Designer
	}
}
