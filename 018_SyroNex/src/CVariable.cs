/*
 * Moves NC macro variables between the control and the user: local #1..#33 on eight levels and,
 * per channel, globals #100..#499 and #500..#999. Reads and writes go through MacroVariables
 * first; when a call does not return 1, the Variable33, Variable100 or Variable500 arrays (Value,
 * Null, Comment) are used instead. Text import and export share one line format, binary backup
 * files restore #500..#999 at load time, and each edit kept as a VarUndoVal moves between shared
 * undo and redo lists. In the Null flag byte, bit 0 marks an empty variable and bit 1 an
 * incremental ("I") value.
 */
namespace SyroNex {
    using System;
    using System.IO;
    using System.Threading;
    using Microsoft.Win32;

    using System.Collections.Generic;

    using System.Drawing;
    using TelmeDor;
    using MiriRel;
    using AlnoTo;
    using CalraDor;
    using GalveNia;
    using static TortaTro.TortaTro;
    using IntBits = TelmeDor.CMath.IntBits;
    using MacroVariables = AlnoTo.Direct.Channel.MacroVariables;
    using Tables = AlnoTo.Direct.Channel.Tables;

    /// <summary>
    /// One instance is built for a soft-key form; that form receives the undo/redo window through
    /// AddNctForm. The instance holds the write-protect ranges per channel, the undo and redo lists
    /// and that window.
    /// </summary>
    public class CVariable {
        /// <summary>
        /// Gate for mouse-started saves: SaveVariables clears it before starting the background
        /// save thread, and only ResetVarSaveEnable sets it again, so a second click while it is
        /// false only shows the Saving_Continue message.
        /// </summary>
        private static bool VarSaveEnable = true;

        /// <summary>
        /// Format number of the binary Variable500 backup files; LoadVariableSub warns when a
        /// file's leading double is higher than this, and treats files from 1.2 on as storing the
        /// Null flag as a byte instead of a bool.
        /// </summary>
        public static readonly double versionAct = 1.2;
        /// <summary>
        /// Value written into the "(Common100 = n)" header on export; on import, a header value
        /// that differs from it makes the user confirm before anything is changed.
        /// </summary>
        public int ParCommon100 = 0;
        /// <summary>
        /// Same role as ParCommon100 for the "(Common500 = n)" header of #500 files.
        /// </summary>
        public int ParCommon500 = 0;
        /// <summary>
        /// The undo/redo list window; fvarundoredo_Call creates it when it is null or its
        /// DisposedForm flag is set, so a closed window is replaced on the next show.
        /// </summary>
        public FVarUndoRedo fvarundoredo;
        private NCTSoftKeyForm fSoftKeyForm;
        /// <summary>
        /// Filled by GetWriteProtect for every channel; the clear loop in ImportVar500fromFile
        /// skips each row from start to end inclusive. With start = end = -1 the test i &gt; -1
        /// holds for every row, so all 500 rows are cleared.
        /// </summary>
        public int[] ParWriteStart = new int[Config.NumberOfChannels];
        public int[] ParWriteEnd = new int[Config.NumberOfChannels];
        /// <summary>
        /// First argument of the load warnings about missing or newer backup files; the other
        /// messages in this class pass 0 there.
        /// </summary>
        private int MsgType = 3;

        /// <summary>
        /// One recorded edit. VarDataUndoRedo switches on Type: 0 and 1 are value and comment of a
        /// local #1..#33 at VariabelLevel, 2 and 3 of Variable100, 4 and 5 of Variable500. Even
        /// types are values and odd types comments, which VarUndoRedoListShow tests with Type % 2.
        /// Each undo or redo swaps Old and New, so one entry can travel back and forth.
        /// </summary>
        public struct VarUndoVal {
            public int Type; // 0-33 = Decimal, 1-33 = Comment, 2-99/400 = Decimal , 3-99/400 = Comment etc.
            public int ChannelIndex;
            public int VariabelNumber;
            /// <summary>
            /// Only read for types 0 and 1, as the level index of the local variable.
            /// </summary>
            public int VariabelLevel;
            public double NewVariableValue;
            public double OldVariableValue;
            public bool NewVariableNull;
            public bool NewVariableIncr;
            public bool OldVariableNull;
            public bool OldVariableIncr;
            public string NewCommentValue;
            public string OldCommentValue;
            /// <summary>
            /// Free text shown in the last column of the undo/redo list.
            /// </summary>
            public string Comment;
        }

        public List<VELRETORFormPanel> fvar33;
        public List<VELRETORFormPanel> fvar100;
        public List<VELRETORFormPanel> fvar500;
        public List<VELRETORFormPanel> fvarall;

        /// <summary>
        /// Both lists stay null until CallUndoList or CallRedoList runs, keep the newest entry at
        /// index 0 and hold entries of all channels together; ChannelIndex only filters what the
        /// window shows.
        /// </summary>
        public List<VarUndoVal> VarUndoList;
        public List<VarUndoVal> VarRedoList;
        
        /// <summary>
        /// Lets code without a form reference show a text; the constructor points MessageShowFv at
        /// PerformMessageShow, and each new instance sets it again.
        /// </summary>
        public delegate void MessageShowDelegate(string text);
        public static MessageShowDelegate MessageShowFv;

        /// <summary>
        /// The only place VarSaveEnable becomes true again after SaveVariables has started a
        /// background save.
        /// </summary>
        public static void ResetVarSaveEnable() {
            VarSaveEnable = true;
        }
        /// <summary>
        /// Set elsewhere when column widths of the #100 view change; SetColumnWidthToReg writes
        /// only while one of these two flags is set and clears both only after a complete write.
        /// </summary>
        public static bool NeedSaving100 = false;
        public static bool NeedSaving500 = false;
        
        /// <summary>
        /// Order of steps: the culture is set before any localized text is read, the registry
        /// widths and the write-protect ranges are loaded, and only then is the parameter event
        /// subscribed so later parameter edits refresh the ranges.
        /// </summary>
        public CVariable(NCTSoftKeyForm fatherForm) {
            fSoftKeyForm = fatherForm;

            FVarCommon_Language.Culture = TelmeDor.Language.Culture;
            MessageShowFv = new MessageShowDelegate(PerformMessageShow);

            //randbreiten holen und zuweisen 
            GetColumnWidthFromReg();

            // A negative list index passes the parameter-number filter in GetWriteProtect, so this
            // first call always reads the ranges of all channels.
            GetWriteProtect(-1, -1);
            // The event passes the list index and value index of the changed parameter, which
            // GetWriteProtect uses to ignore unrelated parameters.
            AlnoTo.Parameters.Params.EventParModified += new AlnoTo.Parameters.Params.EventParModifiedDelegate(GetWriteProtect);
        }

        /// <summary>The #500 variables that each channel protects from writing, N1702 (low) .. N1703 (high), as the rows of
        /// #500 (0 = #500); -1 where the channel protects none. Read again when the parameters change (FVar500 then reads them).</summary>
        private void GetWriteProtect(int listindex, int valueindex) {
            // Only list indexes 1700..1703 trigger a re-read; for example a change to parameter
            // 1500 returns at once, while the constructor's -1 always reads.
            if (listindex >= 0 && (listindex < 1700 || listindex > 1703))
                return;
            for (int ch = 0; ch < ParWriteStart.Length; ch++) {
                long low = 0, high = 0;
                TypeCode type = TypeCode.Empty;
                // Low and high limits come from machine parameters 1702 and 1703 of channel ch;
                // the type code returned is not used afterwards.
                AlnoTo.Direct.Parameters.Params.GetInt64(1702, (uint)ch, AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref low, ref type);
                AlnoTo.Direct.Parameters.Params.GetInt64(1703, (uint)ch, AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref high, ref type);
                // Example: low 600 and high 650 give rows 100..150, that is #600..#650. A low
                // limit below 500, or a high limit below the low one, gives -1 for both, and no
                // row is protected.
                ParWriteStart[ch] = low >= 500 && high >= low ? (int)low - 500 : -1;
                ParWriteEnd[ch] = low >= 500 && high >= low ? (int)high - 500 : -1;
            }
        }

        /// <summary>
        /// Reads a text file of "#n = value" and "COMMENT[#n] =text" lines into #500..#999 of
        /// chIndex. Header lines in parentheses give the file's channel and Common500 value. The
        /// first in-range line triggers, once only, the mismatch questions and the optional
        /// clearing of all 500 variables. crVersion starts at 11, drops to 10 after the first value
        /// line and by 1 or 10 after comments, so at the end 11 means nothing imported, 10 values
        /// only, 1 comments only and 0 both.
        /// </summary>
        public void ImportVar500fromFile(string filename, int chIndex, TouchForm sendForm, bool bDelPrevData) {
            VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 192, "'" + filename + "'");
            
            //
            //1.Version
            //(Ch1 macrovariables through 1999 03.09.09)
            //(Common500 = 131)
            //#1 = 0
            //:10
            //IF [#1 GT 499] GOTO 20
            //#[500 + #1] = #0
            //#1=#1+1
            //GOTO 10
            //:20
            //#500 = 12 (COMMENT[#500]=test aus1)
            //
            //2.Version
            //(Ch1 macrovariables through 1999 03.09.09)
            //(Common500 = 131)
            //#1 = 0
            //WHILE [#1 LE 499] DO1
            // #[500 + #1] = #0
            // #1 = #1 + 1
            //END1
            //#500 = 12 (COMMENT[#500]=test aus1)
            // 
            int crVersion = 11;
            // Every early return below closes this reader first; the only other Close is after the
            // loop.
            StreamReader textFile = new StreamReader(filename, Config.EncodingDefault);
            string lineData = "";
            string lineData1 = "";
            string lineData2 = "";
            string lineDataVar = "";
            string lineDataCom = "";
            int t1 = 0;
            // Defaults to the target channel, so a file without a "Ch" header never raises the
            // channel question.
            int varNumber = chIndex;
            int i1 = 0;
            // Defaults to ParCommon500 for the same reason; a header that does not parse sets -1
            // instead.
            int i2 = ParCommon500;
            bool bCom = false;
            // bNext marks a value written as "#0" (empty), bIncr a value with a leading "I"; vNull
            // turns these into 1 (empty), 2 (incremental) or 0 before writing.
            bool bNext = false;
            bool bIncr = false;
            double vValue = 0;
            byte vNull = 0;

