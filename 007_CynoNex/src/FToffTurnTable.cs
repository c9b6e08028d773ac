/*
 * Shows a lathe tool-offset table in one of two layouts, picked by the constructor flag. The first
 * table has a geometry and a wear column per axis, radius columns and optional extra columns. The
 * second table has one column per axis. Which rows are hidden is kept per channel as 32-bit masks
 * in listAllchVisLines (first table) and listAllchVis2Lines (second table). These masks are read
 * from two ini files in the offset config path when the first-table list is still null. They are
 * rebuilt from the rows and written back when the column-based view is switched off. The menu
 * handlers, column-visibility switching and the value-halving command all map menu types and
 * column indexes onto this layout.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using CalraDor;
using AlnoTo;
using AlnoTo.Measure;
using AlnoTo.Parameters;
using TelmeDor;
using static TelmeDor.DataListView;
using MiriRel;
using GalveNia;

namespace CynoNex
{
	public partial class FToffTurnTable : OffsetTableBase
	{
		private int actColInd = -1;    // muss initialisiert werden !!!
		private int defWidth = 70;    // standard Spaltenbreite (m)
		/// <summary>
		/// Per-axis flags for X, Y, Z; SetVisibleMenuItem only switches the columns of axes whose
		/// flag is true.
		/// </summary>
		private bool[] IsAxisXYZ = new bool[3];
		private bool FirstTable = true;

		/// <summary>
		/// Wear limits are copied from the config once, when the form is created.
		/// </summary>
		double LimitWearMax = TelmeDor.Config.LimitWearValueMax;
		double LimitWearMin = TelmeDor.Config.LimitWearValueMin;
		/// <summary>
		/// Holds whether Ctrl was down in the last key event; cleared again on close.
		/// </summary>
		private bool bCtrlKeydown = false;
		private DataColumnItem columnVisibleItem;
		private IContainer components;

		public FToffTurnTable(int initIndex, int initChIndex, FormClassEnum initFormclass, string initComment, bool initFirstTable) :
			base(initIndex, initChIndex, initFormclass, initComment)
		{
			if (initFirstTable)
			{
				FormClass = FormClassEnum.turn2;
			}
			else
			{
				FormClass = FormClassEnum.turn3;
			}

			this.InitializeComponent();
			this.FormTypeDepend = true;
			this.dataListViewTable.RowHeadersTextMax = "N9999 ";
			this.dataListViewTable.ValidatingData +=
				new CancelDataEventHandler(this.dataListViewTable_ValidatingData);
			FirstTable = initFirstTable;
			if (!FirstTable) {
				this.miofftblmodify.Text = COffset_Language.WindowCommonCpy;
			}

			this.Index = initIndex;
			this.FormClass = initFormclass;
			// A channel index of 0 is replaced by one looked up from the parameters for the lathe
			// form type.
			if (initChIndex == 0) {
				initChIndex = GetChannelIndexFromParam(initChIndex, Params.FormTypeEnum.Lathe);
			}
			this.ChannelIndex = initChIndex;
			this.Comment = initComment;
			this.HelpId = "720";
			SetCaption();

			// The extra visibility entries 5 to 7 exist only for the first table with extra cells;
			// any other case passes -1.
			if (bMoreCell && FirstTable) {
				SetVisibleMenuText(true, 7);
				string strOnOff = TelmeDor.CommonText.OnOff;
				SetVisibleMenuTextItem(5, COffset_Language.LatheDir + "\r\n" + strOnOff);
				SetVisibleMenuTextItem(6, COffset_Language.WindowPhaseNType + "\r\n" + strOnOff);
				SetVisibleMenuTextItem(7, COffset_Language.LatheTExtra + "\r\n" + strOnOff);
			} else {
				SetVisibleMenuText(true, -1);
			}

			misubofftbl6.Text = COffset_Language.WindowCommonVisAll;
			misubofftbl6.Type = VelretorMenuItem.tItemMode.Radio;
			misubofftbl6.Command += new VelretorMenuItem.tCommand(miVisAllLines_Command);
			// The radio item starts in the state the list view already has for showing all rows.
			misubofftbl6.Checked = dataListViewTable.EnableVisibleAllItem;

			misubofftbl7.Text = COffset_Language.WindowCommonVisSet;
			misubofftbl7.Type = VelretorMenuItem.tItemMode.Radio;
			misubofftbl7.Command += new VelretorMenuItem.tCommand(miVisSetLines_Command);

			if (FirstTable) {
				GetToolNoseImage(true);
				if (bMoreCell) {
					GetToolTypeImageAll();
				}
			}

			// Must run before the first activation, because FToffTurnTable_EventFirstActivated
			// indexes listAllchVisLines by channel.
			LoadVisibleLines();
			dataListViewTable.EventClickOnColumn += new EventClickOnColumnDelegate(dataListViewTable_EventClickOnColumn);
			this.EventFirstActivated += new TelmeDor.VELRETORFormPanel.EventFirstActivatedDelegate(this.FToffTurnTable_EventFirstActivated);
		}

		// Nummern der Unsichtbar gesetzten Zeilen aktualisieren
		private void SetVisibleLinesNr()
		{
			try {
				TelmeDor.CMath.UIntBits uibits;
				uibits = new TelmeDor.CMath.UIntBits();
				if (FirstTable) {
					listAllchVisLines[base.ChannelIndex].Clear();
					bool bUsed = false;
					for (int ind = 0; ind < dataListViewTable.Items.Count; ind++) {
						int lineInd = ind % 32; // Modulo
						if (lineInd == 0) {
							if (bUsed) {
								bUsed = false;
								// A word is stored only when the next block of 32 rows begins; the
								// last, partial word is added after the loop.
								listAllchVisLines[base.ChannelIndex].Add(uibits.IntNumber);
							}
							uibits.IntNumber = 0xFFFFFFFF;
						}
						uibits[lineInd] = dataListViewTable.Items[ind].Visible;
						bUsed = true;
					}
					if (bUsed) {
						bUsed = false;
						listAllchVisLines[base.ChannelIndex].Add(uibits.IntNumber);
					}
				} else {
					// The second table creates its list on demand, because it may not have been
					// loaded from file.
					SecondVisListInit();
					listAllchVis2Lines[base.ChannelIndex].Clear();
					bool bUsed = false;
					for (int ind = 0; ind < dataListViewTable.Items.Count; ind++) {
						int lineInd = ind % 32; // Modulo
						if (lineInd == 0) {
							if (bUsed) {
								bUsed = false;
								listAllchVis2Lines[base.ChannelIndex].Add(uibits.IntNumber);
							}
							uibits.IntNumber = 0xFFFFFFFF;
						}
						uibits[lineInd] = dataListViewTable.Items[ind].Visible;
						bUsed = true;
					}
					if (bUsed) {
						bUsed = false;
						listAllchVis2Lines[base.ChannelIndex].Add(uibits.IntNumber);
					}
				}
			}
			catch
			{
				// Wird von serviceTests geworfen, aber soll ignoriert werden
			}
		}

		/// <summary>
		/// Creates one empty mask list per configured channel, but only if none exists; existing
		/// masks are kept.
		/// </summary>
		private void SecondVisListInit()
        {
			if (listAllchVis2Lines == null)
			{
				listAllchVis2Lines = new List<List<UInt32>>();
				for (int ch = 0; ch < Config.NumberOfChannels; ch++)
				{
					listAllchVis2Lines.Add(new List<UInt32>());
				}
			}
		}

		// Spaltenweises Sichtbarschalten
		private void miVisSetLines_Command()
		{
			columnVisibleItem.Visible = misubofftbl7.Checked;
			if (misubofftbl7.Checked) {
				dataListViewTable.ShowOnlyOneColumn(columnVisibleItem);
			} else {
				dataListViewTable.ShowOnlyOneColumn(null);
			}
			if (columnVisibleItem.Visible) {
				dataListViewTable.EnableVisibleAllItem = true;
			} else {
				SetVisAllLines();
				SetVisibleLinesNr();
				SaveVisibleLines();
			}
		}

		private void SaveVisibleLines()
		{
			try {
				if (listAllchVisLines == null)
				{
					return;
				}
				// Nothing is written at all when the first-table list was never created.
				using (StreamWriter useFile = new StreamWriter(Config.PathOffsConfig + "ToolOffsetTurnVisible.ini", false, Encoding.Default, 512)) {
					for (int ch = 0; ch < Config.NumberOfChannels; ch++) {
						if (Params.ArrayChannelsUsed[ch]) {
							useFile.WriteLine("CH" + (ch + 1));
							for (int ind = 0; ind < listAllchVisLines[ch].Count; ind++) {
								useFile.Write(listAllchVisLines[ch][ind] + ";");
								if ((ind % 7) == 0 && ind != 0) {
									useFile.WriteLine();
								}
							}
							useFile.WriteLine();
						}
					}
					useFile.Close();
				}
				if (listAllchVis2Lines != null)
				{

					using (StreamWriter useFile = new StreamWriter(Config.PathOffsConfig + "ToolOffsetTurn2Visible.ini", false, Encoding.Default, 512))
					{
						for (int ch = 0; ch < Config.NumberOfChannels; ch++)
						{
							if (Params.ArrayChannelsUsed[ch])
							{
								useFile.WriteLine("CH" + (ch + 1));
								for (int ind = 0; ind < listAllchVis2Lines[ch].Count; ind++)
								{
									useFile.Write(listAllchVis2Lines[ch][ind] + ";");
									if ((ind % 7) == 0 && ind != 0)
									{
										useFile.WriteLine();
									}
								}
								useFile.WriteLine();
							}
						}
						useFile.Close();
					}
				}
			}
			catch {
				// Wird von serviceTests geworfen, aber soll ignoriert werden
			}
		}

		/// <summary>
		/// Reads both mask files only when listAllchVisLines is still null; a later call returns
		/// before reading either file.
		/// </summary>
		private void LoadVisibleLines()
		{
			try {
				if (listAllchVisLines == null) {
					listAllchVisLines = new List<List<UInt32>>();
					for (int ch = 0; ch < Config.NumberOfChannels; ch++) {
						listAllchVisLines.Add(new List<UInt32>());
					}
				} else {
					return;
				}
				if (File.Exists(Config.PathOffsConfig + "ToolOffsetTurnVisible.ini")) {
					string strLine = "";
					using (StreamReader useFile = new StreamReader(
						Config.PathOffsConfig + "ToolOffsetTurnVisible.ini", Encoding.Default, true, 512)) {
						int chDetected = -1;
						int strLineLenPos = -1;
						while (!useFile.EndOfStream) {
							strLine = useFile.ReadLine();
							if (strLine != null && strLine.Length > 0) {
								// A header needs more than two characters and a case-insensitive
								// "CH" prefix. The text before '(' is parsed as a 1-based channel,
								// and the character just before '(' is dropped too: "CH2 (x)"
								// gives "2", which becomes channel index 1.
								if ((strLine.Length > 2) && (strLine.Substring(0, 2).ToUpper() == "CH")) {
									strLine = strLine.Remove(0, 2);
									strLineLenPos = strLine.IndexOf("(");
									if (strLineLenPos > -1) {
										strLine = strLine.Substring(0, strLineLenPos - 1);
									}
									chDetected = Convert.ToInt32(strLine) - 1;
									// The header line is emptied so that it is not parsed again as
									// data below.
									strLine = "";
								}

								// Data lines before the first header are ignored because
								// chDetected is still -1.
								if ((strLine.Length > 0) && (chDetected > -1)) {
									string[] strColLines = strLine.Split(';');
									// A line whose first field starts with '(' is skipped. Each
									// other non-empty field is parsed as a UInt32 and appended,
									// unless the channel lies beyond the list. A parse error ends
									// loading in the catch, leaving the lists partly filled.
									if ((strColLines.Length > 0) && (strColLines[0].Length > 0) && (strColLines[0][0] != '(')) {
										for (int ind = 0; ind < strColLines.Length; ind++) {
											if ((strColLines[ind].Length > 0) && (chDetected < listAllchVisLines.Count)) {
												listAllchVisLines[chDetected].Add(Convert.ToUInt32(strColLines[ind]));
											}
										}
									}
								}
							}
						}
						useFile.Close();
					}
				}
				// The second file is read whether or not the first one existed.
				if (File.Exists(Config.PathOffsConfig + "ToolOffsetTurn2Visible.ini"))
				{
					SecondVisListInit();
					string strLine = "";
					using (StreamReader useFile = new StreamReader(
						Config.PathOffsConfig + "ToolOffsetTurn2Visible.ini", Encoding.Default, true, 512))
					{
						int chDetected = -1;
						int strLineLenPos = -1;
						while (!useFile.EndOfStream)
						{
							strLine = useFile.ReadLine();
							if (strLine != null && strLine.Length > 0)
							{
								if ((strLine.Length > 2) && (strLine.Substring(0, 2).ToUpper() == "CH"))
								{
									strLine = strLine.Remove(0, 2);
									strLineLenPos = strLine.IndexOf("(");
									if (strLineLenPos > -1)
									{
										strLine = strLine.Substring(0, strLineLenPos - 1);
									}
									chDetected = Convert.ToInt32(strLine) - 1;
									strLine = "";
								}

								if ((strLine.Length > 0) && (chDetected > -1))
								{
									string[] strColLines = strLine.Split(';');
									if ((strColLines.Length > 0) && (strColLines[0].Length > 0) && (strColLines[0][0] != '('))
									{
										for (int ind = 0; ind < strColLines.Length; ind++)
										{
											if ((strColLines[ind].Length > 0) && (chDetected < listAllchVis2Lines.Count))
											{
												listAllchVis2Lines[chDetected].Add(Convert.ToUInt32(strColLines[ind]));
											}
										}
									}
								}
							}
						}
						useFile.Close();
					}
				}
			}
			catch {
				// Wird von serviceTests geworfen, aber soll ignoriert werden
			}
		}

		private Image[] imTDir = new Image[5];

		// Anzeige aller Zeilen
		private void miVisAllLines_Command()
		{
			AllLinesVisible = !AllLinesVisible;
			SetVisAllLines();
		}
		/// <summary>
		/// Both the menu check mark and the list view follow AllLinesVisible.
		/// </summary>
		private void SetVisAllLines()
		{
			misubofftbl6.Checked = AllLinesVisible;
			dataListViewTable.EnableVisibleAllItem = misubofftbl6.Checked;
		}

		/// <summary>
		/// When hidden rows are in use and masks exist for this channel, the scrollbar is
		/// recomputed. The second table also reacts to masks of the first table.
		/// </summary>
		private void FToffTurnTable_EventFirstActivated(Control sender)
		{
			try {
				if (!AllLinesVisible) {
					if (FirstTable) {
						if (listAllchVisLines[base.ChannelIndex].Count > 0) {
							dataListViewTable.InvalidateScrollbar(true);
						}
					}
					if (!FirstTable) {
						if ((listAllchVis2Lines != null && listAllchVis2Lines[base.ChannelIndex].Count > 0) || listAllchVisLines[base.ChannelIndex].Count > 0) {
							dataListViewTable.InvalidateScrollbar(true);
						}
					}
				}
			}
			catch {
				// Wird von serviceTests geworfen, aber soll ignoriert werden
			}
		}

		// aktuelle Spaltenbeschriftung übernehmen
		protected override void SetLanguageModified()
		{
			base.SetLanguageModified();
			if (GetAfterLoad()) {
				if (!FirstTable) {
					this.miofftblmodify.Text = COffset_Language.WindowCommonCpy;
				}
				var strOnOff = TelmeDor.CommonText.OnOff;
				if (bMoreCell && FirstTable) {
					SetVisibleMenuTextItem(5, COffset_Language.LatheDir + "\r\n" + strOnOff);
					SetVisibleMenuTextItem(6, COffset_Language.WindowPhaseNType + "\r\n" + strOnOff);
					SetVisibleMenuTextItem(7, COffset_Language.LatheTExtra + "\r\n" + strOnOff);
				}
				if (columnVisibleItem != null) {
					columnVisibleItem.Text = TelmeDor.CommonText.TextVisible;
				}
				misubofftbl6.Text = COffset_Language.WindowCommonVisAll;
				misubofftbl7.Text = COffset_Language.WindowCommonVisSet;
			}
		}

		/// <summary>
		/// Resyncs the menu and list view if AllLinesVisible changed while the form was inactive,
		/// then calls the base.
		/// </summary>
		protected override void OnActivated(EventArgs e)
		{
			try {
				if (misubofftbl6.Enabled && AllLinesVisible != misubofftbl6.Checked) {
					SetVisAllLines();
				}
			}
			catch {
				// Wird von serviceTests geworfen, aber soll ignoriert werden
			}
			base.OnActivated(e);
		}

		/// <summary>
		/// Removing handlers with new delegate instances works because C# delegate equality
		/// compares target and method.
		/// </summary>
		protected override void OnClosed(EventArgs e)
		{
			bCtrlKeydown = false;
			this.EventFirstActivated -= new TelmeDor.VELRETORFormPanel.EventFirstActivatedDelegate(
				this.FToffTurnTable_EventFirstActivated);
			if (dataListViewTable != null && !dataListViewTable.IsDisposed) {
				dataListViewTable.EventClickOnColumn -= new EventClickOnColumnDelegate(dataListViewTable_EventClickOnColumn);
			}

			base.OnClosed(e);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			bCtrlKeydown = e.Control;
			base.OnKeyDown(e);
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			bCtrlKeydown = e.Control;
			base.OnKeyUp(e);
		}

		/// <summary>
		/// Maps a menu type to table columns, offset by PlusCol. The first table uses csum 2, so
		/// axis i has geometry at i*2 and wear at i*2+1. Radius geometry and wear are at 6 and 7,
		/// type 2 is column 8, and the extra columns 9, 10 and 11 onward end before the last column
		/// and skip the visibility column. The second table uses csum 1 with axis columns 0–2 only.
		/// The comment is in the last column, or in column 0 when PlusCol &gt; 0 and
		/// VisibleCommentFront. Example: first table, PlusCol 1, axis 1 geometry is at 1*2+1 = 3.
		/// </summary>
		protected override void SetVisibleMenuItem(int type, bool visible)
		{
			int cntAxisMax = 3;
			int csum = 2;
			int sumall = 3;
			if (FirstTable)
			{
				sumall = 3;
				csum = 2;
			}
			else
			{
				sumall = 2;
				csum = 1;
			}



			// Only types 0–3 and the apply-all case (-1) recompute the scrollbar; types 4–6 do
			// not.
			bool refresh = ((type >= 0) && (type < 4));
			// A negative type reapplies every group from the stored bits in bitsVisibleColumnsT.
			if (type < 0)
			{
				refresh = true;

				for (int i = 0; i < cntAxisMax; i++)
				{
					if (IsAxisXYZ[i])
					{
						dataListViewTable.Columns[i * csum + PlusCol].Visible = bitsVisibleColumnsT[0];
					}
				}
				if (FirstTable)
				{
					dataListViewTable.Columns[sumall * csum + PlusCol].Visible = bitsVisibleColumnsT[0];
				}
				//type = 1
				if (FirstTable)
				{
					for (int i = 0; i < cntAxisMax; i++)
					{
						if (IsAxisXYZ[i])
						{
							dataListViewTable.Columns[i * csum + 1 + PlusCol].Visible = bitsVisibleColumnsT[1]; ;
						}
					}
					dataListViewTable.Columns[sumall * csum + 1 + PlusCol].Visible = bitsVisibleColumnsT[1];
				}

				if (FirstTable)
				{
					dataListViewTable.Columns[sumall * csum + 2 + PlusCol].Visible = bitsVisibleColumnsT[2];
				}

				dataListViewTable.Columns[dataListViewTable.Columns.Count - 1].Visible = bitsVisibleColumnsT[3] && !VisibleCommentFront;
				if (PlusCol > 0)
				{
					dataListViewTable.Columns[0].Visible = bitsVisibleColumnsT[3] && VisibleCommentFront;
				}
				if (FirstTable && bMoreCell)
				{
					dataListViewTable.Columns[sumall * csum + 2 + PlusCol + 1].Visible = bitsVisibleColumnsT[4];
					dataListViewTable.Columns[sumall * csum + 2 + PlusCol + 2].Visible = bitsVisibleColumnsT[5];
					for (int ind = (sumall * csum + 2 + PlusCol + 3);
							ind < dataListViewTable.Columns.Count - 1; ind++) {
						if (dataListViewTable.Columns[ind] != columnVisibleItem) {
							dataListViewTable.Columns[ind].Visible = bitsVisibleColumnsT[6];
						}
					}
				}
			}
			else
			{
				if (type == 0)
				{
					for (int i = 0; i < cntAxisMax; i++)
					{
						if (IsAxisXYZ[i])
						{
							dataListViewTable.Columns[i * csum + PlusCol].Visible = visible;
						}
					}
					if (FirstTable)
					{
						dataListViewTable.Columns[sumall * csum + PlusCol].Visible = visible;
					}
				}
				else if (type == 1)
				{
					if (FirstTable)
					{
						for (int i = 0; i < cntAxisMax; i++)
						{
							if (IsAxisXYZ[i])
							{
								dataListViewTable.Columns[i * csum + 1 + PlusCol].Visible = visible;
							}
						}
						dataListViewTable.Columns[sumall * csum + 1 + PlusCol].Visible = visible;
					}


				}
				else if (type == 2)
				{
					if (FirstTable)
					{
						dataListViewTable.Columns[sumall * csum + 2 + PlusCol].Visible = visible;
					}
				}
				else if (type == 3)
				{
					dataListViewTable.Columns[dataListViewTable.Columns.Count - 1].Visible = visible && !VisibleCommentFront;
					if (PlusCol > 0)
					{
						dataListViewTable.Columns[0].Visible = visible && VisibleCommentFront;
					}
				}

				else if (type == 4)
				{

					if (FirstTable && bMoreCell)
					{
						dataListViewTable.Columns[sumall * csum + 2 + PlusCol + 1].Visible = visible;
					}
				}
				else if (type == 5)
				{
					if (FirstTable && bMoreCell)
					{
						dataListViewTable.Columns[sumall * csum + 2 + PlusCol + 2].Visible = visible;
					}
				}
				else if (type == 6)
				{
					if (FirstTable && bMoreCell)
					{
						for (int ind = (sumall * csum + 2 + PlusCol + 3);
							ind < dataListViewTable.Columns.Count - 1; ind++) {
							if (dataListViewTable.Columns[ind] != columnVisibleItem) {
								dataListViewTable.Columns[ind].Visible = visible;
							}
						}
					}
				}
			}

			if (refresh)
			{
				dataListViewTable.InvalidateScrollbar(true);
			}


			base.SetVisibleMenuItem(type, visible);
		}

		// Funktionsaufruf bei Momentanwert-/Eingabespalte verdoppeln/zu halbieren
		protected override void miofftblDim_Command() {

            try
            {
				if (!CUser.GetPermissions(this, 2))
				{
					return;
				}

				int col = dataListViewTable.CurrentColIndex;

				// A front comment column is mapped to the last column, which the following checks
				// then leave untouched.
				if (PlusCol > 0 && col == 0)
				{
					col = dataListViewTable.Columns.Count - 1;
				}
				if (col < (dataListViewTable.Columns.Count - 1)) {
					col -= PlusCol;
				}
				// Column 8 after removing PlusCol is the type-2 column in the first table, and
				// nothing is done for it.
				if ((col - 6) == 2)
				{

				}
				else
				{
					if (col < (dataListViewTable.Columns.Count - 1))
					{
						double dValue = double.NaN;
						double dValueDim = 1;

						int csum = 2;
						if (!FirstTable)
						{
							csum = 1;
						}
						// Axis index from the column. In the first table, column 5 gives axis 2,
						// and 5 % 2 = 1 selects wear.
						int ind = col / csum;

						int indMax = 3;

						// The tool is addressed by its global number with channel index -1, unless
						// NewSaveToFram is set; then the row index and channel are used instead.
						int toolNoGeom = COffset.CalGlobalToolOffsetNumber(ChannelIndex, dataListViewTable.CurrentRowIndex, Params.FormTypeEnum.Lathe);
						int chIndex = -1;
						if (Config.NewSaveToFram)
						{
							toolNoGeom = dataListViewTable.CurrentRowIndex;
							chIndex = ChannelIndex;
						}
						if (ind < indMax)
						{
							if (ind < 0)
							{
								return;
							}
							int AxisIndex = COffsetInterface.TurnBaseAxisGlobal[ChannelIndex][ind];
							if (AxisIndex > -1)
							{
								if (AlnoTo.Measure.Axes.AxData[AxisIndex].Diam)
								{
									dValueDim = 2;
								}
							}
							if ((col % csum) == 0)
							{
								dValue = COffsetInterface.ToolOffsetTurn.Geom[chIndex, toolNoGeom, ind, FirstTable];
							}
							else
							{
								dValue = COffsetInterface.ToolOffsetTurn.Wear[chIndex, toolNoGeom, ind, FirstTable];
							}
						}
						else
						{

							// Past the axes, only columns 6 and 7 give radius geometry and wear.
							// Any other column leaves dValue as NaN, so nothing is sent.
							if ((col - indMax * 2) == 0)
							{
								dValue = COffsetInterface.ToolOffsetTurn.RGeom[chIndex, toolNoGeom, FirstTable];
							}
							else if ((col - indMax * 2) == 1)
							{
								dValue = COffsetInterface.ToolOffsetTurn.RWear[chIndex, toolNoGeom, FirstTable];
							}
						}

						if (!Double.IsNaN(dValue))
						{
							dataListViewTable.ValueHalfing(dValue * (dValueDim / 2));
						}
					}
				}
			}
			catch (Exception exception)
			{
				string msg = Config.GetMemoryException(exception);
				msg = msg + " - " + exception.StackTrace;
				CMessages.SetMsgFromCSharp(0, 0x09, 0x0386, 11, 0, 0, 0, msg);
				try
				{
					VELRETORMessageBox.Show(null, msg);
				}
				catch
				{

				}
			}
		}
	}
}
