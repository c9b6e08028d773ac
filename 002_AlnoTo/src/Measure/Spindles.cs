/*
 * Polls each used spindle's data from the real-time side, compares it field by field with the
 * stored copy in SpDataMem and raises a static event for each changed field. Init must run first
 * to size SpDataMem to Config.NumberOfSpindles. RefreshSp then reads each spindle directly from
 * shared memory through SpindlesInternal when the interface is INtimeLocal, or through
 * Direct.Measure.Spindles.GetSpData otherwise. After the per-spindle checks it passes the whole
 * SpDataMem array to EventSpData handlers, calling through AutoRefresh.MainControl.Invoke when a
 * main control exists and directly otherwise.
 */
using System;
using VELRETORInternal;
using AlnoTo.Direct;
using AlnoTo.Direct.Measure;
using AlnoTo.Parameters;


namespace AlnoTo.Measure
{
    public class Spindles
    {
        /// <summary>
        /// Receives SpDataMem itself, indexed by spindle slot, including slots of unused spindles
        /// that are never refreshed.
        /// </summary>
        public delegate void SpDataDelegate(Direct.Measure.Spindles.tSpData[] _spData);
        /// <summary>
        /// For this and the other per-field delegates, SpIndex is SpNr minus one from the newly
        /// read data, not the loop slot; for example SpNr 3 gives SpIndex 2.
        /// </summary>
        public delegate void EventSpCurValDelegate(int SpIndex, EventArgs e);
        public delegate void EventSpCodeMDelegate(int SpIndex, EventArgs e);
        public delegate void EventSpMyChannelDelegate(int SpIndex, EventArgs e);
        public delegate void EventSpNAktDelegate(int SpIndex, EventArgs e);
        public delegate void EventSpOverRDelegate(int SpIndex, EventArgs e);
        public delegate void EventSpRangeDelegate(int SpIndex, EventArgs e);
        public delegate void EventSpPhysNrDelegate(int SpIndex, EventArgs e);
        public delegate void EventSpStatusDelegate(int SpIndex, EventArgs e);
        public delegate void EventSpOvrDelegate(int SpIndex, EventArgs e);

        #region VARIABLES

        /// <summary>
        /// Last accepted data per spindle slot; it is both the change-detection baseline and the
        /// array handed to EventSpData.
        /// </summary>
        public static Direct.Measure.Spindles.tSpData[] SpDataMem;

        #endregion VARIABLES


        #region Events

        /// <summary>
        /// Private backing field so only this class raises the whole-array event.
        /// </summary>
        private static SpDataDelegate _spDataEvent;

        public static event SpDataDelegate EventSpData
        {
            add { _spDataEvent += value; }
            remove { _spDataEvent -= value; }
        }

        /// <summary>
        /// event current value
        /// </summary>
        private static EventSpCurValDelegate _rSpCurVal;

        public static event EventSpCurValDelegate EventSpCurVal
        {
            add { _rSpCurVal += value; }
            remove { _rSpCurVal -= value; }
        }

        /// <summary>
        /// The Fire methods here are public, so other code can raise a spindle event directly; each
        /// returns at once when no handler is attached.
        /// </summary>
        public static void EventSpCurValFire(int SpIndex)
        {
            if (_rSpCurVal == null) return;
            if (AutoRefresh.MainControl != null)
                AutoRefresh.MainControl.Invoke(_rSpCurVal, SpIndex, new System.EventArgs());
            else
                _rSpCurVal(SpIndex, new System.EventArgs());
        }

        /// <summary>
        /// event current mcode
        /// </summary>
        private static EventSpCodeMDelegate _rSpCodeM;

        public static event EventSpCodeMDelegate EventSpCodeM
        {
            add { _rSpCodeM += value; }
            remove { _rSpCodeM -= value; }
        }

        public static void EventSpCodeMFire(int SpIndex)
        {
            if (_rSpCodeM == null) return;
            if (AutoRefresh.MainControl != null)
                AutoRefresh.MainControl.Invoke(_rSpCodeM, SpIndex, new System.EventArgs());
            else
                _rSpCodeM(SpIndex, new System.EventArgs());
        }

        /// <summary>
        /// event current channel
        /// </summary>
        private static EventSpMyChannelDelegate _rSpMyChannel;

        public static event EventSpMyChannelDelegate EventSpMyChannel
        {
            add { _rSpMyChannel += value; }
            remove { _rSpMyChannel -= value; }
        }

        /// <summary>
        /// Handlers run after Params.Spindle for the slot already holds the new channel, because
        /// RefreshSp updates it first.
        /// </summary>
        public static void EventSpMyChannelFire(int SpIndex)
        {
            if (_rSpMyChannel == null) return;
            if (AutoRefresh.MainControl != null)
                AutoRefresh.MainControl.Invoke(_rSpMyChannel, SpIndex, new System.EventArgs());
            else
                _rSpMyChannel(SpIndex, new System.EventArgs());   
        }


