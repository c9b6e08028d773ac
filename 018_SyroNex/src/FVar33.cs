/*
 * Shows and edits the local macro variables #1 to #33 of one channel as a grid, with one row per
 * variable and one column per macro level. The grid shows only a sliding window of LevelVisible
 * columns starting at Level. Every read first tries AlnoTo.Direct.Channel.MacroVariables. If that
 * call does not return 1, the code falls back to the TortaTro Variable33 Value and Null arrays,
 * indexed by variable number, level and channel. The Null byte packs a null flag (NullIncr[0]), an
 * increment flag (NullIncr[1]) and, from bit 2 up, a decimal precision. The timer tick redraws the
 * visible cells, ValidatingData writes edits and adds undo entries, and ExportAll saves one level
 * to a file.
 */
using System;
using System.Resources;
using System.Windows.Forms;
using System.IO;
using TelmeDor;
using GalveNia;
using MiriRel;
using CalraDor;
using AlnoTo;
using Common = AlnoTo.Common;

namespace SyroNex
{
	/// <summary>
	/// Summary description for FVar33.
	/// </summary>
	public class FVar33 : FVarCommon
	{
        //-----------------------------------------------------
        //Local Definitions
        //-----------------------------------------------------
        static private readonly int MaxMacroNr = 33;
        //-----------------------------------------------------------------------
        private static int MaxLevel = -1;
        /// <summary>
        /// Number of level columns shown at once. Being static, it is shared by every FVar33
        /// window, so a change made in one window also sets the width that the others use in their
        /// next SetLevelValue or SetControlProperties.
        /// </summary>
        public static int LevelVisible = 4;        
        /// <summary>
        /// Index of the first visible level column. SetLevelValue keeps it within
        /// 0..MaxLevel-LevelVisible, wrapping at either end.
        /// </summary>
        private int Level = 0;

        #region Deklarationen
        //-----------------------------------------------------
        //Local Declarations
        //-----------------------------------------------------
        private string strFormat = "";
        /// <summary>
        /// Scratch state used only by FVar33_TimerTick and overwritten for every cell it redraws.
        /// </summary>
        private string text33 = "";
        private double value33 = 0;
        /// <summary>
        /// Packed flags of the cell being drawn: null at index 0, increment at index 1, precision
        /// from bit 2 up.
        /// </summary>
        private CMath.IntBits NullIncr33;
        private int iFormat = 0;
        /// <summary>
        /// Return value of GetMacroLocalVar. Only 1 means value33 and bNull33 were filled; any
        /// other value makes the tick read the Variable33 arrays instead.
        /// </summary>
        private int ret33 = 0;
        private byte bNull33 = 0;
        private System.ComponentModel.IContainer components;
        #endregion

        #region Init & Dispose
        /// <summary>
        /// Passes the arguments to the base class, builds the designer container, copies the
        /// arguments into the inherited fields, and relabels and rewires the inherited menu items
        /// for level browsing. It also hooks the timer and cell-validation events.
        /// </summary>
        public FVar33(CVariable initParent, int initIndex, int initChIndex, FormClassEnum initFormclass, string initComment)
            : base(initParent, initIndex, initChIndex, initFormclass, initComment)
		{
            FormClass = FormClassEnum.FormVarPla;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // Copied after InitializeComponent, so these inherited fields hold the constructor
            // arguments from here on. FormClass ends as initFormclass, not FormVarPla.
            Index = initIndex;
            FormClass = initFormclass;
            ChannelIndex = initChIndex;
            Comment = initComment;
            parent = initParent;

            // Clear, export, import and save from the base view menu are switched off for this
            // grid.
            miviewvarcclear.Enabled = false;
            miviewvarexp.Enabled = false;
            miviewvarimp.Enabled = false;
            miviewvarsave.Enabled = false;            
            
            // The null and clear items are relabelled Level+ and Level- because ClearAndNull in
            // this class moves the first visible level forward or back instead of clearing values.
            miviewvarnull.Text = FVarCommon_Language.Level + "+";
            miviewvarclear.Text = FVarCommon_Language.Level + "-";
            
            //Event Tick
			TimerTick += new TimerEvent(FVar33_TimerTick);			
			//Event DataListView Zellen
            dataListViewVar.EnableRowGotoAutoVisible = true;
            // Edited cells are committed through dataListViewVar_ValidatingData. Setting e.Cancel
            // there rejects the edit.
            dataListViewVar.EnableRowGoto = true;
            dataListViewVar.ValidatingData += new TelmeDor.DataListView.CancelDataEventHandler(dataListViewVar_ValidatingData);

            HelpId = "531";
            this.Caption = FVarCommon_Language.Titel33;
            //-------------------------
            misubviewvar4.Text = FVarCommon_Language.VariablesViewLevel + "+";
            // Items 4 and 5 widen or narrow the window of visible levels by one, through
            // SetViewLevelCount.
            misubviewvar4.Command += new TelmeDor.VelretorMenuItem.tCommand(miViewLevelInc_Command);
            misubviewvar5.Text = FVarCommon_Language.VariablesViewLevel + "-";
            misubviewvar5.Command += new TelmeDor.VelretorMenuItem.tCommand(miViewLevelDec_Command);
		}
        #endregion
        #region Events
        /// <summary>
        /// Validates and stores a cell edit. Accepted inputs are an empty string (marks the cell
        /// null), a number, "I" plus a number (add to the stored value), or "#" plus a reference
        /// that GetVariablesValue turns into the value text. The stored result is read back for the
        /// undo entry and the log line, so both show what the store really holds.
        /// </summary>
        private void dataListViewVar_ValidatingData(object sender, string strValSet, int id, int row, int col, System.ComponentModel.CancelEventArgs e)
        {
            // Without writing permission the edit is cancelled and the cell keeps its old text.
            if (!GalveNia.CUser.GetPermissions(this, GalveNia.CUser.tPermissions.Writing))
            {
                e.Cancel = true;
                return;
            }

            // When the macro variable access protection flag is set, a message is shown and the
            // edit is rejected.
            if (AlnoTo.Common.State.NCAccessProtect[(int)AlnoTo.Common.CommonConst.NcAccessProtectIndex.MacroVariable])
            {
                TelmeDor.VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc06_MAC);
                e.Cancel = true;
                return;
            }