            while (!textFile.EndOfStream) {
                lineData = textFile.ReadLine();
                // Header lines lose their surrounding parentheses here and then also go through
                // the "=" parsing below, where they yield no variable number and are skipped.
                if (lineData.IndexOf("(") == 0) {
                    @lineData = lineData.Substring(1);
                    if (@lineData.LastIndexOf(")") == (@lineData.Length - 1)) {
                        @lineData = @lineData.Substring(0, (@lineData.Length - 1));
                    }
                    if (@lineData.IndexOf("Ch") == 0) {
                        // Takes at most two characters after "Ch" and drops the second unless it
                        // is a digit: "Ch1 macro…" gives "1" and "Ch12 …" gives "12".
                        lineData2 = @lineData.Substring(2);
                        if (lineData2.Length > 2) {
                            lineData2 = lineData2.Substring(0, 2);
                        }
                        if ((lineData2.Length > 1) && ((lineData2[1] < '0') || (lineData2[1] > '9'))) {
                            lineData2 = lineData2.Substring(0, 1);
                        }
                        try {
                            varNumber = Convert.ToInt32(lineData2);
                            // Channel numbers in the file are 1-based; a value outside
                            // 1..NumberOfChannels aborts the whole import with a message, while
                            // text that does not parse falls back to chIndex.
                            if ((varNumber > 0) && (varNumber <= Config.NumberOfChannels)) {
                                varNumber--;
                            }
                            else {
                                textFile.Close();
                                VELRETORMessageBox.Show(sendForm, CommonText.TextAskValueNotCorrect + "\r\n" + CommonText.TextChannelIndex + " CH" + varNumber + " <> (CH1 -> " + Config.NumberOfChannels + ")", (string) null);
                                return;
                            }
                        }
                        catch {
                            varNumber = chIndex;
                        }
                    }
                    // For "Common500 = 131 (x)" the part after "=" loses its spaces and anything
                    // from "(" on, giving 131.
                    i1 = @lineData.IndexOf("Common500");
                    if (i1 != -1) {
                        lineData2 = @lineData.Substring(i1 + 9);
                        i1 = lineData2.IndexOf("=");
                        if (i1 != -1) {
                            lineData2 = lineData2.Substring(i1 + 1);
                            lineData2 = lineData2.Replace(" ", "");
                            i1 = lineData2.IndexOf("(");
                            if (i1 != -1) {
                                lineData2 = lineData2.Substring(0, (i1));
                            }
                            try {
                                i2 = Convert.ToInt32(lineData2);
                            }
                            catch {
                                i2 = -1;
                            }
                        }
                    }
                }

                //1. Format of INI-file seems to be wrong: (added..11)
                //0: (blank)
                //1: '[#n] = (value) (..last edit''s date and time) or #n = (value)'
                //10: '[#n] = (value) (CSV..format'), (CSV..comment) or #n = (value) (CSV..format'), (CSV..comment)'
                //11: 'group # within this file not found or without content'
                //> 10 was: 'first group of the file is corrupt'
                //>  2 was: 'second group of the file is corrupt'
                //>  1 was: 'the variables were not found in this file'
                //so: lowest value for 'crVersion' is 1
                //versionHead=crVersion
                t1 = -1;
                // Lines without "=" (WHILE, END1, labels, blank lines) leave t1 at -1 and are
                // skipped.
                i1 = lineData.IndexOf("=");
                if (i1 != -1) {
                    bCom = false;
                    lineData2 = lineData.Substring(0, i1);
                    lineData = lineData.Substring(i1 + 1);
                    lineData2 = lineData2.Replace(" ", "");
                    // A "[" splits a name prefix from the variable: "COMMENT[#512]" sets bCom and
                    // yields "#512", while the loop line "#[500 + #1]" yields "500+#1", which does
                    // not start with "#" and so stays at t1 = -1.
                    i1 = lineData2.IndexOf("[");
                    if (i1 != -1) {
                        lineDataVar = lineData2.Substring(0, i1);
                        if(lineDataVar=="COMMENT") {
                            bCom=true;
                        }
                    }
                    // Without "[" i1 is -1, so Substring(0) keeps the whole left side, as in
                    // "#512".
                    lineDataVar = lineData2.Substring(i1 + 1);
                    lineDataVar = lineDataVar.Replace("]", "");
                    // Only "#" followed by digits gives a number; "#1" in the header block gives
                    // 1, which the range test later rejects.
                    if (lineDataVar.Length>1 && lineDataVar.Substring(0, 1) == "#") {
                        try {
                            t1 = Convert.ToInt32(lineDataVar.Substring(1));
                        }
                        catch {
                            t1 = -1;
                        }
                    }
                    
                    if(bCom) {
                        // A comment keeps the whole right side of "=", spaces included; the
                        // closing parenthesis was already removed with the header parentheses.
                        lineDataCom=lineData;
                    } else {
                        try {
                            // On a value line anything from "(" on is dropped, so trailing remarks
                            // such as an old-style "(COMMENT[#500]=…)" are not imported.
                            if(lineData.IndexOf("(")!=-1) {
                                lineData=lineData.Substring(0, lineData.IndexOf("("));
                            }
                            lineData=lineData.Replace(" ", "");
                            lineData=lineData.Replace(")", "");
                            // "#0" means the variable is empty; this is checked before a leading
                            // "I" is removed.
                            if(lineData.Length>1 && lineData.Substring(0, 2) == "#0") {
                                bNext=true;
                            } else {
                                bNext=false;
                            }
                            if(lineData.Length>0) {
                                if(lineData[0].ToString().ToUpper() == "I") {
                                    bIncr=true;
                                    lineData=lineData.Remove(0,1);
                                } else {
                                    bIncr=false;
                                }
                            }
                            // The header's "#1 = #1 + 1" ends up as "#1+1" and is forced to t1 =
                            // -1 so it is not parsed as a number.
                            if(lineData=="#0") {
                                vValue=0.0;
                            } else {
                                if(lineData=="#1+1") {
                                    t1=-1;
                                } else {
                                    lineData=lineData.Replace(',',System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);											
                                    lineData=lineData.Replace('.',System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);											
                                    vValue=Convert.ToDouble(lineData);
                                }
                            }
                        }
                        catch {
                            t1=-1;
                        }
                    }                        
                    // Only #500..#999 are handled here; #100..#499 belong to ImportVar100fromFile.
                    if ((t1 > 499) && (t1 < 1000)) { //beginnt in diesem Format die Datenzeile?
                        // The questions below are asked only while crVersion is 11, that is for
                        // the first in-range line; answering No to either the channel or the
                        // Common500 mismatch closes the file and leaves all variables unchanged.
                        if (crVersion == 11) {
                            // aus [some store] auslesen : 
                            if ((varNumber != chIndex) && (VELRETORMessageBox.Show(sendForm, CommonText.TextAskDontMatch + "\r\n" + CommonText.TextChannelIndex + " (CH" + (varNumber + 1) + "<>CH" + (chIndex + 1) + ")" + "\r\n" + CommonText.TextContinue, (string) null, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Exclamation, VELRETORMessageBoxDefaultButton.Button2) != VELRETORDialogResult.Yes)) {
                                textFile.Close();
                                return;
                            }
                            if ((i2 != ParCommon500) && (VELRETORMessageBox.Show(sendForm, CommonText.TextAskDontMatch + "\r\n" + FVarCommon_Language.VariablesCommon + " (" + i2 + " <> " + ParCommon500 + ")\r\n" + CommonText.TextContinue, (string) null, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Exclamation, VELRETORMessageBoxDefaultButton.Button2) != VELRETORDialogResult.Yes)) {
                                textFile.Close();
                                return;
                            }
                            // With bDelPrevData the clearing runs without asking; otherwise a No
                            // keeps the old values and only the lines in the file overwrite them.
                            VELRETORDialogResult answer = VELRETORDialogResult.Yes;
                            if (!bDelPrevData) {
                                answer=VELRETORMessageBox.Show(sendForm, CommonText.TextAskDelAll + "\r\n#500...#999 = #0", (string) null, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Exclamation, VELRETORMessageBoxDefaultButton.Button2);
                            }
                            if (answer == VELRETORDialogResult.Yes) {
                                bool bAbort=false;
                                bool bComm=true;
                                int lineFrom100=500;
                                int lineTo100=500;
                                int maxValue=10;
                                if(bComm) maxValue++;
                                NCTProgressBarBox.Show(sendForm.RectangleToScreen(sendForm.ClientRectangle), FVarCommon_Language.Variables_Null);
                                // Clears #500+i for i = 0..499, skipping rows inside the channel's
                                // write-protect range from ParWriteStart to ParWriteEnd.
                                for (int i=0; i<lineFrom100; i++) { // 500 times
                                    lineTo100=i+500;
                                    if(i<this.ParWriteStart[chIndex] || i>this.ParWriteEnd[chIndex]) {
                                        // Writes value 0 with flag 1 (empty); when the control
                                        // call does not return 1, the same empty state goes into
                                        // the Variable500 arrays.
                                        if (MacroVariables.SetMacroGlobalVar(i+500, chIndex, 0, 1) != 1) {
                                            Variable500.Value[i+500, chIndex] = 0;
                                            Variable500.Null[i+500, chIndex] = 1;
                                        }
                                        if(bComm) Variable500.Comment[i+500, chIndex] = "";
                                        // Progress is passed in percent, for example i = 249 gives
                                        // 50; a true return ends the clearing early and adds the
                                        // stop position to the log text.
                                        if(NCTProgressBarBox.SetValue((100*(i+1))/lineFrom100)) {
                                            bAbort=true;
                                            lineData1 = lineData1+" "+CommonText.TextAborted+" (#"+(500+i)+"/"+lineFrom100+")";
                                            break;
                                        }
                                    }
                                    
                                }
                                //writelog 
                                CMessages.SetMsgFromCSharp(0, 9, 120, maxValue, (1 + chIndex), 0, 0, lineData1);
                                if(bAbort) {
                                    VELRETORMessageBox.Show(sendForm, CommonText.TextAborted+" #"+lineTo100);
                                }
                            }
                        }
                        // Tracks what the file held: a first value line turns 11 into 10 and a
                        // first comment line turns 10 into 0 or 11 into 1; further lines of the
                        // same kind change nothing.
                        if (crVersion > 0) {
                            if((bCom) && (crVersion>=10)) {
                                crVersion-=10;
                            }
                            if((!bCom) &&(crVersion%2!=0)) { // erste Col werden nicht exportiert. Bei 2 Col-Versionen muss als Minimum 2 Stellen abgezogen werden,wenn min 1 Stelle(Version mit comment export) abgezogen worden ist
                                crVersion--;
                            }
                        }
                        // Empty values are written as 0 with flag 1, incremental ones with flag 2
                        // and the parsed value, plain ones with flag 0.
                        if(!bCom) {
                            if(bNext) {
                                vNull=1;
                                vValue=0;
                            } else {
                                if(bIncr) {
                                    vNull=2;
                                } else {
                                    vNull=0;
                                }
                            } // save var: 
                            // Same fallback as in the clear loop: when the control call does not
                            // return 1, value and flag go into the Variable500 arrays.
                            if (MacroVariables.SetMacroGlobalVar(t1, chIndex, vValue, vNull) != 1) {
                                if(bNext) {
                                    Variable500.Value[t1, chIndex] = 0;
                                    Variable500.Null[t1, chIndex] = 1;
                                } else {
                                    if(bIncr) {
                                        Variable500.Null[t1, chIndex] =2;
                                    } else {
                                        Variable500.Null[t1, chIndex] =0;
                                    }
                                    Variable500.Value[t1, chIndex] = vValue;
                                }    
                            }
                        }
                        // save Comment:                            
                        else Variable500.Comment[t1, chIndex] = lineDataCom;
                    }
                }
            }
            // The file is closed before logging so it is released even when the message box below
            // stays open.
            textFile.Close();

            lineData = "#500 " + CommonText.MenuImport + " <- '" + filename + "'";
            // The final crVersion is passed along with the log line, so the log shows which kinds
            // of lines were imported.
            CMessages.SetMsgFromCSharp(0, 9, 120, crVersion, (1 + chIndex), 0, 0, lineData);
            // 11 means no line addressed #500..#999; without a form only the log entry is written.
            if ((crVersion == 11) && (sendForm != null)) {
                VELRETORMessageBox.Show(sendForm, CommonText.TextNotFound+"\r\n"+FVarCommon_Language.Titel500);
            }
        }
        
