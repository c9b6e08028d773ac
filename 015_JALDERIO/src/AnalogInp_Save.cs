/*
 * Logs, at a user-chosen interval in seconds, one row of the parent list's first nine values, the
 * time, and the position, current and RPM of each used axis and spindle. Each row goes into an
 * on-screen table and, as a tab-separated line, into a text file. The file chosen through the file
 * button is created first, and its header written, before Start is enabled. A one-second timer
 * counts down only while Start is held down. When the count reaches zero, the timer adds a row and
 * realigns the next countdown to the start time. The tenth logged value feeds a ten-slot ring
 * buffer that raises a message once if it stops changing.
 */
using System;
using System.Timers;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.IO;
using System.Threading;

namespace JALDERIO
{
public partial class AnalogInp_Save : CalraDor.TouchForm
{
	/// <summary>
	/// Parent list that is sampled and scrolled: its items 0..8, column 1, fill the
	/// Analog1..Analog9 columns.
	/// </summary>
	TelmeDor.DataListView dLPar;
	/// <summary>
	/// Ticks every second from construction on; it only counts down while Start is held down.
	/// </summary>
	System.Windows.Forms.Timer saveTimer;
	/// <summary>
	/// Seconds until the next row; it is reset to the spin box value on every tick while not
	/// logging.
	/// </summary>
	int remainTime;
	/// <summary>
	/// Logging interval captured at Start, so it stays fixed even though the spin box is only
	/// disabled, not read again.
	/// </summary>
	int saveTime;
	/// <summary>
	/// Last ten readings of the tenth value; seeded with "0".."9" so no false "unchanged" match
	/// occurs before ten real readings exist.
	/// </summary>
	string[] valueBuffer = new string[10];
	DateTime startTime;

	System.IO.StreamWriter txtFile;
	bool messageExists;
	int cycleCounter;
	/// <summary>
	/// Both the ring buffer size used by checkValueChange and the number of fixed leading columns
	/// (SystemTime plus Analog1..Analog9).
	/// </summary>
	const int CHECK_CHANGE_COUNT = 10;
	internal Slave ActSl;
		public AnalogInp_Save(ref TelmeDor.DataListView dlistParent)
		{
			dLPar = dlistParent;

			// This call is required by the Windows Form Designer.
			InitializeComponent();
			nctSaveFileDialog1.Filter = TelmeDor.CommonText.TextFilesFilterTxt;
			SetMyFormStyle();
			dListV_Data_Coloumn();
			saveTimer = new System.Windows.Forms.Timer();
			saveTimer.Interval = 1000;
			saveTimer.Enabled = true;
			saveTimer.Tick += new EventHandler(saveTimer_Tick);
			// Start stays disabled until nctB_FileName_Click has opened the output file, so
			// txtFile is set before any row is written.
			nctB_Start.Enabled = false;
			for (int i = 0; i < valueBuffer.Length; i++)
			{
				valueBuffer[i] = i.ToString();
			}
			SetMyFormStyle();

		}

		void saveTimer_Tick(object sender, EventArgs e)
		{
			// Start is used as a toggle: its Down state, set in nctB_Start_Click and cleared in
			// nctB_Stop_Click, means logging is active.
			if (nctB_Start.ButtonState == TelmeDor.VELRETORButton.tButtonState.Down)
			{
				remainTime--;
			}
			else
			{
				remainTime = (int)numericUpDown_SaveTime.Value;
			}

			// Realigns to startTime so tick jitter does not accumulate. Example: saveTime 60, 61 s
			// elapsed gives overTime 1 and remainTime 59. Because Start sets remainTime to 1, the
			// first row comes on the first tick.
			if (remainTime == 0)
			{
				int overTime = (int)DateTime.Now.Subtract(startTime).TotalSeconds % saveTime;
				remainTime = saveTime - overTime;
				dListV_Data_NewRow();
			}

			nctLab_RemainTimeData.Text = remainTime.ToString();

		}

