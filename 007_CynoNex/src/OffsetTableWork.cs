/*
 * Shows and edits one channel's work-offset table. The rows are the common offset, the handwheel
 * offset, G52, G92, G54 to G59, the G54.1 P rows and, when dynamic work offsets are on, eight
 * G54.2 P rows. The columns are one per view axis, three rotation planes and a comment.
 * SetControlProperties or SetControlColumn build the grid, DataRefresh fills the visible rows from
 * the shared offset store, and the ValidatingData handler writes edited cells back, queues undo
 * entries and logs a message. Display rows map to store indices by subtracting four and then
 * swapping the top rows: common becomes -1, handwheel -4, G52 -2, G92 -3 and G54 0. Copy, delete,
 * import and export all work on that same store, and column widths are kept per channel in a
 * static array.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using System.Globalization;
using System.IO;
using TelmeDor;
using AlnoTo;
using GalveNia;
using MiriRel;
using CalraDor;
using NCTConfig = TelmeDor.Config;
using Language = AlnoTo.Language;

namespace CynoNex
{
    /// <summary>
    /// Overrides hooks of OffsetTableBase. PlusCol is used throughout as the number of leading grid
    /// columns ahead of the first axis column, so a grid column index minus PlusCol gives the axis,
    /// rotation or comment position.
    /// </summary>
    public class OffsetTableWork : OffsetTableBase
    {
        /// <summary>
        /// Holds one entry per channel. The array is static, so widths outlive a rebuild or a new
        /// instance of this table for the same channel. ColWidthsSet stores a string such as
        /// "80;70;140;", with one width for each column from PlusCol on, or an empty string when
        /// every width is at its default. ColWidthsGet parses that string back.
        /// </summary>
        public static string[] ColumnWidthArr = new string[NCTConfig.NumberOfChannels];       // ein Array für das merken der Spaltenbreite
        /// <summary>
        /// When true, every axis column that has a global axis is shown, whatever the dual-position
        /// list or the axis visibility say.
        /// </summary>
        private bool bShowAllAxis;
        private IContainer components;
        /// <summary>
        /// Default width of a value column. The comment column's width is derived from it when the
        /// columns are built, and ColWidthsSet compares widths against it to decide whether
        /// anything needs saving.
        /// </summary>
        private int defWidth = 70;
        /// <summary>
        /// Copy of VisibleCommentFront made by that property's setter. When it is set, grid column
        /// 0 becomes a second comment column, and DataRefresh mirrors the comment text into it.
        /// </summary>
        private bool fCommentColFront;
        /// <summary>
        /// Number of G54.1 P rows. The row layout, the G54.2 numbering and the import range checks
        /// are all offset from it. For example, with 48 the G54.1 rows are store indices 6 to 53
        /// and G54.2 P1 is store index 54.
        /// </summary>
        private int nrSubWork = NCTConfig.NumberOfSubWorkOffset;                    // Anzahl der zusätzlichen WOFFS (G54.1)
        /// <summary>
        /// Display row of G59. The rows after it are G54.1 rows numbered from 1, so row 10 is P1.
        /// The rows after nrSubWork plus this value are G54.2 rows. ScrollJump, DelGroup and
        /// SetControlProperties all rely on this numbering.
        /// </summary>
        private int basisNr = 9;                                                    // 0=Common, 1=Fendwheel, 2=G52, 3=G92, 4=G53, 5=G54, 6=G55, 7=G56, 8=G57, 9=G58, 10=G59  

        public OffsetTableWork(int initIndex, int initChIndex, FormClassEnum initFormclass, string initComment) : 
            base(initIndex, initChIndex, initFormclass, initComment)
        {
            InitializeComponent();

            // Every committed cell edit passes through this handler, which is the only place here
            // that turns typed text into stored offsets.
            dataListViewTable.ValidatingData += dataListViewTable_ValidatingData;
            EnabledCommentFront(false);
            // Goes through the overridden setter, which rebuilds the columns only if the index
            // differs from the one the base already holds.
            ChannelIndex = initChIndex;
            AutoScroll = false;
            // The number typed into this prompt is treated by ScrollJump as a G54.1 P number, not
            // as a raw row index.
            dataListViewTable.RowGotoText = TelmeDor.CommonText.TextJumpRow + " (P):";
            SetCaption();
        }

        //------ Lokale Eigenschaften ---------------
        public override int ChannelIndex
        {
            get => base.ChannelIndex;
            set
            {
                // Comparing first avoids clearing and rebuilding every column when the same
                // channel is set again. A real change rebuilds the headers for the new channel's
                // axes and reapplies that channel's saved widths.
                if (ChannelIndex != value)
                {
                    base.ChannelIndex = value;
                    SetControlColumn();
                }
            }
        }

        public override string CurrentOffsetName
        {
            get
            {
                // Returns null when no row is current or the index lies past the end. Otherwise
                // the last cell of the current row, which is the comment column, is appended to
                // the base name after " - ".
                if (0 <= dataListViewTable.CurrentRowIndex && dataListViewTable.CurrentRowIndex < dataListViewTable.Items.Count)
                {
                    int iMax = dataListViewTable.Columns.Count - 1;

                    return base.CurrentOffsetName + " - " + dataListViewTable.Items[dataListViewTable.CurrentRowIndex].SubItems[iMax].Text;
                }
                return null;
            }
        }

        public override bool VisibleCommentFront
        {
            get => base.VisibleCommentFront;
            set
            {
                // Both fields are set before SetControlColumn runs, because the rebuild reads
                // fCommentColFront to decide whether column 0 becomes a comment column.
                base.VisibleCommentFront = value;
                fCommentColFront = value;
                SetControlColumn();
            }
        }

        /// <summary>
        /// Refreshes only the titles and visibility of the axis columns; rotation and comment
        /// columns are left as they are. With statuschange false the grid is repainted in every
        /// case. With statuschange true it is repainted only when some title or visibility actually
        /// changed.
        /// </summary>
        protected override void SetAxisProperties(bool statuschange)            // Spaltentitel für achsen
        {
            bool dirty = !statuschange;
            int nr = CViewAxisList.GetViewAxisListCount(ChannelIndex);           // Anzahl der Achsspalten

            // 0=Row, 1..=Index, 2=Spindle, 3=Sub, 4=Master, 5..=X,Y,... + 3 für die R-Ebenen, + 1 für die Kommentarspalte

            bool sch = false;
            int idx = 0;
            // Grid column count is the axis columns plus three rotation planes, one comment column
            // and PlusCol leading columns. For example, 5 axes and PlusCol 1 give 10 columns, and
            // index 9 is the comment.
            int maxCol = nr + 3 + 1 + PlusCol;
            for (int i = PlusCol; i < maxCol; i++)
            {
                // The last column, and in comment-front mode column 0, map to the comment
                // position. All other columns map to their position after the leading columns, so
                // with PlusCol 1 grid column 1 is axis position 0.
                if ((fCommentColFront && i == 0) || i == maxCol - 1) idx = maxCol - 1;
                else idx = i - PlusCol;

                // Only axis positions are handled here. Positions nr to nr + 2 are the rotation
                // columns and keep their titles.
                if (idx != maxCol - 1 && idx < nr)               // Achsen
                {
                    sch = true;
                    // The global index drives visibility and the diameter mark, while the origin
                    // index drives the displayed name. Either one can be -1 independently of the
                    // other.
                    int axnr = AlnoTo.Channel.Positions.CalGlobalAxisIndex(idx, ChannelIndex);
                    int axnrOr = AlnoTo.Channel.Positions.CalGlobalAxisOriginIndex(idx, ChannelIndex);
                    string name = "xx";
                    if (axnrOr > -1) // muss nicht immer vorhanden sein
                    {
                        // Lathe channels prefer the second display name when it is set; otherwise
                        // the first name is used. When there is no origin axis, the placeholder
                        // "xx" stays.
                        if (AlnoTo.Parameters.Params.Channel[ChannelIndex].Type == AlnoTo.Parameters.Params.FormTypeEnum.Lathe &&
                            AlnoTo.Parameters.Params.Axis[axnrOr].DispName2 != null && AlnoTo.Parameters.Params.Axis[axnrOr].DispName2.Length > 0)
                        {
                            name = AlnoTo.Parameters.Params.Axis[axnrOr].DispName2;
                        }
                        else
                        {
                            name = AlnoTo.Parameters.Params.Axis[axnrOr].DispName1;
                        }
                    }
                    string col = "";
                    if (axnr > -1)
                    {
                        // A column is visible when all axes are forced on, or when the axis is
                        // both absent from the dual-position list and marked visible in the
                        // measurement data. The list holds 1-based numbers, hence nr + 1.
                        sch = bShowAllAxis || (!COffsetInterface.DualposAxisNrList.Contains(axnr + 1) && AlnoTo.Measure.Axes.AxData[axnr].Visible);
                        // Diameter axes get a Ø prefix, so an axis named X reads as "ØX" followed
                        // by the language's offset word.
                        if (AlnoTo.Measure.Axes.AxData[axnr].Diam) col = "Ø";
                        col = col + name + " " + COffset_Language.offset;
                    }
                    else
                    {
                        // Without a global axis the title is only the offset word, and the column
                        // stays visible because sch was set to true above.
                        col = COffset_Language.offset;
                    }
                    // Once one difference has been found the remaining comparisons are skipped.
                    // The assignments below still run for every axis column.
                    if (!dirty)
                    {
                        dirty = (dataListViewTable.Columns[i].Visible != sch);
                        if (!dirty) dirty = (dataListViewTable.Columns[i].Text != col);
                    }
                    dataListViewTable.Columns[i].Text = col;
                    dataListViewTable.Columns[i].Visible = sch;
                }
            }
            if (dirty) dataListViewTable.InvalidateColumn();
            base.SetAxisProperties(statuschange);
        }

        /// <summary>
        /// Captures the current widths into the channel's string. A column counts as changed when
        /// its width is not defWidth, or, for the last column, not twice defWidth. For example,
        /// widths 70, 70, 140 store an empty string, meaning defaults, while 80, 70, 140 store
        /// "80;70;140;". Errors are swallowed, so the base call still runs.
        /// </summary>
        protected override void ColWidthsSet()
        {
            try
            {
                bool dirty = false; // Sind die Spalten alle auf Default
                string columnWidthString = "";
                for (int i = PlusCol; i < dataListViewTable.Columns.Count; i++)
                {
                    if (i != dataListViewTable.Columns.Count - 1)
                    {
                        if (dataListViewTable.Columns[i].Width != defWidth) dirty = true;
                    }
                    else
                    {
                        if (dataListViewTable.Columns[i].Width != defWidth * 2) dirty = true;
                    }
                    columnWidthString = columnWidthString + dataListViewTable.Columns[i].Width + ";";
                }
                if (!dirty) columnWidthString = ""; // -> default
                // The string is written only when it differs from the stored one; a null entry
                // always counts as different.
                if (ColumnWidthArr[ChannelIndex] == null || ColumnWidthArr[ChannelIndex].Length != columnWidthString.Length || ColumnWidthArr[ChannelIndex] != columnWidthString) // Änderung -> speichern in der Klasse
                {
                    ColumnWidthArr[ChannelIndex] = columnWidthString;
                }
            }
            catch
            {
                // ignore
            }
            base.ColWidthsSet();
        }

        /// <summary>
        /// Applies the saved widths from the channel's string to the current columns. A null entry
        /// leaves every width unchanged. An empty string gives a single zero entry, which the &gt;
        /// 0 test below ignores.
        /// </summary>
        protected override void ColWidthsGet()
        {
            try
            {
                if (ColumnWidthArr[ChannelIndex] == null) return;
                string[] aws = ColumnWidthArr[ChannelIndex].Split(';');       // Die Spaltenbreite steht in einem ; getrennten String
                int added = 0;
                // The trailing separator makes Split return an empty last element, so the array is
                // sized one shorter. For example, "80;70;140;" splits into four parts and yields
                // three widths. The empty part is skipped by the length test in the loop, so awsi
                // is never indexed past its end.
                if (ColumnWidthArr[ChannelIndex].Length > 0 && ColumnWidthArr[ChannelIndex][ColumnWidthArr[ChannelIndex].Length - 1] == ';')
                {
                    added = 1;
                }
                int[] awsi = new int[aws.Length - added];
                for (int i = 0; i < aws.Length; i++) // Der String wird in einen Array gewandelt
                {
                    if (aws[i].Length > 0) awsi[i] = Convert.ToInt32(aws[i]);
                }

                bool dirty = false; // Wenn die Spalten nicht genau 
                int index = 0;
                for (int i = PlusCol; i < dataListViewTable.Columns.Count; i++) // die gespeicherten Werte passen
                {
                    index = i - PlusCol;
                    // The last four columns (three rotations and the comment) are matched from the
                    // end of the saved list, so they keep their widths even when the axis count
                    // changes. For example, with 9 saved widths and an 8-column grid, grid column
                    // 7 reads entry 9 - (8 - 7) = 8, the last one.
                    if (i >= dataListViewTable.Columns.Count - 4)
                    {
                        index = awsi.Length - (dataListViewTable.Columns.Count - i);
                    }
                    // Missing or zero entries, and indices outside the list, leave a column at its
                    // current width. A repaint is requested only when some width actually changed.
                    if (index < awsi.Length && index > -1 && awsi[index] > 0 && dataListViewTable.Columns[i].Width != awsi[index]) // werden sie nach dem laden des Formulares richtig gesetzt
                    {
                        dirty = true;
                        dataListViewTable.Columns[i].Width = awsi[index];

                        // In comment-front mode column 0 is a second comment column, so it takes
                        // the same width as the trailing one.
                        if (fCommentColFront && i == dataListViewTable.Columns.Count - 1)
                        {
                            dataListViewTable.Columns[0].Width = dataListViewTable.Columns[i].Width;
                        }
                    }
                }
                if (dirty) dataListViewTable.InvalidateColumn();
            }
            catch
            {
                // ignore
            }
            base.ColWidthsGet();
        }

        /// <summary>
        /// Hands half of the selected cell's value to the grid's ValueHalfing helper. The column is
        /// mapped as in the edit handler, and the comment column is excluded. Nothing happens
        /// without permission, when the column has no global axis, or when the value cannot be
        /// read.
        /// </summary>
        protected override void miofftblDim_Command()   // Halbieren
        {
            if (!CUser.GetPermissions(this, 2)) return;
            int col = dataListViewTable.CurrentColIndex;

            if (fCommentColFront && col == 0) col = dataListViewTable.Columns.Count - 1;
            if (col < dataListViewTable.Columns.Count - 1) col -= PlusCol;

            if (col < dataListViewTable.Columns.Count - 1)
            {
                try
                {
                    double value = double.NaN;
                    // Diameter axes hold the radius, and DataRefresh shows it doubled in the
                    // offset rows. So value * (2 / 2) equals half of the shown value, while other
                    // axes pass value * (1 / 2). For example, a stored 10 on a diameter axis is
                    // shown as 20, and 10 is passed.
                    double Halving = 1;                                                                                         // Halbierung für Durchmesser
                    // Uses the same row mapping as the edit handler: display rows 0 to 3 become
                    // -1, -4, -2 and -3, and display row 4 becomes 0 (G54).
                    int row = dataListViewTable.CurrentRowIndex - 4;
                    if (row == -4) row = -1;
                    else if (row == -3) row = -4;
                    else if (row == -1) row = -3;

                    int FirstRotCol = CViewAxisList.GetViewAxisListCount(ChannelIndex);
                    if (col < FirstRotCol)
                    {
                        int nr = AlnoTo.Channel.Positions.CalGlobalAxisIndex(col, ChannelIndex);
                        // Columns without a global axis are left alone.
                        if (nr < 0) return;
                        if (nr > -1 && AlnoTo.Measure.Axes.AxData[nr].Diam) Halving = 2;

                        // The G92, G52 and handwheel values are read from the per-axis position
                        // data, not from the offset table.
                        if (row == -3) value = AlnoTo.Channel.Positions.AxPosAllData[nr].NullSet; // Prüfung von -3 u. -4 davor
                        else if (row == -2) value = AlnoTo.Channel.Positions.AxPosAllData[nr].NullShift;
                        else if (row == -4) value = AlnoTo.Channel.Positions.AxPosAllData[nr].NullHndl;
                        else value = COffsetInterface.WorkOffset.Offset[row, nr];
                    }
                    else
                    {
                        // There is no rotation entry for the G52, G92 and handwheel rows. Only the
                        // common row (-1) and the rows from G54 on are read here.
                        if (row < -1) return;
                        // The plane index is the column's position past the axis block: 0, 1 and 2
                        // for G17, G18 and G19.
                        value = COffsetInterface.WorkOffset.Rotate[ChannelIndex, row, col - FirstRotCol];
                    }
                    if (!double.IsNaN(value)) dataListViewTable.ValueHalfing(value * (Halving / 2));
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Validates and commits one edited cell. Value cells are parsed, converted and written
        /// either to the offset or rotation table or, for G52, G92 and the handwheel, to the active
        /// shift set. The stored result is then read back for the undo entry and for a log line
        /// such as "G55 X =0 -&gt; 12.5".
        /// </summary>
        private void dataListViewTable_ValidatingData(object sender, string value, int id, int row, int col, System.ComponentModel.CancelEventArgs e)
        {
            // With this protection flag set the user is told and the method returns without
            // writing. Unlike the permission case below, e.Cancel is not set.
            if (AlnoTo.Common.State.NCAccessProtect[2])
            {
                VELRETORMessageBox.Show(this, Language.AccessPlc + "\r\n" + Language.AccessPlc02_WOFFS);
                return;
            }
            if (!CUser.GetPermissions(this, 2))
            {
                e.Cancel = true;
                return;
            }
            // Column 0 in comment-front mode is treated as the comment column. Other non-comment
            // columns lose the leading PlusCol offset, so col becomes the axis or rotation
            // position.
            if (VisibleCommentFront && col == 0) col = dataListViewTable.Columns.Count - 1;
            else if (col != dataListViewTable.Columns.Count - 1) col -= PlusCol;

            // row keeps the shifted display index (-4 to -1 for the top rows) for the undo record
            // and the error log, while rowNo holds the store index used for reading and writing.
            row = row - 4;
            int rowNo = row;
            if (row == -4) rowNo = -1;  // -4 Handradoffset
            if (row == -3) rowNo = -4;  // -3 vormals -4 -> G92
            if (row == -1) rowNo = -3;  // -1 vormals -3 -> (setzt die Achse auf 0 (Programmnullpunkt einstellen) 
            int msgClass = 6; // Editieren
            COffset.WoffUndoVal val = new COffset.WoffUndoVal();
            int axCh = CViewAxisList.GetViewAxisListCount(ChannelIndex);

            // Kommentar als letzte Spalte
            if (col == ((DataListView) sender).Columns.Count - 1)
            {
                // Comments exist only for the common row and for rows from G54 on. Comment edits
                // on the G52, G92 or handwheel rows are dropped without any message.
                if (rowNo < -1)
                {
                    if (rowNo == -2 || rowNo == -3 || rowNo == -4) return; // -2 G52, -3 G92, -4 Handradoffset
                    rowNo = -1;
                }
                val.OldCommentValue = COffsetInterface.WorkOffset.Comment[ChannelIndex, rowNo];
                COffsetInterface.WorkOffset.Comment[ChannelIndex, rowNo] = value;
                val.NewCommentValue = COffsetInterface.WorkOffset.Comment[ChannelIndex, rowNo];
                val.ChannelIndex = ChannelIndex;
                // The undo label begins with the current time of day.
                val.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_WoffEdit;
                val.OffsetNumber = row;
                val.Type = COffset.UndoType.WoffComment;

                // An undo entry is queued only for an actual change, but the log message below is
                // written either way.
                if (val.OldCommentValue != val.NewCommentValue) COffset.WoffToUndoList(val);
                string rowstr = "G";
                // Builds the row label. Store indices 0 to 5 give G54 to G59, indices above
                // nrSubWork + 5 give G54.2 P numbers, and the rest give G54.1 P numbers. For
                // example, with nrSubWork 48, index 7 gives "G54.1 P02" and index 55 gives "G54.2
                // P02".
                if (rowNo < 6)
                {
                    if (rowNo < 0)
                    {
                        if (rowNo == -3) rowstr = "G92 ";
                        else if (rowNo == -2) rowstr = "G52 ";
                        else if (rowNo == -4) rowstr = COffset_Language.Offset_handwheel + " " + COffset_Language.offset + " ";
                        else rowstr = COffset_Language.Offset_common + " " + COffset_Language.offset + " ";
                    }
                    else
                    {
                        rowstr += (rowNo + 54).ToString().PadLeft(2, '0') + " ";
                    }
                }
                else if (rowNo > nrSubWork + 5)
                {
                    rowstr += "54.2 P" + (rowNo - nrSubWork - 5).ToString().PadLeft(2, '0') + " ";
                }
                else
                {
                    rowstr += "54.1 P" + (rowNo - 5).ToString().PadLeft(2, '0') + " ";
                }
                rowstr += COffset_Language.Comment + " =" + val.OldCommentValue + " -> " + val.NewCommentValue;
                CMessages.SetMsgFromCSharp(0, 9, 121, msgClass, 1 + ChannelIndex, 0, 0d, rowstr);
                return;
            }

            // An empty entry leaves the value untouched and writes no log.
            if (value == "") return;
            // Commas and dots are both turned into the current culture's decimal separator, so
            // "1.5" and "1,5" parse to the same number.
            value = value.Replace(',', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
            value = value.Replace('.', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);

            double newV = 0;
            double oldV = 0;
            //for Diameter
            double colHof = 1;
            bool addVal = false;
            try
            {
                if (value.ToUpper()[0] == 'I') // Muss am Anfang stehen -> Prozedur wird in CalculatorButton() ausgewertet
                {
                    addVal = true;
                    newV = Convert.ToDouble(value.Remove(0, 1), NumberFormatInfo.CurrentInfo);
                }
                else
                {
                    newV = Convert.ToDouble(value, NumberFormatInfo.CurrentInfo); // NCTKonvert -> Ausgabe mit einem Punkt!
                }
                if (col < axCh)
                {
                    int nr = AlnoTo.Channel.Positions.CalGlobalAxisIndex(col, ChannelIndex);
                    // Diameter axes divide the entry by two before storing, so typing 20 stores
                    // 10. This matches DataRefresh, which doubles the stored value for display.
                    if (nr > -1 && AlnoTo.Measure.Axes.AxData[nr].Diam) colHof = 2;
                    int axnrOr = AlnoTo.Channel.Positions.CalGlobalAxisOriginIndex(col, ChannelIndex);
                    string name = "xx";
                    if (axnrOr > -1) // muss nicht immer vorhanden sein
                    {
                        if (AlnoTo.Parameters.Params.Channel[ChannelIndex].Type == AlnoTo.Parameters.Params.FormTypeEnum.Lathe &&
                            AlnoTo.Parameters.Params.Axis[axnrOr].DispName2 != null && AlnoTo.Parameters.Params.Axis[axnrOr].DispName2.Length > 0)
                        {
                            name = AlnoTo.Parameters.Params.Axis[axnrOr].DispName2;
                        }
                        else
                        {
                            name = AlnoTo.Parameters.Params.Axis[axnrOr].DispName1;
                        }
                    }

                    // The old value comes from the live position data for the G92, G52 and
                    // handwheel rows and from the offset table otherwise. It serves both as the
                    // undo value and as the base for incremental G52 and handwheel entries.
                    if (rowNo == -3) val.OldOffsetValue = AlnoTo.Channel.Positions.AxPosAllData[nr].NullSet;  // G92 aktuellen Wert holen
                    else if (rowNo == -2) val.OldOffsetValue = AlnoTo.Channel.Positions.AxPosAllData[nr].NullShift;    // G52 aktuellen Wert holen
                    else if (rowNo == -4) val.OldOffsetValue = AlnoTo.Channel.Positions.AxPosAllData[nr].NullHndl;      // Handradoffset
                    else val.OldOffsetValue = COffsetInterface.WorkOffset.Offset[rowNo, nr];            // unveränderten alten Wert holen

                    // Wert und Index feststellen 
                    int rowWidx = -2 - rowNo;

                    // The halved entry goes through InchDetCalculatorOut with a flag that is true
                    // for non-rotary axes. A column without a global axis is passed as non-rotary.
                    if (nr > -1) newV = AlnoTo.Channel.Positions.InchDetCalculatorOut(newV / colHof,
                        ChannelIndex, !AlnoTo.Measure.Axes.AxData[nr].Rotary);                    // inch formel anders G91 diff[0] -> [1] addiert/subtr             
                    else newV = AlnoTo.Channel.Positions.InchDetCalculatorOut(newV / colHof, ChannelIndex, true);

                    {
                        if (addVal)  // Nicht mit else vertauschen, da sonst die Nachkommastellen bei neuen Wert welche addiert werden wegfallen
                        {
                            // G52 and handwheel receive the resulting absolute value (old plus
                            // increment), whereas G92 receives only the increment. In the absolute
                            // branch below, G92 likewise gets the difference to the old value, so
                            // the G92 call is given a change on both paths. For example, G92 at 5
                            // with an absolute entry of 8 is passed 3.
                            if (rowNo == -2 || rowNo == -3 || rowNo == -4)                 // Es muss Hand-Radoffset+G52+G92 ein anderer Wert übergeben werden denn Hand-Radoffset-> G92
                            {
                                if (rowNo != -3)
                                {
                                    newV = newV + val.OldOffsetValue;
                                }
                                AlnoTo.Direct.Channel.ActiveToolComp.SetWorkShiftSet((sbyte)rowWidx, nr, newV); // rowWidx = 1 (0=Setting[G52],  1= G92, 2= Manuel)
                            }
                            else
                                COffsetInterface.WorkOffset.Offset[rowNo, nr] += newV;
                        }
                        else
                        {
                            if (rowNo == -2 || rowNo == -3 || rowNo == -4)
                            {
                                if (rowNo == -3) newV -= val.OldOffsetValue;
                                AlnoTo.Direct.Channel.ActiveToolComp.SetWorkShiftSet((sbyte)rowWidx, nr, newV); // rowWidx = 1 (0=Setting[G52],  1= G92, 2= Manuel)
                            }
                            else
                                COffsetInterface.WorkOffset.Offset[rowNo, nr] = newV;
                        }
                    }

                    // The new value is read back through GetWorkShiftSet rather than taken from
                    // newV. If that read does not return 1, the method stops without an undo entry
                    // or a log message, even though the set call above has already been made.
                    if (rowNo == -3)
                    {
                        if (AlnoTo.Direct.Channel.ActiveToolComp.GetWorkShiftSet((sbyte)1, nr, ref oldV) != 1) return;     // 0 = G52, 1 = G92, 2 = Manuel
                        val.NewOffsetValue = oldV;
                    }
                    else if (rowNo == -2)
                    {
                        if (AlnoTo.Direct.Channel.ActiveToolComp.GetWorkShiftSet((sbyte)0, nr, ref oldV) != 1) return;     // 0 = G52, 1 = G92, 2 = Manuel
                        val.NewOffsetValue = oldV;
                    }
                    else if (rowNo == -4)
                    {
                        if (AlnoTo.Direct.Channel.ActiveToolComp.GetWorkShiftSet((sbyte)2, nr, ref oldV) != 1) return;     // 0 = G52, 1 = G92, 2 = Manuel
                        val.NewOffsetValue = oldV;
                    }
                    else
                        val.NewOffsetValue = COffsetInterface.WorkOffset.Offset[rowNo, nr];

                    val.ChannelIndex = ChannelIndex;
                    val.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_WoffEdit;
                    val.OffsetNumber = rowNo;
                    // The undo record stores the visible axis position, not the global axis index.
                    val.LocalAxisNumber = col;
                    val.Type = COffset.UndoType.Woffoffset;

                    if (val.OldOffsetValue != val.NewOffsetValue) COffset.WoffToUndoList(val);
                    string rowstr = "G";
                    if (rowNo < 6)
                    {
                        if (rowNo < 0)
                        {
                            if (rowNo == -3) rowstr = "G92 ";
                            else if (rowNo == -2) rowstr = "G52 ";
                            else if (rowNo == -4) rowstr = COffset_Language.Offset_handwheel + " " + COffset_Language.offset + " ";
                            else rowstr = COffset_Language.Offset_common + " " + COffset_Language.offset + " ";
                        }
                        else rowstr += (rowNo + 54).ToString().PadLeft(2, '0') + " ";
                    }
                    else if (rowNo > nrSubWork + 5)
                    {
                        rowstr += "54.2 P" + (rowNo - nrSubWork - 5).ToString().PadLeft(2, '0') + " ";
                    }
                    else
                    {
                        rowstr += "54.1 P" + (rowNo - 5).ToString().PadLeft(2, '0') + " ";
                    }
                    // When the global axis differs from the origin axis, the log name adds the
                    // global axis name in brackets, for example "X (U)".
                    if (nr != axnrOr && nr > -1)
                    {
                        if (AlnoTo.Parameters.Params.Channel[ChannelIndex].Type == AlnoTo.Parameters.Params.FormTypeEnum.Lathe &&
                            AlnoTo.Parameters.Params.Axis[nr].DispName2 != null && AlnoTo.Parameters.Params.Axis[nr].DispName2.Length > 0)
                        {
                            name = name + " (" + AlnoTo.Parameters.Params.Axis[nr].DispName2 + ")";
                        }
                        else
                        {
                            name = name + " (" + AlnoTo.Parameters.Params.Axis[nr].DispName1 + ")";
                        }
                    }
                    // Commas become dots, so the log uses a dot whatever the culture. Incremental
                    // entries append the typed text, for example " (I0.5)".
                    rowstr = rowstr + name + " =" + val.OldOffsetValue.ToString().Replace(",", ".")
                        + " -> " + val.NewOffsetValue.ToString().Replace(",", ".");
                    if (addVal) rowstr += " (" + value.Replace(",", ".") + ")";
                    CMessages.SetMsgFromCSharp(0, 9, 121, msgClass, 1 + ChannelIndex, 0, 0d, rowstr);
                }
                else
                {
                    // Rotation cells are written only for G54 and later rows. All four top rows,
                    // including the common row at -1, return here without a message.
                    if (rowNo < 0) return;
                    val.OldOffsetValue = COffsetInterface.WorkOffset.Rotate[ChannelIndex, rowNo, col - axCh];
                    if (addVal)                                           // Nicht mit else vertauschen, da sonst die Nachkommastellen bei neuen Wert welche addiert werden wegfallen
                        COffsetInterface.WorkOffset.Rotate[ChannelIndex, rowNo, col - axCh] += newV;
                    else
                        COffsetInterface.WorkOffset.Rotate[ChannelIndex, rowNo, col - axCh] = newV;
                    val.NewOffsetValue = COffsetInterface.WorkOffset.Rotate[ChannelIndex, rowNo, col - axCh];
                    val.ChannelIndex = ChannelIndex;
                    val.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_WoffEdit;
                    val.LocalAxisNumber = col;
                    // Plane 0 to 2; the log shows it as G17 plus the plane, so a line reads like
                    // "G54 G18 =0 -> 90".
                    val.PlaneNumber = col - axCh;
                    val.OffsetNumber = rowNo;
                    val.Type = COffset.UndoType.WoffRotate;

                    if (val.OldOffsetValue != val.NewOffsetValue) COffset.WoffToUndoList(val);
                    string rowstr = "G";
                    if (rowNo < 6)
                    {
                        if (rowNo < 0) rowstr = COffset_Language.Offset_common + " " + COffset_Language.offset + " ";
                        else rowstr += (rowNo + 54).ToString().PadLeft(2, '0') + " ";
                    }
                    else if (rowNo > nrSubWork + 5)
                    {
                        rowstr += "54.2 P" + (rowNo - nrSubWork - 5).ToString().PadLeft(2, '0') + " ";
                    }
                    else
                    {
                        rowstr += "54.1 P" + (rowNo - 5).ToString().PadLeft(2, '0') + " ";
                    }

                    rowstr = rowstr + "G" + (17 + col - axCh).ToString().PadLeft(2, '0') + " =" + val.OldOffsetValue.ToString().Replace(",", ".")
                         + " -> " + val.NewOffsetValue.ToString().Replace(",", ".");
                    CMessages.SetMsgFromCSharp(0, 9, 131, msgClass, 1 + ChannelIndex, 0, 0d, rowstr);
                }
            }
            catch (Exception ex)
            {
                // Any failure to parse or index lands here. The shifted row, the mapped column and
                // the raw text are logged and an invalid-value box is shown; e.Cancel is not set.
                string txt = Config.GetMemoryException(ex);
                CMessages.SetMsgFromCSharp(0, 9, 902, 11, 0, 0, 0d, "Offs6: " + row + "/" + col + " (" + value + ") " + txt);
                VELRETORMessageBox.Show(this, COffset_Language.Invalid_Value + " (" + value + ")" + "\r\n" + txt);
            }
        }

        /// <summary>
        /// Rebuilds the columns for the current channel and keeps the existing rows, then reapplies
        /// the saved widths and pads rows with empty cells. Unlike SetControlProperties it sets no
        /// row titles and no number format.
        /// </summary>
        private void SetControlColumn()                                   // Spaltenköpfe
        {
            dataListViewTable.Columns.Clear();

            int axPosnr = CViewAxisList.GetViewAxisListCount(ChannelIndex);
            bool sch = true;
            int PosNr = 0;
            // Builds axPosnr + 3 + 1 + PlusCol columns: the axes, three rotation planes, the
            // comment and the leading columns.
            for (int i = 0; i < axPosnr + 3 + 1 + PlusCol; i++)  // 0=Row, 1..=Index, 2=Spindle, 3=Sub, 4=Master, 5..=X,Y,... + 3 für die R-Ebenen, + 1 für die Kommentarspalte
            {
                // In comment-front mode both column 0 and the last column are comment columns; the
                // visibility rule below shows only one of them.
                if ((fCommentColFront && i == 0) || i == axPosnr + 3 + 1 + PlusCol - 1) PosNr = axPosnr + 3 + 1 + PlusCol - 1;
                else PosNr = i - PlusCol;
                // i = column in Form, iPosNr = column in grid
                dataListViewTable.Columns.Add(new DataListView.DataColumnItem());
                dataListViewTable.Columns[i].CellType = CellType.TextBox;                // Editieren
                dataListViewTable.Columns[i].TextAlign = TextAlignH.Right;
                dataListViewTable.Columns[i].Width = defWidth;
                // Every column starts with the same four-entry combo list, and the comment column
                // replaces it with a single "True" entry.
                dataListViewTable.Columns[i].ComboList.Add("False");
                dataListViewTable.Columns[i].ComboList.Add("True");
                dataListViewTable.Columns[i].ComboList.Add("True");
                dataListViewTable.Columns[i].ComboList.Add("True");
                if (PosNr == axPosnr + 3 + 1 + PlusCol - 1)         // Anhängen einer Spalte für Kommentarfeld
                {
                    dataListViewTable.Columns[i].Text = COffset_Language.Comment;
                    dataListViewTable.Columns[i].ComboList.Clear();
                    dataListViewTable.Columns[i].ComboList.Add("True");
                    // The comment column is twice the default minus 20, which is 120 with the
                    // default of 70.
                    dataListViewTable.Columns[i].Width = defWidth * 2 - 20;
                    // With the comment in front, column 0 is shown and the trailing comment column
                    // is hidden; otherwise only the trailing one is shown.
                    if (VisibleCommentFront && i == 0) dataListViewTable.Columns[i].Visible = VisibleCommentFront;
                    else dataListViewTable.Columns[i].Visible = !VisibleCommentFront;
                }
                else if (PosNr < axPosnr)
                {
                    sch = true;
                    int nr = AlnoTo.Channel.Positions.CalGlobalAxisIndex(PosNr, ChannelIndex);
                    int axnrOr = AlnoTo.Channel.Positions.CalGlobalAxisOriginIndex(PosNr, ChannelIndex);
                    string name = "xx";
                    if (axnrOr > -1) // muss nicht immer vorhanden sein
                    {
                        if (AlnoTo.Parameters.Params.Channel[ChannelIndex].Type == AlnoTo.Parameters.Params.FormTypeEnum.Lathe &&
                            AlnoTo.Parameters.Params.Axis[axnrOr].DispName2 != null && AlnoTo.Parameters.Params.Axis[axnrOr].DispName2.Length > 0)
                        {
                            name = AlnoTo.Parameters.Params.Axis[axnrOr].DispName2;
                        }
                        else
                        {
                            name = AlnoTo.Parameters.Params.Axis[axnrOr].DispName1;
                        }
                    }
                    string col = null;
                    if (nr > -1)
                    {
                        sch = bShowAllAxis || (!COffsetInterface.DualposAxisNrList.Contains(nr + 1) && AlnoTo.Measure.Axes.AxData[nr].Visible);
                        if (AlnoTo.Measure.Axes.AxData[nr].Diam) col = "Ø";
                        col = col + name + " " + COffset_Language.offset;
                    }
                    else col = COffset_Language.offset;
                    dataListViewTable.Columns[i].Text = col;
                    dataListViewTable.Columns[i].Visible = sch;
                }
                else
                {
                    // Rotation columns are titled G17, G18 and G19 plus the rotate word, and they
                    // are hidden on lathe channels.
                    dataListViewTable.Columns[i].Text = "G" + (17 + PosNr - axPosnr).ToString() + " " + COffset_Language.rotate;    // "Rotate ";
                    dataListViewTable.Columns[i].Visible = AlnoTo.Parameters.Params.Channel[ChannelIndex].Type != AlnoTo.Parameters.Params.FormTypeEnum.Lathe;
                }
            }
            // Saved widths are applied only after every column exists, because ColWidthsGet counts
            // the last four columns back from the end.
            ColWidthsGet();
            DeleteArrayText = "\r\nG54-G59 G54.1 ";
            int count = 0;
            int add = 0;
            // With dynamic work offsets, eight G54.2 rows are added and the delete prompt text
            // mentions G54.2.
            if (COffsetInterface.EnabledDynamicWorkOffset[ChannelIndex])
            {
                add = 8;
                DeleteArrayText += " G54.2";
            }
            // The row target is four top rows, six G54 to G59 rows, nrSubWork G54.1 rows and the
            // optional eight G54.2 rows. For example, 48 sub offsets give 58 rows, or 66 with
            // G54.2. This method only adds rows and never removes any.
            while (dataListViewTable.Items.Count < (nrSubWork + 6) + 2 + 1 + 1 + add)
            {
                dataListViewTable.Items.Add(new DataListViewItem());
                if (count == 3) dataListViewTable.Items[count].DrawRowBorder = true;        // Linie unter die G92 Zeile

                for (int ii = 0; ii < dataListViewTable.Columns.Count; ii++)
                {
                    // Cells are added only up to the column count, so a row that already has
                    // enough cells is left unchanged.
                    if (dataListViewTable.Items[count].SubItems.Count < ii + 1) // Gitterzellen in dem angegebenen bereich hinzufügen
                        dataListViewTable.Items[count].SubItems.Add("");           // Gitterzellen in dem angegebenen bereich hinzufügen
                }
                count = count + 1;
            }
            dataListViewTable.InvalidateScrollbar(false);
            dataListViewTable.InvalidateColumn();
        }

        private void misubwofftbl1_Command()                      // WendePlatte
        {
            SetControlColumn();
        }

        /// <summary>
        /// Opens the copy dialog preset to the current row's group, asks for confirmation and then
        /// copies or swaps one whole group through CopyGroup. Group 1 is G54, group 6 is G59, and
        /// the G54.1 and G54.2 rows follow.
        /// </summary>
        protected override void miofftblcpygrp_Command()   // Gruppenweise Kopieren
        {
            CopyForm fm = new CopyForm {ChannelIndex = ChannelIndex};
            // Display row 4 (G54) becomes group 1 and row 10 (G54.1 P1) becomes group 7. Rows 0 to
            // 3 give 1 to 4 unchanged.
            int cidx = dataListViewTable.CurrentRowIndex + 1;
            if (cidx >= 5) cidx = cidx - 4;
            fm.ComboWork = true;
            fm.CopyIndexFrom = cidx;
            // Centres the dialog over this control, measured from the top-level control's
            // position.
            fm.Location = new Point(
                TopLevelControl.Left + Left + (Width - fm.Width) / 2,
                TopLevelControl.Top + Top + (Height - fm.Height) / 2);
            if (fm.ShowDialog() == DialogResult.OK)
            {
                int iFrom = fm.CopyIndexFrom;
                int iTo = fm.CopyIndexTo;
                // Group n sits on display row n + 3, so the prompt quotes the row titles. For
                // example, group 1 reads row 4.
                string fName = "'" + dataListViewTable.Items[iFrom + 4 - 1].Text + "'";
                string tName = "'" + dataListViewTable.Items[iTo + 4 - 1].Text + "'";
                bool bReplace = fm.CopyReplaceData;
                VELRETORDialogResult result = VELRETORDialogResult.Cancel;
                if (bReplace) result = VELRETORMessageBox.Show(this, COffset_Language.ReallyChange + "\n" + fName + " <-> " + tName, COffset_Language.Replace, VELRETORMessageBoxButtons.YesNo);
                else result = VELRETORMessageBox.Show(this, COffset_Language.ReallyCopy + "\n" + fName + " -> " + tName + "\n" 
                    + string.Format(COffset_Language.ReallyRewrite, tName), TelmeDor.CommonText.TextOverwrite, VELRETORMessageBoxButtons.YesNo);
                if (result == VELRETORDialogResult.Yes)
                {
                    int add = 0;
                    if (COffsetInterface.EnabledDynamicWorkOffset[ChannelIndex])
                    {
                        add = 8;
                    }
                    // Valid groups run from 1 to nrSubWork + 6, plus 8 with G54.2. Equal or
                    // out-of-range groups get an input-error box instead of a copy.
                    int rows = nrSubWork + 6 + add;
                    if (iFrom != iTo && iFrom > 0 && iTo > 0 && iFrom <= rows && iTo <= rows)
                    {
                        CopyGroup(iFrom, iTo, bReplace);
                    }
                    else
                    {
                        VELRETORMessageBox.Show(this, TelmeDor.CommonText.TextDataInputError + "!\r\n" 
                            + COffset_Language.WindowWoffaLWorkoffset.Replace(":", ""), TelmeDor.CommonText.TextError);
                    }
                }
            }
        }

        /// <summary>
        /// Copies the axis offsets, the three rotations and the comment from group iFrom to group
        /// iTo, with one undo entry per changed cell. With bReplace, the former target values are
        /// then written back into the source, which makes it a swap. The target's values are saved
        /// in Values before being overwritten, and that is what allows the swap.
        /// </summary>
        private void CopyGroup(int iFrom, int iTo, bool bReplace)
        {
            try
            {
                if (AlnoTo.Common.State.NCAccessProtect[2])
                {
                    VELRETORMessageBox.Show(this, Language.AccessPlc + "\r\n" + Language.AccessPlc02_WOFFS);
                    return;
                }
                if (!CUser.GetPermissions(this, 2)) return;
                string sfrom = " G" + (53 + iFrom);
                string sto = "G" + (53 + iTo);
                // From group 7 on the labels are G54.1 P numbers, so group 8 reads "G54.1 P2".
                if (iFrom > 6)
                {
                    if (iFrom > 105) sfrom = " G54.2 P" + (iFrom - 105);
                    else sfrom = " G54.1 P" + (iFrom - 6);
                }
                if (iTo > 6)
                {
                    if (iTo > 105) sto = "G54.2 P" + (iTo - 105);
                    else sto = "G54.1 P" + (iTo - 6);
                }

                int msgClass = 6;              // Editieren    
                int axnr = CViewAxisList.GetViewAxisListCount(ChannelIndex);
                // Holds the target's old axis values at their axis positions, followed by its
                // three rotations at axnr + plane.
                double[] Values = new double[axnr + 3];     // temporärer Speicher für Offset Achsen + Drehung
                int nr = 0;
                int iRFrom = iFrom - 1;           // eins runter den Arrayindex (Werte klammert in der Tabele Anzeigezeilen 0-3 aus)
                int iRTo = iTo - 1;               // eins runter den Arrayindex (Werte klammert in der Tabele Anzeigezeilen 0-3 aus)
                double OValue = 0, NewValue = 0;
                string OComment, NComment;

                // Offset
                for (int i = 0; i < axnr; i++)
                {
                    nr = AlnoTo.Channel.Positions.CalGlobalAxisIndex(i, ChannelIndex);
                    if (nr > -1) 
                    {
                        // Only axes with a global index are copied. OValue is the source value and
                        // NewValue is the target's old value.
                        if (iRTo > -1)
                        {
                            OValue = COffsetInterface.WorkOffset.Offset[iRFrom, nr];    
                            NewValue = COffsetInterface.WorkOffset.Offset[iRTo, nr];    
                            Values[i] = NewValue;                                   
                            COffsetInterface.WorkOffset.Offset[iRTo, nr] = OValue;
                            // The undo entry's old value is the target's previous value, and its
                            // new value is the copied one.
                            SendUndoList(ChannelIndex, iRTo, i, -1, NewValue, OValue, "", "", COffset.UndoType.Woffoffset,
                                ": " + TelmeDor.CommonText.MenuImport + " <- " + sfrom);
                        }
                        else OValue = 0;
                    }
                }

                // Rotate
                for (int i = 0; i < 3; i++)
                {
                    if (iRTo > -1) 
                    {
                        OValue = COffsetInterface.WorkOffset.Rotate[ChannelIndex, iRFrom, i];
                        NewValue = COffsetInterface.WorkOffset.Rotate[ChannelIndex, iRTo, i];
                        Values[i + axnr] = NewValue;
                        COffsetInterface.WorkOffset.Rotate[ChannelIndex, iRTo, i] = OValue;
                        SendUndoList(ChannelIndex, iRTo, 0, i, NewValue, OValue, "", "",
                            COffset.UndoType.WoffRotate, ": " + TelmeDor.CommonText.MenuImport + " <- " + sfrom);
                    }
                    else OValue = 0;
                }

                // Comment
                OComment = COffsetInterface.WorkOffset.Comment[ChannelIndex, iRFrom];
                NComment = COffsetInterface.WorkOffset.Comment[ChannelIndex, iRTo];
                COffsetInterface.WorkOffset.Comment[ChannelIndex, iRTo] = OComment;
                SendUndoList(ChannelIndex, iRTo, 0, -1, 0, 0, NComment, OComment, COffset.UndoType.WoffComment, 
                    ": " + TelmeDor.CommonText.MenuImport + " <- " + sfrom);

                // Swap step: the source receives the target's saved values, and the source's
                // current values become the undo old values.
                if (bReplace) // zurückschalten auf To
                {
                    // Offset
                    for (int i = 0; i < axnr; i++)
                    {
                        nr = AlnoTo.Channel.Positions.CalGlobalAxisIndex(i, ChannelIndex);
                        if (nr > -1) 
                        {
                            if (iRFrom > -1)
                            {
                                OValue = COffsetInterface.WorkOffset.Offset[iRFrom, nr];
                                NewValue = Values[i];
                                COffsetInterface.WorkOffset.Offset[iRFrom, nr] = NewValue; 
                                SendUndoList(ChannelIndex, iRFrom, i, -1, OValue, NewValue, "", "",
                                    COffset.UndoType.Woffoffset, ": " + TelmeDor.CommonText.MenuImport + " <- " + sto);
                            }
                            else NewValue = 0;
                        }
                    }

                    // Rotate
                    for (int i = 0; i < 3; i++)
                    {
                        if (iRFrom > -1) 
                        {
                            OValue = COffsetInterface.WorkOffset.Rotate[ChannelIndex, iRFrom, i];
                            NewValue = Values[i + axnr];
                            COffsetInterface.WorkOffset.Rotate[ChannelIndex, iRFrom, i] = NewValue;
                            SendUndoList(ChannelIndex, iRFrom, 0, i, OValue, NewValue, "", "",
                                COffset.UndoType.WoffRotate, ": " + TelmeDor.CommonText.MenuImport + " <- " + sto);
                        }
                        else NewValue = 0;
                    }

                    // Comment
                    OComment = NComment;
                    // OComment now holds the target's original comment, which is written into the
                    // source.
                    NComment = COffsetInterface.WorkOffset.Comment[ChannelIndex, iRFrom];
                    COffsetInterface.WorkOffset.Comment[ChannelIndex, iRFrom] = OComment;
                    SendUndoList(ChannelIndex, iRFrom, 0, -1, 0, 0, NComment, OComment,
                        COffset.UndoType.WoffComment, ": " + TelmeDor.CommonText.MenuImport + " <- " + sto);
                }
                // The log uses "<->" for a swap and "->" for a plain copy.
                if (bReplace)
                {
                    CMessages.SetMsgFromCSharp(0, 9, 121, msgClass, 1 + ChannelIndex, 0, 0d,
                        COffset_Language.WindowCommonCopygrp + sfrom + " <-> " + sto);
                }
                else
                {
                    CMessages.SetMsgFromCSharp(0, 9, 121, msgClass, 1 + ChannelIndex, 0, 0d,
                        COffset_Language.WindowCommonCopygrp + sfrom + " -> " + sto);
                }
            }
            catch (Exception ex)
            {
                // The failure is logged with its stack trace and shown in a box, and a failure of
                // the box itself is ignored. Cells written before the error keep their new values.
                string txt = Config.GetMemoryException(ex);
                txt = txt + " - " + ex.StackTrace;
                CMessages.SetMsgFromCSharp(0, 9, 902, 11, 0, 0, 0d, txt);
                try
                {
                    VELRETORMessageBox.Show(null, txt);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Full rebuild. Clears rows and columns, sizes the row header, sets the unit label,
        /// creates the columns as SetControlColumn does, adds titled rows and then calls the base.
        /// </summary>
        public override void SetControlProperties()                             // Zeilenköpfe für Korrektur
        {
            dataListViewTable.Items.Clear();
            dataListViewTable.Columns.Clear();

            // The common-offset title is assigned to RowHeadersTextMax only when it measures wider
            // than the sample label "G54.1 P99 ". The graphics object is disposed right after
            // measuring.
            Graphics g = CreateGraphics();
            float w2 = g.MeasureString(COffset_Language.Offset_common, Font).Width;
            float w1 = g.MeasureString("G54.1 P99 ", Font).Width;
            g.Dispose();
            if (w2 > w1) dataListViewTable.RowHeadersTextMax = COffset_Language.Offset_common;

            // Modal group 6 holding 20 or 70 selects the inch label, and any other value shows
            // millimetres. DataRefresh repeats this check on each refresh.
            if (AlnoTo.Channel.ModalInfo.Ggroup[ChannelIndex, 6] == 20 ||
                AlnoTo.Channel.ModalInfo.Ggroup[ChannelIndex, 6] == 70)
                dataListViewTable.RowHeadersText = "[" + TelmeDor.CommonText.TextUnitInch + "]";
            else
                dataListViewTable.RowHeadersText = "[" + TelmeDor.CommonText.TextUnitMm + "]";

            int colNr = CViewAxisList.GetViewAxisListCount(ChannelIndex);           // Anzahl der Achsspalten
            bool sch = true;
            int PosNr = 0;
            // Three rotation planes follow the axis columns.
            int zw6 = 3;
            for (int i = 0; i < colNr + zw6 + 1 + PlusCol; i++)  // 0=Row, 1..=Index, 2=Spindle, 3=Sub, 4=Master, 5..=X,Y,... + 3 für die R-Ebenen, + 1 für die Kommentarspalte
            {
                if ((fCommentColFront && i == 0) || i == colNr + zw6 + 1 + PlusCol - 1) PosNr = colNr + zw6 + 1 + PlusCol - 1;
                else PosNr = i - PlusCol;

                // i -> column in Form, iPosNr -> column in grid
                dataListViewTable.Columns.Add(new DataListView.DataColumnItem());
                dataListViewTable.Columns[i].CellType = CellType.TextBox;                // Editieren
                dataListViewTable.Columns[i].TextAlign = TextAlignH.Right;
                dataListViewTable.Columns[i].Width = defWidth;
                dataListViewTable.Columns[i].ComboList.Add("False");
                dataListViewTable.Columns[i].ComboList.Add("True");
                dataListViewTable.Columns[i].ComboList.Add("True");
                dataListViewTable.Columns[i].ComboList.Add("True");
                // Integer division: grid positions 0 to 2, and the negative positions of leading
                // columns, get a three-decimal text format.
                if (PosNr / 3 == 0) dataListViewTable.Columns[i].TextFormat = "{0:0.000}";  // 3-fach vorhandene Sätze
                if (PosNr == colNr + zw6 + 1 + PlusCol - 1) // Anhängen einer Spalte für Kommentarfeld
                {
                    dataListViewTable.Columns[i].Text = COffset_Language.Comment;
                    dataListViewTable.Columns[i].ComboList.Clear();
                    dataListViewTable.Columns[i].ComboList.Add("True");
                    dataListViewTable.Columns[i].Width = defWidth * 2 - 20;
                    // In comment-front mode, column 0 follows VisibleCommentFront, and the
                    // trailing comment column is hidden only when both flags are set.
                    if (fCommentColFront && i == 0) dataListViewTable.Columns[i].Visible = VisibleCommentFront;
                    else dataListViewTable.Columns[i].Visible = !(fCommentColFront && VisibleCommentFront);
                }
                else if (PosNr < colNr)
                {
                    sch = true;
                    int nr = AlnoTo.Channel.Positions.CalGlobalAxisIndex(PosNr, ChannelIndex);
                    int axnrOr = AlnoTo.Channel.Positions.CalGlobalAxisOriginIndex(PosNr, ChannelIndex);
                    string name = "xx";
                    if (axnrOr > -1) // muss nicht immer vorhanden sein
                    {
                        if (AlnoTo.Parameters.Params.Channel[ChannelIndex].Type == AlnoTo.Parameters.Params.FormTypeEnum.Lathe &&
                            AlnoTo.Parameters.Params.Axis[axnrOr].DispName2 != null && AlnoTo.Parameters.Params.Axis[axnrOr].DispName2.Length > 0)
                        {
                            name = AlnoTo.Parameters.Params.Axis[axnrOr].DispName2;
                        }
                        else
                        {
                            name = AlnoTo.Parameters.Params.Axis[axnrOr].DispName1;
                        }
                    }

                    string col = null;
                    if (nr > -1)
                    {
                        sch = bShowAllAxis || (!COffsetInterface.DualposAxisNrList.Contains(nr + 1) && AlnoTo.Measure.Axes.AxData[nr].Visible);
                        if (AlnoTo.Measure.Axes.AxData[nr].Diam) col = "Ø";
                        col = col + name + " " + COffset_Language.offset;
                    }
                    else col = COffset_Language.offset;
                    dataListViewTable.Columns[i].Text = col;
                    dataListViewTable.Columns[i].Visible = sch;
                }
                else
                {
                    dataListViewTable.Columns[i].Text = "G" + (17 + PosNr - colNr).ToString() + " " + COffset_Language.rotate;   // "Rotate ";
                    dataListViewTable.Columns[i].Visible = AlnoTo.Parameters.Params.Channel[ChannelIndex].Type != AlnoTo.Parameters.Params.FormTypeEnum.Lathe;
                }
            }
            ColWidthsGet();
            DeleteArrayText = "\r\nG54-G59 G54.1 ";

            int count = 0;
            int add = 0;
            if (COffsetInterface.EnabledDynamicWorkOffset[ChannelIndex])
            {
                add = 8;
                DeleteArrayText += "G54.2";
            }

            // Digit count of nrSubWork, used to zero-pad the G54.1 numbers. For example, 48 gives
            // (int)1.68 + 1 = 2, so P1 reads "P01".
            int lenNr1 = (int) Math.Log10(nrSubWork) + 1;
            int zw2 = 6; // "Kommonoffset", "Kommo AWOff", "Messtast AWOff", "G52 AWOff", "G92 AWOff", "G54-G59 BasisWOff",
            int zw3 = 2; // "2 WP", "Manuel Verschiebung",
            // Gives the same row count as SetControlColumn: nrSubWork + 10, plus 8 with G54.2.
            int tableEnd = nrSubWork + zw2 + zw3 + 1 + 1 + add;
            
            while (dataListViewTable.Items.Count < tableEnd) // einträge ergänzen
            {
                dataListViewTable.Items.Add(new DataListViewItem());
                if (count == 3) dataListViewTable.Items[count].DrawRowBorder = true;
                // Row titles: 0 is common, 1 is handwheel, 3 is "G92", and 2 and 4 to 9 follow the
                // "G5" + row rule (G52, G54 to G59). Rows from 10 are G54.1 P1 onward, and rows
                // past nrSubWork + 9 are G54.2. For example, with 48 sub offsets row 58 is "G54.2
                // P1".
                if (count > nrSubWork + basisNr) dataListViewTable.Items[count].Text = "G54.2 P" + (count - (nrSubWork + basisNr)).ToString();
                else if (count > basisNr) dataListViewTable.Items[count].Text = "G54.1 P" + (count - basisNr).ToString().PadLeft(lenNr1, '0');
                else if (count == 0) dataListViewTable.Items[count].Text = COffset_Language.Offset_common;
                else if (count == 1) dataListViewTable.Items[count].Text = COffset_Language.Offset_handwheel;
                else if (count == 3) dataListViewTable.Items[count].Text = "G92";
                else dataListViewTable.Items[count].Text = "G5" + count.ToString();

                for (int ii = 0; ii < dataListViewTable.Columns.Count; ii++)
                    dataListViewTable.Items[count].SubItems.Add("");           // Gitterzellen in dem angegebenen bereich hinzufügen

                count = count + 1;
            }
            dataListViewTable.RowHeadersCommon = 4;
            dataListViewTable.InvalidateScrollbar(false);
            dataListViewTable.InvalidateColumn();
            base.SetControlProperties();
        }

        /// <summary>
        /// Writes formatted values into the visible rows only, column by column. Rows outside
        /// VisibleItemsMin to VisibleItemsMax keep their previous text. Numbers are written with a
        /// dot as the decimal separator.
        /// </summary>
        public void DataRefresh()                                          // Übergabe der Offsetwerte vom NC
        {
            int axCh = CViewAxisList.GetViewAxisListCount(ChannelIndex);
            int nr = 0;
            double val = 0.0;               // Offset Bereits geteilt
            // Decimal places come from the channel increment, and linear axes in inch mode get one
            // more, so 3 becomes "{0:F4}". Rotation columns reuse whatever format the last axis
            // column set.
            string format = "{0:F" + AlnoTo.Parameters.Params.ChIncrement[ChannelIndex] + "}";
            double Halving = 1;             // Halbierung für Durchmesser
            bool isInch = false;

            if (AlnoTo.Channel.ModalInfo.Ggroup[ChannelIndex, 6] == 20 || AlnoTo.Channel.ModalInfo.Ggroup[ChannelIndex, 6] == 70)
            {
                isInch = true;
                dataListViewTable.RowHeadersText = "[" + TelmeDor.CommonText.TextUnitInch + "]";
            }
            else
            {
                dataListViewTable.RowHeadersText = "[" + TelmeDor.CommonText.TextUnitMm + "]";
            }

            int index = 0;
            string txt = "";
            for (int col = PlusCol; col < dataListViewTable.Columns.Count; col++)
            {
                index = col - PlusCol; 
                nr = -1;
                if (index < axCh)              // zeigt den Wert für die anzuzeigenden Achsen
                {
                    nr = AlnoTo.Channel.Positions.CalGlobalAxisIndex(index, ChannelIndex);   // Nummer der anzuzeigender Spalten -> wird vom NC vorgegeben
                    int sizeFormat = 0;
                    if (nr != -1 && !AlnoTo.Measure.Axes.AxData[nr].Rotary && isInch)
                        sizeFormat = AlnoTo.Parameters.Params.ChIncrement[ChannelIndex] + 1;
                    else
                        sizeFormat = AlnoTo.Parameters.Params.ChIncrement[ChannelIndex];
                    format = "{0:F" + sizeFormat + "}";
                }
                // Diameter axes show twice the stored value in the common row and the G54-family
                // rows. The handwheel, G52 and G92 rows show the live values without doubling.
                if (nr != -1 && AlnoTo.Measure.Axes.AxData[nr].Diam) Halving = 2;
                else Halving = 1;
                for (int row = dataListViewTable.VisibleItemsMin; row < dataListViewTable.Items.Count; row++)
                {
                    if (row > dataListViewTable.VisibleItemsMax) break;
                    // Top four rows: the comment column shows the common comment in row 0 and
                    // fixed labels in rows 1 to 3. Value cells show the common offset, handwheel,
                    // G52 and G92 data, with "---" where a cell has no value.
                    if (row < 4) // bei < 4 wird der obere (Werte einlesende Teil geprüft)
                    {
                        if (col == dataListViewTable.Columns.Count - 1) // Spalte Kommentar
                        {
                            if (row == 0) txt = COffsetInterface.WorkOffset.Comment[ChannelIndex, -1];
                            else if (row == 1) txt = COffset_Language.Offset_handwheel + " " + COffset_Language.offset;
                            else if (row == 2) txt = "G52 " + COffset_Language.offset;
                            else txt = "G92 " + COffset_Language.offset;
                            dataListViewTable.Items[row].SubItems[col].Text = txt;
                            if (fCommentColFront) dataListViewTable.Items[row].SubItems[0].Text = txt;
                        }
                        else if (row == 0)
                        {
                            if (nr != -1)
                            {
                                val = AlnoTo.Channel.Positions.InchDetCalculatorIn(
                                    COffsetInterface.WorkOffset.Offset[-1, nr] * Halving, ChannelIndex,
                                    !AlnoTo.Measure.Axes.AxData[nr].Rotary);          // Common Shift

                                dataListViewTable.Items[row].SubItems[col].Text = string.Format(format, val).Replace(",", ".");
                            }
                            else if (COffsetInterface.WorkOffset.Rotate[ChannelIndex, -1, index - axCh] != 0)
                                dataListViewTable.Items[row].SubItems[col].Text = string.Format(format, COffsetInterface.WorkOffset.Rotate[ChannelIndex, -1, index - axCh]).Replace(",", ".");
                            else dataListViewTable.Items[row].SubItems[col].Text = "---";
                        }
                        else if (row == 1)
                        {
                            if (nr != -1)
                            {
                                val = AlnoTo.Channel.Positions.AxPosAllData[nr].NullHndl;
                                val = AlnoTo.Channel.Positions.InchDetCalculatorIn(val, ChannelIndex, !AlnoTo.Measure.Axes.AxData[nr].Rotary);
                                dataListViewTable.Items[row].SubItems[col].Text = string.Format(format, val).Replace(",", ".");
                            }
                            else dataListViewTable.Items[row].SubItems[col].Text = "---";
                        }
                        else if (row == 2)
                        {
                            if (nr != -1)
                            {
                                val = AlnoTo.Channel.Positions.AxPosAllData[nr].NullShift; // G52 Wert
                                val = AlnoTo.Channel.Positions.InchDetCalculatorIn(val, ChannelIndex, !AlnoTo.Measure.Axes.AxData[nr].Rotary);
                                dataListViewTable.Items[row].SubItems[col].Text = string.Format(format, val).Replace(",", ".");
                            }
                            else dataListViewTable.Items[row].SubItems[col].Text = "---";
                        }
                        else
                        {
                            if (nr != -1)        // Rest G92
                            {
                                val = AlnoTo.Channel.Positions.AxPosAllData[nr].NullSet;     // G92 Wert
                                val = AlnoTo.Channel.Positions.InchDetCalculatorIn(val, ChannelIndex, !AlnoTo.Measure.Axes.AxData[nr].Rotary);
                                dataListViewTable.Items[row].SubItems[col].Text = string.Format(format, val).Replace(",", ".");
                            }
                            else dataListViewTable.Items[row].SubItems[col].Text = "---";
                        }
                    }
                    else
                    {
                        // 4-G53, 5=G54, ...
                        int dI = row - 4;
                        // dI is the store row: display row 4 reads store row 0 (G54), and row 10
                        // reads store row 6 (G54.1 P1).
                        if (col == dataListViewTable.Columns.Count - 1)
                        {
                            txt = COffsetInterface.WorkOffset.Comment[ChannelIndex, dI];
                            dataListViewTable.Items[row].SubItems[col].Text = txt;
                            // Comment-front mode keeps column 0 in step with the trailing comment
                            // cell.
                            if (fCommentColFront) dataListViewTable.Items[row].SubItems[0].Text = txt;
                        }
                        else if (nr != -1)
                        {
                            val = AlnoTo.Channel.Positions.InchDetCalculatorIn(
                                COffsetInterface.WorkOffset.Offset[dI, nr] * Halving, ChannelIndex,
                                !AlnoTo.Measure.Axes.AxData[nr].Rotary);    // dI-> Row, ich-> KoordinatenTyp Xsp
                            dataListViewTable.Items[row].SubItems[col].Text = string.Format(format, val).Replace(",", ".");
                        }
                        else dataListViewTable.Items[row].SubItems[col].Text = string.Format(format, COffsetInterface.WorkOffset.Rotate[ChannelIndex, dI, index - axCh]).Replace(",", ".");
                    }
                }
            }
            dataListViewTable.InvalidateData();
        }

        public override void SetSubFormProperties() // für achsen anzeige ein oder ausblenden
        {
            for (int i = 0; i < CViewAxisList.GetViewAxisListCount(ChannelIndex); i++)
            {
                CViewAxisList.GetViewAxisListItem(ChannelIndex, i);
            }
        }

        /// <summary>
        /// Clears every table row for chIndex through DelThisGroup, passing display row numbers; an
        /// out-of-range channel falls back to this table's channel. With bStartstop and
        /// NewSaveToFram the loop is wrapped in import start and stop calls. ImportNCfiles passes
        /// false because it has already opened that bracket itself.
        /// </summary>
        public override void DeleteAll(bool bStartstop, int chIndex) // Alles löschen 
        {
            if (AlnoTo.Common.State.NCAccessProtect[2])
            {
                VELRETORMessageBox.Show(this, Language.AccessPlc + "\r\n" + Language.AccessPlc02_WOFFS);
                return;
            }
            if (chIndex < 0 || chIndex >= NCTConfig.NumberOfChannels) chIndex = ChannelIndex;
            int add = 0;
            if (COffsetInterface.EnabledDynamicWorkOffset[ChannelIndex]) add = 8;
            if (bStartstop && NCTConfig.NewSaveToFram)
            {
                AlnoTo.Direct.Channel.Tables.SetToolOffset_ImportStartStop(AlnoTo.Direct.Channel.Tables.TablesType.ID_WORKOFF, false);
            }
            // Loops display rows 0 to nrSubWork + 9, plus 8 with G54.2, matching the table's row
            // count.
            for (int i = 0; i < (nrSubWork + 6) + 2 + 1 + 1 + add; i++) // Anzahl der Tabellenzeilen
            {
                DelThisGroup(i, chIndex);
            }
            if (bStartstop && NCTConfig.NewSaveToFram)
            {
                AlnoTo.Direct.Channel.Tables.SetToolOffset_ImportStartStop(AlnoTo.Direct.Channel.Tables.TablesType.ID_WORKOFF, true);
            }
            // The log names the cleared channel as a 1-based number.
            CMessages.SetMsgFromCSharp(0, 9, 135, 6, ChannelIndex + 1, 0, 0d, (chIndex + 1).ToString());
        }

        /// <summary>
        /// Proposes a file name made of the channel prefix word and today's date, lets the user
        /// choose the file, writes this channel's table through COffset.ExportWoffToFile and then
        /// announces the changed file.
        /// </summary>
        public override void ExportAll(ref FileDialogSaveNew nctSaveFileDialog)     // WOff datei exportieren
        {
            nctSaveFileDialog.Filter = TelmeDor.CommonText.TextFilesFilterNct;
            string filename = "";
            //  Filename Ch1_W_YEAR_MONTH_DAY.nct
            string strDate = DateTime.Now.ToString(TelmeDor.Language.GetDateFormat);
            // A date format ending in a dot loses that dot, and dots and slashes become
            // underscores, so the name carries no extra dots or path separators.
            if (strDate[strDate.Length - 1] == '.') strDate = strDate.Remove(strDate.Length - 1, 1);
            strDate = strDate.Replace('.', '_');
            strDate = strDate.Replace('/', '_');
            filename = filename + COffset_Language.Offset_Ch + "_" + strDate;   //"W_" ist in ExportWoffNct -> "Ch"&"W_"
            filename = filename.Replace('.', '_');
            nctSaveFileDialog.FileName = filename + ".nct";
            if (nctSaveFileDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    bool existFile = new FileInfo(nctSaveFileDialog.FileName).Exists;

                    // Overwriting an existing file is refused while protection flag 0 is set; a
                    // new file is still written.
                    if (existFile && AlnoTo.Common.State.NCAccessProtect[0])
                    {
                        VELRETORMessageBox.Show(this, Language.AccessPlc + "\r\n" + Language.AccessPlc00_DIR);
                        return;
                    }
                    COffset.ExportWoffToFile(nctSaveFileDialog.FileName, ChannelIndex, strDate);

                    // The existed flag captured before writing is passed along with the file name.
                    VELRETOREventClass.EventFileModifiedFire(nctSaveFileDialog.FileName, existFile);
                    string msg = "Export  -> '" + nctSaveFileDialog.FileName + "'";
                    CMessages.SetMsgFromCSharp(0, 9, 121, 6, 1 + ChannelIndex, 0, 0d, msg);
                }
                catch (Exception ex)
                {
                    string txt = Config.GetMemoryException(ex);
                    CMessages.SetMsgFromCSharp(0, 9, 902, 11, 0, 0, 0d, "Offs7: " + txt);
                    VELRETORMessageBox.Show(this, txt);
                }
            }
        }

        /// <summary>
        /// Reads a work-offset file line by line into six lists: axis values, rotations and
        /// comments, each kept separately for the main rows and for the G54.2 rows. It then checks
        /// channel, axis count and G54.2 presence with the user, optionally clears the table, and
        /// writes all lists into the store for the target channel. Early returns skip the base call
        /// at the end.
        /// </summary>
        protected override void ImportNCfiles(string filename)                      // WOff datei importieren
        {
            StreamReader sr = null;
            try
            {
                // Asks first with No as the default; any answer other than Yes ends without
                // reading.
                if (VELRETORMessageBox.Show(this, TelmeDor.CommonText.TextImportThisFile + "\r\n" + filename, COffset_Language.WindowCommonImp,
                    VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button2) != VELRETORDialogResult.Yes)
                    return;

                // Refused with the demo message when CurrentPermis is set or demo mode is on.
                if (CUser.CurrentPermis || NCTConfig.DemoMode)
                {
                    VELRETORMessageBox.Show(this, TelmeDor.CommonText.TextDemoNoSave);
                    return;
                }
                if (AlnoTo.Common.State.NCAccessProtect[2])
                {
                    VELRETORMessageBox.Show(this, Language.AccessPlc + "\r\n" + Language.AccessPlc02_WOFFS);
                    return;
                }

                VELRETOREventClass.EventSetMsgFromCSharpFire(ChannelIndex, 9, 192, 
                    ChannelIndex + 1, "'" + filename + "'");
                int msgGroup = 13;          // Import

                // The byte order mark decides the encoding if present, otherwise the configured
                // default is used; 512 is the read buffer size.
                sr = new StreamReader(filename, NCTConfig.EncodingDefault, true, 512);
                string zeile = "";              // inhalt der Aktuelle Zeile
                string sText = "";              // Werte aus der Datei
                string stest = "";              // Startet leere
                string para = "";               // Parameter (#_FOFS[666]) wenn nicht vorhanden Achsennummer "8" für B
                string Command = "";            // G54.1 P?
                int nr = 0, kor = 0, Index = 0;
                int maxIndex = -1;
                double value = 0;
                double factor = 1, factorInch = 1;
                // isNct2 marks a version 2 file, whose axis numbers are global and whose channel
                // header may become the target channel.
                bool isComment = false, isRotate = false, isNct2 = false, isFof = false;
                int iz = 0;
                int nctCh = ChannelIndex, ch = ChannelIndex;
                // Main-row lists cover store rows -1 to nrSubWork + 5, and the Fof lists below
                // hold G54.2 rows.
                List<ItemOffsetCorValue> woffValues = new List<ItemOffsetCorValue>();
                List<ItemOffsetCorValue> rotaValues = new List<ItemOffsetCorValue>();
                List<ItemOffsetCorComment> commValues = new List<ItemOffsetCorComment>();

                List<ItemOffsetCorValue> woffValuesFof = new List<ItemOffsetCorValue>();
                List<ItemOffsetCorValue> rotaValuesFof = new List<ItemOffsetCorValue>();
                List<ItemOffsetCorComment> commValuesFof = new List<ItemOffsetCorComment>();

                while (!sr.EndOfStream)
                {
                    zeile = sr.ReadLine();
                    // A line starting with "(" is stripped of its brackets and checked for a "Ch"
                    // header. For example, "(Ch01_V2)" gives channel text "01" and version text
                    // "_V2", so nctCh becomes 0 and isNct2 is set. "(Ch1)" also yields channel 1,
                    // but a version is recognised only after a two-digit channel.
                    if (zeile.IndexOf("(") == 0)
                    {
                        zeile = zeile.Substring(1);
                        if (zeile.LastIndexOf(")") == zeile.Length - 1) zeile = zeile.Substring(0, zeile.Length - 1);
                        if (zeile.IndexOf("Ch") == 0)
                        {
                            sText = zeile.Substring(2);
                            string sText2 = sText;
                            if (sText.Length > 2)
                            {
                                sText = sText.Substring(0, 2);
                                sText2 = sText2.Substring(2, sText2.Length - 2);
                            }
                            else sText2 = "";
                            // A non-digit second character shortens the channel text to one digit,
                            // so "1_" becomes "1".
                            if (sText.Length > 1 && (sText[1] < '0' || sText[1] > '9')) sText = sText.Substring(0, 1);
                            if (sText2.Length > 2 && sText2.IndexOf("_V") == 0)
                            {
                                sText2 = sText2.Substring(2);
                                // Any version other than 2 closes the reader and aborts the import
                                // with a message.
                                if (sText2.Length > 0 && sText2[0] == '2') isNct2 = true;
                                else
                                {
                                    sr.Close();
                                    VELRETORMessageBox.Show(this, TelmeDor.CommonText.TextAskValueNotCorrect + "\r\n" + "Version: V2 <> (V -> " + sText2 + ")",
                                        null);
                                    return;
                                }
                            }
                            try
                            {
                                nctCh = Convert.ToInt32(sText);
                                // Channel numbers in the file are 1-based. Outside 1 to the
                                // channel count the import stops, and a non-numeric value falls
                                // back to this table's channel.
                                if (nctCh > 0 && nctCh <= NCTConfig.NumberOfChannels) nctCh--;
                                else
                                {
                                    sr.Close();
                                    string tx = nctCh.ToString();
                                    VELRETORMessageBox.Show(this, TelmeDor.CommonText.TextAskValueNotCorrect + "\r\n" +
                                        TelmeDor.CommonText.TextChannelIndex + " CH" + tx + " <> (CH1 -> " + NCTConfig.NumberOfChannels + ")",
                                        null);
                                    return;
                                }
                            }
                            catch
                            {
                                nctCh = ChannelIndex;
                            }
                        }
                    }
                    // Every line is checked for G20 or G21 by taking the two characters after
                    // "G2". If the second one is a digit or a dot the match is dropped, so "G21 "
                    // yields "1" but "G254" yields nothing. G20 on a metric channel sets
                    // factorInch to 25.4, G21 on an inch channel sets it to 1/25.4, and otherwise
                    // it is 1. It scales axis values read after that line.
                    iz = zeile.IndexOf("G2");               // G20 Zoll / G21 mm
                    if (iz != -1)
                    {
                        string sUnit = zeile.Substring(iz + 2);
                        if (sUnit.Length > 2) sUnit = sUnit.Substring(0, 2);
                        if (sUnit.Length > 1)
                        {
                            if ((sUnit[1] < '0' || sUnit[1] > '9') && sUnit[1] != '.') sUnit = sUnit.Substring(0, 1);
                            else sUnit = "";
                        }
                        if (sUnit.Length > 0)
                        {
                            int unitCh = ChannelIndex;
                            // A version 2 file is judged by its own channel's inch setting.
                            if (isNct2) unitCh = nctCh;
                            if (sUnit[0] == '0')
                            {
                                if (!AlnoTo.Parameters.Params.Channel[unitCh].Inch) factorInch = 25.4;
                                else factorInch = 1;
                            }
                            if (sUnit[0] == '1')
                            {
                                if (AlnoTo.Parameters.Params.Channel[unitCh].Inch) factorInch = 1 / 25.4;
                                else factorInch = 1;
                            }
                        }
                    }
                    // kor -2 means no target row and -20 marks a parse failure; the storing step
                    // below ignores both.
                    kor = -2;
                    iz = zeile.IndexOf("=");
                    if (iz != -1)
                    {
                        sText = zeile.Substring(0, iz);
                        zeile = zeile.Substring(iz + 1);
                        // Spaces are removed from the left side, so "#_WZG54 [1]" reads as
                        // "#_WZG54[1]".
                        sText = sText.Replace(" ", "");
                        iz = sText.IndexOf("[");
                        if (iz != -1)
                        {
                            stest = sText.Substring(0, iz);
                            isComment = stest == "COMMENT";
                            // ROTG17 to ROTG19 name the plane directly (0 to 2) and carry the
                            // group in brackets, as in "ROTG18[#_WZG55]".
                            if (stest == "ROTG17" || stest == "ROTG18" || stest == "ROTG19")
                            {
                                isRotate = true;
                                Index = 0;
                                if (stest == "ROTG18") Index = 1;
                                if (stest == "ROTG19") Index = 2;
                            }
                            else
                            {
                                isRotate = false;
                                // #_WR and #_FOFR lines are rotations with the plane number in
                                // brackets. Renaming them to #_WZ or #_FOFS lets them share the
                                // group decoding below, so "#_WRG54[2]" becomes group #_WZG54,
                                // plane 1.
                                if (stest.IndexOf("#_WR") > -1)
                                {
                                    isRotate = true;
                                    sText = sText.Replace("#_WR", "#_WZ");
                                    isFof = true;
                                }
                                else if (stest.IndexOf("#_FOFR") > -1)
                                {
                                    isRotate = true;
                                    sText = sText.Replace("#_FOFR", "#_FOFS");
                                    isFof = true;
                                }
                            }
                            if (isRotate || isComment)
                            {
                                // For ROTG and comment lines the bracket text is the group name.
                                // For the renamed forms it is the 1-based plane, and stest is
                                // reset to the group prefix; a bracket that starts with # gives
                                // plane -1.
                                stest = sText.Substring(iz + 1);
                                stest = stest.Replace("]", "");
                                if (isFof)
                                {
                                    try
                                    {
                                        if (stest.Length > 0 && stest[0] != '#')
                                        {
                                            Index = Convert.ToInt32(stest) - 1;
                                            stest = sText.Substring(0, iz);
                                        }
                                        else
                                            Index = -1;
                                    }
                                    catch
                                    {
                                        Index = -1;
                                    }
                                }
                            }
                            else
                            {
                                // Axis lines carry a 1-based axis number in brackets. Version 2
                                // files give a global number, which is mapped to the local
                                // position in the file's channel; older files give the local
                                // position directly, and nr then only affects the message class.
                                // Non-numeric text sets both to -2, so the value is not stored.
                                para = sText.Substring(iz + 1);
                                para = para.Replace("]", "");
                                try
                                {
                                    if (isNct2)                     // ggf einen Kanalindex drauf addieren
                                    {
                                        nr = Convert.ToInt32(para) - 1;
                                        Index = AlnoTo.Channel.Positions.CalLocalAxisIndexFromGlobal(nr, nctCh);
                                    }
                                    else
                                    {
                                        Index = Convert.ToInt32(para) - 1;
                                        nr = AlnoTo.Channel.Positions.CalGlobalAxisIndex(Index, ch); // nur für darstellung
                                    }
                                }
                                catch
                                {
                                    nr = -2;
                                    Index = -2;
                                }
                            }

                            // #_WZCMN maps to the common row (-1), #_WZG54 to #_WZG59 to 0 to 5,
                            // #_WZP1 onward to 6 onward, and #_FOFS1 to #_FOFS8 to nrSubWork + 6
                            // onward; the character after #_FOF is skipped. For example, with 48,
                            // #_WZP3 gives 8 and #_FOFS2 gives 55. Out-of-range numbers leave kor
                            // at -2.
                            if (stest == "#_WZCMN")
                            {
                                kor = -1;
                            }
                            else
                            {
                                Command = "";
                                if (stest.Length > 5) Command = stest.Substring(0, 5);
                                if (Command == "#_WZG")
                                {
                                    try
                                    {
                                        int i = Convert.ToInt32(stest.Substring(5));
                                        if (i > 53 && i < 60) kor = i - 54;
                                    }
                                    catch
                                    {
                                        kor = -20;
                                    }
                                }
                                else if (Command == "#_WZP")
                                {
                                    try
                                    {
                                        int i = Convert.ToInt32(stest.Substring(5));
                                        if (i > 0 && i < nrSubWork + 1) kor = i + 5;
                                    }
                                    catch
                                    {
                                        kor = -20;
                                    }
                                }
                                else if (Command == "#_FOF")        // Corr Nummer der G54.2
                                {
                                    try
                                    {
                                        int i = Convert.ToInt32(stest.Substring(6)); // wegsplitten #_FOFx
                                        if (i > 0 && i < 9) kor = i + nrSubWork + 5;
                                    }
                                    catch
                                    {
                                        kor = -20;
                                    }
                                }
                            }
                            if (isComment)            // Import Kommentar
                            {
                                // The comment is the whole right-hand side as read, spaces
                                // included.
                                sText = zeile;
                            }
                            else
                            {
                                try
                                {
                                    factor = 1;
                                    // A "(D" note marks a diameter value and halves it to match
                                    // radius storage. Everything from "(" or "*" on is cut, spaces
                                    // and closing brackets are removed, and both separators are
                                    // normalised. For example, "20.000 (D)" gives 10.
                                    if (zeile.IndexOf("(") != -1)
                                    {
                                        if (zeile.IndexOf("(D") != -1) factor = 2;
                                        zeile = zeile.Substring(0, zeile.IndexOf("("));
                                    }
                                    if (zeile.IndexOf("*") != -1) zeile = zeile.Substring(0, zeile.IndexOf("*")); // Teilungsfaktorstrings abschneiden
                                    zeile = zeile.Replace(" ", "");                     //entferne leerzeichen
                                    zeile = zeile.Replace(")", "");                     //entferne abschließende Kalmmer
                                    zeile = zeile.Replace(',', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                                    zeile = zeile.Replace('.', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                                    value = Convert.ToDouble(zeile);
                                    if (factor > 1) value = value / factor;
                                }
                                catch  // z.b. bei Gruppe "ROTG17", ist hier nicht konvertierbar
                                {
                                    kor = -20;
                                    value = 0;
                                }
                            }

                            // Rows -1 to nrSubWork + 5 go to the main lists and higher rows to the
                            // G54.2 lists. Axis values need a valid position and are scaled by
                            // factorInch, while rotations are stored unscaled.
                            if (kor > -2 && kor < nrSubWork + 6)
                            {
                                // msgGroup starts at 13 and is lowered by what the main rows
                                // contain, so the final class depends on line order. Axis, then
                                // rotation, then comment gives 13, 12, 10, 0. A comment first
                                // gives 3, and a later axis line then gives 2.
                                if (msgGroup > 0)
                                {
                                    if (isComment)
                                    {
                                        if (msgGroup >= 10) msgGroup -= 10;
                                    }
                                    else if (isRotate)
                                    {
                                        if (msgGroup > 11) msgGroup -= 2;
                                    }
                                    else if (nr > -1 && msgGroup % 2 != 0)
                                    {
                                        msgGroup--;
                                    }
                                }
                                if (isComment) commValues.Add(new ItemOffsetCorComment(kor, sText));
                                else if (isRotate) rotaValues.Add(new ItemOffsetCorValue(kor, Index, value));
                                else if (Index > -1)
                                {
                                    // maxIndex is the highest axis position seen in either list;
                                    // it is compared with the table's axis count after reading.
                                    if (Index > maxIndex) maxIndex = Index;
                                    woffValues.Add(new ItemOffsetCorValue(kor, Index, value * factorInch));
                                }
                            }
                            else if (kor >= nrSubWork + 6)
                            {
                                if (isComment)
                                {
                                    commValuesFof.Add(new ItemOffsetCorComment(kor, sText));
                                }
                                else if (isRotate)
                                {
                                    rotaValuesFof.Add(new ItemOffsetCorValue(kor, Index, value));
                                }
                                else if (Index > -1)
                                {
                                    if (Index > maxIndex) maxIndex = Index;
                                    woffValuesFof.Add(new ItemOffsetCorValue(kor, Index, value * factorInch));
                                }
                            }
                        }
                    }
                }
                sr.Close();
                // Only the main lists decide whether anything was found. A file with G54.2 entries
                // alone gets the not-found box and nothing is written.
                if (commValues.Count > 0 || woffValues.Count > 0 || rotaValues.Count > 0)
                {
                    // Nc Import prüft anzahl in offset und drehung, Commentar auf vorhandene Offseteinträge
                    if (nctCh != ch)
                    {
                        // A file for another channel needs confirmation. Only version 2 files then
                        // switch the target to the file's channel; older files go into this
                        // table's channel.
                        if (VELRETORMessageBox.Show(this, TelmeDor.CommonText.TextAskDontMatch + "\r\n" + TelmeDor.CommonText.TextChannelIndex + " (CH" +
                            (nctCh + 1) + "<>CH" + (ch + 1) + ")" + "\r\n" + TelmeDor.CommonText.TextContinue, null,
                            VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button2) != VELRETORDialogResult.Yes)
                            return;
                        if (isNct2) ch = nctCh;
                    }
                    int axMax = CViewAxisList.GetViewAxisListCount(ch);

                    // For example, a file with positions 0 to 5 (six axes) on a five-axis table
                    // asks whether to continue. Positions at or past the table's count are dropped
                    // when writing.
                    if (maxIndex + 1 != axMax)
                    {
                        if (maxIndex + 1 > axMax)
                        {
                            if (VELRETORMessageBox.Show(this, COffset_Language.ReadMoreAxis + " (" + (maxIndex + 1) + " > " + axMax + ")\r\n"
                                + TelmeDor.CommonText.TextContinue, null,
                                VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button2) != VELRETORDialogResult.Yes)
                                return;
                        }
                        else
                        {
                            if (VELRETORMessageBox.Show(this, COffset_Language.ReadLessAxis + " (" + (maxIndex + 1) + " < " + axMax + ")\r\n"
                                + TelmeDor.CommonText.TextContinue, null,
                                VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button2) != VELRETORDialogResult.Yes)
                                return;
                        }
                    }

                    int add = 0;
                    if (COffsetInterface.EnabledDynamicWorkOffset[ch])
                    {
                        add = 8;
                    }
                    // A mismatch in either direction between G54.2 data in the file and G54.2 rows
                    // in the table needs confirmation.
                    if (rotaValuesFof.Count > 0 || commValuesFof.Count > 0 || woffValuesFof.Count > 0)
                    {
                        if (add == 0 && VELRETORMessageBox.Show(this, TelmeDor.CommonText.TextNotFound + " G54.2 P1..P8 in Table!\r\n" + TelmeDor.CommonText.TextContinue, null,
                            VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Warning,
                            VELRETORMessageBoxDefaultButton.Button2) != VELRETORDialogResult.Yes)
                            return;
                    }
                    else if (add > 0 && VELRETORMessageBox.Show(this, TelmeDor.CommonText.TextNotFound + " G54.2 P1..P8 in File!\r\n" + TelmeDor.CommonText.TextContinue, null,
                        VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Warning,
                        VELRETORMessageBoxDefaultButton.Button2) != VELRETORDialogResult.Yes)
                        return;

                    // Opens the import bracket. No return follows before the closing call below,
                    // and the catch also sends the closing call.
                    if (NCTConfig.NewSaveToFram)
                    {
                        AlnoTo.Direct.Channel.Tables.SetToolOffset_ImportStartStop(AlnoTo.Direct.Channel.Tables.TablesType.ID_WORKOFF, false);
                    }
                    string quest = "";
                    // Optional full clear before writing. DeleteAll is called without its own
                    // bracket because this one is already open.
                    if (VELRETORMessageBox.Show(this, TelmeDor.CommonText.TextAskDelAll + quest, null,
                        VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button2) == VELRETORDialogResult.Yes)
                    { DeleteAll(false, ch); }

                    // Axis positions are mapped to global axes of the target channel, and
                    // positions at or past axMax or without a global axis are skipped. The store
                    // row is read from index and the axis or plane from axisOrPlane.
                    for (int i = 0; i < woffValues.Count; i++)
                    {
                        nr = AlnoTo.Channel.Positions.CalGlobalAxisIndex(woffValues[i].axisOrPlane, ch);
                        if (nr > -1 && woffValues[i].axisOrPlane < axMax) COffsetInterface.WorkOffset.Offset[woffValues[i].index, nr] = woffValues[i].Value;
                    }
                    for (int i = 0; i < rotaValues.Count; i++)
                    {
                        COffsetInterface.WorkOffset.Rotate[ch, rotaValues[i].index, rotaValues[i].axisOrPlane] = rotaValues[i].Value;
                    }
                    for (int i = 0; i < commValues.Count; i++)
                    {
                        {
                            COffsetInterface.WorkOffset.Comment[ch, commValues[i].index] = commValues[i].Text;
                        }
                    }

                    for (int i = 0; i < woffValuesFof.Count; i++)
                    {
                        nr = AlnoTo.Channel.Positions.CalGlobalAxisIndex(woffValuesFof[i].axisOrPlane, ch);
                        if (nr > -1 && woffValuesFof[i].axisOrPlane < axMax) COffsetInterface.WorkOffset.Offset[woffValuesFof[i].index, nr] = woffValuesFof[i].Value;
                    }
                    for (int i = 0; i < rotaValuesFof.Count; i++)
                    {
                        COffsetInterface.WorkOffset.Rotate[ch, rotaValuesFof[i].index, rotaValuesFof[i].axisOrPlane] = rotaValuesFof[i].Value;
                    }
                    for (int i = 0; i < commValuesFof.Count; i++)
                    {
                        {
                            COffsetInterface.WorkOffset.Comment[ch, commValuesFof[i].index] = commValuesFof[i].Text;
                        }
                    }


                    if (NCTConfig.NewSaveToFram)
                    {
                        AlnoTo.Direct.Channel.Tables.SetToolOffset_ImportStartStop(AlnoTo.Direct.Channel.Tables.TablesType.ID_WORKOFF, true);
                    }
                }
                else VELRETORMessageBox.Show(this, TelmeDor.CommonText.TextNotFound + "\r\n" + COffset_Language.Work_offset_table);       // keine Import Tabelle vorhanden

                string msg2 = "Import  <- '" + filename + "'";
                // The log uses the message class worked out while reading, together with the
                // target channel.
                CMessages.SetMsgFromCSharp(0, 9, 121, msgGroup, 1 + ch, 0, 0d, msg2);
            }
            catch (Exception ex)
            {
                // Closes the reader, logs and shows the error and closes the import bracket.
                // Values written before the failure stay in place.
                if (sr != null) sr.Close();
                string txt = Config.GetMemoryException(ex);
                txt = txt + " - " + ex.StackTrace;
                CMessages.SetMsgFromCSharp(0, 9, 902, 11, 0, 0, 0d, txt);
                try
                {
                    VELRETORMessageBox.Show(null, txt);
                }
                catch
                {
                }
                if (NCTConfig.NewSaveToFram)
                {
                    AlnoTo.Direct.Channel.Tables.SetToolOffset_ImportStartStop(AlnoTo.Direct.Channel.Tables.TablesType.ID_WORKOFF, true);
                }
            }
            // Reached after a finished import or a caught exception; the returns above skip it.
            base.ImportNCfiles(filename);
        }

        /// <summary>
        /// Treats the value as a G54.1 P number. It is capped at nrSubWork and then moved past the
        /// rows up to G59, so 5 scrolls to display row 14, "G54.1 P5", while zero stays row 0. The
        /// adjusted value also goes to the base.
        /// </summary>
        protected override void ScrollJump(int value, bool bFirstLine)
        {
            if (value > nrSubWork) value = nrSubWork;
            if (value > 0) value += basisNr; // 9 wird zu 10. Zeile
            dataListViewTable.ScrollAuto(value, bFirstLine);
            base.ScrollJump(value, bFirstLine);
        }

        /// <summary>
        /// Deletes one display row after confirmation. p is the display row, and the label follows
        /// the same rules as the row titles.
        /// </summary>
        protected override void DelGroup(int p)
        {
            if (AlnoTo.Common.State.NCAccessProtect[2])
            {
                VELRETORMessageBox.Show(this, Language.AccessPlc + "\r\n" + Language.AccessPlc02_WOFFS);
                return;
            }
            if (p < 0) return;
            string msg = "";
            // Zero-pad width for the G54.1 number, as in SetControlProperties.
            int lenNr1 = (int) Math.Log10(nrSubWork) + 1;
            if (p > basisNr)
            {
                if (p > nrSubWork + basisNr) msg = "G54.2 P" + (p - (nrSubWork + basisNr)).ToString();
                else msg = "G54.1 P" + (p - basisNr).ToString().PadLeft(lenNr1, '0');
            }
            else
            {
                if (p == 0) msg = COffset_Language.Offset_common;
                else if (p == 1) msg = COffset_Language.Offset_handwheel;
                else if (p == 3) msg = "G92";    // 2 bleibt für das nachträgliche einfügen des Handradoffsets frei
                else msg = "G5" + p.ToString();
            }
            if (VELRETORMessageBox.Show(this, COffset_Language.DelThisGroup + "\r\n" + msg, COffset_Language.DelGroup,
                VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button2) == VELRETORDialogResult.Yes)
            {
                DelThisGroup(p, ChannelIndex);
                msg = "DelGroup: " + msg;
                CMessages.SetMsgFromCSharp(0, 9, 121, 6, ChannelIndex + 1, 0, 0d, msg);
            }
        }

        /// <summary>
        /// Resets one row given as a display index. Offset rows have every axis value, the three
        /// rotations and the comment set to zero or empty, each with an undo entry. The G52 and
        /// handwheel shifts are set to 0 and G92 gets the negative of its current value, and these
        /// shift changes get no undo entry.
        /// </summary>
        private void DelThisGroup(int p, int chIndex)
        {
            if (chIndex < 0 || chIndex >= NCTConfig.NumberOfChannels) chIndex = ChannelIndex;
            // p - 4 gives -4 to -1 for the top rows, which are remapped below to -1, -4, -2 and
            // -3: common, handwheel, G52 and G92.
            int kor = p - 4;

            if (kor == -1) kor = -3;    // nach der anzeige die Zeilen vertauschen
            else if (kor == -3) kor = -4;
            else if (kor == -4) kor = -1;
            int axnr = CViewAxisList.GetViewAxisListCount(chIndex);
            int nr = 0;
            double value = 0;
            double value2 = 0;
            // Same shift-set index as in the edit handler: G52 is 0, G92 is 1 and handwheel is 2.
            int widx = -2 - kor;
            for (int ax = 0; ax < axnr; ax++)
            {
                nr = AlnoTo.Channel.Positions.CalGlobalAxisIndex(ax, chIndex);
                if (nr > -1)
                {
                    if (kor >= -1) // -3G92  -1G53 usw...
                    {
                        value = COffsetInterface.WorkOffset.Offset[kor, nr];
                        COffsetInterface.WorkOffset.Offset[kor, nr] = 0;
                        SendUndoList(chIndex, kor, ax, -1, value, 0, "", "", COffset.UndoType.Woffoffset,
                            " :" + COffset_Language.DelGroup);
                    }
                    else // wenn kor < -1
                    {
                        value2 = 0;
                        if (kor == -3) // G92
                        {
                            // In line with the edit handler, which passes G92 the difference to
                            // the old value, minus the current value is passed here. A failed read
                            // passes 0.
                            if (AlnoTo.Direct.Channel.ActiveToolComp.GetWorkShiftSet((sbyte)widx, nr, ref value2) != 1) value2 = 0;
                            else value2 = -value2;
                        }
                        AlnoTo.Direct.Channel.ActiveToolComp.SetWorkShiftSet((sbyte)widx, nr, value2);
                    }
                }
            }
            if (kor >= -1)
            {
                for (int row = 0; row < 3; row++) // Rotate
                {
                    value = COffsetInterface.WorkOffset.Rotate[chIndex, kor, row];
                    COffsetInterface.WorkOffset.Rotate[chIndex, kor, row] = 0;
                    // Rotation undo entries use -1 as the axis and the plane as the plane number.
                    SendUndoList(chIndex, kor, -1, row, value, 0, "", "", COffset.UndoType.WoffRotate,
                        " :" + COffset_Language.DelGroup);
                }
                string commstr = COffsetInterface.WorkOffset.Comment[chIndex, kor];
                COffsetInterface.WorkOffset.Comment[chIndex, kor] = "";
                SendUndoList(chIndex, kor, 0, -1, 0, 0, commstr, "", COffset.UndoType.WoffComment,
                    " :" + COffset_Language.DelGroup);
            }
        }

        /// <summary>
        /// Builds one undo record stamped with the time of day plus the optional suffix, and queues
        /// it only if the value or the comment changed. Checking both lets value entries (with
        /// empty comments) and comment entries (with zero values) share this path.
        /// </summary>
        private void SendUndoList(int chIndex, int OffsetNumber, int LocalAxisNumber, int planeNumber, double OldValue, 
            double NewValue, string OldComment, string NewComment, COffset.UndoType UndoType, string plusComment)
        {
            COffset.WoffUndoVal val = new COffset.WoffUndoVal
            {
                OldOffsetValue = OldValue,
                NewOffsetValue = NewValue,
                OldCommentValue = OldComment,
                NewCommentValue = NewComment,
                ChannelIndex = chIndex,
                OffsetNumber = OffsetNumber,
                LocalAxisNumber = LocalAxisNumber,
                PlaneNumber = planeNumber,
                Type = UndoType,
                Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_WoffEdit,
            };

            if (plusComment != null && plusComment.Length > 0)
            {
                val.Comment = val.Comment + plusComment;
            }

            if (val.OldOffsetValue != val.NewOffsetValue || val.OldCommentValue != val.NewCommentValue) 
            {
                COffset.WoffToUndoList(val);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the designer container before the base disposes the control.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows-Formularden-Designer generierter Code

        /// <summary>
        /// Creates the container that Dispose releases and sets font-based scaling.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            AutoScaleMode = AutoScaleMode.Font;
        }
        #endregion
    }
}
