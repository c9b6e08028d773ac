/*
 * Publishes per-channel timer and part counter data by forwarding each call to
 * TimersCountersSerialize. GetTimersMainSub, GetTimerPuffDistance and ClearTimerPuff report true
 * only for a positive serializer result, so both zero and the -1 returned by a failed transfer
 * become false.
 */
using System;

namespace AlnoTo.Direct.Channel
{
    public class TimersCounters
    {
        // struct
        public struct sTimersCounters
        {
            /// <summary>
            /// Fields are marshaled in declaration order as the counter request payload, so
            /// reordering or retyping them changes the layout the other side reads.
            /// </summary>
            public Int64 PwrOnTime;
            public Int64 OprtTime;
            public Int64 CuttigTime;
            public Int64 IntervalMeter;
            public Int64 PartTime;
            public Int64 LastPartTime;
            public UInt32 TotalParts;
            public UInt32 MachndParts;
            public UInt32 ReqrdParts;
            public UInt32 TodayParts;
            public Int64 MDIRunTime;
        };

        public struct sTimersMainSub
        {
            public Int32 ToolNumber;
            public Int64 ToolTime;
            public Int64 DwellTime;
            public Int64 MainTime;
            public Int64 SubTime;
        };

        /// <summary>
        /// Returns the serializer's byte as is; 0 also covers a failed transfer.
        /// </summary>
        public static Byte GetChCounters(Int32 ChNr, ref sTimersCounters p)
        {
            return TimersCountersSerialize.GetChCounters(ChNr ,ref p);
        }

        public static bool SetTodayPartsNumber(Int32 ChNr, UInt32 number)
        {
            return TimersCountersSerialize.SetTodayPartsNrm( ChNr, number);
        }
        public static Boolean GetTimersMainSub(int ch, ref sTimersMainSub timers, ref Int32 index)
        {
            return TimersCountersSerialize.GetTimersMainSub(ch, ref timers, ref index)>0;
        }
        public static Boolean GetTimerPuffDistance(int ch, ref int dist)
        {
            return TimersCountersSerialize.GetTimerPuffDistance(ch, ref dist)>0;
        }
        public static Boolean ClearTimerPuff(int ch)
        {
            return TimersCountersSerialize.ClearTimerPuff(ch)>0;
        }
    }
}
