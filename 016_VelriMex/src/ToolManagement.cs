/*
 * Shows the controller's tool table in a list with one row per tool, and writes cell edits back to
 * it. The constructor builds the columns. OnLoad adds the rows and sizes the window. A 500 ms
 * timer then re-reads the visible rows through GetData, so the list follows changes made
 * elsewhere. Cell edits go through dataListViewTool_ValidatingData, which parses the value for its
 * column and calls the matching ToolTable setter. Any error code it gets back is shown as a
 * message, and the row is then reloaded. The menu commands run CSV import and export, open a
 * single-tool editor and log their results as controller messages.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using TelmeDor;
using CalraDor;
using AlnoTo;
using ToolTable = AlnoTo.Direct.ToolManagement.ToolTable;

namespace VelriMex
{
	/// <summary>
	/// The form is used to display the T table.
	/// </summary>
	public class ToolManagement : CalraDor.TouchForm
	{
		/// <summary>
		/// Index into AlnoTo.Common.State.NCAccessProtect that is checked before an
		/// export may overwrite a file that already exists.
		/// </summary>
		private const int NCACCESSPROTECT_DIRECTORY = 0;
		/// <summary>
		/// Index into NCAccessProtect that blocks cell edits and double-click dialogs on the tool
		/// table while it is set.
		/// </summary>
		private const int NCACCESSPROTECT_TABLE = 5;

		/// <summary>
		/// The save and open dialogs are created once in the constructor and reused by every export
		/// and import; DisposeAll releases them.
		/// </summary>
		private FileDialogSaveNew sd;
		private FileDialogOpenNew od;

		private System.ComponentModel.IContainer components;
		private TelmeDor.VelretorMenuItem miImport;
		private TelmeDor.VelretorMenuItem miExport;
		private TelmeDor.VelretorMenuItem miSave;
		private TelmeDor.VelretorMenuItem menuItem4;
		private TelmeDor.VelretorMenuItem menuItem5;
		private TelmeDor.VelretorMenuItem menuItem6;
		private TelmeDor.VelretorMenuItem menuItem7;
		private TelmeDor.VelretorMenuItem menuItem8;
		private TelmeDor.VelretorMenuItem menuItem9;
		/// <summary>
		/// The list holds one item per tool, and the item's own Text is the tool number that every
		/// read and write uses as the table id.
		/// </summary>
		private TelmeDor.DataListView dataListViewTool;
		private System.Windows.Forms.MenuItem menuItem1;



		/// <summary>
		/// The menu items and the list exist only after InitializeComponent, so all text, column
		/// and event setup must come after that call.
		/// </summary>
		public ToolManagement():base()
		{
			//
			// Required für den Windows-Formular-Designer
			//
			ChannelIndex=-1;
			
			InitializeComponent();
			SetMultiChannel=false;
			MultiChannel=false;
			AutoDrawCaption=false;
			captionBar.MoveBtnVisible=true;
			SendShowKeyboardVisible=true;

			//
			// New language structure
			//
			Text = VelriMex_Language.manage_Text;
			// Menu captions are overwritten here with the language resources, replacing the texts
			// applied from the form resources.
			miExport.Text = VelriMex_Language.manage_miExport;
			miImport.Text = VelriMex_Language.manage_miImport;
			miSave.Text = VelriMex_Language.manage_miSave;
			miSave.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			miSave.Command += new TelmeDor.VelretorMenuItem.tCommand(ToolGlobal.Save);
			menuItem4.Text = VelriMex_Language.manage_miEditSingle;

			// FileDialogs
			od = new FileDialogOpenNew(this);
			sd = new FileDialogSaveNew(this);

			// management language stuff

			#region Configuration of tool data columns
			VelriMex_Language.Culture=TelmeDor.Language.Culture;
			// The window title is read after the language culture has been set, so it follows the
			// controller's current language, and Text mirrors it.
			this.Caption=VelriMex_Language.tool_window_title;
			this.Text=this.Caption;
			this.CloseReally = true;				// set the form to close really, once the controller 
			// emits an exit command
			// Setting as independent service window
			this.ServiceWindow = true;

			// Both dialogs share one filter list; filter index 1 is the first CSV entry and index
			// 2 the second, and the import and export commands turn index 2 into the isOld flag.
			this.sd.Filter = this.od.Filter =  TelmeDor.CommonText.TextFilesFilterCsv1 +"|"+TelmeDor.CommonText.TextFilesFilterCsv;
			sd.FilterIndex=od.FilterIndex=1;

			dataListViewTool.CaptionVisible = false;
			// The list fills the whole client area; OnResize keeps it at that size afterwards.
			dataListViewTool.Bounds = new Rectangle(0,0,ClientSizeMain.Width, ClientSizeMain.Height);

			dataListViewTool.RowHeadersText = VelriMex_Language.tool_row_id;
			dataListViewTool.RowHeadersTextMax = VelriMex_Language.tool_row_id +"11";

			//Column(s) anlegen
			for(int c=0;c<17;c++)
			{
				// Columns 0 to 16 are the fixed tool fields; optional user-data columns are
				// appended from index 17 on, and GetData and the validation switch rely on exactly
				// this numbering.
				dataListViewTool.Columns.Add(new DataListView.DataColumnItem());
			}
			// Order of the columns and T type
			dataListViewTool.Columns[0].Text = VelriMex_Language.tool_tooltype;
			dataListViewTool.Columns[0].TextAlign=TextAlignH.Right;
			dataListViewTool.Columns[0].CellType = CellType.TextBox;
			dataListViewTool.Columns[2].Text = VelriMex_Language.cartridge_cartridge;
			dataListViewTool.Columns[2].TextAlign=TextAlignH.Left;
			dataListViewTool.Columns[3].Text = VelriMex_Language.cartridge_pot;
			dataListViewTool.Columns[3].TextAlign=TextAlignH.Left;
			dataListViewTool.Columns[4].Text = VelriMex_Language.tool_info;
			dataListViewTool.Columns[4].TextAlign=TextAlignH.Left;
			dataListViewTool.Columns[5].Text = VelriMex_Language.cartridge_oversizetool_figure_no;
			dataListViewTool.Columns[5].CellType = CellType.ComboBox;
			dataListViewTool.Columns[5].ComboList = new DataListView.DataComboList();
			// Offers the values 0 to 20; the item text and its value are the same number.
			for (int i=0; i<=20; i++)
				dataListViewTool.Columns[5].ComboList.Add(i.ToString(),i);

			
			// Column 6 is a read-only label that GetData fills with "count / max" and a status
			// colour; it is edited only by double-clicking, which opens the tool-life panel.
			dataListViewTool.Columns[6].Text = VelriMex_Language.tool_lifemax;
			dataListViewTool.Columns[6].CellType = CellType.Text;
			dataListViewTool.Columns[6].TextAlign=TextAlignH.Left;
			dataListViewTool.Columns[7].Text = VelriMex_Language.tool_lifestatus;
			dataListViewTool.Columns[7].CellType = CellType.ComboBox;
			dataListViewTool.Columns[7].ComboList = new DataListView.DataComboList();
			// The position of each entry equals the life-state value, because GetData picks the
			// displayed text with ComboList[LifeState] and validation passes the chosen ID
			// straight to setToolRow_LifeState.
			dataListViewTool.Columns[7].ComboList.Add(VelriMex_Language.tool_lifestatus_disabled,0);
			dataListViewTool.Columns[7].ComboList.Add(VelriMex_Language.tool_lifestatus_notused,1);
			dataListViewTool.Columns[7].ComboList.Add(VelriMex_Language.tool_lifestatus_remains,2);
			dataListViewTool.Columns[7].ComboList.Add(VelriMex_Language.tool_lifestatus_expired,3);
			dataListViewTool.Columns[7].ComboList.Add(VelriMex_Language.tool_lifestatus_breakage,4);
			// Columns 7 to 10 are hidden but still filled by GetData; column 6 builds its text
			// from columns 8 and 9.
			dataListViewTool.Columns[7].Visible = false;
			dataListViewTool.Columns[8].Text = VelriMex_Language.tool_lifecount;
			dataListViewTool.Columns[8].CellType = CellType.TextBox;
			dataListViewTool.Columns[8].TextAlign=TextAlignH.Right;
			dataListViewTool.Columns[8].Visible = false;
			dataListViewTool.Columns[9].Text = VelriMex_Language.tool_lifemax;
			dataListViewTool.Columns[9].CellType = CellType.TextBox;
			dataListViewTool.Columns[9].TextAlign=TextAlignH.Right;
			dataListViewTool.Columns[9].Visible = false;
			dataListViewTool.Columns[10].Text = VelriMex_Language.tool_lifenotice;
			dataListViewTool.Columns[10].CellType = CellType.TextBox;
			dataListViewTool.Columns[10].TextAlign=TextAlignH.Right;
			dataListViewTool.Columns[10].Visible = false;
			// Set when at least one used channel is a lathe or a mill; they decide which
			// offset-index columns are visible. Both can be true on a mixed machine, and both stay
			// false when no channel is in use.
			bool lathe = false;
			bool millingMachine = false;

			if (AlnoTo.Parameters.Params.NumbOfUsedChannels > 0)
			{
				for (int ChNo = 0; ChNo < Config.NumberOfChannels; ChNo++)
				{
					if (AlnoTo.Parameters.Params.Channel[ChNo].Used && AlnoTo.Parameters.Params.Channel[ChNo].Type == AlnoTo.Parameters.Params.FormTypeEnum.Lathe)
					{ 
						lathe = true;
					}
					if (AlnoTo.Parameters.Params.Channel[ChNo].Used && AlnoTo.Parameters.Params.Channel[ChNo].Type == AlnoTo.Parameters.Params.FormTypeEnum.Mill)
					{ 
						millingMachine = true;
					}
				}
			}
			dataListViewTool.Columns[11].Text = VelriMex_Language.tool_H_index;
			dataListViewTool.Columns[11].CellType = CellType.TextBox;
			dataListViewTool.Columns[11].TextAlign=TextAlignH.Right;
			// H and D indexes are shown only for milling channels, and G and W indexes only for
			// lathe channels.
			dataListViewTool.Columns[11].Visible = millingMachine;
			dataListViewTool.Columns[12].Text = VelriMex_Language.tool_D_index;
			dataListViewTool.Columns[12].CellType = CellType.TextBox;
			dataListViewTool.Columns[12].TextAlign=TextAlignH.Right;
			dataListViewTool.Columns[12].Visible = millingMachine;
			dataListViewTool.Columns[13].Text = VelriMex_Language.tool_G_index;
			dataListViewTool.Columns[13].CellType = CellType.TextBox;
			dataListViewTool.Columns[13].TextAlign=TextAlignH.Right;
			dataListViewTool.Columns[13].Visible = lathe;
			dataListViewTool.Columns[14].Text = VelriMex_Language.tool_W_index;
			dataListViewTool.Columns[14].CellType = CellType.TextBox;
			dataListViewTool.Columns[14].TextAlign=TextAlignH.Right;
			dataListViewTool.Columns[14].Visible = lathe;
			dataListViewTool.Columns[15].Text = VelriMex_Language.tool_spindlespeed; 
			dataListViewTool.Columns[15].CellType = CellType.TextBox;
			dataListViewTool.Columns[15].TextAlign=TextAlignH.Right;
			dataListViewTool.Columns[16].Text = VelriMex_Language.tool_feedrate; 
			dataListViewTool.Columns[16].CellType = CellType.TextBox;
			dataListViewTool.Columns[16].TextAlign=TextAlignH.Right;
			dataListViewTool.Columns[1].Text = VelriMex_Language.tool_nickname; 
			dataListViewTool.Columns[1].CellType = CellType.TextBox;
			dataListViewTool.Columns[1].ComboList = new DataListView.DataComboList();
			dataListViewTool.Columns[1].ComboList.Add("True");
			dataListViewTool.Columns[1].TextAlign=TextAlignH.Right;
			// The first user column (17) shows the user bits; each further user column shows one
			// user double. A name configured in ToolGlobal.UserDataNames replaces the default
			// numbered caption.
			int numbOfUserCol = ToolTable.getNumbUsedUserData();
			if (0 < numbOfUserCol)
			{
				dataListViewTool.Columns.Add(new DataListView.DataColumnItem());
				dataListViewTool.Columns[17].Text = VelriMex_Language.tool_userdata+ " 1"; 
				dataListViewTool.Columns[17].CellType = CellType.TextBox;
				dataListViewTool.Columns[17].TextAlign=TextAlignH.Right;
				if (ToolGlobal.UserDataNames[0]!=null && ToolGlobal.UserDataNames[0]!="")
				{
					dataListViewTool.Columns[17].Text = ToolGlobal.UserDataNames[0];
				}
				// At most 19 further columns are added, so indexes stop at 36. For example,
				// numbOfUserCol = 3 runs c = 0 and 1 and adds columns 18 and 19, captioned "… 2"
				// and "… 3" unless UserDataNames[1] or UserDataNames[2] is set.
				for (int c=0; c<(numbOfUserCol-1) && c<19; c++)
				{
					dataListViewTool.Columns.Add(new DataListView.DataColumnItem());
					dataListViewTool.Columns[18+c].CellType = CellType.TextBox;
					dataListViewTool.Columns[18+c].Text = VelriMex_Language.tool_userdata+ " "+(c+2).ToString();
					dataListViewTool.Columns[18+c].CellType = CellType.TextBox;
					dataListViewTool.Columns[18+c].TextAlign=TextAlignH.Right;
					if (ToolGlobal.UserDataNames[c+1]!=null && ToolGlobal.UserDataNames[c+1]!="")
					{
						dataListViewTool.Columns[18+c].Text = ToolGlobal.UserDataNames[c+1];
					}
				}
			}
			#endregion
			// Makes the list pick up the column layout built above before any rows exist.
			dataListViewTool.InvalidateColumn();

			// Edits, timer refreshes and double-clicks are wired only after the columns exist; the
			// timer re-reads the visible rows every 500 ms.
			dataListViewTool.ValidatingData += new TelmeDor.DataListView.CancelDataEventHandler(dataListViewTool_ValidatingData);
			this.TimerTick += new TelmeDor.VELRETORFormPanel.TimerEvent(ToolManagement_TimerTick);
			dataListViewTool.EventDoubleClick+=new EventHandler(dataListViewTool_EventDoubleClick);
			this.TimerInterval=500;
			this.TimerEnabled=true;
			SetMyFormStyle();
		}
		/// <summary>
		/// Opens a dialog for the double-clicked cell: the info-bit editor for column 4 and the
		/// tool-life panel for column 6. Other columns do nothing here. Changes made in the dialogs
		/// reach the list through the next timer refresh.
		/// </summary>
		private void dataListViewTool_EventDoubleClick(object sender, EventArgs e)
		{
			if (AlnoTo.Common.State.NCAccessProtect[NCACCESSPROTECT_TABLE])
			{
				//in T table accessplcguide TABLE
				TelmeDor.VELRETORMessageBox.Show(this,AlnoTo.Language.AccessPlc+"\r\n"+AlnoTo.Language.AccessPlc05_TLTAB);
				return;
			}
			int col = dataListViewTool.CurrentColIndex;
			int row = dataListViewTool.CurrentRowIndex;
			// The item text is the tool number, not the list position, and it is passed to the
			// dialogs as the tool id.
			int toolId=Convert.ToInt32(dataListViewTool.Items[row].Text);
			if (col == 4)//bit
			{
				// The current info word is narrowed to a byte for the bit dialog; Convert.ToByte
				// throws if the value is above 255.
				BitSelectionForm dlgBitSelection = new BitSelectionForm(Convert.ToByte(ToolTable.getToolRow_Info(toolId)), toolId);
				dlgBitSelection.ShowDialog();
				dlgBitSelection.Dispose();
				this.Focus();
			}
			if (col == 6)
			{
				SingleEditPanels.SingleEditForm dialog;
				dialog=new SingleEditPanels.SingleEditForm(toolId,this,typeof(SingleEditPanels.EditPanelToolLife));
				dialog.ShowDialog();
				dialog.Dispose();
				this.Focus();
			}
		}

		private void ToolManagement_TimerTick(object sender, EventArgs e)
		{

			// The table length minus one gives the number of tool rows; for example, a length of
			// 101 gives rows 0 to 99 for tools 1 to 100. Only rows that are scrolled into view are
			// re-read, which keeps the periodic load small.
			int iNumbOfRows=ToolTable.getToolTableLength()-1;
			//das Sichtbare mal füllen
			for(int row=dataListViewTool.VisibleItemsMin;row < dataListViewTool.VisibleItemsMax && row<iNumbOfRows;row++)
			{
				GetData(row);
			}

		}
		public override void DoResizeControls()
		{
		}
		public override void StoreOriginalSizes()
		{
			
		}


		public override void SetFormStyle() 
		{
			//
			// Note: If you are overriding this method in a derived class, 
			// call the original method inside of the overridden method.
			//
			base.SetFormStyle();
			SetMyFormStyle();
		}


		private void SetMyFormStyle()
		{
			this.SuspendLayout();

			dataListViewTool.SetColors(Display.ColorActiveCaptionText,Display.ColorActiveCaption,
				Display.ColorInactiveBack,Display.ColorActiveText,Display.ColorActiveBack,
				Display.ColorAlternateBack,Display.ColorActiveForm,Display.ColorActiveCaptionText,
				Display.ColorActiveCaption,Display.ColorActiveBorder,Display.ColorHeaderBorder,
				Display.ColorHeaderText,Display.ColorHeaderBack,Display.ColorAltHeaderBack);
			this.ResumeLayout();
		
		}


		#region Windows Form Designer generated code

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ToolManagement));
			this.miImport = new TelmeDor.VelretorMenuItem();
			this.miExport = new TelmeDor.VelretorMenuItem();
			this.miSave = new TelmeDor.VelretorMenuItem();
			this.menuItem4 = new TelmeDor.VelretorMenuItem();
			this.menuItem5 = new TelmeDor.VelretorMenuItem();
			this.menuItem6 = new TelmeDor.VelretorMenuItem();
			this.menuItem7 = new TelmeDor.VelretorMenuItem();
			this.menuItem8 = new TelmeDor.VelretorMenuItem();
			this.menuItem9 = new TelmeDor.VelretorMenuItem();
			this.dataListViewTool = new TelmeDor.DataListView();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.ClientPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// captionBar
			// 
			resources.ApplyResources(this.captionBar, "captionBar");
			// 
			// ClientPanel
			// 
			this.ClientPanel.Controls.Add(this.dataListViewTool);
			resources.ApplyResources(this.ClientPanel, "ClientPanel");
			// 
			// mainMenuVELRETOR
			// 
			this.mainMenuVELRETOR.MenuItems.Add(this.miImport);
			this.mainMenuVELRETOR.MenuItems.Add(this.miExport);
			this.mainMenuVELRETOR.MenuItems.Add(this.miSave);
			this.mainMenuVELRETOR.MenuItems.Add(this.menuItem4);
			this.mainMenuVELRETOR.MenuItems.Add(this.menuItem5);
			this.mainMenuVELRETOR.MenuItems.Add(this.menuItem6);
			this.mainMenuVELRETOR.MenuItems.Add(this.menuItem7);
			this.mainMenuVELRETOR.MenuItems.Add(this.menuItem8);
			this.mainMenuVELRETOR.MenuItems.Add(this.menuItem9);
			// 
			// mainMenuOperation
			// 
			this.mainMenuOperation.MenuItems.Add(this.menuItem1);
			// 
			// miImport
			// 
			resources.ApplyResources(this.miImport, "miImport");
			this.miImport.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			this.miImport.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miImport_Command);
			// 
			// miExport
			// 
			resources.ApplyResources(this.miExport, "miExport");
			this.miExport.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			this.miExport.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miExport_Command);
			// 
			// menuItem4
			// 
			resources.ApplyResources(this.menuItem4, "menuItem4");
			this.menuItem4.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			this.menuItem4.Command += new TelmeDor.VelretorMenuItem.tCommand(this.menuItem4_Command);
			// 
			// menuItem5
			// 
			resources.ApplyResources(this.menuItem5, "menuItem5");
			this.menuItem5.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			// 
			// menuItem6
			// 
			resources.ApplyResources(this.menuItem6, "menuItem6");
			this.menuItem6.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			// 
			// menuItem7
			// 
			resources.ApplyResources(this.menuItem7, "menuItem7");
			this.menuItem7.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			// 
			// menuItem8
			// 
			resources.ApplyResources(this.menuItem8, "menuItem8");
			this.menuItem8.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			// 
			// menuItem9
			// 
			resources.ApplyResources(this.menuItem9, "menuItem9");
			this.menuItem9.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			// 
			// dataListViewTool
			// 
			resources.ApplyResources(this.dataListViewTool, "dataListViewTool");
			this.dataListViewTool.Name = "dataListViewTool";
			// 
			// menuItem1
			// 
			resources.ApplyResources(this.menuItem1, "menuItem1");
			// 
			// ToolManagement
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			resources.ApplyResources(this, "$this");
			this.ClientSizeMain = new System.Drawing.Size(543, 275);
			this.Name = "ToolManagement";
			this.ClientPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
		/// <summary>
		/// Writes one edited cell to the tool table. The column index picks the parser and the
		/// setter, and the setter's return code is turned into a message. The row is then re-read,
		/// so the cell always shows the value that was actually stored. While the table is
		/// protected it only shows the access message and returns before anything is written or
		/// refreshed.
		/// </summary>
		private void dataListViewTool_ValidatingData(object sender, string value, int ID, int row, int col, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				if (AlnoTo.Common.State.NCAccessProtect[NCACCESSPROTECT_TABLE])
				{
					//in T table accessplcguide TABLE
					TelmeDor.VELRETORMessageBox.Show(this,AlnoTo.Language.AccessPlc+"\r\n"+AlnoTo.Language.AccessPlc05_TLTAB);
					return;
				}

				// The tool id comes from the item text, so the row position itself is never sent
				// to the table.
				int rowId=Convert.ToInt32(dataListViewTool.Items[row].Text);
				int ret=0;
				uint time=0;
				switch(col)
				{			
					case 0:	//toolType
						// The tool type can be changed only while the lowest info bit is clear;
						// otherwise the user gets a message and nothing is written.
						if(0==(ToolTable.getToolRow_Info(rowId)&(0x01)))
							ret=ToolTable.setToolRow_Id(rowId, Convert.ToInt32(value),true);
						else
						{
							TelmeDor.VELRETORMessageBox.Show(this,VelriMex_Language.data_valid_TType_cantmod);
							ret=0;
						}
						break;
					case 5: //Breite

						ret=ToolTable.setToolRow_Width(rowId, Convert.ToInt32(value),true);
						break;
					case 7:	//Lebensdauer Status
						ret=ToolTable.setToolRow_LifeState(rowId, ID,true);
						break;
					case 8://Lebensdauer Count
						// Whether life values are entered as time text or as plain counts depends
						// on an info bit of the same tool. The same test is used by the cases for
						// columns 9 and 10, so input and display agree. Convert.ToUInt32 throws on
						// negative or non-numeric text, and the catch below reports that failure.
						if(Convert.ToBoolean(ToolTable.getToolRow_Info(rowId) & 0x02))
						{
							time=ToolGlobal.ToTimeUInt(value);
						}
						else
						{
							time=Convert.ToUInt32(value);
						}
						// A parsed value of uint.MaxValue is not written and is reported like an
						// out-of-range value.
						if(time!=uint.MaxValue)
						{
							ret=ToolTable.setToolRow_LifeCount(rowId, time,true);
						}
						else
						{
							ret= -1;
						}
						break;
					case 9://Lebensdauer max
						if(Convert.ToBoolean(ToolTable.getToolRow_Info(rowId) & 0x02))
						{
							time=ToolGlobal.ToTimeUInt(value);
						}
						else
						{
							time=Convert.ToUInt32(value);
						}
						if(time!=uint.MaxValue)
						{
							ret=ToolTable.setToolRow_LifeMax(rowId, time,true);
						}
						else
						{
							ret= -1;
						}
						break;
					case 10://Lebensdauer warning
						if(Convert.ToBoolean(ToolTable.getToolRow_Info(rowId) & 0x02))
						{
							time=ToolGlobal.ToTimeUInt(value);
						}
						else
						{
							time=Convert.ToUInt32(value);
						}
						if(time!=uint.MaxValue)
						{
							ret=ToolTable.setToolRow_LifeNotice(rowId, time,true);
						}
						else
						{
							ret= -1;
						}
						break;
					case 11: //H-Snr
						ret=ToolTable.setToolRow_Hindex(rowId,Convert.ToInt32( value),true);
						break;
					case 12: //D-Snr
						ret=ToolTable.setToolRow_Dindex(rowId,Convert.ToInt32( value),true);
						break;
					case 13: //G-Snr
						ret=ToolTable.setToolRow_Gindex(rowId,Convert.ToInt32( value),true);
						break;
					case 14: //W-Snr
						ret=ToolTable.setToolRow_Windex(rowId,Convert.ToInt32( value),true);
						break;
					case 15: //Spindel-Geschwindigkeit
						ret=ToolTable.setToolRow_SpindleSpeed(rowId,Convert.ToInt32( value),true);
						break;
					case 16: //Vorschubgeschwindigkeit
						// Both comma and dot are turned into the current culture's decimal
						// separator before parsing. For example, with a comma culture both "12.5"
						// and "12,5" become "12,5" and parse as 12.5.
						value=value.Replace(',',System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
						value=value.Replace('.',System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
						ret=ToolTable.setToolRow_FeedRate(rowId,Convert.ToDouble(value),true);
						break;
					case 1: //NickName
						ret=ToolTable.setToolRow_NickName(rowId,value,true);
						break;
					case 17://User Bits
						// The user bits are parsed from binary text; a result of UInt32.MaxValue
						// is treated as invalid input.
						uint userBits = ToolGlobal.BINString_ToBin(value);
						if (UInt32.MaxValue == userBits)
							ret = -1;
						else
							ret=ToolTable.setToolRow_UserBit(rowId, (int)userBits,true);
						break;
					default:
						// User doubles start at column 18, so col - 18 gives the UserDouble index;
						// for example, column 20 writes index 2. Indexes outside 0 to 18 are not
						// written, and ret stays 0.
						value=value.Replace(',',System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
						value=value.Replace('.',System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
							col=col-18;
						if(0<=col && col<=18)
							ret=ToolTable.setToolRow_UserDouble(rowId, col, Convert.ToDouble(value), true);

						break;
				}
				// Each known negative setter code maps to its own message. Values below -100 are
				// shown with their magnitude appended, and other codes show no message.
				if(ret==-1)
				{
					VELRETORMessageBox.Show(this,VelriMex_Language.data_outofrange);
				}
				else if(ret==-2)
				{
					VELRETORMessageBox.Show(this,VelriMex_Language.data_mutex_err);
				}
				else if(ret==-3)
				{
					VELRETORMessageBox.Show(this,VelriMex_Language.data_writeprotect);
				}
				else if(ret==-4)
				{
					VELRETORMessageBox.Show(this,VelriMex_Language.data_mem_err);
				}
				else if(ret< -100)
				{
					VELRETORMessageBox.Show(this,VelriMex_Language.data_mutex_err +" ["+(ret*-1)+"]");
				}

			}
			catch
			{
				// Any exception from parsing or from the table call ends up here, for example text
				// that Convert cannot turn into a number.
				VELRETORMessageBox.Show(this,VelriMex_Language.data_sendingerror);
			}
			// The row is reloaded from the table, so a rejected or failed edit falls back to the
			// stored value, and the scrollbar is recomputed.
			GetData(row);
			dataListViewTool.InvalidateScrollbar(true);
		}
		/// <summary>
		/// Grows the list to the current table length by adding items with one empty sub-item per
		/// column, then re-reads every row, not only the visible ones, and repaints. Existing items
		/// are kept, so a shorter table does not remove rows.
		/// </summary>
		private void GetRefreshData()
		{
			int iNumbOfUsedRows=ToolTable.getToolTableLength()-1;
			for(int row=0;row < iNumbOfUsedRows;row++)
			{
				if(dataListViewTool.Items.Count <= row)
				{
					dataListViewTool.Items.Add(new DataListViewItem());
					foreach(DataListView.DataColumnItem col in dataListViewTool.Columns)
					{
						dataListViewTool.Items[row].SubItems.Add("");
					}
				}
				GetData(row);
			}
			dataListViewTool.InvalidateColumn();
			dataListViewTool.InvalidateData();
		}
		/// <summary>
		/// The wheel scrolls the list before the base form handles the event.
		/// </summary>
		public override void MouseWheelEvent(MouseEventArgs e, int Clicks, int Delta)
		{
			this.dataListViewTool.ScrollWheel(Clicks, Delta);
			base.MouseWheelEvent (e, Clicks, Delta);
		}
		#region Overrides
		#region DisposeAll
		/// <summary>
		/// The dialogs are disposed and set to null before the base cleanup, so a second call finds
		/// nothing left to dispose.
		/// </summary>
		protected override void DisposeAll ()
		{
			if (od != null)
				od.Dispose();
			od = null;
			if (sd != null)
				sd.Dispose();
			sd = null;

			base.DisposeAll ();
		}
		#endregion


		/// <summary>
		/// Adds one item per tool row and fills it. It then sizes the window to the visible columns
		/// and the row count, limited by the screen, and places it at the screen side chosen by
		/// Display.Lefthand. This runs before base.OnLoad, so the window has its size when the base
		/// handling runs.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			//nötige Zeilen ermitteln
			int iNumbOfRows=ToolTable.getToolTableLength()-1;
			int width=0;

			//Data row(s) anlegen bzw. setzen
			for(int r=0;r<iNumbOfRows;r++)
			{
				// Row r shows tool number r + 1, which GetData and the edit handlers read back as
				// the id.
				this.dataListViewTool.Items.Add((r+1).ToString());
				// Each row gets one empty sub-item per column, so every column index has a cell
				// before GetData writes to it; the first row adds the visible column widths to width.
				foreach(DataListView.DataColumnItem col in dataListViewTool.Columns)
				{
					dataListViewTool.Items[r].SubItems.Add("");
					if(r==0 && col.Visible)
						width+=col.Width;
				}
				GetData(r);
			}
			try
			{
				// With no tool rows the loop above never runs, so the visible column widths are
				// added here instead.
				if(iNumbOfRows <= 0)
				{
					foreach(DataListView.DataColumnItem col in dataListViewTool.Columns)
					{
						if(col.Visible)
							width+=col.Width;
					}
				}
			}
			catch{}

			dataListViewTool.InvalidateScrollbar(true);
			if(this.dataListViewTool != null)
			{
				// The width never exceeds the screen width minus the side form.
				if(Display.UserScreen.Width-Display.SideFormWidth < width)
				{
					width=Display.UserScreen.Width-Display.SideFormWidth;
				}
				// The list height is the caption plus all items plus 20. For example, a caption of
				// 20, an item height of 18 and 10 items give 220; the result is capped so the
				// window stays on screen.
				int height=dataListViewTool.HeightCaption + dataListViewTool.HeightOneItem * dataListViewTool.Items.Count+20;
				if(Display.UserScreen.Height-this.Height+this.ClientPanel.Height-20 < height) 
				{
					height=Display.UserScreen.Height-this.Height+this.ClientPanel.Height-20;
				}
				// The window height adds the frame, that is form height minus client panel height,
				// plus another 20 on top of the list height.
				Rectangle r=new Rectangle(0,0,width,height+this.Height-this.ClientPanel.Height+20);

				if(Display.Lefthand)
					r.Location = Display.RightUp(r.Size);
				else
					r.Location = Display.LeftUp(r.Size);

				this.Bounds = r;
			}

			base.OnLoad (e);
		}

		/// <summary>
		/// Keeps the list at the full client size whenever the form is resized; the null check
		/// covers resizes while the form is closing.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			//Schutz gegen spezielles Restverhalten beim Schliessen
			if(this.dataListViewTool != null)
			{
				this.dataListViewTool.Size = new System.Drawing.Size(ClientSizeMain.Width,ClientSizeMain.Height);
			}
			base.OnResize (e);
		}
		#endregion
		/// <summary>
		/// Reads all fields of one tool with getToolRow_AllData and writes them into the row's
		/// sub-items, formatting the life values as time text or plain counts. It also sets the
		/// text and colour of the life summary in column 6. Any failure shows the message below
		/// instead of propagating, because the timer calls this every 500 ms.
		/// </summary>
		void GetData(int RowCount)
		{
			try
			{
				int Id=Convert.ToInt32(dataListViewTool.Items[RowCount].Text);
				ToolTable.sRowTransfer row = new ToolTable.sRowTransfer();
				ToolTable.getToolRow_AllData(Id, ref row);
				dataListViewTool.Items[RowCount].SubItems[0].Text=row.Id.ToString();
				# region Special case Toolcarrier 9

						// Cartridge 9 is shown as cartridge 0, with the tool number in the pocket
						// column instead of the stored pocket id.
						if(row.CartridgeId == 9)
						{
							// Cartridge no will be set to 0
							dataListViewTool.Items[RowCount].SubItems[2].Text="0";
							row.CartridgeId.ToString();
							// Pocket contains local information of plc cartridge,
							// replacement of T number is sufficent, default is 0
							//if information of pocket could be expanded, e.g. with plc number,
							// display should be changed

							// Pot location will be set as T no
							dataListViewTool.Items[RowCount].SubItems[3].Text=Id.ToString();
						}
						else
						{

							dataListViewTool.Items[RowCount].SubItems[2].Text=row.CartridgeId.ToString();
							dataListViewTool.Items[RowCount].SubItems[3].Text=row.PotId.ToString();
		
						}
					#endregion
				dataListViewTool.Items[RowCount].SubItems[4].Text=ToolGlobal.ToolInfo_ToString((uint)row.Info);
				dataListViewTool.Items[RowCount].SubItems[5].Text=row.Width.ToString();
				// A life state of 256 leaves the status text unchanged; a state with no matching
				// combo entry clears it.
				if(row.LifeState!=256)
				{
                    if (dataListViewTool.Columns[7].ComboList != null && dataListViewTool.Columns[7].ComboList.Count>row.LifeState)
					    dataListViewTool.Items[RowCount].SubItems[7].Text=dataListViewTool.Columns[7].ComboList[(int)row.LifeState].Text;
                    else
                        dataListViewTool.Items[RowCount].SubItems[7].Text = "";
				}
				// With the time info flag set, count, max and notice are shown as time strings;
				// otherwise they are shown as plain numbers.
				if((row.Info & (uint)ToolGlobal.counttype) != 0)
				{
					dataListViewTool.Items[RowCount].SubItems[8].Text=ToolGlobal.ToTimeString(row.LifeCount);

                    dataListViewTool.Items[RowCount].SubItems[9].Text = ToolGlobal.ToTimeString(row.LifeMax);

                    dataListViewTool.Items[RowCount].SubItems[10].Text = ToolGlobal.ToTimeString(row.LifeNotice);
				}
				else
				{
					dataListViewTool.Items[RowCount].SubItems[8].Text=row.LifeCount.ToString();

                    dataListViewTool.Items[RowCount].SubItems[9].Text = row.LifeMax.ToString();

                    dataListViewTool.Items[RowCount].SubItems[10].Text = row.LifeNotice.ToString();
				}

				// For states from Ok to Expired the colour depends on the values, not the state:
				// red when count has reached max, orange when the remaining life is below a
				// non-zero notice, and green otherwise.
				if((row.LifeState>=(uint)ToolTable.eLifeSt.ToolNotYetUsed) && (row.LifeState<=(uint)ToolTable.eLifeSt.LifeExpired))
				{
					if(row.LifeCount<row.LifeMax)
					{
						if(row.LifeNotice!=0)
						{
							// Example: max 100, count 95 and notice 10 give a remaining life of 5,
							// which is below 10, so the cell turns orange; with count 80 the
							// remaining 20 is not below 10, so it stays green.
							if(((int)(row.LifeMax-row.LifeCount))<((int)row.LifeNotice))
								dataListViewTool.Items[RowCount].SubItems[6].BackColor=System.Drawing.Color.Orange;
							else
								dataListViewTool.Items[RowCount].SubItems[6].BackColor=System.Drawing.Color.SpringGreen;
						}
						else
						{
							dataListViewTool.Items[RowCount].SubItems[6].BackColor=System.Drawing.Color.SpringGreen;
						}
					}
					else
					{
						dataListViewTool.Items[RowCount].SubItems[6].BackColor=System.Drawing.Color.Red;
					}
					// Columns 8 and 9 were written above, so the summary uses the same time or
					// count format as the hidden columns.
					dataListViewTool.Items[RowCount].SubItems[6].Text=dataListViewTool.Items[RowCount].SubItems[8].Text+" / "+
						dataListViewTool.Items[RowCount].SubItems[9].Text;
				}
				else if(row.LifeState==(uint)ToolTable.eLifeSt.NotPerformed)
				{
					dataListViewTool.Items[RowCount].SubItems[6].BackColor=System.Drawing.Color.Empty;
                    dataListViewTool.Items[RowCount].SubItems[6].Text = VelriMex_Language.tool_lifestatus_disabled;

				}

				else if(row.LifeState==(uint)ToolTable.eLifeSt.ToolBreakage)
				{
					dataListViewTool.Items[RowCount].SubItems[6].BackColor=System.Drawing.Color.Red;
                    dataListViewTool.Items[RowCount].SubItems[6].Text = VelriMex_Language.tool_lifestatus_breakage;
				}
				dataListViewTool.Items[RowCount].SubItems[11].Text=row.H_index.ToString();
				dataListViewTool.Items[RowCount].SubItems[12].Text=row.D_index.ToString();
				dataListViewTool.Items[RowCount].SubItems[13].Text=row.G_index.ToString();
				dataListViewTool.Items[RowCount].SubItems[14].Text=row.W_index.ToString();
				dataListViewTool.Items[RowCount].SubItems[15].Text=row.SpindleSpeed.ToString();
				// A comma in the number is replaced by a dot, which the feed-rate validation
				// accepts again.
				dataListViewTool.Items[RowCount].SubItems[16].Text=row.FeedRate.ToString().Replace(",",".");
				dataListViewTool.Items[RowCount].SubItems[1].Text=row.NickName;
				int numbOfUserCol = ToolTable.getNumbUsedUserData();
				if (0 < numbOfUserCol)
				{
					// The user columns follow the constructor's layout: column 17 holds the user
					// bits as binary text, and columns 18 onwards hold UserDouble[0], [1] and so
					// on, capped at 19 values.
					dataListViewTool.Items[RowCount].SubItems[17].Text=ToolGlobal.Bin_ToString((uint)row.UserBit);

					for (int i=0; i<(numbOfUserCol-1) && i<19; i++)
					{
						dataListViewTool.Items[RowCount].SubItems[17+1+i].Text=row.UserDouble[i].ToString().Replace(",",".");
					}
				}
			}
			catch
			{
				VELRETORMessageBox.Show(null,"Overload Exception");
			}
		}

		/// <summary>
		/// Asks for a CSV file and a confirmation, with No as the default button. It then runs the
		/// import in the CSV_ExportImport dialog and logs its result text with the file name as a
		/// controller message.
		/// </summary>
		private void miImport_Command()
		{
			if (od.ShowDialog() == DialogResult.OK)
			{ 
				if (VELRETORMessageBox.Show(this,
					TelmeDor.CommonText.TextImportThisFile+"\r\n"+od.FileName,
					miImport.Text.Replace("!", ""),
					VELRETORMessageBoxButtons.YesNo,VELRETORMessageBoxIcon.Question,VELRETORMessageBoxDefaultButton.Button2)==VELRETORDialogResult.Yes)
				{
					string file = od.FileName;

					bool isOld = false;
					// The second file filter selects the isOld format; any other index keeps the
					// first format.
					if(od.FilterIndex == 1)
						isOld = false;
					else if(od.FilterIndex == 2)
						isOld = true;

					int log = 1;
					CSV_ExportImport dlg;
					
					dlg = new CSV_ExportImport(false, file, isOld);
					dlg.softkeyForm = softkeyForm;
					// Centres the import dialog over this window.
					dlg.Location = new System.Drawing.Point(this.Location.X+(this.Width-dlg.Width)/2,this.Location.Y+(this.Height-dlg.Height)/2);
					dlg.ShowDialog();
				        
				    // The log flag stays 1 here, and the dialog's result text is put in front of
				    // the message.
				    MiriRel.CMessages.SetMsgFromCSharp(0, 9, 124, log, 0, 0, 0, 
				        dlg.GetResultData +" "+miImport.Text.Replace("!", "") + " <- '" + file + "'");
				    dlg.Dispose();
				
				}
			}
		}

					#region Commands for Export-/Import-Menu
		/// <summary>
		/// Asks for a target file and writes the tool table to it as CSV. The log flag drops to 0
		/// when the export returns a negative code, and the attempt is logged as a controller
		/// message either way.
		/// </summary>
		private void miExport_Command()
		{
			if (sd.ShowDialog() == DialogResult.OK)
			{
				string file = sd.FileName;
				// Overwriting an existing file is refused while directory access protection is
				// set; a new file can still be written.
				if(System.IO.File.Exists(file) && AlnoTo.Common.State.NCAccessProtect[NCACCESSPROTECT_DIRECTORY])
				{
					// in export file functions inaccessible AccessPlcGuide DIRECTORY
					TelmeDor.VELRETORMessageBox.Show(this,AlnoTo.Language.AccessPlc+"\r\n"+AlnoTo.Language.AccessPlc00_DIR);
					return;
				}

				bool isOld = false;
				if(sd.FilterIndex == 1)
					isOld = false;
				else if(sd.FilterIndex == 2)
					isOld = true;

				int log = 1;
			    if(ToolGlobal.ToolCSVExport(file, isOld, false) < 0)//false=without ToFile(fileName)
				{
					VELRETORMessageBox.Show(this,VelriMex_Language.warning_export_error);
					log = 0;
				}
		        MiriRel.CMessages.SetMsgFromCSharp(0, 9, 124, log, 0, 0, 0, 
		            miExport.Text.Replace("!", "") + " -> '" + file + "'");
			}
		}
		#endregion
		
		/// <summary>
		/// Opens the single-tool editor for the tool in the current row. It does nothing when no
		/// softkey form is attached, and any exception, for example with no valid current row, is
		/// swallowed.
		/// </summary>
		private void menuItem4_Command()
		{
			try
			{
				if(this.softkeyForm!=null)
				{

					SingleToolEdit form = new SingleToolEdit(Convert.ToInt32(dataListViewTool.Items[dataListViewTool.CurrentRowIndex].Text), this);
					form.ShowDialog();
					form.Dispose();
				}
			}
			catch{}
		}
	}

}