        /// <summary>
        /// event current value
        /// </summary>
        private static EventSpNAktDelegate _rSpNAkt;

        public static event EventSpNAktDelegate EventSpNAkt
        {
            add { _rSpNAkt += value; }
            remove { _rSpNAkt -= value; }
        }

        public static void EventSpNAktFire(int SpIndex)
        {
            if (_rSpNAkt == null) return;
            if (AutoRefresh.MainControl != null)
                AutoRefresh.MainControl.Invoke(_rSpNAkt, SpIndex, new System.EventArgs());
            else
                _rSpNAkt(SpIndex, new System.EventArgs());
        }


        ///<summary>
        /// event overide
        /// </summary>
        private static EventSpOverRDelegate _rSpOverR;

        public static event EventSpOverRDelegate EventSpOverR
        {
            add { _rSpOverR += value; }
            remove { _rSpOverR -= value; }
        }

        /// <summary>
        /// Raised after any channel override event for the same change, so channel handlers run
        /// before spindle override handlers.
        /// </summary>
        public static void EventSpOverRFire(int SpIndex)
        {
            if (_rSpOverR == null) return;
            if (AutoRefresh.MainControl != null)
                AutoRefresh.MainControl.Invoke(_rSpOverR, SpIndex, new System.EventArgs());
            else
                _rSpOverR(SpIndex, new System.EventArgs());
        }

        /// <summary>
        /// event range
        /// </summary>
        private static EventSpRangeDelegate _rSpRange;

        public static event EventSpRangeDelegate EventSpRange
        {
            add { _rSpRange += value; }
            remove { _rSpRange -= value; }
        }

        public static void EventSpRangeFire(int SpIndex)
        {
            if (_rSpRange == null) return;
            if (AutoRefresh.MainControl != null)
                AutoRefresh.MainControl.Invoke(_rSpRange, SpIndex, new System.EventArgs());
            else
                _rSpRange(SpIndex, new System.EventArgs());
        }

        /// <summary>
        /// event phys achse nr
        /// </summary>
        private static EventSpPhysNrDelegate _rSpPhysNr;

        public static event EventSpPhysNrDelegate EventSpPhysNr
        {
            add { _rSpPhysNr += value; }
            remove { _rSpPhysNr -= value; }
        }

        public static void EventSpPhysNrFire(int SpIndex)
        {
            if (_rSpPhysNr == null) return;
            if (AutoRefresh.MainControl != null)
                AutoRefresh.MainControl.Invoke(_rSpPhysNr, SpIndex, new System.EventArgs());
            else
                _rSpPhysNr(SpIndex, new System.EventArgs());
        }

        /// <summary>
        /// event Status
        /// </summary>
        private static EventSpStatusDelegate _rSpStatus;

        public static event EventSpStatusDelegate EventSpStatus
        {
            add { _rSpStatus += value; }
            remove { _rSpStatus -= value; }
        }

        public static void EventSpStatusFire(int SpIndex)
        {
            if (_rSpStatus == null) return;
            if (AutoRefresh.MainControl != null)
                AutoRefresh.MainControl.Invoke(_rSpStatus, SpIndex, new System.EventArgs());
            else
                _rSpStatus(SpIndex, new System.EventArgs());
        }

        /// <summary>
        /// event OvrDis
        /// </summary>
        private static EventSpOvrDelegate _rSpOvrDis;

        public static event EventSpOvrDelegate EventSpOvrDis
        {
            add { _rSpOvrDis += value; }
            remove { _rSpOvrDis -= value; }
        }

        /// <summary>
        /// Last of the per-field events in a refresh, after which the whole struct is stored.
        /// </summary>
        public static void EventSpOvrDisFire(int SpIndex)
        {
            if (_rSpOvrDis == null) return;
            if (AutoRefresh.MainControl != null)
                AutoRefresh.MainControl.Invoke(_rSpOvrDis, SpIndex, new System.EventArgs());
            else
                _rSpOvrDis(SpIndex, new System.EventArgs());
        }


        #endregion Events

        #region PUBLIC METHODS

        /// <summary>
        /// init the spindles
        /// </summary>
        public static void Init()
        {
            // Created only once; on the first refresh every field is compared against default
            // struct values, so any field read as non-default fires its event.
            if (SpDataMem == null)
                SpDataMem = new Direct.Measure.Spindles.tSpData[Config.NumberOfSpindles];
        }

