/*
 * Keeps a copy of each axis's data and info from the real-time side, compares it with the previous
 * refresh and raises a static event for each changed property. Init or InitVariablesOnly must run
 * first to size AxData, AxDataOld and AxInfo to Config.NumberOfAxes. RefreshAx then picks a
 * source: with an INtimeLocal interface it reads shared memory through AxesInternal pointers, and
 * with any other interface it uses serialized calls through AxesSerialize. Both paths check every
 * used axis against AxDataOld, fire the matching events, store the new baseline and then hand the
 * whole AxData array to EventAxData subscribers. Each event goes through
 * AutoRefresh.MainControl.Invoke when a main control is set, otherwise it runs on the calling
 * thread.
 */
using System;
using VELRETORInternal;
using AlnoTo.Direct;
using AlnoTo.Direct.Measure;
using AlnoTo.Parameters;

namespace AlnoTo.Measure
{
    public partial class Axes
    {
        /// <summary>
        /// Receives the whole AxData array, indexed by physical axis and including unused axes,
        /// after each refresh.
        /// </summary>
        public delegate void AxDataDelegate(Direct.Measure.Axes.tAxData[] _axData);
        /// <summary>
        /// Raised only with _needSave true, when an axis's NeedSave flag goes from false to true;
        /// axNum is the physical axis index.
        /// </summary>
        public delegate void AxPosSaveDelegate(bool _needSave, int axNum);
        /// <summary>
        /// The int given to this and the other per-axis delegates is the physical axis index into
        /// AxData, not a compact index over used axes; the EventArgs carry no data.
        /// </summary>
        public delegate void EventRefOkDelegate(int AxIndex, System.EventArgs e);
        public delegate void EventStatusDelegate(int AxIndex, System.EventArgs e);
        public delegate void EventMtnDisDelegate(int AxIndex, System.EventArgs e);
        public delegate void EventAxisLockDelegate(int AxIndex, System.EventArgs e);
        public delegate void EventAxisDiamDelegate(int AxIndex, System.EventArgs e);
        public delegate void EventVisibleDelegate(int AxIndex, System.EventArgs e);

        #region EVENTS

        /// <summary>
        /// event axis data
        /// </summary>
        private static AxDataDelegate _axDataEvent;

        /// <summary>
        /// Explicit accessors keep the backing delegate private so only this class raises it;
        /// handlers are combined with +=, so a handler added twice runs twice.
        /// </summary>
        public static event AxDataDelegate EventAxData
        {
            add { _axDataEvent += value; }
            remove { _axDataEvent -= value; }
        }

        /// <summary>
        /// event allowing to save axis position
        /// </summary>
        private static AxPosSaveDelegate _axNeedSaveEvent;

        /// <summary>
        /// Same pattern as every Fire method here: return when no handler is attached, otherwise
        /// call through the main control's Invoke when one exists, or directly on the refresh
        /// thread when none is set.
        /// </summary>
        private static void EventAxNeedSaveFire(bool need, int axNum)
        {
            if (_axNeedSaveEvent == null) return;
            if (AutoRefresh.MainControl != null)
                AutoRefresh.MainControl.Invoke(_axNeedSaveEvent, need, axNum);
            else
                _axNeedSaveEvent(need,axNum);
        }

        public static event AxPosSaveDelegate EventAxNeedSave
        {
          add { _axNeedSaveEvent += value; }
          remove { _axNeedSaveEvent -= value; }
        }

        /// <summary>
        /// event refok
        /// </summary>
        private static EventRefOkDelegate _rRefOk;

        private static void EventRefOkFire(int AxIndex)
        {
            if (_rRefOk == null) 
                return;
            if (AutoRefresh.MainControl != null)
                AutoRefresh.MainControl.Invoke(_rRefOk, AxIndex, new System.EventArgs());
            else 
                _rRefOk(AxIndex, new System.EventArgs());
        }

        public static event EventRefOkDelegate EventRefOk
        {
            add { _rRefOk += value; }
            remove { _rRefOk -= value; }
        }

        /// <summary>
        /// event status
        /// </summary>
        private static EventStatusDelegate _rStatus;

