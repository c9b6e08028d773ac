/*
 * Imports a mill tool offset table from a text file into the offset store of the form's channel.
 * After confirmation, demo, access-protection and permission checks, it reads the file line by
 * line. Parenthesised header lines set channel, version, lathe kind, common-offset count and
 * units, and each name[index] = value line lands in one per-column list. The lists are then
 * checked against the channel, with a Yes/No question for each mismatch, and written into
 * ToolOffsetMill, ToolOffsetTurn or the ToolSolid tables, with undo entries when only one offset
 * is touched. With Config.NewSaveToFram the writes sit between SetToolOffset_ImportStartStop false
 * and true calls, and the catch sends true again.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.IO;
using AlnoTo;
using AlnoTo.Common;
using AlnoTo.Direct.Channel;
using TelmeDor;
using GalveNia;
using System.Globalization;                                                                              

namespace CynoNex
{
    public partial class FToffMillTable : OffsetTableBase
    {
        /// <summary>
        /// Any early return below also skips base.ImportNCfiles at the end. The base import is
        /// reached after a finished parse, whether or not data was found, and after an exception
        /// handled by the catch.
        /// </summary>
        protected override void ImportNCfiles(string filename)
        {
            // Declared outside the try so the catch can close the file when reading or parsing
            // throws; it stays null if a confirmation or permission check returns first.
            StreamReader SR = null;
            try
            {
                #region Senza test
                // Nothing happens unless the user answers Yes to importing this file; the dialog
                // opens with its second button as the default.
                if (VELRETORMessageBox.Show(this, TelmeDor.CommonText.TextImportThisFile + "\r\n" + filename,
                                COffset_Language.WindowCommonImp, VELRETORMessageBoxButtons.YesNo,
                                VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button2) != VELRETORDialogResult.Yes) return;
                // When CUser.CurrentPermis is true or the program runs in demo mode, only a notice
                // is shown and the file is never opened.
                if (CUser.CurrentPermis || Config.DemoMode)
                {
                    VELRETORMessageBox.Show(this, TelmeDor.CommonText.TextDemoNoSave);
                    return;
                }
                // Flag 3 of NCAccessProtect guards geometry. The user may continue past this
                // question, but every geometry-type write loop below tests the same flag and skips
                // its column. With the flag set, only comments and, if flag 4 is clear, wear
                // values can be imported.
                if (AlnoTo.Common.State.NCAccessProtect[3] && VELRETORMessageBox.Show(this, 
                                    AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc03_COMPG + "\r\n" + TelmeDor.CommonText.TextContinue,
                                    TelmeDor.CommonText.TextContinue, VELRETORMessageBoxButtons.YesNo,
                                    VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button2) == VELRETORDialogResult.No) return;
                // Same question for flag 4, which guards wear. Continuing leaves the length,
                // radius, corner and lathe wear columns unwritten while the flag is set.
                if (AlnoTo.Common.State.NCAccessProtect[4] && VELRETORMessageBox.Show(this, 
                                    AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc04_COMPW + "\r\n" + TelmeDor.CommonText.TextContinue,
                                    TelmeDor.CommonText.TextContinue, VELRETORMessageBoxButtons.YesNo,
                                    VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button2) == VELRETORDialogResult.No) return;
                // Final gate before the file is opened: CUser.GetPermissions is called with this
                // form and the argument 2, and the import stops if it returns false.
                if (!CUser.GetPermissions(this, 2)) return;
                #endregion
                // At summarises what the file held and is sent with the final message. It starts
                // at 11. A comment line drops it by 10 once (11 to 1), and a value line clears its
                // low bit once (11 to 10, 1 to 0). A file with only values gives 10, only comments
                // 1, both 0, and neither 11.
                int At = 11;
                // apro il file e lo leggo ---------------------------------------------------------------
                SR = new StreamReader(filename, Config.EncodingDefault, true, 512);
                // Holds the current line. Header and value parsing cut it down in place, so later
                // checks in the same pass see the shortened text.
                string Line = "";
                // Default Version is 0.0, so a file with no Version header stays below compversion
                // and every TOOL... entry in it is ignored.
                System.Version version = new Version();
                // Lowest file version for which TOOL... entries are read, compared with the
                // Version header through Version's own ordering.
                System.Version compversion = new Version(1, 1);
                // Scratch string reused for each header value, for the name part of a value line
                // and for the name suffix tests.
                string DefStr = "";
                // Name before '[' on a value line. On a comment line it is replaced by the bracket
                // content, e.g. #_OFS5.
                string GStr = "";
                // Bracket content of a numeric line; on a comment line it holds the comment text
                // taken from the right side of '='.
                string secondHStr = "";
                // Set for each value line from the COMMENT name; it decides whether the right side
                // is kept as text or converted to a number.
                bool isComment = false;
                // True when a PAR_TOL header gives 1. Before writing, it is compared with the
                // channel's mill/lathe correction setting.
                bool isAKind = false;
                // True only for the line being read when that line started with '('. TOOL... names
                // are accepted only on such lines.
                bool NewSlice = false;
                // Last parsed number; it is set to 0 when a value cannot be read.
                double value_m = 0;
                // Factor applied to length columns. It is 1 by default, 25.4 when the file says
                // G20 on a metric channel and 1/25.4 when it says G21 on an inch channel. It holds
                // from the G2x line on, for every later value.
                double ConvInchMm = 1;
                // Divisor for the current value: 2 when the value is followed by a remark starting
                // with '(D', otherwise 1.
                double NumerDeno = 1;
                // Highest zero-based offset index seen on a line whose column lies between LGeom
                // and CornerRwear, comments included. After reading, it is compared with the
                // table's row count.
                int maxOfOffsetIndex = 0;
                // Channel named by the file's Ch header, zero-based. It starts as the form's
                // channel and only feeds the mismatch question, since every write uses
                // base.ChannelIndex.
                int ChannelIndex = base.ChannelIndex;
                // Starts at the channel's current common-offset count, so a file without a CommonM
                // header never triggers the common-part question.
                int ToolOffsetCommonMIn = COffsetInterface.ToolOffsetCommonM;
                // Position holder reused for every IndexOf in header parsing and in the G2 search.
                int tSlashSeparator = 0;
                // Reset to -1 for each line and filled from the bracket index. In the write phase
                // it is recomputed for each entry, and an entry is written only when it is above
                // -1.
                int GlobalOffsetIndex = 0;
                // Not reset per line. A COMMENT line whose bracket does not start with #_OFS keeps
                // the index of the previous line, while a bracket number that fails to parse sets
                // -1.
                int lastOffsetIndex = 0; // ultimo indice di offsetIndex letto
                // 0, 1 or 2 for X, Y or Z on lathe geometry and wear lines, -1 otherwise; it is
                // stored as the entry's axisOrPlane.
                int axisIndex = 0;
                // Column chosen for the current line; none means the line is parsed but not
                // stored.
                eToolOffsetColumns offsetDataType = eToolOffsetColumns.none;
                // Each list gathers entries in file order. Repeated entries for the same index are
                // all kept and written in that order, so the last one in the file is what remains
                // in the store.
                List<ItemOffsetCorComment> TableComment = new List<ItemOffsetCorComment>();    // parte comune
                List<ItemOffsetCorValue> TableG = new List<ItemOffsetCorValue>();              // parte comune
                List<ItemOffsetCorValue> TableW = new List<ItemOffsetCorValue>();              // parte comune
                List<ItemOffsetCorValue> TableDG = new List<ItemOffsetCorValue>();             // parte comune
                List<ItemOffsetCorValue> TableDW = new List<ItemOffsetCorValue>();             // parte comune
                List<ItemOffsetCorValue> TableQ = new List<ItemOffsetCorValue>();              // parte comune
                List<ItemOffsetCorValue> TableCornerRgeo = new List<ItemOffsetCorValue>();     // parte comune
                List<ItemOffsetCorValue> TableCornerRwear = new List<ItemOffsetCorValue>();    // parte comune
                List<ItemOffsetCorValue> TableType = new List<ItemOffsetCorValue>();           // parte comune
                List<ItemOffsetCorValue> TableAngle = new List<ItemOffsetCorValue>();          // parte comune
                List<ItemOffsetCorValue> TableCutLength = new List<ItemOffsetCorValue>();      // parte comune
                List<ItemOffsetCorValue> TableCutEdge = new List<ItemOffsetCorValue>();        // parte comune
                List<ItemOffsetCorValue> TableShankDia = new List<ItemOffsetCorValue>();       // parte comune
                // Lathe lists; they are written only when the channel has mill/lathe correction
                // enabled.
                List<ItemOffsetCorValue> TableIG = new List<ItemOffsetCorValue>();             // tornio
                List<ItemOffsetCorValue> TableIW = new List<ItemOffsetCorValue>();             // tornio
                List<ItemOffsetCorValue> TableIDG = new List<ItemOffsetCorValue>();            // tornio
                List<ItemOffsetCorValue> TableIDW = new List<ItemOffsetCorValue>();            // tornio
                List<ItemOffsetCorValue> TableIT = new List<ItemOffsetCorValue>();             // tornio
                // Lists for the turning tool's solid data (columns 26 to 36), filled from TOOL...
                // header entries.
                List<ItemOffsetCorValue> DataPCol_Abu = new List<ItemOffsetCorValue>();        // portautensili
                List<ItemOffsetCorValue> DataPCol_Num = new List<ItemOffsetCorValue>();        // portautensili
                List<ItemOffsetCorValue> DataPCol_Rho = new List<ItemOffsetCorValue>();        // portautensili
                List<ItemOffsetCorValue> DataPCol_Lam = new List<ItemOffsetCorValue>();        // portautensili
                List<ItemOffsetCorValue> DataPCol_Cs = new List<ItemOffsetCorValue>();         // portautensili
                List<ItemOffsetCorValue> DataPCol_Ls = new List<ItemOffsetCorValue>();         // portautensili
                List<ItemOffsetCorValue> DataPCol_Thick = new List<ItemOffsetCorValue>();      // portautensili
                List<ItemOffsetCorValue> DataPCol_InnerD = new List<ItemOffsetCorValue>();     // portautensili
                List<ItemOffsetCorValue> DataPCol_Type = new List<ItemOffsetCorValue>();       // portautensili
                List<ItemOffsetCorValue> DataPCol_T = new List<ItemOffsetCorValue>();          // portautensili
                List<ItemOffsetCorValue> DataPCol_DT = new List<ItemOffsetCorValue>();         // portautensili

                // One pass over the file. Each line may be a header in parentheses, carry a
                // G20/G21 unit code and hold one name[index] = value assignment, and all three
                // tests run on the same line.
                while (!SR.EndOfStream)
                {
                    // ReadLine strips the line ending; a blank line falls through every test and
                    // adds nothing.
                    Line = SR.ReadLine();
                    // Cleared for each line so TOOL... names are only taken from lines that
                    // themselves began with '('.
                    NewSlice = false;
                    // Header line: the leading '(' is removed, and so is the closing ')' if it is
                    // the last character. '(Ch2)' becomes 'Ch2' for the tests below.
                    if (Line.IndexOf("(") == 0)
                    {
                        NewSlice = true;
                        Line = Line.Substring(1);
                        if (Line.LastIndexOf(")") == Line.Length - 1)
                            Line = Line.Substring(0, Line.Length - 1);
                        // ------estrazione numero di canale
                        if (Line.IndexOf("Ch") == 0)
                        {
                            // Takes up to two characters after 'Ch' and drops the second if it is
                            // not a digit. 'Ch2 x' gives '2' and 'Ch12' gives '12'.
                            DefStr = Line.Substring(2);
                            if (DefStr.Length > 2)
                                DefStr = DefStr.Substring(0, 2);
                            if ((DefStr.Length > 1) && ((DefStr[1] < '0') || (DefStr[1] > '9')))
                                DefStr = DefStr.Substring(0, 1);
                            try
                            {
                                // A number from 1 to Config.NumberOfChannels becomes zero-based,
                                // so CH2 gives 1.
                                ChannelIndex = Convert.ToInt32(DefStr);
                                if ((ChannelIndex > 0) && (ChannelIndex <= Config.NumberOfChannels))
                                    ChannelIndex--;
                                else
                                {
                                    // An out-of-range channel ends the import. The reader is
                                    // closed first because this return skips the close after the
                                    // loop.
                                    SR.Close();
                                    VELRETORMessageBox.Show(this, TelmeDor.CommonText.TextAskValueNotCorrect + "\r\n" + TelmeDor.CommonText.TextChannelIndex + " CH" + ChannelIndex +
                                                                    " <> (CH1 -> " + Config.NumberOfChannels + ")", null);
                                    return;
                                }
                            }
                            catch
                            {
                                // Channel text that is not a number falls back to the form's
                                // channel rather than stopping the import.
                                ChannelIndex = base.ChannelIndex;
                            }
                        }
                        // ------estrazione version
                        if (Line.IndexOf("Version") == 0)
                        {
                            // 'Version' is seven characters. The rest, up to any ')', goes to
                            // COffset.ParseFileVersion: 'Version 1.2' passes ' 1.2'.
                            DefStr = Line.Substring(7);
                            tSlashSeparator = DefStr.IndexOf(")");
                            if (tSlashSeparator > -1)
                                DefStr = DefStr.Substring(0, tSlashSeparator);
                            // The parsed version holds for the rest of the file. A later Version
                            // line replaces it and affects only the TOOL... lines after it.
                            version = COffset.ParseFileVersion(DefStr);
                        }
                        //Tipo di dati di usura e parte comune
                        tSlashSeparator = Line.IndexOf("PAR_TOL");
                        if (tSlashSeparator != -1)
                        {
                            // PAR_TOL may appear anywhere in a header. The integer after '=' is
                            // read once spaces and any trailing '(' remark are removed, so
                            // '(PAR_TOL = 1)' gives 1.
                            DefStr = Line.Substring(tSlashSeparator + 7);
                            tSlashSeparator = DefStr.IndexOf("=");
                            if (tSlashSeparator != -1)
                            {
                                DefStr = DefStr.Substring(tSlashSeparator + 1);
                                // Spaces inside the value are removed before conversion, so '= 1 '
                                // still reads as 1.
                                DefStr = DefStr.Replace(" ", "");
                                tSlashSeparator = DefStr.IndexOf("(");
                                if (tSlashSeparator != -1)
                                    DefStr = DefStr.Substring(0, tSlashSeparator);
                                try
                                {
                                    // Only the value 1 marks lathe data. Any other integer clears
                                    // the mark, and unreadable text leaves the previous setting.
                                    isAKind = Convert.ToInt32(DefStr) == 1;
                                }
                                catch { }
                            }
                        }
                        //offset comune
                        tSlashSeparator = Line.IndexOf("CommonM");
                        if (tSlashSeparator != -1)
                        {
                            // Same layout as PAR_TOL: 'CommonM' is also seven characters long, and
                            // the integer after '=' becomes the file's common-offset count.
                            DefStr = Line.Substring(tSlashSeparator + 7);
                            tSlashSeparator = DefStr.IndexOf("=");
                            if (tSlashSeparator != -1)
                            {
                                DefStr = DefStr.Substring(tSlashSeparator + 1);
                                DefStr = DefStr.Replace(" ", "");
                                tSlashSeparator = DefStr.IndexOf("(");
                                if (tSlashSeparator != -1)
                                    DefStr = DefStr.Substring(0, tSlashSeparator);
                                try
                                {
                                    ToolOffsetCommonMIn = Convert.ToInt32(DefStr);
                                }
                                catch
                                {
                                    // Unreadable text becomes -1, which is then compared with the
                                    // channel's count like any other value.
                                    ToolOffsetCommonMIn = -1;
                                }
                            }
                        }
                    }
                    // estraiamo G21 o G20 per sopprimere la Conv_MM (converto la misura nel sistema attuale)
                    tSlashSeparator = Line.IndexOf("G2");
                    // Only the first 'G2' in the line counts, on header and value lines alike. If
                    // the second character after it is neither a digit nor '.', only the first is
                    // kept ('G21 ' gives '1'). If it is a digit or '.', nothing is kept, so 'G210'
                    // and 'G21.5' are ignored. 'G20' at line end gives '0' directly.
                    if (tSlashSeparator != -1)
                    {
                        string TextTemp = Line.Substring(tSlashSeparator + 2);
                        if (TextTemp.Length > 2)
                            TextTemp = TextTemp.Substring(0, 2);
                        if (TextTemp.Length > 1)
                            if (((TextTemp[1] < '0') || (TextTemp[1] > '9')) && (TextTemp[1] != '.'))
                                TextTemp = TextTemp.Substring(0, 1);
                            else
                                TextTemp = "";
                        if (TextTemp.Length > 0)
                        {
                            // G20 marks an inch file: values are multiplied by 25.4 unless the
                            // form's channel itself works in inches.
                            if (TextTemp[0] == '0')
                                ConvInchMm = !AlnoTo.Parameters.Params.Channel[base.ChannelIndex].Inch ? 25.4 : 1;
                            // G21 marks a metric file: values are divided by 25.4 only on an inch
                            // channel. Any other character after G2 leaves the factor as it was.
                            if (TextTemp[0] == '1')
                                ConvInchMm = AlnoTo.Parameters.Params.Channel[base.ChannelIndex].Inch ? (1 / 25.4) : 1;
                        }
                    }

                    // Per-line reset. lastOffsetIndex and the unit factor are not reset and carry
                    // over to later lines.
                    GlobalOffsetIndex = -1;
                    axisIndex = -1;
                    offsetDataType = eToolOffsetColumns.none;
                    if (Line.IndexOf("=") != -1)
                    {
                        // Name is the text before the first '=' and value the text after it, so a
                        // value containing a further '=' keeps it.
                        DefStr = Line.Substring(0, Line.IndexOf("="));
                        Line = Line.Substring(Line.IndexOf("=") + 1);
                        DefStr = DefStr.Replace(" ", "");
                        // ' ------estrazione parte comune
                        if (DefStr.IndexOf("[") != -1)
                        {
                            // Lines without '[' on the left are skipped. 'COMMENT[...]' lines are
                            // text, and any other name is a numeric column.
                            GStr = DefStr.Substring(0, DefStr.IndexOf("["));
                            if (GStr == "COMMENT")
                                isComment = true;
                            else
                                isComment = false;
                            // TOOL... names count only on lines that began with '(' in files of
                            // version 1.1 or later. The first chain maps the mill solid columns.
                            // The second is consulted only when the first left none, which covers
                            // the other turning names such as TOOLSUBTYPE, TOOLDIR or TOOLTHICK.
                            if (isComment ==false && NewSlice && (GStr.Length > 4) && (GStr.Substring(0, 4) == "TOOL") && (version >= compversion))
                            {
                                if (GStr == "TOOLTYPE")
                                    offsetDataType = eToolOffsetColumns.Type;            //   8 - Type -    mergiamo fatto solo per compatibilità
                                else if (GStr == "TOOLCUTL")
                                    offsetDataType = eToolOffsetColumns.CutL;            //   9 - CutL - mergiamo fatto solo per compatibilità
                                else if (GStr == "TOOLEDGE")
                                    offsetDataType = eToolOffsetColumns.CutE;            //  10 - NumOfCutEdges - mergiamo fatto solo per compatibilità
                                else if (GStr == "TOOLANGLE")
                                    offsetDataType = eToolOffsetColumns.Angle;           //  11 - Angle - mergiamo fatto solo per compatibilità
                                else if (GStr == "TOOLSHANK")
                                    offsetDataType = eToolOffsetColumns.ShankDia;        //  12 - ShankDia - mergiamo fatto solo per compatibilità
                                if (offsetDataType == eToolOffsetColumns.none)
                                {
                                    if (GStr == "TOOLTYPE")
                                        offsetDataType = eToolOffsetColumns.PType;       //  26 - solo tornio - PType
                                    else if (GStr == "TOOLSUBTYPE")
                                        offsetDataType = eToolOffsetColumns.PSubtype;    //  27 - solo tornio - P_SubType
                                    else if (GStr == "TOOLDIR")
                                        offsetDataType = eToolOffsetColumns.PTorientation;    //  28 - solo tornio - insidance
                                    else if (GStr == "TOOLANGLE")
                                        offsetDataType = eToolOffsetColumns.PAngle;            //  29 - solo tornio - PAngle
                                    else if (GStr == "TOOLANGLEB")
                                        offsetDataType = eToolOffsetColumns.PAngleP;              //  30 - solo tornio - PAngleP
                                    else if (GStr == "TOOLCUTL")
                                        offsetDataType = eToolOffsetColumns.LengthExtraC;            //  31 - Lato Cs - solo tornio - PCs
                                    else if (GStr == "TOOLCUTW")
                                        offsetDataType = eToolOffsetColumns.LengthExtraL;             //  32 - Lato Ws - solo tornio - PLs
                                    else if (GStr == "TOOLTHICK")
                                        offsetDataType = eToolOffsetColumns.Thickness;       //  33 - Thick - solo tornio - PThicknessSp
                                    else if (GStr == "TOOLINNERD")
                                        offsetDataType = eToolOffsetColumns.PInnerDiameter;       //  34 - solo tornio - PInnerDiameter
                                    else if (GStr == "TOOLEXTRAC")
                                        offsetDataType = eToolOffsetColumns.PLExtraC;         //  35 - solo tornio - PLcs
                                    else if (GStr == "TOOLEXTRAD")
                                        offsetDataType = eToolOffsetColumns.PLExtraL;         //  36 - solo tornio - PLds
                                }
                            }
                            // For a comment the index sits inside the bracket after '#_OFS':
                            // 'COMMENT[#_OFS5]' gives GStr '#_OFS5' and index 4. Without that
                            // prefix the index is left from the previous line.
                            if (isComment)
                            {
                                GStr = DefStr.Substring(DefStr.IndexOf("[") + 1);
                                GStr = GStr.Replace("]", "");
                                // Needs at least one character after '#_OFS'; the number after it,
                                // minus one, is the zero-based offset.
                                if (GStr.Length > 5 && GStr.Substring(0, 5) == "#_OFS")
                                {
                                    try
                                    {
                                        lastOffsetIndex = Convert.ToInt32(GStr.Substring(5)) - 1;
                                        GlobalOffsetIndex = COffset.CalGlobalToolOffsetNumber(base.ChannelIndex, lastOffsetIndex, AlnoTo.Parameters.Params.FormTypeEnum.Mill);
                                    }
                                    catch
                                    {
                                        lastOffsetIndex = -1;
                                        GlobalOffsetIndex = -1;
                                    }
                                }
                            }
                            else
                            {
                                // For a numeric line the bracket holds the file's one-based
                                // number, so '#_OFSDG[5]' gives index 4. An unreadable number sets
                                // both indexes to -1.
                                secondHStr = DefStr.Substring(DefStr.IndexOf("[") + 1);
                                secondHStr = secondHStr.Replace("]", "");
                                try
                                {
                                    lastOffsetIndex = Convert.ToInt32(secondHStr) - 1;
                                    GlobalOffsetIndex = COffset.CalGlobalToolOffsetNumber(base.ChannelIndex, lastOffsetIndex, AlnoTo.Parameters.Params.FormTypeEnum.Mill);
                                }
                                catch
                                {
                                    GlobalOffsetIndex = -1;
                                    lastOffsetIndex = -1;
                                }
                            }

                            // ------estrazione offset geometrico
                            DefStr = "";
                            // The first five characters of the name pick the family: '#_OFS' for
                            // length, radius, Q and lathe values, and '#_COR' for corner radius.
                            // Any other name keeps the TOOL... choice or none.
                            if (GStr.Length > 4)
                                DefStr = GStr.Substring(0, 5);
                            if (DefStr == "#_OFS")
                            {
                                DefStr = GStr.Substring(5, GStr.Length - 5);
                                // Suffix after '#_OFS': none, G or HG is length geometry; W or HW
                                // is length wear; DG and DW are radius geometry and wear; T is the
                                // Q value.
                                if ((DefStr == "") || (DefStr == "G") || (DefStr == "HG"))
                                    offsetDataType = eToolOffsetColumns.LGeom;     //   0 - lenght fr
                                else if ((DefStr == "W") || (DefStr == "HW"))
                                    offsetDataType = eToolOffsetColumns.LWear;     //   1 - lenght fr
                                else if (DefStr == "DG")
                                    offsetDataType = eToolOffsetColumns.RGeom;     //   2 - geom radius
                                else if (DefStr == "DW")
                                    offsetDataType = eToolOffsetColumns.RWear;     //   3 - wear rsdius
                                else if (DefStr == "T")
                                    offsetDataType = eToolOffsetColumns.Q_Turn;    //   4 - Tornio - smussi - Q - TO
                                // Lathe suffixes are tried only when the mill ones gave nothing.
                                // XG/YG/ZG select lathe geometry and XW/YW/ZW lathe wear, and
                                // RG/RW select lathe radius geometry and wear.
                                if (offsetDataType == eToolOffsetColumns.none)
                                {
                                    if ((DefStr == "XG") || (DefStr == "YG") || (DefStr == "ZG"))
                                        offsetDataType = eToolOffsetColumns.IGeom;           //  20 -  geometria I
                                    else if ((DefStr == "XW") || (DefStr == "YW") || (DefStr == "ZW"))
                                        offsetDataType = eToolOffsetColumns.IWear;           //  21 -  usura I
                                    else if (DefStr == "RG")
                                        offsetDataType = eToolOffsetColumns.IGeomR;          //  22 -  geom R
                                    else if (DefStr == "RW")
                                        offsetDataType = eToolOffsetColumns.IWearR;          //  23 -  wear R
                                    else if (DefStr == "T")
                                        offsetDataType = eToolOffsetColumns.Iq;             //  24 - Tornio - smussi - Iq -  TO
                                    if (offsetDataType == eToolOffsetColumns.IGeom || offsetDataType == eToolOffsetColumns.IWear)
                                    {
                                        // Axis defaults to X (0) and is switched by the character
                                        // at position 5, the first one after '#_OFS': Y gives 1, Z
                                        // gives 2.
                                        axisIndex = 0;
                                        if (GStr[5] == 'Y')
                                            axisIndex = 1;
                                        if (GStr[5] == 'Z')
                                            axisIndex = 2;
                                    }
                                }
                            }
                            else if (DefStr == "#_COR")
                            {
                                // '#_CORR_G' and '#_CORR_W' select corner radius geometry and
                                // wear; other #_COR names stay unstored.
                                DefStr = GStr.Substring(5, GStr.Length - 5);
                                if (DefStr == "R_G")
                                    offsetDataType = eToolOffsetColumns.CornerRgeo;    //   6 - DRESS (tipo simile a sshopia)
                                else if (DefStr == "R_W")
                                    offsetDataType = eToolOffsetColumns.CornerRwear;   //   7 - DRESS RWEAR (tipo simile a sshopia)
                            }

                            // A comment line keeps the whole right side as text, spaces and
                            // parentheses included. The column is forced to Comment whatever the
                            // name gave.
                            if (isComment)
                            {
                                secondHStr = Line;
                                offsetDataType = eToolOffsetColumns.Comment;         //  cerca di mettere qui la posizione dei tool
                            }
                            else
                            {
                                try
                                {

                                    // A '(' starts a remark that is cut off, and a remark
                                    // beginning with 'D' halves the value, so '10.0 (D)' gives
                                    // 5.0. Text from '*' on is also dropped, then spaces and any
                                    // stray ')' are removed.
                                    NumerDeno = 1;
                                    if (Line.IndexOf("(") != -1)
                                    {
                                        if (Line.IndexOf("(D") != -1)
                                            NumerDeno = 2;
                                        Line = Line.Substring(0, Line.IndexOf("("));   //   trim(FileLine);
                                    }
                                    if (Line.IndexOf("*") != -1)
                                        Line = Line.Substring(0, Line.IndexOf("*"));   //   trim(FileLine);
                                    Line = Line.Replace(" ", "");
                                    Line = Line.Replace(")", "");

                                    // A value starting with '--' and longer than two characters is
                                    // read as 0 with index -2. A bare '--' fails the number
                                    // conversion and ends the same way in the catch.
                                    if (Line.Length > 2 && Line.Substring(0, 2) == "--")
                                    {
                                        GlobalOffsetIndex = -20;
                                        lastOffsetIndex = -2;
                                        value_m = 0;
                                    }
                                    else
                                    {
                                        Line = Line.Replace(',', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                                        Line = Line.Replace('.', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                                        value_m = Convert.ToDouble(Line);
                                        // Only the '(D' case divides; NumerDeno was reset to 1 for
                                        // this value line.
                                        if (NumerDeno > 1)
                                            value_m = value_m / NumerDeno;
                                    }

                                }
                                catch
                                {
                                    // Any unreadable number gives value 0 and index -2. The entry
                                    // is still added to its column's list with that index.
                                    GlobalOffsetIndex = -20;
                                    lastOffsetIndex = -2;
                                    value_m = 0;
                                }
                            }

                            // Updates At (see its declaration). Comment lines and value lines each
                            // change it once. Value lines here include ones whose column stayed
                            // none or whose number failed to parse.
                            if (At > 0)
                                if (offsetDataType == eToolOffsetColumns.Comment)
                                {
                                    // Comment lines remove the 10 only while At is 10 or more, so
                                    // a second comment changes nothing.
                                    if (At >= 10)
                                        At = At - 10;
                                }
                                else
                                {
                                    // Value lines clear the low bit only while it is set, so At
                                    // moves from 11 to 10 or from 1 to 0 exactly once.
                                    if ((At % 2) == 1)
                                        At--;
                                }

                            // valore massimo di offset visto - offsetindex letto minore indica cosa
                            if (offsetDataType >= eToolOffsetColumns.LGeom && offsetDataType < eToolOffsetColumns.Type && maxOfOffsetIndex < lastOffsetIndex)
                                maxOfOffsetIndex = lastOffsetIndex;

                            // immissione dati corrente
                            #region immissione dati corrente
                            switch (offsetDataType)
                            {
                                // Stores the line in its column's list. Length-type columns are
                                // multiplied by ConvInchMm here, so 1.0 in a G20 file on a metric
                                // channel is stored as 25.4. The second argument is 0 for plain
                                // values, the axis for lathe geometry and wear, and the truncated
                                // integer for integer columns.
                                case eToolOffsetColumns.LGeom:
                                    TableG.Add(new ItemOffsetCorValue(lastOffsetIndex, 0, value_m * ConvInchMm));
                                    break;
                                case eToolOffsetColumns.LWear:
                                    TableW.Add(new ItemOffsetCorValue(lastOffsetIndex, 0, value_m * ConvInchMm));
                                    break;
                                case eToolOffsetColumns.RGeom:
                                    TableDG.Add(new ItemOffsetCorValue(lastOffsetIndex, 0, value_m * ConvInchMm));
                                    break;
                                case eToolOffsetColumns.RWear:
                                    TableDW.Add(new ItemOffsetCorValue(lastOffsetIndex, 0, value_m * ConvInchMm));
                                    break;
                                case eToolOffsetColumns.Q_Turn:
                                    // Q keeps the value truncated toward zero as an integer (3.7
                                    // becomes 3), and that integer is what gets written. No unit
                                    // factor applies.
                                    TableQ.Add(new ItemOffsetCorValue(lastOffsetIndex, (int)(value_m), value_m));
                                    break;
                                case eToolOffsetColumns.Comment:
                                    // Text entries carry only the index and the comment text.
                                    TableComment.Add(new ItemOffsetCorComment(lastOffsetIndex, secondHStr));
                                    break;
                                case eToolOffsetColumns.CornerRgeo:
                                    TableCornerRgeo.Add(new ItemOffsetCorValue(lastOffsetIndex, 0, value_m * ConvInchMm));
                                    break;
                                case eToolOffsetColumns.CornerRwear:
                                    TableCornerRwear.Add(new ItemOffsetCorValue(lastOffsetIndex, 0, value_m * ConvInchMm));
                                    break;
                                case eToolOffsetColumns.Type:
                                    // Tool type, like the number of cutting edges below, is kept
                                    // as an integer and later cast to the solid-tool enum or used
                                    // as a count.
                                    TableType.Add(new ItemOffsetCorValue(lastOffsetIndex, (int)(value_m), value_m));
                                    break;
                                case eToolOffsetColumns.CutL:
                                    TableCutLength.Add(new ItemOffsetCorValue(lastOffsetIndex, 0, value_m * ConvInchMm));
                                    break;
                                case eToolOffsetColumns.CutE:
                                    TableCutEdge.Add(new ItemOffsetCorValue(lastOffsetIndex, (int)(value_m), value_m));
                                    break;
                                case eToolOffsetColumns.Angle:
                                    // Angles are stored without the unit factor.
                                    TableAngle.Add(new ItemOffsetCorValue(lastOffsetIndex, 0, value_m));
                                    break;
                                case eToolOffsetColumns.ShankDia:
                                    TableShankDia.Add(new ItemOffsetCorValue(lastOffsetIndex, 0, value_m * ConvInchMm));
                                    break;
                                case eToolOffsetColumns.IGeom:
                                    // Lathe geometry keeps the X/Y/Z axis in the second field so
                                    // the write phase can address Turn.Geom per axis.
                                    TableIG.Add(new ItemOffsetCorValue(lastOffsetIndex, axisIndex, value_m * ConvInchMm));
                                    break;
                                case eToolOffsetColumns.IWear:
                                    TableIW.Add(new ItemOffsetCorValue(lastOffsetIndex, axisIndex, value_m * ConvInchMm));
                                    break;
                                case eToolOffsetColumns.IGeomR:
                                    TableIDG.Add(new ItemOffsetCorValue(lastOffsetIndex, 0, value_m * ConvInchMm));
                                    break;
                                case eToolOffsetColumns.IWearR:
                                    TableIDW.Add(new ItemOffsetCorValue(lastOffsetIndex, 0, value_m * ConvInchMm));
                                    break;
                                case eToolOffsetColumns.Iq:
                                    // Lathe Q is stored raw here and truncated to int when it is
                                    // written.
                                    TableIT.Add(new ItemOffsetCorValue(lastOffsetIndex, (int)(value_m), value_m));
                                    break;
                                case eToolOffsetColumns.PType:
                                    // Turning solid integer columns (type, subtype, orientation)
                                    // keep the truncated integer, like the mill type.
                                    DataPCol_Type.Add(new ItemOffsetCorValue(lastOffsetIndex, (int)(value_m), value_m));
                                    break;
                                case eToolOffsetColumns.PSubtype:
                                    DataPCol_Num.Add(new ItemOffsetCorValue(lastOffsetIndex, (int)(value_m), value_m));
                                    break;
                                case eToolOffsetColumns.PTorientation:
                                    DataPCol_Abu.Add(new ItemOffsetCorValue(lastOffsetIndex, (int)(value_m), value_m));
                                    break;
                                case eToolOffsetColumns.PAngle:  // non verificato se valore in gradi o radianti
                                    // Turning angles are stored without unit conversion, like the
                                    // mill angle.
                                    DataPCol_Rho.Add(new ItemOffsetCorValue(lastOffsetIndex, 0, value_m));
                                    break;
                                case eToolOffsetColumns.PAngleP:    // non verificato se valore in gradi o radianti
                                    DataPCol_Lam.Add(new ItemOffsetCorValue(lastOffsetIndex, 0, value_m));
                                    break;
                                case eToolOffsetColumns.LengthExtraC:
                                    DataPCol_Cs.Add(new ItemOffsetCorValue(lastOffsetIndex, 0, value_m * ConvInchMm));
                                    break;
                                case eToolOffsetColumns.LengthExtraL:
                                    DataPCol_Ls.Add(new ItemOffsetCorValue(lastOffsetIndex, 0, value_m * ConvInchMm));
                                    break;
                                case eToolOffsetColumns.Thickness:
                                    DataPCol_Thick.Add(new ItemOffsetCorValue(lastOffsetIndex, 0, value_m * ConvInchMm));
                                    break;
                                case eToolOffsetColumns.PInnerDiameter:
                                    DataPCol_InnerD.Add(new ItemOffsetCorValue(lastOffsetIndex, 0, value_m * ConvInchMm));
                                    break;
                                case eToolOffsetColumns.PLExtraC:
                                    DataPCol_DT.Add(new ItemOffsetCorValue(lastOffsetIndex, 0, value_m * ConvInchMm));
                                    break;
                                case eToolOffsetColumns.PLExtraL:
                                    DataPCol_T.Add(new ItemOffsetCorValue(lastOffsetIndex, 0, value_m * ConvInchMm));
                                    break;
                            }
                            #endregion
                        }
                    }

                }
                // The whole file is read before anything is written, so the confirmation questions
                // below can still cancel with the store untouched.
                SR.Close();

                // Address used for each write: the local offset index when Config.NewSaveToFram is
                // set, otherwise the global offset number.
                int ColumnIndex = 0;
                // Channel argument of the store indexers and ToolSolid calls: -1 paired with a
                // global number, or the form's channel paired with a local index.
                int channel = -1;
                // Return code of each ToolSolid call. Any non-zero value is reported through
                // CMessages with the column and channel.
                int n = 0;

                // The old layout keeps -1 here and addresses cells by global number; NewSaveToFram
                // passes the form's channel with local indexes.
                if (Config.NewSaveToFram)
                    channel = base.ChannelIndex;

                // Import goes ahead only if at least one mill column (comments, length, radius, Q
                // or corner radius) has entries. A file holding only lathe lines or TOOL...
                // entries ends in the not-found message.
                if (TableComment.Count > 0 ||
                    TableG.Count > 0 || TableW.Count > 0 ||
                    TableDG.Count > 0 || TableDW.Count > 0 || TableQ.Count > 0 ||
                    TableCornerRgeo.Count > 0 || TableCornerRwear.Count > 0)
                {
                    // Each question below ends the import on any answer but Yes. One fires when a
                    // Ch header names another channel. Another fires when the file is marked as
                    // lathe data while this channel has no mill/lathe correction; the opposite
                    // case is not asked.
                    if (ChannelIndex != base.ChannelIndex)
                        if (VELRETORMessageBox.Show(this, TelmeDor.CommonText.TextAskDontMatch + "\r\n" + TelmeDor.CommonText.TextChannelIndex + " (CH" + (ChannelIndex + 1) + "<>CH" + (base.ChannelIndex + 1) +
                                                       ")\r\n" + TelmeDor.CommonText.TextContinue, null, VELRETORMessageBoxButtons.YesNo,
                                                       VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button2) != VELRETORDialogResult.Yes) return;
                    ///  -------------------------
                    if (isAKind != COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex])
                        if (isAKind)
                            // mi arrivano dati tornio mi aspetto dati fresa
                            if (VELRETORMessageBox.Show(this, COffset_Language.ReadMixDataMill + "\r\n" + TelmeDor.CommonText.TextContinue, null, VELRETORMessageBoxButtons.YesNo,
                                                           VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button2) != VELRETORDialogResult.Yes) return;
                    // Asks before importing a file whose length data comes only from lathe IG/IW
                    // lines. It is reachable only when other mill columns are present.
                    if (TableG.Count == 0 && TableW.Count == 0)
                        if (TableIG.Count > 0 || TableIW.Count > 0)
                            if (VELRETORMessageBox.Show(this, COffset_Language.ReadOnlyLathe + "\r\n" + TelmeDor.CommonText.TextContinue, null, VELRETORMessageBoxButtons.YesNo,
                                                           VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button2) != VELRETORDialogResult.Yes) return;

                    // True when the file's mill entries all target one offset. Only then are undo
                    // entries written, and only otherwise is the optional delete-all question
                    // asked.
                    bool TransferAtOffChange = false;
                    // se posizione in ingresso a 0 posso fare un undo
                    COffset.WoffUndoVal CorUndoVal = new COffset.WoffUndoVal();
                    #region 001
                    // se è unico blocchetto di offset corrente aggiorna le celle da modificare
                    if (TableComment.Count <= 1 && TableG.Count <= 1 && TableW.Count <= 1 &&
                        TableDG.Count <= 1 && TableDW.Count <= 1 && TableQ.Count <= 1 &&
                        TableCornerRgeo.Count <= 1 && TableCornerRwear.Count <= 1 &&
                        TableIG.Count <= 1 && TableIW.Count <= 1)
                    {
                        // Single-offset case: every list holds at most one entry, and each present
                        // mill entry must sit at maxOfOffsetIndex. Lathe IG/IW entries count only
                        // toward the one-entry limit.
                        TransferAtOffChange = true;
                        // Empty lists pass; the index comparison runs only on lists holding their
                        // single entry.
                        if (TableG.Count > 0)
                            if (TableG[0].index != maxOfOffsetIndex)
                                TransferAtOffChange = false;
                        if (TransferAtOffChange)
                            if (TableW.Count > 0)
                                if (TableW[0].index != maxOfOffsetIndex)
                                    TransferAtOffChange = false;
                        if (TransferAtOffChange)
                            if (TableDG.Count > 0)
                                if (TableDG[0].index != maxOfOffsetIndex)
                                    TransferAtOffChange = false;
                        if (TransferAtOffChange)
                            if (TableDW.Count > 0)
                                if (TableDW[0].index != maxOfOffsetIndex)
                                    TransferAtOffChange = false;
                        if (TransferAtOffChange)
                            if (TableQ.Count > 0)
                                if (TableQ[0].index != maxOfOffsetIndex)
                                    TransferAtOffChange = false;
                        if (TransferAtOffChange)
                            if (TableComment.Count > 0)
                                if (TableComment[0].index != maxOfOffsetIndex)
                                    TransferAtOffChange = false;
                        if (TransferAtOffChange)
                            if (TableCornerRgeo.Count > 0)
                                if (TableCornerRgeo[0].index != maxOfOffsetIndex)
                                    TransferAtOffChange = false;
                        if (TransferAtOffChange)
                            if (TableCornerRwear.Count > 0)
                                if (TableCornerRwear[0].index != maxOfOffsetIndex)
                                    TransferAtOffChange = false;
                        // For a single offset the row-count check must not fire, so
                        // maxOfOffsetIndex is raised to the last row. A 100-row table with only
                        // offset 7 in the file moves it from 6 to 99. An index beyond the table
                        // keeps its value and still raises the question.
                        if (TransferAtOffChange)
                            if (dataListViewTable.Items.Count > 0)
                                if (maxOfOffsetIndex < dataListViewTable.Items.Count)
                                    maxOfOffsetIndex = dataListViewTable.Items.Count - 1;
                    }
                    // controlli numero massimo di offset changes
                    if (maxOfOffsetIndex + 1 != dataListViewTable.Items.Count)
                    {
                        // The highest index read, plus one, is compared with the row count. More
                        // rows in the file and fewer rows both need a Yes, shown with both counts.
                        if (maxOfOffsetIndex + 1 > dataListViewTable.Items.Count)
                        {
                            if (VELRETORMessageBox.Show(this, COffset_Language.ReadMoreCell + " (N" + (maxOfOffsetIndex + 1) + " > N" + dataListViewTable.Items.Count + ")" +
                                    "\r\n" + TelmeDor.CommonText.TextContinue, null, VELRETORMessageBoxButtons.YesNo,
                                    VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button2) != VELRETORDialogResult.Yes) return;
                        }
                        else
                        {
                            if (VELRETORMessageBox.Show(this, COffset_Language.ReadLessCell + " (N" + (maxOfOffsetIndex + 1) + " < N" + dataListViewTable.Items.Count + ")" +
                                "\r\n" + TelmeDor.CommonText.TextContinue, null, VELRETORMessageBoxButtons.YesNo,
                                VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button2) != VELRETORDialogResult.Yes) return;
                        }
                    }
                    // Controllo parte comune
                    if (ToolOffsetCommonMIn != COffsetInterface.ToolOffsetCommonM)
                        if (VELRETORMessageBox.Show(this, TelmeDor.CommonText.TextAskDontMatch + "\r\n" + COffset_Language.Offset_common + " " +
                                    COffset_Language.miwoffmix2_2.Replace("!", "") + " (" + ToolOffsetCommonMIn + " <> " + COffsetInterface.ToolOffsetCommonM + ")" +
                                    "\r\n" + TelmeDor.CommonText.TextContinue, null, VELRETORMessageBoxButtons.YesNo,
                                    VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button2) != VELRETORDialogResult.Yes) return;

                    // From here to the matching true calls there is no return, so the store is
                    // always told the import ended, either by the code after the writes or by the
                    // catch.
                    if (Config.NewSaveToFram)
                    {
                        // Mill offset and mill solid tables are told the import starts (false)
                        // before any write.
                        Tables.SetToolOffset_ImportStartStop(Tables.TablesType.ID_MILLSOLIDOFF, false);
                        Tables.SetToolOffset_ImportStartStop(Tables.TablesType.ID_MILLOFF, false);
                        // Turn tables join only on channels with mill/lathe correction, matching
                        // the tables the writes touch there.
                        if (COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex])
                        {
                            Tables.SetToolOffset_ImportStartStop(Tables.TablesType.ID_TURNOFF, false);
                            Tables.SetToolOffset_ImportStartStop(Tables.TablesType.ID_TURNSOLIDOFF, false);
                        }
                    }
                    #endregion
                    // Chiedo se cancellare il testo duro dello prima della lettura del file
                    #region 002
                    if (!TransferAtOffChange && DeleteAllBeforeImport)
                        if (VELRETORMessageBox.Show(this, TelmeDor.CommonText.TextAskDelAll + DeleteArrayText, null, VELRETORMessageBoxButtons.YesNo,
                                        VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button2) == VELRETORDialogResult.Yes)
                            DeleteAll(false, base.ChannelIndex);
                    #endregion
                    #region 21
                    // Each write block follows one pattern. It recomputes the global number from
                    // the stored local index and chooses ColumnIndex. It skips entries whose
                    // global number is -1 or below, or whose index is not below the channel's
                    // offset count, then writes. With TransferAtOffChange, the old value is saved
                    // before the write and read back after it, and an undo entry is pushed only
                    // when they differ.
                    if (!AlnoTo.Common.State.NCAccessProtect[3])
                        for (int i = 0; i < TableG.Count; i++)
                        {
                            GlobalOffsetIndex = COffset.CalGlobalToolOffsetNumber(base.ChannelIndex, TableG[i].index, AlnoTo.Parameters.Params.FormTypeEnum.Mill);
                            if (Config.NewSaveToFram)
                                ColumnIndex = TableG[i].index;
                            else
                                ColumnIndex = GlobalOffsetIndex;
                            // Local index must be below ToolOffsetOfChannels for this channel;
                            // with 50 offsets, index 50 (file number 51) is skipped without a
                            // message.
                            if ((GlobalOffsetIndex > -1) && (TableG[i].index < COffsetInterface.ToolOffsetOfChannels[base.ChannelIndex]))
                            {
                                // Undo records are built only in the single-offset case; a bulk
                                // import changes the store without undo entries.
                                if (TransferAtOffChange)
                                {
                                    CorUndoVal = new COffset.WoffUndoVal();
                                    CorUndoVal.ChannelIndex = base.ChannelIndex;
                                    CorUndoVal.Type = COffset.UndoType.MillLGeom;
                                    CorUndoVal.Comment = System.DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.WindowCommonImp + " <- " + filename;
                                    CorUndoVal.OffsetNumber = TableG[i].index;
                                    // Old value is read through the same channel and column as the
                                    // write, so the undo entry matches the cell.
                                    CorUndoVal.OldOffsetValue = COffsetInterface.ToolOffsetMill.LGeom[channel, ColumnIndex];
                                }
                                // The write itself is the only step that runs whether or not
                                // TransferAtOffChange is set.
                                COffsetInterface.ToolOffsetMill.LGeom[channel, ColumnIndex] = TableG[i].Value;
                                // On a mill/turn channel, mill length geometry is mirrored to the
                                // lathe Z geometry (axis 2). The lathe loops later do the reverse,
                                // and only for Z.
                                if (COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex])
                                    COffsetInterface.ToolOffsetTurn.Geom[channel, ColumnIndex, 2, true] = TableG[i].Value;
                                if (TransferAtOffChange)
                                {
                                    // The new value is read back from the store rather than taken
                                    // from the list, and an unchanged cell leaves no undo entry.
                                    CorUndoVal.NewOffsetValue = COffsetInterface.ToolOffsetMill.LGeom[channel, ColumnIndex];
                                    if (CorUndoVal.OldOffsetValue != CorUndoVal.NewOffsetValue)
                                        COffset.WoffToUndoList(CorUndoVal);
                                }
                            }
                        }
                    #endregion
                    #region 22
                    // Length wear follows the same pattern, guarded by protection flag 4 instead
                    // of 3, and is mirrored to lathe Z wear on mill/turn channels.
                    if (!AlnoTo.Common.State.NCAccessProtect[4])
                        for (int i = 0; i < TableW.Count; i++)
                        {
                            GlobalOffsetIndex = COffset.CalGlobalToolOffsetNumber(base.ChannelIndex, TableW[i].index, AlnoTo.Parameters.Params.FormTypeEnum.Mill);
                            if (Config.NewSaveToFram)
                                ColumnIndex = TableW[i].index;
                            else
                                ColumnIndex = GlobalOffsetIndex;
                            if ((GlobalOffsetIndex > -1) && (TableW[i].index < COffsetInterface.ToolOffsetOfChannels[base.ChannelIndex]))
                            {
                                if (TransferAtOffChange)
                                {
                                    CorUndoVal = new COffset.WoffUndoVal();
                                    CorUndoVal.ChannelIndex = base.ChannelIndex;
                                    CorUndoVal.Type = COffset.UndoType.MillLWear;
                                    CorUndoVal.Comment = System.DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.WindowCommonImp + " <- " + filename;
                                    CorUndoVal.OffsetNumber = TableW[i].index;
                                    CorUndoVal.OldOffsetValue = COffsetInterface.ToolOffsetMill.LWear[channel, ColumnIndex];
                                }
                                COffsetInterface.ToolOffsetMill.LWear[channel, ColumnIndex] = TableW[i].Value;
                                if (COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex])
                                    COffsetInterface.ToolOffsetTurn.Wear[channel, ColumnIndex, 2, true] = TableW[i].Value;
                                if (TransferAtOffChange)
                                {
                                    CorUndoVal.NewOffsetValue = COffsetInterface.ToolOffsetMill.LWear[channel, ColumnIndex];
                                    if (CorUndoVal.OldOffsetValue != CorUndoVal.NewOffsetValue)
                                        COffset.WoffToUndoList(CorUndoVal);
                                }
                            }
                        }
                    #endregion
                    #region 23
                    // Radius geometry follows the same pattern and, on mill/turn channels, is
                    // copied to the lathe radius geometry.
                    if (!AlnoTo.Common.State.NCAccessProtect[3])
                        for (int i = 0; i < TableDG.Count; i++)
                        {
                            GlobalOffsetIndex = COffset.CalGlobalToolOffsetNumber(base.ChannelIndex, TableDG[i].index, AlnoTo.Parameters.Params.FormTypeEnum.Mill);
                            if (Config.NewSaveToFram)
                                ColumnIndex = TableDG[i].index;
                            else
                                ColumnIndex = GlobalOffsetIndex;
                            if ((GlobalOffsetIndex > -1) && (TableDG[i].index < COffsetInterface.ToolOffsetOfChannels[base.ChannelIndex]))
                            {
                                if (TransferAtOffChange)
                                {
                                    CorUndoVal = new COffset.WoffUndoVal();
                                    CorUndoVal.ChannelIndex = base.ChannelIndex;
                                    CorUndoVal.Type = COffset.UndoType.MillRGeom;
                                    CorUndoVal.Comment = System.DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.WindowCommonImp + " <- " + filename;
                                    CorUndoVal.OffsetNumber = TableDG[i].index;
                                    CorUndoVal.OldOffsetValue = COffsetInterface.ToolOffsetMill.RGeom[channel, ColumnIndex];
                                }
                                COffsetInterface.ToolOffsetMill.RGeom[channel, ColumnIndex] = TableDG[i].Value;
                                if (COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex])
                                    COffsetInterface.ToolOffsetTurn.RGeom[channel, ColumnIndex, true] = TableDG[i].Value;
                                if (TransferAtOffChange)
                                {
                                    CorUndoVal.NewOffsetValue = COffsetInterface.ToolOffsetMill.RGeom[channel, ColumnIndex];
                                    if (CorUndoVal.OldOffsetValue != CorUndoVal.NewOffsetValue)
                                        COffset.WoffToUndoList(CorUndoVal);
                                }
                            }
                        }
                    #endregion
                    #region 24
                    // Radius wear, guarded by flag 4, mirrored to lathe radius wear on mill/turn
                    // channels.
                    if (!AlnoTo.Common.State.NCAccessProtect[4])
                        for (int i = 0; i < TableDW.Count; i++)
                        {
                            GlobalOffsetIndex = COffset.CalGlobalToolOffsetNumber(base.ChannelIndex, TableDW[i].index, AlnoTo.Parameters.Params.FormTypeEnum.Mill);
                            if (Config.NewSaveToFram)
                                ColumnIndex = TableDW[i].index;
                            else
                                ColumnIndex = GlobalOffsetIndex;
                            if ((GlobalOffsetIndex > -1) && (TableDW[i].index < COffsetInterface.ToolOffsetOfChannels[base.ChannelIndex]))
                            {
                                if (TransferAtOffChange)
                                {
                                    CorUndoVal = new COffset.WoffUndoVal();
                                    CorUndoVal.ChannelIndex = base.ChannelIndex;
                                    CorUndoVal.Type = COffset.UndoType.MillRWear;
                                    CorUndoVal.Comment = System.DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.WindowCommonImp + " <- " + filename;
                                    CorUndoVal.OffsetNumber = TableDW[i].index;
                                    CorUndoVal.OldOffsetValue = COffsetInterface.ToolOffsetMill.RWear[channel, ColumnIndex];
                                }
                                COffsetInterface.ToolOffsetMill.RWear[channel, ColumnIndex] = TableDW[i].Value;
                                if (COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex])
                                    COffsetInterface.ToolOffsetTurn.RWear[channel, ColumnIndex, true] = TableDW[i].Value;
                                if (TransferAtOffChange)
                                {
                                    CorUndoVal.NewOffsetValue = COffsetInterface.ToolOffsetMill.RWear[channel, ColumnIndex];
                                    if (CorUndoVal.OldOffsetValue != CorUndoVal.NewOffsetValue)
                                        COffset.WoffToUndoList(CorUndoVal);
                                }
                            }
                        }
                    #endregion
                    #region 25
                    // Q is written from the integer field axisOrPlane, which holds the value
                    // truncated during parsing.
                    if (!AlnoTo.Common.State.NCAccessProtect[3])
                        for (int i = 0; i < TableQ.Count; i++)
                        {
                            GlobalOffsetIndex = COffset.CalGlobalToolOffsetNumber(base.ChannelIndex, TableQ[i].index, AlnoTo.Parameters.Params.FormTypeEnum.Mill);
                            if (Config.NewSaveToFram)
                                ColumnIndex = TableQ[i].index;
                            else
                                ColumnIndex = GlobalOffsetIndex;
                            if ((GlobalOffsetIndex > -1) && (TableQ[i].index < COffsetInterface.ToolOffsetOfChannels[base.ChannelIndex]))
                            {
                                if (TransferAtOffChange)
                                {
                                    CorUndoVal = new COffset.WoffUndoVal();
                                    CorUndoVal.ChannelIndex = base.ChannelIndex;
                                    CorUndoVal.Type = COffset.UndoType.MillQ;
                                    CorUndoVal.Comment = System.DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.WindowCommonImp + " <- " + filename;
                                    CorUndoVal.OffsetNumber = TableQ[i].index;
                                    CorUndoVal.OldOffsetValue = COffsetInterface.ToolOffsetMill.QValue[channel, ColumnIndex];
                                }
                                COffsetInterface.ToolOffsetMill.QValue[channel, ColumnIndex] = TableQ[i].axisOrPlane;
                                if (COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex])
                                    COffsetInterface.ToolOffsetTurn.QValue[channel, ColumnIndex, true] = TableQ[i].axisOrPlane;
                                if (TransferAtOffChange)
                                {
                                    CorUndoVal.NewOffsetValue = COffsetInterface.ToolOffsetMill.QValue[channel, ColumnIndex];
                                    if (CorUndoVal.OldOffsetValue != CorUndoVal.NewOffsetValue)
                                        COffset.WoffToUndoList(CorUndoVal);
                                }
                            }
                        }
                    #endregion
                    #region 26
                    // Comments have no protection check and are written even when flags 3 and 4
                    // are set.
                    for (int i = 0; i < TableComment.Count; i++)
                    {
                        GlobalOffsetIndex = COffset.CalGlobalToolOffsetNumber(base.ChannelIndex, TableComment[i].index, AlnoTo.Parameters.Params.FormTypeEnum.Mill);
                        if (Config.NewSaveToFram)
                            ColumnIndex = TableComment[i].index;
                        else
                            ColumnIndex = GlobalOffsetIndex;

                        if ((GlobalOffsetIndex > -1) && (TableComment[i].index < COffsetInterface.ToolOffsetOfChannels[base.ChannelIndex]))
                        {
                            if (TransferAtOffChange)
                            {
                                CorUndoVal = new COffset.WoffUndoVal();
                                CorUndoVal.ChannelIndex = base.ChannelIndex;
                                CorUndoVal.Type = COffset.UndoType.MillComment;
                                CorUndoVal.Comment = System.DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.WindowCommonImp + " <- " + filename;
                                CorUndoVal.OffsetNumber = TableComment[i].index;
                                CorUndoVal.OldCommentValue = COffsetInterface.ToolOffsetMill.Comment[channel, ColumnIndex];
                            }
                            // The text is stored as read, including the space after '=' if the
                            // file has one.
                            COffsetInterface.ToolOffsetMill.Comment[channel, ColumnIndex] = TableComment[i].Text;
                            if (COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex])
                                COffsetInterface.ToolOffsetTurn.Comment[channel, ColumnIndex, true] = TableComment[i].Text;
                            if (TransferAtOffChange)
                            {
                                CorUndoVal.NewCommentValue = COffsetInterface.ToolOffsetMill.Comment[channel, ColumnIndex];
                                if (CorUndoVal.OldCommentValue != CorUndoVal.NewCommentValue)
                                    COffset.WoffToUndoList(CorUndoVal);
                            }
                        }
                    }
                    #endregion
                    #region 27
                    // Corner radius geometry lives in the ToolSolid mill data rather than the
                    // offset store. Each access is a call returning a status code, and
                    // GetToolSolidMill_NoseRad fills the old and new undo values.
                    if (!AlnoTo.Common.State.NCAccessProtect[3])
                        for (int i = 0; i < TableCornerRgeo.Count; i++)
                        {
                            GlobalOffsetIndex = COffset.CalGlobalToolOffsetNumber(base.ChannelIndex, TableCornerRgeo[i].index, AlnoTo.Parameters.Params.FormTypeEnum.Mill);
                            if (Config.NewSaveToFram)
                                ColumnIndex = TableCornerRgeo[i].index;
                            else
                                ColumnIndex = GlobalOffsetIndex;
                            if ((GlobalOffsetIndex > -1) && (TableCornerRgeo[i].index < COffsetInterface.ToolOffsetOfChannels[base.ChannelIndex]))
                            {
                                if (TransferAtOffChange)
                                {
                                    CorUndoVal = new COffset.WoffUndoVal();
                                    CorUndoVal.ChannelIndex = base.ChannelIndex;
                                    CorUndoVal.Type = COffset.UndoType.MillCornerRgeo;
                                    CorUndoVal.Comment = System.DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.WindowCommonImp + " <- " + filename;
                                    CorUndoVal.OffsetNumber = TableCornerRgeo[i].index;
                                    // A non-zero status is only reported, each call with its own
                                    // text label; the write below still runs.
                                    n = AlnoTo.Direct.Channel.ToolSolid.GetToolSolidMill_NoseRad(channel, ColumnIndex, ref CorUndoVal.OldOffsetValue);
                                    if (n != 0)
                                        MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 21 I:" + ColumnIndex + " ch:" + channel + " ret" + n);
                                }
                                n = AlnoTo.Direct.Channel.ToolSolid.SetToolSolidMill_NoseRad(channel, ColumnIndex, TableCornerRgeo[i].Value);
                                if (n != 0)
                                    MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 22 I:" + ColumnIndex + " ch:" + channel + " ret" + n);
                                if (TransferAtOffChange)
                                {
                                    n = AlnoTo.Direct.Channel.ToolSolid.GetToolSolidMill_NoseRad(channel, ColumnIndex, ref CorUndoVal.NewOffsetValue);
                                    if (n != 0)
                                        MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 21 I:" + ColumnIndex + " ch:" + channel + " ret" + n);
                                    if (CorUndoVal.OldOffsetValue != CorUndoVal.NewOffsetValue)
                                        COffset.WoffToUndoList(CorUndoVal);
                                }
                            }
                        }
                    #endregion
                    #region 28
                    // Corner radius wear uses GetNoseRadWear/SetNoseRadWear, guarded by flag 4. n
                    // is cleared first so no earlier status carries over.
                    if (!AlnoTo.Common.State.NCAccessProtect[4])
                        for (int i = 0; i < TableCornerRwear.Count; i++)
                        {
                            GlobalOffsetIndex = COffset.CalGlobalToolOffsetNumber(base.ChannelIndex, TableCornerRwear[i].index, AlnoTo.Parameters.Params.FormTypeEnum.Mill);
                            if (Config.NewSaveToFram)
                                ColumnIndex = TableCornerRwear[i].index;
                            else
                                ColumnIndex = GlobalOffsetIndex;
                            if ((GlobalOffsetIndex > -1) && (TableCornerRwear[i].index < COffsetInterface.ToolOffsetOfChannels[base.ChannelIndex]))
                            {
                                n = 0;
                                if (TransferAtOffChange)
                                {
                                    CorUndoVal = new COffset.WoffUndoVal();
                                    CorUndoVal.ChannelIndex = base.ChannelIndex;
                                    CorUndoVal.Type = COffset.UndoType.MillCornerRwear;
                                    CorUndoVal.Comment = System.DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.WindowCommonImp + " <- " + filename;
                                    CorUndoVal.OffsetNumber = TableCornerRwear[i].index;
                                    n = AlnoTo.Direct.Channel.ToolSolid.GetNoseRadWear(channel, ColumnIndex, ref CorUndoVal.OldOffsetValue);
                                    if (n != 0)
                                        MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 23 I:" + ColumnIndex + " ch:" + channel + " ret" + n);
                                }
                                n = AlnoTo.Direct.Channel.ToolSolid.SetNoseRadWear(channel, ColumnIndex, TableCornerRwear[i].Value);
                                if (n != 0)
                                    MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 24 I:" + ColumnIndex + " ch:" + channel + " ret" + n);
                                if (TransferAtOffChange)
                                {
                                    n = AlnoTo.Direct.Channel.ToolSolid.GetNoseRadWear(channel, ColumnIndex, ref CorUndoVal.NewOffsetValue);
                                    if (n != 0)
                                        MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 23 I:" + ColumnIndex + " ch:" + channel + " ret" + n);
                                    if (CorUndoVal.OldOffsetValue != CorUndoVal.NewOffsetValue)
                                        COffset.WoffToUndoList(CorUndoVal);
                                }
                            }
                        }
                    #endregion                                                              
                    #region 29
                    // Tool type: the integer is cast to eToolSolidType for the mill solid data
                    // and, on mill/turn channels, for the lathe solid data too. Undo compares the
                    // enum values as integers.
                    if (!AlnoTo.Common.State.NCAccessProtect[3])
                        for (int i = 0; i < TableType.Count; i++)
                        {
                            GlobalOffsetIndex = COffset.CalGlobalToolOffsetNumber(base.ChannelIndex, TableType[i].index, AlnoTo.Parameters.Params.FormTypeEnum.Mill);
                            if (Config.NewSaveToFram)
                                ColumnIndex = TableType[i].index;
                            else
                                ColumnIndex = GlobalOffsetIndex;
                            if ((GlobalOffsetIndex > -1) && (TableType[i].index < COffsetInterface.ToolOffsetOfChannels[base.ChannelIndex]))
                            {
                                // tp starts as NotDefined and is filled by GetToolSolidMill_Type
                                // for the old and new undo values.
                                AlnoTo.Direct.Channel.ToolSolid.eToolSolidType tp = AlnoTo.Direct.Channel.ToolSolid.eToolSolidType.NotDefined;
                                if (TransferAtOffChange)
                                {
                                    CorUndoVal = new COffset.WoffUndoVal();
                                    CorUndoVal.ChannelIndex = base.ChannelIndex;
                                    CorUndoVal.Type = COffset.UndoType.MillType;
                                    CorUndoVal.Comment = System.DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.WindowCommonImp + " <- " + filename;
                                    CorUndoVal.OffsetNumber = TableType[i].index;
                                    n = AlnoTo.Direct.Channel.ToolSolid.GetToolSolidMill_Type(channel, ColumnIndex, ref tp);
                                    CorUndoVal.OldOffsetValue = (int)(tp);
                                    if (n != 0)
                                        MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 19 I:" + ColumnIndex + " ch:" + channel + " ret" + n);
                                }
                                n = AlnoTo.Direct.Channel.ToolSolid.SetToolSolidMill_Type(channel, ColumnIndex, (AlnoTo.Direct.Channel.ToolSolid.eToolSolidType)TableType[i].axisOrPlane);
                                if (n != 0)
                                    MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 20 I:" + ColumnIndex + " ch:" + channel + " ret" + n);
                                if (COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex])
                                {
                                    n = AlnoTo.Direct.Channel.ToolSolidLathe.SetToolSolidLathe_Type(channel, ColumnIndex, (AlnoTo.Direct.Channel.ToolSolid.eToolSolidType)TableType[i].axisOrPlane);
                                    if (n != 0)
                                        MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 54 I:" + ColumnIndex + " ch:" + channel + " ret" + n);
                                }
                                if (TransferAtOffChange)
                                {
                                    n = AlnoTo.Direct.Channel.ToolSolid.GetToolSolidMill_Type(channel, ColumnIndex, ref tp);
                                    CorUndoVal.NewOffsetValue = (int)(tp);
                                    if (n != 0)
                                        MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 19 I:" + ColumnIndex + " ch:" + channel + " ret" + n);
                                    if (CorUndoVal.OldOffsetValue != CorUndoVal.NewOffsetValue)
                                        COffset.WoffToUndoList(CorUndoVal);
                                }
                            }
                        }
                    #endregion
                    #region 30
                    // Drill angle, written without unit conversion; on mill/turn channels it is
                    // also passed to SetFormAngle of the lathe solid data.
                    if (!AlnoTo.Common.State.NCAccessProtect[3])
                        for (int i = 0; i < TableAngle.Count; i++)
                        {
                            GlobalOffsetIndex = COffset.CalGlobalToolOffsetNumber(base.ChannelIndex, TableAngle[i].index, AlnoTo.Parameters.Params.FormTypeEnum.Mill);
                            if (Config.NewSaveToFram)
                                ColumnIndex = TableAngle[i].index;
                            else
                                ColumnIndex = GlobalOffsetIndex;
                            if ((GlobalOffsetIndex > -1) && (TableAngle[i].index < COffsetInterface.ToolOffsetOfChannels[base.ChannelIndex]))
                            {
                                if (TransferAtOffChange)
                                {
                                    CorUndoVal = new COffset.WoffUndoVal();
                                    CorUndoVal.ChannelIndex = base.ChannelIndex;
                                    CorUndoVal.Type = COffset.UndoType.MillAngle;
                                    CorUndoVal.Comment = System.DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.WindowCommonImp + " <- " + filename;
                                    CorUndoVal.OffsetNumber = TableAngle[i].index;
                                    n = AlnoTo.Direct.Channel.ToolSolid.GetDrillAngle(channel, ColumnIndex, ref CorUndoVal.OldOffsetValue);
                                    if (n != 0)
                                        MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 25 I:" + ColumnIndex + " ch:" + channel + " ret" + n);
                                }
                                n = AlnoTo.Direct.Channel.ToolSolid.SetDrillAngle(channel, ColumnIndex, TableAngle[i].Value);
                                if (n != 0)
                                    MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 26 I:" + ColumnIndex + " ch:" + channel + " ret" + n);
                                if (COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex])
                                {
                                    n = AlnoTo.Direct.Channel.ToolSolidLathe.SetFormAngle(channel, ColumnIndex, TableAngle[i].Value);
                                    if (n != 0)
                                        MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 60 I:" + ColumnIndex + " ch:" + channel + " ret" + n);
                                }
                                if (TransferAtOffChange)
                                {
                                    n = AlnoTo.Direct.Channel.ToolSolid.GetDrillAngle(channel, ColumnIndex, ref CorUndoVal.NewOffsetValue);
                                    if (n != 0)
                                        MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 25 I:" + ColumnIndex + " ch:" + channel + " ret" + n);
                                    if (CorUndoVal.OldOffsetValue != CorUndoVal.NewOffsetValue)
                                        COffset.WoffToUndoList(CorUndoVal);
                                }
                            }
                        }
                    #endregion
                    #region 31
                    // Cutting length, unit-converted during parsing, goes to the mill solid data
                    // and, on mill/turn channels, to the lathe cut length.
                    if (!AlnoTo.Common.State.NCAccessProtect[3])
                        for (int i = 0; i < TableCutLength.Count; i++)
                        {
                            GlobalOffsetIndex = COffset.CalGlobalToolOffsetNumber(base.ChannelIndex, TableCutLength[i].index, AlnoTo.Parameters.Params.FormTypeEnum.Mill);
                            if (Config.NewSaveToFram)
                                ColumnIndex = TableCutLength[i].index;
                            else
                                ColumnIndex = GlobalOffsetIndex;
                            if ((GlobalOffsetIndex > -1) && (TableCutLength[i].index < COffsetInterface.ToolOffsetOfChannels[base.ChannelIndex]))
                            {
                                if (TransferAtOffChange)
                                {
                                    CorUndoVal = new COffset.WoffUndoVal();
                                    CorUndoVal.ChannelIndex = base.ChannelIndex;
                                    CorUndoVal.Type = COffset.UndoType.MillCutLength;
                                    CorUndoVal.Comment = System.DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.WindowCommonImp + " <- " + filename;
                                    CorUndoVal.OffsetNumber = TableCutLength[i].index;
                                    n = AlnoTo.Direct.Channel.ToolSolid.GetCutLength(channel, ColumnIndex, ref CorUndoVal.OldOffsetValue);
                                    if (n != 0)
                                        MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 27 I:" + ColumnIndex + " ch:" + channel + " ret" + n);
                                }
                                n = AlnoTo.Direct.Channel.ToolSolid.SetCutLength(channel, ColumnIndex, TableCutLength[i].Value);
                                if (n != 0)
                                    MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 28 I:" + ColumnIndex + " ch:" + channel + " ret" + n);
                                if (COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex])
                                {
                                    n = AlnoTo.Direct.Channel.ToolSolidLathe.SetCutLength(channel, ColumnIndex, TableCutLength[i].Value);
                                    if (n != 0)
                                        MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 64 I:" + ColumnIndex + " ch:" + channel + " ret" + n);
                                }
                                if (TransferAtOffChange)
                                {
                                    n = AlnoTo.Direct.Channel.ToolSolid.GetCutLength(channel, ColumnIndex, ref CorUndoVal.NewOffsetValue);
                                    if (n != 0)
                                        MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 27 I:" + ColumnIndex + " ch:" + channel + " ret" + n);
                                    if (CorUndoVal.OldOffsetValue != CorUndoVal.NewOffsetValue)
                                        COffset.WoffToUndoList(CorUndoVal);
                                }
                            }
                        }
                    #endregion
                    #region 32
                    // Number of cutting edges, written from the truncated integer. cuttingEdge
                    // receives the stored count before and after the write for the undo check.
                    if (!AlnoTo.Common.State.NCAccessProtect[3])
                        for (int i = 0; i < TableCutEdge.Count; i++)
                        {
                            GlobalOffsetIndex = COffset.CalGlobalToolOffsetNumber(base.ChannelIndex, TableCutEdge[i].index, AlnoTo.Parameters.Params.FormTypeEnum.Mill);
                            if (Config.NewSaveToFram)
                                ColumnIndex = TableCutEdge[i].index;
                            else
                                ColumnIndex = GlobalOffsetIndex;
                            if ((GlobalOffsetIndex > -1) && (TableCutEdge[i].index < COffsetInterface.ToolOffsetOfChannels[base.ChannelIndex]))
                            {
                                int cuttingEdge = 0;
                                if (TransferAtOffChange)
                                {
                                    CorUndoVal = new COffset.WoffUndoVal();
                                    CorUndoVal.ChannelIndex = base.ChannelIndex;
                                    CorUndoVal.Type = COffset.UndoType.MillCutEdge;
                                    CorUndoVal.Comment = System.DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.WindowCommonImp + " <- " + filename;
                                    CorUndoVal.OffsetNumber = TableCutEdge[i].index;
                                    n = AlnoTo.Direct.Channel.ToolSolid.GetNumbOfCuttingEdges(channel, ColumnIndex, ref cuttingEdge);
                                    CorUndoVal.OldOffsetValue = cuttingEdge;
                                    if (n != 0)
                                        MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 29 I:" + ColumnIndex + " ch:" + channel + " ret" + n);
                                }
                                n = AlnoTo.Direct.Channel.ToolSolid.SetNumbOfCuttingEdges(channel, ColumnIndex, TableCutEdge[i].axisOrPlane);
                                if (n != 0)
                                    MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 30 I:" + ColumnIndex + " ch:" + channel + " ret" + n);
                                if (COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex])
                                {
                                    n = AlnoTo.Direct.Channel.ToolSolidLathe.SetLengthExtraC(channel, ColumnIndex, TableCutEdge[i].axisOrPlane);
                                    if (n != 0)
                                        MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 68 I:" + ColumnIndex + " ch:" + channel + " ret" + n);
                                }
                                if (TransferAtOffChange)
                                {
                                    n = AlnoTo.Direct.Channel.ToolSolid.GetNumbOfCuttingEdges(channel, ColumnIndex, ref cuttingEdge);
                                    CorUndoVal.NewOffsetValue = cuttingEdge;
                                    if (n != 0)
                                        MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 29 I:" + ColumnIndex + " ch:" + channel + " ret" + n);
                                    if (CorUndoVal.OldOffsetValue != CorUndoVal.NewOffsetValue)
                                        COffset.WoffToUndoList(CorUndoVal);
                                }
                            }
                        }
                    #endregion
                    #region 33
                    // Shank diameter, unit-converted during parsing; on mill/turn channels it is
                    // also passed to the lathe solid data.
                    if (!AlnoTo.Common.State.NCAccessProtect[3])
                        for (int i = 0; i < TableShankDia.Count; i++)
                        {
                            GlobalOffsetIndex = COffset.CalGlobalToolOffsetNumber(base.ChannelIndex, TableShankDia[i].index, AlnoTo.Parameters.Params.FormTypeEnum.Mill);
                            if (Config.NewSaveToFram)
                                ColumnIndex = TableShankDia[i].index;
                            else
                                ColumnIndex = GlobalOffsetIndex;
                            if ((GlobalOffsetIndex > -1) && (TableShankDia[i].index < COffsetInterface.ToolOffsetOfChannels[base.ChannelIndex]))
                            {
                                if (TransferAtOffChange)
                                {
                                    CorUndoVal = new COffset.WoffUndoVal();
                                    CorUndoVal.ChannelIndex = base.ChannelIndex;
                                    CorUndoVal.Type = COffset.UndoType.MillShankDia;
                                    CorUndoVal.Comment = System.DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.WindowCommonImp + " <- " + filename;
                                    CorUndoVal.OffsetNumber = TableShankDia[i].index;
                                    n = AlnoTo.Direct.Channel.ToolSolid.GetShankDiam(channel, ColumnIndex, ref CorUndoVal.OldOffsetValue);
                                    if (n != 0)
                                        MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 31 I:" + ColumnIndex + " ch:" + channel + " ret" + n);
                                }
                                n = AlnoTo.Direct.Channel.ToolSolid.SetShankDiam(channel, ColumnIndex, TableShankDia[i].Value);
                                if (n != 0)
                                    MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 32 I:" + ColumnIndex + " ch:" + channel + " ret" + n);
                                if (COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex])
                                {
                                    n = AlnoTo.Direct.Channel.ToolSolidLathe.SetThickness(channel, ColumnIndex, TableShankDia[i].Value);
                                    if (n != 0)
                                        MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 66 I:" + ColumnIndex + " ch:" + channel + " ret" + n);
                                }
                                if (TransferAtOffChange)
                                {
                                    n = AlnoTo.Direct.Channel.ToolSolid.GetShankDiam(channel, ColumnIndex, ref CorUndoVal.NewOffsetValue);
                                    if (n != 0)
                                        MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 31 I:" + ColumnIndex + " ch:" + channel + " ret" + n);
                                    if (CorUndoVal.OldOffsetValue != CorUndoVal.NewOffsetValue)
                                        COffset.WoffToUndoList(CorUndoVal);
                                }
                            }
                        }
                    #endregion
                    // Lathe lists are written only on mill/turn channels; on other channels they
                    // are parsed but not written.
                    if (COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex])
                    {
                        #region 34
                        // Lathe geometry is written per axis. Only the Z entry (axis 2) also
                        // updates mill length geometry; X and Y stay lathe-only.
                        if (!AlnoTo.Common.State.NCAccessProtect[3])
                            for (int i = 0; i < TableIG.Count; i++)
                            {
                                GlobalOffsetIndex = COffset.CalGlobalToolOffsetNumber(base.ChannelIndex, TableIG[i].index, AlnoTo.Parameters.Params.FormTypeEnum.Mill);
                                if (Config.NewSaveToFram)
                                    ColumnIndex = TableIG[i].index;
                                else
                                    ColumnIndex = GlobalOffsetIndex;
                                if ((GlobalOffsetIndex > -1) && (TableIG[i].index < COffsetInterface.ToolOffsetOfChannels[base.ChannelIndex]))
                                {
                                    if (TransferAtOffChange)
                                    {
                                        CorUndoVal = new COffset.WoffUndoVal();
                                        CorUndoVal.ChannelIndex = base.ChannelIndex;
                                        CorUndoVal.Type = COffset.UndoType.TurnIGeom;
                                        CorUndoVal.Comment = System.DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.WindowCommonImp + " I.  <- " + filename;
                                        CorUndoVal.OffsetNumber = TableIG[i].index;
                                        // Undo entries for lathe values also carry the axis, so
                                        // the matching Turn.Geom cell can be identified.
                                        CorUndoVal.LocalAxisNumber = TableIG[i].axisOrPlane;
                                        CorUndoVal.OldOffsetValue = COffsetInterface.ToolOffsetTurn.Geom[channel, ColumnIndex, TableIG[i].axisOrPlane, true];
                                    }
                                    COffsetInterface.ToolOffsetTurn.Geom[channel, ColumnIndex, TableIG[i].axisOrPlane, true] = TableIG[i].Value;

                                    // riportiamo nella colonna fresa solo il valore Z, XY non viene trattato
                                    if (TableIG[i].axisOrPlane == 2)
                                        COffsetInterface.ToolOffsetMill.LGeom[channel, ColumnIndex] = TableIG[i].Value;

                                    if (TransferAtOffChange)
                                    {
                                        CorUndoVal.NewOffsetValue = COffsetInterface.ToolOffsetTurn.Geom[channel, ColumnIndex, TableIG[i].axisOrPlane, true];
                                        if (CorUndoVal.OldOffsetValue != CorUndoVal.NewOffsetValue)
                                            COffset.WoffToUndoList(CorUndoVal);
                                    }
                                }
                            }
                        #endregion  
                        #region 35
                        // Lathe radius geometry sets both lathe and mill radius geometry; the undo
                        // entry tracks the lathe value.
                        if (!AlnoTo.Common.State.NCAccessProtect[3])
                            for (int i = 0; i < TableIDG.Count; i++)
                            {
                                GlobalOffsetIndex = COffset.CalGlobalToolOffsetNumber(base.ChannelIndex, TableIDG[i].index, AlnoTo.Parameters.Params.FormTypeEnum.Mill);
                                if (Config.NewSaveToFram)
                                    ColumnIndex = TableIDG[i].index;
                                else
                                    ColumnIndex = GlobalOffsetIndex;
                                if ((GlobalOffsetIndex > -1) && (TableIDG[i].index < COffsetInterface.ToolOffsetOfChannels[base.ChannelIndex]))
                                {
                                    if (TransferAtOffChange)
                                    {
                                        CorUndoVal = new COffset.WoffUndoVal();
                                        CorUndoVal.ChannelIndex = base.ChannelIndex;
                                        CorUndoVal.Type = COffset.UndoType.TurnIRGeom;
                                        CorUndoVal.Comment = System.DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.WindowCommonImp + " I.  <- " + filename;
                                        CorUndoVal.OffsetNumber = TableIDG[i].index;
                                        CorUndoVal.LocalAxisNumber = TableIDG[i].axisOrPlane;
                                        CorUndoVal.OldOffsetValue = COffsetInterface.ToolOffsetTurn.RGeom[channel, ColumnIndex, true];
                                    }
                                    COffsetInterface.ToolOffsetTurn.RGeom[channel, ColumnIndex, true] = TableIDG[i].Value;
                                    COffsetInterface.ToolOffsetMill.RGeom[channel, ColumnIndex] = TableIDG[i].Value;
                                    if (TransferAtOffChange)
                                    {
                                        CorUndoVal.NewOffsetValue = COffsetInterface.ToolOffsetTurn.RGeom[channel, ColumnIndex, true];
                                        if (CorUndoVal.OldOffsetValue != CorUndoVal.NewOffsetValue)
                                            COffset.WoffToUndoList(CorUndoVal);
                                    }
                                }
                            }
                        #endregion
                        #region 36
                        // Lathe Q: the raw value is truncated to int and written to both lathe and
                        // mill Q.
                        if (!AlnoTo.Common.State.NCAccessProtect[3])
                            for (int i = 0; i < TableIT.Count; i++)
                            {
                                GlobalOffsetIndex = COffset.CalGlobalToolOffsetNumber(base.ChannelIndex, TableIT[i].index, AlnoTo.Parameters.Params.FormTypeEnum.Mill);
                                if (Config.NewSaveToFram)
                                    ColumnIndex = TableIT[i].index;
                                else
                                    ColumnIndex = GlobalOffsetIndex;
                                if ((GlobalOffsetIndex > -1) && (TableIT[i].index < COffsetInterface.ToolOffsetOfChannels[base.ChannelIndex]))
                                {
                                    if (TransferAtOffChange)
                                    {
                                        CorUndoVal = new COffset.WoffUndoVal();
                                        CorUndoVal.ChannelIndex = base.ChannelIndex;
                                        CorUndoVal.Type = COffset.UndoType.TurnIQ;
                                        CorUndoVal.Comment = System.DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.WindowCommonImp + " I.  <- " + filename;
                                        CorUndoVal.OffsetNumber = TableIT[i].index;
                                        CorUndoVal.LocalAxisNumber = TableIT[i].axisOrPlane;
                                        CorUndoVal.OldOffsetValue = COffsetInterface.ToolOffsetTurn.QValue[channel, ColumnIndex, true];
                                    }
                                    // Cast to int here because TableIT keeps the raw number in
                                    // Value, unlike TableQ, which is written from axisOrPlane.
                                    COffsetInterface.ToolOffsetTurn.QValue[channel, ColumnIndex, true] = (int)(TableIT[i].Value);
                                    COffsetInterface.ToolOffsetMill.QValue[channel, ColumnIndex] = (int)(TableIT[i].Value);
                                    if (TransferAtOffChange)
                                    {
                                        CorUndoVal.NewOffsetValue = COffsetInterface.ToolOffsetTurn.QValue[channel, ColumnIndex, true];
                                        if (CorUndoVal.OldOffsetValue != CorUndoVal.NewOffsetValue)
                                            COffset.WoffToUndoList(CorUndoVal);
                                    }
                                }
                            }
                        #endregion
                        #region 37
                        // Lathe wear per axis, guarded by flag 4. As with geometry, only Z also
                        // updates mill length wear.
                        if (!AlnoTo.Common.State.NCAccessProtect[4])
                            for (int i = 0; i < TableIW.Count; i++)
                            {
                                GlobalOffsetIndex = COffset.CalGlobalToolOffsetNumber(base.ChannelIndex, TableIW[i].index, AlnoTo.Parameters.Params.FormTypeEnum.Mill);
                                if (Config.NewSaveToFram)
                                    ColumnIndex = TableIW[i].index;
                                else
                                    ColumnIndex = GlobalOffsetIndex;
                                if ((GlobalOffsetIndex > -1) && (TableIW[i].index < COffsetInterface.ToolOffsetOfChannels[base.ChannelIndex]))
                                {
                                    if (TransferAtOffChange)
                                    {
                                        CorUndoVal = new COffset.WoffUndoVal();
                                        CorUndoVal.ChannelIndex = base.ChannelIndex;
                                        CorUndoVal.Type = COffset.UndoType.TurnIWear;
                                        CorUndoVal.Comment = System.DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.WindowCommonImp + " I.  <- " + filename;
                                        CorUndoVal.OffsetNumber = TableIW[i].index;
                                        CorUndoVal.LocalAxisNumber = TableIW[i].axisOrPlane;
                                        CorUndoVal.OldOffsetValue = COffsetInterface.ToolOffsetTurn.Wear[channel, ColumnIndex, TableIW[i].axisOrPlane, true];
                                    }
                                    COffsetInterface.ToolOffsetTurn.Wear[channel, ColumnIndex, TableIW[i].axisOrPlane, true] = TableIW[i].Value;

                                    // riportiamo nella colonna fresa solo il valore Z, XY non viene trattato
                                    if (TableIW[i].axisOrPlane == 2)
                                        COffsetInterface.ToolOffsetMill.LWear[channel, ColumnIndex] = TableIW[i].Value;

                                    if (TransferAtOffChange)
                                    {
                                        CorUndoVal.NewOffsetValue = COffsetInterface.ToolOffsetTurn.Wear[channel, ColumnIndex, TableIW[i].axisOrPlane, true];
                                        if (CorUndoVal.OldOffsetValue != CorUndoVal.NewOffsetValue)
                                            COffset.WoffToUndoList(CorUndoVal);
                                    }
                                }
                            }
                        #endregion
                        #region 38
                        // Lathe radius wear, guarded by flag 4, sets both lathe and mill radius
                        // wear.
                        if (!AlnoTo.Common.State.NCAccessProtect[4])
                            for (int i = 0; i < TableIDW.Count; i++)
                            {
                                GlobalOffsetIndex = COffset.CalGlobalToolOffsetNumber(base.ChannelIndex, TableIDW[i].index, AlnoTo.Parameters.Params.FormTypeEnum.Mill);
                                if (Config.NewSaveToFram)
                                    ColumnIndex = TableIDW[i].index;
                                else
                                    ColumnIndex = GlobalOffsetIndex;
                                if ((GlobalOffsetIndex > -1) && (TableIDW[i].index < COffsetInterface.ToolOffsetOfChannels[base.ChannelIndex]))
                                {
                                    if (TransferAtOffChange)
                                    {
                                        CorUndoVal = new COffset.WoffUndoVal();
                                        CorUndoVal.ChannelIndex = base.ChannelIndex;
                                        CorUndoVal.Type = COffset.UndoType.TurnIRWear;
                                        CorUndoVal.Comment = System.DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.WindowCommonImp + " I.  <- " + filename;
                                        CorUndoVal.OffsetNumber = TableIDW[i].index;
                                        CorUndoVal.LocalAxisNumber = TableIDW[i].axisOrPlane;
                                        CorUndoVal.OldOffsetValue = COffsetInterface.ToolOffsetTurn.RWear[channel, ColumnIndex, true];
                                    }
                                    COffsetInterface.ToolOffsetTurn.RWear[channel, ColumnIndex, true] = TableIDW[i].Value;
                                    COffsetInterface.ToolOffsetMill.RWear[channel, ColumnIndex] = TableIDW[i].Value;
                                    if (TransferAtOffChange)
                                    {
                                        CorUndoVal.NewOffsetValue = COffsetInterface.ToolOffsetTurn.RWear[channel, ColumnIndex, true];
                                        if (CorUndoVal.OldOffsetValue != CorUndoVal.NewOffsetValue)
                                            COffset.WoffToUndoList(CorUndoVal);
                                    }
                                }
                            }
                        #endregion
                    }


                    // Ends the import bracket opened before the writes, for the same set of
                    // tables.
                    if (Config.NewSaveToFram)
                    {
                        Tables.SetToolOffset_ImportStartStop(Tables.TablesType.ID_MILLSOLIDOFF, true);
                        Tables.SetToolOffset_ImportStartStop(Tables.TablesType.ID_MILLOFF, true);
                        if (COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex])
                        {
                            Tables.SetToolOffset_ImportStartStop(Tables.TablesType.ID_TURNOFF, true);
                            Tables.SetToolOffset_ImportStartStop(Tables.TablesType.ID_TURNSOLIDOFF, true);
                        }
                    }
                }
                else
                    VELRETORMessageBox.Show(this, TelmeDor.CommonText.TextNotFound + "\r\n" +
                            COffset_Language.Tool_offset_Mill_table);

                // Sent after a finished parse whether or not data was imported; the message
                // carries At and the one-based channel along with the file name.
                string temp = COffset_Language.WindowCommonImp + " <- '" + filename + "'";
                MiriRel.CMessages.SetMsgFromCSharp(0, 9, 122, At, 1 + base.ChannelIndex, 0, 0, temp);
            }
            catch (Exception ex)
            {
                // The reader may already be closed after the loop; closing a StreamReader again is
                // harmless.
                if (SR != null) SR.Close();
                // The error text, from Config.GetMemoryException plus the stack trace, is logged
                // through CMessages before it is shown.
                string ErrStrings = Config.GetMemoryException(ex);
                ErrStrings = ErrStrings + " - " + ex.StackTrace;
                MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 11, 0, 0, 0, ErrStrings);
                // The message box sits in its own try so a failure to show it cannot escape the
                // catch.
                try
                {
                    VELRETORMessageBox.Show(null, ErrStrings);
                }
                catch { }

                // Ends the import bracket so the store is not left in import mode. This runs even
                // if the exception came before the false calls were sent.
                if (Config.NewSaveToFram)
                {
                    Tables.SetToolOffset_ImportStartStop(Tables.TablesType.ID_MILLSOLIDOFF, true);
                    Tables.SetToolOffset_ImportStartStop(Tables.TablesType.ID_MILLOFF, true);
                    if (COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex])
                    {
                        Tables.SetToolOffset_ImportStartStop(Tables.TablesType.ID_TURNOFF, true);
                        Tables.SetToolOffset_ImportStartStop(Tables.TablesType.ID_TURNSOLIDOFF, true);
                    }
                }
            }
            
            // Runs after a finished parse or a handled exception, but not after any of the early
            // returns above.
            base.ImportNCfiles(filename);
        }
    }
}