        /// <summary>
        /// Refresh the spindle data and store in the memory
        /// </summary>
        public static unsafe void RefreshSp()
        {
            // One receive buffer is reused for all spindles; in the remote path GetSpData fills it
            // through ref.
            Direct.Measure.Spindles.tSpData activeSpindleData = new Direct.Measure.Spindles.tSpData(), spindleData;
            for (int index = 0; index < Config.NumberOfSpindles; index++)
            {
                // Unused spindles are skipped, so their SpDataMem slots keep their values and
                // raise nothing.
                if (Params.ArraySpindlesUsed[index])
                {
                    // Nonzero means valid data; zero skips the spindle, keeping its stored values
                    // and firing nothing.
                    byte spResult = 0;
                    // The local path reads SpindlesInternal's mapping, which SpindlesInternal.Init
                    // must have set up.
                    if (Interface.CommInterfaceType == Interface.eVELRETORRtType.INtimeLocal)
                    {
                        // Copies the struct by value from slot index of the mapping and always
                        // counts as a success.
                        activeSpindleData = *SpindlesInternal.GetPtrSpindelData(index);
                        spResult = 1;
                    }
                    else
                        spResult = Direct.Measure.Spindles.GetSpData(ref activeSpindleData, index);

                    if (Convert.ToBoolean(spResult))
                    {
                        // One working snapshot feeds all checks and the final whole-struct store,
                        // which also copies fields not compared below.
                        spindleData = activeSpindleData;

                        //cur val
                        if (spindleData.CurVal != SpDataMem[index].CurVal)
                        {
                            // Each field is stored before its event is raised, so a handler
                            // reading SpDataMem sees the new value for this field and for those
                            // checked earlier, while later fields still hold the previous refresh
                            // until the final store.
                            SpDataMem[index].CurVal = spindleData.CurVal;
                            EventSpCurValFire(spindleData.SpNr - 1);
                        }

                        //mcode
                        if (spindleData.MCode != SpDataMem[index].MCode)
                        {
                            SpDataMem[index].MCode = spindleData.MCode;
                            EventSpCodeMFire(spindleData.SpNr - 1);
                        }

                        //channel
                        if (spindleData.MyChannel != SpDataMem[index].MyChannel)
                        {
                            // Keeps the parameter set's channel assignment in step with the
                            // real-time side before channel-change handlers run.
                            Params.Spindle[index].Ch = spindleData.MyChannel;
                            SpDataMem[index].MyChannel = spindleData.MyChannel;
                            EventSpMyChannelFire(spindleData.SpNr - 1);
                        }

                        //n act
                        if (spindleData.NAkt != SpDataMem[index].NAkt)
                        {
                            SpDataMem[index].NAkt = spindleData.NAkt;
                            EventSpNAktFire(spindleData.SpNr - 1);
                        }

                        //Override
                        if (spindleData.OverR != SpDataMem[index].OverR)
                        {
                            // Override changes also notify the channel: MyChannel is one-based, so
                            // MyChannel 2 raises Channel.State.EventOverrideFire(1), while 0 or a
                            // value above Config.NumberOfChannels raises only the spindle event.
                            SpDataMem[index].OverR = spindleData.OverR;
                            //ueber das aktuelle Override des Kanals informieren
                            if (((spindleData.MyChannel - 1) > -1) && ((spindleData.MyChannel - 1) < Config.NumberOfChannels))
                                Channel.State.EventOverrideFire(spindleData.MyChannel - 1);
                            EventSpOverRFire(spindleData.SpNr - 1);
                        }

                        //range
                        if (spindleData.Range != SpDataMem[index].Range)
                        {
                            SpDataMem[index].Range = spindleData.Range;
                            EventSpRangeFire(spindleData.SpNr - 1);
                        }

                        //SpNr
                        if (spindleData.SpNr != SpDataMem[index].SpNr)
                        {
                            SpDataMem[index].SpNr = spindleData.SpNr;
                            // Uses the new SpNr, so the index passed reflects the number after the
                            // change, and SpDataMem already holds it.
                            EventSpPhysNrFire(spindleData.SpNr - 1);
                        }


                        //Status
                        if (spindleData.Status != SpDataMem[index].Status)
                        {
                            SpDataMem[index].Status = spindleData.Status;
                            // Status handlers see the fields checked above already updated in
                            // SpDataMem.
                            EventSpStatusFire(spindleData.SpNr - 1);
                        }

                        //OvrDis
                        if (spindleData.OvrDis != SpDataMem[index].OvrDis)
                        {
                            SpDataMem[index].OvrDis = spindleData.OvrDis;
                            EventSpOvrDisFire(spindleData.SpNr - 1);
                        }

                        //update the struct
                        SpDataMem[index] = spindleData;
                    }
                }
            }

            //send out the whole data structur
            if (_spDataEvent != null)
            {
                // Fires on every refresh that has a handler, even when nothing changed or every
                // read failed.
                if (AutoRefresh.MainControl != null)
                    AutoRefresh.MainControl.Invoke(_spDataEvent, SpDataMem);
                else
                    _spDataEvent(SpDataMem);
            }
        }

        #endregion PUBLIC METHODS
    }
}