        /// <summary>
        /// Writes #500..#999 of chIndex in the format ImportVar500fromFile reads: two header lines,
        /// a WHILE block that the import skips, one "#n = value" line for each variable that is not
        /// empty and one "(COMMENT[#n] =text)" line for each non-empty comment.
        /// </summary>
        public void ExportVar500ToFile(string filename, int chIndex, string strDate) {
            string lineData;
            // Opens with append false, so an existing file is overwritten.
            TextWriter textFile = new StreamWriter(filename, false, Config.EncodingDefault);
            textFile.WriteLine("(Ch" + (1 + chIndex) + " " + FVarCommon_Language.Titel500 + " " + strDate + ")");
            textFile.WriteLine("(Common500 = " + ParCommon500 + ")");
            textFile.WriteLine("#1 = 0");
            textFile.WriteLine("WHILE [#1 LE 499] DO1");
            textFile.WriteLine(" #[500 + #1] = #0");
            textFile.WriteLine(" #1 = #1 + 1");
            textFile.WriteLine("END1");
            lineData = "";
            double varVal=0;
            IntBits varNul;
            string varCom;
            int intRes=0;
            byte mVarType=0;
            for (int i=0; i<500; i++) { // 500 times
                // The control's value and flag are used when the call returns 1; otherwise both
                // come from the Variable500 arrays.
                intRes=MacroVariables.GetMacroGlobalVar(500+i, chIndex, ref varVal, ref mVarType);
                if(intRes==1) varNul=new IntBits(mVarType);
                else varNul=new IntBits(Variable500.Null[500+i, chIndex]);
                // Empty variables get no value line, so importing the file leaves them as the
                // WHILE block or the clear loop set them.
                if(!varNul[0]) {
                    lineData = "#"+(500+i).ToString()+" = ";
                    if(varNul[1]) lineData += "I";
                    if(intRes!=1) varVal=Variable500.Value[500+i, chIndex];
                    // Five decimals with a dot in every culture: 12.5 becomes "12.50000", which
                    // the import reads back to 12.5.
                    lineData += String.Format("{0:F5}", varVal).Replace(",", ".");
                    textFile.WriteLine(lineData);
                }
                varCom=Variable500.Comment[500+i, chIndex];
                // The comment line depends only on the comment text, so a comment is exported even
                // for an empty variable.
                if (varCom!="") { // Not empty? store only when variable is existing
                    lineData = "(COMMENT[#" + (500+i).ToString() + "] =";
                    lineData = lineData + varCom + ")";
                    textFile.WriteLine(lineData);
                }
            }
            textFile.Close();
        }

        /// <summary>
        /// Same parsing as ImportVar500fromFile for #100..#499, with three differences: the header
        /// key is Common100, no write-protect range applies to the clearing, and the flag byte
        /// written to the control also holds the count of decimal digits of the value in the bits
        /// above bit 1.
        /// </summary>
        public void ImportVar100fromFile(string filename, int chIndex, TouchForm sendForm, bool bDelPrevData) {
            VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 192, "'" + filename + "'");
            
            //
            //1.Version
            //(Ch1 macrovariables through 1999 21.01.04)
            //(Common100 = 100)
            //#1 = 0
            //:10
            //IF [#1 GT 99] GOTO 20
            //#[100 + #1] = #0
            //#1=#1+1
            //GOTO 10
            //:20
            //#100 = 12 (COMMENT[#100]=AbCJKL2)
            //
            //2.Version mit Common
            //(Ch1 macrovariables through 1999 03.09.09)
            //(Common100 = 131)
            //#1 = 0
            //WHILE [#1 LE 99] DO1
            // #[100 + #1] = #0
            // #1 = #1 + 1
            //END1
            //#100 = 12 (COMMENT[#100]=test aus1)
            // 
            int crVersion = 11;
            StreamReader textFile = new StreamReader(filename, Config.EncodingDefault);
            string lineData = "";
            string lineData1 = "";
            string lineData2 = "";
            string lineDataVar = "";
            string lineDataCom = "";
            int t1 = 0;
            int varNumber = chIndex;
            int i1 = 0;
            // Defaults to ParCommon100, so a file without the Common100 header never raises that
            // question.
            int i2 = ParCommon100;
            bool bCom = false;
            double vValue = 0;
            byte vNull = 0;
            // Bit 0 plays the part of bNext (value "#0") and bit 1 the part of bIncr (leading "I")
            // in the #500 import.
            IntBits vINull=new IntBits(0);

