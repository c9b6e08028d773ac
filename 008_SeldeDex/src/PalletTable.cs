/*
 * Shows the pallet places of a machine in a touch form and lets the operator move, add, edit and
 * delete pallets. The data lives in an in-memory DataTable that both list views share through
 * separate views. OnLoad reads table sizes from PalletLib and PalletCart, builds the columns and
 * fixed rows with InitToolDataTable, binds the views and starts a 500 ms timer. Each tick and each
 * RefreshTable call first runs CheckAndResizeTable to match the row count to the manual-area
 * length, then GetData pulls each row's pallet data from PalletLib into its DataRow. The split
 * view filters rows by key below or above 10000, and the two arrow buttons move pallet ids between
 * a selected place and a manual entry through PalletCart.setPalletCart_RowId.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using System.ComponentModel;

using TelmeDor;
using AlnoTo;
using CalraDor;
using MiriRel;

using PalletLib = AlnoTo.Direct.PalletManagement.PalletTable;
using PalletCart = AlnoTo.Direct.PalletManagement.PalletCart;
using PalletInit = AlnoTo.Direct.PalletManagement.Init;
using PalletTransfer = AlnoTo.Direct.PalletManagement.PalletTable.sPalletTransfer;
using Parameters = AlnoTo.Parameters;
using Channel = AlnoTo.Channel;

namespace SeldeDex {

	/// <summary>
	/// Touch form whose list views, menus and timer all work on the one PalletDataTable. The ColID_
	/// constants index both the DataTable columns and the list view columns, so those two column
	/// sets must be built in the same order.
	/// </summary>
	public class PalletTable : TouchForm {
		public static UInt64 bitsVisibleColumns = 0xFFFFFFFFF;
		public static string[] ColumnWidthArr = new string[Config.NumberOfChannels];
		/// <summary>
		/// Static, so the widths survive after this form instance is closed and are reused by the
		/// next one. Holds entries of the form "Name=width;" that ColWidthsSet writes on close and
		/// ColWidthsGet parses after load. An empty string restores nothing.
		/// </summary>
		public static string ColumnWidthGlobal = "";   //nicht ColumnWidth also Width ausreizen, Breite ist gequantelt


		/// <summary>
		/// Builds the width string from the current left-list column widths and stores it in
		/// ColumnWidthGlobal. Each key is the constant's name with "ColID_" stripped, so it matches
		/// the case labels in ColWidthsGet. For example, the defaults from OnLoad give
		/// "PalletIDText=83;Name=80;RowId=75;State=140;Priority=55;..." followed by PalletIDNumber.
		/// </summary>
		private void ColWidthsSet() {
			try {
				String newArrWidth = "";
				newArrWidth += "ColID_PalletIDText".Replace("ColID_", "") + "=" + dataListViewAll.Columns[ColID_PalletIDText].Width + ";";
				newArrWidth += "ColID_Name".Replace("ColID_", "") + "=" + dataListViewAll.Columns[ColID_Name].Width + ";";
				newArrWidth += "ColID_RowId".Replace("ColID_", "") + "=" + dataListViewAll.Columns[ColID_RowId].Width + ";";
				newArrWidth += "ColID_State".Replace("ColID_", "") + "=" + dataListViewAll.Columns[ColID_State].Width + ";";
				newArrWidth += "ColID_Priority".Replace("ColID_", "") + "=" + dataListViewAll.Columns[ColID_Priority].Width + ";";
				newArrWidth += "ColID_PalletIDNumber".Replace("ColID_", "") + "=" + dataListViewAll.Columns[ColID_PalletIDNumber].Width + ";";
				// UserBit and UserDouble exist only when NumbOfCustomCols is above zero, so the
				// column count is checked before indexing. Without this check the index would be
				// out of range and the catch would drop every entry.
				if (dataListViewAll.Columns.Count > ColID_UserBit) {
					newArrWidth += "ColID_UserBit".Replace("ColID_", "") + "=" + dataListViewAll.Columns[ColID_UserBit].Width + ";";
				}
				if (dataListViewAll.Columns.Count > ColID_UserDouble) {
					newArrWidth += "ColID_UserDouble".Replace("ColID_", "") + "=" + dataListViewAll.Columns[ColID_UserDouble].Width + ";";
				}
				// Assigned only after the whole string is built, so an exception part-way keeps
				// the previous value.
				ColumnWidthGlobal = newArrWidth;
			}
			catch {
			}
		}
		/// <summary>
		/// Restores widths from ColumnWidthGlobal into the left list, then mirrors them onto the
		/// manual list. Entries are split on ';' and then on '='. The empty segment after the final
		/// ';' has only one element and is skipped, as are entries whose width does not parse.
		/// Unknown keys fall to the default case. Any exception abandons the remaining entries.
		/// </summary>
		private void ColWidthsGet() {
			try {
				foreach (string oneColInfo in ColumnWidthGlobal.Split(';')) {
					string[] aItem = oneColInfo.Split('=');
					int aValue = 20;
					if (aItem.Length >= 2 && Int32.TryParse(aItem[1], out aValue)) {
						switch (aItem[0]) {
						case "ActCartridgePotId":
							dataListViewAll.Columns[ColID_ActCartridgePotId].Width = aValue;
							break;
						case "PalletIDText":
							dataListViewAll.Columns[ColID_PalletIDText].Width = aValue;
							break;
						case "Name":
							dataListViewAll.Columns[ColID_Name].Width = aValue;
							break;
						case "RowId":
							dataListViewAll.Columns[ColID_RowId].Width = aValue;
							break;
						case "State":
							dataListViewAll.Columns[ColID_State].Width = aValue;
							break;
						case "Priority":
							dataListViewAll.Columns[ColID_Priority].Width = aValue;
							break;
						case "PalletIDNumber":
							dataListViewAll.Columns[ColID_PalletIDNumber].Width = aValue;
							break;
						case "UserBit":
							// The string may come from a session where user-data columns existed,
							// so the column is checked before it is written.
							if (dataListViewAll.Columns.Count > ColID_UserBit) {
								dataListViewAll.Columns[ColID_UserBit].Width = aValue;
							}
							break;
						default:
							break;
						}
					}
				}
				// The manual list has the same column layout as the left list. Copying index by
				// index, up to the shorter count, keeps the two lists visually aligned.
				for (int ix = 0; ix < dataListViewAll.Columns.Count && ix < dataListViewManual.Columns.Count; ix++) {
					dataListViewManual.Columns[ix].Width = dataListViewAll.Columns[ix].Width;
				}
			} catch (Exception) {
			}
		}

		/// <summary>
		/// Marker prefixed to the header text of the sorted column. The click handlers strip it
		/// from every header before building a Sort expression, because header text doubles as the
		/// DataTable column name.
		/// </summary>
		private readonly string SortSign = '▲'.ToString();
		/// <summary>
		/// Column last sorted in the left list, or -1 when unsorted. When the pallet id text column
		/// is clicked it keeps ColID_PalletIDText, not the remapped number column.
		/// ManualListViewShow passes it to the manual click handler, which performs the same remap
		/// itself.
		/// </summary>
		private int SortedColID = -1;

		/// <summary>
		/// Sets form flags, localized texts, file dialogs, an optional font and the arrow buttons.
		/// Table-dependent setup waits for OnLoad, where the library sizes are read. The arrow
		/// buttons and the add, edit and delete items start disabled until a selection change in
		/// dataListViewMan_CurrentCellChanged enables them.
		/// </summary>
		public PalletTable()
			: base() {
			FormClass = FormClassEnum.TOOL_CARTRIDGE_MANAGEMENT;

			ChannelIndex = 0;
			InitializeComponent();

			captionBar.MoveBtnVisible = true;

			SeldeDex_Language.Culture = TelmeDor.Language.Culture;
			Caption = SeldeDex_Language.palletTable_window_title;
			Text = Caption;

			SetMultiChannel = false;
			MultiChannel = false;
			AutoDrawCaption = false;
			CloseReally = true;
			ServiceWindow = true;
			SendShowKeyboardVisible = true;

			miExport.Text = SeldeDex_Language.manage_miExport;
			miImport.Text = SeldeDex_Language.manage_miImport;

			miMoveToolView.Text = SeldeDex_Language.pallet_miMovePallet;

			miEditData.Text = SeldeDex_Language.manage_miEditSingle;

			miAddNewPallet.Text = SeldeDex_Language.pallet_miAddPallet;
			miDeletePallet.Text = SeldeDex_Language.pallet_miDeletePallet;

			od = new FileDialogOpenNew(this);
			sd = new FileDialogSaveNew(this);
			// Filter index 1 is the semicolon CSV and index 2 is the comma CSV. miImport_Command
			// and miExport_Command turn index 2 into isCommaTrue.
			sd.Filter = od.Filter = SeldeDex_Language.file_csv_semicolon + " (*.csv)|*.csv|" +
										SeldeDex_Language.file_csv_comma + " (*.csv)|*.csv";
			sd.FilterIndex = od.FilterIndex = 1;

			menuOprColSHName.Text = "Name on/off";
			menuOprColSHToolRowId.Text = "RowId on/off";
			menuOprColSHHDGWValue.Enabled = false;
			menuOprColSHUserData.Text = "UserData on/off";



			// Looks for an installed font family whose name matches the literal; if several match,
			// the last one is kept. When none matches, the controls keep their default font. The
			// family and the font are released in DisposeAll.
			System.Drawing.Text.InstalledFontCollection fc = new System.Drawing.Text.InstalledFontCollection();
			System.Drawing.FontFamily[] ff = fc.Families;
			for (int i = 0; i < ff.Length; i++) {
				if (ff[i].Name == "Open Sans") {
					VELRETORFontFamily = ff[i];
				}
			}
			if (VELRETORFontFamily != null) {
				VELRETORFont = new System.Drawing.Font(VELRETORFontFamily, 10.5F, FontStyle.Regular);
				dataListViewAll.Font = VELRETORFont;
				dataListViewManual.Font = VELRETORFont;
				BtnCartToManual.Font = VELRETORFont;
				BtnManualToCart.Font = VELRETORFont;
				ClientPanel.Font = VELRETORFont;
			}

			BtnCartToManual.Name = "BtnCartToManual";
			BtnManualToCart.Name = "ManualToCart";
			// The buttons are wired here but only placed in ClientPanel while the split view is
			// shown, in ManualListViewShow.
			BtnCartToManual.Click += new EventHandler(BtnCartToManual_Click);
			BtnManualToCart.Click += new EventHandler(BtnManualToCart_Click);

			BtnManualToCart.Enabled = false;
			BtnCartToManual.Enabled = false;
			miAddNewPallet.Enabled = false;
			miEditData.Enabled = false;
			miDeletePallet.Enabled = false;
		}

		/// <summary>
		/// Returns false at the first used channel whose Edit flag is not 1. It returns true when
		/// every used channel is in edit mode or when no channel is used. For example, with
		/// channels 0 and 1 used, ch0 Edit=1 and ch1 Edit=0, the result is false. The timer uses
		/// this to enable the move-view item and to force the split view closed.
		/// </summary>
		private bool IsEditMode() {
			if (Parameters.Params.NumbOfUsedChannels > 0) {
				for (int iChIndex = 0; iChIndex < Config.NumberOfChannels; iChIndex++) {
					if (Parameters.Params.Channel[iChIndex].Used == true &&
						Channel.State.ChMemState[iChIndex].Edit != 1) {
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// A channel index change triggers a full table refresh.
		/// </summary>
		private void SimpleToolTable_EventSetChIndexChange(int iChIndex) {
			RefreshTable();
		}

		/// <summary>
		/// Puts the selected manual pallet id into the selected place of the left list. If the
		/// place already holds an id, it is cleared to 0 first, and the new id is written only when
		/// that clear returns 0. If the write fails, the old id is written back and an error is
		/// shown. A -6 from the clear step shows the table-full message. Parse failures fall into
		/// the outer catch and silently abort.
		/// </summary>
		private void BtnManualToCart_Click(object sender, EventArgs e) {
			if (dataListViewManual.Visible == true && dataListViewAll.CurrentRowIndex >= 0 && dataListViewManual.CurrentRowIndex >= 0) {
				try {
					int typeToPut = Convert.ToInt32(dataListViewManual.Items[dataListViewManual.CurrentRowIndex].SubItems[ColID_RowId].Text);
					int typeToRemove = 0; // existierender toolid an dieser ablage
					// Inner try: an empty or unparsable RowId in the left list leaves typeToRemove
					// at 0, which skips both the clear and the restore.
					try {
						typeToRemove = Convert.ToInt32(dataListViewAll.Items[dataListViewAll.CurrentRowIndex].SubItems[ColID_RowId].Text);  //aus linker Liste
					} catch {
					}
					// Only a positive id is placed. GetData writes -1 into RowId for entries
					// without a pallet, so such manual rows are rejected here.
					if (typeToPut > 0 && typeToPut < Int32.MaxValue) {
						int aCartID = Convert.ToInt32(dataListViewAll.Items[dataListViewAll.CurrentRowIndex].SubItems[ColID_CartridgeID].Text);
						int aPlaceID = Convert.ToInt32(dataListViewAll.Items[dataListViewAll.CurrentRowIndex].SubItems[ColID_PlaceID].Text);
						int returnValue = 0;
						// Clears only an occupied place. For an empty place returnValue stays 0
						// and the put goes ahead directly.
						if (typeToRemove > 0 && typeToRemove < Int32.MaxValue) {
							returnValue = PalletCart.setPalletCart_RowId(aCartID, aPlaceID, 0, true);
						}
						if (returnValue == 0) {
							returnValue = PalletCart.setPalletCart_RowId(aCartID, aPlaceID, typeToPut, true);
							if (returnValue < 0) {
								if (typeToRemove > 0 && typeToRemove < Int32.MaxValue) {
									PalletCart.setPalletCart_RowId(aCartID, aPlaceID, typeToRemove, true);
								}
								VELRETORMessageBox.Show(this, SeldeDex_Language.data_sendingerror, SeldeDex_Language.pallet_miAddPallet);
							}
							// Clears the manual selection before the refresh. It is set again
							// below only if the displaced id is found, otherwise it stays -1.
							dataListViewManual.CurrentRowIndex = -1;
							RefreshTable();
							// Searches the refreshed manual list for the id just displaced from
							// the place and, if found, selects it and scrolls to it.
							for (int ip = 0; ip < dataListViewManual.Items.Count; ip++) {
								string tmpIDStr = dataListViewManual.Items[ip].SubItems[ColID_RowId].Text;
								int tmpTyp = 0;
								if (Int32.TryParse(tmpIDStr, out tmpTyp)) {
									if (tmpTyp == typeToRemove) {
										dataListViewManual.CurrentRowIndex = ip;
										dataListViewManual.ScrollAuto(ip, false);
										dataListViewManual.InvalidateScrollbar(true);
										break;
									}
								}
							}
						} else if (returnValue == -6) {
							VELRETORMessageBox.Show(this, SeldeDex_Language.pallet_msg_PalletTableFull1 + "\r\n" + SeldeDex_Language.pallet_msg_PalletTableFull2, SeldeDex_Language.pallet_miAddPallet);
						}
					}
					// Recomputes both arrow buttons, since the selected place and the manual entry
					// may now be occupied differently.
					BtnCartToManualEnabledRefresh();
					BtnManualToCartEnabledRefresh();
				} catch {
				}
			}
		}
		/// <summary>
		/// Takes the pallet off the selected place by writing id 0 through setPalletCart_RowId. A
		/// negative result returns without refreshing; only -6 gets a message. After a successful
		/// clear, the removed id is searched for in the refreshed manual list and selected there if
		/// found.
		/// </summary>
		private void BtnCartToManual_Click(object sender, EventArgs e) {
			if (dataListViewManual.Visible == true && dataListViewAll.CurrentRowIndex >= 0) {
				try {
					int rowId = Convert.ToInt32(dataListViewAll.Items[dataListViewAll.CurrentRowIndex].SubItems[ColID_RowId].Text);  //aus linker Liste
					if (rowId > 0 && rowId < Int32.MaxValue) {
						int aCartID = Convert.ToInt32(dataListViewAll.Items[dataListViewAll.CurrentRowIndex].SubItems[ColID_CartridgeID].Text);
						int aPlaceID = Convert.ToInt32(dataListViewAll.Items[dataListViewAll.CurrentRowIndex].SubItems[ColID_PlaceID].Text);
						int returnValue = PalletCart.setPalletCart_RowId(aCartID, aPlaceID, 0, true);    //remove
						if (returnValue < 0) {
							if (returnValue == -6) {
								VELRETORMessageBox.Show(this, SeldeDex_Language.pallet_msg_PalletTableFull1 + "\r\n" + SeldeDex_Language.pallet_msg_PalletTableFull2, SeldeDex_Language.pallet_miAddPallet);
							}
							return;
						}

						RefreshTable();
						for (int ip = 0; ip < dataListViewManual.Items.Count; ip++) {
							string tmpIDStr = dataListViewManual.Items[ip].SubItems[ColID_RowId].Text;
							int tmpTyp = 0;
							if (Int32.TryParse(tmpIDStr, out tmpTyp)) {
								if (tmpTyp == rowId) {
									dataListViewManual.CurrentRowIndex = ip;
									dataListViewManual.ScrollAuto(ip, false);
									dataListViewManual.InvalidateScrollbar(true);
									break;
								}
							}
						}
					}
					BtnCartToManualEnabledRefresh();
					BtnManualToCartEnabledRefresh();
				} catch {
				}
			}
		}


		/// <summary>
		/// Column indexes shared by PalletDataTable and both list views. They match the add order
		/// in InitToolDataTable: three strings (0..2), RowId int (3), State string (4), Priority
		/// int (5), executed-programs string (6), current program (7), PalletIDNumber int (8),
		/// CartTblIdx (9), CartridgeID (10), PlaceID (11), NullEmptyCheck (12), StateColor (13),
		/// then up to four user columns (14..17).
		/// </summary>
		private const int ColID_ActCartridgePotId = 0;
		private const int ColID_PalletIDText = 1;
		private const int ColID_Name = 2;
		private const int ColID_RowId = 3;
		private const int ColID_State = 4;
		private const int ColID_Priority = 5;
		private const int ColID_NoOfExecutedPrograms = 6;
		private const int ColID_CurrentProgram = 7;
		private const int ColID_PalletIDNumber = 8;
		private const int ColID_CartridgeIdxKey = 9;
		private const int ColID_CartridgeID = 10;
		private const int ColID_PlaceID = 11;
		private const int ColID_NullEmptyCheckForSort = 12;
		private const int ColID_StateColor = 13;
		private const int ColID_UserBit = 14;
		private const int ColID_UserDouble = 15;
		private const int NumbOf_BaseColumns = 7;

		/// <summary>
		/// Clears every sort marker, then sorts the manual view by NullEmptyCheck ascending and
		/// then by the clicked column. Occupied rows (key 0) therefore come before empty ones
		/// (Int32.MaxValue). Column 0, -1 or an out-of-range index clears the sort. Like the
		/// left-list handler, it sorts the pallet id text column by the integer PalletIDNumber, so
		/// id 9 comes before id 10 instead of "10" before "9".
		/// </summary>
		private void DataListViewManual_EventClickOnColumn(object sender, int changedcol) {
			try {
				for (int ii = 0; ii < dataListViewManual.Columns.Count; ii++) {
					if (dataListViewManual.Columns[ii].Text.Contains(SortSign)) {
						dataListViewManual.Columns[ii].Text = dataListViewManual.Columns[ii].Text.Replace(SortSign, "");
					}
				}
				if (changedcol > 0 && changedcol < dataListViewManual.Columns.Count) {
					if (ColID_PalletIDText == changedcol) {
						changedcol = ColID_PalletIDNumber;
						dataListViewManual.Columns[ColID_PalletIDText].Text = SortSign + dataListViewManual.Columns[ColID_PalletIDText].Text;
					}
					// The header texts are used as column names in the Sort expression. This works
					// only because the markers were stripped above and OnLoad copied the DataTable
					// column names into the headers.
					ManualPalletDataSource.Sort = dataListViewManual.Columns[ColID_NullEmptyCheckForSort].Text + " ASC, " + dataListViewManual.Columns[changedcol].Text + " ASC";
					// The marker is added after the expression is built. When the id text column
					// was clicked, the hidden number column also receives the marker here.
					dataListViewManual.Columns[changedcol].Text = SortSign + dataListViewManual.Columns[changedcol].Text;
				} else {
					ManualPalletDataSource.Sort = null;
				}
				RefreshTable();
			}
			catch {
			}
		}

		/// <summary>
		/// Subscribed in OnLoad to PalletDataSource.DataError. Its empty body leaves binding errors
		/// without any reaction.
		/// </summary>
		private void ToolDataSource_DataError(object sender, BindingManagerDataErrorEventArgs e) {
		}

		/// <summary>
		/// Same sort logic as the manual handler, but for PalletDataSource, and it also records
		/// SortedColID for use by ManualListViewShow. OnLoad calls it with -1 to start unsorted
		/// with no markers.
		/// </summary>
		private void DataListViewAll_EventClickOnColumn(object sender, int changedcol) {
			try {
				for (int ii = 0; ii < dataListViewAll.Columns.Count; ii++) {
					if (dataListViewAll.Columns[ii].Text.Contains(SortSign)) {
						dataListViewAll.Columns[ii].Text = dataListViewAll.Columns[ii].Text.Replace(SortSign, "");
					}
				}
				if (changedcol > 0 && changedcol < dataListViewAll.Columns.Count) {
					if (ColID_PalletIDText == changedcol) {
						changedcol = ColID_PalletIDNumber;
						dataListViewAll.Columns[ColID_PalletIDText].Text = SortSign + dataListViewAll.Columns[ColID_PalletIDText].Text;
						SortedColID = ColID_PalletIDText;
					} else {
						SortedColID = changedcol;
					}
					PalletDataSource.Sort = dataListViewAll.Columns[ColID_NullEmptyCheckForSort].Text + " ASC, " + dataListViewAll.Columns[changedcol].Text + " ASC";
					dataListViewAll.Columns[changedcol].Text = SortSign + dataListViewAll.Columns[changedcol].Text;
				} else {
					PalletDataSource.Sort = null;
					SortedColID = -1;
				}
				RefreshTable();
			}
			catch {
			}
		}

		/// <summary>
		/// Darf die working place geändert werden (NullCell, Start, AT407, ...).
		/// </summary>
		/// <returns>false wenn eine Änderung/Move gefährlich wäre</returns>
		private bool IsWorkingPlaceEditable() {
			// Scans every ChMemState entry, not only used channels as IsEditMode does. It returns
			// false as soon as any channel has a nonzero Start, Stop or INTD. The double-click and
			// edit commands use it to block changes on cartridge 10 rows.
			for (int ii = 0; ii < Channel.State.ChMemState.Length; ii++) {
				if (Channel.State.ChMemState[ii].Start != 0 ||
					Channel.State.ChMemState[ii].Stop != 0 ||
					Channel.State.ChMemState[ii].INTD != 0) {
					return false;
				}
			}
			return true;
		}



		/// <summary>
		/// Created in the constructor only when the font family is found; both are disposed in
		/// DisposeAll.
		/// </summary>
		Font VELRETORFont;
		FontFamily VELRETORFontFamily;
		/// <summary>
		/// Upper bound in GetData for showing the pallet id text; set from getPalletTableLength in
		/// OnLoad.
		/// </summary>
		int NumbOfMaxPallets;
		/// <summary>
		/// Number of user-data columns reported by the library. 0 means none and 1 means only the
		/// UserBit column. 2 to 4 add UserDouble columns, and larger counts are capped at three
		/// UserDouble columns by the i &lt; 3 loops.
		/// </summary>
		int NumbOfCustomCols;
		/// <summary>
		/// Number of non-manual rows expected in the table. CheckAndResizeTable uses it both in the
		/// target row count and as the floor when trimming rows.
		/// </summary>
		int CartTableLength;
		int SpindSbyLength;

		/// <summary>
		/// Single row store behind both list views. GetData writes through either view into the
		/// same DataRow objects.
		/// </summary>
		DataTable PalletDataTable = new DataTable(PalletDataName);
		private static readonly string PalletDataName = "PalletTable";
		/// <summary>
		/// Wraps the table's DefaultView. Its Filter and Sort affect only dataListViewAll.
		/// </summary>
		BindingSource PalletDataSource = new BindingSource();

		/// <summary>
		/// Adds the columns in the ColID order, then adds fixed rows in this order: cartridge 10
		/// place 1, the optional cartridge 11 and 21 rows, the cartridge 1 places and finally the
		/// manual (cartridge 9) rows. CartTblIdx is unique, so adding two rows with the same key
		/// throws. The row order matters because CheckAndResizeTable appends and removes rows only
		/// at the end, which it expects to be manual rows.
		/// </summary>
		void InitToolDataTable() {
			for (int i = 0; i < 3; i++) {
				PalletDataTable.Columns.Add(new DataColumn("", typeof(string)));
			}
			PalletDataTable.Columns.Add(SeldeDex_Language.pallet_row_id, typeof(int));		//ID               
			PalletDataTable.Columns.Add(new DataColumn("", typeof(string)));
			PalletDataTable.Columns.Add(SeldeDex_Language.pallet_col_Priority, typeof(int));
			PalletDataTable.Columns.Add(SeldeDex_Language.pallet_col_ExecPrg, typeof(string));  //Count
			PalletDataTable.Columns.Add("CurrentProgram", typeof(string));

			// Renames the fixed columns to localized captions. These names later become header
			// texts and Sort expression column names.
			PalletDataTable.Columns[1].ColumnName = SeldeDex_Language.pallet_ID;
			PalletDataTable.Columns[0].ColumnName = SeldeDex_Language.cartridge_cartridge;
			PalletDataTable.Columns[ColID_State].ColumnName = SeldeDex_Language.pallet_state;
			PalletDataTable.Columns[ColID_Priority].ColumnName = SeldeDex_Language.pallet_Priority;
			PalletDataTable.Columns[ColID_CurrentProgram].ColumnName = SeldeDex_Language.pallet_ActProgram;
			PalletDataTable.Columns[2].ColumnName = SeldeDex_Language.pallet_name;

			PalletDataTable.Columns.Add("PalletIDNumberBin", typeof(int));

			DataColumn[] keys = new DataColumn[1];
			DataColumn column = new DataColumn("CartTblIdx", typeof(int));
			column.Unique = true;
			keys[0] = column;
			PalletDataTable.Columns.Add(column);
			PalletDataTable.Columns.Add("CartridgeID", typeof(int));
			PalletDataTable.Columns.Add("PlaceID", typeof(int));

			PalletDataTable.Columns.Add("NullEmptyCheck", typeof(int));
			PalletDataTable.Columns.Add("StateColor", typeof(Color));

			// Example: with NumbOfCustomCols = 3 this adds column 14 "<userdata> 1" and columns 15
			// and 16 "<userdata> 2" and "<userdata> 3". Each name is replaced by the matching
			// non-empty UserDataNames entry. A configured name must differ from the other column
			// names, since DataTable rejects duplicate column names.
			int numbOfCols = NumbOfCustomCols;
			if (0 < numbOfCols) {
				PalletDataTable.Columns.Add(new DataColumn(SeldeDex_Language.pallet_userdata + " 1", typeof(string)));
				if (PalletGlobal.UserDataNames[0] != null && PalletGlobal.UserDataNames[0] != "") {
					PalletDataTable.Columns[ColID_UserBit].ColumnName = PalletGlobal.UserDataNames[0];
				}
				numbOfCols--;
				for (int i = 0; i < numbOfCols && i < 3; i++) {
					PalletDataTable.Columns.Add(new DataColumn(SeldeDex_Language.pallet_userdata + " " + (i + 2), typeof(string)));
					if (PalletGlobal.UserDataNames[i + 1] != null && PalletGlobal.UserDataNames[i + 1] != "") {
						PalletDataTable.Columns[ColID_UserDouble + i].ColumnName = PalletGlobal.UserDataNames[i + 1];
					}
				}
			}

			// Length of the manual area (cartridge 9). The manual loop below starts at 1, so it
			// adds one row fewer than this value.
			int cartidxlen = PalletCart.getCartridgeLength(9);
			{   //{machine} immer mit drin
				DataRow dr = PalletDataTable.NewRow();
				object[] row = dr.ItemArray;
				// Non-manual rows get "" in string columns and -1 in int columns. The Color column
				// stays DBNull, which RefreshColor treats as Color.Empty.
				for (int i = 0; i < row.Length; i++) {
					if (PalletDataTable.Columns[i].DataType == typeof(string)) {
						row[i] = "";
					}
				}
				for (int i = 0; i < row.Length; i++) {
					if (PalletDataTable.Columns[i].DataType == typeof(int)) {
						row[i] = -1;
					}
				}
				// Key 1001 is below 10000, so the split-view filter keeps this row in the left
				// list.
				row[ColID_CartridgeIdxKey] = 1001;
				row[ColID_CartridgeID] = 10;
				row[ColID_PlaceID] = 1;
				dr.ItemArray = row;
				PalletDataTable.Rows.Add(dr);
			}
			int workMountLength = PalletCart.getWorkMountLength();
			// Rows for cartridges 11 and 21 are added only when there are at least two work mounts
			// and getPallet_AllData succeeds for place 1 of that cartridge. Their keys are 1101
			// and 2101.
			if (workMountLength >= 2) {{
					PalletTransfer act_single = new PalletTransfer();
					if (PalletLib.getPallet_AllData(11, 1, ref act_single) >= 0) {
						DataRow dr = PalletDataTable.NewRow();
						object[] row = dr.ItemArray;
						for (int i = 0; i < row.Length; i++) {
							if (PalletDataTable.Columns[i].DataType == typeof(string)) {
								row[i] = "";
							}
						}
						for (int i = 0; i < row.Length; i++) {
							if (PalletDataTable.Columns[i].DataType == typeof(int)) {
								row[i] = -1;
							}
						}
						row[ColID_CartridgeID] = 11;
						row[ColID_PlaceID] = 1;
						row[ColID_CartridgeIdxKey] = 1101;
						dr.ItemArray = row;
						PalletDataTable.Rows.Add(dr);
					}
				}
				{
					PalletTransfer act_single = new PalletTransfer();
					if (PalletLib.getPallet_AllData(21, 1, ref act_single) >= 0) {
						DataRow dr = PalletDataTable.NewRow();
						object[] row = dr.ItemArray;
						for (int i = 0; i < row.Length; i++) {
							if (PalletDataTable.Columns[i].DataType == typeof(string)) {
								row[i] = "";
							}
						}
						for (int i = 0; i < row.Length; i++) {
							if (PalletDataTable.Columns[i].DataType == typeof(int)) {
								row[i] = -1;
							}
						}
						row[ColID_CartridgeID] = 21;
						row[ColID_PlaceID] = 1;
						row[ColID_CartridgeIdxKey] = 2101;
						dr.ItemArray = row;
						PalletDataTable.Rows.Add(dr);
					}
				}
			}
			// Cartridge 1 places get keys starting at machcartIdx + 1. For example, a length of 4
			// gives keys 2..5 with PlaceIDs 1..4. The keys stay clear of 1001, 1101 and 2101 only
			// while the length is below 1000.
			int machcartIdx = 1;
			{
				int i = PalletCart.getCartridgeLength(1);
				for (int ip = 0; ip < i; ip++) {
					DataRow dr = PalletDataTable.NewRow();
					object[] row = dr.ItemArray;
					for (int i0 = 0; i0 < row.Length; i0++) {
						if (PalletDataTable.Columns[i0].DataType == typeof(string)) {
							row[i0] = "";
						}
					}
					for (int i0 = 0; i0 < row.Length; i0++) {
						if (PalletDataTable.Columns[i0].DataType == typeof(int)) {
							row[i0] = -1;
						}
					}
					row[ColID_CartridgeIdxKey] = machcartIdx + 1 + ip;
					row[ColID_CartridgeID] = 1;
					row[ColID_PlaceID] = ip + 1;
					dr.ItemArray = row;
					PalletDataTable.Rows.Add(dr);
				}
			}
			// Manual rows are keyed i + 10000 starting at 10001, so every one of them passes the
			// "CartTblIdx > 10000" filter. For example, cartidxlen 5 gives keys 10001..10004 with
			// places 1..4. Their other columns stay DBNull until GetData fills them.
			for (int i = 1; i < cartidxlen; i++) {
				DataRow dr = PalletDataTable.NewRow();
				object[] row = dr.ItemArray;
				row[ColID_CartridgeIdxKey] = i + 10000;  //{manual} eindeutig kennezeichnen
				row[ColID_CartridgeID] = 9; //manual
				row[ColID_PlaceID] = i;
				dr.ItemArray = row;
				PalletDataTable.Rows.Add(dr);
			}
		}

		/// <summary>
		/// Replaced in OnLoad by a BindingSource over a separate DataView, so its Filter and Sort
		/// stay independent of PalletDataSource.
		/// </summary>
		BindingSource ManualPalletDataSource = new BindingSource();
		/// <summary>
		/// The Delete key on the left list runs the delete command, which applies its own access
		/// and selection checks.
		/// </summary>
		private void DataListViewMan_KeyDown(object sender, KeyEventArgs e) {
			if (e.KeyCode == Keys.Delete) {
				miDeletePallet_Command();
			}
		}

		/// <summary>
		/// Left-list selection handler; it is also called directly from miMoveToolView_Command with
		/// a null sender. Add is allowed only on manual rows (cartridge 9), and delete only on
		/// manual rows whose RowId is above 0. In the split view, edit follows the delete state and
		/// add is turned off. In the single view, edit is allowed whenever the selected row holds a
		/// pallet.
		/// </summary>
		private void dataListViewMan_CurrentCellChanged(object sender, EventArgs e) {
			BtnManualToCartEnabledRefresh();
			BtnCartToManualEnabledRefresh();

			bool isPalletSet = false; // Tablet/Pallet Is Occupated
			if (dataListViewAll.CurrentRowIndex >= 0) {
				int toolDataId = Convert.ToInt32(dataListViewAll.Items[dataListViewAll.CurrentRowIndex].SubItems[ColID_RowId].Text);
				isPalletSet = toolDataId > 0;
				int aCartID = Convert.ToInt32(dataListViewAll.Items[dataListViewAll.CurrentRowIndex].SubItems[ColID_CartridgeID].Text);
				miAddNewPallet.Enabled = (aCartID == 9);    //wird verschoben im manualview, btnm2c
				miDeletePallet.Enabled = (aCartID == 9 && toolDataId > 0);
			} else {
				isPalletSet = false;
				miDeletePallet.Enabled = false;
			}

			if (dataListViewManual.Visible == true) {
				miEditData.Enabled = miDeletePallet.Enabled;  //geht im magazin-machine-view nicht mehr
				miAddNewPallet.Enabled = false;
			} else {
				miEditData.Enabled = isPalletSet;    //immer möglich anschauen
			}
			// The softkey labels mirror the menu enable states, so they are redrawn after the
			// changes above.
			if (softkeyForm != null && Activ) softkeyForm.softkey.ChangeText();
		}

		/// <summary>
		/// Enables the cart-to-manual button only in the split view. It requires the selected row's
		/// pallet id text to be non-empty and not to start with '-' or '+'. GetData writes "" for
		/// places without a pallet, so an empty place disables the button. In the single view the
		/// button state is left unchanged.
		/// </summary>
		void BtnCartToManualEnabledRefresh() {
			bool isPalletSet = false; // Tablet/Pallet Is Occupated
			if (dataListViewAll.CurrentRowIndex >= 0) {
				String textpallet = dataListViewAll.Items[dataListViewAll.CurrentRowIndex].SubItems[ColID_PalletIDText].Text;
				isPalletSet = textpallet != "" && !textpallet.StartsWith("-") && !textpallet.StartsWith("+");
			} else {
				isPalletSet = false;
			}
			if (dataListViewManual.Visible == true) {
				BtnCartToManual.Enabled = isPalletSet;
			}
		}
		/// <summary>
		/// Starts disabled and is enabled only when both lists have a selection and the manual
		/// RowId parses. The left row's cartridge, place and PalletIDNumber must also parse, and
		/// CheckPalletPlace must accept the place.
		/// </summary>
		void BtnManualToCartEnabledRefresh() {
			BtnManualToCart.Enabled = false;
			if (dataListViewManual.CurrentRowIndex >= 0 && dataListViewAll.CurrentRowIndex >= 0) {
				int nextPalletId = 0;
				if (Int32.TryParse(dataListViewManual.Items[dataListViewManual.CurrentRowIndex].SubItems[ColID_RowId].Text, out nextPalletId)) {
					int aCartID = -1;
					int aPlaceID = -1;
					int aPalletID = -1;
					if (Int32.TryParse(dataListViewAll.Items[dataListViewAll.CurrentRowIndex].SubItems[ColID_CartridgeID].Text, out aCartID) &&
						Int32.TryParse(dataListViewAll.Items[dataListViewAll.CurrentRowIndex].SubItems[ColID_PlaceID].Text, out aPlaceID) &&
						Int32.TryParse(dataListViewAll.Items[dataListViewAll.CurrentRowIndex].SubItems[ColID_PalletIDNumber].Text, out aPalletID)) {
						BtnManualToCart.Enabled = CheckPalletPlace(aCartID, aPlaceID, aPalletID);
					}
				}
			}
		}

		/// <summary>
		/// Manual-list selection affects only the manual-to-cart button and the softkey labels.
		/// </summary>
		private void DataListViewManual_CurrentCellChanged(object sender, EventArgs e) {
			BtnManualToCartEnabledRefresh();
			if (softkeyForm != null && Activ) softkeyForm.softkey.ChangeText();
		}

		/// <summary>
		/// Acts only on rows whose RowId is above 0, and on cartridge 10 only while
		/// IsWorkingPlaceEditable holds. On the State column it just refocuses the form. On the
		/// program columns it opens the program edit dialog modally unless the access-protection
		/// flag is set. Other columns do nothing. Any exception is swallowed.
		/// </summary>
		private void dataListViewMan_DoubleClick(object sender, EventArgs e) {
			try {
				int col = dataListViewAll.CurrentColIndex;
				int row = dataListViewAll.CurrentRowIndex;   // row ist hier index ohne sortierung
				int ToolDataId = -1;
				int cartid = -1;
				int placeid = -1;
				if (row >= 0) {
					ToolDataId = Convert.ToInt32(Convert.ToInt32(dataListViewAll.Items[row].SubItems[ColID_RowId].Text));
					cartid = Convert.ToInt32(Convert.ToInt32(dataListViewAll.Items[row].SubItems[ColID_CartridgeID].Text));
					placeid = Convert.ToInt32(Convert.ToInt32(dataListViewAll.Items[row].SubItems[ColID_PlaceID].Text));
				}
				if (ToolDataId <= 0) {
					return;
				}
				if (cartid == 10 && !IsWorkingPlaceEditable()) {
					return;
				}
				switch (col) {
				case ColID_State:
					Focus();
					break;
				case ColID_CurrentProgram:    // Current Program
				case ColID_NoOfExecutedPrograms:
					// Same access-protection flag as in the validating, edit, add and delete
					// paths; when it is set, a message is shown instead of the dialog.
					if (AlnoTo.Common.State.NCAccessProtect[ColID_StateColor] == true) {
						VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc13_PTTAB);
					} else {
						SingleEditPanels.SingleEditForm myPanels =
							new SingleEditPanels.SingleEditForm(cartid, placeid, this, typeof(SingleEditPanels.EditPanelProgram)) {
								CancelVisible = false
							};
						myPanels.ShowDialog();
						myPanels.Dispose();
						Focus();
					}
					break;
				}
			}
			catch {
			}
		}

		/// <summary>
		/// Cartridge ids above 9 (the 10, 11 and 21 rows) are accepted unconditionally. Any other
		/// place is accepted only if its cart table row id is above 0 and the row's PalletIDNumber
		/// is 0. For example, cartridge 1 place 3 with cart row id 5 and PalletIDNumber 0 gives
		/// true, and the same place with PalletIDNumber 7 gives false.
		/// </summary>
		bool CheckPalletPlace(int iCartID, int iPlaceID, int iPalletID) {
			if (9 < iCartID) {
				return true;
			} else if (PalletCart.getPalletCart_RowId(iCartID, iPlaceID) > 0 && iPalletID == 0) {
				return true;
			} else {
				return false;
			}
		}

		/// <summary>
		/// Runs every 500 ms. Losing edit mode unchecks the move-view item and hides the split
		/// view. The item's Enabled flag and the softkey labels are touched only when the state
		/// actually changes. Then the row count is adjusted and only the visible rows of each list
		/// are refreshed, bounded by both the item count and the source count. Nothing is refreshed
		/// while CartTableLength is 0 or less.
		/// </summary>
		private void SimpleToolTable_TimerTick(object sender, EventArgs e) {
			bool isEditMode = IsEditMode();
			if (!isEditMode && miMoveToolView.Checked) {
				miMoveToolView.Checked = false;
				miMoveToolView_Command();
			}
			if (miMoveToolView.Enabled != isEditMode) {
				miMoveToolView.Enabled = isEditMode;
				if (softkeyForm != null && Activ) softkeyForm.softkey.ChangeText();
			}
			CheckAndResizeTable();
			if (0 < CartTableLength)   //Start mit "cartridges", dann undefined, magazine and machine, manual.
			{
				for (int i = dataListViewAll.VisibleItemsMin; i < dataListViewAll.VisibleItemsMax && i < dataListViewAll.Items.Count; i++) {
					if (PalletDataSource.Count <= i) {
						break;
					}
					GetData((DataRowView)PalletDataSource[i], dataListViewAll.Items[i]);
				}
				if (dataListViewManual.Visible == true) {
					for (int i = dataListViewManual.VisibleItemsMin; i < dataListViewManual.VisibleItemsMax && i < dataListViewManual.Items.Count; i++) {
						if (ManualPalletDataSource.Count <= i) {
							break;
						}
						GetData((DataRowView)ManualPalletDataSource[i], dataListViewManual.Items[i]);
					}
				}
				// ResetBindings(true) makes the binding pick up the ItemArray writes made by
				// GetData before both lists are invalidated.
				PalletDataSource.ResetBindings(true);
				dataListViewAll.InvalidateData();
				dataListViewManual.InvalidateData();
			}
		}

		/// <summary>
		/// Target row count = CartTableLength + manual length + 1. For example, 6 + 5 + 1 = 12.
		/// Nothing changes while the table is empty or already has that count. Rows are added or
		/// removed only at the end of DataTable.Rows, which keeps insertion order regardless of any
		/// view sort.
		/// </summary>
		private void CheckAndResizeTable() {
			int updatecartidxlenp1 = PalletCart.getCartridgeLength(9);
			updatecartidxlenp1++;
			int checkTableLen = CartTableLength + updatecartidxlenp1;
			if (PalletDataTable.Rows.Count != checkTableLen && PalletDataTable.Rows.Count > 0) {
				if (PalletDataTable.Rows.Count < checkTableLen) {
					int countToAdd = checkTableLen - PalletDataTable.Rows.Count;
					// New keys continue from the last row's key, or start at 10001 when the last
					// key is lower. For example, a last key of 10004 with 2 rows missing adds keys
					// 10005 and 10006 with PlaceIDs 5 and 6. Continuing from the largest key keeps
					// CartTblIdx unique.
					int lastValueByte = Convert.ToInt32(PalletDataTable.Rows[PalletDataTable.Rows.Count - 1][ColID_CartridgeIdxKey]);
					if (lastValueByte < 10001) {
						lastValueByte = 10001;
					} else {
						lastValueByte++;
					}
					for (int i = 0; PalletDataTable.Rows.Count < checkTableLen && i < countToAdd; i++) {
						DataRow dr = PalletDataTable.NewRow();
						dr[ColID_CartridgeIdxKey] = lastValueByte + i;//als int
						dr[ColID_CartridgeID] = 9;
						dr[ColID_PlaceID] = lastValueByte - 10000 + i;//ist gleich tblindex
						PalletDataTable.Rows.Add(dr);
					}
				} else if (PalletDataTable.Rows.Count > checkTableLen)
				  {
					// Removes trailing rows but never goes below CartTableLength rows, so the
					// fixed non-manual rows stay in place.
					while (PalletDataTable.Rows.Count != checkTableLen && PalletDataTable.Rows.Count > CartTableLength) {
						PalletDataTable.Rows.RemoveAt(PalletDataTable.Rows.Count - 1);
					}
				}
				dataListViewAll.InvalidateData();
				dataListViewAll.InvalidateScrollbar(true);
				dataListViewManual.InvalidateData();
				dataListViewManual.InvalidateScrollbar(true);
			}
		}

		/// <summary>
		/// Override with an empty body and no base call, so the base implementation does not run
		/// for this form; layout comes from OnResize.
		/// </summary>
		public override void DoResizeControls() {
		}
		public override void StoreOriginalSizes() {
		}

		/// <summary>
		/// Applies the base style first, then re-applies this form's list and button colors on top.
		/// </summary>
		public override void SetFormStyle() {
			base.SetFormStyle();
			SetMyFormStyle();
		}

		/// <summary>
		/// Gives both lists the same color set and the arrow buttons their images and colors.
		/// SuspendLayout and ResumeLayout batch the changes.
		/// </summary>
		void SetMyFormStyle() {
			SuspendLayout();
			dataListViewAll.SetColors(Display.ColorActiveCaptionText, Display.ColorActiveCaption, Display.ColorInactiveBack,
			                            Display.ColorActiveText, Display.ColorActiveBack, Display.ColorAlternateBack, Display.ColorActiveForm,
			                            Display.ColorActiveCaptionText, Display.ColorActiveCaption, Display.ColorActiveBorder, Display.ColorHeaderBorder, Display.ColorHeaderText, Display.ColorHeaderBack, Display.ColorAltHeaderBack);
			dataListViewManual.SetColors(Display.ColorActiveCaptionText, Display.ColorActiveCaption, Display.ColorInactiveBack,
			                            Display.ColorActiveText, Display.ColorActiveBack, Display.ColorAlternateBack, Display.ColorActiveForm,
			                            Display.ColorActiveCaptionText, Display.ColorActiveCaption, Display.ColorActiveBorder, Display.ColorHeaderBorder, Display.ColorHeaderText, Display.ColorHeaderBack, Display.ColorAltHeaderBack);
			BtnCartToManual.ButtonSecondImage = Display.ButtonForward2Bmp;
			BtnCartToManual.ButtonSecondImageTwoPartForDis = true;
			BtnManualToCart.ButtonSecondImage = Display.ButtonBack2Bmp;
			BtnManualToCart.ButtonSecondImageTwoPartForDis = true;

			BtnCartToManual.SetColors(
				Display.ColorSelectedText, Display.ColorSelectedBack,
				Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
				Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
			BtnManualToCart.SetColors(
				Display.ColorSelectedText, Display.ColorSelectedBack,
				Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
				Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
			ResumeLayout();
		}

		/// <summary>
		/// Called by the left list when a validating cell is edited. Pallet identity comes from the
		/// currently selected row, not from the row argument. The value goes to the PalletLib
		/// setter that matches the column. Result -1 means out of range, -2 a mutex error, -3 write
		/// protection and -4 a memory error, and values below -100 show the mutex text with the
		/// code negated. An access-protection hit returns before the row is reread.
		/// </summary>
		private void dataListViewMan_ValidatingData(object sender, string value, int id, int row, int col, CancelEventArgs e) {
			try {
				if (AlnoTo.Common.State.NCAccessProtect[ColID_StateColor] == true) {
					VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc13_PTTAB);
					return;
				}
				int CartridgeID = -1;
				int PlaceID = -1;
				int PalletID = -1;
				if (dataListViewAll.CurrentRowIndex >= 0) {
					int row0 = dataListViewAll.CurrentRowIndex;   // row ist hier index ohne sortierung
					CartridgeID = Convert.ToInt32(Convert.ToInt32(dataListViewAll.Items[row0].SubItems[ColID_CartridgeID].Text));
					PlaceID = Convert.ToInt32(Convert.ToInt32(dataListViewAll.Items[row0].SubItems[ColID_PlaceID].Text));
					// The pallet id is parsed from the displayed id text. An empty text throws and
					// shows the sending-error message from the catch.
					PalletID = Convert.ToInt32(Convert.ToInt32(dataListViewAll.Items[row0].SubItems[ColID_PalletIDText].Text));
				}
				int sendit = 0;
				switch (col) {
				case ColID_State:     // PalletState
					sendit = PalletLib.setPallet_State(CartridgeID, PlaceID, PalletID, id, true);
					break;
				case ColID_Name:     // Name
					sendit = PalletLib.setPallet_Name(CartridgeID, PlaceID, PalletID, value, true);
					break;
				case ColID_Priority:     // Priority
					// Convert.ToByte throws for non-numeric input or values outside 0..255, which
					// also ends in the sending-error message.
					sendit = PalletLib.setPallet_Priority(CartridgeID, PlaceID, PalletID, Convert.ToByte(value), true);
					break;
				case ColID_UserBit:
					// BINString_ToBin signals rejected input with UInt32.MaxValue, which is mapped
					// to -1 and the out-of-range message.
					uint erg = PalletGlobal.BINString_ToBin(value);
					if (erg == UInt32.MaxValue) {
						sendit = -1;
					} else {
						sendit = PalletLib.setPallet_UserBit(CartridgeID, PlaceID, PalletID, (int)erg, true);
					}
					break;
				default:
					// Both ',' and '.' are replaced with the current culture's decimal separator,
					// so "1.5" and "1,5" parse alike. For example, under a culture using ',',
					// "1.5" becomes "1,5".
					value = value.Replace(',', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
					value = value.Replace('.', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
					// Turns the list column into a UserDouble index: column 15 gives 0 and column
					// 16 gives 1. Any other column below 15 becomes negative and the edit is
					// cancelled.
					col -= ColID_UserDouble;    //erst ab ColID_UserDouble
					if (0 <= col && col <= 18) {
						sendit = PalletLib.setPallet_UserDouble(CartridgeID, PlaceID, PalletID, col, Convert.ToDouble(value), true);
					} else {
						e.Cancel = true;
					}
					break;
				}

				if (sendit == -1)  // Data is out of range
				{
					VELRETORMessageBox.Show(this, SeldeDex_Language.data_outofrange);
				} else if (sendit == -2) {
					VELRETORMessageBox.Show(this, SeldeDex_Language.data_mutex_err);
				} else if (sendit == -3)
				  {
					VELRETORMessageBox.Show(this, SeldeDex_Language.data_writeprotect);
				} else if (sendit == -4) {
					VELRETORMessageBox.Show(this, SeldeDex_Language.data_mem_err);
				} else if (sendit < -100) {
					VELRETORMessageBox.Show(this, SeldeDex_Language.data_mutex_err + " [" + (sendit * -1).ToString() + "]");
				}
			} catch {
				VELRETORMessageBox.Show(this, SeldeDex_Language.data_sendingerror);
			}
			// Rereads row `row` after every attempt, so the cell shows the stored value whether or
			// not the write succeeded.
			if (PalletDataSource.Count > row) {
				GetData((DataRowView)PalletDataSource[row], dataListViewAll.Items[row]);    //evtl hohl sich ein Fremdkörper die Sync-Änderung
			}
			dataListViewAll.InvalidateScrollbar(true);
		}

		/// <summary>
		/// Mouse wheel scrolling goes to the left list only, then to the base handler.
		/// </summary>
		public override void MouseWheelEvent(MouseEventArgs e, int Clicks, int Delta) {
			dataListViewAll.ScrollWheel(Clicks, Delta);
			base.MouseWheelEvent(e, Clicks, Delta);
		}

		/// <summary>
		/// Disposes the dialogs, font family and font, and nulls them so a second call does nothing
		/// for them. Then the base cleanup runs.
		/// </summary>
		protected override void DisposeAll() {
			if (od != null) { od.Dispose(); }
			od = null;
			if (sd != null) { sd.Dispose(); }
			sd = null;
			if (VELRETORFontFamily != null) { VELRETORFontFamily.Dispose(); }
			VELRETORFontFamily = null;
			if (VELRETORFont != null) { VELRETORFont.Dispose(); }
			VELRETORFont = null;

			base.DisposeAll();
		}

		private FileDialogSaveNew sd;
		private FileDialogOpenNew od;

		/// <summary>
		/// One transfer buffer reused by GetData for every row and passed by ref to
		/// getPallet_AllData.
		/// </summary>
		PalletTransfer onePalletData = new PalletTransfer();
		/// <summary>
		/// The order of steps matters here. Sizes are read first because InitToolDataTable and
		/// CheckAndResizeTable use them. List columns are created before binding, and header texts
		/// are copied from the DataTable names so Sort expressions match. The table is refreshed
		/// and the sort cleared before base.OnLoad. Saved widths are restored after base.OnLoad,
		/// then OnResize lays the lists out.
		/// </summary>
		protected override void OnLoad(EventArgs e) {

			NumbOfCustomCols = PalletLib.getPalletUsedUserData();
			NumbOfMaxPallets = PalletLib.getPalletTableLength();
			// Example: a cart table length of 7 gives 6 expected non-manual rows.
			CartTableLength = PalletCart.getPalletCartTableLength() - (1);  //ohne 9
			SpindSbyLength = PalletCart.getWorkMountLength();

			dataListViewAll.CaptionVisible = false;
			dataListViewAll.SelectFullRow = true;
			dataListViewAll.BorderStyle = BorderStyle.FixedSingle;
			dataListViewAll.RowHeadersText = SeldeDex_Language.cartridge_cartridge + " | " + SeldeDex_Language.cartridge_pot;
			dataListViewAll.RowHeadersTextMax = SeldeDex_Language.cartridge_cartridge + " | " + SeldeDex_Language.cartridge_pot + "M";
			dataListViewAll.CaptionText = SeldeDex_Language.pallet_PlacesTableTitle;

			dataListViewManual.CaptionVisible = false;
			dataListViewManual.SelectFullRow = true;
			dataListViewManual.RowHeadersText = SeldeDex_Language.cartridge_cartridge;
			dataListViewManual.RowHeadersTextMax = SeldeDex_Language.cartridge_cartridge;
			dataListViewManual.CaptionText = SeldeDex_Language.pallet_PalletsTableTitle;
			dataListViewManual.BorderStyle = BorderStyle.FixedSingle;

			// Creates columns 0..13 in both lists, matching the DataTable's fixed columns; user
			// columns are added further down.
			for (int iGenColumnNr = 0; iGenColumnNr < ColID_UserBit; iGenColumnNr++)
			{
				dataListViewAll.Columns.Add(new DataListView.DataColumnItem());
				dataListViewManual.Columns.Add(new DataListView.DataColumnItem());
			}
            
			InitToolDataTable();
			PalletDataSource.DataSource = PalletDataTable.DefaultView;  
			dataListViewAll.DataSource = PalletDataSource;    

			// A separate DataView over the same table, so the manual filter and sort do not affect
			// the left list while rows stay shared.
			ManualPalletDataSource = new BindingSource(new DataView(PalletDataTable), "");
			dataListViewManual.DataSource = ManualPalletDataSource;
          
			dataListViewAll.Columns[ColID_PalletIDText].Text = SeldeDex_Language.simpletool_tooltype;
			dataListViewAll.Columns[ColID_PalletIDText].TextAlign = TextAlignH.Center;
			dataListViewAll.Columns[ColID_PalletIDText].CellType = CellType.TextBox;

			dataListViewAll.Columns[ColID_ActCartridgePotId].TextAlign = TextAlignH.Center;
			dataListViewAll.Columns[ColID_ActCartridgePotId].Visible = false;
            
			dataListViewAll.Columns[ColID_State].CellType = CellType.TextBox; 
			dataListViewAll.Columns[ColID_State].TextAlign = TextAlignH.Center;
            
			dataListViewAll.Columns[ColID_NoOfExecutedPrograms].CellType = CellType.TextBox; 
			dataListViewAll.Columns[ColID_NoOfExecutedPrograms].TextAlign = TextAlignH.Center;
            
			dataListViewAll.Columns[ColID_Priority].CellType = CellType.TextBoxValidate;  
			dataListViewAll.Columns[ColID_Priority].TextAlign = TextAlignH.Center;
            
			dataListViewAll.Columns[ColID_Name].CellType = CellType.TextBoxValidate; 
			dataListViewAll.Columns[ColID_Name].ComboList = new DataListView.DataComboList(); 
			dataListViewAll.Columns[ColID_Name].ComboList.Add("True");
			dataListViewAll.Columns[ColID_Name].TextAlign = TextAlignH.Center;

			dataListViewAll.Columns[ColID_PalletIDNumber].Visible = false;
			dataListViewAll.Columns[ColID_RowId].Visible = false;
            
			dataListViewAll.Columns[ColID_CartridgeID].Visible = false;
			dataListViewAll.Columns[ColID_PlaceID].Visible = false;
			dataListViewAll.Columns[ColID_CartridgeIdxKey].Visible = false;
			dataListViewAll.Columns[ColID_NullEmptyCheckForSort].Visible = false;
            
			dataListViewAll.Columns[ColID_StateColor].Visible = false;

			// Adds user columns to both lists with the same count logic as InitToolDataTable, so
			// list column indexes keep matching the DataTable columns.
			int numbOfCols = NumbOfCustomCols;
			if (0 < numbOfCols) {
				dataListViewAll.Columns.Add(new DataListView.DataColumnItem());
				dataListViewAll.Columns[ColID_UserBit].CellType = CellType.TextBoxValidate;
				dataListViewAll.Columns[ColID_UserBit].TextAlign = TextAlignH.Right;
				dataListViewAll.Columns[ColID_UserBit].Visible = true;
				dataListViewManual.Columns.Add(new DataListView.DataColumnItem());
				numbOfCols--;
				for (int i = 0; i < numbOfCols && i < 3; i++) {
					dataListViewAll.Columns.Add(new DataListView.DataColumnItem());
					dataListViewAll.Columns[ColID_UserDouble + i].CellType = CellType.TextBoxValidate;
					dataListViewAll.Columns[ColID_UserDouble + i].CellType = CellType.TextBoxValidate;
					dataListViewAll.Columns[ColID_UserDouble + i].TextAlign = TextAlignH.Right;
					dataListViewAll.Columns[ColID_UserDouble + i].Visible = true;
					dataListViewManual.Columns.Add(new DataListView.DataColumnItem());
				}
			}

			// Default widths; ColWidthsGet overrides them later from the saved string.
			dataListViewAll.Columns[ColID_PalletIDText].Width = 83;
			dataListViewAll.Columns[ColID_Name].Width = 80;
			dataListViewAll.Columns[ColID_RowId].Width = 75;
			dataListViewAll.Columns[ColID_State].Width = 140;
			dataListViewAll.Columns[ColID_Priority].Width = 55;
			dataListViewAll.Columns[ColID_CurrentProgram].Width = 280;

			// Header texts take the DataTable column names, which the sort handlers rely on. The
			// manual list copies text, cell type, alignment and visibility from the left list.
			for (int ictcv = 0; ictcv < dataListViewAll.Columns.Count; ictcv++) {
				dataListViewAll.Columns[ictcv].Text = PalletDataTable.Columns[ictcv].ColumnName;
				dataListViewManual.Columns[ictcv].Text = dataListViewAll.Columns[ictcv].Text;
				dataListViewManual.Columns[ictcv].CellType = dataListViewAll.Columns[ictcv].CellType;
				dataListViewManual.Columns[ictcv].TextAlign = dataListViewAll.Columns[ictcv].TextAlign;
				dataListViewManual.Columns[ictcv].Visible = dataListViewAll.Columns[ictcv].Visible;
				dataListViewManual.Columns[ictcv].Width = dataListViewManual.Columns[ictcv].Width;
			}
			dataListViewAll.InvalidateColumn();
			// Only the left list validates edits; the manual list has no handler.
			dataListViewAll.ValidatingData += new DataListView.CancelDataEventHandler(dataListViewMan_ValidatingData);

			// Form width = fixed row header width + 20 + visible column widths + 4. For example,
			// 100 + 20 + 700 + 4 = 824. This runs before ColWidthsGet, so restored widths do not
			// change it.
			int FixForm_W = dataListViewAll.RowHeadersFixWidth + 20;
			for (int i = 0; i < dataListViewAll.Columns.Count; i++) {
				if (dataListViewAll.Columns[i].Visible == true) {
					FixForm_W += dataListViewAll.Columns[i].Width;
				}
			}
			Width = FixForm_W + 4;

			// The manual list starts hidden and is added to ClientPanel only by
			// ManualListViewShow.
			dataListViewManual.Visible = false;
			
			dataListViewAll.DoubleClick += new EventHandler(dataListViewMan_DoubleClick);
		
			TimerTick += new TimerEvent(SimpleToolTable_TimerTick);
			TimerInterval = 500;
			TimerEnabled = true;

			SetMyFormStyle();

			dataListViewAll.CurrentCellChanged += new System.EventHandler(dataListViewMan_CurrentCellChanged);
			dataListViewManual.CurrentCellChanged += new System.EventHandler(DataListViewManual_CurrentCellChanged);
			dataListViewAll.KeyDown += new KeyEventHandler(DataListViewMan_KeyDown);
			dataListViewAll.EventClickOnColumn += new DataListView.EventClickOnColumnDelegate(DataListViewAll_EventClickOnColumn);
			dataListViewManual.EventClickOnColumn += new DataListView.EventClickOnColumnDelegate(DataListViewManual_EventClickOnColumn);
			PalletDataSource.DataError += new BindingManagerDataErrorEventHandler(ToolDataSource_DataError);
			// Initial check states match the column visibility set above; RowId starts hidden, so
			// its item starts unchecked.
			menuOprColSHName.Checked = true;
			menuOprColSHToolRowId.Checked = false;
			menuOprColSHUserData.Checked = true;
			RefreshTable();
			// Starts unsorted, with no header markers and SortedColID = -1.
			DataListViewAll_EventClickOnColumn(null, -1);

			base.OnLoad(e);
			ColWidthsGet();
			OnResize(new EventArgs());
		}

		/// <summary>
		/// Saves widths before the base close handling, while the columns still exist.
		/// </summary>
		protected override void OnClosed(EventArgs e) {
			ColWidthsSet();
			base.OnClosed(e);
		}

		/// <summary>
		/// In the single view the left list fills ClientSizeMain. In the split view each list gets
		/// half of the panel width minus the center strip. For example, a panel 1000 wide gives
		/// lists 470 wide, with the manual list at x = 530 and the buttons at x = 475, 10 px apart
		/// vertically. The null check guards calls made before both list views exist.
		/// </summary>
		protected override void OnResize(EventArgs e) {
			base.OnResize(e);
			if (dataListViewAll != null && dataListViewManual != null) {
				if (dataListViewManual.Visible == false) {
					dataListViewAll.Bounds = new Rectangle(0, 1, ClientSizeMain.Width, ClientSizeMain.Height);
				} else {
					dataListViewAll.Bounds = new Rectangle(0, 1, (ClientPanel.Width - CenterButtonsPanelSize) / 2, ClientSizeMain.Height);
					dataListViewManual.Bounds = new Rectangle(dataListViewAll.Width + CenterButtonsPanelSize, 1, dataListViewAll.Width, ClientSizeMain.Height);
					BtnCartToManual.Bounds = new Rectangle(dataListViewAll.Width + 5, (ClientRectangle.Height - 60) / 2, 50, 25);
					BtnManualToCart.Bounds = new Rectangle(dataListViewAll.Width + 5, BtnCartToManual.Location.Y + BtnCartToManual.Height + 10, 50, 25);
				}
			}
		}

		/// <summary>
		/// Width of the strip between the two lists that holds the arrow buttons.
		/// </summary>
		private int CenterButtonsPanelSize = 60;
		CalraDor.BtnOnOff BtnCartToManual = new BtnOnOff();
		CalraDor.BtnOnOff BtnManualToCart = new BtnOnOff();

		void listform_refreshRowevent() {
			if (dataListViewAll.CurrentRowIndex >= 0 && PalletDataSource.Count > dataListViewAll.CurrentRowIndex) {
				GetData((DataRowView)PalletDataSource[dataListViewAll.CurrentRowIndex], dataListViewAll.Items[dataListViewAll.CurrentRowIndex]);
			}
			dataListViewAll.InvalidateData();
		}

		/// <summary>
		/// Adjusts the row count, then refreshes every row of the left list and, when visible, of
		/// the manual list. In unsorted order it marks the last row of each cartridge group with a
		/// bottom border. For example, cartridge ids 10, 1, 1, 9 put borders under rows 0 and 2.
		/// Rows with empty CartridgeID text are skipped and do not reset the comparison.
		/// </summary>
		public void RefreshTable() {
			CheckAndResizeTable();
			for (int i = 0; i < dataListViewAll.Items.Count; i++) {
				if (PalletDataSource.Count > i) {
					GetData((DataRowView)PalletDataSource[i], dataListViewAll.Items[i]);
				}
			}
			if (dataListViewManual.Visible == true) {
				for (int i = 0; i < dataListViewManual.Items.Count; i++) {
					if (ManualPalletDataSource.Count > i) {
						GetData((DataRowView)ManualPalletDataSource[i], dataListViewManual.Items[i]);
					}
				}
				dataListViewManual.InvalidateData();
				dataListViewManual.InvalidateScrollbar(true);
			}
			dataListViewAll.InvalidateData();

			UInt32 prevCurCartID = 0;
			for (int i = 0; i < dataListViewAll.Items.Count; i++) {
				dataListViewAll.Items[i].DrawRowBorder = false;
				if (dataListViewAll.Items[i].SubItems[ColID_CartridgeID].Text.Length > 0) {
					UInt32 CurCartID = Convert.ToUInt32(dataListViewAll.Items[i].SubItems[ColID_CartridgeID].Text);
					if (PalletDataSource.Sort == null && i > 0 && prevCurCartID != CurCartID) {
						dataListViewAll.Items[i - 1].DrawRowBorder = true;
					}
					prevCurCartID = CurCartID;
				}
			}
			dataListViewAll.InvalidateScrollbar(true);
		}

		/// <summary>
		/// Copies the row's values, fetches the place's pallet from PalletLib into onePalletData,
		/// edits the copy and writes it back in one ItemArray assignment at the end. A non-negative
		/// return from getPallet_AllData is stored as the row id, and a negative one becomes -1.
		/// Rows whose CartridgeID or PlaceID is DBNull are left untouched.
		/// </summary>
		void GetData(DataRowView iDataRowView, DataListViewItem iDataListViewItem) {
			object[] ActRow = iDataRowView.Row.ItemArray;
			int cartidx = (int)ActRow[ColID_CartridgeIdxKey];
			if (ActRow[ColID_CartridgeID] is DBNull || ActRow[ColID_PlaceID] is DBNull) {
				return;
			}
			int cartid = (int)ActRow[ColID_CartridgeID];
			int placeid = (int)ActRow[ColID_PlaceID];
			int actgetres = PalletLib.getPallet_AllData(cartid, placeid, ref onePalletData);
			int work_pallet = -1;    //wer ist gerade in der Arbeitsestation?
			if (actgetres >= 0) {
				work_pallet = actgetres;
			}
			// Occupied rows get 0 and empty ones Int32.MaxValue. Sorting this column first in
			// ascending order puts empty rows last.
			ActRow[ColID_NullEmptyCheckForSort] = 0;  //  erster genannter wird 'sortiert'um nach oben oder unten zu wandern bei leer und null
			ActRow[ColID_RowId] = work_pallet;
			ActRow[ColID_ActCartridgePotId] = PalletGlobal.GetCartPotName(cartid, placeid, false);

			// The item's own text, shown as the row header, comes straight from the cartridge and
			// place name.
			iDataListViewItem.Text = (string)ActRow[ColID_ActCartridgePotId];

			if (onePalletData.Id > 0 && work_pallet != 0 && work_pallet < NumbOfMaxPallets) {
				ActRow[1] = onePalletData.Id.ToString();
			} else {
				ActRow[1] = "";
				ActRow[ColID_NullEmptyCheckForSort] = Int32.MaxValue;
			}

			// Full details are filled only when both the pallet Id and the row id are above 0;
			// otherwise the else branch blanks the row.
			if (onePalletData.Id > 0 && work_pallet > 0) {
				ActRow[ColID_PalletIDNumber] = onePalletData.Id;

				ActRow[ColID_Name] = onePalletData.Name;
				// Shows progress as "index/length", for example "2/5". When the index equals the
				// length, a quoted blank replaces the program name lookup.
				ActRow[ColID_NoOfExecutedPrograms] = onePalletData.CurrentProgIdx + "/" + onePalletData.ProgramListLen;   //Anz_Ausgef_P
				if (onePalletData.CurrentProgIdx == onePalletData.ProgramListLen) {
					ActRow[ColID_CurrentProgram] = "\" \"";  //Act_pgm, außerhalb vom Programmzyklus (AutomEnd)-->
				} else {
					string ProgramName = "";
					PalletLib.getPallet_ProgramName(cartid, placeid, onePalletData.Id, onePalletData.CurrentProgIdx, ref ProgramName);
					ActRow[ColID_CurrentProgram] = ProgramName;
				}

				// For states other than 256, text is first taken from the State column's combo
				// list when it has an entry at that index, otherwise blank. The switch below
				// overwrites it with localized text for the enum members it names.
				if ((int)onePalletData.State != 256) {
					if (dataListViewAll.Columns[ColID_State].ComboList != null && dataListViewAll.Columns[ColID_State].ComboList.Count > (int)onePalletData.State) {
						ActRow[ColID_State] = dataListViewAll.Columns[ColID_State].ComboList[(int)onePalletData.State].Text;
					} else {
						ActRow[ColID_State] = "";
					}
				}
				switch (onePalletData.State)
				{
				case PalletLib.ePalletSt.NotDefined:
					ActRow[ColID_State] = SeldeDex_Language.pallet_state_NotDefined;
					break;
				case PalletLib.ePalletSt.Empty:
					ActRow[ColID_State] = SeldeDex_Language.pallet_state_Empty;
					break;
				case PalletLib.ePalletSt.HolderOnly:
					ActRow[ColID_State] = SeldeDex_Language.pallet_state_HolderOnly;
					break;
				case PalletLib.ePalletSt.MachEnd_Good:
					ActRow[ColID_State] = SeldeDex_Language.pallet_state_MachEnd_Good;
					break;
				case PalletLib.ePalletSt.MachEnd_Retry:
					ActRow[ColID_State] = SeldeDex_Language.pallet_state_MachEnd_ReworkReq;
					break;
				case PalletLib.ePalletSt.MachEnd_Waste:
					ActRow[ColID_State] = SeldeDex_Language.pallet_state_MachEnd_Waste;
					break;
				case PalletLib.ePalletSt.Machining:
					ActRow[ColID_State] = SeldeDex_Language.pallet_state_Machining;
					break;
				case PalletLib.ePalletSt.ReadyToMach_P_Setted:
					ActRow[ColID_State] = SeldeDex_Language.pallet_state_ReadyToMachining;
					break;
				case PalletLib.ePalletSt.WaitingTo_P_Ready_P:
					ActRow[ColID_State] = SeldeDex_Language.pallet_state_WaitingToReady;
					break;
				}
				ActRow[ColID_StateColor] = Color.Empty;

				ActRow[ColID_Priority] = onePalletData.Priority;   //Prior

				int numbOfCols = NumbOfCustomCols;
				if (0 < numbOfCols) {
					// User doubles are formatted in the current culture with ',' turned into '.'.
					// For example, 1,5 shows as "1.5", which ValidatingData converts back when it
					// is edited.
					ActRow[ColID_UserBit] = PalletGlobal.Bin_ToString((uint)onePalletData.UserBit);
					numbOfCols--;
					for (int i = 0; i < numbOfCols && i < 3; i++) {
						ActRow[ColID_UserDouble + i] = onePalletData.UserDouble[i].ToString().Replace(",", ".");
					}
				}
			} else {
				// No pallet here: the id and sort key mark the row empty. Non-manual places still
				// show a state text, while manual rows show none.
				ActRow[ColID_PalletIDNumber] = 0;
				ActRow[ColID_NullEmptyCheckForSort] = Int32.MaxValue;
				ActRow[1] = "";
				if (cartid != 9)   //manual?
				{
					switch (onePalletData.State) {
					case PalletLib.ePalletSt.NotDefined:
						ActRow[ColID_State] = SeldeDex_Language.pallet_state_NotDefined;
						break;
					case PalletLib.ePalletSt.Empty:
						ActRow[ColID_State] = SeldeDex_Language.pallet_state_Empty;
						break;
					case PalletLib.ePalletSt.HolderOnly:
						ActRow[ColID_State] = SeldeDex_Language.pallet_state_HolderOnly;
						break;
					case PalletLib.ePalletSt.MachEnd_Good:
						ActRow[ColID_State] = SeldeDex_Language.pallet_state_MachEnd_Good;
						break;
					case PalletLib.ePalletSt.MachEnd_Retry:
						ActRow[ColID_State] = SeldeDex_Language.pallet_state_MachEnd_ReworkReq;
						break;
					case PalletLib.ePalletSt.MachEnd_Waste:
						ActRow[ColID_State] = SeldeDex_Language.pallet_state_MachEnd_Waste;
						break;
					case PalletLib.ePalletSt.Machining:
						ActRow[ColID_State] = SeldeDex_Language.pallet_state_Machining;
						break;
					case PalletLib.ePalletSt.ReadyToMach_P_Setted:
						ActRow[ColID_State] = SeldeDex_Language.pallet_state_ReadyToMachining;
						break;
					case PalletLib.ePalletSt.WaitingTo_P_Ready_P:
						ActRow[ColID_State] = SeldeDex_Language.pallet_state_WaitingToReady;
						break;
					default:
						ActRow[ColID_State] = "";
						break;
					}
				} else {
					ActRow[ColID_State] = "";
				}
				// Priority is an int column, so it gets DBNull rather than an empty string.
				ActRow[ColID_Priority] = DBNull.Value;
				ActRow[ColID_CurrentProgram] = "";
				ActRow[ColID_Name] = DBNull.Value;
				ActRow[ColID_NoOfExecutedPrograms] = "";
				int numbOfCols = NumbOfCustomCols;
				if (0 < numbOfCols) {
					ActRow[ColID_UserBit] = "";
					numbOfCols--;
					for (int i = 0; i < numbOfCols && i < 3; i++) {
						ActRow[ColID_UserDouble + i] = "";
					}
				}
			}
			// The color is applied before the write-back; assigning ItemArray stores every edited
			// value in the DataRow at once.
			RefreshColor(ref ActRow, iDataListViewItem);
			iDataRowView.Row.ItemArray = ActRow;
		}

		/// <summary>
		/// Uses the row's StateColor value as the back color of the StateColor cell, falling back
		/// to Color.Empty when the value is null or DBNull.
		/// </summary>
		void RefreshColor(ref object[] ActRow, DataListViewItem iDataListViewItem) {
			Color ForeColor = Color.Empty;
			if (ActRow[ColID_StateColor] != null && ActRow[ColID_StateColor] != DBNull.Value) {
				ForeColor = (Color)ActRow[ColID_StateColor];
			}
			iDataListViewItem.SubItems[ColID_StateColor].BackColor = ForeColor;
		}

		/// <summary>
		/// Asks for confirmation, defaulting to No. The timer is stopped while the import dialog
		/// runs so ticks do not rewrite rows meanwhile. Afterwards the table is refreshed and the
		/// import result text, with the file name, is passed to CMessages.SetMsgFromCSharp along
		/// with the numeric codes unchanged.
		/// </summary>
		private void miImport_Command() {
			if (od.ShowDialog() == DialogResult.OK) {
				if (VELRETORMessageBox.Show(this, CommonText.TextImportThisFile + "\r\n" + od.FileName, miImport.Text.Replace("!", ""), VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button2) == VELRETORDialogResult.Yes) {
					string filename = od.FileName;
					bool isCommaTrue = false;
					if (od.FilterIndex == 1) {  //import
						isCommaTrue = false;
					} else if (od.FilterIndex == 2) {
						isCommaTrue = true;
					}
					TimerEnabled = false;

					int SendMessageCommand = 124;	//ToolImport
					CSV_ExportImport importForm = new CSV_ExportImport(false, filename, isCommaTrue);
					int SendMessageCommandAndReadRowOnly = 11;
					importForm.softkeyForm = softkeyForm;
					importForm.Location = new Point(this.Location.X + ((this.Width - importForm.Width) / 2), this.Location.Y + ((this.Height - importForm.Height) / 2));
					importForm.ShowDialog();
					RefreshTable();
					CMessages.SetMsgFromCSharp(0, 9, SendMessageCommand,
					                              SendMessageCommandAndReadRowOnly, 0, 0, 0, importForm.GetResultData + " " + miImport.Text.Replace("!", "") + " <- '" + filename + "'");
					importForm.Dispose();

					TimerEnabled = true;
				}
			}
		}

		private void miExport_Command() {
			if (sd.ShowDialog() == DialogResult.OK) {
				string filename = sd.FileName;
				// An existing file is not overwritten while access-protection flag 0 is set.
				if (System.IO.File.Exists(filename) && AlnoTo.Common.State.NCAccessProtect[0] == true) {
					VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc00_DIR);
				} else {
					bool isCommaTrue = false;
					if (sd.FilterIndex == 1) {  //export
						isCommaTrue = false;
					} else if (sd.FilterIndex == 2) {
						isCommaTrue = true;
					}
					int SendMessageCommand = 124;
					int SendMessageCommandAndReadRowOnly = 11;
					// A negative export result shows a warning and changes the second code from 11
					// to 10; the message is sent in both cases.
					if (PalletGlobal.ToolCSVExport(filename, isCommaTrue, false) < 0) {
						VELRETORMessageBox.Show(this, SeldeDex_Language.warning_export_error);
						SendMessageCommandAndReadRowOnly = 10;
					}
					CMessages.SetMsgFromCSharp(0, 9, SendMessageCommand, 
					                              SendMessageCommandAndReadRowOnly, 0, 0, 0, miExport.Text.Replace("!", "") + " -> '" + filename + "'");
				}
			}
		}

		/// <summary>
		/// The menu item is a choice item, so Checked is already toggled when this runs. After
		/// showing or hiding, the selection handler recomputes the buttons and menu items.
		/// </summary>
		private void miMoveToolView_Command() {
			if (miMoveToolView.Checked == true) {
				ManualListViewShow();
			} else {
				ManualListViewHide();
			}
			dataListViewMan_CurrentCellChanged(null, new EventArgs());
		}

		/// <summary>
		/// Splits the shared rows between the lists: keys below 10000 stay on the left and keys
		/// above 10000 go to the manual list. For example, 1001 stays left and 10003 goes right.
		/// The filters are set before RefreshTable so it walks the filtered rows, and the left
		/// list's sort is reapplied to the manual list through SortedColID.
		/// </summary>
		private void ManualListViewShow() {
			ClientPanel.Controls.Add(dataListViewManual);
			PalletDataSource.Filter = "CartTblIdx < 10000";
			ManualPalletDataSource.Filter = "CartTblIdx > 10000";
			dataListViewManual.Visible = true;
			dataListViewAll.CaptionVisible = true;
			dataListViewManual.CaptionVisible = true;
			DataListViewManual_EventClickOnColumn(null, SortedColID);
			RefreshTable();
			OnResize(new EventArgs());
			ClientPanel.Controls.Add(BtnCartToManual);
			ClientPanel.Controls.Add(BtnManualToCart);
			miAddNewPallet.Enabled = false;
			miDeletePallet.Enabled = false;
			miEditData.Enabled = false;
		}

		/// <summary>
		/// Removes the manual list and buttons and clears the left filter, so the left list shows
		/// all rows again, including manual ones. The manual filter is left as it was.
		/// </summary>
		private void ManualListViewHide() {
			dataListViewManual.Visible = false;
			dataListViewAll.CaptionVisible = false;
			ClientPanel.Controls.Remove(dataListViewManual);
			ClientPanel.Controls.Remove(BtnCartToManual);
			ClientPanel.Controls.Remove(BtnManualToCart);
			PalletDataSource.Filter = null;
			OnResize(new EventArgs());
			RefreshTable();
			miAddNewPallet.Enabled = true;
		}

		private void miChangeTool_Command()   // ChangeTool is Edit
		{
			try {
				if (Parameters.Params.NumbOfUsedChannels > 0) {
					for (int iChIndex = 0; iChIndex < Config.NumberOfChannels; iChIndex++) {
						if (Parameters.Params.Channel[iChIndex].Used == true &&
							Channel.State.ChMemState[iChIndex].Edit != 1 &&
							!AlnoTo.Common.State.RtStatus.PLC_ToolTableEditEnable) {
							VELRETORMessageBox.Show(this, SeldeDex_Language.warning_just_edit_mode);
							return;
						}
					}
				}
				int SendMessageAndReadRowOnly = -1;
				if (dataListViewAll.CurrentRowIndex >= 0) {
					SendMessageAndReadRowOnly = Convert.ToInt32(((DataRowView)PalletDataSource[dataListViewAll.CurrentRowIndex])[ColID_CartridgeIdxKey]);
				}
			} catch {
			}
		}
		/// <summary>
		/// Opens the single-pallet editor for the selected row when softkeyForm exists and the row
		/// id is between 0 and Int32.MaxValue - 1. Id 0 is accepted here, while the double-click
		/// path requires an id above 0. No selection leaves -1 and nothing opens. Cartridge 10 also
		/// requires IsWorkingPlaceEditable.
		/// </summary>
		private void miEditData_Command() {
			try {
				if (AlnoTo.Common.State.NCAccessProtect[ColID_StateColor] == true) {
					VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc13_PTTAB);
					return;
				}
				int ToolDataId = -1;
				int cartid = -1;
				int placeid = -1;
				if (dataListViewAll.CurrentRowIndex >= 0) {
					ToolDataId = Convert.ToInt32(Convert.ToInt32(dataListViewAll.Items[dataListViewAll.CurrentRowIndex].SubItems[ColID_RowId].Text));
					cartid = Convert.ToInt32(Convert.ToInt32(dataListViewAll.Items[dataListViewAll.CurrentRowIndex].SubItems[ColID_CartridgeID].Text));
					placeid = Convert.ToInt32(Convert.ToInt32(dataListViewAll.Items[dataListViewAll.CurrentRowIndex].SubItems[ColID_PlaceID].Text));
				}
				if (cartid == 10 && !IsWorkingPlaceEditable())
				{
					return;
				}
				if (softkeyForm != null && 0 <= ToolDataId && ToolDataId < Int32.MaxValue) {
					SinglePalletEdit editForm = new SinglePalletEdit(ToolDataId, cartid, placeid, this);
					((VELRETORFormBase)editForm).ShowDialog();
					editForm.Dispose();
				}
			} catch {
			}
		}

		/// <summary>
		/// Requires a selected row. An occupied place on cartridges 1..8 aborts, and
		/// getPallet_AllData errors other than -8 abort. The library then creates the pallet and
		/// the new id opens the editor. On OK the table save is triggered and cleared, the pallet
		/// is inserted into the place if the place's row id is 0, and the new row is selected. The
		/// editor is disposed whether or not OK was pressed.
		/// </summary>
		private void miAddNewPallet_Command() {
			if (AlnoTo.Common.State.NCAccessProtect[ColID_StateColor] == true) {
				VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc13_PTTAB);
				return;
			}
			PalletTransfer act_single = new PalletTransfer();
			int toolDataId = -1;
			int cartid = -1;
			int placeid = -1;

			if (dataListViewAll.CurrentRowIndex >= 0) {
				int PalletID = -1;
				if (Int32.TryParse(dataListViewAll.Items[dataListViewAll.CurrentRowIndex].SubItems[ColID_CartridgeID].Text, out cartid) &&
					Int32.TryParse(dataListViewAll.Items[dataListViewAll.CurrentRowIndex].SubItems[ColID_PlaceID].Text, out placeid) &&
					Int32.TryParse(dataListViewAll.Items[dataListViewAll.CurrentRowIndex].SubItems[ColID_PalletIDNumber].Text, out PalletID)) {
					// As a side effect, updates the manual-to-cart button from the selected place.
					BtnManualToCart.Enabled = CheckPalletPlace(cartid, placeid, PalletID);
				}
				// Compares the cached RowId in the bound row with the displayed text. A mismatch
				// only shows a message and the add continues.
				int PalletIDAlt = (int)((DataRowView)PalletDataSource[dataListViewAll.CurrentRowIndex])[ColID_RowId];
				if (PalletIDAlt.ToString() != dataListViewAll.Items[dataListViewAll.CurrentRowIndex].SubItems[ColID_RowId].Text) {
					VELRETORMessageBox.Show(this, "Internal (selected item) error", SeldeDex_Language.pallet_miAddPallet);
				}
				int GetAllDataRet = PalletLib.getPallet_AllData(cartid, placeid, ref act_single);
				if (GetAllDataRet > 0) {
					if (cartid > 0 && cartid < 9 && act_single.Id > 0) {
						VELRETORMessageBox.Show(this, SeldeDex_Language.pallet_msg_potfull_chooseanother, SeldeDex_Language.pallet_miAddPallet);
						return;
					}
				} else if (GetAllDataRet < 0 && GetAllDataRet != -8) {
					VELRETORMessageBox.Show(this, "GetAllData error", SeldeDex_Language.pallet_miAddPallet);
					return;
				}
			} else {
				VELRETORMessageBox.Show(this, SeldeDex_Language.pallet_msg_potselect, SeldeDex_Language.pallet_miAddPallet);
				return;
			}
			// Manual rows create the pallet at cartridge 0, place 0. For example, manual place 4
			// calls setPallet_AddNew(0, 0, ...), and then the id-only editor is used because
			// cartid is below 1.
			if (cartid == 9) {
				cartid = 0;
				placeid = 0;
			}
      
			int addgetres = PalletLib.setPallet_AddNew(cartid, placeid, 0, 0, 10, "", true);
			if (addgetres > 0) {
				toolDataId = addgetres;
			}
			if (addgetres == -6) {
				VELRETORMessageBox.Show(this, SeldeDex_Language.pallet_msg_PalletTableFull1 + "\r\n" + SeldeDex_Language.pallet_msg_PalletTableFull2, SeldeDex_Language.pallet_miAddPallet);
				return;
			}
			if (addgetres < 0) {
				VELRETORMessageBox.Show(this, SeldeDex_Language.data_sendingerror, SeldeDex_Language.pallet_miAddPallet);
				return;
			}

			SinglePalletEdit myPanels = null;
			if (cartid >= 1 && placeid >= 0) {
				myPanels = new SinglePalletEdit(toolDataId, cartid, placeid, this);
			} else {
				myPanels = new SinglePalletEdit(toolDataId, this);
			}
			if (myPanels.ShowDialog() == DialogResult.OK) {
				PalletInit.setPalletTblSave();
				PalletInit.clrPalletTblSave();
				RefreshTable();
				if (PalletCart.getPalletCart_RowId(cartid, placeid) == 0) {
					PalletCart.setPalletCart_InsertPallet(cartid, placeid, toolDataId, true);
					RefreshTable();
				}
				// Walks the left list to find the new id. Rows whose text does not parse are
				// skipped by the per-row catch.
				for (int i = 0; i < PalletDataSource.List.Count; i++) {
					string tmpIDStr = dataListViewAll.Items[i].SubItems[ColID_RowId].Text;
					if (tmpIDStr != null) {
						try {
							if (tmpIDStr.Length > 0 && Convert.ToInt32(tmpIDStr) == toolDataId) {
								dataListViewAll.ScrollAuto(i, false);
								dataListViewAll.CurrentRowIndex = i;
								break;
							}
						} catch {
						}
					}
				}
			}
			myPanels.Dispose();
		}

		/// <summary>
		/// Acts only on rows whose RowId is above 0. It asks "&lt;question&gt; &lt;id&gt;
		/// (&lt;name&gt;) &lt;question2&gt;", adding a place line for cartridges 1..8 or a cart
		/// line for cartridge 10 and above, and manual rows get no extra line. On Yes it clears the
		/// pallet data and ignores the result. There is no refresh here, so the display catches up
		/// on the timer's row refresh.
		/// </summary>
		private void miDeletePallet_Command() {
			try {
				if (AlnoTo.Common.State.NCAccessProtect[ColID_StateColor] == true) {
					VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc13_PTTAB);
					return;
				}
				int row = dataListViewAll.CurrentRowIndex;   // row ist hier index ohne sortierung
				int ToolDataId = -1;
				if (row >= 0) {
					ToolDataId = Convert.ToInt32(Convert.ToInt32(dataListViewAll.Items[row].SubItems[ColID_RowId].Text));
				}
				if (ToolDataId > 0) {
					string ToolID = dataListViewAll.Items[row].SubItems[ColID_PalletIDText].Text;
					string ToolName = "\"" + dataListViewAll.Items[row].SubItems[ColID_ActCartridgePotId].Text + "\"";
					if (dataListViewAll.Items[row].SubItems[ColID_Name].Text.Length > 0) {
						ToolID += " (" + dataListViewAll.Items[row].SubItems[ColID_Name].Text + ")";
					}
					string question = SeldeDex_Language.pallet_msg_deletequestion + " " + ToolID + " " + SeldeDex_Language.pallet_msg_deletequestion2;
					int cartid = -1;
					int placeid = -1;
					int toolnumb = 0;
					try {
						cartid = Convert.ToInt32(dataListViewAll.Items[row].SubItems[ColID_CartridgeID].Text);
						placeid = Convert.ToInt32(dataListViewAll.Items[row].SubItems[ColID_PlaceID].Text);
						// Parse failures leave cartridge -1, place -1 and number 0, which are
						// still passed to setPallet_ClearAllData on Yes.
						toolnumb = Convert.ToInt32(dataListViewAll.Items[row].SubItems[ColID_PalletIDText].Text);
					}
					catch { }
					if (cartid > 0 && cartid < 9) {
						question += "\r\n" + SeldeDex_Language.pallet_msg_deleteplace + " " + ToolName + " " + SeldeDex_Language.pallet_msg_deleteplace2;
					} else if (cartid >= 10) {
						question += "\r\n" + SeldeDex_Language.pallet_msg_deletecart + " " + ToolName + " " + SeldeDex_Language.pallet_msg_deletecart2;
					}
					question += " ?";
					if (VELRETORMessageBox.Show(this, question, SeldeDex_Language.pallet_miDeletePallet, VELRETORMessageBoxButtons.YesNo) == VELRETORDialogResult.Yes) {
						PalletLib.setPallet_ClearAllData(cartid, placeid, toolnumb, true);
					}
				}
			}
			catch {
			}
		}

		/// <summary>
		/// Toggles the RowId column in both lists so their layouts stay aligned.
		/// </summary>
		private void MenuOprColSHToolRowId_Command() {
			dataListViewAll.Columns[ColID_RowId].Visible = menuOprColSHToolRowId.Checked;
			dataListViewManual.Columns[ColID_RowId].Visible = menuOprColSHToolRowId.Checked;
			dataListViewAll.InvalidateColumn();
			dataListViewManual.InvalidateColumn();
		}
		private void MenuOprColSHName_Command() {
			dataListViewAll.Columns[ColID_Name].Visible = menuOprColSHName.Checked;
			dataListViewManual.Columns[ColID_Name].Visible = menuOprColSHName.Checked;
			dataListViewAll.InvalidateColumn();
			dataListViewManual.InvalidateColumn();
		}
		/// <summary>
		/// Only invalidates both lists; no column visibility changes here, and the same holds for
		/// the other two items below.
		/// </summary>
		private void MenuOprColSHFeedSpindle_Command() {
			dataListViewAll.InvalidateColumn();
			dataListViewManual.InvalidateColumn();
		}
		private void MenuOprColSHHDGWValue_Command() {
			dataListViewAll.InvalidateColumn();
			dataListViewManual.InvalidateColumn();
		}
		private void MenuOprColSHHDGWIndex_Command() {
			dataListViewAll.InvalidateColumn();
			dataListViewManual.InvalidateColumn();
		}
		/// <summary>
		/// The tool-life item controls the State column in both lists.
		/// </summary>
		private void MenuOprColSHToolLife_Command() {
			dataListViewAll.Columns[ColID_State].Visible = menuOprColSHToolLife.Checked;
			dataListViewManual.Columns[ColID_State].Visible = menuOprColSHToolLife.Checked;
			dataListViewAll.InvalidateColumn();
			dataListViewManual.InvalidateColumn();
		}
		private void MenuOprColSHFigure_Command() {
			dataListViewAll.InvalidateColumn();
			dataListViewManual.InvalidateColumn();
		}
		/// <summary>
		/// Shows or hides all user-data columns as a group, with the same count and cap of three
		/// UserDouble columns as when they were created.
		/// </summary>
		private void MenuOprColSHUserData_Command() {
			int numbOfCols = NumbOfCustomCols;
			if (0 < numbOfCols) {
				dataListViewAll.Columns[ColID_UserBit].Visible = menuOprColSHUserData.Checked;
				dataListViewManual.Columns[ColID_UserBit].Visible = menuOprColSHUserData.Checked;
				numbOfCols--;
				for (int i = 0; i < numbOfCols && i < 3; i++) {
					dataListViewAll.Columns[ColID_UserDouble + i].Visible = menuOprColSHUserData.Checked;
					dataListViewManual.Columns[ColID_UserDouble + i].Visible = menuOprColSHUserData.Checked;
				}
			}
			dataListViewAll.InvalidateColumn();
			dataListViewManual.InvalidateColumn();
		}
		private void MenuOprHelp_Command() {
		}
		private void MenuOprViewSet_Command() {
		}

		/// <summary>
		/// Disposes the components container when disposing, then lets the base class finish.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		private IContainer components;
		private VelretorMenuItem miImport;
		private VelretorMenuItem miExport;
		private VelretorMenuItem miMoveToolView;
		private VelretorMenuItem menuItem3;
		private VelretorMenuItem miEditData;
		private VelretorMenuItem miAddNewPallet;
		private VelretorMenuItem miDeletePallet;
		private VelretorMenuItem menuItem8;
		private VelretorMenuItem miTotalLife;
		private VelretorMenuItem menuOprColSHName;
		private VelretorMenuItem menuOprColSHToolRowId;
		private VelretorMenuItem menuOprColSHFigure;
		private VelretorMenuItem menuOprColSHToolLife;
		private VelretorMenuItem menuOprColSHHDGWIndex;
		private VelretorMenuItem menuOprColSHHDGWValue;
		private VelretorMenuItem menuOprColSHFeedSpindle;
		private VelretorMenuItem menuOprColSHUserData;
		private VelretorMenuItem menuOprViewSet;
		private VelretorMenuItem menuOprHelp;
		private DataListView dataListViewAll;
		private DataListView dataListViewManual;
		/// <summary>
		/// Creates both list views and all menu items, applies resources, adds the items to the two
		/// menus and wires their Command handlers. Only the left list is placed in ClientPanel
		/// here. A channel index change is wired to a table refresh.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PalletTable));
			this.dataListViewAll = new TelmeDor.DataListView();
			this.dataListViewManual = new TelmeDor.DataListView();
			this.miImport = new TelmeDor.VelretorMenuItem();
			this.miExport = new TelmeDor.VelretorMenuItem();
			this.miMoveToolView = new TelmeDor.VelretorMenuItem();
			this.menuItem3 = new VelretorMenuItem();
			this.miEditData = new TelmeDor.VelretorMenuItem();
			this.miAddNewPallet = new TelmeDor.VelretorMenuItem();
			this.miDeletePallet = new TelmeDor.VelretorMenuItem();
			this.menuItem8 = new VelretorMenuItem();
			this.miTotalLife = new TelmeDor.VelretorMenuItem();
			this.menuOprColSHName = new TelmeDor.VelretorMenuItem();
			this.menuOprColSHToolRowId = new TelmeDor.VelretorMenuItem();
			this.menuOprColSHFigure = new TelmeDor.VelretorMenuItem();
			this.menuOprColSHToolLife = new TelmeDor.VelretorMenuItem();
			this.menuOprColSHHDGWIndex = new TelmeDor.VelretorMenuItem();
			this.menuOprColSHHDGWValue = new TelmeDor.VelretorMenuItem();
			this.menuOprColSHFeedSpindle = new TelmeDor.VelretorMenuItem();
			this.menuOprColSHUserData = new TelmeDor.VelretorMenuItem();
			this.menuOprViewSet = new TelmeDor.VelretorMenuItem();
			this.menuOprHelp = new TelmeDor.VelretorMenuItem();
			this.ClientPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// captionBar
			// 
			resources.ApplyResources(this.captionBar, "captionBar");
			// 
			// ClientPanel
			// 
			this.ClientPanel.Controls.Add(this.dataListViewAll);
			resources.ApplyResources(this.ClientPanel, "ClientPanel");
			// 
			// mainMenuVELRETOR
			// 
			this.mainMenuVELRETOR.MenuItems.Add(this.miImport);
			this.mainMenuVELRETOR.MenuItems.Add(this.miExport);
			this.mainMenuVELRETOR.MenuItems.Add(this.miMoveToolView);
			this.mainMenuVELRETOR.MenuItems.Add(this.menuItem3);
			this.mainMenuVELRETOR.MenuItems.Add(this.miEditData);
			this.mainMenuVELRETOR.MenuItems.Add(this.miAddNewPallet);
			this.mainMenuVELRETOR.MenuItems.Add(this.miDeletePallet);
			this.mainMenuVELRETOR.MenuItems.Add(this.menuItem8);
			this.mainMenuVELRETOR.MenuItems.Add(this.miTotalLife);
			// 
			// miImport
			// 
			resources.ApplyResources(this.miImport, "miImport");
			this.miImport.Type = TelmeDor.VelretorMenuItem.tItemMode.Update;
			this.miImport.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miImport_Command);
			// 
			// miExport
			// 
			resources.ApplyResources(this.miExport, "miExport");
			this.miExport.Type = TelmeDor.VelretorMenuItem.tItemMode.Update;
			this.miExport.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miExport_Command);
			// 
			// miSplitView
			// 
			resources.ApplyResources(this.miMoveToolView, "miSplitView");
			this.miMoveToolView.Type = TelmeDor.VelretorMenuItem.tItemMode.Choice;
			this.miMoveToolView.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miMoveToolView_Command);
			// 
			// menuItem3
			// 
			resources.ApplyResources(this.menuItem3, "menuItem3");
			this.menuItem3.Type = TelmeDor.VelretorMenuItem.tItemMode.Update;
			// 
			// miEditData
			// 
			resources.ApplyResources(this.miEditData, "miEditData");
			this.miEditData.Type = TelmeDor.VelretorMenuItem.tItemMode.Update;
			this.miEditData.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miEditData_Command);
			// 
			// miAddNewTool
			// 
			resources.ApplyResources(this.miAddNewPallet, "miAddNewTool");
			this.miAddNewPallet.Type = TelmeDor.VelretorMenuItem.tItemMode.Update;
			this.miAddNewPallet.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miAddNewPallet_Command);
			// 
			// miDeleteTool
			// 
			resources.ApplyResources(this.miDeletePallet, "miDeleteTool");
			this.miDeletePallet.Type = TelmeDor.VelretorMenuItem.tItemMode.Update;
			this.miDeletePallet.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miDeletePallet_Command);
			// 
			// menuItem8
			// 
			resources.ApplyResources(this.menuItem8, "menuItem8");
			this.menuItem8.Type = TelmeDor.VelretorMenuItem.tItemMode.Update;
			// 
			// miTotalLife
			// 
			resources.ApplyResources(this.miTotalLife, "miTotalLife");
			this.miTotalLife.Type = TelmeDor.VelretorMenuItem.tItemMode.Update;
			// 
			// mainMenuOperation
			// 
			this.mainMenuOperation.MenuItems.Add(this.menuOprColSHName);
			this.mainMenuOperation.MenuItems.Add(this.menuOprColSHToolRowId);
			this.mainMenuOperation.MenuItems.Add(this.menuOprColSHFigure);
			this.mainMenuOperation.MenuItems.Add(this.menuOprColSHToolLife);
			this.mainMenuOperation.MenuItems.Add(this.menuOprColSHHDGWIndex);
			this.mainMenuOperation.MenuItems.Add(this.menuOprColSHHDGWValue);
			this.mainMenuOperation.MenuItems.Add(this.menuOprColSHFeedSpindle);
			this.mainMenuOperation.MenuItems.Add(this.menuOprColSHUserData);
			this.mainMenuOperation.MenuItems.Add(this.menuOprViewSet);
			this.mainMenuOperation.MenuItems.Add(this.menuOprHelp);
			// 
			// menuOprColSHName
			// 
			resources.ApplyResources(this.menuOprColSHName, "menuOprColSHName");
			this.menuOprColSHName.Type = TelmeDor.VelretorMenuItem.tItemMode.Choice;
			this.menuOprColSHName.Command += new TelmeDor.VelretorMenuItem.tCommand(this.MenuOprColSHName_Command);
			// 
			// menuOprColSHToolRowId
			// 
			resources.ApplyResources(this.menuOprColSHToolRowId, "menuOprColSHToolRowId");
			this.menuOprColSHToolRowId.Type = TelmeDor.VelretorMenuItem.tItemMode.Choice;
			this.menuOprColSHToolRowId.Command += new TelmeDor.VelretorMenuItem.tCommand(this.MenuOprColSHToolRowId_Command);
			// 
			// menuOprColSHFigure
			// 
			resources.ApplyResources(this.menuOprColSHFigure, "menuOprColSHFigure");
			this.menuOprColSHFigure.Type = TelmeDor.VelretorMenuItem.tItemMode.Choice;
			this.menuOprColSHFigure.Command += new TelmeDor.VelretorMenuItem.tCommand(this.MenuOprColSHFigure_Command);
			// 
			// menuOprColSHToolLife
			// 
			resources.ApplyResources(this.menuOprColSHToolLife, "menuOprColSHToolLife");
			this.menuOprColSHToolLife.Type = TelmeDor.VelretorMenuItem.tItemMode.Choice;
			this.menuOprColSHToolLife.Command += new TelmeDor.VelretorMenuItem.tCommand(this.MenuOprColSHToolLife_Command);
			// 
			// menuOprColSHHDGWIndex
			// 
			resources.ApplyResources(this.menuOprColSHHDGWIndex, "menuOprColSHHDGWIndex");
			this.menuOprColSHHDGWIndex.Type = TelmeDor.VelretorMenuItem.tItemMode.Choice;
			this.menuOprColSHHDGWIndex.Command += new TelmeDor.VelretorMenuItem.tCommand(this.MenuOprColSHHDGWIndex_Command);
			// 
			// menuOprColSHHDGWValue
			// 
			resources.ApplyResources(this.menuOprColSHHDGWValue, "menuOprColSHHDGWValue");
			this.menuOprColSHHDGWValue.Type = TelmeDor.VelretorMenuItem.tItemMode.Choice;
			this.menuOprColSHHDGWValue.Command += new TelmeDor.VelretorMenuItem.tCommand(this.MenuOprColSHHDGWValue_Command);
			// 
			// menuOprColSHFeedSpindle
			// 
			resources.ApplyResources(this.menuOprColSHFeedSpindle, "menuOprColSHFeedSpindle");
			this.menuOprColSHFeedSpindle.Type = TelmeDor.VelretorMenuItem.tItemMode.Choice;
			this.menuOprColSHFeedSpindle.Command += new TelmeDor.VelretorMenuItem.tCommand(this.MenuOprColSHFeedSpindle_Command);
			// 
			// menuOprColSHUserData
			// 
			resources.ApplyResources(this.menuOprColSHUserData, "menuOprColSHUserData");
			this.menuOprColSHUserData.Type = TelmeDor.VelretorMenuItem.tItemMode.Choice;
			this.menuOprColSHUserData.Command += new TelmeDor.VelretorMenuItem.tCommand(this.MenuOprColSHUserData_Command);
			// 
			// menuOprViewSet
			// 
			resources.ApplyResources(this.menuOprViewSet, "menuOprViewSet");
			this.menuOprViewSet.Type = default(TelmeDor.VelretorMenuItem.tItemMode);
			this.menuOprViewSet.Command += new TelmeDor.VelretorMenuItem.tCommand(this.MenuOprViewSet_Command);
			// 
			// menuOprHelp
			// 
			resources.ApplyResources(this.menuOprHelp, "menuOprHelp");
			this.menuOprHelp.Type = TelmeDor.VelretorMenuItem.tItemMode.Choice;
			this.menuOprHelp.Command += new TelmeDor.VelretorMenuItem.tCommand(this.MenuOprHelp_Command);
			// 
			// dataListViewAll
			// 
			resources.ApplyResources(this.dataListViewAll, "dataListViewAll");
			this.dataListViewAll.Name = "dataListViewAll";
			// 
			// dataListViewManual
			// 
			resources.ApplyResources(this.dataListViewManual, "dataListViewManual");
			this.dataListViewManual.Name = "dataListViewManual";
			// 
			// CartridgeManagement
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			resources.ApplyResources(this, "$this");
			this.ClientSizeMain = new System.Drawing.Size(438, 450);
			this.Name = "CartridgeManagement";
			this.ClientPanel.ResumeLayout(false);
			this.EventSetChIndexChange += new TelmeDor.VELRETORFormPanel.EventSetChIndexChangeDelegate(this.SimpleToolTable_EventSetChIndexChange);
			this.ResumeLayout(false);

		}
	}
}