        /// <summary>
        /// Public, unlike the other axis Fire methods, so outside code can raise a status event;
        /// the refresh loops also raise it for Status, Visible and PLCAxis changes.
        /// </summary>
        public static void EventStatusFire(int AxIndex)
        {
            if (_rStatus == null) return;
            if (AutoRefresh.MainControl != null)
                AutoRefresh.MainControl.Invoke(_rStatus, AxIndex, new System.EventArgs());
            else
                _rStatus(AxIndex, new System.EventArgs());
        }

        public static event EventStatusDelegate EventStatus
        {
            add { _rStatus += value; }
            remove { _rStatus -= value; }
        }

        /// <summary>
        /// event mtndis
        /// </summary>
        private static EventMtnDisDelegate _rMtnDis;

        private static void EventMtnDisFire(int AxIndex)
        {
            if (_rMtnDis == null) return;
            if (AutoRefresh.MainControl != null)
                AutoRefresh.MainControl.Invoke(_rMtnDis, AxIndex, new System.EventArgs());
            else
                _rMtnDis(AxIndex, new System.EventArgs());
        }

        public static event EventMtnDisDelegate EventMtnDis
        {
            add { _rMtnDis += value; }
            remove { _rMtnDis -= value; }
        }

        /// <summary>
        /// event axis lock
        /// </summary>
        private static EventAxisLockDelegate _rAxisLock;

        private static void EventAxisLockFire(int AxIndex)
        {
            if (_rAxisLock == null) return;
            if ((AutoRefresh.MainControl != null))
                AutoRefresh.MainControl.Invoke(_rAxisLock, AxIndex, new System.EventArgs());
            else
                _rAxisLock(AxIndex, new System.EventArgs());
        }

        public static event EventAxisLockDelegate EventAxisLock
        {
            add { _rAxisLock += value; }
            remove { _rAxisLock -= value; }
        }

        /// <summary>
        /// event axis diam
        /// </summary>
        private static EventAxisDiamDelegate _rAxisDiam;

        private static void EventAxisDiamFire(int AxIndex)
        {
            if (_rAxisDiam == null) return;
            if ((AutoRefresh.MainControl != null))
                AutoRefresh.MainControl.Invoke(_rAxisDiam, AxIndex, new System.EventArgs());
            else
                _rAxisDiam(AxIndex, new System.EventArgs());
        }

        public static event EventAxisDiamDelegate EventAxisDiam
        {
            add { _rAxisDiam += value; }
            remove { _rAxisDiam -= value; }
        }

        /// <summary>
        /// event visible
        /// </summary>
        private static EventVisibleDelegate _rVisible;

        private static void EventVisibleFire(int AxIndex)
        {
            if (_rVisible == null) return;
            if ((AutoRefresh.MainControl != null))
                AutoRefresh.MainControl.Invoke(_rVisible, AxIndex, new System.EventArgs());
            else
                _rVisible(AxIndex, new System.EventArgs());
        }

        public static event EventVisibleDelegate EventVisible
        {
            add { _rVisible += value; }
            remove { _rVisible -= value; }
        }

        #endregion EVENTS

        #region PUBLIC VARIABLES

        /// <summary>
        /// Current data per physical axis, indexed 0 to Config.NumberOfAxes - 1; entries of unused
        /// axes are never refreshed and keep their initial values.
        /// </summary>
        public static Direct.Measure.Axes.tAxData[] AxData;
        /// <summary>
        /// Previous-refresh snapshot used only as the change-detection baseline; each axis entry is
        /// replaced after that axis's events have fired.
        /// </summary>
        private static Direct.Measure.Axes.tAxData[] AxDataOld;

        /// <summary>
        /// Copied in on each refresh, but no event is raised when it changes.
        /// </summary>
        public static Direct.Measure.Axes.tAxInfo[] AxInfo;

        #endregion PUBLIC VARIABLES


        #region PUBLIC METHODS

