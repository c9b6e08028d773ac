/*
 * Imports a lathe tool-offset text file into the offset tables of one channel, in two phases.
 * First the file is read line by line. Lines starting with "(" can set the file's channel, format
 * version, common T number and table level. A G20 or G21 token sets the length scale. Assignments
 * of the form NAME[n]=value are sorted into one list per kind of data. After the file is closed,
 * the gathered data is checked against the target channel, table, offset count and common T, and
 * each mismatch needs a Yes to continue. The values are then written into the geometry, wear, R, T
 * and comment tables and into the solid-tool and holder data, framed by import start and stop
 * calls, and an import message is posted. ParseFileVersion turns the "(Version ...)" header into
 * the version that TOOL and HOLDER entries must reach to be imported.
 */
using AlnoTo.Common;
using TelmeDor;
using CalraDor;
using AlnoTo.Parameters;
using MiriRel;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Direct = AlnoTo.Direct;

namespace CynoNex
{
    public static partial class COffset
    {
        /// <summary>Version of a file header; a single number, "(Version 35)", is taken as 35.0.</summary>
        internal static Version ParseFileVersion(string s)
        {
            // Trimming first keeps spaces left over from the header out of Version.Parse. A value
            // with no dot gets ".0" appended, because Version.Parse needs at least a major and a
            // minor part. "35" becomes 35.0, while "26.01" parses as major 26 and minor 1. Text
            // that is not numeric makes Version.Parse throw a FormatException.
            s = s.Trim();
            return Version.Parse(s.IndexOf('.') < 0 ? s + ".0" : s);
        }

