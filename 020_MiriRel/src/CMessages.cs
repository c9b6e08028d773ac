/*
 * Builds, formats and exports the machine's alarm and message texts. Message codes pack channel,
 * group, number and index into one decimal number, Ch*1000000 + Gr*100000 + Nr*100 + Ind, shown as
 * an 8-digit string. LoadPLCErrorFile fills a code-to-text table from a .mes file.
 * RefreshMessagesFromRt pulls the current messages from the runtime into shared static lists,
 * raises EventNewMessage and opens or closes per-channel macro message boxes. MessageToString
 * turns a message into display text. The export methods walk the timestamp-named log files and
 * write the entries in a time range to text, plus a binary copy for binary logs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Globalization;
using AlnoTo;
using AlnoTo.Parameters;
using AlnoTo.Common;
using TelmeDor;
using CalraDor;
using System.Windows.Forms;
using Messages = AlnoTo.Direct.Common.Messages;
using tMessage = AlnoTo.Direct.Common.Messages.tMessage;
using tMsgT = AlnoTo.Direct.Common.Messages.tMsgT;

namespace MiriRel
{
    public static partial class CMessages
    {
        /// <summary>
        /// Handlers receive the 8-digit code string of the message at the head of the list, or
        /// "00000000" when the list is empty.
        /// </summary>
        public delegate void EventNewMessageDelegate(string ErrorNumber, EventArgs e);
        public static EventNewMessageDelegate _rNewMessage;
        /// <summary>
        /// Custom accessors only combine or remove the handler on the _rNewMessage delegate field.
        /// </summary>
        public static event EventNewMessageDelegate EventNewMessage
        {
            add { _rNewMessage += value; }
            remove { _rNewMessage -= value; }
        }
        /// <summary>
        /// Raises EventNewMessage only when a handler is attached, passing a new, empty EventArgs.
        /// </summary>
        private static void EventNewMessageFire(string ErrorNumber)
        {
            if (_rNewMessage != null)
                _rNewMessage.Invoke(ErrorNumber, new EventArgs());
        }

        /// <summary>
        /// RefreshMessagesFromRt stores the Nr of the macro message shown on a channel here, and
        /// ClearMsgboxInd sets the slot back to -1.
        /// </summary>
        private static int[] MsgboxInd;                                       // -1 nincs üzenet, >= 0: az üzenetek tömbbeli indexe
        /// <summary>
        /// One box object per channel, parallel to MsgboxInd; a null slot means no box object
        /// exists for that channel.
        /// </summary>
        private static ShowMessageClass[] ArrShowMessageClass;

        public static List<string> errorList;
        public static List<string> LogList;

        /// <summary>
        /// The key is the text before the first space of a line, left-padded to four digits. The
        /// value is the whole line, number included.
        /// </summary>
        public static SortedList<string, string> FileTextListByNumber;        // plc.xxxx.mes file-ból feltöltve

        /// <summary>
        /// Keyed by the message Code left-padded to eight digits. When a code repeats, only the
        /// first entry read is kept.
        /// </summary>
        public static SortedList<string, tMessage> MessageListByNumber;      // Alarm sorok a RT-n kinézett bitek alapján
        /// <summary>
        /// RefreshMessagesFromRt clears this list but adds nothing to it, so its contents depend on
        /// other writers.
        /// </summary>
        public static SortedList<string, tMessage> MessageListByTime;        // időrendben fordított time
        /// <summary>
        /// Filled in the order messages are read back, from the highest runtime index down to 0, so
        /// element 0 is the message the refresh treats as current.
        /// </summary>
        public static List<tMessage> MessageListByNegTime;

        /// <summary>
        /// Shared cursor over MessageListByTime. GetEnumMessageListByTimeInit sets it, and each
        /// GetEnumMessageListByTime call advances it.
        /// </summary>
        private static IEnumerator<KeyValuePair<string, tMessage>> EnumMessageListByTime;
        public static List<tMessage> MessageList;

        public static FGlobalErrorWindow FError;
        public static FLog flog;
        public static string LogFileFullName;
        public delegate void EventNewCurrentLineDelegate(string NewLine, EventArgs e);
        private static EventNewCurrentLineDelegate _rNewCurrentLine;
        public static event EventNewCurrentLineDelegate EventNewCurrentLine
        {
            add { _rNewCurrentLine += value; }
            remove { _rNewCurrentLine -= value; }
        }
        private static void EventNewCurrentLineFire(string NewLine)
        {
            if (_rNewCurrentLine != null)
                _rNewCurrentLine.Invoke(NewLine, new EventArgs());
        }

        /// <summary>
        /// Creates all shared collections before any member runs, so callers never see null lists.
        /// </summary>
        static CMessages()
        {
            // The arrays get NumberOfChannels + 1 slots so that a channel number can index them
            // directly for channels 0 through NumberOfChannels.
            MsgboxInd = new int[AlnoTo.Direct.Config.NumberOfChannels + 1];
            ArrShowMessageClass = new ShowMessageClass[AlnoTo.Direct.Config.NumberOfChannels + 1];
            errorList = new List<string>();
            LogList = new List<string>();
            FileTextListByNumber = new SortedList<string, string>();
            MessageListByNumber = new SortedList<string, tMessage>();
            MessageListByTime = new SortedList<string, tMessage>();
            MessageListByNegTime = new List<tMessage>();
            MessageList = new List<tMessage>();
            FError = null;
            flog = null;
            LogFileFullName = "";
            // Every channel starts with -1, the "no message box" marker tested by CheckMsgboxInd
            // and the refresh logic.
            for (int i = 0; i < MsgboxInd.Length; i++)
            {
                MsgboxInd[i] = -1;
            }
        }

        /// <summary>
        /// Marks a channel as having no box and drops its box object. Returns false without
        /// touching anything when ind is outside 0..NumberOfChannels.
        /// </summary>
        public static bool ClearMsgboxInd(int ind)
        {
            bool rv = false;
            if (ind >= 0 && ind < MsgboxInd.Length)
            {
                rv = true;

            }
            if (rv)
            {
                MsgboxInd[ind] = -1;
                ArrShowMessageClass[ind] = null;
            }
            return rv;
        }

        /// <summary>
        /// Returns true only when ind is a valid slot and that slot holds a value of 0 or more,
        /// meaning a box index is recorded there.
        /// </summary>
        public static bool CheckMsgboxInd(int ind)
        {
            bool rv = false;
            if (ind >= 0 && ind < MsgboxInd.Length)
            {
                rv = true;

            }
            if (rv && MsgboxInd[ind] < 0)
            {
                rv = false;
            }
            return rv;
        }

        /// <summary>
        /// Replaces the code-to-text table with the lines of one .mes file. Any exception, such as
        /// a duplicate key, reaches the caller after the reader is closed, and leaves the table
        /// partly filled.
        /// </summary>
        private static void LoadPLCMesFile(string FileName)
        {
            Encoding encType = Config.EncodingDefault;
            // The true argument lets a byte-order mark override Config.EncodingDefault. The 512 is
            // the buffer size.
            StreamReader sr = new StreamReader(FileName, encType, true, 512);
            try
            {
            // The table is cleared on every load, so a fallback load after a failed one starts
            // from empty.
            FileTextListByNumber.Clear();

            while (!sr.EndOfStream)
            {
                string buffer = sr.ReadLine();
                // Scans for the first space. A line with no space, including an empty line, adds
                // nothing.
                for (int i = 0; i < buffer.Length; i++)
                {
                    if (buffer[i] == (char)' ')
                    {
                        string key = buffer.Substring(0, i);
                        // The number part is padded to four digits, so "45 Motor hot" is stored
                        // under "0045", matching the 4-digit slice MessageToString looks up.
                        // Longer numbers are not cut.
                        key = key.PadLeft(4, '0');
                        // SortedList.Add throws ArgumentException when a number appears twice in
                        // the file, which ends the load.
                        FileTextListByNumber.Add(key, buffer);
                        break;
                    }
                }
            }
            // Posted only after the whole file was read without an exception. It carries the
            // quoted file name as its text.
            CMessages.SetMsgFromCSharp(0, 9, 22, 0, 0, 0, 0.0, "\'" + FileName + "\'");
            }
            finally
            {
                sr.Close();
            }
        }

        /// <summary>
        /// Picks the culture-specific .mes file next to the PLC program and falls back to the plain
        /// one. For a PLC path "plc1" and culture "en-US", it tries "plc1.en-US.mes", then
        /// "plc1.mes", and posts a not-found message (group 9, number 23) when neither exists.
        /// </summary>
        public static void LoadPLCErrorFile()
        {
            CultureInfo culture = TelmeDor.Language.Culture;

            string strTextFileNotFound = CommonText.TextFileNotFound;

            string strLanguage = culture.ToString();
            string path = AlnoTo.Direct.Config.PlcNameWithPath;
            if (path != "")
            {
                string fileName = "";
                bool fileNameExists = true;

                try
                {
                    // culture.ToString() gives the culture name, such as "en-US".
                    fileName = path + "." + strLanguage + ".mes";
                    FileInfo fi = new FileInfo(fileName);
                    if (fi.Exists)
                    {
                        LoadPLCMesFile(fileName);
                    }
                    else
                    {
                        // The flag records that the language file was missing, so the catch below
                        // knows whether the plain file is still worth trying.
                        fileNameExists = false;
                        fileName = path + ".mes";
                        fi = new FileInfo(fileName);
                        if (fi.Exists)
                        {
                            LoadPLCMesFile(fileName);
                        }
                        else
                        {
                            // The message names the language-specific file, not the plain fallback
                            // that was also missing.
                            CMessages.SetMsgFromCSharp(3,9, 23, 0, 0, 0, 0.0, strTextFileNotFound + " \'" + path + "." + strLanguage + ".mes'");
                        }
                    }
                }
                catch (Exception hiba)
                {
                    // If the language file existed but failed to load, the plain .mes file is
                    // tried once. If the plain file itself failed, the first exception's text is
                    // posted instead.
                    try
                    {
                        if (fileNameExists)
                        {
                            fileName = path + ".mes";
                            LoadPLCMesFile(fileName);
                        }
                        else
                        {
                            CMessages.SetMsgFromCSharp(3, 9, 23, 0, 0, 0, 0.0, hiba.Message);
                        }
                    }
                    catch (Exception exc)
                    {
                        // Reached when the fallback load also throws. The text built by
                        // Config.GetMemoryException from the second exception is posted.
                        string mesg = Config.GetMemoryException(exc);
                        CMessages.SetMsgFromCSharp(3, 9, 23, 0, 0, 0, 0.0, mesg);
                    }
                }
            }
            else
            {
                // With no PLC path configured, only the generic not-found text is posted, with no
                // file name.
                CMessages.SetMsgFromCSharp(3, 9, 23, 0, 0, 0, 0.0, strTextFileNotFound);
            }
        }

        public static void GetMsgFromRT() { }

        /// <summary>
        /// Rebuilds the message lists from the runtime's screen messages 0..iNumbOfMessages-1,
        /// reports the head message and drives the macro message boxes. Any exception is swallowed,
        /// leaving the lists as far as they were rebuilt.
        /// </summary>
        public static void RefreshMessagesFromRt(int iNumbOfMessages)
        {
            try
            {
                tMessage msg = new tMessage();

                // The lists are emptied first, so an empty or failed read leaves them empty rather
                // than stale.
                MessageListByNegTime.Clear();
                MessageListByTime.Clear();
                MessageListByNumber.Clear();
                // Reads from the highest index down, so index iNumbOfMessages-1 lands at position
                // 0 of MessageListByNegTime when its read succeeds. A negative return from
                // GetMsgToScreen skips that index.
                for (int cntr = iNumbOfMessages - 1; cntr >= 0; cntr--)
                {
                    if (Messages.GetMsgToScreen(cntr, ref msg) >= 0)
                    {
                        MessageListByNegTime.Add(msg);
                        // Code.ToString() padded to eight digits; for example, code 1612304
                        // becomes "01612304".
                        string key = msg.Code.ToString().PadLeft(8, (char)'0');
                        // Guards against SortedList.Add throwing on a repeated code. The entry
                        // read first, from the higher index, wins.
                        if (!MessageListByNumber.ContainsKey(key))
                            MessageListByNumber.Add(key, msg);
                    }
                }

                if (MessageListByNegTime.Count > 0)
                {
                    // Rebuilds the code from its parts. Ch=1, Gr=6, Nr=123, Ind=4 gives
                    // 1000000+600000+12300+4 = 1612304, sent as "01612304".
                    EventNewMessageFire((MessageListByNegTime[0].Ch * 1000000 + MessageListByNegTime[0].Gr * 100000 + MessageListByNegTime[0].Nr * 100 + MessageListByNegTime[0].Ind).ToString().PadLeft(8, (char)'0'));

                    // Passes the head message with last argument 0, where ClearMessageBin passes
                    // 1, and uses Count-1 as the index.
                    Messages.SetActMessage(MessageListByNegTime.Count - 1, MessageListByNegTime[0].Ch, MessageListByNegTime[0].Gr, MessageListByNegTime[0].Nr, MessageListByNegTime[0].Ind, 0);

                    bool MsgBoxOK = false;
                    // Group 6 with Nr 100..299 is shown as a macro message box on its own thread,
                    // at most one per channel.
                    if (MessageListByNegTime[0].Gr == 6)
                    {
                        // MACRO message
                        try
                        {
                            int ch = MessageListByNegTime[0].Ch;
                            // Nr 100..199 gets an OK box, and Nr 200..299 gets an OK/Cancel box.
                            // Other Nr values in group 6 open nothing.
                            bool msg_ok = (MessageListByNegTime[0].Nr >= 100 && MessageListByNegTime[0].Nr < 300);
                            // 100-299 MACRO message
                            if ((ch > -1 && MsgboxInd[ch] <= 0) && msg_ok)
                            {
                                // A new box is opened only when the channel slot holds -1 or 0. A
                                // channel out of array range throws and lands in the empty catch,
                                // leaving MsgBoxOK false.
                                MsgboxInd[ch] = MessageListByNegTime[0].Nr;

                                VELRETORMessageBoxButtons btn = VELRETORMessageBoxButtons.OK;
                                if (MessageListByNegTime[0].Nr > 199 && MessageListByNegTime[0].Nr < 300) btn = VELRETORMessageBoxButtons.OKCancel;
                                string txt = MessageListByNegTime[0].Ps;
                                // Message text carries line breaks as the two-character sequences
                                // backslash-n or backslash-N. Both are turned into CR LF for the
                                // box.
                                if (txt.IndexOf("\\n") > -1)
                                    txt = txt.Replace("\\n", "\r\n");
                                if (txt.IndexOf("\\N") > -1)
                                    txt = txt.Replace("\\N", "\r\n");

                                ArrShowMessageClass[ch] = new ShowMessageClass(ch, txt,
                                                                              MiriRel_Language.MacroMessage, btn);
                                // DoWork runs on a separate named thread, so this refresh call
                                // does not wait for the user to answer. The box object is given
                                // its thread before it is started.
                                Thread th = new Thread(ArrShowMessageClass[ch].DoWork);
                                th.Name = "ShowMessageClassThread" + ch.ToString();
                                ArrShowMessageClass[ch].SetThread(th);
                                th.Start();
                                MsgBoxOK = true;
                            }
                        }
                        catch
                        {

                        }
                    }

                    // Whenever this call did not start a new box, each channel slot above -1 is
                    // closed down. A slot with a box object gets WorkBreak set, and a slot without
                    // one is simply reset to -1.
                    if (!MsgBoxOK)
                    {
                        for (int i = 0; i < MsgboxInd.Length; i++)
                        {
                            if (MsgboxInd[i] > -1)
                            {
                                if (ArrShowMessageClass[i] != null)
                                    ArrShowMessageClass[i].WorkBreak = true;
                                else
                                    MsgboxInd[i] = -1;
                            }
                        }
                    }
                }
                else
                {
                    // With no messages, listeners get the all-zero code and every open macro box
                    // is asked to stop, as above.
                    EventNewMessageFire("00000000");
                    for (int i = 0; i < MsgboxInd.Length; i++)
                    {
                        if (MsgboxInd[i] > -1)
                        {
                            if (ArrShowMessageClass[i] != null)
                                ArrShowMessageClass[i].WorkBreak = true;
                            else
                                MsgboxInd[i] = -1;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Builds display text for a message and returns, through iPrior, a priority taken from a
        /// leading "$n" in the text, or 0. It picks the text source from the first digit of the
        /// 4-digit group/number slice, then fills up to three placeholders from P, Pd or Ps.
        /// Missing text or an exception yields the localized "No_Text" string, or whatever text was
        /// already found.
        /// </summary>
        public static string MessageToString(tMessage iMessage, ref int iPrior)
        {
            CultureInfo culture = TelmeDor.Language.Culture;

            iPrior = 0;
            string sOrigMessage = "";

            string sResult = "";
            string sAddLeft = "";
            string sReplaceString = "";
            string sAddRight = "";

            try
            {
                // Example: Ch=1, Gr=6, Nr=123, Ind=4 gives 1612304, padded to "01612304".
                int iCode = iMessage.Ch * 1000000 + iMessage.Gr * 100000 + iMessage.Nr * 100 + iMessage.Ind;
                // Characters 2..5 of the padded code, the group digit plus the three number
                // digits, so "01612304" gives "6123". Channel and index do not affect the text
                // lookup.
                string sCode = iCode.ToString().PadLeft(8, (char)'0').Substring(2, 4);

                // A leading 0 (group 0) means the text comes from the loaded .mes table. For
                // example, Gr=0 and Nr=45 gives slice "0045".
                if (sCode[0] == '0')
                {
                    // plcerror.xxxx.mes
                    if ((FileTextListByNumber.Count == 0) || (!FileTextListByNumber.ContainsKey(sCode)))
                    {
                        iPrior = 0;
                        sOrigMessage = MiriRel_Language.ResourceManager.GetString("No_Text", culture);
                        return sOrigMessage;
                    }
                    // The stored line still begins with its number, and the loop below removes
                    // everything up to and including the first space.
                    sOrigMessage = FileTextListByNumber[sCode];
                    for(int i = 0; i < sOrigMessage.Length; i++)
                    {
                        if (sOrigMessage[i] == (char)' ')
                        {
                            sOrigMessage = sOrigMessage.Remove(0, i + 1);
                            break;
                        }
                    }
                }
                else
                {
                    // Resource keys are "E" plus the three number digits; slice "8596" gives key
                    // "E596".
                    string key = "E" + sCode.Substring(1, 3);
                    switch (sCode[0])
                    {
                        case '1':
                            sOrigMessage = MiriRel.AllMessages._1_AxisErrors.ResourceManager.GetString(key, culture);
                            break;
                        case '2':
                            sOrigMessage = MiriRel.AllMessages._2_ChannelsErrors.ResourceManager.GetString(key, culture);
                            break;
                        case '3':
                            sOrigMessage = MiriRel.AllMessages._3_ChannelsErrors.ResourceManager.GetString(key, culture);
                            break;
                        case '4':
                        case '5':
                        case '6':
                            // Groups 4, 5 and 6 carry their text in the message's own Ps string,
                            // not in a resource table. An empty Ps returns "No_Text" at once.
                            sOrigMessage = iMessage.Ps;
                            if (sOrigMessage.Length == 0)
                            {
                                iPrior = 0;
                                return MiriRel_Language.ResourceManager.GetString("No_Text", culture);
                            }
                            break;
                        case '7':
                            sOrigMessage = MiriRel.AllMessages._7_NCButtons.ResourceManager.GetString(key, culture);
                            break;
                        case '8':
                            sOrigMessage = MiriRel.AllMessages._8_SystemErrors.ResourceManager.GetString(key, culture);
                            // These two system-error keys get Config.TextVendorTel appended after
                            // a space.
                            if (key == "E596" || key == "E597")
                            {
                                sOrigMessage = sOrigMessage + " " + Config.TextVendorTel;
                            }
                            break;
                        case '9':
                            sOrigMessage = MiriRel.AllMessages._9_SystemErrors.ResourceManager.GetString(key, culture);
                            break;
                    }
                }
                // A null here covers a resource key that is not found, a group digit with no case,
                // and a null Ps.
                if (sOrigMessage == null)
                {
                    iPrior = 0;
                    sOrigMessage = MiriRel_Language.ResourceManager.GetString("No_Text", culture);
                    return sOrigMessage;
                }

                // A text such as "$3 Hello" gives priority '3' - 0x30 = 3. Removing the first
                // three characters, marker, digit and the following character, leaves "Hello".
                if (sOrigMessage.Length > 1 && sOrigMessage[0] == '$')
                {
                    iPrior = (int)Convert.ToInt32(sOrigMessage[1]) - 0x30;
                    sOrigMessage = sOrigMessage.Remove(0, 3);
                }

                int sourceIndex = -1;
                // At most three passes. Each takes the last '}' and its matching '{' before it,
                // and replaces that whole placeholder. The marker after '{' picks the value: '#'
                // for P, '*' for Pd, '$' for Ps, '%A' for an axis name.
                for (int i = 0; i < 3; i++)
                {
                    sourceIndex = sOrigMessage.LastIndexOf('}');
                    if (sourceIndex == -1) break;

                    // sAddRight is the text after the '}', and sAddLeft is the text before the
                    // '{'. The placeholder itself sits in sReplaceString, braces included.
                    sAddRight = sOrigMessage.Substring(sourceIndex + 1, sOrigMessage.Length - (sourceIndex + 1));
                    int braceIndex = sOrigMessage.LastIndexOf('{', sourceIndex);
                    if (braceIndex != -1)
                    {
                        sReplaceString = sOrigMessage.Substring(braceIndex, sourceIndex - braceIndex + 1);
                        sAddLeft = sOrigMessage.Substring(0, braceIndex);
                    }
                    if (sReplaceString.Length > 1)
                    {
                        // '#' formats the integer P. After the '#' is removed, "{#0:X}" becomes
                        // "{0:X}" and goes to String.Format, unless a 'B' asks for binary.
                        if (sReplaceString[1] == '#')
                        {
                            sReplaceString = sReplaceString.Remove(1, 1);
                            // A 'B' after the brace asks for binary output. In "{B8}", the text
                            // after the 'B' with the brace removed is "8", so P=5 gives
                            // "0b00000101".
                            int ptr = sReplaceString.IndexOf('B');
                            if (ptr > 0)
                            {
                                int MaxLengthBit = 8;
                                try
                                {
                                    string part = sReplaceString.Remove(0, ptr + 1);
                                    part = part.Trim(' ');
                                    if (part.Length > 0)
                                    {
                                        if (part[part.Length - 1] == '}')
                                        {
                                            part = part.Substring(0, part.Length - 1);
                                        }
                                    }

                                    // "{#B}" has no width, so -1 gives unpadded binary, and P=5
                                    // gives "0b101". A width that fails to parse keeps the default
                                    // of 8.
                                    if (part.Length == 0)
                                        MaxLengthBit = -1;
                                    else
                                        MaxLengthBit = Convert.ToInt32(part);
                                }
                                catch { }

                                if (MaxLengthBit > 0)
                                    sResult = "0b" + Convert.ToString(iMessage.P, 2).PadLeft(MaxLengthBit, '0');
                                else
                                    sResult = "0b" + Convert.ToString(iMessage.P, 2);
                            }
                            else
                            {
                                // Any other format after '#' is passed to String.Format as
                                // written, so "{0,5}" right-aligns P in five characters.
                                sResult = String.Format(sReplaceString, iMessage.P);
                            }
                            sOrigMessage = sAddLeft + sResult + sAddRight;
                        }
                        else if (sReplaceString[1] == '*')
                        {
                            sReplaceString = sReplaceString.Remove(1, 1);
                            // A whole-number Pd such as 3.0 prints as "3", skipping the format.
                            // Otherwise "{*0:F2}" becomes "{0:F2}", and a comma decimal separator
                            // is turned into a point, so 2.5 gives "2.50".
                            if (iMessage.Pd == (int)iMessage.Pd)
                                sResult = iMessage.Pd.ToString();
                            else
                                sResult = String.Format(sReplaceString, iMessage.Pd).Replace(",", ".");
                            sOrigMessage = sAddLeft + sResult + sAddRight;
                        }
                        else if (sReplaceString[1] == '$')
                        {
                            // "{$...}" inserts Ps as it is. The rest of the placeholder text is
                            // ignored.
                            sOrigMessage = sAddLeft + iMessage.Ps + sAddRight;
                        }
                        else if (sReplaceString[1] == '%' && sReplaceString.Length > 2 && sReplaceString[2] == 'A')
                        {
                            // "{%A0}" loses "%A" to become "{0}", giving "A" plus P, for example
                            // "A2". When P is a valid index into Params.Axis, that axis's
                            // DispName1 is used instead.
                            sReplaceString = sReplaceString.Remove(1, 2);
                            sResult = "A" + String.Format(sReplaceString, iMessage.P);
                            if (iMessage.P >= 0 && iMessage.P < Params.Axis.Length)
                            {
                                sResult = Params.Axis[iMessage.P].DispName1;
                            }
                            sOrigMessage = sAddLeft + sResult + sAddRight;
                        }
                    }
                }

                return sOrigMessage;
            }
            catch
            {
                // On any exception the priority is reset, and the text found so far is returned.
                // "No_Text" is used only if nothing was found yet.
                iPrior = 0;
                if (sOrigMessage == "")
                    sOrigMessage = MiriRel_Language.ResourceManager.GetString("No_Text", culture);
                return sOrigMessage;
            }
        }

        // üzenetlsista kezelése időbeli sorrendben ---> kezdete
        public static void GetEnumMessageListByTimeInit()
        {
            // Must run before GetEnumMessageListByTime. The cursor starts before the first entry,
            // and entries come in ascending key order.
            EnumMessageListByTime = MessageListByTime.GetEnumerator();
        }

        /// <summary>
        /// Copies the next entry into iMessage and returns true. Returns false at the end, when
        /// Init was never called, or when MessageListByTime changed since Init, because SortedList
        /// enumerators throw after a change and the catch turns that into false.
        /// </summary>
        public static bool GetEnumMessageListByTime(ref tMessage iMessage)
        {
            try
            {
                if (EnumMessageListByTime.MoveNext())
                {
                    iMessage = EnumMessageListByTime.Current.Value;
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }

        // üzenetlsista kezelése időbeli sorrendben ---> vége
        public static bool ClearMessageBinAll()
        {
            // Acknowledges every message now in MessageListByNegTime. Returns true when the loop
            // finishes without an exception. The individual SetActMessage results are not checked.
            bool rv = false;
            try
            {
                // Works on a copy, so changes to MessageListByNegTime during the calls cannot
                // break the iteration.
                List<tMessage> LastMsg = new List<tMessage>();
                foreach (tMessage m in MessageListByNegTime)
                {
                    LastMsg.Add(m);
                }
                // Element i gets index Count-1-i, the runtime index it was read from in
                // RefreshMessagesFromRt when every read there succeeded. With three messages,
                // elements 0, 1 and 2 get indexes 2, 1 and 0.
                for (int i = 0; i < LastMsg.Count; i++)
                {
                    ClearMessageBin(LastMsg.Count - 1 - i, LastMsg[i], true);
                }

                rv = true;
            }
            catch { }
            return rv;
        }

        /// <summary>
        /// Alarmok nyugtázása
        /// </summary>
        public static int ClearMessageBin(int iIndex, tMessage iMessage, bool CancelBit)
        {
            // Only a set CancelBit acknowledges. The runtime is called with last argument 1, where
            // the refresh uses 0.
            if (CancelBit)
            {
                return Messages.SetActMessage(iIndex, iMessage.Ch, iMessage.Gr, iMessage.Nr, iMessage.Ind, 1);
            }

            // -2 means nothing was sent to the runtime.
            return -2;
        }

        /// <summary>
        /// Same as the overload above, but takes the code as its 8-digit text, CCGNNNII.
        /// </summary>
        public static int ClearMessageBin(int iIndex, string ErrorNumLabelText, bool CancelBit)
        {
            if (CancelBit)
            {
                try
                {
                    // Any length other than 8, or a non-numeric part that makes Convert throw,
                    // ends at -2.
                    if (ErrorNumLabelText.Length == 8)
                    {
                        Byte iCh, iGr;
                        Int32 iNr;
                        Byte iInd;

                        // "01612304" splits into Ch "01"=1, Gr "6", Nr "123" and Ind "04"=4, the
                        // inverse of the code packing used elsewhere.
                        iCh = Convert.ToByte(ErrorNumLabelText.Substring(0, 2));
                        iGr = Convert.ToByte(ErrorNumLabelText.Substring(2, 1));
                        iNr = Convert.ToInt32(ErrorNumLabelText.Substring(3, 3));
                        iInd = Convert.ToByte(ErrorNumLabelText.Substring(6, 2));
                        return Messages.SetActMessage(iIndex, iCh, iGr, iNr, iInd, 1);
                    }
                }
                catch
                {

                }
            }
            return -2;
        }

        /// <summary>
        /// Alarmok létrehozása vagy nyugtázása
        /// </summary>
        public static int SetMsgFromCSharp(int MsgT, int MsgG, int MsgN, int MsgI, int MsgCh, int MsgP, double MsgPd, string MsgPs)
        {
            // Builds a message stamped with the local time and hands it to the runtime, returning
            // the runtime's result. MsgT is cast straight to tMsgT. The same call both posts and
            // acknowledges messages.
            tMessage rv = new tMessage();
            rv.T = (tMsgT)MsgT;
            rv.Gr = MsgG;
            rv.Nr = MsgN;
            rv.Ind = MsgI;
            rv.Ch = MsgCh;
            rv.Year = DateTime.Now.Year;
            rv.Month = DateTime.Now.Month;
            rv.Day = DateTime.Now.Day;
            rv.Hour = DateTime.Now.Hour;
            rv.Min = DateTime.Now.Minute;
            rv.Sec = DateTime.Now.Second;
            rv.Ms = DateTime.Now.Millisecond;
            rv.P = MsgP;
            rv.Pd = MsgPd;
            rv.Ps = MsgPs;
            // Messages posted this way can come back through RefreshMessagesFromRt.
            return Messages.SetMsgFromCSharp(rv);
        }

        /// <summary>
        /// Reads one record from a binary log at the stream's current position. It fills oMsg and a
        /// formatted line in oMsgText and returns true. Returns false at end of stream, and on any
        /// read or date error, which can leave the stream partway into a record.
        /// </summary>
        public static bool ReadMessageFromLogBin(BinaryReader iStream, ref tMessage oMsg, ref string oMsgText)
        {
            try
            {
                tMessage message = new tMessage();
                // The record layout is: year UInt16, month, day, hour, minute and second as one
                // byte each, milliseconds UInt16, a type byte, then a type-specific tail.
                if (iStream.BaseStream.Position < iStream.BaseStream.Length)
                {
                    message.Year = iStream.ReadUInt16();
                    message.Month = iStream.ReadByte();
                    message.Day = iStream.ReadByte();
                    message.Hour = iStream.ReadByte();
                    message.Min = iStream.ReadByte();
                    message.Sec = iStream.ReadByte();
                    message.Ms = iStream.ReadUInt16();
                    // In VELRETOR300Mode the stored time is read as UTC and shown as local time.
                    // Otherwise it is used as it is.
                    DateTimeKind kind = DateTimeKind.Unspecified; if (AlnoTo.Direct.Config.VELRETOR300Mode) kind = DateTimeKind.Utc;
                    DateTime dt = new DateTime(message.Year, message.Month, message.Day, message.Hour, message.Min, message.Sec, message.Ms, kind);
                    if (AlnoTo.Direct.Config.VELRETOR300Mode)
                        dt = dt.ToLocalTime();
                    message.T = (tMsgT)iStream.ReadByte();

                    // Log start and reset records carry only four more bytes, which are skipped.
                    if (message.T == tMsgT.MessageStart)
                    {
                        iStream.ReadUInt32();
                    }
                    else if (message.T == tMsgT.MessageReset)
                    {
                        iStream.ReadUInt32();
                    }
                    else
                    {
                        // Other records carry a priority byte, the packed code, P (Int32), Pd
                        // (double), and two flag-guarded length-prefixed strings. The first string
                        // is Ps, and the second is read and discarded.
                        message.Prior = iStream.ReadByte();
                        // Unpacks the code: 1612304 gives Ch 1, Gr 6, Nr 123 and Ind 4.
                        int iCode = iStream.ReadInt32();
                        message.Ch = iCode / 1000000;
                        message.Gr = iCode / 100000 % 10;
                        message.Nr = iCode / 100 % 1000;
                        message.Ind = iCode % 100;
                        message.P = iStream.ReadInt32();
                        message.Pd = iStream.ReadDouble();
                        // A zero flag byte means the string is absent. ReadString uses the
                        // reader's encoding, which is Unicode for the readers created in this
                        // file.
                        if (iStream.ReadByte() != 0)
                        {
                            message.Ps = iStream.ReadString();
                        }
                        else
                        {
                            message.Ps = "";
                        }
                        if (iStream.ReadByte() != 0)
                        {
                            iStream.ReadString();
                        }
                    }

                    bool rv = false;
                    if (message.T == tMsgT.MessageStart)
                    {
                        // Start and reset records become marker lines with the timestamp and no
                        // message code.
                        oMsgText = dt.ToString("yyyy.MM.dd HH:mm:ss.ffff") + " -----------------LOG START----------------";
                        rv = true;
                    }
                    else if (message.T == tMsgT.MessageReset)
                    {
                        oMsgText = dt.ToString("yyyy.MM.dd HH:mm:ss.ffff") + " ------------------LOG END-----------------";
                        rv = true;
                    }
                    else
                    {
                        int iPrior = 0;
                        string text = MessageToString(message, ref iPrior);
                        // A priority of 0 in the file is replaced by the one parsed from the
                        // text's "$n" prefix.
                        if (message.Prior == 0) message.Prior = (byte)iPrior;

                        string AW = "";
                        // The type letter is "A" for Alarm and "W" for Warning. Other types get an
                        // empty letter, leaving just ": " before the text.
                        if (message.T == tMsgT.Alarm)
                        {
                            AW = "A";
                        }
                        else if (message.T == tMsgT.Warning)
                        {
                            AW = "W";
                        }
                        oMsgText = dt.ToString("yyyy.MM.dd HH:mm:ss.ffff") + " " + (message.Prior).ToString() + " "
                                 + (message.Ch * 1000000 + message.Gr * 100000 + message.Nr * 100 + message.Ind).ToString().PadLeft(8, '0')
                                 + " " + AW + ": " + text;
                        rv = true;
                    }
                    // oMsg is set only for a fully read record. A failed read leaves the caller's
                    // oMsg and oMsgText unchanged.
                    oMsg = message;
                    return rv;
                }
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Writes the entries between starttime and endtime from the binary logs in
        /// Config.PathBinLogs to the text file sfilename, and copies their raw bytes to a .blog
        /// file of the same name. It then appends the current LogList and the running-time block.
        /// </summary>
        public static void ExportLogBinToFile(string sfilename, DateTime starttime, DateTime endtime)
        {
            string path = Config.PathBinLogs;
            // The binary copy is sfilename with its extension changed to .blog, created or
            // overwritten.
            FileStream LogFileStream = new FileStream(System.IO.Path.ChangeExtension(sfilename, ".blog"), FileMode.Create);
            // leaveOpen is true, so closing the writer does not close LogFileStream. The finally
            // block closes both.
            BinaryWriter streamWriter = new BinaryWriter(LogFileStream, Encoding.Unicode, true);
            StreamWriter streamWriterTxt = null;
            try
            {
            streamWriterTxt = new StreamWriter(sfilename, false, Encoding.Unicode, 512);
            if (Directory.Exists(path))
            {
                FileInfo[] files = (new DirectoryInfo(path)).GetFiles("*.blog");
                SortedList<long, string> sortedlognames = new SortedList<long, string>();
                for (int i = 0; i < files.Length; i++)
                {
                    try
                    {
                        // Log files are named by a number plus ".blog", and the 5 removed
                        // characters are that extension. A name that is not a number is skipped.
                        // Files are sorted by that number, read as a UTC file time.
                        long key = Convert.ToInt64(files[i].Name.Substring(0, files[i].Name.Length - 5));
                        sortedlognames.Add(key, files[i].FullName);
                    }
                    catch { }
                }
                var logenumerator = sortedlognames.GetEnumerator();

                string logfilename = "";
                long createtimeticks = 0;
                String _msg_text = "";

                tMessage src_msg = new tMessage();

                bool is_first_file = true;
                long nextfiletimeticks = 0;
                int startstringptr = 0;

                for (int i = 0; i < sortedlognames.Count; i++)
                {
                     if (logenumerator.MoveNext())
                     {
                        // The file-time name is turned into DateTime ticks, so it can be compared
                        // with starttime and endtime.
                        createtimeticks = DateTime.FromFileTimeUtc(logenumerator.Current.Key).Ticks;
                        logfilename = logenumerator.Current.Value;

                        // With is_first_file set, the file is probed for its first record at or
                        // after starttime. The probe gives a seek offset and a timestamp used in
                        // the test below. A failed probe means start from the beginning with no
                        // timestamp.
                        if (is_first_file)
                        {
                            if (!GetLogBinStartEndDate(logfilename, starttime.Ticks, ref nextfiletimeticks, ref startstringptr))
                            {
                                nextfiletimeticks = 0;
                                startstringptr = -1;
                            }
                        }
                        else
                        {
                            nextfiletimeticks = 0;
                            startstringptr = -1;
                        }

                        // A file is read when its name time lies inside the range, or when it is
                        // named no later than the timestamp the probe found. The second case
                        // catches a file started before starttime that still holds records inside
                        // the range.
                        if ((createtimeticks >= starttime.Ticks && createtimeticks <= endtime.Ticks) || createtimeticks <= nextfiletimeticks)
                        {
                            try
                            {
                                nextfiletimeticks = 0;
                                long firstptr = -1, lastptr = 0;
                                using (BinaryReader sr = new BinaryReader(new FileStream(logfilename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite), Encoding.Unicode))
                                {
                                    // An offset of 0 or -1 means reading from the start of the
                                    // file.
                                    if (startstringptr > 0)
                                        sr.BaseStream.Seek(startstringptr, SeekOrigin.Begin);
                                    // Records are read in order. A failed read is skipped without
                                    // writing, and the loop goes on from wherever the stream
                                    // stopped.
                                    while (sr.BaseStream.Position < sr.BaseStream.Length)
                                    {
                                        lastptr = sr.BaseStream.Position;
                                        if (CMessages.ReadMessageFromLogBin(sr, ref src_msg, ref _msg_text))
                                        {
                                            DateTimeKind kind = DateTimeKind.Unspecified; if (AlnoTo.Direct.Config.VELRETOR300Mode) kind = DateTimeKind.Utc;
                                            DateTime dt = new DateTime(src_msg.Year, src_msg.Month, src_msg.Day,
                                                    src_msg.Hour, src_msg.Min, src_msg.Sec, src_msg.Ms, kind);
                                            if (AlnoTo.Direct.Config.VELRETOR300Mode)
                                                dt = dt.ToLocalTime();
                                            // The first record later than endtime ends this file.
                                            // In sorted logs, later records are assumed to be
                                            // later still.
                                            if (dt <= endtime)
                                            {
                                                // firstptr keeps the byte offset of the first record
                                                // written to text, so the binary copy starts at the
                                                // same record.
                                                if (firstptr < 0) firstptr = lastptr;
                                                streamWriterTxt.WriteLine(_msg_text);
                                            }
                                            else
                                            {
                                                break;
                                            }
                                        }
                                    }
                                    if ((firstptr > -1) && (streamWriter != null))
                                    {
                                        sr.BaseStream.Seek(firstptr, SeekOrigin.Begin);
                                        // Copies everything from firstptr to the end of this file
                                        // into the .blog export.
                                        sr.BaseStream.CopyTo(streamWriter.BaseStream);
                                    }
                                }
                            }
                            catch (Exception exc)
                            {
                                // A read error in one file is posted as a message, and the export
                                // goes on with the next file.
                                CMessages.SetMsgFromCSharp(0, 9, 902, 3, 0, 0, 0.0, "Read binlogs error: " + exc.Message);
                            }
                        }
                        else
                        {
                            // Files are sorted by name time, so the first file named after endtime
                            // ends the scan.
                            if (createtimeticks > endtime.Ticks)
                            {
                                break;
                            }
                        }
                    }
                }
                // Entries still held in LogList are written after the file contents.
                foreach (string s in CMessages.LogList)
                {
                    streamWriterTxt.Write(s);
                }
                ExportWindwosNCRunTimeToFile(streamWriterTxt);
            }
            }
            finally
            {
            if (streamWriterTxt != null)
                streamWriterTxt.Close();
            // The BinaryWriter was built with leaveOpen, so the FileStream must be closed on its
            // own.
            if (streamWriter != null)
            {
                streamWriter.Close();
                LogFileStream.Close();
            }
            }
        }

        /// <summary>
        /// Appends a block with operating system uptime, NC uptime and HMI start time. A part whose
        /// calculation throws stays empty, and the block is still written.
        /// </summary>
        public static void ExportWindwosNCRunTimeToFile(StreamWriter sw)
        {
            if (sw == null) return;

            string strOS = "";
            string strNC = "";
            string strHMI = "";
            try
            {
                TimeSpan tsSkeep;
                long lOSrun = 0L;
                // On a 64-bit OS, GetTickCount64 gives milliseconds since boot. Otherwise
                // Environment.TickCount is masked to a non-negative value, so a wrapped count does
                // not turn negative.
                if (Environment.Is64BitOperatingSystem)
                {
                    lOSrun = (long)WinCEAPI.GetTickCount64();
                }
                else
                {
                    lOSrun = Environment.TickCount & 0x7FFFFFFF;
                }
                if(lOSrun > 0L)
                {
                    // Milliseconds times 10000 gives 100-ns TimeSpan ticks. The text reads
                    // "Nday(s) HH:MM:SS:mmm".
                    tsSkeep = new TimeSpan(lOSrun * 10000L);
                    strOS = ((int)tsSkeep.TotalDays) + "day(s) " + tsSkeep.Hours.ToString("D2") +
                            ":" + tsSkeep.Minutes.ToString("D2") + ":" + tsSkeep.Seconds.ToString("D2") + ":" + tsSkeep.Milliseconds.ToString("D3");
                }
                else
                {
                    strOS = "---";
                }
                // Each unit of CycleCount * RT_TimeSlice counts as one microsecond, which is ten
                // ticks. For example, 1,000,000 cycles * 1000 * 10 = 1e10 ticks, or 1000 s, which
                // prints "0day(s) 00:16:40:000".
                tsSkeep = new TimeSpan(State.RtInfo.CycleCount * AlnoTo.Direct.Config.RT_TimeSlice * 10L);
                strNC = ((int)tsSkeep.TotalDays) + "day(s) " + tsSkeep.Hours.ToString("D2") +
                            ":" + tsSkeep.Minutes.ToString("D2") + ":" + tsSkeep.Seconds.ToString("D2") + ":" + tsSkeep.Milliseconds.ToString("D3");
                // The HMI line shows a start time, not a duration.
                DateTime dt = TelmeDor.NCTSoftKeyForm.StartRunningTime;
                strHMI = dt.ToString("yyyy.MM.dd HH:mm:ss.fff");
            }
            catch { }

            sw.WriteLine("---------------------------------------------");
            sw.WriteLine("Operating system running time: " + strOS);
            sw.WriteLine("NC system running time: " + strNC);
            sw.WriteLine("HMI starting time: " + strHMI);
            sw.WriteLine("---------------------------------------------");

        }

        /// <summary>
        /// Probes a binary log for starttime. Returns true with oStartPtr at the first record whose
        /// time is at or after iStartTicks, and oEndTicks at a timestamp at or after that. Returns
        /// false when no such time is found near the end, or on any error.
        /// </summary>
        private static bool GetLogBinStartEndDate(string iFileName, long iStartTicks, ref long oEndTicks, ref int oStartPtr)
        {
            bool r = false;
            // -1 is what the caller sees when the probe fails before finding a position.
            oStartPtr = -1;
            try
            {
                using (BinaryReader reader = new BinaryReader(new FileStream(iFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite), Encoding.Unicode))
                {
                    try
                    {
                        tMessage message = new tMessage();
                        // Reads only the timestamp of the first record.
                        message.Year = reader.ReadUInt16();
                        message.Month = reader.ReadByte();
                        message.Day = reader.ReadByte();
                        message.Hour = reader.ReadByte();
                        message.Min = reader.ReadByte();
                        message.Sec = reader.ReadByte();
                        message.Ms = reader.ReadUInt16();
                        DateTimeKind kind = DateTimeKind.Unspecified; if (AlnoTo.Direct.Config.VELRETOR300Mode) kind = DateTimeKind.Utc;
                        DateTime dt = new DateTime(message.Year, message.Month, message.Day, message.Hour, message.Min, message.Sec, message.Ms, kind);
                        if (AlnoTo.Direct.Config.VELRETOR300Mode)
                            dt = dt.ToLocalTime();
                        oEndTicks = dt.Ticks;
                        // If the file's first record is already at or after starttime, the whole
                        // file qualifies, with offset 0.
                        if (iStartTicks <= oEndTicks)
                        {
                            oStartPtr = 0;
                            return true;
                        }
                        // Otherwise only the last 1000 bytes are scanned, when the file is longer
                        // than that. The scan then starts at an arbitrary byte, not on a record
                        // boundary.
                        if ((reader.BaseStream.Length - reader.BaseStream.Position) > 10 * 100/*100 msg*/)
                            reader.BaseStream.Seek(reader.BaseStream.Length - 10 * 100/*100 msg*/, SeekOrigin.Begin);
                        int lastp;
                        // Reads candidate timestamps field by field. Each field is accepted only
                        // if it is in a plausible range, which lets the scan fall onto real record
                        // starts. Rejected bytes are consumed, so the scan keeps moving forward.
                        while (reader.BaseStream.Position < reader.BaseStream.Length - 2)
                        {
                            lastp = (int)reader.BaseStream.Position;
                            message.Year = reader.ReadUInt16();
                            if (1990 < message.Year && message.Year < 2100)
                            {
                                // Each end-of-stream check stops the scan before a read that would
                                // run past the file. A truncated read that still throws is caught
                                // below, and r is returned as it stands.
                                if (reader.BaseStream.Position == reader.BaseStream.Length) break;
                                message.Month = reader.ReadByte();
                                if (1 <= message.Month && message.Month <= 12)
                                {
                                    if (reader.BaseStream.Position == reader.BaseStream.Length) break;
                                    message.Day = reader.ReadByte();
                                    if (1 <= message.Day && message.Day <= 31)
                                    {
                                        if (reader.BaseStream.Position == reader.BaseStream.Length) break;
                                        message.Hour = reader.ReadByte();
                                        if (0 <= message.Hour && message.Hour <= 23)
                                        {
                                            if (reader.BaseStream.Position == reader.BaseStream.Length) break;
                                            message.Min = reader.ReadByte();
                                            if (0 <= message.Min && message.Min <= 59)
                                            {
                                                if (reader.BaseStream.Position == reader.BaseStream.Length) break;
                                                message.Sec = reader.ReadByte();
                                                if (0 <= message.Sec && message.Sec <= 59)
                                                {
                                                    if (reader.BaseStream.Position == reader.BaseStream.Length) break;
                                                    message.Ms = reader.ReadUInt16();
                                                    // Milliseconds must be under 1000 before the
                                                    // candidate is turned into a DateTime.
                                                    if (message.Ms < 1000)
                                                    {
                                                        kind = DateTimeKind.Unspecified; if (AlnoTo.Direct.Config.VELRETOR300Mode) kind = DateTimeKind.Utc;
                                                        dt = new DateTime(message.Year, message.Month, message.Day, message.Hour, message.Min, message.Sec, message.Ms, kind);
                                                        if (AlnoTo.Direct.Config.VELRETOR300Mode)
                                                            dt = dt.ToLocalTime();
                                                        oEndTicks = dt.Ticks;
                                                        // Any plausible timestamp at or after starttime
                                                        // proves the range starts in this file. The whole
                                                        // file is then rescanned from offset 0, record by
                                                        // record, to find the exact record.
                                                        if (iStartTicks <= oEndTicks)
                                                        {
                                                            r = true;
                                                            // The default of the file length means "at the end"
                                                            // if no record in the rescan qualifies. An error
                                                            // during the rescan also leaves this value, with r
                                                            // already true.
                                                            oStartPtr = (int)reader.BaseStream.Length;
                                                            // The rescan parses whole records, using the same
                                                            // layout as ReadMessageFromLogBin, so that record
                                                            // offsets are exact.
                                                            reader.BaseStream.Position = 0;
                                                            while (reader.BaseStream.Position < reader.BaseStream.Length)
                                                            {
                                                                lastp = (int)reader.BaseStream.Position;
                                                                message.Year = reader.ReadUInt16();
                                                                message.Month = reader.ReadByte();
                                                                message.Day = reader.ReadByte();
                                                                message.Hour = reader.ReadByte();
                                                                message.Min = reader.ReadByte();
                                                                message.Sec = reader.ReadByte();
                                                                message.Ms = reader.ReadUInt16();
                                                                dt = new DateTime(message.Year, message.Month, message.Day, message.Hour, message.Min, message.Sec, message.Ms, kind);
                                                                if (AlnoTo.Direct.Config.VELRETOR300Mode)
                                                                    dt = dt.ToLocalTime();
                                                                message.T = (tMsgT)reader.ReadByte();

                                                                if (message.T == tMsgT.MessageStart)
                                                                {
                                                                    reader.ReadUInt32();
                                                                }
                                                                else if (message.T == tMsgT.MessageReset)
                                                                {
                                                                    reader.ReadUInt32();
                                                                }
                                                                else
                                                                {
                                                                    message.Prior = reader.ReadByte();
                                                                    int iCode = reader.ReadInt32();
                                                                    message.Ch = iCode / 1000000;
                                                                    message.Gr = iCode / 100000 % 10;
                                                                    message.Nr = iCode / 100 % 1000;
                                                                    message.Ind = iCode % 100;
                                                                    message.P = reader.ReadInt32();
                                                                    message.Pd = reader.ReadDouble();
                                                                    if (reader.ReadByte() != 0)
                                                                    {
                                                                        message.Ps = reader.ReadString();
                                                                    }
                                                                    else
                                                                    {
                                                                        message.Ps = "";
                                                                    }
                                                                    if (reader.ReadByte() != 0)
                                                                    {
                                                                        reader.ReadString();
                                                                    }
                                                                }
                                                                // lastp holds the offset where this record began,
                                                                // which is the offset the caller will seek to.
                                                                if (iStartTicks <= dt.Ticks)
                                                                {
                                                                    oStartPtr = lastp;
                                                                    break;
                                                                }
                                                            }
                                                            // The outer scan ends once a qualifying timestamp
                                                            // triggered the rescan. Otherwise it runs to the
                                                            // end, and oEndTicks keeps the last plausible
                                                            // timestamp it saw.
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                return r;
            }
            catch(Exception)
            {
                // Opening the file failed, and oStartPtr stays -1.
                return false;
            }
        }

        /// <summary>
        /// Copies text logs from Config.PathLogs whose name time falls between starttime and
        /// endtime into sfilename. It then appends LogList and the running-time block. The active
        /// log file is skipped, because LogList supplies its entries.
        /// </summary>
        public static void ExportLogToFile(string sfilename, DateTime starttime, DateTime endtime)
        {
            string path = Config.PathLogs;
            Encoding enctype = Config.EncodingDefault;
            // The output is always created. If the log directory is missing, the file is closed
            // empty.
            StreamWriter streamWriterTxt = new StreamWriter(sfilename, false, Encoding.Unicode, 512);
            if (Directory.Exists(path))
            {
                FileInfo[] files = (new DirectoryInfo(path)).GetFiles("*.log");
                SortedList<Int64, string> sortedlognames = new SortedList<Int64, string>();
                for (int i = 0; i < files.Length; i++)
                {
                    try
                    {
                        // Text logs are named by a number plus ".log", and that number is compared
                        // directly with DateTime ticks, not converted from a file time as for
                        // binary logs. A name that is not a number is skipped.
                        Int64 key = Convert.ToInt64(files[i].Name.Substring(0, files[i].Name.Length - 4));
                        sortedlognames.Add(key, files[i].FullName);
                    }
                    catch { }
                }
                var logenumerator = sortedlognames.GetEnumerator();

                string logfilename = "";
                Int64 createtimeticks = 0;

                for (int i = 0; i < sortedlognames.Count; i++)
                {
                    if (logenumerator.MoveNext())
                    {
                        createtimeticks = logenumerator.Current.Key;
                        logfilename = logenumerator.Current.Value;
                        // Only files named inside the range are copied. No probe is made for an
                        // earlier file that runs into the range.
                        if ((createtimeticks >= starttime.Ticks && createtimeticks <= endtime.Ticks))
                        {
                            try
                            {
                                // Skips the file currently being written, named by
                                // LogFileFullName. The length test is a quick check before the
                                // string comparison.
                                if (CMessages.LogFileFullName.Length != logfilename.Length || CMessages.LogFileFullName != logfilename)
                                {
                                    // Reads the whole file with encoding detection from a
                                    // byte-order mark, falling back to Config.EncodingDefault, and
                                    // writes it out unchanged.
                                    StreamReader sr = new StreamReader(logfilename, enctype, true, 512);
                                    streamWriterTxt.Write(sr.ReadToEnd());
                                    sr.Close();
                                }
                            }
                            catch (Exception exc)
                            {
                                // A failed file is reported as a message, and the export continues
                                // with the next file.
                                CMessages.SetMsgFromCSharp(0, 9, 902, 3, 0, 0, 0.0, "Read logs error: " + exc.Message);
                            }
                        }
                        else
                        {
                            // Names are sorted, so the first file named after endtime ends the
                            // loop.
                            if (createtimeticks > endtime.Ticks)
                            {
                                break;
                            }
                        }
                    }
                }
                // Entries held in memory are written after the file contents.
                foreach (string s in CMessages.LogList)
                {
                    streamWriterTxt.Write(s);
                }
                // The blank line separates the log text from the running-time block.
                streamWriterTxt.WriteLine();
                ExportWindwosNCRunTimeToFile(streamWriterTxt);
            }
            // The writer is closed here only when nothing above threw, since there is no finally
            // block.
            streamWriterTxt.Close();
        }

    }

}
