/*
 * Exposes macro variables to C# code as static indexers that pass each read and write on to
 * Direct.Channel.MacroVariables. TortaTro holds one shared instance each of CVariable33,
 * CVariable100 and CVariable500, and each of these groups a Value, Null and Comment indexer, so
 * callers write TortaTro.Variable33.Value[3,4,1]. Variable33 reaches local variables by index,
 * level and channel, while Variable100 and Variable500 reach global ones by index and channel.
 * When a forwarded call reports failure, the indexer posts message 902 under the Macro_Check
 * source with a numbered tag and the indices, and nothing is thrown.
 */
using System;
using MiriRel;
using AlnoTo;
using Direct = AlnoTo.Direct;

namespace TortaTro
{
    /// <summary>
    /// Class: TortaTro
    /// </summary>
    public class TortaTro
    {
        /// <summary>
        /// The indexer classes have no fields, so these shared instances hold no data; every value
        /// lives behind MacroVariables.
        /// </summary>
        public static CVariable33 Variable33 = new CVariable33();
        public static CVariable100 Variable100 = new CVariable100();
        public static CVariable500 Variable500 = new CVariable500();
        public static bool EnabledRTPrecision = false;
        /// <summary>
        /// Sized once, from Direct.Config.NumberOfChannels as read when TortaTro's static fields
        /// are initialized; every element starts at 0, and a later change to the channel count does
        /// not resize it.
        /// </summary>
        public static int[] ParamPrecision = new int[Direct.Config.NumberOfChannels];

    } // class:TortaTro



    /// <summary>
    /// Class CVariable33
    /// </summary>
    public class CVariable33
    {
        public CVariable33_Value Value = new CVariable33_Value();         // TortaTro.Variable33.Value[3,4,1]
        public CVariable33_Null Null = new CVariable33_Null();            // TortaTro.Variable33.Null[3,4,1]
        public CVariable33_Comment Comment = new CVariable33_Comment();   // TortaTro.Variable33.Comment[3,4,1]
    }

    public class CVariable33_Value  // TortaTro.Variable33.Value[index,level,channel]
    {
        public double this[int Index, int Level, int ChIndex]
        {
            get
            {
                // GetLocalValue fills v through ref, and any result that Convert.ToBoolean maps to
                // true counts as success.
                double v = 0;

                if (Convert.ToBoolean(Direct.Channel.MacroVariables.GetLocalValue(Index, Level, ChIndex, ref v)))
                    return v;

                // The indices are appended with no separators between them, so Index 3, Level 4,
                // ChIndex 1 gives "Macroindex 01 I:3L:4C:1". The getter then returns 0, the same
                // as a stored 0, so only the message marks the failed read.
                CMessages.SetMsgFromCSharp(0, (int)CMessages.Source.Macro_Check, 902, 0, 0, 0, 0, "Macroindex 01" + " I:" + Index + "L:" + Level + "C:" + ChIndex);
                return 0;
            }
            set
            {
                // A rejected write throws nothing; the message tagged 02 is its only trace.
                if (Convert.ToBoolean(Direct.Channel.MacroVariables.SetLocalValue(Index, Level, ChIndex, value)))
                    return;

                CMessages.SetMsgFromCSharp(0, (int)CMessages.Source.Macro_Check, 902, 0, 0, 0, 0, "Macroindex 02" + " I:" + Index + "L:" + Level + "C:" + ChIndex);
            }
        }
    }

    public class CVariable33_Null  // TortaTro.Variable33.Null[index,level,channel]
    {
        public byte this[int Index, int Level, int ChIndex]
        {
            get
            {
                byte v = 0;

                // Unlike the Value getter, v is returned whether or not the call succeeds, so on
                // failure the caller gets whatever GetLocalNull left in v, starting from 0.
                if (!Convert.ToBoolean(Direct.Channel.MacroVariables.GetLocalNull(Index, Level, ChIndex, ref v)))
                    CMessages.SetMsgFromCSharp(0, (int)CMessages.Source.Macro_Check, 902, 0, 0, 0, 0, "Macroindex 03" + " I:" + Index + "L:" + Level + "C:" + ChIndex);

                return v;
            }
            set
            {
                // The byte is passed through unchanged; a rejected write only posts the message
                // tagged 04.
                if (!Convert.ToBoolean(Direct.Channel.MacroVariables.SetLocalNull(Index, Level, ChIndex, value)))
                    CMessages.SetMsgFromCSharp(0, (int)CMessages.Source.Macro_Check, 902, 0, 0, 0, 0, "Macroindex 04" + " I:" + Index + "L:" + Level + "C:" + ChIndex);
            }
        }
    }