        /// <summary>
        /// Initialize variables
        /// </summary>
        public static void InitVariablesOnly()
        {
            // Each array is created only while null, so repeated calls keep existing contents and
            // sizes.
            if (AxData == null)
                AxData = new Direct.Measure.Axes.tAxData[Config.NumberOfAxes];
            if (AxDataOld == null)
                AxDataOld = new Direct.Measure.Axes.tAxData[Config.NumberOfAxes];
            if (AxInfo == null)
                AxInfo = new Direct.Measure.Axes.tAxInfo[Config.NumberOfAxes];
        }

        /// <summary>
        /// Init the package and memory struc
        /// </summary>
        public static void Init()
        {
            InitVariablesOnly();
            // Params.ArrayAxisUsed must have at least Config.NumberOfAxes entries.
            for (int a = 0; a < Config.NumberOfAxes; a++)
            {
                if (Params.ArrayAxisUsed[a])
                {
                    AxData[a].Visible = true;
                    // Seeding both copies with Visible true means the first refresh raises
                    // EventVisible only if the real-time side reports a used axis as not visible;
                    // a reading of Visible true raises nothing for that field.
                    AxDataOld[a].Visible = true;
                }
                else
                    AxData[a].Visible = false;

            }
        }

        /// <summary>
        /// Refresh the axis data and store in the memory
        /// </summary>
        public static unsafe void RefreshAx()
        {
            // Shared-memory reads need AxesInternal.Init to have mapped the memory; any other
            // interface type goes through per-refresh serialized calls.
            if (Interface.CommInterfaceType == Interface.eVELRETORRtType.INtimeLocal)
                RefreshAxSingle();
            else
                RefreshAxMulti();
        }

        #endregion PUBLIC METHODS

        #region PRIVATE METHODS

        /// <summary>
        /// Refresh axis data from the shared memory of the local rt process (INtime local)
        /// </summary>
        public static unsafe void RefreshAxSingle()
        {
            for (int i = 0; i < Config.NumberOfAxes; i++)
            {
                // Unused axes are skipped entirely, so their AxData, AxInfo and AxDataOld entries
                // stay as they were and fire no events.
                if (!Params.ArrayAxisUsed[i] || AxesInternal.GetPtrAxData(i) == null)
                    continue;
                // Copies the structs out of the mapping by value, so every comparison below works
                // on one snapshot.
                AxData[i] = *AxesInternal.GetPtrAxData(i);
                AxInfo[i] = *AxesInternal.GetPtrAxInfo(i);

                //fire events
                if (AxData[i].RefOk != AxDataOld[i].RefOk)
                    EventRefOkFire(i);
                // A Visible change raises EventVisible first and then EventStatus; Status and
                // Visible changing together still give only one status event here.
                if ((AxData[i].Status != AxDataOld[i].Status) || (AxData[i].Visible != AxDataOld[i].Visible))
                {
                    if (AxData[i].Visible != AxDataOld[i].Visible)
                        EventVisibleFire(i);
                    EventStatusFire(i);
                }
                // PLCAxis changes also raise EventStatus, so an axis whose Status and PLCAxis both
                // changed in one refresh gets two status events.
                if (AxData[i].PLCAxis != AxDataOld[i].PLCAxis)
                    EventStatusFire(i);
                if (AxData[i].MtnDis != AxDataOld[i].MtnDis)
                    EventMtnDisFire(i);
                if (AxData[i].Lock != AxDataOld[i].Lock)
                    EventAxisLockFire(i);
                if (AxData[i].Diam != AxDataOld[i].Diam)
                    EventAxisDiamFire(i);
                // Only the false-to-true edge raises the save request; NeedSave staying true or
                // dropping to false raises nothing.
                if ((AxData[i].NeedSave) && (!AxDataOld[i].NeedSave))
                    EventAxNeedSaveFire(true, i);
                // The baseline is replaced only after all checks; moving this earlier would make
                // every comparison equal and suppress all events for the axis.
                AxDataOld[i] = AxData[i];
            }

            // EventAxData fires on every refresh that has a handler, even when no field changed.
            if (_axDataEvent == null)
                return;
            if ((AutoRefresh.MainControl != null))
                AutoRefresh.MainControl.Invoke(_axDataEvent, AxData);
            else
                _axDataEvent(AxData);
        }