		public override void SetFormStyle()
		{
			base.SetFormStyle();
			SetMyFormStyle();
		}
		private void SetMyFormStyle()
		{
			this.SuspendLayout();
			panelHead.BackColor = this.BackColor;
			panel_Body.BackColor = this.BackColor;
			// Panels and labels take the form background; buttons get the active back color
			// instead.
			nctPanel_BodyRight.SetColors(this.BackColor, CalraDor.Display.ColorActiveText, CalraDor.Display.ColorActiveBorder);
			nctPanel_BodyDown.SetColors(this.BackColor, CalraDor.Display.ColorActiveText, CalraDor.Display.ColorActiveBorder);
			nctL_FileName.SetColors(this.BackColor, CalraDor.Display.ColorActiveText, CalraDor.Display.ColorActiveBorder);
			nctLab_RemainTime.SetColors(this.BackColor, CalraDor.Display.ColorActiveText, CalraDor.Display.ColorActiveBorder);
			nctLab_RemainTimeData.SetColors(this.BackColor, CalraDor.Display.ColorActiveText, CalraDor.Display.ColorActiveBorder);
			nctLab_RemainTimeSec.SetColors(this.BackColor, CalraDor.Display.ColorActiveText, CalraDor.Display.ColorActiveBorder);
			nctLab_Timer.SetColors(this.BackColor, CalraDor.Display.ColorActiveText, CalraDor.Display.ColorActiveBorder);
			nctB_FileName.SetColors(CalraDor.Display.ColorActiveBack, CalraDor.Display.ColorActiveText, CalraDor.Display.ColorActiveBorder, CalraDor.Display.ColorSelectedText);
			nctB_Start.SetColors(CalraDor.Display.ColorActiveBack, CalraDor.Display.ColorActiveText, CalraDor.Display.ColorActiveBorder, CalraDor.Display.ColorSelectedText);
			nctB_Stop.SetColors(CalraDor.Display.ColorActiveBack, CalraDor.Display.ColorActiveText, CalraDor.Display.ColorActiveBorder, CalraDor.Display.ColorSelectedText);
			
			dListV_Data.SetColors(CalraDor.Display.ColorActiveCaptionText, CalraDor.Display.ColorActiveCaption,
					   CalraDor.Display.ColorInactiveBack, CalraDor.Display.ColorActiveText, CalraDor.Display.ColorActiveBack,
					   CalraDor.Display.ColorAlternateBack, CalraDor.Display.ColorActiveForm,
					   CalraDor.Display.ColorActiveCaptionText, CalraDor.Display.ColorActiveCaption, CalraDor.Display.ColorActiveBorder,
						CalraDor.Display.ColorHeaderBorder, CalraDor.Display.ColorHeaderText, CalraDor.Display.ColorHeaderBack, CalraDor.Display.ColorAltHeaderBack);
			this.ResumeLayout();
		}
		/// <summary>
		/// Forwards wheel scrolling to the parent list as well as to the base form.
		/// </summary>
		public override void MouseWheelEvent(MouseEventArgs e, int Clicks, int Delta)
		{
			if (dLPar != null)
				dLPar.ScrollWheel(Clicks, Delta);
			base.MouseWheelEvent(e, Clicks, Delta);
		}
		protected override void DisposeAll()
		{
			if (saveTimer != null)
			{
				saveTimer.Enabled = false;
				saveTimer.Dispose();
			}
			if (dListV_Data != null)
			{
				dListV_Data.Dispose();
			}
			base.DisposeAll();

		}
		/// <summary>
		/// Column order here must match the order dListV_Data_NewRow fills cells, including the
		/// same axis and spindle inclusion tests, or values land under the wrong headers.
		/// </summary>
		void dListV_Data_Coloumn()
		{
			dListV_Data.RowHeadersVisible = false;
			dListV_Data.AutoScroll = true;
			dListV_Data.CaptionVisible = false;

			int i = 0;
			// i keeps counting after this loop (10), so the axis and spindle columns are appended
			// after the fixed ones.
			for (i = 0; i < CHECK_CHANGE_COUNT; i++)
			{
				dListV_Data.Columns.Add(new TelmeDor.DataListView.DataColumnItem());
				dListV_Data.Columns[i].Width = 100;
				dListV_Data.Columns[i].CellType = TelmeDor.CellType.Text;
				dListV_Data.Columns[i].TextAlign = TelmeDor.TextAlignH.Center;
				if (i == 0)
				{
					dListV_Data.Columns[i].Text = "SystemTime";
				}
				if (i > 0)
				{
					dListV_Data.Columns[i].Text = "Analog" + i.ToString();
				}
			}

			// Each axis that is both marked used and not in AXNotUsed state gets two columns,
			// position and motor current; each such spindle below gets RPM and current.
			for (int axNumberm = 0; axNumberm < AlnoTo.Parameters.Params.ArrayAxisUsed.Length; axNumberm++)
			{
				if ((AlnoTo.Measure.Axes.AxData[axNumberm].Status != AlnoTo.Direct.Measure.Axes.PhysAxStates.AXNotUsed) && (AlnoTo.Parameters.Params.ArrayAxisUsed[axNumberm]))
				{
					dListV_Data.Columns.Add(new TelmeDor.DataListView.DataColumnItem());
					dListV_Data.Columns[i].Width = 100;
					dListV_Data.Columns[i].CellType = TelmeDor.CellType.Text;
					dListV_Data.Columns[i].TextAlign = TelmeDor.TextAlignH.Center;
					dListV_Data.Columns[i].Text = AlnoTo.Parameters.Params.Axis[axNumberm].DispName1 + " axis Pos";
					i++;
					dListV_Data.Columns.Add(new TelmeDor.DataListView.DataColumnItem());
					dListV_Data.Columns[i].Width = 100;
					dListV_Data.Columns[i].CellType = TelmeDor.CellType.Text;
					dListV_Data.Columns[i].TextAlign = TelmeDor.TextAlignH.Center;
					dListV_Data.Columns[i].Text = AlnoTo.Parameters.Params.Axis[axNumberm].DispName1 + " motor I[%]";
					i++;
				}
			}
			for (int axSpindlem = 0; axSpindlem < AlnoTo.Parameters.Params.ArraySpindlesUsed.Length; axSpindlem++)
			{
				if ((AlnoTo.Measure.Spindles.SpDataMem[axSpindlem].Status != AlnoTo.Direct.Measure.Axes.PhysAxStates.AXNotUsed) && (AlnoTo.Parameters.Params.ArraySpindlesUsed[axSpindlem]))
				{
					dListV_Data.Columns.Add(new TelmeDor.DataListView.DataColumnItem());
					dListV_Data.Columns[i].Width = 100;
					dListV_Data.Columns[i].CellType = TelmeDor.CellType.Text;
					dListV_Data.Columns[i].TextAlign = TelmeDor.TextAlignH.Center;
					dListV_Data.Columns[i].Text = AlnoTo.Parameters.Params.Spindle[axSpindlem].DispName1 + " spindle RPM";
					i++;
					dListV_Data.Columns.Add(new TelmeDor.DataListView.DataColumnItem());
					dListV_Data.Columns[i].Width = 100;
					dListV_Data.Columns[i].CellType = TelmeDor.CellType.Text;
					dListV_Data.Columns[i].TextAlign = TelmeDor.TextAlignH.Center;
					dListV_Data.Columns[i].Text = AlnoTo.Parameters.Params.Spindle[axSpindlem].DispName1 + " motor I[%]";
					i++;
				}
			}

			dListV_Data.InvalidateColumn();
		}
		void dListV_Data_NewRow()
		{
			string valueLog = "";

			// The new row's index is its current count, so rows are numbered 0, 1, 2...
			int cUniqID = dListV_Data.Items.Count;
			dListV_Data.Items.Add(new TelmeDor.DataListViewItem());
			dListV_Data.Items[cUniqID].Text = cUniqID.ToString();

			// Every column first gets "-", so any cell not filled below still shows a placeholder.
			for (int i = 0; i < dListV_Data.Columns.Count; i++)
			{
				dListV_Data.Items[cUniqID].SubItems.Add("");
				dListV_Data.Items[cUniqID].SubItems[i].Text = "-";

			}

			int parNumber = 0;
			for (parNumber = 0; parNumber < CHECK_CHANGE_COUNT; parNumber++)
			{
				if (parNumber == 0)
				{
					dListV_Data.Items[cUniqID].SubItems[parNumber].Text = System.DateTime.Now.ToString("G");
					valueLog += (System.DateTime.Now.ToString("G") + "\t");
				}
				if (parNumber > 0)
				{
					// Column n takes parent item n-1, column 1, as displayed text.
					dListV_Data.Items[cUniqID].SubItems[parNumber].Text = dLPar.Items[parNumber - 1].SubItems[1].Text;
					valueLog += (dLPar.Items[parNumber - 1].SubItems[1].Text + "\t");
					// Only the value in column 9 is checked for changes.
					if (parNumber == 9)
						checkValueChange(dLPar.Items[parNumber - 1].SubItems[1].Text);
				}
			}

			// parNumber continues from 10 here, following the same column order as
			// dListV_Data_Coloumn.
			for (int axNumberm = 0; axNumberm < AlnoTo.Parameters.Params.ArrayAxisUsed.Length; axNumberm++)
			{
				if ((AlnoTo.Measure.Axes.AxData[axNumberm].Status != AlnoTo.Direct.Measure.Axes.PhysAxStates.AXNotUsed) && (AlnoTo.Parameters.Params.ArrayAxisUsed[axNumberm]))
				{
					dListV_Data.Items[cUniqID].SubItems[parNumber].Text =
						AlnoTo.Measure.Axes.AxData[axNumberm].ActPos.ToString("F3");
					valueLog += (AlnoTo.Measure.Axes.AxData[axNumberm].ActPos.ToString("F3") + "\t");
					parNumber++;
					dListV_Data.Items[cUniqID].SubItems[parNumber].Text =
							AlnoTo.Measure.Axes.AxData[axNumberm].CurVal.ToString();
					valueLog += (AlnoTo.Measure.Axes.AxData[axNumberm].CurVal.ToString() + "\t");
					parNumber++;
				}
			}
			for (int axSpindlem = 0; axSpindlem < AlnoTo.Parameters.Params.ArraySpindlesUsed.Length; axSpindlem++)
			{
				if ((AlnoTo.Measure.Spindles.SpDataMem[axSpindlem].Status != AlnoTo.Direct.Measure.Axes.PhysAxStates.AXNotUsed) && (AlnoTo.Parameters.Params.ArraySpindlesUsed[axSpindlem]))
				{
					dListV_Data.Items[cUniqID].SubItems[parNumber].Text = AlnoTo.Measure.Spindles.SpDataMem[axSpindlem].NAkt.ToString("F0");
					valueLog += (AlnoTo.Measure.Spindles.SpDataMem[axSpindlem].NAkt.ToString("F0") + "\t");
					parNumber++;
					dListV_Data.Items[cUniqID].SubItems[parNumber].Text = AlnoTo.Measure.Spindles.SpDataMem[axSpindlem].CurVal.ToString();
					valueLog += (AlnoTo.Measure.Spindles.SpDataMem[axSpindlem].CurVal.ToString() + "\t");
					parNumber++;
				}
			}

			dListV_Data.InvalidateData();
			dListV_Data.InvalidateScrollbar(false);
			// A write failure only shows a message; the row stays in the table, and logging
			// continues on later ticks.
			try
			{
				txtFile.WriteLine(valueLog);
			}
			catch
			{
				TelmeDor.VELRETORMessageBox.Show(this.FatherForm, ZentaDex_Resource.ECAT_FileOpen + nctSaveFileDialog1.FileName);
			}
		}
		/// <summary>
		/// Stores text in a ten-slot ring buffer and raises the message once when all ten slots
		/// hold equal strings. Because of the seed values, ten identical readings since Start are
		/// needed. messageExists is cleared only in nctB_Start_Click.
		/// </summary>
		void checkValueChange(string text)
		{
			if (cycleCounter > 9)
				cycleCounter = 0;

			valueBuffer[cycleCounter] = text;

			int i = 0;
			// Stops at the first differing neighbour, so i reaches 9 only if all slots are equal.
			for (i = 0; i < 9; i++)
			{
				if (valueBuffer[i] != valueBuffer[i + 1])
					break;
			}
			if (i == 9 && (!messageExists))
			{
				MiriRel.CMessages.SetMsgFromCSharp(3, 9, 166, 0, 0, 0, 0.0,
				   "SENS temperature logging error!"); messageExists = true;
			}

			cycleCounter++;
		}
		private void nctB_Start_Click(object sender, EventArgs e)
		{
			nctB_Start.ButtonState = TelmeDor.VELRETORButton.tButtonState.Down;
			startTime = DateTime.Now;
			// remainTime of 1 makes the next tick decrement it to 0 and log the first row at once.
			remainTime = 1;
			saveTime = (int)numericUpDown_SaveTime.Value;
			// Interval and file are locked while logging, so saveTime and txtFile stay as they
			// were at Start.
			numericUpDown_SaveTime.Enabled = false;
			nctB_FileName.Enabled = false;
			cycleCounter = 0;
			messageExists = false;
			for (int i = 0; i < valueBuffer.Length; i++)
			{
				valueBuffer[i] = i.ToString();
			}
		}

