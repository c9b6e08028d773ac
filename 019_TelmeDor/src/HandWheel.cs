/*
 * The handwheels of the machine operator panel: how each one codes its increment and its selector
 * in the PLC word (read by the MOP picture of the log screen).
 */
namespace TelmeDor
{
    public static class HandWheel
    {
        /// <summary>The selector of handwheel i is BCD coded (else one bit a position).</summary>
        public static bool[] HandWheelBCD = new bool[4];
        /// <summary>The first increment position of handwheel i is position 0 (else bit 1).</summary>
        public static bool[] HandWheelIncrFirstZero = new bool[4];
    }
}