        /// <summary>
        /// načtení dat korekcí ze souboru t-offset
        /// </summary>
        public static void ImportToffTurnToFile(string filename, int chIndex, bool firsttable, TouchForm sendForm)
        {
            // Posts the start of the import with the quoted file name before anything is read. It
            // is posted even when the import later stops at a prompt or finds nothing.
            VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 192, "'" + filename + "'");
            // Starts at 11 and is lowered during parsing. The first bracketed assignment that is
            // not COMMENT subtracts 1 while the value is odd, and the first COMMENT entry
            // subtracts 10 while it is at least 10. Traced: values only give 10, comments only
            // give 1, both in either order give 0, and neither leaves 11. The final value is
            // passed to the closing import message.
            int iMsgType = 11;
            // The reader is opened before the try, so an exception here, such as a missing file,
            // leaves the method at once with nothing to close. The true argument enables encoding
            // detection from a byte order mark, with Config.EncodingDefault used when there is
            // none.
            var rFile = new StreamReader(filename, Config.EncodingDefault, true, 512);
            string tmp = "";
            // Stays 0.0 until a "(Version ...)" header is read. A file without that header
            // therefore never passes the version >= min_version test, and its TOOL and HOLDER
            // entries are dropped.
            var version = new Version();
            // Lowest header version, 1.1, at which TOOL... and HOLDER... entry names are mapped to
            // lists. "26.01" (26.1) and "35" (35.0) both pass.
            var min_version = new Version(1, 1);
            string str1 = "";
            string str2 = "";
            string str3 = "";
            bool isComment = false;
            // Starts as the table the caller chose, so the table-mismatch prompt appears only when
            // a Common header line names the other level with L1 or L2.
            bool fileSecondTable = (!firsttable);
            bool fversion = false;
            double dVal = 0;
            // pokud je offset ve 2. tabulce, nesmí se tam (až na komentáře) ničím plnit
            double units = 1;
            // Per-value divisor, set again for each value: 2 when the value text contains "(D",
            // otherwise 1.
            double units2 = 1;
            int i = 0;
            // Highest zero-based position seen among geometry, wear, R, T and COMMENT entries; -1
            // means none was seen. After the file is closed it is compared with the channel's
            // offset count.
            int maxindex = -1;
            // Zero-based channel named by a "(Ch n)" header. It stays chIndex when there is no
            // such header or its number does not convert.
            int iChIndex = chIndex;
            // Common T number read from the file. It starts equal to the current setting, so a
            // file without a Common header causes no mismatch prompt. A number after "=" that does
            // not convert sets it to -1.
            int iCommonToff = COffsetInterface.ToolOffsetCommonT;
            int fa = 0;
            int t = 0;
            int axis = 0;
            int axistemp2 = 0;
            // One list per kind of entry. Each item keeps the zero-based position, an axis or
            // integer code, and the value. Nothing is written while reading, so a prompt after
            // parsing can still cancel the import with the tables unchanged.
            var listTurnComment = new List<ItemOffsetCorComment>();
            var listTurnGeom_X = new List<ItemOffsetCorValue>();
            var listTurnWear_X = new List<ItemOffsetCorValue>();
            var listTurnGeom_R = new List<ItemOffsetCorValue>();
            var listTurnWear_R = new List<ItemOffsetCorValue>();
            var listTurnGeom_T = new List<ItemOffsetCorValue>();
            var listTurnTType = new List<ItemOffsetCorValue>();
            var listTurnTSubType = new List<ItemOffsetCorValue>();
            var listTurnTDirType = new List<ItemOffsetCorValue>();
            var listTurnFormAngle = new List<ItemOffsetCorValue>();
            var listTurnFormAngleB = new List<ItemOffsetCorValue>();
            var listTurnCutL = new List<ItemOffsetCorValue>();
            var listTurnCutW = new List<ItemOffsetCorValue>();
            var listTurnThick = new List<ItemOffsetCorValue>();
            var listTurnInnerD = new List<ItemOffsetCorValue>();
            var listTurnLExtraC = new List<ItemOffsetCorValue>();
            var listTurnLExtraD = new List<ItemOffsetCorValue>();
            var list_Turn_Type = new List<ItemOffsetCorValue>();
            var list_Turn_Height = new List<ItemOffsetCorValue>();
            var list_Turn_Length = new List<ItemOffsetCorValue>();
            var list_Turn_WidthShaft = new List<ItemOffsetCorValue>();
            var list_Turn_LengthArbor = new List<ItemOffsetCorValue>();
            var list_Turn_WidthArbor = new List<ItemOffsetCorValue>();
            var list_Turn_LengthChamfer = new List<ItemOffsetCorValue>();
            var list_Turn_WidthChamfer = new List<ItemOffsetCorValue>();
            var list_Turn_Angle = new List<ItemOffsetCorValue>();
            var list_Turn_LengthOver = new List<ItemOffsetCorValue>();
            var list_Turn_WidthOver = new List<ItemOffsetCorValue>();
            try
            {
            while (!rFile.EndOfStream)
            {
                tmp = rFile.ReadLine();
                // Marks lines that begin with "(". Only such lines are checked for the Ch, Version
                // and Common headers, and only on such lines are TOOL and HOLDER names recognised
                // further down.
                fversion = false;
                if (tmp.IndexOf("(") == 0)
                {
                    fversion = true;
                    // Removes the opening parenthesis, and the closing one only when it is the
                    // very last character. "(Ch2) " keeps its ")" because a space follows it. All
                    // later parsing of the line works on this shortened text.
                    tmp = tmp.Substring(1);
                    if (tmp.LastIndexOf(")") == (tmp.Length - 1)) tmp = tmp.Substring(0, tmp.Length - 1);
                    //           ;(Version 26.01)
                    //           (Ch2) 
                    if (tmp.IndexOf("Ch") == 0)
                    {
                        // Takes at most two characters after "Ch" and drops the second unless it
                        // is a digit. Traced: "Ch2) " gives "2) ", then "2)", then "2"; "Ch12"
                        // gives "12".
                        str1 = tmp.Substring(2);
                        if (str1.Length > 2) str1 = str1.Substring(0, 2);
                        if ((str1.Length > 1) && (str1[1] < '0' || str1[1] > '9')) str1 = str1.Substring(0, 1);
                        try
                        {
                            iChIndex = Convert.ToInt32(str1);
                            // A 1-based channel within 1..NumberOfChannels is made zero-based. For
                            // example, Ch2 on a two-channel control gives 1.
                            if ((iChIndex > 0) && (iChIndex <= Direct.Config.NumberOfChannels)) iChIndex--;
                            else
                            {
                                // A channel of 0 or above NumberOfChannels ends the import before
                                // anything is written. The file is closed and the message shows
                                // the rejected number next to the valid range.
                                rFile.Close();
                                TelmeDor.VELRETORMessageBox.Show(sendForm, TelmeDor.CommonText.TextAskValueNotCorrect + "\r\n" + TelmeDor.CommonText.TextChannelIndex
                                    + " CH" + iChIndex + " <> (CH1 -> " + Direct.Config.NumberOfChannels + ")", null);
                                return;
                            }
                        }
                        catch
                        {
                            // Channel text that does not convert is ignored rather than rejected,
                            // and the caller's channel stays in use.
                            iChIndex = chIndex;
                        }
                    }
                    // ;(Version 35)  volitelne
                    if (tmp.IndexOf("Version") == 0)
                    {
                        //(Version 26.01) 
                        str1 = tmp.Substring(7); // index 7 = mezera za Version
                        // Any ")" still left after "Version" is cut off. "Version 26.01)" gives "
                        // 26.01", which ParseFileVersion trims and reads as 26.1.
                        i = str1.IndexOf(")");
                        if (i > -1) str1 = str1.Substring(0, i);
                        // A non-numeric version makes ParseFileVersion throw here. The finally
                        // block below closes the file and the exception leaves the method with
                        // nothing imported.
                        version = ParseFileVersion(str1);
                    }
                    // ;hlavička  Position cor  Level 2
                    //  ;Common T =4 Y =50 Z=40 (D1)
                    //  !(D1) Common offset r =+ 0.01500 Y =+ 0.02000 Z =+ 0.06000

                    //  ;hlavička  Position cor  Level 1
                    //  ;Level 1 Common T =20  
                    //  (D1) Common offset r =+ 0.01700 Y =- 0.08400 Z =+ 0.11500
                    i = tmp.IndexOf("Common");
                    // Common header lines can set both the table level and the common T number.
                    // Here too the "(" must have opened the line.
                    if (i != -1)
                    {
                        // The text before "Common" selects the level only when it is exactly "L1"
                        // or "L2". "L2Common ..." marks the file as second-table data; "Level 1
                        // Common" matches neither and leaves the level unchanged.
                        str1 = tmp.Substring(0, i);
                        if (str1 == "L1") fileSecondTable = false;
                        if (str1 == "L2") fileSecondTable = true;
                        str1 = tmp.Substring(i + 6);
                        // An "L" right after "Common" followed by 1 or 2 also selects the level,
                        // as in "CommonL2 T=4". Any other character after the "L" changes nothing.
                        if ((str1.Length > 0) && (str1[0] == 'L'))
                        {
                            str2 = "";
                            if (str1.Length > 1) str2 = str1[1].ToString();
                            if (str2 == "1") fileSecondTable = false;
                            if (str2 == "2") fileSecondTable = true;
                        }
                        // The number after the first "=" is the common T. Spaces are removed and
                        // any "(" reference is cut off before conversion. Traced: "Level 1 Common
                        // T =20" leaves " T =20" after "Common", then "20", so iCommonToff becomes
                        // 20.
                        i = str1.IndexOf("=");
                        if (i != -1)
                        {
                            str1 = str1.Substring(i + 1);
                            str1 = str1.Replace(" ", "");
                            i = str1.IndexOf("(");    // odkaz na prostřednickou tabulku
                            if (i != -1) str1 = str1.Substring(0, i);
                            try
                            {
                                iCommonToff = Convert.ToInt32(str1);
                            }
                            catch
                            {
                                iCommonToff = -1;
                            }
                        }
                    }
                }
                // array COMMENT
                //  ;(Version 26.01)
                //  T4(L31) ;(L2) ;(Ch2)
                // Preview
                //  COMMENT[3] ="Valcovani F1O070-050W, tupy" ;Preview
                // L31 COMMENT[1] ="Valcovani R1O070-133W, tupy" ;L31
                //  G0 D1
                //  ;Value of geometry
                //  ;(Version 26.01) 
                //  #_OFSXG1 =1.00769                                                 
                //  ;L54 TOOLEXTRAC[1]=0,007 ;Extra corner (pro SYNTH 621.7)
                //
                //  ;ve verzi 35 může G2 být na 0 nebo 1 místě
                // L41 TOOLTHICK[35]=10 ;TOOL TABLE POSITION COR. II. Thickness
                // L41 TOOLCUTW[38] =10 ;TOOL TABLE POSITION COR. II. Cut width
                // L41 TOOLCUTL[38] =10 ;TOOL TABLE POSITION COR. II. Cut L
                //
                //  L2 TOOLEXTRAC[40]=0,010 ;Extra corner (pro SYNTH 621.7)
                //  L2 TOOLEXTRAD[40]=0,080 ;Extra corner (pro SYNTH 621.7)  
                i = tmp.IndexOf("G2");
                // Unit switch: st takes at most two characters after "G2", and a second character
                // that is a digit or "." empties it. Traced: "G20 X" gives "0 ", kept as "0";
                // "G21" at line end gives "1"; "G25" and "G20.5" give "" and are ignored.
                if (i != -1)
                {
                    string st = tmp.Substring(i + 2);
                    if (st.Length > 2) st = st.Substring(0, 2);
                    if (st.Length > 1)
                    {
                        if ((st[1] < '0' || st[1] > '9') && (st[1] != '.')) st = st.Substring(0, 1);
                        else st = "";
                    }
                    if (st.Length > 0)
                    {
                        if (st[0] == '0')
                        {
                            // Case "0" with a metric channel gives 25.4, so 0.5 read after G20 is
                            // stored as 12.7. Case "1" with an inch channel gives 1/25.4. Matching
                            // systems give 1. The inch setting is read from the caller's chIndex,
                            // not from the file's channel.
                            if (Params.Channel[chIndex].Inch == false) units = (25.4);
                            else units = (1);
                        }
                        if (st[0] == '1')
                        {
                            if (Params.Channel[chIndex].Inch) units = (1 / 25.4);
                            else units = (1);
                        }
                    }
                }
                // pozice v tabulce, osa G, conm = true, index (cislo T) 72
                fa = -1;
                // Reset for every line, so a line that matches no entry name falls through the
                // switch below without adding anything.
                axis = -1;
                axistemp2 = -1;
                i = tmp.IndexOf("=");
                // Only lines with "=" are entries. The left side loses its spaces and must contain
                // "[". tmp keeps the right side, which holds the value or comment text.
                if (i != -1)
                {
                    str1 = tmp.Substring(0, i);
                    tmp = tmp.Substring(i + 1);
                    str1 = str1.Replace(" ", "");
                    i = str1.IndexOf("[");
                    if (i != -1)
                    {
                        str2 = str1.Substring(0, i);
                        // The name before "[" decides between a comment entry and a value entry.
                        // For COMMENT, str2 is then replaced by the bracket content.
                        if (str2 == "COMMENT") isComment = true; else isComment = false;
                        if (isComment)
                        {
                            str2 = str1.Substring(i + 1);
                            str2 = str2.Replace("]", "");
                            int ct;
                            // The bracket holds a 1-based position, so COMMENT[3] is stored at
                            // position 2. Bracket text that is not an integer leaves t unchanged
                            // here.
                            if (int.TryParse(str2, out ct)) t = ct - 1;
                            // A bracket of the form "#_OFS" followed by a number also gives the
                            // position: the number after the five-character prefix, minus one. If
                            // that number does not convert, fa becomes -1.
                            if ((str2.Length) > 5)
                                if ((str2.Substring(0, 5) == "#_OFS"))
                                {
                                    // #_OFSC kapitola do poledek  COMMENT
                                    try
                                    {
                                        t = Convert.ToInt32(str2.Substring(5)) - 1;
                                        fa = CalGlobalToolOffsetNumber(chIndex, t, Params.FormTypeEnum.Lathe);
                                    }
                                    catch
                                    {
                                        fa = -1;
                                    }
                                }
                        }
                        else
                        {
                            // COMMENT nebo TOOLLL je pole, #_OFS je řádkový zápis
                            if ((!isComment) && (fversion)
                                && (str2.Length > 4) && (str2.Substring(0, 4) == "TOOL") && (version >= min_version))
                            {
                                // vary -2 až  19, nepotřebuju zjišťovat jaký, čtu v souboru co chci, zbytek je ty nepotřeboval
                                if (str2 == "TOOLTYPE") axistemp2 = 8;
                                else if (str2 == "TOOLSUBTYPE") axistemp2 = 9;
                                else if (str2 == "TOOLDIR") axistemp2 = 10;
                                else if (str2 == "TOOLANGLE") axistemp2 = 11;
                                else if (str2 == "TOOLANGLEB") axistemp2 = 12;
                                else if (str2 == "TOOLCUTL") axistemp2 = 13;
                                else if (str2 == "TOOLCUTW") axistemp2 = 14;
                                else if (str2 == "TOOLTHICK") axistemp2 = 15;
                                else if (str2 == "TOOLINNERD") axistemp2 = 16;
                                else if (str2 == "TOOLEXTRAC") axistemp2 = 17;
                                else if (str2 == "TOOLEXTRAD") axistemp2 = 18;
                            }
                            // Holder names are matched after the six-character "HOLDER" prefix is
                            // removed; "HOLDERHEIGHT" becomes "HEIGHT" and code 22. The same
                            // line-start and version conditions apply as for TOOL names.
                            if ((!isComment) && (fversion)
                                && (str2.Length > 6) && (str2.Substring(0, 6) == "HOLDER") && (version >= min_version))
                            {
                                str2 = str2.Remove(0, 6);
                                if (str2 == "TYPE") axistemp2 = 21;
                                else if (str2 == "HEIGHT") axistemp2 = 22;
                                else if (str2 == "LENGTH") axistemp2 = 23;
                                else if (str2 == "WIDTHSHAFT") axistemp2 = 24;
                                else if (str2 == "LENGTHARBOR") axistemp2 = 25;
                                else if (str2 == "WIDTHARBOR") axistemp2 = 26;
                                else if (str2 == "LENGTHCHAMFER") axistemp2 = 27;
                                else if (str2 == "WIDTHCHAMFER") axistemp2 = 28;
                                else if (str2 == "ANGLE") axistemp2 = 29;
                                else if (str2 == "LENGTHOVER") axistemp2 = 30;
                                else if (str2 == "WIDTHOVER") axistemp2 = 31;
                            }
                            // The bracket content is the 1-based position: "TOOLTHICK[35]" gives t
                            // = 34. Non-numeric content sets t to -1.
                            str3 = str1.Substring(i + 1);
                            str3 = str3.Replace("]", "");
                            try
                            {
                                t = Convert.ToInt32(str3) - 1;
                                fa = CalGlobalToolOffsetNumber(chIndex, t, Params.FormTypeEnum.Lathe);
                            }
                            catch
                            {
                                fa = -1;
                                t = -1;
                            }
                        }
                        // Offset names are compared with the whole text before "[", for example
                        // "#_OFSXG[1]". G and W mean geometry and wear, RG and RW mean R, and T
                        // means the T value. On COMMENT lines axistemp2 is set to 5 below whatever
                        // matched here.
                        if (str2 == "#_OFSXG" || str2 == "#_OFSYG" || str2 == "#_OFSZG") axistemp2 = 0;
                        if (str2 == "#_OFSXW" || str2 == "#_OFSYW" || str2 == "#_OFSZW") axistemp2 = 1;
                        if (str2 == "#_OFSRG") axistemp2 = 2;
                        if (str2 == "#_OFSRW") axistemp2 = 3;
                        if (str2 == "#_OFST") axistemp2 = 4;
                        if ((axistemp2 == 0) || (axistemp2 == 1)) // X - Z
                        {
                            axis = 0;
                            // Index 5 of names such as "#_OFSZW" is the axis letter: X gives 0, Y
                            // gives 1, Z gives 2. Geometry and wear values are stored per axis.
                            if (str2[5] == 'Y') axis = 1;
                            if (str2[5] == 'Z') axis = 2;
                        }
                        if (isComment == true)
                        {
                            // The comment is the raw right side of "=", with leading spaces,
                            // quotes and any trailing ";..." annotation. COMMENT[3] ="abc" ;x
                            // stores "abc" ;x (the quotes included) at position 2.
                            str3 = tmp;
                            axistemp2 = 5;
                        }
                        else
                        {
                            try
                            {
                                // Value text is cleaned before conversion: cut at "(" or "*", then
                                // spaces and ")" removed. Traced: "+ 0.01500 (D1)" sets units2 to
                                // 2 and becomes "+0.01500", which converts to 0.015 and is halved
                                // to 0.0075.
                                units2 = 1;
                                if (tmp.IndexOf("(") != -1)
                                {
                                    if (tmp.IndexOf("(D") != -1) units2 = 2;   // dvojité velký poloměr nebo průměr, předělat na jednoduchý
                                    tmp = tmp.Substring(0, tmp.IndexOf("("));
                                }
                                if (tmp.IndexOf("*") != -1) tmp = tmp.Substring(0, tmp.IndexOf("*"));
                                tmp = tmp.Replace(" ", "");
                                tmp = tmp.Replace(")", "");
                                tmp = tmp.Replace(',', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                                tmp = tmp.Replace('.', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                                dVal = Convert.ToDouble(tmp);
                                if (units2 > 1) dVal = dVal / units2;
                            }
                            catch
                            {
                                // When conversion fails, the entry is still added to the list
                                // chosen by axistemp2, with position -2 and value 0. Because -2 is
                                // below the starting maxindex of -1, it never raises maxindex.
                                fa = -20;
                                t = -2;
                                dVal = 0;
                            }
                        }
                        // Once iMsgType reaches 0 it is no longer changed. It stays at 1 or 10
                        // until the other kind of entry appears.
                        if (iMsgType > 0)
                        {// 0, tady se nemění nic z COSMOSu
                            if (axistemp2 == 5)
                            {
                                if (iMsgType >= 10) iMsgType -= 10; // 10 (OP1), chci zadat 10, zobrazit 20
                            }
                            else
                            {
                                if ((iMsgType % 2) == 1) iMsgType--; // 11 (OFF 1), 12 (TA 1), chci zadat 11, zobrazit 12
                            }
                        }
                        // Only offset and comment entries with codes 0 to 5 raise maxindex. TOOL
                        // and HOLDER entries never affect the offset count check.
                        if ((axistemp2 < 6) && (axistemp2 >= 0) && (maxindex < t)) maxindex = t; // nemám dobrou pozici pro zjištění, jestli obsah finduje, musí se hádat
                        // Length-type values are multiplied by units. Angles, type codes and the T
                        // value are stored as read. Code entries keep (int)dVal, truncated toward
                        // zero, in axisOrPlane, so 3.9 becomes 3. R entries always use axis 0.
                        switch (axistemp2)
                        {
                            case 0:
                                listTurnGeom_X.Add(new ItemOffsetCorValue(t, axis, dVal * units));
                                break;
                            case 1:
                                listTurnWear_X.Add(new ItemOffsetCorValue(t, axis, dVal * units));
                                break;
                            case 2:
                                listTurnGeom_R.Add(new ItemOffsetCorValue(t, 0, dVal * units));
                                break;
                            case 3:
                                listTurnWear_R.Add(new ItemOffsetCorValue(t, 0, dVal * units));
                                break;
                            case 4:
                                // The T value is kept both as a truncated integer and as the
                                // unscaled double. Only the integer form is written later.
                                listTurnGeom_T.Add(new ItemOffsetCorValue(t, (int)dVal, dVal));
                                break;
                            case 5:
                                listTurnComment.Add(new ItemOffsetCorComment(t, str3));
                                break;
                            // pro TOOL
                            case 8:
                                listTurnTType.Add(new ItemOffsetCorValue(t, (int)dVal, dVal));
                                break;
                            case 9:
                                listTurnTSubType.Add(new ItemOffsetCorValue(t, (int)dVal, dVal));
                                break;
                            case 10:
                                listTurnTDirType.Add(new ItemOffsetCorValue(t, (int)dVal, dVal));
                                break;
                            case 11:
                                listTurnFormAngle.Add(new ItemOffsetCorValue(t, 0, dVal));
                                break;
                            case 12:
                                listTurnFormAngleB.Add(new ItemOffsetCorValue(t, 0, dVal));
                                break;
                            case 13:
                                listTurnCutL.Add(new ItemOffsetCorValue(t, 0, dVal * units));
                                break;
                            case 14:
                                listTurnCutW.Add(new ItemOffsetCorValue(t, 0, dVal * units));
                                break;
                            case 15:
                                listTurnThick.Add(new ItemOffsetCorValue(t, 0, dVal * units));
                                break;
                            case 16:
                                listTurnInnerD.Add(new ItemOffsetCorValue(t, 0, dVal * units));
                                break;
                            case 17:
                                listTurnLExtraC.Add(new ItemOffsetCorValue(t, 0, dVal * units));
                                break;
                            case 18:
                                listTurnLExtraD.Add(new ItemOffsetCorValue(t, 0, dVal * units));
                                break;
                            // data držáku
                            case 21:
                                list_Turn_Type.Add(new ItemOffsetCorValue(t, (int)dVal, dVal));
                                break;
                            case 22:
                                list_Turn_Height.Add(new ItemOffsetCorValue(t, 0, dVal * units));
                                break;
                            case 23:
                                list_Turn_Length.Add(new ItemOffsetCorValue(t, 0, dVal * units));
                                break;
                            case 24:
                                list_Turn_WidthShaft.Add(new ItemOffsetCorValue(t, 0, dVal * units));
                                break;
                            case 25:
                                list_Turn_LengthArbor.Add(new ItemOffsetCorValue(t, 0, dVal * units));
                                break;
                            case 26:
                                list_Turn_WidthArbor.Add(new ItemOffsetCorValue(t, 0, dVal * units));
                                break;
                            case 27:
                                list_Turn_LengthChamfer.Add(new ItemOffsetCorValue(t, 0, dVal * units));
                                break;
                            case 28:
                                list_Turn_WidthChamfer.Add(new ItemOffsetCorValue(t, 0, dVal * units));
                                break;
                            case 29:
                                list_Turn_Angle.Add(new ItemOffsetCorValue(t, 0, dVal));
                                break;
                            case 30:
                                list_Turn_LengthOver.Add(new ItemOffsetCorValue(t, 0, dVal * units));
                                break;
                            case 31:
                                list_Turn_WidthOver.Add(new ItemOffsetCorValue(t, 0, dVal * units));
                                break;
                        }
                    }
                }
            }
            }
            finally
            {
                // Closes the reader on a normal end of file and when parsing throws. After the
                // out-of-range channel return, the reader has already been closed.
                rFile.Close();
            }

            // Only the comment, geometry, wear and T lists decide whether the file held anything.
            // A file with only TOOL or HOLDER entries gets the not-found message and nothing from
            // it is written.
            if ((listTurnComment.Count > 0) || (listTurnGeom_X.Count > 0)
                || (listTurnGeom_R.Count > 0) || (listTurnWear_X.Count > 0)
                || (listTurnWear_R.Count > 0) || (listTurnGeom_T.Count > 0))
            {
                // Every confirmation below defaults to the second button. Any answer other than
                // Yes returns with nothing written and without the closing import message.
                // Channels are shown 1-based.
                if (iChIndex != chIndex)
                {   // negativní záměr
                    if (TelmeDor.VELRETORMessageBox.Show(sendForm, TelmeDor.CommonText.TextAskDontMatch +
                            "\r\n" + TelmeDor.CommonText.TextChannelIndex +
                            " (CH" + (iChIndex + 1) + "<>CH" + (chIndex + 1) + ")\r\n"
                            + TelmeDor.CommonText.TextContinue,
                                null,
                                (TelmeDor.VELRETORMessageBoxButtons.YesNo),
                                (TelmeDor.VELRETORMessageBoxIcon.Exclamation),
                                (TelmeDor.VELRETORMessageBoxDefaultButton.Button2)) != TelmeDor.VELRETORDialogResult.Yes) return;
                }
                // kdy je nahraná 1. tabulka a načítá pro ní platíc2. tak je to správně, opak je chyba
                if (firsttable == fileSecondTable)
                {
                    if (fileSecondTable) str2 = (COffset_Language.Offset_Loading_ToffTurnB);
                    else str2 = COffset_Language.Offset_Loading_ToffTurnA;
                    if (TelmeDor.VELRETORMessageBox.Show(sendForm, str2 + "\r\n"
                            + TelmeDor.CommonText.TextContinue,
                                    null,
                                    (TelmeDor.VELRETORMessageBoxButtons.YesNo),
                                    (TelmeDor.VELRETORMessageBoxIcon.Exclamation),
                                    (TelmeDor.VELRETORMessageBoxDefaultButton.Button2)) != TelmeDor.VELRETORDialogResult.Yes) return;
                }
                // Set to true when the file holds a single position, explained below. When true, a
                // smaller file passes the count check without a prompt, the delete-all question is
                // skipped, and undo entries are recorded for solid type, subtype and direction.
                bool lsetok = false;

                int ft = -1;
                int storeIndex = 0;
                int m = 0;
                // With NewSaveToFram, ft is the channel and the write loops store at the
                // channel-local position. Otherwise ft stays -1 and they store at the global
                // number from CalGlobalToolOffsetNumber.
                if (Config.NewSaveToFram) ft = chIndex;
                // Offset positions available in the channel. It is forced to 0 unless the channel
                // is a lathe, or a mill with lathe offsets enabled.
                int imaxoffsetsch = COffsetInterface.ToolOffsetOfChannels[chIndex]; //Current Lathe count
                if (Params.Channel[chIndex].Type != Params.FormTypeEnum.Lathe)  // pro ostatní ch se nebude používat
                {
                    if (Params.Channel[chIndex].Type != Params.FormTypeEnum.Mill || !COffsetInterface.EnabledMillLatheCorr[chIndex])
                    {
                        imaxoffsetsch = 0;
                    }
                }
                // A single-position file is one that has no more entries than one position can
                // hold: at most three axes of geometry and wear, and one each of R geometry, R
                // wear, T and comment.
                if ((listTurnComment.Count <= 1)
                        && (listTurnGeom_X.Count <= 3)
                        && (listTurnGeom_R.Count <= 1)
                        && (listTurnWear_X.Count <= 3)
                        && (listTurnWear_R.Count <= 1)
                        && (listTurnGeom_T.Count <= 1)
                        )
                { // 1. radek geometrie, pravdědpodobně první posice v tabulce (nemám tady pozici)
                    lsetok = true;
                    // All those entries must also share the same position, namely maxindex. One
                    // entry at a different position clears lsetok.
                    for (i = 0; i < 3; i++)
                    {
                        if (lsetok)
                        {
                            if (listTurnGeom_X.Count > i) if (listTurnGeom_X[i].index != maxindex) lsetok = false;
                        }
                        if (lsetok)
                        {
                            if (listTurnWear_X.Count > i) if (listTurnWear_X[i].index != maxindex) lsetok = false;
                        }
                    }
                    if (lsetok && listTurnGeom_R.Count > 0) if (listTurnGeom_R[0].index != maxindex) lsetok = false;
                    if (lsetok && listTurnWear_R.Count > 0) if (listTurnWear_R[0].index != maxindex) lsetok = false;
                    if (lsetok && listTurnGeom_T.Count > 0) if (listTurnGeom_T[0].index != maxindex) lsetok = false;
                    if (lsetok && listTurnComment.Count > 0) if (listTurnComment[0].index != maxindex) lsetok = false;
                    // For a single-position file, maxindex is raised to the last channel position
                    // so that the count comparison below passes silently. Example: geometry X, Y
                    // and Z for position 4 only (T5) on a 40-position channel gives maxindex 39,
                    // and 40 equals 40.
                    if (lsetok && (imaxoffsetsch > 0)) // kontrola zda soubor nemá méně než N pozic a změna verze COSMOSu
                        if (maxindex < imaxoffsetsch) maxindex = imaxoffsetsch - 1;
                }
                // Compares the positions found (maxindex + 1) with the channel's count and asks
                // before importing more or fewer positions than the channel holds.
                if (maxindex + 1 != imaxoffsetsch)
                {
                    if ((maxindex + 1) > imaxoffsetsch)
                    {
                        if (TelmeDor.VELRETORMessageBox.Show(sendForm, COffset_Language.ReadMoreCell
                            + " (N" + (maxindex + 1) + " > N" + (imaxoffsetsch) + ")\r\n" + TelmeDor.CommonText.TextContinue,
                                null,
                                (TelmeDor.VELRETORMessageBoxButtons.YesNo),
                                (TelmeDor.VELRETORMessageBoxIcon.Exclamation),
                                (TelmeDor.VELRETORMessageBoxDefaultButton.Button2)) != TelmeDor.VELRETORDialogResult.Yes) return;
                    }
                    else
                    {
                        if (TelmeDor.VELRETORMessageBox.Show(sendForm, COffset_Language.ReadLessCell
                            + " (N" + (maxindex + 1) + " < N" + (imaxoffsetsch) + ")\r\n" + TelmeDor.CommonText.TextContinue,
                                null,
                                (TelmeDor.VELRETORMessageBoxButtons.YesNo),
                                (TelmeDor.VELRETORMessageBoxIcon.Exclamation),
                                (TelmeDor.VELRETORMessageBoxDefaultButton.Button2)) != TelmeDor.VELRETORDialogResult.Yes) return;
                    }
                }
                // An unparsable common T (-1) always differs from the current setting unless that
                // setting is itself -1, so such a file always triggers this prompt.
                if (iCommonToff != COffsetInterface.ToolOffsetCommonT)
                {
                    if (TelmeDor.VELRETORMessageBox.Show(sendForm, TelmeDor.CommonText.TextAskDontMatch
                        + "\r\n" + COffset_Language.Offset_common + " " + COffset_Language.miwoffmix2_2.Replace("!", "") + " (" + iCommonToff + " <> " + COffsetInterface.ToolOffsetCommonT + ")"
                            + "\r\n" + TelmeDor.CommonText.TextContinue, null, (TelmeDor.VELRETORMessageBoxButtons.YesNo),
                            (TelmeDor.VELRETORMessageBoxIcon.Exclamation), (TelmeDor.VELRETORMessageBoxDefaultButton.Button2)) != TelmeDor.VELRETORDialogResult.Yes) return;
                }

                // Import start (false) before any write, matched by the stop (true) calls at the
                // end. No return lies between them. The first table covers the offset, solid and
                // holder tables; the second covers only its own table.
                if (Config.NewSaveToFram)
                {
                    if (firsttable)
                    {
                        Direct.Channel.Tables.SetToolOffset_ImportStartStop(Direct.Channel.Tables.TablesType.ID_TURNOFF, false);
                        Direct.Channel.Tables.SetToolOffset_ImportStartStop(Direct.Channel.Tables.TablesType.ID_TURNSOLIDOFF, false);
                        Direct.Channel.Tables.SetToolOffset_ImportStartStop(Direct.Channel.Tables.TablesType.ID_TURNHOLDEROFF, false);
                    }
                    else
                    {
                        Direct.Channel.Tables.SetToolOffset_ImportStartStop(Direct.Channel.Tables.TablesType.ID_TURN2OFF, false);
                    }
                }
                if (sendForm != null)
                {
                    // Offers to clear positions N1 to the channel count before a multi-position
                    // import, but only with a form present and DeleteAllBeforeImport set. sendForm
                    // must then be an FToffTurnTable for the cast to succeed.
                    if ((!lsetok) && (OffsetTableBase.DeleteAllBeforeImport))
                    {
                        if (TelmeDor.VELRETORMessageBox.Show(sendForm, TelmeDor.CommonText.TextAskDelAll + "\r\nN1 - N" + imaxoffsetsch,
                                null,
                                (TelmeDor.VELRETORMessageBoxButtons.YesNo),
                                (TelmeDor.VELRETORMessageBoxIcon.Exclamation),
                                (TelmeDor.VELRETORMessageBoxDefaultButton.Button2)) == TelmeDor.VELRETORDialogResult.Yes)
                            ((FToffTurnTable)sendForm).DeleteAll(false, chIndex);
                    }
                }
                // nyní se načte, co se nahrálo, stávající z paměti neboi od COSMOSu se nemaže ani nemění vymaže se co se nahralo a nenahrálo, nepojde - nova tabulka
                string lpoms = " I. ";
                // Table label (" I. " or " II. ") placed in the undo comments together with the
                // time and file name.
                if (firsttable == false) lpoms = " II. ";
                // Protection flag 3 gates geometry, R geometry, T values and all solid and holder
                // data. Flag 4 gates wear. Comments are written whatever either flag says.
                if (State.NCAccessProtect[3] == false)  //Write mode
                {
                    // Each write loop maps the position to a global number and skips entries whose
                    // number is below 0 or whose position is at or beyond the channel's offset
                    // count.
                    for (int i4 = 0; i4 < listTurnGeom_X.Count; i4++)
                    {
                        i = CalGlobalToolOffsetNumber(chIndex, listTurnGeom_X[i4].index, Params.FormTypeEnum.Lathe);
                        if (Config.NewSaveToFram) storeIndex = listTurnGeom_X[i4].index; else storeIndex = i;
                        if ((i > -1) && (listTurnGeom_X[i4].index < COffsetInterface.ToolOffsetOfChannels[chIndex]))
                        {
                            if (listTurnGeom_X[i4].axisOrPlane > -1 && listTurnGeom_X[i4].axisOrPlane < COffsetInterface.TurnBaseAxisGlobal[chIndex].Length)
                            {
                                var temp = COffsetInterface.TurnBaseAxisGlobal[chIndex][listTurnGeom_X[i4].axisOrPlane];
                            }
                            // Geometry per axis is the only value list written for both tables;
                            // firsttable picks the table inside the indexer.
                            COffsetInterface.ToolOffsetTurn.Geom[ft, storeIndex, listTurnGeom_X[i4].axisOrPlane, firsttable] = listTurnGeom_X[i4].Value;
                            // korekce lze nahrávat okamžitě, ostatní komentář by se těžko zjišťoval a zpomalil by práci
                        }
                    }
                    // R geometry, like wear, R wear and T below, is written only when loading the
                    // first table.
                    if (firsttable)
                    {
                        for (int i4 = 0; i4 < listTurnGeom_R.Count; i4++)
                        {
                            i = CalGlobalToolOffsetNumber(chIndex, listTurnGeom_R[i4].index, Params.FormTypeEnum.Lathe);
                            if (Config.NewSaveToFram) storeIndex = listTurnGeom_R[i4].index; else storeIndex = i;
                            if ((i > -1) && (listTurnGeom_R[i4].index < COffsetInterface.ToolOffsetOfChannels[chIndex]))
                            {
                                COffsetInterface.ToolOffsetTurn.RGeom[ft, storeIndex, firsttable] = listTurnGeom_R[i4].Value;
                                // korekce lze nahrávat okamžitě, ostatní komentář by se těžko zjišťoval a zpomalil by práci
                            }
                        }
                    }
                }
                if (State.NCAccessProtect[4] == false)
                {
                    if (firsttable)
                    {
                        // Wear values carry the axis taken from the X, Y or Z letter of the entry
                        // name and are stored under that axis.
                        for (int i4 = 0; i4 < listTurnWear_X.Count; i4++)
                        {
                            i = CalGlobalToolOffsetNumber(chIndex, listTurnWear_X[i4].index, Params.FormTypeEnum.Lathe);
                            if (Config.NewSaveToFram) storeIndex = listTurnWear_X[i4].index; else storeIndex = i;
                            if ((i > -1) && (listTurnWear_X[i4].index < COffsetInterface.ToolOffsetOfChannels[chIndex]))
                            {
                                if (listTurnWear_X[i4].axisOrPlane > -1 && listTurnWear_X[i4].axisOrPlane < COffsetInterface.TurnBaseAxisGlobal[chIndex].Length)
                                {
                                    var temp = COffsetInterface.TurnBaseAxisGlobal[chIndex][listTurnWear_X[i4].axisOrPlane];
                                }
                                COffsetInterface.ToolOffsetTurn.Wear[ft, storeIndex, listTurnWear_X[i4].axisOrPlane, firsttable] = listTurnWear_X[i4].Value;
                                // openwind korekce lze nahrávat okamžitě, ostatní komentář by se těžko zjišťoval a zpomalil by práci
                            }
                        }
                    }
                    if (firsttable)
                    {
                        for (int i4 = 0; i4 < listTurnWear_R.Count; i4++)
                        {
                            i = CalGlobalToolOffsetNumber(chIndex, listTurnWear_R[i4].index, Params.FormTypeEnum.Lathe);
                            if (Config.NewSaveToFram) storeIndex = listTurnWear_R[i4].index; else storeIndex = i;
                            if ((i > -1) && (listTurnWear_R[i4].index < COffsetInterface.ToolOffsetOfChannels[chIndex]))
                            {
                                COffsetInterface.ToolOffsetTurn.RWear[ft, storeIndex, firsttable] = listTurnWear_R[i4].Value;
                                // openwind korekce lze nahrávat okamžitě, ostatní komentář by se těžko zjišťoval a zpomalil by práci
                            }
                        }
                    }
                }
                if (State.NCAccessProtect[3] == false)
                {
                    if (firsttable)
                    {
                        for (int i4 = 0; i4 < listTurnGeom_T.Count; i4++)
                        {
                            i = CalGlobalToolOffsetNumber(chIndex, listTurnGeom_T[i4].index, Params.FormTypeEnum.Lathe);
                            if (Config.NewSaveToFram) storeIndex = listTurnGeom_T[i4].index; else storeIndex = i;
                            if ((i > -1) && (listTurnGeom_T[i4].index < COffsetInterface.ToolOffsetOfChannels[chIndex]))
                            {
                                // The T value is stored as an integer. Its fraction was already
                                // dropped by the cast.
                                COffsetInterface.ToolOffsetTurn.QValue[ft, storeIndex, firsttable] = (int)listTurnGeom_T[i4].Value;
                            }
                        }
                    }
                }
                // Comments go to the selected table regardless of access protection.
                for (int i4 = 0; i4 < listTurnComment.Count; i4++)
                {
                    i = CalGlobalToolOffsetNumber(chIndex, listTurnComment[i4].index, Params.FormTypeEnum.Lathe);
                    if (Config.NewSaveToFram) storeIndex = listTurnComment[i4].index; else storeIndex = i;
                    if ((i > -1) && (listTurnComment[i4].index < COffsetInterface.ToolOffsetOfChannels[chIndex]))
                    {
                        COffsetInterface.ToolOffsetTurn.Comment[ft, storeIndex, firsttable] = listTurnComment[i4].Text;
                    }
                }
                // Solid-tool and holder data are written only into the first table and only when
                // geometry is not write-protected.
                if ((State.NCAccessProtect[3] == false) && firsttable)
                {
                    Direct.Channel.ToolSolid.eToolSolidType solidType = 0;
                    Direct.Channel.ToolSolidLathe.eSolidToolDir toolDir = 0;
                    int subType = 0;
                    WoffUndoVal UndoValue_offset = default(WoffUndoVal);
                    for (int i4 = 0; i4 < listTurnTType.Count; i4++)
                    {
                        i = CalGlobalToolOffsetNumber(chIndex, listTurnTType[i4].index, Params.FormTypeEnum.Lathe);
                        if (Config.NewSaveToFram) storeIndex = listTurnTType[i4].index; else storeIndex = i;
                        if ((i > -1) && (listTurnTType[i4].index < COffsetInterface.ToolOffsetOfChannels[chIndex]))
                        {
                            // For a single-position import, the old type is read before writing so
                            // that an undo entry can record it. A failed read is reported and
                            // leaves OldOffsetValue as it was.
                            if (lsetok)
                            {
                                UndoValue_offset = new WoffUndoVal
                                {
                                    ChannelIndex = chIndex,
                                    Type = UndoType.TurnTType,
                                    Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.WindowCommonImp + lpoms + " <- " + filename,
                                    OffsetNumber = listTurnTType[i4].index
                                };
                                m = Direct.Channel.ToolSolidLathe.GetToolSolidLathe_Type(ft, storeIndex, ref solidType);
                                if (m != 0) CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 53 I:" + storeIndex + " ch:" + ft + " ret" + m);
                                else UndoValue_offset.OldOffsetValue = (int)solidType;
                            }
                            // The integer code stored in axisOrPlane is cast to the solid-type
                            // enum. Any nonzero return from the setter is reported but does not
                            // stop the loop.
                            m = Direct.Channel.ToolSolidLathe.SetToolSolidLathe_Type(ft, storeIndex, (Direct.Channel.ToolSolid.eToolSolidType)listTurnTType[i4].axisOrPlane);
                            if (m != 0) CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 54 I:" + storeIndex + " ch:" + ft + " ret" + m);
                            if (lsetok)
                            {
                                // Reading the value back after the write gives the value actually
                                // stored, which may differ from the requested code.
                                m = Direct.Channel.ToolSolidLathe.GetToolSolidLathe_Type(ft, storeIndex, ref solidType);
                                if (m != 0) CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 53 I:" + storeIndex + " ch:" + ft + " ret" + m);
                                else UndoValue_offset.NewOffsetValue = (int)solidType;
                                // An undo entry is added only when a form started the import and
                                // the stored value really changed.
                                if (sendForm != null && UndoValue_offset.OldOffsetValue != UndoValue_offset.NewOffsetValue)
                                {
                                    WoffToUndoList(UndoValue_offset);
                                }
                            }
                        }
                    }
                    for (int i4 = 0; i4 < listTurnTSubType.Count; i4++)
                    {
                        i = CalGlobalToolOffsetNumber(chIndex, listTurnTSubType[i4].index, Params.FormTypeEnum.Lathe);
                        if (Config.NewSaveToFram) storeIndex = listTurnTSubType[i4].index; else storeIndex = i;
                        if ((i > -1) && (listTurnTSubType[i4].index < COffsetInterface.ToolOffsetOfChannels[chIndex]))
                        {
                            // Subtype follows the same read, write, read-back and undo pattern as
                            // the type.
                            if (lsetok)
                            {
                                UndoValue_offset = new WoffUndoVal
                                {
                                    ChannelIndex = chIndex,
                                    Type = UndoType.TurnTTypeSub,
                                    Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.WindowCommonImp + lpoms + " <- " + filename,
                                    OffsetNumber = listTurnTSubType[i4].index
                                };
                                m = Direct.Channel.ToolSolidLathe.GetToolTypeSub(ft, storeIndex, ref subType);
                                if (m != 0) CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 55 I:" + storeIndex + " ch:" + ft + " ret" + m);
                                else UndoValue_offset.OldOffsetValue = subType;
                            }
                            m = Direct.Channel.ToolSolidLathe.SetToolTypeSub(ft, storeIndex, listTurnTSubType[i4].axisOrPlane);
                            if (m != 0) CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 56 I:" + storeIndex + " ch:" + ft + " ret" + m);
                            if (lsetok)
                            {
                                m = Direct.Channel.ToolSolidLathe.GetToolTypeSub(ft, storeIndex, ref subType);
                                if (m != 0) CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 55 I:" + storeIndex + " ch:" + ft + " ret" + m);
                                else UndoValue_offset.NewOffsetValue = subType;
                                if (sendForm != null && UndoValue_offset.OldOffsetValue != UndoValue_offset.NewOffsetValue)
                                {
                                    WoffToUndoList(UndoValue_offset);
                                }
                            }
                        }
                    }
                    for (int i4 = 0; i4 < listTurnTDirType.Count; i4++)
                    {
                        i = CalGlobalToolOffsetNumber(chIndex, listTurnTDirType[i4].index, Params.FormTypeEnum.Lathe);
                        if (Config.NewSaveToFram) storeIndex = listTurnTDirType[i4].index; else storeIndex = i;
                        if ((i > -1) && (listTurnTDirType[i4].index < COffsetInterface.ToolOffsetOfChannels[chIndex]))
                        {
                            // Tool direction follows the same pattern, with the integer code cast
                            // to the direction enum.
                            if (lsetok)
                            {
                                UndoValue_offset = new WoffUndoVal
                                {
                                    ChannelIndex = chIndex,
                                    Type = UndoType.TurnTDir,
                                    Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.WindowCommonImp + lpoms + " <- " + filename,
                                    OffsetNumber = listTurnTDirType[i4].index
                                };
                                m = Direct.Channel.ToolSolidLathe.GetToolDir(ft, storeIndex, ref toolDir);
                                if (m != 0) CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 51 I:" + storeIndex + " ch:" + ft + " ret" + m);
                                else UndoValue_offset.OldOffsetValue = (int)toolDir;
                            }
                            m = Direct.Channel.ToolSolidLathe.SetToolDir(ft, storeIndex,
                                (Direct.Channel.ToolSolidLathe.eSolidToolDir)(listTurnTDirType[i4].axisOrPlane));
                            if (m != 0) CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 52 I:" + storeIndex + " ch:" + ft + " ret" + m);
                            if (lsetok)
                            {
                                m = Direct.Channel.ToolSolidLathe.GetToolDir(ft, storeIndex, ref toolDir);
                                if (m != 0) CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 51 I:" + storeIndex + " ch:" + ft + " ret" + m);
                                else UndoValue_offset.NewOffsetValue = (int)toolDir;
                                if (sendForm != null && UndoValue_offset.OldOffsetValue != UndoValue_offset.NewOffsetValue)
                                {
                                    WoffToUndoList(UndoValue_offset);
                                }
                            }
                        }
                    }
                    for (int i4 = 0; i4 < listTurnFormAngle.Count; i4++)
                    {
                        i = CalGlobalToolOffsetNumber(chIndex, listTurnFormAngle[i4].index, Params.FormTypeEnum.Lathe);
                        if (Config.NewSaveToFram) storeIndex = listTurnFormAngle[i4].index; else storeIndex = i;
                        if ((i > -1) && (listTurnFormAngle[i4].index < COffsetInterface.ToolOffsetOfChannels[chIndex]))
                        {
                            // Angles are written without unit scaling. From here on no undo
                            // entries are made.
                            m = Direct.Channel.ToolSolidLathe.SetFormAngle(ft, storeIndex, listTurnFormAngle[i4].Value);
                            if (m != 0) CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 72 I:" + storeIndex + " ch:" + ft + " ret" + m);
                        }
                    }
                    for (int i4 = 0; i4 < listTurnFormAngleB.Count; i4++)
                    {
                        i = CalGlobalToolOffsetNumber(chIndex, listTurnFormAngleB[i4].index, Params.FormTypeEnum.Lathe);
                        if (Config.NewSaveToFram) storeIndex = listTurnFormAngleB[i4].index; else storeIndex = i;
                        if ((i > -1) && (listTurnFormAngleB[i4].index < COffsetInterface.ToolOffsetOfChannels[chIndex]))
                        {
                            // TOOLANGLEB values are written through SetLengthExtraE.
                            m = Direct.Channel.ToolSolidLathe.SetLengthExtraE(ft, storeIndex, listTurnFormAngleB[i4].Value);
                            if (m != 0) CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 60 I:" + storeIndex + " ch:" + ft + " ret" + m);
                        }
                    }
                    for (int i4 = 0; i4 < listTurnThick.Count; i4++)
                    {
                        i = CalGlobalToolOffsetNumber(chIndex, listTurnThick[i4].index, Params.FormTypeEnum.Lathe);
                        if (Config.NewSaveToFram) storeIndex = listTurnThick[i4].index; else storeIndex = i;
                        if ((i > -1) && (listTurnThick[i4].index < COffsetInterface.ToolOffsetOfChannels[chIndex]))
                        {
                            // Thickness, inner diameter, cut length, cut width and extra C and D
                            // were already multiplied by units during parsing.
                            m = Direct.Channel.ToolSolidLathe.SetThickness(ft, storeIndex, listTurnThick[i4].Value);
                            if (m != 0) CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 66 I:" + storeIndex + " ch:" + ft + " ret" + m);
                        }
                    }
                    for (int i4 = 0; i4 < listTurnInnerD.Count; i4++)
                    {
                        i = CalGlobalToolOffsetNumber(chIndex, listTurnInnerD[i4].index, Params.FormTypeEnum.Lathe);
                        if (Config.NewSaveToFram) storeIndex = listTurnInnerD[i4].index; else storeIndex = i;
                        if ((i > -1) && (listTurnInnerD[i4].index < COffsetInterface.ToolOffsetOfChannels[chIndex]))
                        {
                            m = Direct.Channel.ToolSolidLathe.SetDiameter(ft, storeIndex, listTurnInnerD[i4].Value);
                            if (m != 0) CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 58 I:" + storeIndex + " ch:" + ft + " ret" + m);
                        }
                    }
                    for (int i4 = 0; i4 < listTurnCutL.Count; i4++)
                    {
                        i = CalGlobalToolOffsetNumber(chIndex, listTurnCutL[i4].index, Params.FormTypeEnum.Lathe);
                        if (Config.NewSaveToFram) storeIndex = listTurnCutL[i4].index; else storeIndex = i;
                        if ((i > -1) && (listTurnCutL[i4].index < COffsetInterface.ToolOffsetOfChannels[chIndex]))
                        {
                            m = Direct.Channel.ToolSolidLathe.SetCutLength(ft, storeIndex, listTurnCutL[i4].Value);
                            if (m != 0) CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 64 I:" + storeIndex + " ch:" + ft + " ret" + m);
                        }
                    }
                    for (int i4 = 0; i4 < listTurnCutW.Count; i4++)
                    {
                        i = CalGlobalToolOffsetNumber(chIndex, listTurnCutW[i4].index, Params.FormTypeEnum.Lathe);
                        if (Config.NewSaveToFram) storeIndex = listTurnCutW[i4].index; else storeIndex = i;
                        if ((i > -1) && (listTurnCutW[i4].index < COffsetInterface.ToolOffsetOfChannels[chIndex]))
                        {
                            m = Direct.Channel.ToolSolidLathe.SetCutWidth(ft, storeIndex, listTurnCutW[i4].Value);
                            if (m != 0) CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 62 I:" + storeIndex + " ch:" + ft + " ret" + m);
                        }
                    }
                    for (int i4 = 0; i4 < listTurnLExtraC.Count; i4++)
                    {
                        i = CalGlobalToolOffsetNumber(chIndex, listTurnLExtraC[i4].index, Params.FormTypeEnum.Lathe);
                        if (Config.NewSaveToFram) storeIndex = listTurnLExtraC[i4].index; else storeIndex = i;
                        if ((i > -1) && (listTurnLExtraC[i4].index < COffsetInterface.ToolOffsetOfChannels[chIndex]))
                        {
                            m = Direct.Channel.ToolSolidLathe.SetLengthExtraC(ft, storeIndex, listTurnLExtraC[i4].Value);
                            if (m != 0) CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 68 I:" + storeIndex + " ch:" + ft + " ret" + m);
                        }
                    }
                    for (int i4 = 0; i4 < listTurnLExtraD.Count; i4++)
                    {
                        i = CalGlobalToolOffsetNumber(chIndex, listTurnLExtraD[i4].index, Params.FormTypeEnum.Lathe);
                        if (Config.NewSaveToFram) storeIndex = listTurnLExtraD[i4].index; else storeIndex = i;
                        if ((i > -1) && (listTurnLExtraD[i4].index < COffsetInterface.ToolOffsetOfChannels[chIndex]))
                        {
                            m = Direct.Channel.ToolSolidLathe.SetLengthExtraD(ft, storeIndex, listTurnLExtraD[i4].Value);
                            if (m != 0) CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 70 I:" + storeIndex + " ch:" + ft + " ret" + m);
                        }
                    }
                    for (int i4 = 0; i4 < list_Turn_Type.Count; i4++)
                    {
                        i = CalGlobalToolOffsetNumber(chIndex, list_Turn_Type[i4].index, Params.FormTypeEnum.Lathe);
                        if (Config.NewSaveToFram) storeIndex = list_Turn_Type[i4].index; else storeIndex = i;
                        if ((i > -1) && (list_Turn_Type[i4].index < COffsetInterface.ToolOffsetOfChannels[chIndex]))
                        {
                            // Holder type is written from its integer code. The holder dimensions
                            // below go through SetLathePartData, with the part item chosen per
                            // list.
                            m = Direct.Channel.ToolHolderLathe.SetLatheType(ft, storeIndex, (Direct.Channel.ToolHolderLathe.eToolHolder)list_Turn_Type[i4].axisOrPlane);
                            if (m != 0) CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 102 I:" + storeIndex + " ch:" + ft + " ret" + m);
                        }
                    }
                    for (int i4 = 0; i4 < list_Turn_Height.Count; i4++)
                    {
                        i = CalGlobalToolOffsetNumber(chIndex, list_Turn_Height[i4].index, Params.FormTypeEnum.Lathe);
                        if (Config.NewSaveToFram) storeIndex = list_Turn_Height[i4].index; else storeIndex = i;
                        if ((i > -1) && (list_Turn_Height[i4].index < COffsetInterface.ToolOffsetOfChannels[chIndex]))
                        {
                            int msgNr = 103;
                            m = Direct.Channel.ToolHolderLathe.SetLathePartData(ft, storeIndex, Direct.Channel.ToolHolderLathe.eToolHolderPartItem.HolderHeight, list_Turn_Height[i4].Value);
                            // The reported number is msgNr + 1, so a failed height write is
                            // reported as "Offsetindex 104".
                            if (m != 0) CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex " + (msgNr + 1) + " I:" + storeIndex + " ch:" + ft + " ret" + m);
                        }
                    }
                    for (int i4 = 0; i4 < list_Turn_Length.Count; i4++)
                    {
                        i = CalGlobalToolOffsetNumber(chIndex, list_Turn_Length[i4].index, Params.FormTypeEnum.Lathe);
                        if (Config.NewSaveToFram) storeIndex = list_Turn_Length[i4].index; else storeIndex = i;
                        if ((i > -1) && (list_Turn_Length[i4].index < COffsetInterface.ToolOffsetOfChannels[chIndex]))
                        {
                            int msgNr = 105;
                            m = Direct.Channel.ToolHolderLathe.SetLathePartData(ft, storeIndex, Direct.Channel.ToolHolderLathe.eToolHolderPartItem.ShaftLength, list_Turn_Length[i4].Value);
                            if (m != 0) CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex " + (msgNr + 1) + " I:" + storeIndex + " ch:" + ft + " ret" + m);
                        }
                    }
                    for (int i4 = 0; i4 < list_Turn_WidthShaft.Count; i4++)
                    {
                        i = CalGlobalToolOffsetNumber(chIndex, list_Turn_WidthShaft[i4].index, Params.FormTypeEnum.Lathe);
                        if (Config.NewSaveToFram) storeIndex = list_Turn_WidthShaft[i4].index; else storeIndex = i;
                        if ((i > -1) && (list_Turn_WidthShaft[i4].index < COffsetInterface.ToolOffsetOfChannels[chIndex]))
                        {
                            int msgNr = 107;
                            m = Direct.Channel.ToolHolderLathe.SetLathePartData(ft, storeIndex, Direct.Channel.ToolHolderLathe.eToolHolderPartItem.ShaftWidth, list_Turn_WidthShaft[i4].Value);
                            if (m != 0) CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex " + (msgNr + 1) + " I:" + storeIndex + " ch:" + ft + " ret" + m);
                        }
                    }
                    for (int i4 = 0; i4 < list_Turn_LengthArbor.Count; i4++)
                    {
                        i = CalGlobalToolOffsetNumber(chIndex, list_Turn_LengthArbor[i4].index, Params.FormTypeEnum.Lathe);
                        if (Config.NewSaveToFram) storeIndex = list_Turn_LengthArbor[i4].index; else storeIndex = i;
                        if ((i > -1) && (list_Turn_LengthArbor[i4].index < COffsetInterface.ToolOffsetOfChannels[chIndex]))
                        {
                            int msgNr = 109;
                            m = Direct.Channel.ToolHolderLathe.SetLathePartData(ft, storeIndex, Direct.Channel.ToolHolderLathe.eToolHolderPartItem.ArborLength, list_Turn_LengthArbor[i4].Value);
                            if (m != 0) CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex " + (msgNr + 1) + " I:" + storeIndex + " ch:" + ft + " ret" + m);
                        }
                    }
                    for (int i4 = 0; i4 < list_Turn_WidthArbor.Count; i4++)
                    {
                        i = CalGlobalToolOffsetNumber(chIndex, list_Turn_WidthArbor[i4].index, Params.FormTypeEnum.Lathe);
                        if (Config.NewSaveToFram) storeIndex = list_Turn_WidthArbor[i4].index; else storeIndex = i;
                        if ((i > -1) && (list_Turn_WidthArbor[i4].index < COffsetInterface.ToolOffsetOfChannels[chIndex]))
                        {
                            int msgNr = 111;
                            m = Direct.Channel.ToolHolderLathe.SetLathePartData(ft, storeIndex, Direct.Channel.ToolHolderLathe.eToolHolderPartItem.ArborWidth, list_Turn_WidthArbor[i4].Value);
                            if (m != 0) CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex " + (msgNr + 1) + " I:" + storeIndex + " ch:" + ft + " ret" + m);
                        }
                    }
                    for (int i4 = 0; i4 < list_Turn_LengthChamfer.Count; i4++)
                    {
                        i = CalGlobalToolOffsetNumber(chIndex, list_Turn_LengthChamfer[i4].index, Params.FormTypeEnum.Lathe);
                        if (Config.NewSaveToFram) storeIndex = list_Turn_LengthChamfer[i4].index; else storeIndex = i;
                        if ((i > -1) && (list_Turn_LengthChamfer[i4].index < COffsetInterface.ToolOffsetOfChannels[chIndex]))
                        {
                            int msgNr = 113;
                            m = Direct.Channel.ToolHolderLathe.SetLathePartData(ft, storeIndex, Direct.Channel.ToolHolderLathe.eToolHolderPartItem.ArborChamferLength, list_Turn_LengthChamfer[i4].Value);
                            if (m != 0) CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex " + (msgNr + 1) + " I:" + storeIndex + " ch:" + ft + " ret" + m);
                        }
                    }
                    for (int i4 = 0; i4 < list_Turn_WidthChamfer.Count; i4++)
                    {
                        i = CalGlobalToolOffsetNumber(chIndex, list_Turn_WidthChamfer[i4].index, Params.FormTypeEnum.Lathe);
                        if (Config.NewSaveToFram) storeIndex = list_Turn_WidthChamfer[i4].index; else storeIndex = i;
                        if ((i > -1) && (list_Turn_WidthChamfer[i4].index < COffsetInterface.ToolOffsetOfChannels[chIndex]))
                        {
                            int msgNr = 115;
                            m = Direct.Channel.ToolHolderLathe.SetLathePartData(ft, storeIndex, Direct.Channel.ToolHolderLathe.eToolHolderPartItem.ArborChamferWidth, list_Turn_WidthChamfer[i4].Value);
                            if (m != 0) CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex " + (msgNr + 1) + " I:" + storeIndex + " ch:" + ft + " ret" + m);
                        }
                    }
                    for (int i4 = 0; i4 < list_Turn_Angle.Count; i4++)
                    {
                        i = CalGlobalToolOffsetNumber(chIndex, list_Turn_Angle[i4].index, Params.FormTypeEnum.Lathe);
                        if (Config.NewSaveToFram) storeIndex = list_Turn_Angle[i4].index; else storeIndex = i;
                        if ((i > -1) && (list_Turn_Angle[i4].index < COffsetInterface.ToolOffsetOfChannels[chIndex]))
                        {
                            int msgNr = 117;
                            // Holder angle is the one holder value that was not scaled by units
                            // during parsing.
                            m = Direct.Channel.ToolHolderLathe.SetLathePartData(ft, storeIndex, Direct.Channel.ToolHolderLathe.eToolHolderPartItem.ArborAngle, list_Turn_Angle[i4].Value);
                            if (m != 0) CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex " + (msgNr + 1) + " I:" + storeIndex + " ch:" + ft + " ret" + m);
                        }
                    }
                    for (int i4 = 0; i4 < list_Turn_LengthOver.Count; i4++)
                    {
                        i = CalGlobalToolOffsetNumber(chIndex, list_Turn_LengthOver[i4].index, Params.FormTypeEnum.Lathe);
                        if (Config.NewSaveToFram) storeIndex = list_Turn_LengthOver[i4].index; else storeIndex = i;
                        if ((i > -1) && (list_Turn_LengthOver[i4].index < COffsetInterface.ToolOffsetOfChannels[chIndex]))
                        {
                            int msgNr = 119;
                            m = Direct.Channel.ToolHolderLathe.SetLathePartData(ft, storeIndex, Direct.Channel.ToolHolderLathe.eToolHolderPartItem.ArborOverLength, list_Turn_LengthOver[i4].Value);
                            if (m != 0) CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex " + (msgNr + 1) + " I:" + storeIndex + " ch:" + ft + " ret" + m);
                        }
                    }
                    for (int i4 = 0; i4 < list_Turn_WidthOver.Count; i4++)
                    {
                        i = CalGlobalToolOffsetNumber(chIndex, list_Turn_WidthOver[i4].index, Params.FormTypeEnum.Lathe);
                        if (Config.NewSaveToFram) storeIndex = list_Turn_WidthOver[i4].index; else storeIndex = i;
                        if ((i > -1) && (list_Turn_WidthOver[i4].index < COffsetInterface.ToolOffsetOfChannels[chIndex]))
                        {
                            int msgNr = 121;
                            m = Direct.Channel.ToolHolderLathe.SetLathePartData(ft, storeIndex, Direct.Channel.ToolHolderLathe.eToolHolderPartItem.ArborOverWidth, list_Turn_WidthOver[i4].Value);
                            if (m != 0) CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex " + (msgNr + 1) + " I:" + storeIndex + " ch:" + ft + " ret" + m);
                        }
                    }
                }
                // Ends the import started before the writes, for the same table types.
                if (Config.NewSaveToFram)
                {
                    if (firsttable)
                    {
                        Direct.Channel.Tables.SetToolOffset_ImportStartStop(Direct.Channel.Tables.TablesType.ID_TURNOFF, true);
                        Direct.Channel.Tables.SetToolOffset_ImportStartStop(Direct.Channel.Tables.TablesType.ID_TURNSOLIDOFF, true);
                        Direct.Channel.Tables.SetToolOffset_ImportStartStop(Direct.Channel.Tables.TablesType.ID_TURNHOLDEROFF, true);
                    }
                    else
                    {
                        Direct.Channel.Tables.SetToolOffset_ImportStartStop(Direct.Channel.Tables.TablesType.ID_TURN2OFF, true);
                    }
                }
            }
            else  // nenašli je tady N T at 2., zkusím informovat (message)
            {
                // Nothing was found for the chosen table, so only a notice is shown. Control still
                // reaches the closing import message below.
                if (firsttable) TelmeDor.VELRETORMessageBox.Show(sendForm, TelmeDor.CommonText.TextNotFound + "\r\n" + COffset_Language.Tool_offset_Turn_tableA);
                else TelmeDor.VELRETORMessageBox.Show(sendForm, TelmeDor.CommonText.TextNotFound + "\r\n" + COffset_Language.Tool_offset_Turn_tableB);
            }
            // Closing import message: one message code for the first table and another for the
            // second, with the final iMsgType and the 1-based channel.
            string expl = TelmeDor.CommonText.MenuImport + " <- '" + filename + "'";
            if (firsttable) CMessages.SetMsgFromCSharp(0, 9, 123, iMsgType, 1 + chIndex, 0, 0, expl);
            else CMessages.SetMsgFromCSharp(0, 9, 136, iMsgType, 1 + chIndex, 0, 0, expl);
        }
    }
}