    public class CVariable33_Comment  // TortaTro.Variable33.Comment[index,level,channel]
    {
        public string this[int Index, int Level, int ChIndex]
        {
            // Local comments make no call to MacroVariables: the getter always returns an empty
            // string, the setter discards the value, and neither posts a message.
            get { return ""; }
            set { ; }
        }
    }



    /// <summary> Class CVariable100 </summary>
    public class CVariable100
    {
        public CVariable100_Value Value = new CVariable100_Value();         // TortaTro.Variable100.Value[index,channel]
        public CVariable100_Null Null = new CVariable100_Null();            // TortaTro.Variable100.Null[index,channel]
        public CVariable100_Comment Comment = new CVariable100_Comment();   // TortaTro.Variable100.Comment[index,channel]
    }

    public class CVariable100_Value
    {
        public double this[int Index, int ChIndex]
        {
            get
            {
                double v = 0;

                // Same pattern as the local Value getter, but GetGlobalValue takes no level, so
                // the variable is found by index and channel alone.
                if (Convert.ToBoolean(Direct.Channel.MacroVariables.GetGlobalValue(Index, ChIndex, ref v)))
                    return v;

                // With Index 5 and ChIndex 2 the text reads "Macroindex 07 I:5C:2".
                CMessages.SetMsgFromCSharp(0, (int)CMessages.Source.Macro_Check, 902, 0, 0, 0, 0, "Macroindex 07" + " I:" + Index + "C:" + ChIndex);
                return 0;
            }
            set
            {
                if (Convert.ToBoolean(Direct.Channel.MacroVariables.SetGlobalValue(Index, ChIndex, value)))
                    return;

                CMessages.SetMsgFromCSharp(0, (int)CMessages.Source.Macro_Check, 902, 0, 0, 0, 0, "Macroindex 08" + " I:" + Index + "C:" + ChIndex);
            }
        }
    }

    public class CVariable100_Null
    {
        public byte this[int Index, int ChIndex]
        {
            get
            {
                byte v = 0;

                // As with the local Null getter, v is returned even after a failed call, holding 0
                // or whatever GetGlobalNull wrote.
                if (!Convert.ToBoolean(Direct.Channel.MacroVariables.GetGlobalNull(Index, ChIndex, ref v)))
                    CMessages.SetMsgFromCSharp(0, (int)CMessages.Source.Macro_Check, 902, 0, 0, 0, 0, "Macroindex 09" + " I:" + Index + "C:" + ChIndex);

                return v;
            }
            set
            {
                if (!Convert.ToBoolean(Direct.Channel.MacroVariables.SetGlobalNull(Index, ChIndex, value)))
                    CMessages.SetMsgFromCSharp(0, (int)CMessages.Source.Macro_Check, 902, 0, 0, 0, 0, "Macroindex 10" + " I:" + Index + "C:" + ChIndex);
            }
        }
    }

    public class CVariable100_Comment
    {
        public string this[int Index, int ChIndex]
        {
            get
            {
                string v = "";

                // On success the string GetGlobalComment wrote into v is returned; on failure
                // anything it wrote is dropped and an empty string comes back.
                if (Convert.ToBoolean(Direct.Channel.MacroVariables.GetGlobalComment(Index, ChIndex, ref v)))
                    return v;

                CMessages.SetMsgFromCSharp(0, (int)CMessages.Source.Macro_Check, 902, 0, 0, 0, 0, "Macroindex 11" + " I:" + Index + "C:" + ChIndex);
                return "";
            }
            set
            {
                // Unlike the Value setter, success and failure are tested with a negation, but the
                // outcome is the same: a rejected write only posts the message tagged 12.
                if (!Convert.ToBoolean(Direct.Channel.MacroVariables.SetGlobalComment(Index, ChIndex, value)))
                    CMessages.SetMsgFromCSharp(0, (int)CMessages.Source.Macro_Check, 902, 0, 0, 0, 0, "Macroindex 12" + " I:" + Index + "C:" + ChIndex);
            }
        }
    }



