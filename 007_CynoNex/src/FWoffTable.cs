/*
 * Shows and edits a channel's work offset table as a grid. The grid has four special rows (common
 * offset, handwheel, G52 and G92 shifts), then G54–G59, the G54.1 P rows and, when dynamic work
 * offsets are enabled, eight G54.2 P rows. Its columns are one per view axis, then three rotation
 * planes, then a comment column. SetControlProperties and SetControlColumn build columns and rows,
 * DataReFresh copies values from COffsetInterface.WorkOffset and the axis position data into the
 * visible cells, and dataListViewTable_ValidatingData writes user edits back, records undo entries
 * and posts a message. Table rows map to offset indices by subtracting 4, with the first four rows
 * remapped to the negative indices -1, -4, -2 and -3, a mapping repeated in editing, halving and
 * deletion. Copy, delete, export and import work on whole offset groups, and column widths are
 * kept per channel in a static array that every instance shares.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Globalization;
using TelmeDor;
using MiriRel;
using AlnoTo.Parameters;
using AlnoTo.Channel;
using AlnoTo.Direct.Channel;
using AlnoTo.Measure;
using CalraDor;
using GalveNia;

namespace CynoNex
{
	/// <summary>Description of FWoffTable.</summary>
	public class FWoffTable : OffsetTableBase
	{
        /// <summary>
        /// Saved column widths per channel as a ';'-separated string. The array is static, so every
        /// FWoffTable instance reads and writes the same entries. Null means nothing has been saved
        /// for that channel yet. An empty string means every column was at its default width when
        /// saved.
        /// </summary>
        public static string[] ColumnWidthArr = new string[Config.NumberOfChannels];
        /// <summary>
        /// Default width of value columns. ColWidthsSet also treats the last column as unchanged at
        /// twice this value.
        /// </summary>
        int defWidth = 70;
        /// <summary>
        /// Number of G54.1 P rows. It also fixes where the G54.2 rows start: table row nrSubWork +
        /// 10, which is offset index nrSubWork + 6.
        /// </summary>
        int nrSubWork = Config.NumberOfSubWorkOffset;
        /// <summary>
        /// Table row of G59, the last row before G54.1 P1. G54.1 Pn sits at row basisNr + n, so P1
        /// is row 10 and ScrollJump adds this value to a P number.
        /// </summary>
        int basisNr = 9;
        /// <summary>
        /// When true, axis columns are shown even for axes in the dual-position list or axes whose
        /// data marks them invisible. The show-all menu item sets it and then rebuilds the columns.
        /// </summary>
        bool bShowAllAxis = false;
        /// <summary>
        /// Designer container, released in Dispose when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components;


        #region Construct

        /// <summary>Initializes a new instance of FWoffTable.</summary>

		public FWoffTable( int initIndex, int initChIndex, TelmeDor.FormClassEnum initFormclass, string initComment ) : base( initIndex, initChIndex, initFormclass, initComment )
		{
            FormClass = FormClassEnum.WOffTable;

			//
			// Form-Designer
			//
			InitializeComponent();
            // Grid edits reach the offset data only through this handler. It checks access and
            // permission, converts units, writes the value and records undo.
            dataListViewTable.ValidatingData += new TelmeDor.DataListView.CancelDataEventHandler(dataListViewTable_ValidatingData);
            // The menu item toggles showing all axes. Its command copies the checked state into
            // bShowAllAxis and rebuilds the columns.
            misubofftbl1.Text = COffset_Language.ShowAllAxis;
            misubofftbl1.Type = VelretorMenuItem.tItemMode.Normal;
            misubofftbl1.Command += new VelretorMenuItem.tCommand(miSubWOffOperatorMenu_Command);

            Index = initIndex;

            // Passes false to the base's comment-front setting. Elsewhere, miCommFront.Enabled
            // decides whether column 0 serves as a second view of the comment column.
            EnabledCommentFront( false );

            FormClass = initFormclass;
			// Assigning the channel goes through the override below, which rebuilds the columns
			// only if the value differs from the base's current channel.
			ChannelIndex = initChIndex;
			Comment = initComment;
            AutoScroll = false;

            HelpId = "700";

            // The jump prompt asks for a P number. ScrollJump turns it into the table row of that
            // G54.1 group.
            this.dataListViewTable.RowGotoText = TelmeDor.CommonText.TextJumpRow + " (P):";
            SetCaption();
		}
        /// <summary>
        /// The column set depends on the channel's view axes, so a channel change must rebuild the
        /// columns.
        /// </summary>
        public override int ChannelIndex
        {
            get
            {
                return base.ChannelIndex;
            }
            set
            {
                // Rebuilding only on a real change means reassigning the same channel keeps
                // columns, widths and rows exactly as they are.
                if (base.ChannelIndex != value)
                {
                    base.ChannelIndex = value;
                    SetControlColumn();
                }
            }
        }
        /// <summary>
        /// Refreshes header text and visibility of the axis columns without rebuilding any column.
        /// With statuschange false, dataRefresh starts true and the grid is always invalidated.
        /// With statuschange true, it is invalidated only when some axis column's text or
        /// visibility actually differs. Rotation and comment columns are left alone, and the base
        /// implementation runs last.
        /// </summary>
        protected override void SetAxisProperties(bool statuschange)
        {
            bool dataRefresh = !statuschange;
            int viewaxisCount = CViewAxisList.GetViewAxisListCount(ChannelIndex);
            bool visible = true;
            int colIndex = 0;
            // dataColIndex is the total column count: view axes, three rotation planes, one
            // comment column and PlusCol leading columns. For example, 3 axes and PlusCol 1 give 8
            // columns. Starting colNr at PlusCol skips the leading columns.
            for (int dataColIndex = (viewaxisCount + 3) + 1 + PlusCol, colNr = PlusCol;
                       colNr < dataColIndex; colNr++)
            {
                // Column 0 in comment-front mode and the last column both map to the comment
                // column's logical index, so the test below skips them.
                if ((miCommFront.Enabled && colNr == 0) || colNr == dataColIndex - 1)
                {
                    colIndex = dataColIndex - 1;
                }
                else
                {
                    // Any other physical column becomes a logical index counted from the first
                    // axis column. Indices 0..viewaxisCount-1 are axes, and the next three are the
                    // rotation planes.
                    colIndex = colNr - PlusCol;
                }
                if (colIndex != dataColIndex - 1)
                {
                    if (colIndex < viewaxisCount)
                    {
                        visible = true;
                        // The view column is resolved twice: to the global axis that supplies data
                        // and visibility, and to the origin axis whose display name labels the
                        // header.
                        int axisIndex = AlnoTo.Channel.Positions.CalGlobalAxisIndex(colIndex, ChannelIndex);
                        int axisOriginIndex = AlnoTo.Channel.Positions.CalGlobalAxisOriginIndex(colIndex, ChannelIndex);
                        // 'xx' remains the name when no origin axis is found for this view column.
                        string axNameWt = "xx";
                        if (axisOriginIndex > -1)
                        {
                            // On lathe channels the second display name is used when it is set.
                            // Otherwise, and on every other channel type, the first display name
                            // is used.
                            if (Params.Channel[ChannelIndex].Type == Params.FormTypeEnum.Lathe &&
                                Params.Axis[axisOriginIndex].DispName2 != null &&
                                Params.Axis[axisOriginIndex].DispName2.Length > 0
                                )
                            {
                                axNameWt = Params.Axis[axisOriginIndex].DispName2;
                            }
                            else
                            {
                                axNameWt = Params.Axis[axisOriginIndex].DispName1;
                            }
                        }
                        string tmpStr = "";
                        if (axisIndex > -1)
                        {
                            // Hat XkAxisInfo::IS_CONNECTED
                            visible = bShowAllAxis || (!COffsetInterface.DualposAxisNrList.Contains(axisIndex + 1) && Axes.AxData[axisIndex].Visible);
                            // Diameter axes get the Ø prefix, matching the doubled values
                            // DataReFresh shows for them.
                            if (Axes.AxData[axisIndex].Diam)
                            {
                                tmpStr = "Ø";
                            }
                            tmpStr += axNameWt + " " + COffset_Language.offset;
                        }
                        else
                        {
                            // Without a global axis the header shows only the offset word, and
                            // visibility stays at the true set above.
                            tmpStr = COffset_Language.offset;
                        }
                        // Differences are compared only on status changes. Once one column
                        // differs, later columns are not compared, because one invalidation covers
                        // them all.
                        if (!dataRefresh)
                        {
                            dataRefresh = dataListViewTable.Columns[colNr].Visible != visible;
                            if (!dataRefresh)
                            {
                                dataRefresh = dataListViewTable.Columns[colNr].Text != tmpStr;
                            }
                        }
                        dataListViewTable.Columns[colNr].Text = tmpStr;
                        dataListViewTable.Columns[colNr].Visible = visible;
                    }
                }
            }
            // One invalidation after the loop repaints every changed column together instead of
            // once per column.
            if (dataRefresh)
            {
                dataListViewTable.InvalidateColumn();
            }
            base.SetAxisProperties(statuschange);
        }
        /// <summary>
        /// Saves the widths of all columns from PlusCol onward into ColumnWidthArr for this
        /// channel, as 'w;w;...;'. If every value column is at defWidth and the last column at
        /// twice defWidth, an empty string is stored instead, meaning keep the defaults. Example:
        /// widths 70, 90, 140 store '70;90;140;', while 70, 70, 140 store ''. An exception while
        /// building the string is caught, so the base method still runs.
        /// </summary>
        protected override void ColWidthsSet()
        {
            try
            {
                bool columnModified = false;
                string widthStr = "";
                for (int colIndex = PlusCol; colIndex < dataListViewTable.Columns.Count; colIndex++)
                {
                    if (colIndex != dataListViewTable.Columns.Count - 1)
                    {
                        if (dataListViewTable.Columns[colIndex].Width != defWidth)
                        {
                            columnModified = true;
                        }
                    }
                    else
                    {
                        if (dataListViewTable.Columns[colIndex].Width != defWidth * 2)
                        {
                            columnModified = true;
                        }
                        
                    }
                    // Every width is appended whether it changed or not, so positions in the
                    // string match column positions for ColWidthsGet.
                    widthStr += dataListViewTable.Columns[colIndex].Width + ";";
                }
                // No width differs from its default, so nothing is kept for this channel and
                // ColWidthsGet will leave default widths alone.
                if (!columnModified)
                {
                    widthStr = "";
                }
                // Writing into the shared static entry means other instances on the same channel
                // pick these widths up in their next ColWidthsGet.
                if (ColumnWidthArr[ChannelIndex] == null ||
                    ColumnWidthArr[ChannelIndex].Length!=widthStr.Length||
                    ColumnWidthArr[ChannelIndex]!=widthStr)
                {
                    ColumnWidthArr[ChannelIndex] = widthStr;
                }
            }
            catch(Exception ex)
            {
            }
            base.ColWidthsSet();
        }
        /// <summary>
        /// Applies stored widths from ColumnWidthArr to the current columns. Axis columns take
        /// entries by position from the start. The last four columns (three rotations and the
        /// comment) take the last four entries, so their widths survive a change in the number of
        /// axes. When nothing is stored for the channel, the method returns before the base call.
        /// </summary>
        protected override void ColWidthsGet()
        {
            try
            {
                if (ColumnWidthArr[ChannelIndex] == null)
                {
                    return;
                }
                // A stored string ends with ';', so Split leaves a trailing empty part, and n
                // removes it from the array length. Example: '70;90;140;' splits into four parts
                // and gives a three-element array.
                string[] tmpWarr = ColumnWidthArr[ChannelIndex].Split(';');
                int n = 0;
                if (ColumnWidthArr[ChannelIndex].Length > 0 && ColumnWidthArr[ChannelIndex][ColumnWidthArr[ChannelIndex].Length - 1] == ';')
                {
                    n = 1;
                }
                // For an empty stored string, Split gives one empty part and n stays 0. wArr then
                // holds a single 0, and no column is changed.
                int[] wArr = new int[tmpWarr.Length - n];
                for (int i = 0; i < tmpWarr.Length; i++)
                {
                    // Empty parts stay 0, which the width test below treats as no stored width.
                    if (tmpWarr[i].Length > 0)
                    {
                        // A part that is not an integer throws here. The catch below then ends the
                        // method before any width has been applied.
                        wArr[i] = Convert.ToInt32(tmpWarr[i]);
                    }
                }
                bool columnModified = false;
                int idx = 0;
                for (int colIndex = PlusCol; colIndex < dataListViewTable.Columns.Count; colIndex++)
                {
                    idx = colIndex - PlusCol;
                    // The last four columns count back from the end of the stored list. Example: 7
                    // stored widths, now 9 columns with PlusCol 1. Column 5 takes index 7 - (9 -
                    // 5) = 3 and column 8 takes 6, while columns 1 to 4 take 0 to 3 by position.
                    if (colIndex >= dataListViewTable.Columns.Count - 4)
                    {
                        idx = wArr.Length - (dataListViewTable.Columns.Count - colIndex);
                    }
                    // Negative or too large indices and zero widths leave the column as it is.
                    // Only a real difference sets the modified flag.
                    if (idx < wArr.Length && idx > -1 && wArr[idx] > 0 && dataListViewTable.Columns[colIndex].Width != wArr[idx])
                    {
                        columnModified = true;
                        dataListViewTable.Columns[colIndex].Width = wArr[idx];
                        // In comment-front mode, column 0 copies the comment column's width, so
                        // both views of the comment keep the same size.
                        if (miCommFront.Enabled && colIndex == dataListViewTable.Columns.Count - 1)
                        {
                            dataListViewTable.Columns[0].Width = dataListViewTable.Columns[colIndex].Width;
                        }
                    }
                }
                // Columns are invalidated once, and only if some width actually changed.
                if (columnModified)
                {
                    dataListViewTable.InvalidateColumn();
                }
            }
            catch(Exception ex)
            {
            }
            base.ColWidthsGet();
        }
        /// <summary>
        /// For a Setup user, passes the stored value of the current cell times multi/2 to
        /// ValueHalfing. The row is mapped to an offset index as in the validating handler. Shift
        /// rows read the axis position data, and diameter axes use factor 2, so their stored value
        /// is passed unchanged. Comment cells, axes without a global index and rotations of the
        /// shift rows do nothing.
        /// </summary>
        protected override void miofftblDim_Command()
        {
            if (CUser.GetPermissions(this, CUser.Type.Setup) == false)
            {
                return;
            }
            int colIndex = dataListViewTable.CurrentColIndex;
            // Column 0 in comment-front mode stands for the comment column, so it gets the last
            // physical index and fails the test below.
            if (miCommFront.Enabled && colIndex == 0)
            {
                colIndex = dataListViewTable.Columns.Count - 1;
            }
            // Only non-comment columns are shifted by PlusCol. The comment column keeps its
            // physical index, which is not below Count - 1, so nothing happens for it.
            if (colIndex < dataListViewTable.Columns.Count - 1)
            {
                colIndex -= PlusCol;
            }
            if (colIndex < dataListViewTable.Columns.Count - 1)
            {
                try
                {
                    // NaN marks that no source value was read, so ValueHalfing is called only
                    // after a successful read.
                    double divider = Double.NaN;
                    double multi = 1.0f;
                    // Row 0 (common) maps to -1, row 1 (handwheel) to -4, row 2 (G52) stays -2,
                    // and row 3 (G92) becomes -3. Rows from 4 on give 0 for G54 upward.
                    int sheetIndex = dataListViewTable.CurrentRowIndex - 4;
                    if (dataListViewTable.CurrentRowIndex - 4 == -4)
                    {
                        sheetIndex = -1;
                    }
                    else if (dataListViewTable.CurrentRowIndex - 4 == -3)
                    {
                        sheetIndex = -4;
                    }
                    else if (dataListViewTable.CurrentRowIndex - 4 == -1)
                    {
                        sheetIndex = -3;
                    }
                    int viewAxisInd = colIndex;
                    int viewaxisCount = CViewAxisList.GetViewAxisListCount(ChannelIndex);
                    if (viewAxisInd < viewaxisCount)
                    {
                        int axisIndex = AlnoTo.Channel.Positions.CalGlobalAxisIndex(viewAxisInd, ChannelIndex);
                        if (axisIndex < 0)
                        {
                            return;
                        }
                        // Diameter axes use factor 2, so the full stored value reaches
                        // ValueHalfing. The three shift rows reset the factor to 1, so their value
                        // is always halved.
                        if (axisIndex > -1 && Axes.AxData[axisIndex].Diam)
                        {
                            multi = 2.0f;
                        }
                        if (sheetIndex == -3)
                        {
                            divider = AlnoTo.Channel.Positions.AxPosAllData[axisIndex].NullSet;
                            multi = 1.0f;
                        }
                        else if (sheetIndex == -2)
                        {
                            divider = AlnoTo.Channel.Positions.AxPosAllData[axisIndex].NullShift;
                            multi = 1.0f;
                        }
                        else if (sheetIndex == -4)
                        {
                            divider = AlnoTo.Channel.Positions.AxPosAllData[axisIndex].NullHndl;
                            multi = 1.0f;
                        }
                        else
                        {
                            // Example: a G54 value of 12.0 on a diameter axis passes 12.0 * (2 /
                            // 2) = 12.0. On a normal axis it passes 6.0.
                            divider = COffsetInterface.WorkOffset.Offset[sheetIndex, axisIndex];
                        }
                    }
                    else
                    {
                        // The G52, G92 and handwheel rows (indices -2 to -4) have no rotation, so
                        // the method returns. The common row at -1 still reads its rotation.
                        if (sheetIndex < -1)
                        {
                            return;
                        }
                        // The rotation plane is the logical column minus the axis count: 0 for
                        // G17, 1 for G18, 2 for G19.
                        divider = COffsetInterface.WorkOffset.Rotate[ChannelIndex, sheetIndex, viewAxisInd - viewaxisCount];
                    }
                    if (!Double.IsNaN(divider))
                    {
                        dataListViewTable.ValueHalfing(divider * (multi / 2.0f));
                    }
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Applies one edited cell to the offset data. After access and permission checks, it maps
        /// the physical column to a logical one and the row to an offset index. It then branches:
        /// the comment column stores text, axis columns convert and write an offset or shift value,
        /// and rotation columns write a plane rotation. Each branch records an undo entry when the
        /// value changed and posts a message naming the offset group.
        /// </summary>
        private void dataListViewTable_ValidatingData(object sender, string value, int id, int row, int col, System.ComponentModel.CancelEventArgs ce)
        {
            string plusComment = "";
            // When called without event args, or with id below -1, ' (/2)' is appended to the undo
            // and message texts. A fresh CancelEventArgs keeps the later ce.Cancel assignment from
            // hitting null.
            if (ce == null || id < -1)
            {
                plusComment = " (/2)";
                if (ce == null)
                {
                    ce = new System.ComponentModel.CancelEventArgs();
                }
            }
            // While the work offset table is write-protected, a message is shown and nothing is
            // written.
            if (AlnoTo.Common.State.NCAccessProtect[(int)(AlnoTo.Channel.State._access.WriteWorkOffsetsTableProtect)] == true)
            {
                TelmeDor.VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc02_WOFFS);
                return;
            }
            if (CUser.GetPermissions(this, CUser.Type.Setup) == false)
            {
                // Cancelling tells the grid to reject the typed value.
                ce.Cancel = true;
                return;
            }
            // Column 0 in comment-front mode stands for the comment column. Other non-comment
            // columns become logical indices by subtracting PlusCol.
            if (miCommFront.Enabled && col == 0)
            {
                col = dataListViewTable.Columns.Count - 1;
            }
            else if (col != dataListViewTable.Columns.Count - 1)
            {
                col -= PlusCol;
            }

            // Subtracting 4 gives the offset index for G54 and later rows. The first four rows are
            // remapped: -4 becomes -1 (common), -3 becomes -4 (handwheel), -2 stays (G52), and -1
            // becomes -3 (G92). row keeps the unmapped value.
            row -= 4;
            int sheetIndex = row;
            if (row == -4)
            {
                sheetIndex = -1;
            }
            if (row == -3)
            {
                sheetIndex = -4;
            }
            if (row == -1)
            {
                sheetIndex = -3;
            }

            int startNCLine = 6;
            COffset.WoffUndoVal undo = new COffset.WoffUndoVal();
            // The last logical column is the comment column.
            if (col == ((TelmeDor.DataListView)sender).Columns.Count - 1)
            {
                // The G52, G92 and handwheel rows carry no editable comment, so an edit there is
                // dropped without message.
                if (sheetIndex < -1)
                {
                    if (sheetIndex == -2 || sheetIndex == -3 || sheetIndex == -4)
                    {
                        return;
                    }
                    sheetIndex = -1;
                }
                // The old and new texts are read around the write, so the undo entry can restore
                // the previous comment.
                undo.OldCommentValue = COffsetInterface.WorkOffset.Comment[ChannelIndex, sheetIndex];
                COffsetInterface.WorkOffset.Comment[ChannelIndex, sheetIndex] = value;
                undo.NewCommentValue = COffsetInterface.WorkOffset.Comment[ChannelIndex, sheetIndex];
                undo.ChannelIndex = ChannelIndex;

                undo.Comment = System.DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_WoffEdit + plusComment;
                undo.OffsetNumber = row;
                undo.Type = COffset.UndoType.WoffComment;
                // Unchanged text creates no undo entry, but the message below is still posted.
                if (undo.OldCommentValue != undo.NewCommentValue)
                {
                    COffset.WoffToUndoList(undo);
                }
                // The label names the group: G92, G52, handwheel or common for the negative
                // indices, G54–G59 for 0–5, G54.1 Pnn for 6 up to nrSubWork + 5, and G54.2 Pnn
                // above that. Example: index 7 gives 'G54.1 P02 ', and index nrSubWork + 6 gives
                // 'G54.2 P01 '.
                string dispStr66 = "G";
                if (sheetIndex < 6)
                {
                    if (sheetIndex < 0)
                    {
                        if (sheetIndex == -3)
                        {
                            dispStr66 = "G92 ";
                        }
                        else if (sheetIndex == -2)
                        {
                            dispStr66 = "G52 ";
                        }
                        else if (sheetIndex == -4)
                        {
                            dispStr66 = COffset_Language.Offset_handwheel + " " + COffset_Language.offset + " ";
                        }
                        else
                        {
                            dispStr66 = COffset_Language.Offset_common + " " + COffset_Language.offset + " ";
                        }
                    }
                    else
                    {
                        // Index 0 gives 'G54 ' and index 5 gives 'G59 '. These numbers already
                        // have two digits, so the padding changes nothing here.
                        dispStr66 += (sheetIndex + 54).ToString().PadLeft(2, '0') + " ";
                    }
                }
                else
                {
                    if (sheetIndex > nrSubWork + 5)
                    {
                        dispStr66 += "54.2 P" + (sheetIndex - nrSubWork - 5).ToString().PadLeft(2, '0') + " ";
                    }
                    else
                    {
                        dispStr66 += "54.1 P" + (sheetIndex - 5).ToString().PadLeft(2, '0') + " ";
                    }
                }
                // The message shows the old and new comment side by side after the group label.
                dispStr66 += COffset_Language.Comment + " =" + undo.OldCommentValue + " -> " + undo.NewCommentValue;
                // The message carries the 1-based channel number.
                CMessages.SetMsgFromCSharp(0, 9, 121, startNCLine, 1 + ChannelIndex, 0, 0.0F, dispStr66);
            }
            else
            {
                // An empty entry leaves the stored value as it is, with no undo entry or message.
                if (value == "")
                {
                    return;
                }
                // Both ',' and '.' become the current culture's decimal separator, so either is
                // accepted. For example, '1,5' and '1.5' both parse as 1.5.
                value = value.Replace(',', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                value = value.Replace('.', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                double doubleValue = 0f;
                double doubleValueNew = 0f;
                double doubleValueNewShow = 0f;
                double multi = 1;
                bool additionalValue = false;
                try
                {
                    // A leading 'I' or 'i' marks an incremental entry: the rest is parsed and
                    // added to the current value. 'I0.5' adds 0.5, while a lone 'I' fails to parse
                    // and ends in the invalid-value dialog below.
                    if (value.ToUpper()[0] == 'I')
                    {
                        additionalValue = true;
                        doubleValue = Convert.ToDouble(value.Remove(0, 1), NumberFormatInfo.CurrentInfo);
                    }
                    else
                    {
                        doubleValue = Convert.ToDouble(value, NumberFormatInfo.CurrentInfo);
                    }
                    int viewAxisInd = col;
                    int viewaxisCount = CViewAxisList.GetViewAxisListCount(ChannelIndex);
                    // Logical columns below the axis count are axes; the rest are rotation planes.
                    if (viewAxisInd < viewaxisCount)
                    {
                        int axisIndex = AlnoTo.Channel.Positions.CalGlobalAxisIndex(viewAxisInd, ChannelIndex);
                        // On diameter axes the entry is taken as a diameter and halved before
                        // storing. Entering 20 stores 10.
                        if (axisIndex > -1 && Axes.AxData[axisIndex].Diam)
                        {
                            multi = 2.0f;
                        }
                        // The axis name for the message is chosen the same way as the column
                        // header.
                        int axisOriginIndex = AlnoTo.Channel.Positions.CalGlobalAxisOriginIndex(viewAxisInd, ChannelIndex);
                        string axNameWt = "xx";
                        if (axisOriginIndex > -1)
                        {
                            if (Params.Channel[ChannelIndex].Type == Params.FormTypeEnum.Lathe &&
                                Params.Axis[axisOriginIndex].DispName2 != null &&
                                Params.Axis[axisOriginIndex].DispName2.Length > 0
                                )
                            {
                                axNameWt = Params.Axis[axisOriginIndex].DispName2;
                            }
                            else
                            {
                                axNameWt = Params.Axis[axisOriginIndex].DispName1;
                            }
                        }
                        // The old value for shift rows comes from the axis position data divided
                        // by the factor. For the common row and work offsets it is the stored
                        // table value.
                        if (sheetIndex == -3)
                        {
                            undo.OldOffsetValue = AlnoTo.Channel.Positions.AxPosAllData[axisIndex].NullSet / multi;
                        }
                        else if (sheetIndex == -2)
                        {
                            undo.OldOffsetValue = AlnoTo.Channel.Positions.AxPosAllData[axisIndex].NullShift / multi;
                        }
                        else if (sheetIndex == -4)
                        {
                            undo.OldOffsetValue = AlnoTo.Channel.Positions.AxPosAllData[axisIndex].NullHndl / multi;
                        }
                        else
                        {
                            undo.OldOffsetValue = COffsetInterface.WorkOffset.Offset[sheetIndex, axisIndex];
                        }
                        // act turns a shift index into the selector used by SetWorkShiftSet and
                        // GetWorkShiftSet: -2 (G52) gives 0, -3 (G92) gives 1, and -4 (handwheel)
                        // gives 2. Other rows do not use it.
                        int act = -2 - sheetIndex;
                        // InchDetCalculatorOut converts the halved entry. Its last argument is
                        // true for linear axes and for the no-axis case, and false for rotary
                        // axes.
                        if (axisIndex > -1)
                        {
                            doubleValueNew = AlnoTo.Channel.Positions.InchDetCalculatorOut(doubleValue / multi, ChannelIndex, !Axes.AxData[axisIndex].Rotary);
                        }
                        else
                        {
                            doubleValueNew = AlnoTo.Channel.Positions.InchDetCalculatorOut(doubleValue / multi, ChannelIndex, true);
                        }
                        // Incremental G52 and handwheel entries add the old value, so the set call
                        // gets an absolute value, while G92 gets the increment as is. Work offsets
                        // simply add to the stored value. Example: G52 at 5 with 'I2' passes 7;
                        // G92 at 5 with 'I2' passes 2.
                        if (additionalValue)
                        {
                            if (sheetIndex == -2 || sheetIndex == -3 || sheetIndex == -4)
                            {
                                if (sheetIndex != -3)
                                {
                                    doubleValueNew += undo.OldOffsetValue;
                                }
                                ActiveToolComp.SetWorkShiftSet((sbyte)act, axisIndex, doubleValueNew); // im Kv
                            }
                            else
                            {
                                COffsetInterface.WorkOffset.Offset[sheetIndex, axisIndex] += doubleValueNew; //(axisIndex) (MM) (Startnull)
                            }
                        }
                        else
                        {
                            // Absolute G92 entries pass the difference from the old value, while
                            // G52 and handwheel entries pass the value itself. Work offsets are
                            // overwritten. Example: G92 at 5 entered as 8 passes 3; G52 at 5
                            // entered as 8 passes 8.
                            if (sheetIndex == -2 || sheetIndex == -3 || sheetIndex == -4)
                            {
                                if (sheetIndex == -3)
                                {
                                    doubleValueNew -= undo.OldOffsetValue;
                                }
                                ActiveToolComp.SetWorkShiftSet((sbyte)act, axisIndex, doubleValueNew); // im Kv
                            }
                            else
                            {
                                COffsetInterface.WorkOffset.Offset[sheetIndex, axisIndex] = doubleValueNew; //(axisIndex) (MM) (Startnull)
                            }
                        }
                        // The new shift value is read back with the same selector. If the read
                        // does not return 1, the method stops without an undo entry or message.
                        if (sheetIndex == -3)
                        {
                            if (ActiveToolComp.GetWorkShiftSet((sbyte)1, axisIndex, ref doubleValueNewShow) != 1)
                            {
                                return;
                            }
                            undo.NewOffsetValue = doubleValueNewShow;
                        }
                        else if (sheetIndex == -2)
                        {
                            if (ActiveToolComp.GetWorkShiftSet((sbyte)0, axisIndex, ref doubleValueNewShow) != 1)
                            {
                                return;
                            }
                            undo.NewOffsetValue = doubleValueNewShow;
                        }
                        else if (sheetIndex == -4)
                        {
                            if (ActiveToolComp.GetWorkShiftSet((sbyte)2, axisIndex, ref doubleValueNewShow) != 1)
                            {
                                return;
                            }
                            undo.NewOffsetValue = doubleValueNewShow;
                        }
                        else
                        {
                            // Work offsets are read back from the table, so the undo entry holds
                            // the value actually stored.
                            undo.NewOffsetValue = COffsetInterface.WorkOffset.Offset[sheetIndex, axisIndex];
                        }

                        undo.ChannelIndex = ChannelIndex;
                        undo.Comment = System.DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_WoffEdit + plusComment;
                        // Here the undo entry stores the mapped offset index, and LocalAxisNumber
                        // stores the view column.
                        undo.OffsetNumber = sheetIndex;
                        undo.LocalAxisNumber = viewAxisInd;
                        undo.Type = COffset.UndoType.Woffoffset;
                        // An entry that leaves the value unchanged creates no undo entry.
                        if (undo.OldOffsetValue != undo.NewOffsetValue)
                        {
                            COffset.WoffToUndoList(undo);
                        }
                        // Same group label rules as in the comment branch.
                        string dispStr6 = "G";
                        if (sheetIndex < 6)
                        {
                            if (sheetIndex < 0)
                            {
                                if (sheetIndex == -3)
                                {
                                    dispStr6 = "G92 ";
                                }
                                else if (sheetIndex == -2)
                                {
                                    dispStr6 = "G52 ";
                                }
                                else if (sheetIndex == -4)
                                {
                                    dispStr6 = COffset_Language.Offset_handwheel + " " + COffset_Language.offset + " ";
                                }
                                else
                                {
                                    dispStr6 = COffset_Language.Offset_common + " " + COffset_Language.offset + " ";
                                }
                            }
                            else
                            {
                                dispStr6 += (sheetIndex + 54).ToString().PadLeft(2, '0') + " ";
                            }
                        }
                        else
                        {
                            if (sheetIndex > nrSubWork + 5)
                            {
                                dispStr6 += "54.2 P" + (sheetIndex - nrSubWork - 5).ToString().PadLeft(2, '0') + " ";
                            }
                            else
                            {
                                dispStr6 += "54.1 P" + (sheetIndex - 5).ToString().PadLeft(2, '0') + " ";
                            }
                        }
                        // When the global axis differs from the origin axis, its own display name
                        // is added in parentheses after the origin name.
                        if (axisIndex != axisOriginIndex && axisIndex > -1)
                        {
                            if (Params.Channel[ChannelIndex].Type == Params.FormTypeEnum.Lathe &&
                                Params.Axis[axisIndex].DispName2 != null &&
                                Params.Axis[axisIndex].DispName2.Length > 0
                                )
                            {
                                axNameWt += " (" + Params.Axis[axisIndex].DispName2 + ")";
                            }
                            else
                            {
                                axNameWt += " (" + Params.Axis[axisIndex].DispName1 + ")";
                            }
                        }
                        // Values are printed with ',' replaced by '.'. An incremental entry
                        // appends the typed text, for example '... =5 -> 7 (I2)'.
                        dispStr6 += axNameWt + " =" + undo.OldOffsetValue.ToString().Replace(",", ".") + " -> " + undo.NewOffsetValue.ToString().Replace(",", ".") + plusComment;
                        if (additionalValue)
                        {
                            dispStr6 += " (" + value.Replace(",", ".") + ")";
                        }
                        CMessages.SetMsgFromCSharp(0, 9, 121, startNCLine, 1 + ChannelIndex, 0, 0.0F, dispStr6);
                    }
                    else
                    {
                        // Rotations are stored only for G54 and later rows. The common row and the
                        // shift rows, all negative indices, return without change.
                        if (sheetIndex < 0)
                        {
                            return;
                        }

                        // Rotations are written as entered, with no diameter factor and no inch
                        // conversion.
                        undo.OldOffsetValue = COffsetInterface.WorkOffset.Rotate[ChannelIndex, sheetIndex, viewAxisInd - viewaxisCount];
                        if (additionalValue)
                        {
                            COffsetInterface.WorkOffset.Rotate[ChannelIndex, sheetIndex, viewAxisInd - viewaxisCount] += doubleValue;
                        }
                        else
                        {
                            COffsetInterface.WorkOffset.Rotate[ChannelIndex, sheetIndex, viewAxisInd - viewaxisCount] = doubleValue;
                        }
                        undo.NewOffsetValue = COffsetInterface.WorkOffset.Rotate[ChannelIndex, sheetIndex, viewAxisInd - viewaxisCount];
                        undo.ChannelIndex = ChannelIndex;
                        undo.Comment = System.DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_WoffEdit + plusComment;
                        undo.LocalAxisNumber = viewAxisInd;
                        undo.PlaneNumber = viewAxisInd - viewaxisCount;
                        undo.OffsetNumber = sheetIndex;
                        undo.Type = COffset.UndoType.WoffRotate;
                        if (undo.OldOffsetValue != undo.NewOffsetValue)
                        {
                            COffset.WoffToUndoList(undo);
                        }
                        // The group label is built as above, then the plane follows as G17, G18 or
                        // G19 from the rotation column.
                        string dispStr13 = "G";
                        if (sheetIndex < 6)
                        {
                            if (sheetIndex < 0)
                            {
                                dispStr13 = COffset_Language.Offset_common + " " + COffset_Language.offset + " ";
                            }
                            else
                            {
                                dispStr13 += (sheetIndex + 54).ToString().PadLeft(2, '0') + " ";
                            }
                        }
                        else
                        {
                            if (sheetIndex > nrSubWork + 5)
                            {
                                dispStr13 += "54.2 P" + (sheetIndex - nrSubWork - 5).ToString().PadLeft(2, '0') + " ";
                            }
                            else
                            {
                                dispStr13 += "54.1 P" + (sheetIndex - 5).ToString().PadLeft(2, '0') + " ";
                            }
                        }
                        // The first rotation column after the axes gives G17, the next G18, the
                        // last G19.
                        dispStr13 += "G" + (viewAxisInd - viewaxisCount + 17).ToString().PadLeft(2, '0') + " =" +
                            undo.OldOffsetValue.ToString().Replace(",", ".") + " -> " + undo.NewOffsetValue.ToString().Replace(",", ".") + plusComment;
                        CMessages.SetMsgFromCSharp(0, 9, 131, startNCLine, 1 + ChannelIndex, 0, 0.0F, dispStr13);
                    }
                }
                catch (Exception ex)
                {
                    // Parse and index failures land here. The error is logged with the raw row,
                    // the logical column and the entry, and the user sees an invalid-value dialog.
                    string stackult = TelmeDor.Config.GetMemoryException(ex);
                    CMessages.SetMsgFromCSharp(0, 9, 902, 11, 0, 0, 0.0f, "Offs6: " + row + "/" + col + " (" + value + ") " + stackult);
                    TelmeDor.VELRETORMessageBox.Show(this, COffset_Language.Invalid_Value + " (" + value + ")\r\n" + stackult);
                }
            }
        }
        /// <summary>
        /// Rebuilds all columns for the current channel while keeping the existing rows and their
        /// labels. The column layout matches SetControlProperties. Afterwards, stored widths are
        /// reapplied, missing rows are appended (only new G54.2 rows get a label here), and every
        /// row is padded with empty cells up to the new column count. Runs when the channel changes
        /// and when the show-all menu item toggles.
        /// </summary>
        private void SetControlColumn()
        {
            // Every column is recreated, so header text and visibility are recomputed with the
            // current bShowAllAxis.
            dataListViewTable.Columns.Clear();
            int viewaxisCount = CViewAxisList.GetViewAxisListCount(ChannelIndex);
            bool visible = true;
            int colIndex = 0;
            // Same column walk as SetAxisProperties, but starting at physical column 0 so the
            // leading column is created too.
            for (int dataColIndex = (viewaxisCount + 3) + 1 + PlusCol, colNr = 0;
                colNr < dataColIndex; colNr++)
            {
                if ((miCommFront.Enabled && colNr == 0) || colNr == dataColIndex - 1)
                {
                    colIndex = dataColIndex - 1;
                }
                else
                {
                    colIndex = colNr - PlusCol;
                }
                // Each column starts as a right-aligned combo-box cell at default width with four
                // combo entries. The comment column below keeps a single entry.
                dataListViewTable.Columns.Add(new TelmeDor.DataListView.DataColumnItem());
                dataListViewTable.Columns[colNr].CellType = TelmeDor.CellType.ComboBox;
                dataListViewTable.Columns[colNr].TextAlign = TelmeDor.TextAlignH.Right;
                dataListViewTable.Columns[colNr].Width = defWidth;
                dataListViewTable.Columns[colNr].ComboList.Add("False");
                dataListViewTable.Columns[colNr].ComboList.Add("True");
                dataListViewTable.Columns[colNr].ComboList.Add("True");
                dataListViewTable.Columns[colNr].ComboList.Add("True");
                if (colIndex == dataColIndex - 1)
                {
                    dataListViewTable.Columns[colNr].Text = COffset_Language.Comment;
                    dataListViewTable.Columns[colNr].ComboList.Clear();
                    dataListViewTable.Columns[colNr].ComboList.Add("True");
                    // The comment column starts at twice defWidth minus 20.
                    dataListViewTable.Columns[colNr].Width = defWidth * 2 - 20;
                    // In comment-front mode, column 0 is shown only when VisibleCommentFront is
                    // set, and the last column only when it is not, so exactly one comment column
                    // is visible. Without comment-front mode the last column is always shown.
                    if (miCommFront.Enabled && colNr == 0)
                    {
                        dataListViewTable.Columns[colNr].Visible = VisibleCommentFront;
                    }
                    else
                    {
                        dataListViewTable.Columns[colNr].Visible = !(miCommFront.Enabled && VisibleCommentFront);
                    }
                }
                else if (colIndex < viewaxisCount)
                {
                    visible = true;
                    int axisIndex = AlnoTo.Channel.Positions.CalGlobalAxisIndex(colIndex, ChannelIndex);
                    int axisOriginIndex = AlnoTo.Channel.Positions.CalGlobalAxisOriginIndex(colIndex, ChannelIndex);
                    string axNameWt = "xx";
                    if (axisOriginIndex > -1)
                    {
                        if (Params.Channel[ChannelIndex].Type == Params.FormTypeEnum.Lathe &&
                            Params.Axis[axisOriginIndex].DispName2 != null &&
                            Params.Axis[axisOriginIndex].DispName2.Length > 0
                            )
                        {
                            axNameWt = Params.Axis[axisOriginIndex].DispName2;
                        }
                        else
                        {
                            axNameWt = Params.Axis[axisOriginIndex].DispName1;
                        }
                    }
                    string tmpStr = "";
                    if (axisIndex > -1)
                    {
                        // Hat XkAxisInfo::IS_CONNECTED
                        visible = bShowAllAxis || (!COffsetInterface.DualposAxisNrList.Contains(axisIndex + 1) && Axes.AxData[axisIndex].Visible);
                        if (Axes.AxData[axisIndex].Diam)
                        {
                            tmpStr = "Ø";
                        }
                        tmpStr += axNameWt + " " + COffset_Language.offset;
                    }
                    else
                    {
                        tmpStr = COffset_Language.offset;
                    }
                    dataListViewTable.Columns[colNr].Text = tmpStr;
                    dataListViewTable.Columns[colNr].Visible = visible;
                }
                else
                {
                    // Rotation columns are labelled G17 to G19 and hidden on lathe channels.
                    dataListViewTable.Columns[colNr].Text = "G" + (17 + (colIndex - viewaxisCount)) + " " + COffset_Language.rotate;
                    dataListViewTable.Columns[colNr].Visible = (Params.Channel[ChannelIndex].Type != Params.FormTypeEnum.Lathe);
                }
            }
            // Stored widths override the defaults just assigned.
            ColWidthsGet();
            // Text naming the groups a delete-all covers. G54.2 is added only when the channel has
            // dynamic work offsets.
            DeleteArrayText = "\r\nG54-G59 G54.1 ";
            int rowCol = 0;
            int n = 0;
            // n adds the eight G54.2 rows when dynamic work offsets are on for this channel.
            if (COffsetInterface.EnabledDynamicWorkOffset[ChannelIndex] == true)
            {
                n = 8;
                DeleteArrayText += " G54.2";
            }

            // Total rows: nrSubWork + 10 + n, i.e. four special rows, six G54–G59 rows, the G54.1
            // rows and the G54.2 rows. Example: nrSubWork 48 without G54.2 gives 58 rows.
            while (rowCol < nrSubWork + 6 + 2 + 1 + 1 + n)
            {
                // A row is added only when the list is exactly as long as the current position, so
                // existing rows are reused with their labels and cells.
                if (dataListViewTable.Items.Count == rowCol)
                {
                    dataListViewTable.Items.Add(new TelmeDor.DataListViewItem());
                    // Rows above nrSubWork + 9 are G54.2 rows, numbered from P1.
                    if (rowCol > nrSubWork + basisNr)
                    {
                        dataListViewTable.Items[rowCol].Text = "G54.2 P" + ((rowCol - nrSubWork - basisNr)).ToString();
                    }
                }
                // The border under the G92 row separates the four special rows from G54 and later
                // rows.
                if (rowCol == 3)
                {
                    dataListViewTable.Items[rowCol].DrawRowBorder = true;
                }
                for (int colCol = 0; colCol < dataListViewTable.Columns.Count; colCol++)
                {
                    // Missing cells are appended up to the column count, so cell access by column
                    // index in DataReFresh stays in range.
                    if (dataListViewTable.Items[rowCol].SubItems.Count < colCol + 1)
                    {
                        dataListViewTable.Items[rowCol].SubItems.Add("");
                    }
                }
                ++rowCol;
            }
            dataListViewTable.InvalidateScrollbar(false);
            dataListViewTable.InvalidateColumn();
        }
        /// <summary>
        /// Copies the menu check state and rebuilds the columns, which recomputes every axis
        /// column's visibility.
        /// </summary>
        private void  miSubWOffOperatorMenu_Command()
        {
            bShowAllAxis = misubofftbl1.Checked;
            SetControlColumn();
        }
        /// <summary>
        /// Opens the copy dialog with the current group preselected. After confirmation it copies
        /// or swaps two groups through CopyGroup. Group numbers here are 1-based offsets: 1 is G54,
        /// so the table row of number k is k + 3.
        /// </summary>
        protected override void miofftblcpygrp_Command()
        {
            CopyForm copyForm = new CopyForm();
            // Rows from 4 on give CurrentRowIndex + 1 - 4: row 4 (G54) gives 1, and row 10 (G54.1
            // P1) gives 7. The four special rows give 1 to 4 unchanged.
            int indexFrom = dataListViewTable.CurrentRowIndex + 1;
            if (indexFrom >= 5)
            {
                indexFrom -= 4;
            }
            copyForm.ChannelIndex = base.ChannelIndex;
            copyForm.ComboWork = true;
            copyForm.CopyIndexFrom = indexFrom;
            copyForm.ParentPanel = this;
            // Centres the dialog over this panel, using the top-level control's position plus the
            // panel's own offset.
            copyForm.Location = new System.Drawing.Point(this.TopLevelControl.Left + this.Left + (this.Width - copyForm.Width) / 2,
                             this.TopLevelControl.Top + this.Top + (this.Height - copyForm.Height) / 2);

            if (copyForm.ShowDialog() == DialogResult.OK)
            {
                int indFrom = copyForm.CopyIndexFrom;
                int indTo = copyForm.CopyIndexTo;
                // number + 4 - 1 is the table row of the group, so the confirmation prompt shows
                // that row's label.
                string nameFrom = "'" + dataListViewTable.Items[indFrom + 4 - 1].Text + "'";
                string nameTo = "'" + dataListViewTable.Items[indTo + 4 - 1].Text + "'";
                bool bReplace = copyForm.CopyReplaceData;
                VELRETORDialogResult res = VELRETORDialogResult.Cancel;
                // Replace asks to swap the two groups; copy asks to overwrite the target.
                if (bReplace)
                {
                    res = VELRETORMessageBox.Show(this, COffset_Language.ReallyChange + "\n" + nameFrom + " <-> " + nameTo, COffset_Language.Replace, VELRETORMessageBoxButtons.YesNo);
                }
                else
                {
                    res = VELRETORMessageBox.Show(this, COffset_Language.ReallyCopy + "\n" + nameFrom + " -> " + nameTo + "\n" + string.Format(COffset_Language.ReallyRewrite, nameTo), TelmeDor.CommonText.TextOverwrite, VELRETORMessageBoxButtons.YesNo);
                }
                if (res == VELRETORDialogResult.Yes)
                {
                    // maxWorkOffsetNr is the highest valid group number: 6 + nrSubWork, plus 8
                    // when G54.2 rows exist.
                    int n = 0;
                    if (COffsetInterface.EnabledDynamicWorkOffset[ChannelIndex] == true)
                    {
                        n = 8;
                    }
                    int maxWorkOffsetNr = nrSubWork + 6 + n;
                    // Equal, zero and out-of-range numbers end in an input-error message instead
                    // of a copy.
                    if (indFrom != indTo && indFrom > 0 && indTo > 0 && indFrom <= maxWorkOffsetNr && indTo <= maxWorkOffsetNr)
                    {
                        CopyGroup(indFrom, indTo, bReplace);
                        return;
                    }
                    VELRETORMessageBox.Show(this, TelmeDor.CommonText.TextDataInputError + "!\r\n" + COffset_Language.WindowWoffaLWorkoffset.Replace(":", ""), TelmeDor.CommonText.TextError);
                }
            }
        }

        /// <summary>
        /// Copies all axis offsets, the three plane rotations and the comment of group iFrom into
        /// iTo, with one undo entry per changed item. With bReplace, the previous contents of iTo,
        /// kept in buffer, are written back into iFrom, so the two groups swap. Write protection
        /// and Setup permission are checked first. Any exception is logged and shown in a dialog.
        /// </summary>
        private void CopyGroup(int iFrom, int iTo, bool bReplace)
        {
            try
            {
                if (AlnoTo.Common.State.NCAccessProtect[(int)(AlnoTo.Channel.State._access.WriteWorkOffsetsTableProtect)] == true)
                {
                    TelmeDor.VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc02_WOFFS);
                    return;
                }
                if (CUser.GetPermissions(this, CUser.Type.Setup) == false)
                {
                    return;
                }
                // Numbers 1 to 6 print as G54 to G59, 7 to 105 as G54.1 P(number - 6), and above
                // 105 as G54.2 P(number - 105). For example, 8 gives G54.1 P2 and 107 gives G54.2
                // P2.
                string dispStrG = " G" + (53 + iFrom);
                string dispStrTo = "G" + (53 + iTo);
                if (iFrom > 6)
                {
                    if (iFrom > 105)
                    {
                        dispStrG = " G54.2 P" + ((iFrom - 105)).ToString();
                    }
                    else
                    {
                        dispStrG = " G54.1 P" + ((iFrom - 6)).ToString();
                    }
                }
                if (iTo > 6)
                {
                    if (iTo > 105)
                    {
                        dispStrTo = "G54.2 P" + ((iTo - 105)).ToString();
                    }
                    else
                    {
                        dispStrTo = "G54.1 P" + ((iTo - 6)).ToString();
                    }
                }
                int startNCLine = 6;
                int viewaxisCount = CViewAxisList.GetViewAxisListCount(base.ChannelIndex);
                // buffer keeps the target's old values: axes at their view index, the three
                // rotations after them.
                double[] buffer = new double[viewaxisCount + 3];
                int axIndex = 0;
                // Subtracting 1 turns the 1-based group number into the WorkOffset index, where 0
                // is G54.
                int iFromM = iFrom - 1;
                int iToM = iTo - 1;
                double newOffs = 0.0f;
                double actOffs = 0.0f;
                string bufComment;
                string tmpComment2;
                for (int ax = 0; ax < viewaxisCount; ax++)
                {
                    axIndex = AlnoTo.Channel.Positions.CalGlobalAxisIndex(ax, base.ChannelIndex);

                    // Axes without a global index are skipped and leave their buffer entry at 0.
                    if (axIndex > -1)
                    {
                        if (iToM > -1)
                        {
                            actOffs = COffsetInterface.WorkOffset.Offset[iFromM, axIndex];
                            newOffs = COffsetInterface.WorkOffset.Offset[iToM, axIndex];
                            buffer[ax] = newOffs;
                            COffsetInterface.WorkOffset.Offset[iToM, axIndex] = actOffs; //(axisIndex) (MM) (Startnull)
                            // The undo entry records the target's old value as old and the copied
                            // source value as new.
                            SendUndoList(base.ChannelIndex, iToM, ax, -1, newOffs, actOffs, "", "", COffset.UndoType.Woffoffset, ": " + TelmeDor.CommonText.MenuImport + " <- " + dispStrG);
                        }
                        else
                        {
                            actOffs = 0;
                        }
                    }
                }
                for (int plane = 0; plane < 3; plane++)
                {
                    if (iToM > -1)
                    {
                        actOffs = COffsetInterface.WorkOffset.Rotate[base.ChannelIndex, iFromM, plane];
                        newOffs = COffsetInterface.WorkOffset.Rotate[base.ChannelIndex, iToM, plane];
                        buffer[plane + viewaxisCount] = newOffs;
                        COffsetInterface.WorkOffset.Rotate[base.ChannelIndex, iToM, plane] = actOffs;
                        SendUndoList(base.ChannelIndex, iToM, 0, plane, newOffs, actOffs, "", "", COffset.UndoType.WoffRotate, ": " + TelmeDor.CommonText.MenuImport + " <- " + dispStrG);
                    }
                    else
                    {
                        actOffs = 0;
                    }
                }
                // The target's old comment is kept in tmpComment2 for the swap below.
                bufComment = COffsetInterface.WorkOffset.Comment[base.ChannelIndex, iFromM];
                tmpComment2 = COffsetInterface.WorkOffset.Comment[base.ChannelIndex, iToM];
                COffsetInterface.WorkOffset.Comment[base.ChannelIndex, iToM] = bufComment;
                SendUndoList(base.ChannelIndex, iToM, 0, -1, 0, 0, tmpComment2, bufComment, COffset.UndoType.WoffComment, ": " + TelmeDor.CommonText.MenuImport + " <- " + dispStrG);
                // Swap mode writes the saved target contents into the source group, with its own
                // undo entries.
                if (bReplace)
                {
                    for (int ax = 0; ax < viewaxisCount; ax++)
                    {
                        axIndex = AlnoTo.Channel.Positions.CalGlobalAxisIndex(ax, base.ChannelIndex);

                        if (axIndex > -1)
                        {
                            if (iFromM > -1)
                            {
                                actOffs = COffsetInterface.WorkOffset.Offset[iFromM, axIndex];
                                newOffs = buffer[ax];
                                COffsetInterface.WorkOffset.Offset[iFromM, axIndex] = newOffs; //(axisIndex) (MM) (Startnull)
                                SendUndoList(base.ChannelIndex, iFromM, ax, -1, actOffs, newOffs, "", "", COffset.UndoType.Woffoffset, ": " + TelmeDor.CommonText.MenuImport + " <- " + dispStrTo);
                            }
                            else
                            {
                                actOffs = 0;
                            }
                        }
                    }
                    for (int plane = 0; plane < 3; plane++)
                    {
                        if (iFromM > -1)
                        {
                            actOffs = COffsetInterface.WorkOffset.Rotate[base.ChannelIndex, iFromM, plane];
                            newOffs = buffer[plane + viewaxisCount];
                            COffsetInterface.WorkOffset.Rotate[base.ChannelIndex, iFromM, plane] = newOffs;
                            SendUndoList(base.ChannelIndex, iFromM, 0, plane, actOffs, newOffs, "", "", COffset.UndoType.WoffRotate, ": " + TelmeDor.CommonText.MenuImport + " <- " + dispStrTo);
                        }
                        else
                        {
                            actOffs = 0;
                        }
                    }
                    // The target's original comment goes into the source group, and the source's
                    // current comment becomes the undo's old text.
                    bufComment = tmpComment2;
                    tmpComment2 = COffsetInterface.WorkOffset.Comment[base.ChannelIndex, iFromM];
                    COffsetInterface.WorkOffset.Comment[base.ChannelIndex, iFromM] = bufComment;
                    SendUndoList(base.ChannelIndex, iFromM, 0, -1, 0, 0, tmpComment2, bufComment, COffset.UndoType.WoffComment, ": " + TelmeDor.CommonText.MenuImport + " <- " + dispStrTo);
                }
                // The message shows '<->' for a swap and '->' for a copy.
                if (bReplace)
                {
                    MiriRel.CMessages.SetMsgFromCSharp(0, 9, 121, startNCLine, 1 + ChannelIndex, 0, 0f, 
                        COffset_Language.WindowCommonCopygrp + dispStrG + " <-> " + dispStrTo);
                }
                else
                {
                    MiriRel.CMessages.SetMsgFromCSharp(0, 9, 121, startNCLine, 1 + ChannelIndex, 0, 0.0f,
                        COffset_Language.WindowCommonCopygrp + dispStrG + " -> " + dispStrTo);
                }
            }
            catch (Exception ex)
            {
                string stackult = TelmeDor.Config.GetMemoryException(ex);
                stackult = stackult + " - " + ex.StackTrace;
                MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 11, 0, 0, 0.0f, stackult);
                try
                {
                    TelmeDor.VELRETORMessageBox.Show(null, stackult);
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Updates language-dependent texts after the base has done so, but only once the form has
        /// loaded. The menu item and the labels of rows 0 and 1 are set again. The other row labels
        /// are G-code names and need no translation.
        /// </summary>
        protected override void SetLanguageModified()
        {
            base.SetLanguageModified();
            if (GetAfterLoad() == false)
            {
                return;
            }
            misubofftbl1.Text = COffset_Language.ShowAllAxis;

            // The row count check keeps this from indexing rows that do not exist yet.
            if (dataListViewTable.Items.Count > 2)
            {
                dataListViewTable.Items[0].Text = COffset_Language.Offset_common;
                dataListViewTable.Items[1].Text = COffset_Language.Offset_handwheel;
                dataListViewTable.InvalidateAll();
            }

        }
        /// <summary>
        /// Builds the whole grid from scratch: row-header width and unit, all columns with titles,
        /// visibility and formats, then every row with its label and one empty cell per column,
        /// before the base runs. Unlike SetControlColumn, it discards existing rows, so all labels
        /// are rewritten.
        /// </summary>
        public override void SetControlProperties()
        {
            dataListViewTable.Items.Clear();
            dataListViewTable.Columns.Clear();
            // Teste Höhe der RowHeaders, wähle längeren Begriff.
            System.Drawing.Graphics graphics = this.CreateGraphics();
            // The wider of the common-offset label and a sample G54.1 label decides the row-header
            // text used for sizing. The Graphics object is disposed right after measuring.
            float wordW = graphics.MeasureString(COffset_Language.Offset_common, Font).Width;
            float gWordW = graphics.MeasureString("G54.1 P99 ", Font).Width;
            graphics.Dispose();
            if (wordW > gWordW)
            {
                dataListViewTable.RowHeadersTextMax = COffset_Language.Offset_common;
            }
            
            // Modal group 6 at 20 or 70 selects the inch unit header; anything else shows mm.
            // DataReFresh repeats this test on every refresh.
            if (AlnoTo.Channel.ModalInfo.Ggroup[ChannelIndex, 6] == 20 || AlnoTo.Channel.ModalInfo.Ggroup[ChannelIndex, 6] == 70)
            {
                dataListViewTable.RowHeadersText = "[" + TelmeDor.CommonText.TextUnitInch + "]";
            }
            else
            {
                dataListViewTable.RowHeadersText = "[" + TelmeDor.CommonText.TextUnitMm + "]";
            }
            int viewaxisCount = CViewAxisList.GetViewAxisListCount(ChannelIndex);
            bool visible = true;
            int colNr = 0;
            // Here colIndex is the physical column and colNr the logical one, the reverse of the
            // names used in SetControlColumn.
            for (int dataColIndex = (viewaxisCount + 3) + 1 + PlusCol, colIndex = 0;
                colIndex < dataColIndex; colIndex++)
            {
                if ((miCommFront.Enabled && colIndex == 0) || colIndex == dataColIndex - 1)
                {
                    colNr = dataColIndex - 1;
                }
                else
                {
                    colNr = colIndex - PlusCol;
                }
                dataListViewTable.Columns.Add(new TelmeDor.DataListView.DataColumnItem());
                dataListViewTable.Columns[colIndex].CellType = TelmeDor.CellType.ComboBox;
                dataListViewTable.Columns[colIndex].TextAlign = TelmeDor.TextAlignH.Right;
                dataListViewTable.Columns[colIndex].Width = defWidth;
                dataListViewTable.Columns[colIndex].ComboList.Add("False");
                dataListViewTable.Columns[colIndex].ComboList.Add("True");
                dataListViewTable.Columns[colIndex].ComboList.Add("True");
                dataListViewTable.Columns[colIndex].ComboList.Add("True");
                // Only logical columns 0 to 2 get a fixed three-decimal format, whether they hold
                // axes or rotations. With five axes, for example, axes 4 and 5 keep the default
                // format.
                if ((int)(colNr / 3) == 0)
                {
                    dataListViewTable.Columns[colIndex].TextFormat = "{0:0.000}";
                }
                if (colNr == dataColIndex - 1)
                {
                    dataListViewTable.Columns[colIndex].Text = COffset_Language.Comment;
                    dataListViewTable.Columns[colIndex].ComboList.Clear();
                    dataListViewTable.Columns[colIndex].ComboList.Add("True");
                    dataListViewTable.Columns[colIndex].Width = defWidth * 2 - 20;
                    if (miCommFront.Enabled && colIndex == 0)
                    {
                        dataListViewTable.Columns[colIndex].Visible = VisibleCommentFront;
                    }
                    else
                    {
                        dataListViewTable.Columns[colIndex].Visible = !(miCommFront.Enabled && VisibleCommentFront);
                    }
                }
                else if (colNr < viewaxisCount)
                {
                    visible = true;
                    int axIndex = AlnoTo.Channel.Positions.CalGlobalAxisIndex(colNr, ChannelIndex);
                    int axOriginIndex = AlnoTo.Channel.Positions.CalGlobalAxisOriginIndex(colNr, ChannelIndex);
                    string axNameWt = "xx";
                    if (axOriginIndex > -1)
                    {
                        if (Params.Channel[ChannelIndex].Type == Params.FormTypeEnum.Lathe &&
                            Params.Axis[axOriginIndex].DispName2 != null &&
                            Params.Axis[axOriginIndex].DispName2.Length > 0
                            )
                        {
                            axNameWt = Params.Axis[axOriginIndex].DispName2;
                        }
                        else
                        {
                            axNameWt = Params.Axis[axOriginIndex].DispName1;
                        }
                    }

                    string tmpStr = "";

                    if (axIndex>-1)
                    {
                        // Hat XkAxisInfo::IS_CONNECTED
                        visible = bShowAllAxis || (!COffsetInterface.DualposAxisNrList.Contains(axIndex + 1) && Axes.AxData[axIndex].Visible);
                        if (Axes.AxData[axIndex].Diam)
                        {
                            tmpStr = "Ø";
                        }
                        tmpStr += axNameWt + " " + COffset_Language.offset;
                    }
                    else
                    {
                        tmpStr = COffset_Language.offset;
                    }
                    dataListViewTable.Columns[colIndex].Text = tmpStr;
                    dataListViewTable.Columns[colIndex].Visible = visible;
                }
                else
                {
                    // Rotation columns are named G17 to G19 and hidden on lathe channels.
                    dataListViewTable.Columns[colIndex].Text = "G" + (17 + (colNr - viewaxisCount)) + " " + COffset_Language.rotate;
                    dataListViewTable.Columns[colIndex].Visible = (Params.Channel[ChannelIndex].Type != Params.FormTypeEnum.Lathe);
                }
            }
            // Stored widths replace the defaults set in the loop.
            ColWidthsGet();
            DeleteArrayText = "\r\nG54-G59 G54.1 ";
            int rowCol = 0;
            int n = 0;
            if (COffsetInterface.EnabledDynamicWorkOffset[ChannelIndex] == true)
            {
                n = 8;
                DeleteArrayText += "G54.2";
            }
            // nrDigits is the digit count of nrSubWork, so G54.1 labels share one width. nrSubWork
            // 48 gives 2, and P5 prints as P05.
            int nrDigits = (int)Math.Log10(nrSubWork) + 1;
            // Rows are added until the count reaches nrSubWork + 10 + n, which is the same layout
            // SetControlColumn and DeleteAll use.
            while (dataListViewTable.Items.Count < nrSubWork + 6 + 2 + 1 + 1 + n)
            {
                dataListViewTable.Items.Add(new TelmeDor.DataListViewItem());
                if (rowCol == 3)
                {
                    dataListViewTable.Items[rowCol].DrawRowBorder = true;
                }
                // Row labels: rows above nrSubWork + 9 are G54.2 Pn, rows 10 to nrSubWork + 9 are
                // G54.1 Pnn, row 0 is common, row 1 handwheel, row 3 G92, and rows 2 and 4–9 get
                // 'G5' plus the row number, i.e. G52 and G54–G59.
                if (rowCol > nrSubWork + basisNr)
                {
                    dataListViewTable.Items[rowCol].Text = "G54.2 P" + ((rowCol - nrSubWork - basisNr)).ToString();
                }
                else if (rowCol > basisNr)
                {
                    dataListViewTable.Items[rowCol].Text = "G54.1 P" + ((rowCol - basisNr)).ToString().PadLeft(nrDigits, '0');
                }
                else if (rowCol == 0)
                {
                    dataListViewTable.Items[rowCol].Text = COffset_Language.Offset_common;
                }
                else if (rowCol == 1)
                {
                    dataListViewTable.Items[rowCol].Text = COffset_Language.Offset_handwheel;
                }
                else if (rowCol == 3)
                {
                    dataListViewTable.Items[rowCol].Text = "G92";
                }
                else
                {
                    dataListViewTable.Items[rowCol].Text = "G5" + rowCol.ToString();
                }
                for (int colCol = 0; colCol < dataListViewTable.Columns.Count; colCol++)
                {
                    // Every row is new here, so one empty cell per column is added without
                    // checking.
                    dataListViewTable.Items[rowCol].SubItems.Add("");
                }
                ++rowCol;
            }
            // RowHeadersCommon is set to 4, the number of special rows above G54.
            dataListViewTable.RowHeadersCommon = 4;
            dataListViewTable.InvalidateScrollbar(false);
            dataListViewTable.InvalidateColumn();
            base.SetControlProperties();
        }
        /// <summary>
        /// Copies current values into the visible cells, column by column. Axis columns show work
        /// offsets scaled by the diameter factor and shift values from the axis position data, both
        /// through InchDetCalculatorIn. Rotation columns show raw rotations. The comment column
        /// shows stored comments for the common row and offset rows, and fixed labels for the three
        /// shift rows. All numbers use '.' as decimal point regardless of culture.
        /// </summary>
        protected override void DataReFresh()
        {
            int viewaxisCount = CViewAxisList.GetViewAxisListCount(ChannelIndex); // rotary axes between pos. axes

            int axisIndex = 0;
            double actPos = 0.0f;
            // Decimals come from the channel increment. Linear axes in inch mode get one extra
            // digit: increment 3 shows 0.000 in mm and 0.0000 in inch.
            string numberFormat = "{0:F" + (int)Params.ChIncrement[ChannelIndex] + "}";
            float multi = 1;

            bool inch = false;
            if (AlnoTo.Channel.ModalInfo.Ggroup[ChannelIndex, 6] == 20 || AlnoTo.Channel.ModalInfo.Ggroup[ChannelIndex, 6] == 70)
            {
                inch = true;
                dataListViewTable.RowHeadersText = "[" + TelmeDor.CommonText.TextUnitInch + "]";
            }
            else
            {
                dataListViewTable.RowHeadersText = "[" + TelmeDor.CommonText.TextUnitMm + "]";
            }
            // on the table is a comment row
            int row = 3;
            int col = 0;
            string comment;
            for (int colIndex = PlusCol; colIndex < dataListViewTable.Columns.Count; colIndex++)
            {
                col = colIndex - PlusCol;
                axisIndex = -1;
                // Only axis columns recompute the format, so rotation and comment columns reuse
                // the one set by the last axis column before them.
                if (col < viewaxisCount)
                {
                    axisIndex = AlnoTo.Channel.Positions.CalGlobalAxisIndex(col, ChannelIndex);
                    int incre=0;
                    if ( axisIndex != -1 && inch && !Axes.AxData[axisIndex].Rotary )
                    {
                        incre = (int)Params.ChIncrement[ChannelIndex] + 1;
                    }
                    else
                    {
                        incre = (int)Params.ChIncrement[ChannelIndex];
                    }
                    numberFormat = "{0:F" + incre + "}";
                }
                // Diameter axes show doubled values, matching the halving applied on entry.
                if (axisIndex != -1 && Axes.AxData[axisIndex].Diam)
                {
                    multi = 2.0f;
                }
                else
                {
                    multi = 1.0f;
                }
                // Rows outside VisibleItemsMin..VisibleItemsMax are not touched and keep their
                // previous text until a later refresh reaches them.
                int rowMin = dataListViewTable.VisibleItemsMin;
                for (int rowIndex = rowMin; rowIndex < dataListViewTable.Items.Count; rowIndex++ ) // rows + 1 (+ row for comment)
                {
                    if (rowIndex > dataListViewTable.VisibleItemsMax)
                        break;
                    // Rows 0 to 3 are the special rows, each read from its own source.
                    if (rowIndex < 4)
                    {
                        if (colIndex == dataListViewTable.Columns.Count - 1)
                        {
                            if (rowIndex == 0)
                            {
                                // Only the common row has a stored comment, at index -1. Rows 1 to
                                // 3 show fixed labels instead.
                                comment = COffsetInterface.WorkOffset.Comment[ChannelIndex, -1];
                            }
                            else if (rowIndex == 1)
                            {
                                comment = COffset_Language.Offset_handwheel + " " + COffset_Language.offset;
                            }
                            else if (rowIndex == 2)
                            {
                                comment = "G52 " + COffset_Language.offset;
                            }
                            else
                            {
                                comment = "G92 " + COffset_Language.offset;
                            }
                            dataListViewTable.Items[rowIndex].SubItems[colIndex].Text = comment;
                            // The front comment column mirrors the text. The loop starts at
                            // PlusCol, so column 0 is filled only here.
                            if (miCommFront.Enabled)
                            {
                                dataListViewTable.Items[rowIndex].SubItems[0].Text = comment;
                            }
                        }
                        else
                        {
                            if (rowIndex == 0)
                            {
                                if (axisIndex != -1)
                                {
                                    // The common offset is stored like a work offset at index -1
                                    // and is scaled by the diameter factor. The shift rows below
                                    // are shown without that factor.
                                    actPos = AlnoTo.Channel.Positions.InchDetCalculatorIn(COffsetInterface.WorkOffset.Offset[-1, axisIndex] * multi, ChannelIndex, !Axes.AxData[axisIndex].Rotary);
                                    dataListViewTable.Items[rowIndex].SubItems[colIndex].Text = ((String.Format(numberFormat, actPos)).Replace(",", "."));
                                }
                                else
                                {
                                    // A common rotation of exactly zero shows as '---'.
                                    if (COffsetInterface.WorkOffset.Rotate[ChannelIndex, -1, col - viewaxisCount] != 0)
                                    {
                                        dataListViewTable.Items[rowIndex].SubItems[colIndex].Text = ((String.Format(numberFormat, COffsetInterface.WorkOffset.Rotate[ChannelIndex, -1, col - viewaxisCount])).Replace(",", "."));
                                    }
                                    else
                                    {
                                        dataListViewTable.Items[rowIndex].SubItems[colIndex].Text = "---";
                                    }
                                }
                            }
                            else if (rowIndex == 1)
                            {
                                if (axisIndex != -1)
                                {
                                    // Handwheel row: per-axis handwheel value from the position
                                    // data; rotation cells show '---'.
                                    actPos = AlnoTo.Channel.Positions.AxPosAllData[axisIndex].NullHndl;
                                    actPos = AlnoTo.Channel.Positions.InchDetCalculatorIn(actPos, ChannelIndex, !Axes.AxData[axisIndex].Rotary);
                                    dataListViewTable.Items[rowIndex].SubItems[colIndex].Text = ((String.Format(numberFormat, actPos)).Replace(",", "."));
                                }
                                else
                                {
                                    dataListViewTable.Items[rowIndex].SubItems[colIndex].Text = "---";
                                }
                            }
                            else if (rowIndex == 2)
                            {
                                if (axisIndex != -1)
                                {
                                    // G52 row: per-axis shift from the position data; rotation
                                    // cells show '---'.
                                    actPos = AlnoTo.Channel.Positions.AxPosAllData[axisIndex].NullShift;
                                    actPos = AlnoTo.Channel.Positions.InchDetCalculatorIn(actPos, ChannelIndex, !Axes.AxData[axisIndex].Rotary);
                                    dataListViewTable.Items[rowIndex].SubItems[colIndex].Text = ((String.Format(numberFormat, actPos)).Replace(",", "."));
                                }
                                else
                                {
                                    dataListViewTable.Items[rowIndex].SubItems[colIndex].Text = "---";
                                }
                            }
                            else
                            {
                                if (axisIndex != -1)
                                {
                                    // G92 row: per-axis set value from the position data; rotation
                                    // cells show '---'.
                                    actPos = AlnoTo.Channel.Positions.AxPosAllData[axisIndex].NullSet;
                                    actPos = AlnoTo.Channel.Positions.InchDetCalculatorIn(actPos, ChannelIndex, !Axes.AxData[axisIndex].Rotary);
                                    dataListViewTable.Items[rowIndex].SubItems[colIndex].Text = ((String.Format(numberFormat, actPos)).Replace(",", "."));
                                }
                                else
                                {
                                    dataListViewTable.Items[rowIndex].SubItems[colIndex].Text = "---";
                                }
                            }
                        }
                    }
                    else
                    {
                        // Rows from 4 on index the offset tables directly, with 0 being G54.
                        row = rowIndex - 4;
                        if (colIndex == dataListViewTable.Columns.Count - 1)
                        {
                            comment = COffsetInterface.WorkOffset.Comment[ChannelIndex, row];
                            dataListViewTable.Items[rowIndex].SubItems[colIndex].Text = comment;
                            if (miCommFront.Enabled)
                            {
                                dataListViewTable.Items[rowIndex].SubItems[0].Text = comment;
                            }
                        }
                        else
                        {
                            if (axisIndex != -1)
                            {
                                actPos = AlnoTo.Channel.Positions.InchDetCalculatorIn(COffsetInterface.WorkOffset.Offset[row, axisIndex] * multi, ChannelIndex, !Axes.AxData[axisIndex].Rotary);
                                dataListViewTable.Items[rowIndex].SubItems[colIndex].Text = ((String.Format(numberFormat, actPos)).Replace(",", "."));
                            }
                            else
                            {
                                // Rotation cells print the raw value for the plane given by the
                                // logical column minus the axis count.
                                dataListViewTable.Items[rowIndex].SubItems[colIndex].Text = ((String.Format(numberFormat, COffsetInterface.WorkOffset.Rotate[ChannelIndex, row, col - viewaxisCount])).Replace(",", "."));
                            }
                        }
                    }
                }
            }
            // One data invalidation after all cells are written.
            dataListViewTable.InvalidateData();
        }

        public override void SetSubFormProperties()
        {
            // For each view axis, stores its visibility flag as 'True' or 'False' under property
            // number axis index + 10.
            for (int colIndex = 0; colIndex < CViewAxisList.GetViewAxisListCount(ChannelIndex); colIndex++)
            {
                bool visible = CViewAxisList.GetViewAxisListItem(this.ChannelIndex, colIndex);
                SetFormProperties(colIndex + 10, Convert.ToString(visible));
            }
        }
        public override void SetCaption()
        {
            // The caption is the language-dependent work offset table title.
            Caption = COffset_Language.Work_offset_table;
        }
        /// <summary>Delete the offset
        /// </summary>
        public override void DeleteAll(bool bStartstop, int chIndex)
        {
            // While the work offset table is write-protected, a message is shown and nothing is
            // cleared.
            if (AlnoTo.Common.State.NCAccessProtect[(int)(AlnoTo.Channel.State._access.WriteWorkOffsetsTableProtect)] == true)
            {
                TelmeDor.VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc02_WOFFS);
                return;
            }
            // An out-of-range channel falls back to this form's channel.
            if (chIndex < 0 || chIndex >= TelmeDor.Config.NumberOfChannels)
            {
                chIndex = ChannelIndex;
            }
            int n=0;
            // n adds the eight G54.2 rows when this form's channel has dynamic work offsets.
            if (COffsetInterface.EnabledDynamicWorkOffset[ChannelIndex] == true)
            {
                n = 8;
            }
            // With bStartstop and NewSaveToFram, the deletion is enclosed between
            // ImportStartStop(false) and ImportStartStop(true). ImportNCfiles passes false because
            // it opens and closes that bracket itself.
            if (bStartstop && Config.NewSaveToFram)
            {
                AlnoTo.Direct.Channel.Tables.SetToolOffset_ImportStartStop(AlnoTo.Direct.Channel.Tables.TablesType.ID_WORKOFF, false);
            }
            // Loops over table row numbers, not offset indices. DelThisGroup maps each one, so
            // rows 0 to 3 clear the common offset and the shift values.
            for (int allWorkOffsets = 0; allWorkOffsets < nrSubWork + 6 + 2 + 1 + 1 + n; ++allWorkOffsets)
            {
                DelThisGroup(allWorkOffsets, chIndex);
            }
            if (bStartstop && Config.NewSaveToFram)
            {
                AlnoTo.Direct.Channel.Tables.SetToolOffset_ImportStartStop(AlnoTo.Direct.Channel.Tables.TablesType.ID_WORKOFF, true);
            }
            // The message carries the deleted channel as a 1-based number.
            MiriRel.CMessages.SetMsgFromCSharp(0, 9, 135,
                6, 1 + ChannelIndex, 0, 0.0f, (chIndex + 1).ToString());
        }
        public override void ExportAll(ref CalraDor.FileDialogSaveNew nctSaveFileDialog)
        {
            // Offers an .nct file named after channel and date, then writes this channel's work
            // offsets through COffset.ExportWoffToFile.
            nctSaveFileDialog.Filter = TelmeDor.CommonText.TextFilesFilterNct;
            string prevFile = "";
            string dateStr=System.DateTime.Now.ToString(TelmeDor.Language.GetDateFormat);
            // A date format ending in '.' loses that dot, and the remaining dots and slashes
            // become '_' for the file name.
            if(dateStr[dateStr.Length-1]=='.')
            {
                dateStr=dateStr.Remove(dateStr.Length-1,1);
            }
            dateStr = dateStr.Replace('.', '_');
            dateStr = dateStr.Replace('/', '_');
            // With several channels, a 'Ch<n>_' prefix with the 1-based channel is added.
            if (MultiChannel)
            {
                prevFile = "Ch" + (ChannelIndex + 1) + "_";
            }
            prevFile += COffset_Language.Offset_Ch + "_" + dateStr;
            prevFile = prevFile.Replace('.', '_');

            nctSaveFileDialog.FileName = prevFile + ".nct";
            if (nctSaveFileDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // The flag is true when the file already exists. Overwriting it is refused
                    // while folder and file writes are protected.
                    bool bNewFile = (new System.IO.FileInfo(nctSaveFileDialog.FileName).Exists);
                    if (bNewFile && AlnoTo.Common.State.NCAccessProtect[(int)(AlnoTo.Channel.State._access.CreateOverwriteFolderFilesProtect)] == true)
                    {
                        TelmeDor.VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc00_DIR);
                        return;
                    }
                    COffset.ExportWoffToFile(nctSaveFileDialog.FileName, ChannelIndex, dateStr);
                    // The existence flag is passed on with the file-modified event.
                    TelmeDor.VELRETOREventClass.EventFileModifiedFire(nctSaveFileDialog.FileName,bNewFile);
                    string dispString = COffset_Language.WindowCommonExp + " -> '" + nctSaveFileDialog.FileName + "'";
                    CMessages.SetMsgFromCSharp(0, 9, 121, 6, 1 + ChannelIndex, 0, 0.0f, dispString);
                }
                catch (Exception ex)
                {
                    // Export failures are logged and shown; no partial-file handling is done here.
                    string stackult = TelmeDor.Config.GetMemoryException(ex);
                    CMessages.SetMsgFromCSharp(0, 9, 902, 11, 0, 0, 0.0f, "Offs7: " + stackult);
                    TelmeDor.VELRETORMessageBox.Show(this, stackult);
                }
            }
        }
        /// <summary>Import NC file offset
        /// Offset file name is the same as the NC file name
        /// </summary>
        protected override void ImportNCfiles(string filename)
        {
            // Declared outside the try so the catch can close the file on failure.
            StreamReader rd = null;
            try
            {
                // The import confirmation defaults to No.
                if (TelmeDor.VELRETORMessageBox.Show(this, TelmeDor.CommonText.TextImportThisFile +"\r\n" + filename, COffset_Language.WindowCommonImp, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button2) == VELRETORDialogResult.Yes)
                {
                    // Returns with the demo message when CUser.CurrentPermis is true or demo mode
                    // is on.
                    if (CUser.CurrentPermis || Config.DemoMode)
                    {
                        TelmeDor.VELRETORMessageBox.Show(this, TelmeDor.CommonText.TextDemoNoSave);
                        return;
                    }
                    if (AlnoTo.Common.State.NCAccessProtect[(int)(AlnoTo.Channel.State._access.WriteWorkOffsetsTableProtect)] == true)
                    {
                        TelmeDor.VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc02_WOFFS);
                        return;
                    }
                    // Announces the import with the 1-based channel and the file name.
                    TelmeDor.VELRETOREventClass.EventSetMsgFromCSharpFire(Index, 9, 192,
                                            ChannelIndex + 1, "'" + filename + "'");
                    // error starts at 13 and is lowered below as kinds of entries are found. It is
                    // passed to the final message.
                    int error = 13;
                    // Reads with the configured default encoding, detects a byte order mark, and
                    // uses a 512-byte buffer.
                    rd = new StreamReader(filename, Config.EncodingDefault, true, 512);
                    string text = "";
                    string number = "";
                    string attrTag1 = "";
                    string fktArg = "";
                    int rowNr = 0;
                    int axisNr = 0;
                    int axisIndex = 0;
                    // Highest 0-based axis number seen, later compared with the target channel's
                    // axis count.
                    int maxPlaneNr = -1;
                    double doubleValue = 0.0f;
                    double multi = 1;
                    // inch_mm scales axis values when a 'G2' unit code in the file differs from
                    // the channel's unit. 1 means no conversion.
                    double inch_mm = 1;
                    bool bComment = false;
                    bool bPlane = false;
                    bool isV2 = false;
                    // Set once an old-style rotation name is found; it stays set for every later
                    // line.
                    bool isTransErrDlg = false;
                    int dispG = 0;
                    // chIndexFile is the channel named in the file header; chIndex is the channel
                    // that receives the values.
                    int chIndexFile = ChannelIndex;
                    int chIndex = ChannelIndex;
                    // All values are collected first and written only after every prompt has been
                    // answered, so an import cancelled at any prompt changes nothing.
                    List<ItemOffsetCorValue> itemOffsetCorValueList1 = new List<ItemOffsetCorValue>();
                    List<ItemOffsetCorValue> itemOffsetCorValueList2 = new List<ItemOffsetCorValue>();
                    List<ItemOffsetCorComment> itemOffsetCorCommentList = new List<ItemOffsetCorComment>();
                    //set additional G5xP
                    List<ItemOffsetCorValue> itemAdOffsetCorValueList1 = new List<ItemOffsetCorValue>();
                    List<ItemOffsetCorValue> itemAdOffsetCorValueList2 = new List<ItemOffsetCorValue>();
                    List<ItemOffsetCorComment> itemAdOffsetCorCommentList = new List<ItemOffsetCorComment>();
                    while (!rd.EndOfStream)
                    {
                        text = rd.ReadLine();
                        // A line starting with '(' is a header line; the surrounding parentheses
                        // are removed.
                        if (text.IndexOf("(") == 0)
                        {
                            text = text.Substring(1);
                            if (text.LastIndexOf(")") == text.Length - 1)
                            {
                                text = text.Substring(0, text.Length - 1);
                            }
                            // In a 'Ch' header, one or two digits name the channel, and a
                            // following '_V' tag gives the file format. Example: '(Ch01_V2)' gives
                            // channel index 0 and sets the V2 flag.
                            if (text.IndexOf("Ch") == 0)
                            {
                                number = text.Substring(2);
                                string tmpFile = number;
                                if (number.Length > 2)
                                {
                                    number = number.Substring(0, 2);
                                    tmpFile = tmpFile.Substring(2, tmpFile.Length - 2);
                                }
                                else
                                {
                                    tmpFile = "";
                                }
                                // If the second character is not a digit, only the first digit is
                                // the channel number.
                                if (number.Length > 1 && (number[1] < '0' || number[1] > '9'))
                                {
                                    number = number.Substring(0, 1);
                                }
                                if (tmpFile.Length > 2 && tmpFile.IndexOf("_V") == 0)
                                {
                                    tmpFile = tmpFile.Substring(2);
                                    // Any version other than 2 stops the import with a message.
                                    if (tmpFile.Length > 0 && tmpFile[0] == '2')
                                    {
                                        isV2 = true;
                                    }
                                    else
                                    {
                                        
                                        TelmeDor.VELRETORMessageBox.Show(this, TelmeDor.CommonText.TextAskValueNotCorrect + "\r\nVersion: V2 <> (V -> " + tmpFile + ")", null);
                                        return;
                                    }
                                }

                                try
                                {
                                    chIndexFile = Convert.ToInt32(number);
                                    // Channels outside 1..NumberOfChannels close the file and stop
                                    // the import. A non-numeric channel falls back to this form's
                                    // channel.
                                    if (chIndexFile > 0 && chIndexFile <= Config.NumberOfChannels)
                                    {
                                        chIndexFile--;
                                    }
                                    else
                                    {
                                        rd.Close();
                                        TelmeDor.VELRETORMessageBox.Show(this, TelmeDor.CommonText.TextAskValueNotCorrect + "\r\n" + TelmeDor.CommonText.TextChannelIndex + " CH" + chIndexFile +" <> (CH1 -> "+ Config.NumberOfChannels + ")", null);
                                        return;
                                    }
                                }
                                catch
                                {
                                    chIndexFile = ChannelIndex;
                                }
                            }
                        }
                        // A 'G2' followed by 0 or 1, and then neither a digit nor '.', sets the
                        // unit factor. 'G20 ' gives '0' and 'G21' gives '1', while 'G201' and
                        // 'G21.5' are ignored.
                        dispG = text.IndexOf("G2");
                        if (dispG != -1)
                        {
                            string dispGtext = text.Substring(dispG+2);
                            if(dispGtext.Length>2)
                            {
                                dispGtext=dispGtext.Substring(0,2);
                            }
                            if (dispGtext.Length > 1 )
                            {
                                if ((dispGtext[1] < '0' || dispGtext[1] > '9') && dispGtext[1] != '.')
                                {
                                    dispGtext = dispGtext.Substring(0, 1);
                                }
                                else
                                { 
                                    dispGtext="";
                                }
                            }
                            if (dispGtext.Length > 0)
                            {
                                int cIndex = ChannelIndex;
                                // V2 files use the file's channel to decide whether the channel
                                // works in inch.
                                if (isV2)
                                {
                                    cIndex = chIndexFile;
                                }
                                // '0': a metric channel scales file values by 25.4, and an inch
                                // channel keeps them.
                                if (dispGtext[0] == '0') // mm<>inch
                                {
                                    if (Params.Channel[cIndex].Inch == false)
                                    {
                                        inch_mm = 25.4;
                                    }
                                    else
                                    {
                                        inch_mm = 1;
                                    }
                                }
                                // '1': an inch channel scales file values by 1/25.4, and a metric
                                // channel keeps them.
                                if (dispGtext[0] == '1')
                                {
                                    if (Params.Channel[cIndex].Inch == true)
                                    {
                                        inch_mm = 1/25.4;
                                    }
                                    else
                                    {
                                        inch_mm = 1;
                                    }
                                }
                            }
                        }
                        // rowNr starts at -2 on every line. Lines that never set a row are
                        // ignored, because only rows above -2 are collected.
                        rowNr = -2;
                        // Assignment lines have the form 'NAME[ARG] = value'. They are split at
                        // '=', and spaces are removed from the left side.
                        dispG = text.IndexOf("=");
                        if (dispG != -1) 
                        {
                            number = text.Substring(0, dispG);
                            text = text.Substring(dispG + 1); // remove setval
                            number = number.Replace(" ", "");
                            dispG = number.IndexOf("[");
                            if (dispG != -1)
                            {
                                attrTag1 = number.Substring(0, dispG);
                                // COMMENT[group] lines carry comment text for that group.
                                if (attrTag1 == "COMMENT")
                                {
                                    bComment = true; // comment string
                                }
                                else
                                {
                                    bComment =false;
                                }
                                // new ROTATE
                                if (attrTag1 == "ROTG17" || attrTag1 == "ROTG18" || attrTag1 == "ROTG19")
                                {
                                    // ROTG17, ROTG18 and ROTG19[group] give planes 0, 1 and 2.
                                    bPlane = true;
                                    axisNr = 0;
                                    if (attrTag1 == "ROTG18")
                                    {
                                        axisNr = 1;
                                    }
                                    if (attrTag1 == "ROTG19")
                                    {
                                        axisNr = 2;
                                    }
                                }
                                else
                                {
                                    bPlane = false;
                                    if (attrTag1.IndexOf("#_WR") > -1) //Old ROTATE
                                    {
                                        bPlane = true;
                                        // The old name is rewritten to the current group prefix of
                                        // the same length, so the bracket position stays valid.
                                        // The plane number is then taken from the bracket.
                                        number = number.Replace("#_WR", "#_WZ");
                                        isTransErrDlg = true;
                                    }
                                    else if (attrTag1.IndexOf("#_FOFR") > -1) //Old Additional ROTATE
                                    {
                                        bPlane = true;
                                        number = number.Replace("#_FOFR", "#_FOFS");
                                        isTransErrDlg = true;
                                    }
                                }
                                // For comments and rotations, the bracket holds the group name.
                                if (bPlane | bComment)
                                {
                                    attrTag1 = number.Substring(dispG + 1);
                                    attrTag1 = attrTag1.Replace("]", "");
                                    // In old-style rotations the bracket holds the 1-based plane,
                                    // and the group is the renamed part before it. '#_WRG54[2]'
                                    // becomes group '#_WZG54', plane 1. A bracket starting with
                                    // '#' gives plane -1.
                                    if (isTransErrDlg)
                                    {
                                        try
                                        {
                                            if (attrTag1.Length > 0 && attrTag1[0] != '#')
                                            {
                                                axisNr = Convert.ToInt32(attrTag1) - 1;
                                                attrTag1 = number.Substring(0, dispG);
                                            }
                                            else
                                            {
                                                axisNr = -1;
                                            }
                                        }
                                        catch
                                        {
                                            axisNr = -1;
                                        }
                                    }
                                }
                                else
                                {
                                    // For axis values the bracket holds a 1-based axis number. V2
                                    // files give a global axis, mapped to a local one on the
                                    // file's channel. Older files give a local axis, mapped to a
                                    // global one on this channel. Unparsable numbers give -2 for
                                    // both.
                                    fktArg = number.Substring(dispG + 1);
                                    fktArg = fktArg.Replace("]", "");
                                    try
                                    {
                                        if (isV2)
                                        {
                                            axisIndex = Convert.ToInt32(fktArg) - 1;
                                            axisNr = AlnoTo.Channel.Positions.CalLocalAxisIndexFromGlobal(axisIndex, chIndexFile);
                                        }
                                        else
                                        {
                                            axisNr = Convert.ToInt32(fktArg) - 1;
                                            axisIndex = AlnoTo.Channel.Positions.CalGlobalAxisIndex(axisNr, chIndex);
                                        }
                                    }
                                    catch
                                    {
                                        axisIndex = -2;
                                        axisNr = -2;
                                    }
                                }
                                // Group names: '#_WZCMN' is the common offset (-1), and
                                // '#_WZG54'..'#_WZG59' are 0..5. '#_WZPn' with n in 1..nrSubWork
                                // is n + 5, and '#_FOF' plus one letter and n in 1..8 is nrSubWork
                                // + 5 + n. '#_WZP3' gives 8 and '#_FOFS2' gives nrSubWork + 7.
                                if (attrTag1 == "#_WZCMN")
                                {
                                    rowNr = -1;
                                }
                                else
                                {
                                    fktArg = "";
                                    // Names of five characters or fewer match no group and leave
                                    // the row at -2.
                                    if (attrTag1.Length > 5)
                                    {
                                        fktArg = attrTag1.Substring(0, 5);
                                    }
                                    if (fktArg == "#_WZG")
                                    {
                                        try
                                        {
                                            int g54 = Convert.ToInt32(attrTag1.Substring(5));
                                            if (g54 > 53 && g54 < 60)
                                            {
                                                rowNr = g54 - 54; // 0-5
                                            }
                                        }
                                        catch
                                        {
                                            rowNr = -20;
                                        }
                                    }
                                    else if (fktArg == "#_WZP")
                                    {
                                        try
                                        {
                                            int p54 = Convert.ToInt32(attrTag1.Substring(5));
                                            if (p54 > 0 && p54 < nrSubWork + 1)
                                            {
                                                rowNr = p54 + 5;
                                            }
                                        }
                                        catch
                                        {
                                            rowNr = -20;
                                        }
                                    }
                                    else if (fktArg == "#_FOF")
                                    {
                                        try
                                        {
                                            int p54 = Convert.ToInt32(attrTag1.Substring(6));
                                            if (p54 > 0 && p54 < 9)
                                            {
                                                rowNr = p54 + nrSubWork + 5;
                                            }
                                        }
                                        catch
                                        {
                                            rowNr = -20;
                                        }
                                    }
                                }
                                if (bComment)
                                {
                                    // Comments keep the raw text after '=' unchanged.
                                    fktArg = text;
                                }
                                else
                                {
                                    try
                                    {
                                        multi = 1;
                                        // A '(D' marker after the value marks a diameter, which is
                                        // halved before storing. Everything from '(' or '*' on is
                                        // dropped. Example: '20.0 (D)' stores 10.0.
                                        if (text.IndexOf("(") != -1)
                                        {
                                            if (text.IndexOf("(D") != -1)
                                            {
                                                multi = 2;
                                            }
                                            text = text.Substring(0, text.IndexOf("("));
                                        }
                                        if (text.IndexOf("*") != -1)
                                        {
                                            text = text.Substring(0, text.IndexOf("*"));
                                        }
                                        text = text.Replace(" ", "");
                                        text = text.Replace(")", "");
                                        text = text.Replace(',', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                                        text = text.Replace('.', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                                        doubleValue = Convert.ToDouble(text);
                                        if (multi > 1)
                                        {
                                            doubleValue = (doubleValue / multi);
                                        }
                                    }
                                    catch
                                    {
                                        // An unparsable value sets row -20, so the line is
                                        // ignored.
                                        rowNr = -20;
                                        doubleValue = 0;
                                    }
                                }
                                // Rows from -1 to nrSubWork + 5 go to the main lists; G54.2 rows
                                // go to the additional lists.
                                if (rowNr > -2 && rowNr < nrSubWork + 6)
                                {
                                    // A comment takes 10 off once error is at least 10, a rotation
                                    // takes 2 off while it is above 11, and an axis value makes it
                                    // even. Example: comments first, then axis values: 13 → 3 → 2.
                                    // Axis values only: 13 → 12.
                                    if (error > 0)
                                    {
                                        if (bComment)
                                        {
                                            if (error >= 10)
                                            {
                                                error -= 10;
                                            }
                                        }
                                        else if (bPlane)
                                        {
                                            if (error > 11)
                                            {
                                                error -= 2;
                                            }
                                        }
                                        else if (axisIndex > -1)
                                        {
                                            if (error % 2 != 0)
                                            {
                                                error--;
                                            }
                                        }
                                    }
                                    if (bComment)
                                    {
                                        itemOffsetCorCommentList.Add(new ItemOffsetCorComment(rowNr, fktArg));
                                    }
                                    else if (bPlane)
                                    {
                                        itemOffsetCorValueList2.Add(new ItemOffsetCorValue(rowNr, axisNr, doubleValue));
                                    }
                                    else if (axisNr > -1)
                                    {
                                        // The highest axis number read decides the axis-count
                                        // prompt later.
                                        if (axisNr > maxPlaneNr)
                                        {
                                            maxPlaneNr = axisNr;
                                        }
                                        // Only axis values are scaled by the unit factor;
                                        // rotations and comments are taken as read.
                                        itemOffsetCorValueList1.Add(new ItemOffsetCorValue(rowNr, axisNr, doubleValue*inch_mm));
                                    }
                                }
                                else if (rowNr >= nrSubWork + 6)
                                {
                                    if (bComment)
                                    {
                                        itemAdOffsetCorCommentList.Add(new ItemOffsetCorComment(rowNr, fktArg));
                                    }
                                    else if (bPlane)
                                    {
                                        itemAdOffsetCorValueList2.Add(new ItemOffsetCorValue(rowNr, axisNr, doubleValue));
                                    }
                                    else if (axisNr > -1)
                                    {
                                        if (axisNr > maxPlaneNr)
                                        {
                                            maxPlaneNr = axisNr;
                                        }
                                        itemAdOffsetCorValueList1.Add(new ItemOffsetCorValue(rowNr, axisNr, doubleValue*inch_mm));
                                    }
                                }
                            }
                        }


                    }
                    rd.Close();
                    // Only entries for the main rows count as found. A file with G54.2 entries
                    // alone ends in the not-found message.
                    if ((itemOffsetCorCommentList.Count > 0) || (itemOffsetCorValueList1.Count > 0) || (itemOffsetCorValueList2.Count > 0))
                    {
                        // On a channel mismatch the user may continue. V2 files are then written
                        // to the file's channel, older files to this one.
                        if (chIndex != chIndexFile)
                        {
                            
                            if (TelmeDor.VELRETORMessageBox.Show(this, TelmeDor.CommonText.TextAskDontMatch + "\r\n" + TelmeDor.CommonText.TextChannelIndex + " (CH" +(chIndexFile+1) + "<>CH" + (chIndex+1) + ")\r\n"+TelmeDor.CommonText.TextContinue
                                , null, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button2) != VELRETORDialogResult.Yes)
                            {
                                return;
                            }
                            if (isV2)
                            {
                                chIndex = chIndexFile;
                            }
                        }
                        axisNr = CViewAxisList.GetViewAxisListCount(chIndex);//Geometrie-Achsen

                        // A differing axis count asks whether to continue, naming more or fewer
                        // axes. Axes beyond the channel's count are skipped when writing.
                        if (maxPlaneNr + 1 != axisNr)
                        {
                            
                            if (maxPlaneNr + 1 > axisNr)
                            {
                                if (TelmeDor.VELRETORMessageBox.Show(this, COffset_Language.ReadMoreAxis + " (" + (maxPlaneNr + 1) + " > " + axisNr + ")\r\n" + TelmeDor.CommonText.TextContinue
                                    , null, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button2) != VELRETORDialogResult.Yes)
                                {
                                    return;
                                }
                            }
                            else
                            {
                                if (TelmeDor.VELRETORMessageBox.Show(this, COffset_Language.ReadLessAxis + " (" + (maxPlaneNr + 1) + " < " + axisNr + ")\r\n" + TelmeDor.CommonText.TextContinue
                                    , null, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button2) != VELRETORDialogResult.Yes)
                                {
                                    return;
                                }
                            }
                        }

                        int n2=0;
                        if (COffsetInterface.EnabledDynamicWorkOffset[chIndex] == true)
                        {
                            n2 = 8;
                        }
                        // G54.2 entries in the file without G54.2 rows on the target channel, or
                        // G54.2 rows without such entries, ask before continuing.
                        if ((itemAdOffsetCorCommentList.Count > 0) || (itemAdOffsetCorValueList1.Count > 0) || (itemAdOffsetCorValueList2.Count > 0))
                        {
                            if (n2 == 0)
                            {
                                if (TelmeDor.VELRETORMessageBox.Show(this, TelmeDor.CommonText.TextNotFound +" G54.2 P1..P8 in Table!\r\n" + TelmeDor.CommonText.TextContinue
                                    , null, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button2) != VELRETORDialogResult.Yes)
                                {
                                    return;
                                }
                            }
                        }
                        else
                        {
                            if (n2 > 0)
                            {
                                if (TelmeDor.VELRETORMessageBox.Show(this, TelmeDor.CommonText.TextNotFound + " G54.2 P1..P8 in File!\r\n" + TelmeDor.CommonText.TextContinue
                                    , null, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button2) != VELRETORDialogResult.Yes)
                                {
                                    return;
                                }
                            }
                        }

                        // The write bracket opens only after every cancelling prompt has passed.
                        if (Config.NewSaveToFram)
                        {
                            AlnoTo.Direct.Channel.Tables.SetToolOffset_ImportStartStop(AlnoTo.Direct.Channel.Tables.TablesType.ID_WORKOFF, false);
                        }
                        string plusChannelStr = "";
                        if(MultiChannel)
                        {
                            plusChannelStr = "\r\n" + TelmeDor.CommonText.TextChannelIndex + " CH" + (chIndex + 1);
                        }
                        // Deleting all groups first is optional and defaults to No. DeleteAll is
                        // told not to bracket itself, since the import already has.
                        if (TelmeDor.VELRETORMessageBox.Show(this, TelmeDor.CommonText.TextAskDelAll + plusChannelStr
                            , null, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button2) == VELRETORDialogResult.Yes)
                        {
                            DeleteAll(false, chIndex);
                        }
                        // Values are written straight into WorkOffset; no undo entries are created
                        // for an import.
                        for (int i = 0; i < itemOffsetCorValueList1.Count; i++)
                        {
                            // CNC-Achse
                            axisIndex = AlnoTo.Channel.Positions.CalGlobalAxisIndex(itemOffsetCorValueList1[i].axisOrPlane, chIndex);
                            // Only axes with a global index below the channel's axis count are
                            // written.
                            if (axisIndex > -1 && itemOffsetCorValueList1[i].axisOrPlane<axisNr)
                            {
                                COffsetInterface.WorkOffset.Offset[itemOffsetCorValueList1[i].index, axisIndex] = itemOffsetCorValueList1[i].Value;
                            }
                        }
                        for (int i = 0; i < itemOffsetCorValueList2.Count; i++)
                        {
                            // Rotations are written by group and plane exactly as read.
                            COffsetInterface.WorkOffset.Rotate[chIndex, itemOffsetCorValueList2[i].index, itemOffsetCorValueList2[i].axisOrPlane] = itemOffsetCorValueList2[i].Value;
                        }
                        for (int i = 0; i < itemOffsetCorCommentList.Count; i++)
                        {
                            COffsetInterface.WorkOffset.Comment[chIndex, itemOffsetCorCommentList[i].index] = itemOffsetCorCommentList[i].Text;
                        }
                          

                        for (int i = 0; i < itemAdOffsetCorValueList1.Count; i++)
                        {
                            // CNC-Achse
                            axisIndex = AlnoTo.Channel.Positions.CalGlobalAxisIndex(itemAdOffsetCorValueList1[i].axisOrPlane, chIndex);
                            if (axisIndex > -1 && itemAdOffsetCorValueList1[i].axisOrPlane < axisNr)
                            {
                                COffsetInterface.WorkOffset.Offset[itemAdOffsetCorValueList1[i].index, axisIndex] = itemAdOffsetCorValueList1[i].Value;
                            }
                        }
                        for (int i = 0; i < itemAdOffsetCorValueList2.Count; i++)
                        {
                            COffsetInterface.WorkOffset.Rotate[chIndex, itemAdOffsetCorValueList2[i].index, itemAdOffsetCorValueList2[i].axisOrPlane] = itemAdOffsetCorValueList2[i].Value;
                        }
                        for (int i = 0; i < itemAdOffsetCorCommentList.Count; i++)
                        {
                            COffsetInterface.WorkOffset.Comment[chIndex, itemAdOffsetCorCommentList[i].index] = itemAdOffsetCorCommentList[i].Text;
                        }

                        // Closes the write bracket opened before the writes.
                        if (Config.NewSaveToFram)
                        {
                            AlnoTo.Direct.Channel.Tables.SetToolOffset_ImportStartStop(AlnoTo.Direct.Channel.Tables.TablesType.ID_WORKOFF, true);
                        }
                    }
                    else
                    {
                        TelmeDor.VELRETORMessageBox.Show(this, TelmeDor.CommonText.TextNotFound + "\r\n" + COffset_Language.Work_offset_table);
                    }
                    string dispString = COffset_Language.WindowCommonImp + " <- '" + filename + "'";
                    // The message uses the reduced error value and the 1-based target channel.
                    CMessages.SetMsgFromCSharp(0, 9, 121, error, 1 + chIndex, 0, 0.0f, dispString);
                }
            }
            catch (Exception ex)
            {
                // On any failure the reader is closed and the error is logged and shown.
                // ImportStartStop(true) is called when NewSaveToFram is set.
                if (rd != null) rd.Close();
                string stackult = TelmeDor.Config.GetMemoryException(ex);
                stackult=stackult+ " - "+ ex.StackTrace;
                CMessages.SetMsgFromCSharp(0, 9, 902, 11, 0, 0, 0.0f, stackult);
                try
                {
                    TelmeDor.VELRETORMessageBox.Show(null, stackult);
                }
                catch
                {
                }
                if (Config.NewSaveToFram)
                {
                    AlnoTo.Direct.Channel.Tables.SetToolOffset_ImportStartStop(AlnoTo.Direct.Channel.Tables.TablesType.ID_WORKOFF, true);
                }
            }
            // Runs after a completed or failed import; the early returns above skip it.
            base.ImportNCfiles(filename);
        }
        /// <summary>Select Goto row
        /// </summary>
        protected override void ScrollJump(int value, bool bFirstLine)
        {
            // The value is a G54.1 P number. It is capped at nrSubWork and shifted by basisNr to
            // the table row, so P5 goes to row 14. Values of 0 or less pass through unchanged.
            if (value > nrSubWork)
            {
                value = nrSubWork;
            }
            if (value > 0)
            {
                value += basisNr;
            }
            dataListViewTable.ScrollAuto(value, bFirstLine);
            // The base receives the table row, not the P number.
            base.ScrollJump(value, bFirstLine);
        }
        /// <summary>Delete this group from the offset
        /// </summary>
        /// <param name="p">Offset number</param>
        protected override void DelGroup(int p)
        {
            // While the work offset table is write-protected, a message is shown and nothing is
            // deleted.
            if (AlnoTo.Common.State.NCAccessProtect[(int)(AlnoTo.Channel.State._access.WriteWorkOffsetsTableProtect)] == true)
            {
                TelmeDor.VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc02_WOFFS);
                return;
            }

            // Negative rows, such as no selection, are ignored.
            if (p < 0)
            {
                return;
            }
            // p is a table row, and the label follows the row layout of SetControlProperties: p 2
            // prints G52, and p 4 to 9 print G54 to G59.
            string workoffsName = "";
           int nrDigits = (int)Math.Log10(nrSubWork) + 1;
            if (p > basisNr)
            {
                if (p > nrSubWork + basisNr)
                {
                    workoffsName = "G54.2 P" + ((p - nrSubWork - basisNr)).ToString();
                }
                else
                {
                    workoffsName = "G54.1 P" + ((p - basisNr)).ToString().PadLeft(nrDigits, '0');
                }
            }
            else
            {
                if (p == 0)
                {
                    workoffsName = COffset_Language.Offset_common;
                }
                else if (p == 1)
                {
                    workoffsName = COffset_Language.Offset_handwheel;
                }
                else if (p == 3)
                {
                    workoffsName = "G92";
                }
                else
                {
                    workoffsName = "G5" + p.ToString();
                }
            }
            // The confirmation defaults to No; only Yes clears the group and posts the message.
            if (TelmeDor.VELRETORMessageBox.Show(this, COffset_Language.DelThisGroup + "\r\n" + workoffsName, COffset_Language.DelGroup, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button2) == VELRETORDialogResult.Yes)
            {
                DelThisGroup(p, ChannelIndex);
                workoffsName = COffset_Language.WindowCommonClrgrp + ": " + workoffsName;
                MiriRel.CMessages.SetMsgFromCSharp(0, 9, 121,
                                6, 1 + ChannelIndex, 0, 0.0f, workoffsName);
            }
        }
        /// <summary>
        /// Clears one group, given by table row p, on channel chIndex. The common row and G54 and
        /// later rows set every axis offset, the three rotations and the comment to zero or empty,
        /// with undo entries. The handwheel, G52 and G92 rows reset the per-axis shift values
        /// through ActiveToolComp, without undo entries.
        /// </summary>
        private void DelThisGroup(int p, int chIndex)
        {
            if (chIndex < 0 || chIndex >= TelmeDor.Config.NumberOfChannels)
            {
                chIndex = ChannelIndex;
            }
            // Same row mapping as in the validating handler: row 0 gives -1, row 1 gives -4, row 2
            // gives -2, row 3 gives -3, and later rows give 0 upward.
            int rowNr=p-4;
            if (rowNr == -1)
            {
                rowNr = -3;
            }
            else if (rowNr == -3)
            {
                rowNr = -4;
            }
            else if (rowNr == -4)
            {
                rowNr = -1;
            }

            int NrOfaxes = CViewAxisList.GetViewAxisListCount(chIndex);
            int axIndex = 0;
            double actOffs = 0;
            double newHndlOffs = 0;
            // The selector is 0 for G52, 1 for G92 and 2 for handwheel, as in the validating
            // handler. Other rows do not use it.
            int AxHndlOffSet = -2 - rowNr;
            for (int ax = 0; ax < NrOfaxes; ax++)
            {
                axIndex = AlnoTo.Channel.Positions.CalGlobalAxisIndex(ax, chIndex);
                
                if (axIndex > -1)
                {
                    if (rowNr >= -1)
                    {
                        actOffs = COffsetInterface.WorkOffset.Offset[rowNr, axIndex];
                        COffsetInterface.WorkOffset.Offset[rowNr, axIndex] = 0;
                        SendUndoList(chIndex, rowNr, ax, -1, actOffs, 0, "", "", COffset.UndoType.Woffoffset, " :" + COffset_Language.DelGroup);
                    }
                    else // Hndl
                    {
                        newHndlOffs = 0;
                        if (rowNr == -3)
                        {
                            // G92 is reset by passing the negative of its current value, in line
                            // with the G92 set call taking a change. If the read fails, 0 is
                            // passed. Example: G92 at 4 passes -4.
                            if (ActiveToolComp.GetWorkShiftSet((sbyte)AxHndlOffSet, axIndex, ref newHndlOffs) != 1)
                            {
                                newHndlOffs = 0;
                            }
                            else
                            {
                                newHndlOffs *= -1;
                            }
                        }
                        ActiveToolComp.SetWorkShiftSet((sbyte)AxHndlOffSet, axIndex, newHndlOffs);
                    }
                }
            }
            // Rotations and comments exist only for the common row and offset rows, so the shift
            // rows stop here.
            if (rowNr >= -1)
            {
                for (int plane = 0; plane < 3; plane++)
                {
                    actOffs = COffsetInterface.WorkOffset.Rotate[chIndex, rowNr, plane];
                    COffsetInterface.WorkOffset.Rotate[chIndex, rowNr, plane] = 0;
                    // Rotation undo entries use axis -1 and the plane number.
                    SendUndoList(chIndex, rowNr, -1, plane, actOffs, 0, "", "", COffset.UndoType.WoffRotate, " :" + COffset_Language.DelGroup);
                }
                string oldComment = COffsetInterface.WorkOffset.Comment[chIndex, rowNr];
                COffsetInterface.WorkOffset.Comment[chIndex, rowNr] = "";
                SendUndoList(chIndex, rowNr, 0, -1, 0, 0, oldComment, "", COffset.UndoType.WoffComment, " :" + COffset_Language.DelGroup);
            }
        }
        /// <summary>
        /// Builds one undo record from its arguments, stamped with the current time and the undo
        /// label plus plusComment. It is queued only when the value or the comment changed.
        /// Clearing an offset already at 0 with an empty comment records nothing.
        /// </summary>
        private void SendUndoList(int chIndex, int OffsetNumber, int LocalAxisNumber, int planeNumber, double OldValue, double NewValue, string OldComment, string NewComment, COffset.UndoType UndoType, string plusComment)
        {
            COffset.WoffUndoVal undo=new CynoNex.COffset.WoffUndoVal();
            undo.OldOffsetValue = OldValue;
            undo.NewOffsetValue = NewValue;
            undo.OldCommentValue = OldComment;
            undo.NewCommentValue = NewComment;
            undo.ChannelIndex = chIndex;
            undo.OffsetNumber = OffsetNumber;
            undo.LocalAxisNumber = LocalAxisNumber;
            undo.PlaneNumber = planeNumber;
            undo.Type = UndoType;
            undo.Comment = System.DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_WoffEdit;
            if (plusComment != null && plusComment.Length > 0)
            {
                undo.Comment += plusComment;
            }
            if (undo.OldOffsetValue != undo.NewOffsetValue || undo.OldCommentValue != undo.NewCommentValue)
            {
                COffset.WoffToUndoList(undo);
            }
        }

        #endregion Construct
        #region Dispose

        /// <summary>Clean up any resources being used.</summary>
        protected override void Dispose( bool disposing )
		{
			// The designer container is disposed only on an explicit Dispose call, then the base
			// releases its own resources.
			if ( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose (disposing);
		}

		#endregion

		#region Designer

		/// <summary>Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Text = "FWoffTable";
            AutoScroll = false;

        }
		#endregion
	}
}
