/*
 * Shows and edits the 500 global macro variables #500 to #999 of one channel in a two-column grid
 * of value and comment, where grid row r maps to variable r + 500. Reads and writes go first
 * through Direct.Channel.MacroVariables, and when a get or set does not return 1 the code falls
 * back to the TortaTro.Variable500 arrays, indexed [variable, channel]. Each value carries a flag
 * byte read through CMath.IntBits: index 0 is the null flag (#0), index 1 the incremental flag
 * (leading I), and the byte shifted right by two holds a decimal-digit count. Edits, clears and
 * nulls add undo entries through parent.VarToUndoList and log lines through CMessages, and rows
 * from ProtectStart to ProtectEnd are marked " -r" and refused. ExportAll writes an NC text file
 * that ImportNcFile parses back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using TelmeDor;
using System.Globalization;
using CalraDor;
using System.IO;
using AlnoTo;
using Direct = AlnoTo.Direct;
using Common = AlnoTo.Common;
using AlnoTo.Parameters;
using System.Diagnostics;
using TortaTro;
using MiriRel;
using GalveNia;

namespace SyroNex
{
    /// <summary>
    /// Window for the #500 range. It holds the current write-protected row range, the stored column
    /// widths for each channel, and the load-time widths used to tell whether the user resized a
    /// column.
    /// </summary>
    public class FVar500 : FVarCommon
    {

        /// <summary>
        /// First grid row of the write-protected range, 0-based, so the variable is ProtectStart +
        /// 500. It is copied from parent.ParWriteStart for the current channel. Edits, clears and
        /// nulls skip rows from ProtectStart through ProtectEnd inclusive, and a value below 0
        /// makes RefreshProtectVarName skip relabelling.
        /// </summary>
        private int ProtectStart;
        /// <summary>
        /// Last protected grid row, inclusive, copied from parent.ParWriteEnd; if it is below
        /// ProtectStart, no row falls in the range.
        /// </summary>
        private int ProtectEnd;

        /// <summary>
        /// Width of the value column captured after OnLoad. ColumnsWidthsSet compares the current
        /// width with it to decide whether the user changed the column.
        /// </summary>
        private int initWidth;
        /// <summary>
        /// Width of the comment column captured after OnLoad; it is compared only when WidthComFill
        /// is false.
        /// </summary>
        private int initWidthCom;

        private IContainer components;
		
		/// <summary>
		/// Default value column width in pixels. The comment column defaults to defWidth + 100, so
		/// 220, and ColumnsWidthsSet treats a comment width of exactly 220 as the untouched
		/// default.
		/// </summary>
		private int defWidth = 120;
        /// <summary>
        /// Stored column widths for each channel as a "value;comment;" string, for example
        /// "150;-1;". It is static, so all windows of this type share one entry per channel. An
        /// empty entry means default widths, and a null entry leaves the current widths as they
        /// are.
        /// </summary>
        public static string[] ColumnWidthArr = new string[Config.NumberOfChannels];
        /// <summary>
        /// Value column width taken from ColumnWidthArr. -1 means no stored width, so
        /// SetControlProperties starts from defWidth and then stretches the column into spare
        /// space.
        /// </summary>
        int widthVal = -1;
		/// <summary>
		/// Comment column width taken from ColumnWidthArr; -1 means no stored width and the default
		/// of defWidth + 100 applies.
		/// </summary>
		int widthCom = -1;
        /// <summary>
        /// When true, ColumnsWidthsSet saves -1 for the last column, so its width is never stored
        /// as a fixed value.
        /// </summary>
        public static bool WidthComFill = true;

        #region Init

        /// <summary>
        /// Builds the window for one variable list and channel, then hooks the timer, grid
        /// validation and parameter-change events. OnClosed removes the same three handlers, so any
        /// handler added here needs a matching removal there.
        /// </summary>
        public FVar500(
            CVariable initParent,
            Int32 initIndex, 
            Int32 initChIndex,
            FormClassEnum initFormclass,
            string initComment)
            : base(initParent, initIndex, initChIndex, initFormclass, initComment)
        {
            // Set before InitializeComponent; the later assignment from initFormclass is the value
            // that remains.
            FormClass = FormClassEnum.R500;

            InitializeComponent();


            Index = initIndex;
            FormClass = initFormclass;
            ChannelIndex = initChIndex;
            Comment = initComment;
            parent = initParent;
            // ------------------
            miviewvarcclear.Enabled = true;
            // The save menu item is enabled only when NCplatformID equals 2, while the clear item
            // is always enabled.
            miviewvarsave.Enabled = Direct.Config.NCplatformID == 2;
            // ------------------

            TimerTick += new TimerEvent(FVar500_TimerTick);
            // Every cell edit passes through dataListViewVar_ValidatingData, which can reject it
            // by setting e.Cancel.
            dataListViewVar.ValidatingData += new DataListView.CancelDataEventHandler(dataListViewVar_ValidatingData);
            // A parameter change can move the write-protected range or change the common count
            // shown in the row headers, so the window listens for it.
            Params.EventParModified += new Params.EventParModifiedDelegate(NCTEventClass_EventParModified);

            HelpId = "532";
            Caption = FVarCommon_Language.Titel500;
        }

        #endregion


        /// <summary>
        /// Acts only when listindex is negative or between 1700 and 1703 inclusive; other list
        /// indexes are ignored. It relabels protected rows only when the stored range differs from
        /// the parent's range for this channel. It recopies ParCommon500 into the grid's row
        /// headers on every matching event.
        /// </summary>
        private void NCTEventClass_EventParModified(Int32 listindex, Int32 valueindex)
        {
            if (listindex < 0 || (listindex >= 1700 && listindex <= 1703))
            {
                // The event can arrive while no parent or grid is set, so both are checked before
                // use.
                if (parent != null && dataListViewVar != null)
                {
                    if (ProtectStart != parent.ParWriteStart[ChannelIndex] || ProtectEnd != parent.ParWriteEnd[ChannelIndex])
                    {
                        RefreshProtectVarName();
                    }
                    dataListViewVar.RowHeadersCommon = parent.ParCommon500;
                }
            }
        }
        /// <summary>
        /// A channel switch must redo the channel-specific parts of the grid: the common count in
        /// the row headers and the protected row range. Nothing happens when the value is
        /// unchanged, and without a parent only the base value changes.
        /// </summary>
        public override Int32 ChannelIndex
        {
            get
            {
                return base.ChannelIndex;
            }
            set
            {
                if (base.ChannelIndex != value)
                {
                    base.ChannelIndex = value;
                    if (parent == null)
                    {
                        return;
                    }
                    dataListViewVar.RowHeadersCommon = parent.ParCommon500;
                    // Uses value, which equals ChannelIndex after the base assignment above, to
                    // index the parent's per-channel range arrays.
                    if (ProtectStart != parent.ParWriteStart[value] || ProtectEnd != parent.ParWriteEnd[value])
                    {
                        RefreshProtectVarName();
                    }
                }
            }
        }

        #region Var

        /// <summary>
        /// Dataview ValidatingData
        /// </summary>
        private void dataListViewVar_ValidatingData(object sender, string strValSet, Int32 id, Int32 row, Int32 col, CancelEventArgs e)
        {
            // Checked first: while macro-variable access is locked, every edit to a value or
            // comment is refused with a message. Otherwise the user must pass permission level 2,
            // and without it the edit is cancelled without a message.
            if (Common.State.NCAccessProtect[(int)AlnoTo.Common.CommonConst.NcAccessProtectIndex.MacroVariable])
            {
                TelmeDor.VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc06_MAC);
                e.Cancel = true;
            }
            else if (CUser.GetPermissions(this, 2))
            {
                // Rows inside the write-protected range are rejected silently; their row label
                // already shows " -r".
                if (row >= ProtectStart && row <= ProtectEnd)
                {
                    e.Cancel = true;
                    return;
                }
                // ------------------------------------------------------------
                string strMessage;
                // ------------------------------------------------------------
                if (col == 1)	//Comment
                {
                    CVariable.VarUndoVal stVarUndoValue = new CVariable.VarUndoVal();

                    stVarUndoValue.OldCommentValue = TortaTro.TortaTro.Variable500.Comment[(row + 500), ChannelIndex];
                    TortaTro.TortaTro.Variable500.Comment[(row + 500), ChannelIndex] = strValSet;
                    stVarUndoValue.NewCommentValue = TortaTro.TortaTro.Variable500.Comment[(row + 500), ChannelIndex];

                    stVarUndoValue.ChannelIndex = ChannelIndex;
                    stVarUndoValue.Comment = DateTime.Now.ToString("HH:mm:ss") + " #500 " + FVarCommon_Language.Comment_Edit;
                    stVarUndoValue.VariabelNumber = row + 500;
                    stVarUndoValue.Type = 5;
                    // A Type 5 (comment) undo entry is added only when the text actually changed,
                    // so re-entering the same comment leaves the undo list as it was.
                    if (stVarUndoValue.OldCommentValue != stVarUndoValue.NewCommentValue)
                    {
                        parent.VarToUndoList(stVarUndoValue);
                    }

                    // Produces a line such as "COMMENT[#512] =old -> new". PadLeft(3) adds no
                    // zeros here, because every number from 500 to 999 already has three digits.
                    strMessage = "COMMENT[#" + (row + 500).ToString().PadLeft(3, '0') + "] =";
                    strMessage += stVarUndoValue.OldCommentValue + " -> " + stVarUndoValue.NewCommentValue;
                    CMessages.SetMsgFromCSharp(0, 9, 120, 0, ChannelIndex + 1, 0, (Double)0, strMessage);
                    return;
                }

                // Value
                Boolean incremental = false;
                // Input syntax for a value: an empty string makes the variable null (#0), and a
                // leading "#" hands the rest to GetVariablesValue. After that, a leading "I" or
                // "i" marks an incremental entry that is added to the old value. For example,
                // "I0.5" becomes an incremental entry with text "0.5".
                string strSet = strValSet;
                if (strSet.Length > 0)
                {
                    if (strSet[0].ToString() == "#")
                    {
                        strSet = strSet.Remove(0, 1);
                        strSet = GetVariablesValue(strSet);
                    }
                }
                if (strSet.Length > 0)
                {
                    if (strSet[0].ToString().ToUpper() == "I")
                    {
                        incremental = true;
                        strSet = strSet.Remove(0, 1);
                    }
                }
                strSet = strSet.Replace(',', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                strSet = strSet.Replace('.', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                try
                {
                    CVariable.VarUndoVal stVarUndoValue = new CVariable.VarUndoVal();
                    CMath.IntBits nullIncr = new CMath.IntBits(0);
                    byte vNullIncr = (byte)0;

                    #region get old value
                    // Reads the old value and flags before writing so the undo entry can restore
                    // them. A return of 1 means the direct interface supplied them; otherwise the
                    // local arrays do.
                    if (Direct.Channel.MacroVariables.GetMacroGlobalVar(row+500, ChannelIndex, ref stVarUndoValue.OldVariableValue, ref vNullIncr) == 1)
                    {
                        nullIncr.IntNumber = vNullIncr;
                    }
                    else
                    {
                        stVarUndoValue.OldVariableValue = TortaTro.TortaTro.Variable500.Value[(row + 500), ChannelIndex];
                        nullIncr.IntNumber = TortaTro.TortaTro.Variable500.Null[(row + 500), ChannelIndex];
                    }
                    // IntBits index 0 is read as the null flag and index 1 as the incremental
                    // flag; every path in this class uses the same split.
                    stVarUndoValue.OldVariableNull = nullIncr[0];
                    stVarUndoValue.OldVariableIncr = nullIncr[1];
                    #endregion

                    #region set new vaule
                    // Empty input writes 0.0 with flag 1, which is the null state. On fallback
                    // only the local Null byte is set to 1, and the stored local value stays as it
                    // was.
                    if (strSet == "")
                    {
                        if (Direct.Channel.MacroVariables.SetMacroGlobalVar(row + 500, ChannelIndex, 0.0, 1) != 1)
                        {
                            TortaTro.TortaTro.Variable500.Null[(row + 500), ChannelIndex] = 1;
                        }
                    }
                    else
                    {
                        Double formatnew = 0.0;
                        Double temp = 0.0;

                        temp = Convert.ToDouble(strSet);
                        // Formats the parsed number with 99 fixed decimals and trims trailing
                        // zeros, giving a canonical text from which the decimal-digit count is
                        // measured. Example: "1,50" parses to 1.5, which formats as 1.5000… and
                        // trims to "1.5", giving a count of 1. The input "3" trims to "3." and
                        // gives 0.
                        string tt = temp.ToString("F99").TrimEnd("0".ToCharArray());
                        tt = tt.Replace(",", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
                        tt = tt.Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
                        if (tt != strSet)
                        {
                            strSet = tt;
                        }

                        // The digit count is the number of characters after the separator, or 0
                        // when there is no separator; a count above 64 is set to 0.
                        var formatdigit = strSet.Length;
                        var formatpoint = strSet.IndexOf(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
                        if (formatpoint > -1)
                        {
                            formatdigit = formatdigit - formatpoint - 1;
                        }
                        else
                        {
                            formatdigit = 0;
                        }

                        if (formatdigit > 64)
                        {
                            formatdigit = 0;
                        }

                        // For an incremental entry on a non-null variable, the stored value is old
                        // + typed value, the incremental flag is taken from the old value, and the
                        // digit count is the larger of the two. Example: old 1.25 with flags 8
                        // (two digits, not incremental) and input "I0.5" give 1.75, two digits,
                        // flags 8. On a null variable the typed value is stored as it is, with the
                        // incremental flag set.
                        if (incremental && !stVarUndoValue.OldVariableNull)
                        {
                            formatnew = stVarUndoValue.OldVariableValue;

                            incremental = stVarUndoValue.OldVariableIncr;

                            if ((nullIncr.IntNumber >> 2) > formatdigit)
                            {
                                formatdigit = (nullIncr.IntNumber >> 2);
                            }
                        }

                        // Moves the digit count above the two flag bits. Two digits become 8, and
                        // the incremental flag adds 2, giving 10.
                        formatdigit <<= 2;

                        if (incremental)
                        {
                            vNullIncr = (byte)(2 + formatdigit);
                        }
                        else
                        {
                            vNullIncr = (byte)(formatdigit);
                        }

                        // When the direct set does not return 1, the local arrays receive the
                        // value and the full flag byte instead.
                        if (Direct.Channel.MacroVariables.SetMacroGlobalVar(row + 500, ChannelIndex, (temp + formatnew), vNullIncr) != 1)
                        {
                            TortaTro.TortaTro.Variable500.Value[(row + 500), ChannelIndex] = temp + formatnew;
                            TortaTro.TortaTro.Variable500.Null[(row + 500), ChannelIndex] = vNullIncr;
                        }
                    }
                    #endregion

                    #region get new value
                    // Reads the variable back after writing, so the undo entry and the log show
                    // what was actually stored rather than what was requested.
                    if (Direct.Channel.MacroVariables.GetMacroGlobalVar(row + 500, ChannelIndex, ref stVarUndoValue.NewVariableValue, ref vNullIncr) == 1)
                    {
                        nullIncr.IntNumber = vNullIncr;
                    }
                    else
                    {
                        stVarUndoValue.NewVariableValue = TortaTro.TortaTro.Variable500.Value[(row + 500), ChannelIndex];
                        nullIncr.IntNumber = TortaTro.TortaTro.Variable500.Null[(row + 500), ChannelIndex];
                    }
                    stVarUndoValue.NewVariableNull = nullIncr[0];
                    stVarUndoValue.NewVariableIncr = nullIncr[1];
                    #endregion

                    stVarUndoValue.ChannelIndex = ChannelIndex;
                    stVarUndoValue.Comment = DateTime.Now.ToString("HH:mm:ss") + " #500 " + FVarCommon_Language.Edit;
                    stVarUndoValue.VariabelNumber = row + 500;
                    stVarUndoValue.Type = 4;

                    // A Type 4 (value) undo entry is recorded only if the value, the null flag or
                    // the incremental flag changed.
                    if (stVarUndoValue.OldVariableValue != stVarUndoValue.NewVariableValue
                        || stVarUndoValue.OldVariableIncr != stVarUndoValue.NewVariableIncr
                        || stVarUndoValue.OldVariableNull != stVarUndoValue.NewVariableNull)
                    {
                        parent.VarToUndoList(stVarUndoValue);
                    }

                    // Builds a log line such as "#512 =1.25 -> 1.75 (I0.5)". A null side shows
                    // "#0", an incremental side gets a leading I, commas become dots, and the raw
                    // user input is appended in parentheses.
                    strMessage = "#" + (row + 500).ToString().PadLeft(3, '0') + " =";
                    if (stVarUndoValue.OldVariableNull)
                    {
                        strMessage += "#0";
                    }
                    else
                    {
                        if (stVarUndoValue.OldVariableIncr) { strMessage += "I"; }
                        strMessage += stVarUndoValue.OldVariableValue.ToString().Replace(",", ".");
                    }
                    strMessage += " -> ";
                    if (stVarUndoValue.NewVariableNull)
                    {
                        strMessage += "#0";
                    }
                    else
                    {
                        if (stVarUndoValue.NewVariableIncr) { strMessage += "I"; }
                        strMessage += stVarUndoValue.NewVariableValue.ToString().Replace(",", ".");
                    }
                    strMessage += " (" + strValSet + ")";
                    CMessages.SetMsgFromCSharp(0, 9, 120, 0, ChannelIndex + 1, 0, (Double)0, strMessage);
                }
                catch (Exception e_catched)
                {
                    // Any failure in parsing or writing ends here and is logged and shown as an
                    // invalid value. The message box call has its own catch, so a failure to show
                    // it does not leave the handler.
                    string msg = Config.GetMemoryException(e_catched);
                    CMessages.SetMsgFromCSharp(0, 9, 902, 10, 0, 0, (Double)0, "Var: " + msg);
                    try
                    {
                        VELRETORMessageBox.Show(this, FVarCommon_Language.Invalid_Value + "\r\n" + msg);
                    }
                    catch { }
                }
                // ------------------------------------------------------------
            }
            else
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Updates display by timer
        /// </summary>
        private void FVar500_TimerTick(object sender, EventArgs e)
        {
            // Refreshes only the rows currently visible, from VisibleItemsMin through
            // VisibleItemsMax inclusive and bounded by Items.Count. It does nothing while Opened
            // is false.
            if (Opened == false) return;

            Double tVarValue500 = 0;
            Byte tNullIncr500 = 0;
            CMath.IntBits nullIncr500 = new CMath.IntBits(0);
            Int32 iret500;
            Int32 iformat;
            String strformat;

            for (Int32 i = dataListViewVar.VisibleItemsMin; i < dataListViewVar.Items.Count; i++)
            {
                if (i > dataListViewVar.VisibleItemsMax) { break; }

                // Uses the same read order as editing: the direct interface first. When it does
                // not return 1, the flags and later the value come from the local arrays.
                iret500 = Direct.Channel.MacroVariables.GetMacroGlobalVar(i + 500, ChannelIndex, ref tVarValue500, ref tNullIncr500);
                if (iret500 == 1)
                {
                    nullIncr500.IntNumber = tNullIncr500;
                }
                else
                {
                    nullIncr500.IntNumber = TortaTro.TortaTro.Variable500.Null[i + 500, ChannelIndex];
                }

                // A null variable shows an empty value cell, but its comment is still refreshed
                // below.
                if (nullIncr500[0])
                {
                    dataListViewVar.Items[i].SubItems[0].Text = "";
                }
                else
                {
                    // Chooses the number format. With EnableNrFormat, the digit count comes from
                    // the variable's own flags (flags >> 2) when EnabledRTPrecision is set,
                    // otherwise from the channel's ParamPrecision. A count of 63 gives "F0", 62
                    // gives "", 1 to 61 give "F" plus the count, and anything outside 0 to 63
                    // gives FormatDigitDefault, or "F3" when that is empty. Example: flags 8 give
                    // 2, so "F2" shows 1.75 as "1.75".
                    if (EnableNrFormat)
                    {
                        if (TortaTro.TortaTro.EnabledRTPrecision)
                        {
                            iformat = nullIncr500.IntNumber >> 2;
                        }
                        else
                        {
                            iformat = TortaTro.TortaTro.ParamPrecision[ChannelIndex];
                        }

                        if (iformat < 64 && iformat >= 0)
                        {
                            if (iformat == 63)
                            {
                                strformat = "F0";
                            }
                            else if (iformat == 62)
                            {
                                strformat = "";
                            }
                            else
                            {
                                strformat = "F" + iformat;
                            }
                        }
                        else
                        {
                            strformat = FormatDigitDefault;
                            if (strformat.Length == 0)
                            {
                                strformat = "F3";
                            }
                        }

                        // A count of 0 or less always ends with the general format, overriding the
                        // choices above.
                        if (iformat <= 0)
                        {
                            strformat = "";
                        }
                    }
                    else
                    {
                        // Without EnableNrFormat, the pattern "0." followed by 339 '#' shows every
                        // significant decimal and no trailing zeros, so 1.5 shows as "1.5".
                        strformat = "0." + (new string('#', 339));
                    }

                    // The value comes from the local array only when the direct read failed;
                    // otherwise tVarValue500 already holds it.
                    if (iret500 != 1)
                    {
                        tVarValue500 = TortaTro.TortaTro.Variable500.Value[i + 500, ChannelIndex];
                    }

                    // Incremental values get a leading "I". Commas are replaced by dots, so the
                    // cell uses a dot whatever the culture.
                    if (nullIncr500[1])
                    {
                        dataListViewVar.Items[i].SubItems[0].Text = "I" + tVarValue500.ToString(strformat).Replace(",", ".");
                    }
                    else
                    {
                        dataListViewVar.Items[i].SubItems[0].Text = tVarValue500.ToString(strformat).Replace(",", ".");
                    }
                }

                // The comment column always comes from the local array, also for null variables.
                dataListViewVar.Items[i].SubItems[1].Text = TortaTro.TortaTro.Variable500.Comment[i + 500, ChannelIndex];
            }
        }

        #endregion

        #region set Colums

        /// <summary>
        /// Sets some internal default things
        /// </summary>
        public override void SetControlProperties()
        {
            // Rebuilds the grid: it clears columns and rows, adds the value and comment columns,
            // fits their widths, then adds 500 rows labelled "#500" to "#999", with protected rows
            // suffixed " -r". Stored widths in widthVal and widthCom take precedence over the
            // defaults when they are positive.
            dataListViewVar.Columns.Clear();
            dataListViewVar.Items.Clear();

            dataListViewVar.Columns.Add(new DataListView.DataColumnItem());
            dataListViewVar.Columns[0].Text = FVarCommon_Language.Value;
            dataListViewVar.Columns[0].CellType = CellType.TextBox;
            dataListViewVar.Columns[0].TextAlign = TextAlignH.Center;
            if (widthVal > 0)
            {
                dataListViewVar.Columns[0].Width = widthVal;
            }
            else
            {
                dataListViewVar.Columns[0].Width = defWidth;
            }
            dataListViewVar.Columns[0].ComboList = new DataListView.DataComboList();
            dataListViewVar.Columns[0].ComboList.Add("False");
            dataListViewVar.Columns[0].ComboList.Add("True");
            dataListViewVar.Columns[0].ComboList.Add("True");
            dataListViewVar.Columns[0].ComboList.Add("True");
            dataListViewVar.Columns[0].ComboList.Add("True");

            dataListViewVar.Columns.Add(new DataListView.DataColumnItem());
            dataListViewVar.Columns[1].Text = FVarCommon_Language.Comment;
            dataListViewVar.Columns[1].CellType = CellType.TextBox;
            dataListViewVar.Columns[1].TextAlign = TextAlignH.Center;
            if (widthCom > 0)
            {
                dataListViewVar.Columns[1].Width = widthCom;
            }
            else
            {
                dataListViewVar.Columns[1].Width = defWidth + 100;
            }
            dataListViewVar.Columns[1].ComboList = new DataListView.DataComboList();
            dataListViewVar.Columns[1].ComboList.Add("True");

            dataListViewVar.RowHeadersText = FVarCommon_Language.Variables;
            dataListViewVar.RowHeadersTextMax = "#1111111";

            // With no stored value width, the value column takes the spare width: the list width
            // minus row header, comment column and scroll bar. Example: width 600, header 80,
            // comment 220, scroll 20 gives 600 > 440, so the value column becomes 600 − 320 = 280.
            // A result of 5 or less is not applied.
            if (widthVal < 0)
            {
                if (dataListViewVar.Width > dataListViewVar.RowHeadersFixWidth + dataListViewVar.Columns[0].Width + dataListViewVar.Columns[1].Width + scrollwidth)
                {
                    int mid = dataListViewVar.Width - (dataListViewVar.RowHeadersFixWidth + dataListViewVar.Columns[1].Width + scrollwidth);

                    if (mid > 5)
                    {
                        dataListViewVar.Columns[0].Width = mid;
                    }
                }
            }

            // Applies the same fill rule to the comment column, after the value column may already
            // have grown. In the example above, 80 + 280 + 220 + 20 equals 600, so the comment
            // column keeps 220. It grows mainly when a stored width fixed the value column.
            if (widthCom < 0)
            {
                if (dataListViewVar.Width > dataListViewVar.RowHeadersFixWidth + dataListViewVar.Columns[0].Width + dataListViewVar.Columns[1].Width + scrollwidth)
                {
                    int mid = dataListViewVar.Width - (dataListViewVar.RowHeadersFixWidth + dataListViewVar.Columns[0].Width + scrollwidth);

                    if (mid > 5)
                    {
                        dataListViewVar.Columns[1].Width = mid;
                    }
                }
            }
            dataListViewVar.CaptionText = this.Text;

            // The protected range is captured here; edit checks and RefreshProtectVarName compare
            // against these copies.
            ProtectStart = parent.ParWriteStart[ChannelIndex];
            ProtectEnd = parent.ParWriteEnd[ChannelIndex];
            string sr = "";
            // Row i shows variable i + 500. Each row gets one empty subitem per column, so the
            // SubItems[0] and SubItems[1] written by the timer refresh exist.
            for (Int32 i = 0; i < 500; i++)
            {
                if (i >= ProtectStart && i <= ProtectEnd)
                {
                    sr = " -r";
                }
                else
                {
                    sr = "";
                }
                dataListViewVar.Items.Add(new DataListViewItem());
                dataListViewVar.Items[i].Text = "#" + (i + 500).ToString() + sr;

                for (Int32 y = 0; y < dataListViewVar.Columns.Count; y++)
                {
                    dataListViewVar.Items[i].SubItems.Add("");
                }
            }
            // Hands the parent's ParCommon500 to the grid's row headers; channel changes and
            // parameter events send it again.
            dataListViewVar.RowHeadersCommon = parent.ParCommon500;
            dataListViewVar.InvalidateColumn();

            base.SetControlProperties();
        }
        #region Columns Widths Set & Get

        /// <summary>
        /// Parses ColumnWidthArr for the current channel into widthVal and widthCom. Example:
        /// "150;-1;" splits into "150", "-1" and "", giving widthVal 150 and widthCom -1. Empty
        /// parts count as 0, and values of 0 or less become -1. An empty string resets both to -1,
        /// a null entry returns before the base call, and a parse error leaves both unchanged.
        /// </summary>
        protected override void ColumnsWidthsGet()
        {
            try
            {
                if (ColumnWidthArr == null) { return; }
                if (ColumnWidthArr[ChannelIndex] == null) { return; }

                if (ColumnWidthArr[ChannelIndex].Length == 0)
                {
                    widthVal = -1;
                    widthCom = -1;
                    return;
                }
                string[] sep = ColumnWidthArr[ChannelIndex].Split(';');
                int[] tmp = new int[sep.Length];
                for (int x = 0; x < sep.Length; x++)
                {
                    if (sep[x].Length > 0)
                    {
                        tmp[x] = Convert.ToInt32(sep[x]);
                    }
                }
                if (tmp.Length > 0)
                {
                    if (tmp[0] > 0)
                    {
                        widthVal = tmp[0];
                    }
                    else
                    {
                        widthVal = -1;
                    }
                }
                else
                {
                    widthVal = -1;
                }
                if (tmp.Length > 1)
                {
                    if (tmp[1] > 0)
                    {
                        widthCom = tmp[1];
                    }
                    else
                    {
                        widthCom = -1;
                    }
                }
                else
                {
                    widthCom = -1;
                }
            }
            catch { }

            base.ColumnsWidthsGet();
        }
        /// <summary>
        /// Writes the current widths back to ColumnWidthArr for this channel as "w0;w1;"; columns
        /// 150 and 260 with WidthComFill true give "150;-1;". If the value column still has its
        /// load-time width, no width was stored, and the comment column is at its 220 default, an
        /// empty string is saved instead. NeedSaving500 is set only when the string differs from
        /// the stored one.
        /// </summary>
        protected override void ColumnsWidthsSet()
        {
            try
            {
                if (ColumnWidthArr == null) { return; }

                if (dataListViewVar.Columns.Count == 0)
                {
                    return;
                }
                bool changed = false;
                string sepa = "";
                int width = -1;
                for (int x = 0; x < dataListViewVar.Columns.Count; x++)
                {
                    width = dataListViewVar.Columns[x].Width;
                    if (x != dataListViewVar.Columns.Count - 1)
                    {
                        if (dataListViewVar.Columns[x].Width != initWidth)
                        {
                            changed = true;
                        }
                    }
                    else
                    {
                        if (WidthComFill)
                        {
                            width = -1;
                        }
                        else
                        {
                            if (dataListViewVar.Columns[x].Width != initWidthCom)
                            {
                                changed = true;
                            }
                        }
                    }
                    sepa += width + ";";
                }
                if (changed == false)
                {
                    if (widthVal < 0)
                    {
                        if (dataListViewVar.Columns.Count > 1)
                        {
                            if (dataListViewVar.Columns[1].Width == defWidth + 100)
                            {
                                sepa = "";
                            }
                        }
                    }
                }
                if (ColumnWidthArr[ChannelIndex] == null || ColumnWidthArr[ChannelIndex].Length != sepa.Length || ColumnWidthArr[ChannelIndex] != sepa)
                {
                    ColumnWidthArr[ChannelIndex] = sepa;
                    CVariable.NeedSaving500 = true;
                }
            }
            catch { }
            base.ColumnsWidthsSet();
        }
        #endregion

        #endregion

        #region Menu

        /// <summary>
        /// Opens another window only in multi-channel setups, passing -2 - ChannelIndex to
        /// EventNewWindowFire, for example -3 for channel index 1.
        /// </summary>
        public override void miviewvarnew_Command()
        {
            if (MultiChannel)
            {
                EventNewWindowFire(-2 - ChannelIndex);
            }
        }

        /// <summary>
        /// OnClosed 
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            // Removing a newly created delegate works because delegates compare equal when target
            // and method match. Without these removals the handlers would stay attached after the
            // window closes.
            TimerTick -= new TimerEvent(FVar500_TimerTick);
            dataListViewVar.ValidatingData -= new DataListView.CancelDataEventHandler(dataListViewVar_ValidatingData);
            Params.EventParModified -= new Params.EventParModifiedDelegate(NCTEventClass_EventParModified);

            base.OnClosed(e);
        }

        /// <summary>
        /// The caption follows a language change only once loading has finished; before that,
        /// OnLoad sets it.
        /// </summary>
        protected override void SetLanguageModified()
        {
            base.SetLanguageModified();
            if (GetAfterLoad())
            {
                Caption = FVarCommon_Language.Titel500;
            }
        }

        /// <summary>
        /// With fewer than two used channels, the new-window menu entry is disabled. The timer
        /// handler is called once directly so values appear without waiting for the first tick; it
        /// only does work if Opened is already true.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            Caption = FVarCommon_Language.Titel500;

            if (Params.NumbOfUsedChannels < 2)
            {
                miviewvarnew.Enabled = false;
            }

            // ------------------
            FVar500_TimerTick(this, new EventArgs());
            base.OnLoad(e);

            // Widths are captured after base.OnLoad so they reflect the final layout, and
            // ColumnsWidthsSet treats them as the unchanged baseline.
            if (dataListViewVar != null)
            {
                if (dataListViewVar.Columns.Count > 1)
                {
                    initWidth = this.dataListViewVar.Columns[0].Width;
                    initWidthCom = this.dataListViewVar.Columns[1].Width;
                }
            }
        }

        /// <summary>
        /// Sets every unprotected variable #500 to #999 of this channel either to 0 (Null true,
        /// flag 0) or to the null state #0 (Null false, flag 1), with an undo entry for each
        /// changed variable. Passing allways as true skips the question and also clears every
        /// comment, which is how ImportNcFile calls it.
        /// </summary>
        public override void ClearAndNull(Boolean Null, Boolean allways)
        {
            try
            {
                // Locked macro-variable access stops both the question and the loop.
                if (AlnoTo.Common.State.NCAccessProtect[(int)AlnoTo.Common.CommonConst.NcAccessProtectIndex.MacroVariable])
                {
                    TelmeDor.VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc06_MAC);
                    return;
                }

                string textnull = "#500...#999 = ";
                string textclear = "";
                string textnotcom = "";

                if (Null)
                {
                    textnull += "0";
                    textnotcom = " ?";
                }
                else
                {
                    textnull += "#0";
                    textclear = " ?\r\n" + CommonText.TextMenuAll + ": " + FVarCommon_Language.Comment_Clear;
                }

                bool clearcom = false;
                // For Null, a Yes/No box is shown, and Yes proceeds without touching comments. For
                // #0, a Yes/No/Cancel box is shown: Yes clears values only, No clears values and
                // comments, and Cancel changes nothing.
                if (allways == false)
                {
                    if (Null)
                    {
                        if (VELRETORMessageBox.Show(this, (textnull + textclear + textnotcom), FVarCommon_Language.Sure,
                            VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Exclamation, VELRETORMessageBoxDefaultButton.Button2) == TelmeDor.VELRETORDialogResult.Yes)
                        {
                            allways = true;
                        }
                    }
                    else
                    {
                        TelmeDor.VELRETORDialogResult dialresult =
                        VELRETORMessageBox.Show(this, (textnull + textclear + textnotcom), FVarCommon_Language.Sure,
                         VELRETORMessageBoxButtons.YesNoCancel, VELRETORMessageBoxIcon.Exclamation, VELRETORMessageBoxDefaultButton.Button2);

                        if ((dialresult == TelmeDor.VELRETORDialogResult.Yes) || (dialresult == TelmeDor.VELRETORDialogResult.No))
                        {
                            allways = true;
                            if (dialresult == TelmeDor.VELRETORDialogResult.No)
                            {
                                clearcom = true;
                            }
                        }
                    }
                }
                else
                {
                    clearcom = true;
                }

                if (allways)
                {
                    bool aborted = false;
                    Int32 max = 500;
                    Int32 max_1 = 500;
                    // iTxt is 10 when only values change and 11 when comments are cleared too; it
                    // is passed to CMessages as the fourth argument.
                    Int32 iTxt = 10;
					if (clearcom)
                    {
                        iTxt++;
                    }

                    if (Null)
                    {
                        NCTProgressBarBox.Show(this.RectangleToScreen(this.ClientRectangle), FVarCommon_Language.Variables_Null);
                    }
                    else
                    {
                        NCTProgressBarBox.Show(this.RectangleToScreen(this.ClientRectangle), FVarCommon_Language.Variables_Clear);
                    }


                    CMath.IntBits nullIncr;
                    byte vNullIncr = 0;
                    // max_1 records the last variable number visited, including protected ones,
                    // and is shown if the run is aborted. Protected rows are skipped without any
                    // change.
                    for (Int32 i = 0; i < max; i++)
                    {
                        max_1 = i + 500;

                        if (i < ProtectStart || i > ProtectEnd)
                        {
                            CVariable.VarUndoVal stVarUndoValue = new CVariable.VarUndoVal();

                            // The old value and flags feed the undo entry; they are read from the
                            // direct interface first and from the local arrays otherwise.
                            if (Direct.Channel.MacroVariables.GetMacroGlobalVar(i + 500, ChannelIndex, ref stVarUndoValue.OldVariableValue, ref vNullIncr) == 1)
                            {
                                nullIncr.IntNumber = vNullIncr;
                            }
                            else
                            {
                                stVarUndoValue.OldVariableValue = TortaTro.TortaTro.Variable500.Value[(i + 500), ChannelIndex];
                                nullIncr.IntNumber = TortaTro.TortaTro.Variable500.Null[(i + 500), ChannelIndex];
                            }
                            stVarUndoValue.OldVariableNull = nullIncr[0];
                            stVarUndoValue.OldVariableIncr = nullIncr[1];

                            if (Null)
                            {
                                vNullIncr = (byte)0;
                            }
                            else
                            {
                                vNullIncr = (byte)1;
                            }

                            // Writes 0.0 with flag 0 or 1. On fallback, the local value becomes
                            // 0.0 and the local Null byte 0 or 1 in the same way.
                            if (Direct.Channel.MacroVariables.SetMacroGlobalVar(i + 500, ChannelIndex, 0.0, vNullIncr) != 1)
                            {
                                TortaTro.TortaTro.Variable500.Value[(i + 500), ChannelIndex] = 0.0;
                                if (Null)
                                {
                                    TortaTro.TortaTro.Variable500.Null[(i + 500), ChannelIndex] = 0;
                                }
                                else
                                {
                                    TortaTro.TortaTro.Variable500.Null[(i + 500), ChannelIndex] = 1;
                                }
                            }

                            if (Direct.Channel.MacroVariables.GetMacroGlobalVar(i + 500, ChannelIndex, ref stVarUndoValue.NewVariableValue, ref vNullIncr) == 1)
                            {
                                nullIncr.IntNumber = vNullIncr;
                            }
                            else
                            {
                                stVarUndoValue.NewVariableValue = TortaTro.TortaTro.Variable500.Value[(i + 500), ChannelIndex];
                                nullIncr.IntNumber = TortaTro.TortaTro.Variable500.Null[(i + 500), ChannelIndex];
                            }
                            stVarUndoValue.NewVariableNull = nullIncr[0];
                            stVarUndoValue.NewVariableIncr = nullIncr[1];

                            stVarUndoValue.ChannelIndex = ChannelIndex;
                            if (Null)
                            {
                                stVarUndoValue.Comment = DateTime.Now.ToString("HH:mm:ss") + " #500 " + FVarCommon_Language.Null;
                            }
                            else
                            {
                                stVarUndoValue.Comment = DateTime.Now.ToString("HH:mm:ss") + " #500 " + FVarCommon_Language.Clear;
                            }
                            stVarUndoValue.VariabelNumber = i + 500;
                            stVarUndoValue.Type = 4;

                            if (stVarUndoValue.OldVariableValue != stVarUndoValue.NewVariableValue
                                || stVarUndoValue.OldVariableIncr != stVarUndoValue.NewVariableIncr
                                || stVarUndoValue.OldVariableNull != stVarUndoValue.NewVariableNull)
                            {
                                parent.VarToUndoList(stVarUndoValue);
                            }

                            // Comments are cleared only in the local array, with a Type 5 undo
                            // entry when the variable had one.
                            if (clearcom)
                            {
                                stVarUndoValue = new CVariable.VarUndoVal();

                                stVarUndoValue.OldCommentValue = TortaTro.TortaTro.Variable500.Comment[i + 500, ChannelIndex];
                                TortaTro.TortaTro.Variable500.Comment[i + 500, ChannelIndex] = "";
                                stVarUndoValue.NewCommentValue = TortaTro.TortaTro.Variable500.Comment[i + 500, ChannelIndex];
                                stVarUndoValue.Comment = DateTime.Now.ToString("HH:mm:ss") + " #500 " + FVarCommon_Language.Comment_Clear;
                                stVarUndoValue.Type = 5;
                                stVarUndoValue.VariabelNumber = i + 500;
                                if (stVarUndoValue.OldCommentValue != stVarUndoValue.NewCommentValue)
                                {
                                    parent.VarToUndoList(stVarUndoValue);
                                }
                            }

                            // Progress is the percentage of all 500 rows, so i = 249 gives 50, and
                            // it is updated only on unprotected rows. SetValue returning true
                            // stops the loop, and the abort point is appended to the log text.
                            if (NCTProgressBarBox.SetValue(100 * (i + 1) / max))
                            {
                                aborted = true;
                                textnull += " " + CommonText.TextAborted + " (#" + (500 + i) + ")";
                                break;
                            }
                        }
                    }
                    // Logs one summary line for the whole run, including the abort suffix if there
                    // is one.
                    CMessages.SetMsgFromCSharp(0, 9, 120, iTxt, ChannelIndex + 1, 0, (Double)0, textnull);
                    if (aborted)
                    {
                        VELRETORMessageBox.Show(this, CommonText.TextAborted + " #" + max_1);

                    }
                }
            }
            catch (Exception e_catched)
            {
                // Errors are logged with the stack trace and shown in a message box without an
                // owner window.
                string msg = Config.GetMemoryException(e_catched);
                msg += " - " + e_catched.StackTrace;
                CMessages.SetMsgFromCSharp(0, 9, 902, 10, 0, 0, (Double)0, "Var: " + msg);
                try
                {
                    TelmeDor.VELRETORMessageBox.Show(null, msg);
                }
                catch { }
            }
        }

        /// <summary>
        /// Menu, Clear the selected variable
        /// </summary>
        public override void miviewvarcclear_Command()
        {
            // Sets the selected row's variable to #0 after a Yes/No/Cancel question: Yes clears
            // only the value, No also clears the comment, and Cancel does nothing. Locked access,
            // no selection, a protected row or missing permission level 2 end it without a change;
            // only locked access shows a message.
            try
            {
                if (AlnoTo.Common.State.NCAccessProtect[(int)AlnoTo.Common.CommonConst.NcAccessProtectIndex.MacroVariable])
                {
                    TelmeDor.VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc06_MAC);
                    return;
                }

                if (dataListViewVar.CurrentRowIndex < 0
                    || (dataListViewVar.CurrentRowIndex >= ProtectStart && dataListViewVar.CurrentRowIndex <= ProtectEnd)
                    || !CUser.GetPermissions(this, 2))
                {
                    return;
                }
                // row here is the variable number, not the grid index, so the arrays below are
                // indexed with it directly.
                Int32 row = dataListViewVar.CurrentRowIndex + 500;

                string textnull = "#" + row + " = #0";

                TelmeDor.VELRETORDialogResult dialresult =
                       VELRETORMessageBox.Show(this, (textnull + " ?\r\n" + CommonText.TextMenuAll + ": " + FVarCommon_Language.Comment_Clear), FVarCommon_Language.Sure,
                        VELRETORMessageBoxButtons.YesNoCancel, VELRETORMessageBoxIcon.Exclamation, VELRETORMessageBoxDefaultButton.Button2);

                if ((dialresult == TelmeDor.VELRETORDialogResult.Yes) || (dialresult == TelmeDor.VELRETORDialogResult.No))
                {
                    CVariable.VarUndoVal stVarUndoValue = new CVariable.VarUndoVal();
                    CMath.IntBits nullIncr;
                    byte vNullIncr = 0;



                    if (Direct.Channel.MacroVariables.GetMacroGlobalVar(row, ChannelIndex, ref stVarUndoValue.OldVariableValue, ref vNullIncr) == 1)
                    {
                        nullIncr.IntNumber = vNullIncr;
                    }
                    else
                    {
                        stVarUndoValue.OldVariableValue = TortaTro.TortaTro.Variable500.Value[row, ChannelIndex];
                        nullIncr.IntNumber = TortaTro.TortaTro.Variable500.Null[row, ChannelIndex];
                    }
                    stVarUndoValue.OldVariableNull = nullIncr[0];
                    stVarUndoValue.OldVariableIncr = nullIncr[1];

                    // Writes 0.0 with flag 1, the null state. On fallback, both the local value
                    // and the local Null byte are set.
                    if (Direct.Channel.MacroVariables.SetMacroGlobalVar(row, ChannelIndex, 0.0, 1) != 1)
                    {
                        TortaTro.TortaTro.Variable500.Value[row, ChannelIndex] = 0.0;
                        TortaTro.TortaTro.Variable500.Null[row, ChannelIndex] = 1;
                    }

                    if (Direct.Channel.MacroVariables.GetMacroGlobalVar(row, ChannelIndex, ref stVarUndoValue.NewVariableValue, ref vNullIncr) == 1)
                    {
                        nullIncr.IntNumber = vNullIncr;
                    }
                    else
                    {
                        stVarUndoValue.NewVariableValue = TortaTro.TortaTro.Variable500.Value[row, ChannelIndex];
                        nullIncr.IntNumber = TortaTro.TortaTro.Variable500.Null[row, ChannelIndex];
                    }
                    stVarUndoValue.NewVariableNull = nullIncr[0];
                    stVarUndoValue.NewVariableIncr = nullIncr[1];
                    stVarUndoValue.ChannelIndex = ChannelIndex;
                    stVarUndoValue.Comment = DateTime.Now.ToString("HH:mm:ss") + " #500 " + FVarCommon_Language.Clear;
                    stVarUndoValue.VariabelNumber = row;
                    stVarUndoValue.Type = 4;

                    // Records a Type 4 undo entry for a changed value and, below, a Type 5 entry
                    // for a changed comment, as the other editing paths do.
                    if (stVarUndoValue.OldVariableValue != stVarUndoValue.NewVariableValue
                        || stVarUndoValue.OldVariableIncr != stVarUndoValue.NewVariableIncr
                        || stVarUndoValue.OldVariableNull != stVarUndoValue.NewVariableNull)
                    {
                        parent.VarToUndoList(stVarUndoValue);
                    }

                    if (dialresult == TelmeDor.VELRETORDialogResult.No)
                    {
                        stVarUndoValue = new CVariable.VarUndoVal();
                        // ------------------------------------------------------------
                        stVarUndoValue.OldCommentValue = TortaTro.TortaTro.Variable500.Comment[row, ChannelIndex];
                        TortaTro.TortaTro.Variable500.Comment[row, ChannelIndex] = "";
                        stVarUndoValue.NewCommentValue = TortaTro.TortaTro.Variable500.Comment[row, ChannelIndex];
                        stVarUndoValue.Comment = DateTime.Now.ToString("HH:mm:ss") + " #500 " + FVarCommon_Language.Comment_Clear;
                        stVarUndoValue.Type = 5;
                        stVarUndoValue.VariabelNumber = row;
                        if (stVarUndoValue.OldCommentValue != stVarUndoValue.NewCommentValue)
                        {
                            parent.VarToUndoList(stVarUndoValue);
                        }
                    }
                    // textnull reads like "#512 = #0" and is logged whether or not the comment was
                    // cleared.
                    CMessages.SetMsgFromCSharp(0, 9, 120, 0, ChannelIndex + 1, 0, (Double)0, textnull);
                }
            }
            catch (Exception e_catched)
            {
                string msg = Config.GetMemoryException(e_catched);
                msg += " - " + e_catched.StackTrace;
                CMessages.SetMsgFromCSharp(0, 9, 902, 10, 0, 0, (Double)0, "Var: " + msg);
                try
                {
                    TelmeDor.VELRETORMessageBox.Show(null, msg);
                }
                catch { }
            }
        }

        /// <summary>
        /// Menu, Export nc
        /// </summary>
        public override void ExportAll(ref CalraDor.FileDialogSaveNew nctSaveFileDialog)
        {
            // Builds a default file name like "Ch2_<title>_<date>.nct". The "ChN_" prefix appears
            // only in multi-channel setups, a trailing dot of the date is dropped, and dots,
            // slashes and spaces become underscores.
            nctSaveFileDialog.Filter = CommonText.TextFilesFilterVelretor;
            string ret_str = "";
            string zeit = DateTime.Now.ToString(TelmeDor.Language.GetDateFormat);
            if (zeit[zeit.Length - 1] == '.') { zeit = zeit.Remove(zeit.Length - 1, 1); }
            zeit = zeit.Replace('.', '_');
            zeit = zeit.Replace('/', '_');

            if (MultiChannel)
            {
                ret_str = "Ch" + (ChannelIndex + 1) + "_";
            }

            ret_str += FVarCommon_Language.Titel500 + "_" + zeit;
            ret_str = ret_str.Replace('.', '_');
            ret_str = ret_str.Replace(' ', '_');
            nctSaveFileDialog.FileName = ret_str + ".nct";

            if (nctSaveFileDialog.ShowDialog() == DialogResult.OK)
            {
                TextWriter tw = null;
                try
                {
                    string filename = nctSaveFileDialog.FileName;
                    Boolean exists = (new FileInfo(filename).Exists);
                    // Overwriting an existing file is refused while local disk writes are locked;
                    // a new file can still be written.
                    if (exists && Common.State.NCAccessProtect[(int)AlnoTo.Common.CommonConst.NcAccessProtectIndex.DiskLocalWrite])
                    {
                        VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc00_DIR);
                        return;
                    }

                    // The file starts with two parenthesised lines, the channel header and
                    // "(Common500 = n)", which ImportNcFile reads back to check the channel and
                    // common count. An NC loop follows that sets #500 through #999 to #0 when the
                    // file runs as a program.
                    tw = new StreamWriter(filename, false, TelmeDor.Config.EncodingDefault, 512);

                    tw.WriteLine("(Ch" + (ChannelIndex + 1) + " " + FVarCommon_Language.Titel500 + " " + zeit + ")");
                    tw.WriteLine("(Common500 = " + parent.ParCommon500 + ")");

                    tw.WriteLine("#1 = 0");
                    tw.WriteLine("WHILE [#1 LE 499] DO1");
                    tw.WriteLine(" #[500 + #1] = #0");
                    tw.WriteLine(" #1 = #1 + 1");
                    tw.WriteLine("END1");
                    string tw_str = "";

                    Double tVarValue = 0;
                    Int32 iret = 0;
                    Byte tNullIncr = 0;
                    CMath.IntBits nullIncr = new CMath.IntBits(0);
                    // Writes only non-null variables, as "#512 = 1.50000" or "#512 = I1.50000",
                    // with five fixed decimals and a dot. Each non-empty comment follows as
                    // "(COMMENT[#512] =text)".
                    for (Int32 i = 0; i < 500; i++)
                    {
                        iret = Direct.Channel.MacroVariables.GetMacroGlobalVar(i + 500, ChannelIndex, ref tVarValue, ref tNullIncr);
                        if (iret == 1)
                        {
                            nullIncr.IntNumber = tNullIncr;
                        }
                        else
                        {
                            nullIncr.IntNumber = TortaTro.TortaTro.Variable500.Null[i + 500, ChannelIndex];
                        }

                        if (nullIncr[0] == false)
                        {
                            tw_str = "#" + (i + 500).ToString() + " = ";
                            if (nullIncr[1])
                            {
                                tw_str += "I";
                            }

                            if (iret != 1)
                            {
                                tVarValue = TortaTro.TortaTro.Variable500.Value[i + 500, ChannelIndex];
                            }

                            tw_str += string.Format("{0:F5}", tVarValue).Replace(",", ".");

                            tw.WriteLine(tw_str);
                        }

                        if (TortaTro.TortaTro.Variable500.Comment[i + 500, ChannelIndex] != "")
                        {
                            tw_str = "(COMMENT[#" + (i + 500).ToString() + "] =";
                            tw_str += TortaTro.TortaTro.Variable500.Comment[i + 500, ChannelIndex] + ")";

                            tw.WriteLine(tw_str);
                        }
                    }
                    // After closing, the file-modified event reports whether an existing file was
                    // replaced.
                    tw.Close();

                    VELRETOREventClass.EventFileModifiedFire(filename, exists);

                    string strmessage = "#500 " + this.miviewvarexp.Text + " -> '" + filename + "'";
                    CMessages.SetMsgFromCSharp(0, 9, 120, 0, ChannelIndex + 1, 0, (Double)0, strmessage);
                }
                catch (Exception e_catched)
                {
                    // Closes the writer on error so the file is not left open.
                    if (tw != null)
                    {
                        tw.Close();
                    }
                    string msg = Config.GetMemoryException(e_catched);
                    CMessages.SetMsgFromCSharp(0, 9, 902, 10, 0, 0, (Double)0, "Var: " + msg);
                    try
                    {
                        TelmeDor.VELRETORMessageBox.Show(this, msg);
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Menu, Import
        /// </summary>
        public override void ImportAll(ref CalraDor.FileDialogOpenNew nctOpenFileDialog)
        {
            // Shows the open dialog with an empty file name and imports the chosen file; the base
            // method runs whether or not a file was chosen.
            nctOpenFileDialog.Filter = CommonText.TextFilesFilterVelretor;
            nctOpenFileDialog.FileName = "";
            if (nctOpenFileDialog.ShowDialog() == DialogResult.OK)
            {
                ImportNcFile(nctOpenFileDialog.FileName);
            }

            base.ImportAll(ref nctOpenFileDialog);
        }

        /// <summary>
        /// Reads an NC text file in the form ExportAll writes and applies each #500 to #999
        /// assignment and COMMENT line to the current channel. It refuses while macro access is
        /// locked, when CUser.CurrentPermis is true, in demo mode, and when the user declines the
        /// confirmation.
        /// </summary>
        public override void ImportNcFile(string filename)
        {
            if (AlnoTo.Common.State.NCAccessProtect[(int)AlnoTo.Common.CommonConst.NcAccessProtectIndex.MacroVariable])
            {
                TelmeDor.VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc06_MAC);
                return;
            }
            if (CUser.CurrentPermis == true || Config.DemoMode == true)
            {
                VELRETORMessageBox.Show(this, TelmeDor.CommonText.TextDemoNoSave);
                return;
            }

            if (VELRETORMessageBox.Show(this, TelmeDor.CommonText.TextImportThisFile + "\r\n" + filename,
                FVarCommon_Language.MenuTextVarimp,
                VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button2) == TelmeDor.VELRETORDialogResult.Yes)
            {
                // ------------------
                Int32 variable = 11;
                // With byte-order-mark detection on, EncodingDefault is used only when the file
                // has no byte order mark.
                StreamReader sr = new StreamReader(filename, TelmeDor.Config.EncodingDefault, true, 512);
                string essen = "";
                string inhalt = "";
                string tw_str = "";
                string comtext = "";
                Int32 file_variable = 0;

                // channelIndex and Common500 start with the window's own values, so a file without
                // header lines passes both mismatch checks below.
                Int32 channelIndex = ChannelIndex;
                Int32 idx = 0;
                Int32 Common500 = parent.ParCommon500;

                bool is_com = false;
                double file_variable_value = 0;
                byte variable_null_int = 0;
                CMath.IntBits variable_null = new CMath.IntBits(0);
                // ------------------
                while (!sr.EndOfStream)
                {
                    essen = sr.ReadLine();

                    //(Common500 = 20)
                    if (essen.IndexOf("(") == 0)
                    {
                        // Lines starting with "(" are header or comment lines: the outer
                        // parentheses are stripped, then "ChN" and "Common500 = n" are looked for.
                        // The stripped text then continues into the assignment parsing below,
                        // where text like "Common500" yields no variable number.
                        essen = essen.Substring(1);
                        if (essen.LastIndexOf(")") == essen.Length - 1)
                        {
                            essen = essen.Substring(0, essen.Length - 1);
                        }
                        // Takes up to two characters after "Ch" and keeps the second only if it is
                        // a digit, so "Ch2 ..." gives "2" and "Ch12" gives "12". The number is
                        // 1-based: 1 to NumberOfChannels map to index 0 and up, and any other
                        // number aborts the import with a message. A non-numeric channel falls
                        // back to the window's channel.
                        if (essen.IndexOf("Ch") == 0)
                        {
                            inhalt = essen.Substring(2);
                            if (inhalt.Length > 2)
                            {
                                inhalt = inhalt.Substring(0, 2);
                            }
                            if (inhalt.Length > 1)
                            {
                                if (!(inhalt[1] >= '0' && inhalt[1] <= '9'))
                                {
                                    inhalt = inhalt.Substring(0, 1);
                                }
                            }
                            try
                            {
                                channelIndex = Convert.ToInt32(inhalt);
                                if (channelIndex > 0 && channelIndex <= Config.NumberOfChannels)
                                {
                                    channelIndex--;
                                }
                                else
                                {
                                    sr.Close();
                                    VELRETORMessageBox.Show(this, CommonText.TextAskValueNotCorrect + "\r\n" + CommonText.TextChannelIndex + " CH" + channelIndex + " <> (CH1 -> " + Config.NumberOfChannels + ")");
                                    return;
                                }
                            }
                            catch
                            {
                                channelIndex = ChannelIndex;
                            }
                        }
                        // "(Common500 = 20)" arrives as "Common500 = 20". The text after "=", with
                        // spaces removed and cut at any "(", gives 20. An unparsable count becomes
                        // -1, which passes the check below only if ParCommon500 is also -1.
                        idx = essen.IndexOf("Common500");
                        if (idx != -1)
                        {
                            inhalt = essen.Substring(idx + 9);
                            idx = inhalt.IndexOf("=");
                            if (idx != -1)
                            {
                                inhalt = inhalt.Substring(idx + 1);
                                inhalt = inhalt.Replace(" ", "");
                                idx = inhalt.IndexOf("(");
                                if (idx != -1)
                                {
                                    inhalt = inhalt.Substring(0, idx);
                                }
                                try
                                {
                                    Common500 = Convert.ToInt32(inhalt);
                                }
                                catch
                                {
                                    Common500 = -1;
                                }
                            }
                        }
                    }

                    // Each line containing "=" is split into a target and a value. "COMMENT[#512]
                    // =text" gives a comment for 512, and "#512 = I1.5" gives variable 512. The
                    // loop lines from ExportAll yield "#1" or "500+#1", which fail the "#" test or
                    // the 500 to 999 range and are ignored.
                    file_variable = -1;
                    idx = essen.IndexOf("=");
                    if (idx != -1)
                    {
                        is_com = false;

                        //Coment ? -> Text
                        inhalt = essen.Substring(0, idx);
                        essen = essen.Substring(idx + 1);
                        inhalt = inhalt.Replace(" ", "");
                        idx = inhalt.IndexOf("[");
                        if (idx != -1)
                        {
                            tw_str = inhalt.Substring(0, idx);
                            if (tw_str == "COMMENT")
                            {
                                is_com = true;
                            }
                        }
                        // idx is -1 when the target has no "[", so Substring(0) keeps the whole
                        // target.
                        tw_str = inhalt.Substring(idx + 1);
                        tw_str = tw_str.Replace("]", "");

                        if (tw_str.Length > 1 && tw_str.Substring(0, 1) == "#")
                        {
                            try
                            {
                                file_variable = Convert.ToInt32(tw_str.Substring(1));
                            }
                            catch
                            {
                                file_variable = -1;
                            }
                        }
                        // Comment text is taken as it stands after "=", including any spaces.
                        if (is_com == true)
                        {
                            comtext = essen;
                        }
                        else
                        {
                            try
                            {

                                if (essen.IndexOf("(") != -1)
                                {
                                    essen = essen.Substring(0, essen.IndexOf("("));
                                }
                                essen = essen.Replace(" ", "");
                                essen = essen.Replace(")", "");
                                if (essen.Length > 1 && essen.Substring(0, 2) == "#0")
                                {
                                    variable_null[0] = true;
                                }
                                else
                                {
                                    variable_null[0] = false;
                                }
                                if (essen.Length > 0)
                                {
                                    if (essen[0].ToString().ToUpper() == "I")
                                    {
                                        variable_null[1] = true;
                                        essen = essen.Remove(0, 1);
                                    }
                                    else
                                    {
                                        variable_null[1] = false;
                                    }
                                }
                                else
                                {
                                    variable_null[1] = false;
                                }
                                if (essen == "#0")
                                {
                                    file_variable_value = 0;
                                }
                                else
                                {
                                    essen = essen.Replace(',', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                                    essen = essen.Replace('.', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                                    file_variable_value = Convert.ToDouble(essen);
                                }
                            }
                            catch
                            {
                                file_variable = -1;
                            }

                        }
                        // Only variables 500 to 999 are applied, and always to the window's
                        // ChannelIndex, even when the file header named another channel.
                        if (file_variable > 499 && file_variable < 1000)
                        {
                            // variable still at 11 means this is the first applicable line. The
                            // channel and common-count mismatches each need a Yes to continue. A
                            // Yes to the delete question nulls all unprotected variables and
                            // clears their comments through ClearAndNull(false, true) before
                            // anything is written.
                            if (variable == 11)
                            {
                                if (channelIndex != ChannelIndex)
                                {
                                    if (VELRETORMessageBox.Show(this,
                                            TelmeDor.CommonText.TextAskDontMatch + "\r\n" + TelmeDor.CommonText.TextChannelIndex + " (CH" + (channelIndex + 1) + "<>CH" + (ChannelIndex + 1) + ")\r\n" + TelmeDor.CommonText.TextContinue,
                                                null, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Exclamation, VELRETORMessageBoxDefaultButton.Button2) != TelmeDor.VELRETORDialogResult.Yes)
                                    {
                                        sr.Close();
                                        return;
                                    }
                                }
                                if (Common500 != parent.ParCommon500)
                                {
                                    if (VELRETORMessageBox.Show(this,
                                            TelmeDor.CommonText.TextAskDontMatch + "\r\n" + FVarCommon_Language.VariablesCommon + " (" + Common500 + " <> " + parent.ParCommon500 + ")\r\n" + TelmeDor.CommonText.TextContinue,
                                                null, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Exclamation, VELRETORMessageBoxDefaultButton.Button2) != TelmeDor.VELRETORDialogResult.Yes)
                                    {
                                        sr.Close();
                                        return;
                                    }
                                }
                                if (VELRETORMessageBox.Show(this,
                                        TelmeDor.CommonText.TextAskDelAll + "\r\n" + "#500...#999 = #0",
                                            null, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Exclamation, VELRETORMessageBoxDefaultButton.Button2) == TelmeDor.VELRETORDialogResult.Yes)
                                {
                                    ClearAndNull(false, true);
                                }
                            }

                            // variable records what was found: 10 is subtracted on the first
                            // comment and 1 on the first value. So 11 means nothing found, 10 only
                            // values, 1 only comments and 0 both; it is passed to CMessages, and
                            // 11 brings up the not-found box.
                            if (variable > 0)
                            {
                                if (is_com && variable >= 10)
                                {
                                    variable -= 10;
                                }
                                if (!is_com && variable % 2 != 0)
                                {
                                    variable--;
                                }
                            }

                            // Derives the digit count from the parsed value as manual editing
                            // does, then packs it with the flags: null gives 1, incremental 2 +
                            // digits × 4, otherwise digits × 4. Example: "I1.50000" parses to 1.5,
                            // one digit, flags 6, so the file's five fixed decimals do not raise
                            // the count.
                            if (!is_com)
                            {
                                if (variable_null[0])
                                {
                                    file_variable_value = 0;
                                }
                                string tt = file_variable_value.ToString("F99").TrimEnd("0".ToCharArray());
                                tt = tt.Replace(",", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
                                tt = tt.Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);

                                var formatdigit = tt.Length;
                                var formatpoint = tt.IndexOf(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
                                if (formatpoint > -1)
                                {
                                    formatdigit = formatdigit - formatpoint - 1;
                                }
                                else
                                {
                                    formatdigit = 0;
                                }

                                if (formatdigit > 64)
                                {
                                    formatdigit = 0;
                                }

                                formatdigit <<= 2;

                                if (variable_null[0])
                                {
                                    variable_null_int = 1;
                                }
                                else if (variable_null[1])
                                {
                                    variable_null_int = (byte)(2 + formatdigit);
                                }
                                else
                                {
                                    variable_null_int = (byte)(formatdigit);
                                }

                                // On fallback, the local Null byte gets only 1, 2 or 0, without
                                // the digit count.
                                if (Direct.Channel.MacroVariables.SetMacroGlobalVar(file_variable, ChannelIndex, file_variable_value, variable_null_int) != 1)
                                {
                                    if (variable_null[0])
                                    {
                                        TortaTro.TortaTro.Variable500.Value[file_variable, ChannelIndex] = 0.0;
                                        TortaTro.TortaTro.Variable500.Null[file_variable, ChannelIndex] = 1;
                                    }
                                    else
                                    {
                                        if (variable_null[1])
                                        {
                                            TortaTro.TortaTro.Variable500.Null[file_variable, ChannelIndex] = 2;
                                        }
                                        else
                                        {
                                            TortaTro.TortaTro.Variable500.Null[file_variable, ChannelIndex] = 0;
                                        }

                                        TortaTro.TortaTro.Variable500.Value[file_variable, ChannelIndex] = file_variable_value;
                                    }
                                }
                            }
                            else
                            {
                                // Comments go only to the local array. Apart from ClearAndNull,
                                // the import adds no undo entries.
                                TortaTro.TortaTro.Variable500.Comment[file_variable, ChannelIndex] = comtext;
                            }
                        }
                    }
                }
                sr.Close();

                string strmessage = "#500 " + this.miviewvarimp.Text + " <- '" + filename + "'";
                CMessages.SetMsgFromCSharp(0, 9, 120, variable, ChannelIndex + 1, 0, (Double)0, strmessage);

                // Shown when no line addressed a variable from #500 to #999.
                if (variable == 11)
                {
                    VELRETORMessageBox.Show(this, CommonText.TextNotFound + "\r\n" + FVarCommon_Language.Titel500);
                }
            }
            else
            {
                // Declining the confirmation returns before the base call.
                return;
            }

            base.ImportNcFile(filename);
        }

        #endregion

        /// <summary>
        /// Accepts either a variable number or a row index. Values above 999 become 999, 500 to 999
        /// map to rows 0 to 499, and values below 500 are used as row indexes directly. Example:
        /// 750 scrolls to row 250, and 1200 to row 499.
        /// </summary>
        protected override void ScrollJump(int value, bool bFirstLine)
        {
            if (value > 999)
            {
                value = 999;
            }

            if (value > 499 && value < 1000)
            {
                value = value - 500;
            }

            if (value < 500)
            {
                dataListViewVar.ScrollAuto(value, bFirstLine);
            }

            base.ScrollJump(value, bFirstLine);
        }

        /// <summary>
        /// Removes the " -r" suffix from the old protected rows, takes the parent's current range
        /// for this channel, and marks the new rows. The Items.Count check skips range entries
        /// beyond the rows that exist, for example before SetControlProperties has filled the grid.
        /// </summary>
        private void RefreshProtectVarName()
        {
            if (ProtectStart > -1)
            {
                for (int x = ProtectStart; x <= ProtectEnd; x++)
                {
                    if (dataListViewVar.Items.Count > x)
                    {
                        dataListViewVar.Items[x].Text = "#" + (x + 500).ToString();
                    }
                }
            }
            ProtectStart = parent.ParWriteStart[ChannelIndex];
            ProtectEnd = parent.ParWriteEnd[ChannelIndex];
            if (ProtectStart > -1)
            {
                for (int x = ProtectStart; x <= ProtectEnd; x++)
                {
                    if (dataListViewVar.Items.Count > x)
                    {
                        dataListViewVar.Items[x].Text = "#" + (x + 500).ToString() + " -r";
                    }
                }
            }
            dataListViewVar.InvalidateAll();
        }

        /// <summary>
        /// Disposes the components container created in InitializeComponent before the base form
        /// disposes.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates only the component container and sets basic form properties; the grid and the
        /// menu items used in this class are not created here.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Text = "FVar500";
            this.AutoScroll = false;
        }
    }
}
