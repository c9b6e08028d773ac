/*
 * Applies one edited cell of a mill tool-offset grid to the shared offset tables and records the
 * change. A cell edit first passes through a write-permission check and two protection flags. The
 * grid column is then mapped to a fixed field index, and the cell text is parsed as an absolute
 * value or, with a leading I, as an increment. The result is written through COffsetInterface,
 * ToolSolid or ToolSolidLathe and read back, so the undo record and the log message hold the
 * stored value. When mill-lathe correction is enabled for the channel, several fields are also
 * written to the turn table.
 */
namespace CynoNex
{
	using System;
	using System.ComponentModel;
	using System.Globalization;
	using System.Windows.Forms;
	using AlnoTo;
	using AlnoTo.Channel;
	using AlnoTo.Direct.Channel;
	using TelmeDor;
	using MiriRel;
	using GalveNia;

	/// <inheritdoc />
	public partial class FToffMillTable : OffsetTableBase
	{
		/// <summary>
		/// Takes the edited text or the selected list index (id) for one grid cell and dispatches
		/// on the remapped column index. Each numeric branch follows the same order: read the old
		/// value, compute and write the new one, read it back, push an undo entry only if the value
		/// changed, then send a change message. Wear limit violations and missing write permission
		/// set e.Cancel; other rejections only show a message and return.
		/// </summary>
		private void dataListViewTable_ValidatingData(object sender, string value, int id, int row, int col, CancelEventArgs e)
		{
			// Suffix appended to every undo comment and log text produced by this call. It stays
			// empty for ordinary calls and becomes a marker when e is null or id is below -1, so
			// entries from that path can be told apart in the log.
			string errSrc = "";
			if (e == null || id < -1)
			{
				errSrc = " (/2)";
				if (e == null)
				{
					// A local instance is created so the later e.Cancel assignments have an object
					// to write to; a caller that passed null never sees the result.
					e = new CancelEventArgs();
				}
			}

			// Without write access the edit is rejected before any table lookup or write takes
			// place.
			if (!CUser.GetPermissions(this, CUser.AccessType.WRITE))
			{
				e.Cancel = true;
				return;
			}

			// Maps the grid column to a fixed field index, with the comment column always on the
			// last index. Example with PlusCol = 1 and 22 columns: col 0 becomes 21 (comment), col
			// 5 becomes 4 (cutter radius), and col 21 stays 21. With PlusCol = 0, every column
			// keeps its own index.
			int iReCol = col;
			if (PlusCol > 0 && col == 0)
			{
				iReCol = ((DataListView)sender).Columns.Count - 1;
			}
			else if (col != ((DataListView)sender).Columns.Count - 1)
			{
				iReCol = col - PlusCol;
			}

			// The test applies to every even remapped index (0, 2, 4 and the even turn and type
			// columns), and also to the comment column whenever its index is even. The method
			// returns after the message and leaves e.Cancel as it was.
			if (iReCol % 2 == 0 && AlnoTo.Common.State.NCAccessProtect[3]) // Millcutter
			{
				VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc03_COMPG);
				return;
			}

			// Only the wear columns 1, 3 and 5 are checked against the second protection flag
			// here. The turn wear columns 7 and 9 pass through this switch untouched.
			switch (iReCol)
			{
				case 1: // L Wear
				case 3: // R Wear
				case 5: // Corner R Wear
				{
					if (AlnoTo.Common.State.NCAccessProtect[4]) // Millwear
					{
						VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc04_COMPW);
						return;
					}
				}
					break;
			}

			// Collects the old value, the new value and the metadata of one undo record. Each
			// branch fills it and passes it to WoffToUndoList only when the stored value actually
			// changed.
			COffset.WoffUndoVal curTab = new COffset.WoffUndoVal();

			int offsetnumber = row;
			// Passed as the fourth argument of every change message sent from the branches below.
			int CHANGE_TYPE = 3;
			// Converts the channel-local row into a table-wide offset number. A negative result
			// ends the edit with an error box that shows the configured maximum.
			int globalNumber = COffset.CalGlobalToolOffsetNumber(ChannelIndex, offsetnumber, global::AlnoTo.Parameters.Params.FormTypeEnum.Mill);
			if (globalNumber < 0)
			{
				VELRETORMessageBox.Show(this, "Global cellnumber out of range [1-" + Config.NumberOfMaxToolOffsets + "]", "Error");
				return;
			}

			// Table addressing depends on Config.NewSaveToFram. When it is off, the global number
			// is used together with a first index of -1. When it is on, the channel index and the
			// local row are used instead.
			int arrayNumber = globalNumber;
			int indexAbs = -1;
			if (Config.NewSaveToFram)
			{
				arrayNumber = offsetnumber;
				indexAbs = ChannelIndex;
			}

