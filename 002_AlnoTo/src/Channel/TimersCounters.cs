/*
 * Holds the latest timer and part counters for each channel, plus a per-channel list of timer
 * entries read from the real-time side, and raises events when the part counts change or a timer
 * entry arrives. Init allocates the per-channel arrays, and it must precede any refresh.
 * RefreshCountersFromRt polls each used channel and hands the counters to RefreshCounters. That
 * method compares the part counts with the previous snapshot in ChTimersMem, then drains the
 * pending timer entries into TimerList. Events go through AutoRefresh.MainControl when it is set.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using AlnoTo.Parameters;
using AlnoTo.Direct;

namespace AlnoTo.Channel
{
    /// <summary>
    /// Zugriffsklasse für Timer und Zähler
    /// </summary>
    public class TimersCounters
    {
        /// <summary>
        /// Timer Listen des Steurung Tools
        /// </summary>
        public static List<Direct.Channel.TimersCounters.sTimersMainSub>[] TimerList;

        /// <summary>
        /// Latest counters per channel, overwritten on every refresh of a used channel.
        /// </summary>
        public static Direct.Channel.TimersCounters.sTimersCounters[] ChTimersCounters;
        /// <summary>
        /// Snapshot from the previous refresh, used only to detect changes in the four part counts.
        /// It starts out default, so the first refresh with any part count that differs from the
        /// default fires EventPartsCount.
        /// </summary>
        public static Direct.Channel.TimersCounters.sTimersCounters[] ChTimersMem;

        /// <summary>
        /// sind aufgerufene Return Werte
        /// </summary>
        public enum eResultVal : int
        {
            /// <summary>
            /// Return Success
            /// other Return see max93axis_ano.h
            /// </summary>
            RES_Success = 1,
            /// <summary>
            /// Success is the only positive code. Zero and the negative values report distinct
            /// failures, and RES_InitVal is far outside the range of the others.
            /// </summary>
            RES_CRCError = 0,
            RES_MutexError = -1,
            RES_ParamInvalid = -2,
            RES_OutOfFrame = -3,
            RES_Failure = -4,
            RES_MutexTimout = -5,
            RES_EventTimout = -6,
            RES_ECAT_DataErr = -7,
            RES_ECAT_ReadTout = -8,
            RES_ECAT_WriteTout = -9,
            RES_OutOfRange = -10,
            RES_DataError = -11,
            RES_BBOX_Work = -12,

            RES_FileError = -90,
            RES_FileNameEmpty = -91,
            RES_FileInitErr = -92,
            RES_InternalError = -99,

            RES_NotImplemented = -100,
            RES_InitVal = -99999
        }

        /// <summary>
        /// Timertypen
        /// </summary>
        public enum eTimerTyp : byte
        {
            /// <summary>
            /// Uhrzeit
            /// </summary>
            T_TIM_UTC = 0,
            /// <summary>
            /// PowerOn Zeit
            /// </summary>
            T_TIMPwrOn = 1,
            /// <summary>
            /// PayMorementZeit
            /// </summary>
            T_TIMPayMor = 2,
            /// <summary>
            /// PayOfsetZeit
            /// </summary>
            T_TIMPayOffs = 3,
            /// <summary>
            /// AutomatikZeit
            /// </summary>
            T_TIMAuto = 8,
            /// <summary>
            /// Schnittzeit
            /// </summary>
            T_TIMCut = 9,
            /// <summary>
            /// Werkzeugzeit
            /// </summary>
            T_TIMTimer = 10,
            /// <summary>
            /// Teilezählerzeit
            /// </summary>
            T_TIMPart = 11
        }

        /// <summary>
        /// Event Schnittstelle bei geänderter Anzahl Teile
        /// </summary>
        /// <param name="chIndex">Kanalindex</param>
        /// <param name="e">Empty</param>
        public delegate void EventPartsCountDelegate(int chIndex, EventArgs e);

        /// <summary>
        /// Event Schnittstelle bei geändertem Timer
        /// </summary>
        /// <param name="chIndex">Kanalindex</param>
        /// <param name="e">Empty</param>
        public delegate void EventToolTimerCountDelegate(int chIndex, EventArgs e);

        #region Events

        /// <summary>
        /// Event / Delegate für "Anzahl hergestellter Teile geändert"
        /// </summary>
        public static event EventPartsCountDelegate EventPartsCount
        {
            // Subscribers are kept in _rPartsCount, which EventPartsCountFire reads.
            add { _rPartsCount += value; }
            remove { _rPartsCount -= value; }
        }
        private static EventPartsCountDelegate _rPartsCount;

        /// <summary>
        /// Event / Delegate für "Timerliste geändert"
        /// </summary>
        public static event EventToolTimerCountDelegate EventToolTimerCount
        {
            // Subscribers are kept in _rToolTCount, which EventToolTimerCountFire reads.
            add { _rToolTCount += value; }
            remove { _rToolTCount -= value; }
        }
        private static EventToolTimerCountDelegate _rToolTCount;

        #region Event Raise

        /// <summary>
        /// internal EventHandler Fire Methode zum Kontol verzögerten ausführung und weiterleitung
        /// </summary>
        /// <param name="chIndex">Kanalindex</param>
        private static void EventPartsCountFire(int chIndex)
        {
            EventArgs e = new EventArgs();
            if (_rPartsCount != null)
            {
                // With a main control registered, the handler is called through its Invoke.
                // Otherwise it runs directly on the polling thread.
                if (AutoRefresh.MainControl != null)
                {
                    AutoRefresh.MainControl.Invoke(_rPartsCount, chIndex, e);
                }
                else
                {
                    _rPartsCount(chIndex, e);
                }
            }
        }

        /// <summary>
        /// internal EventHandler Fire Methode zum Kontol verzögerten ausführung und weiterleitung
        /// </summary>
        /// <param name="chIndex">Kanalindex</param>
        private static void EventToolTimerCountFire(int chIndex)
        {
            EventArgs e = new EventArgs();
            if (_rToolTCount != null)
            {
                if (AutoRefresh.MainControl != null)
                {
                    AutoRefresh.MainControl.Invoke(_rToolTCount, chIndex, e);
                }
                else
                {
                    _rToolTCount(chIndex, e);
                }
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// Callback shape carrying a data pointer, its length in bytes, and an eResultVal outcome.
        /// </summary>
        public delegate void NVRAM_Callback_type(IntPtr Data, uint DataLen, eResultVal Result);

        #region Init

        /// <summary>
        /// Interface initialisieren
        /// Methode nur für internen Gebrauch!
        /// </summary>
        public static void Init()
        {
            // Each array is created only while it is null, so a repeated Init keeps the collected
            // data. The entries of TimerList stay null until RefreshCounters first runs for that
            // channel.
            if (TimerList == null)
            {
                TimerList = new List<Direct.Channel.TimersCounters.sTimersMainSub>[Config.NumberOfChannels];
            }

            if (ChTimersCounters == null)
                ChTimersCounters = new Direct.Channel.TimersCounters.sTimersCounters[Config.NumberOfChannels];

            if (ChTimersMem == null)
                ChTimersMem = new Direct.Channel.TimersCounters.sTimersCounters[Config.NumberOfChannels];
        }

        #endregion

        #region Refresh

        /// <summary>
        /// Struct der aktuellen Timer Werte im Kanal
        /// Methode nur für internen Gebrauch!
        /// </summary>
        public static void RefreshCounters(int iChIndex, Direct.Channel.TimersCounters.sTimersCounters TimerCounters)
        {
            if (Parameters.Params.ArrayChannelsUsed[iChIndex])
            {
                // The new values are always stored. The comparison below runs against ChTimersMem,
                // not against this array.
                ChTimersCounters[iChIndex] = TimerCounters;

                //#PartsCount nur bei Änderung triggern
                if (TimerCounters.MachndParts != ChTimersMem[iChIndex].MachndParts ||
                    TimerCounters.ReqrdParts != ChTimersMem[iChIndex].ReqrdParts ||
                    TimerCounters.TodayParts != ChTimersMem[iChIndex].TodayParts ||
                    TimerCounters.TotalParts != ChTimersMem[iChIndex].TotalParts)
                {
                    // The snapshot is updated on both branches, so each change is reported once
                    // and only the event depends on the comparison.
                    ChTimersMem[iChIndex] = ChTimersCounters[iChIndex];
                    //Diüsen AutoRefresh aufrufen
                    EventPartsCountFire(iChIndex);
                }
                else ChTimersMem[iChIndex] = ChTimersCounters[iChIndex];

                if (TimerList[iChIndex] == null)
                {
                    TimerList[iChIndex] = new List<Direct.Channel.TimersCounters.sTimersMainSub>();
                }
                Int32 nPuff = 0;
                Int32 iTimerAnz = -1;
                Direct.Channel.TimersCounters.sTimersMainSub ChTimerItem = new Direct.Channel.TimersCounters.sTimersMainSub();

                // Timer entries are read only when GetTimerPuffDistance reports success. Otherwise
                // the list keeps its current contents.
                if (Direct.Channel.TimersCounters.GetTimerPuffDistance(iChIndex, ref nPuff))
                {
                    // Each call yields one entry plus its position, iTimerAnz. The loop ends when
                    // the call returns false or the position is negative.
                    while (Direct.Channel.TimersCounters.GetTimersMainSub(iChIndex, ref ChTimerItem, ref iTimerAnz))
                    {
                        if (iTimerAnz < 0)
                            break;
                        else
                        {
                            // Position 0 restarts the list. A higher position trims the list to
                            // iTimerAnz-1 items, so the new item lands at index iTimerAnz-1. For
                            // example, with 5 items and position 3, RemoveRange(2, 3) leaves 2
                            // items and Add puts the entry at index 2. A list that is shorter than
                            // that is only appended to.
                            if (iTimerAnz < 1)
                            {
                                TimerList[iChIndex].Clear();
                            }
                            else
                            {
                                // Any exception from the trim is discarded, and the entry is
                                // appended anyway.
                                try
                                {
                                    if (iTimerAnz > 0 && TimerList[iChIndex].Count > iTimerAnz - 1)
                                        TimerList[iChIndex].RemoveRange(iTimerAnz - 1, TimerList[iChIndex].Count - iTimerAnz + 1);
                                }
                                catch { }
                            }
                            // The event fires once for each entry received, so a batch of entries
                            // raises several events in one refresh.
                            TimerList[iChIndex].Add(ChTimerItem);
                            //Diüsen AutoRefresh aufrufen
                            EventToolTimerCountFire(iChIndex);
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Aktuelle Timer Werte im Kanal
        /// Methode nur für internen Gebrauch!
        /// </summary>
        public static void RefreshCountersFromRt()
        {
            // One instance is reused for all channels. GetChCounters refills it for each channel
            // before RefreshCounters receives it.
            Direct.Channel.TimersCounters.sTimersCounters TimerCounters = new Direct.Channel.TimersCounters.sTimersCounters();

            for (int i = 0; i < Config.NumberOfChannels; i++)
            {
                if (Params.ArrayChannelsUsed[i])
                {
                    // A nonzero return is treated as success. When the read fails, the stored
                    // counters, the snapshot and the timer list keep their previous state.
                    if (Convert.ToBoolean(Direct.Channel.TimersCounters.GetChCounters(i, ref TimerCounters)))
                        RefreshCounters(i, TimerCounters);
                }
            }
        }

        #endregion
    }
}