    /// <summary>
    /// Class CVariable500
    /// </summary>
    public class CVariable500
    {
        public CVariable500_Value Value = new CVariable500_Value();         // TortaTro.Variable500.Value[index,channel]
        public CVariable500_Null Null = new CVariable500_Null();            // TortaTro.Variable500.Null[index,channel]
        public CVariable500_Comment Comment = new CVariable500_Comment();   // TortaTro.Variable500.Comment[index,channel]
    }

    public class CVariable500_Value
    {
        public double this[int Index, int ChIndex]
        {
            get
            {
                double v = 0;

                // Variable500 makes the same GetGlobalValue and SetGlobalValue calls with the same
                // arguments as Variable100, so here the two differ only in the tags in their
                // messages.
                if (Convert.ToBoolean(Direct.Channel.MacroVariables.GetGlobalValue(Index, ChIndex, ref v)))
                    return v;

                CMessages.SetMsgFromCSharp(0, (int)CMessages.Source.Macro_Check, 902, 0, 0, 0, 0, "Macroindex 13" + " I:" + Index + "C:" + ChIndex);
                return 0;
            }
            set
            {
                if (Convert.ToBoolean(Direct.Channel.MacroVariables.SetGlobalValue(Index, ChIndex, value)))
                    return;

                CMessages.SetMsgFromCSharp(0, (int)CMessages.Source.Macro_Check, 902, 0, 0, 0, 0, "Macroindex 14" + " I:" + Index + "C:" + ChIndex);
            }
        }
    }

    public class CVariable500_Null
    {
        public byte this[int Index, int ChIndex]
        {
            get
            {
                byte v = 0;

                // Returns v even after a failed GetGlobalNull call, holding 0 or whatever the call
                // wrote.
                if (!Convert.ToBoolean(Direct.Channel.MacroVariables.GetGlobalNull(Index, ChIndex, ref v)))
                    CMessages.SetMsgFromCSharp(0, (int)CMessages.Source.Macro_Check, 902, 0, 0, 0, 0, "Macroindex 15" + " I:" + Index + "C:" + ChIndex);

                return v;
            }
            set
            {
                if (!Convert.ToBoolean(Direct.Channel.MacroVariables.SetGlobalNull(Index, ChIndex, value)))
                    CMessages.SetMsgFromCSharp(0, (int)CMessages.Source.Macro_Check, 902, 0, 0, 0, 0, "Macroindex 16" + " I:" + Index + "C:" + ChIndex);
            }
        }
    }

    public class CVariable500_Comment
    {
        public string this[int Index, int ChIndex]
        {
            get
            {
                string v = "";

                // Same as the Variable100 comment getter: the string is returned only on success,
                // and a failure yields an empty string plus the message tagged 17.
                if (Convert.ToBoolean(Direct.Channel.MacroVariables.GetGlobalComment(Index, ChIndex, ref v)))
                    return v;

                CMessages.SetMsgFromCSharp(0, (int)CMessages.Source.Macro_Check, 902, 0, 0, 0, 0, "Macroindex 17" + " I:" + Index + "C:" + ChIndex);
                return "";
            }
            set
            {
                // A rejected comment write posts the message tagged 18 and leaves the caller
                // unaware otherwise.
                if (!Convert.ToBoolean(Direct.Channel.MacroVariables.SetGlobalComment(Index, ChIndex, value)))
                    CMessages.SetMsgFromCSharp(0, (int)CMessages.Source.Macro_Check, 902, 0, 0, 0, 0, "Macroindex 18" + " I:" + Index + "C:" + ChIndex);
            }
        }
    }
} // namespace:TortaTro
