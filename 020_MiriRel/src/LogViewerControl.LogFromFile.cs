/*
 * Loads log history into velretorViewer1: binary logs are read first, then text logs, each set
 * from its own folder and keyed by a number parsed from the file name. Both readers add one
 * measured ViewerStruct per shown entry to velretorViewer1.Lines. When bDateOrder is set, entries
 * are inserted at index 0, so later-read entries come first. Entries also go to the diagram
 * readers. The two passes share the found, quit and error flags through ref parameters, and fields
 * such as TickFrom, SetrefreshLine, VS and errorDayNr. Unless all is set, files and entries
 * outside TickFrom..TickTo are skipped, and the progress box can abort either pass.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using AlnoTo.Common;
using TelmeDor;

namespace MiriRel
{
  public partial class LogViewerControl : UserControl
  {
    #region Methods

    /// <summary>
    /// Rebuilds the whole view: the viewer and date view are cleared first, so each call replaces
    /// the earlier content. With all set, every file is read and TickFrom moves to the first
    /// enumerated file's time. Otherwise only files starting inside TickFrom..end of TickTo's day
    /// are read, and the loop stops at the first file starting after that.
    /// </summary>
    private void LogFromFile(bool all)
    {
      // curRange is the index handed to SetHmax with a line's width: the current line count when
      // appending, 0 when inserting at the top.
      int curRange = 0;

      DirectoryInfo logDir = new DirectoryInfo(Config.PathLogs);
      //Hole alle Dateien in den LogFilesByTime-Dictionary
      if (logDir.Exists)
      {
        FileInfo[] fileInfoArray = logDir.GetFiles("*.log");
        // Cleared only when the folder exists; if it is missing, the entries from an earlier call
        // stay in the dictionary and are read again.
        LogFilesByTime.Clear();
        for (Int32 i = 0; i < fileInfoArray.Length; i++)
        {
          try
          {
            // The name minus its four-character ".log" extension must be a plain integer, read
            // below as DateTime ticks; names that don't parse, and any other failure while adding,
            // are skipped by the empty catch.
            long k = Convert.ToInt64(fileInfoArray[i].Name.Substring(0, fileInfoArray[i].Name.Length - 4));
            LogFilesByTime.Add(k, fileInfoArray[i].FullName);//the filename (incl. path) is in the values
          }
          catch (Exception ex)
          {
            ex.GetType();
          }
        }
      }

      SetDateViewClear();

      // The viewer is emptied before LogFromBinFile runs, so binary entries land in an empty
      // viewer and text entries follow them.
      velretorViewer1.ClearAllItems(false);
      velretorViewer1.SetHmax(-1, -1);
      // found, quit and errorfile go by ref into LogFromBinFile, so a binary file read or failed
      // there counts toward the messages at the end of this method.
      bool found = false;
      bool quit = false;
      bool errorfile = false;
      blogNCside = false;
      readVerNr = new Version();
      bitStartSave.IntNumber = 0;
      errorDayNr = 0;
      strErrDay = "";
      string strFile = "";
      string ftpFile = "";
      long fileLength = 0;
      long fileCount = 0;

      // The enumerator is kept in a field and advanced once per loop pass with MoveNext.
      EnumLogFilesByTime = LogFilesByTime.GetEnumerator();

      bool needProgress = false;
      // One Graphics from the viewer measures every line's pixel width for the horizontal scroll
      // range; it is disposed only after both passes.
      Graphics _Graphics = velretorViewer1.CreateGraphics();

      // Progress is updated about every tenth of the files. Convert.ToInt32 rounds half to even,
      // so 25 files give 2.5 → 2 and 35 files give 3.5 → 4. Five or fewer files give 0, which is
      // raised to 1.
      int ArrAdd = Convert.ToInt32(LogFilesByTime.Count / 10.0);
      if (ArrAdd < 1) ArrAdd = 1;

      // Default ist TickTo (vom Control) ist 'DateTime.MaxValue.Ticks'
      // Bei PC-Version richtigen Wert setzen. NC = 23:59:59
      DateTime tickTo = TickTo;
      // A TickTo not at 23:59 is widened to 23:59:59.999 of its day, so a TickTo of 14:30 still
      // admits files starting later that day; DateTime.MaxValue already ends at 23:59 and is kept.
      if (tickTo.Hour != 23 || tickTo.Minute != 59)
        tickTo = new DateTime(tickTo.Year, tickTo.Month, tickTo.Day, 23, 59, 59, 999);

      // Binary logs are read before the text logs, into the same viewer and with the same
      // Graphics.
      LogFromBinFile(all, _Graphics, ref needProgress, ref found, ref quit, ref errorfile);

      if (LogFilesByTime.Count > 0)
        NCTProgressBarBox.Show(GetParentForm, MiriRel_Language.All_logs_read);
      for (Int32 i = 0; i < LogFilesByTime.Count; i++)
      {
        // Lets the form process messages between files, so the progress box can report an abort
        // through SetValue.
        Application.DoEvents();
        needProgress = false;
        if (EnumLogFilesByTime.MoveNext())
        {
          // Text log keys are taken as DateTime ticks, while the binary pass reads its keys as
          // Windows file times.
          DateTime logTickFrom = new DateTime(EnumLogFilesByTime.Current.Key);
          {
            if (i == 0 && all == true)
            {
              TickFrom = logTickFrom;
              LDateFrom.Text = TickFrom.ToString(Language.GetDateFormat);
            }
            // Ende wenn
            if (all == false && logTickFrom > tickTo)
            {
              NCTProgressBarBox.SetValue(100);
              break;
            }
          }
          strFile = EnumLogFilesByTime.Current.Value;


          // fileCount and fileLength feed the corrupted-file line if reading throws.
          fileCount = 0;
          StreamReader fr = null;
          try
          {
            ftpFile = strFile;
            // Only the part after the last backslash is kept, so the error line shows the file
            // name alone.
            int pos = ftpFile.LastIndexOf("\\");
            if (pos > 0)
              ftpFile = ftpFile.Remove(0, pos + 1);

            // nur lesen wenn man will
            if (all == true || TickFrom <= logTickFrom && logTickFrom <= tickTo)
            {
              // _eventSetcLine is raised only while SetrefreshLine is false and the range ends
              // today or all is set; SetrefreshLine then stays true.
              if (SetrefreshLine == false)
              {
                if (TickTo.Date == DateTime.Now.Date || all)
                {
                  if (_eventSetcLine != null) _eventSetcLine(this, new EventArgs()); // auf refresh Line setzen
                  SetrefreshLine = true;
                }
              }

              found = true;
              // Reads with the configured encoding, detects a byte-order mark, and uses a 512-byte
              // buffer.
              fr = new StreamReader(strFile, Config.EncodingDefault, true, 512);
              // Files over 150000 bytes also report progress per line in 50 steps. For a
              // 200000-byte file a step is 4000 bytes, and at position 100000 the bar shows 10 +
              // 80 * 100000 / 200000 = 50.
              needProgress = fr.BaseStream.Length > 150000;
              fileLength = fr.BaseStream.Length;
              long oneProgressStep = fr.BaseStream.Length / 50;
              int stepProgress = 0;
              while (fr.EndOfStream == false)
              {
                // StreamReader reads ahead, so this underlying position can lie past the start of
                // the current line; it is only an approximate offset for the error line.
                fileCount = fr.BaseStream.Position;
                VS = new ViewerStruct();
                VS.strLine = fr.ReadLine();
                // CheckFiltering decides per line, checking the date range and group bits and
                // feeding the diagram.
                if (CheckFiltering(VS.strLine, false))
                {
                  VS.iLineLength = Convert.ToInt32(_Graphics.MeasureString(VS.strLine, velretorViewer1.Font).Width);
                  curRange = velretorViewer1.Lines.Count;
                  if (bDateOrder) curRange = 0;
                  velretorViewer1.SetHmax(VS.iLineLength, curRange);
                  if (bDateOrder)
                    velretorViewer1.Lines.Insert(0, VS);
                  else
                    velretorViewer1.Lines.Add(VS);

                  if (needProgress && fr.BaseStream.Position > oneProgressStep * stepProgress)
                  {
                    stepProgress++;
                    // A true result from SetValue is handled as an abort: an aborted line is
                    // added, the line loop ends, and quit then leaves the file loop.
                    if (NCTProgressBarBox.SetValue(10 + (Int32)(80 * fr.BaseStream.Position / fr.BaseStream.Length)))
                    {
                      quit = true;
                      VS = new ViewerStruct();
                      VS.strLine = CommonText.TextAborted;
                      VS.iLineLength = Convert.ToInt32(_Graphics.MeasureString(VS.strLine, velretorViewer1.Font).Width);
                      if (bDateOrder)
                        velretorViewer1.Lines.Insert(0, VS);
                      else
                        velretorViewer1.Lines.Add(VS);
                      break;
                    }
                  }
                }
              }
              fr.Close();
              if (quit == true)
                break;
            }
          }
          catch
          {
            // Any exception while reading, including one from CheckFiltering, sets errorfile and
            // adds a line with the file name and approximate offset; the loop then goes on with
            // the next file.
            errorfile = true;
            if (fr != null)
              fr.Close();
            try
            {
              VS = new ViewerStruct();
              VS.strLine = "---- " + MiriRel_Language.LogCorrupted + ": " + ftpFile + " (" + fileCount + "/" + fileLength + ")";
              VS.iLineLength = Convert.ToInt32(_Graphics.MeasureString(VS.strLine, velretorViewer1.Font).Width);
              if (bDateOrder)
                velretorViewer1.Lines.Insert(0, VS);
              else
                velretorViewer1.Lines.Add(VS);
            }
            catch { ;}
          }
          // Overall progress runs after the first two files, the last one, every ArrAdd-th one and
          // any large file. With 30 files and ArrAdd 3, that is after files 1, 2, 3, 6, 9 … 30. It
          // replaces the 10–90 per-line scale with 100 * (i + 1) / count.
          if ((i + 1 == LogFilesByTime.Count) || needProgress || i < 2 || (i + 1) % ArrAdd == 0)
          {
            if (NCTProgressBarBox.SetValue(100 * (i + 1) / LogFilesByTime.Count))
            {
              quit = true;
              VS = new ViewerStruct();
              VS.strLine = CommonText.TextAborted;
              VS.iLineLength = Convert.ToInt32(_Graphics.MeasureString(VS.strLine, velretorViewer1.Font).Width);
              if (bDateOrder)
                velretorViewer1.Lines.Insert(0, VS);
              else
                velretorViewer1.Lines.Add(VS);
              break;
            }
          }
        }
      }
      if (_Graphics != null)
        _Graphics.Dispose();
      SetDateViewFinish();
      // Result messages come after the view is finished; the date-setting notice is skipped when a
      // file error is reported.
      if (quit == true)
        VELRETORMessageBox.Show(GetParentRect(), CommonText.TextAborted);
      if (errorfile == true)
        VELRETORMessageBox.Show(GetParentRect(), MiriRel_Language.ErrorinFiles);
      if (errorfile == false && errorDayNr > 0)
        VELRETORMessageBox.Show(GetParentRect(), String.Format(MiriRel_Language.SettingDate, errorDayNr, strErrDay));

      // found is set once any text or binary file was selected for reading, even if every entry in
      // it was filtered out.
      if (found == false)
      {
        if (velretorViewer1.Visible) velretorViewer1.SetScrollBar();
        VELRETORMessageBox.Show(GetParentRect(), MiriRel_Language.No_Logs);
      }
      else
      {
        SetViewBasicControl(true);

        velretorViewer1.SetScrollBar();
      }
      SetFocus();
    }

    /// <summary>
    /// Binary pass: fills LogBinFilesByTime from *.blog names, reads the selected files record by
    /// record into the viewer and diagram, and reports through the ref flags. It always returns -1.
    /// </summary>
    private int LogFromBinFile(bool all, Graphics igraphic, ref bool ioNeedProgress, ref bool ioFound, ref bool ioQuit, ref bool ioErrorfiles)
    {
      int curRange = -1;

      DirectoryInfo logDir = new DirectoryInfo(Config.PathBinLogs);
      //Hole alle Dateien in den LogFilesByTime-Dictionary
      if (logDir.Exists)
      {
        FileInfo[] fileInfoArray = logDir.GetFiles("*.blog");
        LogBinFilesByTime.Clear();
        for (Int32 i = 0; i < fileInfoArray.Length; i++)
        {
          try
          {
            // The name minus its five-character ".blog" extension must parse as a long; failures
            // are skipped silently.
            long k = Convert.ToInt64(fileInfoArray[i].Name.Substring(0, fileInfoArray[i].Name.Length - 5));
            LogBinFilesByTime.Add(k, fileInfoArray[i].FullName);//the filename (incl. path) is in the values
          }
          catch (Exception ex)
          {
            ex.GetType();
          }
        }
      }
      if (LogBinFilesByTime.Count > 0)
        NCTProgressBarBox.Show(GetParentForm, MiriRel_Language.All_logs_read);

      EnumLogBinFilesByTime = LogBinFilesByTime.GetEnumerator();

      Int32 ArrAdd = Convert.ToInt32(LogBinFilesByTime.Count / 10.0);
      if (ArrAdd < 1) ArrAdd = 1;

      // Default ist TickTo (vom Control) ist 'DateTime.MaxValue.Ticks'
      // Bei PC-Version richtigen Wert setzen. NC = 23:59:59
      DateTime tickTo = TickTo;
      if (tickTo.Hour != 23 || tickTo.Minute != 59)
        tickTo = new DateTime(tickTo.Year, tickTo.Month, tickTo.Day, 23, 59, 59, 999);

      string strFile = "";
      string ftpFile = "";
      // Computed from TickFrom before the loop may move it; true when today lies in the requested
      // range, and then SetActStateBinForDiagram runs after all files.
      bool isActLogfile = DateTime.Now.Date >= TickFrom.Date && DateTime.Now.Date <= tickTo.Date;
      for (Int32 i = 0; i < LogBinFilesByTime.Count; i++)
      {
        Application.DoEvents();
        ioNeedProgress = false;
        if (EnumLogBinFilesByTime.MoveNext())
        {
          // FromFileTimeUtc gives a UTC-kind DateTime; the comparisons with TickFrom and tickTo
          // below compare raw ticks and ignore the kind.
          DateTime logTickFrom = DateTime.FromFileTimeUtc(EnumLogBinFilesByTime.Current.Key);
          {
            if (i == 0 && all == true)
            {
              TickFrom = logTickFrom;
              LDateFrom.Text = TickFrom.ToString(Language.GetDateFormat);
            }
            // Ende wenn
            if (all == false && logTickFrom > tickTo)
            {
              NCTProgressBarBox.SetValue(100);
              break;
            }
          }
          strFile = EnumLogBinFilesByTime.Current.Value;

          ftpFile = strFile;
          try
          {
            int pos = ftpFile.LastIndexOf("\\");
            if (pos > 0)
              ftpFile = ftpFile.Remove(0, pos + 1);

            long oneProgressStep = 1;
            int stepProgress = 0;

            // startSeek stays -1 when all is set. Otherwise GetLogBinStartEndDate sets it to 0
            // when the file holds a timestamp at or after TickFrom, so a file that started before
            // TickFrom is still read.
            Int32 startSeek = -1;
            if (all == false)
            {
              long fileTicks = 0;
              GetLogBinStartEndDate(strFile, TickFrom.Ticks, ref fileTicks, ref startSeek);
            }
            // nur lesen wenn man will
            if (all == true || (TickFrom <= logTickFrom && logTickFrom <= tickTo) || startSeek >= 0)
            {
              // Because && binds tighter than ||, a non-negative startSeek raises _eventSetcLine
              // for each such file, even when SetrefreshLine is already true.
              if (SetrefreshLine == false && (TickTo.Date == DateTime.Now.Date || all) || startSeek >= 0)
              {
                if (_eventSetcLine != null) _eventSetcLine(this, new EventArgs()); // auf refresh Line setzen
                SetrefreshLine = true;
              }

              ioFound = true;
              ioNeedProgress = false;
              // FileShare.ReadWrite allows opening a file that another handle still has open for
              // writing; strings are decoded with Encoding.Unicode.
              using (BinaryReader _bin = new BinaryReader((Stream)new FileStream(strFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite), Encoding.Unicode))
              {
                ioNeedProgress = (_bin.BaseStream.Length > 150000);
                oneProgressStep = _bin.BaseStream.Length / 50;
                stepProgress = 0;
                // fileCount holds the offset where the current record starts, used in both error
                // lines.
                long fileCount = 0;
                long lengthAll = _bin.BaseStream.Length;
                try
                {
                  if (startSeek > 0)
                    _bin.BaseStream.Seek(startSeek, SeekOrigin.Begin);
                  // One tMessage is reused for every record, so fields a record doesn't carry keep
                  // the previous record's values.
                  AlnoTo.Direct.Common.Messages.tMessage m = new AlnoTo.Direct.Common.Messages.tMessage();
                  while (_bin.BaseStream.Position < lengthAll)
                  {
                    fileCount = _bin.BaseStream.Position;

                    // Each record starts with a 9-byte timestamp: UInt16 year, one byte each for
                    // month, day, hour, minute and second, then UInt16 milliseconds.
                    m.Year = _bin.ReadUInt16();
                    m.Month = _bin.ReadByte();
                    m.Day = _bin.ReadByte();
                    m.Hour = _bin.ReadByte();
                    m.Min = _bin.ReadByte();
                    m.Sec = _bin.ReadByte();
                    m.Ms = _bin.ReadUInt16();
                    DateTimeKind dateKind = DateTimeKind.Unspecified;
                    // In NCT300Mode the stored time is UTC and is converted to local time below;
                    // otherwise it is used as stored.
                    if (AlnoTo.Direct.Config.NCT300Mode)
                      dateKind = DateTimeKind.Utc;
                    // An out-of-range header adds an invalid-log line with the file name and
                    // record offset. Every value rejected here also makes the DateTime constructor
                    // below throw, which sends the file to the corrupted-file catch.
                    if (m.Year == 0 || m.Month < 1 || m.Month > 12 || m.Day < 1 || m.Day > 31 ||
                      m.Hour > 24 || m.Min < 0 || m.Min > 60 || m.Sec < 0 || m.Sec > 60)
                    {
                      string fileName = "";
                      try { fileName = new FileInfo(strFile).Name + " "; }                      
                      catch { ;}
                      VS.strLine = MiriRel_Language.InvalidLog + ": " + fileName + fileCount + "/" + _bin.BaseStream.Length;
                      VS.iLineLength = Convert.ToInt32(igraphic.MeasureString(VS.strLine, velretorViewer1.Font).Width);
                      curRange = velretorViewer1.Lines.Count;
                      if (bDateOrder) curRange = 0;
                      velretorViewer1.SetHmax(VS.iLineLength, curRange);

                      if (bDateOrder)
                        velretorViewer1.Lines.Insert(0, VS);
                      else
                        velretorViewer1.Lines.Add(VS);
                    }

                    DateTime dt = new DateTime(m.Year, m.Month, m.Day, m.Hour, m.Min, m.Sec, m.Ms, dateKind);
                    if (AlnoTo.Direct.Config.NCT300Mode)
                      dt = dt.ToLocalTime();
                    // Compared with TickTo itself, not the widened tickTo. The first record past
                    // it ends the file: a record with fixed identifiers 99/9/999/99, stamped at
                    // TickTo, goes to ReadBinDataForDiagram, then the next file follows.
                    if (dt.Ticks > TickTo.Ticks)
                    {
                      m.Ch = 99; m.Gr = 9; m.Ind = 99; m.Nr = 999;
                      ReadBinDataForDiagram(m, TickTo);
                      break;
                    }
                    // StartLog and EndLog carry 4 more bytes, which are skipped. Other types carry
                    // a priority byte, a packed Int32 id, Int32 P, double Pd, and two flag bytes,
                    // each followed by a length-prefixed string when nonzero. The second string is
                    // read only to move past it.
                    m.T = (AlnoTo.Direct.Common.Messages.tMsgT)_bin.ReadByte();
                    if (m.T == AlnoTo.Direct.Common.Messages.tMsgT.StartLog)
                    {
                      _bin.ReadInt32(); // 4x b_t 
                    }
                    else if (m.T == AlnoTo.Direct.Common.Messages.tMsgT.EndLog)
                    {
                      _bin.ReadUInt32(); // 4x b_tim 
                    }
                    else
                    {
                      m.Prior = _bin.ReadByte();
                      Int32 three = _bin.ReadInt32();
                      // The packed id holds its parts in decimal digits: 12345678 splits into Ch
                      // 12, Gr 3, Nr 456, Ind 78.
                      m.Ch = three / 1000000; m.Gr = (three / 100000) % 10; m.Nr = (three / 100) % 1000; m.Ind = three % 100;

                      m.P = _bin.ReadInt32();
                      m.Pd = _bin.ReadDouble();
                      if (_bin.ReadByte() != 0)
                        m.Ps = _bin.ReadString();
                      else
                        m.Ps = "";
                      if (_bin.ReadByte() != 0)
                        _bin.ReadString();
                    }
                    // Records before TickFrom are parsed only to move past them. From TickFrom on,
                    // each record goes to the diagram, but only log start/end and records whose
                    // group is enabled in bitsBut become lines.
                    if (TickFrom <= dt)
                    {
                      VS = new ViewerStruct();
                      bool setAct = false;

                      ReadBinDataForDiagram(m, dt);

                      if (m.T == AlnoTo.Direct.Common.Messages.tMsgT.StartLog)
                      {
                        VS.strLine = dt.ToString("yyyy.MM.dd HH:mm:ss.ffff") + " -----------------LOG START----------------";
                        setAct = true;
                      }
                      else if (m.T == AlnoTo.Direct.Common.Messages.tMsgT.EndLog)
                      {
                        VS.strLine = dt.ToString("yyyy.MM.dd HH:mm:ss.ffff") + " ------------------LOG END-----------------";
                        setAct = true;
                      }
                      else if (bitsBut[m.Gr])
                      {
                        Int32 showNumb = 0;
                        string str = CMessages.MessageToString(m, ref showNumb);
                        // A stored priority of 0 is replaced by the number MessageToString hands
                        // back.
                        if (m.Prior == 0)
                          m.Prior = (byte)showNumb;
                        string strTyp = "";
                        if (AlnoTo.Direct.Common.Messages.tMsgT.AlarmSet == m.T) strTyp = "A";
                        else if (m.T == AlnoTo.Direct.Common.Messages.tMsgT.Warning) strTyp = "W";
                        // The id is re-packed and padded to eight digits, so Ch 1, Gr 2, Nr 34,
                        // Ind 5 shows as 01203405. Set alarms are followed by A, warnings by W,
                        // other records by nothing.
                        VS.strLine = dt.ToString("yyyy.MM.dd HH:mm:ss.ffff") + " " + m.Prior.ToString() + " " + (m.Ch * 1000000 + m.Gr * 100000 + m.Nr * 100 + m.Ind).ToString().PadLeft(8, '0') + " " + strTyp + ": " + str;
                        setAct = true;
                      }

                      if (setAct) // speichere Nachricht
                      {
                        VS.iLineLength = Convert.ToInt32(igraphic.MeasureString(VS.strLine, velretorViewer1.Font).Width);
                        curRange = velretorViewer1.Lines.Count;
                        if (bDateOrder) curRange = 0;
                        velretorViewer1.SetHmax(VS.iLineLength, curRange);

                        if (bDateOrder)
                          velretorViewer1.Lines.Insert(0, VS);
                        else
                          velretorViewer1.Lines.Add(VS);
                        // Progress is checked only after a shown line; on abort the record loop
                        // ends and ioQuit then leaves the file loop.
                        if (ioNeedProgress && _bin.BaseStream.Position > oneProgressStep * stepProgress)
                        {
                          stepProgress++;
                          if (NCTProgressBarBox.SetValue(10 + (Int32)(80 * _bin.BaseStream.Position / lengthAll)))
                          {
                            ioQuit = true;
                            VS = new ViewerStruct();
                            VS.strLine = CommonText.TextAborted;
                            VS.iLineLength = Convert.ToInt32(igraphic.MeasureString(VS.strLine, velretorViewer1.Font).Width);
                            if (bDateOrder)
                              velretorViewer1.Lines.Insert(0, VS);
                            else
                              velretorViewer1.Lines.Add(VS);
                            break;
                          }
                        }
                      }
                    }
                  }
                }
                catch
                {
                  // Any failure inside the record loop, including the end of stream in a truncated
                  // record, sets the error flag and adds a corrupted-file line with the offset of
                  // the record being read; the next file is then tried.
                  ioErrorfiles = true;
                  try
                  {
                    VS = new ViewerStruct();
                    VS.strLine = "---- " + MiriRel_Language.LogCorrupted + ": " + ftpFile + " (" + fileCount + "/" + lengthAll + ")";
                    VS.iLineLength = Convert.ToInt32(igraphic.MeasureString(VS.strLine, velretorViewer1.Font).Width);
                    if (bDateOrder)
                      velretorViewer1.Lines.Insert(0, VS);
                    else
                      velretorViewer1.Lines.Add(VS);
                  }
                  catch { ;}
                }
              }
              if (ioQuit == true)
                break;
            }
          }
          catch
          { ioErrorfiles = true; ;}
          // Same per-file progress schedule as the text pass.
          if ((i + 1 == LogBinFilesByTime.Count) || ioNeedProgress || i < 2 || (i + 1) % ArrAdd == 0)
          {
            if (NCTProgressBarBox.SetValue(100 * (i + 1) / LogBinFilesByTime.Count))
            {
              ioQuit = true;
              VS = new ViewerStruct();
              VS.strLine = CommonText.TextAborted;
              VS.iLineLength = Convert.ToInt32(igraphic.MeasureString(VS.strLine, velretorViewer1.Font).Width);
              if (bDateOrder)
                velretorViewer1.Lines.Insert(0, VS);
              else
                velretorViewer1.Lines.Add(VS);
              break;
            }
          }
        }
      }
      if (isActLogfile)
        SetActStateBinForDiagram(igraphic);
      // errorDayNr was reset by LogFromFile before this pass began.
      if (errorDayNr > 0)
        VELRETORMessageBox.Show(GetParentRect(), String.Format(MiriRel_Language.SettingDate, errorDayNr, strErrDay));

      return -1;
    }

    /// <summary>
    /// Decides whether a binary file holds data at or after iStartTicks, looking only at the first
    /// record and the last 1024 bytes. oStartPtr ends as 0 when such a timestamp is found,
    /// otherwise -1. oEndTicks gets the last timestamp decoded. Returns false only when an
    /// exception escapes the inner catch, such as failing to open the file.
    /// </summary>
    private bool GetLogBinStartEndDate(string iFileName, long iStartTicks, ref long oEndTicks, ref Int32 oStartPtr)
    {
      oStartPtr = -1;
      try
      {
        using (BinaryReader _bin = new BinaryReader((Stream)new FileStream(iFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite), Encoding.Unicode))
        {
          try
          {
            AlnoTo.Direct.Common.Messages.tMessage m;
            m.Year = _bin.ReadUInt16();
            m.Month = _bin.ReadByte();
            m.Day = _bin.ReadByte();
            m.Hour = _bin.ReadByte();
            m.Min = _bin.ReadByte();
            m.Sec = _bin.ReadByte();
            m.Ms = _bin.ReadUInt16();
            DateTimeKind dateKind = DateTimeKind.Unspecified;
            if (AlnoTo.Direct.Config.NCT300Mode)
              dateKind = DateTimeKind.Utc;
            var dt = new DateTime(m.Year, m.Month, m.Day, m.Hour, m.Min, m.Sec, m.Ms, dateKind);
            if (AlnoTo.Direct.Config.NCT300Mode)
              dt = dt.ToLocalTime();
            oEndTicks = dt.Ticks;
            // If the first record is already at or after the start, the whole file is wanted.
            if (iStartTicks <= oEndTicks)
            {
              oStartPtr = 0;
              return true;
            }
            else if (_bin.BaseStream.Length - _bin.BaseStream.Position > 1024L)
            {
              _bin.BaseStream.Seek(_bin.BaseStream.Length - 1024L, SeekOrigin.Begin);
            }
            // The scan ignores record boundaries. Each pass reads a candidate year (1991–2099) and
            // keeps every field it accepted, so any bytes passing these range checks count as a
            // timestamp.
            while (_bin.BaseStream.Position < _bin.BaseStream.Length - 2L)
            {
              var dummyPos = (int)_bin.BaseStream.Position;
              m.Year = _bin.ReadUInt16();
              if (1990 < m.Year && m.Year < 2100)
              {
                // These end checks stop before most reads past the file; a short final read can
                // still throw, and the catch below absorbs it with oStartPtr left at -1.
                if (_bin.BaseStream.Position == _bin.BaseStream.Length) break;
                m.Month = _bin.ReadByte();
                if (m.Month >= 1 && m.Month <= 12)
                {
                  if (_bin.BaseStream.Position == _bin.BaseStream.Length) break;
                  m.Day = _bin.ReadByte();
                  if (m.Day >= 1 && m.Day <= 31)
                  {
                    if (_bin.BaseStream.Position == _bin.BaseStream.Length) break;
                    m.Hour = _bin.ReadByte();
                    if (m.Hour >= 0 && m.Hour <= 23)
                    {
                      if (_bin.BaseStream.Position == _bin.BaseStream.Length) break;
                      m.Min = _bin.ReadByte();
                      if (m.Min >= 0 && m.Min <= 59)
                      {
                        if (_bin.BaseStream.Position == _bin.BaseStream.Length) break;
                        m.Sec = _bin.ReadByte();
                        if (m.Sec >= 0 && m.Sec <= 59)
                        {
                          if (_bin.BaseStream.Position == _bin.BaseStream.Length) break;
                          m.Ms = _bin.ReadUInt16();
                          if (m.Ms < 1000)
                          {
                            dateKind = DateTimeKind.Unspecified;
                            if (AlnoTo.Direct.Config.NCT300Mode)
                              dateKind = DateTimeKind.Utc;
                            dt = new DateTime(m.Year, m.Month, m.Day, m.Hour, m.Min, m.Sec, m.Ms, dateKind);
                            if (AlnoTo.Direct.Config.NCT300Mode)
                              dt = dt.ToLocalTime();
                            oEndTicks = dt.Ticks;
                            if (iStartTicks <= oEndTicks)
                            {
                              oStartPtr = dummyPos;
                              oStartPtr = 0;
                              return true;
                            }
                          }
                        }

                      }

                    }
                  }
                }
              }
            }
          }
          catch (Exception x)
          {
            x.GetType();
          }
        }
        // Reached when no timestamp at or after the start was found or reading failed; oStartPtr
        // is still -1.
        return true;

      }
      catch (Exception x)
      {
        x.GetType();
        return false;
      }
    }

    /// <summary>
    /// Filters one text log line and returns whether to show it. It also sets texttimeVal and
    /// lastActualDate and passes the line's code to ReadDataForDiagram. The date range is tested
    /// only when PCVersion or bCheckDate is set.
    /// </summary>
    private bool CheckFiltering(string mess, Boolean bCheckDate)
    {
      bool found = true;
      // A line counts as time-stamped when its first ':' is at index 10 to 19; other lines are
      // handled by the last else branch.
      int pos = mess.IndexOf(":");
      if (pos > 9 && pos < 20)
      {
        // Up to 20 characters are taken from 6 past that colon. A colon at index 13 starts the
        // fragment at index 19, and a line shorter than 39 characters gets a shorter fragment.
        int len = 20;
        string strDate = mess;
        if (mess.Length < (pos + 6 + 20)) // zahl von ':'
          len = mess.Length - pos - 6;
        // save to show when date-error 
        texttimeVal = mess;
        if (len > 0)
          mess = mess.Substring(pos + 6, len); // zahl von ':'
        int cnt = pos + 6; // zahl von ':'

        // A '.' within the fragment's first five characters marks the time's end part. The loop
        // walks from it to the next space, so strDate is the first pos + 6 characters plus that
        // count; when the fragment starts with the '.', this is the line up to the space.
        pos = mess.IndexOf(".");
        if (pos != -1 && pos < 5)
        {
          mess = mess.Substring(pos, mess.Length - pos);
          while (mess.Length > 0 && mess[0] != ' ')
          {
            cnt++;
            mess = mess.Substring(1, mess.Length - 1);
          }
          strDate = strDate.Substring(0, cnt);
          // Date-Auswertung erst wenn gefundene Messages >'0'
          try
          {
            // DateTime.Parse uses the current culture. A parse failure leaves found true and
            // lastActualDate unchanged, and a TickFrom of 0 disables the range test.
            if (PCVersion | bCheckDate)
            {
              DateTime nextTickTime = DateTime.Parse(strDate);
              if (TickFrom.Ticks > 0)
                found = (TickFrom <= nextTickTime && nextTickTime <= TickTo);
              lastActualDate = nextTickTime;
            }
          }
          catch
          { ;}
        }
        else if (pos < 0 && PCVersion && lastActualDate.Ticks > 0 && TickFrom.Ticks > 0)
          found = (TickFrom <= lastActualDate && lastActualDate <= TickTo);
        // From the rest of the line, an 'M' within its first 10 characters and up to two leading
        // spaces are dropped. At least 10 characters must remain, and characters 2–9 form the
        // eight-character code; a remainder of "1 01203405 A: x" yields 01203405.
        pos = mess.IndexOf("M");
        if (pos != -1 && pos < 10)
          mess = mess.Substring(pos + 1, mess.Length - pos - 1);
        if (mess.Length > 0 && mess[0] == ' ')
          mess = mess.Substring(1, mess.Length - 1);
        if (mess.Length > 0 && mess[0] == ' ')
          mess = mess.Substring(1, mess.Length - 1);
        if (mess.Length >= 10)
          mess = mess.Substring(2, 8);
        else return found;
        if (mess.Length == 8 && found)
        {
          // Every in-range coded line reaches the diagram reader before the group filter applies.
          ReadDataForDiagram(mess, texttimeVal);
          // Check filtering
          if (mess[2] != '-')
          {
            Int32 but = Convert.ToInt32(mess[2]) - (Int32)'0';
            if (bitsBut[but] == true)
              return found;
            return false;
          }
          return found;
        }
      }
      else if (PCVersion && lastActualDate.Ticks > 0 && TickFrom.Ticks > 0)
        found = (TickFrom <= lastActualDate && lastActualDate <= TickTo);
      return found;
    }

    #endregion Methods
  }
}
