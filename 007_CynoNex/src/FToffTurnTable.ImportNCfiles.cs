/*
 * Reads a lathe tool-offset NC text file into per-kind lists, then writes those values into
 * turning offset table A or B of the current channel. A chain of Yes/No dialogs and access checks
 * can stop the import before the file is opened. After parsing, further prompts compare the file's
 * channel, target table, highest offset number and common T value with the open table. Writes go
 * through COffsetInterface.ToolOffsetTurn or the ToolSolidLathe and ToolHolderLathe setters,
 * framed by SetToolOffset_ImportStartStop calls when Config.NewSaveToFram is set. When the file
 * holds a single offset, every changed value is also pushed to the undo list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using AlnoTo;
using TelmeDor;
using MiriRel;

namespace CynoNex
{
    /// <summary>
    /// Позиционное смещение для токарного станка, tool_offset_turn.nc.
    /// </summary>
    public partial class FToffTurnTable : OffsetTableBase
    {
        /// <summary>
        /// Import from specific nc-file.
        /// </summary>
        /// <param name="filename">String with filename.</param>
        protected override void ImportNCfiles(string filename)
        {
            // Declared before the try so the catch block can close the file when parsing or a
            // later write throws. On a normal run the reader is closed right after the read loop,
            // before any of the post-parse dialogs appear.
            StreamReader sr = null;
            // Everything from the first dialog to the final status message sits in this one try.
            // Any exception, from opening the file to a failing offset write, lands in the single
            // catch below, which logs it, shows it and releases the import flags.
            try
            {
                // First gate: the user must confirm this particular file. Button2 is the default,
                // so pressing Enter answers No. Any result other than Yes returns before the file
                // is opened. Like every early return in this method, it also skips the closing
                // status message and base.ImportNCfiles.
                if (VELRETORMessageBox.Show(this, TelmeDor.CommonText.TextImportThisFile + "\r\n" + filename, COffset_Language.WindowCommonImp, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button2) != VELRETORDialogResult.Yes) return;
                // When GalveNia.CUser.CurrentPermis is true or Config.DemoMode is on, a notice is
                // shown and nothing is imported. The check comes after the file confirmation, so
                // the user is asked first and then told that saving is not possible.
                if (GalveNia.CUser.CurrentPermis || Config.DemoMode)
                {
                    VELRETORMessageBox.Show(this, TelmeDor.CommonText.TextDemoNoSave);
                    return;
                }
                // Only an explicit No aborts here. Answering Yes does not lift the restriction:
                // NCAccessProtect[3] is tested again before the geometry, geometry-radius,
                // tool-point and solid/holder write blocks. Those stay skipped while the flag is
                // set, and only the remaining kinds are written.
                if (AlnoTo.Common.State.NCAccessProtect[3] && VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc03_COMPG + "\r\n" + TelmeDor.CommonText.TextContinue, TelmeDor.CommonText.TextContinue, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button2) == VELRETORDialogResult.No) return;
                // Same pattern for NCAccessProtect[4]. The user may continue, but the wear-axis
                // and wear-radius write blocks below test this flag and stay disabled. The import
                // then covers geometry, comments and the other kinds only.
                if (AlnoTo.Common.State.NCAccessProtect[4] && VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc04_COMPW + "\r\n" + TelmeDor.CommonText.TextContinue, TelmeDor.CommonText.TextContinue, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button2) == VELRETORDialogResult.No) return;
                // Status value passed in the final message. It starts at 11. The first comment
                // entry subtracts 10 and the first non-comment bracketed entry subtracts 1. So a
                // file with both kinds ends at 0, values only at 10, comments only at 1, and a
                // file with neither stays at 11.
                int iErrorCode = 11;
                // Config.EncodingDefault is only the fallback: the true argument lets a byte-order
                // mark in the file choose the encoding, and 512 is the buffer size. A missing or
                // unreadable file throws here and ends in the catch block with nothing written.
                sr = new StreamReader(filename, Config.EncodingDefault, true, 512);
                // Holds the current line. After the split at '=' it holds only the parameter name.
                string strBuf = "";
                // New Version() is 0.0, so a file without a Version comment never reaches the 1.1
                // threshold. In such a file every TOOL and HOLDER key is ignored.
                Version nVer = new Version();
                // Threshold 1.1. TOOL... and HOLDER... keys are recognised only when the file's
                // Version comment parses to this value or higher.
                Version NCTversionLathe = new Version(1, 1);
                // Работу начинаем с первой таблицы. true - вторая таблица(B)
                string strCHCount = "";
                // Scratch text reused for several jobs: the text after 'Common', the characters
                // after 'G2', the value part of an assignment, and after parsing the
                // table-mismatch message.
                string strCommon = "";
                // Holds the character after 'CommonL'. '1' selects table A and '2' selects table
                // B; any other character leaves the choice unchanged.
                string strLatheTool = "";
                // Scratch text: the bracketed index, the parameter-kind suffix after '#_OFS', the
                // comment text stored for kind 5, and at the end the status message text.
                string strIs = "";
                // Set anew for each bracketed assignment. It is true only when the name before '['
                // is exactly COMMENT, which routes the line to the comment list.
                bool bComment = false;
                // Starts as the opposite of FirstTable. Without an L1/L2 marker in the file it
                // therefore never equals FirstTable, and the table-mismatch prompt after parsing
                // stays hidden.
                bool toRtable = !FirstTable;
                // True only while handling a line that began with '('. TOOL and HOLDER keys are
                // accepted only on such lines, e.g. '(TOOLCUTL[2]=12.5)', never on bare assignment
                // lines.
                bool toNewTable = false;
                // Numeric value of the current assignment. It is set to 0 when the value text
                // cannot be parsed.
                double doBuf = 0;
                // Set by the first G20 or G21 found and kept for the rest of the file. It
                // multiplies lengths and radii only; angles, type codes and tool-point numbers are
                // stored unscaled.
                double doScaleG = 1; // Масштаб команды G20/G21
                // Per-value divisor. It is reset to 1 for each parsed value and set to 2 when the
                // value text contains '(D', so '40 (D)' is stored as 20 before the G20/G21 factor
                // applies.
                double doScaleD = 1; // Масштаб координат
                // Shared scratch integer. During parsing it holds IndexOf positions; after parsing
                // it is the loop counter of every write loop.
                int iBuf = 0;
                // Largest zero-based offset index seen among offset and comment entries (kinds 0
                // to 5). It starts at 0, so an empty or index-less file compares as one row
                // against the table.
                int maxIndex = 0;
                // Zero-based channel taken from a 'Ch' comment, defaulting to the open table's
                // channel. It feeds only the channel-mismatch prompt; all writes use ChannelIndex.
                int iChannel = ChannelIndex;
                // Defaults to the current common T value. The mismatch prompt after parsing
                // therefore appears only when the file supplies a different value or one that does
                // not parse.
                int comCommon = COffsetInterface.ToolOffsetCommonT; // Общий параметр T
                int iGlobalNumber = 0;
                // Zero-based offset number from the brackets; file numbers are one-based, so [3]
                // gives 2. It is -1 for an unparsable index and -2 for an unparsable value. In the
                // write loops it is reused for the global offset number.
                int comNomber = 0;
                // Axis of a geometry or wear entry: 0 for X, 1 for Y, 2 for Z. It stays -1 for
                // every other kind.
                int iByAxis = 0;
                // Kind code that drives the switch: 0 to 5 are offset and comment kinds, 8 to 18
                // solid-tool parameters, 21 to 31 holder parameters. A line whose name matches
                // none keeps -1 and is dropped, because no case handles it.
                int iERR = 0;
                // Comment entries as (zero-based offset index, text). It is the only list that
                // holds ItemOffsetCorComment items.
                List<ItemOffsetCorComment> comment_List = new List<ItemOffsetCorComment>();
                // The axis lists keep the axis (0 X, 1 Y, 2 Z) in axisOrPlane and the value
                // already multiplied by doScaleG. The write loops store Value unchanged.
                List<ItemOffsetCorValue> tOffGeomAxis_List = new List<ItemOffsetCorValue>();
                List<ItemOffsetCorValue> tOffWearAxis_List = new List<ItemOffsetCorValue>();
                // Radius entries always carry 0 in axisOrPlane. The write loops copy that 0 into
                // LocalAxisNumber of the undo record.
                List<ItemOffsetCorValue> tOffGeomR_List = new List<ItemOffsetCorValue>();
                List<ItemOffsetCorValue> tOffWearR_List = new List<ItemOffsetCorValue>();
                // Tool-point entries carry the number twice: truncated to int in axisOrPlane, and
                // as parsed in Value. The write loop stores (int)Value.
                List<ItemOffsetCorValue> tOffQ_List = new List<ItemOffsetCorValue>();
                // Type, subtype and direction keep their integer code in axisOrPlane. The write
                // loops read that field and cast it to the ToolSolid or ToolSolidLathe enums.
                List<ItemOffsetCorValue> toolSolidType_List = new List<ItemOffsetCorValue>();
                List<ItemOffsetCorValue> toolSolidTypeSub_List = new List<ItemOffsetCorValue>();
                List<ItemOffsetCorValue> toolSolidDir_List = new List<ItemOffsetCorValue>();
                // Angle lists hold the number without doScaleG, so a G20 or G21 line never
                // rescales degrees. The length-like solid lists around them are scaled.
                List<ItemOffsetCorValue> toolSolidAngle_List = new List<ItemOffsetCorValue>();
                List<ItemOffsetCorValue> toolSolidAngleB_List = new List<ItemOffsetCorValue>();
                List<ItemOffsetCorValue> toolSolidCutLength_List = new List<ItemOffsetCorValue>();
                List<ItemOffsetCorValue> toolSolidCutWidth_List = new List<ItemOffsetCorValue>();
                List<ItemOffsetCorValue> toolSolidThickness_List = new List<ItemOffsetCorValue>();
                List<ItemOffsetCorValue> toolSolidInnerDiameter_List = new List<ItemOffsetCorValue>();
                // Extra correction C and D values. Both are multiplied by doScaleG when parsed.
                List<ItemOffsetCorValue> extraCorrectionC_List = new List<ItemOffsetCorValue>();
                List<ItemOffsetCorValue> extraCorrectionD_List = new List<ItemOffsetCorValue>();
                // Holder type keeps its code in axisOrPlane for the eToolHolder cast. The holder
                // lists that follow store scaled lengths, except toolHolderAngle_List, which
                // stores the raw angle.
                List<ItemOffsetCorValue> toolHolderType_List = new List<ItemOffsetCorValue>();
                List<ItemOffsetCorValue> toolHolderHeight_List = new List<ItemOffsetCorValue>();
                List<ItemOffsetCorValue> toolHolderLength_List = new List<ItemOffsetCorValue>();
                List<ItemOffsetCorValue> toolHolderWidthShaft_List = new List<ItemOffsetCorValue>();
                List<ItemOffsetCorValue> toolHolderLengthArbor_List = new List<ItemOffsetCorValue>();
                List<ItemOffsetCorValue> toolHolderWidthArbor_List = new List<ItemOffsetCorValue>();
                List<ItemOffsetCorValue> toolHolderLengthChamfer_List = new List<ItemOffsetCorValue>();
                List<ItemOffsetCorValue> toolHolderWidthChamfer_List = new List<ItemOffsetCorValue>();
                List<ItemOffsetCorValue> toolHolderAngle_List = new List<ItemOffsetCorValue>();
                List<ItemOffsetCorValue> toolHolderLengthOver_List = new List<ItemOffsetCorValue>();
                List<ItemOffsetCorValue> toolHolderWidthOver_List = new List<ItemOffsetCorValue>();
                // The whole file is parsed before anything is written. The later prompts about
                // channel, table, row count and common value thus judge the complete file, and a
                // No there leaves the tables untouched.
                while (!sr.EndOfStream)
                {
                    // Each line passes three independent stages in order: comment-header parsing
                    // (only when it starts with '('), a G20/G21 scan, and key=value parsing. A
                    // bracketed line is stripped first, so the later stages see its inner text.
                    strBuf = sr.ReadLine();
                    toNewTable = false; // Используется для проверки данных, только при переходе на новую строку

                    // Read comment lines
                    if (strBuf.IndexOf("(") == 0) // Комментарии во всех версиях заключены в скобки просто '()'
                    {
                        // Marks the line as bracketed. This enables TOOL/HOLDER keys in the value
                        // stage further down this same iteration.
                        toNewTable = true;
                        // Removes the opening bracket. The closing one is removed only if it is
                        // the last character, so '(Ch2)' becomes 'Ch2' while '(Ch2) x' keeps its
                        // ')'.
                        strBuf = strBuf.Substring(1);
                        if (strBuf.LastIndexOf(")") == strBuf.Length - 1)
                            strBuf = strBuf.Substring(0, strBuf.Length - 1);
                        // Channel header: at most two characters after 'Ch' are taken, and the
                        // second is kept only if it is a digit. 'Ch2' gives 2, 'Ch12' gives 12 and
                        // 'Ch1a' gives 1.
                        if (strBuf.IndexOf("Ch") == 0)
                        { // Чтение номера канала
                            strCHCount = strBuf.Substring(2);
                            if (strCHCount.Length > 2)
                                strCHCount = strCHCount.Substring(0, 2);
                            if (strCHCount.Length > 1)
                                if ((strCHCount[1] < '0') || (strCHCount[1] > '9'))
                                    strCHCount = strCHCount.Substring(0, 1);

                            try
                            {
                                // A number in 1..Config.NumberOfChannels becomes zero-based, e.g.
                                // Ch2 becomes 1. Text that is not a number throws into the catch
                                // just below, which quietly falls back to the current channel.
                                iChannel = Convert.ToInt32(strCHCount);
                                if (iChannel > 0 && iChannel <= Config.NumberOfChannels)
                                    iChannel--;
                                else
                                {
                                    // Out-of-range channel. The reader is closed here because this
                                    // return bypasses both the close after the loop and the catch
                                    // block. The message shows the number as written in the file,
                                    // not its zero-based form.
                                    sr.Close();
                                    VELRETORMessageBox.Show(this, TelmeDor.CommonText.TextAskValueNotCorrect +
                                        "\r\n" + TelmeDor.CommonText.TextChannelIndex + " CH" + iChannel + " <> (CH1 -> " + Config.NumberOfChannels + ")", null);
                                    // Leaving here ends the import with nothing written and
                                    // without the status message or the base call.
                                    return;
                                }
                            }
                            catch { iChannel = ChannelIndex; }
                        }

                        // Version header. The text after 'Version', up to the first ')', goes to
                        // COffset.ParseFileVersion. The result is compared with NCTversionLathe
                        // for every later TOOL or HOLDER key.
                        if (strBuf.IndexOf("Version") == 0)
                        {
                            strCHCount = strBuf.Substring(7);
                            iBuf = strCHCount.IndexOf(")");
                            if (iBuf > -1)
                                strCHCount = strCHCount.Substring(0, iBuf);
                            nVer = COffset.ParseFileVersion(strCHCount);
                        }
                        // A 'Common' header can pick the table and carry the common T value. The
                        // text before 'Common' selects the table when it is exactly 'L1' or 'L2',
                        // so 'L2Common=3' aims the file at table B.
                        iBuf = strBuf.IndexOf("Common");
                        if (iBuf != -1)
                        {
                            strCHCount = strBuf.Substring(0, iBuf);
                            if (strCHCount == "L1")
                                toRtable = false;
                            if (strCHCount == "L2")
                                toRtable = true;
                            strCommon = strBuf.Substring(iBuf + 6);
                            // Second form: 'L' and a digit right after 'Common', as in
                            // 'CommonL1=3'. It is checked after the prefix form, so when both
                            // appear in one header the suffix decides.
                            if (strCommon.Length > 0)
                                if (strCommon[0] == 'L')
                                {
                                    strLatheTool = "";
                                    if (strCommon.Length > 1)
                                        strLatheTool = strCommon[1].ToString();
                                    if (strLatheTool == "1")
                                        toRtable = false;
                                    if (strLatheTool == "2")
                                        toRtable = true;
                                }
                            // The common T value follows '='. Spaces are removed and anything from
                            // '(' on is dropped, so ' = 5 (x)' gives 5. Text that is not an
                            // integer sets -1, which raises the mismatch prompt unless the current
                            // value is also -1.
                            iBuf = strCommon.IndexOf("=");
                            if (iBuf != -1)
                            {
                                strCommon = strCommon.Substring(iBuf + 1);
                                strCommon = strCommon.Replace(" ", "");
                                iBuf = strCommon.IndexOf("(");
                                if (iBuf != -1)
                                    strCommon = strCommon.Substring(0, iBuf);
                                try { comCommon = Convert.ToInt32(strCommon); }
                                catch { comCommon = -1; }
                            }
                        }
                    }
                    // Runs on every line, including stripped comment lines and assignments, and
                    // looks only at the first 'G2' in the line. G20/G21 can therefore appear
                    // anywhere, and a later code overrides an earlier one.
                    iBuf = strBuf.IndexOf("G2");
                    if (iBuf != -1)
                    {
                        // Takes up to two characters after 'G2'. If the second is a digit or '.',
                        // the word is longer than G20/G21 and is ignored: 'G201' and 'G21.5' give
                        // an empty string. Otherwise only the first is kept, so 'G20 X1' yields
                        // '0', and 'G21' at line end leaves '1'.
                        strCommon = strBuf.Substring(iBuf + 2);
                        if (strCommon.Length > 2)
                            strCommon = strCommon.Substring(0, 2);
                        if (strCommon.Length > 1)
                        {
                            if (((strCommon[1] < '0') || (strCommon[1] > '9')) && (strCommon[1] != '.'))
                                strCommon = strCommon.Substring(0, 1);
                            else
                                strCommon = "";
                        }
                        if (strCommon.Length > 0)
                        {
                            if (strCommon[0] == '0')
                            { // G20
                                // G20 marks inch data. The factor depends on the Inch setting of
                                // ChannelIndex, the open table's channel, not of the channel named
                                // in the file. Example: 0.5 on a metric channel becomes 12.7.
                                if (!AlnoTo.Parameters.Params.Channel[ChannelIndex].Inch)
                                    doScaleG = 25.4; // Анализируемые данные даны в дюймах, приводим к мм
                                else
                                    doScaleG = 1; // Данные и система измерений в одинаковых единицах и приводить не нужно.
                            }
                            if (strCommon[0] == '1')
                            { // G21
                                // G21 on an inch channel divides later lengths by 25.4, so 12.7
                                // becomes 0.5. A file with neither code keeps the factor 1.
                                if (AlnoTo.Parameters.Params.Channel[ChannelIndex].Inch)
                                    doScaleG = 1 / 25.4; // Анализируемые данные даны в мм, приводим их к дюймам
                                else
                                    doScaleG = 1; // Данные и система измерений в одинаковых единицах и приводить не нужно.
                            }
                        }
                    }
                    // Read data
                    iGlobalNumber = -1;
                    // Reset for every line. A line without a recognised key keeps iERR at -1, the
                    // switch ignores it, and nothing carries over from the previous line.
                    iByAxis = -1;
                    iERR = -1;
                    // Splits at the first '=' only, so an '=' inside a comment text stays part of
                    // the value.
                    iBuf = strBuf.IndexOf("=");
                    if (iBuf != -1) // Если есть знак присвоения, то разделяем строку по знаку присвоения.
                    {
                        strCommon = strBuf.Substring(iBuf + 1);// Его значение
                        // The name keeps everything before '=' with spaces removed. '#_OFS XG [3]
                        // ' and '#_OFSXG[3]' are therefore read alike.
                        strBuf = strBuf.Substring(0, iBuf);// Имя параметра
                        strBuf = strBuf.Replace(" ", "");
                        // Assignments without '[' stop here. This covers a 'Common=3' header or
                        // plain NC words, whose handling was already done above.
                        iBuf = strBuf.IndexOf("[");
                        if (iBuf != -1)
                        { //Номер массива
                            // The part before '[' decides the branch. Only exactly 'COMMENT' goes
                            // to the comment branch; everything else is treated as a value entry.
                            strCHCount = strBuf.Substring(0, iBuf);
                            if (strCHCount == "COMMENT")
                                bComment = true;
                            else
                                bComment = false;
                            if (bComment)
                            {
                                strCHCount = strBuf.Substring(iBuf + 1);
                                strCHCount = strCHCount.Replace("]", "");
                                // A COMMENT entry must address '#_OFSn' inside its brackets, so
                                // 'COMMENT[#_OFS4]' yields offset index 3.
                                if (strCHCount.Length > 5)
                                    if (strCHCount.Substring(0, 5) == "#_OFS")
                                        try
                                        {
                                            comNomber = Convert.ToInt32(strCHCount.Substring(5)) - 1;
                                            iGlobalNumber = COffset.CalGlobalToolOffsetNumber(ChannelIndex, comNomber, AlnoTo.Parameters.Params.FormTypeEnum.Lathe);
                                        }
                                        catch { iGlobalNumber = -1; }
                            }
                            else
                            {
                                // TOOL keys need both a bracketed line and a file version of at
                                // least 1.1, so '(TOOLCUTL[2]=12.5)' in a Version 1.1 file becomes
                                // kind 13 for offset index 1.
                                if (!bComment && (toNewTable))
                                    if (strCHCount.Length > 4)
                                        if (strCHCount.Substring(0, 4) == "TOOL" && nVer >= NCTversionLathe)
                                        {
                                            // Kinds 8 to 18 map one to one onto the solid-tool
                                            // names, compared for exact equality. Any other
                                            // TOOL... name leaves iERR at -1, and the line is
                                            // dropped.
                                            if (strCHCount == "TOOLTYPE") iERR = 8;
                                            else if (strCHCount == "TOOLSUBTYPE") iERR = 9;
                                            else if (strCHCount == "TOOLDIR") iERR = 10;
                                            else if (strCHCount == "TOOLANGLE") iERR = 11;
                                            else if (strCHCount == "TOOLANGLEB") iERR = 12;
                                            else if (strCHCount == "TOOLCUTL") iERR = 13;
                                            else if (strCHCount == "TOOLCUTW") iERR = 14;
                                            else if (strCHCount == "TOOLTHICK") iERR = 15;
                                            else if (strCHCount == "TOOLINNERD") iERR = 16;
                                            else if (strCHCount == "TOOLEXTRAC") iERR = 17;
                                            else if (strCHCount == "TOOLEXTRAD") iERR = 18;
                                        }
                                // HOLDER keys follow the same two preconditions as TOOL keys and
                                // map onto kinds 21 to 31.
                                if (!bComment && (toNewTable))
                                    if (strCHCount.Length > 6)
                                        if (strCHCount.Substring(0, 6) == "HOLDER" && nVer >= NCTversionLathe)
                                        {
                                            // The 'HOLDER' prefix is cut off, so
                                            // 'HOLDERWIDTHSHAFT' becomes 'WIDTHSHAFT', kind 24.
                                            // The shortened name no longer matches the '#_OFS'
                                            // test below, so the holder kind survives that test.
                                            strCHCount = strCHCount.Remove(0, 6);
                                            if (strCHCount == "TYPE") iERR = 21;
                                            else if (strCHCount == "HEIGHT") iERR = 22;
                                            else if (strCHCount == "LENGTH") iERR = 23;
                                            else if (strCHCount == "WIDTHSHAFT") iERR = 24;
                                            else if (strCHCount == "LENGTHARBOR") iERR = 25;
                                            else if (strCHCount == "WIDTHARBOR") iERR = 26;
                                            else if (strCHCount == "LENGTHCHAMFER") iERR = 27;
                                            else if (strCHCount == "WIDTHCHAMFER") iERR = 28;
                                            else if (strCHCount == "ANGLE") iERR = 29;
                                            else if (strCHCount == "LENGTHOVER") iERR = 30;
                                            else if (strCHCount == "WIDTHOVER") iERR = 31;
                                        }
                                // The offset number sits between the brackets and is used for
                                // every value kind, including TOOL and HOLDER entries. '[12]'
                                // gives index 11.
                                strIs = strBuf.Substring(iBuf + 1); // Индекс смещения
                                strIs = strIs.Replace("]", "");
                                try
                                {
                                    comNomber = Convert.ToInt32(strIs) - 1;
                                    iGlobalNumber = COffset.CalGlobalToolOffsetNumber(ChannelIndex, comNomber, AlnoTo.Parameters.Params.FormTypeEnum.Lathe);
                                }
                                catch
                                {
                                    // An index that is not an integer leaves -1 in both numbers.
                                    // The kind taken from the name is still kept.
                                    iGlobalNumber = -1;
                                    comNomber = -1;
                                }
                            }
                            // Offset kinds are named '#_OFS' plus a suffix: XG/YG/ZG geometry (0),
                            // XW/YW/ZW wear (1), RG geometry radius (2), RW wear radius (3), T
                            // tool point (4). '#_OFSZW[2]' becomes kind 1, axis 2, index 1. In the
                            // comment branch the name holds '#_OFSn', whose digit suffix matches
                            // no kind.
                            strIs = ""; // Тип параметра
                            if (strCHCount.Length > 4)
                                strIs = strCHCount.Substring(0, 5);
                            if (strIs == "#_OFS")
                            {
                                strIs = strCHCount.Substring(5, strCHCount.Length - 5);
                                if (strIs == "XG" || strIs == "YG" || strIs == "ZG") iERR = 0;
                                else if (strIs == "XW" || strIs == "YW" || strIs == "ZW") iERR = 1;
                                else if (strIs == "RG") iERR = 2;
                                else if (strIs == "RW") iERR = 3;
                                else if (strIs == "T") iERR = 4;
                                // The axis comes from the character right after '#_OFS'. Anything
                                // other than Y or Z counts as X.
                                if (iERR == 0 || iERR == 1)
                                {
                                    iByAxis = 0;
                                    if (strCHCount[5] == 'Y') iByAxis = 1;
                                    if (strCHCount[5] == 'Z') iByAxis = 2;
                                }
                            }
                            // Comment text is kept exactly as written after '=', spaces and
                            // brackets included, and no number parsing is tried.
                            if (bComment)
                            {
                                strIs = strCommon;
                                iERR = 5;
                            }
                            else
                            {
                                // Value cleanup, traced on ' 12,5 (D)': the '(D' marker sets the
                                // divisor 2, text from '(' is cut, spaces are removed, and the
                                // comma becomes the culture separator. The result parses as 12.5
                                // and is stored as 6.25, before any G20/G21 factor.
                                try
                                {
                                    doScaleD = 1;
                                    if (strCommon.IndexOf("(") != -1)
                                    {
                                        if (strCommon.IndexOf("(D") != -1)
                                            doScaleD = 2;
                                        // Everything from the first '(' is dropped after the '(D'
                                        // check, so bracketed remarks after a number never reach
                                        // the parser.
                                        strCommon = strCommon.Substring(0, strCommon.IndexOf("("));
                                    }
                                    // '*' and everything after it are cut, so '3.0*2' parses as
                                    // 3.0 and nothing is multiplied.
                                    if (strCommon.IndexOf("*") != -1)
                                    {
                                        strCommon = strCommon.Substring(0, strCommon.IndexOf("*"));
                                    }
                                    strCommon = strCommon.Replace(" ", "");
                                    strCommon = strCommon.Replace(")", "");
                                    // Both ',' and '.' become the current culture's decimal
                                    // separator, so '1.5' and '1,5' parse as one and a half
                                    // whatever the machine's regional settings.
                                    strCommon = strCommon.Replace(',', System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                                    strCommon = strCommon.Replace('.', System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                                    doBuf = Convert.ToDouble(strCommon);
                                    if (doScaleD > 1) doBuf /= doScaleD;
                                }
                                catch
                                {
                                    // An unparsable value does not drop the entry. It reaches the
                                    // switch below with index -2 and value 0, and it cannot raise
                                    // maxIndex, because maxIndex is never below 0.
                                    iGlobalNumber = -20;
                                    comNomber = -2;
                                    doBuf = 0;
                                }
                            }
                            if (iErrorCode > 0)
                            {
                                // Every bracketed assignment reaches this point, including ones
                                // with an unrecognised name (iERR -1). Only kind 5 counts as a
                                // comment; everything else counts as a value for the status code.
                                if (iERR == 5) // Comment
                                {
                                    if (iErrorCode >= 10) iErrorCode -= 10;
                                }
                                else if (iErrorCode % 2 == 1) iErrorCode--;
                            }
                            // Only offset and comment entries extend maxIndex. Solid and holder
                            // entries never affect the row-count comparison after parsing.
                            if (iERR < 6 && iERR >= 0)
                                if (maxIndex < comNomber)
                                    maxIndex = comNomber;
                            // The kind code picks the destination list. Each list keeps file
                            // order, so a later line for the same offset and kind is written
                            // after, and thus over, an earlier one.
                            switch (iERR)
                            {
                                case 0: //G
                                    // Geometry axis value with the G20/G21 factor already applied,
                                    // e.g. 0.5 under G20 on a metric channel is listed as 12.7.
                                    tOffGeomAxis_List.Add(new ItemOffsetCorValue(comNomber, iByAxis, doBuf * doScaleG));
                                    break;
                                case 1: //W
                                    tOffWearAxis_List.Add(new ItemOffsetCorValue(comNomber, iByAxis, doBuf * doScaleG));
                                    break;
                                case 2: //r
                                    // Geometry radius (RG). The axis field is fixed at 0 because
                                    // the radius store has no axis dimension.
                                    tOffGeomR_List.Add(new ItemOffsetCorValue(comNomber, 0, doBuf * doScaleG));
                                    break;
                                case 3: //r
                                    tOffWearR_List.Add(new ItemOffsetCorValue(comNomber, 0, doBuf * doScaleG));
                                    break;
                                case 4: //Tool point
                                    // Tool point: the integer code goes to axisOrPlane by
                                    // truncation toward zero (3.7 gives 3), and no unit factor
                                    // applies.
                                    tOffQ_List.Add(new ItemOffsetCorValue(comNomber, (int)doBuf, doBuf));
                                    break;
                                case 5: //Комментарии
                                    // Comment text for the offset decoded from '#_OFSn', stored as
                                    // is.
                                    comment_List.Add(new ItemOffsetCorComment(comNomber, strIs));
                                    break;
                                //----------- 4.7 Tool Include (Tool data for solid) -----------
                                // Тип инструмента
                                case 8: // TOOLTYPE
                                    // Solid-tool type code as an integer in axisOrPlane. The write
                                    // loop later casts it to eToolSolidType without a range check
                                    // here.
                                    toolSolidType_List.Add(new ItemOffsetCorValue(comNomber, (int)doBuf, doBuf));
                                    break;
                                case 9: // TOOLSUBTYPE
                                    toolSolidTypeSub_List.Add(new ItemOffsetCorValue(comNomber, (int)doBuf, doBuf));
                                    break;
                                case 10: // TOOLDIR
                                    toolSolidDir_List.Add(new ItemOffsetCorValue(comNomber, (int)doBuf, doBuf));
                                    break;
                                case 11: // TOOLANGLE
                                    // Angle entries keep the parsed number untouched, since no
                                    // unit factor applies to degrees.
                                    toolSolidAngle_List.Add(new ItemOffsetCorValue(comNomber, 0, doBuf));
                                    break;
                                case 12: // TOOLANGLEB
                                    toolSolidAngleB_List.Add(new ItemOffsetCorValue(comNomber, 0, doBuf));
                                    break;
                                case 13: // TOOLCUTL
                                    // Cutting length, width, thickness and inner diameter are
                                    // lengths and are multiplied by doScaleG, like the offset
                                    // values.
                                    toolSolidCutLength_List.Add(new ItemOffsetCorValue(comNomber, 0, doBuf * doScaleG));
                                    break;
                                case 14: // TOOLCUTW
                                    toolSolidCutWidth_List.Add(new ItemOffsetCorValue(comNomber, 0, doBuf * doScaleG));
                                    break;
                                case 15: // TOOLTHICK
                                    toolSolidThickness_List.Add(new ItemOffsetCorValue(comNomber, 0, doBuf * doScaleG));
                                    break;
                                case 16: // TOOLINNERD
                                    toolSolidInnerDiameter_List.Add(new ItemOffsetCorValue(comNomber, 0, doBuf * doScaleG));
                                    break;
                                case 17: // TOOLEXTRAC
                                    extraCorrectionC_List.Add(new ItemOffsetCorValue(comNomber, 0, doBuf * doScaleG));
                                    break;
                                case 18: // TOOLEXTRAD
                                    extraCorrectionD_List.Add(new ItemOffsetCorValue(comNomber, 0, doBuf * doScaleG));
                                    break;
                                // --------- 4.7 Tool Decorator (Tool holder) ---------
                                // Тип державки
                                case 21: // TYPE
                                    // Holder type code in axisOrPlane. The write loop casts it to
                                    // eToolHolder.
                                    toolHolderType_List.Add(new ItemOffsetCorValue(comNomber, (int)doBuf, doBuf));
                                    break;
                                case 22: // Значения размеров державки HEIGHT
                                    // Holder dimensions are lengths and take the G20/G21 factor.
                                    // The '(D' halving, if present, was already applied when the
                                    // value was parsed.
                                    toolHolderHeight_List.Add(new ItemOffsetCorValue(comNomber, 0, doBuf * doScaleG));
                                    break;
                                case 23: // LENGTH
                                    toolHolderLength_List.Add(new ItemOffsetCorValue(comNomber, 0, doBuf * doScaleG));
                                    break;
                                case 24: // WIDTHSHAFT
                                    toolHolderWidthShaft_List.Add(new ItemOffsetCorValue(comNomber, 0, doBuf * doScaleG));
                                    break;
                                case 25: // LENGTHARBOR
                                    toolHolderLengthArbor_List.Add(new ItemOffsetCorValue(comNomber, 0, doBuf * doScaleG));
                                    break;
                                case 26: // WIDTHARBOR
                                    toolHolderWidthArbor_List.Add(new ItemOffsetCorValue(comNomber, 0, doBuf * doScaleG));
                                    break;
                                case 27: // LENGTHCHAMFER
                                    toolHolderLengthChamfer_List.Add(new ItemOffsetCorValue(comNomber, 0, doBuf * doScaleG));
                                    break;
                                case 28: // WIDTHCHAMFER
                                    toolHolderWidthChamfer_List.Add(new ItemOffsetCorValue(comNomber, 0, doBuf * doScaleG));
                                    break;
                                case 29: // ANGLE
                                    // Holder angle is stored without the unit factor.
                                    toolHolderAngle_List.Add(new ItemOffsetCorValue(comNomber, 0, doBuf));
                                    break;
                                case 30: // LENGTHOVER
                                    toolHolderLengthOver_List.Add(new ItemOffsetCorValue(comNomber, 0, doBuf * doScaleG));
                                    break;
                                case 31: // WIDTHOVER
                                    toolHolderWidthOver_List.Add(new ItemOffsetCorValue(comNomber, 0, doBuf * doScaleG));
                                    break;
                            }
                        }
                    }
                }
                // The file is released before any of the post-parse dialogs, so a user pausing at
                // a prompt does not keep it open.
                sr.Close();
                // Only the six basic lists decide whether anything was found. A file that holds
                // only TOOL/HOLDER entries takes the not-found branch and writes nothing.
                if (comment_List.Count + tOffGeomAxis_List.Count + tOffWearAxis_List.Count + tOffGeomR_List.Count + tOffWearR_List.Count + tOffQ_List.Count > 0)
                {
                    // The file's 'Ch' header named another channel. The prompt shows both numbers
                    // one-based, and continuing still writes into ChannelIndex, not into the
                    // file's channel.
                    if (iChannel != ChannelIndex)
                        if (VELRETORMessageBox.Show(this, TelmeDor.CommonText.TextAskDontMatch + "\r\n" + TelmeDor.CommonText.TextChannelIndex +
                            " (CH" + (iChannel + 1) + "<>CH" + (ChannelIndex + 1) + ")" + "\r\n" + TelmeDor.CommonText.TextContinue, null, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button2) != VELRETORDialogResult.Yes) return;
                    // Equal values mean the file's L1/L2 marker points at the other table. With
                    // FirstTable true (A) and toRtable true (B), the warning names table B, the
                    // table the file was meant for.
                    if (FirstTable == toRtable)
                    {
                        if (toRtable) strCommon = COffset_Language.Offset_Loading_ToffTurnB; else strCommon = COffset_Language.Offset_Loading_ToffTurnA;
                        if (VELRETORMessageBox.Show(this, strCommon + "\r\n" + TelmeDor.CommonText.TextContinue, null, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button2) != VELRETORDialogResult.Yes) return;
                    }
                    // True only when the file addresses a single offset. In that case every
                    // changed value is recorded for undo, and the delete-all prompt before writing
                    // is skipped.
                    bool isEqualChannel = false;
                    // Channel argument for every store access: -1 unless Config.NewSaveToFram is
                    // set, in which case it is the open channel.
                    int iChannelDB = -1;
                    // Per-entry position in the store: the local offset index under
                    // Config.NewSaveToFram, otherwise the global number from
                    // CalGlobalToolOffsetNumber.
                    int posSetDataForDB = 0;
                    // Return code of the ToolSolidLathe and ToolHolderLathe calls. A nonzero value
                    // is logged through CMessages with a tag naming the call, and processing
                    // continues with the next entry.
                    int iErrLocal = 0;
                    // With the new save mode, addressing is per channel and by local index.
                    // Without it, addressing is by global offset number with channel -1.
                    if (Config.NewSaveToFram) iChannelDB = ChannelIndex;

                    // Варианты, возможные при совпадении канала.
                    COffset.WoffUndoVal tUndoValItem = new COffset.WoffUndoVal();
                    // Table label inside the undo comment text: ' I. ' for table A, ' II. ' for
                    // table B.
                    string sBuf;
                    // Single-offset test on counts: at most one comment, three geometry axes, one
                    // geometry radius, three wear axes, one wear radius and one tool point. Every
                    // present entry must also sit at maxIndex. A file with #_OFSXG[5], #_OFSZG[5]
                    // and COMMENT[#_OFS5] passes with index 4; two different offsets fail.
                    if (comment_List.Count <= 1 && tOffGeomAxis_List.Count <= 3 && tOffGeomR_List.Count <= 1 && tOffWearAxis_List.Count <= 3 && tOffWearR_List.Count <= 1 && tOffQ_List.Count <= 1)
                    {
                        isEqualChannel = true;
                        // Checks up to the first three entries of each axis list against maxIndex.
                        // The count limit above guarantees there are no more.
                        for (int ind = 0; ind < 3; ind++)
                            if (isEqualChannel && tOffGeomAxis_List.Count > ind && tOffGeomAxis_List[ind].index != maxIndex) isEqualChannel = false;
                        for (int ind = 0; ind < 3; ind++)
                            if (isEqualChannel && tOffWearAxis_List.Count > ind && tOffWearAxis_List[ind].index != maxIndex) isEqualChannel = false;
                        if (isEqualChannel && tOffGeomR_List.Count > 0 && tOffGeomR_List[0].index != maxIndex) isEqualChannel = false;
                        if (isEqualChannel && tOffWearR_List.Count > 0 && tOffWearR_List[0].index != maxIndex) isEqualChannel = false;
                        if (isEqualChannel && tOffQ_List.Count > 0 && tOffQ_List[0].index != maxIndex) isEqualChannel = false;
                        if (isEqualChannel && comment_List.Count > 0 && comment_List[0].index != maxIndex) isEqualChannel = false;
                        // Если все найденное входит в данные загружаемой таблицы, разрешение на очистку не нужно. Удаление всего прекрасно работает.
                        if (isEqualChannel && dataListViewTable.Items.Count > 0 && maxIndex < dataListViewTable.Items.Count) maxIndex = dataListViewTable.Items.Count - 1;
                    }
                    else isEqualChannel = false;

                    // Compares the file's highest offset number with the table's row count, in
                    // either direction.
                    if (maxIndex + 1 != dataListViewTable.Items.Count)
                    {
                        if (maxIndex + 1 > dataListViewTable.Items.Count)
                        {
                            // Example: a file reaching #_OFS..[40] against a 32-row table shows
                            // 'N40 > N32'. Only Yes continues; otherwise nothing is written.
                            if (VELRETORMessageBox.Show(this, COffset_Language.ReadMoreCell + " (N" + (maxIndex + 1) + " > N" + dataListViewTable.Items.Count + ")\r\n" + TelmeDor.CommonText.TextContinue, null, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button2) != VELRETORDialogResult.Yes) return;
                        }
                        else
                            if (VELRETORMessageBox.Show(this, COffset_Language.ReadLessCell + " (N" + (maxIndex + 1) + " < N" + dataListViewTable.Items.Count + ")\r\n" + TelmeDor.CommonText.TextContinue, null, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button2) != VELRETORDialogResult.Yes) return;
                    }
                    // The file's common T value differs from the current one, or did not parse and
                    // became -1. Only Yes continues.
                    if (comCommon != COffsetInterface.ToolOffsetCommonT)
                    {
                        if (VELRETORMessageBox.Show(this, TelmeDor.CommonText.TextAskDontMatch + "\r\n" + COffset_Language.Offset_common + " " + COffset_Language.miwoffmix2_2.Replace("!", "") +
                            " (" + comCommon + " <> " + COffsetInterface.ToolOffsetCommonT + ")" + "\r\n" + TelmeDor.CommonText.TextContinue, null, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button2) != VELRETORDialogResult.Yes) return;
                    }

                    // Under the new save mode, each affected table is opened for import with false
                    // before writing and closed with true after. Table A covers its offset, solid
                    // and holder tables; table B covers only its own. No return lies between the
                    // two calls, and the catch block also closes them.
                    if (Config.NewSaveToFram) // Беспределение и размещение по номеру столбца. Здесь устанавливаем запрос на обработку данных.
                    {
                        if (FirstTable == true)
                        {
                            AlnoTo.Direct.Channel.Tables.SetToolOffset_ImportStartStop(AlnoTo.Direct.Channel.Tables.TablesType.ID_TURNOFF, false);
                            AlnoTo.Direct.Channel.Tables.SetToolOffset_ImportStartStop(AlnoTo.Direct.Channel.Tables.TablesType.ID_TURNSOLIDOFF, false);
                            AlnoTo.Direct.Channel.Tables.SetToolOffset_ImportStartStop(AlnoTo.Direct.Channel.Tables.TablesType.ID_TURNHOLDEROFF, false);
                        }
                        else
                            AlnoTo.Direct.Channel.Tables.SetToolOffset_ImportStartStop(AlnoTo.Direct.Channel.Tables.TablesType.ID_TURN2OFF, false);
                    }
                    // Удаление всех старых данных
                    if (!isEqualChannel && DeleteAllBeforeImport && VELRETORMessageBox.Show(this, TelmeDor.CommonText.TextAskDelAll + DeleteArrayText, null, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button2) == VELRETORDialogResult.Yes)
                        DeleteAll(false, ChannelIndex);

                    // Заполнение новыми данными
                    sBuf = " I. ";
                    if (FirstTable == false) sBuf = " II. ";
                    // Geometry block, skipped while NCAccessProtect[3] is set. Geometry axes are
                    // written for both tables; the geometry radius below only for table A.
                    if (!AlnoTo.Common.State.NCAccessProtect[3])
                    {
                        // Pattern shared by every write loop: take the global number for the
                        // entry's local index, choose the store position, and skip entries whose
                        // global number is -1 or lower or whose local index is not below
                        // ToolOffsetOfChannels for this channel. Each remaining entry is written,
                        // with undo bracketing only when isEqualChannel is true.
                        for (iBuf = 0; iBuf < tOffGeomAxis_List.Count; iBuf++)
                        {
                            // Общее смещение не учитывается, так как входные данные прочитаны и приведены с учетом смещения.
                            comNomber = COffset.CalGlobalToolOffsetNumber(ChannelIndex, tOffGeomAxis_List[iBuf].index, AlnoTo.Parameters.Params.FormTypeEnum.Lathe);
                            // Under the new save mode the store is addressed by local index,
                            // otherwise by the global number just computed.
                            if (Config.NewSaveToFram)
                                posSetDataForDB = tOffGeomAxis_List[iBuf].index;
                            else
                                posSetDataForDB = comNomber;
                            // The local index must lie below the channel's offset count. Entries
                            // beyond it, e.g. index 40 in a 32-offset channel, are dropped
                            // silently.
                            if (comNomber > -1)
                                if (tOffGeomAxis_List[iBuf].index < COffsetInterface.ToolOffsetOfChannels[ChannelIndex])
                                {
                                    // Undo capture happens only for single-offset imports. The
                                    // record is created fresh per entry, so fields of the previous
                                    // entry cannot leak into it.
                                    if (isEqualChannel)
                                    {
                                        tUndoValItem = new COffset.WoffUndoVal();
                                        tUndoValItem.ChannelIndex = ChannelIndex;
                                        if (FirstTable)
                                            tUndoValItem.Type = COffset.UndoType.TurnIGeom;
                                        else
                                            tUndoValItem.Type = COffset.UndoType.TurnIIGeom;
                                        // Undo description: time of day as HH:mm:ss, the import
                                        // label, the table label and the source file name.
                                        tUndoValItem.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.WindowCommonImp + sBuf + " <- " + filename;
                                        tUndoValItem.OffsetNumber = tOffGeomAxis_List[iBuf].index;
                                        tUndoValItem.LocalAxisNumber = tOffGeomAxis_List[iBuf].axisOrPlane;
                                        // The old value is read from the same indexer position
                                        // that the next statement overwrites.
                                        tUndoValItem.OldOffsetValue = COffsetInterface.ToolOffsetTurn.Geom[iChannelDB, posSetDataForDB, tOffGeomAxis_List[iBuf].axisOrPlane, FirstTable];
                                    }
                                    // Writes the scaled value from the file into the selected axis
                                    // of table A or B.
                                    COffsetInterface.ToolOffsetTurn.Geom[iChannelDB, posSetDataForDB, tOffGeomAxis_List[iBuf].axisOrPlane, FirstTable] = tOffGeomAxis_List[iBuf].Value;
                                    if (isEqualChannel)
                                    {
                                        // The new value is read back from the store rather than
                                        // taken from the file. The undo record holds what the
                                        // store kept, and only a real change is pushed, so
                                        // re-importing identical values adds no undo steps.
                                        tUndoValItem.NewOffsetValue = COffsetInterface.ToolOffsetTurn.Geom[iChannelDB, posSetDataForDB, tOffGeomAxis_List[iBuf].axisOrPlane, FirstTable];
                                        if (tUndoValItem.OldOffsetValue != tUndoValItem.NewOffsetValue)
                                            COffset.WoffToUndoList(tUndoValItem);
                                    }
                                }
                        }
                        // Geometry radius is written only into table A. In a table-B import any RG
                        // entries are parsed but not stored.
                        if (FirstTable)
                            for (iBuf = 0; iBuf < tOffGeomR_List.Count; iBuf++)
                            {
                                comNomber = COffset.CalGlobalToolOffsetNumber(ChannelIndex, tOffGeomR_List[iBuf].index, AlnoTo.Parameters.Params.FormTypeEnum.Lathe);
                                if (Config.NewSaveToFram)
                                    posSetDataForDB = tOffGeomR_List[iBuf].index;
                                else
                                    posSetDataForDB = comNomber;
                                if (comNomber > -1)
                                    if (tOffGeomR_List[iBuf].index < COffsetInterface.ToolOffsetOfChannels[ChannelIndex])
                                    {
                                        if (isEqualChannel)
                                        {
                                            tUndoValItem = new COffset.WoffUndoVal();
                                            tUndoValItem.ChannelIndex = ChannelIndex;
                                            if (FirstTable)
                                                tUndoValItem.Type = COffset.UndoType.TurnIRGeom;
                                            else
                                                tUndoValItem.Type = COffset.UndoType.TurnIIRGeom;
                                            tUndoValItem.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.WindowCommonImp + sBuf + " <- " + filename;
                                            tUndoValItem.OffsetNumber = tOffGeomR_List[iBuf].index;
                                            tUndoValItem.LocalAxisNumber = tOffGeomR_List[iBuf].axisOrPlane;
                                            // RGeom has no axis index. LocalAxisNumber still
                                            // receives axisOrPlane, which is always 0 for radius
                                            // entries.
                                            tUndoValItem.OldOffsetValue = COffsetInterface.ToolOffsetTurn.RGeom[iChannelDB, posSetDataForDB, FirstTable];
                                        }
                                        // Stores the radius with its G20/G21 factor and any '(D'
                                        // halving already applied during parsing.
                                        COffsetInterface.ToolOffsetTurn.RGeom[iChannelDB, posSetDataForDB, FirstTable] = tOffGeomR_List[iBuf].Value;
                                        if (isEqualChannel)
                                        {
                                            tUndoValItem.NewOffsetValue = COffsetInterface.ToolOffsetTurn.RGeom[iChannelDB, posSetDataForDB, FirstTable];
                                            if (tUndoValItem.OldOffsetValue != tUndoValItem.NewOffsetValue)
                                                COffset.WoffToUndoList(tUndoValItem);
                                        }
                                    }
                            }
                    }
                    // Wear block, skipped while NCAccessProtect[4] is set. Both wear loops are
                    // also limited to table A, so a table-B import writes no wear values.
                    if (!AlnoTo.Common.State.NCAccessProtect[4])
                    {
                        // Same filter and undo pattern as the geometry axis loop, using the Wear
                        // indexer.
                        if (FirstTable)
                            for (iBuf = 0; iBuf < tOffWearAxis_List.Count; iBuf++)
                            {
                                comNomber = COffset.CalGlobalToolOffsetNumber(ChannelIndex, tOffWearAxis_List[iBuf].index, AlnoTo.Parameters.Params.FormTypeEnum.Lathe);
                                if (Config.NewSaveToFram)
                                    posSetDataForDB = tOffWearAxis_List[iBuf].index;
                                else
                                    posSetDataForDB = comNomber;
                                if (comNomber > -1)
                                    if (tOffWearAxis_List[iBuf].index < COffsetInterface.ToolOffsetOfChannels[ChannelIndex])
                                    {
                                        if (isEqualChannel)
                                        {
                                            tUndoValItem = new COffset.WoffUndoVal();
                                            tUndoValItem.ChannelIndex = ChannelIndex;
                                            if (FirstTable)
                                                tUndoValItem.Type = COffset.UndoType.TurnIWear;
                                            else
                                                tUndoValItem.Type = COffset.UndoType.TurnIIWear;
                                            tUndoValItem.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.WindowCommonImp + sBuf + " <- " + filename;
                                            tUndoValItem.OffsetNumber = tOffWearAxis_List[iBuf].index;
                                            tUndoValItem.LocalAxisNumber = tOffWearAxis_List[iBuf].axisOrPlane;
                                            // Reads the old wear value for the entry's axis before
                                            // overwriting it.
                                            tUndoValItem.OldOffsetValue = COffsetInterface.ToolOffsetTurn.Wear[iChannelDB, posSetDataForDB, tOffWearAxis_List[iBuf].axisOrPlane, FirstTable];
                                        }
                                        // Stores the wear value for one axis. Other axes of the
                                        // same offset change only if the file lists them.
                                        COffsetInterface.ToolOffsetTurn.Wear[iChannelDB, posSetDataForDB, tOffWearAxis_List[iBuf].axisOrPlane, FirstTable] = tOffWearAxis_List[iBuf].Value;
                                        if (isEqualChannel)
                                        {
                                            tUndoValItem.NewOffsetValue = COffsetInterface.ToolOffsetTurn.Wear[iChannelDB, posSetDataForDB, tOffWearAxis_List[iBuf].axisOrPlane, FirstTable];
                                            if (tUndoValItem.OldOffsetValue != tUndoValItem.NewOffsetValue)
                                                COffset.WoffToUndoList(tUndoValItem);
                                        }
                                    }
                            }
                        // Wear radius, table A only, stored through RWear with the same
                        // bracketing.
                        if (FirstTable)
                            for (iBuf = 0; iBuf < tOffWearR_List.Count; iBuf++)
                            {
                                comNomber = COffset.CalGlobalToolOffsetNumber(ChannelIndex, tOffWearR_List[iBuf].index, AlnoTo.Parameters.Params.FormTypeEnum.Lathe);
                                if (Config.NewSaveToFram)
                                    posSetDataForDB = tOffWearR_List[iBuf].index;
                                else
                                    posSetDataForDB = comNomber;
                                if (comNomber > -1)
                                    if (tOffWearR_List[iBuf].index < COffsetInterface.ToolOffsetOfChannels[ChannelIndex])
                                    {
                                        if (isEqualChannel)
                                        {
                                            tUndoValItem = new COffset.WoffUndoVal();
                                            tUndoValItem.ChannelIndex = ChannelIndex;
                                            if (FirstTable)
                                                tUndoValItem.Type = COffset.UndoType.TurnIRWear;
                                            else
                                                tUndoValItem.Type = COffset.UndoType.TurnIIRWear;
                                            tUndoValItem.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.WindowCommonImp + sBuf + " <- " + filename;
                                            tUndoValItem.OffsetNumber = tOffWearR_List[iBuf].index;
                                            tUndoValItem.LocalAxisNumber = tOffWearR_List[iBuf].axisOrPlane;
                                            // Old wear radius for undo; the radius store takes no
                                            // axis argument.
                                            tUndoValItem.OldOffsetValue = COffsetInterface.ToolOffsetTurn.RWear[iChannelDB, posSetDataForDB, FirstTable];
                                        }
                                        COffsetInterface.ToolOffsetTurn.RWear[iChannelDB, posSetDataForDB, FirstTable] = tOffWearR_List[iBuf].Value;
                                        if (isEqualChannel)
                                        {
                                            tUndoValItem.NewOffsetValue = COffsetInterface.ToolOffsetTurn.RWear[iChannelDB, posSetDataForDB, FirstTable];
                                            if (tUndoValItem.OldOffsetValue != tUndoValItem.NewOffsetValue)
                                                COffset.WoffToUndoList(tUndoValItem);
                                        }
                                    }
                            }
                    }
                    // Tool point, written only into table A and only while NCAccessProtect[3] is
                    // clear.
                    if (!AlnoTo.Common.State.NCAccessProtect[3] && FirstTable)
                        for (iBuf = 0; iBuf < tOffQ_List.Count; iBuf++)
                        {
                            comNomber = COffset.CalGlobalToolOffsetNumber(ChannelIndex, tOffQ_List[iBuf].index, AlnoTo.Parameters.Params.FormTypeEnum.Lathe);
                            if (Config.NewSaveToFram)
                                posSetDataForDB = tOffQ_List[iBuf].index;
                            else
                                posSetDataForDB = comNomber;
                            if (comNomber > -1)
                                if (tOffQ_List[iBuf].index < COffsetInterface.ToolOffsetOfChannels[ChannelIndex])
                                {
                                    if (isEqualChannel)
                                    {
                                        tUndoValItem = new COffset.WoffUndoVal();
                                        tUndoValItem.ChannelIndex = ChannelIndex;
                                        if (FirstTable)
                                            tUndoValItem.Type = COffset.UndoType.TurnIQ;
                                        else
                                            tUndoValItem.Type = COffset.UndoType.TurnIIQ;
                                        tUndoValItem.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.WindowCommonImp + sBuf + " <- " + filename;
                                        tUndoValItem.OffsetNumber = tOffQ_List[iBuf].index;
                                        tUndoValItem.LocalAxisNumber = tOffQ_List[iBuf].axisOrPlane;
                                        tUndoValItem.OldOffsetValue = COffsetInterface.ToolOffsetTurn.QValue[iChannelDB, posSetDataForDB, FirstTable];
                                    }
                                    // The stored tool point is Value truncated to int, e.g. 3.0
                                    // gives 3. A fractional file value loses its fraction here.
                                    COffsetInterface.ToolOffsetTurn.QValue[iChannelDB, posSetDataForDB, FirstTable] = (int)tOffQ_List[iBuf].Value;
                                    if (isEqualChannel)
                                    {
                                        tUndoValItem.NewOffsetValue = COffsetInterface.ToolOffsetTurn.QValue[iChannelDB, posSetDataForDB, FirstTable];
                                        if (tUndoValItem.OldOffsetValue != tUndoValItem.NewOffsetValue)
                                            COffset.WoffToUndoList(tUndoValItem);
                                    }
                                }
                        }
                    // Comments carry no access-flag condition and are written into either table.
                    // Every comment passes the same global-number and channel-size filter.
                    for (iBuf = 0; iBuf < comment_List.Count; iBuf++)
                    {
                        comNomber = COffset.CalGlobalToolOffsetNumber(ChannelIndex, comment_List[iBuf].index, AlnoTo.Parameters.Params.FormTypeEnum.Lathe);
                        if (Config.NewSaveToFram)
                            posSetDataForDB = comment_List[iBuf].index;
                        else
                            posSetDataForDB = comNomber;
                        if (comNomber > -1)
                            if (comment_List[iBuf].index < COffsetInterface.ToolOffsetOfChannels[ChannelIndex])
                            {
                                if (isEqualChannel)
                                {
                                    tUndoValItem = new COffset.WoffUndoVal();
                                    tUndoValItem.ChannelIndex = ChannelIndex;
                                    if (FirstTable)
                                        tUndoValItem.Type = COffset.UndoType.TurnIComment;
                                    else
                                        tUndoValItem.Type = COffset.UndoType.TurnIIComment;
                                    tUndoValItem.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.WindowCommonImp + sBuf + " <- " + filename;
                                    tUndoValItem.OffsetNumber = comment_List[iBuf].index;
                                    // Undo of comments uses the text fields of the record instead
                                    // of the numeric ones.
                                    tUndoValItem.OldCommentValue = COffsetInterface.ToolOffsetTurn.Comment[iChannelDB, posSetDataForDB, FirstTable];
                                }
                                COffsetInterface.ToolOffsetTurn.Comment[iChannelDB, posSetDataForDB, FirstTable] = comment_List[iBuf].Text;
                                if (isEqualChannel)
                                {
                                    tUndoValItem.NewCommentValue = COffsetInterface.ToolOffsetTurn.Comment[iChannelDB, posSetDataForDB, FirstTable];
                                    // String comparison by value: a comment re-imported unchanged
                                    // creates no undo entry.
                                    if (tUndoValItem.OldCommentValue != tUndoValItem.NewCommentValue)
                                        COffset.WoffToUndoList(tUndoValItem);
                                }
                            }
                    }

                    //----------- 4.7 Tool Include (Tool data for solid) -----------
                    if (!AlnoTo.Common.State.NCAccessProtect[3] && FirstTable)
                    {
                        // Buffers for the ref getters. The enum variables receive the current type
                        // and direction, and iBuf2 receives the subtype; each is overwritten on
                        // every read.
                        AlnoTo.Direct.Channel.ToolSolid.eToolSolidType toolSolidType = 0;
                        AlnoTo.Direct.Channel.ToolSolidLathe.eSolidToolDir toolSolidDir = 0;
                        int iBuf2 = 0;
                        // The solid-tool loops call ToolSolidLathe Get/Set methods with the
                        // channel and position chosen as above. Each nonzero return is logged with
                        // a call-specific tag, and the loop moves on.
                        for (iBuf = 0; iBuf < toolSolidType_List.Count; iBuf++)
                        {
                            comNomber = COffset.CalGlobalToolOffsetNumber(ChannelIndex, toolSolidType_List[iBuf].index, AlnoTo.Parameters.Params.FormTypeEnum.Lathe);
                            if (Config.NewSaveToFram)
                                posSetDataForDB = toolSolidType_List[iBuf].index;
                            else
                                posSetDataForDB = comNomber;
                            if (comNomber > -1)
                                if (toolSolidType_List[iBuf].index < COffsetInterface.ToolOffsetOfChannels[ChannelIndex])
                                {
                                    if (isEqualChannel)
                                    {
                                        tUndoValItem = new COffset.WoffUndoVal();
                                        tUndoValItem.ChannelIndex = ChannelIndex;
                                        tUndoValItem.Type = COffset.UndoType.TurnTType;
                                        tUndoValItem.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.WindowCommonImp + sBuf + " <- " + filename;
                                        tUndoValItem.OffsetNumber = toolSolidType_List[iBuf].index;
                                        // The old type is taken only when the read succeeds. The
                                        // enum is cast to int to fit the numeric undo field.
                                        iErrLocal = AlnoTo.Direct.Channel.ToolSolidLathe.GetToolSolidLathe_Type(iChannelDB, posSetDataForDB, ref toolSolidType);
                                        if (iErrLocal != 0)
                                            MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 53 I:" + posSetDataForDB + " ch:" + iChannelDB + " ret" + iErrLocal);
                                        else
                                            tUndoValItem.OldOffsetValue = (int)toolSolidType;
                                    }
                                    // The integer code stored in axisOrPlane is cast to
                                    // eToolSolidType and written as the tool type.
                                    iErrLocal = AlnoTo.Direct.Channel.ToolSolidLathe.SetToolSolidLathe_Type(iChannelDB, posSetDataForDB, (AlnoTo.Direct.Channel.ToolSolid.eToolSolidType)toolSolidType_List[iBuf].axisOrPlane);
                                    if (iErrLocal != 0)
                                        MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 54 I:" + posSetDataForDB + " ch:" + iChannelDB + " ret" + iErrLocal);
                                    if (isEqualChannel)
                                    {
                                        // The type is read back after the write, so the undo
                                        // record reflects what the store accepted rather than the
                                        // file's code.
                                        iErrLocal = AlnoTo.Direct.Channel.ToolSolidLathe.GetToolSolidLathe_Type(iChannelDB, posSetDataForDB, ref toolSolidType);
                                        if (iErrLocal != 0)
                                            MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 53 I:" + posSetDataForDB + " ch:" + iChannelDB + " ret" + iErrLocal);
                                        else
                                            tUndoValItem.NewOffsetValue = (int)toolSolidType;
                                        if (tUndoValItem.OldOffsetValue != tUndoValItem.NewOffsetValue)
                                            COffset.WoffToUndoList(tUndoValItem);
                                    }
                                }
                        }
                        // Subtype entries pass the integer code from axisOrPlane without an enum
                        // cast.
                        for (iBuf = 0; iBuf < toolSolidTypeSub_List.Count; iBuf++)
                        {
                            comNomber = COffset.CalGlobalToolOffsetNumber(ChannelIndex, toolSolidTypeSub_List[iBuf].index, AlnoTo.Parameters.Params.FormTypeEnum.Lathe);
                            if (Config.NewSaveToFram)
                                posSetDataForDB = toolSolidTypeSub_List[iBuf].index;
                            else
                                posSetDataForDB = comNomber;
                            if (comNomber > -1)
                                if (toolSolidTypeSub_List[iBuf].index < COffsetInterface.ToolOffsetOfChannels[ChannelIndex])
                                {
                                    if (isEqualChannel)
                                    {
                                        tUndoValItem = new COffset.WoffUndoVal();
                                        tUndoValItem.ChannelIndex = ChannelIndex;
                                        tUndoValItem.Type = COffset.UndoType.TurnTTypeSub;
                                        tUndoValItem.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.WindowCommonImp + sBuf + " <- " + filename;
                                        tUndoValItem.OffsetNumber = toolSolidTypeSub_List[iBuf].index;
                                        // Old subtype read into iBuf2. On success it becomes the
                                        // undo record's old value.
                                        iErrLocal = AlnoTo.Direct.Channel.ToolSolidLathe.GetToolTypeSub(iChannelDB, posSetDataForDB, ref iBuf2);
                                        if (iErrLocal != 0)
                                            MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 55 I:" + posSetDataForDB + " ch:" + iChannelDB + " ret" + iErrLocal);
                                        else
                                            tUndoValItem.OldOffsetValue = iBuf2;
                                    }
                                    // Writes the subtype code taken from axisOrPlane for this
                                    // offset.
                                    iErrLocal = AlnoTo.Direct.Channel.ToolSolidLathe.SetToolTypeSub(iChannelDB, posSetDataForDB, toolSolidTypeSub_List[iBuf].axisOrPlane);
                                    if (iErrLocal != 0)
                                        MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 56 I:" + posSetDataForDB + " ch:" + iChannelDB + " ret" + iErrLocal);
                                    if (isEqualChannel)
                                    {
                                        iErrLocal = AlnoTo.Direct.Channel.ToolSolidLathe.GetToolTypeSub(iChannelDB, posSetDataForDB, ref iBuf2);
                                        if (iErrLocal != 0)
                                            MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 55 I:" + posSetDataForDB + " ch:" + iChannelDB + " ret" + iErrLocal);
                                        else
                                            tUndoValItem.NewOffsetValue = iBuf2;
                                        if (tUndoValItem.OldOffsetValue != tUndoValItem.NewOffsetValue)
                                            COffset.WoffToUndoList(tUndoValItem);
                                    }
                                }
                        }
                        // Direction entries cast the integer code to eSolidToolDir before writing.
                        for (iBuf = 0; iBuf < toolSolidDir_List.Count; iBuf++)
                        {
                            comNomber = COffset.CalGlobalToolOffsetNumber(ChannelIndex, toolSolidDir_List[iBuf].index, AlnoTo.Parameters.Params.FormTypeEnum.Lathe);
                            if (Config.NewSaveToFram)
                                posSetDataForDB = toolSolidDir_List[iBuf].index;
                            else
                                posSetDataForDB = comNomber;
                            if (comNomber > -1)
                                if (toolSolidDir_List[iBuf].index < COffsetInterface.ToolOffsetOfChannels[ChannelIndex])
                                {
                                    if (isEqualChannel)
                                    {
                                        tUndoValItem = new COffset.WoffUndoVal();
                                        tUndoValItem.ChannelIndex = ChannelIndex;
                                        tUndoValItem.Type = COffset.UndoType.TurnTDir;
                                        tUndoValItem.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.WindowCommonImp + sBuf + " <- " + filename;
                                        tUndoValItem.OffsetNumber = toolSolidDir_List[iBuf].index;
                                        // Old direction for undo, stored as its integer value.
                                        iErrLocal = AlnoTo.Direct.Channel.ToolSolidLathe.GetToolDir(iChannelDB, posSetDataForDB, ref toolSolidDir);
                                        if (iErrLocal != 0)
                                            MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 51 I:" + posSetDataForDB + " ch:" + iChannelDB + " ret" + iErrLocal);
                                        else
                                            tUndoValItem.OldOffsetValue = (int)toolSolidDir;
                                    }
                                    // Writes the direction enum made from the file's integer code.
                                    iErrLocal = AlnoTo.Direct.Channel.ToolSolidLathe.SetToolDir(iChannelDB, posSetDataForDB, (AlnoTo.Direct.Channel.ToolSolidLathe.eSolidToolDir)toolSolidDir_List[iBuf].axisOrPlane);
                                    if (iErrLocal != 0)
                                        MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 52 I:" + posSetDataForDB + " ch:" + iChannelDB + " ret" + iErrLocal);
                                    if (isEqualChannel)
                                    {
                                        iErrLocal = AlnoTo.Direct.Channel.ToolSolidLathe.GetToolDir(iChannelDB, posSetDataForDB, ref toolSolidDir);
                                        if (iErrLocal != 0)
                                            MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 51 I:" + posSetDataForDB + " ch:" + iChannelDB + " ret" + iErrLocal);
                                        else
                                            tUndoValItem.NewOffsetValue = (int)toolSolidDir;
                                        if (tUndoValItem.OldOffsetValue != tUndoValItem.NewOffsetValue)
                                            COffset.WoffToUndoList(tUndoValItem);
                                    }
                                }
                        }
                        // Angle entries write Value directly; no unit factor was applied at parse
                        // time.
                        for (iBuf = 0; iBuf < toolSolidAngle_List.Count; iBuf++)
                        {
                            comNomber = COffset.CalGlobalToolOffsetNumber(ChannelIndex, toolSolidAngle_List[iBuf].index, AlnoTo.Parameters.Params.FormTypeEnum.Lathe);
                            if (Config.NewSaveToFram)
                                posSetDataForDB = toolSolidAngle_List[iBuf].index;
                            else
                                posSetDataForDB = comNomber;
                            if (comNomber > -1)
                                if (toolSolidAngle_List[iBuf].index < COffsetInterface.ToolOffsetOfChannels[ChannelIndex])
                                {
                                    if (isEqualChannel)
                                    {
                                        tUndoValItem = new COffset.WoffUndoVal();
                                        tUndoValItem.ChannelIndex = ChannelIndex;
                                        tUndoValItem.Type = COffset.UndoType.TurnTAngle;
                                        tUndoValItem.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.WindowCommonImp + sBuf + " <- " + filename;
                                        tUndoValItem.OffsetNumber = toolSolidAngle_List[iBuf].index;
                                        // The getter fills the undo record's OldOffsetValue by
                                        // reference, so no intermediate variable is needed.
                                        iErrLocal = AlnoTo.Direct.Channel.ToolSolidLathe.GetFormAngle(iChannelDB, posSetDataForDB, ref tUndoValItem.OldOffsetValue);
                                        if (iErrLocal != 0)
                                            MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 71 I:" + posSetDataForDB + " ch:" + iChannelDB + " ret" + iErrLocal);
                                    }
                                    // Stores the solid-tool angle for this offset.
                                    iErrLocal = AlnoTo.Direct.Channel.ToolSolidLathe.SetFormAngle(iChannelDB, posSetDataForDB, toolSolidAngle_List[iBuf].Value);
                                    if (iErrLocal != 0)
                                        MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 72 I:" + posSetDataForDB + " ch:" + iChannelDB + " ret" + iErrLocal);
                                    if (isEqualChannel)
                                    {
                                        // Read-back fills NewOffsetValue by reference; the
                                        // comparison below then decides whether an undo step is
                                        // pushed.
                                        iErrLocal = AlnoTo.Direct.Channel.ToolSolidLathe.GetFormAngle(iChannelDB, posSetDataForDB, ref tUndoValItem.NewOffsetValue);
                                        if (iErrLocal != 0)
                                            MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 71 I:" + posSetDataForDB + " ch:" + iChannelDB + " ret" + iErrLocal);
                                        if (tUndoValItem.OldOffsetValue != tUndoValItem.NewOffsetValue)
                                            COffset.WoffToUndoList(tUndoValItem);
                                    }
                                }
                        }
                        // Values parsed from TOOLANGLEB are stored through the LengthExtraE getter
                        // and setter, with undo type TurnTExtraE.
                        for (iBuf = 0; iBuf < toolSolidAngleB_List.Count; iBuf++)
                        {
                            comNomber = COffset.CalGlobalToolOffsetNumber(ChannelIndex, toolSolidAngleB_List[iBuf].index, AlnoTo.Parameters.Params.FormTypeEnum.Lathe);
                            if (Config.NewSaveToFram)
                                posSetDataForDB = toolSolidAngleB_List[iBuf].index;
                            else
                                posSetDataForDB = comNomber;
                            if (comNomber > -1)
                                if (toolSolidAngleB_List[iBuf].index < COffsetInterface.ToolOffsetOfChannels[ChannelIndex])
                                {
                                    if (isEqualChannel)
                                    {
                                        tUndoValItem = new COffset.WoffUndoVal();
                                        tUndoValItem.ChannelIndex = ChannelIndex;
                                        tUndoValItem.Type = COffset.UndoType.TurnTExtraE;
                                        tUndoValItem.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.WindowCommonImp + sBuf + " <- " + filename;
                                        tUndoValItem.OffsetNumber = toolSolidAngleB_List[iBuf].index;
                                        // Old value for the TOOLANGLEB entry, read through
                                        // GetLengthExtraE by reference.
                                        iErrLocal = AlnoTo.Direct.Channel.ToolSolidLathe.GetLengthExtraE(iChannelDB, posSetDataForDB, ref tUndoValItem.OldOffsetValue);
                                        if (iErrLocal != 0)
                                            MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 59 I:" + posSetDataForDB + " ch:" + iChannelDB + " ret" + iErrLocal);
                                    }
                                    // Writes the TOOLANGLEB value without a unit factor, since
                                    // kind 12 was stored unscaled.
                                    iErrLocal = AlnoTo.Direct.Channel.ToolSolidLathe.SetLengthExtraE(iChannelDB, posSetDataForDB, toolSolidAngleB_List[iBuf].Value);
                                    if (iErrLocal != 0)
                                        MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 60 I:" + posSetDataForDB + " ch:" + iChannelDB + " ret" + iErrLocal);
                                    if (isEqualChannel)
                                    {
                                        iErrLocal = AlnoTo.Direct.Channel.ToolSolidLathe.GetLengthExtraE(iChannelDB, posSetDataForDB, ref tUndoValItem.NewOffsetValue);
                                        if (iErrLocal != 0)
                                            MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 59 I:" + posSetDataForDB + " ch:" + iChannelDB + " ret" + iErrLocal);
                                        if (tUndoValItem.OldOffsetValue != tUndoValItem.NewOffsetValue)
                                            COffset.WoffToUndoList(tUndoValItem);
                                    }
                                }
                        }
                        // Thickness values already carry the G20/G21 factor from parsing.
                        for (iBuf = 0; iBuf < toolSolidThickness_List.Count; iBuf++)
                        {
                            comNomber = COffset.CalGlobalToolOffsetNumber(ChannelIndex, toolSolidThickness_List[iBuf].index, AlnoTo.Parameters.Params.FormTypeEnum.Lathe);
                            if (Config.NewSaveToFram)
                                posSetDataForDB = toolSolidThickness_List[iBuf].index;
                            else
                                posSetDataForDB = comNomber;
                            if (comNomber > -1)
                                if (toolSolidThickness_List[iBuf].index < COffsetInterface.ToolOffsetOfChannels[ChannelIndex])
                                {
                                    if (isEqualChannel)
                                    {
                                        tUndoValItem = new COffset.WoffUndoVal();
                                        tUndoValItem.ChannelIndex = ChannelIndex;
                                        tUndoValItem.Type = COffset.UndoType.TurnTThick;
                                        tUndoValItem.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.WindowCommonImp + sBuf + " <- " + filename;
                                        tUndoValItem.OffsetNumber = toolSolidThickness_List[iBuf].index;
                                        // Old thickness read by reference into the undo record.
                                        iErrLocal = AlnoTo.Direct.Channel.ToolSolidLathe.GetThickness(iChannelDB, posSetDataForDB, ref tUndoValItem.OldOffsetValue);
                                        if (iErrLocal != 0)
                                            MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 65 I:" + posSetDataForDB + " ch:" + iChannelDB + " ret" + iErrLocal);
                                    }
                                    // Stores the scaled thickness for this offset.
                                    iErrLocal = AlnoTo.Direct.Channel.ToolSolidLathe.SetThickness(iChannelDB, posSetDataForDB, toolSolidThickness_List[iBuf].Value);
                                    if (iErrLocal != 0)
                                        MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 66 I:" + posSetDataForDB + " ch:" + iChannelDB + " ret" + iErrLocal);
                                    if (isEqualChannel)
                                    {
                                        iErrLocal = AlnoTo.Direct.Channel.ToolSolidLathe.GetThickness(iChannelDB, posSetDataForDB, ref tUndoValItem.NewOffsetValue);
                                        if (iErrLocal != 0)
                                            MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 65 I:" + posSetDataForDB + " ch:" + iChannelDB + " ret" + iErrLocal);
                                        if (tUndoValItem.OldOffsetValue != tUndoValItem.NewOffsetValue)
                                            COffset.WoffToUndoList(tUndoValItem);
                                    }
                                }
                        }
                        // Inner diameter entries (TOOLINNERD) are written through SetDiameter.
                        for (iBuf = 0; iBuf < toolSolidInnerDiameter_List.Count; iBuf++)
                        {
                            comNomber = COffset.CalGlobalToolOffsetNumber(ChannelIndex, toolSolidInnerDiameter_List[iBuf].index, AlnoTo.Parameters.Params.FormTypeEnum.Lathe);
                            if (Config.NewSaveToFram)
                                posSetDataForDB = toolSolidInnerDiameter_List[iBuf].index;
                            else
                                posSetDataForDB = comNomber;
                            if (comNomber > -1)
                                if (toolSolidInnerDiameter_List[iBuf].index < COffsetInterface.ToolOffsetOfChannels[ChannelIndex])
                                {
                                    if (isEqualChannel)
                                    {
                                        tUndoValItem = new COffset.WoffUndoVal();
                                        tUndoValItem.ChannelIndex = ChannelIndex;
                                        tUndoValItem.Type = COffset.UndoType.TurnTDia;
                                        tUndoValItem.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.WindowCommonImp + sBuf + " <- " + filename;
                                        tUndoValItem.OffsetNumber = toolSolidInnerDiameter_List[iBuf].index;
                                        // Old diameter for undo, read by reference.
                                        iErrLocal = AlnoTo.Direct.Channel.ToolSolidLathe.GetDiameter(iChannelDB, posSetDataForDB, ref tUndoValItem.OldOffsetValue);
                                        if (iErrLocal != 0)
                                            MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 57 I:" + posSetDataForDB + " ch:" + iChannelDB + " ret" + iErrLocal);
                                    }
                                    // Stores the inner diameter with its unit factor already
                                    // applied.
                                    iErrLocal = AlnoTo.Direct.Channel.ToolSolidLathe.SetDiameter(iChannelDB, posSetDataForDB, toolSolidInnerDiameter_List[iBuf].Value);
                                    if (iErrLocal != 0)
                                        MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 58 I:" + posSetDataForDB + " ch:" + iChannelDB + " ret" + iErrLocal);
                                    if (isEqualChannel)
                                    {
                                        iErrLocal = AlnoTo.Direct.Channel.ToolSolidLathe.GetDiameter(iChannelDB, posSetDataForDB, ref tUndoValItem.NewOffsetValue);
                                        if (iErrLocal != 0)
                                            MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 57 I:" + posSetDataForDB + " ch:" + iChannelDB + " ret" + iErrLocal);
                                        if (tUndoValItem.OldOffsetValue != tUndoValItem.NewOffsetValue)
                                            COffset.WoffToUndoList(tUndoValItem);
                                    }
                                }
                        }
                        // Cutting length values are scaled lengths and are written through
                        // SetCutLength.
                        for (iBuf = 0; iBuf < toolSolidCutLength_List.Count; iBuf++)
                        {
                            comNomber = COffset.CalGlobalToolOffsetNumber(ChannelIndex, toolSolidCutLength_List[iBuf].index, AlnoTo.Parameters.Params.FormTypeEnum.Lathe);
                            if (Config.NewSaveToFram)
                                posSetDataForDB = toolSolidCutLength_List[iBuf].index;
                            else
                                posSetDataForDB = comNomber;
                            if (comNomber > -1)
                                if (toolSolidCutLength_List[iBuf].index < COffsetInterface.ToolOffsetOfChannels[ChannelIndex])
                                {
                                    if (isEqualChannel)
                                    {
                                        tUndoValItem = new COffset.WoffUndoVal();
                                        tUndoValItem.ChannelIndex = ChannelIndex;
                                        tUndoValItem.Type = COffset.UndoType.TurnTCLength;
                                        tUndoValItem.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.WindowCommonImp + sBuf + " <- " + filename;
                                        tUndoValItem.OffsetNumber = toolSolidCutLength_List[iBuf].index;
                                        // Old cutting length read by reference into the undo
                                        // record.
                                        iErrLocal = AlnoTo.Direct.Channel.ToolSolidLathe.GetCutLength(iChannelDB, posSetDataForDB, ref tUndoValItem.OldOffsetValue);
                                        if (iErrLocal != 0)
                                            MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 63 I:" + posSetDataForDB + " ch:" + iChannelDB + " ret" + iErrLocal);
                                    }
                                    // Stores the cutting length for this offset.
                                    iErrLocal = AlnoTo.Direct.Channel.ToolSolidLathe.SetCutLength(iChannelDB, posSetDataForDB, toolSolidCutLength_List[iBuf].Value);
                                    if (iErrLocal != 0)
                                        MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 64 I:" + posSetDataForDB + " ch:" + iChannelDB + " ret" + iErrLocal);
                                    if (isEqualChannel)
                                    {
                                        iErrLocal = AlnoTo.Direct.Channel.ToolSolidLathe.GetCutLength(iChannelDB, posSetDataForDB, ref tUndoValItem.NewOffsetValue);
                                        if (iErrLocal != 0)
                                            MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 63 I:" + posSetDataForDB + " ch:" + iChannelDB + " ret" + iErrLocal);
                                        if (tUndoValItem.OldOffsetValue != tUndoValItem.NewOffsetValue)
                                            COffset.WoffToUndoList(tUndoValItem);
                                    }
                                }
                        }
                        // Cutting width follows the same pattern as the cutting length.
                        for (iBuf = 0; iBuf < toolSolidCutWidth_List.Count; iBuf++)
                        {
                            comNomber = COffset.CalGlobalToolOffsetNumber(ChannelIndex, toolSolidCutWidth_List[iBuf].index, AlnoTo.Parameters.Params.FormTypeEnum.Lathe);
                            if (Config.NewSaveToFram)
                                posSetDataForDB = toolSolidCutWidth_List[iBuf].index;
                            else
                                posSetDataForDB = comNomber;
                            if (comNomber > -1)
                                if (toolSolidCutWidth_List[iBuf].index < COffsetInterface.ToolOffsetOfChannels[ChannelIndex])
                                {
                                    if (isEqualChannel)
                                    {
                                        tUndoValItem = new COffset.WoffUndoVal();
                                        tUndoValItem.ChannelIndex = ChannelIndex;
                                        tUndoValItem.Type = COffset.UndoType.TurnTCWidth;
                                        tUndoValItem.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.WindowCommonImp + sBuf + " <- " + filename;
                                        tUndoValItem.OffsetNumber = toolSolidCutWidth_List[iBuf].index;
                                        // Old cutting width read by reference into the undo
                                        // record.
                                        iErrLocal = AlnoTo.Direct.Channel.ToolSolidLathe.GetCutWidth(iChannelDB, posSetDataForDB, ref tUndoValItem.OldOffsetValue);
                                        if (iErrLocal != 0)
                                            MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 61 I:" + posSetDataForDB + " ch:" + iChannelDB + " ret" + iErrLocal);
                                    }
                                    // Stores the scaled cutting width.
                                    iErrLocal = AlnoTo.Direct.Channel.ToolSolidLathe.SetCutWidth(iChannelDB, posSetDataForDB, toolSolidCutWidth_List[iBuf].Value);
                                    if (iErrLocal != 0)
                                        MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 62 I:" + posSetDataForDB + " ch:" + iChannelDB + " ret" + iErrLocal);
                                    if (isEqualChannel)
                                    {
                                        iErrLocal = AlnoTo.Direct.Channel.ToolSolidLathe.GetCutWidth(iChannelDB, posSetDataForDB, ref tUndoValItem.NewOffsetValue);
                                        if (iErrLocal != 0)
                                            MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 61 I:" + posSetDataForDB + " ch:" + iChannelDB + " ret" + iErrLocal);
                                        if (tUndoValItem.OldOffsetValue != tUndoValItem.NewOffsetValue)
                                            COffset.WoffToUndoList(tUndoValItem);
                                    }
                                }
                        }
                        // Extra correction C (TOOLEXTRAC) is written through SetLengthExtraC.
                        for (iBuf = 0; iBuf < extraCorrectionC_List.Count; iBuf++)
                        {
                            comNomber = COffset.CalGlobalToolOffsetNumber(ChannelIndex, extraCorrectionC_List[iBuf].index, AlnoTo.Parameters.Params.FormTypeEnum.Lathe);
                            if (Config.NewSaveToFram)
                                posSetDataForDB = extraCorrectionC_List[iBuf].index;
                            else
                                posSetDataForDB = comNomber;
                            if (comNomber > -1)
                                if (extraCorrectionC_List[iBuf].index < COffsetInterface.ToolOffsetOfChannels[ChannelIndex])
                                {
                                    if (isEqualChannel)
                                    {
                                        tUndoValItem = new COffset.WoffUndoVal();
                                        tUndoValItem.ChannelIndex = ChannelIndex;
                                        tUndoValItem.Type = COffset.UndoType.TurnTExtraC;
                                        tUndoValItem.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.WindowCommonImp + sBuf + " <- " + filename;
                                        tUndoValItem.OffsetNumber = extraCorrectionC_List[iBuf].index;
                                        // Old extra correction C read by reference into the undo
                                        // record.
                                        iErrLocal = AlnoTo.Direct.Channel.ToolSolidLathe.GetLengthExtraC(iChannelDB, posSetDataForDB, ref tUndoValItem.OldOffsetValue);
                                        if (iErrLocal != 0)
                                            MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 67 I:" + posSetDataForDB + " ch:" + iChannelDB + " ret" + iErrLocal);
                                    }
                                    // Stores extra correction C with its unit factor applied.
                                    iErrLocal = AlnoTo.Direct.Channel.ToolSolidLathe.SetLengthExtraC(iChannelDB, posSetDataForDB, extraCorrectionC_List[iBuf].Value);
                                    if (iErrLocal != 0)
                                        MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 68 I:" + posSetDataForDB + " ch:" + iChannelDB + " ret" + iErrLocal);
                                    if (isEqualChannel)
                                    {
                                        iErrLocal = AlnoTo.Direct.Channel.ToolSolidLathe.GetLengthExtraC(iChannelDB, posSetDataForDB, ref tUndoValItem.NewOffsetValue);
                                        if (iErrLocal != 0)
                                            MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 67 I:" + posSetDataForDB + " ch:" + iChannelDB + " ret" + iErrLocal);
                                        if (tUndoValItem.OldOffsetValue != tUndoValItem.NewOffsetValue)
                                            COffset.WoffToUndoList(tUndoValItem);
                                    }
                                }
                        }
                        // Extra correction D (TOOLEXTRAD) is written through SetLengthExtraD.
                        for (iBuf = 0; iBuf < extraCorrectionD_List.Count; iBuf++)
                        {
                            comNomber = COffset.CalGlobalToolOffsetNumber(ChannelIndex, extraCorrectionD_List[iBuf].index, AlnoTo.Parameters.Params.FormTypeEnum.Lathe);
                            if (Config.NewSaveToFram)
                                posSetDataForDB = extraCorrectionD_List[iBuf].index;
                            else
                                posSetDataForDB = comNomber;
                            if (comNomber > -1)
                                if (extraCorrectionD_List[iBuf].index < COffsetInterface.ToolOffsetOfChannels[ChannelIndex])
                                {
                                    if (isEqualChannel)
                                    {
                                        tUndoValItem = new COffset.WoffUndoVal();
                                        tUndoValItem.ChannelIndex = ChannelIndex;
                                        tUndoValItem.Type = COffset.UndoType.TurnTExtraD;
                                        tUndoValItem.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.WindowCommonImp + sBuf + " <- " + filename;
                                        tUndoValItem.OffsetNumber = extraCorrectionD_List[iBuf].index;
                                        // Old extra correction D read by reference into the undo
                                        // record.
                                        iErrLocal = AlnoTo.Direct.Channel.ToolSolidLathe.GetLengthExtraD(iChannelDB, posSetDataForDB, ref tUndoValItem.OldOffsetValue);
                                        if (iErrLocal != 0)
                                            MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 69 I:" + posSetDataForDB + " ch:" + iChannelDB + " ret" + iErrLocal);
                                    }
                                    // Stores extra correction D for this offset.
                                    iErrLocal = AlnoTo.Direct.Channel.ToolSolidLathe.SetLengthExtraD(iChannelDB, posSetDataForDB, extraCorrectionD_List[iBuf].Value);
                                    if (iErrLocal != 0)
                                        MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 70 I:" + posSetDataForDB + " ch:" + iChannelDB + " ret" + iErrLocal);
                                    if (isEqualChannel)
                                    {
                                        iErrLocal = AlnoTo.Direct.Channel.ToolSolidLathe.GetLengthExtraD(iChannelDB, posSetDataForDB, ref tUndoValItem.NewOffsetValue);
                                        if (iErrLocal != 0)
                                            MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 69 I:" + posSetDataForDB + " ch:" + iChannelDB + " ret" + iErrLocal);
                                        if (tUndoValItem.OldOffsetValue != tUndoValItem.NewOffsetValue)
                                            COffset.WoffToUndoList(tUndoValItem);
                                    }
                                }
                        }
                        //----------- 4.7 Tool Decorator (tool holder) -----------
                        AlnoTo.Direct.Channel.ToolHolderLathe.eToolHolder toolSolidHolder;
                        // Starts at None. A failed read below resets it to None, so the undo
                        // record never holds a value left from an earlier entry.
                        toolSolidHolder = AlnoTo.Direct.Channel.ToolHolderLathe.eToolHolder.None;
                        for (iBuf = 0; iBuf < toolHolderType_List.Count; iBuf++)
                        {
                            comNomber = COffset.CalGlobalToolOffsetNumber(ChannelIndex, toolHolderType_List[iBuf].index, AlnoTo.Parameters.Params.FormTypeEnum.Lathe);
                            if (Config.NewSaveToFram)
                                posSetDataForDB = toolHolderType_List[iBuf].index;
                            else
                                posSetDataForDB = comNomber;
                            if (comNomber > -1)
                                if (toolHolderType_List[iBuf].index < COffsetInterface.ToolOffsetOfChannels[ChannelIndex])
                                {
                                    if (isEqualChannel)
                                    {
                                        tUndoValItem = new COffset.WoffUndoVal();
                                        tUndoValItem.ChannelIndex = ChannelIndex;
                                        tUndoValItem.Type = COffset.UndoType.TurnHType;
                                        tUndoValItem.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.WindowCommonImp + sBuf + " <- " + filename;
                                        tUndoValItem.OffsetNumber = toolHolderType_List[iBuf].index;
                                        // Reads the current holder type. On a nonzero return it is
                                        // logged and treated as None.
                                        iErrLocal = AlnoTo.Direct.Channel.ToolHolderLathe.GetLatheType(iChannelDB, posSetDataForDB, ref toolSolidHolder);
                                        if (iErrLocal != 0)
                                        {
                                            MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 101 I:" + posSetDataForDB + " ch:" + iChannelDB + " ret" + iErrLocal);
                                            toolSolidHolder = AlnoTo.Direct.Channel.ToolHolderLathe.eToolHolder.None;
                                        }
                                        // The old holder type is recorded twice, as PlaneNumber
                                        // and as OldOffsetValue.
                                        tUndoValItem.PlaneNumber = (int)toolSolidHolder;
                                        tUndoValItem.OldOffsetValue = (int)toolSolidHolder;
                                    }
                                    // The integer code in axisOrPlane is cast to eToolHolder and
                                    // written as the holder type.
                                    iErrLocal = AlnoTo.Direct.Channel.ToolHolderLathe.SetLatheType(iChannelDB, posSetDataForDB, (AlnoTo.Direct.Channel.ToolHolderLathe.eToolHolder)toolHolderType_List[iBuf].axisOrPlane);
                                    if (iErrLocal != 0)
                                        MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 102 I:" + posSetDataForDB + " ch:" + iChannelDB + " ret" + iErrLocal);
                                    if (isEqualChannel)
                                    {
                                        // The read-back after the write also falls back to None on
                                        // failure, so the change test compares two defined values.
                                        iErrLocal = AlnoTo.Direct.Channel.ToolHolderLathe.GetLatheType(iChannelDB, posSetDataForDB, ref toolSolidHolder);
                                        if (iErrLocal != 0)
                                        {
                                            MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 101 I:" + posSetDataForDB + " ch:" + iChannelDB + " ret" + iErrLocal);
                                            toolSolidHolder = AlnoTo.Direct.Channel.ToolHolderLathe.eToolHolder.None;
                                        }
                                        tUndoValItem.NewOffsetValue = (int)toolSolidHolder;
                                        if (tUndoValItem.OldOffsetValue != tUndoValItem.NewOffsetValue)
                                            COffset.WoffToUndoList(tUndoValItem);
                                    }
                                }
                        }
                        // Holder dimensions share one accessor pair,
                        // GetLathePartData/SetLathePartData, told apart by an eToolHolderPartItem
                        // member. HOLDERHEIGHT maps to HolderHeight.
                        for (iBuf = 0; iBuf < toolHolderHeight_List.Count; iBuf++)
                        {
                            comNomber = COffset.CalGlobalToolOffsetNumber(ChannelIndex, toolHolderHeight_List[iBuf].index, AlnoTo.Parameters.Params.FormTypeEnum.Lathe);
                            if (Config.NewSaveToFram)
                                posSetDataForDB = toolHolderHeight_List[iBuf].index;
                            else
                                posSetDataForDB = comNomber;
                            if (comNomber > -1)
                                if (toolHolderHeight_List[iBuf].index < COffsetInterface.ToolOffsetOfChannels[ChannelIndex])
                                {
                                    // Tag number used in this loop's log text: reads log iBufERR
                                    // and the write logs iBufERR + 1. Every holder-dimension loop
                                    // has its own base.
                                    int iBufERR = 103;
                                    if (isEqualChannel)
                                    {
                                        tUndoValItem = new COffset.WoffUndoVal();
                                        tUndoValItem.ChannelIndex = ChannelIndex;
                                        tUndoValItem.Type = COffset.UndoType.TurnHHeigtht;
                                        tUndoValItem.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.WindowCommonImp + sBuf + " <- " + filename;
                                        tUndoValItem.OffsetNumber = toolHolderHeight_List[iBuf].index;
                                        // Old height read by reference into the undo record.
                                        iErrLocal = AlnoTo.Direct.Channel.ToolHolderLathe.GetLathePartData(iChannelDB, posSetDataForDB, AlnoTo.Direct.Channel.ToolHolderLathe.eToolHolderPartItem.HolderHeight, ref tUndoValItem.OldOffsetValue);
                                        if (iErrLocal != 0)
                                            MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex " + iBufERR + " I:" + posSetDataForDB + " ch:" + iChannelDB + " ret" + iErrLocal);
                                    }
                                    // Stores the scaled holder height.
                                    iErrLocal = AlnoTo.Direct.Channel.ToolHolderLathe.SetLathePartData(iChannelDB, posSetDataForDB, AlnoTo.Direct.Channel.ToolHolderLathe.eToolHolderPartItem.HolderHeight, toolHolderHeight_List[iBuf].Value);
                                    if (iErrLocal != 0)
                                        MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex " + (iBufERR + 1) + " I:" + posSetDataForDB + " ch:" + iChannelDB + " ret" + iErrLocal);
                                    if (isEqualChannel)
                                    {
                                        iErrLocal = AlnoTo.Direct.Channel.ToolHolderLathe.GetLathePartData(iChannelDB, posSetDataForDB, AlnoTo.Direct.Channel.ToolHolderLathe.eToolHolderPartItem.HolderHeight, ref tUndoValItem.NewOffsetValue);
                                        if (iErrLocal != 0)
                                            MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex " + iBufERR + " I:" + posSetDataForDB + " ch:" + iChannelDB + " ret" + iErrLocal);
                                        if (tUndoValItem.OldOffsetValue != tUndoValItem.NewOffsetValue)
                                            COffset.WoffToUndoList(tUndoValItem);
                                    }
                                }
                        }
                        // HOLDERLENGTH maps to the ShaftLength part item.
                        for (iBuf = 0; iBuf < toolHolderLength_List.Count; iBuf++)
                        {
                            comNomber = COffset.CalGlobalToolOffsetNumber(ChannelIndex, toolHolderLength_List[iBuf].index, AlnoTo.Parameters.Params.FormTypeEnum.Lathe);
                            if (Config.NewSaveToFram)
                                posSetDataForDB = toolHolderLength_List[iBuf].index;
                            else
                                posSetDataForDB = comNomber;
                            if (comNomber > -1)
                                if (toolHolderLength_List[iBuf].index < COffsetInterface.ToolOffsetOfChannels[ChannelIndex])
                                {
                                    int iBufERR = 105;
                                    if (isEqualChannel)
                                    {
                                        tUndoValItem = new COffset.WoffUndoVal();
                                        tUndoValItem.ChannelIndex = ChannelIndex;
                                        tUndoValItem.Type = COffset.UndoType.TurnHLength;
                                        tUndoValItem.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.WindowCommonImp + sBuf + " <- " + filename;
                                        tUndoValItem.OffsetNumber = toolHolderLength_List[iBuf].index;
                                        // Old shaft length read by reference into the undo record.
                                        iErrLocal = AlnoTo.Direct.Channel.ToolHolderLathe.GetLathePartData(iChannelDB, posSetDataForDB, AlnoTo.Direct.Channel.ToolHolderLathe.eToolHolderPartItem.ShaftLength, ref tUndoValItem.OldOffsetValue);
                                        if (iErrLocal != 0)
                                            MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex " + iBufERR + " I:" + posSetDataForDB + " ch:" + iChannelDB + " ret" + iErrLocal);
                                    }
                                    iErrLocal = AlnoTo.Direct.Channel.ToolHolderLathe.SetLathePartData(iChannelDB, posSetDataForDB, AlnoTo.Direct.Channel.ToolHolderLathe.eToolHolderPartItem.ShaftLength, toolHolderLength_List[iBuf].Value);
                                    if (iErrLocal != 0)
                                        MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex " + (iBufERR + 1) + " I:" + posSetDataForDB + " ch:" + iChannelDB + " ret" + iErrLocal);
                                    if (isEqualChannel)
                                    {
                                        iErrLocal = AlnoTo.Direct.Channel.ToolHolderLathe.GetLathePartData(iChannelDB, posSetDataForDB, AlnoTo.Direct.Channel.ToolHolderLathe.eToolHolderPartItem.ShaftLength, ref tUndoValItem.NewOffsetValue);
                                        if (iErrLocal != 0)
                                            MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex " + iBufERR + " I:" + posSetDataForDB + " ch:" + iChannelDB + " ret" + iErrLocal);
                                        if (tUndoValItem.OldOffsetValue != tUndoValItem.NewOffsetValue)
                                            COffset.WoffToUndoList(tUndoValItem);
                                    }
                                }
                        }
                        // HOLDERWIDTHSHAFT maps to the ShaftWidth part item.
                        for (iBuf = 0; iBuf < toolHolderWidthShaft_List.Count; iBuf++)
                        {
                            comNomber = COffset.CalGlobalToolOffsetNumber(ChannelIndex, toolHolderWidthShaft_List[iBuf].index, AlnoTo.Parameters.Params.FormTypeEnum.Lathe);
                            if (Config.NewSaveToFram)
                                posSetDataForDB = toolHolderWidthShaft_List[iBuf].index;
                            else
                                posSetDataForDB = comNomber;
                            if (comNomber > -1)
                                if (toolHolderWidthShaft_List[iBuf].index < COffsetInterface.ToolOffsetOfChannels[ChannelIndex])
                                {
                                    int iBufERR = 107;
                                    if (isEqualChannel)
                                    {
                                        tUndoValItem = new COffset.WoffUndoVal();
                                        tUndoValItem.ChannelIndex = ChannelIndex;
                                        tUndoValItem.Type = COffset.UndoType.TurnHWidth;
                                        tUndoValItem.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.WindowCommonImp + sBuf + " <- " + filename;
                                        tUndoValItem.OffsetNumber = toolHolderWidthShaft_List[iBuf].index;
                                        // Old shaft width read by reference into the undo record.
                                        iErrLocal = AlnoTo.Direct.Channel.ToolHolderLathe.GetLathePartData(iChannelDB, posSetDataForDB, AlnoTo.Direct.Channel.ToolHolderLathe.eToolHolderPartItem.ShaftWidth, ref tUndoValItem.OldOffsetValue);
                                        if (iErrLocal != 0)
                                            MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex " + iBufERR + " I:" + posSetDataForDB + " ch:" + iChannelDB + " ret" + iErrLocal);
                                    }
                                    iErrLocal = AlnoTo.Direct.Channel.ToolHolderLathe.SetLathePartData(iChannelDB, posSetDataForDB, AlnoTo.Direct.Channel.ToolHolderLathe.eToolHolderPartItem.ShaftWidth, toolHolderWidthShaft_List[iBuf].Value);
                                    if (iErrLocal != 0)
                                        MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex " + (iBufERR + 1) + " I:" + posSetDataForDB + " ch:" + iChannelDB + " ret" + iErrLocal);
                                    if (isEqualChannel)
                                    {
                                        iErrLocal = AlnoTo.Direct.Channel.ToolHolderLathe.GetLathePartData(iChannelDB, posSetDataForDB, AlnoTo.Direct.Channel.ToolHolderLathe.eToolHolderPartItem.ShaftWidth, ref tUndoValItem.NewOffsetValue);
                                        if (iErrLocal != 0)
                                            MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex " + iBufERR + " I:" + posSetDataForDB + " ch:" + iChannelDB + " ret" + iErrLocal);
                                        if (tUndoValItem.OldOffsetValue != tUndoValItem.NewOffsetValue)
                                            COffset.WoffToUndoList(tUndoValItem);
                                    }
                                }
                        }
                        // HOLDERLENGTHARBOR maps to the ArborLength part item.
                        for (iBuf = 0; iBuf < toolHolderLengthArbor_List.Count; iBuf++)
                        {
                            comNomber = COffset.CalGlobalToolOffsetNumber(ChannelIndex, toolHolderLengthArbor_List[iBuf].index, AlnoTo.Parameters.Params.FormTypeEnum.Lathe);
                            if (Config.NewSaveToFram)
                                posSetDataForDB = toolHolderLengthArbor_List[iBuf].index;
                            else
                                posSetDataForDB = comNomber;
                            if (comNomber > -1)
                                if (toolHolderLengthArbor_List[iBuf].index < COffsetInterface.ToolOffsetOfChannels[ChannelIndex])
                                {
                                    int iBufERR = 109;
                                    if (isEqualChannel)
                                    {
                                        tUndoValItem = new COffset.WoffUndoVal();
                                        tUndoValItem.ChannelIndex = ChannelIndex;
                                        tUndoValItem.Type = COffset.UndoType.TurnHArbLength;
                                        tUndoValItem.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.WindowCommonImp + sBuf + " <- " + filename;
                                        tUndoValItem.OffsetNumber = toolHolderLengthArbor_List[iBuf].index;
                                        // Old arbor length read by reference into the undo record.
                                        iErrLocal = AlnoTo.Direct.Channel.ToolHolderLathe.GetLathePartData(iChannelDB, posSetDataForDB, AlnoTo.Direct.Channel.ToolHolderLathe.eToolHolderPartItem.ArborLength, ref tUndoValItem.OldOffsetValue);
                                        if (iErrLocal != 0)
                                            MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex " + iBufERR + " I:" + posSetDataForDB + " ch:" + iChannelDB + " ret" + iErrLocal);
                                    }
                                    iErrLocal = AlnoTo.Direct.Channel.ToolHolderLathe.SetLathePartData(iChannelDB, posSetDataForDB, AlnoTo.Direct.Channel.ToolHolderLathe.eToolHolderPartItem.ArborLength, toolHolderLengthArbor_List[iBuf].Value);
                                    if (iErrLocal != 0)
                                        MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex " + (iBufERR + 1) + " I:" + posSetDataForDB + " ch:" + iChannelDB + " ret" + iErrLocal);
                                    if (isEqualChannel)
                                    {
                                        iErrLocal = AlnoTo.Direct.Channel.ToolHolderLathe.GetLathePartData(iChannelDB, posSetDataForDB, AlnoTo.Direct.Channel.ToolHolderLathe.eToolHolderPartItem.ArborLength, ref tUndoValItem.NewOffsetValue);
                                        if (iErrLocal != 0)
                                            MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex " + iBufERR + " I:" + posSetDataForDB + " ch:" + iChannelDB + " ret" + iErrLocal);
                                        if (tUndoValItem.OldOffsetValue != tUndoValItem.NewOffsetValue)
                                            COffset.WoffToUndoList(tUndoValItem);
                                    }
                                }
                        }
                        // HOLDERWIDTHARBOR maps to the ArborWidth part item.
                        for (iBuf = 0; iBuf < toolHolderWidthArbor_List.Count; iBuf++)
                        {
                            comNomber = COffset.CalGlobalToolOffsetNumber(ChannelIndex, toolHolderWidthArbor_List[iBuf].index, AlnoTo.Parameters.Params.FormTypeEnum.Lathe);
                            if (Config.NewSaveToFram)
                                posSetDataForDB = toolHolderWidthArbor_List[iBuf].index;
                            else
                                posSetDataForDB = comNomber;
                            if (comNomber > -1)
                                if (toolHolderWidthArbor_List[iBuf].index < COffsetInterface.ToolOffsetOfChannels[ChannelIndex])
                                {
                                    int iBufERR = 111;
                                    if (isEqualChannel)
                                    {
                                        tUndoValItem = new COffset.WoffUndoVal();
                                        tUndoValItem.ChannelIndex = ChannelIndex;
                                        tUndoValItem.Type = COffset.UndoType.TurnHArbWidth;
                                        tUndoValItem.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.WindowCommonImp + sBuf + " <- " + filename;
                                        tUndoValItem.OffsetNumber = toolHolderWidthArbor_List[iBuf].index;
                                        // Old arbor width read by reference into the undo record.
                                        iErrLocal = AlnoTo.Direct.Channel.ToolHolderLathe.GetLathePartData(iChannelDB, posSetDataForDB, AlnoTo.Direct.Channel.ToolHolderLathe.eToolHolderPartItem.ArborWidth, ref tUndoValItem.OldOffsetValue);
                                        if (iErrLocal != 0)
                                            MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex " + iBufERR + " I:" + posSetDataForDB + " ch:" + iChannelDB + " ret" + iErrLocal);
                                    }
                                    iErrLocal = AlnoTo.Direct.Channel.ToolHolderLathe.SetLathePartData(iChannelDB, posSetDataForDB, AlnoTo.Direct.Channel.ToolHolderLathe.eToolHolderPartItem.ArborWidth, toolHolderWidthArbor_List[iBuf].Value);
                                    if (iErrLocal != 0)
                                        MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex " + (iBufERR + 1) + " I:" + posSetDataForDB + " ch:" + iChannelDB + " ret" + iErrLocal);
                                    if (isEqualChannel)
                                    {
                                        iErrLocal = AlnoTo.Direct.Channel.ToolHolderLathe.GetLathePartData(iChannelDB, posSetDataForDB, AlnoTo.Direct.Channel.ToolHolderLathe.eToolHolderPartItem.ArborWidth, ref tUndoValItem.NewOffsetValue);
                                        if (iErrLocal != 0)
                                            MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex " + iBufERR + " I:" + posSetDataForDB + " ch:" + iChannelDB + " ret" + iErrLocal);
                                        if (tUndoValItem.OldOffsetValue != tUndoValItem.NewOffsetValue)
                                            COffset.WoffToUndoList(tUndoValItem);
                                    }
                                }
                        }
                        // HOLDERLENGTHCHAMFER maps to the ArborChamferLength part item.
                        for (iBuf = 0; iBuf < toolHolderLengthChamfer_List.Count; iBuf++)
                        {
                            comNomber = COffset.CalGlobalToolOffsetNumber(ChannelIndex, toolHolderLengthChamfer_List[iBuf].index, AlnoTo.Parameters.Params.FormTypeEnum.Lathe);
                            if (Config.NewSaveToFram)
                                posSetDataForDB = toolHolderLengthChamfer_List[iBuf].index;
                            else
                                posSetDataForDB = comNomber;
                            if (comNomber > -1)
                                if (toolHolderLengthChamfer_List[iBuf].index < COffsetInterface.ToolOffsetOfChannels[ChannelIndex])
                                {
                                    int iBufERR = 113;
                                    if (isEqualChannel)
                                    {
                                        tUndoValItem = new COffset.WoffUndoVal();
                                        tUndoValItem.ChannelIndex = ChannelIndex;
                                        tUndoValItem.Type = COffset.UndoType.TurnHArbChLength;
                                        tUndoValItem.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.WindowCommonImp + sBuf + " <- " + filename;
                                        tUndoValItem.OffsetNumber = toolHolderLengthChamfer_List[iBuf].index;
                                        // Old chamfer length read by reference into the undo
                                        // record.
                                        iErrLocal = AlnoTo.Direct.Channel.ToolHolderLathe.GetLathePartData(iChannelDB, posSetDataForDB, AlnoTo.Direct.Channel.ToolHolderLathe.eToolHolderPartItem.ArborChamferLength, ref tUndoValItem.OldOffsetValue);
                                        if (iErrLocal != 0)
                                            MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex " + iBufERR + " I:" + posSetDataForDB + " ch:" + iChannelDB + " ret" + iErrLocal);
                                    }
                                    iErrLocal = AlnoTo.Direct.Channel.ToolHolderLathe.SetLathePartData(iChannelDB, posSetDataForDB, AlnoTo.Direct.Channel.ToolHolderLathe.eToolHolderPartItem.ArborChamferLength, toolHolderLengthChamfer_List[iBuf].Value);
                                    if (iErrLocal != 0)
                                        MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex " + (iBufERR + 1) + " I:" + posSetDataForDB + " ch:" + iChannelDB + " ret" + iErrLocal);
                                    if (isEqualChannel)
                                    {
                                        iErrLocal = AlnoTo.Direct.Channel.ToolHolderLathe.GetLathePartData(iChannelDB, posSetDataForDB, AlnoTo.Direct.Channel.ToolHolderLathe.eToolHolderPartItem.ArborChamferLength, ref tUndoValItem.NewOffsetValue);
                                        if (iErrLocal != 0)
                                            MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex " + iBufERR + " I:" + posSetDataForDB + " ch:" + iChannelDB + " ret" + iErrLocal);
                                        if (tUndoValItem.OldOffsetValue != tUndoValItem.NewOffsetValue)
                                            COffset.WoffToUndoList(tUndoValItem);
                                    }
                                }
                        }
                        // HOLDERWIDTHCHAMFER maps to the ArborChamferWidth part item.
                        for (iBuf = 0; iBuf < toolHolderWidthChamfer_List.Count; iBuf++)
                        {
                            comNomber = COffset.CalGlobalToolOffsetNumber(ChannelIndex, toolHolderWidthChamfer_List[iBuf].index, AlnoTo.Parameters.Params.FormTypeEnum.Lathe);
                            if (Config.NewSaveToFram)
                                posSetDataForDB = toolHolderWidthChamfer_List[iBuf].index;
                            else
                                posSetDataForDB = comNomber;
                            if (comNomber > -1)
                                if (toolHolderWidthChamfer_List[iBuf].index < COffsetInterface.ToolOffsetOfChannels[ChannelIndex])
                                {
                                    int iBufERR = 115;
                                    if (isEqualChannel)
                                    {
                                        tUndoValItem = new COffset.WoffUndoVal();
                                        tUndoValItem.ChannelIndex = ChannelIndex;
                                        tUndoValItem.Type = COffset.UndoType.TurnHArbChWidth;
                                        tUndoValItem.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.WindowCommonImp + sBuf + " <- " + filename;
                                        tUndoValItem.OffsetNumber = toolHolderWidthChamfer_List[iBuf].index;
                                        // Old chamfer width read by reference into the undo
                                        // record.
                                        iErrLocal = AlnoTo.Direct.Channel.ToolHolderLathe.GetLathePartData(iChannelDB, posSetDataForDB, AlnoTo.Direct.Channel.ToolHolderLathe.eToolHolderPartItem.ArborChamferWidth, ref tUndoValItem.OldOffsetValue);
                                        if (iErrLocal != 0)
                                            MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex " + iBufERR + " I:" + posSetDataForDB + " ch:" + iChannelDB + " ret" + iErrLocal);
                                    }
                                    iErrLocal = AlnoTo.Direct.Channel.ToolHolderLathe.SetLathePartData(iChannelDB, posSetDataForDB, AlnoTo.Direct.Channel.ToolHolderLathe.eToolHolderPartItem.ArborChamferWidth, toolHolderWidthChamfer_List[iBuf].Value);
                                    if (iErrLocal != 0)
                                        MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex " + (iBufERR + 1) + " I:" + posSetDataForDB + " ch:" + iChannelDB + " ret" + iErrLocal);
                                    if (isEqualChannel)
                                    {
                                        iErrLocal = AlnoTo.Direct.Channel.ToolHolderLathe.GetLathePartData(iChannelDB, posSetDataForDB, AlnoTo.Direct.Channel.ToolHolderLathe.eToolHolderPartItem.ArborChamferWidth, ref tUndoValItem.NewOffsetValue);
                                        if (iErrLocal != 0)
                                            MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex " + iBufERR + " I:" + posSetDataForDB + " ch:" + iChannelDB + " ret" + iErrLocal);
                                        if (tUndoValItem.OldOffsetValue != tUndoValItem.NewOffsetValue)
                                            COffset.WoffToUndoList(tUndoValItem);
                                    }
                                }
                        }
                        // HOLDERANGLE maps to ArborAngle. It is the only holder value stored
                        // without the G20/G21 factor.
                        for (iBuf = 0; iBuf < toolHolderAngle_List.Count; iBuf++)
                        {
                            comNomber = COffset.CalGlobalToolOffsetNumber(ChannelIndex, toolHolderAngle_List[iBuf].index, AlnoTo.Parameters.Params.FormTypeEnum.Lathe);
                            if (Config.NewSaveToFram)
                                posSetDataForDB = toolHolderAngle_List[iBuf].index;
                            else
                                posSetDataForDB = comNomber;
                            if (comNomber > -1)
                                if (toolHolderAngle_List[iBuf].index < COffsetInterface.ToolOffsetOfChannels[ChannelIndex])
                                {
                                    int iBufERR = 117;
                                    if (isEqualChannel)
                                    {
                                        tUndoValItem = new COffset.WoffUndoVal();
                                        tUndoValItem.ChannelIndex = ChannelIndex;
                                        tUndoValItem.Type = COffset.UndoType.TurnHArbAngle;
                                        tUndoValItem.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.WindowCommonImp + sBuf + " <- " + filename;
                                        tUndoValItem.OffsetNumber = toolHolderAngle_List[iBuf].index;
                                        // Old holder angle read by reference into the undo record.
                                        iErrLocal = AlnoTo.Direct.Channel.ToolHolderLathe.GetLathePartData(iChannelDB, posSetDataForDB, AlnoTo.Direct.Channel.ToolHolderLathe.eToolHolderPartItem.ArborAngle, ref tUndoValItem.OldOffsetValue);
                                        if (iErrLocal != 0)
                                            MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex " + iBufERR + " I:" + posSetDataForDB + " ch:" + iChannelDB + " ret" + iErrLocal);
                                    }
                                    iErrLocal = AlnoTo.Direct.Channel.ToolHolderLathe.SetLathePartData(iChannelDB, posSetDataForDB, AlnoTo.Direct.Channel.ToolHolderLathe.eToolHolderPartItem.ArborAngle, toolHolderAngle_List[iBuf].Value);
                                    if (iErrLocal != 0)
                                        MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex " + (iBufERR + 1) + " I:" + posSetDataForDB + " ch:" + iChannelDB + " ret" + iErrLocal);
                                    if (isEqualChannel)
                                    {
                                        iErrLocal = AlnoTo.Direct.Channel.ToolHolderLathe.GetLathePartData(iChannelDB, posSetDataForDB, AlnoTo.Direct.Channel.ToolHolderLathe.eToolHolderPartItem.ArborAngle, ref tUndoValItem.NewOffsetValue);
                                        if (iErrLocal != 0)
                                            MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex " + iBufERR + " I:" + posSetDataForDB + " ch:" + iChannelDB + " ret" + iErrLocal);
                                        if (tUndoValItem.OldOffsetValue != tUndoValItem.NewOffsetValue)
                                            COffset.WoffToUndoList(tUndoValItem);
                                    }
                                }
                        }
                        // HOLDERLENGTHOVER maps to the ArborOverLength part item.
                        for (iBuf = 0; iBuf < toolHolderLengthOver_List.Count; iBuf++)
                        {
                            comNomber = COffset.CalGlobalToolOffsetNumber(ChannelIndex, toolHolderLengthOver_List[iBuf].index, AlnoTo.Parameters.Params.FormTypeEnum.Lathe);
                            if (Config.NewSaveToFram)
                                posSetDataForDB = toolHolderLengthOver_List[iBuf].index;
                            else
                                posSetDataForDB = comNomber;
                            if (comNomber > -1)
                                if (toolHolderLengthOver_List[iBuf].index < COffsetInterface.ToolOffsetOfChannels[ChannelIndex])
                                {
                                    int iBufERR = 119;
                                    if (isEqualChannel)
                                    {
                                        tUndoValItem = new COffset.WoffUndoVal();
                                        tUndoValItem.ChannelIndex = ChannelIndex;
                                        tUndoValItem.Type = COffset.UndoType.TurnHArbOverLength;
                                        tUndoValItem.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.WindowCommonImp + sBuf + " <- " + filename;
                                        tUndoValItem.OffsetNumber = toolHolderLengthOver_List[iBuf].index;
                                        // Old overall length read by reference into the undo
                                        // record.
                                        iErrLocal = AlnoTo.Direct.Channel.ToolHolderLathe.GetLathePartData(iChannelDB, posSetDataForDB, AlnoTo.Direct.Channel.ToolHolderLathe.eToolHolderPartItem.ArborOverLength, ref tUndoValItem.OldOffsetValue);
                                        if (iErrLocal != 0)
                                            MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex " + iBufERR + " I:" + posSetDataForDB + " ch:" + iChannelDB + " ret" + iErrLocal);
                                    }
                                    iErrLocal = AlnoTo.Direct.Channel.ToolHolderLathe.SetLathePartData(iChannelDB, posSetDataForDB, AlnoTo.Direct.Channel.ToolHolderLathe.eToolHolderPartItem.ArborOverLength, toolHolderLengthOver_List[iBuf].Value);
                                    if (iErrLocal != 0)
                                        MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex " + (iBufERR + 1) + " I:" + posSetDataForDB + " ch:" + iChannelDB + " ret" + iErrLocal);
                                    if (isEqualChannel)
                                    {
                                        iErrLocal = AlnoTo.Direct.Channel.ToolHolderLathe.GetLathePartData(iChannelDB, posSetDataForDB, AlnoTo.Direct.Channel.ToolHolderLathe.eToolHolderPartItem.ArborOverLength, ref tUndoValItem.NewOffsetValue);
                                        if (iErrLocal != 0)
                                            MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex " + iBufERR + " I:" + posSetDataForDB + " ch:" + iChannelDB + " ret" + iErrLocal);
                                        if (tUndoValItem.OldOffsetValue != tUndoValItem.NewOffsetValue)
                                            COffset.WoffToUndoList(tUndoValItem);
                                    }
                                }
                        }
                        // HOLDERWIDTHOVER maps to the ArborOverWidth part item.
                        for (iBuf = 0; iBuf < toolHolderWidthOver_List.Count; iBuf++)
                        {
                            comNomber = COffset.CalGlobalToolOffsetNumber(ChannelIndex, toolHolderWidthOver_List[iBuf].index, AlnoTo.Parameters.Params.FormTypeEnum.Lathe);
                            if (Config.NewSaveToFram)
                                posSetDataForDB = toolHolderWidthOver_List[iBuf].index;
                            else
                                posSetDataForDB = comNomber;
                            if (comNomber > -1)
                                if (toolHolderWidthOver_List[iBuf].index < COffsetInterface.ToolOffsetOfChannels[ChannelIndex])
                                {
                                    int iBufERR = 121;
                                    if (isEqualChannel)
                                    {
                                        tUndoValItem = new COffset.WoffUndoVal();
                                        tUndoValItem.ChannelIndex = ChannelIndex;
                                        tUndoValItem.Type = COffset.UndoType.TurnHArbOverWidth;
                                        tUndoValItem.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.WindowCommonImp + sBuf + " <- " + filename;
                                        tUndoValItem.OffsetNumber = toolHolderWidthOver_List[iBuf].index;
                                        // Old overall width read by reference into the undo
                                        // record.
                                        iErrLocal = AlnoTo.Direct.Channel.ToolHolderLathe.GetLathePartData(iChannelDB, posSetDataForDB, AlnoTo.Direct.Channel.ToolHolderLathe.eToolHolderPartItem.ArborOverWidth, ref tUndoValItem.OldOffsetValue);
                                        if (iErrLocal != 0)
                                            MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex " + iBufERR + " I:" + posSetDataForDB + " ch:" + iChannelDB + " ret" + iErrLocal);
                                    }
                                    iErrLocal = AlnoTo.Direct.Channel.ToolHolderLathe.SetLathePartData(iChannelDB, posSetDataForDB, AlnoTo.Direct.Channel.ToolHolderLathe.eToolHolderPartItem.ArborOverWidth, toolHolderWidthOver_List[iBuf].Value);
                                    if (iErrLocal != 0)
                                        MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex " + (iBufERR + 1) + " I:" + posSetDataForDB + " ch:" + iChannelDB + " ret" + iErrLocal);
                                    if (isEqualChannel)
                                    {
                                        iErrLocal = AlnoTo.Direct.Channel.ToolHolderLathe.GetLathePartData(iChannelDB, posSetDataForDB, AlnoTo.Direct.Channel.ToolHolderLathe.eToolHolderPartItem.ArborOverWidth, ref tUndoValItem.NewOffsetValue);
                                        if (iErrLocal != 0)
                                            MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex " + iBufERR + " I:" + posSetDataForDB + " ch:" + iChannelDB + " ret" + iErrLocal);
                                        if (tUndoValItem.OldOffsetValue != tUndoValItem.NewOffsetValue)
                                            COffset.WoffToUndoList(tUndoValItem);
                                    }
                                }
                        }
                    }
                    // Closes the import on the same tables that were opened before writing, with
                    // the same table-A/table-B split.
                    if (Config.NewSaveToFram) // Беспределение и размещение по номеру столбца
                    {
                        if (FirstTable == true)
                        {
                            AlnoTo.Direct.Channel.Tables.SetToolOffset_ImportStartStop(AlnoTo.Direct.Channel.Tables.TablesType.ID_TURNOFF, true);
                            AlnoTo.Direct.Channel.Tables.SetToolOffset_ImportStartStop(AlnoTo.Direct.Channel.Tables.TablesType.ID_TURNSOLIDOFF, true);
                            AlnoTo.Direct.Channel.Tables.SetToolOffset_ImportStartStop(AlnoTo.Direct.Channel.Tables.TablesType.ID_TURNHOLDEROFF, true);
                        }
                        else
                            AlnoTo.Direct.Channel.Tables.SetToolOffset_ImportStartStop(AlnoTo.Direct.Channel.Tables.TablesType.ID_TURN2OFF, true);
                    }
                }
                else
                {
                    // Nothing usable was found. The message names the table being imported into,
                    // and no store is touched.
                    if (FirstTable)
                        VELRETORMessageBox.Show(this, TelmeDor.CommonText.TextNotFound + "\r\n" + COffset_Language.Tool_offset_Turn_tableA);
                    else
                        VELRETORMessageBox.Show(this, TelmeDor.CommonText.TextNotFound + "\r\n" + COffset_Language.Tool_offset_Turn_tableB);
                }
                // Status message sent after both the found and the not-found path. It carries
                // iErrorCode and the channel number one-based, with a message code that differs
                // between table A and table B.
                strIs = COffset_Language.WindowCommonImp + " <- '" + filename + "'";
                if (FirstTable)
                    MiriRel.CMessages.SetMsgFromCSharp(0, 9, 123, iErrorCode, 1 + ChannelIndex, 0, 0, strIs);
                else
                    MiriRel.CMessages.SetMsgFromCSharp(0, 9, 136, iErrorCode, 1 + ChannelIndex, 0, 0, strIs);
            }
            catch (Exception ex)
            {
                // The reader may already be closed, or never opened, depending on where the
                // exception occurred; the null check covers the latter.
                if (sr != null) sr.Close();
                // Error text built from Config.GetMemoryException plus the stack trace, then
                // logged and shown.
                string errHH = Config.GetMemoryException(ex);
                errHH += " - " + ex.StackTrace;
                MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 11, 0, 0, 0, errHH);

                // The dialog is wrapped so a failure while showing it cannot escape the catch
                // block.
                try { TelmeDor.VELRETORMessageBox.Show(null, errHH); } catch { }
                // Releases the import flags for the current table's stores. This also runs when
                // the exception happened before they were set.
                if (Config.NewSaveToFram)// Беспределение и размещение по номеру столбца. Здесь убираем запрос на обработку данных.
                    if (FirstTable == true)
                    {
                        AlnoTo.Direct.Channel.Tables.SetToolOffset_ImportStartStop(AlnoTo.Direct.Channel.Tables.TablesType.ID_TURNOFF, true);
                        AlnoTo.Direct.Channel.Tables.SetToolOffset_ImportStartStop(AlnoTo.Direct.Channel.Tables.TablesType.ID_TURNSOLIDOFF, true);
                        AlnoTo.Direct.Channel.Tables.SetToolOffset_ImportStartStop(AlnoTo.Direct.Channel.Tables.TablesType.ID_TURNHOLDEROFF, true);
                    }
                    else
                        AlnoTo.Direct.Channel.Tables.SetToolOffset_ImportStartStop(AlnoTo.Direct.Channel.Tables.TablesType.ID_TURN2OFF, true);
            }
            // Reached after normal completion or a caught exception. Every early return above
            // skips this base call.
            base.ImportNCfiles(filename);
        }
    }
}
