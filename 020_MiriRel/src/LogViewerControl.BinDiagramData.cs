/*
 * Builds a per-day, per-channel time diagram from log messages, one message per call to
 * ReadBinDataForDiagram. For channel 0 and channels 1..Config.NumberOfChannels, lastState holds
 * each channel's current state and timeAct the time that state began, while timeValLast holds the
 * previous message time. When a state ends, an entry with the channel, that state, its length in
 * milliseconds and the viewer line count is appended to the newest day row of timeLogDiagram. Day
 * rows are added as message times pass midnight, a backward jump of over five seconds can restart
 * them, and parts, tool and feed values go to PartsNext, ToolNext and PowerNext.
 */
using static AlnoTo.Direct.Common.Messages;
using AlnoTo.Parameters;
using AlnoTo;
using System;
using System.Windows.Forms;
using TelmeDor;
using static TelmeDor.TimeLogDiagram;
using static TelmeDor.CMath;

namespace MiriRel
{
    public partial class LogViewerControl : UserControl
    {
        #region

        /// <summary>
        /// Decodes one message by the key Gr*1000+Nr after three shared steps: startup setup while
        /// the diagram has no day row, detection of a backward time jump, and splitting of open
        /// spans at each midnight passed. Every span length is end.Ticks minus start.Ticks divided
        /// by TimeSpan.TicksPerMillisecond, so 1.5 s, which is 15,000,000 ticks, gives 1500, and
        /// fractions of a millisecond are dropped. Each call compares iTime with timeValLast, which
        /// ends up equal to iTime on every path except the early return for the marker message.
        /// </summary>
        private void ReadBinDataForDiagram( tMessage iMessage, DateTime iTime)
        {
            try
            {
                // Every later step reads the message time from the field timeVal rather than from
                // iTime.
                timeVal = iTime;
                string Ps = "";
                int lineIndex = 0;
                // lineIndex is the number of lines the viewer holds when this message is read, or
                // 0 when there is no viewer; every diagram entry made during this call carries
                // this same value.
                if (velretorViewer1 != null) lineIndex = velretorViewer1.Lines.Count;

                // Marker message with Gr 9, Nr 999, Ind 99 and Ch 99: the open spans of channels
                // 1..N are closed at iTime when a day row exists, and every channel, channel 0
                // included, restarts at iTime without any state changing.
                if ((iMessage.Gr == 9) && (iMessage.Nr == 999) && (iMessage.Ind == 99) && (iMessage.Ch == 99))
                {
                    timeAct[0] = iTime;
                    for (int chnr = 1; chnr <= Config.NumberOfChannels; chnr++)
                    {
                        // An entry needs a day row; without one the channel is still restarted
                        // below, so its time up to the marker is dropped.
                        if (timeLogDiagram.Items.Count > 0)
                        {
                            // Example: a channel whose span began at 10:00:00 and a marker at
                            // 10:00:02.5 give an entry of 2500 ms in the channel's unchanged
                            // state.
                            timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                                (short)chnr, lastState[chnr],
                                (timeVal.Ticks - timeAct[chnr].Ticks) / TimeSpan.TicksPerMillisecond, lineIndex);
                        }

                        // timeAct[0] was set to iTime first, so all channels restart at the very
                        // same instant.
                        timeAct[chnr] = timeAct[0];
                    }
                    // Returns before timeValLast is updated, so the next message is still compared
                    // with the time of the message before the marker.
                    return;
                }
       
                // Ch values below 0 or above AlnoTo.Direct.Config.NumberOfChannels are treated as
                // channel 0 for the rest of the call, so a Ch of -1 updates timeAct[0] and
                // lastState[0].
                if (iMessage.Ch < 0 || iMessage.Ch > AlnoTo.Direct.Config.NumberOfChannels)
                    iMessage.Ch = 0;

                // readindex keeps Ind in a field; the keys 8951/9951, 9950 and 8952/9901 read
                // their bits or sub-code from it.
                readindex = iMessage.Ind;

                // Startup handling runs only while timeLogDiagram has no day row yet.
                if (timeLogDiagram.Items.Count == 0)
                {
                    //für startup
                    if (timeActfirst.Ticks == 0)
                    {
                        // A zero tick count means timeActfirst was never set: the day origin, the
                        // current day start and every timeAct become midnight of the message day,
                        // and timeValLast becomes the message time so the backward-jump test
                        // further down cannot fire on the first message.
                        timeActfirst = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                        timeValLast = timeVal;
                        timeActstart = timeActfirst;

                        //for init
                        timeAct[0] = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                        for (int i = 1; i <= Config.NumberOfChannels; i++)
                        {
                            timeAct[i] = timeAct[0];
                        }
                    }
                    // Any message except the keys 0 and 9000 starts the diagram while channel 0 is
                    // UNKNOWN: a day row is added, channel 0's UNKNOWN span from midnight to the
                    // message time is recorded, and all channels become RESET from the message
                    // time. Example: a first message at 08:30 records 30,600,000 ms of UNKNOWN on
                    // channel 0.
                    if ((iMessage.Gr != 0 && iMessage.Gr != 9) || iMessage.Nr != 0)
                    {
                        if (lastState[0] == TimeLogState.UNKNOWN)
                        {
                            //am anfang verzeichnen
                            timeLogDiagram.Items.Add(
                                timeVal.ToString("yyyy.MM.dd"), timeVal.DayOfWeek == DayOfWeek.Sunday);
                            timeAct[0] = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                            timeActstart = timeAct[0];
                            for (int i = 1; i <= Config.NumberOfChannels; i++)
                            {
                                // Channels 1..N start at the message time, not at midnight, so
                                // nothing before the first message is drawn for them.
                                timeAct[i] = timeVal;
                                lastState[i] = TimeLogState.RESET;
                            }

                            // timeAct[0] was just set to midnight, so this span covers the whole
                            // day up to the message.
                            timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add((short)0, lastState[0], (timeVal.Ticks - timeAct[0].Ticks) / TimeSpan.TicksPerMillisecond, lineIndex);
                        
                            timeAct[0] = timeVal;
                            // No path of this method sets a state back to UNKNOWN, so once channel
                            // 0 is RESET this startup branch no longer applies.
                            lastState[0] = TimeLogState.RESET;
                        }
                    }
                }
                // Keys are Gr*1000+Nr: Gr 9 with Nr 0 gives 9000 and Gr 9 with Nr 190 gives 9190;
                // the same formula drives the switch below.
                bool blogStart = (iMessage.Gr * 1000 + iMessage.Nr == 9000);
                bool blogTimelogMot = ((iMessage.Gr * 1000 + iMessage.Nr == 9190));
                // Both parsed times start as DateTime's minimum value and keep it when a 9190 text
                // has no '->' after its first character, in which case blogTimelogMot stays set.
                DateTime dtimelogmot = new DateTime();
                DateTime dtimelogvhr = dtimelogmot;
                if (blogTimelogMot)
                {
                    try
                    {
                        string datemot = "";
                        string datevhr = "";
                        // For a text 'P: T1 -> T2', datevhr is what follows the last '->' and
                        // datemot is what lies between the first ':' and that '->', each trimmed
                        // of spaces, giving 'T1' and 'T2'; both go through DateTime.Parse with the
                        // current culture.
                        int index = iMessage.Ps.LastIndexOf("->");
                        if (index > 0)
                        {
                            datevhr = iMessage.Ps.Remove(0, index + 2);
                            int ind = iMessage.Ps.IndexOf(":");
                            datemot = iMessage.Ps.Remove(0, ind + 1);
                            // datemot is a suffix of Ps, so cutting Ps.Length - index characters
                            // from its end removes exactly the '->' and everything after it.
                            datemot = datemot.Remove(datemot.Length - (iMessage.Ps.Length - index));
                            datemot = datemot.Trim(' ');
                            datevhr = datevhr.Trim(' ');
                            dtimelogmot = DateTime.Parse(datemot);
                            dtimelogvhr = DateTime.Parse(datevhr);
                            // Two equal times clear blogTimelogMot, so such a 9190 message is
                            // treated like any other key 9190 message without dates.
                            if (dtimelogmot == dtimelogvhr) blogTimelogMot = false;
                        }
                    }
                    catch
                    {
                        // A parse failure, including a null Ps, also clears blogTimelogMot.
                        blogTimelogMot = false;
                    }
                }

                //version für multienemndung
                if (blogStart)
                {
                    // Version text of a 9000 message: the word holding the first '.' is cut out of
                    // Ps; when Ps has no '.', its first word is used instead.
                    try
                    {
                        int index = -1;
                        string sitm = iMessage.Ps;
                        index = sitm.IndexOf(".");
                        if (index > -1)
                        {
                            index = sitm.LastIndexOf(" ", index);
                            if (index > -1)
                                sitm = sitm.Remove(0, index + 1);
                        }
                        index = sitm.IndexOf(" ");
                        if (index > -1)
                            sitm = sitm.Remove(index);
                        // Every 'D' is removed and everything from the first 'T' on is dropped
                        // before Version.Parse reads what is left.
                        sitm = sitm.Replace("D", "");

                        index = sitm.IndexOf("T");
                        if (index > -1)
                            sitm = sitm.Remove(index);
                        readVerNr = Version.Parse(sitm);
                    }
                    catch
                    {
                        // On any failure, a null Ps included, readVerNr becomes new Version(),
                        // which is 0.0.
                        readVerNr = new Version();
                    }
                }

                //if time is differnt the write time in the log_file 
                if (timeValLast.Ticks > timeVal.Ticks)
                {
                    //el kell dönteni hogy a memória time-ná nagyobb vagy sem
                    //ennek elõzményeként volt a -tíme
                    bool bbackTimeOk = false;
                    try
                    {
                        // bbackTimeOk is true when the clock went back by less than one day; only
                        // then do the states survive the restart below, while a jump of a day or
                        // more forces channels 1..N to PROGRAM_EDIT and channel 0 to NOPOWER.
                        TimeSpan ts = new TimeSpan(timeValLast.Ticks - timeVal.Ticks);
                        bbackTimeOk = ts.Ticks < TimeSpan.TicksPerDay;
                    }
                    catch
                    {
                    }

                    // Only backward jumps of more than five seconds (50,000,000 ticks) lead to a
                    // restart; smaller steps back pass with no special handling.
                    if ((timeValLast.Ticks - timeVal.Ticks) > 5 * TimeSpan.TicksPerSecond)
                    {
                        //ha timelogmot test volt akkor ez ne hajtsuk végre!!!
                        bool bchNOOK = false;
                        // For a 9190 message the restart is skipped when no used channel, channel
                        // 0 included, has a span start later than dtimelogvhr, the second time of
                        // its text. Example: all timeAct at 10:00 and dtimelogvhr at 10:05 give no
                        // later start, so the diagram is kept.
                        if (blogTimelogMot)
                        {
                            for (int chnr = 0; chnr <= Config.NumberOfChannels; chnr++)
                            {
                                if (chnr <= Params.NumbOfUsedChannels)
                                {
                                    if (!bchNOOK && ( timeAct[chnr].Ticks > dtimelogvhr.Ticks ))
                                    {
                                        //van szabad csatorna
                                        bchNOOK = true;
                                    }
                                }
                            }
                            // After the inversion bchNOOK is true when no such later start was
                            // found, which selects the branch that keeps the diagram.
                            bchNOOK = !bchNOOK;
                        }

                        // Restart after a backward jump: open spans are first closed at
                        // timeValLast, the previous message time, unless channel 0 is already
                        // NOPOWER.
                        if (!bchNOOK)
                        {
                            // Entries are made only for channels up to Params.NumbOfUsedChannels,
                            // but timeAct moves for every channel 1..Config.NumberOfChannels.
                            if (lastState[0] != TimeLogState.NOPOWER)
                            {
                                for (int chnr = 1; chnr <= Config.NumberOfChannels; chnr++)
                                {
                                    if (chnr <= Params.NumbOfUsedChannels)
                                    {
                                        timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                                            (short)chnr, lastState[chnr], (timeValLast.Ticks - timeAct[chnr].Ticks) / TimeSpan.TicksPerMillisecond, lineIndex);
                                    }
                                    timeAct[chnr] = timeValLast;
                                    // States are only replaced when the jump is a day or more;
                                    // smaller jumps keep each channel's state for the new day row.
                                    if (!bbackTimeOk)
                                        lastState[chnr] = TimeLogState.PROGRAM_EDIT;
                                }
                                timeAct[0] = timeValLast;
                                if (!bbackTimeOk)
                                    lastState[0] = TimeLogState.NOPOWER;

                            }
                            // The diagram then starts over on the message day: ItemClear(-1) is
                            // called, errorDayNr counts one more restart, strErrDay keeps the date
                            // of the first restart, and timeActfirst and timeActstart both become
                            // midnight. The new row, added with a third argument of true, receives
                            // channel 0's UNKNOWN span from that midnight to the message time.
                            timeAct[0] = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                            timeLogDiagram.ItemClear(-1);
                            errorDayNr++;
                            if (strErrDay.Length == 0)
                                strErrDay = timeAct[0].ToString("yyyy.MM.dd");
                            timeActstart = timeAct[0];
                            timeActfirst = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                            timeValLast = timeVal;
                            timeLogDiagram.Items.Add(
                                timeActstart.ToString("yyyy.MM.dd"), timeActstart.DayOfWeek == DayOfWeek.Sunday, true);

                            timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                                (short)0, TimeLogState.UNKNOWN,
                                (timeVal.Ticks - timeAct[0].Ticks) / TimeSpan.TicksPerMillisecond, lineIndex);

                            // This loop starts at 0, so channel 0 restarts at the message time
                            // together with the others.
                            for (int chnr = 0; chnr <= Config.NumberOfChannels; chnr++)
                            {
                                timeAct[chnr] = timeVal;
                            }
                        }
                        else
                        {
                            // Otherwise the diagram is kept and timeValLast takes dtimelogvhr
                            // until the end of the call sets it to timeVal.
                            timeValLast = dtimelogvhr;
                        }
                    }
                }
                // Midnight split: runs when the message lies more than one full day after
                // timeActstart. The comparison is strict, so with timeActstart at midnight a
                // message at exactly the next midnight stays on the current row and one a tick
                // later starts the next.
                if ((timeVal.Ticks > timeActstart.AddDays(1).Ticks) && (timeLogDiagram.Items.Count != 0))
                {
                    // A power message (key 0, or key 9000 while blogNCside is false) arriving past
                    // midnight first closes the open spans at timeValLast and sets channel 0 to
                    // NOPOWER and channels 1..N to PROGRAM_EDIT, so the loop below takes its
                    // branch for states at or below NOPOWER, which records no channel spans.
                    if (iMessage.Gr == 0 && iMessage.Nr == 0 && (lastState[0] != TimeLogState.NOPOWER) ||
                        ((!blogNCside) && iMessage.Gr == 9 && iMessage.Nr == 0 && (lastState[0] != TimeLogState.NOPOWER)))
                    {
                        // With channel 0 in EMG_STOP only channel 0's span is recorded; otherwise
                        // only the used channels' spans are.
                        if (lastState[0] == TimeLogState.EMG_STOP)
                        {
                            timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                                (short)0, lastState[0], (timeValLast.Ticks - timeAct[0].Ticks) / TimeSpan.TicksPerMillisecond, lineIndex);
                        }
                        for (int chnr = 1; chnr <= Config.NumberOfChannels; chnr++)
                        {
                            if (chnr <= Params.NumbOfUsedChannels  )
                            {
                                if(lastState[0] != TimeLogState.EMG_STOP)
                                {
                                    timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                                        (short)chnr, lastState[chnr], (timeValLast.Ticks - timeAct[chnr].Ticks) / TimeSpan.TicksPerMillisecond, lineIndex);
                                }
                            }

                            // Every channel 1..N restarts at timeValLast whether or not its span
                            // was written.
                            timeAct[chnr] = timeValLast;
                            lastState[chnr] = TimeLogState.PROGRAM_EDIT;
                        }

