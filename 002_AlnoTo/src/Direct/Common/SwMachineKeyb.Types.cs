/*
 * Defines the keyboard flag enums and the public static entry points for keyboard-panel calls.
 * Each SwMachineKeyb method passes its arguments unchanged to the SwMachineKeybSerialize method of
 * the same name and returns that byte result. The transfer and its 0-on-failure result are handled
 * in the serializer.
 */
using System;

namespace AlnoTo.Direct.Common
{
    /// <summary>
    /// Pairs a low mask and a high mask, so one key definition can use bits from either 32-bit
    /// enum.
    /// </summary>
    public struct sKeyDef
    {
        public SwMachineKeyb.eKeybLow LowMask { get; set; }
        public SwMachineKeyb.eKeybHigh HighMask { get; set; }
    }


   public static class SwMachineKeyb
    {
        /// <summary>
        /// Each named value is one bit of a uint, bits 0 to 31, so keys combine with |. For
        /// example, I1 | I10 is 1 + 2 = 3, and Empty (0) means no key. The 4-byte size matches the
        /// Length used for these fields in the serialization structs.
        /// </summary>
        [Flags]
        public enum eKeybHigh : uint
        {
            Empty = 0,

            I1 = (uint)1 << 0,
            I10 = (uint)1 << 1,
            I100 = (uint)1 << 2,
            I1000 = (uint)1 << 3,

            SMAX = (uint)1 << 4,
            S100 = (uint)1 << 5,
            SMIN = (uint)1 << 6,
            JOGRAP = (uint)1 << 7,

            USR1 = (uint)1 << 8,
            USR2 = (uint)1 << 9,
            USR3 = (uint)1 << 10,
            USR4 = (uint)1 << 11,
            USR5 = (uint)1 << 12,
            USR6 = (uint)1 << 13,
            USR7 = (uint)1 << 14,
            USR8 = (uint)1 << 15,
            USR9 = (uint)1 << 16,
            USR10 = (uint)1 << 17,
            USR11 = (uint)1 << 18,
            USR12 = (uint)1 << 19,
            USR13 = (uint)1 << 20,
            USR14 = (uint)1 << 21,
            RESET = (uint)1 << 22,
            CANCEL = (uint)1 << 23,

            USR15 = (uint)1 << 24,
            USR16 = (uint)1 << 25,
            USR17 = (uint)1 << 26,
            USR18 = (uint)1 << 27,
            USR19 = (uint)1 << 28,
            USR20 = (uint)1 << 29,
            USR21 = (uint)1 << 30,
            USR22 = (uint)1 << 31,
        
        };

        /// <summary>
        /// Same one-bit-per-key scheme for the other 32 bits: START | STOP is 3, and SGLBK is bit
        /// 31, that is 2147483648.
        /// </summary>
        [Flags]
        public enum eKeybLow : uint
        {
            Empty = 0,

             START = (uint)1 << 0,
            STOP = (uint)1 << 1,
             FLCK = (uint)1 << 2,
            USR23 = (uint)1 << 3,
             M3 = (uint)1 << 4,
             M4 = (uint)1 << 5,
             M5 = (uint)1 << 6,
            USR24 = (uint)1 << 7,

            JOG1 = (uint)1 << 8,
            JOG2 = (uint)1 << 9,
            JOG3 = (uint)1 << 10,
            JOG4 = (uint)1 << 11,
            JOG5 = (uint)1 << 12,
            JOG6 = (uint)1 << 13,
            JOG7 = (uint)1 << 14,
            JOG8 = (uint)1 << 15,

            REFP = (uint)1 << 16,
             HNDL = (uint)1 << 17,
            INCR = (uint)1 << 18,
             JOG = (uint)1 << 19,
            B20 = (uint)1 << 20,
            MDI = (uint)1 << 21,
            AUTO = (uint)1 << 22,
            EDIT = (uint)1 << 23,

            TEST = (uint)1 << 24,
            MLCK = (uint)1 << 25,
            DRRUN = (uint)1 << 26,
             BKRST = (uint)1 << 27,
             BKRET = (uint)1 << 28,
            CNDSP = (uint)1 << 29,
            CNDBK = (uint)1 << 30,
            SGLBK = (uint)1 << 31,
        };


        
        /// <summary>
        /// The ref arguments pass straight through, so values the serializer copies back after a
        /// successful transfer reach the caller.
        /// </summary>
        public static byte GetDispLed(int index, ref eKeybLow keybLow, ref eKeybHigh keybHigh, ref Int16 yaxley, ref Int16 spindle)
        {
            return SwMachineKeybSerialize.GetDispLed(index, ref keybLow, ref keybHigh, ref yaxley, ref spindle);
        }
        public static byte SetDispBtn(int index, eKeybLow keybLow, eKeybHigh keybHigh, Int16 yaxley, Int16 spindle)
        {
            return SwMachineKeybSerialize.SetDispBtn(index, keybLow, keybHigh, yaxley, spindle);
        }
        public static byte SetEnableBtn(int index, bool enable)
        {
            return SwMachineKeybSerialize.SetEnableBtn(index, enable);
        }
        public static byte SetTouchBtn(int index, int tp)
        {
            return SwMachineKeybSerialize.SetTouchBtn(index, tp);
        }

        public static byte SetFeedAxleyMax(Int16 yaxley)
        {
            return SwMachineKeybSerialize.SetFeedAxleyMax(yaxley);
        }

        /// <summary>
        /// The third and fourth arguments, named yaxley and spindle here, go by position into the
        /// HwAxis and HwIncr parameters of SwMachineKeybSerialize.SetHandWheelValue.
        /// </summary>
        public static byte SetHandWheelValue(int index, int wheel, Int16 yaxley, Int16 spindle)
        {
            return SwMachineKeybSerialize.SetHandWheelValue(index, wheel, yaxley, spindle);
        }
    }
}