		/// <summary>
		/// The file stays open, so a later Start appends to the same file after the same header.
		/// </summary>
		private void nctB_Stop_Click(object sender, EventArgs e)
		{
			nctB_Start.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
			numericUpDown_SaveTime.Enabled = true;
			nctB_FileName.Enabled = true;
		}



		private void nctB_FileName_Click(object sender, EventArgs e)
		{
			if (nctSaveFileDialog1.ShowDialog() == DialogResult.OK)
			{
				try
				{
					FileInfo info = new FileInfo(nctSaveFileDialog1.FileName);
					// An existing file is not overwritten while NCAccessProtect[0] is set;
					// otherwise File.CreateText truncates it.
					if (info.Exists)
					{
						if (AlnoTo.Common.State.NCAccessProtect[0])
						{
							TelmeDor.VELRETORMessageBox.Show(this, TelmeDor.CommonText.TextAccessPlc + "\r\n" + TelmeDor.CommonText.TextAccessPlcDIR);
							return;
						}
					}
					// Closes any earlier writer before a new file replaces it.
					if (txtFile != null)
					{
						txtFile.Close();
					}
					txtFile = System.IO.File.CreateText(nctSaveFileDialog1.FileName);
					nctL_FileName.Text = nctSaveFileDialog1.FileName;
					nctB_Start.Enabled = true;
					txtWriteHead();
				}
				catch
				{
					// On any failure in opening or writing the header, Start is disabled and
					// released, so logging cannot run without a file.
					TelmeDor.VELRETORMessageBox.Show(this.FatherForm, ZentaDex_Resource.ECAT_FileOpen + nctSaveFileDialog1.FileName);
					nctB_Start.Enabled = false;
					nctB_Start.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
				}
			}
		}

		private void AnalogInp_Save_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Stops ticks before closing the writer, so no row is written to a closed stream;
			// Close also flushes buffered lines.
			saveTimer.Enabled = false;
			if (txtFile != null)
			{
				txtFile.Close();
			}
		}
		/// <summary>
		/// Writes the column captions, tab-separated, as the file's first line; errors are ignored
		/// here.
		/// </summary>
		void txtWriteHead()
		{
			try
			{
				string valueLog = "";
				for (int i = 0; i < dListV_Data.Columns.Count; i++)
				{
					valueLog += (dListV_Data.Columns[i].Text + "\t");
				}
				txtFile.WriteLine(valueLog);
			}
			catch { };
		}



		public override void DoResizeControls()
		{
		}

	}
}
