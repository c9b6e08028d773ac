/*
 * Turns a key press into the single character it should type, or into an empty string for keys it
 * does not handle. Later checks overwrite the result of earlier ones.
 */
using System;
using System.Windows.Forms;

namespace TelmeDor
{
    public class KeyCode
    {
        public static string StringFromKeyCode(KeyEventArgs e, bool OnlyNumbers)
        {
            string strRet = "";

            if (e.KeyCode != Keys.None)
            {
                if (e.KeyCode == Keys.I && !e.Control && !e.Alt)
                {
                    strRet = e.KeyCode.ToString();
                    if (!e.Shift)
                    {
                        strRet = strRet.ToLower();
                    }
                }
                if (Keys.A <= e.KeyCode && e.KeyCode <= Keys.Z && !OnlyNumbers && !e.Control && !e.Alt)
                {
                    strRet = e.KeyCode.ToString();
                    if (!e.Shift)
                    {
                        strRet = strRet.ToLower();
                    }
                }

                // The digit is the last character of the key name, so D7 and NumPad7 both give
                // "7". With any modifier held, nothing is produced.
                if ((Keys.NumPad0 <= e.KeyCode && e.KeyCode <= Keys.NumPad9) || (Keys.D0 <= e.KeyCode && e.KeyCode <= Keys.D9))
                {
                    if (!e.Shift && !e.Control && !e.Alt)
                    {
                        strRet = (e.KeyCode.ToString()[e.KeyCode.ToString().Length - 1]).ToString();
                    }
                }

                // Matched by KeyValue as well as by KeyCode. Shift, Control or Alt leave the
                // result empty.
                if (e.KeyCode == Keys.Subtract || e.KeyValue == 189)
                {
                    if (!e.Shift && !e.Control && !e.Alt)
                    {
                        strRet = "-";
                    }
                }
                if (e.KeyCode == Keys.Decimal || e.KeyValue == 190)
                {
                    if (!e.Shift && !e.Control && !e.Alt)
                    {
                        strRet = ".";
                    }
                }
            }
            return strRet;
        }
    }
}