            while (!textFile.EndOfStream) {
                lineData = textFile.ReadLine();
                if (lineData.IndexOf("(") == 0) {
                    @lineData = lineData.Substring(1);
                    if (@lineData.LastIndexOf(")") == (@lineData.Length - 1)) {
                        @lineData = @lineData.Substring(0, (@lineData.Length - 1));
                    }
                    if (@lineData.IndexOf("Ch") == 0) {
                        lineData2 = @lineData.Substring(2);
                        if (lineData2.Length > 2) {
                            lineData2 = lineData2.Substring(0, 2);
                        }
                        if ((lineData2.Length > 1) && ((lineData2[1] < '0') || (lineData2[1] > '9'))) {
                            lineData2 = lineData2.Substring(0, 1);
                        }
                        try {
                            varNumber = Convert.ToInt32(lineData2);
                            if ((varNumber > 0) && (varNumber <= Config.NumberOfChannels)) {
                                varNumber--;
                            }
                            else {
                                textFile.Close();
                                VELRETORMessageBox.Show(sendForm, CommonText.TextAskValueNotCorrect + "\r\n" + CommonText.TextChannelIndex + " CH" + varNumber + " <> (CH1 -> " + Config.NumberOfChannels + ")", (string) null);
                                return;
                            }
                        }
                        catch {
                            varNumber = chIndex;
                        }
                    }
                    // For "Common100 = 100" the number after "=" is taken the same way as for
                    // Common500.
                    i1 = @lineData.IndexOf("Common100");
                    if (i1 != -1) {
                        lineData2 = @lineData.Substring(i1 + 9);
                        i1 = lineData2.IndexOf("=");
                        if (i1 != -1) {
                            lineData2 = lineData2.Substring(i1 + 1);
                            lineData2 = lineData2.Replace(" ", "");
                            i1 = lineData2.IndexOf("(");
                            if (i1 != -1) {
                                lineData2 = lineData2.Substring(0, (i1));
                            }
                            try {
                                i2 = Convert.ToInt32(lineData2);
                            }
                            catch {
                                i2 = -1;
                            }
                        }
                    }
                }

                //1. Format of INI-file seems to be wrong: (added..11)
                //0: (blank)
                //1: '[#n] = (value) (..last edit''s date and time) or #n = (value)'
                //10: '[#n] = (value) (CSV..format'), (CSV..comment) or #n = (value) (CSV..format'), (CSV..comment)'
                //11: 'group # within this file not found or without content'
                //> 10 was: 'first group of the file is corrupt'
                //>  2 was: 'second group of the file is corrupt'
                //>  1 was: 'the variables were not found in this file'
                //so: lowest value for 'crVersion' is 1
                //versionHead=crVersion
                t1 = -1;
                i1 = lineData.IndexOf("=");
                if (i1 != -1) {
                    bCom = false;
                    lineData2 = lineData.Substring(0, i1);
                    lineData = lineData.Substring(i1 + 1);
                    lineData2 = lineData2.Replace(" ", "");
                    i1 = lineData2.IndexOf("[");
                    if (i1 != -1) {
                        lineDataVar = lineData2.Substring(0, i1);
                        if(lineDataVar=="COMMENT") {
                            bCom=true;
                        }
                    }
                    // Without "[" i1 is -1, so the whole left side such as "#150" is kept.
                    lineDataVar = lineData2.Substring(i1 + 1);
                    lineDataVar = lineDataVar.Replace("]", "");
                    if (lineDataVar.Length>1 && lineDataVar.Substring(0, 1) == "#") {
                        try {
                            t1 = Convert.ToInt32(lineDataVar.Substring(1));
                        }
                        catch {
                            t1 = -1;
                        }
                    }
                    
                    if(bCom) {
                        lineDataCom=lineData;
                    } else {
                        try {
                            if(lineData.IndexOf("(")!=-1) {
                                lineData=lineData.Substring(0, lineData.IndexOf("("));
                            }
                            lineData=lineData.Replace(" ", "");
                            lineData=lineData.Replace(")", "");
                            if(lineData.Length>1 && lineData.Substring(0, 2) == "#0") {
                                // Checked before a leading "I" is removed, as in the #500 import.
                                vINull[0]=true;
                            } else {
                                vINull[0]=false;
                            }
                            if(lineData.Length>0) {
                                if(lineData[0].ToString().ToUpper() == "I") {
                                    vINull[1]=true;
                                    lineData=lineData.Remove(0,1);
                                } else {
                                    vINull[1]=false;
                                }
                            }
                            if(lineData=="#0") {
                                vValue=0.0;
                            } else {
                                if(lineData=="#1+1") {
                                    t1=-1;
                                } else {
                                    lineData=lineData.Replace(',',System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);											
                                    lineData=lineData.Replace('.',System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);											
                                    // Comma or dot is replaced by the current culture's separator
                                    // first, so "3.25000" parses as 3.25 in any culture.
                                    vValue=Convert.ToDouble(lineData);
                                }
                            }
                        }
                        catch {
                            t1=-1;
                        }
                    }                        
                    // Only #100..#499 are handled; other numbers, including the header's #1, are
                    // ignored.
                    if ((t1 > 99) && (t1 < 500)) { //beginnt in diesem Format die Datenzeile?
                        // Asked once, for the first in-range line; a No to either mismatch
                        // question closes the file with nothing changed.
                        if (crVersion == 11) {
                            // aus [some store] auslesen : 
                            if ((varNumber != chIndex) && (VELRETORMessageBox.Show(sendForm, CommonText.TextAskDontMatch + "\r\n" + CommonText.TextChannelIndex + " (CH" + (varNumber + 1) + "<>CH" + (chIndex + 1) + ")" + "\r\n" + CommonText.TextContinue, (string) null, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Exclamation, VELRETORMessageBoxDefaultButton.Button2) != VELRETORDialogResult.Yes)) {
                                textFile.Close();
                                return;
                            }
                            if ((i2 != ParCommon100) && (VELRETORMessageBox.Show(sendForm, CommonText.TextAskDontMatch + "\r\n" + FVarCommon_Language.VariablesCommon + " (" + i2 + " <> " + ParCommon100 + ")\r\n" + CommonText.TextContinue, (string) null, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Exclamation, VELRETORMessageBoxDefaultButton.Button2) != VELRETORDialogResult.Yes)) {
                                textFile.Close();
                                return;
                            }
                            // With bDelPrevData the clearing runs without asking; a No keeps
                            // existing values apart from the ones in the file.
                            VELRETORDialogResult answer = VELRETORDialogResult.Yes;
                            if (!bDelPrevData) {
                                answer=VELRETORMessageBox.Show(sendForm, CommonText.TextAskDelAll + "\r\n#100...#499 = #0", (string) null, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Exclamation, VELRETORMessageBoxDefaultButton.Button2);
                            }
                            if (answer == VELRETORDialogResult.Yes) {
                                bool bAbort=false;
                                bool bComm=true;
                                int lineFrom100=400;
                                int lineTo100=100;
                                int maxValue=10;
                                if(bComm) maxValue++;
                                
                                NCTProgressBarBox.Show(sendForm.RectangleToScreen(sendForm.ClientRectangle), FVarCommon_Language.Variables_Null);
                                // Clears #100..#499; there is no write-protect check here.
                                for (int i=0; i<lineFrom100; i++) { // 400 times
                                    lineTo100=i+100;
                                    if (MacroVariables.SetMacroGlobalVar(i+100, chIndex, 0, 1) != 1) {
                                        Variable100.Value[i+100, chIndex] = 0;
                                        Variable100.Null[i+100, chIndex] = 1;
                                    }
                                    if(bComm) Variable100.Comment[i+100, chIndex] = "";
                                    // Progress in percent of 400, for example i = 199 gives 50; a
                                    // true return stops the clearing early.
                                    if(NCTProgressBarBox.SetValue((100*(i+1))/lineFrom100)) {
                                        bAbort=true;
                                        lineData1 = lineData1+" "+CommonText.TextAborted+" (#"+(100+i)+")";
                                        break;
                                    }
                                }
                                //writelog 
                                CMessages.SetMsgFromCSharp(0, 9, 120, maxValue, (1 + chIndex), 0, 0, lineData1);
                                if(bAbort) {
                                    VELRETORMessageBox.Show(sendForm, CommonText.TextAborted+" #"+lineTo100);
                                }
                            }
                        }
                        // Same crVersion tracking as in the #500 import: 11 nothing, 10 values
                        // only, 1 comments only, 0 both.
                        if (crVersion > 0) {
                            if((bCom) && (crVersion>=10)) {
                                crVersion-=10;
                            }
                            if((!bCom) &&(crVersion%2!=0)) { // erste Col werden nicht exportiert. Bei 2 Col-Versionen muss als Minimum 2 Stellen abgezogen werden,wenn min 1 Stelle(Version mit comment export) abgezogen worden ist
                                crVersion--;
                            }
                        }
                        if(!bCom) {
                            if(vINull[0]) {
                                vValue=0;
                            }
                            // Counts the decimal digits the value needs: "F99" prints many
                            // decimals, TrimEnd drops trailing zeros, and the separator is unified
                            // so IndexOf finds it. For 12.5 this gives "12.5" and a count of 1;
                            // for 12 it gives "12." and a count of 0.
                            string fvalue = vValue.ToString("F99").TrimEnd("0".ToCharArray()).Replace(",", System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator).Replace(".", System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
                            int locCount=fvalue.Length;
                            // Digits after the separator: for "12.5" the length 4 minus position 2
                            // minus 1 gives 1.
                            int locComma=fvalue.IndexOf(System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
                            if(locComma>-1) {
                                locCount=locCount-locComma-1;
                            } else {
                                locCount=0;
                            }
                            // Counts above 64 are treated as no decimal digits.
                            if(locCount>64) {
                                locCount=0;
                            }
                            
                            // Data  : x Decimal Digits, -, -, Incremental,Empty
                            //default (W6: with 6 decimal digits):
                            //prot         xyz...789abc
                            //W6           000000000013
                            //W4           000000000000
                            //W2           000000000001
                            locCount=locCount<<2;//shift left by 2 digit (*4)
                            // The count is already shifted two bits left, clear of the empty and
                            // incremental bits: 12.5 gives 1 << 2 = 4, so a plain value is written
                            // with 4 and an incremental one with 6, while an empty value always
                            // gets 1.
                            if(vINull[0]) {
                                vNull=1;
                                vValue=0;
                            } else {
                                if(vINull[1]) {
                                    vNull=(byte)(2+locCount);
                                } else {
                                    vNull=(byte)locCount;
                                }
                            } // save var: 
                            // When the control call does not return 1, the arrays get only 1, 2 or
                            // 0; the digit-count bits are not stored there.
                            if (MacroVariables.SetMacroGlobalVar(t1, chIndex, vValue, vNull) != 1) {
                                if(vINull[0]) {
                                    Variable100.Value[t1, chIndex] = 0;
                                    Variable100.Null[t1, chIndex] = 1;
                                } else {
                                    if(vINull[1]) {
                                        Variable100.Null[t1, chIndex] =2;
                                    } else {
                                        Variable100.Null[t1, chIndex] =0;
                                    }
                                    Variable100.Value[t1, chIndex] = vValue;
                                }    
                            }
                        }
                        // save Comment:                            
                        else Variable100.Comment[t1, chIndex] = lineDataCom;
                    }
                }
            }
            textFile.Close();

            // Logged with the final crVersion; 11 also shows the not-found message when a form is
            // given.
            lineData = "#100 " + CommonText.MenuImport + " <- '" + filename + "'";
            CMessages.SetMsgFromCSharp(0, 9, 120, crVersion, (1 + chIndex), 0, 0, lineData);
            if ((crVersion == 11) && (sendForm != null)) {
                VELRETORMessageBox.Show(sendForm, CommonText.TextNotFound+"\r\n"+FVarCommon_Language.Titel100);
            }
        }
        
        /// <summary>
        /// Writes #100..#499 of chIndex in the format ImportVar100fromFile reads; the WHILE limit
        /// 399 plus 100 covers #100..#499.
        /// </summary>
        public void ExportVar100ToFile(string filename, int chIndex, string strDate) {
            string lineData;
            TextWriter textFile = new StreamWriter(filename, false, Config.EncodingDefault);
            textFile.WriteLine("(Ch" + (1 + chIndex) + " " + FVarCommon_Language.Titel100 + " " + strDate + ")");
            textFile.WriteLine("(Common100 = " + ParCommon100 + ")");
            textFile.WriteLine("#1 = 0");
            textFile.WriteLine("WHILE [#1 LE 399] DO1");
            textFile.WriteLine(" #[100 + #1] = #0");
            textFile.WriteLine(" #1 = #1 + 1");
            textFile.WriteLine("END1");
            lineData = "";
            double varVal=0;
            IntBits varNul;
            string varCom;
            int intRes=0;
            byte mVarType=0;
            for (int i=0; i<400; i++) { // 400 times
                // The control's value and flag when the call returns 1, otherwise the Variable100
                // arrays.
                intRes=MacroVariables.GetMacroGlobalVar(100+i, chIndex, ref varVal, ref mVarType);
                if(intRes==1) varNul=new IntBits(mVarType);
                else varNul=new IntBits(Variable100.Null[100+i, chIndex]);
                // Empty variables produce no value line; incremental ones get an "I" before the
                // number.
                if(!varNul[0]) {
                    lineData = "#"+(100+i).ToString()+" = ";
                    if(varNul[1]) lineData += "I";
                    if(intRes!=1) varVal=Variable100.Value[100+i, chIndex];
                    // Always five decimals with a dot, for example 3.25 becomes "3.25000", so the
                    // decimal-digit bits the import derives from such a value come from the
                    // trimmed number, here 2.
                    lineData += String.Format("{0:F5}", varVal).Replace(",", ".");
                    textFile.WriteLine(lineData);
                }
                varCom=Variable100.Comment[100+i, chIndex];
                // The comment line depends only on the comment text, not on whether a value line
                // was written.
                if (varCom!="") { // Not empty? store only when variable is existing
                    lineData = "(COMMENT[#" + (100+i).ToString() + "] =";
                    lineData = lineData + varCom + ")";
                    textFile.WriteLine(lineData);
                }
            }
            textFile.Close();
        }

        /// <summary>
        /// Writes the local variables #1..#33 of all eight macro levels of chIndex as text. A
        /// header line gives the active macro level, and each level gets its own "(Macro level:
        /// Ln)" line before its first non-empty variable; levels without content write nothing.
        /// Comments are not exported.
        /// </summary>
        public void ExportVar33ToFile(string filename, int chIndex, string strDate) {
            TextWriter textFile = new StreamWriter(filename, false, Config.EncodingDefault);
            textFile.WriteLine("(Ch" + (1 + chIndex) + " " + FVarCommon_Language.Titel33 + " " + strDate + ")");

            int actMacroLevel=0;
            try {
                // The mode index is 0 in MDI, 2 when not automatic but jog, incremental or handle
                // is active, and 1 otherwise; it selects the column of ChProgLevelMdiAut whose
                // MacroLevel is reported.
                int actMode=1;
                if (AlnoTo.Channel.State.ChMemState[chIndex].Mdi == 1) actMode=0;
                else {
                    if (AlnoTo.Channel.State.ChMemState[chIndex].Aut != 1) {
                        if(AlnoTo.Channel.State.ChMemState[chIndex].Jog == 1 || AlnoTo.Channel.State.ChMemState[chIndex].Incr == 1 || AlnoTo.Channel.State.ChMemState[chIndex].Hndl == 1) actMode=2;
                    }
                }
                actMacroLevel=AlnoTo.Channel.Programs.ChProgLevelMdiAut[chIndex, actMode].MacroLevel;
            }
            catch {}
            textFile.WriteLine("(Macro Act.level: "+actMacroLevel+")");
            
            string lineData;
            double varVal=0;
            IntBits varNul;
            int intRes=0;
            byte mVarType=0;
            bool firstContent;

            lineData = "";
            for(int j=0; j<8; j++) { // j levels
                firstContent=true;
                for (int i=0; i<33; i++) { // 33 times
                    // Arguments are variable number 1..33, level j and channel; on a result other
                    // than 1 the Variable33 arrays supply flag and value.
                    intRes=MacroVariables.GetMacroLocalVar(i+1, j, chIndex, ref varVal, ref mVarType);
                    if(intRes==1) varNul=new IntBits(mVarType);
                    else varNul=new IntBits(Variable33.Null[i+1, j, chIndex]);
                    if(!varNul[0]) {
                        // The level header is written lazily, so it appears only if at least one
                        // variable on that level is not empty.
                        if(firstContent) {
                            firstContent=false;
                            textFile.WriteLine("(Macro level: L"+j+")");
                        }
                        lineData = "#"+(i+1).ToString()+" = ";
                        if(intRes!=1) varVal=Variable33.Value[i+1, j, chIndex];
                        if (varNul[1]) lineData += "I";
                        // Same number format as the other exports: five decimals with a dot.
                        lineData += String.Format("{0:F5}", varVal).Replace(",", ".");
                        textFile.WriteLine(lineData);
                    }
                }
            }
            textFile.Close();
        }

        /// <summary>
        /// Refuses to save when CUser.CurrentPermis or Config.DemoMode is set, showing a message
        /// only if a control was given. With a control the save runs on a lowest-priority
        /// background thread, one at a time through VarSaveEnable; without one it runs on the
        /// calling thread and then reports 100 to the welcome progress.
        /// </summary>
        public void SaveVariables(System.Windows.Forms.Control parentForm) {
            bool bMouse = parentForm!=null;
            if (CUser.CurrentPermis || Config.DemoMode){
                if(bMouse) VELRETORMessageBox.Show(parentForm, CommonText.TextDemoNoSave);
                return;
            }
            try {
                // The thread object gets the soft-key form so it can reach it while the save runs
                // on the worker thread.
                CvariableThread cThread = new CvariableThread(bMouse);
                cThread.softkeyForm=fSoftKeyForm;
                if(bMouse) {
                    if (VarSaveEnable) {
                        // Cleared before the thread starts so a second click during the save sees
                        // false; ResetVarSaveEnable sets it again.
                        VarSaveEnable=false;
                        System.Threading.Thread thread1 = new System.Threading.Thread(new System.Threading.ThreadStart(cThread.Savevariable));
                        thread1.Priority = System.Threading.ThreadPriority.Lowest;
                        thread1.Name="SaveVarThread";
                        thread1.Start();
                    } else {
                        VELRETORMessageBox.Show(parentForm, FVarCommon_Language.Saving_Continue);
                    }
                } else {
                    // Synchronous path: no VarSaveEnable check and no message box, since there is
                    // no control to own one.
                    cThread.Savevariable();
                    VELRETOREventClass.EventWelcomeDataWriteFire(WelcomeProcIndex.Macro, 100, FVarCommon_Language.Variables_Save);
                }
            }
            catch (Exception ex) {
                // Failures are logged with the memory-exception text and the stack trace; the
                // message box is tried too, and a failure in showing it is swallowed.
                string exText=Config.GetMemoryException(ex);
                exText=exText+" - "+ex.StackTrace;
                CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, exText);
                try {
                    VELRETORMessageBox.Show((System.Windows.Forms.Control) null, exText);
                } catch {}
            }
        }
        
