/*
 * Loads log entries into the viewer from text files, from binary message logs and from single live
 * lines, and exports the shown lines to a text file. It also keeps TickFrom, TickTo and the date
 * labels in step with what was loaded. Each line added takes the same path: its pixel width is
 * measured and passed to SetHmax with the index it will take, then it goes to the top when
 * bDateOrder is set or to the end otherwise. Text lines are filtered by CheckFiltering, and binary
 * entries by their group digit against bitsBut. The file and binary loads call SetDateViewClear
 * before reading and SetDateViewFinish after it.
 */
namespace MiriRel
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using TelmeDor;
    using AlnoTo;
    using CalraDor;
    using Language = TelmeDor.Language;
    using Common = AlnoTo.Common;
    using Parameters = AlnoTo.Parameters;
    using Channel = AlnoTo.Channel;
    using Direct = AlnoTo.Direct;

    public partial class LogViewerControl : UserControl
    {
        /// <summary>
        /// Writes a header line, then each viewer line in display order. The output of
        /// ExportWindwosNCRunTimeToFile goes before the lines when bDateOrder is set and after them
        /// otherwise. An existing file is refused only while the first NCAccessProtect flag is set.
        /// Any exception, a write error included, ends in a message box and does not propagate.
        /// </summary>
        public void FileExport(string nameFile)
        {
            try
            {
                // This is read before the writer opens, because opening with append false creates
                // or truncates the file. The value is later passed to EventFileModifiedFire.
                bool fileExisted = new FileInfo(nameFile).Exists;
                if (fileExisted && Common.State.NCAccessProtect[0])
                {
                    VELRETORMessageBox.Show(
                        GetParentRect(),
                        AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc00_DIR
                    );
                }
                else
                {
                    // The file is written as UTF-16 with a 512-byte buffer and replaces any
                    // earlier content.
                    using (
                        StreamWriter streamWriter = new StreamWriter(
                            nameFile,
                            false,
                            System.Text.Encoding.Unicode,
                            512
                        )
                    )
                    {
                        // Builds the filter part of the header as label:bit pairs for the ten
                        // group buttons. For example, if btn0 shows P with its bit set and btn1
                        // shows M with its bit clear, the text starts (P:1; M:0; and so on.
                        string buttonFilter = "(";
                        // The CH prefix with the used channel count is what FileImport parses back
                        // into channelNrMax. That parse reads one or two digits.
                        string channelsText =
                            "CH" + Parameters.Params.NumbOfUsedChannels + " ";
                        // The value 9 matches the ten cases of the switch and the ten entries of
                        // bitsBut read below.
                        int lastButtonIndex = 9;
                        for (int index = 0; index <= lastButtonIndex; ++index)
                        {
                            switch (index)
                            {
                                case 0:
                                    buttonFilter = buttonFilter + btn0.Text + ":";
                                    break;
                                case 1:
                                    buttonFilter = buttonFilter + btn1.Text + ":";
                                    break;
                                case 2:
                                    buttonFilter = buttonFilter + btn2.Text + ":";
                                    break;
                                case 3:
                                    buttonFilter = buttonFilter + btn3.Text + ":";
                                    break;
                                case 4:
                                    buttonFilter = buttonFilter + btn4.Text + ":";
                                    break;
                                case 5:
                                    buttonFilter = buttonFilter + btn5.Text + ":";
                                    break;
                                case 6:
                                    buttonFilter = buttonFilter + btn6.Text + ":";
                                    break;
                                case 7:
                                    buttonFilter = buttonFilter + btn7.Text + ":";
                                    break;
                                case 8:
                                    buttonFilter = buttonFilter + btn8.Text + ":";
                                    break;
                                case 9:
                                    buttonFilter = buttonFilter + btn9.Text + ":";
                                    break;
                            }
                            if (bitsBut[index])
                            {
                                buttonFilter += "1";
                            }
                            else
                            {
                                buttonFilter += "0";
                            }
                            // No separator follows the last pair, so the text ends with btn9's bit
                            // and then the closing parenthesis.
                            if (index != 9)
                            {
                                buttonFilter += "; ";
                            }
                        }
                        string filterText = buttonFilter + ")";
                        // The header holds the channels, the log title, and the range as
                        // yyyy.MM.dd->yyyy.MM.dd with month and day zero-padded, so month 4 is
                        // written as 04, followed by the filter text.
                        streamWriter.WriteLine(
                            channelsText
                                + MiriRel_Language.Text_Log
                                + " "
                                + TickFrom.Year
                                + "."
                                + TickFrom.Month.ToString().PadLeft(2, '0')
                                + "."
                                + TickFrom.Day.ToString().PadLeft(2, '0')
                                + "->"
                                + TickTo.Year
                                + "."
                                + TickTo.Month.ToString().PadLeft(2, '0')
                                + "."
                                + TickTo.Day.ToString().PadLeft(2, '0')
                                + " "
                                + filterText
                        );
                        string logLine = "";
                        if (bDateOrder)
                        {
                            CMessages.ExportWindwosNCRunTimeToFile(streamWriter);
                        }
                        // This progress box is shown over GetParentForm. A true result from
                        // SetValue below ends the export early.
                        NCTProgressBarBox.Show(
                            (VELRETORFormBase)GetParentForm,
                            MiriRel_Language.Text_Log + " " + MiriRel_Language.ErrExp
                        );
                        for (int index = 0; index < velretorViewer1.Lines.Count; ++index)
                        {
                            // The percentage comes from the 1-based position in integer
                            // arithmetic. With 200 lines, index 0 gives 100*1/200 = 0 and index
                            // 199 gives 100.
                            if (
                                NCTProgressBarBox.SetValue(
                                    100 * (index + 1) / velretorViewer1.Lines.Count
                                )
                            )
                            {
                                // The aborted text marks the file as incomplete. The lines written
                                // so far stay in it, and the runtime export after the loop still
                                // follows when bDateOrder is clear.
                                streamWriter.WriteLine(CommonText.TextAborted);
                                break;
                            }
                            logLine = velretorViewer1.Lines[index].strLine;
                            // An embedded CR or LF would split one viewer line into several file
                            // lines, which a later import would read as separate entries. They
                            // become spaces instead.
                            logLine = logLine.Replace('\n', ' ');
                            logLine = logLine.Replace('\r', ' ');
                            streamWriter.WriteLine(logLine);
                        }
                        if (!bDateOrder)
                        {
                            CMessages.ExportWindwosNCRunTimeToFile(streamWriter);
                        }
                        // Closing here flushes the content before the file-modified event is
                        // raised for it.
                        streamWriter.Close();
                        VELRETOREventClass.EventFileModifiedFire(nameFile, fileExisted);
                        // On the panel, where PCVersion is false, a message holding the file name
                        // is also posted through SetMsgFromCSharp.
                        if (!PCVersion)
                        {
                            CMessages.SetMsgFromCSharp(
                                0,
                                9,
                                13,
                                0,
                                0,
                                0,
                                0.0,
                                " -> '" + nameFile + "'"
                            );
                        }
                    }
                    // This runs after the using block, so the text file is already closed.
                    // SaveData receives the same name, and only while the diagram is visible.
                    if (timeLogDiagram != null)
                    {
                        if (timeLogDiagram.Visible)
                        {
                            timeLogDiagram.SaveData(nameFile);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string memoryException = Config.GetMemoryException(ex);
                VELRETORMessageBox.Show(GetParentRect(), memoryException);
            }
        }

        /// <summary>
        /// Reads the first line to check the file, then clears the view, rereads the whole file
        /// through ReadLogFile, and sets the range from the dated lines. A file is accepted when
        /// its first line holds PLC: with MEAS: after it, as in an export header, or begins with a
        /// yyyy.MM.dd date. bAgain marks a reload: for the same file name it turns on the date
        /// check, and on the PC version it keeps the current range.
        /// </summary>
        public void FileImport(string nameFile, bool bAgain)
        {
            // This becomes true once the first line was read. After that, exceptions are swallowed
            // without a message, so only an open or first-read failure is reported.
            bool firstLineRead = false;
            try
            {
                string line = "";
                bool needProgress = false;
                bool validFile = false;
                using (StreamReader streamReader = new StreamReader(nameFile, Config.EncodingDefault, true, 512))
                {
                    // ReadLine returns null for an empty file. The IndexOf below then throws, and
                    // because firstLineRead is already true, nothing is shown.
                    line = streamReader.ReadLine();
                }
                firstLineRead = true;
                // Start and end default to the current range. The header route keeps them unless
                // the PC branch resets the start, the date route replaces the start, and the scan
                // of the last lines replaces the end.
                DateTime TickFromSave = TickFrom;
                DateTime TickToSave = TickTo;
                // On the PC version a fresh import starts at tick 0. A header file therefore keeps
                // that open start, while a file starting with a date overwrites TickFromSave
                // below.
                if (PCVersion && !bAgain)
                {
                    TickFrom = new DateTime(0L);
                    TickFromSave = TickFrom;
                }
                int channelNrMax = -1;
                validFile = false;
                // The second search starts after the first match, so MEAS: must come after PLC:.
                int keyIndex = line.IndexOf("PLC:");
                if (keyIndex != -1)
                {
                    keyIndex = line.IndexOf("MEAS:", keyIndex + 1);
                    if (keyIndex != -1)
                    {
                        validFile = true;
                    }
                    try
                    {
                        // keyIndex > 3 ensures that line[2] and line[3] exist. For example, CH2
                        // followed by a space gives 2 and CH12 gives 12. A non-digit at line[2],
                        // such as CHx, makes Convert throw, and the empty catch leaves
                        // channelNrMax at -1.
                        if (validFile && keyIndex > 3)
                        {
                            string channelText = "";
                            if (line.Substring(0, 2) == "CH")
                            {
                                channelText = line[2].ToString();
                                if (line[3] >= '0' && line[3] <= '9')
                                {
                                    channelText += line[3].ToString();
                                }
                            }
                            if (channelText.Length > 0)
                            {
                                channelNrMax = Convert.ToInt32(channelText);
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                // This is the fallback for a plain log. The line needs dots at positions 4 and 7
                // and at least 10 characters, and its first 10 characters become the start date.
                // An impossible date such as month 13 throws and marks the file invalid.
                if (!validFile)
                {
                    int firstDot = line.IndexOf(".");
                    if (firstDot == 4)
                    {
                        int secondDot = line.IndexOf(".", firstDot + 1);
                        if (secondDot == 7 && line.Length > 9)
                        {
                            try
                            {
                                string[] strArray = line.Substring(0, 10).Split('.');
                                TickFromSave = new DateTime(
                                    Convert.ToInt32(strArray[0]),
                                    Convert.ToInt32(strArray[1]),
                                    Convert.ToInt32(strArray[2])
                                );
                                validFile = true;
                            }
                            catch
                            {
                                validFile = false;
                            }
                        }
                        else
                        {
                            validFile = false;
                        }
                    }
                    else
                    {
                        validFile = false;
                    }
                }
                if (!validFile)
                {
                    VELRETORMessageBox.Show(GetParentRect(), CommonText.TextInvalidFile);
                }
                else
                {
                    if (PCVersion)
                    {
                        // The count is reset to -1 first, so a file without a CH header does not
                        // keep the count of the previous file.
                        timeLogDiagram.SetChannelNrMax(-1);
                        if (channelNrMax > -1)
                        {
                            timeLogDiagram.SetChannelNrMax(channelNrMax);
                        }
                    }
                    // The two bools are joined with a non-short-circuit &, and the result is true
                    // only for a reload of the file already shown. The comparison has to run
                    // before strLogFile is overwritten on the next line.
                    bool checkDate = strLogFile == nameFile & bAgain;
                    strLogFile = nameFile;
                    SetDateViewClear();
                    velretorViewer1.Lines.Clear();
                    NCTProgressBarBox.Show(
                        GetParentRect(),
                        MiriRel_Language.All_logs_read
                    );
                    // The viewer's Graphics measures each line's pixel width during the read and
                    // is disposed right after it.
                    Graphics graphics = velretorViewer1.CreateGraphics();
                    ReadLogFile(nameFile, graphics, checkDate, ref needProgress);
                    graphics.Dispose();
                    NCTProgressBarBox.SetValue(100);
                    if (validFile)
                    {
                        // Any parse failure in this scan is swallowed, leaving TickToSave at the
                        // TickTo value from before the import.
                        try
                        {
                            if (velretorViewer1 != null && velretorViewer1.Lines.Count > 0)
                            {
                                // Checks up to the last six lines for one that starts with a
                                // digit, and takes its first 10 characters as the end date. Index
                                // 0 is never reached, so with 3 lines only indices 2 and 1 are
                                // tried. With bDateOrder the last viewer line is the file's first,
                                // which can make TickToSave earlier than TickFromSave; the swap
                                // below handles that.
                                for (int index = 0; index < 6 && velretorViewer1.Lines.Count - 1 - index >= 1; ++index)
                                {
                                    line = velretorViewer1.Lines[velretorViewer1.Lines.Count - 1 - index].strLine;
                                    if (line.Length > 0 && line[0] >= '0' && line[0] <= '9')
                                    {
                                        string[] strArray = line.Substring(0, 10).Split('.');
                                        TickToSave = new DateTime(
                                            Convert.ToInt32(strArray[0]),
                                            Convert.ToInt32(strArray[1]),
                                            Convert.ToInt32(strArray[2])
                                        );
                                        break;
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }

                        // errorDayNr and strErrDay are reset by ReadLogFile at the start of the
                        // read, and they are reported here when the count is above zero.
                        if (errorDayNr > 0)
                        {
                            VELRETORMessageBox.Show(
                                GetParentRect(),
                                string.Format(
                                    MiriRel_Language.SettingDate,
                                    errorDayNr,
                                    strErrDay
                                )
                            );
                        }
                        // This block is skipped only for a reload on the PC version, which
                        // therefore keeps the range the user had.
                        if (!PCVersion || !bAgain)
                        {
                            // Orders the two dates and moves the end to 23:59:59.999 of its day
                            // unless it is already at 23:59, so the last day is fully included.
                            // For example, a last dated line at 10:15 on some day gives a TickTo
                            // of 23:59:59.999 on that day.
                            if (TickFromSave > TickToSave)
                            {
                                TickFrom = TickToSave;
                                TickTo = TickFromSave;
                                if (TickTo.Hour != 23 || TickTo.Minute != 59)
                                {
                                    TickTo = new DateTime(
                                        TickTo.Year,
                                        TickTo.Month,
                                        TickTo.Day,
                                        23,
                                        59,
                                        59,
                                        999
                                    );
                                }
                            }
                            else
                            {
                                TickFrom = TickFromSave;
                                TickTo = TickToSave;
                                if (TickTo.Hour != 23 || TickTo.Minute != 59)
                                {
                                    TickTo = new DateTime(
                                        TickTo.Year,
                                        TickTo.Month,
                                        TickTo.Day,
                                        23,
                                        59,
                                        59,
                                        999
                                    );
                                }
                            }
                        }
                        // Both labels are refreshed here because every branch above may have
                        // changed TickFrom or TickTo.
                        LDateFrom.Text = TickFrom.ToString(Language.GetDateFormat);
                        LDateTo.Text = TickTo.ToString(Language.GetDateFormat);
                        velretorViewer1.Visible = true;
                        velretorViewer1.SetScrollBar();
                        SetDateViewFinish();
                    }
                }
            }
            catch (Exception ex)
            {
                string Message = ex.Message;
                if (!firstLineRead)
                {
                    VELRETORMessageBox.Show(GetParentRect(), Message);
                }
            }
        }

        /// <summary>
        /// Reads the text file line by line and keeps the lines that pass CheckFiltering, adding
        /// each one at the top or the end by bDateOrder. The per-read fields are reset first, and
        /// ReadDataForDiagram(null, null) runs once after the reader is closed. The return value
        /// tells whether the read ended with the aborted marker.
        /// </summary>
        private bool ReadLogFile(
          string FullName,
          Graphics g,
          bool bCheckDate,
          ref bool bNeedProgress
        )
        {
            bool aborted = false;
            blogNCside = false;
            readVerNr = new Version();
            // The version, the start bits and lastActualDate are cleared, so no state from an
            // earlier read carries into this one.
            bitStartSave.IntNumber = 0;
            lastActualDate = new DateTime(0L);
            StreamReader streamReader = new StreamReader(FullName, Config.EncodingDefault, true, 512);
            // Progress is tracked only for files above 150000 bytes. Each step is one fiftieth of
            // the length, so a 1000000-byte file advances every 20000 bytes.
            bNeedProgress = streamReader.BaseStream.Length > 150000L;
            long progressStep = streamReader.BaseStream.Length / 50L;
            int progressSteps = 0;
            bool abortRequested = false;
            errorDayNr = 0;
            strErrDay = "";
            int index = -1;
            while (!streamReader.EndOfStream)
            {
                // A new ViewerStruct is created per line, so each entry added to Lines is a
                // separate value.
                VS = new ViewerStruct();
                VS.strLine = streamReader.ReadLine();
                // bCheckDate is true only for a reload of the same file, as FileImport decides.
                if (CheckFiltering(VS.strLine, bCheckDate))
                {
                    VS.iLineLength = Convert.ToInt32(
                        g.MeasureString(VS.strLine, velretorViewer1.Font).Width
                    );
                    // SetHmax gets the width together with the index the line will take: 0 for the
                    // top with bDateOrder, otherwise Count, which is the end.
                    index = velretorViewer1.Lines.Count;
                    if (bDateOrder)
                    {
                        index = 0;
                    }
                    velretorViewer1.SetHmax(VS.iLineLength, index);
                    if (bDateOrder)
                    {
                        velretorViewer1.Lines.Insert(0, VS);
                    }
                    else
                    {
                        velretorViewer1.Lines.Add(VS);
                    }
                }
                // This is checked after each line. progressSteps rises by one whenever the stream
                // position passes progressStep times progressSteps.
                if (bNeedProgress && streamReader.BaseStream.Position > progressStep * progressSteps)
                {
                    ++progressSteps;
                    if (abortRequested)
                    {
                        aborted = true;
                        VS = new ViewerStruct();
                        VS.strLine = CommonText.TextAborted;
                        VS.iLineLength = Convert.ToInt32(
                            g.MeasureString(VS.strLine, velretorViewer1.Font).Width
                        );
                        if (bDateOrder)
                        {
                            velretorViewer1.Lines.Insert(0, VS);
                            break;
                        }
                        velretorViewer1.Lines.Add(VS);
                        break;
                    }
                }
            }
            streamReader.Close();
            ReadDataForDiagram(null, null);
            return aborted;
        }

        /// <summary>
        /// Switches to mode 1 and clears strLogFile. Nothing is loaded when TickFrom is later than
        /// TickTo, and only the To label is updated here.
        /// </summary>
        public void GetStateFromTo()
        {
            iLastMode = 1;
            strLogFile = null;
            SetViewBasicControl(false);
            LDateTo.Text = TickTo.ToString(Language.GetDateFormat);
            if (TickFrom <= TickTo)
            {
                LogFromFile(false);
            }
        }

        /// <summary>
        /// Shows the current binary log from the start of the running time to now. If the run
        /// started on an earlier day, the start is its exact time; otherwise it is midnight of
        /// today. After a successful read, one line per used channel with its active modes is
        /// added. An empty result shows the no-logs message.
        /// </summary>
        public void GetStateCurrentBin()
        {
            iLastMode = 3;
            strLogFile = null;
            DateTime startRunningTime = NCTSoftKeyForm.StartRunningTime;
            if (startRunningTime.Date != DateTime.Now.Date)
            {
                TickFrom = startRunningTime;
            }
            else
            {
                TickFrom = new DateTime(
                    startRunningTime.Year,
                    startRunningTime.Month,
                    startRunningTime.Day,
                    0,
                    0,
                    0,
                    0
                );
            }
            TickTo = DateTime.Now;
            LDateFrom.Text = TickFrom.ToString(Language.GetDateFormat);
            LDateTo.Text = TickTo.ToString(Language.GetDateFormat);
            SetDateViewClear();
            velretorViewer1.ClearAllItems(false);
            // In both binary loads this call follows ClearAllItems, before any line is measured.
            velretorViewer1.SetHmax(-1, -1);
            Graphics graphics = velretorViewer1.CreateGraphics();
            string fname = "";
            errorDayNr = 0;
            strErrDay = "";
            // The file name comes from GetCurrentLogFile, which fills fname by reference.
            Direct.Common.Messages.GetCurrentLogFile(ref fname);
            DateTime dateStart = DateTime.Now;
            DateTime dateEnd = DateTime.Now;
            // The mode lines are added only when the file could be opened. dateStart and dateEnd
            // are filled but not used here, because the range stays from the running start to now.
            if (GetBinLogFile(fname, graphics, ref dateStart, ref dateEnd))
            {
                SetActStateBinForDiagram(graphics);
            }
            graphics.Dispose();
            if (velretorViewer1.Lines.Count > 0)
            {
                SetViewBasicControl(true);
                velretorViewer1.SetScrollBar();
                // If the list shrank, the current line would point past its end, so it is moved to
                // the last line.
                if (velretorViewer1.GetLine() > velretorViewer1.Lines.Count - 1)
                {
                    velretorViewer1.SetLine(velretorViewer1.Lines.Count - 1, true, -1L, -1, 0);
                }
            }
            else
            {
                velretorViewer1.SetScrollBar();
                VELRETORMessageBox.Show(GetParentRect(), MiriRel_Language.No_Logs);
            }
            SetDateViewFinish();
        }

        /// <summary>
        /// The resource culture is set first, so every text read after it comes from the new
        /// language. btn4 and btn5 get fixed strings and btn6 a dash in every language. The viewer
        /// and the diagram are redrawn only once their handles exist, so this can run before the
        /// control is shown.
        /// </summary>
        public void SetLanguageModified()
        {
            MiriRel_Language.Culture = Language.Culture;
            LViewer.Text = MiriRel_Language.Lviewer;
            btn0.Text = MiriRel_Language.GroupPLC;
            btn1.Text = MiriRel_Language.GroupMeas;
            btn2.Text = MiriRel_Language.GroupCH + "NC";
            btn3.Text = MiriRel_Language.GroupCH;
            btn4.Text = "#3000";
            btn5.Text = "#3006";
            btn6.Text = "-";
            btn7.Text = MiriRel_Language.GroupBTN;
            btn8.Text = MiriRel_Language.GroupSYS + "NC";
            btn9.Text = MiriRel_Language.GroupSYS;
            btnRefresh.Text = CommonText.MenuRefresh;
            Text = MiriRel_Language.Text_Log;
            if (velretorViewer1 != null)
            {
                if (velretorViewer1.IsHandleCreated)
                {
                    velretorViewer1.RefreshStatusControl();
                }
            }
            if (timeLogDiagram != null)
            {
                if (timeLogDiagram.IsHandleCreated)
                {
                    timeLogDiagram.InvalidateAll();
                }
            }
        }

        /// <summary>
        /// Loads a binary log file and sets the range from its first and last entry times, ordered
        /// so that TickFrom is the earlier one. If nothing was read, both keep their initial
        /// DateTime.Now values. The result of GetBinLogFile is not checked, and no channel mode
        /// lines are added.
        /// </summary>
        public void FileImportBinLog(string fname)
        {
            strLogFile = fname;
            SetDateViewClear();
            velretorViewer1.ClearAllItems(false);
            velretorViewer1.SetHmax(-1, -1);
            Graphics graphics = velretorViewer1.CreateGraphics();
            DateTime dateStart = DateTime.Now;
            DateTime dateEnd = DateTime.Now;
            GetBinLogFile(fname, graphics, ref dateStart, ref dateEnd);
            if (dateStart < dateEnd)
            {
                TickFrom = dateStart;
                TickTo = dateEnd;
            }
            else
            {
                TickFrom = dateEnd;
                TickTo = dateStart;
            }
            LDateFrom.Text = TickFrom.ToString(Language.GetDateFormat);
            LDateTo.Text = TickTo.ToString(Language.GetDateFormat);
            if (velretorViewer1.Lines.Count > 0)
            {
                SetViewBasicControl(true);
                velretorViewer1.SetScrollBar();
                if (velretorViewer1.GetLine() > velretorViewer1.Lines.Count - 1)
                {
                    velretorViewer1.SetLine(velretorViewer1.Lines.Count - 1, true, -1L, -1, 0);
                }
            }
            else
            {
                velretorViewer1.SetScrollBar();
                VELRETORMessageBox.Show(GetParentRect(), MiriRel_Language.No_Logs);
            }
            SetDateViewFinish();
        }

        /// <summary>
        /// Reads records until the end of the stream and turns each into viewer lines. It returns
        /// false only when opening the file fails. A record that breaks off midway is swallowed by
        /// the inner catch, which keeps the lines added so far and still returns true.
        /// FileShare.ReadWrite lets the file be read while it is open for writing elsewhere.
        /// </summary>
        private bool GetBinLogFile(
          string fname,
          Graphics g,
          ref DateTime dateStart,
          ref DateTime dateEnd
        )
        {
            bool fileRead = false;
            try
            {
                bool bFirst = true;
                using (
                    BinaryReader binaryReader = new BinaryReader(
                        new FileStream(
                            fname,
                            System.IO.FileMode.Open,
                            System.IO.FileAccess.Read,
                            System.IO.FileShare.ReadWrite
                        ),
                        System.Text.Encoding.Unicode
                    )
                )
                {
                    try
                    {
                        Direct.Common.Messages.tMessage Msg = new Direct.Common.Messages.tMessage();
                        while (binaryReader.BaseStream.Position < binaryReader.BaseStream.Length)
                        {
                            // Each record starts with the year as UInt16, then month, day, hour,
                            // minute and second as bytes, then milliseconds as UInt16, then the
                            // type byte.
                            Msg.Year = binaryReader.ReadUInt16();
                            Msg.Month = binaryReader.ReadByte();
                            Msg.Day = binaryReader.ReadByte();
                            Msg.Hour = binaryReader.ReadByte();
                            Msg.Min = binaryReader.ReadByte();
                            Msg.Sec = binaryReader.ReadByte();
                            Msg.Ms = binaryReader.ReadUInt16();
                            DateTimeKind kind = DateTimeKind.Unspecified;
                            // In NCT300Mode the stored time is taken as UTC and converted to local
                            // time; otherwise it is used as read. An impossible stored date makes
                            // the constructor throw, which ends the read.
                            if (Direct.Config.NCT300Mode)
                            {
                                kind = DateTimeKind.Utc;
                            }

                            DateTime d = new DateTime(
                                Msg.Year,
                                Msg.Month,
                                Msg.Day,
                                Msg.Hour,
                                Msg.Min,
                                Msg.Sec,
                                Msg.Ms,
                                kind
                            );
                            if (Direct.Config.NCT300Mode)
                            {
                                d = d.ToLocalTime();
                            }
                            // dateEnd follows every record while dateStart is set only by the
                            // first, so they become the first and last timestamps in file order.
                            dateEnd = d;
                            if (bFirst)
                            {
                                dateStart = d;
                            }
                            bFirst = false;
                            Msg.T = (Direct.Common.Messages.tMsgT)binaryReader.ReadByte();
                            // StartLog and EndLog records carry only a 4-byte value, which is
                            // skipped. Every other record carries a priority byte, a packed code,
                            // an Int32, a double and two optional strings, each string preceded by
                            // a flag byte that is nonzero when it is present. The second string is
                            // read and discarded.
                            if (Direct.Common.Messages.tMsgT.StartLog == Msg.T)
                            {
                                binaryReader.ReadInt32();
                            }
                            else if (Direct.Common.Messages.tMsgT.EndLog == Msg.T)
                            {
                                binaryReader.ReadUInt32();
                            }
                            else
                            {
                                Msg.Prior = binaryReader.ReadByte();
                                // The packed code splits by decimal position. For example,
                                // 12345607 gives Ch 12, Gr 3, Nr 456 and Ind 7.
                                int val = binaryReader.ReadInt32();
                                Msg.Ch = val / 1000000;
                                Msg.Gr = val / 100000 % 10;
                                Msg.Nr = val / 100 % 1000;
                                Msg.Ind = val % 100;
                                Msg.P = binaryReader.ReadInt32();
                                Msg.Pd = binaryReader.ReadDouble();
                                if (0 != binaryReader.ReadByte())
                                {
                                    Msg.Ps = binaryReader.ReadString();
                                }
                                else
                                {
                                    Msg.Ps = "";
                                }
                                if (0 != binaryReader.ReadByte())
                                {
                                    binaryReader.ReadString();
                                }
                            }
                            VS = new ViewerStruct();
                            bool showLine = false;
                            // Every record feeds the diagram, whether or not its group passes the
                            // filter below.
                            ReadBinDataForDiagram(Msg, d);
                            if (Direct.Common.Messages.tMsgT.StartLog == Msg.T)
                            {
                                VS = new ViewerStruct();
                                VS.strLine =
                                    d.ToString("yyyy.MM.dd HH:mm:ss.ffff")
                                    + " -----------------LOG START----------------";
                                showLine = true;
                            }
                            else if (Direct.Common.Messages.tMsgT.EndLog == Msg.T)
                            {
                                VS = new ViewerStruct();
                                VS.strLine =
                                    d.ToString("yyyy.MM.dd HH:mm:ss.ffff")
                                    + " ------------------LOG END-----------------";
                                showLine = true;
                            }
                            else if (bitsBut[Msg.Gr])
                            {
                                VS = new ViewerStruct();
                                int priority = 0;
                                string text = CMessages.MessageToString(Msg, ref priority);
                                // A stored priority of 0 is replaced by the one that
                                // MessageToString returns.
                                if (Msg.Prior == 0)
                                {
                                    Msg.Prior = (byte)priority;
                                }
                                string typeLetter =
                                    Direct.Common.Messages.tMsgT.Alarm == Msg.T
                                        ? "A"
                                        : Msg.T != Direct.Common.Messages.tMsgT.Warning
                                            ? ""
                                            : "W";
                                // The line holds the time to a ten-thousandth of a second, the
                                // priority, the code rebuilt and zero-padded to 8 digits, the type
                                // letter and the text. For example, Ch 1, Gr 3, Nr 456 and Ind 7
                                // give 01345607.
                                VS.strLine =
                                    d.ToString("yyyy.MM.dd HH:mm:ss.ffff")
                                    + " "
                                    + Msg.Prior.ToString()
                                    + " "
                                    + (Msg.Ch * 1000000
                                        + Msg.Gr * 100000
                                        + Msg.Nr * 100
                                        + Msg.Ind
                                    ).ToString()
                                    .PadLeft(8, '0')
                                    + " "
                                    + typeLetter
                                    + ": "
                                    + text;
                                showLine = true;
                            }
                            if (showLine)
                            {
                                int index = -1;
                                // Multi-line text becomes several viewer lines. Every part before
                                // the last is added in the loop, and the last part is added by the
                                // common code below. A trailing empty part is dropped: a\nb\n
                                // gives a in the loop and b afterwards. Text like a\n is not split
                                // and keeps its newline. With bDateOrder each part goes to the
                                // top, so the parts appear in reverse order.
                                string[] lineParts = VS.strLine.Split('\n');
                                if (lineParts.Length > 1 && lineParts[1].Length > 0)
                                {
                                    int trailingEmpty = 0;
                                    if (lineParts[lineParts.Length - 1].Length == 0)
                                    {
                                        trailingEmpty = 1;
                                    }
                                    int partIndex;
                                    for (partIndex = 0;
                                         partIndex < lineParts.Length - 1 - trailingEmpty;
                                         ++partIndex)
                                    {
                                        VS.strLine = lineParts[partIndex];
                                        VS.iLineLength = Convert.ToInt32(
                                            g.MeasureString(
                                                    VS.strLine,
                                                    velretorViewer1.Font
                                                )
                                                .Width
                                        );
                                        index = velretorViewer1.Lines.Count;
                                        if (bDateOrder)
                                        {
                                            index = 0;
                                        }
                                        velretorViewer1.SetHmax(VS.iLineLength, index);
                                        if (bDateOrder)
                                        {
                                            velretorViewer1.Lines.Insert(0, VS);
                                        }
                                        else
                                        {
                                            velretorViewer1.Lines.Add(VS);
                                        }
                                    }
                                    VS.strLine = lineParts[partIndex];
                                }
                                // This single add path serves StartLog and EndLog lines, one-line
                                // messages and the final part of a split message.
                                index = velretorViewer1.Lines.Count;
                                if (bDateOrder)
                                {
                                    index = 0;
                                }
                                VS.iLineLength = Convert.ToInt32(
                                    g.MeasureString(VS.strLine, velretorViewer1.Font).Width
                                );
                                velretorViewer1.SetHmax(VS.iLineLength, index);
                                if (bDateOrder)
                                {
                                    velretorViewer1.Lines.Insert(0, VS);
                                }
                                else
                                {
                                    velretorViewer1.Lines.Add(VS);
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                fileRead = true;
            }
            catch
            {
            }
            return fileRead;
        }

        /// <summary>
        /// Adds one line per used channel, stamped with the current time, priority 9 and type W,
        /// listing the active mode flags of its channel state. The code is the 1-based channel
        /// number padded to two digits followed by 990101; for example, channel index 0 in JOG and
        /// AUTM gives 01990101 with the text JOG AUTM. It then passes a message with Ch 99, Gr 9,
        /// Nr 999 and Ind 99, stamped with the current time, to ReadBinDataForDiagram.
        /// </summary>
        private void SetActStateBinForDiagram(Graphics g)
        {
            int insertIndex = -1;
            // Config.NumberOfChannels bounds the loop, so ArrayChannelsUsed and ChMemState need at
            // least that many entries.
            for (int index = 0; index < Config.NumberOfChannels; ++index)
            {
                if (Parameters.Params.ArrayChannelsUsed[index])
                {
                    VS = new ViewerStruct();
                    int priority = 9;
                    string modes = "";
                    string typeLetter = "W";

                    if (Channel.State.ChMemState[index].Jog == 1U)
                    {
                        modes += "JOG ";
                    }

                    if (Channel.State.ChMemState[index].Incr == 1U)
                    {
                        modes += "INCR ";
                    }

                    if (Channel.State.ChMemState[index].Hndl == 1U)
                    {
                        modes += "HNDL ";
                    }

                    if (Channel.State.ChMemState[index].Ref == 1U)
                    {
                        modes += "REF ";
                    }

                    if (Channel.State.ChMemState[index].Edit == 1)
                    {
                        modes += "EDIT ";
                    }

                    if (Channel.State.ChMemState[index].Aut == 1U)
                    {
                        modes += "AUTM ";
                    }

                    if (Channel.State.ChMemState[index].Mdi == 1U)
                    {
                        modes += "MDI ";
                    }

                    // Single block also shows the channel's ActiveSingleBlock value in
                    // parentheses.
                    if (Channel.State.ChMemState[index].Sbex == 1)
                    {
                        modes = modes + "SBLOCK(" + Channel.Programs.ActiveSingleBlock[index] + ") ";
                    }

                    if (Channel.State.ChMemState[index].TEST == 1)
                    {
                        modes += "TEST ";
                    }

                    if (Channel.State.ChMemState[index].MLOCK == 1)
                    {
                        modes += "M.LOCK ";
                    }

                    if (Channel.State.ChMemState[index].FLOCK == 1)
                    {
                        modes += "F.LOCK ";
                    }

                    if (Channel.State.ChMemState[index].DRYRUN == 1)
                    {
                        modes += "DRY RUN ";
                    }

                    if (Channel.State.ChMemState[index].INTD == 1)
                    {
                        modes += "INTD ";
                    }

                    VS.strLine =
                        DateTime.Now.ToString("yyyy.MM.dd HH:mm:ss.ffff")
                        + " "
                        + priority
                        + " "
                        + (index + 1).ToString().PadLeft(2, '0')
                        + "990101 "
                        + typeLetter
                        + ": "
                        + modes;
                    VS.iLineLength = Convert.ToInt32(
                        g.MeasureString(VS.strLine, velretorViewer1.Font).Width
                    );
                    insertIndex = velretorViewer1.Lines.Count;
                    if (bDateOrder)
                    {
                        insertIndex = 0;
                    }
                    velretorViewer1.SetHmax(VS.iLineLength, insertIndex);
                    if (bDateOrder)
                    {
                        velretorViewer1.Lines.Insert(0, VS);
                    }
                    else
                    {
                        velretorViewer1.Lines.Add(VS);
                    }
                }
            }
            Direct.Common.Messages.tMessage Msg = new Direct.Common.Messages.tMessage();
            Msg.Ch = 99;
            Msg.Gr = 9;
            Msg.Nr = 999;
            Msg.Ind = 99;
            ReadBinDataForDiagram(Msg, DateTime.Now);
        }

        private void SetDateViewFinish()
        {
            timeLogDiagram.ScrollBarOptions(true);
        }

        /// <summary>
        /// Clears the diagram's tools, items and power data. Every lastState entry is set to None
        /// and all time fields to default(DateTime), so the next diagram build starts without
        /// states carried over from the previous load.
        /// </summary>
        private void SetDateViewClear()
        {
            timeLogDiagram.ToolClear();
            timeLogDiagram.Items.Clear();
            for (int index = 0; index < lastState.Length; ++index)
            {
                lastState[index] = TimeLogDiagram.TimeLogState.None;
            }
            timeValLast = new DateTime();
            timeActstart = timeValLast;
            timeActfirst = timeValLast;
            for (int index = 0; index < timeAct.Length; ++index)
            {
                timeAct[index] = timeValLast;
            }
            timeLogDiagram.PowerClear();
        }

        /// <summary>
        /// Adds one live line when it passes CheckFiltering without the date check, placed at the
        /// top or the end by bDateOrder, then updates the scrollbar. A line that is filtered out
        /// changes nothing.
        /// </summary>
        public void SetNewCurrentLine(string NewLine)
        {
            if (CheckFiltering(NewLine, false))
            {
                Graphics graphics = velretorViewer1.CreateGraphics();
                VS = new ViewerStruct();
                VS.strLine = NewLine;
                VS.iLineLength = Convert.ToInt32(
                    graphics.MeasureString(VS.strLine, velretorViewer1.Font).Width
                );
                int insertIndex = velretorViewer1.Lines.Count;
                if (bDateOrder)
                {
                    insertIndex = 0;
                }
                velretorViewer1.SetHmax(VS.iLineLength, insertIndex);
                if (bDateOrder)
                {
                    velretorViewer1.Lines.Insert(0, VS);
                }
                else
                {
                    velretorViewer1.Lines.Add(VS);
                }
                velretorViewer1.SetScrollBar();
                graphics.Dispose();
            }
        }

        /// <summary>
        /// bAllRead keeps a call made while LogFromFile(true) is running from starting a second
        /// read; such a call returns at once. The range runs from tick 0 to now, and Refresh
        /// repaints the labels before the long read begins.
        /// </summary>
        public void GetStateAll()
        {
            if (bAllRead)
            {
                return;
            }
            iLastMode = 2;
            strLogFile = null;
            bAllRead = true;
            TickFrom = new DateTime(0L);
            TickTo = DateTime.Now;
            LDateFrom.Text = TickFrom.ToString(Language.GetDateFormat);
            LDateTo.Text = TickTo.ToString(Language.GetDateFormat);
            Refresh();
            LogFromFile(true);
            bAllRead = false;
        }
    }
}
