/*
 * Turns a stream of log lines into a per-day timeline of channel states in timeLogDiagram.
 * ReadDataForDiagram is called once per line, in log order, with an eight-character type code and
 * the line text. It parses the time, splits the code into channel, event and index, restarts the
 * timeline after large backward clock steps, splits open spans at midnight, and then applies the
 * event's state change. Shared fields carry the timeline between calls: timeAct[c] is where
 * channel c's open span began, lastState[c] is its state, and timeValLast is the previous line's
 * time. Closing a span adds a sub-item with its length in milliseconds to the last day item.
 */
using System;
using System.Windows.Forms;
using static TelmeDor.TimeLogDiagram;
using TelmeDor;

namespace MiriRel
{
  public partial class LogViewerControl : UserControl
  {
    #region LogDiagram read func
    /// <summary>
    /// Handles one log entry per call, and entries must arrive in log order because every span
    /// length is measured from times saved by earlier calls. type is read as two channel digits, a
    /// four-character event code and two index digits, or as eight dashes; a type of any other
    /// length updates only the parsed time and text. mess is the raw line, or null to reuse
    /// timeValLast. Any exception, for example a non-numeric channel field, is swallowed by the
    /// outer catch, and fields changed before it keep their new values.
    /// </summary>
    private void ReadDataForDiagram(string type, string mess)
    {
      try
      {
        // A null type is swapped for the all-nines code. The "9999" case recognises it because the
        // raw channel and the index are both 99, and then closes the open span of every channel
        // from 1 upward without moving timeValLast. Before the first day item exists there is
        // nothing to close, so the call ends here.
        if (type == null)
        {
          if (timeLogDiagram.Items.Count == 0)
          {
            return;
          }
          else
          {
            type = "99999999";
          }
        }

        if (mess != null)
        {
          // Only a line containing a colon sets the time and texttimeMes; a non-null line without
          // a colon leaves timeVal and texttimeMes as the previous call left them.
          int i = mess.IndexOf(":");
          if (i != -1)
          {
            texttimeMes = mess;

            // A dot within the first ten characters marks a time with a fraction. Example: for
            // "12:34:56.789 ABCDEFGHIJKrest", i is 2 and k is 8, so texttimeVal is the first 13
            // characters "12:34:56.789 " and texttimeMes is "ABCDEFGHIJKrest".
            int k = mess.IndexOf(".", i);
            if ((k != -1) && (k < 10))
            {
              texttimeVal = mess.Substring(0, k + 5);
              texttimeMes = mess.Substring(k + 5).TrimStart(' ');
              // The first 11 characters after the time are dropped, so the example keeps only
              // "rest"; a remainder of 11 characters or fewer is kept whole.
              if (texttimeMes.Length > 11)
              {
                texttimeMes = texttimeMes.Substring(11);
              }
            }
            else
            {
              // Without such a dot, the time runs to the first space after the colon. Example:
              // "12:34:56 text" gives i 2, k 8 and texttimeVal "12:34:56". If no space follows the
              // colon, k is -1, so the length test below is negative and the line is dropped.
              k = mess.IndexOf(" ", i);
              if (k != -1)
              {
                texttimeVal = mess.Substring(0, k);
              }

              // Fewer than five characters between the colon and the space ends the call before
              // any state changes. Example: in "1:2 x", k - i is 2.
              if ((k - i) < 5)
              {
                return;
              }
              texttimeMes = mess.Substring(k).TrimStart(' ');
              if (texttimeMes.Length > 11)
              {
                texttimeMes = texttimeMes.Substring(11);
              }
            }
            try
            {
              // A time that DateTime.Parse rejects ends the call; timeValLast and all spans stay
              // as they were.
              timeVal = DateTime.Parse(texttimeVal);
            }
            catch
            {
              return;
            }
          }
        }
        else
        {
          // A null line reuses the previous entry's time, so spans closed in this call end where
          // the last entry left off.
          timeVal = timeValLast;
        }

        // Everything below needs the eight-character code, whose parts are taken by fixed
        // position.
        if (type.Length == 8)
        {
          string data = "";
          int n = 0;
          // n is the current line count of velretorViewer1, or 0 when there is none, and it is
          // stored with every sub-item added during this call.
          if (velretorViewer1 != null)
          {
            n = velretorViewer1.Lines.Count;
          }

          int f;
          // Eight dashes carry no channel or index, so they act on channel 0 with index 0; after
          // the cut below, type becomes "------".
          if (type == "--------")
          {
            readch = 0;
            f = readch;
            readindex = 0;
          }
          else
          {
            // Example: "01990102" gives readch 1, readindex 2, and after the cut type "990102"
            // with event "9901". f keeps the raw channel number, so the "9999" case can still see
            // 99 after readch is clamped.
            readch = Convert.ToInt32(type.Substring(0, 2));
            f = readch;
            // A channel outside 0 to Config.NumberOfChannels falls back to 0, which keeps readch a
            // valid index into timeAct and lastState.
            if ((readch < 0) || (readch > Config.NumberOfChannels))
            {
              readch = 0;
            }
            if (PCVersion)
            {
              // With PCVersion set, SetChannelNrMax receives the clamped channel of every coded
              // entry.
              timeLogDiagram.SetChannelNrMax(readch);
            }
            readindex = Convert.ToInt32(type.Substring(6, 2));
          }
          // From here on, type is six characters: the event code followed by the index digits.
          // This is why whole-type comparisons below use six-character strings.
          type = type.Substring(2);

          if (timeLogDiagram.Items.Count == 0)
          {
            // timeActfirst still holding the default DateTime (zero ticks) marks the first entry
            // seen. It and timeActstart become midnight of that entry's day, the base for the day
            // numbers given to PartsNext, ToolNext and PowerNext.
            if (timeActfirst.Ticks == 0)
            {
              timeActfirst = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
              timeValLast = timeVal;
              timeActstart = timeActfirst;
              timeAct[0] = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
              for (int i = 1; i <= Config.NumberOfChannels; i++)
              {
                timeAct[i] = timeAct[0];
              }
            }
            // Any entry other than the dash code and "900000" that arrives while channel 0 is
            // still State_None opens the first day. Channel 0 gets a span from midnight to the
            // entry time in State_None, and every channel starts in State_Error at the entry time.
            if ((type != "------") && (type != "900000"))
            {
              if (lastState[0] == TimeLogState.State_None)
              {
                timeLogDiagram.Items.Add(timeVal.ToString("yyyy.MM.dd"), timeVal.DayOfWeek == DayOfWeek.Sunday);
                timeAct[0] = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                timeActstart = timeAct[0];
                for (int i = 1; i <= Config.NumberOfChannels; i++)
                {
                  timeAct[i] = timeVal;
                  lastState[i] = TimeLogState.State_Error;
                }
                // Sub-items take channel, state, length in milliseconds and n. Example: an entry
                // at 06:30 gives (06:30 - 00:00) in ticks / TicksPerMillisecond = 23,400,000 ms.
                // The state recorded is the one that held until now, not the new one.
                timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                  0, lastState[0], (timeVal.Ticks - timeAct[0].Ticks) / TimeSpan.TicksPerMillisecond, n);
                timeAct[0] = timeVal;
                lastState[0] = TimeLogState.State_Error;
              }
            }
          }

          // select marks the "9000" code, whose text carries a version number that is read below
          // into readVerNr.
          bool select = type.Substring(0, 4) == "9000";

          // conera marks the "9190" code, whose text holds a start time and an end time separated
          // by "->". conTimeStart and conTimeEnd keep the default DateTime unless both parse.
          bool conera = type.Substring(0, 4) == "9190";
          DateTime conTimeStart = new DateTime();
          DateTime conTimeEnd = conTimeStart;
          if (conera)
          {
            try
            {
              string con1 = "";
              string con2 = "";
              // con2 is everything after the last "->", and con1 is the text between the first
              // colon and that arrow. Example: "X: A -> B" gives con1 "A" and con2 "B" after
              // trimming. With no arrow past the first character, both times stay default and
              // conera stays true; a parse failure sets conera false.
              int coni = texttimeMes.LastIndexOf("->");
              if (coni > 0)
              {
                con2 = texttimeMes.Remove(0, coni + 2);
                int cont = texttimeMes.IndexOf(":");
                con1 = texttimeMes.Remove(0, cont + 1);
                // Removing the last (texttimeMes.Length - coni) characters cuts con1 just before
                // the arrow.
                con1 = con1.Remove(con1.Length - (texttimeMes.Length - coni));
                con1 = con1.Trim(' ');
                con2 = con2.Trim(' ');
                conTimeStart = DateTime.Parse(con1);
                conTimeEnd = DateTime.Parse(con2);

                // A range with identical start and end is treated as no range.
                if (conTimeStart == conTimeEnd)
                {
                  conera = false;
                }
              }
            }
            catch
            {
              conera = false;
            }
          }

          int vi;
          string vs;
          if (select)
          {
            //-----------UCSTRT.F:6040 D9.961

            try
            {
              // The version is the dotted word after the colon, with any D removed. Example:
              // "X:abc D1.5 rest" becomes "abc D1.5 rest"; the space before the dot cuts it to
              // "D1.5 rest", the next space cuts it to "D1.5", and Version.Parse("1.5") gives 1.5.
              vi = texttimeMes.IndexOf(":");
              if (vi > -1)
              {
                vs = texttimeMes.Remove(0, vi + 1);
                vi = vs.IndexOf(".");
                if (vi > -1)
                {
                  vi = vs.LastIndexOf(" ", vi);
                  if (vi > -1)
                  {
                    vs = vs.Remove(0, vi + 1);
                  }
                }
                vi = vs.IndexOf(" ");
                if (vi > -1)
                {
                  vs = vs.Remove(vi);
                }
                vs = vs.Replace("D", "");
                readVerNr = Version.Parse(vs);
              }
            }
            catch
            {
              // An unreadable version becomes 0.0. Its Major of 0 skips the backward-step
              // acceptance below for every later entry until another "9000" line sets it again.
              readVerNr = new Version();
            }
          }


          // timeVal earlier than the previous entry means the clock went back. b records whether
          // the step back is under one day: 864,000,000,000 ticks of 100 ns each make 24 hours.
          if (timeValLast.Ticks > timeVal.Ticks)
          {
            bool b = false;
            TimeSpan ct;
            try
            {
              ct = new TimeSpan(timeValLast.Ticks - timeVal.Ticks);
              b = ct.Ticks < 864000000000L;
            }
            catch
            {
              ct = new TimeSpan(1, 1, 1);
            }

            // With a known version below minor 10 and no range code, a step back is accepted
            // silently when no channel up to NumbOfUsedChannels (channel 0 included) has an open
            // span starting after timeVal. In that case timeValLast moves back to timeVal, so the
            // five-second test below does not fire.
            if ((readVerNr.Major != 0) && (readVerNr.Minor < 10))
            {
              if (!conera)
              {
                bool g = false;
                for (int i = 0; i <= Config.NumberOfChannels; i++)
                {
                  if ((i <= AlnoTo.Parameters.Params.NumbOfUsedChannels) && (!g))
                  {
                    if (timeAct[i].Ticks > timeVal.Ticks)
                    {
                      g = true;
                    }
                  }
                }
                if (!g)
                {
                  timeValLast = timeVal;
                }
              }
            }

            // Steps back of more than 50,000,000 ticks, which is five seconds, restart the
            // timeline unless a range code covers them.
            if ((timeValLast.Ticks - timeVal.Ticks) > 50000000)
            {
              bool g = false;

              // For a range code, g is true when no channel up to NumbOfUsedChannels has a span
              // starting after the range end. Then no restart happens, and timeValLast jumps to
              // conTimeEnd instead.
              if (conera)
              {
                bool j = false;
                for (int i = 0; i <= Config.NumberOfChannels; i++)
                {
                  if ((i <= AlnoTo.Parameters.Params.NumbOfUsedChannels) && (!j))
                  {
                    if (timeAct[i].Ticks > conTimeEnd.Ticks)
                    {
                      j = true;
                    }
                  }
                }
                g = !j;
              }

              if (!g)
              {
                // Before restarting, the open spans of the used channels are closed at
                // timeValLast. Only a step back of a day or more sets the states to State_Off; a
                // shorter step keeps them, so they carry on after the restart.
                if (lastState[0] != TimeLogState.State_Off)
                {
                  for (int i = 1; i <= Config.NumberOfChannels; i++)
                  {
                    if ((i <= AlnoTo.Parameters.Params.NumbOfUsedChannels))
                    {
                      timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                        (short)i, lastState[i], (timeValLast.Ticks - timeAct[i].Ticks) / TimeSpan.TicksPerMillisecond, n);
                    }
                    timeAct[i] = timeValLast;
                    if (!b)
                    {
                      lastState[i] = TimeLogState.State_Off;
                    }
                  }
                  timeAct[0] = timeValLast;
                  if (!b)
                  {
                    lastState[0] = TimeLogState.State_Off;
                  }
                }
                // The restart begins a fresh day at midnight of timeVal. ItemClear(-1) is called,
                // a new day item is added with a third argument of true, and channel 0 gets a
                // State_None span from midnight to timeVal before all spans restart at timeVal.
                timeAct[0] = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                timeLogDiagram.ItemClear(-1);
                // errorDayNr counts restarts, and strErrDay keeps the date of the first one.
                // timeActfirst is reset as well, so day numbers computed as timeActstart minus
                // timeActfirst start again at 0; adding errorDayNr offsets each of them by the
                // number of restarts so far.
                errorDayNr++;
                if (strErrDay.Length == 0)
                {
                  strErrDay = timeAct[0].ToString("yyyy.MM.dd");
                }
                timeActstart = timeAct[0];
                timeActfirst = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                timeValLast = timeVal;
                timeLogDiagram.Items.Add(timeActstart.ToString("yyyy.MM.dd"), timeActstart.DayOfWeek == DayOfWeek.Sunday, true);
                timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                  (short)0, TimeLogState.State_None, (timeVal.Ticks - timeAct[0].Ticks) / TimeSpan.TicksPerMillisecond, n);
                for (int i = 0; i <= Config.NumberOfChannels; i++)
                {
                  timeAct[i] = timeVal;
                }
              }
              else
              {
                // When a range covers the step, the timeline continues, with the last time taken
                // as the range end.
                timeValLast = conTimeEnd;
              }
            }
          }

