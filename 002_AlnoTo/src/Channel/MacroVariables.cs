/*
 * Gives indexer access to a channel's macro variables through three static holders. Variable33
 * addresses local variables by index, level and channel, while Variable100 and Variable500 address
 * global ones by index and channel. Each holder bundles Value, Null and Comment accessors, and
 * each indexer forwards to the matching Get or Set function of Direct.Channel.MacroVariables,
 * treating a result that Convert.ToBoolean turns into true as success. Nothing is thrown on
 * failure. Instead a message goes out through Common.Messages.SetMsgFromCSharp, its text starting
 * with a distinct "Macroindex" number for the accessor and listing the indices, and getters return
 * a default.
 */
using System;
using AlnoTo.Direct;
using AlnoTo.Direct.Channel;
using AlnoTo.Direct.Common;

namespace AlnoTo.Channel
{
    public class MacroVariables
    {
        /// <summary>
        /// The three holders are created once with the class and shared by all callers; they keep
        /// no values themselves, so each read or write goes to Direct.
        /// </summary>
        public static CVariable33 Variable33 = new CVariable33();
        public static CVariable100 Variable100 = new CVariable100();
        public static CVariable500 Variable500 = new CVariable500();

        /// <summary>
        /// Groups the local-variable accessors, each taking index, level and channel.
        /// </summary>
        public class CVariable33
        {
            public CLocalValue Value = new CLocalValue();
            public CLocalNull Null = new CLocalNull();
            public CLocalComment Comment = new CLocalComment();
        }

