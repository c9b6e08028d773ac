/*
 * Shows one diagnostic row per physical axis in a single docked list. Each row has a hidden
 * axis-number column followed by sixteen visible value columns. The constructor builds the columns
 * and fills every row with placeholder zeros. RefreshData must then be called, and again whenever
 * fresh values are wanted, to overwrite those placeholders from the axis measurement and channel
 * position data. Columns and the sub-item indices written by RefreshData are matched only by
 * position, so adding, removing or reordering a column means changing both methods together.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace JALDERIO.DiagPanels
{
    /// <summary>
    /// Summary description for DevPositionDiag.
    /// </summary>
    public class DevPositionDiag : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Chooses the text form of the position values in RefreshData: true writes plain ToString
        /// output, and false, its default, writes fixed decimals padded to width 10.
        /// </summary>
        private bool bNoFormat;
        /// <summary>
        /// Row counter for RefreshData's loop; the constructor's loop declares its own local i,
        /// which hides this field there.
        /// </summary>
        private int i;
        private System.ComponentModel.IContainer components;
        private TelmeDor.DataListView PhysAxisList;

        /// <summary>
        /// The column layout has to be complete before the rows are built, because each row gets
        /// one placeholder sub-item per column counted at that moment.
        /// </summary>
        public DevPositionDiag()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Suspend Layout
            this.SuspendLayout();

            // 15.04.05 Spalten der Liste ausl. im Quelltext deklarieren, sonst im Designer Änderungen nicht sichtbar,
            //          sondern im Quelltext überschrieben
            PhysAxisList.RowHeadersTextMax = "3333";
            PhysAxisList.RowHeadersText = "Axis";

            // Column 0 holds the axis number but is hidden; rows still carry a sub-item for it,
            // which is why RefreshData starts writing at index 1.
            PhysAxisList.Columns.Add(new TelmeDor.DataListView.DataColumnItem());
            PhysAxisList.Columns[0].CellType = TelmeDor.CellType.TextBox;
            PhysAxisList.Columns[0].TextAlign = TelmeDor.TextAlignH.Center;
            PhysAxisList.Columns[0].Width = 50;
            PhysAxisList.Columns[0].Text = "Axis";
            PhysAxisList.Columns[0].Visible = false;

            PhysAxisList.Columns.Add(new TelmeDor.DataListView.DataColumnItem());
            PhysAxisList.Columns[1].CellType = TelmeDor.CellType.TextBox;
            PhysAxisList.Columns[1].TextAlign = TelmeDor.TextAlignH.Center;
            PhysAxisList.Columns[1].Width = 80;
            PhysAxisList.Columns[1].Text = "Status";
            // Columns added by header text alone keep the list's default width unless a width is
            // set right after, as for Position, SupMaster, MMI and Destination.
            PhysAxisList.Columns.Add("Position");					// [2]
            PhysAxisList.Columns[2].Width = 90;

            PhysAxisList.Columns.Add("SupMaster");					// [3]
            PhysAxisList.Columns[3].Width = 35;
            PhysAxisList.Columns.Add("MMI");						// [4]
            PhysAxisList.Columns[4].Width = 35;
            PhysAxisList.Columns.Add("Mach.");						// [5]		machine coordinate
            PhysAxisList.Columns.Add("diff.");						// [6]
            PhysAxisList.Columns.Add("Abs.");						// [7]
            PhysAxisList.Columns.Add("End.");						// [8]
            PhysAxisList.Columns.Add("LengthCorr");					// [9]		length correction related to current tool
            PhysAxisList.Columns.Add("Nullpoint");					// [10]
            PhysAxisList.Columns.Add("NullShift");					// [11]		ext.Nullpoint
            PhysAxisList.Columns.Add("Radiuscorr.");				// [12]
            PhysAxisList.Columns.Add("NullSet.");					// [13]
            PhysAxisList.Columns.Add("Destination");				// [14]
            // Count - 1 is index 14 here, the Destination column added on the line before.
            PhysAxisList.Columns[PhysAxisList.Columns.Count - 1].Width = 90;
            PhysAxisList.Columns.Add("Foll.err.");					// [15]
            PhysAxisList.Columns.Add("Pos.err.");					// [16]
            PhysAxisList.Items.Clear();

            // Rows are counted from TelmeDor.Config.NumberOfAxes, while RefreshData indexes
            // Items[i] up to AlnoTo.Direct.Config.NumberOfAxes, so the list needs at least that
            // many rows.
            for (int i = 0; i < TelmeDor.Config.NumberOfAxes; i++)
            {
                // add a row
                PhysAxisList.Items.Add(new TelmeDor.DataListViewItem());
                // set caption in first column
                PhysAxisList.Items[i].Text = i.ToString();
                // add a column that does not appear
                PhysAxisList.Items[i].SubItems.Add(i.ToString());
                // add a "0" column for every visible column
                for (int j = 1; j < PhysAxisList.Columns.Count; j++)
                {
                    // With 17 columns this loop adds 16 zeros, so each row ends up with sub-items
                    // 0 (axis number) through 16, one per column.
                    PhysAxisList.Items[i].SubItems.Add("0");
                }
            }
            // Called once, after the columns and every row are in place.
            PhysAxisList.InvalidateColumn();

            // Resume Layout
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Refresh Data in Controls on the UserControl
        /// </summary>
        public void RefreshData()
        {
            double ToolLengthCorr = 0;
            int ItemCounter = 1;
            // Each pass fills sub-items 1 to 16 of row i in column order.
            for (i = 0; i < AlnoTo.Direct.Config.NumberOfAxes; i++)
            {
                // ItemCounter is reset so every row starts again at the Status column. The sum
                // computed next is shown in the Mach. column and subtracted for diff.; for example
                // 99.0 + 0.5 + 0.0 gives 99.5.
                ItemCounter = 1;

                // 15.12.12 Physical axis position displayed should match machine position and active position display
                ToolLengthCorr = AlnoTo.Channel.Positions.AxPosAllData[i].Iptr_ActPos +
                                 AlnoTo.Channel.Positions.AxPosAllData[i].NullPoint +
                                 AlnoTo.Channel.Positions.AxPosAllData[i].ActLengthCorr;     // correction length related to present tool and transformation

                PhysAxisList.Items[i].SubItems[ItemCounter++].Text = AlnoTo.Measure.Axes.AxInfo[i].Status.ToString();
                // Position always uses four decimals padded to ten characters: 12.5 becomes "
                // 12.5000". Replacing commas keeps a dot as the decimal mark under cultures that
                // write a comma.
                PhysAxisList.Items[i].SubItems[ItemCounter++].Text = AlnoTo.Measure.Axes.AxInfo[i].Position.ToString("F4").PadLeft(10).Replace(",", ".");
                // SupMaster is shown one lower than its stored value, so a stored 1 appears as 0.
                PhysAxisList.Items[i].SubItems[ItemCounter++].Text = (AlnoTo.Measure.Axes.AxData[i].SupMaster - 1).ToString();
                PhysAxisList.Items[i].SubItems[ItemCounter++].Text = AlnoTo.Measure.Axes.AxData[i].MMI.ToString();

                // 10.03.14 NCU7xx Format "F6", NCU61x and NCU57x Format is "F3".
                //          2018-04-23 2.03.14.38  comparison and conversion between "string.ToString(F#)" and "float":
                //                                 https://stackoverflow.com/questions/5319334/is-floating-point-string-conversion-locale-dependent

                if (bNoFormat == true)
                {
                    // 10.06.08 Added char "," replacement due to comparison with bfbRecInfoRx.TPutxyz.Substring(19, 10) wit "." error.
                    //          TPutxyz.Substring(19, 10) = (xyzAct + xyzOffset).ToString("F3").PadLeft(10); 
                    PhysAxisList.Items[i].SubItems[ItemCounter++].Text = ToolLengthCorr.ToString().Replace(",", ".");

                    // diff. is Position times MMI minus the machine sum: Position 100, MMI 1 and a
                    // sum of 99.5 give 0.5.
                    PhysAxisList.Items[i].SubItems[ItemCounter++].Text = (AlnoTo.Measure.Axes.AxInfo[i].Position * AlnoTo.Measure.Axes.AxData[i].MMI - ToolLengthCorr).ToString().Replace(",", ".");
                    // Plain ToString uses the current culture's default number form, so these
                    // cells vary in length and in number of decimals; the only change made is a
                    // decimal comma turned into a dot.
                    PhysAxisList.Items[i].SubItems[ItemCounter++].Text = AlnoTo.Channel.Positions.AxPosAllData[i].WorkPiece_ActPos.ToString().Replace(",", ".");
                    // From here the cells follow the header order: End., LengthCorr, Nullpoint,
                    // NullShift, Radiuscorr., NullSet., Destination, Foll.err. (Lag) and Pos.err.
                    // (Test).
                    PhysAxisList.Items[i].SubItems[ItemCounter++].Text = AlnoTo.Channel.Positions.AxPosAllData[i].WorkPiece_EndPos.ToString().Replace(",", ".");  // Destination
                    PhysAxisList.Items[i].SubItems[ItemCounter++].Text = AlnoTo.Channel.Positions.AxPosAllData[i].ActLengthCorr.ToString().Replace(",", ".");
                    PhysAxisList.Items[i].SubItems[ItemCounter++].Text = AlnoTo.Channel.Positions.AxPosAllData[i].NullPoint.ToString().Replace(",", ".");
                    PhysAxisList.Items[i].SubItems[ItemCounter++].Text = AlnoTo.Channel.Positions.AxPosAllData[i].NullShift.ToString().Replace(",", ".");
                    PhysAxisList.Items[i].SubItems[ItemCounter++].Text = AlnoTo.Channel.Positions.AxPosAllData[i].WorkPiece_ToolRadCorr.ToString().Replace(",", ".");
                    PhysAxisList.Items[i].SubItems[ItemCounter++].Text = AlnoTo.Channel.Positions.AxPosAllData[i].NullSet.ToString().Replace(",", ".");
                    PhysAxisList.Items[i].SubItems[ItemCounter++].Text = AlnoTo.Measure.Axes.AxInfo[i].Destination.ToString().Replace(",", ".");
                    PhysAxisList.Items[i].SubItems[ItemCounter++].Text = AlnoTo.Measure.Axes.AxInfo[i].Lag.ToString().Replace(",", ".");
                    PhysAxisList.Items[i].SubItems[ItemCounter++].Text = AlnoTo.Measure.Axes.AxInfo[i].Test.ToString().Replace(",", ".");

                }
                else
                {
                    // 10.06.08 Added char "," replacement due to comparison with bfbRecInfoRx.TPutxyz.Substring(19, 10), "." error.
                    //          TPutxyz.Substring(19, 10) = (xyzAct + xyzOffset).ToString("F3").PadLeft(10); 
                    PhysAxisList.Items[i].SubItems[ItemCounter++].Text = ToolLengthCorr.ToString("F6").PadLeft(10).Replace(",", ".");
                    // Six decimals, then PadLeft(10): 0.5 becomes "  0.500000". PadLeft never
                    // truncates, so larger values give text longer than ten characters.
                    PhysAxisList.Items[i].SubItems[ItemCounter++].Text = (AlnoTo.Measure.Axes.AxInfo[i].Position * AlnoTo.Measure.Axes.AxData[i].MMI - ToolLengthCorr).ToString("F6").PadLeft(10).Replace(",", ".");
                    PhysAxisList.Items[i].SubItems[ItemCounter++].Text = AlnoTo.Channel.Positions.AxPosAllData[i].WorkPiece_ActPos.ToString("F6").PadLeft(10).Replace(",", ".");
                    PhysAxisList.Items[i].SubItems[ItemCounter++].Text = AlnoTo.Channel.Positions.AxPosAllData[i].WorkPiece_EndPos.ToString("F6").PadLeft(10).Replace(",", ".");
                    PhysAxisList.Items[i].SubItems[ItemCounter++].Text = AlnoTo.Channel.Positions.AxPosAllData[i].ActLengthCorr.ToString("F6").PadLeft(10).Replace(",", ".");
                    PhysAxisList.Items[i].SubItems[ItemCounter++].Text = AlnoTo.Channel.Positions.AxPosAllData[i].NullPoint.ToString("F6").PadLeft(10).Replace(",", ".");
                    PhysAxisList.Items[i].SubItems[ItemCounter++].Text = AlnoTo.Channel.Positions.AxPosAllData[i].NullShift.ToString("F6").PadLeft(10).Replace(",", ".");
                    PhysAxisList.Items[i].SubItems[ItemCounter++].Text = AlnoTo.Channel.Positions.AxPosAllData[i].WorkPiece_ToolRadCorr.ToString("F6").PadLeft(10).Replace(",", ".");
                    PhysAxisList.Items[i].SubItems[ItemCounter++].Text = AlnoTo.Channel.Positions.AxPosAllData[i].NullSet.ToString("F6").PadLeft(10).Replace(",", ".");
                    // In this branch Destination alone uses four decimals, the same as the
                    // Position column.
                    PhysAxisList.Items[i].SubItems[ItemCounter++].Text = AlnoTo.Measure.Axes.AxInfo[i].Destination.ToString("F4").PadLeft(10).Replace(",", ".");
                    PhysAxisList.Items[i].SubItems[ItemCounter++].Text = AlnoTo.Measure.Axes.AxInfo[i].Lag.ToString("F6").PadLeft(10).Replace(",", ".");
                    PhysAxisList.Items[i].SubItems[ItemCounter++].Text = AlnoTo.Measure.Axes.AxInfo[i].Test.ToString("F6").PadLeft(10).Replace(",", ".");
                }
            }
            // Called once, after every row has been written rather than after each cell.
            PhysAxisList.InvalidateData();
        }

        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only when disposing is true; base.Dispose runs in
            // both cases.
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code 
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.PhysAxisList = new TelmeDor.DataListView();
            this.SuspendLayout();
            //
            // PhysAxisList
            //
            this.PhysAxisList.BackColor = System.Drawing.SystemColors.Window;
            this.PhysAxisList.BackColorAlternating = System.Drawing.SystemColors.ControlLight;
            this.PhysAxisList.BackgroundColor = System.Drawing.SystemColors.AppWorkspace;
            this.PhysAxisList.CaptionBackColor = System.Drawing.SystemColors.ActiveCaption;
            this.PhysAxisList.CaptionForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.PhysAxisList.CaptionText = "";
            this.PhysAxisList.CaptionTextUnit = "";
            this.PhysAxisList.CaptionVisible = false;
            this.PhysAxisList.CurrentRowIndex = -1;
            this.PhysAxisList.DataSource = null;
            this.PhysAxisList.DataSourceIDIndexToFixText = 0;
            this.PhysAxisList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PhysAxisList.EnableRowGoto = false;
            this.PhysAxisList.EnterToNext = true;
            this.PhysAxisList.Location = new System.Drawing.Point(0, 0);
            this.PhysAxisList.Name = "PhysAxisList";
            this.PhysAxisList.ReadOnly = false;
            this.PhysAxisList.RowGotoText = "";
            this.PhysAxisList.RowHeadersCommon = 0;
            this.PhysAxisList.RowHeadersText = "";
            this.PhysAxisList.RowHeadersTextMax = "";
            this.PhysAxisList.RowHeadersVisible = true;
            this.PhysAxisList.SearchNextNoLabel = false;
            this.PhysAxisList.SelectFullRow = false;
            this.PhysAxisList.Size = new System.Drawing.Size(485, 260);
            this.PhysAxisList.TabIndex = 5;
            //
            // DevPositionDiag
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.PhysAxisList);
            this.Name = "DevPositionDiag";
            this.Size = new System.Drawing.Size(485, 260);
            this.ResumeLayout(false);
        }
        #endregion

    }
}
