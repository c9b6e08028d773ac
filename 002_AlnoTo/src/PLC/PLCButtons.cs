/*
 * Caches the 32-bit PLC button word read from the lower PLCButtons layer and raises an event when
 * it changes. RefreshPLCButton is the only method that updates the cached value.
 * SetPLCButtonsState writes to the PLC but leaves the cache untouched, so only a later refresh
 * brings the cache up to date.
 */
using System;
using System.Linq;
using AlnoTo;
using AlnoTo.Direct.PLC;
using System.ComponentModel.DataAnnotations;


namespace AlnoTo.PLC
{
    public class PLCButtons
    {
        /// <summary>
        /// Holds the last value accepted by RefreshPLCButton; it starts at 0, so a first read of 0
        /// raises no event.
        /// </summary>
        public static UInt32 PLCButtonsState = 0;
        public delegate void EventPLCButtonStateDelegate(EventArgs e);
        private static EventPLCButtonStateDelegate _rPLCButtonState;

        /// <summary>
        /// This function must be called inside the HMI main thread
        /// </summary>
        public static void RefreshPLCButton()
        {
            
            UInt32 NewValue = 0;
            // Only a return of 1 counts as a successful read; any other result leaves the cached
            // state unchanged and skips the event.
            if (AlnoTo.Direct.PLC.PLCButtons.PlcGetMsg(ref NewValue, 0) == 1)
            {
                // Example: cached 0x01 and a new read of 0x03 stores 0x03 and fires the event
                // once; reading 0x03 again fires nothing.
                if (NewValue != (UInt32)PLCButtonsState)
                {
                    PLCButtonsState = NewValue;
                    EventPLCButtonStateFire();
                }
            }
        }


        /// <summary>
        /// Acces the Current state from the PLC buttons
        /// </summary>
        public static uint GetPLCButtonsState()
        {
            return PLCButtonsState;
        }

        ///<Summary>
        ///This function sets the current state of the plc buttons
        /// </Summary>
        public static bool SetPLCButtonsState(UInt32 Value)
        {
            // Success again means a return of 1; PLCButtonsState is not changed here even when the
            // write succeeds.
            if (AlnoTo.Direct.PLC.PLCButtons.PlcSetMsg(Value,0) == 1)
            {
                return true;
            }

            return false;
        }

        public static event EventPLCButtonStateDelegate EventPLCButtonState
        {
            add
            {
                _rPLCButtonState += value;

            }
            remove
            {
                _rPLCButtonState -= value;

            }
        }
        public static void EventPLCButtonStateFire()
        {
            if (null != _rPLCButtonState)
            {
                // When MainControl is set, handlers run through its Invoke instead of being called
                // directly; otherwise they run on the calling thread.
                if (null != AutoRefresh.MainControl)
                {
                    AutoRefresh.MainControl.Invoke(_rPLCButtonState, new EventArgs());
                }
                else
                {
                    _rPLCButtonState(new EventArgs());
                }
            }
        }
    }
}
