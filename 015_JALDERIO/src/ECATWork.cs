/*
 * Shows one list row per slave, each with name, info text, percent and a hidden protocol column,
 * above a progress bar, under the caption "ECAT state machine". The constructor lays out the
 * controls, applies the display colours and builds the columns. Callers add or update rows with
 * dList_Text_Fill, keyed by a zero-based row index. They then call dList_Text_Refresh, which
 * averages the percentages into the bar. ClearList empties the rows.
 */
using System;
using System.Windows.Forms;
using CalraDor;
using TelmeDor;

namespace JALDERIO
{
	public partial class ECATWork : TouchForm
	{
		public bool CancelFunction = false;

		public ECATWork()
		{
			InitializeComponent();
			SetMyFormStyle();
			captionBar.MoveBtnVisible = true;
			dList_Text_Coloumn();
		}
		void SetMyFormStyle()
		{
			SuspendLayout();
			dList_Text.SetColors(Display.ColorActiveCaptionText, Display.ColorActiveCaption, Display.ColorInactiveBack, Display.ColorActiveText, Display.ColorActiveBack, Display.ColorAlternateBack, Display.ColorActiveForm,
				Display.ColorActiveCaptionText, Display.ColorActiveCaption, Display.ColorActiveBorder,
				Display.ColorHeaderBorder, Display.ColorHeaderText, Display.ColorHeaderBack, Display.ColorAltHeaderBack);

			progressBar1.BackColor = this.BackColor;
			progressBar1.ForeColor = this.ForeColor;
			ResumeLayout();
		}
		/// <summary>
		/// Sends the wheel scroll to the list before the base form handles it.
		/// </summary>
		public override void MouseWheelEvent(MouseEventArgs e, int Clicks, int Delta)
		{
			if (dList_Text != null) { dList_Text.ScrollWheel(Clicks, Delta); }
			base.MouseWheelEvent(e, Clicks, Delta);
		}

		protected override void DisposeAll(){ base.DisposeAll();}

		/// <summary>
		/// Unlike dList_Text_Refresh, this does no range check, so a value outside the bar's
		/// Minimum and Maximum makes ProgressBar throw ArgumentOutOfRangeException.
		/// </summary>
		public void SetProgBar(int val)
		{
			progressBar1.Value = val;
		}
		
		private void dList_Text_Coloumn()
		{
			dList_Text.RowHeadersVisible = false;
			dList_Text.AutoScroll = true;
			dList_Text.CaptionVisible = false;
			dList_Text.RowHeadersVisible = true;
			dList_Text.RowHeadersTextMax = "Port03";
			for (int i = 0; i < 4; i++)
			{
				dList_Text.Columns.Add(new DataListView.DataColumnItem());
				dList_Text.Columns[i].CellType = CellType.Text;
				dList_Text.Columns[i].TextAlign = TextAlignH.Left;
				if (i == 0) { dList_Text.Columns[i].Width = 100; dList_Text.Columns[i].Text = "Name"; }
				if (i == 1) { dList_Text.Columns[i].Width = 200; dList_Text.Columns[i].Text = "Info"; }
				if (i == 2) { dList_Text.Columns[i].Width = 50; dList_Text.Columns[i].Text = "%"; }
				// The hidden fourth column holds the slave's mailProt text, which
				// dList_Text_Refresh reads to pick rows.
				if (i == 3) { dList_Text.Columns[i].Width = 50; dList_Text.Columns[i].Text = "Prot."; dList_Text.Columns[i].Visible = false; }
			}
		}
		public void dList_Text_Fill(Slave sl, int dNum, string name, string info, int percent)
		{
			try
			{
				// A row is created only when dNum is the next free index. With 2 rows and dNum 3,
				// the single Add makes index 2, Items[3] throws, and the catch leaves that row
				// partly filled.
				if (dList_Text.Items.Count < dNum + 1)
				{
					dList_Text.Items.Add(new DataListViewItem());
					dList_Text.Items[dNum].Text = (dNum+1).ToString();
					dList_Text.Items[dNum].SubItems.Add(name);
					dList_Text.Items[dNum].SubItems.Add(info);
					dList_Text.Items[dNum].SubItems.Add(percent.ToString());
					dList_Text.Items[dNum].SubItems.Add(sl.mailProt.ToString());
				} else {
					dList_Text.Items[dNum].SubItems[0].Text = name;
					dList_Text.Items[dNum].SubItems[1].Text = info;
					dList_Text.Items[dNum].SubItems[2].Text = percent.ToString();
				}
			}
			catch { }
		}
		public void dList_Text_Refresh()
		{
			int sum = 0;
			int div = 0;
			try
			{
				for(int i=0;i < dList_Text.Items.Count;i++)
				{
					// Only rows whose protocol text contains "SOE" count toward progress, and an
					// unparsable percent counts as 100.
					if (dList_Text.Items[i].SubItems.Count > 3 && dList_Text.Items[i].SubItems[3].Text.IndexOf("SOE") != -1)
					{
						try { sum = sum + Convert.ToInt32(dList_Text.Items[i].SubItems[2].Text); } catch { sum = sum + 100; }
						div = div + 1;
					}
				}
			} catch { }
			// Two SOE rows at 40 and 80 give 120/2 = 60. With no SOE rows, sum is 0, so progress
			// is 0, and the divisor falls back to the row count, or to 1 when the list is empty.
			int progress = sum / (div == 0 ? ((dList_Text.Items.Count == 0) ? 1 : dList_Text.Items.Count) : div);
			if (progress <= progressBar1.Maximum && progress >= progressBar1.Minimum) { progressBar1.Value = progress; }
			dList_Text.InvalidateColumn();
		}

		public void ClearList()
		{
			if (dList_Text != null) { dList_Text.Items.Clear();}
		}
	}
}