        /// <summary>
        /// Restores #500..#999 for every channel at load time. For each channel the binary
        /// Variable500_NN.ini is copied to the loaded-path folder and read from there; if it is
        /// missing or a step throws, Variable500_NN.old is tried, and if that is missing too, the
        /// channel is cleared. Three flags collect what was missing across all channels and choose
        /// the messages at the end.
        /// </summary>
        public void LoadVariables() {
            VELRETOREventClass.EventWelcomeDataWriteFire(WelcomeProcIndex.Macro, 1, FVarCommon_Language.Variable_Loading_1);
            bool _VarComNoFile=false;
            bool _VarComNoFH=false;
            bool _VarComNoF=false;
            string _Path=Config.PathVarConfig;
            string _PathLoaded=Config.PathNameMemConfig;
            Config.DirCreate(_Path);
            Config.DirCreate(_PathLoaded);
            string VarComFileName="";

            // Starts with every bit set, so without FRAM saving, or when Set_InitTable throws, the
            // bit-31 test below passes and the files are read.
            UInt32 optVal1=0xffffffff;
            try {
                if(Config.NewSaveToFram) {
                    // In FRAM mode the result of the comment-table init decides, through its bit
                    // 31, whether the backup files are read for any channel.
                    optVal1=(UInt32)Tables.Set_InitTable(Tables.TablesType.ID_VAR500, _Path + "Var500Comment.sys");
                    CMessages.GetMsgFromRT();
                    CMessages.GetMsgFromRT();
                } else {
    				// Without FRAM saving an existing Var500Comment.sys is deleted, with the
    				// read-only flag cleared first because Delete would fail on it.
    				try {
    					FileInfo F=new FileInfo(_Path + "Var500Comment.sys");
    					if (F.Exists) {
    						if((F.Attributes & FileAttributes.ReadOnly)==FileAttributes.ReadOnly) {
    							// XOR clears the flag here only because the line above has just
    							// found it set.
    							F.Attributes = F.Attributes ^ FileAttributes.ReadOnly; // Flag löschen
    						}
    						F.Delete();
    						CMessages.SetMsgFromCSharp(0, 9,126, 0, 0, 0, 0, CommonText.TextDelete+" -> '..\\Var500Comment.sys'");
    					}
    				}
    				catch(Exception ex) {
    					string exText=Config.GetMemoryException(ex);
    					CMessages.SetMsgFromCSharp(0, 9, 126, 0, 0, 0, 0, CommonText.TextDelete+" "+exText);
    				}
                }
            } catch {}
            for(int i=0; i<Config.NumberOfChannels; i++) {
 	            // Channel index 0 gives "Variable500_01.ini" and "Variable500_01.old"; the number
 	            // is 1-based and padded to two digits.
 	            string iFileName="Variable500_"+(i+1).ToString().PadLeft(2, '0')+".ini";
 	            string iFileOldName="Variable500_"+(i+1).ToString().PadLeft(2, '0')+".old";

                try {
                    {
                        // With a result whose bit 31 is clear, for example 0, the body is skipped
                        // and this channel is neither loaded nor cleared.
                        if((optVal1 & 0xFFFFFFFF80000000) != 0) {
                            if(Config.NewSaveToFram) {
                                // In FRAM mode the import is stopped before each channel and
                                // started once after all channels.
                                Tables.SetToolOffset_ImportStartStop(Tables.TablesType.ID_VAR500, false);
                            }
                            FileInfo FiU=new FileInfo(_Path + iFileName);
    				        if (FiU.Exists) {
                                VarComFileName="Variable500_xx.ini ("+FiU.LastWriteTime.ToString(TelmeDor.Language.GetDateTimeFormat)+")";
                                // The file is copied with overwrite and the copy is what gets
                                // read, so the file in the config path is only ever read by
                                // CopyTo.
                                FiU.CopyTo(_PathLoaded + iFileName, true);
    				            BinaryReader reader3=new BinaryReader(File.Open(_PathLoaded+iFileName, FileMode.Open));
                                try {
        	                        // The second argument only selects ".ini" or ".old" in the
        	                        // version warning and the loading text.
        	                        LoadVariableSub(reader3, true, i);
                                } finally {
    				                reader3.Close();
                                }
    				        } else {
           		                // Set as soon as any channel lacks its .ini, even when its .old is
           		                // then loaded.
           		                _VarComNoFile=true;
                                FiU=new FileInfo(_Path + iFileOldName);
                                if (FiU.Exists) {
                                    VarComFileName="Variable500_xx.old ("+FiU.LastWriteTime.ToString(TelmeDor.Language.GetDateTimeFormat)+")";
                                    FiU.CopyTo(_PathLoaded + iFileOldName, true);
    				                BinaryReader reader3=new BinaryReader(File.Open(_PathLoaded+iFileOldName, FileMode.Open));
                                    try {
                                        LoadVariableSub(reader3, false, i);
                                    } finally {
                                        reader3.Close();
                                    }
    				                _VarComNoFH=true;
           		                } else {
                                    VarComFileName="";
           		                    // A null reader makes LoadVariableSub clear all 500 variables
           		                    // of the channel.
           		                    LoadVariableSub(null, false, i);
               	                    _VarComNoF=true;
           	                    }
        			        }
                        }
		            }
                } catch {
               	    // Any exception in the .ini path, from copying, opening or reading, falls back
               	    // to the .old file for this channel.
               	    _VarComNoFile=true;
                    try{
                        FileInfo FiO=new FileInfo(_Path + iFileOldName);
                        if (FiO.Exists) {
                            VarComFileName="Variable500_xx.old ("+FiO.LastWriteTime+")";
                            FiO.CopyTo(_PathLoaded + iFileOldName, true);
    				        BinaryReader reader3=new BinaryReader(File.Open(_PathLoaded+iFileOldName, FileMode.Open));
                            try {
                                LoadVariableSub(reader3, false, i);
                            } finally {
                                reader3.Close();
                            }
    				        _VarComNoFH=true;
           		        } else {
               		        VarComFileName="";
           		            LoadVariableSub(null, false, i);
               	            _VarComNoF=true;
           	            }
               	    } catch {
                        // If the .old path also throws, the channel is cleared as if no file
                        // existed.
                        VarComFileName="";
           	            LoadVariableSub(null, false, i);
               	        _VarComNoF=true;
                   	}
               }
            }
            //Export data from user partition
            if(Config.NewSaveToFram) {
                // Restarts the import that was stopped per channel above.
                Tables.SetToolOffset_ImportStartStop(Tables.TablesType.ID_VAR500, true);
            }
            // VarComFileName holds only the name set for the last channel handled, so the messages
            // show that one file name.
            if (!_VarComNoFile) {
                CMessages.SetMsgFromCSharp(0, 9, 101, 0, 0, 0, 0, VarComFileName);
            } else {
                CMessages.SetMsgFromCSharp(MsgType, 9, 102, 0, 0, 0, 0, CommonText.TextFileNotFound + " : Variable500_xx.ini");
            }
            if (_VarComNoFH) {
            	CMessages.SetMsgFromCSharp(MsgType, 9, 103, 0, 0, 0, 0, VarComFileName);
            }
            if (_VarComNoF) {
            	CMessages.SetMsgFromCSharp(MsgType, 9, 104, 0, 0, 0, 0, CommonText.TextFileNotFound + " : Variable500_xx.old");
            }
            // Reports 100 percent to the welcome progress once all channels are done.
            VELRETOREventClass.EventWelcomeDataWriteFire(WelcomeProcIndex.Macro, 100, FVarCommon_Language.Variable_Loading_1);
        }

        /// <summary>
        /// Reads one channel's #500..#999 from a binary reader: a leading double version, then 500
        /// records of double value, Null flag (a bool before version 1.2, a byte from 1.2) and a
        /// length-prefixed string comment. A null reader clears the channel instead. A file below
        /// version 1.1 changes nothing, and a file newer than versionAct is warned about but still
        /// read with the 1.2 layout.
        /// </summary>
        private void LoadVariableSub(BinaryReader InicFromFile, bool First, int ChIndex) {
            double lineVersion=CVariable.versionAct;
            bool testBool=false;
            if(InicFromFile!=null) {
                lineVersion=InicFromFile.ReadDouble();
            }

            // Example: a file starting with 1.3 logs "'Variable500_01.ini' (1.3 > 1.2)" for
            // channel index 0 and is then read as 1.2.
            if(lineVersion>CVariable.versionAct) {
                string lineData="'Variable500_"+(ChIndex+1).ToString().PadLeft(2, '0');
                if(First) lineData=lineData+ ".ini'";
                else lineData=lineData+ ".old'";
                lineData=lineData+" ("+lineVersion.ToString().Replace(",", ".")+" > "+CVariable.versionAct.ToString().Replace(",", ".")+")";
                CMessages.SetMsgFromCSharp(MsgType, 9, 191, 0, 0, 0, 0, lineData);
            }

            // A file with version 1.0 skips the whole block, so the channel keeps whatever values
            // it had.
            if((InicFromFile==null) || (lineVersion>=1.1)) { // File-Datum wird auf jedem Fall gelöscht, weil Load-Fct wurde gerufen	
                if(InicFromFile!=null) {
                    // Progress is the channel's share of all channels: channel index 2 of 4
                    // reports 50.
                    if(First) VELRETOREventClass.EventWelcomeDataWriteFire(WelcomeProcIndex.Macro, 100*ChIndex/Config.NumberOfChannels, FVarCommon_Language.Variable_Loading_1);
                    else VELRETOREventClass.EventWelcomeDataWriteFire(WelcomeProcIndex.Macro, 100*ChIndex/Config.NumberOfChannels, FVarCommon_Language.Variable_Loading_2);
                } else VELRETOREventClass.EventWelcomeDataWriteFire(WelcomeProcIndex.Macro, 100*ChIndex/Config.NumberOfChannels, FVarCommon_Language.Variable_Loading_3);
                
                for (int i=0; i<500; i++) {
                    if(InicFromFile!=null) {
                        // Each field is read in its own try, so at the end of a short file every
                        // later read throws and the remaining variables keep their previous
                        // values.
                        try {
                            Variable500.Value[i+500, ChIndex]=InicFromFile.ReadDouble();
                        } catch {}
                        try{
                            // Version 1.1 stores the flag as a bool, which becomes byte 0 or 1;
                            // from 1.2 the full flag byte is kept.
                            if(lineVersion<1.2) {
                                testBool=InicFromFile.ReadBoolean();
                                Variable500.Null[i+500, ChIndex]=Convert.ToByte(testBool);
                            } else {
                                Variable500.Null[i+500, ChIndex]=InicFromFile.ReadByte();
                            }
                        } catch {}
                        try{
                            Variable500.Comment[i+500, ChIndex]=InicFromFile.ReadString();
                        } catch {}
                    } else {
                        try {
                            // Same clearing as the import: value 0 with flag 1 through the
                            // control, or in the Variable500 arrays when that call does not return
                            // 1.
                            if (MacroVariables.SetMacroGlobalVar(i+500, ChIndex, 0, 1) != 1) {
                                try {
                                    Variable500.Value[i+500, ChIndex]=0;
                                }
                                catch {}
                                try {
                                    Variable500.Null[i+500, ChIndex]=1;
                                }
                                catch {}
                            }
                        }
                        catch {}
                        try {
                            Variable500.Comment[i+500, ChIndex]="";
                        }
                        catch {}
                    }
                }
            }
        }
        
