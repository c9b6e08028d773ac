/*
 * Builds time-stamped messages and passes them to Direct.Common.Messages.SetMsgFromCSharp,
 * returning its result code unchanged. The SetWlgFromCSharp and SetMsgFromLogStatus overloads only
 * fill in defaults (channel 0, integer and double parameters 0) and route everything to
 * SetMsgFromCSharp. EventRefreshMessagesFire is called from elsewhere to tell subscribers the
 * current message count, on the UI thread when a main control is registered.
 */
using AlnoTo.Direct.Common;


namespace AlnoTo.Common
{
    public class Messages
	{
        #region Messages state


        public delegate void EventRefreshMessagesDelegate(int iNumberOfMessages);
        /// <summary>
        /// Public backing field of EventRefrMessage, so outside code can also assign or call it
        /// directly and bypass the event accessors.
        /// </summary>
        public static EventRefreshMessagesDelegate _rRefrMessage;


        /// <summary>
        /// The index argument comes first here but is forwarded as MsgI, and the channel defaults
        /// to 0.
        /// </summary>
        public static int SetWlgFromCSharp(int index, int MsgG, int MsgN, string MsgPs)
        {
            return SetWlgFromCSharp(index, MsgG, MsgN, 0, MsgPs);
        }
        public static int SetWlgFromCSharp(int index, int MsgG, int MsgN, int chInd, string MsgPs)
        {
            return SetMsgFromCSharp(Direct.Common.Messages.tMsgT.SetWlg, MsgG, MsgN, index, chInd, 0, 0, MsgPs);
        }
        public static int SetMsgFromLogStatus(Direct.Common.Messages.tMsgT type, int index, int MsgG, int MsgN, int chInd, string MsgPs)
        {
            return SetMsgFromCSharp(type, MsgG, MsgN, index, chInd, 0, 0, MsgPs);
        }

        public static int SetMsgFromCSharp(Direct.Common.Messages.tMsgT MsgT, int MsgG, int MsgN, int MsgI, int MsgCh, int MsgP, double MsgPd, string MsgPs)
        {
            Direct.Common.Messages.tMessage MsgIn = new Direct.Common.Messages.tMessage();
            MsgIn.T = MsgT;
            MsgIn.Gr = MsgG;
            MsgIn.Nr = MsgN;
            MsgIn.Ind = MsgI;
            MsgIn.Ch = MsgCh;
            // DateTime.Now is read once, so every date and time field comes from the same instant
            // and a second or day rollover between reads cannot mix values.
            System.DateTime now = System.DateTime.Now;
            MsgIn.Year = now.Year;
            MsgIn.Month = now.Month;
            MsgIn.Day = now.Day;
            MsgIn.Hour = now.Hour;
            MsgIn.Min = now.Minute;
            MsgIn.Sec = now.Second;
            MsgIn.Ms = now.Millisecond;
            MsgIn.P = MsgP;
            MsgIn.Pd = MsgPd;
            MsgIn.Ps = MsgPs;

            int ret = Direct.Common.Messages.SetMsgFromCSharp(MsgIn);

            return ret;
        }


        public static event EventRefreshMessagesDelegate EventRefrMessage
        {
            add { _rRefrMessage += value; }
            remove { _rRefrMessage -= value; }
        }

        /// <summary>
        /// When MainControl exists, the handlers run synchronously on the UI thread and the caller
        /// waits. Otherwise they run on the caller's thread. The null check skips everything when
        /// no handler is subscribed.
        /// </summary>
        public static void EventRefreshMessagesFire(int iNumberOfMessages)
        {
            if (_rRefrMessage != null)
            {
                if (AutoRefresh.MainControl != null)
                {
                    //refresh display in main thread
                    AutoRefresh.MainControl.Invoke(_rRefrMessage, iNumberOfMessages);
                }
                else
                    _rRefrMessage(iNumberOfMessages);
            }
        }

        #endregion Messages state
    }
}
