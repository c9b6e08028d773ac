using System;

namespace AlnoTo.Direct.Math
{
    /// <summary>
    /// An Int32 read and written bit by bit (bit 0 is the lowest).
    /// </summary>
    public struct IntBits
    {
        public int IntNumber;

        public IntBits(int initialValue)
        {
            IntNumber = initialValue;
        }

        public bool this[int index]
        {
            get { return (IntNumber & (1 << index)) != 0; }
            set
            {
                if (value)
                    IntNumber |= 1 << index;
                else
                    IntNumber &= ~(1 << index);
            }
        }
    }

    /// <summary>
    /// An UInt64 read and written bit by bit (bit 0 is the lowest).
    /// </summary>
    public struct UInt64Bits
    {
        public UInt64 UInt64Number;

        public UInt64Bits(UInt64 initialValue)
        {
            UInt64Number = initialValue;
        }

        public bool this[int index]
        {
            get { return (UInt64Number & (((UInt64)1) << index)) != 0; }
            set
            {
                if (value)
                    UInt64Number |= ((UInt64)1) << index;
                else
                    UInt64Number &= ~(((UInt64)1) << index);
            }
        }
    }
}