    // Edit:
        public void VarDataUndoRedo(int index, bool Undo) {
            try{
                VarUndoVal tmVarUndo;
                if(Undo) {
                    tmVarUndo = VarUndoList[index];
                } else {
                    tmVarUndo = VarRedoList[index];
                }
                string nStr = FVarCommon_Language.Redo + " ";
                if(Undo) {
                    nStr = FVarCommon_Language.Undo +" ";
                }
                byte mACType=0;
                double mACVal=0;
                IntBits mVarType;
                switch (tmVarUndo.Type) {
                    case 0:
                        // The value to restore is moved into New before Old is overwritten with
                        // the current state just below.
                        tmVarUndo.NewVariableValue = tmVarUndo.OldVariableValue;
                        tmVarUndo.NewVariableNull = tmVarUndo.OldVariableNull;
                        tmVarUndo.NewVariableIncr = tmVarUndo.OldVariableIncr;
                        // The current state comes from the control when the call returns 1, else
                        // from the Variable33 arrays; it becomes Old so the reverse step can
                        // restore it.
                        if(MacroVariables.GetMacroLocalVar(tmVarUndo.VariabelNumber, tmVarUndo.VariabelLevel, tmVarUndo.ChannelIndex, ref mACVal, ref mACType)==1) {
                            mVarType=new IntBits(mACType);
                        } else {
                            mACVal=Variable33.Value[tmVarUndo.VariabelNumber, tmVarUndo.VariabelLevel, tmVarUndo.ChannelIndex];
                            mVarType=new IntBits(Variable33.Null[tmVarUndo.VariabelNumber, tmVarUndo.VariabelLevel, tmVarUndo.ChannelIndex]);
                        }
                        tmVarUndo.OldVariableValue=mACVal;
                        tmVarUndo.OldVariableNull=mVarType[0];
                        tmVarUndo.OldVariableIncr=mVarType[1];

                        // The flag byte written back holds only the empty and incremental bits;
                        // any other bits of the current flag are cleared.
                        mVarType.IntNumber=0;
                        mVarType[0]=tmVarUndo.NewVariableNull;
                        mVarType[1]=tmVarUndo.NewVariableIncr;
                        // When the control call does not return 1, value and flag go into the
                        // Variable33 arrays instead.
                        if(MacroVariables.SetMacroLocalVar(tmVarUndo.VariabelNumber, tmVarUndo.VariabelLevel, tmVarUndo.ChannelIndex, tmVarUndo.NewVariableValue, (byte)mVarType.IntNumber)!=1) {
                            Variable33.Value[tmVarUndo.VariabelNumber, tmVarUndo.VariabelLevel, tmVarUndo.ChannelIndex] = tmVarUndo.NewVariableValue;
                            Variable33.Null[tmVarUndo.VariabelNumber, tmVarUndo.VariabelLevel, tmVarUndo.ChannelIndex] = (byte)mVarType.IntNumber;
                        }
                        // Example log text: "#05[2] =7 -> 5", with the number padded to two digits
                        // and the level in brackets; an empty side prints "#0".
                        nStr += "#" + tmVarUndo.VariabelNumber.ToString().PadLeft(2, '0') + "[" + tmVarUndo.VariabelLevel +"] =";
                        if (tmVarUndo.OldVariableNull) {
                            nStr += "#0";
                        }
                        else {
                            if (tmVarUndo.OldVariableIncr) {
                                nStr += "I";
                            }
                            nStr += tmVarUndo.OldVariableValue.ToString().Replace(",", ".");
                        }
                        nStr += " -> ";
                        if (tmVarUndo.NewVariableNull){
                            nStr += "#0";
                        } else {
                            if (tmVarUndo.NewVariableIncr) {
                                nStr += "I";
                            }
                            nStr += tmVarUndo.NewVariableValue.ToString().Replace(",", ".");
                        }
                        CMessages.SetMsgFromCSharp(0, 9, 120, 0, (1 + tmVarUndo.ChannelIndex), 0, 0, nStr);
                        break;
            
                    case 1:
                        // Comments are swapped the same way: the entry's old text is written, and
                        // the text found before writing becomes Old.
                        tmVarUndo.NewCommentValue = tmVarUndo.OldCommentValue;
                        tmVarUndo.OldCommentValue = Variable33.Comment[tmVarUndo.VariabelNumber, tmVarUndo.VariabelLevel, tmVarUndo.ChannelIndex];
                        Variable33.Comment[tmVarUndo.VariabelNumber, tmVarUndo.VariabelLevel, tmVarUndo.ChannelIndex] = tmVarUndo.NewCommentValue;
                        nStr += "COMMENT[#" + tmVarUndo.VariabelNumber.ToString().PadLeft(2, '0') + "[" + tmVarUndo.VariabelLevel + "]] =";
                        nStr += tmVarUndo.OldCommentValue+" -> "+tmVarUndo.NewCommentValue;
                        CMessages.SetMsgFromCSharp(0, 9, 120, 0, (1 + tmVarUndo.ChannelIndex), 0, 0, nStr);
                        break;
            
                    case 2:
                        tmVarUndo.NewVariableValue = tmVarUndo.OldVariableValue;
                        tmVarUndo.NewVariableNull = tmVarUndo.OldVariableNull;
                        tmVarUndo.NewVariableIncr = tmVarUndo.OldVariableIncr;
                        // Same steps as case 0 for a #100..#499 global, with the Variable100
                        // arrays as fallback and the number padded to three digits in the log.
                        if(MacroVariables.GetMacroGlobalVar(tmVarUndo.VariabelNumber, tmVarUndo.ChannelIndex, ref mACVal, ref mACType)==1) {
                            mVarType=new IntBits(mACType);
                        } else {
                            mACVal=Variable100.Value[tmVarUndo.VariabelNumber, tmVarUndo.ChannelIndex];
                            mVarType=new IntBits(Variable100.Null[tmVarUndo.VariabelNumber, tmVarUndo.ChannelIndex]);
                        }
                        tmVarUndo.OldVariableValue=mACVal;
                        tmVarUndo.OldVariableNull=mVarType[0];
                        tmVarUndo.OldVariableIncr=mVarType[1];
                        mVarType.IntNumber=0;
                        mVarType[0]=tmVarUndo.NewVariableNull;
                        mVarType[1]=tmVarUndo.NewVariableIncr;
                        if(MacroVariables.SetMacroGlobalVar(tmVarUndo.VariabelNumber, tmVarUndo.ChannelIndex, tmVarUndo.NewVariableValue, (byte)mVarType.IntNumber) != 1) {
                            Variable100.Value[tmVarUndo.VariabelNumber, tmVarUndo.ChannelIndex] = tmVarUndo.NewVariableValue;
                            Variable100.Null[tmVarUndo.VariabelNumber, tmVarUndo.ChannelIndex] = (byte)mVarType.IntNumber;
                        }
                        nStr += "#" + tmVarUndo.VariabelNumber.ToString().PadLeft(3, '0') + " =";
                        if (tmVarUndo.OldVariableNull) {
                            nStr += "#0";
                        }
                        else {
                            if (tmVarUndo.OldVariableIncr) nStr += "I";
                            nStr += tmVarUndo.OldVariableValue.ToString().Replace(",", ".");
                        }
                        nStr += " -> ";
                        if (tmVarUndo.NewVariableNull) {
                            nStr += "#0";
                        } else {
                            if (tmVarUndo.NewVariableIncr) {
                                nStr += "I";
                            }
                            nStr += tmVarUndo.NewVariableValue.ToString().Replace(",", ".");
                        }
                        CMessages.SetMsgFromCSharp(0, 9, 120, 0, (1 + tmVarUndo.ChannelIndex), 0, 0, nStr);
                        break;
            
                    case 3:
                        tmVarUndo.NewCommentValue = tmVarUndo.OldCommentValue;
                        // Same swap as case 1 for the Variable100 comment of the channel.
                        tmVarUndo.OldCommentValue = Variable100.Comment[tmVarUndo.VariabelNumber, tmVarUndo.ChannelIndex];
                        Variable100.Comment[tmVarUndo.VariabelNumber, tmVarUndo.ChannelIndex] = tmVarUndo.NewCommentValue;
                        nStr += "COMMENT[#" + tmVarUndo.VariabelNumber.ToString().PadLeft(3, '0') + "] =";
                        nStr += tmVarUndo.OldCommentValue+" -> "+tmVarUndo.NewCommentValue;
                        CMessages.SetMsgFromCSharp(0, 9, 120, 0, (1 + tmVarUndo.ChannelIndex), 0, 0, nStr);
                        break;
            
                    case 4:
                        tmVarUndo.NewVariableValue = tmVarUndo.OldVariableValue;
                        tmVarUndo.NewVariableNull = tmVarUndo.OldVariableNull;
                        tmVarUndo.NewVariableIncr = tmVarUndo.OldVariableIncr;
                        // Same steps as case 2, using the Variable500 arrays as fallback for
                        // #500..#999.
                        if(MacroVariables.GetMacroGlobalVar(tmVarUndo.VariabelNumber, tmVarUndo.ChannelIndex, ref mACVal, ref mACType)==1) {
                            mVarType=new IntBits(mACType);
                        } else {
                            mACVal=Variable500.Value[tmVarUndo.VariabelNumber, tmVarUndo.ChannelIndex];
                            mVarType=new IntBits(Variable500.Null[tmVarUndo.VariabelNumber, tmVarUndo.ChannelIndex]);
                        }
                        tmVarUndo.OldVariableValue=mACVal;
                        tmVarUndo.OldVariableNull=mVarType[0];
                        tmVarUndo.OldVariableIncr=mVarType[1];
                        mVarType.IntNumber=0;
                        mVarType[0]=tmVarUndo.NewVariableNull;
                        mVarType[1]=tmVarUndo.NewVariableIncr;
                        if(MacroVariables.SetMacroGlobalVar(tmVarUndo.VariabelNumber, tmVarUndo.ChannelIndex, tmVarUndo.NewVariableValue, (byte)mVarType.IntNumber)!=1) {
                            Variable500.Value[tmVarUndo.VariabelNumber, tmVarUndo.ChannelIndex] = tmVarUndo.NewVariableValue;
                            Variable500.Null[tmVarUndo.VariabelNumber, tmVarUndo.ChannelIndex] = (byte)mVarType.IntNumber;
                        }
                        nStr += "#" + tmVarUndo.VariabelNumber.ToString().PadLeft(3, '0') + " =";
                        if (tmVarUndo.OldVariableNull) {
                            nStr += "#0";
                        }
                        else {
                            if (tmVarUndo.OldVariableIncr) {
                                nStr += "I";
                            }
                            nStr += tmVarUndo.OldVariableValue.ToString().Replace(",", ".");
                        }
                        nStr += " -> ";
                        if (tmVarUndo.NewVariableNull) {
                            nStr += "#0";
                        }
                        else {
                            if (tmVarUndo.NewVariableIncr) {
                                nStr += "I";
                            }
                            nStr += tmVarUndo.NewVariableValue.ToString().Replace(",", ".");
                        }
                        CMessages.SetMsgFromCSharp(0, 9, 120, 0, (1 + tmVarUndo.ChannelIndex), 0, 0, nStr);
                        break;
                    case 5:
                        tmVarUndo.NewCommentValue = tmVarUndo.OldCommentValue;
                        // Same swap as case 3 for the Variable500 comment.
                        tmVarUndo.OldCommentValue = Variable500.Comment[tmVarUndo.VariabelNumber, tmVarUndo.ChannelIndex];
                        Variable500.Comment[tmVarUndo.VariabelNumber, tmVarUndo.ChannelIndex] = tmVarUndo.NewCommentValue;
                        nStr += "COMMENT[#" + tmVarUndo.VariabelNumber.ToString().PadLeft(3, '0') + "] =";
                        nStr += tmVarUndo.OldCommentValue+" -> "+tmVarUndo.NewCommentValue;
                        CMessages.SetMsgFromCSharp(0, 9, 120, 0, (1 + tmVarUndo.ChannelIndex), 0, 0, nStr);
                        break;
                }
                
                // The changed entry goes to the front of the other list before it is removed here;
                // because the two lists differ, the insert does not shift index.
                if(Undo) {
                    VarToRedoList(tmVarUndo);
                    VarUndoList.RemoveAt(index);
                } else {
                    VarToUndoList(tmVarUndo);
                    VarRedoList.RemoveAt(index);
                }
            } catch {
                VELRETORMessageBox.Show((System.Windows.Forms.Control) null, FVarCommon_Language.Invalid_Value);
            }
        }