          // Entries more than one day past timeActstart cross at least one midnight, so open spans
          // are split into per-day pieces before the entry is applied. firstly lets a range code
          // close spans at conTimeStart once, on the first crossing.
          long tm = timeVal.Ticks;
          bool firstly = conera;
          if ((tm > timeActstart.AddDays(1.0).Ticks) && (timeLogDiagram.Items.Count != 0))
          {
            // A gap marker first closes open spans at timeValLast, marks the channels State_Edit
            // and sets channel 0 to State_Off. The dash code always counts as a gap marker;
            // "900000" counts only while blogNCside is false. Because State_Off takes the second
            // branch of the loop below, no channel spans are written for the days crossed.
            if ((type == "------" && (lastState[0] != TimeLogState.State_Off)) ||
                ((!blogNCside) && (type == "900000" && (lastState[0] != TimeLogState.State_Off))))
            {
              if (lastState[0] == TimeLogState.State_Manual)
              {
                timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                  0, lastState[0], (timeValLast.Ticks - timeAct[0].Ticks) / TimeSpan.TicksPerMillisecond, n);
              }
              for (int i = 1; i <= Config.NumberOfChannels; i++)
              {
                if ((i <= AlnoTo.Parameters.Params.NumbOfUsedChannels) &&
                    (lastState[0] != TimeLogState.State_Manual))
                {
                  timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                    (short)i, lastState[i], (timeValLast.Ticks - timeAct[i].Ticks) / TimeSpan.TicksPerMillisecond, n);
                }
                timeAct[i] = timeValLast;
                lastState[i] = TimeLogState.State_Edit;
              }
              timeAct[0] = timeValLast;
              lastState[0] = TimeLogState.State_Off;
            }

