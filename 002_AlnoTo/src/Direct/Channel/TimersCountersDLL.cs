/*
 * Declares the native NCTrtch.dll entry points for channel counters, today's part count, main/sub
 * timers, and the timer puff distance and clear. SetLastError is set on each, so
 * Marshal.GetLastWin32Error can read the native error code after a call.
 */
using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Channel
{
    class TimersCountersDLL
    {
        [DllImport("NCTrtch.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true
                 , EntryPoint = "GetChCounters")]
        public static extern Byte GetChCounters(Int32 ChNr, ref TimersCounters.sTimersCounters p);

        /// <summary>
        /// The bool return is marshaled as one byte; the same holds for every other bool-returning
        /// import here.
        /// </summary>
        [DllImport("NCTrtch.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true
                 , EntryPoint = "SetTodayPartsNrm")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool SetTodayPartsNrm(Int32 ChNr, UInt32 number);

        /// <summary>
        /// timers and index are passed by reference, so the native side can write both back.
        /// </summary>
        [DllImport("NCTrtch.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true
                 , EntryPoint = "GetTimersMainSub")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool GetTimersMainSub(Int32 ch, ref TimersCounters.sTimersMainSub timers, ref Int32 index);


        [DllImport("NCTrtch.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true
                 , EntryPoint = "GetTimerPuffDistance")]
        [return:MarshalAs(UnmanagedType.U1)]
        public static extern bool GetTimerPuffDistance(int ch, ref int dist);

        [DllImport("NCTrtch.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true
                 , EntryPoint = "ClearTimerPuff")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool ClearTimerPuff(int ch);

     }
}