                        timeAct[0] = timeValLast;
                        lastState[0] = TimeLogState.NOPOWER;
                    }

                    // For a 9190 message the first pass closes the open spans at dtimelogmot, the
                    // first time of its text, before any midnight split; bMemErr lets this happen
                    // on the first pass only.
                    bool bMemErr = blogTimelogMot;
                    // One pass per midnight crossed: timeActstart at midnight of day 1 and a
                    // message at 06:00 on day 3 run two passes, adding the rows for day 2 and day
                    // 3.
                    while (timeVal.Ticks > timeActstart.AddDays(1).Ticks)
                    {
                        timeActNextDaystart = timeActstart.AddDays(1);
                        // The spans closed here end at dtimelogmot, not at midnight, and
                        // timeAct[0] moves there too.
                        if (bMemErr)
                        {
                            bMemErr = false;
                            if (lastState[0] == TimeLogState.EMG_STOP)
                            {
                                timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                                    (short)0, lastState[0], (dtimelogmot.Ticks - timeAct[0].Ticks) / TimeSpan.TicksPerMillisecond, lineIndex);
                            }
                            for (int chnr = 1; chnr <= Config.NumberOfChannels; chnr++)
                            {
                                if (chnr <= Params.NumbOfUsedChannels)
                                {
                                    if (lastState[0] != TimeLogState.EMG_STOP)
                                    {
                                        timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                                            (short)chnr, lastState[chnr],
                                            (dtimelogmot.Ticks - timeAct[chnr].Ticks) / TimeSpan.TicksPerMillisecond,
                                            lineIndex);
                                    }
                                }
                                timeAct[chnr] = dtimelogmot;
                            }
                            timeAct[0] = dtimelogmot;
                        }
                        
                        // For a 9190 message each span up to the next midnight is recorded on
                        // channel 0 as UNKNOWN, and channels 1..N restart at that midnight without
                        // entries of their own.
                        if (blogTimelogMot)
                        {
                            timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                                (short)0, TimeLogState.UNKNOWN,
                                (timeActNextDaystart.Ticks - timeAct[0].Ticks) / TimeSpan.TicksPerMillisecond,
                                lineIndex);
                            for (int chnr = 1; chnr <= Config.NumberOfChannels; chnr++)
                            {
                                timeAct[chnr] = new DateTime(timeActNextDaystart.Year, timeActNextDaystart.Month, timeActNextDaystart.Day, 0, 0, 0);
                            }
                        }
                        else
                        {
                            //am anfang verzeichnen
                            if (lastState[0] == TimeLogState.EMG_STOP || lastState[0] <= TimeLogState.NOPOWER)
                            {
                                // When channel 0 is EMG_STOP or ordered at or below NOPOWER in
                                // TimeLogState, only an EMG_STOP span of channel 0 is recorded at
                                // midnight; the other channels record nothing and simply restart
                                // at midnight.
                                if (lastState[0] == TimeLogState.EMG_STOP)
                                {
                                    timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                                        (short)0, lastState[0],
                                        (timeActNextDaystart.Ticks - timeAct[0].Ticks) / TimeSpan.TicksPerMillisecond,
                                        lineIndex);
                                }
                                for (int chnr = 1; chnr <= Config.NumberOfChannels; chnr++)
                                {
                                    timeAct[chnr] = new DateTime(timeActNextDaystart.Year, timeActNextDaystart.Month, timeActNextDaystart.Day, 0, 0, 0);
                                }
                            }
                            else
                            {
                                // Otherwise each used channel's span is closed at midnight in its
                                // current state, and that state carries over into the new day.
                                for (int chnr = 1; chnr <= Config.NumberOfChannels; chnr++)
                                {
                                    if (chnr <= Params.NumbOfUsedChannels)
                                    {
                                        timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                                            (short)chnr, lastState[chnr],
                                            (timeActNextDaystart.Ticks - timeAct[chnr].Ticks) / TimeSpan.TicksPerMillisecond,
                                            lineIndex);
                                    }
                                    timeAct[chnr] = new DateTime(timeActNextDaystart.Year, timeActNextDaystart.Month, timeActNextDaystart.Day, 0, 0, 0);
                                }
                            }
                        }

                        // The message channel restarts at the new midnight and the new day row is
                        // added.
                        timeActstart = timeActstart.AddDays(1);
                        timeAct[iMessage.Ch] = new DateTime(timeActstart.Year, timeActstart.Month, timeActstart.Day, 0, 0, 0);
                        timeLogDiagram.Items.Add(timeActstart.ToString("yyyy.MM.dd"), timeActstart.DayOfWeek == DayOfWeek.Sunday);
                        // Channel 0 follows channel 1 here only when the message itself is for
                        // channel 1.
                        if (iMessage.Ch == 1)
                            timeAct[0] = timeAct[1];
                    }
                        
                    // After the loop the message channel restarts at midnight of the message day,
                    // so the span recorded below covers this day only.
                    timeAct[iMessage.Ch] = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                    // For a 9190 message whose second time falls inside the current day, channel
                    // 0's span up to that time is recorded as UNKNOWN and all channels restart
                    // there.
                    if(blogTimelogMot)
                    {
                        //ha a timelogfile-ban volt a hiba akkor ezt be kell állitani
                        if (dtimelogvhr.Ticks > timeActstart.Ticks && dtimelogvhr.Ticks < timeActstart.AddDays(1).Ticks)
                        {
                            timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                                (short)0, TimeLogState.UNKNOWN,
                                (dtimelogvhr.Ticks - timeAct[0].Ticks) / TimeSpan.TicksPerMillisecond,
                                lineIndex);
                            for (int chnr = 0; chnr <= Config.NumberOfChannels; chnr++)
                            {
                                timeAct[chnr] = dtimelogvhr;
                            }
                        }
                    }
                    //ley kellett ezter venni!!!
                    if (iMessage.Ch == 0)
                    {
                        //bel kell venni az SW_OFF -t
                        if (lastState[iMessage.Ch] != TimeLogState.RESET)
                        {
                            // Channel 0 message past midnight: unless channel 0 is RESET its span
                            // up to the message is recorded, as UNKNOWN when its state is ordered
                            // at or below NOPOWER and otherwise with lastState[readch].
                            if (lastState[iMessage.Ch] <= TimeLogState.NOPOWER)
                            {
                                //így hozzáadják a vezérlés elindulását
                                timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                                    (short)iMessage.Ch, TimeLogState.UNKNOWN,
                                    (timeVal.Ticks - timeAct[iMessage.Ch].Ticks) / TimeSpan.TicksPerMillisecond,
                                    lineIndex);
                            }
                            else
                            {
                                timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                                    (short)iMessage.Ch, lastState[readch],
                                    (timeVal.Ticks - timeAct[iMessage.Ch].Ticks) / TimeSpan.TicksPerMillisecond,
                                    lineIndex);
                            }
                        }

                        // Channel spans are recorded only while channel 0 is RESET, but channels
                        // 1..N restart at the message time in every case.
                        for (int chnr = 1; chnr <= Config.NumberOfChannels; chnr++)
                        {
                            //am anfang verzeichnen
                            if (lastState[iMessage.Ch] == TimeLogState.RESET)
                            {
                                timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                                    (short)chnr, lastState[chnr],
                                    (timeVal.Ticks - timeAct[chnr].Ticks) / TimeSpan.TicksPerMillisecond,
                                    lineIndex);
                            }
                            timeAct[chnr] = timeVal;
                        }
                    }
                    else
                    {
                        // A message for channels 1..N records only that channel's span up to the
                        // message time.
                        timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                            (short)iMessage.Ch, lastState[iMessage.Ch],
                            (timeVal.Ticks - timeAct[iMessage.Ch].Ticks) / TimeSpan.TicksPerMillisecond,
                            lineIndex);
                    }

                    // As elsewhere in this method, a message on channel 1 also moves timeAct[0].
                    timeAct[iMessage.Ch] = timeVal;
                    if (iMessage.Ch == 1)
                        timeAct[0] = timeVal;
                }

                // Each case below handles one key Gr*1000+Nr; keys not listed change nothing here,
                // and only timeValLast is updated at the end.
                switch (iMessage.Gr * 1000 + iMessage.Nr)
                {
                    // Keys 0 and 9000 are power messages. Afterwards channel 0 is NOPOWER after
                    // key 0 and EMG_STOP after key 9000, all other channels are PROGRAM_EDIT, and
                    // every channel restarts at the message time.
                    case 0:         //power
                    case 9000:
                    {
                        // Only key 0 clears blogNCready; key 9000 leaves it as it was.
                        if (iMessage.Gr == 0)
                        {
                            //NC Side is off
                            blogNCready = false;
                        }
                        // When channel 0 is not already NOPOWER (and, for key 0, not UNKNOWN
                        // either), the time since the previous message is treated as power-off:
                        // open spans are closed at timeValLast and channel 0 becomes NOPOWER from
                        // there.
                        if (( (iMessage.Gr == 9) && (lastState[0] != TimeLogState.NOPOWER) )
                            || ( ( iMessage.Gr == 0  ) && ( lastState[0] != TimeLogState.NOPOWER ) 
                               && ( lastState[0] != TimeLogState.UNKNOWN) ) )
                        {

                            // lastPartscount is reset to -1 along with the first row, so the next
                            // 9148 count, always 0 or more, differs from it and reaches PartsNext.
                            if (timeLogDiagram.Items.Count == 0)
                            {
                                lastPartscount = -1;
                                timeLogDiagram.Items.Add(
                                    timeVal.ToString("yyyy.MM.dd"), timeVal.DayOfWeek == DayOfWeek.Sunday);
                                timeAct[0] = new DateTime( timeVal.Year, timeVal.Month, timeVal.Day,0,0,0 );
                            }

                            // blogOk picks which spans are written: channel 0's when it is
                            // EMG_STOP or UNKNOWN, otherwise the used channels'. Example: channel
                            // 0 RESET with channel 1 in AUTOMATIC_START writes only channel 1's
                            // span.
                            bool blogOk = true;
                            if (lastState[0] == TimeLogState.EMG_STOP || lastState[0] == TimeLogState.UNKNOWN )
                            {
                                timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                                    (short)0, lastState[0],
                                    (timeValLast.Ticks - timeAct[0].Ticks) / TimeSpan.TicksPerMillisecond,
                                    lineIndex);
                            }
                            else
                            {
                                blogOk = false;
                            }
                            // Every channel 1..N restarts at timeValLast in PROGRAM_EDIT whether
                            // or not its span was written.
                            for (int chnr = 1; chnr <= Config.NumberOfChannels; chnr++)
                            {
                                //estehlet hogy MEMORYRESET -be kell venni!!
                                if (chnr <= Params.NumbOfUsedChannels)
                                {
                                    if(!blogOk)
                                    {
                                        timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                                            (short)chnr, lastState[chnr],
                                            (timeValLast.Ticks - timeAct[chnr].Ticks) / TimeSpan.TicksPerMillisecond,
                                            lineIndex);
                                    }
                                }

                                timeAct[chnr] = timeValLast;
                                lastState[chnr] = TimeLogState.PROGRAM_EDIT;
                            }

                            timeAct[0] = timeValLast;
                            lastState[0] = TimeLogState.NOPOWER;
                        }
                        //timelog starttpower

                        if (timeLogDiagram.Items.Count == 0)
                        {
                            // First row for this power message; channel 0 then starts at midnight
                            // of the message day.
                            lastPartscount = -1;
                            timeLogDiagram.Items.Add(
                                timeVal.ToString("yyyy.MM.dd"),
                                timeVal.DayOfWeek == DayOfWeek.Sunday);
                            timeAct[0] = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                        }
                        else if (timeVal.Ticks > timeActstart.AddDays(1).Ticks)
                        {
                            // Rows for passed midnights are added without any entries, and channel
                            // 0 restarts at midnight of the message day.
                            while (timeVal.Ticks > timeActstart.AddDays(1).Ticks)
                            {
                                timeActstart = timeActstart.AddDays(1);
                                timeLogDiagram.Items.Add(
                                    timeActstart.ToString("yyyy.MM.dd"),
                                    timeActstart.DayOfWeek == DayOfWeek.Sunday);
                            }
                            timeAct[0] = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                        }

                        // If channel 0's start lies after the message, the diagram restarts on the
                        // message day as after a backward jump, with ItemClear(-1), errorDayNr,
                        // strErrDay and an UNKNOWN span from midnight; unlike that restart,
                        // timeActfirst is left unchanged.
                        if (timeAct[0].Ticks > timeVal.Ticks)
                        {
                            timeAct[0] = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                            timeLogDiagram.ItemClear(-1);
                            errorDayNr++;
                            if (strErrDay.Length == 0)
                                strErrDay = timeAct[0].ToString("yyyy.MM.dd");
                            timeActstart = timeAct[0];
                            timeValLast = timeVal;
                            timeLogDiagram.Items.Add(
                                timeActstart.ToString("yyyy.MM.dd"),
                                timeActstart.DayOfWeek == DayOfWeek.Sunday,true);

                            timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                                (short)0, TimeLogState.UNKNOWN,
                                (timeVal.Ticks - timeAct[0].Ticks) / TimeSpan.TicksPerMillisecond,
                                lineIndex);

                            for (int chnr = 0; chnr <= Config.NumberOfChannels; chnr++)
                            {
                                timeAct[chnr] = timeVal;
                            }
                        }

                        //power off
                        if (iMessage.Gr == 0)
                        {
                            // Key 0 records channel 0's span since timeAct[0] as UNKNOWN.
                            timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                                (short)0, TimeLogState.UNKNOWN,
                                (timeVal.Ticks - timeAct[0].Ticks) / TimeSpan.TicksPerMillisecond,
                                lineIndex);

                        }
                        
                        else if (timeVal.Ticks != timeAct[0].Ticks)
                        {
                            // For key 9000 a non-zero span since channel 0's start is recorded as
                            // EMG_STOP when blogStartMess is still set from a key 0 message,
                            // otherwise as UNKNOWN.
                            if (blogStartMess)
                            {
                                timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                                    (short)0, TimeLogState.EMG_STOP,
                                    (timeVal.Ticks - timeAct[0].Ticks) / TimeSpan.TicksPerMillisecond,
                                    lineIndex);
                            }
                            else
                            {
                                timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                                    (short)0, TimeLogState.UNKNOWN,
                                    (timeVal.Ticks - timeAct[0].Ticks) / TimeSpan.TicksPerMillisecond,
                                    lineIndex);
                            }
                        }

                        // blogStartMess stays true until a later key 9000, 8951/9951, 9950,
                        // 8952/9901, 9004/9005/9009 or 9148 message clears it.
                        blogStartMess = (iMessage.Gr == 0);

                        timeAct[0] = timeVal;
                        lastState[0] = TimeLogState.EMG_STOP;
                        if(blogStartMess)
                            lastState[0] = TimeLogState.NOPOWER;
                        // timeActstart is realigned to midnight of the message day, so later
                        // midnight checks count from this day.
                        timeActstart = new DateTime(timeAct[0].Year, timeAct[0].Month, timeAct[0].Day);
                        for (int chnr = 1; chnr <= Config.NumberOfChannels; chnr++)
                        {
                            timeAct[chnr] = timeAct[0];
                            lastState[chnr] = TimeLogState.PROGRAM_EDIT;
                        }
                        // Clearing bitStartSave drops the bits saved by the last 8951 message,
                        // which 8952 messages copy into their bits 0 and 1.
                        bitStartSave.IntNumber = 0;
                        break;
                    }
                    // Keys 8951 and 9951 switch a channel between a mode and its TEST form by bit
                    // 0 of Ind; key 8951 also saves Ind in bitStartSave for later 8952 messages.
                    case 8951:
                    case 9951:
                    {
                        blogStartMess = false;
                        if (iMessage.Gr * 1000 + iMessage.Nr == 8951)
                            bitStartSave.IntNumber = readindex;
                        // bchmode is '1', '2' or '3' for the automatic, keyboard-command or
                        // feed-hold family of the current state and '0' for none.
                        char bchmode = '0';

                        if (lastState[iMessage.Ch] == TimeLogState.AUTOMATIC_START ||
                            lastState[iMessage.Ch] == TimeLogState.AUTOMATIC_TEST)
                            bchmode = '1';
                        if (lastState[iMessage.Ch] == TimeLogState.KEY_BOARD_COMMAND ||
                            lastState[iMessage.Ch] == TimeLogState.KEY_BOARD_COMMAND_TEST)
                            bchmode = '2';
                        if (lastState[iMessage.Ch] == TimeLogState.FEED_HOLD ||
                            lastState[iMessage.Ch] == TimeLogState.FEED_HOLD_TEST)
                            bchmode = '3';

                        // A channel in any other state is left as it is and the case ends without
                        // an entry.
                        if (bchmode <= '0')
                            break;

                        IntBits bits = new IntBits(readindex);
                        TimeLogState bmodestate = lastState[iMessage.Ch];

                        // Example: channel 1 in KEY_BOARD_COMMAND with Ind 1 gives
                        // KEY_BOARD_COMMAND_TEST; with Ind 0 the state is unchanged and the case
                        // ends without an entry.
                        if (bits[0])
                        {
                            if (bchmode == '1') bmodestate = TimeLogState.AUTOMATIC_TEST;
                            else if (bchmode == '2') bmodestate = TimeLogState.KEY_BOARD_COMMAND_TEST;
                            else bmodestate = TimeLogState.FEED_HOLD_TEST;   //FEED_HOLD
                        }
                        else
                        {
                            if (bchmode == '1') bmodestate = TimeLogState.AUTOMATIC_START;
                            else if (bchmode == '2') bmodestate = TimeLogState.KEY_BOARD_COMMAND;
                            else bmodestate = TimeLogState.FEED_HOLD;   //FEED_HOLD
                        }
                        //ha a modell valtozot nincs akkor new message
                        if (lastState[iMessage.Ch] == bmodestate)
                            break;
                        // Before recording, a first day row is created if needed, or one row is
                        // added per midnight passed while the used channels' spans are closed at
                        // each midnight; the cases 9950, 8952/9901 and 9148 prepare rows the same
                        // way.
                        if (timeLogDiagram.Items.Count == 0)
                        {
                            timeLogDiagram.Items.Add(
                                timeVal.ToString("yyyy.MM.dd"),
                                timeVal.DayOfWeek == DayOfWeek.Sunday);
                            timeAct[0] = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                            timeActstart = timeAct[0];
                            for (int chnr = 1; chnr <= Config.NumberOfChannels; chnr++)
                            {
                                timeAct[chnr] = timeAct[0];
                            }
                        }
                        else if (timeVal.Ticks > timeActstart.AddDays(1).Ticks)
                        {
                            // Each pass closes the used channels' spans at the next midnight in
                            // their current states and then adds that day's row.
                            while (timeVal.Ticks > timeActstart.AddDays(1).Ticks)
                            {
                                timeActNextDaystart = timeActstart.AddDays(1);
                                for (int chnr = 1; chnr <= Config.NumberOfChannels; chnr++)
                                {
                                    if (chnr <= Params.NumbOfUsedChannels)
                                    {
                                        timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                                            (short)chnr, lastState[chnr],
                                            (timeActNextDaystart.Ticks - timeAct[chnr].Ticks) / TimeSpan.TicksPerMillisecond,
                                            lineIndex);
                                    }
                                        //am anfang verzeichnen
                                    timeAct[chnr] = new DateTime(
                                        timeActNextDaystart.Year, timeActNextDaystart.Month, timeActNextDaystart.Day, 0, 0, 0);
                                }
                                timeActstart = timeActstart.AddDays(1);
                                timeAct[iMessage.Ch] = new DateTime(
                                    timeActstart.Year, timeActstart.Month, timeActstart.Day, 0, 0, 0);
                                timeLogDiagram.Items.Add(
                                    timeActstart.ToString("yyyy.MM.dd"), timeActstart.DayOfWeek == DayOfWeek.Sunday);
                            }
                            timeAct[iMessage.Ch] = new DateTime(
                                timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                        }

                        // The span of the state that just ended is recorded and the channel
                        // restarts in its new state.
                        timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                            (short)iMessage.Ch, lastState[iMessage.Ch],
                            (timeVal.Ticks - timeAct[iMessage.Ch].Ticks) / TimeSpan.TicksPerMillisecond,
                            lineIndex);
                        timeAct[iMessage.Ch] = timeVal;
                        lastState[iMessage.Ch] = bmodestate;
                     }
                    break;

                    // Key 9950 sets a ready state from bits 0 and 1 of Ind: both set give RESET,
                    // bit 0 clear gives EMG_STOP, bit 1 clear gives EMG_STOP, or NOPOWER when the
                    // channel already is NOPOWER. Example: Ind 3 gives RESET, Ind 2 gives
                    // EMG_STOP, and Ind 1 on a NOPOWER channel keeps NOPOWER.
                    case 9950:
                    {
                        blogStartMess = false;
                        IntBits bits = new IntBits(readindex);
                        TimeLogState breadystate = TimeLogState.RESET;
                        if (!bits[0])
                            breadystate = TimeLogState.EMG_STOP;
                        if (!bits[1])
                        {
                            if (lastState[iMessage.Ch] != TimeLogState.NOPOWER)
                                breadystate = TimeLogState.EMG_STOP;
                            else
                                breadystate = TimeLogState.NOPOWER;
                        }

                        // bnochange records whether the state stayed the same; the handling of bit
                        // 1 after the state update reads it.
                        bool bnochange = true;
                        if (lastState[iMessage.Ch] != breadystate)
                        {
                            bnochange = false;
                            if (timeLogDiagram.Items.Count == 0)
                            {
                                timeLogDiagram.Items.Add(
                                    timeVal.ToString("yyyy.MM.dd"), timeVal.DayOfWeek == DayOfWeek.Sunday);
                                timeAct[0] = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                                timeActstart = timeAct[0];
                                for (int chnr = 1; chnr <= Config.NumberOfChannels; chnr++)
                                {
                                    timeAct[chnr] = timeAct[0];
                                }
                            }
                            else if (timeVal.Ticks > timeActstart.AddDays(1).Ticks)
                            {
                                while (timeVal.Ticks > timeActstart.AddDays(1).Ticks)
                                {
                                    timeActNextDaystart = timeActstart.AddDays(1);
                                    for (int chnr = 1; chnr <= Config.NumberOfChannels; chnr++)
                                    {
                                        if (chnr <= Params.NumbOfUsedChannels)
                                        {
                                            timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                                                (short)chnr, lastState[chnr],
                                                (timeActNextDaystart.Ticks - timeAct[chnr].Ticks) / TimeSpan.TicksPerMillisecond,
                                                lineIndex);
                                        }
                                        timeAct[chnr] = new DateTime(
                                            timeActNextDaystart.Year, timeActNextDaystart.Month, timeActNextDaystart.Day, 0, 0, 0);
                                    }
                                    timeActstart = timeActstart.AddDays(1);
                                    timeAct[iMessage.Ch] = new DateTime(
                                        timeActstart.Year, timeActstart.Month, timeActstart.Day, 0, 0, 0);
                                    timeLogDiagram.Items.Add(
                                        timeActstart.ToString("yyyy.MM.dd"), timeActstart.DayOfWeek == DayOfWeek.Sunday);
                                }
                                timeAct[iMessage.Ch] = new DateTime(
                                    timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                            }

                            // On channel 0 its own span is recorded unless it was RESET, the
                            // channels' spans are closed only if it was RESET, and a new EMG_STOP
                            // drops every channel's TEST state to its plain form, such as
                            // AUTOMATIC_TEST to AUTOMATIC_START.
                            if (iMessage.Ch == 0)
                            {
                                //bel kell venni az SW_OFF -t
                                if (lastState[iMessage.Ch] != TimeLogState.RESET)
                                {
                                    timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                                        (short)iMessage.Ch, lastState[iMessage.Ch],
                                        (timeVal.Ticks - timeAct[iMessage.Ch].Ticks) / TimeSpan.TicksPerMillisecond,
                                        lineIndex);
                                }

                                for (int chnr = 1; chnr <= Config.NumberOfChannels; chnr++)
                                {
                                    //am anfang verzeichnen
                                    if (lastState[iMessage.Ch] == TimeLogState.RESET)
                                    {
                                        timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                                            (short)chnr, lastState[chnr],
                                            (timeVal.Ticks - timeAct[chnr].Ticks) / TimeSpan.TicksPerMillisecond,
                                            lineIndex);
                                    }
                                    timeAct[chnr] = timeVal;
                                    if (breadystate == TimeLogState.EMG_STOP)
                                    {
                                        if (lastState[chnr] == TimeLogState.AUTOMATIC_TEST)
                                            lastState[chnr] = TimeLogState.AUTOMATIC_START;
                                        else if (lastState[chnr] == TimeLogState.KEY_BOARD_COMMAND_TEST)
                                            lastState[chnr] = TimeLogState.KEY_BOARD_COMMAND;
                                        else if (lastState[chnr] == TimeLogState.FEED_HOLD_TEST)
                                            lastState[chnr] = TimeLogState.FEED_HOLD;
                                    }
                                }
                            }
                            else
                            {
                                timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                                    (short)iMessage.Ch, lastState[iMessage.Ch],
                                    (timeVal.Ticks - timeAct[iMessage.Ch].Ticks) / TimeSpan.TicksPerMillisecond,
                                    lineIndex);
                            }
                            // The channel takes its new ready state; a message on channel 1 also
                            // moves timeAct[0].
                            timeAct[iMessage.Ch] = timeVal;
                            lastState[iMessage.Ch] = breadystate;
                            if (iMessage.Ch == 1)
                                timeAct[0] = timeVal;
                        }

                        // blogNCready follows bit 1, and the rest of the case runs only when bit 1
                        // goes from set to clear.
                        if (blogNCready == bits[1])
                            break;
                        blogNCready = bits[1];
                        if (bits[1])
                            break;

                        // When that happens on channel 0 while it already was EMG_STOP, its
                        // EMG_STOP span is recorded and all channels restart at the message time.
                        if (iMessage.Ch == 0 && bnochange && lastState[0] == TimeLogState.EMG_STOP)
                        {
                            timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                                (short)0, lastState[0],
                                (timeVal.Ticks - timeAct[0].Ticks) / TimeSpan.TicksPerMillisecond,
                                lineIndex);
                            timeAct[iMessage.Ch] = timeVal;
                            for (int chnr = 1; chnr <= Config.NumberOfChannels; chnr++)
                            {
                                timeAct[chnr] = timeVal;
                            }
                            break;
                        }

                        // Otherwise every used channel's span is closed at the message time in its
                        // current state and all channels restart there with their states kept.
                        for (int chnr = 1; chnr <= Config.NumberOfChannels; chnr++)
                        {
                            if (chnr <= Params.NumbOfUsedChannels)
                            {
                                timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                                    (short)chnr, lastState[chnr],
                                    (timeVal.Ticks - timeAct[chnr].Ticks) / TimeSpan.TicksPerMillisecond,
                                    lineIndex);
                            }
                            timeAct[chnr] = timeVal;
                        }
                        break;
                    }

                    // Keys 8952 and 9901 set a channel's mode: 8952 builds it from the bits of P,
                    // 9901 reads it from the words of Ps. The mode is applied for Ind 0 or 1, and
                    // for Ind 3 only while the channel is automatic.
                    case 8952:
                    case 9901:
                    {

                        blogStartMess = false;
                        bool bfailure = false;
                        TimeLogState blogmode = lastState[iMessage.Ch];

                        if (iMessage.Gr * 1000 + iMessage.Nr == 8952)
                        {
                            // Setting blogNCside keeps later key 9000 messages from closing spans
                            // in the midnight step above.
                            blogNCside = true;
                            bfailure = true;
                            // Bits 0 and 1 of P are replaced by those saved from the last 8951
                            // message, so bit 0 there decides the TEST forms below.
                            IntBits bits = new IntBits(iMessage.P);
                            //itt az eredeti infot olvassuk be
                            bits[0] = bitStartSave[0];
                            bits[1] = bitStartSave[1];
                            // Bits are tested in order and later ones win: bits 2-5 give
                            // FEED_HOLD, bit 6 PROGRAM_EDIT, bit 7 automatic and bit 8 keyboard
                            // command, bit 15 STARTUP. Example: bits 2 and 7 with saved bit 0 set
                            // give AUTOMATIC_TEST; with no bit set the current state is kept.
                            if (bits[2]) blogmode = TimeLogState.FEED_HOLD;
                            if (bits[3]) blogmode = TimeLogState.FEED_HOLD;
                            if (bits[4]) blogmode = TimeLogState.FEED_HOLD;
                            if (bits[5]) blogmode = TimeLogState.FEED_HOLD;
                            if (bits[6]) blogmode = TimeLogState.PROGRAM_EDIT;
                            if (bits[7])
                            {
                                if (bits[0]) blogmode = TimeLogState.AUTOMATIC_TEST;
                                else blogmode = TimeLogState.AUTOMATIC_START;
                            }
                            if (bits[8])
                            {
                                if (bits[0]) blogmode = TimeLogState.KEY_BOARD_COMMAND_TEST;
                                else blogmode = TimeLogState.KEY_BOARD_COMMAND;
                            }
                            if (bits[15])
                            {
                                blogmode = TimeLogState.STARTUP;
                            }
                        }
                        //version 1.3 a feed hoonál nem valtoztatta hogy test 
                        //de a lastState[iMessage.ch] szamitott volt a feedholdhox
                        if ((readindex == 0 || readindex == 1) )
                        {
                            // Text parsing applies to key 9901 only; for 8952 bfailure keeps the
                            // mode built from the bits.
                            if (!bfailure)
                            {
                                // Trimming '\n' before '\r' removes a trailing "\r\n" pair.
                                Ps = iMessage.Ps.TrimEnd('\n');
                                Ps = Ps.TrimEnd('\r');
                                // Only the first two words count: if they contain ' TEST', or '
                                // TESZT' rewritten to it, the mode is STARTUP and the text is
                                // emptied. Example: 'AUTM TEST 5' gives STARTUP, while 'MDI 5 x'
                                // is cut to 'MDI 5'.
                                int index = Ps.IndexOf(" ");
                                if (index != -1)
                                {
                                    index = Ps.IndexOf(" ", index + 1);
                                    if (index != -1)
                                    {
                                        //nem szamit a sorszam
                                        Ps = Ps.Substring(0, index);
                                        Ps = Ps.Replace(" TESZT", " TEST");
                                        if (Ps.IndexOf(" TEST") != -1)
                                        {
                                            //NC ready
                                            blogmode = TimeLogState.STARTUP;
                                            Ps = "";
                                        }
                                    }
                                    Ps = Ps.TrimEnd(' ');
                                }
                                // The first word of what is left selects the mode, so 'MDI 5'
                                // becomes 'MDI'.
                                index = Ps.IndexOf(" ");
                                if (index != -1)
                                {
                                    Ps = Ps.Substring(0, index);
                                }
                                // Both words of a case map to the same state; a word not listed
                                // leaves blogmode at its earlier value, either the channel's
                                // current state or STARTUP.
                                switch (Ps)
                                {
                                    case "EMG":
                                    case "VÉSZ":
                                        blogmode = TimeLogState.EMG_STOP;
                                        break;
                                    case "MON":
                                    case "GÉP":
                                        blogmode = TimeLogState.RESET;
                                        break;
                                    case "EDIT":
                                    case "SZERK":
                                        blogmode = TimeLogState.PROGRAM_EDIT;
                                        break;
                                    case "AUTM":
                                        blogmode = TimeLogState.AUTOMATIC_START;
                                        break;
                                    case "MDI":
                                    case "KABV":
                                        blogmode = TimeLogState.KEY_BOARD_COMMAND;
                                        break;
                                    case "JOG":
                                    case "REF":
                                    case "HNDL":
                                    case "INCR":
                                    case "MOZGAT":
                                    case "KZKRK":
                                    case "INKR":
                                        blogmode = TimeLogState.FEED_HOLD;
                                        break;
                                }
                            }
                            // Only a real change of mode is recorded.
                            if (lastState[iMessage.Ch] != blogmode)
                            {
                                if (timeLogDiagram.Items.Count == 0)
                                {
                                    timeLogDiagram.Items.Add(
                                        timeVal.ToString("yyyy.MM.dd"), timeVal.DayOfWeek == DayOfWeek.Sunday);
                                    timeAct[0] = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                                    timeActstart = timeAct[0];
                                    for (int chnr = 1; chnr <= Config.NumberOfChannels; chnr++)
                                    {
                                        timeAct[chnr] = timeAct[0];
                                    }
                                }
                                else if (timeVal.Ticks > timeActstart.AddDays(1).Ticks)
                                {
                                    while (timeVal.Ticks > timeActstart.AddDays(1).Ticks)
                                    {
                                        timeActNextDaystart = timeActstart.AddDays(1);
                                        for (int chnr = 1; chnr <= Config.NumberOfChannels; chnr++)
                                        {
                                            if (chnr <= Params.NumbOfUsedChannels)
                                            {

                                                timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                                                    (short)chnr, lastState[chnr],
                                                    (timeActNextDaystart.Ticks - timeAct[chnr].Ticks) / TimeSpan.TicksPerMillisecond,
                                                    lineIndex);
                                            }
                                            timeAct[chnr] = new DateTime(
                                                timeActNextDaystart.Year, timeActNextDaystart.Month, timeActNextDaystart.Day, 0, 0, 0);
                                        }
                                        timeActstart = timeActstart.AddDays(1);
                                        timeAct[iMessage.Ch] = new DateTime(
                                            timeActstart.Year, timeActstart.Month, timeActstart.Day, 0, 0, 0);
                                        timeLogDiagram.Items.Add(
                                            timeActstart.ToString("yyyy.MM.dd"), 
                                            timeActstart.DayOfWeek == DayOfWeek.Sunday);
                                    }
                                    timeAct[iMessage.Ch] = new DateTime(
                                        timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                                }
                                // A mode change on channel 0 first closes the used channels' spans
                                // at the message time and restarts every channel there.
                                if (iMessage.Ch == 0)
                                {
                                    //in minden csatornánál ezzel indul
                                    for (int chnr = 1; chnr <= Config.NumberOfChannels; chnr++)
                                    {
                                        timeAct[0] = timeVal;
                                        if (chnr <= Params.NumbOfUsedChannels)
                                        {
                                            timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                                                (short)chnr, lastState[chnr],
                                                (timeVal.Ticks - timeAct[chnr].Ticks) / TimeSpan.TicksPerMillisecond,
                                                lineIndex);
                                        }
                                        timeAct[chnr] = timeVal;
                                    }
                                }
                                // The channel's own span is recorded unless channel 0 is EMG_STOP
                                // and the message is for another channel; its start time and mode
                                // are updated in both cases.
                                if ((iMessage.Ch == 0) || (lastState[0] != TimeLogState.EMG_STOP))
                                {
                                    timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                                        (short)iMessage.Ch, lastState[iMessage.Ch],
                                        (timeVal.Ticks - timeAct[iMessage.Ch].Ticks) / TimeSpan.TicksPerMillisecond,
                                        lineIndex);
                                }
                                timeAct[iMessage.Ch] = timeVal;
                                // The channel takes its new mode; a message on channel 1 also
                                // moves timeAct[0] unless channel 0 is EMG_STOP.
                                lastState[iMessage.Ch] = blogmode;

                                //ensek iktatni a fo utani idot is
                                if (iMessage.Ch == 1 && lastState[0] != TimeLogState.EMG_STOP)
                                    timeAct[0] = timeVal;
                            }
                        }
                        //hiba ts lekérdezése
                        if (readindex == 3)
                        {
                            // Ind 3 only refines an automatic channel; any other state ends the
                            // case.
                            if (lastState[iMessage.Ch] != TimeLogState.AUTOMATIC_START &&
                                lastState[iMessage.Ch] != TimeLogState.AUTOMATIC_TEST)
                                break;
                            // For 9901 a first word of 'START' gives AUTOMATIC_TEST and any other
                            // word AUTOMATIC_START; for 8952 the mode built from the bits is used
                            // as it is.
                            if (!bfailure)
                            {
                                Ps = iMessage.Ps.TrimEnd('\n');
                                Ps = Ps.TrimEnd('\r');
                                Ps = Ps.TrimEnd(' ');
                                int index = Ps.IndexOf(" ");
                                if (index > -1)
                                {
                                    Ps = Ps.Substring(0, index);
                                }
                                if (Ps.Length == 5 && Ps == "START")
                                {
                                    blogmode = TimeLogState.AUTOMATIC_TEST;
                                }
                                else
                                {
                                    blogmode = TimeLogState.AUTOMATIC_START;
                                }
                            }
                            // The change is recorded with the same day-row preparation as for Ind
                            // 0 and 1.
                            if (lastState[iMessage.Ch] != blogmode)
                            {
                                if (timeLogDiagram.Items.Count == 0)
                                {
                                    timeLogDiagram.Items.Add(
                                        timeVal.ToString("yyyy.MM.dd"), timeVal.DayOfWeek == DayOfWeek.Sunday);
                                    timeAct[0] = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                                    timeActstart = timeAct[0];
                                    for (int chnr = 1; chnr <= Config.NumberOfChannels; chnr++)
                                    {
                                        timeAct[chnr] = timeAct[0];
                                    }
                                }
                                else if (timeVal.Ticks > timeActstart.AddDays(1).Ticks)
                                {
                                    while (timeVal.Ticks > timeActstart.AddDays(1).Ticks)
                                    {
                                        timeActNextDaystart = timeActstart.AddDays(1);
                                        for (int chnr = 1; chnr <= Config.NumberOfChannels; chnr++)
                                        {
                                            if (chnr <= Params.NumbOfUsedChannels)
                                            {
                                                timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                                                    (short)chnr, lastState[chnr],
                                                    (timeActNextDaystart.Ticks - timeAct[chnr].Ticks) / TimeSpan.TicksPerMillisecond,
                                                    lineIndex);
                                            }
                                            timeAct[chnr] = new DateTime(
                                                timeActNextDaystart.Year, timeActNextDaystart.Month, timeActNextDaystart.Day, 0, 0, 0);
                                        }
                                        timeActstart = timeActstart.AddDays(1);
                                        timeAct[iMessage.Ch] = new DateTime(
                                            timeActstart.Year, timeActstart.Month, timeActstart.Day, 0, 0, 0);
                                        timeLogDiagram.Items.Add(
                                            timeActstart.ToString("yyyy.MM.dd"), timeActstart.DayOfWeek == DayOfWeek.Sunday);
                                   }
                                    timeAct[iMessage.Ch] = new DateTime(
                                        timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                                }

                                timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                                    (short)iMessage.Ch, lastState[iMessage.Ch],
                                    (timeVal.Ticks - timeAct[iMessage.Ch].Ticks) / TimeSpan.TicksPerMillisecond,
                                    lineIndex);
                                timeAct[iMessage.Ch] = timeVal;
                                lastState[iMessage.Ch] = blogmode;
                            }
                        }
                        break;
                    }
                    // Keys 9004, 9005 and 9009 put the message channel into NOPOWER. For channel 0
                    // the used channels' spans are closed first, recorded as EMG_STOP while
                    // channel 0 is EMG_STOP, and restarted at the message time with their states
                    // kept.
                    case 9004:
                    case 9005:
                    case 9009:
                    {
                        blogStartMess = false;
                        // A channel that already is NOPOWER is left alone, so repeated messages
                        // add no entries.
                        if (lastState[iMessage.Ch] != TimeLogState.NOPOWER)
                        {
                            if (timeLogDiagram.Items.Count == 0)
                            {
                                timeLogDiagram.Items.Add(
                                    timeVal.ToString("yyyy.MM.dd"), timeVal.DayOfWeek == DayOfWeek.Sunday);
                                timeAct[0] = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                                timeActstart = timeAct[0];
                                for (int chnr = 1; chnr <= Config.NumberOfChannels; chnr++)
                                {
                                    timeAct[chnr] = timeAct[0];
                                }
                            }

                            if (iMessage.Ch == 0)
                            {
                                // With no used channel, timeAct[0] keeps its value and channel 0's
                                // span keeps its start.
                                if (Params.NumbOfUsedChannels > 0) timeAct[0] = timeVal;
                                for (int chnr = 1; chnr <= Config.NumberOfChannels; chnr++)
                                {
                                    if (chnr <= Params.NumbOfUsedChannels)
                                    {
                                        // While channel 0 is EMG_STOP each used channel's span is
                                        // drawn as EMG_STOP instead of its own state.
                                        if (lastState[0] == TimeLogState.EMG_STOP)
                                        {
                                            timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                                                (short)chnr, TimeLogState.EMG_STOP,
                                                (timeVal.Ticks - timeAct[chnr].Ticks) / TimeSpan.TicksPerMillisecond,
                                                lineIndex);
                                        }
                                        else
                                        {
                                            timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                                                (short)chnr, lastState[chnr],
                                                (timeVal.Ticks - timeAct[chnr].Ticks) / TimeSpan.TicksPerMillisecond,
                                                lineIndex);
                                        }
                                    }

                                    timeAct[chnr] = timeVal;
                                }
                            }

                            // The message channel's span is closed in its current state before the
                            // channel becomes NOPOWER.
                            timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                                (short)iMessage.Ch, lastState[iMessage.Ch],
                                (timeVal.Ticks - timeAct[iMessage.Ch].Ticks) / TimeSpan.TicksPerMillisecond,
                                lineIndex);
                            timeAct[iMessage.Ch] = timeVal;
                            lastState[iMessage.Ch] = TimeLogState.NOPOWER;
                        }
                        break;
                    }
                    //viszakoppintás a normalis módra !!
                    case 9148:
                    {
                        // Key 9148 on an automatic channel reports parts: Ps holds a count
                        // followed by a time in parentheses, and each new count goes to PartsNext.
                        // On any other channel the message can only end an UNKNOWN channel 0.
                        blogStartMess = false;
                        if (lastState[iMessage.Ch] == TimeLogState.AUTOMATIC_START || lastState[iMessage.Ch] == TimeLogState.AUTOMATIC_TEST)
                        {
                            if (timeVal.Ticks > timeActstart.AddDays(1).Ticks)
                            {
                                while (timeVal.Ticks > timeActstart.AddDays(1).Ticks)
                                {
                                    timeActNextDaystart = timeActstart.AddDays(1);
                                    for (int chnr = 1; chnr <= Config.NumberOfChannels; chnr++)
                                    {
                                        if (chnr <= Params.NumbOfUsedChannels)
                                        {
                                            timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                                                (short)chnr, lastState[chnr],
                                                (timeActNextDaystart.Ticks - timeAct[chnr].Ticks) / TimeSpan.TicksPerMillisecond,
                                                lineIndex);
                                        }
                                        timeAct[chnr] = new DateTime(
                                            timeActNextDaystart.Year, timeActNextDaystart.Month, timeActNextDaystart.Day, 0, 0, 0);
                                    }
                                    timeActstart = timeActstart.AddDays(1);
                                    timeAct[iMessage.Ch] = new DateTime(
                                        timeActstart.Year, timeActstart.Month, timeActstart.Day, 0, 0, 0);
                                    timeLogDiagram.Items.Add(
                                        timeActstart.ToString("yyyy.MM.dd"), timeActstart.DayOfWeek == DayOfWeek.Sunday);
                                }
                                timeAct[iMessage.Ch] = new DateTime(
                                    timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                            }

                            string partsTime = "";
                            string partsCount = "";
                            // Without text, or without '(', nothing is parsed and the case ends.
                            if (iMessage.Ps == null || iMessage.Ps.Length <= 0)
                                break;
                            partsTime = iMessage.Ps;
                            int index = partsTime.IndexOf("(");
                            if (index <= -1)
                                break;
                            try
                            {
                                // The count is the run of digits just before '(' once trailing
                                // spaces are trimmed, so 'Parts 12 (...)' gives 12; with no digit
                                // there, Convert.ToInt32 fails on the empty text and the catch
                                // below ends the case silently.
                                partsCount = partsTime.Substring(0, index);
                                partsTime = partsTime.Substring(index + 1);
                                partsCount = partsCount.TrimEnd(' ');
                                for (index = partsCount.Length - 1; index >= 0; index--)
                                {
                                    if (partsCount[index] < '0' || partsCount[index] > '9')
                                        break;
                                }
                                partsCount = partsCount.Substring(index + 1);
                                int count = Convert.ToInt32(partsCount);
                                // A count equal to the last forwarded one is ignored, so repeated
                                // reports of the same count reach PartsNext once.
                                if (count != lastPartscount)
                                {
                                    lastPartscount = count;
                                    // The time is the text between '(' and ')'; when the first
                                    // non-digit is ':', it becomes '.', so TimeSpan.Parse reads
                                    // the leading number as days, and '2:03:04' becomes '2.03:04',
                                    // two days, three hours and four minutes.
                                    index = partsTime.IndexOf(")");
                                    if (index > -1)
                                        partsTime = partsTime.Substring(0, index);
                                    for (index = 0; index < partsTime.Length; index++)
                                    {
                                        if (partsTime[index] < '0' || partsTime[index] > '9')
                                        {
                                            if (partsTime[index] == ':')
                                                partsTime = partsTime.Substring(0, index) + "." + partsTime.Substring(index + 1);
                                            break;
                                        }
                                    }
                                    // The day index is the whole days from timeActfirst to
                                    // timeActstart plus errorDayNr; timeActstart two days after
                                    // timeActfirst with one earlier restart gives 3. ToolNext and
                                    // PowerNext get the same index.
                                    TimeSpan cycleTime = TimeSpan.Parse(partsTime);
                                    TimeSpan ts = timeActstart.Subtract(timeActfirst);
                                    timeLogDiagram.PartsNext(iMessage.Ch, cycleTime.Ticks, true, (int)ts.TotalDays + errorDayNr);
                                }
                            }
                            catch
                            {
                            }
                            break;
                        }

                        // For a channel that is not automatic, rows are prepared as in the other
                        // cases, except that while channel 0 is EMG_STOP only its EMG_STOP span is
                        // split at each midnight.
                        if (timeLogDiagram.Items.Count == 0)
                        {
                            timeLogDiagram.Items.Add(
                                timeVal.ToString("yyyy.MM.dd"), timeVal.DayOfWeek == DayOfWeek.Sunday);
                            timeAct[0] = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                            timeActstart = timeAct[0];
                            for (int chnr = 1; chnr <= Config.NumberOfChannels; chnr++)
                            {
                                timeAct[chnr] = timeAct[0];
                            }
                        }
                        else if (timeVal.Ticks > timeActstart.AddDays(1).Ticks)
                        {
                            while (timeVal.Ticks > timeActstart.AddDays(1).Ticks)
                            {
                                timeActNextDaystart = timeActstart.AddDays(1);
                                if (lastState[0] == TimeLogState.EMG_STOP)
                                {
                                    timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                                        (short)0, lastState[0],
                                        (timeActNextDaystart.Ticks - timeAct[0].Ticks) / TimeSpan.TicksPerMillisecond,
                                        lineIndex);
                                    for (int chnr = 1; chnr <= Config.NumberOfChannels; chnr++)
                                    {
                                        timeAct[chnr] = new DateTime(
                                            timeActNextDaystart.Year, timeActNextDaystart.Month, timeActNextDaystart.Day, 0, 0, 0);
                                    }
                                }
                                else
                                {
                                    for (int chnr = 1; chnr <= Config.NumberOfChannels; chnr++)
                                    {
                                        if (chnr <= Params.NumbOfUsedChannels)
                                        {
                                            timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                                                (short)chnr, lastState[chnr],
                                                (timeActNextDaystart.Ticks - timeAct[chnr].Ticks) / TimeSpan.TicksPerMillisecond,
                                                lineIndex);
                                        }
                                        timeAct[chnr] = new DateTime(
                                            timeActNextDaystart.Year, timeActNextDaystart.Month, timeActNextDaystart.Day, 0, 0, 0);
                                    }
                                }
                                timeActstart = timeActstart.AddDays(1);
                                timeAct[iMessage.Ch] = new DateTime(
                                    timeActstart.Year, timeActstart.Month, timeActstart.Day, 0, 0, 0);
                                timeLogDiagram.Items.Add(
                                    timeActstart.ToString("yyyy.MM.dd"), timeActstart.DayOfWeek == DayOfWeek.Sunday);
                            }
                            timeAct[iMessage.Ch] = new DateTime(
                                timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                            if (iMessage.Ch == 1)
                                timeAct[0] = timeAct[iMessage.Ch];
                        }

                        // A 9148 message ends an UNKNOWN channel 0: its span is recorded, channel
                        // 0 and every UNKNOWN channel become RESET, and all channels restart at
                        // the message time.
                        if (lastState[0] == TimeLogState.UNKNOWN && timeLogDiagram.Items.Count > 0)
                        {
                            timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                                (short)0, lastState[0],
                                (timeVal.Ticks - timeAct[0].Ticks) / TimeSpan.TicksPerMillisecond,
                                lineIndex);
                            timeAct[0] = timeVal;
                            lastState[0] = TimeLogState.RESET;
                            for (int chnr = 1; chnr <= Config.NumberOfChannels; chnr++)
                            {
                                timeAct[chnr] = timeVal;
                                if (lastState[chnr] == TimeLogState.UNKNOWN)
                                    lastState[chnr] = TimeLogState.RESET;
                            }
                        }
                        break;
                    }
                    // Key 8604 calls ToolNext with the channel, whether it is in AUTOMATIC_START
                    // or AUTOMATIC_TEST, and the day index. If channel 0 is still UNKNOWN its span
                    // is closed first and it becomes RESET, with the first day row created when
                    // needed and channels 1..N RESET from the message time.
                    case 8604:
                    {
                        if (lastState[0] == TimeLogState.UNKNOWN)
                        {
                            if (timeLogDiagram.Items.Count == 0)
                            {
                                timeLogDiagram.Items.Add(
                                    timeVal.ToString("yyyy.MM.dd"), timeVal.DayOfWeek == DayOfWeek.Sunday);
                                timeAct[0] = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                                timeActstart = timeAct[0];
                                for (int chnr = 1; chnr <= Config.NumberOfChannels; chnr++)
                                {
                                    timeAct[chnr] = timeVal;
                                    lastState[chnr] = TimeLogState.RESET;
                                }
                            }
                            timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                                (short)0, lastState[0],
                                (timeVal.Ticks - timeAct[0].Ticks) / TimeSpan.TicksPerMillisecond,
                                lineIndex);
                            timeAct[0] = timeVal;
                            lastState[0] = TimeLogState.RESET;
                        }
                        // The flag is taken from the message channel, not from channel 0.
                        bool bauto = lastState[iMessage.Ch] == TimeLogState.AUTOMATIC_START ||
                                     lastState[iMessage.Ch] == TimeLogState.AUTOMATIC_TEST;
                        TimeSpan ts = timeActstart.Subtract(timeActfirst);
                        timeLogDiagram.ToolNext(iMessage.Ch, bauto, (int)ts.TotalDays + errorDayNr);
                        break;
                    }
                    //el kell osztani a feed es g -id szamitas kozott
                    case 9250:
                    // Keys 9250 and 8350 update powerVal and powerValBack and pass both to
                    // PowerNext with the day index.
                    case 8350:
                    {
                        switch (iMessage.Gr * 1000 + iMessage.Nr)
                        {
                            case 8350:      //feed sebesség
                            {
                                // Key 8350 with Ind 0 only stores Pd as powerVal and returns
                                // without calling PowerNext; that return skips the end of the
                                // method, so timeValLast is set here.
                                if (iMessage.Ind == 0)
                                {
                                    powerVal = (float)iMessage.Pd;
                                    timeValLast = timeVal;
                                    return;
                                }
                                // Ind 1 stores Pd in powerValBack and any other Ind stores it in
                                // powerVal; both values then go to PowerNext.
                                if (iMessage.Ind == 1)
                                {
                                    powerValBack = (float)iMessage.Pd;
                                }
                                else
                                {
                                    powerVal = (float)iMessage.Pd;
                                }
                                break;
                            }
                            default:    //9250 gcode read
                            {
                                // Key 9250 sets powerVal from Pd and zeroes powerValBack.
                                powerVal = (float)iMessage.Pd;
                                powerValBack = 0;
                                break;
                            }
                        }
                        
                        // The day index is built as for PartsNext.
                        TimeSpan ts = timeActstart.Subtract(timeActfirst);
                        timeLogDiagram.PowerNext(powerVal, powerValBack, (int)ts.TotalDays + errorDayNr);
                    }
                    break;
                    // Key 7000 acts only while bReadJogButton is set. Any of bits 8-15 of P gives
                    // FEED_HOLD_TEST; bit 0 together with such a bit latches bStayJog, bit 1
                    // clears it, and while it is latched the state stays FEED_HOLD_TEST. Example:
                    // P 0x101 gives TEST and latches, then P 0 still gives TEST, then P 2 gives
                    // FEED_HOLD.
                    case 7000:
                    {
                        if (bReadJogButton)
                        {
                            UIntBits bits2 = new UIntBits();
                            bits2.IntNumber = (uint)iMessage.P;
                            // The channel is always 1, and only a channel in FEED_HOLD or
                            // FEED_HOLD_TEST is changed.
                            int chjog = 1;
                            if (lastState[chjog] != TimeLogState.FEED_HOLD &&
                                lastState[chjog] != TimeLogState.FEED_HOLD_TEST)
                                break;
                            TimeLogState jogstate = TimeLogState.FEED_HOLD;
                            if (bits2[8]) jogstate = TimeLogState.FEED_HOLD_TEST;
                            else if (bits2[9]) jogstate = TimeLogState.FEED_HOLD_TEST;
                            else if (bits2[10]) jogstate = TimeLogState.FEED_HOLD_TEST;
                            else if (bits2[11]) jogstate = TimeLogState.FEED_HOLD_TEST;    //x45,6,e,
                            else if (bits2[12]) jogstate = TimeLogState.FEED_HOLD_TEST;    //x-1,2,4,5,6,e,i
                            else if (bits2[13]) jogstate = TimeLogState.FEED_HOLD_TEST;
                            else if (bits2[14]) jogstate = TimeLogState.FEED_HOLD_TEST;
                            else if (bits2[15]) jogstate = TimeLogState.FEED_HOLD_TEST;
                            if (bits2[0] && jogstate == TimeLogState.FEED_HOLD_TEST)
                                bStayJog = true;

                            if (bits2[1])
                            {
                                if (bStayJog) bStayJog = false;
                            }

                            if (bStayJog && jogstate == TimeLogState.FEED_HOLD)
                                jogstate = TimeLogState.FEED_HOLD_TEST;
                            // A change closes channel 1's span and switches its state; this case
                            // creates no day row of its own.
                            if (jogstate != lastState[chjog])
                            {
                                timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                                    (short)chjog, lastState[chjog], (timeVal.Ticks - timeAct[chjog].Ticks) / TimeSpan.TicksPerMillisecond,
                                    lineIndex);
                                timeAct[chjog] = timeVal;
                                lastState[chjog] = jogstate;
                            }
                        }
                        break;
                    }
                    // Key 9190 with a second time later than its first: the open spans are closed
                    // at the first time, only channel 0's when it is EMG_STOP, and the interval
                    // from the first time to the message is recorded on channel 0 as UNKNOWN.
                    // Example: T1 10:00, T2 11:00 and a message at 11:00 record 3,600,000 ms of
                    // UNKNOWN.
                    case 9190:
                    {
                        //ha van timelog gyar 
                        if (blogTimelogMot && dtimelogvhr.Ticks > dtimelogmot.Ticks)
                        {
                            if (lastState[0] == TimeLogState.EMG_STOP)
                            {
                                timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                                    (short)0, lastState[0], (dtimelogmot.Ticks - timeAct[0].Ticks) / TimeSpan.TicksPerMillisecond,
                                    lineIndex);
                                for (int chnr = 1; chnr <= Config.NumberOfChannels; chnr++)
                                {
                                    timeAct[chnr] = dtimelogmot;
                                }
                            }
                            else
                            {
                                for (int chnr = 1; chnr <= Config.NumberOfChannels; chnr++)
                                {
                                    if (chnr <= Params.NumbOfUsedChannels)
                                    {
                                        timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                                            (short)chnr, lastState[chnr], (dtimelogmot.Ticks - timeAct[chnr].Ticks) / TimeSpan.TicksPerMillisecond,
                                            lineIndex);
                                    }
                                    timeAct[chnr] = dtimelogmot;
                                }
                            }
                            // After the UNKNOWN span every channel, channel 0 included, restarts
                            // at the message time.
                            timeAct[0] = dtimelogmot;
                            timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(
                                (short)0, TimeLogState.UNKNOWN, (timeVal.Ticks - timeAct[0].Ticks) / TimeSpan.TicksPerMillisecond,
                                lineIndex);
                            for (int chnr = 0; chnr <= Config.NumberOfChannels; chnr++)
                            {
                                timeAct[chnr] = timeVal;
                            }
                        }
                        break;
                    }
                    // Other keys leave the diagram and all states unchanged.
                    default:
                        break;
                }
                // Each path that reaches this point records this message time as the previous one
                // for the next call.
                timeValLast = timeVal;
            }
            catch (Exception ex)
            {
                // Any exception thrown while handling the message is written to Trace and the
                // message time still becomes timeValLast; changes made earlier in the call to
                // timeAct, lastState and the diagram are kept.
                System.Diagnostics.Trace.WriteLine(ex);
                timeValLast = timeVal;
            }
        }
        #endregion
    }
}