            // The loop makes one pass per midnight crossed. Example: timeActstart at midnight of
            // day D and timeVal at 03:00 of day D+2 gives two passes, adding day items for D+1 and
            // D+2. An entry exactly one day later makes no pass, since the test is strictly
            // greater.
            while (tm > timeActstart.AddDays(1.0).Ticks)
            {
              timeActNextDaystart = timeActstart.AddDays(1.0);

              // With a range, the spans open before it are closed at conTimeStart on the first
              // pass: channel 0 alone when it is State_Manual, otherwise each used channel.
              if (firstly)
              {
                firstly = false;

                if (lastState[0] == TimeLogState.State_Manual)
                {
                  timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                    0, lastState[0], (conTimeStart.Ticks - timeAct[0].Ticks) / TimeSpan.TicksPerMillisecond, n);
                }
                for (int i = 1; i <= Config.NumberOfChannels; i++)
                {
                  if ((i <= AlnoTo.Parameters.Params.NumbOfUsedChannels) &&
                      (lastState[0] != TimeLogState.State_Manual))
                  {
                    timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                      (short)i, lastState[i], (conTimeStart.Ticks - timeAct[i].Ticks) / TimeSpan.TicksPerMillisecond, n);
                  }
                  timeAct[i] = conTimeStart;
                }
                timeAct[0] = conTimeStart;
              }

              // Inside a range, channel 0 gets a State_None span up to midnight, and the channels
              // restart at midnight without a span.
              if (conera)
              {
                timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                  0, TimeLogState.State_None, (timeActNextDaystart.Ticks - timeAct[0].Ticks) / TimeSpan.TicksPerMillisecond, n);
                for (int i = 1; i <= Config.NumberOfChannels; i++)
                {
                  timeAct[i] = new DateTime(timeActNextDaystart.Year, timeActNextDaystart.Month, timeActNextDaystart.Day, 0, 0, 0);
                }
              }
              else if ((lastState[0] == TimeLogState.State_Manual) || (lastState[0] <= TimeLogState.State_Off))
              {
                if (lastState[0] == TimeLogState.State_Manual)
                {
                  timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                    0, lastState[0], (timeActNextDaystart.Ticks - timeAct[0].Ticks) / TimeSpan.TicksPerMillisecond, n);
                }
                for (int i = 1; i <= Config.NumberOfChannels; i++)
                {
                  timeAct[i] = new DateTime(timeActNextDaystart.Year, timeActNextDaystart.Month, timeActNextDaystart.Day, 0, 0, 0);
                }
              }
              else
              {
                // Otherwise each used channel's span is cut at midnight; unused channels just have
                // their start moved.
                for (int i = 1; i <= Config.NumberOfChannels; i++)
                {
                  if (i <= AlnoTo.Parameters.Params.NumbOfUsedChannels)
                  {
                    timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                      (short)i, lastState[i], (timeActNextDaystart.Ticks - timeAct[i].Ticks) / TimeSpan.TicksPerMillisecond, n);
                  }
                  timeAct[i] = new DateTime(timeActNextDaystart.Year, timeActNextDaystart.Month, timeActNextDaystart.Day, 0, 0, 0);
                }
              }
              // Channel 0 follows the new day only through readch: timeAct[readch] is set to the
              // new midnight, and channel 1 entries copy that to channel 0.
              timeActstart = timeActstart.AddDays(1.0);
              timeAct[readch] = new DateTime(timeActstart.Year, timeActstart.Month, timeActstart.Day, 0, 0, 0);
              timeLogDiagram.Items.Add(timeActstart.ToString("yyyy.MM.dd"), timeActstart.DayOfWeek == DayOfWeek.Sunday);
              if (readch == 1)
              {
                timeAct[0] = timeAct[1];
              }
            }
            // After the loop, the entry's own channel starts from midnight of its day, so its span
            // below covers only the part within this day.
            timeAct[readch] = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
            // A range ending inside the current day adds channel 0's State_None span up to
            // conTimeEnd and restarts every span there.
            if (conera)
            {
              if ((conTimeEnd > timeActstart) && (conTimeEnd < timeActstart.AddDays(1.0)))
              {
                timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                  0, TimeLogState.State_None, (conTimeEnd.Ticks - timeAct[0].Ticks) / TimeSpan.TicksPerMillisecond, n);
                for (int i = 0; i <= Config.NumberOfChannels; i++)
                {
                  timeAct[i] = conTimeEnd;
                }
              }
            }
            // For channel 0, a span is written unless channel 0 is State_Error, and State_None
            // replaces any state at or below State_Off. When channel 0 is State_Error, each
            // channel's own span is written instead. Either way the channels restart at timeVal.
            if (readch == 0)
            {
              if (lastState[readch] != TimeLogState.State_Error)
              {
                if (lastState[readch] <= TimeLogState.State_Off)
                {
                  timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add((
                    short)readch, TimeLogState.State_None, (timeVal.Ticks - timeAct[readch].Ticks) / TimeSpan.TicksPerMillisecond, n);
                }
                else
                {
                  timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                    (short)readch, lastState[readch], (timeVal.Ticks - timeAct[readch].Ticks) / TimeSpan.TicksPerMillisecond, n);
                }
              }
              for (int i = 1; i <= Config.NumberOfChannels; i++)
              {
                if (lastState[readch] == TimeLogState.State_Error)
                {
                  timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                    (short)i, lastState[i], (timeVal.Ticks - timeAct[i].Ticks) / TimeSpan.TicksPerMillisecond, n);
                }
                timeAct[i] = timeVal;
              }
            }
            else
            {
              // Any other channel writes just its own span up to timeVal.
              timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                (short)readch, lastState[readch], (timeVal.Ticks - timeAct[readch].Ticks) / TimeSpan.TicksPerMillisecond, n);
            }
            timeAct[readch] = timeVal;
            if (readch == 1)
            {
              timeAct[0] = timeVal;
            }
          }

          // The event code picks the state change. The cases share one pattern: write the span
          // that ends now with the old state, then move timeAct to timeVal and store the new state
          // in lastState.
          string type4 = type.Substring(0, 4);
          switch (type4)
          {
            case "----":
              // The dash code acts only on "LOG START" text, tested after trimming dashes from
              // both ends. "--LOG START--" matches, but a trailing space stops the trailing dashes
              // from being trimmed, so the test fails.
              if (texttimeMes.Trim('-') == "LOG START")
              {
                blogStartMess = true;
                blogNCready = false;
                // An open session, meaning channel 0 is neither State_Off nor State_None, is
                // closed first at timeValLast. The used channels' spans are written, every channel
                // goes to State_Edit, and channel 0 goes to State_Off.
                if ((lastState[0] != TimeLogState.State_Off) && (lastState[0] != TimeLogState.State_None))
                {
                  if (timeLogDiagram.Items.Count == 0)
                  {
                    lastPartscount = -1;
                    timeLogDiagram.Items.Add(timeVal.ToString("yyyy.MM.dd"),
                      timeVal.DayOfWeek == DayOfWeek.Sunday);
                    timeAct[0] = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                  }
                  for (int i = 1; i <= Config.NumberOfChannels; i++)
                  {
                    if (i <= AlnoTo.Parameters.Params.NumbOfUsedChannels)
                    {
                      timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                        (short)i, lastState[i], (timeValLast.Ticks - timeAct[i].Ticks) / TimeSpan.TicksPerMillisecond, n);
                    }
                    timeAct[i] = timeValLast;
                    lastState[i] = TimeLogState.State_Edit;
                  }
                  timeAct[0] = timeValLast;
                  lastState[0] = TimeLogState.State_Off;
                }
                // Setting lastPartscount to -1 makes the next count in the "9148" case count as
                // new.
                lastPartscount = -1;

                if (timeLogDiagram.Items.Count == 0)
                {
                  timeLogDiagram.Items.Add(timeVal.ToString("yyyy.MM.dd"),
                    timeVal.DayOfWeek == DayOfWeek.Sunday);
                  timeAct[0] = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                }
                else
                {
                  // Days crossed since timeActstart get empty day items here, with no spans, and
                  // channel 0 restarts from midnight of the entry's day.
                  if (timeVal.Ticks > timeActstart.AddDays(1.0).Ticks)
                  {
                    while (timeVal.Ticks > timeActstart.AddDays(1.0).Ticks)
                    {
                      timeActstart = timeActstart.AddDays(1.0);
                      timeLogDiagram.Items.Add(timeActstart.ToString("yyyy.MM.dd"),
                        timeActstart.DayOfWeek == DayOfWeek.Sunday);
                    }
                    timeAct[0] = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                  }
                }
                // Channel 0 records the time up to this line as State_None; then channel 0 is
                // State_Off and the channels are State_Edit, all from timeVal. blogStartMess stays
                // true until one of the codes that clear it runs, which lets a following "9000"
                // entry record the span as State_Manual.
                timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                  (short)0, TimeLogState.State_None, (timeVal.Ticks - timeAct[0].Ticks) / TimeSpan.TicksPerMillisecond, n);
                timeAct[0] = timeVal;
                lastState[0] = TimeLogState.State_Off;
                timeActstart = new DateTime(timeAct[0].Year, timeAct[0].Month, timeAct[0].Day, 0, 0, 0);
                for (int i = 1; i <= Config.NumberOfChannels; i++)
                {
                  timeAct[i] = timeAct[0];
                  lastState[i] = TimeLogState.State_Edit;
                }
                // bitStartSave is cleared, dropping bits stored by an earlier "8951" entry.
                bitStartSave.IntNumber = 0;
              }
              break;
            case "9999":
              blogStartMess = false;
              // Only the flush code acts, with channel and index both 99. Every channel's span up
              // to timeVal is written, whether or not the channel is in use, and all spans restart
              // at timeVal.
              if (f == 99 && readindex == 99)
              {
                timeAct[0] = timeVal;
                for (int i = 1; i <= Config.NumberOfChannels; i++)
                {
                  timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                    (short)i, lastState[i], (timeVal.Ticks - timeAct[i].Ticks) / TimeSpan.TicksPerMillisecond, n);
                  timeAct[i] = timeAct[0];
                }
                // Returning here skips the final timeValLast update, so a flush leaves the last
                // time unchanged.
                return;
              }
              break;
            case "9000":
              // A "9000" entry closes the previous session at timeValLast unless channel 0 is
              // already State_Off. With channel 0 State_Manual or State_None, only channel 0's
              // span is written and d stays true; otherwise each used channel's span is written
              // instead.
              if (lastState[0] != TimeLogState.State_Off)
              {
                if (timeLogDiagram.Items.Count == 0)
                {
                  timeLogDiagram.Items.Add(timeVal.ToString("yyyy.MM.dd"),
                    timeVal.DayOfWeek == DayOfWeek.Sunday);
                  timeAct[0] = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                }
                bool d = true;
                if ((lastState[0] == TimeLogState.State_Manual) || (lastState[0] == TimeLogState.State_None))
                {
                  timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                    0, lastState[0], (timeValLast.Ticks - timeAct[0].Ticks) / TimeSpan.TicksPerMillisecond, n);
                }
                else
                {
                  d = false;
                }
                for (int i = 1; i <= Config.NumberOfChannels; i++)
                {
                  if ((i <= AlnoTo.Parameters.Params.NumbOfUsedChannels) && (!d))
                  {
                    timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                      (short)i, lastState[i], (timeValLast.Ticks - timeAct[i].Ticks) / TimeSpan.TicksPerMillisecond, n);
                  }
                  timeAct[i] = timeValLast;
                  lastState[i] = TimeLogState.State_Edit;
                }
                timeAct[0] = timeValLast;
                lastState[0] = TimeLogState.State_Off;
              }
              lastPartscount = -1;

              if (timeLogDiagram.Items.Count == 0)
              {
                timeLogDiagram.Items.Add(timeVal.ToString("yyyy.MM.dd"),
                  timeVal.DayOfWeek == DayOfWeek.Sunday);
                timeAct[0] = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
              }
              else
              {
                // As for "LOG START", crossed days get empty day items.
                if (timeVal.Ticks > timeActstart.AddDays(1.0).Ticks)
                {
                  while (timeVal.Ticks > timeActstart.AddDays(1.0).Ticks)
                  {
                    timeActstart = timeActstart.AddDays(1.0);
                    timeLogDiagram.Items.Add(timeActstart.ToString("yyyy.MM.dd"),
                      timeActstart.DayOfWeek == DayOfWeek.Sunday);
                  }
                  timeAct[0] = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                }
              }
              // Channel 0's span starting after timeVal means time went back. The timeline then
              // restarts at this day, like the backward-step restart above, except that
              // timeActfirst is left as it was.
              if (timeAct[0].Ticks > timeVal.Ticks)
              {
                timeAct[0] = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                timeLogDiagram.ItemClear(-1);
                errorDayNr++;
                if (strErrDay.Length == 0)
                {
                  strErrDay = timeAct[0].ToString("yyyy.MM.dd");
                }
                timeActstart = timeAct[0];
                timeValLast = timeVal;
                timeLogDiagram.Items.Add(timeActstart.ToString("yyyy.MM.dd"), timeActstart.DayOfWeek == DayOfWeek.Sunday, true);
                timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                  (short)0, TimeLogState.State_None, (timeVal.Ticks - timeAct[0].Ticks) / TimeSpan.TicksPerMillisecond, n);
                for (int i = 0; i <= Config.NumberOfChannels; i++)
                {
                  timeAct[i] = timeVal;
                }
              }
              // Directly after "LOG START", the time since then is recorded on channel 0 as
              // State_Manual. Otherwise a State_None span is written if it has any length, and
              // blogNCready is cleared. Channel 0 is then State_Manual from timeVal.
              if (blogStartMess)
              {
                timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                  (short)0, TimeLogState.State_Manual, (timeVal.Ticks - timeAct[0].Ticks) / TimeSpan.TicksPerMillisecond, n);
              }
              else
              {
                if (timeVal.Ticks != timeAct[0].Ticks)
                {
                  timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                    (short)0, TimeLogState.State_None, (timeVal.Ticks - timeAct[0].Ticks) / TimeSpan.TicksPerMillisecond, n);
                }
                blogNCready = false;
              }
              timeAct[0] = timeVal;
              lastState[0] = TimeLogState.State_Manual;
              timeActstart = new DateTime(timeAct[0].Year, timeAct[0].Month, timeAct[0].Day, 0, 0, 0);
              for (int i = 1; i <= Config.NumberOfChannels; i++)
              {
                timeAct[i] = timeAct[0];
                lastState[i] = TimeLogState.State_Edit;
              }
              bitStartSave.IntNumber = 0;
              break;
            case "8951":
            case "9951":
              /* modify for start by button state */
              blogStartMess = false;
              // Code "8951" acts only after an "8952" entry has set blogNCside. It then saves its
              // index digits in bitStartSave, whose bits 0 and 1 the "8952" case copies into its
              // own bit field. Without blogNCside, the call returns before timeValLast is updated.
              if (type.Substring(0, 4) == "8951")
              {
                if (!blogNCside)
                {
                  return;
                }
                else
                {
                  bitStartSave.IntNumber = readindex;
                }
              }
              // cstart names the family of the channel's current state: 1 for start, 2 for feed
              // and 3 for hold, each with its Recover variant. Other states are left untouched by
              // this code.
              char cstart = '0';
              if ((lastState[readch] == TimeLogState.State_Start) ||
                  (lastState[readch] == TimeLogState.State_Start_Recover))
                cstart = '1';
              if ((lastState[readch] == TimeLogState.State_Feed) ||
                  (lastState[readch] == TimeLogState.State_Feed_Recover))
                cstart = '2';
              if ((lastState[readch] == TimeLogState.State_Hold) ||
                  (lastState[readch] == TimeLogState.State_Hold_Recover))
                cstart = '3';
              if (cstart > '0')
              {
                CMath.IntBits ibl = new CMath.IntBits(readindex);
                TimeLogState state = lastState[readch];
                // Bit 0 of the index digits picks the Recover variant within the same family.
                // Example: index 01 while the channel is State_Feed gives State_Feed_Recover;
                // index 00 while it is State_Hold_Recover gives State_Hold.
                if (ibl[0])
                {
                  if (cstart == '1')
                  {
                    state = TimeLogState.State_Start_Recover;
                  }
                  else
                    if (cstart == '2')
                  {
                    state = TimeLogState.State_Feed_Recover;
                  }
                  else
                  {
                    state = TimeLogState.State_Hold_Recover;
                  }
                }
                else
                {
                  if (cstart == '1')
                  {
                    state = TimeLogState.State_Start;
                  }
                  else if (cstart == '2')
                  {
                    state = TimeLogState.State_Feed;
                  }
                  else
                  {
                    state = TimeLogState.State_Hold;
                  }
                }

                // Only a real change writes anything. An empty diagram first gets a day item with
                // all spans at midnight. Then each midnight crossed splits the used channels'
                // spans, and finally the channel's old span up to timeVal is written.
                if (lastState[readch] != state)
                {
                  if (timeLogDiagram.Items.Count == 0)
                  {
                    timeLogDiagram.Items.Add(timeVal.ToString("yyyy.MM.dd"),
                      timeVal.DayOfWeek == DayOfWeek.Sunday);
                    timeAct[0] = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                    timeActstart = timeAct[0];
                    for (int i = 1; i <= Config.NumberOfChannels; i++)
                    {
                      timeAct[i] = timeAct[0];
                    }
                  }
                  timeActNextDaystart = timeActstart.AddDays(1.0);
                  if (timeVal.Ticks > timeActstart.AddDays(1.0).Ticks)
                  {
                    while (timeVal.Ticks > timeActstart.AddDays(1.0).Ticks)
                    {
                      timeActNextDaystart = timeActstart.AddDays(1.0);
                      for (int i = 1; i <= Config.NumberOfChannels; i++)
                      {
                        if (i <= AlnoTo.Parameters.Params.NumbOfUsedChannels)
                        {
                          timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                            (short)i, lastState[i], (timeActNextDaystart.Ticks - timeAct[i].Ticks) / TimeSpan.TicksPerMillisecond, n);
                        }
                        timeAct[i] = new DateTime(timeActNextDaystart.Year, timeActNextDaystart.Month, timeActNextDaystart.Day, 0, 0, 0);
                      }
                      timeActstart = timeActstart.AddDays(1.0);
                      timeAct[readch] = new DateTime(timeActstart.Year, timeActstart.Month, timeActstart.Day, 0, 0, 0);
                      timeLogDiagram.Items.Add(timeActstart.ToString("yyyy.MM.dd"),
                        timeActstart.DayOfWeek == DayOfWeek.Sunday);
                    }
                    timeAct[readch] = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                  }
                  timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                    (short)readch, lastState[readch], (timeVal.Ticks - timeAct[readch].Ticks) / TimeSpan.TicksPerMillisecond, n);
                  timeAct[readch] = timeVal;
                  lastState[readch] = state;
                }
              }
              break;
            case "9950":
              blogStartMess = false;
              // The new state comes from bits 0 and 1 of the index digits. Example: 3 gives
              // State_Error and 2 gives State_Manual. 0 or 1 give State_Manual, or State_Off when
              // the channel is already State_Off.
              TimeLogState statebl = lastState[readch];
              CMath.IntBits mc = new CMath.IntBits(readindex);
              if (mc[0] == false)
              {
                statebl = TimeLogState.State_Manual;
              }
              else
              {
                statebl = TimeLogState.State_Error;
              }
              if (mc[1] == false)
              {
                if (lastState[readch] != TimeLogState.State_Off)
                {
                  statebl = TimeLogState.State_Manual;
                }
                else
                {
                  statebl = TimeLogState.State_Off;
                }
              }

              // manualBack9950 stays true when the state does not change. Below, it decides
              // whether a drop of the ready flag closes only channel 0's span or the used
              // channels' spans.
              bool manualBack9950 = true;
              if (lastState[readch] != statebl)
              {
                manualBack9950 = false;
                if (timeLogDiagram.Items.Count == 0)
                {
                  timeLogDiagram.Items.Add(timeVal.ToString("yyyy.MM.dd"), timeVal.DayOfWeek == DayOfWeek.Sunday);
                  timeAct[0] = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                  timeActstart = timeAct[0];
                  for (int i = 1; i <= Config.NumberOfChannels; i++)
                  {
                    timeAct[i] = timeAct[0];
                  }
                }

                // Each midnight crossed splits the used channels' spans before the change is
                // written.
                if (timeVal.Ticks > timeActstart.AddDays(1.0).Ticks)
                {
                  while (timeVal.Ticks > timeActstart.AddDays(1.0).Ticks)
                  {
                    timeActNextDaystart = timeActstart.AddDays(1.0);
                    for (int i = 1; i <= Config.NumberOfChannels; i++)
                    {
                      if (i <= AlnoTo.Parameters.Params.NumbOfUsedChannels)
                      {
                        timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                          (short)i, lastState[i], (timeActNextDaystart.Ticks - timeAct[i].Ticks) / TimeSpan.TicksPerMillisecond, n);
                      }
                      timeAct[i] = new DateTime(timeActNextDaystart.Year, timeActNextDaystart.Month, timeActNextDaystart.Day, 0, 0, 0);
                    }
                    timeActstart = timeActstart.AddDays(1.0);
                    timeAct[readch] = new DateTime(timeActstart.Year, timeActstart.Month, timeActstart.Day, 0, 0, 0);
                    timeLogDiagram.Items.Add(timeActstart.ToString("yyyy.MM.dd"),
                      timeActstart.DayOfWeek == DayOfWeek.Sunday);
                  }
                  timeAct[readch] = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                }
                // For channel 0, its own span is written unless it was State_Error, in which case
                // every channel's span is written. A move to State_Manual also drops each
                // channel's Recover variant back to the plain state.
                if (readch == 0)
                {
                  if (lastState[readch] != TimeLogState.State_Error)
                  {
                    timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                      (short)readch, lastState[readch], (timeVal.Ticks - timeAct[readch].Ticks) / TimeSpan.TicksPerMillisecond, n);
                  }
                  for (int i = 1; i <= Config.NumberOfChannels; i++)
                  {
                    if (lastState[readch] == TimeLogState.State_Error)
                    {
                      timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                        (short)i, lastState[i], (timeVal.Ticks - timeAct[i].Ticks) / TimeSpan.TicksPerMillisecond, n);
                    }
                    timeAct[i] = timeVal;

                    if (statebl == TimeLogState.State_Manual)
                    {
                      if (lastState[i] == TimeLogState.State_Start_Recover)
                      {
                        lastState[i] = TimeLogState.State_Start;
                      }
                      else
                      if (lastState[i] == TimeLogState.State_Feed_Recover)
                      {
                        lastState[i] = TimeLogState.State_Feed;
                      }
                      else
                      if (lastState[i] == TimeLogState.State_Hold_Recover)
                      {
                        lastState[i] = TimeLogState.State_Hold;
                      }
                    }
                  }
                }
                else
                {
                  timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                    (short)readch, lastState[readch], (timeVal.Ticks - timeAct[readch].Ticks) / TimeSpan.TicksPerMillisecond, n);
                }
                timeAct[readch] = timeVal;
                lastState[readch] = statebl;
                if (readch == 1)
                {
                  timeAct[0] = timeVal;
                }
              }
              // blogNCready follows bit 1 of the index digits, and a change to true only stores
              // it. A change to false splits the open spans at timeVal without changing any state:
              // only channel 0's span when this entry left channel 0 in State_Manual unchanged,
              // otherwise each used channel's span.
              if (blogNCready != mc[1])
              {
                blogNCready = mc[1];
                if (mc[1])
                {
                  //NC is ready to start
                }
                else
                {
                  //NC is not ready
                  if ((readch == 0) && manualBack9950 && (lastState[0] == TimeLogState.State_Manual))
                  {
                    timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                      (short)0, lastState[0], (timeVal.Ticks - timeAct[0].Ticks) / TimeSpan.TicksPerMillisecond, n);
                    timeAct[readch] = timeVal;
                    for (int i = 1; i <= Config.NumberOfChannels; i++)
                    {
                      timeAct[i] = timeVal;
                    }
                  }
                  else
                  {
                    for (int i = 1; i <= Config.NumberOfChannels; i++)
                    {
                      if (i <= AlnoTo.Parameters.Params.NumbOfUsedChannels)
                      {
                        timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                          (short)i, lastState[i], (timeVal.Ticks - timeAct[i].Ticks) / TimeSpan.TicksPerMillisecond, n);
                      }
                      timeAct[i] = timeVal;
                    }
                  }
                }
              }
              break;
            case "9901":
            case "8952":
              blogStartMess = false;
              bool fromInFeedByString = false;
              TimeLogState state9901 = lastState[readch];
              // Code "8952" takes its state from a hexadecimal word after "0x" instead of from
              // text; without "0x", the call returns before timeValLast is updated. It also sets
              // blogNCside, which enables "8951" and changes how "900000" is handled at midnight.
              if (type.Substring(0, 4) == "8952")
              {
                int test9901 = 0;

                int ien1 = texttimeMes.IndexOf("0x");
                if (ien1 != -1)
                {
                  string scol = texttimeMes.Substring(ien1 + 2).Replace("\r\n", "");
                  ien1 = scol.IndexOf(" ");
                  if (ien1 > -1)
                  {
                    scol = scol.Substring(0, ien1);
                  }
                  // Example: the text "... 0x0180 more" gives "0180" and the value 384, which has
                  // bits 7 and 8 set. An invalid hex word throws and ends the call through the
                  // outer catch.
                  test9901 = int.Parse(scol, System.Globalization.NumberStyles.HexNumber);
                }
                else
                {
                  return;
                }

                blogNCside = true;
                fromInFeedByString = true;
                // Bits 0 and 1 are replaced by those saved from the last "8951" index.
                CMath.IntBits vstart = new CMath.IntBits(test9901);
                vstart[0] = bitStartSave[0];
                vstart[1] = bitStartSave[1];
                // Each set bit below overrides the ones before it, so the last match wins. Bits 2
                // to 5 give State_Hold, bit 6 State_Edit, bit 7 start, bit 8 feed and bit 15
                // State_Mode, with start and feed taking the Recover variant when bit 0 is set. In
                // the example, bit 8 wins and gives State_Feed, or State_Feed_Recover when bit 0
                // came from bitStartSave. With no listed bit set, the current state is kept.
                if (vstart[2])
                {
                  state9901 = TimeLogState.State_Hold;
                }
                if (vstart[3])
                {
                  state9901 = TimeLogState.State_Hold;
                }
                if (vstart[4])
                {
                  state9901 = TimeLogState.State_Hold;
                }
                if (vstart[5])
                {
                  state9901 = TimeLogState.State_Hold;
                }
                if (vstart[6])
                {
                  state9901 = TimeLogState.State_Edit;
                }
                if (vstart[7])
                {
                  if (vstart[0])
                  {
                    state9901 = TimeLogState.State_Start_Recover;
                  }
                  else
                  {
                    state9901 = TimeLogState.State_Start;
                  }
                }
                if (vstart[8])
                {
                  if (vstart[0])
                  {
                    state9901 = TimeLogState.State_Feed_Recover;
                  }
                  else
                  {
                    state9901 = TimeLogState.State_Feed;
                  }
                }
                if (vstart[15])
                {
                  state9901 = TimeLogState.State_Mode;
                }
              }

              // Index digits 0 or 1 change the channel's state. For "9901", the state comes from
              // the first word of the text; an unknown word keeps the current state, so nothing is
              // written.
              if ((readindex == 0) || (readindex == 1))/*McMode*/
              {
                TimeLogState stateRead9901 = state9901;
                if (fromInFeedByString == false)
                {
                  data = texttimeMes.TrimEnd('\n');
                  data = data.TrimEnd('\r');
                  // A leading two-character "W:" or "A:" word is skipped. Example: "W: EDIT x y"
                  // becomes "EDIT x y".
                  int i993 = data.IndexOf(" ");
                  if (i993 == 2)
                  {
                    string s993 = data.Substring(0, i993);
                    if ((s993 == "W:") || (s993 == "A:"))
                    {
                      data = data.Substring(i993 + 1);
                      i993 = data.IndexOf(" ");
                    }
                  }
                  if (i993 != -1)
                  {
                    // When a third word follows, the first two words are checked for " TEST", with
                    // " TESZT" rewritten to it first. A match yields State_Mode and empties data,
                    // so the word switch below matches nothing. Example: "AUTM TEST x" gives
                    // State_Mode, while "AUTM TEST" alone falls through to the word AUTM.
                    i993 = data.IndexOf(" ", i993 + 1);
                    if (i993 != -1)
                    {
                      data = data.Substring(0, i993);
                      data = data.Replace(" TESZT", " TEST");
                      if (data.IndexOf(" TEST") != -1)
                      {
                        stateRead9901 = TimeLogState.State_Mode;
                        data = "";
                      }
                    }
                    data = data.TrimEnd(' ');
                  }
                  i993 = data.IndexOf(" ");
                  if (i993 != -1)
                  {
                    data = data.Substring(0, i993);
                  }
                  // Each word maps to one state, and several words map to the same state.
                  switch (data)
                  {
                    case "EMG":
                    case "VÉSZ":
                      stateRead9901 = TimeLogState.State_Manual;
                      break;
                    case "MON":
                    case "GÉP":
                      stateRead9901 = TimeLogState.State_Error;
                      break;
                    case "EDIT":
                    case "SZERK":
                      stateRead9901 = TimeLogState.State_Edit;
                      break;
                    case "AUTM":
                      stateRead9901 = TimeLogState.State_Start;
                      break;
                    case "MDI":
                    case "KABV":
                      stateRead9901 = TimeLogState.State_Feed;
                      break;
                    case "JOG":
                    case "REF":
                    case "HNDL":
                    case "INCR":
                    case "MOZGAT":
                    case "KZKRK":
                    case "INKR":
                      stateRead9901 = TimeLogState.State_Hold;
                      break;
                  }
                }
                // On a change, the first day item is created if needed, and each midnight crossed
                // splits the used channels' spans before the change is written.
                if (lastState[readch] != stateRead9901)
                {
                  if (timeLogDiagram.Items.Count == 0)
                  {
                    timeLogDiagram.Items.Add(timeVal.ToString("yyyy.MM.dd"),
                      timeVal.DayOfWeek == DayOfWeek.Sunday);
                    timeAct[0] = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                    timeActstart = timeAct[0];
                    for (int i = 1; i <= Config.NumberOfChannels; i++)
                    {
                      timeAct[i] = timeAct[0];
                    }
                  }
                  if (timeVal.Ticks > timeActstart.AddDays(1.0).Ticks)
                  {
                    while (timeVal.Ticks > timeActstart.AddDays(1.0).Ticks)
                    {
                      timeActNextDaystart = timeActstart.AddDays(1.0);
                      for (int i = 1; i <= Config.NumberOfChannels; i++)
                      {
                        if (i <= AlnoTo.Parameters.Params.NumbOfUsedChannels)
                        {
                          timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                            (short)i, lastState[i], (timeActNextDaystart.Ticks - timeAct[i].Ticks) / TimeSpan.TicksPerMillisecond, n);
                        }
                        timeAct[i] = new DateTime(timeActNextDaystart.Year, timeActNextDaystart.Month,
                          timeActNextDaystart.Day, 0, 0, 0);
                      }
                      timeActstart = timeActstart.AddDays(1.0);
                      timeLogDiagram.Items.Add(timeActstart.ToString("yyyy.MM.dd"),
                        timeActstart.DayOfWeek == DayOfWeek.Sunday);
                    }
                    timeAct[readch] = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                  }
                  // A change on channel 0 first writes each used channel's span up to timeVal and
                  // restarts all channel spans there.
                  if (readch == 0)
                  {
                    for (int i = 1; i <= Config.NumberOfChannels; i++)
                    {
                      timeAct[0] = timeVal;
                      if (i <= AlnoTo.Parameters.Params.NumbOfUsedChannels)
                      {
                        timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                          (short)i, lastState[i], (timeVal.Ticks - timeAct[i].Ticks) / TimeSpan.TicksPerMillisecond, n);
                      }
                      timeAct[i] = timeVal;
                    }
                  }
                  // The channel's own span is written unless channel 0 is State_Manual and this is
                  // not channel 0. Channel 1 then also moves channel 0's start, again only when
                  // channel 0 is not State_Manual.
                  if ((readch == 0) || (lastState[0] != TimeLogState.State_Manual))
                  {
                    timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                      (short)readch, lastState[readch], (timeVal.Ticks - timeAct[readch].Ticks) / TimeSpan.TicksPerMillisecond, n);
                  }
                  timeAct[readch] = timeVal;
                  lastState[readch] = stateRead9901;
                  if ((readch == 1) && (lastState[0] != TimeLogState.State_Manual))
                  {
                    timeAct[0] = timeVal;
                  }
                }
              }
              // Index digits 3, for a channel in the start family, switch between State_Start and
              // State_Start_Recover. For "9901", a first word of exactly START gives
              // State_Start_Recover and any other word gives State_Start. For "8952", the
              // bit-derived state is used as is.
              if ((readindex == 3) && ((lastState[readch] == TimeLogState.State_Start) ||
                  (lastState[readch] == TimeLogState.State_Start_Recover)))
              {
                TimeLogState statePartsCount = state9901;
                if (fromInFeedByString == false)
                {
                  data = texttimeMes.TrimEnd('\n');
                  data = data.TrimEnd('\r');
                  data = data.TrimEnd(' ');
                  int i993 = data.IndexOf(" ");
                  if (i993 > -1)
                  {
                    data = data.Substring(0, i993);
                  }
                  if (data.Length == "START".Length)
                  {
                    if (data == "START")
                    {
                      statePartsCount = TimeLogState.State_Start_Recover;
                    }
                    else
                    {
                      statePartsCount = TimeLogState.State_Start;
                    }
                  }
                  else
                  {
                    statePartsCount = TimeLogState.State_Start;
                  }
                }
                if (lastState[readch] != statePartsCount)
                {
                  if (timeLogDiagram.Items.Count == 0)
                  {
                    timeLogDiagram.Items.Add(timeVal.ToString("yyyy.MM.dd"),
                      timeVal.DayOfWeek == DayOfWeek.Sunday);
                    timeAct[0] = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                    timeActstart = timeAct[0];
                    for (int i = 1; i <= Config.NumberOfChannels; i++)
                    {
                      timeAct[i] = timeAct[0];
                    }
                  }
                  if (timeVal.Ticks > timeActstart.AddDays(1.0).Ticks)
                  {
                    while (timeVal.Ticks > timeActstart.AddDays(1.0).Ticks)
                    {
                      timeActNextDaystart = timeActstart.AddDays(1.0);
                      for (int i = 1; i <= Config.NumberOfChannels; i++)
                      {
                        if (i <= AlnoTo.Parameters.Params.NumbOfUsedChannels)
                        {
                          timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                            (short)i, lastState[i], (timeActNextDaystart.Ticks - timeAct[i].Ticks) / TimeSpan.TicksPerMillisecond, n);
                        }
                        timeAct[i] = new DateTime(timeActNextDaystart.Year, timeActNextDaystart.Month,
                          timeActNextDaystart.Day, 0, 0, 0);
                      }
                      timeActstart = timeActstart.AddDays(1.0);
                      timeAct[readch] = new DateTime(timeActstart.Year, timeActstart.Month, timeActstart.Day, 0, 0, 0);
                      timeLogDiagram.Items.Add(timeActstart.ToString("yyyy.MM.dd"),
                        timeActstart.DayOfWeek == DayOfWeek.Sunday);
                    }
                    timeAct[readch] = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                  }
                  timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                    (short)readch, lastState[readch], (timeVal.Ticks - timeAct[readch].Ticks) / TimeSpan.TicksPerMillisecond, n);
                  timeAct[readch] = timeVal;
                  lastState[readch] = statePartsCount;
                }
              }
              break;
            case "9004":
            case "9005":
            case "9009":
              blogStartMess = false;
              // Codes "9004", "9005" and "9009" turn the channel State_Off after writing its span.
              // For channel 0, each used channel's span is also written, as State_Manual when
              // channel 0 is State_Manual. Nothing is written for a channel that is already
              // State_Off.
              if (lastState[readch] != TimeLogState.State_Off)
              {
                if (timeLogDiagram.Items.Count == 0)
                {
                  timeLogDiagram.Items.Add(timeVal.ToString("yyyy.MM.dd"),
                    timeVal.DayOfWeek == DayOfWeek.Sunday);
                  timeAct[0] = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                  timeActstart = timeAct[0];
                  for (int i = 1; i <= Config.NumberOfChannels; i++)
                  {
                    timeAct[i] = timeAct[0];
                  }
                }
                if (readch == 0)
                {
                  if (AlnoTo.Parameters.Params.NumbOfUsedChannels > 0)
                  {
                    timeAct[0] = timeVal;
                  }
                  for (int i = 1; i <= Config.NumberOfChannels; i++)
                  {
                    if (i <= AlnoTo.Parameters.Params.NumbOfUsedChannels)
                    {
                      if (lastState[0] == TimeLogState.State_Manual)
                      {
                        timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                          (short)i, TimeLogState.State_Manual, (timeVal.Ticks - timeAct[i].Ticks) / TimeSpan.TicksPerMillisecond, n);
                      }
                      else
                      {
                        timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                          (short)i, lastState[i], (timeVal.Ticks - timeAct[i].Ticks) / TimeSpan.TicksPerMillisecond, n);
                      }
                    }
                    timeAct[i] = timeVal;
                  }
                }
                timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                  (short)readch, lastState[readch], (timeVal.Ticks - timeAct[readch].Ticks) / TimeSpan.TicksPerMillisecond, n);
                timeAct[readch] = timeVal;
                lastState[readch] = TimeLogState.State_Off;
              }
              break;
            case "9148":
              blogStartMess = false;
              // Code "9148" reports a parts count only while the channel is in the start family.
              // In any other state it just splits spans at midnight and may open the first
              // session.
              if (lastState[readch] == TimeLogState.State_Start ||
                  lastState[readch] == TimeLogState.State_Start_Recover)
              {
                if (timeVal.Ticks > timeActstart.AddDays(1.0).Ticks)
                {
                  while (timeVal.Ticks > timeActstart.AddDays(1.0).Ticks)
                  {
                    timeActNextDaystart = timeActstart.AddDays(1.0);
                    for (int i = 1; i <= Config.NumberOfChannels; i++)
                    {
                      if (i <= AlnoTo.Parameters.Params.NumbOfUsedChannels)
                      {
                        timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                          (short)i, lastState[i], (timeActNextDaystart.Ticks - timeAct[i].Ticks) / TimeSpan.TicksPerMillisecond, n);
                      }
                      timeAct[i] = new DateTime(timeActNextDaystart.Year, timeActNextDaystart.Month,
                        timeActNextDaystart.Day, 0, 0, 0);
                    }
                    timeActstart = timeActstart.AddDays(1.0);
                    timeAct[readch] = new DateTime(timeActstart.Year, timeActstart.Month, timeActstart.Day, 0, 0, 0);
                    timeLogDiagram.Items.Add(timeActstart.ToString("yyyy.MM.dd"),
                      timeActstart.DayOfWeek == DayOfWeek.Sunday);
                  }
                  timeAct[readch] = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                }
                string partsTime = "";
                string partsCount = "";
                // The count is the run of digits just before "(", and the time is the text inside
                // the parentheses. Example: "X 12 (1:02:03)" gives count 12 and time "1:02:03". A
                // non-numeric count throws, and the empty catch skips the parts data.
                if ((texttimeMes != null) && (texttimeMes.Length > 0))
                {
                  partsTime = texttimeMes;
                  int ip = partsTime.IndexOf("(");
                  if (ip > -1)
                  {
                    try
                    {
                      partsCount = partsTime.Substring(0, ip);
                      partsTime = partsTime.Substring(ip + 1);
                      partsCount = partsCount.TrimEnd(' ');
                      for (ip = partsCount.Length - 1; ip >= 0; ip--)
                      {
                        if ((partsCount[ip] < '0') || (partsCount[ip] > '9'))
                        {
                          break;
                        }
                      }
                      partsCount = partsCount.Substring(ip + 1);
                      int parts = Convert.ToInt32(partsCount);
                      // Only a count different from lastPartscount is reported. lastPartscount is
                      // updated before the time is parsed, so a bad time still uses up that count.
                      if (parts != lastPartscount)
                      {
                        lastPartscount = parts;
                        ip = partsTime.IndexOf(")");
                        if (ip > -1)
                        {
                          partsTime = partsTime.Substring(0, ip);
                        }
                        // If the first non-digit is a colon, it becomes a dot, which
                        // TimeSpan.Parse reads as the day separator. Example: "1:02:03" becomes
                        // "1.02:03", which is one day, two hours and three minutes; "90" has no
                        // non-digit and parses as 90 days.
                        for (ip = 0; ip < partsTime.Length; ip++)
                        {
                          if ((partsTime[ip] < '0') || (partsTime[ip] > '9'))
                          {
                            if (partsTime[ip] == ':')
                            {
                              partsTime = partsTime.Substring(0, ip) + "." + partsTime.Substring(ip + 1);
                            }
                            break;
                          }
                        }
                        TimeSpan partTime = TimeSpan.Parse(partsTime);
                        // The day number is the whole days from timeActfirst to timeActstart plus
                        // errorDayNr, the same index that ToolNext and PowerNext receive.
                        TimeSpan ctp = timeActstart.Subtract(timeActfirst);
                        timeLogDiagram.PartsNext(readch, partTime.Ticks, true, (int)ctp.TotalDays + errorDayNr);
                      }
                    }
                    catch
                    {
                    }
                  }
                }
              }
              else
              {
                // Outside the start family, an empty diagram gets its first day item. Each
                // midnight crossed then closes channel 0's span when it is State_Manual, otherwise
                // each used channel's span.
                if (timeLogDiagram.Items.Count == 0)
                {
                  timeLogDiagram.Items.Add(timeVal.ToString("yyyy.MM.dd"),
                    timeVal.DayOfWeek == DayOfWeek.Sunday);
                  timeAct[0] = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                  timeActstart = timeAct[0];
                  for (int i = 1; i <= Config.NumberOfChannels; i++)
                  {
                    timeAct[i] = timeAct[0];
                  }
                }
                if (timeVal.Ticks > timeActstart.AddDays(1.0).Ticks)
                {
                  while (timeVal.Ticks > timeActstart.AddDays(1.0).Ticks)
                  {
                    timeActNextDaystart = timeActstart.AddDays(1.0);
                    if (lastState[0] == TimeLogState.State_Manual)
                    {
                      timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                        (short)0, lastState[0], (timeActNextDaystart.Ticks - timeAct[0].Ticks) / TimeSpan.TicksPerMillisecond, n);
                      for (int i = 1; i <= Config.NumberOfChannels; i++)
                      {
                        timeAct[i] = new DateTime(timeActNextDaystart.Year, timeActNextDaystart.Month,
                          timeActNextDaystart.Day, 0, 0, 0);
                      }
                    }
                    else
                    {
                      for (int i = 1; i <= Config.NumberOfChannels; i++)
                      {
                        if (i <= AlnoTo.Parameters.Params.NumbOfUsedChannels)
                        {
                          timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                            (short)i, lastState[i], (timeActNextDaystart.Ticks - timeAct[i].Ticks) / TimeSpan.TicksPerMillisecond, n);
                        }
                        timeAct[i] = new DateTime(timeActNextDaystart.Year, timeActNextDaystart.Month,
                          timeActNextDaystart.Day, 0, 0, 0);
                      }
                    }
                    timeActstart = timeActstart.AddDays(1.0);
                    timeAct[readch] = new DateTime(timeActstart.Year, timeActstart.Month, timeActstart.Day, 0, 0, 0);
                    timeLogDiagram.Items.Add(timeActstart.ToString("yyyy.MM.dd"),
                      timeActstart.DayOfWeek == DayOfWeek.Sunday);
                  }
                  timeAct[readch] = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                  if (readch == 1)
                  {
                    timeAct[0] = timeAct[readch];
                  }
                }
                // If channel 0 is still State_None, its span is closed and channel 0 becomes
                // State_Error. Channels still in State_None follow, and all spans restart at
                // timeVal.
                if ((lastState[0] == TimeLogState.State_None) && (timeLogDiagram.Items.Count > 0))
                {
                  timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                    (short)0, lastState[0], (timeVal.Ticks - timeAct[0].Ticks) / TimeSpan.TicksPerMillisecond, n);
                  timeAct[0] = timeVal;
                  lastState[0] = TimeLogState.State_Error;
                  for (int i = 1; i <= Config.NumberOfChannels; i++)
                  {
                    timeAct[i] = timeVal;
                    if (lastState[i] == TimeLogState.State_None)
                    {
                      lastState[i] = TimeLogState.State_Error;
                    }
                  }
                }
              }
              break;
            case "8604":
              // Code "8604" opens the first session when channel 0 is State_None: channel 0's
              // State_None span is written and channel 0 becomes State_Error. On an empty diagram,
              // the channels are also set to State_Error.
              if (lastState[0] == TimeLogState.State_None)
              {
                if (timeLogDiagram.Items.Count == 0)
                {
                  timeLogDiagram.Items.Add(timeVal.ToString("yyyy.MM.dd"),
                    timeVal.DayOfWeek == DayOfWeek.Sunday);
                  timeAct[0] = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                  timeActstart = timeAct[0];
                  for (int i = 1; i <= Config.NumberOfChannels; i++)
                  {
                    timeAct[i] = timeVal;
                    lastState[i] = TimeLogState.State_Error;
                  }
                }
                timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                  (short)0, lastState[0], (timeVal.Ticks - timeAct[0].Ticks) / TimeSpan.TicksPerMillisecond, n);
                timeAct[0] = timeVal;
                lastState[0] = TimeLogState.State_Error;
              }
              bool toolStart = (lastState[readch] == TimeLogState.State_Start) ||
                               (lastState[readch] == TimeLogState.State_Start_Recover);
              TimeSpan ctt = timeActstart.Subtract(timeActfirst);
              // ToolNext gets the channel, whether that channel is in the start family, and the
              // same day number as PartsNext.
              timeLogDiagram.ToolNext(readch, toolStart, (int)ctt.TotalDays + errorDayNr);
              break;
            case "9250":
            case "8350":
              // Codes "9250" and "8350" read the number between the nearest colon before "Wh" and
              // "Wh", converted with nfi. Example: "X: 12.5 Wh" yields " 12.5 ", trimmed to
              // "12.5". Text without "Wh" or without a number changes nothing, and a failed
              // conversion is skipped by the catch.
              bool feedcon = type.Substring(0, 4) == "8350";
              int powerpos = texttimeMes.IndexOf("Wh");
              if (powerpos > -1)
              {
                string power = "";
                int powerpos2 = texttimeMes.LastIndexOf(":", powerpos);
                if (powerpos2 > -1)
                {
                  power = texttimeMes.Substring(powerpos2 + 1, powerpos - powerpos2 - 1);
                }

                power = power.Trim(' ');
                if (power.Length > 0)
                {
                  try
                  {
                    // powerValBack is reset to 0 for each value. "9250" sets powerVal, and "8350"
                    // with a nonzero index sets powerValBack, so PowerNext receives the last
                    // stored powerVal together with either 0 or the new back value.
                    powerValBack = 0;
                    if (!feedcon)
                    {
                      powerVal = Convert.ToSingle(power, nfi);
                    }
                    else
                    {
                      //feed
                      if (readindex == 0)
                      {
                        // An "8350" entry with index 0 only stores powerVal for later entries. It
                        // sets timeValLast itself because the return skips the update at the end.
                        powerVal = Convert.ToSingle(power, nfi);
                        timeValLast = timeVal;
                        return;
                      }
                      else
                      {
                        powerValBack = Convert.ToSingle(power, nfi);
                      }
                    }

                    TimeSpan ctd = timeActstart.Subtract(timeActfirst);
                    timeLogDiagram.PowerNext(powerVal, powerValBack, (int)ctd.TotalDays + errorDayNr);
                  }
                  catch
                  {
                  }
                }
              }
              break;
            // Code "7000" is read only while bReadJogButton is set, and it only affects channel 1
            // while that channel is in the hold family. The hex word after "0x" is parsed as
            // unsigned; any of bits 8 to 15 makes the state State_Hold_Recover, and none makes it
            // State_Hold.
            case "7000":
              /*jog*/
              if (!bReadJogButton)
              {
                break;
              }
              int j7000 = texttimeMes.IndexOf("0x");
              if (j7000 == -1)
              {
                break;
              }
              string scol7000 = texttimeMes.Substring(j7000 + 2).Replace("\r\n", "");
              j7000 = scol7000.IndexOf(" ");
              if (j7000 > -1)
              {
                scol7000 = scol7000.Substring(0, j7000);
              }
              CMath.UIntBits iByte7000 = new CMath.UIntBits();
              iByte7000.IntNumber = UInt32.Parse(scol7000, System.Globalization.NumberStyles.HexNumber);
              int chJog = 1;
              if ((lastState[chJog] == TimeLogState.State_Hold) || (lastState[chJog] == TimeLogState.State_Hold_Recover))
              {
                TimeLogState stateJog = TimeLogState.State_Hold;
                if (iByte7000[8])
                {
                  stateJog = TimeLogState.State_Hold_Recover;
                }
                else if (iByte7000[9])
                {
                  stateJog = TimeLogState.State_Hold_Recover;
                }
                else if (iByte7000[10])
                {
                  stateJog = TimeLogState.State_Hold_Recover;
                }
                else if (iByte7000[11])
                {
                  stateJog = TimeLogState.State_Hold_Recover;
                }
                else if (iByte7000[12])
                {
                  stateJog = TimeLogState.State_Hold_Recover;
                }
                else if (iByte7000[13])
                {
                  stateJog = TimeLogState.State_Hold_Recover;
                }
                else if (iByte7000[14])
                {
                  stateJog = TimeLogState.State_Hold_Recover;
                }
                else if (iByte7000[15])
                {
                  stateJog = TimeLogState.State_Hold_Recover;
                }
                // bStayJog persists between calls. Bit 0 together with one of bits 8 to 15 sets
                // it, bit 1 clears it (even in the same word), and while it is set a plain
                // State_Hold is kept as State_Hold_Recover. Example: 0x0101 sets it; a following
                // 0x0000 still gives State_Hold_Recover; 0x0002 clears it and gives State_Hold.
                if ((iByte7000[0]) && (stateJog == TimeLogState.State_Hold_Recover))
                {
                  bStayJog = true;
                }
                if (iByte7000[1] && bStayJog)
                {
                  bStayJog = false;
                }
                if (bStayJog && (stateJog == TimeLogState.State_Hold))
                {
                  stateJog = TimeLogState.State_Hold_Recover;
                }
                // A change writes channel 1's old span up to timeVal into the last day item, which
                // this case does not create itself.
                if (stateJog != lastState[chJog])
                {
                  timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                        (short)chJog, lastState[chJog], (timeVal.Ticks - timeAct[chJog].Ticks) / TimeSpan.TicksPerMillisecond, n);
                  timeAct[chJog] = timeVal;
                  lastState[chJog] = stateJog;
                }
              }
              break;
            case "9190":
              // Code "9190" acts only with a parsed range whose end is after its start. Spans open
              // before the range are closed at conTimeStart: channel 0 alone when it is
              // State_Manual, otherwise each used channel. Then channel 0 gets a State_None span
              // from conTimeStart to timeVal, and every span restarts at timeVal.
              if ((!conera) || (conTimeEnd.Ticks <= conTimeStart.Ticks))
              {
                break;
              }
              if (lastState[0] == TimeLogState.State_Manual)
              {
                timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                  0, lastState[0], (conTimeStart.Ticks - timeAct[0].Ticks) / TimeSpan.TicksPerMillisecond, n);
                for (int i = 1; i <= Config.NumberOfChannels; i++)
                {
                  timeAct[i] = conTimeStart;
                }
              }
              else
              {
                for (int i = 1; i <= Config.NumberOfChannels; i++)
                {
                  if (i <= AlnoTo.Parameters.Params.NumbOfUsedChannels)
                  {
                    timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                      (short)i, lastState[i], (conTimeStart.Ticks - timeAct[i].Ticks) / TimeSpan.TicksPerMillisecond, n);
                  }
                  timeAct[i] = conTimeStart;
                }
              }
              timeAct[0] = conTimeStart;
              timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                0, TimeLogState.State_None, (timeVal.Ticks - timeAct[0].Ticks) / TimeSpan.TicksPerMillisecond, n);
              for (int i = 0; i <= Config.NumberOfChannels; i++)
              {
                timeAct[i] = timeVal;
              }
              break;
          }
          // Each coded entry that does not return early stores its time here. The next call's
          // backward-step test and any spans closed at timeValLast depend on this value.
          timeValLast = timeVal;
        }
      }
      catch
      {
      }
    }
    #endregion
  }
}
