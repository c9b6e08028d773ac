/*
 * Shows the macro variables of one channel in a two-column grid of value and comment, and lets the
 * operator edit, clear, zero, upload, import and export them. The row list is read from a
 * per-channel ini file into listVarAll, whose entries stay index-aligned with the grid rows. A
 * timer refreshes the visible rows through the Direct.Channel.MacroVariables calls, using the
 * TortaTro arrays whenever a macro variable call does not return 1. Value and comment edits pass
 * through dataView_ValidatingData, which writes the variable, reads it back, records undo entries
 * on the parent CVariable and logs the change. In edit mode, column 0 instead holds names, which
 * are parsed back and saved.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using TelmeDor;
using CalraDor;
using AlnoTo;
using Direct = AlnoTo.Direct;
using Common = AlnoTo.Common;
using Channel = AlnoTo.Channel;
using Parameters = AlnoTo.Parameters;
using TortaTro;
using MiriRel;
using GalveNia;
using static TelmeDor.CMath;

namespace SyroNex
{
  using TortaTro = global::TortaTro.TortaTro;

  public partial class FVarAll : TouchForm
  {
    /// <summary>
    /// Scratch value that the timer refresh fills by reference, one row after another, so it only
    /// ever holds the value of the last row read.
    /// </summary>
    private double valueVar;
    /// <summary>
    /// Flag bits of the row being refreshed. The code treats bit 0 as null, bit 1 as incremental
    /// and the bits from 2 upward as the count of decimals, matching the flag byte 2 + (digits
    /// &lt;&lt; 2) that the write paths build.
    /// </summary>
    private IntBits NullIncr;
    /// <summary>
    /// Decimal count used by the timer and export formatting. ValidatingData and ImportNcFile
    /// declare locals of the same name and do not touch this field.
    /// </summary>
    private int iFormat;

    /// <summary>
    /// True while edit mode is on. Column 0 then holds variable names instead of values, the timer
    /// stops overwriting it, and validation only marks bChange instead of writing variables.
    /// </summary>
    private bool bEnEdit;
    /// <summary>
    /// Set when grid rows are inserted, deleted, moved or edited during edit mode. Leaving or
    /// cancelling edit mode rebuilds the grid only when it is set.
    /// </summary>
    private bool bChange;
    /// <summary>
    /// Set when edit mode is entered through the edit toggle and cleared by cancel. Edited rows are
    /// parsed back into listVarAll and written to the ini file only while it is set.
    /// </summary>
    private bool bApply;
    /// <summary>
    /// Set to true at its declaration, so the constructor turns on full-row thick selection and
    /// SetMyFormStyle replaces the border colors with white.
    /// </summary>
    private bool bThickColumn = true;

    /// <summary>
    /// Numeric format string chosen row by row during refresh and export. It is shared across rows,
    /// so every branch assigns it before using it.
    /// </summary>
    private string strFormat = "";
    /// <summary>
    /// Passed as a fixed argument to most of the CMessages log calls in this form.
    /// </summary>
    private int ind100Logs = 30;
    /// <summary>
    /// Parsed configuration rows, index-aligned with dataView.Items: grid row j shows
    /// listVarAll[j]. The timer, validation, upload and clear paths all index both by the same
    /// number, so they must be rebuilt together.
    /// </summary>
    private List<VarAllstruct> listVarAll = new List<VarAllstruct>();

    /// <summary>
    /// Owner that receives undo entries through VarToUndoList and supplies the per-channel write
    /// range used by ClearAndNull; DisposeAll sets it to null.
    /// </summary>
    private CVariable ParentClass;

    /// <summary>
    /// Applies a new font to both the form and the grid, then re-lays out, but only when name, size
    /// or style differ, so assigning an equal font does nothing.
    /// </summary>
    public override Font Font
    {
      set
      {
        if (this.Font.Name != value.Name || this.Font.Size != value.Size || this.Font.Style != value.Style)
        {
          base.Font = value;
          this.dataView.Font = value;
          MoveControls();
        }
      }
      get
      {
        return base.Font;
      }
    }
    /// <summary>
    /// Last form size seen by OnResize; MoveControls runs only when the current size differs from
    /// it.
    /// </summary>
    private Size WindowsSize = new Size(0, 0);
    /// <summary>
    /// Base size for the three font scaling commands; FVarArbitrary_Load sets it to 12 before
    /// applying the numeric font.
    /// </summary>
    private float DefaultFontSize = 20f;

    /// <summary>
    /// Builds the form for one channel and wires its events. The designer wires the empty
    /// dataView_EventRowGotoChanging; this constructor adds DataView_EventRowGotoChanging, which
    /// does the scrolling. The default decimal format is derived here and again whenever
    /// ChannelIndex changes.
    /// </summary>
    public FVarAll(CVariable initParent, int initIndex, int initChIndex, FormClassEnum initFormclass, string initComment)
    {
      // FormClass is set before InitializeComponent and then replaced by initFormclass a few steps
      // later.
      this.FormClass = FormClassEnum.VarArbitrary;
      this.InitializeComponent();
      this.AutoScroll = false;
      this.captionBar.MoveBtnVisible = true;
      // Replaces the font dialog that InitializeComponent created with one bound to this form;
      // DisposeAll disposes it.
      this.velretorFontDialog1 = new VELRETORFontDialog(this);
      this.Index = initIndex;
      this.FormClass = initFormclass;
      this.ChannelIndex = initChIndex;
      this.Comment = initComment;
      this.ParentClass = initParent;
      // Both file dialogs are bound to this form before any menu command can open them.
      this.velretorSaveFileDialog1.SetParentForm(this);
      this.velretorOpenFileDialog1.SetParentForm(this);
      // Enter behavior of the grid starts from the shared EnableNextCell setting; OnActivated
      // keeps the two in sync afterwards.
      this.dataView.EnterToNext = FVarCommon.EnableNextCell;
      this.dataView.ScrollBarVTop = Config.ScrollBarVertivalTop;
      this.Caption = FVarCommon_Language.TitelVarAll;
      // Timer ticks drive FVarAll_TimerTick. The timer is only enabled at the end of
      // FVarArbitrary_Load, after the grid rows exist.
      this.TimerTick += new TimerEvent(FVarAll_TimerTick);
      this.SetLanguageModified();

      this.dataView.RowHeadersTextMax = "#1111111";
      this.dataView.EnableRowGoto = true;
      this.dataView.EventRowGotoChanging += new EventHandler(DataView_EventRowGotoChanging);
      
      this.SetMyFormStyle();

      this.SendShowKeyboardVisible = true;

      // Must run after ChannelIndex has been assigned, because it reads the ChIncrement entry for
      // that channel.
      GetDefaultFormatIndex();

      // With thick columns the selection spans the whole row in a single color and uses thick
      // frames for row and column.
      if (this.bThickColumn)
      {
        this.dataView.SelectFullRow = true;
        this.dataView.SelectFullRowSameColor = true;
        this.dataView.EnabledThickFrame = true;
        this.dataView.EnabledThickColumn = true;
      }
    }
    /// <summary>
    /// Empty override, so the base resize behavior does not run for this form; the grid is docked
    /// to fill and resizes by itself.
    /// </summary>
    public override void DoResizeControls()
    {
    }
    /// <summary>
    /// Empty override, so the base form stores no original control sizes for this form.
    /// </summary>
    public override void StoreOriginalSizes()
    {
    }
    /// <summary>
    /// Reapplies the base style and then this form's grid colors, so a theme change also reaches
    /// the grid.
    /// </summary>
    public override void SetFormStyle()
    {
      base.SetFormStyle();
      this.SetMyFormStyle();
    }
    /// <summary>
    /// Pushes the Display colors into the grid in one SetColors call with layout suspended. With
    /// bThickColumn the row and column border colors are white instead of the active-border and
    /// header-border colors.
    /// </summary>
    private void SetMyFormStyle()
    {
      this.SuspendLayout();
      Color backBorderRows = Display.ColorActiveBorder;
      Color backBorderColumn = Display.ColorHeaderBorder;
      if (bThickColumn)
      {
        backBorderRows = Color.White;
        backBorderColumn = Color.White;
      }
      this.dataView.SetColors(Display.ColorActiveCaptionText, Display.ColorActiveCaption, Display.ColorInactiveBack,
                                    Display.ColorActiveText, Display.ColorActiveBack, Display.ColorAlternateBack, Display.ColorActiveForm,

                                        Display.ColorActiveCaptionText, Display.ColorActiveCaption, backBorderRows, backBorderColumn,
                                                Display.ColorHeaderText, Display.ColorHeaderBack, Display.ColorAltHeaderBack);
      this.ResumeLayout();
    }

    /// <summary>
    /// Fallback numeric format used when a stored decimal count is out of range; callers turn an
    /// empty value into F3.
    /// </summary>
    protected string FormatDigitDefault
    {
      get
      {
        return strFormatDigitDef;
      }
    }
    private string strFormatDigitDef = "";
    /// <summary>
    /// Derives the fallback format from the channel's ChIncrement entry, never with fewer than
    /// three decimals. Example: ChIncrement 4 gives F4, 2 gives F3, and a channel index beyond the
    /// array keeps the default 3 and gives F3. Any exception leaves an empty string, which the
    /// display code then replaces with F3.
    /// </summary>
    private void GetDefaultFormatIndex()
    {
      try
      {
        int digits = 3;
        if (Parameters.Params.ChIncrement.Length > this.ChannelIndex)
        {
          digits = Parameters.Params.ChIncrement[this.ChannelIndex];
        }
        this.strFormatDigitDef = "F" + digits;
        if (digits < 3)
        {
          this.strFormatDigitDef = "F3";
        }
      }
      catch
      {
        this.strFormatDigitDef = "";
      }
    }
    /// <summary>
    /// Scrolls to the row number entered in the grid's go-to box. A value of -1 or less leaves the
    /// view alone, and any exception from the scroll is swallowed.
    /// </summary>
    private void DataView_EventRowGotoChanging(object sender, EventArgs e)
    {
      try
      {
        if (dataView.RowGotoValue > -1)
        {
          dataView.ScrollAuto(dataView.RowGotoValue, false);
        }
      }
      catch
      {
      }
    }
    /// <summary>
    /// A non-negative jump index scrolls the grid to that row with true as second argument and
    /// reports the jump as handled; negative indexes are passed to the base form.
    /// </summary>
    public override bool SetJumpState(int jumpIndex)
    {
      if (jumpIndex > -1)
      {
        dataView.ScrollAuto(jumpIndex, true);
        return true;
      }
      return base.SetJumpState(jumpIndex);
    }
    private void dataView_ValidatingData(object sender, string strValSet, int id, int row, int col, CancelEventArgs e)
    {
      // In edit mode the edited text is a variable name, not a value, so nothing is written here;
      // the name is parsed when edit mode is saved.
      if (this.bEnEdit)
      {
        this.bChange = true;
        return;
      }
      // Without the permission checked by GetPermissions(this, 2) the edit is cancelled before
      // anything is written.
      if (!CUser.GetPermissions(this, 2))
      {
        e.Cancel = true;
        return;
      }
      // While the NCAccessProtect flag at index 6 is set, a message is shown and the edit is
      // cancelled.
      if (Common.State.NCAccessProtect[ 6])
      {
        VELRETORMessageBox.Show(this, CommonText.TextAccessPlc + "\r\n" + CommonText.TextAccessPlcMAC);
        e.Cancel = true;
        return;
      }
      // Column 1 is the comment column. Only globals 100 to 999 take comments here; for any other
      // row nothing is written and the method returns. An undo entry is added only when the text
      // really changed, but the log line is written either way.
      if (col == 1)
      {
        CVariable.VarUndoVal UndoVal = new CVariable.VarUndoVal();
        if (this.listVarAll[row].IndexVar >= 100 && this.listVarAll[row].IndexVar < 500)
        {
          // Comments are indexed by variable number and channel; the value is read back after
          // writing so the undo entry holds what the array actually stores.
          UndoVal.OldCommentValue = TortaTro.Variable100.Comment[this.listVarAll[row].IndexVar, this.ChannelIndex];
          TortaTro.Variable100.Comment[this.listVarAll[row].IndexVar, this.ChannelIndex] = strValSet;
          UndoVal.NewCommentValue = TortaTro.Variable100.Comment[this.listVarAll[row].IndexVar, this.ChannelIndex];
          UndoVal.ChannelIndex = this.ChannelIndex;
          UndoVal.Comment = (DateTime.Now.ToString("HH:mm:ss") + " #100 " + FVarCommon_Language.Comment_Edit);
          UndoVal.VariabelNumber = this.listVarAll[row].IndexVar;
          // In this form undo type 3 marks a #100-range comment and type 5 a #500-range comment;
          // value edits use 0 for locals, 2 and 4 for the global ranges and 6 for system
          // variables.
          UndoVal.Type = 3;
          if (UndoVal.OldCommentValue != UndoVal.NewCommentValue)
          {
            this.ParentClass.VarToUndoList(UndoVal);
          }
          // Log text has the form 'COMMENT[#105] =old -> new' and is written even when old and new
          // are equal.
          string txtMem = ("COMMENT[#" + this.listVarAll[row].IndexVar + "] =");
          txtMem += UndoVal.OldCommentValue + " -> " + UndoVal.NewCommentValue;
          CMessages.SetMsgFromCSharp(0, 9, 120, this.ind100Logs, (1 + this.ChannelIndex), 0, 0, txtMem);
        }
        if (this.listVarAll[row].IndexVar >= 500 && this.listVarAll[row].IndexVar < 1000)
        {
          UndoVal.OldCommentValue = TortaTro.Variable500.Comment[this.listVarAll[row].IndexVar, this.ChannelIndex];
          TortaTro.Variable500.Comment[this.listVarAll[row].IndexVar, this.ChannelIndex] = strValSet;
          UndoVal.NewCommentValue = TortaTro.Variable500.Comment[this.listVarAll[row].IndexVar, this.ChannelIndex];
          UndoVal.ChannelIndex = this.ChannelIndex;
          UndoVal.Comment = (DateTime.Now.ToString("HH:mm:ss") + " #500 " + FVarCommon_Language.Comment_Edit);
          UndoVal.VariabelNumber = this.listVarAll[row].IndexVar;
          UndoVal.Type = 5;
          if (UndoVal.OldCommentValue != UndoVal.NewCommentValue)
          {
            this.ParentClass.VarToUndoList(UndoVal);
          }
          string txtMem = ("COMMENT[#" + this.listVarAll[row].IndexVar + "] =");
          txtMem += UndoVal.OldCommentValue + " -> " + UndoVal.NewCommentValue;
          CMessages.SetMsgFromCSharp(0, 9, 120, this.ind100Logs, (1 + this.ChannelIndex), 0, 0, txtMem);
        }
        return;
      }
      Boolean bIncr = false;
      string temp = strValSet;
      if (temp.Length > 0)
      {
        if (temp[0].ToString() == "#")
        {
          temp = temp.Remove(0, 1);
          temp = GetVariablesValue(temp);
        }
      }
      if (temp.Length > 0)
      {
        if (temp[0].ToString().ToUpper() == "I")
        {
          bIncr = true;
          temp = temp.Remove(0, 1);
        }
      }
      // strVal2 keeps the input after prefix handling; its emptiness decides whether the variable
      // is nulled. Example: '#0' resolves to '' through GetVariablesValue, so typing '#0' nulls
      // the target.
      string strVal2 = temp;
      temp = temp.Replace(',', System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
      temp = temp.Replace('.', System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
      try
      {
        double offset = 0;
        double newValue = 0;
        // Empty text parses as 0 here, but the branches below null the variable instead, because
        // strVal2 is empty too.
        if (temp != null && temp.Length > 0)
        {
          newValue = Convert.ToDouble(temp);
        }

        // Normalizes the typed number so that trailing zeros do not count as precision. Example:
        // '1.2500' becomes '1.25' and so two decimals, and '5' becomes '5.' and so zero decimals.
        // newValue itself keeps the parsed number.
        string strNew = newValue.ToString("F99").TrimEnd("0".ToCharArray());
        strNew = strNew.Replace(",", System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
        strNew = strNew.Replace(".", System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
        if (strNew != temp)
        {
          if (temp.Length > 0)
          {
            temp = strNew;
          }
        }
        // sets log message
        string txtMem = "";

        // sets undo values
        CVariable.VarUndoVal UndoVal = new CVariable.VarUndoVal();

        IntBits intBits;
        byte intBit = 0;
        // Decimal count taken from the normalized text as length minus separator position minus
        // one. Example: '1.25' gives 4 - 1 - 1 = 2; no separator gives 0; a count above 64 is
        // reset to 0.
        int iFormat = temp.Length;
        int FormatPos = temp.IndexOf(System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
        if (FormatPos > -1)
        {
          iFormat = iFormat - FormatPos - 1;
        }
        else
        {
          iFormat = 0;
        }
        if (iFormat > 64)
        {
          iFormat = 0;
        }
        // get local value and set back macro
        if (this.listVarAll[row].IndexVar >= 1 && this.listVarAll[row].IndexVar < 34)
        {
          // Local variables #1 to #33. The row's IndexLoc selects the macro level; a negative
          // IndexLoc uses the channel's current level, taken from ChProgLevelMdiAut column 0 in
          // MDI mode and column 1 otherwise.
          int iMacroLevel = this.listVarAll[row].IndexLoc;
          if (iMacroLevel < 0)
          {
            int mdiDirAdr = 1;
            if (Channel.State.ChMemState[this.ChannelIndex].Mdi == 1)
            {
              mdiDirAdr = 0;
            }
            iMacroLevel = Channel.Programs.ChProgLevelMdiAut[this.ChannelIndex, mdiDirAdr].MacroLevel;
          }
          // The old value is read first for the undo entry; a result other than 1 falls back to
          // the TortaTro.Variable33 arrays. The same read, write and read-back order repeats in
          // every branch below.
          if (Direct.Channel.MacroVariables.GetMacroLocalVar(this.listVarAll[row].IndexVar, iMacroLevel, this.ChannelIndex, ref UndoVal.OldVariableValue, ref intBit) == 1)
          {
            intBits.IntNumber = (int)intBit;
          }
          else
          {
            UndoVal.OldVariableValue = TortaTro.Variable33.Value[this.listVarAll[row].IndexVar, iMacroLevel, this.ChannelIndex];
            intBits.IntNumber = (int)TortaTro.Variable33.Null[this.listVarAll[row].IndexVar, iMacroLevel, this.ChannelIndex];
          }
          UndoVal.OldVariableNull = intBits[0];
          UndoVal.OldVariableIncr = intBits[1];

          // set variables
          if (strVal2.Length == 0)
          {
            // Empty input nulls the local by writing 1 directly into the flag array; the stored
            // value is left as it was.
            TortaTro.Variable33.Null[this.listVarAll[row].IndexVar, iMacroLevel, this.ChannelIndex] = 1;
          }
          else
          {
            if (bIncr)
            {
              if (!UndoVal.OldVariableNull)
              {
                // sets offset
                offset = UndoVal.OldVariableValue;
                bIncr = UndoVal.OldVariableIncr;
                if (((int)intBits.IntNumber >> 2) > iFormat)
                {
                  iFormat = ((int)intBits.IntNumber >> 2);
                }
              }
            }
            // Builds the flag byte: decimal count shifted left by two, plus 2 when incremental.
            // Example: two decimals and incremental give (2 << 2) + 2 = 10; the plain value gives
            // 8. Up to 63 decimals fit above the two flag bits.
            iFormat = iFormat << 2;
            if (bIncr)
            {
              intBit = (byte)(2 + iFormat);
            }
            else
            {
              intBit = (byte)(iFormat);
            }
            // Only when SetMacroLocalVar does not return 1 are the TortaTro arrays written, with
            // the same value and flag byte.
            if (Direct.Channel.MacroVariables.SetMacroLocalVar(this.listVarAll[row].IndexVar, iMacroLevel, this.ChannelIndex, newValue + offset, intBit) != 1)
            {
              TortaTro.Variable33.Value[this.listVarAll[row].IndexVar, iMacroLevel, this.ChannelIndex] = newValue + offset;
              TortaTro.Variable33.Null[this.listVarAll[row].IndexVar, iMacroLevel, this.ChannelIndex] = intBit;
            }

          }

          // get new values
          if (Direct.Channel.MacroVariables.GetMacroLocalVar(this.listVarAll[row].IndexVar, iMacroLevel, this.ChannelIndex, ref UndoVal.NewVariableValue, ref intBit) == 1)
          {
            intBits.IntNumber = (int)intBit;
          }
          else
          {
            UndoVal.NewVariableValue = TortaTro.Variable33.Value[this.listVarAll[row].IndexVar, iMacroLevel, this.ChannelIndex];
            intBits.IntNumber = (int)TortaTro.Variable33.Null[this.listVarAll[row].IndexVar, iMacroLevel, this.ChannelIndex];
          }
          // The read-back value and flags, not the computed ones, go into the undo entry, so the
          // record reflects what the source actually holds after the write.
          UndoVal.NewVariableNull = intBits[0];
          UndoVal.NewVariableIncr = intBits[1];

          UndoVal.ChannelIndex = this.ChannelIndex;
          // Undo text is the time of day, the range tag and the localized edit word.
          UndoVal.Comment = (DateTime.Now.ToString("HH:mm:ss") + " #33 " + FVarCommon_Language.Edit);
          UndoVal.VariabelNumber = this.listVarAll[row].IndexVar;
          UndoVal.Type = 0;
          // An undo entry is added only when the value, the null flag or the incremental flag
          // changed.
          if (UndoVal.OldVariableValue != UndoVal.NewVariableValue || UndoVal.OldVariableIncr != UndoVal.NewVariableIncr || UndoVal.OldVariableNull != UndoVal.NewVariableNull)
          {
            this.ParentClass.VarToUndoList(UndoVal);
          }
          // Log prefix names the macro level actually used, for example '#5[1] =' for level 1.
          txtMem = ("#" + this.listVarAll[row].IndexVar + "[" + iMacroLevel + "] =");
        }
        // set variabel value and get back values in VELRETOR
        else if (this.listVarAll[row].IndexVar >= 100 && this.listVarAll[row].IndexVar < 500)
        {
          // Globals #100 to #499 on the form's channel follow the same read, write and read-back
          // sequence against Variable100. Unlike locals, an empty input goes through
          // SetMacroGlobalVar with value 0 and flag 1 before falling back to the flag array.
          if (Direct.Channel.MacroVariables.GetMacroGlobalVar(this.listVarAll[row].IndexVar, this.ChannelIndex, ref UndoVal.OldVariableValue, ref intBit) == 1)
          {
            intBits.IntNumber = (int)intBit;
          }
          else
          {
            UndoVal.OldVariableValue = TortaTro.Variable100.Value[this.listVarAll[row].IndexVar, this.ChannelIndex];
            intBits.IntNumber = (int)TortaTro.Variable100.Null[this.listVarAll[row].IndexVar, this.ChannelIndex];
          }
          UndoVal.OldVariableNull = intBits[0];
          UndoVal.OldVariableIncr = intBits[1];

          if (strVal2.Length == 0)
          {
            if (Direct.Channel.MacroVariables.SetMacroGlobalVar(this.listVarAll[row].IndexVar, this.ChannelIndex, 0, 1) != 1)
            {
              TortaTro.Variable100.Null[this.listVarAll[row].IndexVar, this.ChannelIndex] = 1;
            }
          }
          else
          {
            if (bIncr)
            {
              if (!UndoVal.OldVariableNull)
              {
                // sets offset
                offset = UndoVal.OldVariableValue;
                bIncr = UndoVal.OldVariableIncr;
                if (((int)intBits.IntNumber >> 2) > iFormat)
                {
                  iFormat = ((int)intBits.IntNumber >> 2);
                }
              }
            }
            iFormat = iFormat << 2;
            if (bIncr)
            {
              intBit = (byte)(2 + iFormat);
            }
            else
            {
              intBit = (byte)(iFormat);
            }
            // The offset from an incremental entry is added here, so the stored value is already
            // the sum, not the typed increment.
            if (Direct.Channel.MacroVariables.SetMacroGlobalVar(this.listVarAll[row].IndexVar, this.ChannelIndex, newValue + offset, intBit) != 1)
            {
              TortaTro.Variable100.Value[this.listVarAll[row].IndexVar, this.ChannelIndex] = newValue + offset;
              TortaTro.Variable100.Null[this.listVarAll[row].IndexVar, this.ChannelIndex] = intBit;
            }
          }

          // get new values
          if (Direct.Channel.MacroVariables.GetMacroGlobalVar(this.listVarAll[row].IndexVar, this.ChannelIndex, ref UndoVal.NewVariableValue, ref intBit) == 1)
          {
            intBits.IntNumber = (int)intBit;
          }
          else
          {
            UndoVal.NewVariableValue = TortaTro.Variable100.Value[this.listVarAll[row].IndexVar, this.ChannelIndex];
            intBits.IntNumber = (int)TortaTro.Variable100.Null[this.listVarAll[row].IndexVar, this.ChannelIndex];
          }
          UndoVal.NewVariableNull = intBits[0];
          UndoVal.NewVariableIncr = intBits[1];

          UndoVal.ChannelIndex = this.ChannelIndex;
          UndoVal.Comment = (DateTime.Now.ToString("HH:mm:ss") + " #100 " + FVarCommon_Language.Edit);
          UndoVal.VariabelNumber = this.listVarAll[row].IndexVar;
          UndoVal.Type = 2;
          if (UndoVal.OldVariableValue != UndoVal.NewVariableValue || UndoVal.OldVariableIncr != UndoVal.NewVariableIncr || UndoVal.OldVariableNull != UndoVal.NewVariableNull)
          {
            this.ParentClass.VarToUndoList(UndoVal);
          }
          txtMem = ("#" + this.listVarAll[row].IndexVar + " =");
        }
        // set variabel value and get back values in VELRETOR
        else if (this.listVarAll[row].IndexVar >= 500 && this.listVarAll[row].IndexVar < 1000)
        {
          // Globals #500 to #999 work like the #100 branch but against Variable500 with undo type
          // 4; the logged number is padded to at least three digits.
          if (Direct.Channel.MacroVariables.GetMacroGlobalVar(this.listVarAll[row].IndexVar, this.ChannelIndex, ref UndoVal.OldVariableValue, ref intBit) == 1)
          {
            intBits.IntNumber = (int)intBit;
          }
          else
          {
            UndoVal.OldVariableValue = TortaTro.Variable500.Value[this.listVarAll[row].IndexVar, this.ChannelIndex];
            intBits.IntNumber = (int)TortaTro.Variable500.Null[this.listVarAll[row].IndexVar, this.ChannelIndex];
          }
          UndoVal.OldVariableNull = intBits[0];
          UndoVal.OldVariableIncr = intBits[1];

          if (strVal2.Length == 0)
          {
            if (Direct.Channel.MacroVariables.SetMacroGlobalVar(this.listVarAll[row].IndexVar, this.ChannelIndex, 0, 1) != 1)
            {
              TortaTro.Variable500.Null[this.listVarAll[row].IndexVar, this.ChannelIndex] = 1;
            }
          }
          else
          {
            if (bIncr)
            {
              if (!UndoVal.OldVariableNull)
              {
                // sets offset
                offset = UndoVal.OldVariableValue;
                bIncr = UndoVal.OldVariableIncr;
                if (((int)intBits.IntNumber >> 2) > iFormat)
                {
                  iFormat = ((int)intBits.IntNumber >> 2);
                }
              }
            }
            iFormat = iFormat << 2;
            if (bIncr)
            {
              intBit = (byte)(2 + iFormat);
            }
            else
            {
              intBit = (byte)(iFormat);
            }
            if (Direct.Channel.MacroVariables.SetMacroGlobalVar(this.listVarAll[row].IndexVar, this.ChannelIndex, newValue + offset, intBit) != 1)
            {
              TortaTro.Variable500.Value[this.listVarAll[row].IndexVar, this.ChannelIndex] = newValue + offset;
              TortaTro.Variable500.Null[this.listVarAll[row].IndexVar, this.ChannelIndex] = intBit;
            }
          }

          // get new values
          if (Direct.Channel.MacroVariables.GetMacroGlobalVar(this.listVarAll[row].IndexVar, this.ChannelIndex, ref UndoVal.NewVariableValue, ref intBit) == 1)
          {
            intBits.IntNumber = (int)intBit;
          }
          else
          {
            UndoVal.NewVariableValue = TortaTro.Variable500.Value[this.listVarAll[row].IndexVar, this.ChannelIndex];
            intBits.IntNumber = (int)TortaTro.Variable500.Null[this.listVarAll[row].IndexVar, this.ChannelIndex];
          }
          UndoVal.NewVariableNull = intBits[0];
          UndoVal.NewVariableIncr = intBits[1];

          UndoVal.ChannelIndex = this.ChannelIndex;
          UndoVal.Comment = (DateTime.Now.ToString("HH:mm:ss") + " #500 " + FVarCommon_Language.Edit);
          UndoVal.VariabelNumber = this.listVarAll[row].IndexVar;
          UndoVal.Type = 4;
          if (UndoVal.OldVariableValue != UndoVal.NewVariableValue || UndoVal.OldVariableIncr != UndoVal.NewVariableIncr || UndoVal.OldVariableNull != UndoVal.NewVariableNull)
          {
            this.ParentClass.VarToUndoList(UndoVal);
          }
          txtMem = ("#" + this.listVarAll[row].IndexVar.ToString().PadLeft(3, '0') + " =");
        }
        // system variables with index
        else if (this.listVarAll[row].IndexVar >= 1000)
        {
          // System variables numbered 1000 and up. Nothing is written, undone or logged unless
          // GetSysByVal returns 1 first. The new value is computed here, SetSysByVal's result is
          // not checked, and a second read decides whether an undo entry and log text appear.
          if (Direct.Channel.MacroVariables.GetSysByVal(this.listVarAll[row].IndexVar, this.ChannelIndex, ref UndoVal.OldVariableValue, ref intBit, 1) == 1)
          {
            intBits.IntNumber = (int)intBit;
            UndoVal.OldVariableNull = intBits[0];
            UndoVal.OldVariableIncr = intBits[1];
            UndoVal.NewVariableValue = UndoVal.OldVariableValue;

            if (strVal2.Length == 0)
            {
              // Empty input writes flag 1 and keeps the old value as the value passed along.
              intBit = 1;
            }
            else
            {
              if (bIncr)
              {
                if (!UndoVal.OldVariableNull)
                {
                  // sets offset
                  offset = UndoVal.OldVariableValue;
                  bIncr = UndoVal.OldVariableIncr;
                  if (((int)intBits.IntNumber >> 2) > iFormat)
                  {
                    iFormat = ((int)intBits.IntNumber >> 2);
                  }
                }
              }
              iFormat = iFormat << 2;
              if (bIncr)
              {
                intBit = (byte)(2 + iFormat);
              }
              else
              {
                intBit = (byte)(iFormat);
              }
              UndoVal.NewVariableValue = Convert.ToDouble(temp) + offset;
              intBits.IntNumber = intBit;
            }
            Direct.Channel.MacroVariables.SetSysByVal(this.listVarAll[row].IndexVar, this.ChannelIndex, UndoVal.NewVariableValue, intBit);

            if (Direct.Channel.MacroVariables.GetSysByVal(this.listVarAll[row].IndexVar, this.ChannelIndex, ref UndoVal.NewVariableValue, ref intBit, 1) == 1)
            {
              intBits.IntNumber = (int)intBit;
              UndoVal.NewVariableNull = intBits[0];
              UndoVal.NewVariableIncr = intBits[1];
              UndoVal.ChannelIndex = this.ChannelIndex;
              UndoVal.Comment = (DateTime.Now.ToString("HH:mm:ss") + " #sys " + FVarCommon_Language.Edit);
              UndoVal.VariabelNumber = this.listVarAll[row].IndexVar;
              UndoVal.Type = 6;
              if (UndoVal.OldVariableValue != UndoVal.NewVariableValue || UndoVal.OldVariableIncr != UndoVal.NewVariableIncr || UndoVal.OldVariableNull != UndoVal.NewVariableNull)
              {
                this.ParentClass.VarToUndoList(UndoVal);
              }
              txtMem = ("#" + this.listVarAll[row].IndexVar.ToString().PadLeft(3, '0') + " =");
            }
          }
        }
        // system variables with string
        else if (this.listVarAll[row].IndexVar == -2)
        {
          // System variables by name (IndexVar -2). A set IndexLoc is appended as a 1-based index,
          // so name '#_X' with IndexLoc 2 is read and written as '#_X[3]'. The rest matches the
          // numbered system branch.
          string strName = this.listVarAll[row].Name;
          if (this.listVarAll[row].IndexLoc >= 0)
          {
            strName = strName + "[" + (this.listVarAll[row].IndexLoc + 1).ToString()+"]";
          }
          if (Direct.Channel.MacroVariables.GetSysByName(strName, this.ChannelIndex, ref UndoVal.OldVariableValue, ref intBit, 1) == 1)
          {
            intBits.IntNumber = (int)intBit;
            UndoVal.OldVariableNull = intBits[0];
            UndoVal.OldVariableIncr = intBits[1];
            UndoVal.NewVariableValue = UndoVal.OldVariableValue;

            if (strVal2.Length == 0)
            {
              intBit = 1;
            }
            else
            {
              if (bIncr)
              {
                if (!UndoVal.OldVariableNull)
                {
                  // sets offset
                  offset = UndoVal.OldVariableValue;
                  bIncr = UndoVal.OldVariableIncr;
                  if (((int)intBits.IntNumber >> 2) > iFormat)
                  {
                    iFormat = ((int)intBits.IntNumber >> 2);
                  }
                }
              }
              iFormat = iFormat << 2;
              if (bIncr)
              {
                intBit = (byte)(2 + iFormat);
              }
              else
              {
                intBit = (byte)(iFormat);
              }
              UndoVal.NewVariableValue = Convert.ToDouble(temp) + offset;
              intBits.IntNumber = intBit;
            }
            Direct.Channel.MacroVariables.SetSysByName(strName, this.ChannelIndex, UndoVal.NewVariableValue, intBit);

            if (Direct.Channel.MacroVariables.GetSysByName(strName, this.ChannelIndex, ref UndoVal.NewVariableValue, ref intBit, 1) == 1)
            {
              intBits.IntNumber = (int)intBit;
              UndoVal.NewVariableNull = intBits[0];
              UndoVal.NewVariableIncr = intBits[1];
              UndoVal.ChannelIndex = this.ChannelIndex;
              UndoVal.Comment = (DateTime.Now.ToString("HH:mm:ss") + " #sys " + FVarCommon_Language.Edit);
              UndoVal.VariabelNumber = this.listVarAll[row].IndexVar;
              UndoVal.Type = 6;
              if (UndoVal.OldVariableValue != UndoVal.NewVariableValue || UndoVal.OldVariableIncr != UndoVal.NewVariableIncr || UndoVal.OldVariableNull != UndoVal.NewVariableNull)
              {
                this.ParentClass.VarToUndoList(UndoVal);
              }
              txtMem = (strName + " =");
            }
          }
        }

        // Log line: prefix, old value, arrow, new value, then the raw input in parentheses. Null
        // prints as #0 and incremental values get an I. Example: '#105 =10 -> 11.5 (I1.5)'. When
        // no branch produced a prefix, nothing is logged.
        if (txtMem.Length > 0)
        {
          if (UndoVal.OldVariableNull)
          {
            txtMem += "#0";
          }
          else
          {
            if (UndoVal.OldVariableIncr)
            {
              txtMem += "I";
            }
            // Values print with the current culture and a comma turned into a dot, so the log
            // reads the same on every culture.
            txtMem += UndoVal.OldVariableValue.ToString().Replace(",",".");
          }
          txtMem += " -> ";
          if (UndoVal.NewVariableNull)
          {
            txtMem += "#0";
          }
          else
          {
            if (UndoVal.NewVariableIncr)
            {
              txtMem += "I";
            }
            txtMem += UndoVal.NewVariableValue.ToString().Replace(",", ".");
          }
          txtMem = txtMem + " (" + strValSet + ")";
          CMessages.SetMsgFromCSharp(0, 9, 120, this.ind100Logs, (1 + this.ChannelIndex), 0, 0, txtMem);
        }
      }
      catch (Exception ex)
      {
        // Parse failures end here, for example text that is no number after prefix handling. The
        // log gets the exception text and the user sees Invalid_Value; e.Cancel is not set.
        string txtMem = Config.GetMemoryException(ex);
        CMessages.SetMsgFromCSharp(0, 9, 902, this.ind100Logs, 0, 0, 0, "Var: " + txtMem);
        VELRETORMessageBox.Show(this, FVarCommon_Language.Invalid_Value + "\r\n" + txtMem);
      }
    }
    /// <summary>
    /// Resolves a '#' reference from a value cell into text in the same form the user could type:
    /// '' for null, 'I' plus the value for incremental, or the plain value with a dot. The number
    /// range picks the source as in validation. Index 0 returns ''. When a system read does not
    /// return 1, the name comes back without its '#'.
    /// </summary>
    private string GetVariablesValue(string varname)
    {
      if (varname.Length > 0)
      {
        int iRet = 0;
        double DecimalValue = 0;
        IntBits intBits;
        byte intByte = 0;
        int btYp = 0;
        // Names starting with '_' are looked up by name through GetSysByName with type argument 0.
        if (varname[0] == '_')
        {
          iRet = Direct.Channel.MacroVariables.GetSysByName(varname, this.ChannelIndex, ref DecimalValue, ref intByte, btYp);
          if (iRet == 1)
          {
            intBits.IntNumber = intByte;
            if (intBits[0])
            {
              varname = "";
            }
            else
            {
              if (intBits[1])
              {
                varname = "I" + DecimalValue.ToString().Replace(",", ".");
              }
              else
              {
                varname = DecimalValue.ToString().Replace(",", ".");
              }
            }
          }
        }
        else
        {
          int iReadVarIndex;
          if (!int.TryParse(varname, out iReadVarIndex))
          {
            return "#" + varname;
          }
          if (iReadVarIndex == 0)
          {
            return "";
          }
          else if (iReadVarIndex <= 33 && iReadVarIndex > 0)
          {
            // Locals resolve at the channel's current macro level, column 0 in MDI mode and column
            // 1 otherwise; a reference cannot name another level.
            int iMacroLevel = 1;
            if (Channel.State.ChMemState[this.ChannelIndex].Mdi == 1)
            {
              iMacroLevel = 0;
            }
            iMacroLevel = Channel.Programs.ChProgLevelMdiAut[this.ChannelIndex, iMacroLevel].MacroLevel;
            if (Direct.Channel.MacroVariables.GetMacroLocalVar(iReadVarIndex, iMacroLevel, this.ChannelIndex, ref DecimalValue, ref intByte) == 1)
            {
              intBits.IntNumber = (int)intByte;
            }
            else
            {
              DecimalValue = TortaTro.Variable33.Value[iReadVarIndex, iMacroLevel, this.ChannelIndex];
              intBits.IntNumber = (int)TortaTro.Variable33.Null[iReadVarIndex, iMacroLevel, this.ChannelIndex];
            }
            iRet = 1;
          }
          else if (iReadVarIndex <= 499 && iReadVarIndex > 99)
          {
            if (Direct.Channel.MacroVariables.GetMacroGlobalVar(iReadVarIndex, this.ChannelIndex, ref DecimalValue, ref intByte) == 1)
            {
              intBits.IntNumber = (int)intByte;
            }
            else
            {
              DecimalValue = TortaTro.Variable100.Value[iReadVarIndex, this.ChannelIndex];
              intBits.IntNumber = (int)TortaTro.Variable100.Null[iReadVarIndex, this.ChannelIndex];
            }
            iRet = 1;
          }
          else if (iReadVarIndex <= 999 && iReadVarIndex > 499)
          {
            if (Direct.Channel.MacroVariables.GetMacroGlobalVar(iReadVarIndex, this.ChannelIndex, ref DecimalValue, ref intByte) == 1)
            {
              intBits.IntNumber = (int)intByte;
            }
            else
            {
              DecimalValue = TortaTro.Variable500.Value[iReadVarIndex, this.ChannelIndex];
              intBits.IntNumber = (int)TortaTro.Variable500.Null[iReadVarIndex, this.ChannelIndex];
            }
            iRet = 1;
          }
          else
          {
            // Every other number, including 34 to 99 and 1000 upward, is read as a system
            // variable, and iRet carries that call's result.
            iRet = Direct.Channel.MacroVariables.GetSysByVal(iReadVarIndex, this.ChannelIndex, ref DecimalValue, ref intByte, 1);
            intBits.IntNumber = (int)intByte;
          }
          if (iRet == 1)
          {
            if (intBits[0])
            {
              varname = "";
            }
            else
            {
              if (intBits[1])
              {
                varname = "I" + DecimalValue.ToString().Replace(",", ".");
              }
              else
              {
                varname = DecimalValue.ToString().Replace(",", ".");
              }
            }
          }
        }
      }
      return varname;
    }

    /// <summary>
    /// Periodic refresh of the value and comment cells. It does nothing until the form is opened,
    /// or while edit mode is on, since column 0 then holds names. Each IndexVar range reads its
    /// value, picks a format and writes text with a dot separator.
    /// </summary>
    private void FVarAll_TimerTick(object sender, EventArgs e)
    {
      if (this.Opened == false)
      {
        return;
      }
      if (this.bEnEdit == false)
      {
        byte bNullIncr = 0;
        int iRes = 0;

        // The loop starts at the first visible row and breaks after the last visible one, so each
        // tick touches only rows on screen.
        for (int j = this.dataView.VisibleItemsMin; j < this.dataView.Items.Count; j++)
        {
          if (j > this.dataView.VisibleItemsMax)
          {
            break;
          }
          // A grid row without a matching list entry shows 'err Call' plus its index, which makes
          // a count mismatch between grid and list visible.
          if (this.listVarAll.Count <= j)
          {
            this.dataView.Items[j].SubItems[0].Text = "err Call" + j;
          }
          else if (this.listVarAll[j].IndexVar >= 500 && this.listVarAll[j].IndexVar < 1000)
          {
            // #500 range: read through GetMacroGlobalVar, falling back to Variable500 when the
            // call does not return 1; a set null bit empties the value cell.
            if (Direct.Channel.MacroVariables.GetMacroGlobalVar(this.listVarAll[j].IndexVar, this.ChannelIndex, ref this.valueVar, ref bNullIncr) == 1)
            {
              NullIncr.IntNumber = (int)bNullIncr;
            }
            else
            {
              valueVar = TortaTro.Variable500.Value[this.listVarAll[j].IndexVar, this.ChannelIndex];
              NullIncr.IntNumber = TortaTro.Variable500.Null[this.listVarAll[j].IndexVar, this.ChannelIndex];
            }
            if (NullIncr[0])
            {
              this.dataView.Items[j].SubItems[0].Text = "";
            }
            else
            {
              // With formatting on, the decimal count comes from the stored flag bits when RT
              // precision is enabled, else from the channel parameter. 63 maps to F0, 62 to
              // general, other values to Fn, out-of-range ones to the channel default or F3. A
              // count of 0 or less then forces general format. Example: flag byte 10 with RT
              // precision gives 10 >> 2 = 2, so F2 shows 11.5 as '11.50'.
              if (FVarCommon.EnableNrFormat)
              {
                if (TortaTro.EnabledRTPrecision)
                {
                  iFormat = NullIncr.IntNumber >> 2;
                }
                else
                {
                  iFormat = TortaTro.ParamPrecision[this.ChannelIndex];
                }
                if (iFormat < 64 && iFormat >= 0)
                {
                  if (iFormat == 63)
                  {
                    strFormat = "F0";
                  }
                  else if (iFormat == 62)
                  {
                    strFormat = "";
                  }
                  else
                  {
                    strFormat = "F" + iFormat;
                  }
                }
                else
                {
                  strFormat = this.FormatDigitDefault;
                  if (strFormat.Length == 0)
                  {
                    strFormat = "F3";
                  }
                }
                if (iFormat <= 0)
                {
                  strFormat = "";
                }
              }
              else
              {
                // Formatting off: a custom format with up to 339 optional decimals, so values
                // print at their stored precision without trailing zeros.
                strFormat = "0." + new string('#', 339);
              }

              if (NullIncr[1])
              {
                this.dataView.Items[j].SubItems[0].Text = "I" + valueVar.ToString(strFormat).Replace(",", ".");
              }
              else
              {
                this.dataView.Items[j].SubItems[0].Text = valueVar.ToString(strFormat).Replace(",", ".");
              }
            }
            // The comment cell is refreshed on every tick, so comments changed elsewhere show up
            // without reloading.
            this.dataView.Items[j].SubItems[1].Text = TortaTro.Variable500.Comment[this.listVarAll[j].IndexVar, this.ChannelIndex];
          }

          else if (this.listVarAll[j].IndexVar >= 100 && this.listVarAll[j].IndexVar < 500)
          {
            // The #100 range repeats the #500 logic against Variable100; the order of the branches
            // does not matter because the ranges do not overlap.
            if (Direct.Channel.MacroVariables.GetMacroGlobalVar(this.listVarAll[j].IndexVar, this.ChannelIndex, ref this.valueVar, ref bNullIncr) == 1)
            {
              NullIncr.IntNumber = (int)bNullIncr;
            }
            else
            {
              valueVar = TortaTro.Variable100.Value[this.listVarAll[j].IndexVar, this.ChannelIndex];
              NullIncr.IntNumber = TortaTro.Variable100.Null[this.listVarAll[j].IndexVar, this.ChannelIndex];
            }
            if (NullIncr[0])
            {
              this.dataView.Items[j].SubItems[0].Text = "";
            }
            else
            {
              if (FVarCommon.EnableNrFormat)
              {
                if (TortaTro.EnabledRTPrecision)
                {
                  iFormat = NullIncr.IntNumber >> 2;
                }
                else
                {
                  iFormat = TortaTro.ParamPrecision[this.ChannelIndex];
                }
                if (iFormat < 64 && iFormat >= 0)
                {
                  if (iFormat == 63)
                  {
                    strFormat = "F0";
                  }
                  else if (iFormat == 62)
                  {
                    strFormat = "";
                  }
                  else
                  {
                    strFormat = "F" + iFormat;
                  }
                }
                else
                {
                  strFormat = this.FormatDigitDefault;
                  if (strFormat.Length == 0)
                  {
                    strFormat = "F3";
                  }
                }
                if (iFormat <= 0)
                {
                  strFormat = "";
                }
              }
              else
              {
                strFormat = "0." + new string('#', 339);
              }

              if (NullIncr[1])
              {
                this.dataView.Items[j].SubItems[0].Text = "I" + valueVar.ToString(strFormat).Replace(",", ".");
              }
              else
              {
                this.dataView.Items[j].SubItems[0].Text = valueVar.ToString(strFormat).Replace(",", ".");
              }
            }
            this.dataView.Items[j].SubItems[1].Text = TortaTro.Variable100.Comment[this.listVarAll[j].IndexVar, this.ChannelIndex];
          }
          else if (this.listVarAll[j].IndexVar >= 1 && this.listVarAll[j].IndexVar < 100)
          {
            // Entries 1 to 99: only 1 to 33 are locals; 34 to 99 show 'err' with an empty comment.
            if (this.listVarAll[j].IndexVar < 34)
            {
              int iMacroLevel = this.listVarAll[j].IndexLoc;
              if (iMacroLevel < 0)
              {
                int mdiDirAdr = 1;
                if (Channel.State.ChMemState[this.ChannelIndex].Mdi == 1)
                {
                  mdiDirAdr = 0;
                }
                iMacroLevel = Channel.Programs.ChProgLevelMdiAut[this.ChannelIndex, mdiDirAdr].MacroLevel;
              }
              // Macro levels above 15 are not read; the row shows 'Level err' and an empty
              // comment.
              if (iMacroLevel > 15)
              {
                this.dataView.Items[j].SubItems[0].Text = "Level err";
                this.dataView.Items[j].SubItems[1].Text = "";
              }
              else
              {
                if (Direct.Channel.MacroVariables.GetMacroLocalVar(this.listVarAll[j].IndexVar, iMacroLevel, this.ChannelIndex, ref this.valueVar, ref bNullIncr) == 1)
                {
                  NullIncr.IntNumber = (int)bNullIncr;
                }
                else
                {
                  valueVar = TortaTro.Variable33.Value[this.listVarAll[j].IndexVar, iMacroLevel, this.ChannelIndex];
                  NullIncr.IntNumber = TortaTro.Variable33.Null[this.listVarAll[j].IndexVar, iMacroLevel, this.ChannelIndex];
                }
                if (NullIncr[0])
                {
                  this.dataView.Items[j].SubItems[0].Text = "";
                }
                else
                {
                  if (FVarCommon.EnableNrFormat)
                  {
                    if (TortaTro.EnabledRTPrecision)
                    {
                      iFormat = NullIncr.IntNumber >> 2;
                    }
                    else
                    {
                      iFormat = TortaTro.ParamPrecision[this.ChannelIndex];
                    }
                    if (iFormat < 64 && iFormat >= 0)
                    {
                      if (iFormat == 63)
                      {
                        strFormat = "F0";
                      }
                      else if (iFormat == 62)
                      {
                        strFormat = "";
                      }
                      else
                      {
                        strFormat = "F" + iFormat;
                      }
                    }
                    else
                    {
                      strFormat = this.FormatDigitDefault;
                      if (strFormat.Length == 0)
                      {
                        strFormat = "F3";
                      }
                    }
                    if (iFormat <= 0)
                    {
                      strFormat = "";
                    }
                  }
                  else
                  {
                    strFormat = "0." + new string('#', 339);
                  }

                  if (NullIncr[1])
                  {
                    this.dataView.Items[j].SubItems[0].Text = "I" + valueVar.ToString(strFormat).Replace(",", ".");
                  }
                  else
                  {
                    this.dataView.Items[j].SubItems[0].Text = valueVar.ToString(strFormat).Replace(",", ".");
                  }
                }
                // Local comments are indexed by macro level as well, so one local can show
                // different comments on different levels.
                this.dataView.Items[j].SubItems[1].Text = TortaTro.Variable33.Comment[this.listVarAll[j].IndexVar, iMacroLevel, this.ChannelIndex];
              }
            }
            else
            {
              this.dataView.Items[j].SubItems[0].Text = "err";
              this.dataView.Items[j].SubItems[1].Text = "";
            }
          }
          else if (this.listVarAll[j].IndexVar >= 1000 || this.listVarAll[j].IndexVar == -2)
          {
            // System entries: by name when IndexVar is -2, with the optional 1-based index
            // appended, otherwise by number. A negative result shows 'err' followed by the code.
            if (this.listVarAll[j].IndexVar == -2)
            {
              String tmpValue = this.listVarAll[j].Name;
              if (this.listVarAll[j].IndexLoc >= 0)
              {
                tmpValue = tmpValue + "[" + (this.listVarAll[j].IndexLoc + 1).ToString() + "]";
              }
              iRes = Direct.Channel.MacroVariables.GetSysByName(tmpValue, this.ChannelIndex, ref this.valueVar, ref bNullIncr, 1);
            }
            else
            {
              iRes = Direct.Channel.MacroVariables.GetSysByVal(this.listVarAll[j].IndexVar, this.ChannelIndex, ref this.valueVar, ref bNullIncr, 1);
            }
            if (iRes < 0)
            {
              this.dataView.Items[j].SubItems[0].Text = "err " + iRes;
            }
            else
            {
              NullIncr.IntNumber = bNullIncr;
              if (FVarCommon.EnableNrFormat)
              {
                if (TortaTro.EnabledRTPrecision)
                {
                  iFormat = NullIncr.IntNumber >> 2;
                }
                else
                {
                  iFormat = TortaTro.ParamPrecision[this.ChannelIndex];
                }
                if (iFormat < 64 && iFormat >= 0)
                {
                  if (iFormat == 63)
                  {
                    strFormat = "F0";
                  }
                  else if (iFormat == 62)
                  {
                    strFormat = "";
                  }
                  else
                  {
                    strFormat = "F" + iFormat;
                  }
                }
                else
                {
                  strFormat = this.FormatDigitDefault;
                  if (strFormat.Length == 0)
                  {
                    strFormat = "F3";
                  }
                }
                if (iFormat <= 0)
                {
                  strFormat = "";
                }
              }
              else
              {
                strFormat = "0." + new string('#', 339);
              }
              if (bNullIncr == 1)
              {
                this.dataView.Items[j].SubItems[0].Text = "";
              }
              else
              {
                this.dataView.Items[j].SubItems[0].Text = valueVar.ToString(strFormat).Replace(",", ".");
              }
            }
            // The comment cell is emptied first; tool and work offset comments below refill it
            // only when the value read returned 1.
            this.dataView.Items[j].SubItems[1].Text = "";
            if (iRes == 1)
            {
              // Numbers 10001 to 19999 take the comment of tool IndexVar % 1000, passed
              // zero-based, from the tool table matching the form type. Example: #10005 asks for
              // index 4. The comment shows only when GetComment returns 0; with no matching form
              // type iRet2 stays 1.
              if (this.listVarAll[j].IndexVar >= 10001 && this.listVarAll[j].IndexVar <= 19999)
              {
                String cmdText = "";
                int toolIndex = this.listVarAll[j].IndexVar % 1000;
                int iRet2 = 1;
                if (base.FormType == Parameters.Params.FormTypeEnum.Mill)
                {
                  iRet2 = Direct.Channel.ToolCompMill.GetComment(-1, toolIndex - 1, ref cmdText);
                }
                if (base.FormType == Parameters.Params.FormTypeEnum.Lathe)
                {
                  iRet2 = Direct.Channel.ToolCompTurn.GetComment(-1, toolIndex - 1, ref cmdText);
                }
                if (base.FormType == Parameters.Params.FormTypeEnum.Robot)
                {
                  iRet2 = Direct.Channel.ToolCompRobot.GetComment(-1, toolIndex - 1, ref cmdText);
                }
                if (iRet2 == 0)
                {
                  this.dataView.Items[j].SubItems[1].Text = cmdText;
                }
              }
              else if (this.listVarAll[j].IndexVar >= 5201 && this.listVarAll[j].IndexVar <= 5359)
              {
                String cmdText = "";
                // Numbers 5201 to 5359 take a work offset comment; integer division groups them in
                // blocks of 20. Example: #5221 gives 21 / 20 - 1 = 0 and #5241 gives 1. The
                // comment shows only when Get_Comment returns 0.
                int iRet = Direct.Channel.WorkOffsets.Get_Comment((int)(((this.listVarAll[j].IndexVar - 5200) / 20 - 1)), this.ChannelIndex, ref cmdText);
                if (iRet == 0)
                {
                  this.dataView.Items[j].SubItems[1].Text = cmdText;
                }
              }
            }
          }
          else if (this.listVarAll[j].IndexVar < 0)
          {
            // Other negative entries are text rows (-1) or unparsable '#' rows (-10). A name
            // starting with '-' shows an empty value. Otherwise a read by name is tried only when
            // at least two characters precede a '['; without one iRes stays -1 and the cell shows
            // 'err -1'.
            if (this.listVarAll[j].Name != null && this.listVarAll[j].Name.Length > 0)
            {
              if (this.listVarAll[j].Name[0] == '-')
              {
                this.dataView.Items[j].SubItems[0].Text = "";
              }
              else
              {
                iRes = -1;
                if (this.listVarAll[j].Name.IndexOf("[") > 1)
                {
                  String tmpValue = this.listVarAll[j].Name;
                  if (this.listVarAll[j].IndexLoc >= 0)
                  {
                    tmpValue = tmpValue + "[" + (this.listVarAll[j].IndexLoc + 1).ToString() + "]";
                  }
                  iRes = Direct.Channel.MacroVariables.GetSysByName(tmpValue, this.ChannelIndex, ref this.valueVar, ref bNullIncr, 1);
                }
                if (iRes < 0)
                {
                  this.dataView.Items[j].SubItems[0].Text = "err " + iRes;
                }
                else
                {
                  NullIncr.IntNumber = bNullIncr;
                  if (FVarCommon.EnableNrFormat)
                  {
                    if (TortaTro.EnabledRTPrecision)
                    {
                      iFormat = NullIncr.IntNumber >> 2;
                    }
                    else
                    {
                      iFormat = TortaTro.ParamPrecision[this.ChannelIndex];
                    }
                    if (iFormat < 64 && iFormat >= 0)
                    {
                      if (iFormat == 63)
                      {
                        strFormat = "F0";
                      }
                      else if (iFormat == 62)
                      {
                        strFormat = "";
                      }
                      else
                      {
                        strFormat = "F" + iFormat;
                      }
                    }
                    else
                    {
                      strFormat = this.FormatDigitDefault;
                      if (strFormat.Length == 0)
                      {
                        strFormat = "F3";
                      }
                    }
                    if (iFormat <= 0)
                    {
                      strFormat = "";
                    }
                  }
                  else
                  {
                    strFormat = "0." + new string('#', 339);
                  }

                  if (bNullIncr == 1)
                  {
                    this.dataView.Items[j].SubItems[0].Text = "";
                  }
                  else
                  {
                    this.dataView.Items[j].SubItems[0].Text = valueVar.ToString(strFormat).Replace(",", ".");
                  }
                }
              }
            }
            else
            {
              // Rows without any name show 'err' and an empty comment.
              this.dataView.Items[j].SubItems[0].Text = "err";
            }
            this.dataView.Items[j].SubItems[1].Text = "";
          }
        }
      }
    }

    /// <summary>
    /// Runs once on load in a fixed order: apply the 12-point numeric font, remember the size for
    /// OnResize, read the channel's ini list, build the grid rows, sync edit-mode state with the
    /// toggle, and only then start the timer, which indexes rows that must already exist.
    /// </summary>
    private void FVarArbitrary_Load(object sender, EventArgs e)
    {
      this.DefaultFontSize = 12;
      this.Font = new System.Drawing.Font(Config.FontNameOnlyNr, this.DefaultFontSize, TelmeDor.Config.FontStyleForNumber);
      this.WindowsSize = this.Size;
      GetVariableNameFromFile();
      SetVariableToTable();
      mivarallEdit_Command();
      this.TimerEnabled = true;
    }
    /// <summary>
    /// Empty handler wired by InitializeComponent; the scrolling is done by
    /// DataView_EventRowGotoChanging, which the constructor adds.
    /// </summary>
    private void dataView_EventRowGotoChanging(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Rebuilds the grid from listVarAll. Columns are created on the first call only; later calls
    /// reset widths and rows. Each row gets two sub-items, value and comment, which the timer
    /// fills. Row text is the name, followed by the 1-based index in brackets when IndexLoc is set,
    /// for example '#1[2]' for IndexLoc 1.
    /// </summary>
    private void SetVariableToTable()
    {
      if (this.dataView.Columns.Count < 1)
      {
        // The value column is a ComboBox cell with a fixed choice list; mivarallEdit_Command
        // replaces that list whenever edit mode toggles.
        this.dataView.Columns.Add(FVarCommon_Language.Value, CellType.ComboBox);
        this.dataView.Columns[0].TextAlign = TextAlignH.Right;
        this.dataView.Columns[0].ComboList = new DataListView.DataComboList();
        this.dataView.Columns[0].ComboList.Add("False");
        this.dataView.Columns[0].ComboList.Add("True");
        this.dataView.Columns[0].ComboList.Add("True");
        this.dataView.Columns[0].ComboList.Add("True");
        this.dataView.Columns[0].ComboList.Add("True");
      }
      this.dataView.Columns[0].Width = 120;

      if (this.dataView.Columns.Count < 2)
      {
        this.dataView.Columns.Add(FVarCommon_Language.Comment, CellType.Text);
      }
      // The comment column takes the remaining client width, or 120 when fewer than 2 pixels
      // remain. Example: width 800, value column 120 and row header 150 give 530.
      int colWidth = this.ClientSizeMain.Width - this.dataView.Columns[0].Width - this.dataView.RowHeadersFixWidth;
      if (colWidth < 2)
      {
        colWidth = 120;
      }
      this.dataView.Columns[1].Width = colWidth;

      // Rows are cleared first so the grid always holds exactly one row per list entry, in the
      // same order.
      this.dataView.Items.Clear();
      for (int i = 0; i < this.listVarAll.Count; i++)
      {
        if (this.listVarAll[i].IndexLoc > -1)
        {
          this.dataView.Items.Add(this.listVarAll[i].Name + "[" + (this.listVarAll[i].IndexLoc + 1) + "]");
        }
        else
        {
          this.dataView.Items.Add(this.listVarAll[i].Name);
        }
        this.dataView.Items[i].SubItems.Add("");
        this.dataView.Items[i].SubItems.Add("");
      }
      this.dataView.InvalidateScrollbar(true);
    }
    /// <summary>
    /// One configured row. IndexVar: 1..33 local, 100..999 global, 1000 and up system by number, -2
    /// system by name, -1 plain text, -10 a '#' line that failed to parse. IndexLoc is the bracket
    /// number minus one, or -1; for locals it is the macro level, for named system variables it is
    /// appended back as a 1-based index.
    /// </summary>
    private class VarAllstruct
    {
      public int IndexVar;
      public string Name = "";
      public int IndexLoc = -1;
      public VarAllstruct()
      {
      }
    }
    /// <summary>
    /// Loads the row list from PathVarConfig plus 'AllVariables_CHnn.ini', nn being the 1-based
    /// channel padded to two digits, for example CH01 for channel index 0. The list is cleared
    /// first, so a missing file gives an empty table. Errors are only logged.
    /// </summary>
    private void GetVariableNameFromFile()
    {
      try
      {
        this.listVarAll.Clear();
        FileInfo fiVar = new FileInfo(Config.PathVarConfig + "AllVariables_CH" + (this.ChannelIndex + 1).ToString().PadLeft(2, '0') + ".ini");
        if (fiVar.Exists)
        {
          // Opened read-only but shared for writing; the encoding comes from a byte order mark
          // when present, else Encoding.Default.
          using (StreamReader file = new StreamReader(new System.IO.FileStream(fiVar.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite), Encoding.Default, true, 512))
          {
            string line = "";
            int iIndex = -1;
            VarAllstruct entry = null;
            while (!file.EndOfStream)
            {
              line = file.ReadLine();
              if (line.Length > 0)
              {
                // Text from the first ';' on counts as a remark and is dropped before parsing.
                iIndex = line.IndexOf(";");
                if (iIndex > -1)
                {
                  line.Substring(iIndex + 1);
                  line = line.Substring(0, iIndex);
                }
                if (line.Length > 0)
                {
                  entry = new VarAllstruct();
                  entry.Name = line;
                  entry.IndexLoc = -1;
                  // Lines starting with '#' are variables. Examples: '#1[2]' gives IndexVar 1,
                  // IndexLoc 1, Name '#1'; '#_ABC[3]' gives IndexVar -2, IndexLoc 2, Name '#_ABC';
                  // '#500' gives 500 with IndexLoc -1. A bracket number that fails to parse is
                  // ignored, leaving IndexLoc -1 and the whole line as Name.
                  if (line[0] == '#')
                  {
                    try
                    {
                      String strName = line;
                      String strIndex = "";
                      int iAdr = -1;
                      try
                      {
                        iIndex = strName.IndexOf("[");
                        if (iIndex > -1)
                        {
                          strIndex = strName.Substring(iIndex + 1);
                          strName = strName.Substring(0, iIndex);
                          iIndex = strIndex.IndexOf("]");
                          if (iIndex > -1)
                          {
                            strIndex = strIndex.Substring(0, iIndex);
                          }
                        }
                        if (strIndex.Length > 0)
                        {
                          iAdr = System.Convert.ToInt32(strIndex) - 1;
                        }
                        else
                        {
                          iAdr = -1;
                        }
                      }
                      catch
                      {
                        iAdr = -1;
                      }
                      if (strName[1] == '_')
                      {
                        entry.IndexVar = -2;
                      }
                      else
                      {
                        entry.IndexVar = System.Convert.ToInt32(strName.Substring(1));
                      }
                      if (iAdr != -1)
                      {
                        entry.IndexLoc = iAdr;
                        entry.Name = strName;
                      }
                    }
                    catch
                    {
                      // A '#' line whose number cannot be read, or a bare '#', is kept with
                      // IndexVar -10 so its row still appears.
                      entry.IndexVar = -10;
                    }
                  }
                  else
                  {
                    // Lines without a leading '#' are kept as text rows, which the timer shows by
                    // name.
                    entry.IndexVar = -1;
                  }
                  this.listVarAll.Add(entry);
                }
              }
            }
            file.Close();
          }
        }
      }
      catch (Exception ex)
      {
        string txtMem = Config.GetMemoryException(ex);
        CMessages.SetMsgFromCSharp(0, 9, 902, this.ind100Logs, 0, 0, 0, "Var load: " + txtMem);
      }
    }
    /// <summary>
    /// Writes listVarAll back to the same ini path, replacing the whole file, one name per line
    /// with the bracket index restored to 1-based. Remarks after ';' that the reader dropped are
    /// not written back. Errors are only logged.
    /// </summary>
    private void SetVariableNameToFile()
    {
      try
      {
        using (System.IO.StreamWriter fileArb = new System.IO.StreamWriter(Config.PathVarConfig + "AllVariables_CH" + (this.ChannelIndex + 1).ToString().PadLeft(2, '0') + ".ini", false, System.Text.Encoding.Default, 512))
        {
          for (int i = 0; i < this.listVarAll.Count; i++)
          {
            if (this.listVarAll[i].IndexLoc > -1)
            {
              fileArb.WriteLine(this.listVarAll[i].Name + "[" + (this.listVarAll[i].IndexLoc + 1) + "]");
            }
            else
            {
              fileArb.WriteLine(this.listVarAll[i].Name);
            }
          }
          fileArb.Close();
        }
      }
      catch (Exception ex)
      {
        string txtMem = Config.GetMemoryException(ex);
        CMessages.SetMsgFromCSharp(0, 9, 902, this.ind100Logs, 0, 0, 0, "Var save: " + txtMem);
      }
    }

    private void ScrollWheel(int Clicks, int Delta)
    {
      this.dataView.ScrollWheel(Clicks, Delta);
    }

    /// <summary>
    /// Switching channel reloads everything tied to it: the default decimal format, the row list
    /// from that channel's ini file, and the grid. Assigning the current channel does nothing.
    /// </summary>
    public override int ChannelIndex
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
          GetDefaultFormatIndex();
          GetVariableNameFromFile();
          SetVariableToTable();
          MoveControls();
        }
      }
    }

    /// <summary>
    /// Copies the channel from the attached softkey form when one exists, which triggers the reload
    /// in the ChannelIndex setter on change.
    /// </summary>
    private void ChannelSet()
    {
      if (this.softkeyForm != null)
      {
        this.ChannelIndex = ((VELRETORFormBase)this.softkeyForm).ChannelIndex;
      }
    }

    /// <summary>
    /// Layout hook called on font, channel and size changes; it only suspends and resumes layout,
    /// the grid being docked to fill.
    /// </summary>
    private void MoveControls()
    {
      this.SuspendLayout();
      int PanelWidth = ClientSizeMain.Width;

      this.ResumeLayout(false);
    }

    /// <summary>
    /// Reapplies all menu and caption texts for the current language. The cancel item's text is
    /// emptied, as outside edit mode; mivarallEdit_Command sets it while editing. Column headers
    /// are renamed only after load and only when exactly two columns exist.
    /// </summary>
    protected override void SetLanguageModified()
    {
      this.Caption = FVarCommon_Language.TitelVarAll;
      this.mivaralldel.Text = FVarCommon_Language.MenuTextdel;
      this.mivaralldown.Text = FVarCommon_Language.MenuTextdown;
      this.mivarallins.Text = FVarCommon_Language.MenuTextins;
      this.mivarallnew.Text = FVarCommon_Language.MenuTextVarnew;
      this.mivarallup.Text = FVarCommon_Language.MenuTextup;
      this.mivarallEdit.Text = FVarCommon_Language.Modify;
      this.mivarallclear.Text = FVarCommon_Language.MenuTextVarclear;
      this.mivarallzero.Text = FVarCommon_Language.MenuTextVarnull;
      this.mivarallcancel.Text = "";
      this.mivarallUpload.Text = FVarCommon_Language.Upload;
      this.mivarallFexp.Text = FVarCommon_Language.MenuTextVarexp;
      this.mivarallFimp.Text = FVarCommon_Language.MenuTextVarimp;
      this.mivaractclear.Text = FVarCommon_Language.MenuTextVarcclear;
      this.miNoFormat.Text = FVarCommon_Language.VariablesNoFormat;
      this.miRTFormat.Text = FVarCommon_Language.VariablesRTFormat;
      this.miEnterToNext.Text = FVarCommon_Language.VariablesEnterToNext;
      // The Enter-to-next check mirrors the shared setting each time the language changes.
      if (FVarCommon.EnableNextCell)
      {
        this.miEnterToNext.Checked = true;
      }
      else
      {
        this.miEnterToNext.Checked = false;
      }
      this.dataView.RowHeadersText = FVarCommon_Language.Variables;
      if (this.GetAfterLoad())
      {
        if ((this.dataView.Columns.Count == 2))
        {
          this.dataView.Columns[0].Text = FVarCommon_Language.Value;
          this.dataView.Columns[1].Text = FVarCommon_Language.Comment;
          this.dataView.InvalidateColumn();
        }
      }
      base.SetLanguageModified();
    }

    /// <summary>
    /// A dropped file is imported like one chosen through the import menu. Only the first name is
    /// used, and any failure, including an empty list, is swallowed before the base handler runs.
    /// </summary>
    protected override void OnDragDropPrivate(string[] filenames, int dropevent)
    {
      try
      {
        ImportNcFile(filenames[0]);
      }
      catch { }
      base.OnDragDropPrivate(filenames, dropevent);
    }

    /// <summary>
    /// Wheel turns scroll the grid first, then the base form sees the event.
    /// </summary>
    public override void MouseWheelEvent(MouseEventArgs e, int Clicks, int Delta)
    {
      ScrollWheel(Clicks, Delta);
      base.MouseWheelEvent(e, Clicks, Delta);
    }
    
    /// <summary>
    /// Drops the parent reference and disposes the font dialog created in the constructor before
    /// the base cleanup.
    /// </summary>
    protected override void DisposeAll()
    {
      this.ParentClass = null;
      if (this.velretorFontDialog1 != null)
        this.velretorFontDialog1.Dispose();
      base.DisposeAll();
    }

    /// <summary>
    /// On activation the menu checks are resynced from settings that other forms may have changed;
    /// Enter-to-next is pushed to the grid only when it differs.
    /// </summary>
    protected override void OnActivated(EventArgs e)
    {
      try
      {
        this.miNoFormat.Checked = !FVarCommon.EnableNrFormat;
        this.miRTFormat.Checked = TortaTro.EnabledRTPrecision;
        if (this.miEnterToNext.Checked != FVarCommon.EnableNextCell)
        {
          this.miEnterToNext.Checked = FVarCommon.EnableNextCell;
          this.dataView.EnterToNext = this.miEnterToNext.Checked;
        }
      }
      catch
      {
      }
      base.OnActivated(e);
    }
    protected override void OnDeactivate(EventArgs e)
    {
      base.OnDeactivate(e);
    }
    protected override void OnGotFocus(EventArgs e)
    {
      base.OnGotFocus(e);
    }
    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);
    }
    protected override void OnClosed(EventArgs e)
    {
      base.OnClosed(e);
    }
    /// <summary>
    /// MoveControls runs only when the size really changed, compared against WindowsSize, which is
    /// then updated.
    /// </summary>
    protected override void OnResize(EventArgs e)
    {
      base.OnResize(e);
      if (this.WindowsSize.Width != this.Size.Width || this.WindowsSize.Height != this.Size.Height)
      {
        MoveControls();
        this.WindowsSize = this.Size;
      }
    }
    private void misubsblsetclt_Command()
    {
      velretorFontDialog1.ShowDialog();
    }

    /// <summary>
    /// Writes each grid row as 'row text = value cell' to a text file chosen by the user, with
    /// Program.txt suggested. Overwriting an existing file is refused while the disk write
    /// protection flag is set. The modified event reports whether the file existed before.
    /// </summary>
    private void misblexp_Command()
    {
      FileDialogSaveNew fdSave = new FileDialogSaveNew(this);
      fdSave.Filter = CommonText.TextFilesFilterTxt;
      fdSave.FileName = "Program.txt";
      if (fdSave.ShowDialog() == DialogResult.OK)
      {
        if (fdSave.FileName != "")
        {
          Boolean bExist = new FileInfo(fdSave.FileName).Exists;
          try
          {
            if (bExist && Common.State.NCAccessProtect[(int)AlnoTo.Common.CommonConst.NcAccessProtectIndex.DiskLocalWrite] == true)
            {
              VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc00_DIR);
              fdSave.Dispose();
              return;
            }
            else
            {
              VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 193, "\'" + fdSave.FileName + "\'");
              using (System.IO.StreamWriter filePGM = new System.IO.StreamWriter(fdSave.FileName, false, Config.EncodingDefault, 512))
              {
                for (int i = 0; i < this.dataView.Items.Count; i++)
                {
                  filePGM.WriteLine(this.dataView.Items[i].Text + " = " + this.dataView.Items[i].SubItems[0].Text);
                }
                filePGM.Close();
              }
              VELRETOREventClass.EventFileModifiedFire(fdSave.FileName, bExist);
            }
          }
          catch (Exception ex)
          {
            string txtMem = Config.GetMemoryException(ex);
            CMessages.SetMsgFromCSharp(0, 9, 902, this.ind100Logs, 0, 0, 0, "Var: " + txtMem);
            VELRETORMessageBox.Show(this, txtMem);
          }
        }
      }
      fdSave.Dispose();
    }

    /// <summary>
    /// Asks the base form to open a new window, passing -2 minus the channel index, for example -3
    /// for channel index 1.
    /// </summary>
    private void mivarallnew_Command()
    {
      base.EventNewWindowFire(-2 - this.ChannelIndex);
    }
    /// <summary>
    /// Removes the selected grid row only; listVarAll is rebuilt from the rows when edit mode is
    /// saved. bChange is set even when no row is selected.
    /// </summary>
    private void mivaralldel_Command()
    {
      this.bChange = true;
      if (this.dataView.CurrentRowIndex > -1)
      {
        this.dataView.Items.RemoveAt(this.dataView.CurrentRowIndex);
        this.dataView.InvalidateScrollbar(true);
      }
    }
    /// <summary>
    /// Inserts a placeholder row above the selected row, or appends it when none is selected. Left
    /// as '#', it parses on save to IndexVar -10, because no character follows the '#'.
    /// </summary>
    private void mivarallins_Command()
    {
      this.bChange = true;
      DataListViewItem myItem = new DataListViewItem();
      myItem.Text = "#";
      myItem.SubItems.Add("#");
      myItem.SubItems.Add("");
      if (this.dataView.CurrentRowIndex > -1)
      {
        this.dataView.Items.Insert(this.dataView.CurrentRowIndex, myItem);
      }
      else
      {
        this.dataView.Items.Add(myItem);
      }
      this.dataView.InvalidateScrollbar(true);
    }
    /// <summary>
    /// Moves the selected row up by removing it and reinserting it one index lower, then moves the
    /// selection with it. Example: row 3 becomes row 2. The first row cannot move up.
    /// </summary>
    private void mivarallup_Command()
    {
      if ((this.dataView.Items.Count > 0 && this.dataView.CurrentRowIndex > 0))
      {
        this.bChange = true;
        DataListViewItem temp = this.dataView.Items[this.dataView.CurrentRowIndex];
        this.dataView.Items.RemoveAt(this.dataView.CurrentRowIndex);
        this.dataView.Items.Insert(this.dataView.CurrentRowIndex - 1, temp);
        this.dataView.CurrentRowIndex--;
        this.dataView.InvalidateScrollbar(true);
      }
    }
    /// <summary>
    /// Mirror of the up move, one index higher; the last row cannot move down.
    /// </summary>
    private void mivaralldown_Command()
    {
      if ((this.dataView.Items.Count > 0 && this.dataView.CurrentRowIndex > -1))
      {
        if (this.dataView.CurrentRowIndex < this.dataView.Items.Count - 1)
        {
          this.bChange = true;
          DataListViewItem temp = this.dataView.Items[this.dataView.CurrentRowIndex];
          this.dataView.Items.RemoveAt(this.dataView.CurrentRowIndex);
          this.dataView.Items.Insert(this.dataView.CurrentRowIndex + 1, temp);
          this.dataView.CurrentRowIndex++;
          this.dataView.InvalidateScrollbar(true);
        }
      }
    }
    /// <summary>
    /// Leaves edit mode without saving. bApply is cleared so the save branch of
    /// mivarallEdit_Command cannot parse rows back, and when rows were changed the grid is rebuilt
    /// from the untouched listVarAll, discarding the edits.
    /// </summary>
    private void mivarallcancel_Command()
    {
      if (this.bEnEdit == true)
      {
        this.bApply = false;
        this.mivarallEdit.Checked = false;
        this.mivarallEdit.Text = FVarCommon_Language.Modify;
        this.mivarallcancel.Text = "";
        AddMenu(false);
        if (this.bChange == true)
        {
          SetVariableToTable();
        }
        this.bEnEdit = false;
        this.mivaralldel.Enabled = this.bEnEdit;
        this.mivaralldown.Enabled = this.bEnEdit;
        this.mivarallup.Enabled = this.bEnEdit;
        this.mivarallins.Enabled = this.bEnEdit;
        this.mivarallUpload.Enabled = !this.bEnEdit;
      }
    }

    /// <summary>
    /// Nulls the variable of the selected row after a Yes/No/Cancel question: Yes nulls the value,
    /// No also clears its comment, Cancel does nothing. Only rows in 100..999 are changed and get
    /// undo entries; the log line is written for any row answered Yes or No.
    /// </summary>
    private void mivaractclear_Command()
    {
      try
      {
        // protect
        if (Common.State.NCAccessProtect[ 6])
        {
          VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc06_MAC);
          return;
        }
        if (this.dataView.CurrentRowIndex < 0)
        {
          return;
        }
        int rowIndex = this.dataView.CurrentRowIndex;
        // Question text, for example '#105 = #0 ?', followed by the comment-clear hint for the No
        // answer.
        string strMen = "#" + this.listVarAll[rowIndex].IndexVar + " = #0";
        VELRETORDialogResult dRes = VELRETORMessageBox.Show(this, strMen + " ?" + "\r\n" + CommonText.TextMenuAll + ": " + FVarCommon_Language.Comment_Clear, FVarCommon_Language.Sure, VELRETORMessageBoxButtons.YesNoCancel, VELRETORMessageBoxIcon.Exclamation, VELRETORMessageBoxDefaultButton.Button2);
        if (dRes == VELRETORDialogResult.Yes || dRes == VELRETORDialogResult.No)
        {
          CVariable.VarUndoVal UndoVal = new CVariable.VarUndoVal();
          IntBits intBits;
          byte intByte = 0;
          int ivarIndex = this.listVarAll[rowIndex].IndexVar;
          if (ivarIndex > 99 && ivarIndex < 1000)
          {
            if (Direct.Channel.MacroVariables.GetMacroGlobalVar(ivarIndex, this.ChannelIndex, ref UndoVal.OldVariableValue, ref intByte) == 1)
            {
              intBits.IntNumber = (int)intByte;
            }
            else if (ivarIndex > 499)
            {
              UndoVal.OldVariableValue = TortaTro.Variable500.Value[ivarIndex, this.ChannelIndex];
              intBits.IntNumber = (int)TortaTro.Variable500.Null[ivarIndex, this.ChannelIndex];
            }
            else
            {
              UndoVal.OldVariableValue = TortaTro.Variable100.Value[ivarIndex, this.ChannelIndex];
              intBits.IntNumber = (int)TortaTro.Variable100.Null[ivarIndex, this.ChannelIndex];
            }
            UndoVal.OldVariableNull = intBits[0];
            UndoVal.OldVariableIncr = intBits[1];
            // Null is written as value 0 with flag 1; the fallback picks Variable500 or
            // Variable100 by range.
            if (Direct.Channel.MacroVariables.SetMacroGlobalVar(ivarIndex, this.ChannelIndex, 0, 1) != 1)
            {
              if (ivarIndex > 499)
              {
                TortaTro.Variable500.Value[ivarIndex, this.ChannelIndex] = 0;
                TortaTro.Variable500.Null[ivarIndex, this.ChannelIndex] = 1;
              }
              else
              {
                TortaTro.Variable100.Value[ivarIndex, this.ChannelIndex] = 0;
                TortaTro.Variable100.Null[ivarIndex, this.ChannelIndex] = 1;
              }
            }
            if (Direct.Channel.MacroVariables.GetMacroGlobalVar(ivarIndex, this.ChannelIndex, ref UndoVal.NewVariableValue, ref intByte) == 1)
            {
              intBits.IntNumber = (int)intByte;
            }
            else if (ivarIndex > 499)
            {
              UndoVal.NewVariableValue = TortaTro.Variable500.Value[ivarIndex, this.ChannelIndex];
              intBits.IntNumber = (int)TortaTro.Variable500.Null[ivarIndex, this.ChannelIndex];
            }
            else
            {
              UndoVal.NewVariableValue = TortaTro.Variable100.Value[ivarIndex, this.ChannelIndex];
              intBits.IntNumber = (int)TortaTro.Variable100.Null[ivarIndex, this.ChannelIndex];
            }
            UndoVal.NewVariableNull = intBits[0];
            UndoVal.NewVariableIncr = intBits[1];
            UndoVal.ChannelIndex = this.ChannelIndex;
            if (ivarIndex > 499)
            {
              UndoVal.Type = 4;
              UndoVal.Comment = (DateTime.Now.ToString("HH:mm:ss") + " #500 " + FVarCommon_Language.Clear);
            }
            else
            {
              UndoVal.Type = 2;
              UndoVal.Comment = (DateTime.Now.ToString("HH:mm:ss") + " #100 " + FVarCommon_Language.Clear);
            }
            UndoVal.VariabelNumber = ivarIndex;
            if (UndoVal.OldVariableValue != UndoVal.NewVariableValue || UndoVal.OldVariableIncr != UndoVal.NewVariableIncr || UndoVal.OldVariableNull != UndoVal.NewVariableNull)
            {
              this.ParentClass.VarToUndoList(UndoVal);
            }

            // With No, the comment is also cleared and recorded as a second undo entry, type 5 or
            // 3 by range.
            if (dRes == VELRETORDialogResult.No)
            {
              UndoVal = new CVariable.VarUndoVal();
              if (ivarIndex > 499)
              {
                UndoVal.OldCommentValue = TortaTro.Variable500.Comment[ivarIndex, this.ChannelIndex];
                TortaTro.Variable500.Comment[ivarIndex, this.ChannelIndex] = "";
                UndoVal.NewCommentValue = TortaTro.Variable500.Comment[ivarIndex, this.ChannelIndex];
                UndoVal.Comment = (DateTime.Now.ToString("HH:mm:ss") + " #500 " + FVarCommon_Language.Comment_Clear);
                UndoVal.Type = 5;
              }
              else
              {
                UndoVal.OldCommentValue = TortaTro.Variable100.Comment[ivarIndex, this.ChannelIndex];
                TortaTro.Variable100.Comment[ivarIndex, this.ChannelIndex] = "";
                UndoVal.NewCommentValue = TortaTro.Variable100.Comment[ivarIndex, this.ChannelIndex];
                UndoVal.Comment = (DateTime.Now.ToString("HH:mm:ss") + " #100 " + FVarCommon_Language.Comment_Clear);
                UndoVal.Type = 3;
              }
              UndoVal.VariabelNumber = ivarIndex;
              if (UndoVal.OldCommentValue != UndoVal.NewCommentValue)
              {
                this.ParentClass.VarToUndoList(UndoVal);
              }
            }
          }
          CMessages.SetMsgFromCSharp(0, 9, 120, 0, (1 + this.ChannelIndex), 0, 0, strMen);
        }
      }
      catch (Exception ex)
      {
        string txtMem = Config.GetMemoryException(ex);
        txtMem = txtMem + " - " + ex.StackTrace;
        // Exceptions are logged with their stack trace; the message box call is itself guarded so
        // a failure there is ignored.
        CMessages.SetMsgFromCSharp(0, 9, 902, 10, 0, 0, 0, "Var: " + txtMem);
        try
        {
          VELRETORMessageBox.Show(null, txtMem);
        }
        catch
        {
        }
      }
    }
    /// <summary>
    /// Clear: nulls every listed variable after a Yes/No/Cancel question.
    /// </summary>
    private void mivarallclear_Command()
    {
      ClearAndNull(false, false);
    }
    /// <summary>
    /// Zero: sets every listed variable to a real 0 after a Yes/No question.
    /// </summary>
    private void mivarallzero_Command()
    {
      ClearAndNull(true, false);
    }
    /// <summary>
    /// Applies clear (Null false: flag 1) or zero (Null true: value 0, flag 0) to every row of
    /// listVarAll. allways true skips the question and also clears comments. Locals get no undo
    /// entries; globals get value undo entries and, when asked, comment undo entries. A progress
    /// box can abort the loop part way.
    /// </summary>
    private void ClearAndNull(bool Null, bool allways)
    {
      try
      {
        // protect
        if (Common.State.NCAccessProtect[ 6])
        {
          VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc06_MAC);
          return;
        }

        // The question names the first and last rows, for example '#100...#199 = #0' for clear;
        // with no rows a generic text is used.
        string strMenA = "#x...#x = ";
        if (this.listVarAll.Count > 0)
        {
          strMenA = this.listVarAll[0].Name;
          if (this.listVarAll.Count > 1)
          {
            strMenA += "..." + this.listVarAll[this.listVarAll.Count - 1].Name;
          }
          strMenA += " = ";
        }
        string strMenB = "";
        string strMenC = "";
        if (Null)
        {
          strMenA += "0";
          strMenC = " ?";
        }
        else
        {
          strMenA += "#0";
          strMenB = " ?" + "\r\n" + CommonText.TextMenuAll + ": " + FVarCommon_Language.Comment_Clear;
        }
        bool bComClear = false;

        if (allways == false)
        {
          if (Null)
          {
            if (VELRETORMessageBox.Show(this, strMenA + strMenB + strMenC, FVarCommon_Language.Sure, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Exclamation, VELRETORMessageBoxDefaultButton.Button2) == VELRETORDialogResult.Yes)
            {
              allways = true;
            }
          }
          else
          {
            // For clear, Yes nulls values, No nulls values and clears comments, and Cancel stops.
            // For zero only Yes proceeds.
            VELRETORDialogResult dRes = VELRETORMessageBox.Show(this, strMenA + strMenB + strMenC, FVarCommon_Language.Sure, VELRETORMessageBoxButtons.YesNoCancel, VELRETORMessageBoxIcon.Exclamation, VELRETORMessageBoxDefaultButton.Button2);
            if (dRes == VELRETORDialogResult.Yes || dRes == VELRETORDialogResult.No)
            {
              allways = true;
              if (dRes == VELRETORDialogResult.No)
              {
                bComClear = true;
              }
            }
          }
        }
        else
        {
          bComClear = true;
        }

        if (allways)
        {
          // Globals from 500 to 999 inside the parent's write range for this channel are skipped.
          // Example: a range of 900 to 999 leaves #950 untouched.
          int iWriteStart = this.ParentClass.ParWriteStart[this.ChannelIndex];
          int iWriteEnd = this.ParentClass.ParWriteEnd[this.ChannelIndex];
          bool bProgEnd = false;
          int iRetValue = this.listVarAll.Count;
          int iVarIndex = 500;

          // Log index 10, raised to 11 when comments are cleared as well, is passed to the final
          // log call.
          int buIndNr = 10;
          if (bComClear)
          {
            buIndNr++;
          }
          if (Null)
          {
            NCTProgressBarBox.Show(this.RectangleToScreen(this.ClientRectangle), FVarCommon_Language.Variables_Null);
          }
          else
          {
            NCTProgressBarBox.Show(this.RectangleToScreen(this.ClientRectangle), FVarCommon_Language.Variables_Clear);
          }

          IntBits intBits;
          double value = 0;
          byte intByte = 0;
          for (int i = 0; i < iRetValue; i++)
          {
            iVarIndex = this.listVarAll[i].IndexVar;
            // Locals are always written at macro level 0, regardless of the row's IndexLoc and the
            // current level.
            if (iVarIndex > 0 && iVarIndex <= 33)
            {
              if (Direct.Channel.MacroVariables.GetMacroLocalVar(iVarIndex, 0, this.ChannelIndex, ref value, ref intByte) == 1)
              {
                intBits.IntNumber = (int)intByte;
              }
              else
              {
                intBits.IntNumber = (int)TortaTro.Variable33.Null[iVarIndex, 0, this.ChannelIndex];
              }
              value = 0;
              if (Null)
              {
                intByte = 0;
              }
              else
              {
                intByte = 1;
              }

              if (Direct.Channel.MacroVariables.SetMacroLocalVar(iVarIndex, 0, this.ChannelIndex, value, intByte) != 1)
              {
                TortaTro.Variable33.Value[iVarIndex, 0, this.ChannelIndex] = value;
                TortaTro.Variable33.Null[iVarIndex, 0, this.ChannelIndex] = intByte;
              }
              if (Direct.Channel.MacroVariables.GetMacroLocalVar(iVarIndex, 0, this.ChannelIndex, ref value, ref intByte) == 1)
              {
                intBits.IntNumber = (int)intByte;
              }
              else
              {
                intBits.IntNumber = (int)TortaTro.Variable33.Null[iVarIndex, 0, this.ChannelIndex];
              }
            }
            else
            {
              if (iVarIndex >= 100 && iVarIndex <= 499)
              {
                // preset the undo information
                CVariable.VarUndoVal UndoVal = new CVariable.VarUndoVal();
                if (Direct.Channel.MacroVariables.GetMacroGlobalVar(iVarIndex, this.ChannelIndex, ref UndoVal.OldVariableValue, ref intByte) == 1)
                {
                  intBits.IntNumber = (int)intByte;
                }
                else
                {
                  UndoVal.OldVariableValue = TortaTro.Variable100.Value[iVarIndex, this.ChannelIndex];
                  intBits.IntNumber = (int)TortaTro.Variable100.Null[iVarIndex, this.ChannelIndex];
                }

                UndoVal.OldVariableNull = intBits[0];
                UndoVal.OldVariableIncr = intBits[1];

                if (Null)
                {
                  intByte = 0;
                }
                else
                {
                  intByte = 1;
                }
                // Clear writes flag 1 and zero writes flag 0; the value is 0 either way.
                if (Direct.Channel.MacroVariables.SetMacroGlobalVar(iVarIndex, this.ChannelIndex, 0, intByte) != 1)
                {
                  TortaTro.Variable100.Value[iVarIndex, this.ChannelIndex] = 0;
                  TortaTro.Variable100.Null[iVarIndex, this.ChannelIndex] = intByte;
                }
                if (Direct.Channel.MacroVariables.GetMacroGlobalVar(iVarIndex, this.ChannelIndex, ref UndoVal.NewVariableValue, ref intByte) == 1)
                {
                  intBits.IntNumber = (int)intByte;
                }
                else
                {
                  UndoVal.NewVariableValue = TortaTro.Variable100.Value[iVarIndex, this.ChannelIndex];
                  intBits.IntNumber = (int)TortaTro.Variable100.Null[iVarIndex, this.ChannelIndex];
                }
                UndoVal.NewVariableNull = intBits[0];
                UndoVal.NewVariableIncr = intBits[1];
                UndoVal.ChannelIndex = this.ChannelIndex;
                if (Null)
                {
                  UndoVal.Comment = (DateTime.Now.ToString("HH:mm:ss") + " #100 " + FVarCommon_Language.Null);
                }
                else
                {
                  UndoVal.Comment = (DateTime.Now.ToString("HH:mm:ss") + " #100 " + FVarCommon_Language.Clear);
                }
                UndoVal.VariabelNumber = iVarIndex;
                UndoVal.Type = 2;
                if (UndoVal.OldVariableValue != UndoVal.NewVariableValue || UndoVal.OldVariableIncr != UndoVal.NewVariableIncr || UndoVal.OldVariableNull != UndoVal.NewVariableNull)
                {
                  this.ParentClass.VarToUndoList(UndoVal);
                }
                // Comment clearing is a separate undo entry of type 3, added only when the comment
                // was not already empty.
                if (bComClear)
                {
                  UndoVal = new CVariable.VarUndoVal();
                  UndoVal.OldCommentValue = TortaTro.Variable100.Comment[iVarIndex, this.ChannelIndex];
                  TortaTro.Variable100.Comment[iVarIndex, this.ChannelIndex] = "";
                  UndoVal.NewCommentValue = TortaTro.Variable100.Comment[iVarIndex, this.ChannelIndex];
                  UndoVal.Comment = (DateTime.Now.ToString("HH:mm:ss") + " #100 " + FVarCommon_Language.Comment_Clear);
                  UndoVal.Type = 3;
                  UndoVal.VariabelNumber = iVarIndex;
                  if (UndoVal.OldCommentValue != UndoVal.NewCommentValue)
                  {
                    this.ParentClass.VarToUndoList(UndoVal);
                  }
                }
              }
              else if (iVarIndex >= 500 && iVarIndex <= 999)
              {
                // do not clear if in PLC-writings
                if (iVarIndex < iWriteStart || iVarIndex > iWriteEnd)
                {
                  // preset the undo information
                  CVariable.VarUndoVal UndoVal = new CVariable.VarUndoVal();
                  if (Direct.Channel.MacroVariables.GetMacroGlobalVar(iVarIndex, this.ChannelIndex, ref UndoVal.OldVariableValue, ref intByte) == 1)
                  {
                    intBits.IntNumber = (int)intByte;
                  }
                  else
                  {
                    UndoVal.OldVariableValue = TortaTro.Variable500.Value[iVarIndex, this.ChannelIndex];
                    intBits.IntNumber = (int)TortaTro.Variable500.Null[iVarIndex, this.ChannelIndex];
                  }

                  UndoVal.OldVariableNull = intBits[0];
                  UndoVal.OldVariableIncr = intBits[1];

                  if (Null)
                  {
                    intByte = 0;
                  }
                  else
                  {
                    intByte = 1;
                  }
                  if (Direct.Channel.MacroVariables.SetMacroGlobalVar(iVarIndex, this.ChannelIndex, 0, intByte) != 1)
                  {
                    TortaTro.Variable500.Value[iVarIndex, this.ChannelIndex] = 0;
                    TortaTro.Variable500.Null[iVarIndex, this.ChannelIndex] = intByte;
                  }
                  if (Direct.Channel.MacroVariables.GetMacroGlobalVar(iVarIndex, this.ChannelIndex, ref UndoVal.NewVariableValue, ref intByte) == 1)
                  {
                    intBits.IntNumber = (int)intByte;
                  }
                  else
                  {
                    UndoVal.NewVariableValue = TortaTro.Variable500.Value[iVarIndex, this.ChannelIndex];
                    intBits.IntNumber = (int)TortaTro.Variable500.Null[iVarIndex, this.ChannelIndex];
                  }
                  UndoVal.NewVariableNull = intBits[0];
                  UndoVal.NewVariableIncr = intBits[1];
                  UndoVal.ChannelIndex = this.ChannelIndex;
                  if (Null)
                  {
                    UndoVal.Comment = (DateTime.Now.ToString("HH:mm:ss") + " #500 " + FVarCommon_Language.Null);
                  }
                  else
                  {
                    UndoVal.Comment = (DateTime.Now.ToString("HH:mm:ss") + " #500 " + FVarCommon_Language.Clear);
                  }
                  UndoVal.VariabelNumber = iVarIndex;
                  UndoVal.Type = 4;
                  if (UndoVal.OldVariableValue != UndoVal.NewVariableValue || UndoVal.OldVariableIncr != UndoVal.NewVariableIncr || UndoVal.OldVariableNull != UndoVal.NewVariableNull)
                  {
                    this.ParentClass.VarToUndoList(UndoVal);
                  }
                  if (bComClear)
                  {
                    UndoVal = new CVariable.VarUndoVal();
                    UndoVal.OldCommentValue = TortaTro.Variable500.Comment[iVarIndex, this.ChannelIndex];
                    TortaTro.Variable500.Comment[iVarIndex, this.ChannelIndex] = "";
                    UndoVal.NewCommentValue = TortaTro.Variable500.Comment[iVarIndex, this.ChannelIndex];
                    UndoVal.Comment = (DateTime.Now.ToString("HH:mm:ss") + " #500 " + FVarCommon_Language.Comment_Clear);
                    UndoVal.Type = 5;
                    UndoVal.VariabelNumber = iVarIndex;
                    if (UndoVal.OldCommentValue != UndoVal.NewCommentValue)
                    {
                      this.ParentClass.VarToUndoList(UndoVal);
                    }
                  }
                }
              }
            }
            // Progress is the share of rows done: with 4 rows it reports 25, 50, 75 and 100.
            // SetValue returning true aborts; the log text then names the row where it stopped and
            // a message box follows.
            if (NCTProgressBarBox.SetValue((100 * (i + 1) / iRetValue)))
            {
              bProgEnd = true;
              strMenA = strMenA + " " + CommonText.TextAborted + " (#" + iVarIndex + ")";
              break;
            }
          }
          CMessages.SetMsgFromCSharp(0, 9, 120, buIndNr, (1 + this.ChannelIndex), 0, 0, strMenA);
          if (bProgEnd)
          {
            VELRETORMessageBox.Show(this, CommonText.TextAborted + " #" + iVarIndex);
          }
        }
      }
      catch (Exception ex)
      {
        string txtMem = Config.GetMemoryException(ex);
        txtMem = txtMem + " - " + ex.StackTrace;
        CMessages.SetMsgFromCSharp(0, 9, 902, 10, 0, 0, 0, "Var: " + txtMem);
        try
        {
          VELRETORMessageBox.Show(null, txtMem);
        }
        catch
        {
        }
      }
    }

    /// <summary>
    /// Loads one CSV row into the listed global variables. After permission and protection checks
    /// the user picks a file and enters a 1-based row number. Column i of that row goes to
    /// listVarAll[i]; only entries in 100..999 are written, other entries use up their column
    /// without effect. Each write gets an undo entry when something changed.
    /// </summary>
    private void mivarallUpload_Command()
    {
      try
      {
        if (CUser.GetPermissions(this, 2) == false)
        {
          return;
        }
        // protect
        if (Common.State.NCAccessProtect[ 6])
        {
          VELRETORMessageBox.Show(this, CommonText.TextAccessPlc + "\r\n" + CommonText.TextAccessPlcMAC);
          return;
        }

        // AllVariablesData.csv under PathNameConfig is offered as the default file and folder.
        FileInfo fiCsv = new FileInfo(Config.PathNameConfig + "AllVariablesData.csv");
        velretorOpenFileDialog1.Filter = CommonText.TextFilesFilterCsv + "|" + CommonText.TextFilesFilterCsv1;
        velretorOpenFileDialog1.InitialDirectory = fiCsv.DirectoryName;
        velretorOpenFileDialog1.FileName = fiCsv.FullName;
        if (this.velretorOpenFileDialog1.ShowDialog() == DialogResult.OK)
        {
          fiCsv = new FileInfo(velretorOpenFileDialog1.FileName);
          VELRETORPopUpForm inPopUp = new VELRETORPopUpForm(this);
          inPopUp.Text = FVarCommon_Language.Upload.Replace("!", "");
          inPopUp.TextTitle = FVarCommon_Language.UploadRow;
          if (inPopUp.ShowDialog() == DialogResult.OK)
          {
            if (inPopUp.TextValue.Length > 0)
            {
              // Text that is not a number throws in Convert.ToInt64 and ends in the catch at the
              // bottom.
              Int64 iStartRowIndex = System.Convert.ToInt64(inPopUp.TextValue);
              if (fiCsv.Exists)
              {
                List<Double> listVar = new List<double>();
                Boolean bFound = false;
                using (System.IO.StreamReader fileCsv = new System.IO.StreamReader(new System.IO.FileStream(fiCsv.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite), Encoding.Default, true, 512))
                {
                  Int64 iRow = 0;
                  string strLine = "";
                  // Lines are counted from 1, so a row number of 1 or less takes the first line;
                  // only the one matching line is parsed. If the file is shorter, bFound stays
                  // false and TextNotFound is shown.
                  while (fileCsv.EndOfStream == false && bFound == false)
                  {
                    iRow++;
                    strLine = fileCsv.ReadLine();
                    if (iRow >= iStartRowIndex)
                    {
                      bFound = true;
                      String[] strArrLine;
                      Char cSplit2 = '.';
                      // A ';' in the row means comma decimals; otherwise commas separate the cells
                      // and dot is the decimal. Example: '1,5;#0;;2,25' gives 1.5, null, null and
                      // 2.25.
                      if (strLine.IndexOf(";") > -1)
                      {
                        strArrLine = strLine.Split(new Char[] { ';' });
                        cSplit2 = ',';
                      }
                      else
                      {
                        strArrLine = strLine.Split(new Char[] { ',' });
                      }
                      for (int i = 0; i < strArrLine.Length; i++)
                      {
                        if (strArrLine[i].Length > 0)
                        {
                          if (strArrLine[i] != "#0")
                          {
                            listVar.Add(System.Convert.ToDouble(strArrLine[i].Replace(cSplit2, System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0])));
                          }
                          else
                          {
                            // Empty cells and '#0' are stored as negative infinity, which the
                            // write loop treats as the null marker.
                            listVar.Add(double.NegativeInfinity);
                          }
                        }
                        else
                        {
                          listVar.Add(Double.NegativeInfinity);
                        }
                      }
                    }
                  }
                  fileCsv.Close();
                }
                if (bFound)
                {
                  IntBits intBits;
                  byte bNull = 0;
                  Boolean bIncr = false;
                  for (int i = 0; i < listVar.Count; i++)
                  {
                    // Columns beyond the end of the list are ignored.
                    if (i >= this.listVarAll.Count)
                    {
                      break;
                    }
                    if (this.listVarAll[i].IndexVar >= 500 && this.listVarAll[i].IndexVar < 1000)
                    {
                      CVariable.VarUndoVal UndoVal = new CVariable.VarUndoVal();
                      if (Direct.Channel.MacroVariables.GetMacroGlobalVar(this.listVarAll[i].IndexVar, this.ChannelIndex, ref UndoVal.OldVariableValue, ref bNull) == 1)
                      {
                        intBits.IntNumber = (int)bNull;
                      }
                      else
                      {
                        UndoVal.OldVariableValue = TortaTro.Variable500.Value[this.listVarAll[i].IndexVar, this.ChannelIndex];
                        intBits.IntNumber = (int)TortaTro.Variable500.Null[this.listVarAll[i].IndexVar, this.ChannelIndex];
                      }
                      UndoVal.OldVariableNull = intBits[0];
                      UndoVal.OldVariableIncr = intBits[1];

                      UndoVal.NewVariableValue = listVar[i];
                      // The null marker writes value 0 with flag 1; numbers are written with flag
                      // 0, so no decimal count is stored with them.
                      if (listVar[i].Equals(Double.NegativeInfinity))
                      {
                        bNull = 1;
                        UndoVal.NewVariableValue = 0d;
                      }
                      else if (bIncr)
                      {
                        bNull = 2;
                      }
                      else
                      {
                        bNull = 0;
                      }
                      if (Direct.Channel.MacroVariables.SetMacroGlobalVar(this.listVarAll[i].IndexVar, this.ChannelIndex, UndoVal.NewVariableValue, bNull) != 1)
                      {
                        if (listVar[i].Equals(Double.NegativeInfinity))
                        {
                          TortaTro.Variable500.Null[this.listVarAll[i].IndexVar, this.ChannelIndex] = 1;
                        }
                        else
                        {
                          TortaTro.Variable500.Null[this.listVarAll[i].IndexVar, this.ChannelIndex] = 0;
                          if (bIncr)
                          {
                            TortaTro.Variable500.Null[this.listVarAll[i].IndexVar, this.ChannelIndex] = 2;
                          }
                          TortaTro.Variable500.Value[this.listVarAll[i].IndexVar, this.ChannelIndex] = listVar[i];
                        }
                      }
                      // The read-back decides the undo entry, as in the edit path.
                      if (Direct.Channel.MacroVariables.GetMacroGlobalVar(this.listVarAll[i].IndexVar, this.ChannelIndex, ref UndoVal.NewVariableValue, ref bNull) == 1)
                      {
                        intBits.IntNumber = (int)bNull;
                      }
                      else
                      {
                        UndoVal.NewVariableValue = TortaTro.Variable500.Value[this.listVarAll[i].IndexVar, this.ChannelIndex];
                        intBits.IntNumber = (int)TortaTro.Variable500.Null[this.listVarAll[i].IndexVar, this.ChannelIndex];
                      }
                      UndoVal.NewVariableNull = intBits[0];
                      UndoVal.NewVariableIncr = intBits[1];

                      UndoVal.ChannelIndex = this.ChannelIndex;
                      UndoVal.Comment = (DateTime.Now.ToString("HH:mm:ss") + " #500 " + FVarCommon_Language.Edit);
                      UndoVal.VariabelNumber = this.listVarAll[i].IndexVar;
                      UndoVal.Type = 4;
                      if (UndoVal.OldVariableValue != UndoVal.NewVariableValue || UndoVal.OldVariableIncr != UndoVal.NewVariableIncr || UndoVal.OldVariableNull != UndoVal.NewVariableNull)
                      {
                        this.ParentClass.VarToUndoList(UndoVal);
                      }
                    }
                    else if (this.listVarAll[i].IndexVar >= 100 && this.listVarAll[i].IndexVar < 500)
                    {
                      CVariable.VarUndoVal UndoVal = new CVariable.VarUndoVal();
                      if (Direct.Channel.MacroVariables.GetMacroGlobalVar(this.listVarAll[i].IndexVar, this.ChannelIndex, ref UndoVal.OldVariableValue, ref bNull) == 1)
                      {
                        intBits.IntNumber = (int)bNull;
                      }
                      else
                      {
                        UndoVal.OldVariableValue = TortaTro.Variable100.Value[this.listVarAll[i].IndexVar, this.ChannelIndex];
                        intBits.IntNumber = (int)TortaTro.Variable100.Null[this.listVarAll[i].IndexVar, this.ChannelIndex];
                      }
                      UndoVal.OldVariableNull = intBits[0];
                      UndoVal.OldVariableIncr = intBits[1];

                      UndoVal.NewVariableValue = listVar[i];
                      if (listVar[i].Equals(Double.NegativeInfinity))
                      {
                        bNull = 1;
                        UndoVal.NewVariableValue = 0d;
                      }
                      else if (bIncr)
                      {
                        bNull = 2;
                      }
                      else
                      {
                        bNull = 0;
                      }
                      if (Direct.Channel.MacroVariables.SetMacroGlobalVar(this.listVarAll[i].IndexVar, this.ChannelIndex, UndoVal.NewVariableValue, bNull) != 1)
                      {
                        if (listVar[i].Equals(Double.NegativeInfinity))
                        {
                          TortaTro.Variable100.Null[this.listVarAll[i].IndexVar, this.ChannelIndex] = 1;
                        }
                        else
                        {
                          TortaTro.Variable100.Null[this.listVarAll[i].IndexVar, this.ChannelIndex] = 0;
                          if (bIncr)
                          {
                            TortaTro.Variable100.Null[this.listVarAll[i].IndexVar, this.ChannelIndex] = 2;
                          }
                          TortaTro.Variable100.Value[this.listVarAll[i].IndexVar, this.ChannelIndex] = listVar[i];
                        }
                      }
                      if (Direct.Channel.MacroVariables.GetMacroGlobalVar(this.listVarAll[i].IndexVar, this.ChannelIndex, ref UndoVal.NewVariableValue, ref bNull) == 1)
                      {
                        intBits.IntNumber = (int)bNull;
                      }
                      else
                      {
                        UndoVal.NewVariableValue = TortaTro.Variable100.Value[this.listVarAll[i].IndexVar, this.ChannelIndex];
                        intBits.IntNumber = (int)TortaTro.Variable100.Null[this.listVarAll[i].IndexVar, this.ChannelIndex];
                      }
                      UndoVal.NewVariableNull = intBits[0];
                      UndoVal.NewVariableIncr = intBits[1];

                      UndoVal.ChannelIndex = this.ChannelIndex;
                      UndoVal.Comment = (DateTime.Now.ToString("HH:mm:ss") + " #100 " + FVarCommon_Language.Edit);
                      UndoVal.VariabelNumber = this.listVarAll[i].IndexVar;
                      UndoVal.Type = 2;
                      if (UndoVal.OldVariableValue != UndoVal.NewVariableValue || UndoVal.OldVariableIncr != UndoVal.NewVariableIncr || UndoVal.OldVariableNull != UndoVal.NewVariableNull)
                      {
                        this.ParentClass.VarToUndoList(UndoVal);
                      }
                    }
                  }
                }
                else
                {
                  VELRETORMessageBox.Show(this, CommonText.TextNotFound + "\r\n" + inPopUp.TextValue);
                }
              }
              else
              {
                VELRETORMessageBox.Show(this, CommonText.TextFileNotFound + "\r\n" + Config.PathNameConfig + "AllVariablesData.csv");
              }
            }
          }
          inPopUp.Dispose();
        }
      }
      catch (Exception ex)
      {
        try
        {
          string txtMem = Config.GetMemoryException(ex);
          CMessages.SetMsgFromCSharp(0, 9, 902, this.ind100Logs, 0, 0, 0, "Var load: " + txtMem);
          VELRETORMessageBox.Show(this, txtMem);
        }
        catch
        {
        }
      }
    }
    /// <summary>
    /// Exports the listed variables to a .velretor text file that ImportNcFile reads. The first
    /// line is '(ChN  date)' with the 1-based channel; then a '#n = value' line per local or
    /// global, a '(COMMENT[#n] =text)' line after each global, and a line per system variable. Null
    /// is written as #0 and incremental values get an I.
    /// </summary>
    private void mivarallFexp_Command()
    {
      velretorSaveFileDialog1.Filter = CommonText.TextFilesFilterVelretor;
      String strFile = "";
      // Date text for the header uses the language's date format with a trailing dot removed and
      // dots and slashes turned into underscores.
      String strDate = DateTime.Now.ToString(TelmeDor.Language.GetDateFormat);
      if (strDate[strDate.Length - 1] == '.')
      {
        strDate = strDate.Remove(strDate.Length - 1, 1);
      }
      strDate = strDate.Replace('.', '_');
      strDate = strDate.Replace('/', '_');
      // The suggested file name is only the extension, since strFile stays empty.
      velretorSaveFileDialog1.FileName = strFile + ".velretor";
      if (velretorSaveFileDialog1.ShowDialog() == DialogResult.OK)
      {
        System.IO.TextWriter writer = null;
        try
        {
          String strFilePath = velretorSaveFileDialog1.FileName;
          Boolean bExist = new FileInfo(strFilePath).Exists;
          // Overwriting an existing file is refused while the disk write protection flag is set;
          // the writer has not been opened yet at that point.
          if (bExist && Common.State.NCAccessProtect[(int)AlnoTo.Common.CommonConst.NcAccessProtectIndex.DiskLocalWrite] == true)
          {
            VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc00_DIR);
            return;
          }
          writer = new StreamWriter(strFilePath, false, Config.EncodingDefault, 512);
          writer.WriteLine("(Ch" + (this.ChannelIndex + 1) + "  " + strDate + ")");
          string varString = "";
          double value = 0;
          int retValue = 0;
          byte intByte = 0;
          IntBits intBits;

          for (int i = 0; i < this.listVarAll.Count; i++)
          {
            int ivarIndex = this.listVarAll[i].IndexVar;
            int iMacLevel = this.listVarAll[i].IndexLoc;
            // Locals use IndexLoc or the current macro level, like the grid; levels above 15 write
            // 'err Level'. The exported line has no level, and import applies only 100..999, so
            // locals are not restored on import.
            if (ivarIndex > 0 && ivarIndex < 34)
            {
              varString = "#" + ivarIndex + " = ";
              if (iMacLevel < 0)
              {
                int mdiDirAdr = 1;
                if (Channel.State.ChMemState[this.ChannelIndex].Mdi == 1)
                {
                  mdiDirAdr = 0;
                }
                iMacLevel = Channel.Programs.ChProgLevelMdiAut[this.ChannelIndex, mdiDirAdr].MacroLevel;
              }
              if (iMacLevel > 15)
              {
                varString += "err Level";
              }
              else
              {
                retValue = Direct.Channel.MacroVariables.GetMacroLocalVar(ivarIndex, iMacLevel, this.ChannelIndex, ref value, ref intByte);
                if (retValue == 1)
                {
                  intBits.IntNumber = (int)intByte;
                }
                else
                {
                  intBits.IntNumber = (int)TortaTro.Variable33.Null[ivarIndex, iMacLevel, this.ChannelIndex];
                }
                if (!intBits[0])
                {
                  if (intBits[1])
                  {
                    varString += "I";
                  }
                  if (retValue != 1)
                  {
                    value = TortaTro.Variable33.Value[ivarIndex, iMacLevel, this.ChannelIndex];
                  }
                  if (FVarCommon.EnableNrFormat)
                  {
                    if (TortaTro.EnabledRTPrecision)
                    {
                      iFormat = intBits.IntNumber >> 2;
                    }
                    else
                    {
                      iFormat = TortaTro.ParamPrecision[this.ChannelIndex];
                    }
                    if (iFormat < 64 && iFormat >= 0)
                    {
                      if (iFormat == 63)
                      {
                        strFormat = "F0";
                      }
                      else if (iFormat == 62)
                      {
                        strFormat = "";
                      }
                      else
                      {
                        strFormat = "F" + iFormat;
                      }
                    }
                    else
                    {
                      // Out-of-range counts fall back to F5 here, while the grid and the system
                      // lines below use the channel default.
                      strFormat = "F5";
                    }
                    if (iFormat <= 0)
                    {
                      strFormat = "";
                    }
                  }
                  else
                  {
                    strFormat = "0." + new string('#', 339);
                  }
                  varString += value.ToString(strFormat).Replace(",", ".");
                }
                else
                {
                  varString += "#0";
                }
              }
              writer.WriteLine(varString);
            }
            if (ivarIndex > 99 && ivarIndex < 1000)
            {
              retValue = Direct.Channel.MacroVariables.GetMacroGlobalVar(ivarIndex, this.ChannelIndex, ref value, ref intByte);
              if (retValue == 1)
              {
                intBits.IntNumber = (int)intByte;
              }
              else if (ivarIndex > 499)
              {
                intBits.IntNumber = (int)TortaTro.Variable500.Null[ivarIndex, this.ChannelIndex];
              }
              else
              {
                intBits.IntNumber = (int)TortaTro.Variable100.Null[ivarIndex, this.ChannelIndex];
              }
              varString = "#" + ivarIndex + " = ";
              if (!intBits[0])
              {
                if (intBits[1])
                {
                  varString += "I";
                }
                if (retValue != 1)
                {
                  if (ivarIndex > 499)
                  {
                    value = TortaTro.Variable500.Value[ivarIndex, this.ChannelIndex];
                  }
                  else
                  {
                    value = TortaTro.Variable100.Value[ivarIndex, this.ChannelIndex];
                  }
                }
                if (FVarCommon.EnableNrFormat)
                {
                  if (TortaTro.EnabledRTPrecision)
                  {
                    iFormat = intBits.IntNumber >> 2;
                  }
                  else
                  {
                    iFormat = TortaTro.ParamPrecision[this.ChannelIndex];
                  }
                  if (iFormat < 64 && iFormat >= 0)
                  {
                    if (iFormat == 63)
                    {
                      strFormat = "F0";
                    }
                    else if (iFormat == 62)
                    {
                      strFormat = "";
                    }
                    else
                    {
                      strFormat = "F" + iFormat;
                    }
                  }
                  else
                  {
                    strFormat = "F5";
                  }
                  if (iFormat <= 0)
                  {
                    strFormat = "";
                  }
                }
                else
                {
                  strFormat = "0." + new string('#', 339);
                }
                varString += string.Format("{0:" + strFormat + "}", value).Replace(",", ".");
              }
              else
              {
                varString += "#0";
              }
              writer.WriteLine(varString);
              // The comment line follows its value line; import recognizes it by the COMMENT
              // prefix before '['.
              varString = "(COMMENT[#" + ivarIndex + "] =";
              if (ivarIndex > 499)
              {
                varString += TortaTro.Variable500.Comment[ivarIndex, this.ChannelIndex] + ")";
              }
              else
              {
                varString += TortaTro.Variable100.Comment[ivarIndex, this.ChannelIndex] + ")";
              }
              writer.WriteLine(varString);
            }
            // System entries are written by number or, for -2, by name with the optional 1-based
            // index used only for the read.
            if (ivarIndex >= 1000 || ivarIndex == -2)
            {
              if(ivarIndex==-2)
              {
                varString = this.listVarAll[i].Name+" = ";
                String tmpValue = this.listVarAll[i].Name;
                if (this.listVarAll[i].IndexLoc>=0)
                {
                  tmpValue = tmpValue + "[" + (this.listVarAll[i].IndexLoc + 1).ToString() + "]";
                }
                retValue = Direct.Channel.MacroVariables.GetSysByName(tmpValue, this.ChannelIndex, ref value, ref intByte, 1);
              }
              else
              {
                varString = "#" + ivarIndex + " = ";
                retValue = Direct.Channel.MacroVariables.GetSysByVal(ivarIndex, this.ChannelIndex, ref value, ref intByte, 1);
              }
              if (retValue < 0)
              {
                varString += "err " + retValue;
              }
              else
              {
                intBits.IntNumber = (int)intByte;
                if (FVarCommon.EnableNrFormat)
                {
                  if (TortaTro.EnabledRTPrecision)
                  {
                    iFormat = intBits.IntNumber >> 2;
                  }
                  else
                  {
                    iFormat = TortaTro.ParamPrecision[this.ChannelIndex];
                  }
                  if (iFormat < 64 && iFormat >= 0)
                  {
                    if (iFormat == 63)
                    {
                      strFormat = "F0";
                    }
                    else if (iFormat == 62)
                    {
                      strFormat = "";
                    }
                    else
                    {
                      strFormat = "F" + iFormat;
                    }
                  }
                  else
                  {
                    strFormat = this.FormatDigitDefault;
                    if (strFormat.Length == 0)
                    {
                      strFormat = "F3";
                    }
                  }
                  if (iFormat <= 0)
                  {
                    strFormat = "";
                  }
                }
                else
                {
                  strFormat = "0." + new string('#', 339);
                }

                // As in the grid, only a flag byte of exactly 1 counts as null for system
                // variables.
                if (intByte == 1)
                {
                  varString += "#0";
                }
                else
                {
                  varString += string.Format("{0:" + strFormat + "}", value).Replace(",", ".");
                }
              }
              writer.WriteLine(varString);
            }
          }
          // The file-modified event gets whether the file existed before; the export is then
          // logged with the target path.
          writer.Close();
          VELRETOREventClass.EventFileModifiedFire(strFilePath, bExist);
          string txtMem = "#Macro " + this.mivarallFexp.Text + " -> \'" + strFilePath + "\'";
          CMessages.SetMsgFromCSharp(0, 9, 120, 0, (1 + this.ChannelIndex), 0, 0, txtMem);
        }
        catch (Exception ex)
        {
          // On failure the writer is closed before the error is logged and shown.
          if (writer != null)
          {
            writer.Close();
          }
          string txtMem = Config.GetMemoryException(ex);
          CMessages.SetMsgFromCSharp(0, 9, 902, 10, 0, 0, 0, "Var: " + txtMem);
          try
          {
            VELRETORMessageBox.Show(this, txtMem);
          }
          catch
          {
          }
        }
      }
    }
    /// <summary>
    /// Lets the user pick a .velretor file and hands it to ImportNcFile, the same path
    /// drag-and-drop uses.
    /// </summary>
    private void mivarallFimp_Command()
    {
      velretorOpenFileDialog1.Filter = CommonText.TextFilesFilterVelretor;
      velretorOpenFileDialog1.FileName = "";
      if (velretorOpenFileDialog1.ShowDialog() == DialogResult.OK)
      {
        ImportNcFile(velretorOpenFileDialog1.FileName);
      }
    }
    /// <summary>
    /// Reads a file in the export format and writes globals 100 to 999 and their comments to the
    /// form's channel. Access protection, the permission and demo check, and a confirmation gate
    /// it. Lines without '=' are skipped; a '(Ch..' header sets the file's channel, which only
    /// triggers a mismatch question. No undo entries are made.
    /// </summary>
    private void ImportNcFile(String filename)
    {
      System.IO.StreamReader reader = null;
      try
      {
        // protect
        if (Common.State.NCAccessProtect[ 6])
        {
          VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc06_MAC);
          return;
        }
        // When CUser.CurrentPermis is true or demo mode is on, TextDemoNoSave is shown and nothing
        // is imported.
        if (CUser.CurrentPermis || Config.DemoMode)
        {
          VELRETORMessageBox.Show(this, CommonText.TextDemoNoSave);
          return;
        }
        if (VELRETORMessageBox.Show(this, CommonText.TextImportThisFile + "\r\n" + filename, FVarCommon_Language.MenuTextVarimp, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button2) != VELRETORDialogResult.Yes)
        {
          return;
        }
        int buIndNr = 11;
        // The encoding comes from a byte order mark when present, else Config.EncodingDefault.
        reader = new StreamReader(filename, Config.EncodingDefault, true, 512);
        String line = "";
        String strIndex = "";
        String strTmp = "";
        int iVarIndex = 0;
        int ChIndex = this.ChannelIndex;
        int err = 0;
        Boolean bComment = false;
        double value = 0;
        byte intByte = 0;
        // intBits is reused across lines; bits 0 and 1 are set again on every value line before
        // use.
        IntBits intBits = new IntBits(0);
        while (!reader.EndOfStream)
        {
          line = reader.ReadLine();
          // Lines in parentheses lose them first, so '(COMMENT[#105] =text)' becomes
          // 'COMMENT[#105] =text' and is then handled like any other line.
          if (line.IndexOf("(") == 0)
          {
            // clear begin and end
            line = line.Substring(1);
            if (line.LastIndexOf(")") == line.Length - 1)
            {
              line = line.Substring(0, line.Length - 1);
            }
            // Header channel: up to two characters after 'Ch', the second kept only if it is a
            // digit. Examples: '(Ch12  ...' gives index 11, '(Ch3  ...' gives 2. A number outside
            // 1..NumberOfChannels closes the file and stops; unparsable text keeps the form's
            // channel.
            if (line.IndexOf("Ch") == 0)
            {
              strIndex = line.Substring(2);
              if (strIndex.Length > 2)
              {
                strIndex = strIndex.Substring(0, 2);
              }
              if (strIndex.Length > 1)
              {
                if (strIndex[1] < '0' || strIndex[1] > '9')
                {
                  strIndex = strIndex.Substring(0, 1);
                }
              }
              try
              {
                ChIndex = System.Convert.ToInt32(strIndex);
                if (ChIndex > 0 && ChIndex <= Config.NumberOfChannels)
                {
                  ChIndex = ChIndex - 1;
                }
                else
                {
                  reader.Close();
                  VELRETORMessageBox.Show(this, CommonText.TextAskValueNotCorrect + "\r\n" + CommonText.TextChannelIndex + " CH" + ChIndex + " <> (CH1 -> " + Config.NumberOfChannels + ")");
                  return;
                }
              }
              catch
              {
                ChIndex = this.ChannelIndex;
              }
            }
          }

          iVarIndex = -1;
          // Left of '=' names the target, spaces removed: 'COMMENT[#n]' for a comment or '#n' for
          // a value. With another prefix before '[' only the bracket content is used. A name that
          // is not '#' plus a number leaves iVarIndex at -1, so the line is skipped.
          err = line.IndexOf("=");
          if (err != -1)
          {
            bComment = false;
            strIndex = line.Substring(0, err);
            line = line.Substring(err + 1);
            strIndex = strIndex.Replace(" ", "");
            err = strIndex.IndexOf("[");
            if (err != -1)
            {
              strTmp = strIndex.Substring(0, err);
              if (strTmp == "COMMENT")
              {
                bComment = true;
              }
            }
            strIndex = strIndex.Substring(err + 1);
            strIndex = strIndex.Replace("]", "");
            if (strIndex.Length > 1)
            {
              if (strIndex.Substring(0, 1) == "#")
              {
                try
                {
                  iVarIndex = System.Convert.ToInt32(strIndex.Substring(1));
                }
                catch
                {
                  iVarIndex = -1;
                }
              }
            }
            if (bComment)
            {
              // Comment text is everything right of '=', spaces included.
              strTmp = line;
            }
            else
            {
              try
              {
                if (line.IndexOf("(") != -1)
                {
                  line = line.Substring(0, line.IndexOf("("));
                }
                line = line.Replace(" ", "");
                line = line.Replace(")", "");
                if (line.Length > 1 && line.Substring(0, 2) == "#0")
                {
                  intBits[0] = true;
                }
                else
                {
                  intBits[0] = false;
                }

                if (line.Length > 0)
                {
                  if (line[0].ToString().ToUpper() == "I")
                  {
                    intBits[1] = true;
                    line = line.Remove(0, 1);
                  }
                  else
                  {
                    intBits[1] = false;
                  }
                }
                else
                {
                  intBits[1] = false;
                }

                if (line == "#0")
                {
                  value = 0;
                }
                else
                {
                  line = line.Replace(',', System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                  line = line.Replace('.', System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                  value = Convert.ToDouble(line);
                }
              }
              catch
              {
                iVarIndex = -1;
              }
            }
            // Only 100..999 are applied, always to the form's own channel, not to the channel from
            // the header.
            if (iVarIndex > 99 && iVarIndex < 1000)
            {
              // The channel mismatch question is asked once, before the first applied line, while
              // buIndNr is still 11; any answer but Yes closes the file and stops.
              if (buIndNr == 11)
              {
                if (ChIndex != this.ChannelIndex)
                {
                  if (VELRETORMessageBox.Show(this, CommonText.TextAskDontMatch + "\r\n" + CommonText.TextChannelIndex + " (CH" + (ChIndex + 1) + "<>CH" + (this.ChannelIndex + 1) + ")\r\n" + CommonText.TextContinue, null, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Exclamation, VELRETORMessageBoxDefaultButton.Button2) != VELRETORDialogResult.Yes)
                  {
                    reader.Close();
                    return;
                  }
                }
              }
              // buIndNr tracks what was applied: the first comment subtracts 10, a value makes it
              // even. Values only give 10, comments only give 1, both give 0, and nothing gives
              // 11, which shows TextNotFound after logging.
              if (buIndNr > 0)
              {
                if (bComment && buIndNr >= 10)
                {
                  buIndNr -= 10;
                }
                if (!bComment && (buIndNr % 2 != 0))
                {
                  buIndNr -= 1;
                }
              }
              // write comment to VELRETOR
              if (!bComment)
              {
                if (intBits[0])
                {
                  value = 0;
                }
                // The decimal count is derived as in ValidatingData: 2.5 gives one decimal and
                // flag 4, or 6 when incremental; null writes flag 1 with value 0.
                string strNew = value.ToString("F99").TrimEnd("0".ToCharArray());
                strNew = strNew.Replace(",", System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
                strNew = strNew.Replace(".", System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
                int iFormat = strNew.Length;
                int FormatPos = strNew.IndexOf(System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
                if (FormatPos > -1)
                {
                  iFormat = iFormat - FormatPos - 1;
                }
                else
                {
                  iFormat = 0;
                }
                if (iFormat > 64)
                {
                  iFormat = 0;
                }
                iFormat = iFormat << 2;
                if (intBits[0])
                {
                  intByte = 1;
                }
                else
                {
                  if (intBits[1])
                  {
                    intByte = (byte)(2 + iFormat);
                  }
                  else
                  {
                    intByte = (byte)(iFormat);
                  }
                }
                // Fallback writes mirror the flag: 1 for null with value 0, 2 for incremental, 0
                // otherwise; the decimal count is not stored in this path.
                if (Direct.Channel.MacroVariables.SetMacroGlobalVar(iVarIndex, this.ChannelIndex, value, intByte) != 1)
                {
                  if (iVarIndex > 499)
                  {
                    if (intBits[0])
                    {
                      TortaTro.Variable500.Value[iVarIndex, this.ChannelIndex] = 0;
                      TortaTro.Variable500.Null[iVarIndex, this.ChannelIndex] = 1;
                    }
                    else
                    {
                      if (intBits[1])
                      {
                        TortaTro.Variable500.Null[iVarIndex, this.ChannelIndex] = 2;
                      }
                      else
                      {
                        TortaTro.Variable500.Null[iVarIndex, this.ChannelIndex] = 0;
                      }
                      TortaTro.Variable500.Value[iVarIndex, this.ChannelIndex] = value;
                    }
                  }
                  else
                  {
                    if (intBits[0])
                    {
                      TortaTro.Variable100.Value[iVarIndex, this.ChannelIndex] = 0;
                      TortaTro.Variable100.Null[iVarIndex, this.ChannelIndex] = 1;
                    }
                    else
                    {
                      if (intBits[1])
                      {
                        TortaTro.Variable100.Null[iVarIndex, this.ChannelIndex] = 2;
                      }
                      else
                      {
                        TortaTro.Variable100.Null[iVarIndex, this.ChannelIndex] = 0;
                      }
                      TortaTro.Variable100.Value[iVarIndex, this.ChannelIndex] = value;
                    }
                  }
                }
              }
              else
              {
                // Comments go straight into the comment arrays by range; there is no
                // Direct.Channel call for them.
                if (iVarIndex > 499)
                {
                  TortaTro.Variable500.Comment[iVarIndex, this.ChannelIndex] = strTmp;
                }
                else
                {
                  TortaTro.Variable100.Comment[iVarIndex, this.ChannelIndex] = strTmp;
                }
              }
            }
          }
        }
        reader.Close();
        string txtMem = "#Macro " + this.mivarallFimp.Text + " <- \'" + filename + "\'";
        CMessages.SetMsgFromCSharp(0, 9, 120, buIndNr, (1 + this.ChannelIndex), 0, 0, txtMem);
        if (buIndNr == 11)
        {
          VELRETORMessageBox.Show(this, CommonText.TextNotFound + "\r\n" + FVarCommon_Language.TitelVarAll);
        }
      }
      catch (Exception ex)
      {
        // Errors close the reader, append any inner exception message, log and show the text;
        // values already written stay written.
        string txtMem = Config.GetMemoryException(ex);
        if (reader != null)
        {
          reader.Close();
        }
        if (ex.InnerException != null)
        {
          txtMem = txtMem + " - " + ex.InnerException.Message;
        }
        CMessages.SetMsgFromCSharp(0, 9, 902, this.ind100Logs, 0, 0, 0, "Var: " + txtMem);
        VELRETORMessageBox.Show(this, txtMem);
      }
    }
    /// <summary>
    /// A check means no formatting, so the shared flag is the inverse of the check state.
    /// </summary>
    private void miNoFormat_Command()
    {
      FVarCommon.EnableNrFormat = !this.miNoFormat.Checked;
    }
    /// <summary>
    /// RT precision on makes refresh and export take the decimal count from each variable's flag
    /// bits instead of the channel parameter.
    /// </summary>
    private void miRTFormat_Command()
    {
      TortaTro.EnabledRTPrecision = this.miRTFormat.Checked;
    }
    /// <summary>
    /// Stores the Enter-to-next choice in the shared setting and applies it to the grid; exceptions
    /// are swallowed.
    /// </summary>
    private void miEnterToNext_Command()
    {
      try
      {
        FVarCommon.EnableNextCell = this.miEnterToNext.Checked;
        this.dataView.EnterToNext = this.miEnterToNext.Checked;
      }
      catch
      {
      }
    }
    /// <summary>
    /// Toggles edit mode from the check state. Entering shows each row's name in column 0 and
    /// enables insert, delete and move while disabling upload. Leaving restores the value column
    /// list and, when rows changed, either parses them back into listVarAll and saves the ini file
    /// (bApply) or just rebuilds the grid. All exceptions are swallowed.
    /// </summary>
    private void mivarallEdit_Command()
    {
      try
      {
        this.bEnEdit = this.mivarallEdit.Checked;
        this.mivaralldel.Enabled = this.bEnEdit;
        this.mivaralldown.Enabled = this.bEnEdit;
        this.mivarallup.Enabled = this.bEnEdit;
        this.mivarallins.Enabled = this.bEnEdit;
        this.mivarallUpload.Enabled = !this.bEnEdit;
        if (this.bEnEdit)
        {
          // bChange is reset so only changes made during this edit session lead to a rebuild or
          // save.
          this.bChange = false;
          this.bApply = true;
          for (int i = 0; i < this.listVarAll.Count; i++)
          {
            if (this.listVarAll[i].IndexLoc > -1)
            {
              this.dataView.Items[i].SubItems[0].Text = this.listVarAll[i].Name + "[" + (this.listVarAll[i].IndexLoc + 1) + "]";
            }
            else
            {
              this.dataView.Items[i].SubItems[0].Text = this.listVarAll[i].Name;
            }
          }
          // The value column gets a different choice list while editing names; leaving edit mode
          // restores the list built by SetVariableToTable.
          if (this.dataView.Columns[0].ComboList != null)
          {
            this.dataView.Columns[0].ComboList.Clear();
          }
          else
          {
            this.dataView.Columns[0].ComboList = new DataListView.DataComboList();
          }
          this.dataView.Columns[0].ComboList.Add("True");
          this.mivarallEdit.Text = FVarCommon_Language.ModifySave;
          this.mivarallcancel.Text = CommonText.TextMenuCancel;
          AddMenu(true);
        }
        else
        {
          this.mivarallEdit.Text = FVarCommon_Language.Modify;
          this.mivarallcancel.Text = "";
          AddMenu(false);
          if (this.dataView.Columns[0].ComboList != null)
          {
            this.dataView.Columns[0].ComboList.Clear();
          }
          this.dataView.Columns[0].ComboList.Add("False");
          this.dataView.Columns[0].ComboList.Add("True");
          this.dataView.Columns[0].ComboList.Add("True");
          this.dataView.Columns[0].ComboList.Add("True");
          this.dataView.Columns[0].ComboList.Add("True");
          if (this.bChange)
          {
            if (this.bApply)
            {
              // Each row's column 0 text is parsed with the same rules as the ini reader, for
              // example '#_X[2]' becomes IndexVar -2, IndexLoc 1, Name '#_X'. An empty name throws
              // at strName[0]; the surrounding catch keeps that row with IndexVar 0, which no
              // refresh branch shows.
              this.listVarAll.Clear();
              for (int i = 0; i < this.dataView.Items.Count; i++)
              {
                VarAllstruct entry = new VarAllstruct();
                entry.Name = this.dataView.Items[i].SubItems[0].Text;
                entry.IndexLoc = -1;
                try
                {
                  String strName = this.dataView.Items[i].SubItems[0].Text;
                  if (strName[0] == '#')
                  {
                    try
                    {
                      String strIndex = strName;
                      String strSubIndex = "";
                      int iAdr = -1;
                      try
                      {
                        int iSub = strIndex.IndexOf("[");
                        if (iSub > -1)
                        {
                          strSubIndex = strIndex.Substring(iSub + 1);
                          strIndex = strIndex.Substring(0, iSub);
                          iSub = strSubIndex.IndexOf("]");
                          if (iSub > -1)
                          {
                            strSubIndex = strSubIndex.Substring(0, iSub);
                          }
                        }
                        if (strSubIndex.Length > 0)
                        {
                          iAdr = System.Convert.ToInt32(strSubIndex) - 1;
                        }
                        else
                        {
                          iAdr = -1;
                        }
                      }
                      catch
                      {
                        iAdr = -1;
                      }
                      if (strIndex[1] == '_')
                      {
                        entry.IndexVar = -2;
                      }
                      else
                      {
                        entry.IndexVar = System.Convert.ToInt32(strIndex.Substring(1));
                      }
                      if (iAdr != -1)
                      {
                        entry.IndexLoc = iAdr;
                        entry.Name = strIndex;
                      }
                    }
                    catch
                    {
                      entry.IndexVar = -10;
                    }
                  }
                  else
                  {
                    entry.IndexVar = -1;
                  }
                }
                catch
                {
                }
                this.listVarAll.Add(entry);
              }
              // The grid is rebuilt from the new list before the list is written to the ini file,
              // so grid, list and file stay in the same order.
              SetVariableToTable();
              SetVariableNameToFile();
            }
            else
            {
              SetVariableToTable();
            }
          }
        }
      }
      catch
      {
      }
    }
    /// <summary>
    /// Empty hook called when entering and leaving edit mode.
    /// </summary>
    private void AddMenu(bool add)
    {
    }

    /// <summary>
    /// Font size commands use 1.25, 1 and 0.6 times DefaultFontSize, which after load gives 15, 12
    /// and 7.2 points.
    /// </summary>
    private void misubsblsetblt_Command()
    {
      this.Font = new Font(this.Font.Name, (float)(this.DefaultFontSize * 1.25), this.Font.Style);
    }
    private void misubsblsetmlt_Command()
    {
      this.Font = new Font(this.Font.Name, (float)this.DefaultFontSize, this.Font.Style);
    }
    private void misubsblsetslt_Command()
    {
      this.Font = new Font(this.Font.Name, (float)(this.DefaultFontSize * 0.6), this.Font.Style);
    }
  }
}