            // Grid rows are zero-based while variable numbers start at 1. After this step grid row
            // 0 is #1, and row is the variable number used for every read, write, undo entry and
            // log line below.
            row++;
            bool increm = false;
            string strCorr = strValSet;
            if (strCorr.Length > 0)
            {
                // A leading '#' is removed, and the rest is handed to GetVariablesValue, whose
                // result replaces the input before the increment check.
                if (strCorr[0].ToString() == "#")
                {
                    strCorr = strCorr.Remove(0, 1);
                    strCorr = GetVariablesValue(strCorr);
                }
            }
            if (strCorr.Length > 0)
            {
                // A leading "I" or "i" marks an incremental entry and is stripped. For example,
                // "I0.5" gives increm = true and strCorr = "0.5".
                if (strCorr[0].ToString().ToUpper() == "I")
                {
                    increm = true;
                    strCorr = strCorr.Remove(0, 1);
                }
            }

            strCorr = strCorr.Replace(',', System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
            strCorr = strCorr.Replace('.', System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);

            try
            {
                //Alt (Undo List)
                CVariable.VarUndoVal VarUndoListEntry;
                // Captures the value and flags before the change so the undo entry can restore
                // them.
                VarUndoListEntry = new CVariable.VarUndoVal();
                CMath.IntBits NullIncr;
                byte nullCalc = 0;

                // A return of 1 means the value and flags came from MacroVariables. Otherwise both
                // are taken from the Variable33 arrays.
                if (AlnoTo.Direct.Channel.MacroVariables.GetMacroLocalVar(row, col, ChannelIndex, ref VarUndoListEntry.OldVariableValue, ref nullCalc) == 1)
                {
                    NullIncr.IntNumber = nullCalc;
                }
                else
                {
                    VarUndoListEntry.OldVariableValue = TortaTro.TortaTro.Variable33.Value[
                        row,
                        col,
                        ChannelIndex];
                    NullIncr.IntNumber = TortaTro.TortaTro.Variable33.Null[
                        row,
                        col,
                        ChannelIndex];
                }

                // Splits the packed byte into the null flag and the increment flag stored in the
                // undo entry.
                VarUndoListEntry.OldVariableNull = NullIncr[0];
                VarUndoListEntry.OldVariableIncr = NullIncr[1];

                //Neu (Undo List)
                //Value
                if (strCorr == "")
                {
                    // An empty input only sets the null flag in the Variable33 array. The value is
                    // left untouched and SetMacroLocalVar is not called for this case.
                    TortaTro.TortaTro.Variable33.Null[
                        row,
                        col,
                        ChannelIndex] = 1;
                }
                else
                {
                    double old; //Alter Wert zum inkrementieren
                    double valnew; //Neuer Wert

                    old = 0;
                    valnew = 0;

                    valnew = Convert.ToDouble(strCorr);
                    //Formatieren
                    string strFormat = valnew.ToString("F99").TrimEnd("0".ToCharArray());
                    //Ergebnis anpassen
                    strFormat = strFormat.Replace(",", System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
                    // The parsed value is printed with 99 fixed decimals, and trailing zeros are
                    // stripped, giving a canonical text used only to count decimals. "2.50"
                    // becomes "2.5", and 3 becomes "3." with a bare separator.
                    strFormat = strFormat.Replace(".", System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
                    //Ergebnis vergleichen und bei Bedarf ersetzen
                    if (strFormat != strCorr)
                    {
                        strCorr = strFormat;
                    }

                    //Nachkommastellen zählen
                    int iValuePrecision = strCorr.Length;
                    // Precision is the number of characters after the separator. "2.5" has length
                    // 3 and the separator at 1, giving 3-1-1 = 1. "3." gives 2-1-1 = 0. Text
                    // without a separator gives 0.
                    int mpos = strCorr.IndexOf(System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
                    if (mpos > -1)
                    {
                        iValuePrecision = iValuePrecision - mpos - 1;
                    }
                    else
                    {
                        iValuePrecision = 0;
                    }
                    // Counts above 64 are taken as 0.
                    if (iValuePrecision > 64) iValuePrecision = 0; //<- Sicherheitsmaßnahme

                    // An increment only uses the old value when the old cell is not null. It then
                    // adds the old value, takes over the old increment flag, and keeps the larger
                    // of the typed and stored precision. If the old cell is null, old stays 0 and
                    // the typed value is stored with the increment flag set.
                    if (increm == true)
                    {
                        if (VarUndoListEntry.OldVariableNull == false)
                        {
                            old = VarUndoListEntry.OldVariableValue;
                            increm = VarUndoListEntry.OldVariableIncr;

                            // Bits from 2 up of the old flags hold its stored precision. Example:
                            // old 1.25 with precision 2 plus input "I0.5" (precision 1) stores
                            // 1.75 with precision 2.
                            if (NullIncr.IntNumber >> 2 > iValuePrecision) iValuePrecision = NullIncr.IntNumber >> 2;

                        }
                    }

                    // Moves the precision above the two flag bits and leaves the null bit clear.
                    // Precision 3 becomes 12, and with the increment flag the stored byte is 2 +
                    // 12 = 14.
                    iValuePrecision <<= 2;

                    //Wert aktualisieren
                    if (increm == true)
                    {
                        nullCalc = (byte)(2 + iValuePrecision); 
                    }
                    else
                    {
                        nullCalc = (byte)iValuePrecision;
                    }

                    // Writes through MacroVariables first. Only when that does not return 1 are
                    // the Variable33 arrays written directly.
                    if (AlnoTo.Direct.Channel.MacroVariables.SetMacroLocalVar(row, col, ChannelIndex, valnew + old, nullCalc) != 1)
                    {
                        TortaTro.TortaTro.Variable33.Value[
                            row,
                            col,
                            ChannelIndex] = valnew + old;
                        TortaTro.TortaTro.Variable33.Null[
                            row,
                            col,
                            ChannelIndex] = nullCalc;
                    }
                }

                // Reads the cell back from the same two sources as before the write, so the undo
                // entry records the stored result rather than the computed one.
                if (AlnoTo.Direct.Channel.MacroVariables.GetMacroLocalVar(row, col, ChannelIndex, ref VarUndoListEntry.NewVariableValue, ref nullCalc) == 1)
                {
                    NullIncr.IntNumber = nullCalc;
                }
                else
                {
                    VarUndoListEntry.NewVariableValue = TortaTro.TortaTro.Variable33.Value[
                        row, 
                        col, 
                        ChannelIndex];
                    NullIncr.IntNumber = TortaTro.TortaTro.Variable33.Null[
                        row, 
                        col, 
                        ChannelIndex];
                }
                VarUndoListEntry.NewVariableNull = NullIncr[0];
                VarUndoListEntry.NewVariableIncr = NullIncr[1];
                
                VarUndoListEntry.ChannelIndex = ChannelIndex;
                VarUndoListEntry.Comment = DateTime.Now.ToString("HH:mm:ss") + " #33 " + FVarCommon_Language.Edit;
                VarUndoListEntry.VariabelNumber = row;
                VarUndoListEntry.VariabelLevel = col;
                VarUndoListEntry.Type = 0;
                // An undo entry is added only when value, increment flag or null flag actually
                // changed, so re-entering the same value leaves the undo list alone.
                if (VarUndoListEntry.OldVariableValue != VarUndoListEntry.NewVariableValue
                    ||
                    VarUndoListEntry.OldVariableIncr != VarUndoListEntry.NewVariableIncr
                    ||
                    VarUndoListEntry.OldVariableNull != VarUndoListEntry.NewVariableNull)
                {
                    parent.VarToUndoList(VarUndoListEntry);
                }

                // Builds a log line of the form #NN[level]=old -> new (input). A null side prints
                // "#0", and an incremental side is prefixed "I". Variable 5 on level 2 going from
                // I1.5 to I2 after typing "I0.5" logs "#05[2]=I1.5 -> I2 (I0.5)".
                string strLog = "#" + row.ToString().PadLeft(2, '0') + "["+col+"]=";
                if (VarUndoListEntry.OldVariableNull)
                {
                    strLog = strLog + "#0";
                }
                else
                {
                    if (VarUndoListEntry.OldVariableIncr)
                    {
                        strLog = strLog + "I";
                    }
                    // ToString uses the current culture, so a comma decimal separator is turned
                    // into '.' for the log.
                    strLog = strLog + VarUndoListEntry.OldVariableValue.ToString().Replace(",", ".");
                }

                strLog = strLog + " -> ";
                
                if (VarUndoListEntry.NewVariableNull)
                {
                    strLog = strLog + "#0";
                }
                else
                {
                    if (VarUndoListEntry.NewVariableIncr)
                    {
                        strLog = strLog + "I";
                    }
                    strLog = strLog + VarUndoListEntry.NewVariableValue.ToString().Replace(",", ".");
                }

                strLog = strLog + " (" + strValSet + ")";

                // The log line is posted with channel number 1 + ChannelIndex.
                CMessages.SetMsgFromCSharp(0, 9, 120, 0, 1 + ChannelIndex, 0, 0, strLog);
            }
            catch (Exception Exc)
            {
                // Any failure during read, parse or write is posted as a popup error message and
                // also shown in a message box. A failure of the message box itself is ignored.
                string strError = TelmeDor.Config.GetMemoryException(Exc);
                CMessages.SetMsgFromCSharp(0, 9, (int)AlarmMessageCSharp.PopupError, 10, 0, 0, 0, "Var: " + strError);
                try
                {
                    TelmeDor.VELRETORMessageBox.Show(this, FVarCommon_Language.Invalid_Value + "\r\n" + strError);
                }
                catch { }
            }
        }
        #endregion

        #region Tick
        /// <summary>
        /// Redraws only the cells that are on screen, in visible columns and between
        /// VisibleItemsMin and VisibleItemsMax. Cells off screen keep their last text until they
        /// scroll into view on a later tick. It does nothing while the form is not opened.
        /// </summary>
        private void FVar33_TimerTick(object sender, System.EventArgs e)
		{

            if (Opened == false) { return; }

            // Chooses which ChProgLevelMdiAut entry feeds the column header. Mdi is checked first,
            // then automatic, then jog, increment or handle (index 2). Otherwise the default index
            // 1 is used.
            int col_channel = 1;
            if (AlnoTo.Channel.State.ChMemState[ChannelIndex].Mdi == 1)
            {
                col_channel = (int)AlnoTo.Channel.State.ChannelState.Mdi;
            }
            else
            {
                if (AlnoTo.Channel.State.ChMemState[ChannelIndex].Aut == 1)
                {
                    col_channel = (int)AlnoTo.Channel.State.ChannelState.Automatic;
                }
                else
                {
                    if (AlnoTo.Channel.State.ChMemState[ChannelIndex].Jog == 1 ||
                        AlnoTo.Channel.State.ChMemState[ChannelIndex].Incr == 1 ||
                        AlnoTo.Channel.State.ChMemState[ChannelIndex].Hndl == 1
                        )
                    {
                        col_channel = 2;
                    }
                }
            }

            // The macro level for the chosen mode is handed to the grid as ColumnsHeaderCommon on
            // every tick.
            dataListViewVar.ColumnsHeaderCommon = AlnoTo.Channel.Programs.ChProgLevelMdiAut[ChannelIndex, col_channel].MacroLevel;

            for (int intCountRo = 0; intCountRo < dataListViewVar.Columns.Count; intCountRo++)
            {
                if (dataListViewVar.Columns[intCountRo].Visible == true)
                {
                    // Rows start at the first visible one, and the loop stops once past
                    // VisibleItemsMax, so a tick costs only the visible rows times the visible
                    // columns.
                    for (int intCountRv = dataListViewVar.VisibleItemsMin; intCountRv < dataListViewVar.Items.Count; intCountRv++)
                    {
                        if (intCountRv > dataListViewVar.VisibleItemsMax)
                        {
                            break;
                        }

                        text33 = "";

                        // Grid row intCountRv is variable intCountRv + 1, and the column index is
                        // the level.
                        ret33 = AlnoTo.Direct.Channel.MacroVariables.GetMacroLocalVar(intCountRv + 1, intCountRo, ChannelIndex, ref value33, ref bNull33);
                        if (ret33 == 1)
                        {
                            NullIncr33.IntNumber = bNull33;
                        }
                        else
                        {
                            NullIncr33.IntNumber = TortaTro.TortaTro.Variable33.Null[
                                intCountRv + 1,
                                intCountRo,
                                ChannelIndex];
                        }

                        // A null cell is shown empty, with no "I" prefix.
                        if (NullIncr33[0] == true)
                        {
                            text33 = "";
                        }
                        else
                        {
                            // With number formatting on, the decimal count comes from the value's
                            // own stored precision when EnabledRTPrecision is set, and from the
                            // channel's ParamPrecision otherwise.
                            if (EnableNrFormat == true)
                            {
                                //Nachkommastellen bestimmen
                                if (TortaTro.TortaTro.EnabledRTPrecision)
                                {
                                    iFormat = NullIncr33.IntNumber >> 2;
                                }
                                else
                                {
                                    iFormat = TortaTro.TortaTro.ParamPrecision[ChannelIndex];
                                }

                                // Precision 63 maps to "F0", 62 to general format, and 0 to 61 to
                                // "Fn". Anything outside 0..63 uses FormatDigitDefault, or "F3" if
                                // that is empty. Example: precision 3 shows 1.5 as "1.500".
                                if (iFormat < 64 && iFormat >= 0)
                                {
                                    if (iFormat == 63) { strFormat = "F0"; }
                                    else if (iFormat == 62) { strFormat = ""; }
                                    else { strFormat = "F" + iFormat; }
                                }
                                else
                                {
                                    strFormat = FormatDigitDefault;
                                    if (strFormat.Length == 0)
                                    {
                                        //Wenn nichts bestimmt werden konnte
                                        strFormat = "F3";
                                    }
                                }

                                // Zero or negative precision always ends with general format,
                                // overriding the mapping above. Precision 0 shows 1.5 as "1.5",
                                // not "2".
                                if (iFormat <= 0)
                                {
                                    strFormat = "";
                                }
                            }
                            else
                            {
                                // Without number formatting, a custom pattern of "0." followed by
                                // 339 '#' shows at least one integer digit and only as many
                                // decimals as the value needs.
                                strFormat = "0." + new string('#', 339);
                            }

                            if (NullIncr33[1] == true)
                            {
                                text33 += "I";
                            }
                            // When GetMacroLocalVar did not return 1, value33 was not filled for
                            // this cell, so the value is read from the array.
                            if (ret33 != 1)
                            {
                                value33 = TortaTro.TortaTro.Variable33.Value[
                                    intCountRv + 1,
                                    intCountRo,
                                    ChannelIndex];
                            }
                            // ToString uses the current culture, so commas are turned into dots
                            // and the grid always shows '.' as the decimal separator.
                            text33 += value33.ToString(strFormat).Replace(",", ".");
                        }

                        //Aktualisieren
                        dataListViewVar.Items[intCountRv].SubItems[intCountRo].Text = text33;
                    }
                }
            }
		}
        #endregion

        #region Sub
        /// <summary>
        /// Sets the first visible level from viewIndex, which is clamped so the window fits. With
        /// MaxLevel 10 and LevelVisible 4, viewIndex 8 becomes 6. An index outside 0..MaxLevel-1
        /// leaves Level unchanged. It returns true unless an exception occurs, in which case the
        /// base implementation decides.
        /// </summary>
        public override bool SetViewState(int viewIndex)
        {
            try
            {

                // MaxLevel is static and loaded from the configuration once, on first need. It is
                // shared by all instances.
                if (MaxLevel < 1)
                {
                    MaxLevel = AlnoTo.Direct.Config.NumberOfMacroLevels;
                }

                if (viewIndex >= 0 && viewIndex < MaxLevel)
                {
                    if (viewIndex > MaxLevel - LevelVisible)
                    {
                        viewIndex = MaxLevel - LevelVisible;
                    }
                    Level = viewIndex;
                    SetLevelValue();
                }

                return true;
            }
            catch { }

            return base.SetViewState(viewIndex);
        }

        public override void miviewvarnew_Command()
        {
            // The new-window event gets -2 - ChannelIndex, so channel 0 passes -2 and channel 1
            // passes -3.
            base.EventNewWindowFire(-2 - ChannelIndex);
        }

        protected override void SetLanguageModified()
        {
            base.SetLanguageModified();
            // The caption is only refreshed once loading has finished.
            if (GetAfterLoad())
            {
                this.Caption = FVarCommon_Language.Titel33;
            }
        }
        /// <summary>
        /// Rebuilds the grid from scratch with MaxLevel level columns and 33 variable rows, each
        /// row holding one empty cell per column for the tick to fill. Column visibility follows
        /// the same Level/LevelVisible rule as SetLevelValue.
        /// </summary>
        public override void SetControlProperties()
        {
            dataListViewVar.Columns.Clear();
            dataListViewVar.Items.Clear();

            if (MaxLevel < 1)
            {
                MaxLevel = AlnoTo.Direct.Config.NumberOfMacroLevels;
            }

            for (int intCountC = 0; intCountC < MaxLevel; intCountC++)
            {
                dataListViewVar.Columns.Add(new TelmeDor.DataListView.DataColumnItem());
                dataListViewVar.Columns[intCountC].CellType = CellType.ComboBox;
                dataListViewVar.Columns[intCountC].Width = 120;
                dataListViewVar.Columns[intCountC].ComboList = new TelmeDor.DataListView.DataComboList();
                dataListViewVar.Columns[intCountC].ComboList.Add("False");
                dataListViewVar.Columns[intCountC].ComboList.Add("True");
                dataListViewVar.Columns[intCountC].ComboList.Add("True");
                dataListViewVar.Columns[intCountC].ComboList.Add("True");
                dataListViewVar.Columns[intCountC].ComboList.Add("True");
                dataListViewVar.Columns[intCountC].TextAlign = TextAlignH.Center;
                dataListViewVar.Columns[intCountC].Text = FVarCommon_Language.Level + " " + intCountC.ToString().PadLeft(2, '0');

                // A column is visible when it lies in [Level, Level + LevelVisible). With Level 2
                // and LevelVisible 4, columns 2 to 5 are shown.
                if (intCountC >= Level && Level + LevelVisible > intCountC)
                {
                    dataListViewVar.Columns[intCountC].Visible = true;
                }
                else
                {
                    dataListViewVar.Columns[intCountC].Visible = false;
                }

            }
            dataListViewVar.RowHeadersText = FVarCommon_Language.Variables;
            // The longest row label is given to the grid as RowHeadersTextMax.
            dataListViewVar.RowHeadersTextMax = "#33(K K10)";


            String strAdd = "";
            // Each label is "#" plus the variable number plus a fixed suffix from the switch. Rows
            // 1 to 9 use two spaces and the rest one, so "#1" + two spaces and "#10" + one space
            // are both four characters before the parenthesis.
            for (int intCountR = 0; intCountR < MaxMacroNr; intCountR++)
            {
                dataListViewVar.Items.Add(new TelmeDor.DataListViewItem());
                switch (intCountR)
                {
                    case 0:
                        strAdd = "  (A A)";
                        break;
                    case 1:
                        strAdd = "  (B B)";
                        break;
                    case 2:
                        strAdd = "  (C C)";
                        break;
                    case 3:
                        strAdd = "  (I I1)";
                        break;
                    case 4:
                        strAdd = "  (J J1)";
                        break;
                    case 5:
                        strAdd = "  (K K1)";
                        break;
                    case 6:
                        strAdd = "  (D I2)";
                        break;
                    case 7:
                        strAdd = "  (E J2)";
                        break;
                    case 8:
                        strAdd = "  (F K2)";
                        break;
                    case 9:
                        strAdd = " (G I3)";
                        break;
                    case 10:
                        strAdd = " (H J3)";
                        break;
                    case 11:
                        strAdd = " (L K3)";
                        break;
                    case 12:
                        strAdd = " (M I4)";
                        break;
                    case 13:
                        strAdd = " (N J4)";
                        break;
                    case 14:
                        strAdd = " (O K4)";
                        break;
                    case 15:
                        strAdd = " (P I5)";
                        break;
                    case 16:
                        strAdd = " (Q J5)";
                        break;
                    case 17:
                        strAdd = " (R K5)";
                        break;
                    case 18:
                        strAdd = " (S I6)";
                        break;
                    case 19:
                        strAdd = " (T J6)";
                        break;
                    case 20:
                        strAdd = " (U K6)";
                        break;
                    case 21:
                        strAdd = " (V I7)";
                        break;
                    case 22:
                        strAdd = " (W J7)";
                        break;
                    case 23:
                        strAdd = " (X K7)";
                        break;
                    case 24:
                        strAdd = " (Y I8)";
                        break;
                    case 25:
                        strAdd = " (Z J8)";
                        break;
                    case 26:
                        strAdd = " (- K8)";
                        break;
                    case 27:
                        strAdd = " (- I9)";
                        break;
                    case 28:
                        strAdd = " (- J9)";
                        break;
                    case 29:
                        strAdd = " (- K9)";
                        break;
                    case 30:
                        strAdd = " (- I10)";
                        break;
                    case 31:
                        strAdd = " (- J10)";
                        break;
                    case 32:
                        strAdd = " (- K10)";
                        break;
                    default:
                        strAdd = "";
                        break;
                }
                dataListViewVar.Items[intCountR].Text = "#" + (intCountR + 1).ToString() + strAdd;
                // One empty subitem per column, so every level has a cell in every row.
                for (int i = 0; i < dataListViewVar.Columns.Count; i++)
                {
                    dataListViewVar.Items[intCountR].SubItems.Add("");
                }
            }

            // Header starts from mode entry 1, and the next timer tick replaces it with the entry
            // for the current mode.
            dataListViewVar.ColumnsHeaderCommon = AlnoTo.Channel.Programs.ChProgLevelMdiAut[ChannelIndex, 1].MacroLevel;
            dataListViewVar.InvalidateColumn();

            base.SetControlProperties();
        }
        /// <summary>
        /// Values above 34 are capped at 34. The grid scrolls to value - 1 because its rows are
        /// zero-based, and the capped value is passed on to the base.
        /// </summary>
        protected override void ScrollJump(int value, bool bFirstLine)
        {

            if (value > 34)
            {
                value = 34;
            }
            dataListViewVar.ScrollAuto(value - 1, bFirstLine);
            base.ScrollJump(value, bFirstLine);
        }
        protected override void OnLoad(System.EventArgs e)
        {

            this.Caption = FVarCommon_Language.Titel33;
            // Only the initial -1 triggers the configuration lookup here. SetViewState and
            // SetControlProperties test for values below 1.
            if (MaxLevel < 0)
            {
             MaxLevel = AlnoTo.Direct.Config.NumberOfMacroLevels;
            }

            // Runs one tick right away so the visible cells are filled before the first timer
            // event.
            FVar33_TimerTick(this, new System.EventArgs());

            miviewvarnew.Enabled = true;

            base.OnLoad(e);
        }

        /// <summary>
        /// Narrows the window by one. Level+ stays enabled while LevelVisible &lt; MaxLevel, and
        /// Level- while LevelVisible &gt; 1.
        /// </summary>
        private void miViewLevelDec_Command()
        {
            SetViewLevelCount(LevelVisible - 1);
            misubviewvar4.Enabled = LevelVisible < MaxLevel;
            misubviewvar5.Enabled = LevelVisible > 1;
        }
        /// <summary>
        /// Widens the window by one, with the same rules for enabling the two menu items.
        /// </summary>
        private void miViewLevelInc_Command()
        {
            SetViewLevelCount(LevelVisible + 1);
            misubviewvar4.Enabled = LevelVisible < MaxLevel;
            misubviewvar5.Enabled = LevelVisible > 1;
        }
        /// <summary>
        /// Clamps the requested width to 0..MaxLevel and acts only on a change. It then pulls Level
        /// back so the window still fits. With MaxLevel 10, Level 7 and a new width of 4, Level
        /// becomes 6.
        /// </summary>
        private void SetViewLevelCount(int viewnew)
        {

            if (viewnew > MaxLevel)
            {
                viewnew = MaxLevel;
            }
            if (viewnew < 0)
            {
                viewnew = 0;
            }
            if (viewnew != LevelVisible)
            {
                LevelVisible = viewnew;

                if (Level > (MaxLevel - LevelVisible))
                {
                    Level = (MaxLevel - LevelVisible);
                }
                SetLevelValue();
            }
        }
        /// <summary>
        /// Schaltet die erste angezeigte Ebene weiter (Null) oder zurück
        /// </summary>
        public override void ClearAndNull(bool Null, bool allways)
        {
            // Going past either end is not stopped here. SetLevelValue wraps Level around.
            if (Null)
            {
                Level++;
            }
            else
            {
                Level--;
            }
            SetLevelValue();
        }
        /// <summary>
        /// Wraps Level instead of clamping it. With MaxLevel 10 and LevelVisible 4 the last start
        /// is 6, so Level 7 becomes 0 and Level -1 becomes 6. The result is stored in ViewParam,
        /// and column visibility is updated.
        /// </summary>
        private void SetLevelValue()
        {
            int levelMax = MaxLevel - LevelVisible;
            if (Level < 0)
            {
                Level = levelMax;
            }
            if (Level > levelMax)
            {
                Level = 0;
            }

            ViewParam = Level;

            for (int intCountC = 0; intCountC < MaxLevel; intCountC++)
            {
                // Guards against columns that SetControlProperties has not built yet.
                if (dataListViewVar.Columns.Count > intCountC)
                {
                    if (intCountC >= Level && Level + LevelVisible > intCountC)
                    {
                        dataListViewVar.Columns[intCountC].Visible = true;
                    }
                    else
                    {
                        dataListViewVar.Columns[intCountC].Visible = false;
                    }
                }
            }

            dataListViewVar.InvalidateColumn();
        }
        
        /// <summary>
        /// Left empty. Its menu item is disabled in the constructor.
        /// </summary>
        public override void miviewvarcclear_Command()
        {
            
        }

        /// <summary>
        /// Saves the variables of the current start level only. The first line is "(Macro
        /// level:n)", followed by "#n = value" for each non-null variable, with an "I" prefix for
        /// incremental values and five decimals using '.'. For example, variable 3 holding
        /// incremental 1.25 is written as "#3 = I1.25000". Null variables are left out.
        /// </summary>
        public override void ExportAll(ref CalraDor.FileDialogSaveNew velretorSaveFileDialog)
        {

            velretorSaveFileDialog.Filter = CommonText.TextFilesFilterVelretor;

            string strFileAdd = "";
            string strDate = DateTime.Now.ToString(TelmeDor.Language.GetDateFormat);
            // A date format that ends in '.' would leave a trailing underscore, so that character
            // is dropped. The remaining dots and slashes become '_'.
            if (strDate[strDate.Length - 1] == '.')
            {
                strDate = strDate.Remove(strDate.Length - 1, 1);
            }
            strDate = strDate.Replace('.', '_');
            strDate = strDate.Replace('/', '_');
            if (MultiChannel == true)
            {
                // Only with several channels is the file name prefixed with the channel number,
                // e.g. "Ch2_" for ChannelIndex 1.
                strFileAdd = "Ch" + (ChannelIndex + 1) + "_";
            }
            strFileAdd = strFileAdd
                + FVarCommon_Language.Titel33 + "_"
                + strDate;

            // Dots and spaces in the combined name, title included, are also turned into '_'.
            strFileAdd = strFileAdd.Replace('.', '_');
            strFileAdd = strFileAdd.Replace(' ', '_');

            velretorSaveFileDialog.FileName = strFileAdd + ".velretor";


            if (velretorSaveFileDialog.ShowDialog() == DialogResult.OK)
            {
                TextWriter tsr = null;
                try
                {
                    string strFilePathVELRETOR = velretorSaveFileDialog.FileName;
                    //Exitstiert die Datei
                    bool exist = new FileInfo(strFilePathVELRETOR).Exists;
                    // Write protection is checked only when the chosen file already exists. A new
                    // file is created even while the protection flag is set.
                    if(exist == true)
                    {
                        //Schreibschutz
                        if (Common.State.NCAccessProtect[
                            (int)Common.CommonConst.NcAccessProtectIndex.DiskLocalWrite] == true)
                        {
                            TelmeDor.VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc00_DIR);
                            return;
                        }
                    }

                    // append is false, so an existing file is overwritten. The text is written in
                    // Config.EncodingDefault.
                    tsr = new StreamWriter(strFilePathVELRETOR, false, Config.EncodingDefault, 512);
                    //File
                    string line;
                    double varValue = 0;

                    CMath.IntBits VariablesNulIncr;

                    int ret = 0;
                    byte nullCalc = 0;

                    tsr.WriteLine("(Macro level:" + Level + ")");
                    for (int intCountR = 0; intCountR < MaxMacroNr; intCountR++)
                    {
                        // Reads use variable numbers 1 to 33 at column Level, with the same
                        // fallback to the Variable33 arrays as the grid.
                        ret = AlnoTo.Direct.Channel.MacroVariables.GetMacroLocalVar(intCountR + 1, Level, ChannelIndex, ref varValue, ref nullCalc);
                        if (ret == 1)
                        {
                            VariablesNulIncr.IntNumber = nullCalc;
                        }
                        else
                        {
                            VariablesNulIncr.IntNumber = TortaTro.TortaTro.Variable33.Null[
                                intCountR + 1,
                                Level,
                                ChannelIndex];
                        }

                        if (VariablesNulIncr[0] == false)
                        {
                            line = "#" + (intCountR + 1).ToString() + " = ";
                            if (ret != 1)
                            {
                                varValue = TortaTro.TortaTro.Variable33.Value[
                                    intCountR + 1,
                                    Level,
                                    ChannelIndex];
                            }
                            if (VariablesNulIncr[1] == true)
                            {
                                line = line + "I";
                            }
                            line = line + String.Format(
                                "{0:F5}", varValue).Replace(",", ".");
                            tsr.WriteLine(line);
                        }
                    }

                    // The writer is closed before the file-modified event fires, so listeners see
                    // the finished file. The exist flag tells them whether the file was replaced
                    // or newly created.
                    tsr.Close();
                    //Events für geänderte Datei auslösen
                    TelmeDor.VELRETOREventClass.EventFileModifiedFire(strFilePathVELRETOR, exist);

                    string strLog = "#33 " + miviewvarexp.Text + " -> " + "'" + strFilePathVELRETOR + "'";

                    CMessages.SetMsgFromCSharp(0, 9, 120, 0, 1 + ChannelIndex, 0, 0, strLog);
                }
                catch (Exception e)
                {
                    // On failure the writer is closed if it was opened, and the error is posted as
                    // a popup message and shown in a message box.
                    if (tsr != null)
                    {
                        tsr.Close();
                    }
                    string strError = Config.GetMemoryException(e);
                    CMessages.SetMsgFromCSharp(0, 9, (int)AlarmMessageCSharp.PopupError, 10, 0, 0, 0, "Var: " + strError);
                    try
                    {
                        TelmeDor.VELRETORMessageBox.Show(this, strError);
                    }
                    catch { }
                }
              }
        }
        #endregion Sub

        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is released here. The base class handles the rest.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
            this.components = new System.ComponentModel.Container();
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Text = "FVar33";
            this.AutoScroll = false;
        #endregion
        }

        #endregion Dispose
	}
}
