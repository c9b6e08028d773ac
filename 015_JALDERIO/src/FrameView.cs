/*
 * Shows frame counters from AlnoTo.Direct.EtherCAT.State in a grid with 10 numbered columns and 8
 * labelled rows. The constructor builds the grid once, and each DataFill call overwrites every
 * cell with current values, or with "-" where a counter cannot be read. DataFill addresses rows
 * and cells by fixed index, so it relies on the layout built by dListData_Coloumn.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using TelmeDor;
using AlnoTo;
using CalraDor;

namespace JALDERIO
{
	public class FrameView : System.Windows.Forms.UserControl
	{
		private DataListView dListData;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FrameView()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Must run after InitializeComponent has created dListData; DataFill indexes the rows
			// and cells built here, so calling it first fails silently inside its catch.
			dListData_Coloumn();
		}


		/// <summary>
		/// Any exception is swallowed, which can leave a partly built grid that later DataFill
		/// calls index into.
		/// </summary>
		private void dListData_Coloumn()
		{
			int k;
			try
			{
				dListData.RowHeadersVisible = true;
				dListData.RowHeadersTextMax = "XXX.";
				dListData.CaptionVisible = false;
				dListData.SetColors(
					Display.ColorActiveCaptionText, Display.ColorActiveCaption,
					Display.ColorInactiveBack, Display.ColorActiveText,
					Display.ColorActiveBack, Display.ColorAlternateBack, Display.ColorActiveForm,
					Display.ColorActiveCaptionText, Display.ColorActiveCaption, Display.ColorActiveBorder,
					Display.ColorHeaderBorder, Display.ColorHeaderText,
					Display.ColorHeaderBack, Display.ColorAltHeaderBack);
				// Column k gets the header text k + 1, so the counters for index 0 appear under
				// "1" and those for index 9 under "10".
				for(k = 0; k < 10; k ++)
				{
					dListData.Columns.Add(new DataListView.DataColumnItem());
					dListData.Columns[k].CellType = CellType.Text;
					dListData.Columns[k].TextAlign =  TextAlignH.Center;
					dListData.Columns[k].Width = 70;
					dListData.Columns[k].Text = (k + 1).ToString();
					dListData.Columns[k].CellType = CellType.Text;
					dListData.Columns[k].TextAlign =  TextAlignH.Center;
				}
				dListData.RowHeadersTextMax = ZentaDex_Resource.FRAME_MAXTEL;
				for(k = 0; k < 8; k++)
				{
					dListData.Items.Add(new DataListViewItem());
					// The row index chosen here is the one DataFill writes to: row 0 gets
					// SendFrames, row 1 LostFrames and so on through row 7 LenMax. Reordering
					// these cases needs the same change there.
					switch(k)
					{
						case 0:
							dListData.Items[k].Text = ZentaDex_Resource.FRAME_SEND;
							break;
						case 1:
							dListData.Items[k].Text = ZentaDex_Resource.FRAME_LOST;
							break;
						case 2:
							dListData.Items[k].Text = ZentaDex_Resource.FRAME_TXERR;
							break;
						case 3:
							dListData.Items[k].Text = ZentaDex_Resource.FRAME_INDERR;
							break;
						case 4:
							dListData.Items[k].Text = ZentaDex_Resource.FRAME_TELNUM;
							break;
						case 5:
							dListData.Items[k].Text = ZentaDex_Resource.FRAME_MAXTEL;
							break;
						case 6:
							dListData.Items[k].Text = ZentaDex_Resource.FRAME_LEN;
							break;
						case 7:
							dListData.Items[k].Text = ZentaDex_Resource.FRAME_MAXLEN;
							break;
						default:
							break;
					}
					// Columns.Count is 10 at this point, so each row gets ten empty cells that
					// DataFill later fills.
					for(int i = 0; i < dListData.Columns.Count; i ++)
					{
						dListData.Items[k].SubItems.Add("");
					}
				}
				dListData.InvalidateColumn();
			}
			catch
			{
			}
		}

		public void DataFill()
		{
			// The same counter object is reused for all ten indexes and refilled by each
			// GetFrameCnt call.
			AlnoTo.Direct.EtherCAT.State.FrameCounter cnt = new AlnoTo.Direct.EtherCAT.State.FrameCounter();

			try
			{
				for(int k = 0; k < 10; k ++)
				{
					// Index k picks both the counter set and the grid column. A false result marks
					// the whole column with "-" rather than leaving old values.
					if(AlnoTo.Direct.EtherCAT.State.GetFrameCnt(k, ref cnt))
					{
						dListData.Items[0].SubItems[k].Text = cnt.SendFrames.ToString();
						dListData.Items[1].SubItems[k].Text = cnt.LostFrames.ToString();
						dListData.Items[2].SubItems[k].Text = cnt.Errors.ToString();
						dListData.Items[3].SubItems[k].Text = cnt.IDXErr.ToString();
						dListData.Items[4].SubItems[k].Text = cnt.TelegNum.ToString();
						dListData.Items[5].SubItems[k].Text = cnt.TelegMax.ToString();
						dListData.Items[6].SubItems[k].Text = cnt.Length.ToString();
						dListData.Items[7].SubItems[k].Text = cnt.LenMax.ToString();
					}
					else
					{
						dListData.Items[0].SubItems[k].Text = "-";
						dListData.Items[1].SubItems[k].Text = "-";
						dListData.Items[2].SubItems[k].Text = "-";
						dListData.Items[3].SubItems[k].Text = "-";
						dListData.Items[4].SubItems[k].Text = "-";
						dListData.Items[5].SubItems[k].Text = "-";
						dListData.Items[6].SubItems[k].Text = "-";
						dListData.Items[7].SubItems[k].Text = "-";
					}
				}
			}
			catch
			{
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// components stays null unless designer code assigns it, hence the check.
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.dListData = new DataListView();
			this.SuspendLayout();
			// 
			// dListData
			// 
			this.dListData.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dListData.Location = new System.Drawing.Point(0, 0);
			this.dListData.Name = "dListData";
			this.dListData.Size = new System.Drawing.Size(150, 150);
			this.dListData.TabIndex = 0;
			// 
			// FrameView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.dListData);
			this.Name = "FrameView";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
