/*
 * Builds and refreshes the turning tool-offset grid for one channel, in a first-table or
 * second-table layout chosen by FirstTable. SetControlProperties rebuilds the grid from scratch:
 * wear limits, edit lock, columns, rows and row visibility, then restored column widths through
 * ColWidthsGet. SetAxisProperties later rewrites only the axis column headers, using the same
 * index mapping as the build. ColWidthsSet and ColWidthsGet share the per-channel string
 * ColumnWidthArr, and both skip the inserted visibility column. DeleteAll clears every offset row
 * of a channel through DelThisGroup, counting rows by the same rule the build uses.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using CalraDor;
using AlnoTo;
using TelmeDor;
using MiriRel;
using GalveNia;
using AlnoTo.Parameters;
using static TelmeDor.DataListView;
using static TelmeDor.CMath;

namespace CynoNex
{
	public partial class FToffTurnTable : OffsetTableBase
	{
        public override void SetControlProperties()
		{
            // A positive per-channel limit wins and gives a symmetric range, e.g. 0.5 gives -0.5
            // to 0.5; otherwise the configured maximum is used.
            if (COffsetInterface.LimitOfWearChannels[ChannelIndex] > 0)
            {
                LimitWearMax = COffsetInterface.LimitOfWearChannels[ChannelIndex];
                LimitWearMin = -1 * LimitWearMax;
            }
            else
            {
                LimitWearMax = Config.LimitWearValueMax;
                // Inch channels convert the configured value from millimetres, so a value of 1.0
                // becomes about 0.0394.
                if(Params.Channel[ChannelIndex].Inch)
                {
                    LimitWearMax = Config.LimitWearValueMax / 25.4;
                }
                LimitWearMin = -1 * LimitWearMax;
            }

            // Only the second table takes its edit lock from machine parameter 1414; the first
            // table's ReadOnly is not set here.
            if (!FirstTable)
            {
                try
                {
                    long rr = 0;
                    TypeCode tc = TypeCode.Empty;
                    // A negative return counts as a failed read and locks the table; bit 0x10 of
                    // the value read into rr unlocks it. If the call throws, the empty catch
                    // leaves ReadOnly as it was.
                    if (0 <= AlnoTo.Direct.Parameters.Params.GetInt64(1414, (uint)ChannelIndex, AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref rr, ref tc))
                    {
                        if ((rr & 0x10) != 0)
                        {
                            dataListViewTable.ReadOnly = false;
                        }
                        else
                        {
                            dataListViewTable.ReadOnly = true;
                        }
                    }
                    else
                        dataListViewTable.ReadOnly = true;
                }
                catch
                {
                }
            }

            SetAxisNames();


            // Rows exist only for lathe channels, or for mill channels with mill-lathe correction
            // enabled; every other channel gets zero rows. DeleteAll repeats this rule, so the two
            // must change together.
            int toolOffsetCount = COffsetInterface.ToolOffsetOfChannels[ChannelIndex];
            if (Params.Channel[ChannelIndex].Type != Params.FormTypeEnum.Lathe)
            {
                if (Params.Channel[ChannelIndex].Type != Params.FormTypeEnum.Mill || !COffsetInterface.EnabledMillLatheCorr[ChannelIndex])
                    toolOffsetCount = 0;
            }
            // With 64 offsets this gives "N1 - N64" on a new line.
            DeleteArrayText = "\r\nN1 - N" + toolOffsetCount;


            // The visibility column is created once and reused across rebuilds, since the clear
            // below drops it from the grid but not from this field.
            if (columnVisibleItem == null)
            {
                columnVisibleItem = new DataColumnItem();
                columnVisibleItem.Text = TelmeDor.CommonText.TextVisible;
                columnVisibleItem.Visible = false;
                columnVisibleItem.CellType = TelmeDor.CellType.CheckBox;
                columnVisibleItem.TextAlign = TelmeDor.TextAlignH.Center;
                columnVisibleItem.Width = defWidth * 3;
            }
			
			dataListViewTable.Items.Clear();
			dataListViewTable.Columns.Clear();

            // Modal group 6 values 20 or 70 select the inch unit label; any other value shows
            // millimetres.
            if (AlnoTo.Channel.ModalInfo.Ggroup[ChannelIndex, 6] == 20 || AlnoTo.Channel.ModalInfo.Ggroup[ChannelIndex, 6] == 70)
                dataListViewTable.RowHeadersText = '[' + TelmeDor.CommonText.TextUnitInch + ']';
            else
                dataListViewTable.RowHeadersText = '[' + TelmeDor.CommonText.TextUnitMm + ']';


			// Layouts: 10 columns, or 20 when bMoreCell is set; the second table always uses 4,
			// whatever bMoreCell is. PlusCol then adds the extra front columns.
			int colCount = 10;
			if (bMoreCell)
				colCount = 20;

			if (!FirstTable)
				colCount = 4;

            colCount += PlusCol;

			// cInd is the logical column index. With PlusCol 1 and 11 columns, i = 0 and i = 10
			// both map to the comment, and i = 1..9 map to cInd 0..8.
			for (int i = 0; i < colCount; i++)
			{
                int cInd = 0;
                // && binds tighter than ||, so the last column is always a comment, and column 0
                // is one only when PlusCol is positive.
                if (PlusCol > 0 && i == 0 || i == colCount - 1)
                    cInd = colCount - 1;
                else
                    cInd = i - PlusCol;

				dataListViewTable.Columns.Add(new DataColumnItem());
				dataListViewTable.Columns[i].CellType = TelmeDor.CellType.TextBox;
                dataListViewTable.Columns[i].TextAlign = TelmeDor.TextAlignH.Center;
                dataListViewTable.Columns[i].Width = defWidth;

                // Every column starts with a four-entry combo list; the comment and combo-box
                // branches below clear and replace it.
                dataListViewTable.Columns[i].ComboList.Add("False");
                dataListViewTable.Columns[i].ComboList.Add("True");

                dataListViewTable.Columns[i].ComboList.Add("True");
                dataListViewTable.Columns[i].ComboList.Add("True");

				if (cInd == colCount - 1) // Comment
				{
					dataListViewTable.Columns[i].Text = COffset_Language.Comment;

                    // The comment column keeps one combo entry and is twice the default width,
                    // which matches the width ColWidthsSet and ColWidthsGet treat as its default.
                    dataListViewTable.Columns[i].ComboList.Clear();
                    dataListViewTable.Columns[i].ComboList.Add("True");

                    dataListViewTable.Columns[i].Width = defWidth * 2;

                    // A front and a back comment column both exist when PlusCol is positive;
                    // VisibleCommentFront shows exactly one of them, and only while visibility bit
                    // 3 is set.
                    if (PlusCol > 0 && i == 0)
                        dataListViewTable.Columns[i].Visible = bitsVisibleColumnsT[3] && VisibleCommentFront;
                    else
                        dataListViewTable.Columns[i].Visible = bitsVisibleColumnsT[3] && !VisibleCommentFront;
				}
				else
				{
					// The first table pairs geometry and wear per axis, so cInd 0..5 give axes
					// 0..2. The second table has one column per axis.
					int val = (cInd / 2);
					if(!FirstTable)
						val = (cInd);
					if(val < 3)
					{
						int iAxis = COffsetInterface.TurnBaseAxisGlobal[ChannelIndex][val];
						dataListViewTable.Columns[i].Text = "";
                        if (iAxis > -1 && AlnoTo.Measure.Axes.AxData[iAxis].Diam)
                            dataListViewTable.Columns[i].Text = "Ø";

						dataListViewTable.Columns[i].Text += COffsetInterface.TurnBaseAxisGlobalName[ChannelIndex][val] + " ";
                        // An odd cInd in the first table is the wear column: cInd 3 gives axis 1
                        // wear, and cInd 2 gives axis 1 geometry.
                        if (FirstTable && ((cInd + 1) % 2) != 1)
                            dataListViewTable.Columns[i].Text += COffset_Language.wear;
                        else
                            dataListViewTable.Columns[i].Text += COffset_Language.geometry;
                        // Axis columns with no assigned axis (index -1) are hidden and marked as
                        // absent in IsAxisXYZ.
                        IsAxisXYZ[val] = (iAxis > -1);
                        dataListViewTable.Columns[i].Visible = (iAxis > -1);
					}
					else // R
					{
						// In the second-table layout any column past the three axes is hidden.
						if(!FirstTable)
							dataListViewTable.Columns[i].Visible = false;

						// cInd 6 is R geometry, 7 is R wear, and 8 is the Q value.
						if(cInd + 1 - 6 == 1)
						{
							dataListViewTable.Columns[i].Text = "R " + COffset_Language.geometry;
						}
						else if(cInd + 1 - 6 == 2)
						{
							dataListViewTable.Columns[i].Text = "R " + COffset_Language.wear;
						}
						else if(cInd + 1 - 6 == 3)
						{
							dataListViewTable.Columns[i].Text = COffset_Language.Q_value;
							dataListViewTable.Columns[i].CellType = TelmeDor.CellType.ComboBox;	
							if(dataListViewTable.Columns[i].ComboList == null)
								dataListViewTable.Columns[i].ComboList = new DataComboList();
							else
								dataListViewTable.Columns[i].ComboList.Clear();
							// Q values 0..9 are stored as the combo value, each with the matching
							// image from imQs.
							for(int j = 0; j <= 9; ++j)
							{
								dataListViewTable.Columns[i].ComboList.Add(j.ToString(), j, imQs[j]);
							}
						}
						else if(bMoreCell)
						{
							// MillDir
							int z = cInd + 1 - 6 - 3;
							// With bMoreCell set, z = cInd - 8, so cInd 9 gives z 1 (direction)
							// and cInd 18 gives z 10 (extra D), filling the 20-column layout up to
							// its trailing comment.
							if(z == 1)
							{
								dataListViewTable.Columns[i].Text = COffset_Language.LatheDir;
								dataListViewTable.Columns[i].CellType = TelmeDor.CellType.ComboBox;		
						
								if(dataListViewTable.Columns[i].ComboList == null)
									dataListViewTable.Columns[i].ComboList = new DataComboList();
								else
									dataListViewTable.Columns[i].ComboList.Clear();
						
															// Five direction entries with stored values 0..4,
															// each paired with its image from imTDir.
															dataListViewTable.Columns[i].ComboList.Add(COffset_Language.MillToolDir1, 0, imTDir[0]);						
															dataListViewTable.Columns[i].ComboList.Add(COffset_Language.MillToolDir2, 1, imTDir[1]);						
															dataListViewTable.Columns[i].ComboList.Add(COffset_Language.MillToolDir3, 2, imTDir[2]);						
															dataListViewTable.Columns[i].ComboList.Add(COffset_Language.MillToolDir4, 3, imTDir[3]);						
															dataListViewTable.Columns[i].ComboList.Add(COffset_Language.MillToolDir5, 4, imTDir[4]);						
							}
							else if(z == 2)
							{
								dataListViewTable.Columns[i].Text = COffset_Language.WindowPhaseNType;
								dataListViewTable.Columns[i].CellType = TelmeDor.CellType.ComboBox;		
						
								if(dataListViewTable.Columns[i].ComboList == null)
									dataListViewTable.Columns[i].ComboList = new DataComboList();
								else
									dataListViewTable.Columns[i].ComboList.Clear();
						
								// If imType is null the type column gets no entries at all.
								if (imType != null)
								{
									dataListViewTable.Columns[i].ComboList.Add(COffset_Language.MillTypeNone, 0, imType[0]);						//None
						
									// Lathe types store the odd values 21 to 27 and use images
									// 12..15, while the mill types below store 1..11 and use
									// images 1..11.
									dataListViewTable.Columns[i].ComboList.Add(COffset_Language.LatheType1, 21, imType[12]);
									dataListViewTable.Columns[i].ComboList.Add(COffset_Language.LatheType2, 23, imType[13]);
									dataListViewTable.Columns[i].ComboList.Add(COffset_Language.LatheType3, 25, imType[14]);
									dataListViewTable.Columns[i].ComboList.Add(COffset_Language.LatheType4, 27, imType[15]);
						
									dataListViewTable.Columns[i].ComboList.Add(COffset_Language.MillType1, 1, imType[1]);						
									dataListViewTable.Columns[i].ComboList.Add(COffset_Language.MillType2, 2, imType[2]);						
									dataListViewTable.Columns[i].ComboList.Add(COffset_Language.MillType3, 3, imType[3]);						
									dataListViewTable.Columns[i].ComboList.Add(COffset_Language.MillType4, 4, imType[4]);						
									dataListViewTable.Columns[i].ComboList.Add(COffset_Language.MillType5, 5, imType[5]);						
									dataListViewTable.Columns[i].ComboList.Add(COffset_Language.MillType6, 6, imType[6]);						
									dataListViewTable.Columns[i].ComboList.Add(COffset_Language.MillType7, 7, imType[7]);						
									dataListViewTable.Columns[i].ComboList.Add(COffset_Language.MillType8, 8, imType[8]);						
									dataListViewTable.Columns[i].ComboList.Add(COffset_Language.MillType9, 9, imType[9]);						
									dataListViewTable.Columns[i].ComboList.Add(COffset_Language.MillType10, 10, imType[10]);						
									dataListViewTable.Columns[i].ComboList.Add(COffset_Language.MillType11, 11, imType[11]);						
								}
                            }
							else if(z == 3)
							{
								// The subtype column is a plain text box, so its combo list is
								// emptied.
								dataListViewTable.Columns[i].Text = COffset_Language.LatheTypeSub;		
						
								dataListViewTable.Columns[i].CellType = TelmeDor.CellType.TextBox;
																
								if(dataListViewTable.Columns[i].ComboList == null)
									dataListViewTable.Columns[i].ComboList = new DataComboList();
								else
									dataListViewTable.Columns[i].ComboList.Clear();
						
							}
							else if(z == 4)
							{
								dataListViewTable.Columns[i].Text = COffset_Language.LatheTWidth;		
						
							}
							else if(z == 5)
							{
								dataListViewTable.Columns[i].Text = COffset_Language.LatheTLength;		
							}
							else if(z == 6)
							{
								dataListViewTable.Columns[i].Text = COffset_Language.LatheTAngle;		
							}
							else if(z == 7)
							{
								dataListViewTable.Columns[i].Text = COffset_Language.LatheTAngleBottom;	
							}
							else if(z == 8)
							{
								dataListViewTable.Columns[i].Text = COffset_Language.LatheTThink;		
							}
							else if(z == 9)
							{
								dataListViewTable.Columns[i].Text = COffset_Language.LatheTExtra + "C";		
							}
							else if(z == 10)
							{
								dataListViewTable.Columns[i].Text = COffset_Language.LatheTExtra + "D";		
							}
						}
					}
				}
			}

			// The visibility column is placed just before the trailing comment column. The width
			// code skips it, and its stored widths index shifts by one after it.
			dataListViewTable.Columns.Insert(dataListViewTable.Columns.Count - 1, columnVisibleItem);

			// Restores saved widths now that every column, including the visibility column,
			// exists.
			ColWidthsGet();
            if (FirstTable)
            {
                // Row header images from imType are shown only in the 20-column first-table
                // layout.
                dataListViewTable.RowHeadersImageVisible = bMoreCell;
                dataListViewTable.RowHeadersImageList = imType;
                dataListViewTable.RowHeadersImageWidth = 32;
            }
                
            // Row visibility is packed 32 rows per stored uint: row 40 uses word 1, bit 8.
            UIntBits chVisibleLine = new UIntBits();
            int intch = 0;
            int bitch = 0;

			for (int j = 0; j < toolOffsetCount; ++j)
			{
                dataListViewTable.Items.Add(new DataListViewItem());

				dataListViewTable.Items[j].Text = "N" + (j + 1).ToString();
                
				for (int i = 0; i < dataListViewTable.Columns.Count; ++i)
				{
					dataListViewTable.Items[j].SubItems.Add("");
				}

                // The first table, or a second table with no list of its own, reads
                // listAllchVisLines; otherwise listAllchVis2Lines is used.
                if (FirstTable || listAllchVis2Lines == null)
                {
                    if (listAllchVisLines != null && listAllchVisLines[ChannelIndex].Count > intch)
                    {
                        // A new word is loaded at rows 0, 32, 64 and so on. intch advances at each
                        // of these rows except the first.
                        bitch = (j % 32);

                        if (bitch == 0) // every 32 line
                        {
                            if (j != 0) // not first
                                intch++;

                            // When the stored words run out, all bits are set, so that row is
                            // shown; later rows fail the outer count check and are not assigned.
                            if (listAllchVisLines[ChannelIndex].Count > intch)
                                chVisibleLine.IntNumber = listAllchVisLines[ChannelIndex][intch];
                            else
                                chVisibleLine.IntNumber = uint.MaxValue;
                        }
                        dataListViewTable.Items[j].Visible = chVisibleLine[bitch];
                    }
                        
                }
                else if(listAllchVis2Lines != null && listAllchVis2Lines[ChannelIndex].Count > intch)
                {
                    // Same 32-rows-per-word decoding as above, applied to the second table's own
                    // list.
                    bitch = (j % 32);

                    if (bitch == 0) // every 32 line
                    {
                        if (j != 0) // not first
                            intch++;

                        if (listAllchVis2Lines[ChannelIndex].Count > intch)
                            chVisibleLine.IntNumber = listAllchVis2Lines[ChannelIndex][intch];
                        else
                            chVisibleLine.IntNumber = uint.MaxValue;
                    }
                    dataListViewTable.Items[j].Visible = chVisibleLine[bitch];
                }
           }

            // Redraws after the rebuild, then lets the base class finish its own setup.
            dataListViewTable.RowHeadersCommon = COffsetInterface.ToolOffsetCommonT;
            dataListViewTable.InvalidateScrollbar(false);
			dataListViewTable.InvalidateColumn();

			base.SetControlProperties();
		}

		protected override void SetAxisProperties(bool statuschange)
		{
			// Headers are rewritten only when statuschange is false; for a status change nothing
			// is updated, not even the base call.
			if(statuschange)
				return;

			// Recomputes the column count and the cInd mapping exactly as SetControlProperties
			// did, so header i matches the column built at i.
			int colCount = 10;
			if(bMoreCell)
				colCount = 20;

			if(!FirstTable)
				colCount = 4;

            colCount += PlusCol;

			int cInd = 0;
			for(int i = 0; i < colCount; ++i)
			{
                if (PlusCol > 0 && i == 0 || i == colCount - 1)
                    cInd = colCount - 1;
                else
                    cInd = i - PlusCol;

				if(cInd != colCount - 1) // Comment
				{
					int baseAxis = (cInd / 2);
					if(!FirstTable)
						baseAxis = (cInd);

					if(baseAxis < 3)
					{
						int iAxis = COffsetInterface.TurnBaseAxisGlobal[ChannelIndex][baseAxis];
						string val = "";

                        if (iAxis > -1 && AlnoTo.Measure.Axes.AxData[iAxis].Diam)
							val = "Ø";

						val += COffsetInterface.TurnBaseAxisGlobalName[ChannelIndex][baseAxis] + " ";
						if (FirstTable && ((cInd + 1) % 2) != 1)
							val += COffset_Language.wear;
						else
							val += COffset_Language.geometry;
                        // The count guard skips headers when the grid has fewer columns than
                        // expected, e.g. before the first build.
                        if (dataListViewTable.Columns.Count > i)
                            dataListViewTable.Columns[i].Text = val;
					}
				}
			}

			dataListViewTable.InvalidateColumn();
			base.SetAxisProperties(statuschange);
		}

        protected override void ColWidthsSet()
        {
            try
            {
                // bDef records whether any width differs from its default: defWidth, or twice that
                // for the last column.
                bool bDef = false;
                string cWidthsStr = "";
                // Front columns below PlusCol and the visibility column are left out, so stored
                // positions count from the first data column.
                for (int i = PlusCol; i < dataListViewTable.Columns.Count; i++)
                {
                    if (dataListViewTable.Columns[i] != columnVisibleItem)
                    {
                        if (i != dataListViewTable.Columns.Count - 1)
                        {
                            if (dataListViewTable.Columns[i].Width != defWidth)
                                bDef = true;
                        }
                        else
                        {
                            if (dataListViewTable.Columns[i].Width != defWidth * 2)
                                bDef = true;
                        }

                        // Each width is followed by ';'. With defWidth 80 and one change the
                        // result is like "80;90;...;160;", whose trailing ';' splits into an empty
                        // last item.
                        cWidthsStr += dataListViewTable.Columns[i].Width + ";";
                    }
                }
                // If every width is the default, an empty string is stored, which ColWidthsGet
                // reads back as all defaults.
                if (!bDef)
                    cWidthsStr = "";

                if (ColumnWidthArr[ChannelIndex] == null || ColumnWidthArr[ChannelIndex].Length != cWidthsStr.Length ||  ColumnWidthArr[ChannelIndex] != cWidthsStr)
                {
                    ColumnWidthArr[ChannelIndex] = cWidthsStr;
                }
            }
            catch
            {
            }

            base.ColWidthsSet();
        }

        protected override void ColWidthsGet()
        {
            try
            {
                // With nothing stored, the method returns before base.ColWidthsGet runs.
                if (ColumnWidthArr[ChannelIndex] == null)
                    return;
                // Empty items, such as the one after the trailing ';' or an empty stored string,
                // stay 0 and mean "use the default".
                string[] cWidths = ColumnWidthArr[ChannelIndex].Split(';');
                int[] arrWidths = new int[cWidths.Length];
                for (int i = 0; i < cWidths.Length; i++)
                {
                    if (cWidths[i].Length > 0)
                        arrWidths[i] = System.Convert.ToInt32(cWidths[i]);
                }
                bool isChanged = false;
                bool bIsVisCol = false;
                int addInd = 0;
                for (int i = PlusCol; i < dataListViewTable.Columns.Count; i++)
                {
                    bIsVisCol = false;
                    // From the visibility column onward, addInd is 1, so the stored index skips
                    // that column, which ColWidthsSet never wrote.
                    if (dataListViewTable.Columns[i] == columnVisibleItem)
                    {
                        bIsVisCol = true;
                        addInd = 1;
                    }

                    // A positive stored width is applied to every column except the visibility
                    // column; a zero or missing entry falls to the default branch.
                    if (i - PlusCol < arrWidths.Length && arrWidths[i - PlusCol - addInd] > 0)
                    {
                        if (!bIsVisCol && dataListViewTable.Columns[i].Width != arrWidths[i - PlusCol - addInd])
                        {
                            isChanged = true;
                            dataListViewTable.Columns[i].Width = arrWidths[i - PlusCol - addInd];
                            // The front comment column at index 0 sits outside this loop and
                            // copies the trailing comment column's width.
                            if (PlusCol > 0 && i == dataListViewTable.Columns.Count - 1)
                                dataListViewTable.Columns[0].Width = dataListViewTable.Columns[i].Width;
                        }
                    }
                    else
                    {
                        // Defaults match the build: 2× for comment columns, 3× for the visibility
                        // column, and defWidth for the rest.
                        int defWidthCheck = defWidth;
                        if (PlusCol > 0 && i == 0 || i == dataListViewTable.Columns.Count - 1)
                            defWidthCheck = defWidth * 2;
                        else if (dataListViewTable.Columns[i] == columnVisibleItem)
                            defWidthCheck = defWidth * 3;

                        if (dataListViewTable.Columns[i].Width != defWidthCheck)
                        {
                            isChanged = true;
                            dataListViewTable.Columns[i].Width = defWidthCheck;
                            if (PlusCol > 0 && i == dataListViewTable.Columns.Count - 1)
                                dataListViewTable.Columns[0].Width = dataListViewTable.Columns[i].Width;
                        }
                    }
                }

                // The scrollbar is redone only if some width actually changed.
                if (isChanged)
                    dataListViewTable.InvalidateScrollbar(true);
            }
            catch
            {
            }

            base.ColWidthsGet();
        }

		public override void SetSubFormProperties()
		{
			// Each view-axis flag becomes form property 10 + i, written as "True" or "False".
			for(int i = 0; i < CViewAxisList.GetViewAxisListCount(ChannelIndex); i++)
			{
				bool isVisible = CViewAxisList.GetViewAxisListItem(ChannelIndex, i);
				SetFormProperties(i + 10, Convert.ToString(isVisible));
			}
		}

		public override void SetCaption()
		{
			// The caption follows the table kind.
			if(FirstTable)
				Caption = COffset_Language.Tool_offset_Turn_tableA;
			else
				Caption = COffset_Language.Tool_offset_Turn_tableB;
		}

		public override void DeleteAll(bool bStartstop, int chIndex)
		{
            // An out-of-range channel index falls back to the channel this table shows.
            if (chIndex < 0 || chIndex >= Config.NumberOfChannels)
                chIndex = ChannelIndex;

			// The lock checked is this table's own, as set from parameter 1414, even when chIndex
			// names another channel.
			if(dataListViewTable.ReadOnly)
			{
				VELRETORMessageBox.Show(this, "N1414 SGC parameter!");
                return;
			}

            // Without delete permission nothing is changed.
            if (!CUser.GetPermissions(this, (uint)CUser.Permission.ToolOffsetEditDelete))
                return;

            // With bStartstop and NewSaveToFram, the deletions are bracketed by ImportStartStop
            // calls: false before, true after. The first table covers three table types and the
            // second covers one.
            if (bStartstop && Config.NewSaveToFram)
            {
                if (FirstTable)
                {
                    AlnoTo.Direct.Channel.Tables.SetToolOffset_ImportStartStop(AlnoTo.Direct.Channel.Tables.TablesType.ID_TURNOFF, false);
                    AlnoTo.Direct.Channel.Tables.SetToolOffset_ImportStartStop(AlnoTo.Direct.Channel.Tables.TablesType.ID_TURNSOLIDOFF, false);
                    AlnoTo.Direct.Channel.Tables.SetToolOffset_ImportStartStop(AlnoTo.Direct.Channel.Tables.TablesType.ID_TURNHOLDEROFF, false);
                }
                else
                {
                    AlnoTo.Direct.Channel.Tables.SetToolOffset_ImportStartStop(AlnoTo.Direct.Channel.Tables.TablesType.ID_TURN2OFF, false);
                }
            }

			// Uses the same row-count rule as SetControlProperties, but for chIndex, so a channel
			// with no turning rows deletes nothing.
			int toolOffsetCount = COffsetInterface.ToolOffsetOfChannels[chIndex];
			if(Params.Channel[chIndex].Type != Params.FormTypeEnum.Lathe)
			{
                if (Params.Channel[chIndex].Type != Params.FormTypeEnum.Mill || !COffsetInterface.EnabledMillLatheCorr[chIndex])
                    toolOffsetCount = 0;
			}
			
			// Each row index of the chosen channel is passed to DelThisGroup along with the table
			// kind.
			for(int i = 0; i < toolOffsetCount; i++)
			{
				DelThisGroup(i, FirstTable);
			}

            // Closes the bracket opened above for the same table types, after every row has been
            // deleted.
            if (bStartstop && Config.NewSaveToFram)
            {
                if (FirstTable)
                {
                    AlnoTo.Direct.Channel.Tables.SetToolOffset_ImportStartStop(AlnoTo.Direct.Channel.Tables.TablesType.ID_TURNOFF, true);
                    AlnoTo.Direct.Channel.Tables.SetToolOffset_ImportStartStop(AlnoTo.Direct.Channel.Tables.TablesType.ID_TURNSOLIDOFF, true);
                    AlnoTo.Direct.Channel.Tables.SetToolOffset_ImportStartStop(AlnoTo.Direct.Channel.Tables.TablesType.ID_TURNHOLDEROFF, true);
                }
                else
                {
                    AlnoTo.Direct.Channel.Tables.SetToolOffset_ImportStartStop(AlnoTo.Direct.Channel.Tables.TablesType.ID_TURN2OFF, true);
                }
            }

			// The message ids differ per table kind. The current channel is passed 1-based, and
			// the cleared channel is passed as 1-based text.
			if(FirstTable)
				CMessages.SetMsgFromCSharp(0, 9, 133, 4, ChannelIndex + 1, 0, 0, (chIndex + 1).ToString() ); 
			else
				CMessages.SetMsgFromCSharp(0, 9, 137, 5, ChannelIndex + 1, 0, 0, (chIndex + 1).ToString()); 
		}
	}
}
