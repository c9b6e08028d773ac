/*
 * Static helpers that share no state. They cover bit-indexable wrappers for signed and unsigned
 * 32-bit values that convert to and from prefixed number text, an even test, a control's position
 * found by walking its parent chain, a hex parser that turns every failure into 0, and a code
 * prompt. GetSecretCode builds a numeric challenge and shows it in hex in a modal popup. It then
 * grades the typed answer against three values derived from that challenge, using HexToInt to read
 * the challenge back and to read any trailing data digits.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TelmeDor
{
    public class CMath
    {
        public const double PI = 3.141592653589793;

        public enum BitBase
        {
            Binary = 2,
            Octal = 8,
            Decimal = 10,
            Hex = 16,
        }

        public struct UIntBits
        {
            public uint IntNumber;
            public UIntBits(uint initialValue)
            {
                IntNumber = initialValue;
            }
            /// <summary>
            /// Bit 0 is the least significant. C# masks a 32-bit shift count to its low five bits,
            /// so index 32 addresses bit 0 again and -1 addresses bit 31.
            /// </summary>
            public bool this[int index]
            {
                get
                {
                    return ((IntNumber & (((UInt32)1) << index)) != 0);
                }
                set
                {
                    if (value)
                    {
                        IntNumber |= ((UInt32)1) << index;
                    }
                    else
                    {
                        IntNumber &= ~(((UInt32)1) << index);
                    }
                }
            }

            /// <summary>
            /// The result is "0b" followed by the binary digits with no leading zeros, so 5 becomes
            /// "0b101" and 0 becomes "0b0".
            /// </summary>
            static public implicit operator string(UIntBits iVal)
            {
                return "0b" + Convert.ToString(iVal.IntNumber, 2);
            }

            /// <summary>
            /// Prefixes match case-insensitively: 0b is binary, 0o octal and 0x hex. They are
            /// tested before the decimal branch because each one also starts with the digit 0.
            /// Other text starting with a digit is read as decimal, so "0x1F" and "31" both give
            /// 31. Anything else throws FormatException, and digits that do not fit in 32 bits make
            /// Convert throw.
            /// </summary>
            static public implicit operator UIntBits(string iVal)
            {
                if (iVal.ToLower().StartsWith("0b"))
                {
                    return new UIntBits(Convert.ToUInt32(iVal.Remove(0, 2), 2));
                }
                else if (iVal.ToLower().StartsWith("0o"))
                {
                    return new UIntBits(Convert.ToUInt32(iVal.Remove(0, 2), 8));
                }
                else if (iVal.ToLower().StartsWith("0x"))
                {
                    return new UIntBits(Convert.ToUInt32(iVal.Remove(0, 2), 16));
                }
                else if (iVal.Length > 0 && '0' <= iVal[0] && iVal[0] <= '9')
                {
                    return new UIntBits(Convert.ToUInt32(iVal, 10));
                }
                else
                {
                    throw new FormatException("Cannot convert \"" + iVal + "\" to IntBits!");
                }
            }

            static public implicit operator uint(UIntBits iVal)
            {
                return iVal.IntNumber;
            }

            static public implicit operator UIntBits(uint iVal)
            {
                return new UIntBits(iVal);
            }

            public override string ToString()
            {
                return (string)this;
            }
        }

        public struct IntBits
        {
            public int IntNumber;
            public IntBits(int initialValue)
            {
                IntNumber = initialValue;
            }
            public bool this[int index]
            {
                get
                {
                    return ((IntNumber & (1 << index)) != 0);
                }
                set
                {
                    if (value)
                    {
                        IntNumber |= 1 << index;
                    }
                    else
                    {
                        IntNumber &= ~(1 << index);
                    }
                }
            }

            /// <summary>
            /// Negative values print as all 32 two's-complement digits. The parser reads them back
            /// because Convert.ToInt32 with base 2 treats a full 32-digit pattern as two's
            /// complement, so -1 round-trips.
            /// </summary>
            static public implicit operator string(IntBits iVal)
            {
                return "0b" + Convert.ToString(iVal.IntNumber, 2);
            }

            /// <summary>
            /// Works like the unsigned parser, except that the decimal branch also accepts a
            /// leading '-'.
            /// </summary>
            static public implicit operator IntBits(string iVal)
            {
                if (iVal.ToLower().StartsWith("0b"))
                {
                    return new IntBits(Convert.ToInt32(iVal.Remove(0, 2), 2));
                }
                else if (iVal.ToLower().StartsWith("0o"))
                {
                    return new IntBits(Convert.ToInt32(iVal.Remove(0, 2), 8));
                }
                else if (iVal.ToLower().StartsWith("0x"))
                {
                    return new IntBits(Convert.ToInt32(iVal.Remove(0, 2), 16));
                }
                else if (iVal.Length > 0 && (('0' <= iVal[0] && iVal[0] <= '9') || iVal[0] == '-'))
                {
                    return new IntBits(Convert.ToInt32(iVal, 10));
                }
                else
                {
                    throw new FormatException("Cannot convert \"" + iVal + "\" to IntBits!");
                }
            }

            static public implicit operator int(IntBits iVal)
            {
                return iVal.IntNumber;
            }

            static public implicit operator IntBits(int iVal)
            {
                return new IntBits(iVal);
            }

            public override string ToString()
            {
                return (string)this;
            }
        }

        /// <summary>
        /// Returns true for even values, negative ones included: -4 % 2 is 0, while -3 % 2 is -1
        /// and gives false.
        /// </summary>
        public static bool CheckEvenOrOdd(int Value)
        {
            if (Value % 2 == 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Adds up Location offsets while climbing Parent links until a Form is reached. The Form
        /// contributes its Location, with Y moved down by its non-client height (Height minus
        /// ClientSize.Height). Example: a form at (100, 50) with Height 400 and client height 370
        /// gives (100, 80), and a child at (10, 20) inside it gives (110, 100). A null control, or
        /// a chain that ends without a Form, bases the result on (0, 0).
        /// </summary>
        public static Point AbsoluteLocation(Control c)
        {
            if (c != null)
            {
                if (c is Form)
                {
                    return new Point(c.Location.X, c.Location.Y + c.Height - ((Form)c).ClientSize.Height);
                }
                else if (c.Parent != null)
                {
                    Point pReturn = AbsoluteLocation(c.Parent);
                    return new Point(pReturn.X + c.Location.X, pReturn.Y + c.Location.Y);
                }
                else
                {
                    return new Point(0, 0);
                }
            }
            return new Point(0, 0);
        }

        /// <summary>
        /// Accepts bare hex digits (no 0x prefix), up to 16 of them. Empty text, bad digits,
        /// overflow and a null argument all come back as 0, so a failure looks the same as a real
        /// zero.
        /// </summary>
        public static ulong HexToInt(string hexString)
        {
            try
            {
                if (hexString.Length == 0)
                {
                    return 0;
                }

                return ulong.Parse(hexString, System.Globalization.NumberStyles.HexNumber, null);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns -1 when the popup is not closed with OK, and 0 for a wrong answer or any
        /// exception. It returns 1, 2 or 3 for the level matched. iData is written only on some
        /// paths that return 3.
        /// </summary>
        public static int GetSecretCode(int CodeBit, ulong iNr0, ulong iNr1, ulong iNr2, ref ulong iData)
        {
            int iRet = 0;

            try
            {
                Random rnd = new Random();

                int cd = 1100;
                while (cd > 1000)
                {
                    cd = rnd.Next(0, 1000);
                }

                long ticks = DateTime.Now.Ticks;
                DateTime dat = new DateTime(ticks);

                ulong c1 = (ulong)((long)dat.Millisecond + cd) % 1000;
                ulong c0 = (ulong)((long)dat.Second) % 100;

                // Packs the parts into decimal digit fields: iNr1 from units, c1 from 10^3, iNr0
                // from 10^6, c0 from 10^8, iNr2 from 10^11 and CodeBit from 10^14. The fields stay
                // separate only while each input fits its slot. Example: CodeBit 2, iNr2 1, c0 42,
                // iNr0 7, c1 123 and iNr1 5 give 200104207123005.
                ulong iNr = iNr1 + (c1 * 1000) + (iNr0 * 1000000) + (c0 * 100000000) + (iNr2 * 100000000000) + (((ulong)CodeBit) * 100000000000000);

                VELRETORPopUpForm fPopUpInput = new VELRETORPopUpForm(null);
                // Title holds only the hex challenge; the serial line is appended for display and
                // is not part of what is parsed back later.
                string Title = string.Format("{0:X}", iNr);
                fPopUpInput.TextTitle = Title + "\r\n" + ResourceDirectory.Security_iSerial + ":" + Config.TextSerial;
                fPopUpInput.TextValue = "";
                fPopUpInput.EnabledCopyText = true;
                fPopUpInput.Text = ResourceDirectory.Codedecoder;
                fPopUpInput.Font = new Font("Arial", 12, FontStyle.Bold);
                fPopUpInput.PasswordChar = '*';
                if (fPopUpInput.ShowDialog() == DialogResult.OK)
                {
                    string strValue = fPopUpInput.TextValue.ToUpper();
                    string bytes = "";

                    // For a level-3 request, an answer longer than two characters has its last two
                    // split off as hex data, and the rest is compared as the code.
                    if (CodeBit == 3 && strValue.Length > 2)
                    {
                        bytes = strValue.Substring(strValue.Length - 2);
                        strValue = strValue.Substring(0, strValue.Length - 2);                        
                    }

                    // A fixed master answer is accepted before any computation and returns 3. It
                    // fills iData from the data characters only when CodeBit is 3.
                    if (strValue == "MASTER_CODE_PLACEHOLDER")
                    {
                        if (CodeBit == 3)
                        {
                            iData = Convert.ToUInt64(CMath.HexToInt(bytes) - 100);
                        }

                        return 3;
                    }

                    ulong iResult = 0;

                    iNr = CMath.HexToInt(Title);

                    // The challenge, reduced modulo long.MaxValue, is split into TimeSpan
                    // components and rebuilt from them as passed on the following lines. The
                    // rebuilt tick count becomes the base number n for all three answers.
                    TimeSpan ts = new TimeSpan((long)(iNr % 9223372036854775807));

                    int TicksToDays = ts.Days;
                    int TicksToHours = ts.Hours;
                    int TicksToMinutes = ts.Minutes;
                    int TicksToSeconds = ts.Seconds;
                    int TicksToMilliseconds = ts.Milliseconds;

                    ts = new TimeSpan(TicksToMilliseconds, TicksToHours, TicksToSeconds, TicksToMinutes, TicksToDays);
                    iNr = (ulong)ts.Ticks;

                    iResult = (ulong)Math.Log(iNr);
                    ulong ul1 = (ulong)(Math.Exp(iResult));

                    // Answer 1 (computed just above) is e raised to the truncated natural log of
                    // n. Answer 2 truncates the square root of n and raises it to the power 1.8;
                    // answer 3 does the same with n^0.333 and the power 2.8. Example: for n =
                    // 10000 the root is 100, and answer 2 is about 3981, which is compared as F8D.
                    iResult = (ulong)Math.Exp((0.5) * Math.Log(iNr));
                    ulong ul2 = (ulong)(Math.Exp(1.8 * Math.Log(iResult)));

                    iResult = (ulong)Math.Exp(0.333 * Math.Log(iNr));
                    ulong ul3 = (ulong)(Math.Exp(2.8 * Math.Log(iResult)));

                    // Answers are compared as uppercase hex without a prefix. The checks run in
                    // order, so if two answers coincide, the higher level wins.
                    if (strValue != "" && strValue == string.Format("{0:X}", ul1).ToUpper())
                    {
                        iRet = 1;
                    }
                    
                    if (strValue != "" && strValue == string.Format("{0:X}", ul2).ToUpper())
                    {
                        iRet = 2;
                    }
                    if (strValue != "" && strValue == string.Format("{0:X}", ul3).ToUpper())
                    {
                        iRet = 3;
                        iData = Convert.ToUInt64(CMath.HexToInt(bytes) - 100);
                    }
                }
                else
                {
                    iRet = -1;
                }

                fPopUpInput.Dispose();
            }
            catch
            {
                // Any exception, from the popup or from a conversion, reports 0, the same as a
                // wrong answer.
                iRet = 0;
            }

            return iRet;
        }
    }
}