        /// <summary>
        /// Refresh axis data via local call to the rt process
        /// </summary>
        public static unsafe void RefreshAxMulti()
        {
            // Buffers are compact, one slot per used axis in ascending physical order, so
            // Params.AxisUsedNum must be at least the count of true entries in
            // Params.ArrayAxisUsed or the fill loop overruns them.
            Direct.Measure.Axes.tAxData[] axdata = new Direct.Measure.Axes.tAxData[Params.AxisUsedNum];
            Direct.Measure.Axes.tAxInfo[] axinfo = new Direct.Measure.Axes.tAxInfo[Params.AxisUsedNum];
            // Maps compact slot to physical axis; for example ArrayAxisUsed {true, false, true}
            // gives axused {0, 2}.
            int[] axused = new int[Params.AxisUsedNum];
            int outind = 0;
            //init
            for (int i = 0; i < Config.NumberOfAxes; i++)
            {
                if (Params.ArrayAxisUsed[i])
                {
                    axdata[outind] = new Direct.Measure.Axes.tAxData();
                    axinfo[outind] = new Direct.Measure.Axes.tAxInfo();
                    axused[outind] = i;
                    outind++;
                }
            }
            //get data
            byte[] axdataresult = Direct.Measure.AxesSerialize.GetAxData(axused, ref axdata);
            byte[] axinforesult = Direct.Measure.AxesSerialize.GetAxInfo(axused, ref axinfo);
            //return of axis data
            if (axdataresult != null)
            {
                // The walk restarts at slot 0 and advances only on used axes, following the fill
                // loop's order so slot outind lines up with physical axis i.
                outind = 0;
                for (int i = 0; i < Config.NumberOfAxes; i++)
                {
                    if (Params.ArrayAxisUsed[i])
                    {
                        // With axdataresult {1, 0} for axused {0, 2}, axis 0 takes its new data
                        // and fires its events while axis 2 keeps its old data and baseline.
                        if (Convert.ToBoolean(axdataresult[outind]))
                        {
                            AxData[i] = axdata[outind];

                            //fire events
                            if (AxData[i].RefOk != AxDataOld[i].RefOk)
                                EventRefOkFire(i);

                            if ((AxData[i].Status != AxDataOld[i].Status) ||
                                (AxData[i].Visible != AxDataOld[i].Visible))
                            {
                                if (AxData[i].Visible != AxDataOld[i].Visible)
                                    EventVisibleFire(i);

                                EventStatusFire(i);
                            }

                            if (AxData[i].PLCAxis != AxDataOld[i].PLCAxis)
                                EventStatusFire(i);

                            if (AxData[i].MtnDis != AxDataOld[i].MtnDis)
                                EventMtnDisFire(i);

                            if (AxData[i].Lock != AxDataOld[i].Lock)
                                EventAxisLockFire(i);

                            if (AxData[i].Diam != AxDataOld[i].Diam)
                                EventAxisDiamFire(i);

                            if ((AxData[i].NeedSave) && (!AxDataOld[i].NeedSave))
                                EventAxNeedSaveFire(true, i);

                            // Only axes whose data arrived get a new baseline, so a change on a
                            // failed axis is reported on the first refresh that delivers it.
                            AxDataOld[i] = AxData[i];
                        }

                        // Advances whatever the status byte says, so a failed slot does not shift
                        // later axes onto the wrong data.
                        outind++;
                    }
                }
            }

            //return of axis info
            if (axinforesult != null)
            {
                outind = 0;
                for (int i = 0; i < Config.NumberOfAxes; i++)
                {
                    if (Params.ArrayAxisUsed[i])
                    {
                        // Info updates fire no events and overwrite AxInfo only for slots reported
                        // as filled.
                        if (Convert.ToBoolean(axinforesult[outind]))
                        {
                            AxInfo[i] = axinfo[outind];
                        }
                        outind++;
                    }
                }
            }

            // Data handlers are called even when one or both requests returned null; they then get
            // the unchanged AxData.
            if (_axDataEvent == null)
                return;

            if ((AutoRefresh.MainControl != null))
                AutoRefresh.MainControl.Invoke(_axDataEvent, AxData);
            else
                _axDataEvent(AxData);
        }

        #endregion PRIVATE METHODS
    }
}
