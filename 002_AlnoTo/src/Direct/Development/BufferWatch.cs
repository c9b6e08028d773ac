/*
 * Exposes the three channel-buffer calls publicly and forwards each one unchanged to
 * BufferWatchSerialize, so ref arguments and return values behave exactly as the serializer sets
 * them.
 */
using System;

// interface interfaces to channel buffer

namespace AlnoTo.Direct.Development
{
    public class BufferWatch
    {
        /// <summary>
        /// Wrapper for Watch
        /// </summary>
        /// <param name="popIndex"></param>
        /// <param name="pushIndex"></param>
        /// <param name="ChannelNumb"></param>
        /// <param name="Block"></param>
        public static void Watch(ref Int32 popIndex, ref Int32 pushIndex, ref Int32 ChannelNumb, ref IntPtr Block)
        {
            // Block receives a newly allocated BSTR only when the transfer succeeds; the caller
            // owns it and releases it with Marshal.FreeBSTR.
            BufferWatchSerialize.Watch(ref popIndex, ref pushIndex, ref ChannelNumb, ref Block);
        }

        public static byte WatchOnTheFly(byte iChecked, ref Int32 ChannelNumb)
        {
            return BufferWatchSerialize.WatchOnTheFly(iChecked, ref ChannelNumb);
        }

        public static byte GetChannelFields(Int32 ch, ref IntPtr data, Int32 iBuffLength)
        {
            return BufferWatchSerialize.GetChannelFields(ch, ref data, iBuffLength);
        }

    }
}
