/*
 * Reads a work-offset table written as text lines of the form NAME[n] = value into the channel's
 * offset, rotation and comment arrays, and writes the same tables back out in that form.
 * ImportWoffFromFile parses every line into temporary lists keyed by table index and axis or
 * plane. Only after the user confirms channel, axis-count and plane-table mismatches does it copy
 * them into COffsetInterface.WorkOffset. ExportWoffToFile walks the same table indexes and emits a
 * "(ChNN_V2 ...)" header and a G20 or G21 unit line, then per table the axis values, three
 * rotation rows and a comment. The import reads an exported file as the V2 format, halving
 * diameter axes that the export doubled.
 */
using System;
using System.Windows.Forms;
using TelmeDor;
using CalraDor;
using AlnoTo;
using MiriRel;
using System.Collections.Generic;

namespace CynoNex
{
    //*****************************************************************************
    // Offset:
    //*****************************************************************************
    public static partial class COffset
    {
        //*****************************************************************************
        // 
        // read file to offset table
        //
        // chInd = that channel to read, when new format, then that from file is used
        //*****************************************************************************
        public static void ImportWoffFromFile(string filename, int chInd, TouchForm sendForm)
        {
            // Starts at 13 and is lowered once per kind of entry found: by 10 for the first
            // comment, by 2 for the first rotation row and by 1 for the first offset value. A file
            // from ExportWoffToFile lists the common table first, so offset (13 to 12), rotation
            // (12 to 10) and comment (10 to 0) leave 0, which is passed to the final operator
            // message.
            int MsgParValue = 13;
            // The reader detects a byte order mark and otherwise uses the configured default
            // encoding; it is closed in the finally block, and also before each early return from
            // the header check.
            System.IO.StreamReader reader = new System.IO.StreamReader(filename, TelmeDor.Config.EncodingDefault, true, 512);

            string line = "", dum = "";
            string axisString = ""; // first char from axis
            // axis is a global axis index, and offOrRot is the channel-local axis for offsets or
            // the rotation row 0..2. index is the table number: -1 is the common table, 0..5 the
            // G54..G59 tables, then the P tables and then the plane-offset tables; -2 and -20 mark
            // lines that are skipped. oldAxis tracks the highest local axis seen.
            int axis = 0, offOrRot = 0, index = 0, oldAxis = -1; // Offset(axis) or Rotate(offOrRot)  index = offs or rotate No.
            double val = 0; // values
            // Set to 2 when the value is followed by "(D", marking a diameter axis whose stored
            // value is half the written one.
            double resUnit = 1.0; // change resulation and offset from file
            // Factor applied to offset values only. It is 25.4 when the file says G20 and the
            // target channel is metric, 1/25.4 when it says G21 and the channel is in inches,
            // otherwise 1; for example 1.0 under G20 on a metric channel is stored as 25.4.
            double subVal = 1.0;
            bool commentMode = false, cordMode = false;
            bool isV2Format = false; // false=isV1, true = isV2
            bool isRotate = false;
            int isSub = 0;

            // Zero-based channel from the header; stays chInd when there is no header or its
            // number cannot be parsed.
            int lastChannelInFile = chInd; // that is the idea to be able read file with another channel than the parameter says

            // The three V1 lists collect entries whose table index is from -1 up to nrSubWork+5,
            // that is the common, G54..G59 and P tables.
            List<ItemOffsetCorValue> offsetV1 = new List<ItemOffsetCorValue>(); // 54..64
            List<ItemOffsetCorValue> cordRotV1 = new List<ItemOffsetCorValue>();
            List<ItemOffsetCorComment> commentV1 = new List<ItemOffsetCorComment>();
            // The V2 lists collect entries with a table index of nrSubWork+6 or more, i.e. the
            // #_FOFS/#_FOFR plane-offset tables, which are checked against the dynamic work offset
            // setting before use.
            List<ItemOffsetCorValue> offsetV2 = new List<ItemOffsetCorValue>(); // 54..64 + sub
            List<ItemOffsetCorValue> cordRotV2 = new List<ItemOffsetCorValue>();
            List<ItemOffsetCorComment> commentV2 = new List<ItemOffsetCorComment>();

            try
            {
            while (!reader.EndOfStream)
            {
                line = reader.ReadLine();
                // Lines wrapped in parentheses carry the channel header, a comment entry or the
                // common rotation rows; the outer parentheses are removed so the rest of the line
                // goes through the normal parsing below.
                if (line.IndexOf("(") == 0)
                {
                    line = line.Substring(1);
                    // Only a closing parenthesis at the very end is removed, so "(COMMENT[#_WZG54]
                    // =text)" keeps its text intact.
                    if (line.LastIndexOf(")") == (line.Length - 1))
                        line = line.Substring(0, line.Length - 1);
                    // Header example: "(Ch01_V2 ...)" becomes "Ch01_V2 ..." and dum starts as
                    // "01_V2 ...".
                    if (line.IndexOf("Ch") == 0)
                    {
                        dum = line.Substring(2); // cut '(Ch' -> dum begins with number part
                        string dum2 = dum;
                        // Splits off the first two characters as the channel number and keeps the
                        // rest in dum2 for the version check; "01_V2 x" gives dum "01" and dum2
                        // "_V2 x".
                        if (dum.Length > 2) // can contain number (01..32) and _V? for version 1 or new version 2
                        {
                            dum = dum.Substring(0, 2); // take number part
                            dum2 = dum2.Substring(2, dum2.Length - 2);  // from dum remove number part
                        }
                        else
                            dum2 = "";
                        // A one-digit channel such as "Ch1_V2" gives dum "1_", which is cut to
                        // "1".
                        if (dum.Length > 1 && (dum[1] < '0' || dum[1] > '9')) // if needed cut away '_V2 ' or '_2013'
                            dum = dum.Substring(0, 1);
                        // dum2 can contain _V?
                        if (dum2.Length > 2 && dum2.IndexOf("_V") == 0) // if file txt has "Ch??_V2" = new format, all axis are acording to the Channel
                        { // V1 Ch01_2013-09-09...      V2 Ch01_V2 2013-09-09..
                            // V1 multi axis vek 0-1-2-?,     V2 multi axis vector allways 0-1-2.
                            dum2 = dum2.Substring(2); // cut away _V
                            // Only "_V2" is accepted; any other character after "_V" aborts the
                            // import with a message. Without "_V" the file is read in the V1
                            // layout, where axis numbers in brackets are channel-local.
                            if (dum2.Length > 0 && dum2[0] == '2')
                                isV2Format = true; // dont use trim("_V2 "), maybe we lose "2" from ..V2-13
                            else
                            {
                                // The reader must be closed here because the method returns before
                                // anything is imported.
                                reader.Close();
                                TelmeDor.VELRETORMessageBox.Show(sendForm, TelmeDor.CommonText.TextAskValueNotCorrect + "\r\nVersion: V2 <> (V -> " + dum2 + ")");
                                return;
                            }
                        }
                        try
                        {
                            // "01" gives 1, which passes the range check and becomes internal
                            // index 0; a non-numeric part throws and is handled below.
                            lastChannelInFile = System.Convert.ToInt32(dum);
                            // A number outside 1..NumberOfChannels aborts the whole import rather
                            // than falling back to chInd.
                            if (lastChannelInFile > 0 && lastChannelInFile <= AlnoTo.Direct.Config.NumberOfChannels) // parameter valid from CHX or registry if maschine comment is corrupt
                                lastChannelInFile--; // ok, now for internal index
                            else
                            {
                                reader.Close();
                                TelmeDor.VELRETORMessageBox.Show(sendForm, TelmeDor.CommonText.TextAskValueNotCorrect + "\r\n" + TelmeDor.CommonText.TextChannelIndex + " CH" +
                                    lastChannelInFile + " <> (CH1 -> " + AlnoTo.Direct.Config.NumberOfChannels + ")");
                                return;
                            }
                        }
                        catch
                        {
                            // An unreadable channel number is not an error: the file is treated as
                            // belonging to the requested channel.
                            lastChannelInFile = chInd; // if corrupt parameter means that we take the chInd channel index
                        }
                    }
                }
                // Looks for a G20 (inch) or G21 (metric) unit word anywhere in the line; the
                // result sets subVal for all later offset values.
                isSub = line.IndexOf("G2"); // if sub is used then what index
                if (isSub != -1)
                {
                    // Takes at most the two characters after "G2": "G20" at line end or "G20 "
                    // gives "0", while "G201" or "G20.5" clears the string so the unit is left
                    // unchanged.
                    axisString = line.Substring(isSub + 2);
                    if (axisString.Length > 2) axisString = axisString.Substring(0, 2);
                    if (axisString.Length > 1)
                    {
                        if ((axisString[1] < '0' || axisString[1] > '9') && axisString[1] != '.')
                            axisString = axisString.Substring(0, 1);
                        else
                            axisString = "";
                    }
                    // Only a first character of '0' or '1' changes subVal; any other digit leaves
                    // the previous factor in place.
                    if (axisString.Length > 0)
                    {
                        // In V2 files the unit of the file's own channel decides the conversion,
                        // in V1 files the unit of the requested channel.
                        int use_chInd = chInd; // info need to be converted, if metric and inch program mixed in one table program (that is the reason for isV2Format table format)
                        if (isV2Format)
                            use_chInd = lastChannelInFile; // here we need that
                        // G20 means the values are in inches; a metric channel scales them up by
                        // 25.4.
                        if (axisString[0] == '0')
                        {
                            if (!AlnoTo.Parameters.Params.Channel[use_chInd].Inch) // G20
                                subVal = 25.4; // Metric
                            else
                                subVal = 1.0; // Inch
                        }
                        // G21 means millimetres; an inch channel divides them by 25.4.
                        if (axisString[0] == '1')
                        {
                            if (AlnoTo.Parameters.Params.Channel[use_chInd].Inch) // G21
                                subVal = 1 / 25.4; // Inch
                            else
                                subVal = 1.0; // Metric
                        }
                    }
                }

                // Reset per line so that a line without a recognised table name is never stored;
                // -2 fails both range checks below.
                index = -2;
                // Every data line has the form NAME[n] = value; the part before '=' chooses table
                // and axis, the part after is the value or comment text.
                isSub = line.IndexOf("="); // all data in file = ..? If number at '[...]'

                if (isSub != -1) // hvis der giver et index tal eller andre klare kiv tegn 
                {
                    // Example: "#_WZG54[1] = 1.2345670 (X / mm)" splits into dum "#_WZG54[1] " and
                    // line " 1.2345670 (X / mm)".
                    dum = line.Substring(0, isSub); // left from '=' sign
                    line = line.Substring(isSub + 1); // right from '=' sign

                    // Spaces are removed before searching '[' so that the name and the bracket
                    // offset used below refer to the same string.
                    dum = dum.Replace(" ", "");
                    isSub = dum.IndexOf("[");
                    if (isSub != -1) // right from '[' 
                    {
                        // For "#_WZG54[1]" this is "#_WZG54"; for a comment line
                        // "COMMENT[#_WZG54]" it is "COMMENT".
                        axisString = dum.Substring(0, isSub); // locate values when OFFSET or ROT
                        if (axisString == "COMMENT")
                            commentMode = true;
                        else
                            commentMode = false;
                        // ROTG17..ROTG19 names pick the rotation row 0..2 directly from the plane.
                        if (axisString == "ROTG17" || axisString == "ROTG18" || axisString == "ROTG19") // are we at rotate 
                        {
                            cordMode = true;
                            offOrRot = 0;  // ROTG17 = #_WRCMN
                            if (axisString == "ROTG18")
                                offOrRot = 1;  // end value 2 or 1 have lost '[' => miss last valid value
                            if (axisString == "ROTG19")
                                offOrRot = 2;
                        }
                        else // Offset
                        {
                            cordMode = false;
                            // Rotation rows such as "#_WRG54[2]" are renamed to the matching
                            // offset name "#_WZG54[2]", and "#_FOFR" to "#_FOFS", so the table
                            // number is found by the same code as for offsets. Both replacements
                            // keep the length, so isSub still points at '['.
                            if (axisString.IndexOf("#_WR") > -1) // WRJ<n> == rot values
                            {
                                cordMode = true;
                                dum = dum.Replace("#_WR", "#_WZ");
                                isRotate = true;
                            }
                            else if (axisString.IndexOf("#_FOFR") > -1) // WRJ<n> == rot values
                            {
                                cordMode = true;
                                dum = dum.Replace("#_FOFR", "#_FOFS");
                                isRotate = true;
                            }
                        }
                        // For rotations the bracket holds the row number, for comments it holds
                        // the table name, so axisString is rebuilt from the bracket part.
                        if (cordMode || commentMode)
                        {
                            // For "COMMENT[#_WZG54]" this yields "#_WZG54"; for the renamed
                            // "#_WZG54[2]" it yields "2".
                            axisString = dum.Substring(isSub + 1); // number between "[..]"
                            axisString = axisString.Replace("]", ""); // delete "[..]" with only number
                            if (isRotate) // also rotate
                            {
                                try
                                {
                                    if (axisString.Length > 0 && axisString[0] != '#')
                                    {
                                        // Row "2" becomes offOrRot 1 (the G18 row) and axisString
                                        // goes back to the table name "#_WZG54"; a bracket
                                        // starting with '#' is a comment's table name and gives
                                        // -1.
                                        offOrRot = Convert.ToInt32(axisString) - 1; // [#] -> 0-2 (x,y,z-row in table), see G17...use number instead direction
                                        axisString = dum.Substring(0, isSub); // left from '=' sign => number directly right from axis name, vilken axel    
                                    }
                                    else
                                        offOrRot = -1;
                                }
                                catch
                                {
                                    offOrRot = -1;
                                }
                            }
                        }
                        else
                        {
                            // Offset lines: the bracket holds a one-based axis number, so "[1]"
                            // becomes 0.
                            dum = dum.Substring(isSub + 1);
                            dum = dum.Replace("]", "");
                            try
                            {
                                // V2 files number axes globally, so the local index for the file's
                                // channel is derived; V1 files number them locally within the
                                // requested channel and the global index is derived instead.
                                if (isV2Format)
                                {
                                    axis = Convert.ToInt32(dum) - 1;
                                    offOrRot = AlnoTo.Channel.Positions.CalLocalAxisIndexFromGlobal(axis, lastChannelInFile);
                                }
                                else
                                {
                                    offOrRot = Convert.ToInt32(dum) - 1;
                                    axis = AlnoTo.Channel.Positions.CalGlobalAxisIndex(offOrRot, chInd);
                                }
                            }
                            catch
                            {
                                // A bracket that is not a number marks the line as unusable;
                                // offOrRot -2 keeps it out of the offset lists.
                                axis = -2;
                                offOrRot = -2;
                            }
                        }
                        // index= Offset Table Nr
                        if (axisString == "#_WZCMN")
                            index = -1;
                        else
                        {
                            dum = "";
                            // Table names are recognised by their first five characters: "#_WZG"
                            // plus 54..59, "#_WZP" plus a P number, or "#_FOF" plus a letter and a
                            // number.
                            if (axisString.Length > 5)
                                dum = axisString.Substring(0, 5);
                            if (dum == "#_WZG")
                            {
                                try
                                {
                                    // "#_WZG54" gives 54 and index 0, and "#_WZG59" gives index 5;
                                    // other numbers such as 92 leave index at -2, so "#_WZG92"
                                    // lines are skipped.
                                    int suffixNr = Convert.ToInt32(axisString.Substring(5));
                                    if (suffixNr > 53 && suffixNr < 60)
                                        index = suffixNr - 54;
                                }
                                catch
                                {
                                    index = -20;
                                }
                            }
                            else if (dum == "#_WZP")
                            {
                                try
                                {
                                    // "#_WZP3" gives index 8, i.e. P numbers 1..nrSubWork map to
                                    // indexes 6..nrSubWork+5.
                                    int suffixNr = Convert.ToInt32(axisString.Substring(5));
                                    if (suffixNr > 0 && suffixNr < nrSubWork + 1)
                                        index = suffixNr + 5;
                                }
                                catch
                                {
                                    index = -20;
                                }
                            }
                            else if (dum == "#_FOF")
                            {
                                try
                                {
                                    // Substring(6) skips the letter after "#_FOF"; "#_FOFS2" gives
                                    // index nrSubWork+7, so P1..P8 land directly after the P
                                    // tables.
                                    int suffixNr = Convert.ToInt32(axisString.Substring(6));
                                    if (suffixNr > 0 && suffixNr < 9)
                                        index = suffixNr + nrSubWork + 5;
                                }
                                catch
                                {
                                    index = -20;
                                }
                            }
                        }
                        // For comments the text after '=' is kept unchanged as the entry text.
                        if (commentMode)
                            axisString = line;
                        else
                        {
                            try
                            {
                                // get value
                                resUnit = 1;
                                // The text in parentheses after a value is only a label, and only
                                // a leading "(D" is used, to mark a diameter axis.
                                if (line.IndexOf("(") != -1) // Ch01_B 2013-09-06 12:50:39 Offset...(D or M)
                                {
                                    if (line.IndexOf("(D") != -1)
                                        resUnit = 2;
                                    line = line.Substring(0, line.IndexOf("("));
                                }
                                // A '*' also ends the numeric part.
                                if (line.IndexOf("*") != -1) // Ch01_B 2013-11-22 08:07:34 Offset...*
                                    line = line.Substring(0, line.IndexOf("*"));
                                line = line.Replace(" ", "");
                                line = line.Replace(")", "");
                                line = line.Replace(',', System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                                line = line.Replace('.', System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                                val = Convert.ToDouble(line);
                                // Diameter example: "2.0000000 (D...)" is stored as 1.0, reversing
                                // the doubling done by ExportWoffToFile.
                                if (resUnit > 1.0) // it was Diameter so value was half
                                    val /= resUnit;
                            }
                            catch
                            {
                                // A value that cannot be parsed drops the whole line by setting
                                // index -20.
                                index = -20;
                                val = 0;
                            }
                        }
                        // Indexes from -1 (common) to nrSubWork+5 go into the V1 lists; rotations
                        // arrive here too, with offOrRot 0..2 as the row.
                        if (index > -2 && index < (nrSubWork + 6))
                        {
                            // Each kind of entry lowers the message parameter only once, guarded
                            // by the thresholds below.
                            if (MsgParValue > 0)
                            {
                                if (commentMode)
                                {
                                    if (MsgParValue >= 10)
                                        MsgParValue -= 10;
                                }
                                else if (cordMode)
                                {
                                    if (MsgParValue > 11)
                                        MsgParValue -= 2;
                                }
                                else if (axis > -1 && (MsgParValue % 2 != 0))
                                    MsgParValue--;
                            }
                            // Rotation and comment entries are stored with the table index only;
                            // the channel they are written to is chosen later.
                            if (commentMode)
                                commentV1.Add(new ItemOffsetCorComment(index, axisString));
                            else if (cordMode) // Channel dependent --- svänga i Dialog4, bara samma som CH index
                            {
                                cordRotV1.Add(new ItemOffsetCorValue(index, offOrRot, val));
                            }
                            else
                            {
                                if (offOrRot > -1)
                                {
                                    // oldAxis ends as the highest local axis index among all
                                    // offset lines, so oldAxis+1 is the axis count the file
                                    // describes, even if axes appear out of order.
                                    if (offOrRot > oldAxis) // maybe the data are disorder to the Direct.VAxisNumber so save the max used given index+1; 54-64 = 9 values
                                        oldAxis = offOrRot;
                                    offsetV1.Add(new ItemOffsetCorValue(index, offOrRot, val * subVal));
                                }
                            }
                        }
                        else if (index >= (nrSubWork + 6)) // index < -2 offline
                        {
                            // Plane-offset tables are held apart so they can be checked against
                            // the dynamic work offset setting before being written.
                            if (commentMode)
                                commentV2.Add(new ItemOffsetCorComment(index, axisString));
                            else if (cordMode)
                                cordRotV2.Add(new ItemOffsetCorValue(index, offOrRot, val));
                            else
                            {
                                if (offOrRot > -1)
                                {
                                    if (offOrRot > oldAxis)
                                        oldAxis = offOrRot;
                                    offsetV2.Add(new ItemOffsetCorValue(index, offOrRot, val * subVal));
                                }
                            }
                        }
                    }
                }
            }
            }
            finally
            {
                reader.Close();
            }

            // The import goes on only when a V1 list received an entry; plane-offset entries alone
            // lead to the "not found" message.
            if (commentV1.Count > 0 || offsetV1.Count > 0 || cordRotV1.Count > 0)
            {
                // A file from another channel needs confirmation; declining leaves all tables
                // unchanged.
                if (lastChannelInFile != chInd)
                {
                    // only continous if file is not destructive for actual Channel
                    if (TelmeDor.VELRETORMessageBox.Show(sendForm, TelmeDor.CommonText.TextAskDontMatch + "\r\n"
                        + TelmeDor.CommonText.TextChannelIndex + " (CH" + (lastChannelInFile + 1) + "<>CH" + (chInd + 1) + ")\r\n" + TelmeDor.CommonText.TextContinue,
                        null, TelmeDor.VELRETORMessageBoxButtons.YesNo, TelmeDor.VELRETORMessageBoxIcon.Warning, TelmeDor.VELRETORMessageBoxDefaultButton.Button2) != TelmeDor.VELRETORDialogResult.Yes)
                        return;
                    // V2 axis numbers were resolved against the file's channel, so the data go to
                    // that channel; V1 data stay on the requested one.
                    if (isV2Format) // selected from _V2 => lastChannelInFile = use local file channel
                        chInd = lastChannelInFile;
                }
                // Compares the file's axis count with the channel's view list; axes at or beyond
                // the view count are dropped in the copy loops.
                int oldAxisCount = CViewAxisList.GetViewAxisListCount(chInd);
                if (oldAxis + 1 != oldAxisCount)
                {
                    if ((oldAxis + 1) > oldAxisCount)
                    {
                        if (TelmeDor.VELRETORMessageBox.Show(sendForm, COffset_Language.ReadMoreAxis + " (" + (oldAxis + 1) + " > " + oldAxisCount + ")\r\n"
                            + TelmeDor.CommonText.TextContinue, null, TelmeDor.VELRETORMessageBoxButtons.YesNo, TelmeDor.VELRETORMessageBoxIcon.Warning, TelmeDor.VELRETORMessageBoxDefaultButton.Button2) != TelmeDor.VELRETORDialogResult.Yes)
                            return;
                    }
                    else
                    {
                        if (TelmeDor.VELRETORMessageBox.Show(sendForm, COffset_Language.ReadLessAxis + " (" + (oldAxis + 1) + " < " + oldAxisCount + ")\r\n"
                            + TelmeDor.CommonText.TextContinue, null, TelmeDor.VELRETORMessageBoxButtons.YesNo, TelmeDor.VELRETORMessageBoxIcon.Warning, TelmeDor.VELRETORMessageBoxDefaultButton.Button2) != TelmeDor.VELRETORDialogResult.Yes)
                            return;
                    }
                }
                
                // ok to continue, now continue to put the file data into interface.
                int _subNr = 0; // extended worplane table only i temporary version
                // Eight plane-offset tables exist only with dynamic work offsets enabled, matching
                // ExportWoffToFile.
                if (COffsetInterface.EnabledDynamicWorkOffset[chInd])
                    _subNr = 8; // use 8 values as temporary

                // Asks when the file has plane-offset entries but the channel has no such table,
                // and also when the channel has the table but the file has none; either "No" ends
                // the import before anything is changed.
                if (commentV2.Count > 0 || offsetV2.Count > 0 || cordRotV2.Count > 0)
                {
                    if (_subNr == 0 && TelmeDor.VELRETORMessageBox.Show(sendForm, TelmeDor.CommonText.TextNotFound +
                        " G54.2 P1..P8 in Table!\r\n" + TelmeDor.CommonText.TextContinue, null, TelmeDor.VELRETORMessageBoxButtons.YesNo,
                        TelmeDor.VELRETORMessageBoxIcon.Warning, TelmeDor.VELRETORMessageBoxDefaultButton.Button2) != TelmeDor.VELRETORDialogResult.Yes)
                        return;
                }
                else if (_subNr > 0 && TelmeDor.VELRETORMessageBox.Show(sendForm, TelmeDor.CommonText.TextNotFound +
                        " G54.2 P1..P8 in File!\r\n" + TelmeDor.CommonText.TextContinue, null, TelmeDor.VELRETORMessageBoxButtons.YesNo,
                        TelmeDor.VELRETORMessageBoxIcon.Warning, TelmeDor.VELRETORMessageBoxDefaultButton.Button2) != TelmeDor.VELRETORDialogResult.Yes)
                    return;
                // Writes below are bracketed by start and stop calls when NewSaveToFram is set; no
                // return statement lies between the two.
                if (TelmeDor.Config.NewSaveToFram)
                    AlnoTo.Direct.Channel.Tables.SetToolOffset_ImportStartStop(AlnoTo.Direct.Channel.Tables.TablesType.ID_WORKOFF, false); // start fram load

                dum = "";
                if (AlnoTo.Parameters.Params.NumbOfUsedChannels > 1)
                    dum = "\r\n" + TelmeDor.CommonText.TextChannelIndex + " CH" + (chInd + 1);
                // When the user agrees, the form's DeleteAll runs on the target channel before the
                // file data are written; sendForm must then be an FToffMillTable, or the cast
                // throws.
                if (sendForm != null && TelmeDor.VELRETORMessageBox.Show(sendForm, TelmeDor.CommonText.TextAskDelAll + dum, null,
                    TelmeDor.VELRETORMessageBoxButtons.YesNo, TelmeDor.VELRETORMessageBoxIcon.Warning, TelmeDor.VELRETORMessageBoxDefaultButton.Button2) == TelmeDor.VELRETORDialogResult.Yes)
                    ((FToffMillTable)sendForm).DeleteAll(false, chInd);

                // Outstanding offset and rotate values to pass parameter, first read as it is in the file info, later one channel and axis transform is done...
                for (int i = 0; i < offsetV1.Count; i++)
                {
                    // The stored local axis is mapped to a global one for the target channel; a
                    // negative result or a local index at or above the view count skips the value.
                    axis = AlnoTo.Channel.Positions.CalGlobalAxisIndex(offsetV1[i].axisOrPlane, chInd);

                    if (axis > -1 && offsetV1[i].axisOrPlane < oldAxisCount)
                    {
                        COffsetInterface.WorkOffset.Offset[offsetV1[i].index, axis] = offsetV1[i].Value;
                    }
                }
                // Rotation rows and comments are addressed by channel, table index and row or
                // table.
                for (int i = 0; i < cordRotV1.Count; i++) // or use whole framUpdate()
                    COffsetInterface.WorkOffset.Rotate[chInd, cordRotV1[i].index, cordRotV1[i].axisOrPlane] = cordRotV1[i].Value;
                for (int i = 0; i < commentV1.Count; i++)
                    COffsetInterface.WorkOffset.Comment[chInd, commentV1[i].index] = commentV1[i].Text;
                // New...tool offset sub systems
                for (int i = 0; i < offsetV2.Count; i++)
                {
                    // Same mapping and filter as for the V1 offsets.
                    axis = AlnoTo.Channel.Positions.CalGlobalAxisIndex(offsetV2[i].axisOrPlane, chInd);
                    if (axis > -1 && offsetV2[i].axisOrPlane < oldAxisCount)
                    {
                        COffsetInterface.WorkOffset.Offset[offsetV2[i].index, axis] = offsetV2[i].Value;
                    }
                }
                for (int i = 0; i < cordRotV2.Count; i++) // or use whole framUpdate()
                    COffsetInterface.WorkOffset.Rotate[chInd, cordRotV2[i].index, cordRotV2[i].axisOrPlane] = cordRotV2[i].Value;
                for (int i = 0; i < commentV2.Count; i++)
                    COffsetInterface.WorkOffset.Comment[chInd, commentV2[i].index] = commentV2[i].Text;

                // Closes the bracket opened before the writes.
                if (TelmeDor.Config.NewSaveToFram)
                    AlnoTo.Direct.Channel.Tables.SetToolOffset_ImportStartStop(AlnoTo.Direct.Channel.Tables.TablesType.ID_WORKOFF, true); // stop fram load
            }
            else
                TelmeDor.VELRETORMessageBox.Show(sendForm, TelmeDor.CommonText.TextNotFound + "\r\n" + COffset_Language.Work_offset_table);

            // set last go
            dum = TelmeDor.CommonText.MenuImport + " <- '" + filename + "'";
            // The operator message carries MsgParValue and the one-based channel; it is also sent
            // when no table was found, but not after any "No" answer or a rejected header.
            CMessages.SetMsgFromCSharp(CMessages.MessagesIndex.MSG_VRTUAL_INFO, CMessages.MessagesState.MSG_STATE_OPERATOR, 
                CMessages.AlarmsIndex.operatorAskExitProgram, MsgParValue, 1 + chInd, 0, 0, dum);
        }
    
        //*****************************************************************************
        // 
        // write offset table to file
        //
        //*****************************************************************************
        public static void ExportWoffToFile(string filename, int chIndex, string strDate)
        {
            // Overwrites the file; the writer is closed at the end of the method.
            System.IO.TextWriter textOut = new System.IO.StreamWriter(filename, false, TelmeDor.Config.EncodingDefault, 512);

            string valueData = "", dum = "";
            // Number of axes shown for the channel; one line per axis is written for each table.
            int maxAxisNr = CViewAxisList.GetViewAxisListCount(chIndex);
            // Offsets are written with seven decimals.
            int offsetNr = 7;
            int subDataIndex = 0;
            double val = 0, unit = 0.0;

            // Channel index 0 gives "(Ch01_V2 ", which the import reads back as channel index 0 in
            // V2 format.
            valueData = "(" + ("Ch" + (chIndex + 1).ToString().PadLeft(2, '0')) + "_V2 "; // _V2 marks the new file format
            valueData = valueData + COffset_Language.Offset_Ch + "  " + strDate + ")";
            textOut.WriteLine(valueData);

            // Unit word for the import: G20 for an inch channel, G21 for metric.
            valueData = AlnoTo.Parameters.Params.Channel[chIndex].Inch ? "G20" : "G21";
            textOut.WriteLine(valueData);

            string valueFormat = "{0:F" + offsetNr + "}";

            int _subNr = 0; // extended worplane table only i temporary version
            // With dynamic work offsets, eight plane-offset tables are added after the P tables.
            if (COffsetInterface.EnabledDynamicWorkOffset[chIndex])
                _subNr = 8; // use 8 values as temporary

            // make index transform to channel local view list from all axis index
            List<int> viewAxisLocalToGlobal = new List<int>();
            // Local view position j maps to the global axis index used in brackets and for axis
            // data.
            for (int i = 0; i < maxAxisNr; i++)
            {
                subDataIndex = AlnoTo.Channel.Positions.CalGlobalAxisIndex(i, chIndex); // getall axis subindex
                viewAxisLocalToGlobal.Add(subDataIndex);
            }

            // [Zero Point Offset] [Rotation] [Comment]
            for (int i = -4; i < AlnoTo.Direct.Config.NumberOfSubWorkOffset + 6 + _subNr; i++)
            {
                // values
                for (int j = 0; j < maxAxisNr; j++)
                {
                    // i runs from -4: rows -4, -3 and -2 are written as #_MIRTP, #_LCLOFS and
                    // #_WZG92 from the position data NullHndl, NullShift and NullSet. -1 is the
                    // common table, 0..5 are G54..G59, then come P1.. and finally the plane-offset
                    // tables.
                    subDataIndex = viewAxisLocalToGlobal[j];
                    // Diameter axes are written doubled and labelled with 'D'; unit stays 1 for
                    // all other axes and for negative indexes.
                    if (subDataIndex > -1 && AlnoTo.Measure.Axes.AxData[subDataIndex].Diam) // only used channel axis
                    {
                        dum = "D";
                        unit = 2.0;
                    }
                    else
                    {
                        dum = "";
                        unit = 1.0;
                    }
                    // Example: i = 0 and global axis 0 give "#_WZG54[1] =", and i = 6 gives
                    // "#_WZP1[..] =".
                    if (i < 6) // If offset or values <54...63>
                    {
                        if (i == -4) // value of -4 and -3 don't use <54...63>
                        {
                            valueData = "#_MIRTP[" + (subDataIndex + 1).ToString() + "] ="; 
                        }
                        else if (i == -3) // value of -4 and -3 don't use <54...63>
                        {
                            valueData = "#_LCLOFS[" + (subDataIndex + 1).ToString() + "] =";
                        }
                        else if (i == -2) // value of -2 = coordinate only (not offset)
                        {
                            valueData = "#_WZG92[" + (subDataIndex + 1).ToString() + "] ="; 
                        }
                        else if (i == -1) // value of -1 = common offset
                        {
                            valueData = "#_WZCMN[" + (subDataIndex + 1).ToString() + "] =";
                        }
                        else
                            valueData = "#_WZG" + (i + 54).ToString() + "[" + (subDataIndex + 1).ToString() + "] ="; // +(53+5) <54-63>
                    }
                    else if(i < (AlnoTo.Direct.Config.NumberOfSubWorkOffset + 6)) // else if offset sub values
                    {
                        // i = 6 gives P1, so P numbers run 1..NumberOfSubWorkOffset.
                        valueData = "#_WZP" + (i - 5).ToString() + "[" + (subDataIndex + 1).ToString() + "] ="; // G54.1P1..8
                    }
                    else // if plane offset values
                    {
                        // The first plane table, i = NumberOfSubWorkOffset+6, is written as
                        // #_FOFS1.
                        valueData = "#_FOFS" + (i - (AlnoTo.Direct.Config.NumberOfSubWorkOffset + 5)).ToString() + "[" + (subDataIndex + 1).ToString() + "] =";
                    }
                    //
                    if (i < -1)
                    {
                        // Position data are divided by unit here and multiplied back when
                        // formatting, so these three rows are written as stored; work offsets are
                        // only multiplied, so 1.0 on a diameter axis is written as 2.0000000.
                        if (subDataIndex < 0)
                            val = 0;
                        else if(i == -2)
                            val = AlnoTo.Channel.Positions.AxPosAllData[subDataIndex].NullSet / unit;
                        else if (i == -3)
                            val = AlnoTo.Channel.Positions.AxPosAllData[subDataIndex].NullShift / unit;
                        else
                            val = AlnoTo.Channel.Positions.AxPosAllData[subDataIndex].NullHndl / unit;
                    }
                    else
                        val = COffsetInterface.WorkOffset.Offset[i, subDataIndex];
                    // Commas are replaced so the file uses '.' whatever the culture.
                    valueData = valueData + " " + string.Format(valueFormat, val * unit).Replace(",", ".");
                    // write info
                    if (subDataIndex > -1)
                    {
                        // Label in parentheses after the value, such as "(D<name> / <unit>)"; the
                        // import stops reading the number at '(' and uses only a leading "D".
                        valueData = valueData + " (" + dum + AlnoTo.Parameters.Params.Axis[subDataIndex].DispName1 + " / ";
                        if (AlnoTo.Measure.Axes.AxData[subDataIndex].Rotary)
                        {
                            valueData += "°)";
                        }
                        else if (AlnoTo.Parameters.Params.Channel[chIndex].Inch)
                            valueData = valueData + TelmeDor.CommonText.TextUnitInch + ")";
                        else
                            valueData = valueData + TelmeDor.CommonText.TextUnitMm + ")";
                    }
                    textOut.WriteLine(valueData);
                }
                // Rotation rows are written for every table from the common one on, three rows
                // each, with as many decimals as ChIncrement gives for the channel.
                if (i > -2) // if not the [-2] original axis offset table
                {
                    // rotate
                    for (int j = 0; j < 3; j++)
                    {
                        // The common table's rows are wrapped as "(#_WRCMN[n] = ...)"; the import
                        // strips the outer parentheses again.
                        if (i < 6) // If offset or rot <54...63>
                        {
                            if (i == -1) // value of -1 = common offset
                                valueData = "(#_WRCMN[" + (j + 1) + "] =";
                            else
                                valueData = "#_WRG" + (i + 54).ToString() + "[" + (j + 1) + "] ="; // +(53+5) <54-63>
                        }
                        else if(i < (AlnoTo.Direct.Config.NumberOfSubWorkOffset + 6)) // else if offset sub values
                            valueData = "#_WRP" + (i - 5).ToString() + "[" + (j + 1) + "] ="; // G54.1P1..8
                        else // if plane offset values
                            valueData = "#_FOFR" + (i - (AlnoTo.Direct.Config.NumberOfSubWorkOffset + 5)).ToString() + "[" + (j + 1) + "] =";
                        //
                        val = COffsetInterface.WorkOffset.Rotate[chIndex, i, j];
                        valueData = valueData + " " + string.Format("{0:F" + AlnoTo.Parameters.Params.ChIncrement[chIndex] + "}", val).Replace(",", ".");
                        // Row 0 is labelled G17, row 1 G18 and row 2 G19; the label is in
                        // parentheses, so the import ignores it.
                        if (j == 1) // xy
                            valueData += " (G18 ROT.)";
                        else if (j == 2) // yz
                            valueData += " (G19 ROT.)";
                        else // j == zx
                            valueData += " (G17 ROT.)";
                        // close
                        if (i == -1)
                            valueData += ")"; // #_WRCMN
                        // One rotation row per line.
                        textOut.WriteLine(valueData);
                    }
                }

                // One comment line per table, wrapped in parentheses; the import strips them and
                // reads everything after '=' as text.
                if (i > -2) // if not the [-2] original axis offset table
                {
                    // comment
                    if (i < 6) // If here is offset or rot the <54...63>
                    {
                        if (i == -1) // first offset then rot set <54...64> range
                            valueData = "(COMMENT[#_WZCMN] =";
                        else
                            valueData = "(COMMENT[#_WZG" + (i + 54).ToString() + "] ="; // +(53+5) <54...63>
                    }
                    else if(i < (AlnoTo.Direct.Config.NumberOfSubWorkOffset + 6))
                        valueData = "(COMMENT[#_WZP" + (i - 5).ToString() + "] ="; // G54.1P1..8
                    else
                        valueData = "(COMMENT[#_FOFS" + (i - (AlnoTo.Direct.Config.NumberOfSubWorkOffset + 5)).ToString() + "] ="; // G54.2P1..8
                    // write info
                    valueData = valueData + COffsetInterface.WorkOffset.Comment[chIndex, i] + ")";
                    // The comment text follows '=' with no space, so the import reads it back
                    // unchanged.
                    textOut.WriteLine(valueData);
                }
            }

            // ok done
            textOut.Close();
        }

    }
}