        public class CLocalValue
        {
            /// <summary>
            /// Get/Set Property
            /// </summary>
            public Double this[Int32 Index, Int32 Level, Int32 ChIndex]
            {
                get
                {
                    Double v = 0;
                    // v is filled by reference and returned only when the call reports success.
                    if (Convert.ToBoolean(Direct.Channel.MacroVariables.GetLocalValue(Index, Level, ChIndex, ref v)))
                    {
                        return v;
                    }
                    else
                    {
                        // Example: a failed read of Value[5, 2, 0] sends the text "Macroindex 01
                        // I:5L:2C:0", since no separators are added, and returns 0. Callers cannot
                        // tell that 0 apart from a stored 0.
                        Common.Messages.SetMsgFromCSharp(Direct.Common.Messages.tMsgT.SetWlg, 9, 902, 0, 0, 0, 0.0, "Macroindex 01 I:" + Index.ToString() + "L:" + Level.ToString() + "C:" + ChIndex.ToString());
                        return 0;
                    }
                }
                set
                {
                    // Success needs no further action; a failed write is only reported, so the
                    // caller carries on as if it had been stored.
                    if (Convert.ToBoolean(Direct.Channel.MacroVariables.SetLocalValue(Index, Level, ChIndex, value)))
                    {
                    }
                    else
                    {
                        Common.Messages.SetMsgFromCSharp(Direct.Common.Messages.tMsgT.SetWlg, 9, 902, 0, 0, 0, 0.0, "Macroindex 02 I:" + Index.ToString() + "L:" + Level.ToString() + "C:" + ChIndex.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Byte accessor for the local variable's Null slot, forwarded to GetLocalNull and
        /// SetLocalNull.
        /// </summary>
        public class CLocalNull
        {
            /// <summary>
            /// Get/Set Property
            /// </summary>
            public Byte this[Int32 Index, Int32 Level, Int32 ChIndex]
            {
                get
                {
                    Byte v = 0;
                    // Unlike the Value getter, this one returns v on both paths, so a failed read
                    // yields whatever v holds after the call, 0 unless the call wrote to it.
                    if (Convert.ToBoolean(Direct.Channel.MacroVariables.GetLocalNull(Index, Level, ChIndex, ref v)))
                    {
                    }
                    else
                    {
                        Common.Messages.SetMsgFromCSharp(Direct.Common.Messages.tMsgT.SetWlg, 9, 902, 0, 0, 0, 0.0, "Macroindex 03 I:" + Index.ToString() + "L:" + Level.ToString() + "C:" + ChIndex.ToString());
                    }
                    return v;
                }
                set
                {
                    // A failed write is reported with tag 04 and otherwise ignored.
                    if (Convert.ToBoolean(Direct.Channel.MacroVariables.SetLocalNull(Index, Level, ChIndex, value)))
                    {
                    }
                    else
                    {
                        Common.Messages.SetMsgFromCSharp(Direct.Common.Messages.tMsgT.SetWlg, 9, 902, 0, 0, 0, 0.0, "Macroindex 04 I:" + Index.ToString() + "L:" + Level.ToString() + "C:" + ChIndex.ToString());
                    }
                }
            }
        }

        public class CLocalComment
        {
            /// <summary>
            /// Get/Set Property
            /// </summary>
            public String this[Int32 Index, Int32 Level, Int32 ChIndex]
            {
                get
                {
                    return "";
                }
                set
                {
                }
            }
        }


        /// <summary>
        /// Global-variable accessors, addressed by index and channel only, with no level.
        /// </summary>
        public class CVariable100
        {
            public CVariable100_Value Value = new CVariable100_Value();
            public CVariable100_Null Null = new CVariable100_Null();
            public CVariable100_Comment Comment = new CVariable100_Comment();
        }

        public class CVariable100_Value
        {
            /// <summary>
            /// Get/Set Property
            /// </summary>
            public Double this[Int32 Index, Int32 ChIndex]
            {
                get
                {
                    Double v = 0;
                    // Uses the same GetGlobalValue as CVariable500_Value, so an index reads the
                    // same storage through either holder. Only the message tags differ, 07 to 12
                    // here and 13 to 18 there.
                    if (Convert.ToBoolean(Direct.Channel.MacroVariables.GetGlobalValue(Index, ChIndex, ref v)))
                    {
                        return v;
                    }
                    else
                    {
                        // A failed read sends text such as "Macroindex 07 I:3C:1" for index 3 on
                        // channel 1 and returns 0.
                        Common.Messages.SetMsgFromCSharp(Direct.Common.Messages.tMsgT.SetWlg, 9, 902, 0, 0, 0, 0.0, "Macroindex 07 I:" + Index.ToString() + "C:" + ChIndex.ToString());
                        return 0;
                    }
                }
                set
                {
                    // Writes go straight to SetGlobalValue; a failure is logged and not retried.
                    if (Convert.ToBoolean(Direct.Channel.MacroVariables.SetGlobalValue(Index, ChIndex, value)))
                    {
                    }
                    else
                    {
                        Common.Messages.SetMsgFromCSharp(Direct.Common.Messages.tMsgT.SetWlg, 9, 902, 0, 0, 0, 0.0, "Macroindex 08 I:" + Index.ToString() + "C:" + ChIndex.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Byte Null accessor for global variables, forwarded to GetGlobalNull and SetGlobalNull.
        /// </summary>
        public class CVariable100_Null
        {
            /// <summary>
            /// Get/Set Property
            /// </summary>
            public Byte this[Int32 Index, Int32 ChIndex]
            {
                get
                {
                    Byte v = 0;
                    if (Convert.ToBoolean(Direct.Channel.MacroVariables.GetGlobalNull(Index, ChIndex, ref v)))
                    {
                    }
                    else
                    {
                        Common.Messages.SetMsgFromCSharp(Direct.Common.Messages.tMsgT.SetWlg, 9, 902, 0, 0, 0, 0.0, "Macroindex 09 I:" + Index.ToString() + "C:" + ChIndex.ToString());
                    }
                    // Returned on success and failure alike, as in CLocalNull.
                    return v;
                }
                set
                {
                    if (Convert.ToBoolean(Direct.Channel.MacroVariables.SetGlobalNull(Index, ChIndex, value)))
                    {
                    }
                    else
                    {
                        Common.Messages.SetMsgFromCSharp(Direct.Common.Messages.tMsgT.SetWlg, 9, 902, 0, 0, 0, 0.0, "Macroindex 10 I:" + Index.ToString() + "C:" + ChIndex.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// String comment accessor for global variables, forwarded to GetGlobalComment and
        /// SetGlobalComment.
        /// </summary>
        public class CVariable100_Comment
        {
            /// <summary>
            /// Get/Set Property
            /// </summary>
            public String this[Int32 Index, Int32 ChIndex]
            {
                get
                {
                    // Passing by ref requires v to be assigned before the call; on failure the
                    // getter returns a new empty string rather than v.
                    String v = ("");
                    if (Convert.ToBoolean(Direct.Channel.MacroVariables.GetGlobalComment(Index, ChIndex, ref v)))
                    {
                        return v;
                    }
                    else
                    {
                        Common.Messages.SetMsgFromCSharp(Direct.Common.Messages.tMsgT.SetWlg, 9, 902, 0, 0, 0, 0.0, "Macroindex 11 I:" + Index.ToString() + "C:" + ChIndex.ToString());
                        return "";
                    }
                }
                set
                {
                    // The new comment text is passed on as given; a failure is reported with tag
                    // 12.
                    if (Convert.ToBoolean(Direct.Channel.MacroVariables.SetGlobalComment(Index, ChIndex, value)))
                    {
                    }
                    else
                    {
                        Common.Messages.SetMsgFromCSharp(Direct.Common.Messages.tMsgT.SetWlg, 9, 902, 0, 0, 0, 0.0, "Macroindex 12 I:" + Index.ToString() + "C:" + ChIndex.ToString());
                    }
                }
            }
        }


        // 500 GLOBAL
        public class CVariable500
        {
            /// <summary>
            /// Holds the same three accessors as CVariable100, backed by the same global Direct
            /// functions.
            /// </summary>
            public CVariable500_Value Value = new CVariable500_Value();
            public CVariable500_Null Null = new CVariable500_Null();
            public CVariable500_Comment Comment = new CVariable500_Comment();
        }

        /// <summary>
        /// Differs from CVariable100_Value only in its message tags, 13 and 14.
        /// </summary>
        public class CVariable500_Value
        {
            /// <summary>
            /// Get/Set Property
            /// </summary>
            public Double this[Int32 Index, Int32 ChIndex]
            {
                get
                {
                    Double v = 0;
                    if (Convert.ToBoolean(Direct.Channel.MacroVariables.GetGlobalValue(Index, ChIndex, ref v)))
                    {
                        return v;
                    }
                    else
                    {
                        // On failure the caller gets 0, plus a message tagged 13 with the index
                        // and channel.
                        Common.Messages.SetMsgFromCSharp(Direct.Common.Messages.tMsgT.SetWlg, 9, 902, 0, 0, 0, 0.0, "Macroindex 13 I:" + Index.ToString() + "C:" + ChIndex.ToString());
                        return 0;
                    }
                }
                set
                {
                    if (Convert.ToBoolean(Direct.Channel.MacroVariables.SetGlobalValue(Index, ChIndex, value)))
                    {
                    }
                    else
                    {
                        Common.Messages.SetMsgFromCSharp(Direct.Common.Messages.tMsgT.SetWlg, 9, 902, 0, 0, 0, 0.0, "Macroindex 14 I:" + Index.ToString() + "C:" + ChIndex.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Byte Null accessor that reports failures with tags 15 and 16.
        /// </summary>
        public class CVariable500_Null
        {
            /// <summary>
            /// Get/Set Property
            /// </summary>
            public Byte this[Int32 Index, Int32 ChIndex]
            {
                get
                {
                    Byte v = 0;
                    if (Convert.ToBoolean(Direct.Channel.MacroVariables.GetGlobalNull(Index, ChIndex, ref v)))
                    {
                    }
                    else
                    {
                        Common.Messages.SetMsgFromCSharp(Direct.Common.Messages.tMsgT.SetWlg, 9, 902, 0, 0, 0, 0.0, "Macroindex 15 I:" + Index.ToString() + "C:" + ChIndex.ToString());
                    }
                    // v is returned even after a failed GetGlobalNull, as in the other Null
                    // getters.
                    return v;
                }
                set
                {
                    if (Convert.ToBoolean(Direct.Channel.MacroVariables.SetGlobalNull(Index, ChIndex, value)))
                    {
                    }
                    else
                    {
                        Common.Messages.SetMsgFromCSharp(Direct.Common.Messages.tMsgT.SetWlg, 9, 902, 0, 0, 0, 0.0, "Macroindex 16 I:" + Index.ToString() + "C:" + ChIndex.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Comment accessor that reports failures with tags 17 and 18.
        /// </summary>
        public class CVariable500_Comment
        {
            /// <summary>
            /// Get/Set Property
            /// </summary>
            public String this[Int32 Index, Int32 ChIndex]
            {
                get
                {
                    String v = "";
                    // On success, the text that GetGlobalComment wrote into v is returned
                    // unchanged.
                    if (Convert.ToBoolean(Direct.Channel.MacroVariables.GetGlobalComment(Index, ChIndex, ref v)))
                    {
                        return v;
                    }
                    else
                    {
                        Common.Messages.SetMsgFromCSharp(Direct.Common.Messages.tMsgT.SetWlg, 9, 902, 0, 0, 0, 0.0, "Macroindex 17 I:" + Index.ToString() + "C:" + ChIndex.ToString());
                        return "";
                    }
                }
                set
                {
                    // A failed SetGlobalComment only sends the tag 18 message; callers get no
                    // other sign of it.
                    if (Convert.ToBoolean(Direct.Channel.MacroVariables.SetGlobalComment(Index, ChIndex, value)))
                    {
                    }
                    else
                    {
                        Common.Messages.SetMsgFromCSharp(Direct.Common.Messages.tMsgT.SetWlg, 9, 902, 0, 0, 0, 0.0, "Macroindex 18 I:" + Index.ToString() + "C:" + ChIndex.ToString());
                    }
                }
            }
        }
    }
}
