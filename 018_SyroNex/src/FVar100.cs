/*
 * Shows and edits the global macro variables #100 to #499 of one channel as a 400-row list, where
 * row i stands for variable i + 100. Every read first asks MacroVariables.GetMacroGlobalVar and
 * only falls back to the TortaTro.Variable100 arrays when that call does not return 1; every write
 * works the same way through SetMacroGlobalVar. A flag byte travels with each value: bit 0 marks
 * the variable as empty (#0), bit 1 marks it as incremental ("I"), and the bits from 2 upward hold
 * its decimal count. User edits, clears, and imports record old and new states in the parent's
 * undo list and log a message. Column widths are kept per channel in a shared static string array.
 */
using CalraDor;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace SyroNex
{
	public class FVar100 : FVarCommon
	{
		/// <summary>
		/// Per-channel column width strings shared by every FVar100 window, written as
		/// "valueWidth;commentWidth;". A null entry leaves the window's widths alone. An empty
		/// entry means the default widths are used.
		/// </summary>
		public static string[] ColumnWidthArr = new string[TelmeDor.Config.NumberOfChannels];

		/// <summary>
		/// Value column width taken after OnLoad; ColumnsWidthsSet compares against it to tell
		/// whether the user resized the column.
		/// </summary>
		private int initWidth;

		/// <summary>
		/// Comment column width taken after OnLoad; this is the baseline for the last column in
		/// ColumnsWidthsSet.
		/// </summary>
		private int initWidthCom;

		/// <summary>
		/// Default value column width; the comment column defaults to this plus 100, which is 220.
		/// </summary>
		private int defWidth = 120;

		/// <summary>
		/// Scratch buffers for FVar100_TimerTick, reused for each visible row: the fetched value,
		/// its flag bits, the chosen precision, the GetMacroGlobalVar return code, and the raw flag
		/// byte.
		/// </summary>
		private double value100;

		private TelmeDor.CMath.IntBits NullIncr100;

		private int iFormat;

		private int ret100;

		/// <summary>
		/// -1 means no stored width, so SetControlProperties uses the default and may stretch the
		/// column to fill the list.
		/// </summary>
		private int widthVal = -1;

		/// <summary>
		/// -1 means no stored width, as for widthVal.
		/// </summary>
		private int widthCom = -1;

		private string strFormat = "";

		private byte bNull100;

		private IContainer components;

		public FVar100(CVariable initParent, int initIndex, int initChIndex, TelmeDor.FormClassEnum initFormclass, string initComment)
			: base(initParent, initIndex, initChIndex, initFormclass, initComment)
		{
			// The temporary form class is replaced by initFormclass once InitializeComponent has
			// run.
			base.FormClass = TelmeDor.FormClassEnum.NCTFormClass16;
			InitializeComponent();
			base.Index = initIndex;
			base.FormClass = initFormclass;
			base.ChannelIndex = initChIndex;
			base.Comment = initComment;
			parent = initParent;
			miviewvarcclear.Enabled = true;
			miviewvarsave.Enabled = false;
			TimerTick += FVar100_TimerTick;
			dataListViewVar.ValidatingData += dataListViewVar_ValidatingData;
			// Subscribes to a static parameter event; OnClosed removes this handler so the closed
			// form is no longer called or kept alive by it.
			AlnoTo.Parameters.Params.EventParModified += NCTEventClass_EventParModified;
			base.HelpId = "532";
			base.Caption = FVarCommon_Language.Titel100;
		}

		/// <summary>
		/// Runs when any parameter changes and copies parent.ParCommon100 into the row header
		/// setting again, so the list follows the current value.
		/// </summary>
		private void NCTEventClass_EventParModified(int listindex, int valueindex)
		{
			if (parent != null)
			{
				dataListViewVar.RowHeadersCommon = parent.ParCommon100;
			}
		}

		/// <summary>
		/// Checks every cell edit before it is accepted; setting e.Cancel rejects the input. Column
		/// 1 holds comments and any other column holds values. Row indices are shifted by 100 to
		/// get the variable number.
		/// </summary>
		private void dataListViewVar_ValidatingData(object sender, string strValSet, int id, int row, int col, CancelEventArgs e)
		{
			if (!GalveNia.CUser.GetPermissions(this, 2))
			{
				e.Cancel = true;
			}
			else if (AlnoTo.Common.State.NCAccessProtect[6])
			{
				TelmeDor.VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc06_MAC);
				e.Cancel = true;
			}
			else
			{
				if (col == 1)
				{
					// A Type 3 undo entry records the comment change, and it is only queued if the
					// text really changed. A log message is written even when the text is the
					// same.
					CVariable.VarUndoVal item = default(CVariable.VarUndoVal);
					item.OldCommentValue = TortaTro.TortaTro.Variable100.Comment[row + 100, base.ChannelIndex];
					TortaTro.TortaTro.Variable100.Comment[row + 100, base.ChannelIndex] = strValSet;
					item.NewCommentValue = TortaTro.TortaTro.Variable100.Comment[row + 100, base.ChannelIndex];
					item.ChannelIndex = base.ChannelIndex;
					item.Comment = DateTime.Now.ToString("HH:mm:ss") + " #100 " + FVarCommon_Language.Comment_Edit;
					item.VariabelNumber = row + 100;
					item.Type = 3;
					if (item.OldCommentValue != item.NewCommentValue)
					{
						parent.VarToUndoList(item);
					}
					// Gives a log text such as "COMMENT[#105] =old -> new"; PadLeft only affects
					// numbers under three digits, which cannot occur here.
					string message = "COMMENT[#" + (row + 100).ToString().PadLeft(3, '0') + "] =";
					message = message + item.OldCommentValue + " -> " + item.NewCommentValue;
					MiriRel.CMessages.SetMsgFromCSharp(0, 9, 120, 0, 1 + base.ChannelIndex, 0, 0.0, message);
				}
				else
				{
					bool increment = false;
					string s = strValSet;
					// A leading "#" means the input names another variable; GetVariablesValue from
					// the base class replaces the input with that variable's value before it is
					// parsed.
					if (s.Length > 0 && s[0].ToString() == "#")
					{
						s = s.Remove(0, 1);
						s = GetVariablesValue(s);
					}
					// A leading "I" or "i" asks for an incremental entry, and it is removed before
					// parsing.
					if (s.Length > 0 && s[0].ToString().ToUpper() == "I")
					{
						increment = true;
						s = s.Remove(0, 1);
					}
					// Both ',' and '.' become the current culture's decimal separator, so "1.5"
					// and "1,5" parse the same under any culture.
					s = s.Replace(',', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
					s = s.Replace('.', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
					try
					{
						CVariable.VarUndoVal item2 = default(CVariable.VarUndoVal);
						byte nullFlags = 0;
						TelmeDor.CMath.IntBits intBits;
						// The old value and flags are read with the same macro-then-array fallback
						// used everywhere, so the undo entry holds the state before this edit.
						if (AlnoTo.Direct.Channel.MacroVariables.GetMacroGlobalVar(row + 100, base.ChannelIndex, ref item2.OldVariableValue, ref nullFlags) == 1)
						{
							intBits.IntNumber = nullFlags;
						}
						else
						{
							item2.OldVariableValue = TortaTro.TortaTro.Variable100.Value[row + 100, base.ChannelIndex];
							intBits.IntNumber = TortaTro.TortaTro.Variable100.Null[row + 100, base.ChannelIndex];
						}
						item2.OldVariableNull = intBits[0];
						item2.OldVariableIncr = intBits[1];
						// Empty input makes the variable #0 (flag 1). The array fallback only sets
						// the null flag and leaves the stored value as it was.
						if (s == "")
						{
							if (AlnoTo.Direct.Channel.MacroVariables.SetMacroGlobalVar(row + 100, base.ChannelIndex, 0.0, 1) != 1)
							{
								TortaTro.TortaTro.Variable100.Null[row + 100, base.ChannelIndex] = 1;
							}
						}
						else
						{
							double baseValue = 0.0;
							double enteredValue = 0.0;
							enteredValue = Convert.ToDouble(s);
							// The decimal count is taken from the parsed number and not from what
							// was typed: "2.50" turns into "2.5", which gives one decimal. A whole
							// number such as 3 turns into "3.", where the separator is the last
							// character, which gives zero decimals.
							string normalized = enteredValue.ToString("F99").TrimEnd("0".ToCharArray());
							normalized = normalized.Replace(",", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
							normalized = normalized.Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
							if (normalized != s)
							{
								s = normalized;
							}
							int decimals = s.Length;
							int separatorPos = s.IndexOf(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
							decimals = ((separatorPos > -1) ? (decimals - separatorPos - 1) : 0);
							// Counts above 64 fall back to 0, so the shifted count stays within
							// the range the flag byte is meant to hold.
							if (decimals > 64)
							{
								decimals = 0;
							}
							// An incremental entry on a variable that is not empty adds to the old
							// value. The result keeps the old increment flag, and the decimal
							// count becomes the larger of the entered and the old one. Example:
							// the old value is 1.5 with flags 14 (incremental, 3 decimals) and the
							// input is "I0.25". The stored value is 1.75, with decimals max(2,3)=3
							// and flags 3<<2 + 2 = 14.
							if (increment && !item2.OldVariableNull)
							{
								baseValue = item2.OldVariableValue;
								increment = item2.OldVariableIncr;
								if (intBits.IntNumber >> 2 > decimals)
								{
									decimals = intBits.IntNumber >> 2;
								}
							}
							// The decimal count is moved above the two flag bits; bit 1 is added
							// only when the entry is still incremental.
							decimals <<= 2;
							if (increment)
							{
								nullFlags = (byte)(2 + decimals);
							}
							else
							{
								nullFlags = (byte)decimals;
							}
							if (AlnoTo.Direct.Channel.MacroVariables.SetMacroGlobalVar(row + 100, base.ChannelIndex, enteredValue + baseValue, nullFlags) != 1)
							{
								TortaTro.TortaTro.Variable100.Value[row + 100, base.ChannelIndex] = enteredValue + baseValue;
								TortaTro.TortaTro.Variable100.Null[row + 100, base.ChannelIndex] = nullFlags;
							}
						}
						// The state is read back after the write, so the undo entry and log show
						// what the storage really holds.
						if (AlnoTo.Direct.Channel.MacroVariables.GetMacroGlobalVar(row + 100, base.ChannelIndex, ref item2.NewVariableValue, ref nullFlags) == 1)
						{
							intBits.IntNumber = nullFlags;
						}
						else
						{
							item2.NewVariableValue = TortaTro.TortaTro.Variable100.Value[row + 100, base.ChannelIndex];
							intBits.IntNumber = TortaTro.TortaTro.Variable100.Null[row + 100, base.ChannelIndex];
						}
						item2.NewVariableNull = intBits[0];
						item2.NewVariableIncr = intBits[1];
						item2.ChannelIndex = base.ChannelIndex;
						item2.Comment = DateTime.Now.ToString("HH:mm:ss") + " #100 " + FVarCommon_Language.Edit;
						item2.VariabelNumber = row + 100;
						item2.Type = 2;
						// A Type 2 undo entry is queued only when the value, the increment flag,
						// or the null flag changed.
						if (item2.OldVariableValue != item2.NewVariableValue || item2.OldVariableIncr != item2.NewVariableIncr || item2.OldVariableNull != item2.NewVariableNull)
						{
							parent.VarToUndoList(item2);
						}
						// Gives a log line such as "#105 =1.5 -> I1.75 (I0.25)". Empty variables
						// show as #0, and the original input is added in parentheses.
						string logText = "#" + (row + 100).ToString().PadLeft(3, '0') + " =";
						logText += (item2.OldVariableNull ? "#0" : (((item2.OldVariableIncr ? "I" : "") + item2.OldVariableValue.ToString().Replace(",", ".")) ?? ""));
						logText += " -> ";
						logText += ((!item2.NewVariableNull) ? (((item2.NewVariableIncr ? "I" : "") + item2.NewVariableValue.ToString().Replace(",", ".")) ?? "") : "#0");
						logText = logText + " (" + strValSet + ")";
						MiriRel.CMessages.SetMsgFromCSharp(0, 9, 120, 0, 1 + base.ChannelIndex, 0, 0.0, logText);
					}
					catch (Exception ex)
					{
						string details = TelmeDor.Config.GetMemoryException(ex);
						MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 10, 0, 0, 0.0, "Var: " + details);
						try
						{
							TelmeDor.VELRETORMessageBox.Show(this, FVarCommon_Language.Invalid_Value + "\r\n" + details);
						}
						catch
						{
						}
					}
				}
			}
		}

		/// <summary>
		/// Refreshes only the rows that can be seen, from VisibleItemsMin to VisibleItemsMax
		/// inclusive, so each tick does at most a screenful of variable reads. It does nothing
		/// while the form is not open.
		/// </summary>
		private void FVar100_TimerTick(object sender, EventArgs e)
		{
			if (!base.Opened)
			{
				return;
			}
			for (int i = dataListViewVar.VisibleItemsMin; i < dataListViewVar.Items.Count; i++)
			{
				if (i > dataListViewVar.VisibleItemsMax)
				{
					break;
				}
				ret100 = AlnoTo.Direct.Channel.MacroVariables.GetMacroGlobalVar(i + 100, base.ChannelIndex, ref value100, ref bNull100);
				if (ret100 == 1)
				{
					NullIncr100.IntNumber = bNull100;
				}
				else
				{
					NullIncr100.IntNumber = TortaTro.TortaTro.Variable100.Null[i + 100, base.ChannelIndex];
				}
				// Empty variables are shown as a blank cell.
				if (NullIncr100[0])
				{
					dataListViewVar.Items[i].SubItems[0].Text = "";
				}
				else
				{
					if (ret100 != 1)
					{
						value100 = TortaTro.TortaTro.Variable100.Value[i + 100, base.ChannelIndex];
					}
					if (EnableNrFormat)
					{
						// When real-time precision is enabled, the decimal count stored in the
						// variable's own flags is used. Otherwise the channel's precision
						// parameter is used.
						iFormat = ((!TortaTro.TortaTro.EnabledRTPrecision) ? TortaTro.TortaTro.ParamPrecision[base.ChannelIndex] : (NullIncr100.IntNumber >> 2));
						// 63 gives "F0" and 62 the general format, and 0 to 61 give that many
						// fixed decimals. Values outside 0 to 63 use FormatDigitDefault, or "F3"
						// if that is empty. Example: flags 12 give 12>>2 = 3, so "F3" and 1.5
						// shows as "1.500".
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
							strFormat = FormatDigitDefault;
							if (strFormat.Length == 0)
							{
								strFormat = "F3";
							}
						}
						// Zero or negative precision ends in the general format, so precision 0
						// shows as general format and not as "F0".
						if (iFormat <= 0)
						{
							strFormat = "";
						}
					}
					else
					{
						// Without number formatting, up to 339 optional decimals are shown, so the
						// value appears with no fixed rounding.
						strFormat = "0." + new string('#', 339);
					}
					if (NullIncr100[1])
					{
						// Decimal commas from the culture are turned into '.', so the display
						// matches the NC syntax that ImportNcFile reads.
						dataListViewVar.Items[i].SubItems[0].Text = ("I" + value100.ToString(strFormat)).Replace(",", ".");
					}
					else
					{
						dataListViewVar.Items[i].SubItems[0].Text = value100.ToString(strFormat).Replace(",", ".");
					}
				}
				dataListViewVar.Items[i].SubItems[1].Text = TortaTro.TortaTro.Variable100.Comment[i + 100, base.ChannelIndex];
			}
		}

		/// <summary>
		/// Asks for a new window only in multi-channel mode. The argument -2 - ChannelIndex passes
		/// this channel to the listener in negative form.
		/// </summary>
		public override void miviewvarnew_Command()
		{
			if (base.MultiChannel)
			{
				EventNewWindowFire(-2 - base.ChannelIndex);
			}
		}

		/// <summary>
		/// Rebuilds the list from nothing: two columns (value and comment) and 400 rows labelled
		/// #100 to #499. Stored widths from ColumnsWidthsGet are used, or the defaults otherwise.
		/// </summary>
		public override void SetControlProperties()
		{
			dataListViewVar.Columns.Clear();
			dataListViewVar.Items.Clear();
			dataListViewVar.Columns.Add(new TelmeDor.DataListView.DataColumnItem());
			dataListViewVar.Columns[0].Text = FVarCommon_Language.Value;
			dataListViewVar.Columns[0].CellType = TelmeDor.CellType.TextBox;
			dataListViewVar.Columns[0].TextAlign = TelmeDor.TextAlignH.Left;
			if (widthVal > 0)
			{
				dataListViewVar.Columns[0].Width = widthVal;
			}
			else
			{
				dataListViewVar.Columns[0].Width = defWidth;
			}
			dataListViewVar.Columns[0].ComboList = new TelmeDor.DataListView.DataComboList();
			dataListViewVar.Columns[0].ComboList.Add("False");
			dataListViewVar.Columns[0].ComboList.Add("True");
			dataListViewVar.Columns[0].ComboList.Add("True");
			dataListViewVar.Columns[0].ComboList.Add("True");
			dataListViewVar.Columns[0].ComboList.Add("True");
			dataListViewVar.Columns.Add(new TelmeDor.DataListView.DataColumnItem());
			dataListViewVar.Columns[1].Text = FVarCommon_Language.Comment;
			dataListViewVar.Columns[1].CellType = TelmeDor.CellType.TextBox;
			dataListViewVar.Columns[1].TextAlign = TelmeDor.TextAlignH.Left;
			if (widthCom > 0)
			{
				dataListViewVar.Columns[1].Width = widthCom;
			}
			else
			{
				dataListViewVar.Columns[1].Width = defWidth + 100;
			}
			dataListViewVar.Columns[1].ComboList = new TelmeDor.DataListView.DataComboList();
			dataListViewVar.Columns[1].ComboList.Add("True");
			dataListViewVar.RowHeadersText = FVarCommon_Language.Variables;
			dataListViewVar.RowHeadersTextMax = "#1111111";
			// When no value width is stored and the list is wider than all columns together, the
			// value column takes the free space. Example: Width 600, row headers 80, columns 120
			// and 220, scroll 20, which sums to 440. The value column becomes 600-(80+220+20)=280,
			// and the comment check below then finds no space left.
			if (widthVal < 0 && dataListViewVar.Width > dataListViewVar.RowHeadersFixWidth + dataListViewVar.Columns[0].Width + dataListViewVar.Columns[1].Width + scrollwidth)
			{
				int valueWidth = dataListViewVar.Width - (dataListViewVar.RowHeadersFixWidth + dataListViewVar.Columns[1].Width + scrollwidth);
				if (valueWidth > 5)
				{
					dataListViewVar.Columns[0].Width = valueWidth;
				}
			}
			// The comment column only grows when there is still space after the value column's
			// adjustment, and only when it has no stored width.
			if (widthCom < 0 && dataListViewVar.Width > dataListViewVar.RowHeadersFixWidth + dataListViewVar.Columns[0].Width + dataListViewVar.Columns[1].Width + scrollwidth)
			{
				int commentWidth = dataListViewVar.Width - (dataListViewVar.RowHeadersFixWidth + dataListViewVar.Columns[0].Width + scrollwidth);
				if (commentWidth > 5)
				{
					dataListViewVar.Columns[1].Width = commentWidth;
				}
			}
			// Each row gets two sub-items, value and comment, which FVar100_TimerTick fills in
			// later.
			for (int i = 0; i < 400; i++)
			{
				dataListViewVar.Items.Add(new TelmeDor.DataListViewItem());
				dataListViewVar.Items[i].Text = "#" + (i + 100);
				dataListViewVar.Items[i].SubItems.Add("");
				dataListViewVar.Items[i].SubItems.Add("");
			}
			dataListViewVar.RowHeadersCommon = parent.ParCommon100;
			dataListViewVar.InvalidateColumn();
			base.SetControlProperties();
		}

		/// <summary>
		/// Parses this channel's stored width string into widthVal and widthCom. Missing or
		/// non-positive parts become -1. Example: "150;-1;" gives widthVal 150 and widthCom -1.
		/// Parse errors are ignored, and the base method still runs.
		/// </summary>
		protected override void ColumnsWidthsGet()
		{
			try
			{
				if (ColumnWidthArr == null || ColumnWidthArr[base.ChannelIndex] == null)
				{
					return;
				}
				if (ColumnWidthArr[base.ChannelIndex].Length == 0)
				{
					widthVal = -1;
					widthCom = -1;
					return;
				}
				string[] parts = ColumnWidthArr[base.ChannelIndex].Split(';');
				int[] widths = new int[parts.Length];
				for (int i = 0; i < parts.Length; i++)
				{
					if (parts[i].Length > 0)
					{
						widths[i] = Convert.ToInt32(parts[i]);
					}
				}
				if (widths.Length != 0 && widths[0] > 0)
				{
					widthVal = widths[0];
				}
				else
				{
					widthVal = -1;
				}
				if (widths.Length > 1 && widths[1] > 0)
				{
					widthCom = widths[1];
				}
				else
				{
					widthCom = -1;
				}
			}
			catch
			{
			}
			base.ColumnsWidthsGet();
		}

		/// <summary>
		/// Builds a "w;w;" string from the current column widths and stores it, marking the
		/// variables for saving, only when it differs from the stored entry.
		/// </summary>
		protected override void ColumnsWidthsSet()
		{
			try
			{
				if (ColumnWidthArr == null || dataListViewVar.Columns.Count == 0)
				{
					return;
				}
				bool modified = false;
				string widths = "";
				int width = -1;
				for (int i = 0; i < dataListViewVar.Columns.Count; i++)
				{
					width = dataListViewVar.Columns[i].Width;
					if (i != dataListViewVar.Columns.Count - 1)
					{
						if (dataListViewVar.Columns[i].Width != initWidth)
						{
							modified = true;
						}
					}
					else if (FVar500.WidthComFill)
					{
						width = -1;
					}
					else if (dataListViewVar.Columns[i].Width != initWidthCom)
					{
						modified = true;
					}
					widths = widths + width + ";";
				}
				// If nothing was resized and both columns are still at their defaults, an empty
				// string is saved so the defaults are used next time.
				if (!modified && widthVal < 0 && dataListViewVar.Columns.Count > 1 && dataListViewVar.Columns[1].Width == defWidth + 100)
				{
					widths = "";
				}
				if (ColumnWidthArr[base.ChannelIndex] == null || ColumnWidthArr[base.ChannelIndex].Length != widths.Length || ColumnWidthArr[base.ChannelIndex] != widths)
				{
					ColumnWidthArr[base.ChannelIndex] = widths;
					CVariable.NeedSaving100 = true;
				}
			}
			catch
			{
			}
			base.ColumnsWidthsSet();
		}

		protected override void SetLanguageModified()
		{
			base.SetLanguageModified();
			if (GetAfterLoad())
			{
				base.Caption = FVarCommon_Language.Titel100;
			}
		}

		protected override void OnClosed(EventArgs e)
		{
			AlnoTo.Parameters.Params.EventParModified -= NCTEventClass_EventParModified;
			base.OnClosed(e);
		}

		/// <summary>
		/// Fills the visible rows once before the first timer tick. The column widths are taken
		/// after base.OnLoad as the baselines for later resize checks.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.Caption = FVarCommon_Language.Titel100;
			if (AlnoTo.Parameters.Params.NumbOfUsedChannels < 2)
			{
				miviewvarnew.Enabled = false;
			}
			FVar100_TimerTick(this, new EventArgs());
			base.OnLoad(e);
			if (dataListViewVar != null && dataListViewVar.Columns.Count > 1)
			{
				initWidth = dataListViewVar.Columns[0].Width;
				initWidthCom = dataListViewVar.Columns[1].Width;
			}
		}

		/// <summary>
		/// Sets all 400 variables at once: Null=true writes 0 (flags 0) and Null=false writes #0
		/// (flags 1). With allways=false the user is asked first. When Null is false, Yes keeps the
		/// comments, No also clears them, and Cancel does nothing. With allways=true the comments
		/// are always cleared.
		/// </summary>
		public override void ClearAndNull(bool Null, bool allways)
		{
			try
			{
				string message = "#100...#499 = ";
				string commentQuestion = "";
				string suffix = "";
				if (Null)
				{
					message += "0";
					suffix = " ?";
				}
				else
				{
					message += "#0";
					commentQuestion = " ?\r\n" + TelmeDor.CommonText.TextMenuAll + ": " + FVarCommon_Language.Comment_Clear;
				}
				bool clearComments = false;
				if (!allways)
				{
					if (Null)
					{
						if (TelmeDor.VELRETORMessageBox.Show(this, message + commentQuestion + suffix, FVarCommon_Language.Sure, TelmeDor.VELRETORMessageBoxButtons.YesNo, TelmeDor.VELRETORMessageBoxIcon.Exclamation, TelmeDor.VELRETORMessageBoxDefaultButton.Button2) == TelmeDor.VELRETORDialogResult.Yes)
						{
							allways = true;
						}
					}
					else
					{
						TelmeDor.VELRETORDialogResult result = TelmeDor.VELRETORMessageBox.Show(this, message + commentQuestion + suffix, FVarCommon_Language.Sure, TelmeDor.VELRETORMessageBoxButtons.YesNoCancel, TelmeDor.VELRETORMessageBoxIcon.Exclamation, TelmeDor.VELRETORMessageBoxDefaultButton.Button2);
						if (result == TelmeDor.VELRETORDialogResult.Yes || result == TelmeDor.VELRETORDialogResult.No)
						{
							allways = true;
							if (result == TelmeDor.VELRETORDialogResult.No)
							{
								clearComments = true;
							}
						}
					}
				}
				else
				{
					clearComments = true;
				}
				if (allways)
				{
					bool aborted = false;
					int count = 400;
					int lastNumber = 100;
					// The log code is 10 for values only and 11 when comments are cleared too.
					int msgCode = 10;
					if (clearComments)
					{
						msgCode++;
					}
					if (Null)
					{
						TelmeDor.NCTProgressBarBox.Show(this.RectangleToScreen(this.ClientRectangle), FVarCommon_Language.Variables_Null);
					}
					else
					{
						TelmeDor.NCTProgressBarBox.Show(this.RectangleToScreen(this.ClientRectangle), FVarCommon_Language.Variables_Clear);
					}
					TelmeDor.CMath.IntBits intBits = default(TelmeDor.CMath.IntBits);
					byte nullFlags = 0;
					for (int i = 0; i < count; i++)
					{
						lastNumber = i + 100;
						CVariable.VarUndoVal item = default(CVariable.VarUndoVal);
						if (AlnoTo.Direct.Channel.MacroVariables.GetMacroGlobalVar(i + 100, base.ChannelIndex, ref item.OldVariableValue, ref nullFlags) == 1)
						{
							intBits.IntNumber = nullFlags;
						}
						else
						{
							item.OldVariableValue = TortaTro.TortaTro.Variable100.Value[i + 100, base.ChannelIndex];
							intBits.IntNumber = TortaTro.TortaTro.Variable100.Null[i + 100, base.ChannelIndex];
						}
						item.OldVariableNull = intBits[0];
						item.OldVariableIncr = intBits[1];
						// Note the inversion: the Null argument writes a zero value, while a clear
						// writes the null flag.
						nullFlags = ((!Null) ? ((byte)1) : ((byte)0));
						if (AlnoTo.Direct.Channel.MacroVariables.SetMacroGlobalVar(i + 100, base.ChannelIndex, 0.0, nullFlags) != 1)
						{
							TortaTro.TortaTro.Variable100.Value[i + 100, base.ChannelIndex] = 0.0;
							if (Null)
							{
								TortaTro.TortaTro.Variable100.Null[i + 100, base.ChannelIndex] = 0;
							}
							else
							{
								TortaTro.TortaTro.Variable100.Null[i + 100, base.ChannelIndex] = 1;
							}
						}
						if (AlnoTo.Direct.Channel.MacroVariables.GetMacroGlobalVar(i + 100, base.ChannelIndex, ref item.NewVariableValue, ref nullFlags) == 1)
						{
							intBits.IntNumber = nullFlags;
						}
						else
						{
							item.NewVariableValue = TortaTro.TortaTro.Variable100.Value[i + 100, base.ChannelIndex];
							intBits.IntNumber = TortaTro.TortaTro.Variable100.Null[i + 100, base.ChannelIndex];
						}
						item.NewVariableNull = intBits[0];
						item.NewVariableIncr = intBits[1];
						item.ChannelIndex = base.ChannelIndex;
						if (Null)
						{
							item.Comment = DateTime.Now.ToString("HH:mm:ss") + " #100 " + FVarCommon_Language.Null;
						}
						else
						{
							item.Comment = DateTime.Now.ToString("HH:mm:ss") + " #100 " + FVarCommon_Language.Clear;
						}
						item.VariabelNumber = i + 100;
						item.Type = 2;
						if (item.OldVariableValue != item.NewVariableValue || item.OldVariableIncr != item.NewVariableIncr || item.OldVariableNull != item.NewVariableNull)
						{
							parent.VarToUndoList(item);
						}
						if (clearComments)
						{
							item = default(CVariable.VarUndoVal);
							item.OldCommentValue = TortaTro.TortaTro.Variable100.Comment[i + 100, base.ChannelIndex];
							TortaTro.TortaTro.Variable100.Comment[i + 100, base.ChannelIndex] = "";
							item.NewCommentValue = TortaTro.TortaTro.Variable100.Comment[i + 100, base.ChannelIndex];
							item.Comment = DateTime.Now.ToString("HH:mm:ss") + " #100 " + FVarCommon_Language.Comment_Clear;
							item.Type = 3;
							item.VariabelNumber = i + 100;
							if (item.OldCommentValue != item.NewCommentValue)
							{
								parent.VarToUndoList(item);
							}
						}
						// The progress is the percentage done, for example i=49 gives 100*50/400 =
						// 12. A true return means the user aborted, so later variables stay
						// unchanged and the message shows where it stopped.
						if (TelmeDor.NCTProgressBarBox.SetValue(100 * (i + 1) / count))
						{
							aborted = true;
							message = message + " " + TelmeDor.CommonText.TextAborted + " (#" + (100 + i) + ")";
							break;
						}
					}
					MiriRel.CMessages.SetMsgFromCSharp(0, 9, 120, msgCode, 1 + base.ChannelIndex, 0, 0.0, message);
					if (aborted)
					{
						TelmeDor.VELRETORMessageBox.Show(this, TelmeDor.CommonText.TextAborted + " #" + lastNumber);
					}
				}
			}
			catch (Exception ex)
			{
				string details = TelmeDor.Config.GetMemoryException(ex);
				details = details + " - " + ex.StackTrace;
				MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 10, 0, 0, 0.0, "Var: " + details);
				try
				{
					TelmeDor.VELRETORMessageBox.Show(null, details);
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Clears the variable on the current row to #0 after a question: Yes clears only the
		/// value, No also clears its comment, and Cancel does nothing. The array fallback only sets
		/// the null flag and leaves the stored value.
		/// </summary>
		public override void miviewvarcclear_Command()
		{
			try
			{
				if (dataListViewVar.CurrentRowIndex >= 0)
				{
					int number = dataListViewVar.CurrentRowIndex + 100;
					string message = "#" + number + " = #0";
					TelmeDor.VELRETORDialogResult result = TelmeDor.VELRETORMessageBox.Show(this, message + " ?", FVarCommon_Language.Sure, TelmeDor.VELRETORMessageBoxButtons.YesNoCancel, TelmeDor.VELRETORMessageBoxIcon.Exclamation, TelmeDor.VELRETORMessageBoxDefaultButton.Button2);
					if (result == TelmeDor.VELRETORDialogResult.Yes || result == TelmeDor.VELRETORDialogResult.No)
					{
						CVariable.VarUndoVal item = default(CVariable.VarUndoVal);
						byte nullFlags = 0;
						TelmeDor.CMath.IntBits intBits;
						if (AlnoTo.Direct.Channel.MacroVariables.GetMacroGlobalVar(number, base.ChannelIndex, ref item.OldVariableValue, ref nullFlags) == 1)
						{
							intBits.IntNumber = nullFlags;
						}
						else
						{
							item.OldVariableValue = TortaTro.TortaTro.Variable100.Value[number, base.ChannelIndex];
							intBits.IntNumber = TortaTro.TortaTro.Variable100.Null[number, base.ChannelIndex];
						}
						item.OldVariableNull = intBits[0];
						item.OldVariableIncr = intBits[1];
						if (AlnoTo.Direct.Channel.MacroVariables.SetMacroGlobalVar(number, base.ChannelIndex, 0.0, 1) != 1)
						{
							TortaTro.TortaTro.Variable100.Null[number, base.ChannelIndex] = 1;
						}
						if (AlnoTo.Direct.Channel.MacroVariables.GetMacroGlobalVar(number, base.ChannelIndex, ref item.NewVariableValue, ref nullFlags) == 1)
						{
							intBits.IntNumber = nullFlags;
						}
						else
						{
							item.NewVariableValue = TortaTro.TortaTro.Variable100.Value[number, base.ChannelIndex];
							intBits.IntNumber = TortaTro.TortaTro.Variable100.Null[number, base.ChannelIndex];
						}
						item.NewVariableNull = intBits[0];
						item.NewVariableIncr = intBits[1];
						item.ChannelIndex = base.ChannelIndex;
						item.Comment = DateTime.Now.ToString("HH:mm:ss") + " #100 " + FVarCommon_Language.Clear;
						item.VariabelNumber = number;
						item.Type = 2;
						if (item.OldVariableValue != item.NewVariableValue || item.OldVariableIncr != item.NewVariableIncr || item.OldVariableNull != item.NewVariableNull)
						{
							parent.VarToUndoList(item);
						}
						if (result == TelmeDor.VELRETORDialogResult.No)
						{
							item = default(CVariable.VarUndoVal);
							item.OldCommentValue = TortaTro.TortaTro.Variable100.Comment[number, base.ChannelIndex];
							TortaTro.TortaTro.Variable100.Comment[number, base.ChannelIndex] = "";
							item.NewCommentValue = TortaTro.TortaTro.Variable100.Comment[number, base.ChannelIndex];
							item.Comment = DateTime.Now.ToString("HH:mm:ss") + " #100 " + FVarCommon_Language.Comment_Clear;
							item.Type = 3;
							item.VariabelNumber = number;
							if (item.OldCommentValue != item.NewCommentValue)
							{
								parent.VarToUndoList(item);
							}
						}
						MiriRel.CMessages.SetMsgFromCSharp(0, 9, 120, 0, 1 + base.ChannelIndex, 0, 0.0, message);
					}
				}
			}
			catch (Exception ex)
			{
				string details = TelmeDor.Config.GetMemoryException(ex);
				details = details + " - " + ex.StackTrace;
				MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 10, 0, 0, 0.0, "Var: " + details);
				try
				{
					TelmeDor.VELRETORMessageBox.Show(null, details);
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Writes the channel's variables as an NC text file. The default name looks like
		/// "Ch1_&lt;title&gt;_&lt;date&gt;.nct", with dots, slashes and spaces turned into
		/// underscores. An existing file is not overwritten while access protection bit 0 is set.
		/// </summary>
		public override void ExportAll(ref FileDialogSaveNew nctSaveFileDialog)
		{
			nctSaveFileDialog.Filter = TelmeDor.CommonText.TextFilesFilterVelretor;
			string defaultName = string.Empty;
			string date = DateTime.Now.ToString(TelmeDor.Language.GetDateFormat);
			if (date[date.Length - 1] == '.')
			{
				date = date.Remove(date.Length - 1, 1);
			}
			date = date.Replace('.', '_');
			date = date.Replace('/', '_');
			if (base.MultiChannel)
			{
				defaultName = "Ch" + (base.ChannelIndex + 1) + "_";
			}
			defaultName = defaultName + FVarCommon_Language.Titel100 + "_" + date;
			defaultName = defaultName.Replace('.', '_');
			defaultName = defaultName.Replace(' ', '_');
			nctSaveFileDialog.FileName = defaultName + ".nct";
			if (nctSaveFileDialog.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			TextWriter textWriter = null;
			try
			{
				string fileName = nctSaveFileDialog.FileName;
				bool exists = new FileInfo(fileName).Exists;
				if (exists && AlnoTo.Common.State.NCAccessProtect[0])
				{
					TelmeDor.VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc00_DIR);
					return;
				}
				textWriter = new StreamWriter(fileName, append: false, TelmeDor.Config.EncodingDefault, 512);
				// The header comments hold the channel and the Common100 setting, which
				// ImportNcFile reads back to check that they match. The WHILE loop sets #100 to
				// #499 to #0 first, so running the file rebuilds the exact set.
				textWriter.WriteLine("(Ch" + (base.ChannelIndex + 1) + " " + FVarCommon_Language.Titel100 + " " + date + ")");
				textWriter.WriteLine("(Common100 = " + parent.ParCommon100 + ")");
				textWriter.WriteLine("#1 = 0");
				textWriter.WriteLine("WHILE [#1 LE 399] DO1");
				textWriter.WriteLine(" #[100 + #1] = #0");
				textWriter.WriteLine(" #1 = #1 + 1");
				textWriter.WriteLine("END1");
				string line = "";
				double value = 0.0;
				int ret = 0;
				byte nullFlags = 0;
				TelmeDor.CMath.IntBits intBits = default(TelmeDor.CMath.IntBits);
				for (int i = 0; i < 400; i++)
				{
					ret = AlnoTo.Direct.Channel.MacroVariables.GetMacroGlobalVar(i + 100, base.ChannelIndex, ref value, ref nullFlags);
					if (ret == 1)
					{
						intBits.IntNumber = nullFlags;
					}
					else
					{
						intBits.IntNumber = TortaTro.TortaTro.Variable100.Null[i + 100, base.ChannelIndex];
					}
					// Only non-empty variables are written, as lines like "#105 = I1.25000",
					// always with five decimals and a '.' separator. Comments are written as
					// "(COMMENT[#105] =text)".
					if (!intBits[0])
					{
						line = "#" + (i + 100) + " = ";
						if (ret != 1)
						{
							value = TortaTro.TortaTro.Variable100.Value[i + 100, base.ChannelIndex];
						}
						if (intBits[1])
						{
							line += "I";
						}
						line += $"{value:F5}".Replace(",", ".");
						textWriter.WriteLine(line);
					}
					if (TortaTro.TortaTro.Variable100.Comment[i + 100, base.ChannelIndex] != "")
					{
						line = "(COMMENT[#" + (i + 100) + "] =";
						line = line + TortaTro.TortaTro.Variable100.Comment[i + 100, base.ChannelIndex] + ")";
						textWriter.WriteLine(line);
					}
				}
				textWriter.Close();
				// The file-modified event receives whether the file already existed.
				TelmeDor.VELRETOREventClass.EventFileModifiedFire(fileName, exists);
				string message = "#100 " + miviewvarexp.Text + " -> '" + fileName + "'";
				MiriRel.CMessages.SetMsgFromCSharp(0, 9, 120, 0, 1 + base.ChannelIndex, 0, 0.0, message);
			}
			catch (Exception ex)
			{
				// The writer is closed here as well, so a failed export does not keep the file
				// open.
				if (textWriter != null)
				{
					textWriter.Close();
				}
				string details = TelmeDor.Config.GetMemoryException(ex);
				MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 10, 0, 0, 0.0, "Var: " + details);
				try
				{
					TelmeDor.VELRETORMessageBox.Show(this, details);
				}
				catch
				{
				}
			}
		}

		public override void ImportAll(ref FileDialogOpenNew nctOpenFileDialog)
		{
			nctOpenFileDialog.Filter = TelmeDor.CommonText.TextFilesFilterVelretor;
			nctOpenFileDialog.FileName = "";
			if (nctOpenFileDialog.ShowDialog() == DialogResult.OK)
			{
				ImportNcFile(nctOpenFileDialog.FileName);
			}
			base.ImportAll(ref nctOpenFileDialog);
		}

		/// <summary>
		/// Reads an NC file written by ExportAll, or a similar one, and writes #100 to #499 of this
		/// window's channel. It stops at once under access protection bit 6, in demo mode, or when
		/// the user does not confirm.
		/// </summary>
		public override void ImportNcFile(string filename)
		{
			if (AlnoTo.Common.State.NCAccessProtect[6])
			{
				TelmeDor.VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc06_MAC);
				return;
			}
			if (GalveNia.CUser.CurrentPermis)
			{
				TelmeDor.VELRETORMessageBox.Show(this, TelmeDor.CommonText.TextDemoNoSave);
				return;
			}
			if (TelmeDor.VELRETORMessageBox.Show(this, TelmeDor.CommonText.TextImportThisFile + "\r\n" + filename, FVarCommon_Language.MenuTextVarimp, TelmeDor.VELRETORMessageBoxButtons.YesNo, TelmeDor.VELRETORMessageBoxIcon.Question, TelmeDor.VELRETORMessageBoxDefaultButton.Button2) != TelmeDor.VELRETORDialogResult.Yes)
			{
				return;
			}
			// msgCode starts at 11 and records what was imported: a value line clears the low
			// digit and a comment line removes the 10. So 10 means values only, 1 means comments
			// only, 0 means both, and 11 means nothing was found.
			int msgCode = 11;
			StreamReader streamReader = new StreamReader(filename, TelmeDor.Config.EncodingDefault, detectEncodingFromByteOrderMarks: true, 512);
			string line = "";
			string part = "";
			string name = "";
			string comment = "";
			int number = 0;
			int channel = base.ChannelIndex;
			int pos = 0;
			int parCommon = parent.ParCommon100;
			bool isComment = false;
			double value = 0.0;
			byte nullFlags = 0;
			TelmeDor.CMath.IntBits intBits = new TelmeDor.CMath.IntBits(0);
			while (!streamReader.EndOfStream)
			{
				line = streamReader.ReadLine();
				// Parenthesised lines are header or comment lines. The outer brackets are removed
				// so "Ch<n>" and "Common100 =" can be read, and comment lines such as
				// "COMMENT[#105] =text" still go through the '=' parsing below.
				if (line.IndexOf("(") == 0)
				{
					line = line.Substring(1);
					if (line.LastIndexOf(")") == line.Length - 1)
					{
						line = line.Substring(0, line.Length - 1);
					}
					// Takes up to two digits after "Ch". The second is dropped if it is not a
					// digit, so "Ch1 ..." gives 1 and "Ch12..." gives 12. A channel out of range
					// stops the import, and an unreadable number keeps this window's channel.
					if (line.IndexOf("Ch") == 0)
					{
						part = line.Substring(2);
						if (part.Length > 2)
						{
							part = part.Substring(0, 2);
						}
						if (part.Length > 1 && (part[1] < '0' || part[1] > '9'))
						{
							part = part.Substring(0, 1);
						}
						try
						{
							channel = Convert.ToInt32(part);
							if (channel <= 0 || channel > TelmeDor.Config.NumberOfChannels)
							{
								streamReader.Close();
								TelmeDor.VELRETORMessageBox.Show(this, TelmeDor.CommonText.TextAskValueNotCorrect + "\r\n" + TelmeDor.CommonText.TextChannelIndex + " CH" + channel + " <> (CH1 -> " + TelmeDor.Config.NumberOfChannels + ")");
								return;
							}
							channel--;
						}
						catch
						{
							channel = base.ChannelIndex;
						}
					}
					// Reads the Common100 setting from the header. An unreadable number becomes
					// -1, so the match check below always fails and asks the user.
					pos = line.IndexOf("Common100");
					if (pos != -1)
					{
						part = line.Substring(pos + 9);
						pos = part.IndexOf("=");
						if (pos != -1)
						{
							part = part.Substring(pos + 1);
							part = part.Replace(" ", "");
							pos = part.IndexOf("(");
							if (pos != -1)
							{
								part = part.Substring(0, pos);
							}
							try
							{
								parCommon = Convert.ToInt32(part);
							}
							catch
							{
								parCommon = -1;
							}
						}
					}
				}
				// Any line with '=' is parsed as "name = value". Lines from the export's WHILE
				// loop, such as "#1 = 0" or "#[100 + #1] = #0", end with a number outside 100 to
				// 499 or with -1, and are skipped.
				number = -1;
				pos = line.IndexOf("=");
				if (pos == -1)
				{
					continue;
				}
				isComment = false;
				part = line.Substring(0, pos);
				line = line.Substring(pos + 1);
				part = part.Replace(" ", "");
				pos = part.IndexOf("[");
				if (pos != -1)
				{
					name = part.Substring(0, pos);
					if (name == "COMMENT")
					{
						isComment = true;
					}
				}
				// The text after '[' is taken, or the whole left side when there is no '[', with
				// ']' removed. It must be '#' and an integer, so "#105" gives 105.
				name = part.Substring(pos + 1);
				name = name.Replace("]", "");
				if (name.Length > 1 && name.Substring(0, 1) == "#")
				{
					try
					{
						number = Convert.ToInt32(name.Substring(1));
					}
					catch
					{
						number = -1;
					}
				}
				if (isComment)
				{
					comment = line;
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
						if (line.Length > 0 && line[0].ToString().ToUpper() == "I")
						{
							intBits[1] = true;
							line = line.Remove(0, 1);
						}
						else
						{
							intBits[1] = false;
						}
						if (line == "#0")
						{
							value = 0.0;
						}
						else
						{
							line = line.Replace(',', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
							line = line.Replace('.', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
							value = Convert.ToDouble(line);
						}
					}
					catch
					{
						number = -1;
					}
				}
				if (number <= 99 || number >= 500)
				{
					continue;
				}
				// Checks are done only on the first valid line: the channel and Common100 must
				// match or be confirmed, and the user may clear all variables before the file's
				// values are applied.
				if (msgCode == 11)
				{
					if (channel != base.ChannelIndex && TelmeDor.VELRETORMessageBox.Show(this, TelmeDor.CommonText.TextAskDontMatch + "\r\n" + TelmeDor.CommonText.TextChannelIndex + " (CH" + (channel + 1) + "<>CH" + (base.ChannelIndex + 1) + ")\r\n" + TelmeDor.CommonText.TextContinue, null, TelmeDor.VELRETORMessageBoxButtons.YesNo, TelmeDor.VELRETORMessageBoxIcon.Exclamation, TelmeDor.VELRETORMessageBoxDefaultButton.Button2) != TelmeDor.VELRETORDialogResult.Yes)
					{
						streamReader.Close();
						return;
					}
					if (parCommon != parent.ParCommon100 && TelmeDor.VELRETORMessageBox.Show(this, TelmeDor.CommonText.TextAskDontMatch + "\r\n" + FVarCommon_Language.VariablesCommon + " (" + parCommon + " <> " + parent.ParCommon100 + ")\r\n" + TelmeDor.CommonText.TextContinue, null, TelmeDor.VELRETORMessageBoxButtons.YesNo, TelmeDor.VELRETORMessageBoxIcon.Exclamation, TelmeDor.VELRETORMessageBoxDefaultButton.Button2) != TelmeDor.VELRETORDialogResult.Yes)
					{
						streamReader.Close();
						return;
					}
					if (TelmeDor.VELRETORMessageBox.Show(this, TelmeDor.CommonText.TextAskDelAll + "\r\n#100...#499 = #0", null, TelmeDor.VELRETORMessageBoxButtons.YesNo, TelmeDor.VELRETORMessageBoxIcon.Exclamation, TelmeDor.VELRETORMessageBoxDefaultButton.Button2) == TelmeDor.VELRETORDialogResult.Yes)
					{
						ClearAndNull(Null: false, allways: true);
					}
				}
				if (msgCode > 0)
				{
					if (isComment && msgCode >= 10)
					{
						msgCode -= 10;
					}
					if (!isComment && msgCode % 2 != 0)
					{
						msgCode--;
					}
				}
				if (!isComment)
				{
					if (intBits[0])
					{
						value = 0.0;
					}
					// The decimal count is worked out as in dataListViewVar_ValidatingData and
					// packed above the flag bits. An empty value gets flags 1 and an incremental
					// one gets decimals + 2.
					string normalized = value.ToString("F99").TrimEnd("0".ToCharArray()).Replace(",", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)
						.Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
					int decimals = normalized.Length;
					int separatorPos = normalized.IndexOf(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
					decimals = ((separatorPos > -1) ? (decimals - separatorPos - 1) : 0);
					if (decimals > 64)
					{
						decimals = 0;
					}
					decimals <<= 2;
					if (intBits[0])
					{
						nullFlags = 1;
					}
					else if (intBits[1])
					{
						nullFlags = (byte)(decimals + 2);
					}
					else
					{
						nullFlags = (byte)decimals;
					}
					// The values are always written to this window's channel, whatever channel the
					// header named. The array fallback stores only the null and increment flags
					// without a decimal count.
					if (AlnoTo.Direct.Channel.MacroVariables.SetMacroGlobalVar(number, base.ChannelIndex, value, nullFlags) != 1)
					{
						if (intBits[0])
						{
							TortaTro.TortaTro.Variable100.Value[number, base.ChannelIndex] = 0.0;
							TortaTro.TortaTro.Variable100.Null[number, base.ChannelIndex] = 1;
						}
						else
						{
							TortaTro.TortaTro.Variable100.Null[number, base.ChannelIndex] = ((!intBits[1]) ? ((byte)0) : ((byte)2));
							TortaTro.TortaTro.Variable100.Value[number, base.ChannelIndex] = value;
						}
					}
				}
				else
				{
					// Imported comments go straight into the comment array, with no undo entry.
					TortaTro.TortaTro.Variable100.Comment[number, base.ChannelIndex] = comment;
				}
			}
			streamReader.Close();
			string message = "#100 " + miviewvarimp.Text + " <- '" + filename + "'";
			MiriRel.CMessages.SetMsgFromCSharp(0, 9, 120, msgCode, 1 + base.ChannelIndex, 0, 0.0, message);
			if (msgCode == 11)
			{
				TelmeDor.VELRETORMessageBox.Show(this, TelmeDor.CommonText.TextNotFound + "\r\n" + FVarCommon_Language.Titel100);
			}
			base.ImportNcFile(filename);
		}

		/// <summary>
		/// Turns a variable number into a row: values above 499 are clamped, and 100 to 499 become
		/// rows 0 to 399. Smaller values are used as rows as they are, so 250 goes to row 150 and
		/// 50 goes to row 50.
		/// </summary>
		protected override void ScrollJump(int value, bool bFirstLine)
		{
			if (value > 499)
			{
				value = 499;
			}
			if (value > 99 && value < 500)
			{
				value -= 100;
			}
			if (value < 400)
			{
				dataListViewVar.ScrollAuto(value, bFirstLine);
			}
			base.ScrollJump(value, bFirstLine);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Text = "FVar100";
			this.AutoScroll = false;
		}
	}
}
