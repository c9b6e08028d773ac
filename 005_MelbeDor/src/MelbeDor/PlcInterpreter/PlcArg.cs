using System;
using System.Globalization;

namespace MelbeDor.PlcInterpreter
{
    /// <summary>
    /// One argument of a PLC instruction as written on the ladder: an integer constant "#123", a float
    /// constant "*1.5", a register "0012", a bit "0012.05", or a symbol of the symbol table standing for
    /// one of these. A leading sign ('+' or '-') belongs to the argument, not to the symbol's name.
    /// </summary>
    public class PlcArg
    {
        public enum ArgKind { IntConst, FloatConst, Register, Bit }

        public readonly ArgKind Kind;
        public readonly int Register;
        public readonly int Bit = -1;
        public readonly int IntValue;
        public readonly double FloatValue;
        /// <summary>The text as written.</summary>
        public readonly string Text;

        /// <summary>Reads an argument; a symbol is looked up in the table. ApplicationException when the text is none of these.</summary>
        public PlcArg(string text, PlcSymb.tPlcSymbTable symbols)
        {
            Text = text ?? "";
            string t = Text.Trim();
            if (t.StartsWith("#") && IsConst(t.Substring(1)))
            {
                Kind = ArgKind.IntConst;
                IntValue = int.Parse(t.Substring(1), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture);
                return;
            }
            if (t.StartsWith("*") && IsFloatConst(t.Substring(1)))
            {
                Kind = ArgKind.FloatConst;
                FloatValue = double.Parse(t.Substring(1), NumberStyles.Float, CultureInfo.InvariantCulture);
                return;
            }
            if (t.Length > 0 && IsSign(t[0]))
                t = t.Substring(1);
            PlcSymb.tPlcSymb symb = symbols == null ? null : symbols.GetSymb(t);
            if (symb != null)
                t = symb.AddStr;
            string[] parts = t.Split('.');
            int reg, bit;
            if (parts.Length <= 2 && IsUnsigned(parts[0]) && int.TryParse(parts[0], out reg) && reg < TelmeDor.Config.NumberPlcMemSize)
            {
                Register = reg;
                Kind = ArgKind.Register;
                if (parts.Length == 1)
                    return;
                if (IsUnsigned(parts[1]) && int.TryParse(parts[1], out bit) && bit <= 31)
                {
                    Kind = ArgKind.Bit;
                    Bit = bit;
                    return;
                }
            }
            throw new ApplicationException("Invalid argument: \"" + Text + "\"");
        }

        private static bool IsUnsigned(string s)
        {
            if (s.Length == 0)
                return false;
            foreach (char c in s)
                if (c < '0' || c > '9')
                    return false;
            return true;
        }

        /// <summary>An integer constant (without its '#'), with or without sign.</summary>
        public static bool IsConst(string s)
        {
            int v;
            return int.TryParse(s, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out v);
        }

        /// <summary>A float constant (without its '*'): digits with a '.' decimal point, a sign, an exponent.</summary>
        public static bool IsFloatConst(string s)
        {
            double v;
            return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out v);
        }

        public static bool IsSign(char c)
        {
            return c == '+' || c == '-';
        }

        public override string ToString()
        {
            switch (Kind)
            {
                case ArgKind.IntConst: return "#" + IntValue.ToString(CultureInfo.InvariantCulture);
                case ArgKind.FloatConst: return "*" + FloatValue.ToString("R", CultureInfo.InvariantCulture);
                case ArgKind.Bit: return Register.ToString("D4") + "." + Bit.ToString("D2");
                default: return Register.ToString("D4");
            }
        }
    }
}