        /// <summary>
        /// Newest first: Insert(0) puts the entry at the top, which becomes row 1 of the window.
        /// </summary>
        public void VarToUndoList(VarUndoVal Undovalue) {
            CallUndoList(Undovalue.ChannelIndex);
            VarUndoList.Insert(0, Undovalue);
        }
        /// <summary>
        /// Creates the undo list on first use; the channel index is not used, since all channels
        /// share the list.
        /// </summary>
        public void CallUndoList(int iChannelIndex) {
            if(VarUndoList == null) VarUndoList = new List<VarUndoVal> ();
        }

        /// <summary>
        /// Same as VarToUndoList for the redo list.
        /// </summary>
        public void VarToRedoList(VarUndoVal Undovalue) {
            CallRedoList(Undovalue.ChannelIndex);
            VarRedoList.Insert(0, Undovalue);
        }
        /// <summary>
        /// Creates the redo list on first use; like CallUndoList it keeps one list for all
        /// channels.
        /// </summary>
        public void CallRedoList(int iChannelIndex) {
            if(VarRedoList == null) VarRedoList = new List<VarUndoVal> ();
        }

        /// <summary>
        /// Fills the undo/redo window with the entries of channel chInd, or of all channels when
        /// chInd is negative. The first column keeps each entry's 1-based position in the full
        /// list, which UndoRedoCommand turns back into an index. If the list holds no entries at
        /// all, only the No_undo or No_redo message is shown.
        /// </summary>
        public void VarUndoRedoListShow(TelmeDor.VELRETORFormPanel sender, int chInd, bool Undo) {
            List<VarUndoVal> VarUnRedoList = null;
            CallUndoList(chInd);
            CallRedoList(chInd);
            if(Undo)  VarUnRedoList = VarUndoList;
            else VarUnRedoList = VarRedoList;
            
            // The test counts entries of all channels, so the window also opens when none of them
            // belongs to chInd.
            if (VarUnRedoList.Count > 0) {
                if(fvarundoredo==null || fvarundoredo.DisposedForm) this.fvarundoredo_Call();
                this.fvarundoredo_SetMenu(sender);
                // This text is what UndoRedoCommand compares against to pick undo or redo.
                if(Undo)  fvarundoredo.Comment="Undo";
                else  fvarundoredo.Comment="Redo";


                fvarundoredo.ListView1.Items.Clear();
                for (int i = 0; i < VarUnRedoList.Count; i++) {
                    // Rows of other channels are skipped, while i keeps counting so the first
                    // column still matches the list position.
                    if ((chInd < 0) || (VarUnRedoList[i].ChannelIndex == chInd)) {
                        string[] items = new string[7];
                        items[0] = (i + 1).ToString();
                        items[1] = (VarUnRedoList[i].ChannelIndex + 1).ToString();
                        items[2] = "#" + VarUnRedoList[i].VariabelNumber.ToString();
                        // The fourth column shows the level for local values (type 0), else
                        // "Value" for even and "Comment" for odd types.
                        if (VarUnRedoList[i].Type == 0) {
                            items[3] = FVarCommon_Language.Level+" "+VarUnRedoList[i].VariabelLevel.ToString().PadLeft(2, '0');
                        } else if (VarUnRedoList[i].Type%2==0) {
                            items[3] = FVarCommon_Language.Value;
                        } else {
                            items[3] = FVarCommon_Language.Comment;
                        }
                        // Value types show Old and New as numbers with a dot and an optional "I";
                        // empty values show as blank cells.
                        if ((VarUnRedoList[i].Type == 0) || (VarUnRedoList[i].Type == 2) || (VarUnRedoList[i].Type == 4)){
                            if (VarUnRedoList[i].OldVariableNull) {
                                items[4] = "";
                            }
                            else {
                                if (VarUnRedoList[i].OldVariableIncr) {
                                    items[4] = "I" + VarUnRedoList[i].OldVariableValue.ToString().Replace(",", ".");
                                }
                                else {
                                    items[4] = VarUnRedoList[i].OldVariableValue.ToString().Replace(",", ".");
                                }
                            }
                            if (VarUnRedoList[i].NewVariableNull) {
                                items[5] = "";
                            }
                            else {
                                if (VarUnRedoList[i].NewVariableIncr) {
                                    items[5] = "I" + VarUnRedoList[i].NewVariableValue.ToString().Replace(",", ".");
                                }
                                else {
                                    items[5] = VarUnRedoList[i].NewVariableValue.ToString().Replace(",", ".");
                                }
                            }
                        }
                        else {
                            // Comment types show the old and new text directly.
                            items[4] = VarUnRedoList[i].OldCommentValue;
                            items[5] = VarUnRedoList[i].NewCommentValue;
                        }
                        items[6] = VarUnRedoList[i].Comment;
                        fvarundoredo.ListView1.Items.Add(new System.Windows.Forms.ListViewItem(items));
                    }
                }
                if (Undo) {
                    fvarundoredo.mifirst.Text = FVarCommon_Language.Undo;
                    fvarundoredo.Text = FVarCommon_Language.TitleVar + " " + FVarCommon_Language.Undo;
                } else {
                    fvarundoredo.mifirst.Text = FVarCommon_Language.Redo;
                    fvarundoredo.Text = FVarCommon_Language.TitleVar + " " + FVarCommon_Language.Redo;
                }
                
                fvarundoredo_Show();
                
                // Selecting the first row lets Return or the menu command act without a click.
                if (fvarundoredo.ListView1.Items.Count > 0) {
                    fvarundoredo.ListView1.Items[0].Selected = true;
                    fvarundoredo.ListView1.EnsureVisible(0);
                }
            } else {
                if (Undo) {
                    VELRETORMessageBox.Show(sender, FVarCommon_Language.No_undo);
                } else {
                    VELRETORMessageBox.Show(sender, FVarCommon_Language.No_redo);
                }
            }
        }
        
        /// <summary>
        /// Creates the window only when none is usable, registers it with the soft-key form and
        /// attaches the three handlers; because they are attached only here, a reused window never
        /// gets them twice.
        /// </summary>
        private void fvarundoredo_Call() {
            if(this.fvarundoredo==null || this.fvarundoredo.DisposedForm) {
                this.fvarundoredo = new FVarUndoRedo(this);
                if(this.fSoftKeyForm!=null) this.fSoftKeyForm.AddNctForm(this.fvarundoredo);
                this.fvarundoredo.KeyUp += new System.Windows.Forms.KeyEventHandler(fvarundoredo_KeyUp);
                this.fvarundoredo.mifirst.Command += new TelmeDor.VelretorMenuItem.tCommand(mifirst_Command);
                this.fvarundoredo.ListView1.ItemActivate += new EventHandler(ListView1_ItemActivate);
            }
        }

        /// <summary>
        /// Builds a short text of the selected rows for the confirmation, merging runs of
        /// neighbouring rows: selected rows 0, 1, 2 and 5 give "1-3,6", with numbers 1-based. With
        /// no selection the text is "-1". The macro-variable access protection is checked before
        /// the question, and a Yes runs UndoRedoCommand.
        /// </summary>
        private void ListView1_ItemActivate(object sender, EventArgs e) {
            int actItem=-1;
            int nextItem=-1;
            string outString="-1";
            if(this.fvarundoredo.ListView1.SelectedIndices.Count > 0) {
                actItem=this.fvarundoredo.ListView1.SelectedIndices[0];
                nextItem=actItem;
                outString=(actItem+1).ToString();
            }
            if(this.fvarundoredo.ListView1.SelectedIndices.Count > 1) {
                for(int i=1; i<this.fvarundoredo.ListView1.SelectedIndices.Count; i++) {
                    int testItem=(this.fvarundoredo.ListView1.SelectedIndices[i]);
                    // The second branch handles selections listed in falling order, where a run
                    // continues when the next index is one lower.
                    if (actItem<this.fvarundoredo.ListView1.SelectedIndices[i]) {
                        if(nextItem+1 == this.fvarundoredo.ListView1.SelectedIndices[i]) {
                            nextItem=this.fvarundoredo.ListView1.SelectedIndices[i];
                        } else {
                            if(actItem!=nextItem) {
                                outString=outString+"-"+(nextItem+1).ToString()+","+(testItem+1).ToString();
                            } else {
                                outString=outString+","+(testItem+1).ToString();
                            }
                            actItem=this.fvarundoredo.ListView1.SelectedIndices[i];
                            nextItem=actItem;
                        }
                    } else {
                        if(nextItem-1 == this.fvarundoredo.ListView1.SelectedIndices[i]) {
                            nextItem=this.fvarundoredo.ListView1.SelectedIndices[i];
                        } else {
                            if(actItem!=nextItem) {
                                outString=outString+"-"+(nextItem+1).ToString()+","+(testItem+1).ToString();
                            } else {
                                outString=outString+","+(testItem+1).ToString();
                            }
                            actItem=this.fvarundoredo.ListView1.SelectedIndices[i];
                            nextItem=actItem;
                        }
                    }
                }
                // Closes a run that is still open after the last selected row.
                if(actItem!=nextItem) outString=outString+"-"+(nextItem+1).ToString();
            }                
            // While the access protection for macro variables is set, nothing is undone or redone
            // and only the protection message is shown.
            if(AlnoTo.Common.State.NCAccessProtect[(int)AlnoTo.Common.CommonConst.NcAccessProtectIndex.MacroVariable]==true) {
                VELRETORMessageBox.Show(this.fvarundoredo, AlnoTo.Language.AccessPlc
                    + "\r\n" + AlnoTo.Language.AccessPlc06_MAC);
                return;                
            }
            if (VELRETORMessageBox.Show(
            	this.fvarundoredo,
            	FVarCommon_Language.ReallyUndo+" "+outString,
            	null,
            	VELRETORMessageBoxButtons.YesNo, 
                VELRETORMessageBoxIcon.Information,
                VELRETORMessageBoxDefaultButton.Button2
                ) == VELRETORDialogResult.Yes) {
                    this.UndoRedoCommand();
            }
        }