			// The comment column is handled before any numeric parsing, so any text, including an
			// empty string, is stored exactly as typed.
			if (iReCol == ((DataListView)sender).Columns.Count - 1)
			{
				// save comment
				curTab.OldCommentValue = COffsetInterface.ToolOffsetMill.Comment[indexAbs, arrayNumber];
				COffsetInterface.ToolOffsetMill.Comment[indexAbs, arrayNumber] = value;
				curTab.NewCommentValue = COffsetInterface.ToolOffsetMill.Comment[indexAbs, arrayNumber];
				curTab.ChannelIndex = ChannelIndex;
				curTab.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffMillEdit + errSrc;
				curTab.OffsetNumber = row;
				curTab.Type = COffset.UndoType.MillComment;

				// Re-entering the same comment adds no undo step, but the log message below is
				// still sent.
				if (curTab.OldCommentValue != curTab.NewCommentValue)
				{
					COffset.WoffToUndoList(curTab);
				}

				// Row numbers in the log are one-based and padded to three digits. For example,
				// row 4 is written as N005.
				string chdata = "N" + (offsetnumber + 1).ToString().PadLeft(3, '0') + " " + COffset_Language.Comment + " =" + curTab.OldCommentValue + " -> " + curTab.NewCommentValue;
				CMessages.SetMsgFromCSharp(0, 9, 122, CHANGE_TYPE, 1 + ChannelIndex, 0, 0, chdata);

				// When mill-lathe correction is on, the same comment is also written to the turn
				// table at the same address.
				if (COffsetInterface.EnabledMillLatheCorr[ChannelIndex])
				{
					// Lathe
					COffsetInterface.ToolOffsetTurn.Comment[indexAbs, arrayNumber, true] = value;
				}
				// The return keeps comment text away from the numeric parsing below.
				return;
			}
			else
			{
				// An empty numeric cell is ignored. The stored value stays as it was, and e.Cancel
				// is left unchanged.
				if (value == string.Empty)
				{
					return;
				}

				// Both ',' and '.' are replaced by the current culture's decimal separator, so
				// either one parses. For example, in a culture that uses ',', both "1.5" and "1,5"
				// become "1,5". This also means thousands separators cannot be used.
				value = value.Replace(',', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
				value = value.Replace('.', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);

				// Parsing, unit conversion and every table write are covered by this block. Any
				// exception ends up in the catch at the end, which reports an invalid value.
				try
				{
					// data stays 0 for cells that are not text boxes. The list-style columns (10,
					// 11 and 12) take their value from id instead.
					double data = 0;
					double offsetdat = 0;
					bool addVal = false;

					int retVal;
					int intData = 0;
					ToolSolid.eToolSolidType toolSolidType = default(ToolSolid.eToolSolidType);

					// The check uses the raw col, not iReCol, because it reads the grid's own
					// column definition.
					if (dataListViewTable.Columns[col].CellType == CellType.TextBox)
					{
						// let the I prefix to add the new value with the old one
						if (value.ToUpper()[0] == 'I')
						{
							addVal = true;
							data = Convert.ToDouble(value.Remove(0, 1), NumberFormatInfo.CurrentInfo);
						}
						else
						{
							data = Convert.ToDouble(value, NumberFormatInfo.CurrentInfo);
						}
					}

					// val is 0 for absolute entries and holds the old stored value for incremental
					// ones. Each branch writes offsetdat + val.
					double val = 0;

					if (iReCol == 0) // geometry length				 
					{
						// geometry length
						offsetdat = AlnoTo.Channel.Positions.InchDetCalculatorOut(data, ChannelIndex, true);
						// Example: with LGeom 100 stored and an input of "I0.5" that converts to
						// 0.5, the value written is 100.5. With an absolute input of "0.5", the
						// value written is 0.5.
						curTab.OldOffsetValue = COffsetInterface.ToolOffsetMill.LGeom[indexAbs, arrayNumber];
						if (addVal)
						{
							val = curTab.OldOffsetValue;
						}
						else
						{
							val = 0;
						}

						COffsetInterface.ToolOffsetMill.LGeom[indexAbs, arrayNumber] = (offsetdat + (val));
						// The value is read back from the table instead of reusing the computed
						// sum, so the undo record and the log show what the table actually holds.
						curTab.NewOffsetValue = COffsetInterface.ToolOffsetMill.LGeom[indexAbs, arrayNumber];
						curTab.ChannelIndex = ChannelIndex;
						curTab.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffMillEdit + errSrc;
						curTab.OffsetNumber = row;
						curTab.Type = COffset.UndoType.MillLGeom;
						if (curTab.OldOffsetValue != curTab.NewOffsetValue)
						{
							COffset.WoffToUndoList(curTab);
						}

						// ToString follows the current culture, and Replace turns a ',' decimal
						// into '.' so log entries look the same in every culture.
						string chdata1 = "N" + (offsetnumber + 1).ToString().PadLeft(3, '0') + " L" + COffset_Language.geometry + " =" + curTab.OldOffsetValue.ToString().Replace(",", ".") + " -> " + curTab.NewOffsetValue.ToString().Replace(",", ".") + errSrc;
						// For incremental entries, the raw input is appended to the log. For
						// example, "N005 L... =100 -> 100.5 (I0.5)".
						if (addVal)
						{
							chdata1 += " (" + value.Replace(",", ".") + ")";
						}

						CMessages.SetMsgFromCSharp(0, 9, 122, CHANGE_TYPE, 1 + ChannelIndex, 0, 0, chdata1);

						// Mirrors the new length into axis slot 2 of the turn geometry table. It
						// reuses the read-back value, so both tables hold the same number.
						if (COffsetInterface.EnabledMillLatheCorr[ChannelIndex])
						{
							// Lathe
							COffsetInterface.ToolOffsetTurn.Geom[indexAbs, arrayNumber, 2, true] = curTab.NewOffsetValue;
						}
					}
					else if (iReCol == 1) // geometry wear
					{
						// wear
						offsetdat = AlnoTo.Channel.Positions.InchDetCalculatorOut(data, ChannelIndex, true);

						// Wear limits are checked on the value that would be stored. Example: with
						// LimitWearMax 1.0, an old wear of 0.8 and an input of "I0.3", the result
						// is 1.1, so the edit is cancelled and nothing is written.
						curTab.OldOffsetValue = COffsetInterface.ToolOffsetMill.LWear[indexAbs, arrayNumber];
						if (addVal)
						{
							// On an incremental entry, the sum of old and new is tested against
							// both limits.
							if (curTab.OldOffsetValue + offsetdat > LimitWearMax || curTab.OldOffsetValue + offsetdat < LimitWearMin)
							{
								e.Cancel = true;
								return;
							}

							val = curTab.OldOffsetValue;
						}
						else
						{
							// On an absolute entry, the converted input alone is tested against
							// both limits.
							if (offsetdat > LimitWearMax || offsetdat < LimitWearMin)
							{
								e.Cancel = true;
								return;
							}

							val = 0;
						}

						// This write is reached only after the limit checks have passed.
						COffsetInterface.ToolOffsetMill.LWear[indexAbs, arrayNumber] = (offsetdat + (val));
						curTab.NewOffsetValue = COffsetInterface.ToolOffsetMill.LWear[indexAbs, arrayNumber];
						curTab.ChannelIndex = ChannelIndex;
						curTab.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffMillEdit + errSrc;
						curTab.OffsetNumber = row;
						curTab.Type = COffset.UndoType.MillLWear;
						if (curTab.OldOffsetValue != curTab.NewOffsetValue)
						{
							COffset.WoffToUndoList(curTab);
						}

						string chdata1 = "N" + (offsetnumber + 1).ToString().PadLeft(3, '0') + " L" + COffset_Language.wear + " =" + curTab.OldOffsetValue.ToString().Replace(",", ".") + " -> " + curTab.NewOffsetValue.ToString().Replace(",", ".") + errSrc;
						if (addVal)
						{
							chdata1 += " (" + value.Replace(",", ".") + ")";
						}

						CMessages.SetMsgFromCSharp(0, 9, 122, CHANGE_TYPE, 1 + ChannelIndex, 0, 0, chdata1);

						// Mirrors the wear value into axis slot 2 of the turn wear table.
						if (COffsetInterface.EnabledMillLatheCorr[ChannelIndex])
						{
							// Lathe
							COffsetInterface.ToolOffsetTurn.Wear[indexAbs, arrayNumber, 2, true] = curTab.NewOffsetValue;
						}
					}
					else if (iReCol == 2) // R geometry				 
					{
						// geometry R
						offsetdat = AlnoTo.Channel.Positions.InchDetCalculatorOut(data / diam, ChannelIndex, true);
						// The radius geometry input is divided by the class's diam value before
						// unit conversion. Radius wear in column 3 does the same.
						curTab.OldOffsetValue = COffsetInterface.ToolOffsetMill.RGeom[indexAbs, arrayNumber];
						if (addVal)
						{
							val = curTab.OldOffsetValue;
						}
						else
						{
							val = 0;
						}

						// The sum is written, and the value is then read back for the undo record.
						COffsetInterface.ToolOffsetMill.RGeom[indexAbs, arrayNumber] = (offsetdat + (val));
						curTab.NewOffsetValue = COffsetInterface.ToolOffsetMill.RGeom[indexAbs, arrayNumber];
						curTab.ChannelIndex = ChannelIndex;
						curTab.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffMillEdit + errSrc;
						curTab.OffsetNumber = row;
						curTab.Type = COffset.UndoType.MillRGeom;
						if (curTab.OldOffsetValue != curTab.NewOffsetValue)
						{
							COffset.WoffToUndoList(curTab);
						}

						string chdata1 = "N" + (offsetnumber + 1).ToString().PadLeft(3, '0') + " R" + COffset_Language.geometry + " =" + curTab.OldOffsetValue.ToString().Replace(",", ".") + " -> " + curTab.NewOffsetValue.ToString().Replace(",", ".") + errSrc;
						if (addVal)
						{
							chdata1 += " (" + value.Replace(",", ".") + ")";
						}

						CMessages.SetMsgFromCSharp(0, 9, 122, CHANGE_TYPE, 1 + ChannelIndex, 0, 0, chdata1);

						// Mirrors the value to the turn table's radius geometry.
						if (COffsetInterface.EnabledMillLatheCorr[ChannelIndex])
						{
							// Lathe
							COffsetInterface.ToolOffsetTurn.RGeom[indexAbs, arrayNumber, true] = curTab.NewOffsetValue;
						}
					}
					else if (iReCol == 3) // R geometry wear
					{
						// Radius wear follows the same steps as length wear, but with the diam
						// division applied first.
						offsetdat = AlnoTo.Channel.Positions.InchDetCalculatorOut(data / diam, ChannelIndex, true);
						curTab.OldOffsetValue = COffsetInterface.ToolOffsetMill.RWear[indexAbs, arrayNumber];
						if (addVal)
						{
							// The limits apply to the sum on an incremental entry and to the
							// converted input alone on an absolute one.
							if (curTab.OldOffsetValue + offsetdat > LimitWearMax || curTab.OldOffsetValue + offsetdat < LimitWearMin)
							{
								e.Cancel = true;
								return;
							}

							val = curTab.OldOffsetValue;
						}
						else
						{
							if (offsetdat > LimitWearMax || offsetdat < LimitWearMin)
							{
								e.Cancel = true;
								return;
							}

							val = 0;
						}

						// This write is reached only within the wear limits.
						COffsetInterface.ToolOffsetMill.RWear[indexAbs, arrayNumber] = (offsetdat + (val));
						curTab.NewOffsetValue = COffsetInterface.ToolOffsetMill.RWear[indexAbs, arrayNumber];
						curTab.ChannelIndex = ChannelIndex;
						curTab.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffMillEdit + errSrc;
						curTab.OffsetNumber = row;
						curTab.Type = COffset.UndoType.MillRWear;
						if (curTab.OldOffsetValue != curTab.NewOffsetValue)
						{
							COffset.WoffToUndoList(curTab);
						}

						string chdata1 = "N" + (offsetnumber + 1).ToString().PadLeft(3, '0') + " R" + COffset_Language.wear + " =" + curTab.OldOffsetValue.ToString().Replace(",", ".") + " -> " + curTab.NewOffsetValue.ToString().Replace(",", ".") + errSrc;
						if (addVal)
						{
							chdata1 += " (" + value.Replace(",", ".") + ")";
						}

						CMessages.SetMsgFromCSharp(0, 9, 122, CHANGE_TYPE, 1 + ChannelIndex, 0, 0, chdata1);

						if (COffsetInterface.EnabledMillLatheCorr[ChannelIndex])
						{
							// Lathe
							COffsetInterface.ToolOffsetTurn.RWear[indexAbs, arrayNumber, true] = curTab.NewOffsetValue;
						}
					}
					else if (iReCol == 4) // cutter radius
					{
						// The mill tool type decides whether the entered radius is applied. The
						// return code of this read is not checked before retVal is reused.
						ToolSolid.eToolSolidType toolSolidTypeRad = default(ToolSolid.eToolSolidType);
						retVal = ToolSolid.GetToolSolidMill_Type(indexAbs, arrayNumber, ref toolSolidTypeRad);

						// Tools in this group (end mill, thread mill, drill, lollipop or unknown
						// type) always accept a radius value.
						bool bToolRad = toolSolidTypeRad == ToolSolid.eToolSolidType.EndMill || toolSolidTypeRad == ToolSolid.eToolSolidType.Threadmill || toolSolidTypeRad == ToolSolid.eToolSolidType.Drill || toolSolidTypeRad == ToolSolid.eToolSolidType.Drill || toolSolidTypeRad == ToolSolid.eToolSolidType.Lollipop || toolSolidTypeRad == ToolSolid.eToolSolidType.Unknown;

						// Other tool types accept the radius only when bMoreCell is false.
						if (bToolRad || !bMoreCell)
						{
							offsetdat = AlnoTo.Channel.Positions.InchDetCalculatorOut(data, ChannelIndex, true);
						}
						else
						{
							// For a tool type that is not accepted, the increment is dropped and
							// offsetdat is 0. The value written below then becomes 0.
							addVal = false;
							offsetdat = 0;
						}

						// The old value is read by ref straight into the undo record. A nonzero
						// return code is logged, and processing continues.
						retVal = ToolSolid.GetToolSolidMill_NoseRad(indexAbs, arrayNumber, ref curTab.OldOffsetValue);
						if (retVal != 0)
						{
							CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 21 I:" + arrayNumber + " ch:" + indexAbs + " ret" + retVal);
						}

						if (addVal)
						{
							val = curTab.OldOffsetValue;
						}

						// Writes the converted input, plus the old value when the entry is
						// incremental.
						retVal = ToolSolid.SetToolSolidMill_NoseRad(indexAbs, arrayNumber, offsetdat + val);
						if (retVal != 0)
						{
							CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 22 I:" + arrayNumber + " ch:" + indexAbs + " ret" + retVal);
						}

						// Reads the value back, so NewOffsetValue reflects what the tool table
						// stored.
						retVal = ToolSolid.GetToolSolidMill_NoseRad(indexAbs, arrayNumber, ref curTab.NewOffsetValue);
						if (retVal != 0)
						{
							CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 21 I:" + arrayNumber + " ch:" + indexAbs + " ret" + retVal);
						}

						curTab.ChannelIndex = ChannelIndex;
						curTab.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffMillEdit + errSrc;
						curTab.OffsetNumber = row;
						curTab.Type = COffset.UndoType.MillCornerRgeo;
						// An undo entry is added only for accepted tool types, even when the value
						// changed, for example when it was set to 0.
						if (bToolRad && curTab.OldOffsetValue != curTab.NewOffsetValue)
						{
							COffset.WoffToUndoList(curTab);
						}

						string chdata1 = "N" + (offsetnumber + 1).ToString().PadLeft(3, '0') + " " + COffset_Language.MillCornerR + " " + COffset_Language.geometry + " =" + curTab.OldOffsetValue.ToString().Replace(",", ".") + " -> " + curTab.NewOffsetValue.ToString().Replace(",", ".") + errSrc;
						if (addVal)
						{
							chdata1 += " (" + value.Replace(",", ".") + ")";
						}

						CMessages.SetMsgFromCSharp(0, 9, 122, CHANGE_TYPE, 1 + ChannelIndex, 0, 0, chdata1);
					}
					else if (iReCol == 5) // cutter radius wear
					{
						// Corner radius wear applies the same tool-type acceptance rule as the
						// cutter radius branch.
						ToolSolid.eToolSolidType toolSolidTypeRip = default(ToolSolid.eToolSolidType);
						retVal = ToolSolid.GetToolSolidMill_Type(indexAbs, arrayNumber, ref toolSolidTypeRip);

						bool bToolRip = toolSolidTypeRip == ToolSolid.eToolSolidType.EndMill || toolSolidTypeRip == ToolSolid.eToolSolidType.Threadmill || toolSolidTypeRip == ToolSolid.eToolSolidType.Drill || toolSolidTypeRip == ToolSolid.eToolSolidType.Drill || toolSolidTypeRip == ToolSolid.eToolSolidType.Lollipop || toolSolidTypeRip == ToolSolid.eToolSolidType.Unknown;

						if (bToolRip || !bMoreCell)
						{
							offsetdat = AlnoTo.Channel.Positions.InchDetCalculatorOut(data, ChannelIndex, true);
						}
						else
						{
							addVal = false;
							offsetdat = 0;
						}

						retVal = ToolSolid.GetNoseRadWear(indexAbs, arrayNumber, ref curTab.OldOffsetValue);
						if (retVal != 0)
						{
							CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 23 I:" + arrayNumber + " ch:" + indexAbs + " ret" + retVal);
						}

						// The wear limits are checked after the old value is known, because an
						// incremental entry is tested on the sum.
						if (addVal)
						{
							if (curTab.OldOffsetValue + offsetdat > LimitWearMax || curTab.OldOffsetValue + offsetdat < LimitWearMin)
							{
								e.Cancel = true;
								return;
							}

							val = curTab.OldOffsetValue;
						}
						else
						{
							// On the absolute path val stays 0, so only the converted input is
							// written.
							if (offsetdat > LimitWearMax || offsetdat < LimitWearMin)
							{
								e.Cancel = true;
								return;
							}
						}

						retVal = ToolSolid.SetNoseRadWear(indexAbs, arrayNumber, offsetdat + val);
						if (retVal != 0)
						{
							CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 24 I:" + arrayNumber + " ch:" + indexAbs + " ret" + retVal);
						}

						retVal = ToolSolid.GetNoseRadWear(indexAbs, arrayNumber, ref curTab.NewOffsetValue);
						if (retVal != 0)
						{
							CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 23 I:" + arrayNumber + " ch:" + indexAbs + " ret" + retVal);
						}

						curTab.ChannelIndex = ChannelIndex;
						curTab.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffMillEdit + errSrc;
						curTab.OffsetNumber = row;
						curTab.Type = COffset.UndoType.MillCornerRwear;
						// As with the cutter radius, only accepted tool types produce an undo
						// entry.
						if (bToolRip && curTab.OldOffsetValue != curTab.NewOffsetValue)
						{
							COffset.WoffToUndoList(curTab);
						}

						string chdata1 = "N" + (offsetnumber + 1).ToString().PadLeft(3, '0') + " " + COffset_Language.MillCornerR + " " + COffset_Language.wear + " =" + curTab.OldOffsetValue.ToString().Replace(",", ".") + " -> " + curTab.NewOffsetValue.ToString().Replace(",", ".") + errSrc;
						if (addVal)
						{
							chdata1 += " (" + value.Replace(",", ".") + ")";
						}

						CMessages.SetMsgFromCSharp(0, 9, 122, CHANGE_TYPE, 1 + ChannelIndex, 0, 0, chdata1);
					}
					else if (iReCol == 6) // geometry length _(X)				 
					{
						// geometry length
						int curBaseX = global::AlnoTo.Parameters.Params.Channel[this.ChannelIndex].AxBaseX;
						int cmpBaseX = curBaseX;
						double diamX = 1;
						// On a diameter-programmed X base axis, the input is halved before
						// conversion. For example, an entry of 10 becomes 5.
						if (curBaseX > -1 && global::AlnoTo.Measure.Axes.AxData[curBaseX].Diam)
						{
							diamX = 2;
						}

						curTab.OldOffsetValue = COffsetInterface.ToolOffsetTurn.Geom[indexAbs, arrayNumber, 0, true];
						// The third argument of the conversion is true when the base axis is not
						// rotary.
						offsetdat = AlnoTo.Channel.Positions.InchDetCalculatorOut(data / diamX, ChannelIndex, global::AlnoTo.Measure.Axes.AxData[curBaseX].Rotary == false);
						if (addVal)
						{
							val = curTab.OldOffsetValue;
						}
						else
						{
							val = 0;
						}

						COffsetInterface.ToolOffsetTurn.Geom[indexAbs, arrayNumber, 0, true] = offsetdat + val;
						curTab.NewOffsetValue = COffsetInterface.ToolOffsetTurn.Geom[indexAbs, arrayNumber, 0, true];
						curTab.ChannelIndex = ChannelIndex;
						curTab.OffsetNumber = row;
						// Marks the undo record as belonging to the X slot (0) of the turn table.
						curTab.LocalAxisNumber = 0; // X axis
						curTab.Type = COffset.UndoType.TurnIGeom;
						// Turn-side fields use the turn edit text for undo and message code 123 in
						// the log, where mill fields use 122.
						curTab.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffTurnIEdit + errSrc;
						if (curTab.OldOffsetValue != curTab.NewOffsetValue)
						{
							COffset.WoffToUndoList(curTab);
						}

						string axName = "X";
						if (curBaseX != cmpBaseX && curBaseX > -1)
						{
							axName += " (" + global::AlnoTo.Parameters.Params.Axis[curBaseX].DispName1 + ")";
						}

						string chdata1 = "N" + (row + 1).ToString().PadLeft(3, '0') + " " + axName + COffset_Language.geometry + " =" + curTab.OldOffsetValue.ToString().Replace(",", ".") + " -> " + curTab.NewOffsetValue.ToString().Replace(",", ".") + errSrc;
						if (addVal)
						{
							chdata1 += " (" + value.Replace(",", ".") + ")";
						}

						CMessages.SetMsgFromCSharp(0, 9, 123, CHANGE_TYPE, 1 + ChannelIndex, 0, 0, chdata1);
					}
					else if (iReCol == 7) // geometry wear _(X)
					{
						// wear
						int curBaseX = global::AlnoTo.Parameters.Params.Channel[this.ChannelIndex].AxBaseX;
						int cmpBaseX = curBaseX;
						double diamX = 1;
						if (curBaseX > -1 && global::AlnoTo.Measure.Axes.AxData[curBaseX].Diam)
						{
							diamX = 2;
						}

						// Conversion happens before the old wear value is read, because both limit
						// checks need the converted value.
						offsetdat = AlnoTo.Channel.Positions.InchDetCalculatorOut(data / diamX, ChannelIndex, global::AlnoTo.Measure.Axes.AxData[curBaseX].Rotary == false);

						curTab.OldOffsetValue = COffsetInterface.ToolOffsetTurn.Wear[indexAbs, arrayNumber, 0, true];
						if (addVal)
						{
							if (curTab.OldOffsetValue + offsetdat > LimitWearMax || curTab.OldOffsetValue + offsetdat < LimitWearMin)
							{
								e.Cancel = true;
								return;
							}

							val = curTab.OldOffsetValue;
						}
						else
						{
							val = 0;
							// On an absolute entry, the converted input alone must lie within the
							// wear limits.
							if (offsetdat > LimitWearMax || offsetdat < LimitWearMin)
							{
								e.Cancel = true;
								return;
							}
						}

						// X wear is written to slot 0 of the turn wear table.
						COffsetInterface.ToolOffsetTurn.Wear[indexAbs, arrayNumber, 0, true] = offsetdat + val;
						curTab.NewOffsetValue = COffsetInterface.ToolOffsetTurn.Wear[indexAbs, arrayNumber, 0, true];
						curTab.ChannelIndex = ChannelIndex;
						curTab.OffsetNumber = row;
						curTab.LocalAxisNumber = 0; // X axis
						curTab.Type = COffset.UndoType.TurnIWear;
						curTab.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffTurnIEdit + errSrc;
						if (curTab.OldOffsetValue != curTab.NewOffsetValue)
						{
							COffset.WoffToUndoList(curTab);
						}

						string axName = "X";
						if (curBaseX != cmpBaseX && curBaseX > -1)
						{
							axName += " (" + global::AlnoTo.Parameters.Params.Axis[curBaseX].DispName1 + ")";
						}

						string chdata1 = "N" + (row + 1).ToString().PadLeft(3, '0') + " " + axName + COffset_Language.wear + " =" + curTab.OldOffsetValue.ToString().Replace(",", ".") + " -> " + curTab.NewOffsetValue.ToString().Replace(",", ".") + errSrc;
						if (addVal)
						{
							chdata1 += " (" + value.Replace(",", ".") + ")";
						}

						CMessages.SetMsgFromCSharp(0, 9, 123, CHANGE_TYPE, 1 + ChannelIndex, 0, 0, chdata1);
					}
					else if (iReCol == 8) // geometry length _(Y)	
					{
						// geometry length
						int curBaseY = global::AlnoTo.Parameters.Params.Channel[this.ChannelIndex].AxBaseY;
						int cmpBaseY = curBaseY;
						double diamY = 1;
						// The Y branches repeat the X logic on the channel's Y base axis and turn
						// table slot 1.
						if (curBaseY > -1 && global::AlnoTo.Measure.Axes.AxData[curBaseY].Diam)
						{
							diamY = 2;
						}

						curTab.OldOffsetValue = COffsetInterface.ToolOffsetTurn.Geom[indexAbs, arrayNumber, 1, true];
						// The input is halved first if Y is a diameter axis.
						offsetdat = AlnoTo.Channel.Positions.InchDetCalculatorOut(data / diamY, ChannelIndex, global::AlnoTo.Measure.Axes.AxData[curBaseY].Rotary == false);
						if (addVal)
						{
							val = curTab.OldOffsetValue;
						}
						else
						{
							val = 0;
						}

						COffsetInterface.ToolOffsetTurn.Geom[indexAbs, arrayNumber, 1, true] = offsetdat + val;
						curTab.NewOffsetValue = COffsetInterface.ToolOffsetTurn.Geom[indexAbs, arrayNumber, 1, true];
						curTab.ChannelIndex = ChannelIndex;
						curTab.OffsetNumber = row;
						// Marks the undo record as belonging to the Y slot (1) of the turn table.
						curTab.LocalAxisNumber = 1; // Y axis
						curTab.Type = COffset.UndoType.TurnIGeom;
						curTab.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffTurnIEdit + errSrc;
						if (curTab.OldOffsetValue != curTab.NewOffsetValue)
						{
							COffset.WoffToUndoList(curTab);
						}

						string axName = "Y";
						if (curBaseY != cmpBaseY && curBaseY > -1)
						{
							axName += " (" + global::AlnoTo.Parameters.Params.Axis[curBaseY].DispName1 + ")";
						}

						string chdata1 = "N" + (row + 1).ToString().PadLeft(3, '0') + " " + axName + COffset_Language.geometry + " =" + curTab.OldOffsetValue.ToString().Replace(",", ".") + " -> " + curTab.NewOffsetValue.ToString().Replace(",", ".") + errSrc;
						if (addVal)
						{
							chdata1 += " (" + value.Replace(",", ".") + ")";
						}

						CMessages.SetMsgFromCSharp(0, 9, 123, CHANGE_TYPE, 1 + ChannelIndex, 0, 0, chdata1);
					}
					else if (iReCol == 9) // geometry wear _(Y)
					{
						// wear
						int curBaseY = global::AlnoTo.Parameters.Params.Channel[this.ChannelIndex].AxBaseY;
						int cmpBaseY = curBaseY;
						double diamY = 1;
						// Y wear applies the same halving and limit checks as X wear.
						if (curBaseY > -1 && global::AlnoTo.Measure.Axes.AxData[curBaseY].Diam)
						{
							diamY = 2;
						}

						offsetdat = AlnoTo.Channel.Positions.InchDetCalculatorOut(data / diamY, ChannelIndex, global::AlnoTo.Measure.Axes.AxData[curBaseY].Rotary == false);

						curTab.OldOffsetValue = COffsetInterface.ToolOffsetTurn.Wear[indexAbs, arrayNumber, 1, true];
						if (addVal)
						{
							if (curTab.OldOffsetValue + offsetdat > LimitWearMax || curTab.OldOffsetValue + offsetdat < LimitWearMin)
							{
								e.Cancel = true;
								return;
							}

							val = curTab.OldOffsetValue;
						}
						else
						{
							val = 0;
							// The absolute entry is checked on the converted input alone.
							if (offsetdat > LimitWearMax || offsetdat < LimitWearMin)
							{
								e.Cancel = true;
								return;
							}
						}

						COffsetInterface.ToolOffsetTurn.Wear[indexAbs, arrayNumber, 1, true] = offsetdat + val;
						curTab.NewOffsetValue = COffsetInterface.ToolOffsetTurn.Wear[indexAbs, arrayNumber, 1, true];
						curTab.ChannelIndex = ChannelIndex;
						curTab.OffsetNumber = row;
						curTab.LocalAxisNumber = 1; // Y axis
						curTab.Type = COffset.UndoType.TurnIWear;
						curTab.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffTurnIEdit + errSrc;
						if (curTab.OldOffsetValue != curTab.NewOffsetValue)
						{
							COffset.WoffToUndoList(curTab);
						}

						string axName = "Y";
						if (curBaseY != cmpBaseY && curBaseY > -1)
						{
							axName += " (" + global::AlnoTo.Parameters.Params.Axis[curBaseY].DispName1 + ")";
						}

						string chdata1 = "N" + (row + 1).ToString().PadLeft(3, '0') + " " + axName + COffset_Language.wear + " =" + curTab.OldOffsetValue.ToString().Replace(",", ".") + " -> " + curTab.NewOffsetValue.ToString().Replace(",", ".") + errSrc;
						if (addVal)
						{
							chdata1 += " (" + value.Replace(",", ".") + ")";
						}

						CMessages.SetMsgFromCSharp(0, 9, 123, CHANGE_TYPE, 1 + ChannelIndex, 0, 0, chdata1);
					}
					else if (iReCol == 10) // Quadrant value
					{
						curTab.OldOffsetValue = COffsetInterface.ToolOffsetMill.QValue[indexAbs, arrayNumber];
						COffsetInterface.ToolOffsetMill.QValue[indexAbs, arrayNumber] = id;
						curTab.NewOffsetValue = COffsetInterface.ToolOffsetMill.QValue[indexAbs, arrayNumber];
						curTab.ChannelIndex = ChannelIndex;
						curTab.OffsetNumber = row;
						curTab.Type = COffset.UndoType.MillQ;
						curTab.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffMillEdit + errSrc;
						if (curTab.OldOffsetValue != curTab.NewOffsetValue)
						{
							COffset.WoffToUndoList(curTab);
						}

						// The new value is logged without separator normalisation, because it
						// comes from an integer index.
						string chdata1 = "N" + (row + 1).ToString().PadLeft(3, '0') + " Q =" + curTab.OldOffsetValue.ToString().Replace(",", ".") + " -> " + curTab.NewOffsetValue.ToString() + errSrc;
						CMessages.SetMsgFromCSharp(0, 9, 122, CHANGE_TYPE, 1 + ChannelIndex, 0, 0, chdata1);

						// The quadrant is mirrored to the turn table as an integer.
						if (COffsetInterface.EnabledMillLatheCorr[ChannelIndex])
						{
							// Lathe
							COffsetInterface.ToolOffsetTurn.QValue[indexAbs, arrayNumber, true] = Convert.ToInt32(curTab.NewOffsetValue);
						}
					}
					else if (iReCol == 11) // Quadrant direction
					{
						// The tool direction is read and written through ToolSolidLathe even when
						// mill-lathe correction is off.
						ToolSolidLathe.eSolidToolDir eToolDir = default(ToolSolidLathe.eSolidToolDir);
						retVal = ToolSolidLathe.GetToolDir(indexAbs, arrayNumber, ref eToolDir);
						if (retVal == 0)
						{
							curTab.OldOffsetValue = (int)eToolDir;
						}
						else
						{
							CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 51 I:" + arrayNumber + " ch:" + indexAbs + " ret" + retVal);
						}

						// id is cast directly to the direction enum. No range check happens here.
						retVal = ToolSolidLathe.SetToolDir(indexAbs, arrayNumber, (ToolSolidLathe.eSolidToolDir)id);
						if (retVal != 0)
						{
							CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 52 I:" + arrayNumber + " ch:" + indexAbs + " ret" + retVal);
						}

						// If a read-back fails, the corresponding undo field keeps the value
						// curTab already held.
						retVal = ToolSolidLathe.GetToolDir(indexAbs, arrayNumber, ref eToolDir);
						if (retVal == 0)
						{
							curTab.NewOffsetValue = (int)eToolDir;
						}
						else
						{
							CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 51 I:" + arrayNumber + " ch:" + indexAbs + " ret" + retVal);
						}

						curTab.ChannelIndex = ChannelIndex;
						curTab.OffsetNumber = row;
						curTab.Type = COffset.UndoType.TurnTDir;
						curTab.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffTurnIEdit + errSrc;
						if (curTab.OldOffsetValue != curTab.NewOffsetValue)
						{
							COffset.WoffToUndoList(curTab);
						}

						string chdata1 = "N" + (row + 1).ToString().PadLeft(3, '0') + " Dir =" + curTab.OldOffsetValue.ToString() + " -> " + curTab.NewOffsetValue.ToString() + errSrc;
						CMessages.SetMsgFromCSharp(0, 9, 123, CHANGE_TYPE, 1 + ChannelIndex, 0, 0, chdata1);
					}
					else if (iReCol == 12) // Type
					{
						// type
						if (COffsetInterface.EnabledMillLatheCorr[ChannelIndex])
						{
							// With mill-lathe correction on, the lathe type is written first. The
							// same id is then also written as the mill type.
							int ret = ToolSolidLathe.GetToolSolidLathe_Type(indexAbs, arrayNumber, ref toolSolidType);
							if (ret == 0)
							{
								curTab.OldOffsetValue = (int)toolSolidType;
							}
							else
							{
								CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 53 I:" + arrayNumber + " ch:" + indexAbs + " ret" + ret);
							}

							ret = ToolSolidLathe.SetToolSolidLathe_Type(indexAbs, arrayNumber, (ToolSolid.eToolSolidType)id);
							if (ret != 0)
							{
								CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 54 I:" + arrayNumber + " ch:" + indexAbs + " ret" + ret);
							}

							ret = ToolSolidLathe.GetToolSolidLathe_Type(indexAbs, arrayNumber, ref toolSolidType);
							if (ret == 0)
							{
								curTab.NewOffsetValue = (int)toolSolidType;
							}
							else
							{
								CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 53 I:" + arrayNumber + " ch:" + indexAbs + " ret" + ret);
							}

							curTab.ChannelIndex = ChannelIndex;
							curTab.OffsetNumber = row;
							curTab.Type = COffset.UndoType.TurnTType;
							curTab.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffTurnIEdit + errSrc;
							if (curTab.OldOffsetValue != curTab.NewOffsetValue)
							{
								COffset.WoffToUndoList(curTab);
							}

							string chdata1 = "N" + (row + 1).ToString().PadLeft(3, '0') + " " + COffset_Language.WindowPhaseNType + " =" + curTab.OldOffsetValue.ToString() + " -> " + curTab.NewOffsetValue.ToString() + errSrc;
							CMessages.SetMsgFromCSharp(0, 9, 123, CHANGE_TYPE, 1 + ChannelIndex, 0, 0, chdata1);

							// The mill type is set to the same id, so both tables agree. Its
							// return code is not checked.
							retVal = ToolSolid.SetToolSolidMill_Type(indexAbs, arrayNumber, (ToolSolid.eToolSolidType)id);
						}
						else
						{
							// Without mill-lathe correction, only the mill type is read, written
							// and read back.
							retVal = ToolSolid.GetToolSolidMill_Type(indexAbs, arrayNumber, ref toolSolidType);
							if (retVal == 0)
							{
								curTab.OldOffsetValue = (int)toolSolidType;
							}
							else
							{
								CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 19 I:" + arrayNumber + " ch:" + indexAbs + " ret" + retVal);
							}

							retVal = ToolSolid.SetToolSolidMill_Type(indexAbs, arrayNumber, (ToolSolid.eToolSolidType)id);
							if (retVal != 0)
							{
								CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 20 I:" + arrayNumber + " ch:" + indexAbs + " ret" + retVal);
							}

							retVal = ToolSolid.GetToolSolidMill_Type(indexAbs, arrayNumber, ref toolSolidType);
							if (retVal == 0)
							{
								curTab.NewOffsetValue = (int)toolSolidType;
							}
							else
							{
								CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 19 I:" + arrayNumber + " ch:" + indexAbs + " ret" + retVal);
							}

							curTab.ChannelIndex = ChannelIndex;
							curTab.OffsetNumber = row;
							curTab.Type = COffset.UndoType.MillType;
							curTab.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffMillEdit + errSrc;
							if (curTab.OldOffsetValue != curTab.NewOffsetValue)
							{
								COffset.WoffToUndoList(curTab);
							}

							string chdata1 = "N" + (offsetnumber + 1).ToString().PadLeft(3, '0') + " Type =" + curTab.OldOffsetValue.ToString().Replace(",", ".") + " -> " + curTab.NewOffsetValue.ToString() + errSrc;
							CMessages.SetMsgFromCSharp(0, 9, 122, CHANGE_TYPE, 1 + ChannelIndex, 0, 0, chdata1);
						}
					}
					else if (iReCol == 13) // SubType
					{
						retVal = ToolSolidLathe.GetToolTypeSub(indexAbs, arrayNumber, ref intData);
						if (retVal == 0)
						{
							curTab.OldOffsetValue = intData;
						}
						else
						{
							CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 55 I:" + arrayNumber + " ch:" + indexAbs + " ret" + retVal);
						}

						// The cast truncates toward zero. For example, "3.7" becomes 3 and "-3.7"
						// becomes -3.
						intData = (int)data;
						retVal = ToolSolidLathe.SetToolTypeSub(indexAbs, arrayNumber, intData);
						if (retVal != 0)
						{
							CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 56 I:" + arrayNumber + " ch:" + indexAbs + " ret" + retVal);
						}

						retVal = ToolSolidLathe.GetToolTypeSub(indexAbs, arrayNumber, ref intData);
						if (retVal == 0)
						{
							curTab.NewOffsetValue = intData;
						}
						else
						{
							CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 55 I:" + arrayNumber + " ch:" + indexAbs + " ret" + retVal);
						}

						curTab.ChannelIndex = ChannelIndex;
						curTab.OffsetNumber = row;
						curTab.Type = COffset.UndoType.TurnTTypeSub;
						curTab.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffTurnIEdit + errSrc;
						if (curTab.OldOffsetValue != curTab.NewOffsetValue)
						{
							COffset.WoffToUndoList(curTab);
						}

						string chdata1 = "N" + (row + 1).ToString().PadLeft(3, '0') + " TypeSub =" + curTab.OldOffsetValue.ToString() + " -> " + curTab.NewOffsetValue.ToString() + errSrc;
						CMessages.SetMsgFromCSharp(0, 9, 123, CHANGE_TYPE, 1 + ChannelIndex, 0, 0, chdata1);
					}
					else if (iReCol == 14) // Cut Width
					{
						double dblData = 0.0;
						// The cut width is read and written through ToolSolidLathe regardless of
						// the mill-lathe setting.
						retVal = ToolSolidLathe.GetCutWidth(indexAbs, arrayNumber, ref dblData);
						if (retVal == 0)
						{
							curTab.OldOffsetValue = dblData;
						}
						else
						{
							CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 61 I:" + arrayNumber + " ch:" + indexAbs + " ret" + retVal);
						}

						// val is set before conversion. This order is harmless, because only
						// offsetdat depends on the input.
						if (addVal)
						{
							val = curTab.OldOffsetValue;
						}

						offsetdat = AlnoTo.Channel.Positions.InchDetCalculatorOut(data, ChannelIndex, true);

						retVal = ToolSolidLathe.SetCutWidth(indexAbs, arrayNumber, offsetdat + val);
						if (retVal != 0)
						{
							CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 62 I:" + arrayNumber + " ch:" + indexAbs + " ret" + retVal);
						}

						retVal = ToolSolidLathe.GetCutWidth(indexAbs, arrayNumber, ref dblData);
						if (retVal == 0)
						{
							curTab.NewOffsetValue = dblData;
						}
						else
						{
							CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 61 I:" + arrayNumber + " ch:" + indexAbs + " ret" + retVal);
						}

						curTab.ChannelIndex = ChannelIndex;
						curTab.OffsetNumber = row;
						curTab.Type = COffset.UndoType.TurnTCWidth;
						curTab.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffTurnIEdit + errSrc;
						if (curTab.OldOffsetValue != curTab.NewOffsetValue)
						{
							COffset.WoffToUndoList(curTab);
						}

						string chdata1 = "N" + (row + 1).ToString().PadLeft(3, '0') + " C.Width =" + curTab.OldOffsetValue.ToString() + " -> " + curTab.NewOffsetValue.ToString() + errSrc;
						CMessages.SetMsgFromCSharp(0, 9, 123, CHANGE_TYPE, 1 + ChannelIndex, 0, 0, chdata1);
					}
					else if (iReCol == 15) // Cut Length
					{
						// With mill-lathe correction on, the lathe cut length is the primary
						// value. It is copied to the mill table afterwards.
						if (COffsetInterface.EnabledMillLatheCorr[ChannelIndex])
						{
							double dblData = 0.0;
							retVal = ToolSolidLathe.GetCutLength(indexAbs, arrayNumber, ref dblData);
							if (retVal == 0)
							{
								curTab.OldOffsetValue = dblData;
							}
							else
							{
								CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 63 I:" + arrayNumber + " ch:" + indexAbs + " ret" + retVal);
							}

							if (addVal)
							{
								val = curTab.OldOffsetValue;
							}

							offsetdat = AlnoTo.Channel.Positions.InchDetCalculatorOut(data, ChannelIndex, true);

							retVal = ToolSolidLathe.SetCutLength(indexAbs, arrayNumber, offsetdat + val);
							if (retVal != 0)
							{
								CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 64 I:" + arrayNumber + " ch:" + indexAbs + " ret" + retVal);
							}

							retVal = ToolSolidLathe.GetCutLength(indexAbs, arrayNumber, ref dblData);
							if (retVal == 0)
							{
								curTab.NewOffsetValue = dblData;
							}
							else
							{
								CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 63 I:" + arrayNumber + " ch:" + indexAbs + " ret" + retVal);
							}

							curTab.ChannelIndex = ChannelIndex;
							curTab.OffsetNumber = row;
							curTab.Type = COffset.UndoType.TurnTCLength;
							curTab.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffTurnIEdit + errSrc;
							if (curTab.OldOffsetValue != curTab.NewOffsetValue)
							{
								COffset.WoffToUndoList(curTab);
							}

							string chdata1 = "N" + (row + 1).ToString().PadLeft(3, '0') + " C.Length =" + curTab.OldOffsetValue.ToString() + " -> " + curTab.NewOffsetValue.ToString() + errSrc;
							CMessages.SetMsgFromCSharp(0, 9, 123, CHANGE_TYPE, 1 + ChannelIndex, 0, 0, chdata1);

							// Copies the read-back lathe value to the mill cut length, so both
							// tables match.
							retVal = ToolSolid.SetCutLength(indexAbs, arrayNumber, curTab.NewOffsetValue);
						}
						else
						{
							// Without mill-lathe correction, only the mill cut length is changed.
							offsetdat = AlnoTo.Channel.Positions.InchDetCalculatorOut(data, ChannelIndex, true);
							retVal = ToolSolid.GetCutLength(indexAbs, arrayNumber, ref curTab.OldOffsetValue);
							if (retVal != 0)
							{
								CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 27 I:" + arrayNumber + " ch:" + indexAbs + " ret" + retVal);
							}

							if (addVal)
							{
								val = curTab.OldOffsetValue;
							}

							retVal = ToolSolid.SetCutLength(indexAbs, arrayNumber, offsetdat + val);
							if (retVal != 0)
							{
								CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 28 I:" + arrayNumber + " ch:" + indexAbs + " ret" + retVal);
							}

							retVal = ToolSolid.GetCutLength(indexAbs, arrayNumber, ref curTab.NewOffsetValue);
							if (retVal != 0)
							{
								CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 27 I:" + arrayNumber + " ch:" + indexAbs + " ret" + retVal);
							}

							curTab.ChannelIndex = ChannelIndex;
							curTab.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffMillEdit + errSrc;
							curTab.OffsetNumber = row;
							curTab.Type = COffset.UndoType.MillCutLength;
							if (curTab.OldOffsetValue != curTab.NewOffsetValue)
							{
								COffset.WoffToUndoList(curTab);
							}

							string chdata2 = "N" + (offsetnumber + 1).ToString().PadLeft(3, '0') + " " + COffset_Language.MillCutLength + " =" + curTab.OldOffsetValue.ToString().Replace(",", ".") + " -> " + curTab.NewOffsetValue.ToString().Replace(",", ".") + errSrc;
							if (addVal)
							{
								chdata2 += " (" + value.Replace(",", ".") + ")";
							}

							CMessages.SetMsgFromCSharp(0, 9, 122, CHANGE_TYPE, 1 + ChannelIndex, 0, 0, chdata2);
						}
					}
					else if (iReCol == 16) // Form angle on lathe, drill angle on mill
					{
						ToolSolid.eToolSolidType cutterType = default(ToolSolid.eToolSolidType);

						if (COffsetInterface.EnabledMillLatheCorr[ChannelIndex])
						{
							// A failed read is treated as an old angle of 0, so an incremental
							// entry then starts from 0.
							int ret = ToolSolidLathe.GetFormAngle(indexAbs, arrayNumber, ref curTab.OldOffsetValue);
							if (ret != 0)
							{
								curTab.OldOffsetValue = 0;
								CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 59 I:" + arrayNumber + " ch:" + indexAbs + " ret" + ret);
							}

							if (addVal)
							{
								val = curTab.OldOffsetValue;
							}

							// Angles skip unit conversion, so the entered number is stored as is.
							offsetdat = data;

							ret = ToolSolidLathe.SetFormAngle(indexAbs, arrayNumber, offsetdat + val);
							if (ret != 0)
							{
								CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 60 I:" + arrayNumber + " ch:" + indexAbs + " ret" + ret);
							}

							ret = ToolSolidLathe.GetFormAngle(indexAbs, arrayNumber, ref curTab.NewOffsetValue);
							if (ret != 0)
							{
								curTab.NewOffsetValue = 0;
								CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 59 I:" + arrayNumber + " ch:" + indexAbs + " ret" + ret);
							}

							curTab.ChannelIndex = ChannelIndex;
							curTab.OffsetNumber = row;
							curTab.Type = COffset.UndoType.TurnTAngle;
							curTab.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffTurnIEdit + errSrc;
							if (curTab.OldOffsetValue != curTab.NewOffsetValue)
							{
								COffset.WoffToUndoList(curTab);
							}

							string chdata1 = "N" + (row + 1).ToString().PadLeft(3, '0') + " " + COffset_Language.PhaseAngle + " =" + curTab.OldOffsetValue.ToString() + " -> " + curTab.NewOffsetValue.ToString() + errSrc;
							CMessages.SetMsgFromCSharp(0, 9, 123, CHANGE_TYPE, 1 + ChannelIndex, 0, 0, chdata1);

							// The lathe form angle is also written as the mill drill angle.
							retVal = ToolSolid.SetDrillAngle(indexAbs, arrayNumber, curTab.NewOffsetValue);
						}
						else
						{
							retVal = ToolSolid.GetToolSolidMill_Type(indexAbs, arrayNumber, ref cutterType);

							// On the mill-only path, only a drill accepts an angle.
							bool bToolAngle = cutterType == ToolSolid.eToolSolidType.Drill || cutterType == ToolSolid.eToolSolidType.Drill || cutterType == ToolSolid.eToolSolidType.Drill || cutterType == ToolSolid.eToolSolidType.Drill;
							if (bToolAngle)
							{
								offsetdat = data;
							}
							else
							{
								// For any other tool type, the increment is dropped and 0 is
								// written.
								addVal = false;
								offsetdat = 0;
							}

							retVal = ToolSolid.GetDrillAngle(indexAbs, arrayNumber, ref curTab.OldOffsetValue);
							if (retVal != 0)
							{
								CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 25 I:" + arrayNumber + " ch:" + indexAbs + " ret" + retVal);
							}

							if (addVal)
							{
								val = curTab.OldOffsetValue;
							}

							retVal = ToolSolid.SetDrillAngle(indexAbs, arrayNumber, offsetdat + val);
							if (retVal != 0)
							{
								CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 26 I:" + arrayNumber + " ch:" + indexAbs + " ret" + retVal);
							}

							retVal = ToolSolid.GetDrillAngle(indexAbs, arrayNumber, ref curTab.NewOffsetValue);
							if (retVal != 0)
							{
								CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 25 I:" + arrayNumber + " ch:" + indexAbs + " ret" + retVal);
							}

							curTab.ChannelIndex = ChannelIndex;
							curTab.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffMillEdit + errSrc;
							curTab.OffsetNumber = row;
							curTab.Type = COffset.UndoType.MillAngle;
							// An undo entry is added only when the tool is a drill.
							if (bToolAngle && curTab.OldOffsetValue != curTab.NewOffsetValue)
							{
								COffset.WoffToUndoList(curTab);
							}

							string chdata1 = "N" + (offsetnumber + 1).ToString().PadLeft(3, '0') + " " + COffset_Language.PhaseAngle + " =" + curTab.OldOffsetValue.ToString().Replace(",", ".") + " -> " + curTab.NewOffsetValue.ToString().Replace(",", ".") + errSrc;
							if (addVal)
							{
								chdata1 += " (" + value.Replace(",", ".") + ")";
							}

							CMessages.SetMsgFromCSharp(0, 9, 122, CHANGE_TYPE, 1 + ChannelIndex, 0, 0, chdata1);
						}
					}
					else if (iReCol == 17) // AngleB  / ExtraE
					{
						// A failed read is treated as an old value of 0.
						retVal = ToolSolidLathe.GetLengthExtraE(indexAbs, arrayNumber, ref curTab.OldOffsetValue);
						if (retVal != 0)
						{
							curTab.OldOffsetValue = 0;
							CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 71 I:" + arrayNumber + " ch:" + indexAbs + " ret" + retVal);
						}

						if (addVal)
						{
							val = curTab.OldOffsetValue;
						}

						// This conversion passes false as its third argument, unlike the other
						// length fields.
						offsetdat = AlnoTo.Channel.Positions.InchDetCalculatorOut(data, ChannelIndex, false);

						retVal = ToolSolidLathe.SetLengthExtraE(indexAbs, arrayNumber, offsetdat + val);
						if (retVal != 0)
						{
							CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 72 I:" + arrayNumber + " ch:" + indexAbs + " ret" + retVal);
						}

						retVal = ToolSolidLathe.GetLengthExtraE(indexAbs, arrayNumber, ref curTab.NewOffsetValue);
						if (retVal != 0)
						{
							curTab.NewOffsetValue = 0;
							CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 71 I:" + arrayNumber + " ch:" + indexAbs + " ret" + retVal);
						}

						curTab.ChannelIndex = ChannelIndex;
						curTab.OffsetNumber = row;
						curTab.Type = COffset.UndoType.TurnTExtraE;
						curTab.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffTurnIEdit + errSrc;
						if (curTab.OldOffsetValue != curTab.NewOffsetValue)
						{
							COffset.WoffToUndoList(curTab);
						}

						string chdata1 = "N" + (row + 1).ToString().PadLeft(3, '0') + " AngleB =" + curTab.OldOffsetValue.ToString() + " -> " + curTab.NewOffsetValue.ToString() + errSrc;
						CMessages.SetMsgFromCSharp(0, 9, 123, CHANGE_TYPE, 1 + ChannelIndex, 0, 0, chdata1);
					}
					else if (iReCol == 18) // Thickness / Shank diameter
					{
						if (COffsetInterface.EnabledMillLatheCorr[ChannelIndex])
						{
							// With mill-lathe correction on, the lathe thickness is the primary
							// value. It is copied to the mill shank diameter afterwards.
							retVal = ToolSolidLathe.GetThickness(indexAbs, arrayNumber, ref curTab.OldOffsetValue);
							if (retVal != 0)
							{
								curTab.OldOffsetValue = 0;
								CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 65 I:" + arrayNumber + " ch:" + indexAbs + " ret" + retVal);
							}

							if (addVal)
							{
								val = curTab.OldOffsetValue;
							}

							offsetdat = AlnoTo.Channel.Positions.InchDetCalculatorOut(data, ChannelIndex, true);

							retVal = ToolSolidLathe.SetThickness(indexAbs, arrayNumber, offsetdat + val);
							if (retVal != 0)
							{
								CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 66 I:" + arrayNumber + " ch:" + indexAbs + " ret" + retVal);
							}

							retVal = ToolSolidLathe.GetThickness(indexAbs, arrayNumber, ref curTab.NewOffsetValue);
							if (retVal != 0)
							{
								curTab.NewOffsetValue = 0;
								CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 65 I:" + arrayNumber + " ch:" + indexAbs + " ret" + retVal);
							}

							curTab.ChannelIndex = ChannelIndex;
							curTab.OffsetNumber = row;
							curTab.Type = COffset.UndoType.TurnTThick;
							curTab.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffTurnIEdit + errSrc;
							if (curTab.OldOffsetValue != curTab.NewOffsetValue)
							{
								COffset.WoffToUndoList(curTab);
							}

							string chdata1 = "N" + (row + 1).ToString().PadLeft(3, '0') + " Think =" + curTab.OldOffsetValue.ToString() + " -> " + curTab.NewOffsetValue.ToString() + errSrc;
							CMessages.SetMsgFromCSharp(0, 9, 123, CHANGE_TYPE, 1 + ChannelIndex, 0, 0, chdata1);

							// The read-back thickness is also stored as the mill shank diameter.
							retVal = ToolSolid.SetShankDiam(indexAbs, arrayNumber, curTab.NewOffsetValue);
						}
						else
						{
							// Without mill-lathe correction, only the mill shank diameter is
							// changed.
							offsetdat = AlnoTo.Channel.Positions.InchDetCalculatorOut(data, ChannelIndex, true);
							retVal = ToolSolid.GetShankDiam(indexAbs, arrayNumber, ref curTab.OldOffsetValue);
							if (retVal != 0)
							{
								CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 31 I:" + arrayNumber + " ch:" + indexAbs + " ret" + retVal);
							}

							if (addVal)
							{
								val = curTab.OldOffsetValue;
							}

							retVal = ToolSolid.SetShankDiam(indexAbs, arrayNumber, offsetdat + val);
							if (retVal != 0)
							{
								CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 32 I:" + arrayNumber + " ch:" + indexAbs + " ret" + retVal);
							}

							retVal = ToolSolid.GetShankDiam(indexAbs, arrayNumber, ref curTab.NewOffsetValue);
							if (retVal != 0)
							{
								CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 31 I:" + arrayNumber + " ch:" + indexAbs + " ret" + retVal);
							}

							curTab.ChannelIndex = ChannelIndex;
							curTab.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffMillEdit + errSrc;
							curTab.OffsetNumber = row;
							curTab.Type = COffset.UndoType.MillShankDia;
							if (curTab.OldOffsetValue != curTab.NewOffsetValue)
							{
								COffset.WoffToUndoList(curTab);
							}

							// Any '!' in the language text is removed before the label goes into
							// the log.
							string chdata1 = "N" + (offsetnumber + 1).ToString().PadLeft(3, '0') + " " + COffset_Language.MillShank.Replace("!", "") + " =" + curTab.OldOffsetValue.ToString().Replace(",", ".") + " -> " + curTab.NewOffsetValue.ToString().Replace(",", ".") + errSrc;
							if (addVal)
							{
								chdata1 += " (" + value.Replace(",", ".") + ")";
							}

							CMessages.SetMsgFromCSharp(0, 9, 122, CHANGE_TYPE, 1 + ChannelIndex, 0, 0, chdata1);
						}
					}
					else if (iReCol == 19) // Extra C / Nr of teeth / T blade quantity
					{
						if (COffsetInterface.EnabledMillLatheCorr[ChannelIndex])
						{
							// With mill-lathe correction on, the lathe extra C length is the
							// primary value. It then sets the mill cutting-edge count.
							retVal = ToolSolidLathe.GetLengthExtraC(indexAbs, arrayNumber, ref curTab.OldOffsetValue);
							if (retVal != 0)
							{
								curTab.OldOffsetValue = 0;
								CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 67 I:" + arrayNumber + " ch:" + indexAbs + " ret" + retVal);
							}

							if (addVal)
							{
								val = curTab.OldOffsetValue;
							}

							offsetdat = AlnoTo.Channel.Positions.InchDetCalculatorOut(data, ChannelIndex, true);

							retVal = ToolSolidLathe.SetLengthExtraC(indexAbs, arrayNumber, offsetdat + val);
							if (retVal != 0)
							{
								CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 68 I:" + arrayNumber + " ch:" + indexAbs + " ret" + retVal);
							}

							retVal = ToolSolidLathe.GetLengthExtraC(indexAbs, arrayNumber, ref curTab.NewOffsetValue);
							if (retVal != 0)
							{
								curTab.NewOffsetValue = 0;
								CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 67 I:" + arrayNumber + " ch:" + indexAbs + " ret" + retVal);
							}

							curTab.ChannelIndex = ChannelIndex;
							curTab.OffsetNumber = row;
							curTab.Type = COffset.UndoType.TurnTExtraC;
							curTab.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffTurnIEdit + errSrc;
							if (curTab.OldOffsetValue != curTab.NewOffsetValue)
							{
								COffset.WoffToUndoList(curTab);
							}

							string chdata1 = "N" + (row + 1).ToString().PadLeft(3, '0') + " ExtraC =" + curTab.OldOffsetValue.ToString() + " -> " + curTab.NewOffsetValue.ToString() + errSrc;
							CMessages.SetMsgFromCSharp(0, 9, 123, CHANGE_TYPE, 1 + ChannelIndex, 0, 0, chdata1);

							// The cast truncates the read-back length. For example, 3.9 becomes 3
							// edges.
							retVal = ToolSolid.SetNumbOfCuttingEdges(indexAbs, arrayNumber, (int)curTab.NewOffsetValue);
						}
						else
						{
							// Convert.ToInt32 rounds to the nearest integer, with ties to even:
							// 2.5 becomes 2 and 3.5 becomes 4. A value outside the int range
							// throws, and the catch reports it. The edge count gets no unit
							// conversion.
							int iData = Convert.ToInt32(data);

							retVal = ToolSolid.GetNumbOfCuttingEdges(indexAbs, arrayNumber, ref intData);
							if (retVal != 0)
							{
								CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 29 I:" + arrayNumber + " ch:" + indexAbs + " ret" + retVal);
								// A failed read counts as an old count of 0.
								intData = 0;
							}

							curTab.OldOffsetValue = intData;

							// An absolute entry discards the old count, so only iData is written.
							if (addVal == false)
							{
								intData = 0;
							}

							// Example: with 4 edges stored, "I2" writes 6 and "2" writes 2.
							retVal = ToolSolid.SetNumbOfCuttingEdges(indexAbs, arrayNumber, iData + intData);
							if (retVal != 0)
							{
								CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 30 I:" + arrayNumber + " ch:" + indexAbs + " ret" + retVal);
							}

							retVal = ToolSolid.GetNumbOfCuttingEdges(indexAbs, arrayNumber, ref intData);
							if (retVal != 0)
							{
								CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 29 I:" + arrayNumber + " ch:" + indexAbs + " ret" + retVal);
								intData = 0;
							}

							curTab.NewOffsetValue = intData;

							curTab.ChannelIndex = ChannelIndex;
							curTab.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffMillEdit + errSrc;
							curTab.OffsetNumber = row;
							curTab.Type = COffset.UndoType.MillCutEdge;
							if (curTab.OldOffsetValue != curTab.NewOffsetValue)
							{
								COffset.WoffToUndoList(curTab);
							}

							string chdata1 = "N" + (offsetnumber + 1).ToString().PadLeft(3, '0') + " " + COffset_Language.MillNrTeeth + " =" + curTab.OldOffsetValue.ToString().Replace(",", ".") + " -> " + curTab.NewOffsetValue.ToString().Replace(",", ".") + errSrc;
							if (addVal)
							{
								chdata1 += " (" + value.Replace(",", ".") + ")";
							}

							CMessages.SetMsgFromCSharp(0, 9, 122, CHANGE_TYPE, 1 + ChannelIndex, 0, 0, chdata1);
						}
					}
					else if (iReCol == 20)
					{
						// Extra D
						retVal = ToolSolidLathe.GetLengthExtraD(indexAbs, arrayNumber, ref curTab.OldOffsetValue);
						// A failed read is treated as an old value of 0.
						if (retVal != 0)
						{
							curTab.OldOffsetValue = 0;
							CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 69 I:" + arrayNumber + " ch:" + indexAbs + " ret" + retVal);
						}

						if (addVal)
						{
							val = curTab.OldOffsetValue;
						}

						offsetdat = AlnoTo.Channel.Positions.InchDetCalculatorOut(data, ChannelIndex, true);

						// Writes the converted input, plus the old value when the entry is
						// incremental.
						retVal = ToolSolidLathe.SetLengthExtraD(indexAbs, arrayNumber, offsetdat + val);
						if (retVal != 0)
						{
							CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 70 I:" + arrayNumber + " ch:" + indexAbs + " ret" + retVal);
						}

						retVal = ToolSolidLathe.GetLengthExtraD(indexAbs, arrayNumber, ref curTab.NewOffsetValue);
						if (retVal != 0)
						{
							curTab.NewOffsetValue = 0;
							CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 69 I:" + arrayNumber + " ch:" + indexAbs + " ret" + retVal);
						}

						curTab.ChannelIndex = ChannelIndex;
						curTab.OffsetNumber = row;
						curTab.Type = COffset.UndoType.TurnTExtraD;
						curTab.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffTurnIEdit + errSrc;
						if (curTab.OldOffsetValue != curTab.NewOffsetValue)
						{
							COffset.WoffToUndoList(curTab);
						}

						string chdata1 = "N" + (row + 1).ToString().PadLeft(3, '0') + " ExtraD =" + curTab.OldOffsetValue.ToString() + " -> " + curTab.NewOffsetValue.ToString() + errSrc;
						CMessages.SetMsgFromCSharp(0, 9, 123, CHANGE_TYPE, 1 + ChannelIndex, 0, 0, chdata1);
					}
				}
				catch (Exception ex01)
				{
					// Reached by parse failures, conversion overflow and any exception thrown by
					// the table calls. Values already written before the exception stay written,
					// and e.Cancel is left as it was.
					string memException = Config.GetMemoryException(ex01);
					// The log uses the raw grid column, not the remapped index, together with the
					// raw input text.
					CMessages.SetMsgFromCSharp(0, 9, 902, 11, 0, 0, 0, "Offs1:" + offsetnumber + "/" + col + " (" + value + ") " + memException);

					// The user sees the rejected text together with the exception details returned
					// by Config.GetMemoryException.
					VELRETORMessageBox.Show(this, COffset_Language.Invalid_Value + " (" + value + ")\r\n" + memException);
				}
			}
		}
	}
}
