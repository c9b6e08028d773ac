/*
 * Declares native entry points in NCTrtAx.dll for reading spindle data and for polling, reading
 * and cancelling a spindle grid test. Every declaration uses the Cdecl calling convention with
 * SetLastError set. The ref arguments let the native side write back into the caller's variables.
 */
using System.Runtime.InteropServices;
using AlnoTo.Direct.Common;

namespace AlnoTo.Direct.Measure
{
    /// <summary>
    /// Holds only extern declarations. The runtime loads NCTrtAx.dll on first call and throws
    /// DllNotFoundException if it cannot be found.
    /// </summary>
    internal class SpindlesDLL
    {
        // Get spindle data
        [DllImport("NCTrtAx.dll", EntryPoint = "GetSpData", SetLastError = true,
             CallingConvention = CallingConvention.Cdecl)]
        public static extern byte GetSpData(ref Spindles.tSpData p, int SpNr);

        // Ask spindle axis test data finished
        [DllImport("NCTrtAx.dll", EntryPoint = "AskSpGridT", SetLastError = true,
             CallingConvention = CallingConvention.Cdecl)]
        public static extern byte AskSpGridT(int AxNr);

        // Get spindle gride test data
        [DllImport("NCTrtAx.dll", EntryPoint = "GetSpGridT", SetLastError = true,
             CallingConvention = CallingConvention.Cdecl)]
        public static extern Axes.GridTestStat GetSpGridT(int AxNr, ref double pos, ref double imp);

        // Cancel spindle gride test 
        [DllImport("NCTrtAx.dll", EntryPoint = "CancelSpGridT", SetLastError = true,
             CallingConvention = CallingConvention.Cdecl)]
        public static extern byte CancelSpGridT(int AxNr);
    }
}