        /// <summary>
        /// Return in the window does the same as the menu command.
        /// </summary>
        private void fvarundoredo_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e) {
            if(e.KeyCode==System.Windows.Forms.Keys.Return) {
                this.mifirst_Command();
            }
        }

        /// <summary>
        /// Same as ListView1_ItemActivate, except that the access protection is checked before the
        /// selection text is built.
        /// </summary>
        private void mifirst_Command() {
            if(AlnoTo.Common.State.NCAccessProtect[(int)AlnoTo.Common.CommonConst.NcAccessProtectIndex.MacroVariable]==true) {
                VELRETORMessageBox.Show(this.fvarundoredo, AlnoTo.Language.AccessPlc
                    + "\r\n" + AlnoTo.Language.AccessPlc06_MAC);
                return;
            }
            int actItem=-1;
            int nextItem=-1;
            string outString="-1";
            if(this.fvarundoredo.ListView1.SelectedIndices.Count > 0) {
                actItem=this.fvarundoredo.ListView1.SelectedIndices[0];
                nextItem=actItem;
                outString=(actItem+1).ToString();
            }
            if(this.fvarundoredo.ListView1.SelectedIndices.Count > 1) {
                for(int i=1; i<this.fvarundoredo.ListView1.SelectedIndices.Count; i++) {
                    int testItem=(this.fvarundoredo.ListView1.SelectedIndices[i]);
                    if(actItem<this.fvarundoredo.ListView1.SelectedIndices[i]) {
                        if(nextItem+1 == this.fvarundoredo.ListView1.SelectedIndices[i]) {
                            nextItem=this.fvarundoredo.ListView1.SelectedIndices[i];
                        } else {
                            if(actItem!=nextItem) {
                                outString=outString+"-"+(nextItem+1).ToString()+","+(testItem+1).ToString();
                            } else {
                                outString=outString+","+(testItem+1).ToString();
                            }
                            actItem=this.fvarundoredo.ListView1.SelectedIndices[i];
                            nextItem=actItem;
                        }
                    } else {
                        if(nextItem-1 == this.fvarundoredo.ListView1.SelectedIndices[i]) {
                            nextItem=this.fvarundoredo.ListView1.SelectedIndices[i];
                        } else {
                            if(actItem!=nextItem) {
                                outString=outString+"-"+(nextItem+1).ToString()+","+(testItem+1).ToString();
                            } else {
                                outString=outString+","+(testItem+1).ToString();
                            }
                            actItem=this.fvarundoredo.ListView1.SelectedIndices[i];
                            nextItem=actItem;
                        }
                    }
                }
                if(actItem!=nextItem) outString=outString+"-"+(nextItem+1).ToString();
            }                
            if (VELRETORMessageBox.Show(
            	this.fvarundoredo,
            	FVarCommon_Language.ReallyUndo+" "+outString,
            	null,
            	VELRETORMessageBoxButtons.YesNo, 
                VELRETORMessageBoxIcon.Information,
                VELRETORMessageBoxDefaultButton.Button2
                ) == VELRETORDialogResult.Yes) {
                    this.UndoRedoCommand();
            }
        }

        /// <summary>
        /// Links the window's soft-key menu to the calling panel's form, panel and active menu, or
        /// clears the links when no sender is given; the sender also becomes the window's father
        /// form.
        /// </summary>
        private void fvarundoredo_SetMenu(TelmeDor.VELRETORFormPanel sender) {
            if(sender!=null) {
                this.fvarundoredo.skeyAllMenu.ParentForm=sender.GetThisForm;
                this.fvarundoredo.skeyAllMenu.ParentPanel=sender.GetThisPanel;
                this.fvarundoredo.skeyAllMenu.ParentMenu=sender.skeyAllMenu.ActiveMenu;
            } else {
                this.fvarundoredo.skeyAllMenu.ParentForm=null;
                this.fvarundoredo.skeyAllMenu.ParentPanel=null;
                this.fvarundoredo.skeyAllMenu.ParentMenu=null;
            }
            this.fvarundoredo.FatherForm=sender;
        }

        /// <summary>
        /// Full screen width, a third of its height, centred at the top: a 1024x768 screen gives
        /// 1024x256 at (0,0).
        /// </summary>
        private void fvarundoredo_Show() {
            this.fvarundoredo.Size = new System.Drawing.Size(DisplayScreen.ScreenSize.Width, DisplayScreen.ScreenSize.Height / 3);
            this.fvarundoredo.Location = new Point((DisplayScreen.ScreenSize.Width - this.fvarundoredo.Width) / 2, 0);
            this.fvarundoredo.ShowWindow();
        }
        
        /// <summary>
        /// Applies every selected row, in the order of SelectedIndices, and then closes the window.
        /// The first column holds the 1-based list position; each applied entry is removed from its
        /// list, so later positions shift up by one per entry already done, which valCounter
        /// subtracts. Example: rows for positions 2 and 5 give indexes 1 and then 5 - 1 - 1 = 3,
        /// where former position 5 sits after the first removal.
        /// </summary>
        private void UndoRedoCommand() {
            int indexNo = -1;
            if (fvarundoredo.ListView1.SelectedIndices.Count > 0){
                indexNo = fvarundoredo.ListView1.SelectedIndices[0];
            }
            // Without a selection nothing happens and the window stays open.
            if (indexNo < 0) return;
            string varNr=(fvarundoredo.ListView1.Items[indexNo].SubItems[0].Text);
            List<string> varList=new List<string>();
            varList.Add(varNr);
            int valCounter;
            if (fvarundoredo.ListView1.SelectedIndices.Count > 1) {
                for(int i=1; i<fvarundoredo.ListView1.SelectedIndices.Count; i++) {
                    varList.Add(fvarundoredo.ListView1.Items[fvarundoredo.ListView1.SelectedIndices[i]].SubItems[0].Text);
                }
            }
            valCounter = -1 ;
            foreach (string item in varList) {
                valCounter ++;
                int currentIndex = System.Convert.ToInt32(item)-1-valCounter;

                // The window's Comment, set in VarUndoRedoListShow, chooses the direction.
                if (fvarundoredo.Comment == "Undo") {
                    VarDataUndoRedo(currentIndex, true);
                }
                if (fvarundoredo.Comment == "Redo") {
                    VarDataUndoRedo(currentIndex, false);
                }
            }
            fvarundoredo.Close();
        }
        
        /// <summary>
        /// Target of MessageShowFv; shows the text without an owner and swallows any failure in
        /// doing so.
        /// </summary>
        public static void PerformMessageShow(string text) {
            try {
                VELRETORMessageBox.Show((System.Windows.Forms.Control) null, text);
            } catch {}
        }


        /// <summary>
        /// Reads the saved column-width strings "100VarNN" and "500VarNN" for each channel from the
        /// Programs\CellWidths key below the program's registry path into the ColumnWidthArr of
        /// FVar100 and FVar500. A missing subkey returns without touching the arrays, and a missing
        /// value gives an empty string. Exceptions are logged with the prefix "Reg: ".
        /// </summary>
        private void GetColumnWidthFromReg() {
            try {
                // CreateSubKey also creates the program key when it does not exist yet, so the
                // first start does not fail here.
                RegistryKey RkSoftware = Config.RkeyMain.CreateSubKey(Config.RegistryPathName);
                if (RkSoftware==null) return;
                RkSoftware.OpenSubKey(Config.RegistryPathName, false)?.Close();
                if (RkSoftware==null) return;
                // Each level closes its parent key once the child is open, so only the innermost
                // key stays open.
                RegistryKey RkParent = RkSoftware;
                RkSoftware=RkSoftware.OpenSubKey("Programs", false);
                RkParent.Close();
                if (RkSoftware==null) return;
                RkParent = RkSoftware;
                RkSoftware=RkSoftware.OpenSubKey("CellWidths", false);
                RkParent.Close();
                if (RkSoftware==null) return;
                
                string nameKey="";
                for(int i=0;i< Config.NumberOfChannels;i++) {
                    // "D2" gives two-digit names: channel index 0 reads "100Var01" and "500Var01".
                    nameKey=string.Format("{0:D2}", i+1);
                    FVar100.ColumnWidthArr[i] = (String) RkSoftware.GetValue("100Var"+nameKey, "");
                    FVar500.ColumnWidthArr[i] = (String) RkSoftware.GetValue("500Var"+nameKey, "");
                }
                RkSoftware.Close();
            }
            catch(Exception ex) {
                string exText=ex.Message;
                if(ex.InnerException!=null) {
                    exText=exText+" - "+ex.InnerException.Message;
                }
                CMessages.SetMsgFromCSharp(0, 9, 902, 9, 0, 0, 0, "Reg: "+exText);
            }
        }

        /// <summary>
        /// Writes the column widths back to Programs\CellWidths, creating missing keys, but only
        /// while NeedSaving100 or NeedSaving500 is set and never in demo mode or when
        /// CUser.CurrentPermis is set. An empty width deletes a stored value instead of writing it.
        /// On an exception the flags stay set, so a later call tries again.
        /// </summary>
        public void SetColumnWidthToReg() {
            if (CUser.CurrentPermis || Config.DemoMode) return;
            try {
                if(NeedSaving100 || NeedSaving500) {
                    RegistryKey RkSoftware = Config.RkeyMain.CreateSubKey(Config.RegistryPathName);
                    RkSoftware.OpenSubKey(Config.RegistryPathName, true)?.Close();
                    RegistryKey RkParent = RkSoftware;
                    RkSoftware = RkSoftware.CreateSubKey("Programs");
                    RkParent.Close();
                    RkSoftware.OpenSubKey("Programs", true)?.Close();
                    RkParent = RkSoftware;
                    RkSoftware=RkSoftware.CreateSubKey("CellWidths");
                    RkParent.Close();
                    RkSoftware.OpenSubKey("CellWidths", true)?.Close();
    
                    string nameKey="";
                    for(int i=0;i< Config.NumberOfChannels;i++) {
                        // Channels not marked as used keep whatever is stored for them.
                        if(AlnoTo.Parameters.Params.ArrayChannelsUsed[i]) {
                            nameKey=string.Format("{0:D2}", i+1);
                            if(NeedSaving100) {
                                if(FVar100.ColumnWidthArr[i] != null && FVar100.ColumnWidthArr[i].Length > 0) {
                                    RkSoftware.SetValue("100Var"+nameKey, FVar100.ColumnWidthArr[i] );
                                } else if(RkSoftware.GetValue("100Var"+nameKey) != null) {
                                    RkSoftware.DeleteValue("100Var"+nameKey);
                                }
                            }
                            if(NeedSaving500) {
                                if(FVar500.ColumnWidthArr[i] != null && FVar500.ColumnWidthArr[i].Length > 0) {
                                    RkSoftware.SetValue("500Var"+nameKey, FVar500.ColumnWidthArr[i] );
                                } else if(RkSoftware.GetValue("500Var"+nameKey) != null) {
                                    RkSoftware.DeleteValue("500Var"+nameKey);
                                }
                            }
                        }
                    }
                    RkSoftware.Close();
                    // Reset only after every channel was written; an exception earlier jumps past
                    // this.
                    NeedSaving100=false;
                    NeedSaving500=false;
                }
            }
            catch(Exception ex) {
                // Logged the same way as in GetColumnWidthFromReg, with the inner exception's
                // message appended when there is one.
                string exText=ex.Message;
                if(ex.InnerException!=null) {
                    exText=exText+" - "+ex.InnerException.Message;
                }
                CMessages.SetMsgFromCSharp(0, 9, 902, 9, 0, 0, 0, "Reg: "+exText);
            }
        }
    }
}
