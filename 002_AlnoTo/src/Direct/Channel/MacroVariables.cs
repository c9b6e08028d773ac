/*
 * Holds the value of one NC machine macro variable together with a status byte whose bit 1 marks a
 * logic value and bit 2 an incremental one, and lets callers convert such values to and from
 * double and text. The static methods hold no state of their own: each hands its arguments
 * straight to the matching MacroVariablesSerialize method and returns that result unchanged, so
 * any channel, index or level check happens there. The properties and conversions on sMacroVar run
 * purely in managed code and never reach the controller.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Runtime.InteropServices;
using AlnoTo.Direct.Channel;

namespace AlnoTo.Direct.Channel
{
    /// <summary>
    /// Klasa implementuje obsługę stubów serializacji obiektu MacroVariables.
    /// </summary>
    public class MacroVariables
    {
        /// <summary>
        /// Struktura danych opisująca pojedynczą zmienną maszyny wewnętrznej NC
        /// </summary>
        public struct sMacroVar
        {
            public double Value { get; set; }
            /// <summary>
            /// Bit flags: 1 is logic, 2 is incremental, and 16 is cleared together with bit 2; a
            /// negative value is treated as invalid and reset to 0 by both property setters before
            /// any bit is changed.
            /// </summary>
            public sbyte Status { get; set; }
            /// <summary>
            /// Reading tests only bit 1, so a Status of 3 reads as logic and incremental at the
            /// same time.
            /// </summary>
            public bool IsLogic
            {
                get { return (this.Status & (sbyte)(1)) != 0; }
                set
                {
                    if (this.Status < 0)
                        this.Status = 0;
                    // Turning logic on replaces the whole status with 1, which also drops the
                    // incremental bit, and zeroes Value, so a logic variable never keeps a number.
                    if (value)
                    {
                        this.Value = 0;
                        this.Status = (sbyte)(1);
                    }
                    else
                        this.Status &= ~((sbyte)(1));
                    
                }
            }
            /// <summary>
            /// Clearing this flag also clears bit 16 (mask 2 | 16), while setting it only adds bit
            /// 2 and leaves the logic bit as it is.
            /// </summary>
            public bool IsIncremental
            {
                get { return (this.Status & (sbyte)(2)) != 0; }
                set
                {
                    if (this.Status < 0)
                        this.Status = 0;
                    if (value)
                        this.Status |= (sbyte)(2);
                    else
                        this.Status &= ~((sbyte)(2 | 16));
                }
            }
            /// <summary>
            /// The logic bit is tested first, so Status 3 prints "#0", Status 1 "#TRUE", Status 2
            /// with Value 5 "I5", and Status 0 just the number in the current culture.
            /// </summary>
            public override string ToString()
            {
                if ((this.Status & (sbyte)(1)) != 0)
                {
                    if ( (this.Status & (sbyte)(2)) != 0)
                        return "#0";
                    else
                        return "#TRUE";
                }
                else
                {
                    if ((this.Status & (sbyte)(2)) != 0)
                        return "I" + this.Value.ToString();
                    else
                        return this.Value.ToString();
                }
            }
            /// <summary>
            /// Applies the same four cases as ToString(), with iFormat passed to double.ToString
            /// only when the value is numeric.
            /// </summary>
            public string ToString(string iFormat)
            {
                if ((this.Status & (sbyte)(1)) != 0)
                {
                    if ((this.Status & (sbyte)(2)) != 0)
                        return "#0";
                    else
                        return "#TRUE";
                }
                else
                {
                    if ((this.Status & (sbyte)(2)) != 0)
                        return "I" + this.Value.ToString(iFormat);
                    else
                        return this.Value.ToString(iFormat);
                }
            }

            #region adapter methods and operators
            /// <summary>
            /// A logic variable converts to 0.0 whatever Value holds, so reading a logic variable
            /// as double never fails.
            /// </summary>
            public static implicit operator double(MacroVariables.sMacroVar iVar)
            {
                if (iVar.IsLogic)
                    return 0.0;

                // An incremental value has no absolute meaning as a double, so it throws rather
                // than losing the "I" marker silently.
                if (iVar.IsIncremental)
                    throw new ArgumentOutOfRangeException("IsIncremental");

                return iVar.Value;
            }

            public static implicit operator MacroVariables.sMacroVar(double iVal)
            {
                MacroVariables.sMacroVar result = new MacroVariables.sMacroVar();

                result.Value = iVal;
                // The chained assignment runs the IsIncremental setter first and then IsLogic,
                // both starting from Status 0, so the result is a plain number with Status 0.
                result.IsLogic = result.IsIncremental = false;

                return result;
            }

            /// <summary>
            /// Text is read in three forms: exactly "#0", a number prefixed with "i" or "I" for an
            /// incremental value, or a plain number; a null string passes the "#0" test and then
            /// throws at StartsWith, outside the try blocks.
            /// </summary>
            public static implicit operator MacroVariables.sMacroVar(string iStr)
            {
                System.Globalization.CultureInfo oLocal = System.Globalization.CultureInfo.CurrentCulture;
                MacroVariables.sMacroVar result = new MacroVariables.sMacroVar();

                double oNumber = 0.0;

                // "#0" becomes a logic, non-incremental value with Value 0, which ToString then
                // prints as "#TRUE".
                if (iStr == "#0")
                {
                    result.IsLogic = true;
                    result.IsIncremental = false;
                    result.Value = 0.0;
                    return result;
                }

                if (iStr.StartsWith("i") || iStr.StartsWith("I"))
                {
                    try
                    {
                        result.IsIncremental = true;

                        // Both "," and "." are replaced with the current culture's decimal
                        // separator before parsing, so "I2.5" and "I2,5" each give incremental 2.5
                        // whichever separator the culture uses.
                        oNumber = Convert.ToDouble((iStr.Substring(1)).Replace(",", oLocal.NumberFormat.NumberDecimalSeparator).Replace(".", oLocal.NumberFormat.NumberDecimalSeparator));

                        result.IsLogic = false;
                        result.Value = oNumber;

                        return result;
                    }
                    catch (Exception e)
                    {
                        Exception ex = e;
                        // Any parse failure, including an empty remainder such as "I", is reported
                        // as FormatException quoting the whole input; the original exception is
                        // not passed on.
                        throw new FormatException("Invalid number format: " + iStr);
                    }
                }
                else
                {
                    try
                    {
                        // Applies the same separator rewrite as the incremental branch, so "1.5"
                        // and "1,5" both yield 1.5 with Status 0.
                        oNumber = Convert.ToDouble(iStr.Replace(",", oLocal.NumberFormat.NumberDecimalSeparator).Replace(".", oLocal.NumberFormat.NumberDecimalSeparator));

                        result.IsLogic = false;
                        result.IsIncremental = false;
                        result.Value = oNumber;

                        return result;
                    }
                    catch (Exception e)
                    {
                        Exception ex = e;
                        throw new FormatException("Invalid number format: " + iStr);
                    }
                }
            }

            /// <summary>
            /// Uses the parameterless ToString, so the text follows the four status cases with no
            /// number format applied.
            /// </summary>
            public static implicit operator string(MacroVariables.sMacroVar iVar)
            {
                return iVar.ToString();
            }

            #endregion adapter methods and operators
        }
        /// <summary>
        /// Local variables are addressed by Index plus Level, the macro call level, while the
        /// global accessors below take no Level; the returned code and the value and null flag
        /// written through ref come from MacroVariablesSerialize.
        /// </summary>
        public static int GetMacroLocalVar(int Index, int Level, int ChIndex, ref double oValue, ref byte oNull)
        {
            return MacroVariablesSerialize.GetMacroLocalVar(Index, Level, ChIndex, ref oValue, ref oNull);
        }

        public static int SetMacroLocalVar(int Index, int Level, int ChIndex, double iValue, byte iNull)
        {
            return MacroVariablesSerialize.SetMacroLocalVar(Index, Level, ChIndex, iValue, iNull);
        }

        public static int GetMacroGlobalVar(int iIndex, int iChIndex, ref double oValue, ref byte oNull)
        {
            return MacroVariablesSerialize.GetMacroGlobalVar(iIndex, iChIndex, ref oValue, ref oNull);
        }

        public static int SetMacroGlobalVar(int iIndex, int iChIndex, double iValue, byte iNull)
        {
            return MacroVariablesSerialize.SetMacroGlobalVar(iIndex, iChIndex, iValue, iNull);
        }

        /// <summary>
        /// Comment, value and null flag of a global variable each have their own getter and setter,
        /// so changing two of them takes two separate calls.
        /// </summary>
        public static Byte GetGlobalComment(int Index, int ChIndex, ref string Value)
        {
            return MacroVariablesSerialize.GetGlobalComment(Index, ChIndex, ref Value);
        }

        public static Byte SetGlobalComment(int Index, int ChIndex, [MarshalAs(UnmanagedType.LPWStr)]String Value)
        {
            return MacroVariablesSerialize.SetGlobalComment(Index, ChIndex, Value);
        }

        public static Byte GetGlobalValue(int Index, int ChIndex, ref Double Value)
        {
            return MacroVariablesSerialize.GetGlobalValue(Index, ChIndex, ref Value);
        }

        public static Byte SetGlobalValue(int Index, int ChIndex, Double Value)
        {
            return MacroVariablesSerialize.SetGlobalValue(Index, ChIndex, Value);
        }

        public static Byte GetGlobalNull(int Index, int ChIndex, ref Byte Null)
        {
            return MacroVariablesSerialize.GetGlobalNull(Index, ChIndex, ref Null);
        }

        public static Byte SetGlobalNull(int Index, int ChIndex, Byte Null)
        {
            return MacroVariablesSerialize.SetGlobalNull(Index, ChIndex, Null);
        }

        /// <summary>
        /// These mirror the global accessors with the extra Level argument selecting which call
        /// level's local variable is read or written.
        /// </summary>
        public static Byte GetLocalValue(int Index, int Level, int ChIndex, ref Double Value)
        {
            return MacroVariablesSerialize.GetLocalValue(Index, Level, ChIndex, ref Value);
        }

        public static Byte SetLocalValue(int Index, int Level, int ChIndex, Double Value)
        {
            return MacroVariablesSerialize.SetLocalValue(Index, Level, ChIndex, Value);
        }

        public static Byte GetLocalNull(int Index, int Level, int ChIndex, ref Byte Null)
        {
            return MacroVariablesSerialize.GetLocalNull(Index, Level, ChIndex, ref Null);
        }

        public static Byte SetLocalNull(int Index, int Level, int ChIndex, Byte Null)
        {
            return MacroVariablesSerialize.SetLocalNull(Index, Level, ChIndex, Null);
        }

        /// <summary>
        /// GetSysValues. Implementacja obslugi metody globalnej.
        /// </summary>
        /// <param name="iMacroVal">IMacroVal.</param>                             
        /// <param name="iChIdx">Numer kanału: 1, 2 ... 6.</param>
        /// <param name="oValues">OValues.</param>
        /// <param name="oNull">The null.</param>  
        /// <returns>Result.</returns>
        public static Int32 GetSysByVal(Int32 iMacroVal, Int32 iChIdx, ref double oValues, ref Byte oNull, Int32 iNumbOfVal)
        {
            return MacroVariablesSerialize.GetSysByVal(iMacroVal, iChIdx, ref oValues, ref oNull, iNumbOfVal);
        }

        /// <summary>
        /// Looks up the system variable by name instead of by number; otherwise the arguments and
        /// result follow GetSysByVal.
        /// </summary>
        public static Int32 GetSysByName(String iName, Int32 iChIdx, ref double oValues, ref Byte oNull, Int32 iNumbOfVal)
        {
            return MacroVariablesSerialize.GetSysByName(iName, iChIdx, ref oValues, ref oNull, iNumbOfVal);
        }

        /// <summary>
        /// SetSysByVal.
        /// </summary>
        /// <param name="iMacroVal">IMacroVal.</param>                             
        /// <param name="iChIdx">Numer kanału: 1, 2 ... 6.</param>                  
        /// <param name="iValue">IValue.</param>                                   
        /// <param name="iNull">The null.</param>                                  
        public static Int32 SetSysByVal(Int32 iMacroVal, Int32 iChIdx, double iValue, byte iNull)
        {
            return MacroVariablesSerialize.SetSysByVal(iMacroVal, iChIdx, iValue, iNull);
        }

        /// <summary>
        /// Returns -1 without calling MacroVariablesSerialize, so no value is sent for any name or
        /// channel.
        /// </summary>
        public static Int32 SetSysByName(String iName, Int32 iChIdx, double iValue, byte iNull)
        {
            return -1;
        }
    }
}
