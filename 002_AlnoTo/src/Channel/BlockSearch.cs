/*
 * Keeps a per-channel record of the block search state and its window index, and raises
 * EventProgSearchState when a channel's state changes. InitVariablesOnly allocates the array once
 * with every WindowIndex at -1. Init also resets WindowIndex for the channels that Parameters
 * marks as used, so those parameters must be loaded first. RefreshBlockSrch writes SearchState and
 * fires the event only on a real change, passing the channel's stored window index.
 */
using System;
using System.Windows.Forms;

using AlnoTo.Direct.Channel;


namespace AlnoTo.Channel
{

    public class BlockSearch
    {
        public delegate void EventProgSearchStateDelegate(int chIndex, Direct.Channel.BlockSearch.BlockSearchState state, int index, EventArgs e);
        public struct BlockSearchProp
        {
            public Direct.Channel.BlockSearch.BlockSearchState SearchState;
            public int WindowIndex;
        }

        /// <summary>
        /// Indexed by channel and null until InitVariablesOnly or Init runs; RefreshBlockSrch reads
        /// its Length, so one of them must be called first.
        /// </summary>
        public static BlockSearchProp[] ChProgSearchState;


        public static void InitVariablesOnly()
        {
            // The array is allocated only on the first call, so later calls keep existing states
            // and window indexes.
            if (ChProgSearchState == null)
            {
                ChProgSearchState = new BlockSearchProp[Direct.Config.NumberOfChannels];
                for (int i = 0; i < ChProgSearchState.Length; i++)
                    ChProgSearchState[i].WindowIndex = -1;
            }
        }
        public static void Init()
        {
            InitVariablesOnly();

            for (int C = 0; C < Direct.Config.NumberOfChannels; C++)
            {
                if (Parameters.Params.ArrayChannelsUsed[C])
                {
                    ChProgSearchState[C].WindowIndex = -1;
                }
            }
        }


        public static void RefreshBlockSrch(int iCh, Direct.Channel.BlockSearch.BlockSearchState iNewState)
        {
            // Out-of-range channel indexes are ignored. New entries start with SearchState at the
            // enum's default value, so a first call with that value fires no event.
            if (iCh >= 0 && iCh < ChProgSearchState.Length)
            {
                if (iNewState != ChProgSearchState[iCh].SearchState)
                {
                    ChProgSearchState[iCh].SearchState = iNewState;
                    EventProgSearchStateFire(iCh, iNewState, ChProgSearchState[iCh].WindowIndex);
                }
            }
        }


        #region EventProgSearchState
        private static EventProgSearchStateDelegate _rProgSearchState;

        public static event EventProgSearchStateDelegate EventProgSearchState
        {
            add { _rProgSearchState += value; }
            remove { _rProgSearchState -= value; }
        }

        /// <summary>
        /// With AutoRefresh.MainControl set, Control.Invoke runs the handlers on the UI thread and
        /// blocks the caller until they finish. Otherwise the handlers run directly on the calling
        /// thread.
        /// </summary>
        private static void EventProgSearchStateFire(int chIndex, Direct.Channel.BlockSearch.BlockSearchState state, int index)
        {
            if (_rProgSearchState != null)
            {
                if (AutoRefresh.MainControl != null)
                {
                    //refresh display in main thread
                    AutoRefresh.MainControl.Invoke(_rProgSearchState, chIndex, state, index, new EventArgs());
                }
                else _rProgSearchState(chIndex, state, index, new EventArgs());
            }
        }
        #endregion EventProgSearchState


    }
}
